/*
 * Fills a star soul result tip with the equipment count, the experience gained and, when the level
 * changed, the old attack and level with their increases. Awake binds the widgets at once. It also
 * listens for two string events that bind widgets and subscribe the OnStarSoulInfo data handler,
 * or unsubscribe it; each handler ignores strings that IsEqualObjName rejects. The data event then
 * drives InitStarSoulMessage. Dispose unsubscribes everything, sends a network request with Type
 * 10 and drops the widget references.
 */
using UnityEngine;



/// <summary>
/// 星魂信息提示界面
/// </summary>
public class TipStarSoulMessageLogic : ComponentBase
{
    /// <summary>
    /// 装备数量
    /// </summary>
    private UILabel m_EquipCount;

    /// <summary>
    /// 经验值
    /// </summary>
    private UILabel m_ExpLabel;

    //攻击力变更
    /// <summary>
    /// 攻击力原值
    /// </summary>
    private UILabel m_OldAtk;
    /// <summary>
    /// 箭头1
    /// </summary>
    private GameObject m_Arrow1;
    /// <summary>
    /// 攻击力现值
    /// </summary>
    private UILabel m_CurAtk;

    //星魂等级变更
    /// <summary>
    /// 星魂等级原值
    /// </summary>
    private UILabel m_OldLevel;
    /// <summary>
    /// 箭头2
    /// </summary>
    private GameObject m_Arrow2;
    /// <summary>
    /// 星魂等级现值
    /// </summary>
    private UILabel m_CurLevel;

    /// <summary>
    /// 绑定组件类
    /// </summary>
    AttributeList m_attrlist;

    public override void Awake()
    {
        //初始化
        HandleOnEnable(rootObj.name);
        //绑定事件
        CEventManager.Instance.RegisterEvent<string>(EEventType.UpdateStarTipMessage, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.DestoryStarTipMessage, HandleOnDisable);
    }

    /// <summary>
    /// Binds the widgets before subscribing, so InitStarSoulMessage never runs before its labels
    /// are looked up.
    /// </summary>
    private void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }

        InitBing();
        CEventManager.Instance.RegisterEvent<EventUnit>(EEventType.OnStarSoulInfo, InitStarSoulMessage);
    }

    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent<EventUnit>(EEventType.OnStarSoulInfo, InitStarSoulMessage);
    }

    /// <summary>
    /// Dispose calls this directly, so disposing the tip always sends this request.
    /// </summary>
    void OnDestroy()
    {
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_GuaJiOperation_Ask req = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_GuaJiOperation_Ask();
        req.Type = 10;
        Shark.NetworkSystem.Instance.SendMessage(req);
    }

    //清理
    public override void Dispose()
    {
        // Unsubscribes the data handler before the widget fields are set to null below, so a late
        // OnStarSoulInfo event cannot reach cleared labels.
        HandleOnDisable(rootObj.name);
        OnDestroy();

        //注销事件
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UpdateStarTipMessage, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.DestoryStarTipMessage, HandleOnDisable);

        m_EquipCount = null;
        m_ExpLabel = null;
        m_OldAtk = null;
        m_Arrow1 = null;
        m_CurAtk = null;
        m_OldLevel = null;
        m_Arrow2 = null;
        m_CurLevel = null;

        m_attrlist = null;
    }

    /// <summary>
    /// 初始化绑定组件
    /// </summary>
    void InitBing()
    {
        // The AttributeList slots are fixed by index: 0 count, 1 exp, 2 old attack, 3 first arrow,
        // 4 attack gain, 5 old level, 6 second arrow, 7 level gain; both buttons, 0 and 1, close
        // the tip.
        m_attrlist = rootTransform.GetComponent<AttributeList>();

        m_EquipCount = m_attrlist.m_lstGameObj[0].GetComponent<UILabel>();
        m_ExpLabel = m_attrlist.m_lstGameObj[1].GetComponent<UILabel>();
        m_OldAtk = m_attrlist.m_lstGameObj[2].GetComponent<UILabel>();
        m_Arrow1 = m_attrlist.m_lstGameObj[3];
        m_CurAtk = m_attrlist.m_lstGameObj[4].GetComponent<UILabel>();
        m_OldLevel = m_attrlist.m_lstGameObj[5].GetComponent<UILabel>();
        m_Arrow2 = m_attrlist.m_lstGameObj[6];
        m_CurLevel = m_attrlist.m_lstGameObj[7].GetComponent<UILabel>();

        m_attrlist.m_lstUIButton[0].onClick.Add(new EventDelegate(CloseUIBtnOnClick));
        m_attrlist.m_lstUIButton[1].onClick.Add(new EventDelegate(CloseUIBtnOnClick));
    }

    /// <summary>
    /// 初始化星魂信息
    /// </summary>
    public void InitStarSoulMessage(EventUnit vData)
    {
        // A null event, missing data, or data that Equals(null) closes UI 245 instead of filling
        // the labels.
        if (vData == null || vData.GuaJiTunShiData == null || vData.GuaJiTunShiData.Equals(null))
        {
            UIManager.CloseUI(245);
            return;
        }

        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_EquipTunSHiByGuaJi_Ret data = vData.GuaJiTunShiData;
        //装备数量
        m_EquipCount.text = data.EquipCount + "";
        //经验值
        m_ExpLabel.text = data.TunShiExp + "";

        // Example: OldLvl 3 with attack 100 and CurLvl 5 with attack 160 gives "100", "+60", "3"
        // and "+2". If either level row is missing, the attack and level labels keep what they
        // showed before.
        if (data.OldLvl != data.CurLvl)
        {
            Shark.Tab_StarSoulLevel oldLevelEntry = Shark.DataInstance<Shark.Tab_StarSoulLevel>.Instance.GetDataById(data.OldLvl);
            Shark.Tab_StarSoulLevel curLevelEntry = Shark.DataInstance<Shark.Tab_StarSoulLevel>.Instance.GetDataById(data.CurLvl);
            if (oldLevelEntry != null && curLevelEntry != null)
            {
                //原始攻击力
                m_OldAtk.text = oldLevelEntry.AttackValue.ToString();
                //攻击力+变化值
                m_CurAtk.text = "+" + (curLevelEntry.AttackValue - oldLevelEntry.AttackValue);
                //原始级数
                m_OldLevel.text = data.OldLvl.ToString();
                //级数+变化值
                m_CurLevel.text = "+" + (data.CurLvl - data.OldLvl);
            }
        }
        else
        {
            // With no level change, both old values read 0, both gains are blank and both arrows
            // are hidden.
            m_OldAtk.text = "0";
            m_Arrow1.SetActive(false);
            m_CurAtk.text = "";
            m_OldLevel.text = "0";
            m_Arrow2.SetActive(false);
            m_CurLevel.text = "";
        }
    }

    /// <summary>
    /// 关闭ui
    /// </summary>
    public void CloseUIBtnOnClick()
    {
        // This is the same UI id that InitStarSoulMessage closes on missing data.
        UIManager.CloseUI(245);
    }
}
