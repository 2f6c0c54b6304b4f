/*
 * Drives the ranking window: a two-level menu of board types, a recycled list of rank rows, and a
 * fixed row for the local player. Awake binds widgets by index and builds the type menu from the
 * Tab_RankType table. Start then requests the board cached in RankManager.CacheRankeBaseId and
 * opens the type that lists it. Clicking a type or sub entry requests that board and stores its id
 * as the new cache. A list delivered through the RANK_RANKLIST event goes to RefreshRank, which
 * splits off the player's own entry and sizes the wrap content; list and menu handlers stay
 * registered only while this window is open.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Shark;
using ixlavo.hotfix;
using UnityEngine;

/// <summary>
/// RankManager.CacheRankeBaseId is the state shared by the menu, the request calls and CheckMySelf,
/// so every path that requests a board also writes it.
/// </summary>
public class RankUILogic : ComponentBase
{
    // Main Sub List
    private UIScrollView m_TypeScrollView;
    private UIGrid m_MainGrid;
    private UIGrid m_SubGrid;
    private GameObject m_RankTypeObj;
    private GameObject m_RankTypeSubObj;
    
    /// <summary>
    /// The main-menu item opened last. It is compared by reference with a clicked item to tell a
    /// repeated click from a new one, and DelayCall reads its RankIDList, Index and position.
    /// </summary>
    private RankTypeItem m_SelectRankType;

    /// <summary>
    /// Row pitch of main-menu items, used by DelayCall to place the sub grid under the selected
    /// item.
    /// </summary>
    private const int MAIN_GRID_HEIGHT = 62;
    /// <summary>
    /// Pitch of each sub entry; multiplied by the sub entry count to get how far later main items
    /// are pushed down.
    /// </summary>
    private const int SUB_GRID_HEIGHT = 57;
    
    // Rank List
    private UIScrollView m_RankScrollView;
    private UICustomWrapContent m_RankWarpContent;
    private UILabel m_OhterLabel;
    private UILabel m_OtherLabel2;
    private UILabel m_OtherLabel3;
    private UIWrapContentHelper m_RankWrapContentHelp;
    /// <summary>
    /// Rows shown by the wrap content. After CheckMySelf it no longer holds the trailing self
    /// entry, and each rendered row index maps straight into it.
    /// </summary>
    private List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDRankUnit> m_RankList;
    /// <summary>
    /// Entry shown in the fixed self row; cleared and chosen again by each CheckMySelf call.
    /// </summary>
    private GC_DispatchEventList.GC_SearchFriend_Ret.SMDRankUnit m_MySelfRank;
    private Tab_RankBase m_RankBase;
    
    // MySelfRank Item
    private UILabel m_MyRank;
    private UISprite m_MyRankBG;
    private UISprite m_MyRankIcon;
    private UILabel m_MyName;
    private UILabel m_MenPai;
    private UISprite m_MenPeiIcon;
    private UILabel m_Other;
    private UISprite m_MyTitle;
    private UILabel m_MyVipLvl;
    /// <summary>
    /// Hidden at the start of every CheckMySelf and shown only for board 2 when IntParam1 exceeds
    /// 370.
    /// </summary>
    private GameObject m_DianFengLvl;
    
    // Search Notice
    private GameObject m_SearchNotice;
    
    // icons
    private string[] m_MyRankBGs;
    /// <summary>
    /// Index 0 of m_MyRankBGs is the background for ranks outside the top three, and indices 1 to 3
    /// are for ranks 1 to 3. m_NumIcons is indexed by rank minus one, and m_professionIcons by a
    /// job id divided by ten, minus one.
    /// </summary>
    private string[] m_NumIcons;
    private string[] m_professionIcons;

    #region Init Attribute
    void InitAttrbutes()
    {
        m_MyRankBGs = new []{ "bg3", "bg4", "bg5", "bg6" };
        m_NumIcons = new []{ "paiming_01", "paiming_02", "paiming_03" };
        m_professionIcons = new []{ "role_01", "role_02", "role_03", "role_04" };
        m_RankList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDRankUnit>();

        // The bindings below depend on the exact order of this list: entries 0 to 21 each map to
        // one widget, so inserting or reordering entries in the prefab shifts every later binding.
        var objs = GetAttrList().m_lstGameObj;
        
        // Main Sub List
        m_TypeScrollView = objs[0].GetComponent<UIScrollView>();
        m_MainGrid = objs[1].GetComponent<UIGrid>();
        m_SubGrid = objs[2].GetComponent<UIGrid>();
        m_RankTypeObj = objs[3];
        m_RankTypeSubObj = objs[4];
        
        // Rank
        m_RankScrollView = objs[5].GetComponent<UIScrollView>();
        m_RankWarpContent = objs[6].GetComponent<UICustomWrapContent>();
        // Each pooled row under the wrap content is passed through CheckAndAddComp<RankItem> up
        // front, the same call OnRenderWrapContentRank makes when a row is rendered.
        for (var i = 0; i < m_RankWarpContent.transform.childCount; i++)
        {
            var trans = m_RankWarpContent.transform.GetChild(i);
            CheckAndAddComp<RankItem>(trans.gameObject);
        }
        m_OhterLabel = objs[7].GetComponent<UILabel>();
        m_OtherLabel2 = objs[8].GetComponent<UILabel>();
        m_OtherLabel3 = objs[9].GetComponent<UILabel>();
        
        // MySelfRank
        m_MyRank = objs[10].GetComponent<UILabel>();
        m_MyRankBG = objs[11].GetComponent<UISprite>();
        m_MyRankIcon = objs[12].GetComponent<UISprite>();
        m_MyName = objs[13].GetComponent<UILabel>();
        m_MenPai = objs[14].GetComponent<UILabel>();
        m_MenPeiIcon = objs[15].GetComponent<UISprite>();
        m_Other = objs[16].GetComponent<UILabel>();
        m_MyTitle = objs[17].GetComponent<UISprite>();
        m_MyVipLvl = objs[18].GetComponent<UILabel>();
        m_DianFengLvl = objs[19];
        
        // Search
        m_SearchNotice = objs[20];
        
        // Close UI
        objs[21].GetComponent<UIButton>().onClick.Add(new EventDelegate(CloseUIBtnOnClick));
    }
    #endregion Init Attribute
    
    #region Init and Handle Event

    /// <summary>
    /// Order matters here. Fields must be bound first, and the type menu must exist before Start's
    /// InitRankType reads its children. The wrap helper must exist before any list reaches
    /// RefreshRank. HandleOnEnable is called directly with the root's own name, so the list and
    /// menu handlers are live before Start sends its first request.
    /// </summary>
    public override void Awake()
    {
        // Init Attribute and Data
        InitAttrbutes();
        
        // Rank Type
        UpdateRankTypeList();
        
        m_RankWrapContentHelp = UIWrapContentHelper.Create(m_RankWarpContent);
        m_RankWrapContentHelp.OnRenderEvent = OnRenderWrapContentRank;
        
        // Handle Event
        HandleOnEnable(rootObj.name);
        
        Start();
         
        // UI_OPEN and UI_CLOSE stay registered for the object's lifetime and are removed only in
        // Dispose; they switch the per-open handlers on and off.
        CEventManager.Instance.RegisterEvent<string>(EEventType.UI_OPEN, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UI_CLOSE, HandleOnDisable);
    }

    private void Start()
    {
        // A value of -1 means nothing is cached (the close button writes it); then board 0 is
        // requested and cached. Otherwise the cached board is requested again, so reopening after
        // any other kind of close returns to the last board.
        if (GameManager.gameManager.RankManager.CacheRankeBaseId != -1)
        {
            GameManager.gameManager.RankManager.GetRankList(GameManager.gameManager.RankManager.CacheRankeBaseId);
        }
        else
        {
            GameManager.gameManager.RankManager.GetRankList(0);
            GameManager.gameManager.RankManager.CacheRankeBaseId = 0;
        }
        
        InitRankType();
    }
    
    /// <summary>
    /// Only acts when IsEqualObjName accepts the name carried by UI_OPEN, so opening other windows
    /// leaves these handlers alone. HandleOnDisable removes the same set and must be kept in step
    /// with this list.
    /// </summary>
    void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        
        // Main Sub Handle Select Event
        CEventManager.Instance.RegisterEvent(EEventType.RANK_TYPE_SELECT_FALSE, SetRankTypeSelectFalse);
        CEventManager.Instance.RegisterEvent(EEventType.RANK_TYPE_SUB_SELECT_FALSE, SetRankTypeSubSelectFalse);
        
        // Rank
        CEventManager.Instance.RegisterEvent<int, List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDRankUnit>>(EEventType.RANK_RANKLIST, RefreshRank);
        
        // Search Notice
        CEventManager.Instance.RegisterEvent(EEventType.HIDE_SEARCH_NOTICE, SetSearchNoticeFalse);
        CEventManager.Instance.RegisterEvent(EEventType.SHOW_SEARCH_NOTICE, SetSearchNoticeTrue);
    }
    
    void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        
        // Main Sub Handle Select Event
        CEventManager.Instance.UnRegisterEvent(EEventType.RANK_TYPE_SELECT_FALSE, SetRankTypeSelectFalse);
        CEventManager.Instance.UnRegisterEvent(EEventType.RANK_TYPE_SUB_SELECT_FALSE, SetRankTypeSubSelectFalse);
        
        // Rank
        CEventManager.Instance.UnRegisterEvent<int, List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDRankUnit>>(EEventType.RANK_RANKLIST, RefreshRank);

        // Search Notice
        CEventManager.Instance.UnRegisterEvent(EEventType.HIDE_SEARCH_NOTICE, SetSearchNoticeFalse);
        CEventManager.Instance.UnRegisterEvent(EEventType.SHOW_SEARCH_NOTICE, SetSearchNoticeTrue);
    }
 
    /// <summary>
    /// Resets the scroll, looks up the Tab_RankBase row for nType and sets the header labels. Board
    /// 19 gets its own pair of column strings. It then stores the list, lets CheckMySelf take out
    /// the self entry, and tells the wrap helper how many rows to render.
    /// </summary>
    private void RefreshRank(int nType, List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDRankUnit> vList)
    {
        m_RankWrapContentHelp.ResetScroll();
        
        // If no table row matches nType, the method stops after resetting the scroll, leaving the
        // previous rows and labels in place.
        m_RankBase = DataInstance<Tab_RankBase>.Instance.GetDataById(nType);
        if (m_RankBase == null)
        {
            return;
        }
        
        // 宗派榜单做特殊处理
        if (m_RankBase.ID == 19)
        {
            m_OtherLabel2.text = StrDictionary.GetSimpleString(1662371);
            m_OtherLabel3.text = StrDictionary.GetSimpleString(1662372);
        }
        else
        {
            m_OtherLabel2.text = StrDictionary.GetSimpleString(1662373);
            m_OtherLabel3.text = StrDictionary.GetSimpleString(1662374);
        }
        
        m_OhterLabel.text = m_RankBase.Name;
        // m_RankList now refers to the same list instance the event delivered, so CheckMySelf's
        // RemoveAt shortens that list.
        m_RankList = vList;
        
        // With no entries, zero rows are rendered and the self row only gets "0" as its value; its
        // other labels keep what the previous board set.
        if (vList == null || vList.Count == 0)
        {
            m_RankWrapContentHelp.Refresh(0);
            m_Other.text = "0";
            return;
        }

        // SMDRankUnit(List)中最后一个位置存放的是自己的数据（如果自己在榜上的话）
        CheckMySelf();

        // The row count is the smaller of the list length (after the self entry was removed) and
        // ShowNum. For example, 51 received entries become 50, and with ShowNum 30 only 30 rows
        // are rendered.
        if (m_RankList.Count < m_RankBase.ShowNum)
        {
            m_RankWrapContentHelp.Refresh(m_RankList.Count);
        }
        else
        {
            m_RankWrapContentHelp.Refresh(m_RankBase.ShowNum);
        }
    }

    /// <summary>
    /// Picks the self entry, drops the last element, finds the player's position among the
    /// remaining rows and fills the self row. Every branch keys on RankManager.CacheRankeBaseId
    /// rather than the nType RefreshRank received.
    /// </summary>
    private void CheckMySelf()
    {
        m_MySelfRank = null;
        
        int nCurRank = 0;
        var nCacheRankeBaseId = GameManager.gameManager.RankManager.CacheRankeBaseId;
        
        // 宗派榜单特殊处理
        if (nCacheRankeBaseId == 19)
        {
            // For board 19, the entry whose Guid equals the player's GuildId is chosen when one
            // exists. A GuildId of -1 skips the search, and with no match the last element is
            // used, as for every other board.
            if (GameManager.gameManager.PlayerDataPool.GuildId != -1)
            {
                for (var i = 0; i < m_RankList.Count; i++)
                {
                    if (m_RankList[i].Guid == GameManager.gameManager.PlayerDataPool.GuildId)
                    {
                        m_MySelfRank = m_RankList[i];
                        break;
                    }
                }
            }
            
            // 玩家没有宗派或者是服务器没有下发自己的宗派信息
            if (m_MySelfRank == null)
            {
                m_MySelfRank = m_RankList[m_RankList.Count - 1];
            }
        }
        else
        {
            m_MySelfRank = m_RankList[m_RankList.Count - 1];
        }
        
        if (m_MySelfRank != null)
        {
            // -----------------随机显示典峰等级需求, 不需要改为 false-------------
            m_DianFengLvl.SetActive(false);
            // --------------------------------------
            
            m_RankList.RemoveAt(m_RankList.Count - 1);
            
            // ID
            long id = -1;
            // For board 19 the id searched for is the chosen entry's own Guid; for other boards it
            // is the main player's GUID converted to long.
            if (nCacheRankeBaseId == 19)
            {
                id = m_MySelfRank.Guid;
            }
            else
            {
                id = Convert.ToInt64(ObjManager.Instance.MainPlayer.GUID);
            }

            // The position is one plus the index of a matching Guid. The loop does not stop at a
            // match, so the last match wins. For example, a match at index 4 gives rank 5; no
            // match leaves 0, and string 1662375 is shown instead of a number.
            for (var i = 0; i < m_RankList.Count; i++)
            {
                if (m_RankList[i].Guid == id)
                    nCurRank = i + 1;
            }
            
            if (nCurRank == 0)
            {
                m_MyRank.text = StrDictionary.GetSimpleString(1662375);
            }
            else
            {
                m_MyRank.text = nCurRank.ToString();
            }
            
            // When IntParam1 is marked as sent, the value column depends on the board. Board 19
            // shows the same clamped value when it is not sent. Other boards without it keep the
            // previous text.
            if (m_MySelfRank.IntParam1Specified)
            {
                if (nCacheRankeBaseId == 1)                                                                     //进阶榜
                {
                    var data = DataInstance<Tab_AdvancedBase>.Instance.GetDataById(m_MySelfRank.IntParam1);
                    if (data != null)
                    {
                        m_Other.text = data.Name;
                    }
                }
                else if (nCacheRankeBaseId == 2)                                                                //化神榜
                {
                    // Values above 370 are shown with 370 subtracted and the extra level marker
                    // switched on. For example, 385 shows "15", while 370 itself shows "370".
                    if (m_MySelfRank.IntParam1 > 370)
                    {
                        m_Other.text = (m_MySelfRank.IntParam1 - 370).ToString();
                        m_DianFengLvl.SetActive(true);
                    }
                    else
                    {
                        m_Other.text = m_MySelfRank.IntParam1.ToString();
                    }
                    
                }
                else if (nCacheRankeBaseId == 19)                                                               //宗派榜
                {
                    // Negative values display as "0".
                    m_Other.text = m_MySelfRank.IntParam1 < 0 ? "0" : $"{m_MySelfRank.IntParam1}";
                }
                else if (nCacheRankeBaseId == 8)                                                                //九重天阁
                {
                    // 1008 gets a fixed string. Other values are looked up in Tab_CopySceneTower
                    // and show TowerName followed by Name, with string 1662368 when no row exists.
                    if (m_MySelfRank.IntParam1 == 1008)
                    {
                        m_Other.text = StrDictionary.GetSimpleString(1662367);
                    }
                    else
                    {
                        var data = DataInstance<Tab_CopySceneTower>.Instance.GetDataById(m_MySelfRank.IntParam1);
                        if (data != null)
                        {
                            m_Other.text = data.TowerName + data.Name;
                        }
                        else
                        {
                            m_Other.text = StrDictionary.GetSimpleString(1662368);
                        }
                    }
                }
                else if (nCacheRankeBaseId == 22)                                                               //坐骑榜
                {
                    var data = DataInstance<Tab_PetBase>.Instance.GetDataById(m_MySelfRank.IntParam1);
                    if (data == null)
                    {
                        m_Other.text = StrDictionary.GetSimpleString(1662369);
                    }
                    else
                    {
                        m_Other.text = RankManager.GetZuoJiName(data);
                    }
                }
                else if (nCacheRankeBaseId == 20)                                                                  //财富榜
                {
                    // Board 20 formats the 64-bit LongParam1 through
                    // Utils.GetBigValueStringByRank, while board 0 below prints LongParam1 as
                    // plain digits.
                    m_Other.text = Utils.GetBigValueStringByRank(m_MySelfRank.LongParam1);
                }
                else if (nCacheRankeBaseId == 0)                                                                    //离线榜
                {
                    m_Other.text = m_MySelfRank.LongParam1.ToString();
                }
                else if (nCacheRankeBaseId == 25 || nCacheRankeBaseId == 26)                                        //巨灵宝座
                {
                    var data = DataInstance<Tab_JuLingCSbase>.Instance.GetDataById(m_MySelfRank.IntParam1);
                    if (data != null)
                    {
                        m_Other.text = data.RankDesc;
                    }
                    else
                    {
                        m_Other.text = StrDictionary.GetSimpleString(1662368);
                    }
                }
                else
                {
                    m_Other.text = m_MySelfRank.IntParam1.ToString();
                }
            }
            else if (nCacheRankeBaseId == 19)
            {
                m_Other.text = m_MySelfRank.IntParam1 < 0 ? "0" : $"{m_MySelfRank.IntParam1}";
            }
            
            if (nCacheRankeBaseId == 19)
            { 
                if (m_MenPeiIcon.gameObject.activeSelf)
                {
                    m_MenPeiIcon.gameObject.SetActive(false);
                }
                // Board 19 hides the icon and shows IntParam2 and IntParam3 joined by a dash, each
                // clamped at 0; for example, -1 and 4 give "0-4".
                var level = m_MySelfRank.IntParam2 < 0 ? 0 : m_MySelfRank.IntParam2;
                var master = m_MySelfRank.IntParam3 < 0 ? 0 : m_MySelfRank.IntParam3;
                m_MenPai.text = level + "-" + master;
            }
            else if (nCacheRankeBaseId == 23)
            {
                if (!m_MenPeiIcon.gameObject.activeSelf)
                {
                    m_MenPeiIcon.gameObject.SetActive(true);
                }
                // Board 23 takes the icon from the local player's ChangeJobId but the name from
                // the entry's IntParam3. The icon index is the id divided by ten, minus one: 23
                // gives 1 and "role_02", and ids 10 to 49 map to indices 0 to 3.
                m_MenPeiIcon.spriteName = m_professionIcons[GameManager.gameManager.PlayerDataPool.ChangeJobId / 10 - 1];
                var menPeiData = DataInstance<Tab_ChangeJobBase>.Instance.GetDataById(m_MySelfRank.IntParam3);
                if (menPeiData != null)
                {
                    m_MenPai.text = menPeiData.MenPaiName;
                }
            }
            else
            {
                if (!m_MenPeiIcon.gameObject.activeSelf)
                {
                    m_MenPeiIcon.gameObject.SetActive(true);
                }
                // Other boards read both the icon and the name from the entry's IntParam2, using
                // the same divide-by-ten mapping.
                m_MenPeiIcon.spriteName = m_professionIcons[(m_MySelfRank.IntParam2) / 10 - 1];
                var menPeiData = DataInstance<Tab_ChangeJobBase>.Instance.GetDataById(m_MySelfRank.IntParam2);
                if (menPeiData != null)
                {
                    m_MenPai.text = menPeiData.MenPaiName;
                }
            }
            
            // StrParam1 supplies the name when sent. Board 19 falls back to string 1662370, and
            // other boards keep the previous name.
            if (m_MySelfRank.StrParam1Specified)
            {
                m_MyName.text = m_MySelfRank.StrParam1;
            }
            else if (nCacheRankeBaseId == 19)
            {
                m_MyName.text = StrDictionary.GetSimpleString(1662370);
            }
        }

        // Title sprite and VIP text come from the self entry for every board. A VipLvl of 3 shows
        // "V3", and 0 or less clears the label.
        m_MyTitle.spriteName = UITool.GetJingJieSprite(m_MySelfRank.IntParam4);
        if (m_MySelfRank.VipLvl > 0)
        {
            m_MyVipLvl.text = $"V{m_MySelfRank.VipLvl}";
        }
        else
        {
            m_MyVipLvl.text = string.Empty;
        }
        
        // Rank 1 - 3
        if (nCurRank > 0 && nCurRank < 4)
        {
            m_MyRankBG.spriteName = m_MyRankBGs[nCurRank];
            m_MyRank.text = string.Empty;
            m_MyRankIcon.gameObject.SetActive(true);
            m_MyRankIcon.spriteName = m_NumIcons[nCurRank - 1];
            
            // Set Other Info
            m_MyName.effectStyle = UILabel.Effect.Outline;
            m_MenPai.effectStyle = UILabel.Effect.Outline;
            m_Other.effectStyle = UILabel.Effect.Outline;
            
            m_MyName.effectColor = Utils.GetColorByString("181818");
            m_MenPai.effectColor = Utils.GetColorByString("181818");
            m_Other.effectColor = Utils.GetColorByString("181818");

            m_MyName.gradientTop = Utils.GetColorByString("FFFDE1");
            m_MyName.gradientBottom = Utils.GetColorByString("B88D00");
            
            m_MenPai.gradientTop = Utils.GetColorByString("FFFDE1");
            m_MenPai.gradientBottom = Utils.GetColorByString("B88D00");
            
            m_Other.gradientTop = Utils.GetColorByString("FFFDE1");
            m_Other.gradientBottom = Utils.GetColorByString("B88D00");

            m_MyName.color = Utils.GetColorByString("FFFFFF");
            m_MenPai.color = Utils.GetColorByString("FFFFFF");
            m_Other.color = Utils.GetColorByString("FFFFFF");
        }
        else
        {
            m_MyRankBG.spriteName = m_MyRankBGs[0];
            m_MyRankIcon.gameObject.SetActive(false);
            m_MyRankIcon.spriteName = m_NumIcons[0];
            
            // Set Other Info
            m_MyName.effectStyle = UILabel.Effect.None;
            m_MenPai.effectStyle = UILabel.Effect.None;
            m_Other.effectStyle = UILabel.Effect.None;
            
            m_MyName.effectColor = Utils.GetColorByString("FFFFFF");
            m_MenPai.effectColor = Utils.GetColorByString("FFFFFF");
            m_Other.effectColor = Utils.GetColorByString("FFFFFF");
            
            m_MyName.gradientTop = Utils.GetColorByString("FFFFFF");
            m_MyName.gradientBottom = Utils.GetColorByString("FFFFFF");
            
            m_MenPai.gradientTop = Utils.GetColorByString("FFFFFF");
            m_MenPai.gradientBottom = Utils.GetColorByString("FFFFFF");
           
            m_Other.gradientTop = Utils.GetColorByString("FFFFFF");
            m_Other.gradientBottom = Utils.GetColorByString("FFFFFF");
            
            m_MyName.color = Utils.GetColorByString("1851a6");
            m_MenPai.color = Utils.GetColorByString("1851a6");
            m_Other.color = Utils.GetColorByString("1851a6");
        }
    }

    /// <summary>
    /// Called by the wrap helper for each visible row. The count passed to Refresh is at most
    /// m_RankList.Count, so nIndex indexes the list directly. Rows are left untouched while the
    /// list is empty.
    /// </summary>
    private void OnRenderWrapContentRank(GameObject vObj, int nIndex)
    {
        if (m_RankList == null || m_RankList.Count == 0)
        {
            return;
        }
        
        var com = this.CheckAndAddComp<RankItem>(vObj);
        com.InitItem(m_RankList[nIndex], nIndex);
    }

    #endregion Init and Handle Event

    # region Main Sub UI
    /// <summary>
    /// Copies every Tab_RankType row into a list in the table's enumeration order; that order
    /// becomes each item's index in the main grid and in DelayCall's placement.
    /// </summary>
    private List<Tab_RankType> GetRankTypeList()
    {
        var tabTypeDic = DataInstance<Tab_RankType>.Instance.GetData();
        var typeList = new List<Tab_RankType>();

        foreach (var pair in tabTypeDic)
        {
            typeList.Add(pair.Value);
        }

        return typeList;
    }
    
    /// <summary>
    /// Finds the first main item whose RankIDList contains the cached board id, defaulting to item
    /// 0, and marks it selected. Items 0 to 5 keep the panel at y 0, items 6 to 8 spring it to y
    /// 162, and any later index also gets 0. tempGoType is the child where the search stopped, and
    /// it goes to CacheJumpRankData with that index.
    /// </summary>
    void InitRankType()
    {
        GameObject tempGoType = null;
        var nCacheSelectType = 0;
        
        // 缓存上一次点击的Type
        for (var i = 0; i < m_MainGrid.transform.childCount; i++)
        {
            tempGoType = m_MainGrid.transform.GetChild(i).gameObject;
            
            var rankTypeRankIDList = CheckAndAddComp<RankTypeItem>(tempGoType).ChartTypeData.RankIDList;
            if (rankTypeRankIDList.Contains(GameManager.gameManager.RankManager.CacheRankeBaseId))
            {
                nCacheSelectType = i;
                break;
            }
        }
        
        CheckAndAddComp<RankTypeItem>(m_MainGrid.transform.GetChild(nCacheSelectType).gameObject).SetSelectTrue();

        var offsetHeight = 0;
        
        if (nCacheSelectType >= 0 && nCacheSelectType <= 5)
        {
            offsetHeight = 0;
        }
        else if (nCacheSelectType >= 6 && nCacheSelectType <= 8)
        {
            offsetHeight = 162;
        }
        
        SpringPanel.Begin(m_TypeScrollView.gameObject, new Vector3(0, offsetHeight, 0), 20.0f);
       
        CacheJumpRankData(tempGoType, nCacheSelectType);
    }
    
    void UpdateRankTypeList()
    {
        // Rebuilds the main grid from scratch. Each item gets its row and list index through
        // IninItem and RankTypeItemBtnOnClick as its click handler. Reposition and ResetPosition
        // then lay the new items out and return the scroll view to its start.
        NGUITools.DestroyChildren(m_MainGrid.transform);
        var typeList = GetRankTypeList();

        if (typeList != null && typeList.Count != 0)
        {
            for (var index = 0; index < typeList.Count; index++)
            {
                var rankGroup = typeList[index];
                
                GameObject item = NGUITools.AddChild(m_MainGrid.gameObject, m_RankTypeObj);
                CheckAndAddComp<RankTypeItem>(item).IninItem(rankGroup, index);
                
                // 点击响应
                UIEventListener.Get(item).onClick = RankTypeItemBtnOnClick;
            }
        }

        // 重新布局排列
        m_MainGrid.Reposition();
        
        // ScrollView 刷新
        m_TypeScrollView.ResetPosition();
    }

    // 缓存一级菜单
    void CacheJumpRankData(GameObject go, int nIndex)
    {
        // 重置菜单状态
        SetRankTypeSelectFalse();
        
        // Important
        // 清除当前子菜单
        NGUITools.DestroyChildren(m_SubGrid.transform);

        // Follows the same steps as RankTypeItemBtnOnClick and differs only in which board id it
        // requests at the end.
        var typeItem = CheckAndAddComp<RankTypeItem>(go);
        typeItem.SetSelectTrue();
        
        // On a repeated click the Selected flag alternates. When true, it is cleared and the item
        // stays selected, so the sub list is rebuilt. When false, it is set, the item is
        // deselected, and the method returns after Reposition, leaving the sub grid empty so the
        // menu folds. A newly chosen item starts with Selected cleared.
        if (m_SelectRankType != null && m_SelectRankType == typeItem)
        {
            // Repeat Click
            if (m_SelectRankType.Selected)
            {
                m_SelectRankType.Selected = false;
                m_SelectRankType.SetSelectTrue();
            }
            else
            {
                m_SelectRankType.Selected = true;
                m_SelectRankType.SetSelectFalse();
                m_MainGrid.Reposition();
                return;
            }
        }
        else
        {
            typeItem.Selected = false;
            m_MainGrid.Reposition();
        }

        // Assigned before the coroutine starts because DelayCall reads m_SelectRankType after its
        // yield.
        m_SelectRankType = typeItem;

        // IMPORTANT !!!!!!
        AddAndProcessCoroutine(DelayCall());
        
        // 缓存当前Type的第一个含有RankID的子菜单-----
        if (typeItem.ChartTypeData != null && typeItem.ChartTypeData.RankIDList[0] != -1)
        {
            // A cached board is used if this type lists it, else the type's first id (also when
            // nothing is cached yet: 0, or -1 before the first open).
            var nCachedId = GameManager.gameManager.RankManager.CacheRankeBaseId;
            var tabData = DataInstance<Tab_RankBase>.Instance.GetDataById(nCachedId > 0 && typeItem.ChartTypeData.RankIDList.Contains(nCachedId) ? nCachedId : typeItem.ChartTypeData.RankIDList[0]);
            if (tabData != null)
            {
                // Requesting and then caching the id keeps CacheRankeBaseId in step with the board
                // shown, which Start and CheckMySelf both read.
                GameManager.gameManager.RankManager.GetRankList(tabData.ID);
                GameManager.gameManager.RankManager.CacheRankeBaseId = tabData.ID;
            }
        }
    }

    // Main Sub Item Click
    void RankTypeItemBtnOnClick(GameObject go)
    {
        // Select
        // 重置菜单状态
        SetRankTypeSelectFalse();
        
        // Important
        // 清除当前子菜单
        NGUITools.DestroyChildren(m_SubGrid.transform);
        
        // 选中当前菜单
        var typeItem = CheckAndAddComp<RankTypeItem>(go);
        typeItem.SetSelectTrue();

        // Same repeated-click toggle as in CacheJumpRankData.
        if (m_SelectRankType != null && m_SelectRankType == typeItem)
        {
            // Repeat Click
            if (m_SelectRankType.Selected)
            {
                m_SelectRankType.Selected = false;
                m_SelectRankType.SetSelectTrue();
            }
            else
            {
                m_SelectRankType.Selected = true;
                m_SelectRankType.SetSelectFalse();
                m_MainGrid.Reposition();
                return;
            }
        }
        else
        {
            typeItem.Selected = false;
            m_MainGrid.Reposition();
        }

        m_SelectRankType = typeItem;

        // IMPORTANT !!!!!!
        AddAndProcessCoroutine(DelayCall());
        
        // 缓存当前Type的第一个含有RankID的子菜单
        if (typeItem.ChartTypeData != null && typeItem.ChartTypeData.RankIDList[0] != -1)
        {
            // Unlike CacheJumpRankData, a click always requests the first board listed by the
            // type, ignoring any cached id.
            var tabData = DataInstance<Tab_RankBase>.Instance.GetDataById(typeItem.ChartTypeData.RankIDList[0]);
            
            if (tabData != null)
            {
                GameManager.gameManager.RankManager.GetRankList(tabData.ID);
                GameManager.gameManager.RankManager.CacheRankeBaseId = tabData.ID;
            }
        }
    }
    
    /// <summary>
    /// Builds the sub entries for m_SelectRankType on a later frame: an int yielded from a Unity
    /// coroutine waits one frame, and the 5 is not a frame count. One entry is added per id that is
    /// not -1 and has a Tab_RankBase row. The sub grid is then placed under the selected item, and
    /// later main items are pushed down.
    /// </summary>
    IEnumerator DelayCall()
    {
        yield return 5;
        var rankIDList = m_SelectRankType.ChartTypeData.RankIDList;
        
        var childCount = 0;
        
        for (var i = 0; i < rankIDList.Count; i++)
        {
            // 有效的九重天阁显示
            if (rankIDList[i] != -1)
            {
                var tabData = DataInstance<Tab_RankBase>.Instance.GetDataById(rankIDList[i]);

                if (tabData != null)
                {
                    childCount++;
                    
                    var typeSubItem = NGUITools.AddChild(m_SubGrid.gameObject, m_RankTypeSubObj);
                    var subItem = CheckAndAddComp<RankTypeSubItem>(typeSubItem);
                    
                    // Only the entry for position 0 of RankIDList is highlighted; if that id is -1
                    // or has no table row, no entry is highlighted.
                    if (i == 0)
                    {
                        subItem.SetSelectTrue();
                    }
                    
                    subItem.InitItem(tabData);

                    UIEventListener.Get(typeSubItem).onClick = RankTypeSubBtnOnClick;
                }
            }
        }
        
        // Refresh List
        m_SubGrid.Reposition();
        
        // Reposition
        m_SubGrid.transform.localPosition =
            m_SelectRankType.rootTransform.parent.localPosition + new Vector3(0, (m_SelectRankType.Index + 1) * -1 * MAIN_GRID_HEIGHT + 3, 0);

        // The sub grid was placed at the local position of the selected item's rootTransform
        // parent plus (Index + 1) × -62 + 3, so Index 2 gives -183. Each main item after the
        // selected one then moves down childCount × 57, for example 171 for three sub entries. The
        // Reposition calls in the click handlers lay the main grid out again.
        var offsetHeight = childCount * SUB_GRID_HEIGHT;
        
        for (var i = m_SelectRankType.Index + 1; i < m_MainGrid.transform.childCount; i++)
        {
            m_MainGrid.transform.GetChild(i).transform.localPosition -= new Vector3(0, offsetHeight, 0);
        }
    }

    // Sub Item Click, Send Network Msg Rank List
    void RankTypeSubBtnOnClick(GameObject go)
    {
        // 重置菜单状态
        SetRankTypeSubSelectFalse();
        
        // Clears every sub highlight, highlights the clicked entry, then requests its board and
        // caches the id.
        var subItem = CheckAndAddComp<RankTypeSubItem>(go);
        subItem.SetSelectTrue();
        
        // Send Request Rank List
        if (subItem.ChartBaseData != null)
        {
            GameManager.gameManager.RankManager.GetRankList(subItem.ChartBaseData.ID);
            GameManager.gameManager.RankManager.CacheRankeBaseId = subItem.ChartBaseData.ID;
        }
    }
    
    // 重置主菜单选中状态
    void SetRankTypeSelectFalse()
    {
        if (m_MainGrid.transform.childCount == 0)
        {
            return;
        }
        
        for (var i = 0; i < m_MainGrid.transform.childCount; i++)
        {
            CheckAndAddComp<RankTypeItem>(m_MainGrid.transform.GetChild(i).gameObject).SetSelectFalse();
        }
    }
    
    // 重置子菜单选中状态
    void SetRankTypeSubSelectFalse()
    {
        if (m_SubGrid.transform.childCount == 0)
        {
            return;
        }
        
        for (var i = 0; i < m_SubGrid.transform.childCount; i++)
        {
            CheckAndAddComp<RankTypeSubItem>(m_SubGrid.transform.GetChild(i).gameObject).SetSelectFalse();
        }
    }
    
    #endregion Main Sub UI

    #region Search Notice
    
    void SetSearchNoticeFalse()
    {
        if (m_SearchNotice.activeSelf)
        {
            m_SearchNotice.SetActive(false);
        }
    }

    void SetSearchNoticeTrue()
    {
        if (!m_SearchNotice.activeSelf)
        {
            m_SearchNotice.SetActive(true);
        }
    }
    
    #endregion Search Notice
    
    #region Button Click Event

    /// <summary>
    /// The next open starts from board 0, since Start treats -1 as nothing cached.
    /// </summary>
    public void CloseUIBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22002);
        UIManager.CloseUI(EUIID.UI_Rank);
        GameManager.gameManager.RankManager.CacheRankeBaseId = -1;                                                // 只有按按钮关闭的才会重置缓存的 TabID
    }
    
    #endregion Button Click Event
    
    #region On Dispose
    
    /// <summary>
    /// Removes the per-open handlers for this window's name, then the lifetime UI_OPEN and UI_CLOSE
    /// registrations made in Awake.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UI_OPEN, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UI_CLOSE, HandleOnDisable);
    }
    #endregion On Dispose
}
