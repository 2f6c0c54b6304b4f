/*
 * Drives a panel for six ranking categories, each open for a fixed window of days counted from the
 * server open date, with reward tiers per category. Awake binds widgets by position and hooks
 * clicks, and UI_LoadEnable/UI_LoadDisable events matched to this panel's name register or drop
 * the ranking-data and red-point handlers. Init works out each category's time stage from server
 * time, picks the shown category, sends the ranking request and draws a placeholder state.
 * InitPanel then redraws everything from the ranking list when data arrives or a tab is clicked.
 * The fields nIndex, vCurRank, MyRank, nTagStage and CanOpenIndexId carry state between these
 * steps, and the tier checks in GetTagStage both read and change nTagStage and CanOpenIndexId, so
 * the order of calls matters.
 */
using Shark;
using System.Collections.Generic;
using UnityEngine;
using System;

public class KaiFuActivityUI : ComponentBase
{
    public UIScrollView m_ScrollView;
    public UIGrid m_Grid;
    public GameObject m_Tag;
    public UILabel m_TimeLabel;

    public UILabel m_MyInfoTips;
    public UILabel m_MyInfo;
    public UILabel m_MyRank;
    public GameObject m_TypeList;
    public UILabel m_RecommendTips;
    public UIGrid m_RecommendGrid;
    public GameObject m_TextList;
    public GameObject m_GetPathItem;
    public GameObject m_Info;

    public GameObject m_RankInfo;
    public UIScrollView m_RankScrollView;
    public UIGrid m_RankGrid;
    public GameObject m_RankTag_1;
    public GameObject m_RankTag_2;

    public GameObject m_SpriteList;
    public GameObject m_CloseBtn;
    public GameObject m_CloseRankBtn;
    public GameObject m_ShowRankBtn;
    public GameObject m_HelpBtn;
    /// <summary>
    /// Recomputed every frame in Update from nIndex as the end of the shown category's window, then
    /// used for the countdown label.
    /// </summary>
    public DateTime EndTime;
    /// <summary>
    /// Copy of m_MyInfo.text made at the end of UpdateRankInfo and written into the rank popup by
    /// ShowRank.
    /// </summary>
    string MyRankStr;
    /// <summary>
    /// Values 1 to 6 are category numbers; they match the child names "1" to "6" under m_TypeList
    /// and m_TextList and the day windows in GetTagStage; EType_Max (7) is only an exclusive loop
    /// bound.
    /// </summary>
    private enum EKaiFuPaiHang_Type
    {
        EType_Level = 1,
        EType_Mount,
        EType_StarSoul,
        EType_Recharge,
        EType_Diamonds,
        EType_Combat,
        EType_Max,
    }

    /// <summary>
    /// GetTagStage(int) yields only EType_NoOpen, EType_Opening or EType_NoOpening from time; the
    /// other values come from the tier checks in the Tab_KaiFuPaiHangType overload.
    /// </summary>
    private enum EKaiFuPaiHang_Stage
    {
        EType_NoOpen,
        EType_Opening,
        EType_CanOpen,
        EType_dacheng,
        EType_NodaCheng,
        EType_Opened,
        EType_NoOpening,
    }

