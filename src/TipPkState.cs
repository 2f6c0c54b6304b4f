/*
 * Drives two NGUI popups, each wired from its component attribute list in Awake and subscribed to
 * the CEventManager bus only while its root object is enabled. TipInvite rebuilds a grid of
 * InviteItem rows from the cached function-event data and lets the player refuse them all. It
 * closes itself at the end of a frame once the grid has no children. TipPkState shows PkValue,
 * backpack totals for items 103000078 and 103000079, a daily limit derived from mission data and
 * the overlay count of impact 9998, and refreshes them on ET_RSGamingGood. Its buttons either use
 * one of an item or open UI 18 on a shop page.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Shark;

/// <summary>
/// The grid's child count is the only record of how many invites remain, and CheckTipInvite relies
/// on it.
/// </summary>
public class TipInvite : ComponentBase
{
    /// <summary>
    /// The scroll view is reset after each grid reposition, so the list returns to its start
    /// whenever rows change.
    /// </summary>
    UIScrollView m_InviteScrollView;
    UIGrid m_InviteGrid;
    /// <summary>
    /// The template row, cloned once per invite entry by UpdateInviteList.
    /// </summary>
    GameObject m_InviteItemObj;

    /// <summary>
    /// Relies on the attribute list order: objects 0–2 are the scroll view, grid and row template;
    /// buttons 0 and 1 both close and button 2 refuses all. A shorter list throws here, before any
    /// event is registered.
    /// </summary>
    void InitInspector()
    {
        AttributeList attrList = GetAttrList();

        var objlist = attrList.m_lstGameObj;
        var btnlist = attrList.m_lstUIButton;

        this.m_InviteScrollView = objlist[0].GetComponent<UIScrollView>();
        this.m_InviteGrid = objlist[1].GetComponent<UIGrid>();
        this.m_InviteItemObj = objlist[2];

        btnlist[0].onClick.Add(new EventDelegate(CloseUIBtnOnClcik));
        btnlist[1].onClick.Add(new EventDelegate(CloseUIBtnOnClcik));
        btnlist[2].onClick.Add(new EventDelegate(OnAutoRefuseBtnClick));
    }

    /// <summary>
    /// InitInspector must run before UpdateInviteList, which uses the grid and template.
    /// HandleOnEnable is called directly with the own root name so the per-enable handlers are live
    /// from creation. The generic enable/disable listeners then keep them in step with later
    /// activation.
    /// </summary>
    public override void Awake()
    {
        InitInspector();

        //初始化邀请列表
        UpdateInviteList();

        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ET_HandleOnEnable, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ET_HandleOnDisable, HandleOnDisable);
    }

    void HandleOnEnable(string str)
    {
        // Enable/disable broadcasts carry an object name; only the one matching this root
        // registers the invite handlers.
        if (!IsEqualObjName(str))
            return;

        {
            CEventManager.Instance.RegisterEvent(EEventType.ET_CheckTipInvite, CheckTipInvite);
            CEventManager.Instance.RegisterEvent(EEventType.ET_UpdateInviteList, UpdateInviteList);
            CEventManager.Instance.RegisterEvent(EEventType.ET_RSUpdateLogonChannel, UpdateList);
        }
    }

    void HandleOnDisable(string str)
    {
        // Mirrors HandleOnEnable, so each handler registered there is removed when this root is
        // disabled.
        if (!IsEqualObjName(str))
            return;

        {
            CEventManager.Instance.UnRegisterEvent(EEventType.ET_CheckTipInvite, CheckTipInvite);
            CEventManager.Instance.UnRegisterEvent(EEventType.ET_UpdateInviteList, UpdateInviteList);
            CEventManager.Instance.UnRegisterEvent(EEventType.ET_RSUpdateLogonChannel, UpdateList);
        }
    }

    public override void Dispose()
    {
        // Dropping the per-enable handlers first covers the case where no disable broadcast
        // arrived before disposal.
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_HandleOnEnable, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_HandleOnDisable, HandleOnDisable);
    }

    void UpdateList()
    {
        // Handler for ET_RSUpdateLogonChannel; the relayout is deferred through the coroutine
        // manager rather than run now.
        StartCoroutineManager.inst.ProcessFun(StartUpdate());
    }

    IEnumerator StartUpdate()
    {
        // Object.Destroy only takes effect after the current update loop, so waiting for the end
        // of the frame lets Reposition see the grid without rows just destroyed by
        // OnAutoRefuseBtnClick.
        yield return new WaitForEndOfFrame();
        UpdateTipInviteList();
    }

    void UpdateTipInviteList()
    {
        this.m_InviteGrid.Reposition();
        this.m_InviteScrollView.ResetPosition();
    }

    void UpdateInviteList()
    {
        // When the cached unit is null nothing changes, not even the layout.
        var EventUnit = GameManager.gameManager.FuncEventManager.CacheEventUnitData;
        if (EventUnit != null)
        {
            switch ((EventUnit.EventType))
            {
                #region 队伍邀请
                // Team invites are added from the last list entry to the first, so a list [A, B,
                // C] becomes children C, B, A.
                case 3:
                    //将数据与控件挂钩
                    var teamDataList = EventUnit.TeamDataList;
                    // Existing rows are destroyed only when new data exists; a null or empty list
                    // leaves the previous rows in place.
                    if (teamDataList != null && teamDataList.Count > 0)
                    {
                        NGUITools.DestroyChildren(this.m_InviteGrid.transform);

                        for (int i = teamDataList.Count - 1; i >= 0; --i)
                        {
                            GameObject item = NGUITools.AddChild(this.m_InviteGrid.gameObject, this.m_InviteItemObj, true);
                            var comp = CheckAndAddComp<InviteItem>(item, true, null);
                            comp.InitItem_Team(EventUnit.EventType, teamDataList[i]);
                        }
                    }
                    break;
                #endregion

                #region 公会邀请
                // Guild invites keep list order, unlike the team case: [A, B, C] becomes children
                // A, B, C.
                case 4:
                    //将数据与控件挂钩
                    var guildDataList = EventUnit.GuildDataList;
                    if (guildDataList != null && guildDataList.Count > 0)
                    {
                        NGUITools.DestroyChildren(this.m_InviteGrid.transform);

                        for (int i = 0; i < guildDataList.Count; ++i)
                        {
                            GameObject item = NGUITools.AddChild(this.m_InviteGrid.gameObject, this.m_InviteItemObj, true);
                            var comp = CheckAndAddComp<InviteItem>(item, true, null);
                            comp.InitItem_Guild(EventUnit.EventType, guildDataList[i]);
                        }
                    }
                    break;
                #endregion
                #region 邮件绑定
                // Type 5 and any other type build no rows but still reach the relayout after the
                // switch.
                case 5:
                    break;
                #endregion
                default: break;
            }

            //调整列表位置
            UpdateTipInviteList();
        }
    }

    public void CloseUIBtnOnClcik()
    {
        // Plays sound 22003 and closes UI 166; this is also the path Close takes when the grid is
        // empty.
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);
        UIManager.CloseUI(166, true);
    }

    /// <summary>
    /// Walks children from last to first, refusing each row's invite and destroying it. Because
    /// Destroy is deferred, childCount still counts these rows until the frame ends. While this
    /// root is enabled, the two events fired afterwards reach CheckTipInvite and UpdateList, which
    /// both wait for the end of the frame before reading the grid.
    /// </summary>
    public void OnAutoRefuseBtnClick()
    {
        //清除邀请列表的邀请
        for (int i = m_InviteGrid.transform.childCount - 1; i >= 0; --i)
        {
            Transform child = m_InviteGrid.transform.GetChild(i);

            //拒绝邀请
            InviteItem comp = CheckAndAddComp<InviteItem>(child.gameObject, true, null);
            // A row for which no InviteItem comes back is still destroyed, just not refused.
            if (comp != null)
            {
                comp.RefuseInvite();
            }

            UnityEngine.Object.Destroy(child.gameObject);
        }

        //触发事件_检测邀请弹出界面是否需要关闭与更新
        CEventManager.Instance.FireEvent(EEventType.ET_CheckTipInvite);
        CEventManager.Instance.FireEvent(EEventType.ET_RSUpdateLogonChannel);
    }


    //检测邀请列表是否为空
    void CheckTipInvite()
    {
        // Handler for ET_CheckTipInvite; the empty check runs in a coroutine so it counts children
        // after pending destroys.
        StartCoroutineManager.inst.ProcessFun(Close());
    }

    IEnumerator Close()
    {
        yield return new WaitForEndOfFrame();

        // Closes only when no rows remain; otherwise the popup stays open and nothing else
        // happens.
        if (m_InviteGrid.transform.childCount == 0)
        {
            //关闭界面
            CloseUIBtnOnClcik();
        }
    }
}

/// <summary>
/// 杀意界面
/// </summary>
public class TipPkState : ComponentBase
{
    /// <summary>
    /// These public references are overwritten by InitInspector in Awake, so values set before
    /// Awake are replaced.
    /// </summary>
    public GameObject m_QXAddObj;
    public GameObject m_TQAddObj;

    public UIItemCtrl m_QXItemIcon;
    public UIItemCtrl m_TQItemIcon;

    //杀意
    public UILabel m_ShaYiValue;
    public UILabel m_ShaYiInfo;

    //清心丹
    public UILabel m_QXCount;
    public UILabel m_Limit;
    //满天丸
    public UILabel m_TianQianValue;
    public UILabel m_TianQianInfo;
    public UILabel m_TQCount;

    /// <summary>
    /// Loaded in InitPkState; SetDayLimit reads LimitMDId from m_QingXinDan, so it cannot run
    /// before InitPkState.
    /// </summary>
    Tab_CommonItem m_QingXinDan;
    Tab_CommonItem m_ManTianWan;

    /// <summary>
    /// The attribute list order is fixed. Objects 0–1 are the add markers, 2–3 the item icons and 4
    /// a quality effect shared by both icons. Labels 0–6 and buttons 0–4 map to the fields and
    /// handlers assigned below.
    /// </summary>
    void InitInspector()
    {
        AttributeList attrList = GetAttrList();

        var objlist = attrList.m_lstGameObj;
        var lbllist = attrList.m_lstLabel;
        var btnlist = attrList.m_lstUIButton;

        m_QXAddObj = objlist[0];
        m_TQAddObj = objlist[1];

        m_QXItemIcon = CheckAndAddComp<UIItemCtrl>(objlist[2], true, null);
        m_TQItemIcon = CheckAndAddComp<UIItemCtrl>(objlist[3], true, null);

        m_QXItemIcon.SetQualityEffect(objlist[4]);
        m_TQItemIcon.SetQualityEffect(objlist[4]);

        // Each icon's root must carry a UIButton; a click calls the icon's own BtnOnClick, not a
        // handler of this class.
        m_QXItemIcon.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_QXItemIcon.BtnOnClick));
        m_TQItemIcon.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_TQItemIcon.BtnOnClick));

        m_ShaYiValue = lbllist[0];
        m_ShaYiInfo = lbllist[1];

        m_QXCount = lbllist[2];
        m_Limit = lbllist[3];
        m_TianQianValue = lbllist[4];
        m_TianQianInfo = lbllist[5];
        m_TQCount = lbllist[6];

        btnlist[0].onClick.Add(new EventDelegate(CloseUIBtnOnClick));
        btnlist[1].onClick.Add(new EventDelegate(QXBtnOnClick));
        btnlist[2].onClick.Add(new EventDelegate(TQBtnOnClick));
        btnlist[3].onClick.Add(new EventDelegate(QXGoShop));
        btnlist[4].onClick.Add(new EventDelegate(TQGoShop));
    }

    /// <summary>
    /// InitPkState needs the labels and icons from InitInspector, so this order is required. Only
    /// the ET_RSGamingGood subscription follows the enable state.
    /// </summary>
    public override void Awake()
    {
        InitInspector();

        //初始化杀意
        InitPkState();

        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ET_HandleOnEnable, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ET_HandleOnDisable, HandleOnDisable);
    }

    void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
            return;

        // UpdatePkState is subscribed only when the broadcast name matches this root.
        CEventManager.Instance.RegisterEvent(EEventType.ET_RSGamingGood, UpdatePkState);
    }

    void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
            return;

        CEventManager.Instance.UnRegisterEvent(EEventType.ET_RSGamingGood, UpdatePkState);
    }

    public override void Dispose()
    {
        // Removes the UpdatePkState subscription before detaching from the enable/disable
        // broadcasts.
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_HandleOnEnable, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_HandleOnDisable, HandleOnDisable);
    }

    //初始化
    public void InitPkState()
    {
        //获取表数据
        m_QingXinDan = DataInstance<Tab_CommonItem>.Instance.GetDataById(103000078);
        m_ManTianWan = DataInstance<Tab_CommonItem>.Instance.GetDataById(103000079);

        //初始化
        m_ShaYiValue.text = GameManager.gameManager.PlayerDataPool.PkValue.ToString();

        //设置清心丹
        Games.Item.CItem itemQXD = new Games.Item.CItem();
        // The icon gets a fresh CItem with only ItemId set, so it shows the item type regardless
        // of what the backpack holds.
        itemQXD.ItemId = 103000078;
        m_QXItemIcon.ChangeItem(itemQXD);

        //总数量0就显示添加道具
        int QXCount = GetItemCount(103000078);
        // A zero total shows the add marker and blanks the count; any positive total hides the
        // marker and shows the sum from GetItemCount.
        if (QXCount == 0)
        {
            m_QXAddObj.SetActive(true);
            m_QXCount.text = "";
        }
        else
        {
            m_QXAddObj.SetActive(false);
            m_QXCount.text = QXCount.ToString();
        }

        //限制
        SetDayLimit();
 
        //设置满天丸
        Games.Item.CItem itemMTW = new Games.Item.CItem();
        itemMTW.ItemId = 103000079;
        m_TQItemIcon.ChangeItem(itemMTW);

        //检索buff
        if (IsHaveTianQianBuff())
        {
            //改变数值
            List<Games.ImpactModle.ClientImpactInfo> cImpactInfoList = GameManager.gameManager.PlayerDataPool.ClientImpactInfo;

            if (cImpactInfoList.Count > 0)
            {
                // If several impacts carry id 9998, the last one in the list sets the label.
                for (int i = 0; i < cImpactInfoList.Count; i++)
                {
                    Games.ImpactModle.ClientImpactInfo impact = cImpactInfoList[i];
                    if (impact.ImpactId == 9998)
                    {
                        m_TianQianValue.text = impact.OverLayCount.ToString();
                    }
                }
            }
        }
        else
        {
            m_TianQianValue.text = "0";
        }

        //总数量0就显示添加道具
        int TQCount = GetItemCount(103000079);
        if (TQCount == 0)
        {
            m_TQAddObj.SetActive(true);
            m_TQCount.text = "";
        }
        else
        {
            m_TQAddObj.SetActive(false);
            m_TQCount.text = TQCount.ToString();
        }
    }
 
    /// <summary>
    /// The mission value packs two numbers: value / 100 is a refresh-time base and value % 100 a
    /// used count. If CheckRefreshTime returns a different base, the stored count is ignored and 10
    /// shows. Otherwise the label shows 10 minus the count; for example, 4503 gives base 45 and
    /// count 3, so 7.
    /// </summary>
    void SetDayLimit()
    {
        //  index/100 为刷新时间
        int BaseIndex = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)(m_QingXinDan.LimitMDId)) / 100;
        var time = TimeCheckHelp.CheckRefreshTime(BaseIndex, ERefreshType.Daily);
        if (time != BaseIndex)
        {
            m_Limit.text = (10).ToString();
        }
        else
        {
            m_Limit.text = (10 - (GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)(m_QingXinDan.LimitMDId)) % 100)).ToString();
        }
    }

    /// <summary>
    /// A linear scan of the player's client impacts for ImpactId 9998; an empty list returns false.
    /// </summary>
    bool IsHaveTianQianBuff()
    {
        List<Games.ImpactModle.ClientImpactInfo> cImpactInfoList = GameManager.gameManager.PlayerDataPool.ClientImpactInfo;

        if (cImpactInfoList.Count > 0)
        {
            for (int i = 0; i < cImpactInfoList.Count; i++)
            {
                if (cImpactInfoList[i].ImpactId == 9998)
                {
                    return true;
                }
            }
        }

        return false;
    }

    //数据更新
    public void UpdatePkState()
    {
        //杀意更新
        m_ShaYiValue.text = GameManager.gameManager.PlayerDataPool.PkValue.ToString();

        //清心丹更新
        //道具数量更新
        int QXCount = GetItemCount(103000078);
        if (QXCount == 0)
        {
            m_QXAddObj.SetActive(true);
            m_QXCount.text = "";
        }
        else
        {
            m_QXAddObj.SetActive(false);
            m_QXCount.text = QXCount.ToString();
        }

        //限制
        SetDayLimit();

        //设置满天丸的数值 //取值
        int tqValue = 0;
        // This is the same impact read as in InitPkState, but the overlay count is also kept in
        // tqValue for the check below. It stays 0 when the impact is absent.
        if (IsHaveTianQianBuff())
        {
            List<Games.ImpactModle.ClientImpactInfo> cImpactInfoList = GameManager.gameManager.PlayerDataPool.ClientImpactInfo;
            //改变数值
            if (cImpactInfoList.Count > 0)
            {
                for (int i = 0; i < cImpactInfoList.Count; i++)
                {
                    Games.ImpactModle.ClientImpactInfo impact = cImpactInfoList[i];
                    if (impact.ImpactId == 9998)
                    {
                        m_TianQianValue.text = impact.OverLayCount.ToString();
                        tqValue = impact.OverLayCount;
                    }
                }
            }
        }
        else
        {
            m_TianQianValue.text = "0";
        }

        // Fires ET_RSUpdatePkState with 2 only when PkValue and the overlay count are both zero; a
        // nonzero value in either fires nothing.
        if (GameManager.gameManager.PlayerDataPool.PkValue == 0)
        {
            if (tqValue == 0)
            {
                CEventManager.Instance.FireEvent<int>(EEventType.ET_RSUpdatePkState, 2);
            }
        }

        //道具数量更新
        //总数量0就显示添加道具
        int TQCount = GetItemCount(103000079);
        if (TQCount == 0)
        {
            m_TQAddObj.SetActive(true);
            m_TQCount.text = "";
        }
        else
        {
            m_TQAddObj.SetActive(false);
            m_TQCount.text = TQCount.ToString();
        }
    }

    /// <summary>
    /// Sums ItemCount over every backpack entry with this id, so split stacks add up: stacks of 5
    /// and 3 give 8. Returns 0 when nothing matches or the list is empty.
    /// </summary>
    int GetItemCount(int nItemId)
    {
        int count = 0;
        List<Games.Item.CItem> cItemList = GameManager.gameManager.PlayerDataPool.BackPack.GetList();

        for (int i = 0; i < cItemList.Count; i++)
        {
            Games.Item.CItem item = cItemList[i];
            if (item.ItemId == nItemId)
            {
                count += item.ItemCount;
            }
        }

        return count;
    }

    //点击使用清心丹
    public void QXBtnOnClick()
    {
        //有道具直接使用
        if (GetItemCount(103000078) > 0)
        {
            // Uses one of the entry that GetItemByItemId returns; the check above counts all
            // stacks, not this entry alone.
            Games.Item.CItem cItem = GameManager.gameManager.PlayerDataPool.BackPack.GetItemByItemId(103000078);
            Singleton<ObjManager>.Instance.MainPlayer.UseItem(cItem, 1);
        }
        else
        {
            // With none in the backpack, the use button falls through to the shop path.
            QXGoShop();
        }
    }

    //购买清心丹
    public void QXGoShop()
    {
        // IsGoToShop is set before UI 18 opens; OpenOnCall_QX runs as its open callback.
        GameManager.gameManager.PlayerDataPool.IsGoToShop = true;
        UIManager.ShowUI(18, OpenOnCall_QX, null);
    }

    void OpenOnCall_QX(bool bSync, params object[] vParams)
    {
        // Fires ET_OpenShopPage with 1030000780, then moves UI 167, the one CloseUIBtnOnClick
        // closes, to local position (5000, 5000) instead of closing it.
        CEventManager.Instance.FireEvent<int>(EEventType.ET_OpenShopPage, 1030000780);
        UIManager.GetUIByUIInfo(167).transform.localPosition = new Vector3(5000f, 5000f, 0f);
    }

    //点击使用满天丸
    public void TQBtnOnClick()
    {
        //有道具直接使用
        if (GetItemCount(103000079) > 0)
        {
            // Same flow as QXBtnOnClick, for item 103000079.
            Games.Item.CItem cItem = GameManager.gameManager.PlayerDataPool.BackPack.GetItemByItemId(103000079);
            Singleton<ObjManager>.Instance.MainPlayer.UseItem(cItem, 1);
        }
        else
        {
            TQGoShop();
        }
    }

    //购买满天丸
    public void TQGoShop()
    {
        // Same as QXGoShop, but its callback is OpenOnCall_TQ.
        GameManager.gameManager.PlayerDataPool.IsGoToShop = true;
        UIManager.ShowUI(18, OpenOnCall_TQ, null);
    }

    void OpenOnCall_TQ(bool bSync, params object[] vParams)
    {
        // Differs from OpenOnCall_QX only in the page value 1030000790.
        CEventManager.Instance.FireEvent<int>(EEventType.ET_OpenShopPage, 1030000790);
        UIManager.GetUIByUIInfo(167).transform.localPosition = new Vector3(5000f, 5000f, 0f);
    }

    public void CloseUIBtnOnClick()
    {
        // Closes UI 167 without the sound that TipInvite plays when it closes.
        UIManager.CloseUI(167, true);
    }
}
