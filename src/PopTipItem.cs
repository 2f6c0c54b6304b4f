/*
 * Builds and runs an item tooltip. InitInspector, called from Awake, binds every widget from fixed
 * AttributeList slots, so Init depends on it having run. Init reads the selected item and its
 * control from the shared player data pool and fills the name, binding, use-limit, summary, expiry
 * and daily or lifetime count labels. It then optionally builds the get-path list and the action
 * buttons, and finally calls UpdateSize to stack the sections vertically and place the panel. Each
 * Update checks touches and closes the tooltip on a fresh tap that lands outside both the
 * background and the clicked item's own object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Shark;
using Games.Item;

public class PopTipItem : ComponentBase
{
    GameObject _PopGetPathObj;
    GameObject _GetPathItemObj;
    GameObject m_GetPathBg;
    GameObject _ButtonObj;

    GameObject m_DailyLimitObj;
    GameObject m_HistoryLimitObj;

    UIItemCtrl _PopItemCtrl;
    ItemButtonLogic _ButtonControl;

    UIScrollView _PathScrollView;
    UIScrollView m_ItemScrollView;
    UIGrid _PathGrid;
    UIWidget m_AnchorWidget;
    BoxCollider m_CenterBox;

    UILabel _PopItemName;
    UILabel _PopItemBindStatic;
    UILabel _PopItemUseLimit;
    UILabel _PopItemSummary;
    UILabel m_NoPathLabel;
    UILabel m_CountLimit;
    UILabel m_TimeLimit;
    UILabel m_DailtLimit;
    UILabel m_HistoryLimit;

    UISprite m_BgIcon;
    UISprite m_QualityBg;

    /// <summary>
    /// Warehouse indices are only passed through to ItemButtonLogic.Init; the guild and treasure
    /// ones start at -1 from InitAttr until Init overwrites them.
    /// </summary>
    int m_WarehouseIndex;
    int m_GuildWarehouseIndex;
    int m_TreasureWarehouseIndex;

    /// <summary>
    /// Set true only by ShowButton and read by UpdateSize to decide whether to reserve height for
    /// the button row, so ShowButton must run before UpdateSize.
    /// </summary>
    bool m_IsShowButton = false;
    bool bIsRight;

    Dictionary<int, int> m_CacheBtn = null;

    /// <summary>
    /// Object of the item control that opened the tip; CheckToClose treats a touch on it like a
    /// touch on the tooltip, so tapping that item does not close the tip.
    /// </summary>
    GameObject m_ButtonGo = null;

    enum EButtonType
    {
        Type_Item = 0,
        Type_Equip = 1,
        Type_GodEquip,
        Type_NoBtn,
    }

    /// <summary>
    /// Table row of the selected item, set in Init and read again by CheckTimeLimit and UpdateSize.
    /// </summary>
    Tab_CommonItem itemT;
    UIItemCtrl m_ItemCtrl;
    CItem m_SelectItem;

    void InitAttr()
    {
        m_GuildWarehouseIndex = -1;
        m_TreasureWarehouseIndex = -1;
        m_CacheBtn = new Dictionary<int, int>();
    }

    void InitInspector()
    {
        // Widgets come from fixed index slots, so these indices must match the prefab's
        // AttributeList order; reordering the list binds the wrong objects.
        AttributeList list = rootObj.transform.GetComponent<AttributeList>();

        var ListGameObject = list.m_lstGameObj;
        var ListUISprite = list.m_lstSprite;
        var ListUILabel = list.m_lstLabel;

        _PopGetPathObj = ListGameObject[0];
        _GetPathItemObj = ListGameObject[1];
        m_GetPathBg = ListGameObject[2];
        _ButtonObj = ListGameObject[3];
        m_DailyLimitObj = ListGameObject[4];
        m_HistoryLimitObj = ListGameObject[5];

        _PopItemCtrl = CheckAndAddComp<UIItemCtrl>(ListGameObject[6]);
        _ButtonControl = CheckAndAddComp<ItemButtonLogic>(ListGameObject[7]);

        _PathScrollView = ListGameObject[8].GetComponent<UIScrollView>();
        m_ItemScrollView = ListGameObject[9].GetComponent<UIScrollView>();
        _PathGrid = ListGameObject[10].GetComponent<UIGrid>();
        m_AnchorWidget = ListGameObject[11].GetComponent<UIWidget>();
        m_CenterBox = ListGameObject[12].GetComponent<BoxCollider>();

        _PopItemCtrl.SetQualityEffect(ListGameObject[13]);

        // The click list is cleared before adding, so the tooltip icon runs only the item
        // control's BtnOnClick even if the prefab carried other handlers.
        _PopItemCtrl.rootObj.GetComponent<ProUIButton>().onClick.Clear();
        _PopItemCtrl.rootObj.GetComponent<ProUIButton>().onClick.Add(new EventDelegate(_PopItemCtrl.BtnOnClick));

        _PopItemName = ListUILabel[0];
        _PopItemBindStatic = ListUILabel[1];
        _PopItemUseLimit = ListUILabel[2];
        _PopItemSummary = ListUILabel[3];
        m_NoPathLabel = ListUILabel[4];
        m_CountLimit = ListUILabel[5];
        m_TimeLimit = ListUILabel[6];
        m_DailtLimit = ListUILabel[7];
        m_HistoryLimit = ListUILabel[8];

        m_BgIcon = ListUISprite[0];
        m_QualityBg = ListUISprite[1];
    }

    public override void Awake()
    {
        InitAttr();
        InitInspector();

        // Runs the close check once for this object's own name, then on every PopTip_Close event;
        // Dispose removes the handler again.
        HandleOnEnable(this.rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.PopTip_Close, HandleOnEnable);
    }

    void HandleOnEnable(string str)
    {
        // Events for other names are ignored; only an accepted name closes UI 235, and only when
        // it is open.
        if (IsEqualObjName(str) == false)
        {
            return;
        }

        if (UIManager.GetUIByUIInfo(235) != null)
        {
            UIManager.CloseUI(235, true);
        }
    }

    public override void Update()
    {
        CheckToClose();
    }

    public override void Dispose()
    {
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.PopTip_Close, HandleOnEnable);
    }

    private void ScaleEffect(bool bIsRight)
    {
        if (m_AnchorWidget != null)
        {
            if (bIsRight == true)
            {
                m_AnchorWidget.pivot = UIWidget.Pivot.TopLeft;
                // With the pivot on the left edge, each child is offset by half the width toward
                // the centre so the content keeps its place while the scale tween grows out from
                // that edge.
                for (int i = 0; i < m_AnchorWidget.transform.childCount; ++i)
                {
                    m_AnchorWidget.transform.GetChild(i).localPosition = new Vector3(m_AnchorWidget.width / 2, 0, 0);
                }
            }
            else
            {
                m_AnchorWidget.pivot = UIWidget.Pivot.TopRight;
                for (int i = 0; i < m_AnchorWidget.transform.childCount; ++i)
                {
                    m_AnchorWidget.transform.GetChild(i).localPosition = new Vector3(-m_AnchorWidget.width / 2, 0, 0);
                }
            }

            // An existing tween is reused so repeated calls do not stack components; it scales
            // from zero to full size over 0.25 s and ignores time scale, so it still plays when
            // the game's time scale is reduced.
            var moveEffect = m_AnchorWidget.gameObject.GetComponent<TweenScale>();
            if (moveEffect == null)
            {
                moveEffect = m_AnchorWidget.gameObject.AddComponent<TweenScale>();
            }
            moveEffect.from = Vector3.zero;
            moveEffect.to = new Vector3(1.0f, 1.0f, 1.0f);
            moveEffect.style = UITweener.Style.Once;
            moveEffect.duration = 0.25f;
            moveEffect.delay = 0.0f;
            moveEffect.ignoreTimeScale = true;
            moveEffect.animationCurve = new AnimationCurve(
                new Keyframe(0.0f, 0.001708984f, 2.513753f, 2.513753f),
                new Keyframe(0.25f, 0.65f, 2.32096f, 1.031073f),
                new Keyframe(1.00f, 1.0f, 0.09053117f, 0.09053117f));
        }
    }

    public void Init(Vector3 pos, bool bIsRight, bool bShowGetPath, bool bIsShowButton,
        int nWarehouseIndex, int GuildWarehouseIndex, int TreasureWarehouseIndex)
    {
        ScaleEffect(bIsRight);

        // The item and its control come from the player data pool rather than parameters, so
        // callers must set TipItem and ItemCtrl before calling Init.
        m_SelectItem = GameManager.gameManager.PlayerDataPool.TipItem;
        m_ItemCtrl = GameManager.gameManager.PlayerDataPool.ItemCtrl;
        m_WarehouseIndex = nWarehouseIndex;
        m_GuildWarehouseIndex = GuildWarehouseIndex;
        m_TreasureWarehouseIndex = TreasureWarehouseIndex;

        if (m_ItemCtrl != null)
        {
            m_ButtonGo = m_ItemCtrl.rootObj.gameObject;
        }
        else
        {
            m_ButtonGo = null;
        }

        // These are reset on every Init so that a reused tooltip does not keep the button area from
        // the previous item. ShowButton sets them again only when buttons will actually be shown.
        m_IsShowButton = false;
        _ButtonObj.SetActive(false);

        // With no item, Init stops here: the labels keep whatever they showed before and
        // UpdateSize is never reached, so the panel is not moved.
        if (m_SelectItem == null)
        {
            Debug.LogError("PopItem.OnEnable TipItem of PlayerData is null !");
            return;
        }

        itemT = m_SelectItem.GetCommonItemTab;
        _PopItemCtrl.ChangeItem(m_SelectItem);

        UIManager.SetLabel(_PopItemName, GetPopItemNameContent(itemT));
        SetBindType(_PopItemBindStatic, m_SelectItem);
        GetPopItemUserLimit(itemT, _PopItemUseLimit);
        UIManager.SetLabel(_PopItemSummary, GetPopItemSummaryContent(itemT));

        CheckTimeLimit();

        m_QualityBg.spriteName = PopTip.GetQualityBg(m_SelectItem.GetQuality());

        // A lifetime cap takes precedence and shows both the daily and the history rows; a daily
        // cap alone shows only the daily row through m_CountLimit; with neither, the daily block
        // is hidden.
        if (itemT.UseLimitNumTotal > 0)
        {
            m_DailyLimitObj.SetActive(true);
            m_HistoryLimitObj.SetActive(true);

            // The mission value holds a stamp and a count: value / 100 is compared with the daily
            // refresh value and value % 100 is the uses so far. For 123405 the stamp is 1234 and
            // the count is 5; if 1234 does not match, the row shows 0 used.
            int missionData = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)itemT.LimitMDId);
            int refreshtime = TimeCheckHelp.CheckRefreshTime(missionData, ERefreshType.Day);
            int value = 0;
            if (missionData / 100 == refreshtime)
            {
                value = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)itemT.LimitMDId) % 100;
            }
            m_DailtLimit.text = value + "/" + itemT.UseLimitNum;
            m_HistoryLimit.text = m_SelectItem.ItemUseCount + "/" + itemT.UseLimitNumTotal;
        }
        else if (itemT.UseLimitNum > 0)
        {
            m_DailyLimitObj.SetActive(true);
            m_HistoryLimitObj.SetActive(false);

            int missionData = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)itemT.LimitMDId);
            int refreshtime = TimeCheckHelp.CheckRefreshTime(missionData, ERefreshType.Day);
            int value = 0;
            if (missionData / 100 == refreshtime)
            {
                value = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)itemT.LimitMDId) % 100;
            }
            m_CountLimit.text = value + "/" + itemT.UseLimitNum;
        }
        else
        {
            m_DailyLimitObj.SetActive(false);
        }

        if (bShowGetPath)
        {
            _PopGetPathObj.SetActive(true);
            InitGetPathList();
        }
        else
        {
            _PopGetPathObj.SetActive(false);
        }

        // Auction tips never show buttons, even when the caller asks for them.
        if ((GameManager.gameManager.PlayerDataPool.IsAuctionTip == false) && bIsShowButton)
        {
            ShowButton();
        }

        // Sizing runs last because it reads the scroll view bounds, the no-path label state and
        // m_IsShowButton, all of which are set above.
        UpdateSize(pos, bShowGetPath, bIsRight);
    }

    void CheckTimeLimit()
    {
        if (itemT.ExistTime > 0)
        {
            m_TimeLimit.gameObject.SetActive(true);
        }
        else
        {
            m_TimeLimit.gameObject.SetActive(false);
        }

        // ActiveTime -1 means no stored expiry, so one is computed as now plus ExistTime scaled by
        // 1000. The result is multiplied by 10000, which turns milliseconds into DateTime ticks (1
        // ms = 10000 ticks).
        long expireTime = m_SelectItem.ActiveTime;
        long createTime = ServerTimeHelper.CurServerTime;
        if (expireTime == -1)
        {
            expireTime = (createTime + itemT.ExistTime * 1000) * 10000;
        }
        else
        {
            expireTime = (long)(expireTime * 10000);
        }
        System.DateTime expireTimeStamp = new System.DateTime((long)expireTime);
        System.DateTime createTimeStamp = new System.DateTime((long)(createTime * 10000));

        // Positive remaining time shows only its largest non-zero unit: 1 day 5 hours shows 1 with
        // the day text, and 3 hours 20 minutes shows 3 with the hour text. Zero or less shows the
        // expired text in red. The label's visibility depends only on ExistTime.
        if ((expireTime - createTime * 10000) > 0)
        {
            m_TimeLimit.color = ixlavo.hotfix.Utils.GetColorByString("d3d589");
            TimeSpan l_t1 = new TimeSpan(expireTimeStamp.Ticks);
            TimeSpan l_t2 = new TimeSpan(createTimeStamp.Ticks);
            TimeSpan l_t3 = l_t1.Subtract(l_t2).Duration();

            if (l_t3.Days > 0)
            {
                m_TimeLimit.text = l_t3.Days + StrDictionary.GetSimpleString(1662160);
            }
            else if (l_t3.Hours > 0)
            {
                m_TimeLimit.text = l_t3.Hours + StrDictionary.GetSimpleString(1662161);
            }
            else if (l_t3.Minutes > 0)
            {
                m_TimeLimit.text = l_t3.Minutes + StrDictionary.GetSimpleString(1662162);
            }
        }
        else
        {
            m_TimeLimit.color = ixlavo.hotfix.Utils.GetColorByString("ff0a0a");
            m_TimeLimit.text = StrDictionary.GetSimpleString(1662163);
        }
    }

    void InitGetPathList()
    {
        Tab_GetPathInfo tab_GetPathInfo = DataInstance<Tab_GetPathInfo>.Instance.GetDataById(m_SelectItem.GetCommonItemTab.GetPathID);
        if (tab_GetPathInfo == null)
        {
            return;
        }
        // NoPathID -1 means the item has get-path entries; any other value is a dictionary id
        // whose text is shown in place of the list.
        if (tab_GetPathInfo.NoPathID == -1)
        {
            m_NoPathLabel.gameObject.SetActive(false);
            m_GetPathBg.SetActive(true);

            List<int> listId = GetPathIdList(tab_GetPathInfo.GetPathInfoIDList);
            if (listId.Count > 0)
            {
                // Old rows are destroyed before new ones are added, so a reused tooltip does not
                // accumulate entries.
                NGUITools.DestroyChildren(_PathGrid.transform);
                for (int i = 0; i < listId.Count; i++)
                {
                    Tab_GetPathBase tGetPathBase = DataInstance<Tab_GetPathBase>.Instance.GetDataById(listId[i]);
                    // A missing path row stops the build: rows already added stay, and the grid is
                    // neither repositioned nor scrolled back.
                    if (tGetPathBase == null)
                    {
                        return;
                    }
                    GameObject recordObj = NGUITools.AddChild(_PathGrid.gameObject, _GetPathItemObj);
                    GetPathItem card = CheckAndAddComp<GetPathItem>(recordObj);
                    card.InitItem(tGetPathBase, m_SelectItem.ItemId, i);
                }
                _PathGrid.Reposition();
                _PathScrollView.ResetPosition();
            }
        }
        else
        {
            m_NoPathLabel.gameObject.SetActive(true);
            m_GetPathBg.SetActive(false);
            m_NoPathLabel.text = StrDictionary.GetClientDictionaryString("#{" + tab_GetPathInfo.NoPathID + "}");
        }
    }

    /// <summary>
    /// Returns a new list with every -1 filler removed and order kept, leaving the input untouched:
    /// [3, -1, 7] gives [3, 7].
    /// </summary>
    public static List<int> GetPathIdList(List<int> vDataList)
    {
        List<int> listBackup = new List<int>();
        for (int i = 0; i < vDataList.Count; ++i)
        {
            if (vDataList[i] == -1)
            {
                continue;
            }
            else
            {
                listBackup.Add(vDataList[i]);
            }
        }
        return listBackup;
    }

    public void CheckToClose()
    {
        // A close needs every current touch to be in a phase other than Moved, Ended or
        // Stationary, and none of them may hit the background or m_ButtonGo. Any dragging or held
        // finger, or a hit on either object, keeps the tip open.
        if (Input.touchCount > 0)
        {
            bool bClose = true;
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch touch = Input.touches[i];
                if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Stationary)
                {
                    bClose = false;
                    break;
                }

                // RaycastAll gathers every collider under the touch, so a hit on the background
                // counts even when another collider lies in front of it.
                RaycastHit[] results = Physics.RaycastAll(UICamera.mainCamera.ScreenPointToRay(touch.position));
                foreach (var result in results)
                {
                    if (result.collider.gameObject == this.m_BgIcon.gameObject)
                    {
                        bClose = false;
                        break;
                    }

                    if (m_ButtonGo != null && result.collider.gameObject == m_ButtonGo)
                    {
                        bClose = false;
                        break;
                    }
                }

                if (!bClose)
                {
                    break;
                }
            }
            if (bClose)
            {
                ClosePopItemUI();
            }
        }
    }

    //游戏物品名称
    private string GetPopItemNameContent(Tab_CommonItem select_item)
    {
        // A suffix is added only when function flag bit 201 is set, the item is a diamond with a
        // Tab_DiamondBase row, and its refine level is above 0 with a matching Tab_DiamondCuiLian
        // row. The level is shown times 5, so level 3 appears as 15.
        string content = select_item.Name;

        if (BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, 201))
        {
            if (m_SelectItem.IsDiamond() && DataInstance<Tab_DiamondBase>.Instance.GetDataById(m_SelectItem.ItemId) != null)
            {
                int cuilianLevel = m_SelectItem.CuiLianLevel;
                if (cuilianLevel > 0 && DataInstance<Tab_DiamondCuiLian>.Instance.GetDataById(cuilianLevel) != null)
                {
                    content += StrDictionary.GetClientDictionaryString("#{1663358}", cuilianLevel * 5);
                }
            }
        }

        return content;
    }

    //图标
    private string GetPopItemIconContent(Tab_CommonItem select_item)
    {
        return select_item.Icon;
    }

    //品质
    private int GetItemQuality(Tab_CommonItem select_item)
    {
        return select_item.Quality;
    }

    //绑定属性
    private void SetBindType(UILabel label, CItem item)
    {
        if (item.BindFlag)
        {
            UIManager.SetLabelColor(label, "[03F10AFF]");
        }
        else
        {
            UIManager.SetLabelColor(label, "[BB1B1BFF]");
        }
        UIManager.SetLabel(label, GetPopItemBindStaticContent(item));
    }

    private string GetPopItemBindStaticContent(CItem item)
    {
        if (item.BindFlag)
        {
            return StrDictionary.GetSimpleString(1662164);
        }
        else
        {
            return StrDictionary.GetSimpleString(1662165);
        }
    }

    //获取门派或者等级限制
    private void GetPopItemUserLimit(Tab_CommonItem select_item, UILabel vLabel)
    {
        // A level requirement wins over an advancement requirement, and only values above 1 count.
        // The label turns red when the player's level or advancement ID is below the requirement
        // and white otherwise; with no requirement the default text shows and the colour is left
        // as it was.
        string strLimit = StrDictionary.GetSimpleString(1662166);
        if (select_item.MinLevelRequire > 1)
        {
            strLimit = ixlavo.hotfix.Utils.GetLvlString(select_item.MinLevelRequire, true) + StrDictionary.GetSimpleString(1662039);
            if (GameManager.gameManager.PlayerDataPool.AttrData.Level < select_item.MinLevelRequire)
            {
                vLabel.color = Color.red;
            }
            else
            {
                vLabel.color = Color.white;
            }
        }
        else if (select_item.MinAdvRequire > 1)
        {
            // A missing advancement row keeps the default text but still colours the label.
            Tab_AdvancedBase tabAdv = DataInstance<Tab_AdvancedBase>.Instance.GetDataById(select_item.MinAdvRequire);
            if (tabAdv != null)
            {
                strLimit = tabAdv.Name;
            }
            if (GameManager.gameManager.PlayerDataPool.RealmData.AdvancedData.ID < select_item.MinAdvRequire)
            {
                vLabel.color = Color.red;
            }
            else
            {
                vLabel.color = Color.white;
            }
        }
        vLabel.text = strLimit;
    }

    //物品描述
    private string GetPopItemSummaryContent(Tab_CommonItem select_item)
    {
        string strInfo;

        // For sub-classes 200 and 201 the stack count, formatted by GetBigValueString and
        // coloured, fills the Tips' {0} placeholder, then [43596b] becomes [C4C4C4]; the #r and \n
        // replacements are not applied on this path.
        if (select_item.SubClassID == 200 || select_item.SubClassID == 201)
        {
            string numColor = "[00c200]"
                + ixlavo.hotfix.Utils.GetBigValueString(m_SelectItem.ItemCount)
                + "[C4C4C4]";

            return string.Format(select_item.Tips, numColor).Replace("[43596b]", "[C4C4C4]");
        }
        else if (select_item.UseLogicId == 29)  // 符文宝盒
        {
            Tab_CommonItem tabItem = DataInstance<Tab_CommonItem>.Instance.GetDataById(m_SelectItem.ItemId);
            if (tabItem == null)
            {
                return "";
            }

            Dictionary<int, Tab_RunesTreasureBase> dataRunesTreasure = DataInstance<Tab_RunesTreasureBase>.Instance.GetData();
            if (dataRunesTreasure == null) return "";

            // Walks the treasure table in dictionary order, keeping the last row whose TowerId is
            // at most the highest tower layer reached and stopping at the first that exceeds it.
            // With layer 12 and rows enumerated as 5, 10, 15, the 10 row is kept.
            var itor = dataRunesTreasure.GetEnumerator();
            Tab_RunesTreasureBase tabRunesTreasure = null;
            while (itor.MoveNext())
            {
                Tab_RunesTreasureBase tab = itor.Current.Value;
                if (tab != null)
                {
                    int missionData = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_MAX_TRIMPH_TOWER_WIN_REWARD_LAYERID);
                    if (tab.TowerId > missionData)
                    {
                        break;
                    }

                    tabRunesTreasure = tab;
                }
            }

            Dictionary<int, Tab_RuneAttr> dataRuneAttr = DataInstance<Tab_RuneAttr>.Instance.GetData();
            if (dataRuneAttr == null) return "";
            var itorRAttr = dataRuneAttr.GetEnumerator();
            // Collects rune items of the box's quality that are unlocked, meaning UnlockTowID is
            // not -1 and is at most the reached layer.
            List<int> listRuneAttrID = new List<int>();
            while (itorRAttr.MoveNext())
            {
                Tab_RuneAttr tab = itorRAttr.Current.Value;
                if (tab != null)
                {
                    Tab_CommonItem tabRune = DataInstance<Tab_CommonItem>.Instance.GetDataById(tab.ID);
                    if (tabRune.Quality == tabItem.Quality && 
                        GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_MAX_TRIMPH_TOWER_WIN_REWARD_LAYERID) >= tab.UnlockTowID &&
                        tab.UnlockTowID != -1)
                    {
                        listRuneAttrID.Add(tab.ID);
                    }
                }
                
            }

            // Runes in the chosen treasure row's ItemList are removed, so only unlocked runes
            // outside that row are named.
            if (tabRunesTreasure != null)
            {
                for (int i = 0; i < tabRunesTreasure.ItemList.Count; i++)
                {
                    listRuneAttrID.Remove(tabRunesTreasure.ItemList[i]);
                }
            }


            string sRune = "";
            for (int i = 0; i < listRuneAttrID.Count; i++)
            {
                Tab_CommonItem tab = DataInstance<Tab_CommonItem>.Instance.GetDataById(listRuneAttrID[i]);
                if (tab != null)
                {
                    sRune += tab.Name;
                    // The separator goes between names, judged by list index, so the last entry
                    // has none.
                    if (i != listRuneAttrID.Count - 1)
                    {
                        sRune += "、";
                    }
                }
            }
            // The joined rune names are appended straight after the cleaned Tips, with no
            // separator.
            return select_item.Tips.Replace("[43596b]", "[C4C4C4]").Replace("#r", "\n").Replace("\\n", "\n") + sRune;
        }

        strInfo = select_item.Tips.Replace("[43596b]", "[C4C4C4]").Replace("#r", "\n").Replace("\\n", "\n");
        if (m_SelectItem.GetCommonItemTab.MenPaiRequire != -1)
        {
            Tab_ChangeJobBase tab = DataInstance<Tab_ChangeJobBase>.Instance.GetDataById(m_SelectItem.GetCommonItemTab.MenPaiRequire);
            if (tab != null)
            {
                strInfo += "\n";
                // Job IDs are grouped by tens. With requirement 25, job 23 (same group 2, lower)
                // gets text 1662167 and job 26 gets 1662168; any job outside group 2 gets 1662167.
                if (GameManager.gameManager.PlayerDataPool.ChangeJobId / 10 == m_SelectItem.GetCommonItemTab.MenPaiRequire / 10)
                {
                    if (GameManager.gameManager.PlayerDataPool.ChangeJobId < m_SelectItem.GetCommonItemTab.MenPaiRequire)
                    {
                        strInfo += (StrDictionary.GetSimpleString(1662167) + tab.MenPaiName);
                    }
                    else
                    {
                        strInfo += (StrDictionary.GetSimpleString(1662168) + tab.MenPaiName);
                    }
                }
                else
                {
                    strInfo += (StrDictionary.GetSimpleString(1662167) + tab.MenPaiName);
                }
            }
        }

        if (BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, 201))
        {
            if (m_SelectItem.IsDiamond())
            {
                Tab_DiamondBase tabDiamond = DataInstance<Tab_DiamondBase>.Instance.GetDataById(m_SelectItem.ItemId);
                if (tabDiamond != null)
                {
                    int cuilianLevel = m_SelectItem.CuiLianLevel;
                    if (cuilianLevel > 0)
                    {
                        Tab_DiamondCuiLian tabCuilian = DataInstance<Tab_DiamondCuiLian>.Instance.GetDataById(cuilianLevel);
                        if (tabCuilian != null)
                        {
                            // The bonus is the diamond's first attribute value times the refine
                            // row's entry for its SetType (1-based), divided by 10000: 200 and
                            // 1500 give 30. The refine level again shows times 5.
                            string sCuiLian = StrDictionary.GetClientDictionaryString("#{9700}", cuilianLevel * 5, 
                                StrDictionary.GetSimpleString(tabDiamond.AttributeIDList[0]), tabDiamond.AttributeValueList[0] * tabCuilian.AttrValueList[tabDiamond.SetType - 1] / 10000);
                            strInfo += sCuiLian;
                        }
                    }
                }
            }
        }

        return strInfo;
    }

    public void ClosePopItemUI()
    {
        // Deselects the clicked item and drops the reference before closing UI 78, and stores the
        // current frame in GameManager.TipFrameCount.
        if(m_ItemCtrl != null)
        {
            m_ItemCtrl.SetSelect(false);
        }
        m_ItemCtrl = null;

        UIManager.CloseUI(78);

        GameManager.TipFrameCount = Time.frameCount;
    }

    public void UpdateSize(Vector3 pos, bool bShowGetPath, bool bIsRight)
    {
        // Height grows top-down from a 172 base: the scroll content up to 250, then the limit
        // block (100 or 60), the get-path block (90 with the no-path label, 170 with the list) and
        // the button row (90). Each block is placed at the running -height before its own height
        // is added.
        int width = m_BgIcon.width;
        int height = 172;

        // Content taller than 241 is capped to a 250-high draggable window. Shorter content keeps
        // its own height with drag off, and the box centre rises by half the unused space: 200
        // tall gives space 50, centre y 25 and height 372.
        if (m_ItemScrollView.bounds.size.y > 241)
        {
            m_CenterBox.center = Vector3.zero;
            m_CenterBox.size = new Vector3(m_ItemScrollView.bounds.size.x, 250, m_ItemScrollView.bounds.size.z);
            m_ItemScrollView.disableDragIfFits = false;
            height += 250;
        }
        else
        {
            int space = 250 - (int)m_ItemScrollView.bounds.size.y;
            m_CenterBox.center = new Vector3(0, space / 2, 0);
            m_CenterBox.size = m_ItemScrollView.bounds.size;
            m_ItemScrollView.disableDragIfFits = true;
            height += (int)(m_ItemScrollView.bounds.size.y);
        }

        if (itemT.UseLimitNumTotal > 0)
        {
            m_DailyLimitObj.transform.localPosition = new Vector3(0, -height, 0);
            height += 100;
        }
        else if (itemT.UseLimitNum > 0)
        {
            m_DailyLimitObj.transform.localPosition = new Vector3(0, -height, 0);
            height += 60;
        }

        if (bShowGetPath)
        {
            _PopGetPathObj.transform.localPosition = new Vector3(0, -height + 10, 0);
            if (m_NoPathLabel.gameObject.activeSelf)
            {
                height += 90;
            }
            else
            {
                height += 170;
            }            
        }

        if (m_IsShowButton)
        {
            _ButtonObj.transform.localPosition = new Vector3(0, -height + 10, 0);
            height += 90;
        }

        // Shifts the anchor half the background width toward the side the tip opens on.
        if (bIsRight)
        {
            pos.x += width / 2;
        }
        else
        {
            pos.x -= width / 2;
        }

        m_BgIcon.height = height;

        UIRoot root = UIRoot.list[0];
        if (root == null)
        {
            Debug.LogError("UIRoot is null !");
        }
        // Keeps the bottom edge on screen: with manualHeight 720 (halfH 360), height 500 and pos.y
        // -200, -200 + 360 = 160 is below 500, so pos.y becomes 140 and the bottom sits at -360.
        float halfH = root.manualHeight / 2;
        if (pos.y + halfH < m_BgIcon.height)
        {
            pos.y = m_BgIcon.height - halfH;
        }

        float halfW = root.manualWidth / 2;
        // Only right-opening tips are clamped at the right edge; left-opening ones get no
        // horizontal clamp.
        if (bIsRight && (pos.x + (width / 2) > halfW))
        {
            pos.x = halfW - width / 2;
        }

        this.rootObj.transform.localPosition = pos;
    }

    public void ShowButton()
    {
        // No buttons are shown when there is no item control, the item is equipped, its Guid is
        // negative, or it has no button table row; in those cases m_IsShowButton stays false from
        // Init.
        if (m_ItemCtrl == null)
            return;

        if (m_ItemCtrl.m_IsEquiped)
        {
            return;
        }
        if (m_SelectItem.ItemGuid < 0)
        {
            return;
        }
        Tab_ItemButtonLogic tabItem = DataInstance<Tab_ItemButtonLogic>.Instance.GetDataById(m_SelectItem.GetCommonItemTab.ItemButtonID);
        if (tabItem == null)
        {
            return;
        }

		m_IsShowButton = true;
        _ButtonObj.SetActive(true);
        _ButtonControl.Init(m_SelectItem, tabItem, this.m_WarehouseIndex, m_GuildWarehouseIndex, m_TreasureWarehouseIndex);
    }

    public void UpdatePosition(bool nIsRight)
    {
        // Only records the side in the field; Init and UpdateSize take the side as a parameter
        // instead.
        bIsRight = nIsRight;
    }
}