    /// <summary>
    /// Ranking entries of the shown category in list order, so entry i is position i + 1; replaced
    /// as a whole in InitPanel.
    /// </summary>
    private List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDRankUnit> vCurRank = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDRankUnit>();
    /// <summary>
    /// Shown category number 1 to 6; -1 until Init picks one, and it is not reset afterwards.
    /// </summary>
    private int nIndex = -1;
    /// <summary>
    /// Zero-based index of the main player in vCurRank, or -1 when the player is not in the list;
    /// recomputed only by InitPanel.
    /// </summary>
    private int MyRank = -1;
    /// <summary>
    /// Stage recorded by the last GetTagStage(Tab) call that kept one; UpdateTagList resets it to
    /// -1, and once it holds EType_CanOpen later claimable tiers are downgraded.
    /// </summary>
    private int nTagStage = -1;
    /// <summary>
    /// ID of the tier that GetTagStage last found claimable while allowed to update it;
    /// UpdateTagList puts that tier first and skips it in its second pass.
    /// </summary>
    private int CanOpenIndexId = -1;
    public override void Awake()
    {
        // Widgets are taken by index from the attribute list, so the list order must stay exactly
        // as read here, entries 0 to 22.
        List<GameObject> lstGO = GetAttrList().m_lstGameObj;
        m_ScrollView = lstGO[0].GetComponent<UIScrollView>();
        m_Grid = lstGO[1].GetComponent<UIGrid>();
        m_Tag = lstGO[2];
        m_TimeLabel = lstGO[3].GetComponent<UILabel>();

        m_MyInfoTips = lstGO[4].GetComponent<UILabel>();
        m_MyInfo = lstGO[5].GetComponent<UILabel>();
        m_MyRank = lstGO[6].GetComponent<UILabel>();
        m_TypeList = lstGO[7];
        m_RecommendTips = lstGO[8].GetComponent<UILabel>();
        m_RecommendGrid = lstGO[9].GetComponent<UIGrid>();
        m_TextList = lstGO[10];
        m_GetPathItem = lstGO[11];
        m_Info = lstGO[12];
        m_RankInfo = lstGO[13];
        m_RankScrollView = lstGO[14].GetComponent<UIScrollView>();
        m_RankGrid = lstGO[15].GetComponent<UIGrid>();
        m_RankTag_1 = lstGO[16];
        m_RankTag_2 = lstGO[17];
        m_SpriteList = lstGO[18];

        m_CloseBtn = lstGO[19];
        m_CloseRankBtn = lstGO[20];
        m_ShowRankBtn = lstGO[21];
        m_HelpBtn = lstGO[22];
        // Each category entry under m_TypeList is named "1" to "6" and has a "Bg" child;
        // OnClickTag climbs from that child to its parent to read the number.
        for (int i = 1; i <= 6; ++ i)
        {
            UIEventListener.Get(m_TypeList.transform.Find(i.ToString() + "/Bg").gameObject).onClick = OnClickTag;
        }
        UIEventListener.Get(m_CloseBtn).onClick = OnClickClose;
        UIEventListener.Get(m_CloseRankBtn).onClick = CloseRank;
        UIEventListener.Get(m_ShowRankBtn).onClick = ShowRank;
        UIEventListener.Get(m_HelpBtn).onClick = OnClickHelp;

        // Passes the root object's own name, so the first setup takes the same path as a later
        // UI_LoadEnable event for this panel.
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UI_LoadEnable, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UI_LoadDisable, HandleOnDisable);
    }
    /// <summary>
    /// UI_LoadEnable is raised for other panels too, so nothing happens unless IsEqualObjName
    /// accepts the name. The two handlers are registered before Init sends the ranking request.
    /// </summary>
    public void HandleOnEnable(string vStr)
    {
        if (IsEqualObjName(vStr) == false)
        {
            return;
        }
        CEventManager.Instance.RegisterEvent<GC_DispatchEventList.GC_SearchFriend_Ret.SMDKaiFuPaiHangRankData>(EEventType.KaiFuPaiHangRanking, InitPanel);
        CEventManager.Instance.RegisterEvent<int>(EEventType.KaiFuPaiHangCloseRedPoint, CloseRedPoint);
        Init();
    }
    /// <summary>
    /// Undoes only the two handlers added in HandleOnEnable; the load enable/disable listeners stay
    /// until Dispose.
    /// </summary>
    public void HandleOnDisable(string vStr)
    {
        if (IsEqualObjName(vStr) == false)
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent<GC_DispatchEventList.GC_SearchFriend_Ret.SMDKaiFuPaiHangRankData>(EEventType.KaiFuPaiHangRanking, InitPanel);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.KaiFuPaiHangCloseRedPoint, CloseRedPoint);
    }
    /// <summary>
    /// Removes the per-activation handlers first, then the listeners Awake added.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UI_LoadEnable, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UI_LoadDisable, HandleOnDisable);
    }
    /// <summary>
    /// Clearing CurKaiFuPaiHangIndex to -1 makes the next Init choose the category from the
    /// schedule instead of the one last viewed.
    /// </summary>
    public void OnClickClose(GameObject m_Go)
    {
        UIManager.CloseUI(313);
        GameManager.gameManager.SoundManager.PlaySoundEffect(22002);
        GameManager.gameManager.PlayerDataPool.CurKaiFuPaiHangIndex = -1;
    }
    /// <summary>
    /// Reached from the KaiFuPaiHangRanking event and from OnClickTag. CanOpenIndexId is reset
    /// before UpdateTagList runs the tier checks again, and MyRank must be set before
    /// UpdateRankInfo and UpdateTagList, which both index vCurRank with it. UpdateTagList gets 0,
    /// not -1, so real tier stages are shown.
    /// </summary>
    public void InitPanel(GC_DispatchEventList.GC_SearchFriend_Ret.SMDKaiFuPaiHangRankData vRank)
    {
        CanOpenIndexId = 1000;
        vCurRank.Clear();
        vCurRank.AddRange(vRank.RankList);
        MyRank = GetMyRank();
        UpdateRankInfo();
        UpdateTagList(0);
        UpdateRightList();
        UpdateTexture();
        UpdateRecommend();
        UpdateRedPoint();
    }
    /// <summary>
    /// nCurIndex is a category number and picks the entry child of the same name.
    /// </summary>
    public void CloseRedPoint(int nCurIndex)
    {
        m_TypeList.transform.Find(nCurIndex.ToString() + "/" + "RedPoint").gameObject.SetActive(false);
    }
    /// <summary>
    /// Rebuilds the recommendation grid for the shown category from its config row. Slots 1 to 4 in
    /// m_SpriteList are hidden first, then slot i + 1 is shown for each non-negative RecommendList
    /// entry; with RecommendList [5, -1, 7], slots 1 and 3 show and two items are added.
    /// </summary>
    public void UpdateRecommend()
    {
        Tab_KaiFuPaiHang vCurTags = DataInstance<Tab_KaiFuPaiHang>.Instance.GetDataById(nIndex);
        if (vCurTags != null)
        {
            NGUITools.DestroyChildren(m_RecommendGrid.transform);
            m_RecommendTips.text = vCurTags.RecommendName;
            for (int i = 1; i <= 4; ++i)
            {
                m_SpriteList.transform.Find(i.ToString()).gameObject.SetActive(false);
            }
            for (int i = 0; i < vCurTags.RecommendList.Count; i++)
            {
                // Negative entries are skipped, so their sprite slot stays hidden and no item is
                // made.
                if (vCurTags.RecommendList[i] >= 0)
                {
                    Tab_GetPathBase vCurTab = DataInstance<Tab_GetPathBase>.Instance.GetDataById(vCurTags.RecommendList[i]);
                    // A missing path row ends the whole method here, so later entries are not
                    // added and the grid is not repositioned.
                    if (vCurTab == null)
                        return;
                    m_SpriteList.transform.Find((i + 1).ToString()).gameObject.SetActive(true);
                    GameObject obj = NGUITools.AddChild(m_RecommendGrid.gameObject, m_GetPathItem);
                    GetPathItem vPathItem = CheckAndAddComp<GetPathItem>(obj);
                    vPathItem.InitItem(vCurTab, vCurTags.ItemId, i);
                    if (vPathItem.rootObj.transform.Find("Label") != null)
                    {
                        // Prefixes the item's existing label text with an NGUI colour tag.
                        vPathItem.rootObj.transform.Find("Label").GetComponent<UILabel>().text = "[F3D780FF]" + vPathItem.rootObj.transform.Find("Label").GetComponent<UILabel>().text;
                    }
                }
            }
            m_RecommendGrid.Reposition();
        }
    }
    /// <summary>
    /// Hides children named "1" up to childCount, then shows the one named after nIndex, so the
    /// children must be numbered from 1 with no gaps.
    /// </summary>
    public void UpdateTexture()
    {
        for (int i = 0; i < m_TextList.transform.childCount; ++i)
        {
            m_TextList.transform.Find((i + 1).ToString()).gameObject.SetActive(false);
        }
        m_TextList.transform.Find(nIndex.ToString()).gameObject.SetActive(true);
    }
    /// <summary>
    /// Same numbering rule as UpdateTexture: every entry shows its plain "Bg", then only the shown
    /// category swaps to "ActiveBg".
    /// </summary>
    public void UpdateRightList()
    {
        for (int i = 0; i < m_TypeList.transform.childCount; ++i)
        {
            m_TypeList.transform.Find((i + 1).ToString() + "/" + "ActiveBg").gameObject.SetActive(false);
            m_TypeList.transform.Find((i + 1).ToString() + "/" + "Bg").gameObject.SetActive(true);
        }
        m_TypeList.transform.Find(nIndex.ToString() + "/" + "ActiveBg").gameObject.SetActive(true);
        m_TypeList.transform.Find(nIndex.ToString() + "/" + "Bg").gameObject.SetActive(false);
    }
    /// <summary>
    /// Checks every category whose window has ended against the cached rankings in PlayerDataPool,
    /// not against vCurRank. The red point is cleared once per category at the top and only ever
    /// turned on afterwards.
    /// </summary>
    public void UpdateRedPoint()
    {
        for (int i = 1; i < (int)EKaiFuPaiHang_Type.EType_Max; ++i)
        {
            m_TypeList.transform.Find(i.ToString() + "/" + "RedPoint").gameObject.SetActive(false);
            var vCurTags = DataInstance<Tab_KaiFuPaiHang>.Instance.GetDataById(i);
            if (vCurTags != null)
            {
                // Categories still locked or running never get a red point.
                if (GetTagStage(i) == (int)EKaiFuPaiHang_Stage.EType_NoOpening)
                {
                    for (int j = 0; j < vCurTags.TypeList.Count; j++)
                    {
                        var vCurType = DataInstance<Tab_KaiFuPaiHangType>.Instance.GetDataById(vCurTags.TypeList[j]);
                        if (vCurType != null)
                        {
                            // The cache is indexed by category minus one, taken from the tier ID;
                            // ID 304 gives category 3 and cache index 2. If the cache is shorter,
                            // the rest of this category's tiers are skipped.
                            if (GameManager.gameManager.PlayerDataPool.GetKaiFuPaiHangRank().Count <= (vCurType.ID / 100 - 1))
                                break;
                            // The bit for this category in the EMD_KAIFUPAIHANGINFO mission data
                            // is checked, and the tier is skipped when it is set; it is one bit
                            // per category, shared by all its tiers.
                            if (!BitOperator.GetBitFlag(GameManager.gameManager.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.EMD_KAIFUPAIHANGINFO), vCurType.ID / 100))
                            {
                                for (int k = 0; k < GameManager.gameManager.PlayerDataPool.GetKaiFuPaiHangRank()[vCurType.ID / 100 - 1].RankList.Count; k++)
                                {
                                    // Either the int or the long value may reach the first goal,
                                    // since categories keep their value in different fields.
                                    if (GameManager.gameManager.PlayerDataPool.GetKaiFuPaiHangRank()[vCurType.ID / 100 - 1].RankList[k].IntParam1 >= vCurType.GoalList[0]
                                        || GameManager.gameManager.PlayerDataPool.GetKaiFuPaiHangRank()[vCurType.ID / 100 - 1].RankList[k].LongParam1 >= vCurType.GoalList[0])
                                    {
                                        // The red point needs the main player's own entry to reach
                                        // the goal; the break leaves only the entry scan, so later
                                        // tiers are still checked.
                                        if (GameManager.gameManager.PlayerDataPool.GetKaiFuPaiHangRank()[vCurType.ID / 100 - 1].RankList[k].Guid == Singleton<ObjManager>.Instance.MainPlayer.GUID)
                                        {
                                            m_TypeList.transform.Find(i.ToString() + "/" + "RedPoint").gameObject.SetActive(true);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Locks or unlocks the six tabs by time stage and remembers a running category in nIndex. The
    /// windows in GetTagStage end where the next one starts and do not overlap, so at most one is
    /// running at a time.
    /// </summary>
    public void Init()
    {
        for (int i = 1; i < (int)EKaiFuPaiHang_Type.EType_Max; ++i)
        {
            var vStage = GetTagStage(i);
            switch (vStage)
            {
                case (int)EKaiFuPaiHang_Stage.EType_NoOpen:
                    m_TypeList.transform.Find(i.ToString() + "/" + "IsLock").gameObject.SetActive(true);
                    break;
                case (int)EKaiFuPaiHang_Stage.EType_Opening:
                    nIndex = i;
                    m_TypeList.transform.Find(i.ToString() + "/" + "IsLock").gameObject.SetActive(false);
                    break;
                case (int)EKaiFuPaiHang_Stage.EType_NoOpening:
                    m_TypeList.transform.Find(i.ToString() + "/" + "IsLock").gameObject.SetActive(false);
                    break;
                default:
                    break;
            }
        }

        // With no running category and none chosen before, category 1 is shown.
        if (nIndex == -1)
        {
            nIndex = 1;
        }
        // A category stored in PlayerDataPool wins over the schedule; otherwise the chosen one is
        // stored, so reopening the panel keeps it until OnClickClose clears it.
        if (GameManager.gameManager.PlayerDataPool.CurKaiFuPaiHangIndex > 0)
        {
            nIndex = GameManager.gameManager.PlayerDataPool.CurKaiFuPaiHangIndex;
        }
        else
        {
            GameManager.gameManager.PlayerDataPool.CurKaiFuPaiHangIndex = nIndex;
        }

        GC_DispatchEventList.GC_SearchFriend_Ret.CG_GetKaiFuPaiHang_Ask vData = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_GetKaiFuPaiHang_Ask();
        // The request ID is the category number plus 29, so category 4 asks for 33.
        vData.RankId = nIndex + 29;
        NetworkSystem.Instance.SendMessage(vData);
        // Draws the tabs before any ranking data arrives; with Stage -1 every tier is shown with
        // stage -1, and InitPanel redraws them with real stages when the reply comes.
        UpdateTagList(-1);
        UpdateRightList();
        UpdateTexture();
        UpdateRecommend();
        UpdateRedPoint();
    }
    public void CloseRank(GameObject m_go)
    {
        m_RankInfo.SetActive(false);
    }
    /// <summary>
    /// Builds the top list from vCurRank. When the last entry is the main player, that entry is
    /// left out of the rows.
    /// </summary>
    public void ShowRank(GameObject m_go)
    {
        NGUITools.DestroyChildren(m_RankGrid.transform);
        int nCount = 0;
        if (vCurRank.Count != 0)
        {
            if (vCurRank[vCurRank.Count - 1].Guid == Singleton<ObjManager>.Instance.MainPlayer.GUID)
            {
                nCount = 1;
            }
        }
        for (int i = 0; i < vCurRank.Count - nCount; i++)
        {
            // The recharge category uses the second row template, which gets no value column; the
            // others use the first template and fill "Lvl".
            if (((int)EKaiFuPaiHang_Type.EType_Recharge) == nIndex)
            {
                GameObject obj = NGUITools.AddChild(m_RankGrid.gameObject, m_RankTag_2);
                UILabel vLabelId = obj.transform.Find("Id").GetComponent<UILabel>();
                vLabelId.text = (i + 1).ToString();
                obj.transform.Find("Name").GetComponent<UILabel>().text = vCurRank[i].StrParam1;
                obj.SetActive(true);
                // Positions 1 to 3 show their Num marker. Lower rows alternate backgrounds by
                // index: i = 3 (position 4) gets BG1, and i = 4 (position 5) gets BG2.
                if (i + 1 == 1)
                {
                    obj.transform.Find("Num1").gameObject.SetActive(true);
                }
                else if (i + 1 == 2)
                {
                    obj.transform.Find("Num2").gameObject.SetActive(true);
                }
                else if (i + 1 == 3)
                {
                    obj.transform.Find("Num3").gameObject.SetActive(true);
                }
                else if (i % 2 == 1)
                {
                    obj.transform.Find("BG1").gameObject.SetActive(true);
                }
                else
                {
                    obj.transform.Find("BG2").gameObject.SetActive(true);
                }
            }
            else
            {
                GameObject obj = NGUITools.AddChild(m_RankGrid.gameObject, m_RankTag_1);
                UILabel vLabelId = obj.transform.Find("Id").GetComponent<UILabel>();
                vLabelId.text = (i + 1).ToString();
                obj.transform.Find("Name").GetComponent<UILabel>().text = vCurRank[i].StrParam1;
                if (i + 1 == 1)
                {
                    obj.transform.Find("Num1").gameObject.SetActive(true);
                }
                else if (i + 1 == 2)
                {
                    obj.transform.Find("Num2").gameObject.SetActive(true);
                }
                else if (i + 1 == 3)
                {
                    obj.transform.Find("Num3").gameObject.SetActive(true);
                }
                else if (i % 2 == 1)
                {
                    obj.transform.Find("BG1").gameObject.SetActive(true);
                }
                else
                {
                    obj.transform.Find("BG2").gameObject.SetActive(true);
                }
                // Value column by category: level text with a fixed suffix, the pet row's step and
                // level for mounts, the raw int for star soul and diamonds, the long value for
                // combat.
                switch (nIndex)
                {
                    case (int)EKaiFuPaiHang_Type.EType_Level:
                        obj.transform.Find("Lvl").GetComponent<UILabel>().text = vCurRank[i].IntParam1.GetLvlString(true) + "级";
                        break;
                    case (int)EKaiFuPaiHang_Type.EType_Mount:
                        Tab_PetBase vPetTab = DataInstance<Tab_PetBase>.Instance.GetDataById(vCurRank[i].IntParam1);
                        if (vPetTab != null)
                        {
                            obj.transform.Find("Lvl").GetComponent<UILabel>().text
                                = vPetTab.Step.ToString() + "阶" + vPetTab.Level.ToString() + "级";
                        }
                        break;
                    case (int)EKaiFuPaiHang_Type.EType_StarSoul:
                        obj.transform.Find("Lvl").GetComponent<UILabel>().text = vCurRank[i].IntParam1.ToString();
                        break;
                    case (int)EKaiFuPaiHang_Type.EType_Diamonds:
                        obj.transform.Find("Lvl").GetComponent<UILabel>().text = vCurRank[i].IntParam1.ToString();
                        break;
                    case (int)EKaiFuPaiHang_Type.EType_Combat:
                        obj.transform.Find("Lvl").GetComponent<UILabel>().text = vCurRank[i].LongParam1.ToString();
                        break;
                    default:
                        break;
                }
                obj.SetActive(true);
            }
        }
        // Header "1" holds the value caption for most categories; recharge swaps to header "2".
        m_RankInfo.transform.Find("1").gameObject.SetActive(true);
        m_RankInfo.transform.Find("2").gameObject.SetActive(false);
        switch (nIndex)
        {
            case (int)EKaiFuPaiHang_Type.EType_Level:
                m_RankInfo.transform.Find("1/Lvl").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1669179}");
                break;
            case (int)EKaiFuPaiHang_Type.EType_Mount:
                m_RankInfo.transform.Find("1/Lvl").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1669180}");
                break;
            case (int)EKaiFuPaiHang_Type.EType_StarSoul:
                m_RankInfo.transform.Find("1/Lvl").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1669181}");
                break;
            case (int)EKaiFuPaiHang_Type.EType_Combat:
                m_RankInfo.transform.Find("1/Lvl").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1669182}");
                break;
            case (int)EKaiFuPaiHang_Type.EType_Diamonds:
                m_RankInfo.transform.Find("1/Lvl").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1669183}");
                break;
            case (int)EKaiFuPaiHang_Type.EType_Recharge:
                m_RankInfo.transform.Find("1").gameObject.SetActive(false);
                m_RankInfo.transform.Find("2").gameObject.SetActive(true);
                break;
        }
        // A player missing from the list or at index 50 or beyond gets the fixed dictionary text
        // instead of a position number, with no top-three marker.
        if (MyRank == -1 || MyRank >= 50)
        {
            if (((int)EKaiFuPaiHang_Type.EType_Recharge) != nIndex)
            {
                for (int i = 1; i <= 3; ++i)
                {
                    m_RankInfo.transform.Find("MyRank/1/Num" + i.ToString()).gameObject.SetActive(false);
                }
                m_RankInfo.transform.Find("MyRank/1").gameObject.SetActive(true);
                m_RankInfo.transform.Find("MyRank/2").gameObject.SetActive(false);
                m_RankInfo.transform.Find("MyRank/1/Label1").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1662289}");
                m_RankInfo.transform.Find("MyRank/1/Name").GetComponent<UILabel>().text = Singleton<ObjManager>.Instance.MainPlayer.BaseAttr.RoleName;
                m_RankInfo.transform.Find("MyRank/1/Rank").GetComponent<UILabel>().text = MyRankStr;
            }
            else
            {
                m_RankInfo.transform.Find("MyRank/1").gameObject.SetActive(false);
                m_RankInfo.transform.Find("MyRank/2").gameObject.SetActive(true);
                m_RankInfo.transform.Find("MyRank/2/Label1").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1662289}");
                m_RankInfo.transform.Find("MyRank/2/Name").GetComponent<UILabel>().text = Singleton<ObjManager>.Instance.MainPlayer.BaseAttr.RoleName;
                m_RankInfo.transform.Find("MyRank/1/Rank").GetComponent<UILabel>().text = MyRankStr;
                for (int i = 1; i <= 3; ++i)
                {
                    m_RankInfo.transform.Find("MyRank/2/Num" + i.ToString()).gameObject.SetActive(false);
                }
            }
        }
        else
        {
            // In range: the position number is MyRank + 1, and MyRank 0 to 2 also lights Num1 to
            // Num3 in the player row.
            if (((int)EKaiFuPaiHang_Type.EType_Recharge) != nIndex)
            {
                for (int i = 1; i <= 3; ++i)
                {
                    m_RankInfo.transform.Find("MyRank/1/Num" + i.ToString()).gameObject.SetActive(false);
                }
                m_RankInfo.transform.Find("MyRank/1").gameObject.SetActive(true);
                m_RankInfo.transform.Find("MyRank/2").gameObject.SetActive(false);
                if (MyRank < 3)
                {
                    m_RankInfo.transform.Find("MyRank/1/Num" + (MyRank + 1).ToString()).gameObject.SetActive(true);
                }
                m_RankInfo.transform.Find("MyRank/1/Label1").GetComponent<UILabel>().text = (MyRank + 1).ToString();
                m_RankInfo.transform.Find("MyRank/1/Name").GetComponent<UILabel>().text = Singleton<ObjManager>.Instance.MainPlayer.BaseAttr.RoleName;
                m_RankInfo.transform.Find("MyRank/1/Rank").GetComponent<UILabel>().text = MyRankStr;
            }
            else
            {
                for (int i = 1; i <= 3; ++i)
                {
                    m_RankInfo.transform.Find("MyRank/2/Num" + i.ToString()).gameObject.SetActive(false);
                }
                m_RankInfo.transform.Find("MyRank/1").gameObject.SetActive(false);
                m_RankInfo.transform.Find("MyRank/2").gameObject.SetActive(true);
                if (MyRank < 3)
                {
                    m_RankInfo.transform.Find("MyRank/2/Num" + (MyRank + 1).ToString()).gameObject.SetActive(true);
                }
                m_RankInfo.transform.Find("MyRank/2/Label1").GetComponent<UILabel>().text = (MyRank + 1).ToString();
                m_RankInfo.transform.Find("MyRank/2/Name").GetComponent<UILabel>().text = Singleton<ObjManager>.Instance.MainPlayer.BaseAttr.RoleName;
                m_RankInfo.transform.Find("MyRank/1/Rank").GetComponent<UILabel>().text = MyRankStr;
            }
        }
        // Shown only after all rows exist, so Reposition and ResetPosition work on the full grid.
        m_RankInfo.SetActive(true);
        m_RankGrid.Reposition();
        m_RankScrollView.ResetPosition();
    }
    /// <summary>
    /// Rebuilds the tier tags in two passes over the category's TypeList. The first pass adds only
    /// the first claimable tier, so it sits at the top. The second adds all other tiers without
    /// updating CanOpenIndexId. With tiers 301 to 304 and 302 claimable, the order is 302, 301,
    /// 303, 304.
    /// </summary>
    public void UpdateTagList(int Stage = -1)
    {
        NGUITools.DestroyChildren(m_Grid.transform);
        Tab_KaiFuPaiHang vCurTags = DataInstance<Tab_KaiFuPaiHang>.Instance.GetDataById(nIndex);
        // Reset so the tier checks in GetTagStage start without a stage kept from an earlier
        // build.
        nTagStage = -1;
        for (int i = 0; i < vCurTags.TypeList.Count; i++)
        {
            Tab_KaiFuPaiHangType vKaiFuPaiHangType = DataInstance<Tab_KaiFuPaiHangType>.Instance.GetDataById(vCurTags.TypeList[i]);
            if (vKaiFuPaiHangType != null)
            {
                int nTypeStage = GetTagStage(vKaiFuPaiHangType);
                if (Stage == -1)
                {
                    nTypeStage = -1;
                }
                if (nTypeStage == (int)EKaiFuPaiHang_Stage.EType_CanOpen)
                {
                    // When the category's mission bit is set, the claimable tier shows as
                    // EType_Opened instead.
                    if (BitOperator.GetBitFlag(GameManager.gameManager.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.EMD_KAIFUPAIHANGINFO), vKaiFuPaiHangType.ID / 100))
                    {
                        nTypeStage = (int)EKaiFuPaiHang_Stage.EType_Opened;
                    }
                    GameObject obj = NGUITools.AddChild(m_Grid.gameObject, m_Tag);
                    KaiFuActivityTag m_Item = CheckAndAddComp<KaiFuActivityTag>(obj);
                    m_Item.Init(vKaiFuPaiHangType, nTypeStage);
                    // Only one tier is put at the top; the checks for the tiers after it are not
                    // run in this pass.
                    break;
                }
            }
        }
        for (int i = 0; i < vCurTags.TypeList.Count; i++)
        {
            Tab_KaiFuPaiHangType vKaiFuPaiHangType = DataInstance<Tab_KaiFuPaiHangType>.Instance.GetDataById(vCurTags.TypeList[i]);

            if (vKaiFuPaiHangType != null)
            {
                int nTypeStage = GetTagStage(vKaiFuPaiHangType, false);
                // Any tier with a higher ID than the claimable one is shown as EType_dacheng,
                // whatever its own check gave.
                if (CanOpenIndexId < vKaiFuPaiHangType.ID)
                {
                    nTypeStage = (int)EKaiFuPaiHang_Stage.EType_dacheng;
                }
                if (Stage == -1)
                {
                    nTypeStage = -1;
                }
                // The tier already placed by the first pass is not added again.
                if (vKaiFuPaiHangType.ID != CanOpenIndexId)
                {
                    GameObject obj = NGUITools.AddChild(m_Grid.gameObject, m_Tag);
                    KaiFuActivityTag m_Item = CheckAndAddComp<KaiFuActivityTag>(obj);
                    m_Item.Init(vKaiFuPaiHangType, nTypeStage);
                }
            }
        }
        m_Grid.Reposition();
        m_ScrollView.ResetPosition();
    }
    public void OnClickHelp(GameObject m_go)
    {
        // The help text is stored with literal backslash-n pairs, which are turned into real line
        // breaks here.
        HelpTipsUI.OpenWaitBox(StrDictionary.GetClientDictionaryString("#{13002}").Replace("\\n", "\n"), StrDictionary.GetClientDictionaryString("#{13001}"), NGUIText.Alignment.Left);
    }
    /// <summary>
    /// Refreshes the countdown every frame. The end is the open date at midnight plus nIndex + 1
    /// days, which matches the window ends in GetTagStage: category 1 ends after 2 days and
    /// category 6 after 7.
    /// </summary>
    public override void Update()
    {
        DateTime vServerOpenDate = new DateTime(GameManager.gameManager.ServerCfg.ServerOpenDate.Year,
            GameManager.gameManager.ServerCfg.ServerOpenDate.Month, GameManager.gameManager.ServerCfg.ServerOpenDate.Day);
        switch (nIndex)
        {
            case 1:
                EndTime = vServerOpenDate.AddDays(2);
                break;
            case 2:
                EndTime = vServerOpenDate.AddDays(3);
                break;
            case 3:
                EndTime = vServerOpenDate.AddDays(4);
                break;
            case 4:
                EndTime = vServerOpenDate.AddDays(5);
                break;
            case 5:
                EndTime = vServerOpenDate.AddDays(6);
                break;
            case 6:
                EndTime = vServerOpenDate.AddDays(7);
                break;
        }
        // Multiplying by 10000 turns milliseconds into DateTime ticks of 100 ns, so CurServerTime
        // is read as milliseconds from DateTime's zero point.
        DateTime nowTime = new DateTime(ServerTimeHelper.CurServerTime * 10000);
        if (EndTime > nowTime)
        {
            TimeSpan ts = EndTime - nowTime;

            // Leading zero units are dropped. 1 day 0 h 4 min shows days, hours, minutes and
            // seconds, while 0 days 0 h 12 min 5 s shows only minutes and seconds.
            if (ts.Days != 0)
            {
                m_TimeLabel.text = ts.Days.ToString() + StrDictionary.GetClientDictionaryString("#{1662467}") + ts.Hours.ToString() + StrDictionary.GetClientDictionaryString("#{1662056}")
                    + ts.Minutes.ToString() + StrDictionary.GetClientDictionaryString("#{1662057}") + ts.Seconds.ToString() + StrDictionary.GetClientDictionaryString("#{1662058}");
            }
            else
            {
                if (ts.Hours != 0)
                {
                    m_TimeLabel.text = ts.Hours.ToString() + StrDictionary.GetClientDictionaryString("#{1662056}") + ts.Minutes.ToString()
                        + StrDictionary.GetClientDictionaryString("#{1662057}") + ts.Seconds.ToString() + StrDictionary.GetClientDictionaryString("#{1662058}");
                }
                else
                {
                    if (ts.Minutes != 0)
                    {
                        m_TimeLabel.text = ts.Minutes.ToString() + StrDictionary.GetClientDictionaryString("#{1662057}") + ts.Seconds.ToString() + StrDictionary.GetClientDictionaryString("#{1662058}");
                    }
                    else
                    {
                        m_TimeLabel.text = ts.Seconds.ToString() + StrDictionary.GetClientDictionaryString("#{1662058}");
                    }
                }
            }
        }
        else
        {
            // Once the window has ended, a fixed dictionary text replaces the countdown.
            m_TimeLabel.text = StrDictionary.GetClientDictionaryString("#{1667049}");
        }
    }
    /// <summary>
    /// Maps a category number to a time stage over a window that includes its start and excludes
    /// its end, counted from the open date at midnight. Category 1 covers days 0 and 1, and
    /// category k from 2 to 6 covers only day k; category 3 opens at the start of day 3 and ends at
    /// the start of day 4. Other values keep the default window of day 0.
    /// </summary>
    public int GetTagStage(int value)
    {
        int nStage = -1;
        DateTime nowTime = new DateTime(ServerTimeHelper.CurServerTime * 10000);
        DateTime vServerOpenDate = new DateTime(GameManager.gameManager.ServerCfg.ServerOpenDate.Year,
            GameManager.gameManager.ServerCfg.ServerOpenDate.Month, GameManager.gameManager.ServerCfg.ServerOpenDate.Day);
        DateTime vStartDate = vServerOpenDate;
        DateTime vEndDate = vStartDate.AddDays(1);
        switch (value)
        {
            case 1:
                vStartDate = vServerOpenDate;
                vEndDate = vStartDate.AddDays(2);
                break;
            case 2:
                vStartDate = vServerOpenDate.AddDays(2);
                vEndDate = vStartDate.AddDays(1);
                break;
            case 3:
                vStartDate = vServerOpenDate.AddDays(3);
                vEndDate = vStartDate.AddDays(1);
                break;
            case 4:
                vStartDate = vServerOpenDate.AddDays(4);
                vEndDate = vStartDate.AddDays(1);
                break;
            case 5:
                vStartDate = vServerOpenDate.AddDays(5);
                vEndDate = vStartDate.AddDays(1);
                break;
            case 6:
                vStartDate = vServerOpenDate.AddDays(6);
                vEndDate = vStartDate.AddDays(1);
                break;
        }

        if (nowTime >= vEndDate)
        {
            nStage = (int)EKaiFuPaiHang_Stage.EType_NoOpening;
        }
        else if (nowTime >= vStartDate && nowTime < vEndDate)
        {
            nStage = (int)EKaiFuPaiHang_Stage.EType_Opening;
        }
        else
        {
            nStage = (int)EKaiFuPaiHang_Stage.EType_NoOpen;
        }
        return nStage;

    }
    /// <summary>
    /// The category is the tier ID divided by 100, and the tier kind is the last digit. While the
    /// category is locked or running, the time stage is returned and recorded in nTagStage. After
    /// it ends, the player's value is checked against the goals: digit 0 needs first place, 1 the
    /// top 5, 2 the top 20, 3 only GoalList[0], and 4 GoalList[1]. Other digits leave the stage at
    /// EType_NoOpening.
    /// </summary>
    public int GetTagStage(Tab_KaiFuPaiHangType vTab, bool IsUpdateIndex = true)
    {
        int nStage = GetTagStage(vTab.ID / 100);
        if (nStage == -1 || nStage == (int)EKaiFuPaiHang_Stage.EType_NoOpen || nStage == (int)EKaiFuPaiHang_Stage.EType_Opening)
        {
            nTagStage = nStage;
            return nStage;
        }
        // A player missing from the list fails every tier.
        if (MyRank == -1)
        {
            return (int)EKaiFuPaiHang_Stage.EType_NodaCheng;
        }
        long nNumSave = vCurRank[MyRank].IntParam1;
        // Category 6 keeps its value in the long field; all others use the int field.
        if (vTab.ID / 100 == 6)
        {
            nNumSave = vCurRank[MyRank].LongParam1;
        }
        bool bDone = true;
        switch (vTab.ID % 10)
        {
            case 0:
                if (MyRank == 0 && nNumSave >= vTab.GoalList[0] && bDone)
                {
                    if (IsUpdateIndex)
                    {
                        // CanOpenIndexId is recorded only when IsUpdateIndex is true; the second
                        // pass of UpdateTagList passes false so the top tier stays fixed.
                        CanOpenIndexId = vTab.ID;
                    }
                    bDone = false;
                    nStage = (int)EKaiFuPaiHang_Stage.EType_CanOpen;
                }
                else
                {
                    nStage = (int)EKaiFuPaiHang_Stage.EType_NodaCheng;
                }
                break;
            case 1:
                if (MyRank < 5 && nNumSave >= vTab.GoalList[0] && bDone)
                {
                    if (IsUpdateIndex)
                    {
                        CanOpenIndexId = vTab.ID;
                    }
                    bDone = false;
                    nStage = (int)EKaiFuPaiHang_Stage.EType_CanOpen;
                }
                else
                {
                    nStage = (int)EKaiFuPaiHang_Stage.EType_NodaCheng;
                }
                break;
            case 2:
                if (MyRank < 20 && nNumSave >= vTab.GoalList[0] && bDone)
                {
                    if (IsUpdateIndex)
                    {
                        CanOpenIndexId = vTab.ID;
                    }
                    bDone = false;
                    nStage = (int)EKaiFuPaiHang_Stage.EType_CanOpen;
                }
                else
                {
                    nStage = (int)EKaiFuPaiHang_Stage.EType_NodaCheng;
                }
                break;
            case 3:
                if (nNumSave >= vTab.GoalList[0] && bDone)
                {
                    if (IsUpdateIndex)
                    {
                        CanOpenIndexId = vTab.ID;
                    }
                    bDone = false;
                    nStage = (int)EKaiFuPaiHang_Stage.EType_CanOpen;
                }
                else
                {
                    nStage = (int)EKaiFuPaiHang_Stage.EType_NodaCheng;
                }
                break;
            case 4:
                if (nNumSave >= vTab.GoalList[1] && bDone)
                {
                    if (IsUpdateIndex)
                    {
                        CanOpenIndexId = vTab.ID;
                    }
                    bDone = false;
                    nStage = (int)EKaiFuPaiHang_Stage.EType_CanOpen;
                }
                else
                {
                    nStage = (int)EKaiFuPaiHang_Stage.EType_NodaCheng;
                }
                break;
        }
        // Once an earlier tier has recorded EType_CanOpen, a later claimable tier shows as
        // EType_dacheng, and a tier that passed is shown as EType_Opened when the category bit is
        // set. Without such an earlier tier, any result other than EType_NodaCheng is recorded for
        // the tiers that follow.
        if (nTagStage == (int)EKaiFuPaiHang_Stage.EType_CanOpen)
        {
            if (nStage == (int)EKaiFuPaiHang_Stage.EType_CanOpen)
            {
                nStage = (int)EKaiFuPaiHang_Stage.EType_dacheng;
            }
            if (BitOperator.GetBitFlag(GameManager.gameManager.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.EMD_KAIFUPAIHANGINFO), vTab.ID / 100) && nStage != (int)EKaiFuPaiHang_Stage.EType_NodaCheng)
            {
                nStage = (int)EKaiFuPaiHang_Stage.EType_Opened;
            }
        }
        else if (nStage != (int)EKaiFuPaiHang_Stage.EType_NodaCheng)
        {
            nTagStage = nStage;
        }
        return nStage;
    }
    /// <summary>
    /// Linear search for the main player's GUID; the first match wins, and -1 means not found.
    /// </summary>
    public int GetMyRank()
    {
        int n = -1;
        for (int i = 0; i < vCurRank.Count; i++)
        {
            if (vCurRank[i].Guid == Singleton<ObjManager>.Instance.MainPlayer.GUID)
            {
                n = i;
                break;
            }
        }
        return n;
    }
    /// <summary>
    /// Fills the summary labels. The position text is the dictionary text for -1, another text for
    /// index 50 or beyond, otherwise MyRank + 1 with a suffix, so index 0 shows 1.
    /// </summary>
    public void UpdateRankInfo()
    {
        if (MyRank == -1)
        {
            m_MyRank.text = StrDictionary.GetClientDictionaryString("#{1669184}");
        }
        else if (MyRank >= 50)
        {
            m_MyRank.text = StrDictionary.GetClientDictionaryString("#{1669185}");
        }
        else
        {
            m_MyRank.text = (MyRank + 1).ToString() + StrDictionary.GetClientDictionaryString("#{1669186}");
        }
        switch (nIndex)
        {
            case (int)EKaiFuPaiHang_Type.EType_Level:
                m_MyInfoTips.text = StrDictionary.GetClientDictionaryString("#{1669187}");
                if (MyRank == -1)
                {
                    m_MyInfo.text = StrDictionary.GetClientDictionaryString("#{1669184}");
                }
                else
                {
                    m_MyInfo.text = vCurRank[MyRank].IntParam1.GetLvlString(true) + StrDictionary.GetClientDictionaryString("#{1669144}");
                }
                break;
            case (int)EKaiFuPaiHang_Type.EType_Mount:
                m_MyInfoTips.text = StrDictionary.GetClientDictionaryString("#{1669188}");
                if (MyRank == -1)
                {
                    m_MyInfo.text = StrDictionary.GetClientDictionaryString("#{1669184}");
                }
                else
                {
                    // If the pet row is missing, m_MyInfo keeps its previous text, and MyRankStr
                    // copies that text too.
                    Tab_PetBase vPetTab = DataInstance<Tab_PetBase>.Instance.GetDataById(vCurRank[MyRank].IntParam1);
                    if (vPetTab != null)
                    {
                        m_MyInfo.text = vPetTab.Step.ToString() + StrDictionary.GetClientDictionaryString("#{1669120}")
                            + vPetTab.Level.ToString() + StrDictionary.GetClientDictionaryString("#{1669144}");
                    }
                }
                break;
            case (int)EKaiFuPaiHang_Type.EType_StarSoul:
                m_MyInfoTips.text = StrDictionary.GetClientDictionaryString("#{1669189}");
                if (MyRank == -1)
                {
                    m_MyInfo.text = StrDictionary.GetClientDictionaryString("#{1669184}");
                }
                else
                {
                    m_MyInfo.text = vCurRank[MyRank].IntParam1.ToString();
                }
                break;
            case (int)EKaiFuPaiHang_Type.EType_Recharge:
                m_MyInfoTips.text = StrDictionary.GetClientDictionaryString("#{1669190}");
                if (MyRank == -1)
                {
                    m_MyInfo.text = StrDictionary.GetClientDictionaryString("#{1669184}");
                }
                else
                {
                    m_MyInfo.text = vCurRank[MyRank].IntParam1.ToString();
                }
                break;
            case (int)EKaiFuPaiHang_Type.EType_Diamonds:
                m_MyInfoTips.text = StrDictionary.GetClientDictionaryString("#{1669191}");
                if (MyRank == -1)
                {
                    m_MyInfo.text = StrDictionary.GetClientDictionaryString("#{1669184}");
                }
                else
                {
                    m_MyInfo.text = vCurRank[MyRank].IntParam1.ToString();
                }
                break;
            case (int)EKaiFuPaiHang_Type.EType_Combat:
                m_MyInfoTips.text = StrDictionary.GetClientDictionaryString("#{1669192}");
                if (MyRank == -1)
                {
                    m_MyInfo.text = StrDictionary.GetClientDictionaryString("#{1669184}");
                }
                else
                {
                    m_MyInfo.text = vCurRank[MyRank].LongParam1.ToString();
                }
                break;
        }
        // Saved for ShowRank, which writes it into the player row of the popup.
        MyRankStr = m_MyInfo.text;
        m_Info.SetActive(true);
    }
    /// <summary>
    /// Only changes nIndex; callers must redraw afterwards, as OnClickTag does through InitPanel.
    /// </summary>
    public void SetIndex(int value)
    {
        nIndex = value;
    }
    /// <summary>
    /// The click comes from the "Bg" child, so its parent is the category entry named by number. A
    /// locked tab only shows a tip built from that number plus one. An open tab redraws from the
    /// cached ranking at number minus one without a new server request; tab "3" uses cache index 2.
    /// </summary>
    public void OnClickTag(GameObject go)
    {
        go = go.transform.parent.gameObject;
        if (go.transform.Find("IsLock").gameObject.activeSelf)
        {
            MessageTipManager.ShowTips(13000, new object[] { int.Parse(go.name) + 1 });
        }
        else
        {
            SetIndex(int.Parse(go.name));
            InitPanel(GameManager.gameManager.PlayerDataPool.GetKaiFuPaiHangRank()[int.Parse(go.name) - 1]);
        }
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
    }
}
