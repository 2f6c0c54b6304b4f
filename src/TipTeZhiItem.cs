/*
 * Shows a pop-up tip for one item, chosen by an id from Tab_XingHunItemBase. Init plays a scale-in
 * tween and reads the row. It then fills the name, quality background, item control, decomposition
 * exp and no-path text, and places the tip beside the given point. Awake must run first, since
 * every fill step uses widgets that InitInspector takes from the AttributeList slots. CheckToClose
 * calls ClosePopEquipUI when a fresh touch lands outside both the tip background and the item
 * control's root object, and ClosePopEquipUI also clears that control's selection.
 */
using Shark;
using Games.GlobeDefine;
using Games.Item;
using Games.LogicObj;
using UnityEngine;



public class TipTeZhiItem : ComponentBase
{
    private GameObject m_BgIcon;
    private UISprite m_QuailtyBg;
    private TeZhiItemCtrl m_EquipCtrl;
    // 道具名称
    private UILabel m_TeZhiName;
    private TeZhiFenJieTip m_FenJieATip;
    //动画参考挂点
    private UIWidget m_AnchorWidget;
    // 获得途径
    private GameObject m_GetPathObj;
    private UILabel m_NoPathLabel;
    private GameObject m_ButtonGo;

    private GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiItem m_EquipItem;
    private Tab_XingHunItemBase m_Data;
    private TeZhiItemCtrl m_ItemCtrl;

    /// <summary>
    /// Binds widgets by slot position in the AttributeList, so the prefab's list order must match:
    /// game objects 0 to 4, sprite 0, and labels 0 and 1. If the component is missing, the method
    /// only logs and returns, and every field stays null.
    /// </summary>
    private void InitInspector()
    {
        var atts = rootTransform.GetComponent<AttributeList>();
        if (atts == null)
        {
            Debug.LogError(rootObj.name + "缺失 AttributeList");
            return;
        }
        var objList = atts.m_lstGameObj;
        m_BgIcon = objList[0];
        m_EquipCtrl = CheckAndAddComp<TeZhiItemCtrl>(objList[1], true, null);
        m_FenJieATip = CheckAndAddComp<TeZhiFenJieTip>(objList[2], true,null);
        m_AnchorWidget = objList[3].GetComponent<UIWidget>();
        m_GetPathObj = objList[4];

        var spriteList = atts.m_lstSprite;
        m_QuailtyBg = spriteList[0];

        var labelList = atts.m_lstLabel;
        m_TeZhiName = labelList[0];
        m_NoPathLabel = labelList[1];
    }

    public override void Awake()
    {
        InitInspector();
    }

    public override void Dispose()
    {
        m_BgIcon = null;
        m_EquipCtrl = null;
        m_FenJieATip = null;
        m_AnchorWidget = null;
        m_GetPathObj = null;
        m_QuailtyBg = null;
        m_TeZhiName = null;
        m_NoPathLabel = null;
    }

    /// <summary>
    /// Opens the tip toward the chosen side. When bIsRight is true the pivot is top-left and each
    /// child of the anchor shifts right by half the widget width; otherwise the pivot is top-right
    /// and the children shift left. With a width of 400, children sit at x = 200 or x = -200. An
    /// existing TweenScale is reused, else one is added, and it is set to grow once from zero to
    /// full size over 0.25 s, ignoring time scale, along a three-key curve.
    /// </summary>
    private void ScaleEffect(bool bIsRight)
    {
        if (m_AnchorWidget != null)
        {
            if (bIsRight)
            {
                m_AnchorWidget.pivot = UIWidget.Pivot.TopLeft;
                for (int i = 0; i < m_AnchorWidget.transform.childCount; i++)
                {
                    m_AnchorWidget.transform.GetChild(i).localPosition = new Vector3(m_AnchorWidget.width / 2, 0f, 0f);
                }
            }
            else
            {
                m_AnchorWidget.pivot = UIWidget.Pivot.TopRight;
                for (int i = 0; i < m_AnchorWidget.transform.childCount; i++)
                {
                    m_AnchorWidget.transform.GetChild(i).localPosition = new Vector3(-m_AnchorWidget.width / 2, 0f, 0f);
                }
            }
            TweenScale tweenScale = m_AnchorWidget.gameObject.GetComponent<TweenScale>();
            if (tweenScale == null)
            {
                tweenScale = m_AnchorWidget.gameObject.AddComponent<TweenScale>();
            }
            tweenScale.from = Vector3.zero;
            tweenScale.to = new Vector3(1f, 1f, 1f);
            tweenScale.style = UITweener.Style.Once;
            tweenScale.duration = 0.25f;
            tweenScale.delay = 0f;
            tweenScale.ignoreTimeScale = true;
            tweenScale.animationCurve = new AnimationCurve(new Keyframe[]
            { new Keyframe (0f, 0.001708984f, 2.513753f, 2.513753f), 
              new Keyframe (0.25f, 0.65f, 2.32096f, 1.031073f), 
              new Keyframe (1f, 1f, 0.09053117f, 0.09053117f) });
        }
    }


