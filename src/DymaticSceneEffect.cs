/*
 * Shows a table-configured scene effect only while the main player is near this object. The effect
 * prefab loads on first need, and after that it is only switched active or inactive. Init must run
 * before Update, because Update reads the player and cached transforms Init stores and the
 * distance in m_TabInfo. LoadEffect queues one asynchronous load, and its callback parents,
 * orients and scales the instance under this object. A second path reloads the same prefab through
 * the ChiJi table and places and sizes it from that table's current entry.
 */
using Games.LogicObj;
using Shark;
using UnityEngine;

public class DymaticSceneEffect : ComponentBase
{
    GameObject m_ObjEffect;
    Tab_DymaticSceneEffect m_TabInfo;

    //玩家的Transform信息
    Transform m_TransPlayer;
    //缓存的transform信息
    Transform m_TransCached;

    //显示与否
    bool m_bShow;

    /// <summary>
    /// Master switch: when false, Update returns at once and the effect keeps its last state. Init
    /// takes it from the table, and SetDefaultShow changes it later.
    /// </summary>
    bool m_bIsDefaultShow;

    /// <summary>
    /// True from queueing a load until OnEffectLoad runs, so LoadEffect cannot queue a second load
    /// in that time.
    /// </summary>
    bool m_bLoading;

    public override void Awake()
    {
        m_bShow = false;
        m_bIsDefaultShow = false;
    }

    public override void Dispose()
    {
        m_ObjEffect = null;
        m_TabInfo = null;
        m_TransPlayer = null;
        m_TransCached = null;
    }


    public void Init(Tab_DymaticSceneEffect vInfo)
    {
        m_TabInfo = vInfo;
        m_bIsDefaultShow = m_TabInfo.IsDefaultShow;

        m_ObjEffect = null;

        //玩家的Transform为玩家的Transform
        m_TransPlayer = ObjManager.Instance.MainPlayer.ObjTransform;
        // rootTransform is this component's own object; distances are measured from it and the
        // loaded effect is parented to it.
        m_TransCached = rootTransform;
    }

    //Update
    public override void Update()
    {
        //如果不是默认显示的情况下
        //那就返回
        if (!m_bIsDefaultShow)
        {
            return;
        }
        
        //获取玩家的Transform与特效的Transform之间的绝对x值与绝对z值
        //如果在配置表设置的显示距离之内
        //那就…
        if (Mathf.Abs(m_TransPlayer.position.x - m_TransCached.position.x) < m_TabInfo.Distance
             && Mathf.Abs(m_TransPlayer.position.z - m_TransCached.position.z) < m_TabInfo.Distance)
        {
            //判定为显示
            if (!m_bShow)
            { 
                // Set before the load finishes, so later frames do not request again; if the load
                // returns no object, m_bShow stays true and a new load is tried only after the
                // player leaves range and comes back.
                m_bShow = true;

                if (m_ObjEffect == null)
                {
                    LoadEffect();
                }
                else
                {
                    m_ObjEffect.SetActive(true);
                }
            }
        }
        else
        {
            //转换距离后判定为不显示
            if (m_bShow)
            {
                m_bShow = false;

                if (m_ObjEffect != null)
                {
                    m_ObjEffect.SetActive(false);
                }
            }
        }
    }

    //特效加载
    void LoadEffect()
    {
        if (m_bLoading)
        {
            return;
        }
        m_bLoading = true;

        EffectLogic.AddEffectData paramData =
                new EffectLogic.AddEffectData(rootObj, null, null, null, 0, 0);

        GameManager.gameManager.ABManager.AddLoadTask(new EffectLoadTask().
                CreateOne(m_TabInfo.Path, paramData,
                new EffectLoadTask.OnEffectLoad(OnEffectLoad),
                rootObj, null));
    }

    //效果加载其二
    void OnEffectLoad(string path, GameObject instGo, EffectLogic.AddEffectData paramData, object scaleParam)
    {
        m_bLoading = false;
        if (instGo == null)
        {
            return;
        }

        m_ObjEffect = instGo;
        // Parenting with a zero local position centres the effect on this object; the table's
        // UpOrDownAngle and FaceDir become local pitch and yaw, and Scale is applied on all three
        // axes.
        m_ObjEffect.transform.parent = m_TransCached;
        m_ObjEffect.transform.localPosition = Vector3.zero;

        //配置表中获取倾角和朝向角度
        Vector3 angle = new Vector3(m_TabInfo.UpOrDownAngle, m_TabInfo.FaceDir, 0);
        m_ObjEffect.transform.localRotation = Quaternion.Euler(angle);

        //获取特效大小
        Vector3 scale = Vector3.one * m_TabInfo.Scale;
        //同理应用
        m_ObjEffect.transform.localScale = scale;

        //显示
        m_ObjEffect.SetActive(true);
    }

    /// <summary>
    /// 这里临时处理赤鸡天翔景城的法阵显示问题
    /// </summary>
    /// <param name="path"></param>
    /// <param name="instGo"></param>
    /// <param name="paramData"></param>
    void OnEffectLoadByChiJi(string path, GameObject instGo, EffectLogic.AddEffectData paramData, object scaleParam)
    {
        Tab_ChiJiBase tabData = DataInstance<Tab_ChiJiBase>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.ChiJiNowQuanId);
        Debug.LogError("ChiJiNowQuanId:" + GameManager.gameManager.PlayerDataPool.ChiJiNowQuanId);
        if (tabData == null)
        {
            return;
        }

        m_ObjEffect = instGo;
        m_ObjEffect.transform.parent = m_TransCached;
        // The ChiJi entry's PosX and PosY give the local horizontal position at a fixed local
        // height of 32; scale is Radii / 100, so Radii 500 gives a uniform scale of 5.
        m_ObjEffect.transform.localPosition = new Vector3(tabData.PosX, 32, tabData.PosY);

        Vector3 angle = new Vector3(0, 0, 0);
        m_ObjEffect.transform.localRotation = Quaternion.Euler(angle);

        Vector3 scale = Vector3.one * tabData.Radii / 100;
        m_ObjEffect.transform.localScale = scale;

        m_ObjEffect.SetActive(true);
    }

    public void SetDefaultShow(bool bShow)
    {
        m_bIsDefaultShow = bShow;
    }

    ////////////////////////////////////
    /// 赤鸡天翔景城特效
    ////////////////////////////////////

    //赤鸡 法阵特效 刷新
    public void UpdateChiJiEffectAnQuanQu()
    {
        // The lookup comes before any children are destroyed, so without a matching entry the
        // current effect is left as it is.
        Tab_ChiJiBase tabData = DataInstance<Tab_ChiJiBase>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.ChiJiNowQuanId);
        if (tabData == null)
        {
            return;
        }
        
        // Destroys every child of this object, including an effect loaded earlier, before the
        // replacement is queued with OnEffectLoadByChiJi as its callback.
        NGUITools.DestroyChildren(rootObj.transform);

        EffectLogic.AddEffectData paramData = 
            new EffectLogic.AddEffectData(rootObj, null, null, null, 0, 0);

        GameManager.gameManager.ABManager.AddLoadTask(   new EffectLoadTask().
                CreateOne(m_TabInfo.Path, paramData,
                        new EffectLoadTask.OnEffectLoad(OnEffectLoadByChiJi),
                        rootObj, null));
    }

    public int GetTabId()
    {
        // Valid only after Init has set m_TabInfo.
        return m_TabInfo.Id;
    }
}