    /// <summary>
    /// The tween starts before the data lookup, so it runs even if the id has no row. In that case
    /// the method returns before the fill steps and UpdateSize, and the tip keeps its earlier text
    /// and position.
    /// </summary>
    public void Init(int nItemId, Vector3 pos, bool bIsRight)
    {
        ScaleEffect(bIsRight);
        m_ItemCtrl = GameManager.gameManager.PlayerDataPool.TeZhiItemCtrl;
        m_EquipItem = GameManager.gameManager.PlayerDataPool.TeZhiItem;
        if (m_ItemCtrl != null)
        {
            // CheckToClose treats touches on this object as inside the tip, so a touch on the item
            // control's root object does not close it.
            m_ButtonGo = m_ItemCtrl.rootObj;
        }
        else
        {
            m_ButtonGo = null;
        }

        m_Data = DataInstance<Tab_XingHunItemBase>.Instance.GetDataById(nItemId);
        if (m_Data == null)
        {
            return;
        }

        InitBaseInfo();
        InitFenJie();
        InitGetPath();

        UpdateSize(pos, bIsRight);
    }

    /// <summary>
    /// Moves the position half the background width toward the open side. It then clamps y so that
    /// the background, hanging fHeight down from pos.y, stays above the bottom of the UIRoot's
    /// manual height. Example: manualHeight 720 gives 360; with fHeight 300 and pos.y -200, -200 +
    /// 360 = 160 is under 300, so pos.y becomes -60. The x side is not clamped here.
    /// </summary>
    private void UpdateSize(Vector3 pos, bool bIsRight)
    {
        float fWidth = m_BgIcon.GetComponent<UISprite>().width;
        float fHeight = m_BgIcon.GetComponent<UISprite>().height;
        if (bIsRight)
        {
            pos.x += fWidth / 2;
        }
        else
        {
            pos.x -= fWidth / 2;
        }

        UIRoot rFNibble = UIRoot.list[0];
        if (rFNibble == null)
        {
            Debug.LogError("UIRoot is null !");
        }

        float fScreenHeight = rFNibble.manualHeight / 2;
        if ((pos.y + fScreenHeight) < fHeight)
        {
            pos.y = (fHeight - fScreenHeight);
        }

        rootTransform.localPosition = pos;
    }

    public void InitBaseInfo()
    {
        m_TeZhiName.text = m_Data.Name;
        m_EquipCtrl.ChangeItem(m_Data.Id, false, false);

        if (m_QuailtyBg != null)
        {
            m_QuailtyBg.spriteName = PopTip.GetQualityBg(m_Data.Quality);
        }
    }

    public void InitFenJie()
    {
        if (m_FenJieATip != null)
        {
            m_FenJieATip.InitFenJie(m_Data.Exp);
        }
    }

    /// <summary>
    /// Looks up the path row by the item's GetPathId and writes the dictionary string whose key is
    /// NoPathID wrapped as #{…}. A missing row only logs an error, and the label keeps its earlier
    /// text.
    /// </summary>
    public void InitGetPath()
    {
        Tab_GetPathInfo getPath = DataInstance<Tab_GetPathInfo>.Instance.GetDataById(m_Data.GetPathId);
        if (getPath != null)
        {
            m_NoPathLabel.text = StrDictionary.GetClientDictionaryString("#{" + getPath.NoPathID + "}");
        }
        else
        {
            Debug.LogError("Tab_GetPathInfo表 ID 为 " + m_Data.GetPathId + " 的数据不存在！");
        }
    }

    ////--------------------------------------------
    public void CheckToClose()
    {
        // Only a touch in the Began or Canceled phase can close the tip; any touch that is moving,
        // stationary or ended keeps it open at once. For the other touches, a ray from the UI
        // camera collects every collider along it, and a hit on the background object or on
        // m_ButtonGo keeps the tip open. The tip closes only when no touch kept it open.
        if (Input.touchCount > 0)
        {
            bool bIsClose = true;

            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch t = Input.GetTouch(i);
                if (t.phase == TouchPhase.Moved || t.phase == TouchPhase.Ended || t.phase == TouchPhase.Stationary)
                {
                    bIsClose = false;
                    break;
                }

                Ray mRay = UICamera.mainCamera.ScreenPointToRay(t.position);
                //射线检测返回结果为 碰撞体信息的 数组
                RaycastHit[] hitInfo = Physics.RaycastAll(mRay);
                for (int j = 0; j < hitInfo.Length; ++j)
            {
                if (hitInfo[j].collider.gameObject == m_BgIcon)
                {
                    bIsClose = false;
                    break;
                }

                if (m_ButtonGo != null && hitInfo[j].collider.gameObject == m_ButtonGo)
                {
                    bIsClose = false;
                    break;
                }
            }

                if (!bIsClose)
                {
                    break;
                }
            }

            if (bIsClose)
            {
                ClosePopEquipUI();
            }
        }
    }

    // 关闭弹出装备界面
    public void ClosePopEquipUI()
    {
        // The control is cleared after it is deselected, so a second close call skips SetSelect.
        if (m_EquipCtrl != null)
        {
            m_EquipCtrl.SetSelect(false);
        }

        m_EquipCtrl = null;
        UIManager.CloseUI(438);
    }
    ////--------------------------------------------

}
