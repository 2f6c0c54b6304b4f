/*
 * Runs the guild list window: it shows ranked guilds, searches them, selects a guild, and sends
 * join, quick-join, contact-chief and create requests. Awake builds a wrap-content helper whose
 * render callback fills recycled rows from GuildManager data. It registers enable and disable
 * handlers, and those handlers add or remove the panel's result listeners. The grid is parked out
 * of view until a successful list result or a search result moves it in. Row clicks come back as
 * events: OnClickGuild records the selected guild id and index, and SetClickedMemberGameobject
 * moves the highlight. A search swaps the render callback to m_SearchList, and the back button
 * swaps it back. GuildDict, mCurClickedGuildId and mLastClickedIdx are shared by rendering,
 * selection and the request buttons.
 */
using System.Collections.Generic;
using System.Linq;
using Shark;
using UnityEngine;

public class GuildListPanel : ComponentBase
{
    UILabel m_SearchGuildName;
    UILabel m_GuildDesc;
    GameObject m_SearchBtn;
    GameObject m_BackBtn;
    GameObject m_Grid;

    GameObject m_NoneGUildExplain;
    GameObject m_GuildBtns;
    UnityEngine.GameObject m_OnlyContactBtn;

    private UICustomWrapContent m_FriendWrapContent;
    /// <summary>
    /// Eight row objects, taken from lstGameObj[7] to lstGameObj[14], each given a
    /// GuildListMemberItem component in InitInspector.
    /// </summary>
    private GameObject[] m_GuildUnits;

    /// <summary>
    /// A value of -1 means no guild is selected; CanApplyGuild and OnClickCallChiefBtn both refuse
    /// to act on -1.
    /// </summary>
    private long mCurClickedGuildId;
    /// <summary>
    /// Index of the last clicked row in the list currently shown. It keeps the highlight on the
    /// right recycled row and makes repeat clicks on the same index a no-op. A new non-empty search
    /// resets it to -1.
    /// </summary>
    private int mLastClickedIdx = -1;
    /// <summary>
    /// Points at GuildManager's dictionary once RefreshFriend or ShowSearchGuildList has run;
    /// OnClickGuild and CanApplyGuild read it, so it must be set before they are called.
    /// </summary>
    Dictionary<long, GuildMemberUnit> GuildDict;

    private UIWrapContentHelper m_FriendWrapContentHelper;
    private GameObject mLastClickedGuild;

    private int m_CreateLimitLevel;       // 能创建公会的等级下限

    /// <summary>
    /// Set only after a successful list result; ShowSearchGuildList checks it to know whether the
    /// grid is still parked out of view.
    /// </summary>
    private bool mHaveGetGuildListSucc = false;

    public override void Awake()
    {
        InitVariables();
        InitInspector();
        m_FriendWrapContentHelper = UIWrapContentHelper.Create(m_FriendWrapContent);
        m_FriendWrapContentHelper.OnRenderEvent = OnRenderWrapContentFriend;
        // Called directly with the panel's own name so the result listeners exist for the first
        // showing; later OnEnable and OnDisable events add and remove them.
        HandleOnEnable(rootObj.name);
        Start();
        // These two handlers stay registered until Dispose; they compare the event's object name
        // with IsEqualObjName so that only this panel's own enable and disable toggle the
        // listeners.
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnEnable, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnDisable, HandleOnDisable);
    }

    private void InitVariables()
    {
        m_GuildUnits = new GameObject[8];
        mCurClickedGuildId = -1;
        mLastClickedIdx = -1;
        m_CreateLimitLevel = 1;     // 暂时设置为1级即可创建公会
    }

    private void InitInspector()
    {
        AttributeList al = GetAttrList();
        List<GameObject> lstGameObj = al.m_lstGameObj;
        List<UILabel> lstLabel = al.m_lstLabel;
        List<UISprite> lstSprite = al.m_lstSprite;
        List<UITexture> lstTexture = al.m_lstTexture;
        List<UIButton> lstUIButton = al.m_lstUIButton;

        m_SearchGuildName = lstLabel[0];
        m_GuildDesc = lstLabel[1];
        m_SearchBtn = lstGameObj[0];
        m_BackBtn = lstGameObj[1];
        m_Grid = lstGameObj[2];
        m_NoneGUildExplain = lstGameObj[3];
        m_GuildBtns = lstGameObj[4];
        m_OnlyContactBtn = lstGameObj[5];
        m_FriendWrapContent = lstGameObj[6].GetComponent<UICustomWrapContent>();

        // lstGameObj must hold at least 15 entries, seven named objects plus eight rows.
        for (int i = 0; i < m_GuildUnits.Length; i++)
        {
            m_GuildUnits[i] = lstGameObj[7 + i];
            CheckAndAddComp<GuildListMemberItem>(m_GuildUnits[i]);
        }

        lstUIButton[0].onClick.Add(new EventDelegate(this.OnClickCloseBtn));
        lstUIButton[1].onClick.Add(new EventDelegate(this.OnClickQuickApplyBtn));
        lstUIButton[2].onClick.Add(new EventDelegate(this.OnClickApplyBtn));
        lstUIButton[3].onClick.Add(new EventDelegate(this.OnClickCallChiefBtn));
        lstUIButton[4].onClick.Add(new EventDelegate(this.OnClickCreateBtn));
        lstUIButton[5].onClick.Add(new EventDelegate(this.OnClickSearchGuildBtn));
        lstUIButton[6].onClick.Add(new EventDelegate(this.OnClickBackListBtn));
    }

    private void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        // Each registration here must be matched in HandleOnDisable with the same type arguments
        // and handler, or the listener would stay attached after the panel is disabled.
        CEventManager.Instance.RegisterEvent<int>(EEventType.PlayerData_ShowGuildReslut, ShowGuildsReslut);
        CEventManager.Instance.RegisterEvent<List<long>>(EEventType.GuildManager_ShowSearchGuildList, ShowSearchGuildList);
        CEventManager.Instance.RegisterEvent<int>(EEventType.GuildManager_NotifyApplyGuildResult, OnClickApplyBtnResult);
        CEventManager.Instance.RegisterEvent<int, List<long>, string>(EEventType.GuildManager_OnClickQuickApply, OnClickQuickApplyResult);
        // OnClickGuild is unregistered in HandleOnDisable along with the other listeners.
        CEventManager.Instance.RegisterEvent<long, int>(EEventType.GuildManager_OnClickGuild, OnClickGuild);
        CEventManager.Instance.RegisterEvent(EEventType.Guild_SetObjectFalse, SetObjectFalse);
        CEventManager.Instance.RegisterEvent<GameObject>(EEventType.GuildManager_SetClickedGuildGameobject, SetClickedMemberGameobject);
    }

    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.PlayerData_ShowGuildReslut, ShowGuildsReslut);
        CEventManager.Instance.UnRegisterEvent<List<long>>(EEventType.GuildManager_ShowSearchGuildList, ShowSearchGuildList);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.GuildManager_NotifyApplyGuildResult, OnClickApplyBtnResult);
        CEventManager.Instance.UnRegisterEvent<int, List<long>, string>(EEventType.GuildManager_OnClickQuickApply, OnClickQuickApplyResult);
        CEventManager.Instance.UnRegisterEvent<long, int>(EEventType.GuildManager_OnClickGuild, OnClickGuild);
        CEventManager.Instance.UnRegisterEvent(EEventType.Guild_SetObjectFalse, SetObjectFalse);
        CEventManager.Instance.UnRegisterEvent<GameObject>(EEventType.GuildManager_SetClickedGuildGameobject, SetClickedMemberGameobject);
    }

    void Start()
    {
        // Parks the grid at y = 10000 so no rows are visible until ShowGuildsReslut or
        // ShowSearchGuildList moves it to (-461, 154.7).
        m_Grid.transform.localPosition = new Vector3(0f, 10000f, 0f);
        m_NoneGUildExplain.transform.Find("Sprite/Label").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{3277}");
    }

    // 得到公会列表返回
    private void ShowGuildsReslut(int result)
    {
        // Only Success and ProtectTime are handled here; any other result leaves the grid parked
        // and shows nothing.
        if (result == (int)SCPropertyModify.LackFunction.Success)
        {
            m_Grid.transform.localPosition = new Vector3(-461f, 154.7f, 0);
            RefreshFriend();
            mHaveGetGuildListSucc = true;
        }
        else if (result == (int)SCPropertyModify.LackFunction.ProtectTime)
        {
            MessageTipManager.ShowTips(3214);
        }
    }

    // 公会列表滚动时调用，用于刷新列表
    private void OnRenderWrapContentFriend(GameObject gameObj, int idx)
    {
        // The list is fetched and sorted again for every row render. Sorting by ascending RankId
        // makes row 0 the guild with the smallest rank id.
        List<GuildMemberUnit> list = GameManager.gameManager.GuildManager.GetGuilds();
        if (list == null)
        {
            return;
        }
        list = list.OrderBy(x => x.RankId).ToList<GuildMemberUnit>();
        // idx must be below the list's count. The helper was refreshed with GuildDict.Count, so
        // GetGuilds must return that same number of guilds.
        if (list.Count > 0)
        {
            // 按排名排序后取对应项
            GuildMemberUnit item = list[idx];
            // 把公会guid放在Name上，便于点击时取用
            gameObj.name = item.GuildGuidId.ToString();
            gameObj.transform.Find("Idx").GetComponent<UILabel>().text = idx.ToString();
            // The highlight is keyed by index rather than by object, because the same row object
            // shows different guilds as the list scrolls.
            if (mLastClickedIdx == idx)
            {
                gameObj.transform.Find("ClickBG").gameObject.SetActive(true);
            }
            else
            {
                gameObj.transform.Find("ClickBG").gameObject.SetActive(false);
            }
            GuildListMemberItem guildListMemberItem = CheckAndAddComp<GuildListMemberItem>(gameObj);
            guildListMemberItem.SetGuildListItem(item);
            // Rendering row 0 acts as a click on it, so the top guild is selected and its
            // description shown. Each such render plays the click sound and fires both events, but
            // OnClickGuild returns early when index 0 is already selected.
            if (idx == 0)
            {
                guildListMemberItem.GuildListItemBtnOnClick();
            }
        }
    }

    // 搜索结果列表滚动时调用，用于刷新列表
    private void OnRenderWrapContentFriend2(GameObject gameObj, int idx)
    {
        // Unlike the full list, search rows keep the order of the ids the server returned, skip
        // the dictionary misses, and do not auto-select row 0.
        if (m_SearchList.Count > 0)
        {
            if (mLastClickedIdx == idx)
            {
                gameObj.transform.Find("ClickBG").gameObject.SetActive(true);
            }
            else
            {
                gameObj.transform.Find("ClickBG").gameObject.SetActive(false);
            }
            GuildMemberUnit item = m_SearchList[idx];
            // 把公会guid放在Name上，便于点击时取用
            gameObj.name = m_SearchList[idx].GuildGuidId.ToString();
            GuildListMemberItem compGuildListMemberItem = CheckAndAddComp<GuildListMemberItem>(gameObj);
            gameObj.transform.Find("Idx").GetComponent<UILabel>().text = idx.ToString();
            compGuildListMemberItem.SetGuildListItem(item);
        }
    }

    /// <summary>
    /// Resets the scroll and hands the helper the dictionary's count as the number of rows to show.
    /// </summary>
    public void RefreshFriend()
    {
        GuildDict = GameManager.gameManager.GuildManager.GuildDict;
        m_FriendWrapContentHelper.ResetScroll();
        m_FriendWrapContentHelper.Refresh(GameManager.gameManager.GuildManager.GuildDict.Count);
    }

    private void OnClickGuild(long guildid, int idx)
    {
        // A repeat click, or a re-render of the auto-selected row 0, with the same index skips the
        // lookup.
        if (mLastClickedIdx == idx)
        {
            return;
        }
        if (GuildDict.ContainsKey(guildid))
        {
            SetDescLabel(GuildDict[guildid]);
            mCurClickedGuildId = guildid;
        }
        else
        {
            // On a miss the selected guild id keeps its old value, but the index below is still
            // recorded.
            Debug.LogError("字典中未找到该公会");
        }
        // 记录当前idx
        mLastClickedIdx = idx;
    }

    // 用于保存上一次选中的对象
    private void SetClickedMemberGameobject(GameObject curClickedMember)
    {
        // Clicking row A and then row B hides A's highlight and remembers B; clicking A twice
        // hides nothing, so A stays highlighted.
        if (curClickedMember != mLastClickedGuild)
        {
            if (mLastClickedGuild != null)
            {
                mLastClickedGuild.transform.Find("ClickBG").gameObject.SetActive(false);
            }
        }
        mLastClickedGuild = curClickedMember;
    }

    // 搜索公会结果返显
    private void ShowSearchGuildList(List<long> searchGuildList)
    {
        // A search result can arrive before any successful list result, in which case the grid is
        // still parked at y = 10000.
        if (!mHaveGetGuildListSucc)
        {
            m_Grid.transform.localPosition = new Vector3(-461f, 154.7f, 0);
        }
        
        m_BackBtn.gameObject.SetActive(true);
        m_SearchBtn.gameObject.SetActive(false);
        // An empty result shows the explanation and hides the grid; OnClickBackListBtn undoes
        // this.
        if (searchGuildList.Count == 0)
        {
            m_NoneGUildExplain.gameObject.SetActive(true);
            m_Grid.gameObject.SetActive(false);
        }
        else
        {
            m_NoneGUildExplain.gameObject.SetActive(false);
            m_Grid.gameObject.SetActive(true);

            // Clearing the list and index happens only for a non-empty result, so an empty search
            // leaves the previous search list in place.
            m_SearchList.Clear();
            mLastClickedIdx = -1;
            for (int idx = 0; idx < searchGuildList.Count; idx++)
            {
                if (GuildDict == null)
                    GuildDict = GameManager.gameManager.GuildManager.GuildDict;
                // Each returned id is looked up in the dictionary; misses are logged and left out
                // of the list.
                if (GuildDict.ContainsKey(searchGuildList[idx]))
                {
                    m_SearchList.Add(GuildDict[searchGuildList[idx]]);
                }
                else
                {
                    Debug.LogError("字典中又未找到该工会，是否需要同步一下后台这里");
                }
            }

            // A fresh helper is built for the search with the search render callback;
            // OnClickBackListBtn later swaps the callback back on whichever helper is current.
            m_FriendWrapContentHelper = UIWrapContentHelper.Create(m_FriendWrapContent);
            m_FriendWrapContentHelper.OnRenderEvent = OnRenderWrapContentFriend2;
            m_FriendWrapContentHelper.ResetScroll();
            // The row count comes from m_SearchList, so ids missing from the dictionary are not
            // rendered.
            m_FriendWrapContentHelper.Refresh(m_SearchList.Count);
            m_Grid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
        }
    }

    /// <summary>
    /// Dictionary entries for the latest non-empty search, in the order the server returned their
    /// ids.
    /// </summary>
    List<GuildMemberUnit> m_SearchList = new List<GuildMemberUnit>();
    public void OnClickBackListBtn()
    {
        m_BackBtn.gameObject.SetActive(false);
        m_SearchBtn.gameObject.SetActive(true);
        // The empty-result state is only undone if it is showing; otherwise the grid is already
        // active.
        if (m_NoneGUildExplain.gameObject.activeSelf)
        {
            m_NoneGUildExplain.gameObject.SetActive(false);
            m_Grid.gameObject.SetActive(true);
        }
        // The callback must point back at the full list before RefreshFriend, or rows would render
        // from m_SearchList with the full list's count.
        m_FriendWrapContentHelper.OnRenderEvent = OnRenderWrapContentFriend;
        RefreshFriend();
        m_Grid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
    }

    private void SetDescLabel(GuildMemberUnit guild)
    {
        m_GuildDesc.text = guild.GuildDesc;
    }

    // 判断输入是否为数字
    bool isNumberic(string message)
    {
        try
        {
            // int.Parse accepts "123" and " -5", so those become id searches. "12345678901"
            // overflows an int and "abc" is not a number, so both fall back to name searches.
            int result = int.Parse(message);
            return true;
        }
        catch
        {
            return false;
        }
    }

    public void OnClickSearchGuildBtn()
    {
        // Empty input shows a tip and sends nothing.
        if (m_SearchGuildName.text == null || m_SearchGuildName.text == "")
        {
            MessageTipManager.ShowTips(3213);
            return;
        }
        // The buttons switch before any reply arrives; ShowSearchGuildList sets them the same way
        // when the result comes back.
        m_BackBtn.gameObject.SetActive(true);
        m_SearchBtn.gameObject.SetActive(false);
        GC_DispatchEventList.CG_SearchGuild msg = new GC_DispatchEventList.CG_SearchGuild();
        msg.SearchString = m_SearchGuildName.text;
        if (isNumberic(m_SearchGuildName.text))
        {
            // 数字型编号搜索
            msg.SearchType = (byte)1;
        }
        else
        {
            // 字符型名字搜索
            msg.SearchType = (byte)2;
        }
        NetworkSystem.Instance.SendMessage(msg);
    }

    // 一键申请
    public void OnClickQuickApplyBtn()
    {
        // 发送一键申请（申请所有公会）给后台
        GC_DispatchEventList.CG_QuickApplyGuild msg = new GC_DispatchEventList.CG_QuickApplyGuild();
        // The request carries no data; its outcome arrives through OnClickQuickApplyResult.
        msg.blank = null;
        NetworkSystem.Instance.SendMessage(msg);
    }

    // 点击单独公会的申请按钮
    public void OnClickApplyBtn()
    {
        if (!CanApplyGuild())
        {
            return;
        }
        GC_DispatchEventList.CG_ApplyPlayerGuild msg = new GC_DispatchEventList.CG_ApplyPlayerGuild();
        // The guild sent is whichever one OnClickGuild last recorded.
        msg.GuildId = mCurClickedGuildId;
        NetworkSystem.Instance.SendMessage(msg);
    }

    // 判断是否满足申请条件
    private bool CanApplyGuild()
    {
        // 当前未选中公会
        if (mCurClickedGuildId == -1)
        {
            MessageTipManager.ShowTips(3236);
            return false;
        }

        // 公会人数已达上限
        if (GuildDict.ContainsKey(mCurClickedGuildId))
        {
            // For example, 30 members in a guild with a maximum of 30 counts as full, and the
            // request is not sent.
            if (HaveFullMem(GuildDict[mCurClickedGuildId]))
            {
                MessageTipManager.ShowTips(3206);
                return false;
            }
            else
            {
                return true;
            }
        }
        else
        {
            Debug.LogError("字典中又未找到该公会");
            return false;
        }
    }

    // 判断是否已满员
    private bool HaveFullMem(GuildMemberUnit guild)
    {
        // Only exact equality counts as full, so a member count above the maximum returns false.
        if (guild.GuildMemberCount == guild.GuildMaxMemberCount)
        {
            return true;
        }
        return false;
    }


    // 联系会长按钮
    public void OnClickCallChiefBtn()
    {
        if (mCurClickedGuildId == -1)
        {
            MessageTipManager.ShowTips(3255);
            return;
        }
        // If the player is the selected guild's chief, a tip is shown and no chat is opened.
        long chiefGuid = GameManager.gameManager.GuildManager.GetChiefGuid(mCurClickedGuildId);
        long mainPlayerGuid = Singleton<ObjManager>.Instance.MainPlayer.GUID;
        if (chiefGuid == mainPlayerGuid)
        {
            MessageTipManager.ShowTips(3256);
            return;
        }
        OnClickChatBtn(chiefGuid);
    }

    // 联系会长
    public void OnClickChatBtn(long chiefGuid)
    {
        // FromGuildtoFriendUI is set only when the player already belongs to a guild, where
        // GuildId is not -1.
        GameManager.gameManager.FriendManager.SendMessage(chiefGuid);
        if (GameManager.gameManager.PlayerDataPool.GuildId != -1)
        {
            GameManager.gameManager.GuildManager.FromGuildtoFriendUI = true;
        }
        UIManager.CloseUI(105);
    }

    // 创建公会按钮
    public void OnClickCreateBtn()
    {
        // With the limit set to 1, any player level of 1 or more passes.
        if (GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.Level < m_CreateLimitLevel)
        {
            MessageTipManager.ShowTips(3235);
            return;
        }
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        UIManager.ShowUI(UIInfo.GuildApplyPanel);
    }

    public void OnClickCloseBtn()
    {
        UIManager.CloseUI(UIInfo.GuildListPanel);
        GameManager.gameManager.SoundManager.PlaySoundEffect(22002);
    }


    #region 申加公会后回调
    // 一键申请结果
    private void OnClickQuickApplyResult(int resultType, List<long> applyGuildId, string guildName)
    {
        // These are separate checks rather than an else-if chain. DuplicateApply and IsGuildMember
        // close the panel with false passed as the second argument, while Success and ProtectTime
        // only show a tip.
        if (resultType == (int)SCPropertyModify.LackFunction.DuplicateApply)
        {
            MessageTipManager.ShowTips(3267);
            UIManager.CloseUI(UIInfo.GuildListPanel, false);
        }
        if (resultType == (int)SCPropertyModify.LackFunction.IsGuildMember)
        {
            MessageTipManager.ShowTips(3264, guildName);
            UIManager.CloseUI(UIInfo.GuildListPanel, false);
        }
        if (resultType == (int)SCPropertyModify.LackFunction.Success)
        {
            MessageTipManager.ShowTips(3268);
        }
        // 在保护时间内
        if (resultType == (int)SCPropertyModify.LackFunction.ProtectTime)
        {
            MessageTipManager.ShowTips(3211);
        }
    }

    // 点击申加按钮后回应
    private void OnClickApplyBtnResult(int resultType)
    {
        // Only IsGuildMember is acted on. The panel closes and, if the player has a guild id, that
        // guild's data is requested.
        if (resultType == (int)SCPropertyModify.LackFunction.IsGuildMember)
        {
            UIManager.CloseUI(UIInfo.GuildListPanel, false);
            // 发送玩家个人公会黑板信息请求
            if (GameManager.gameManager.PlayerDataPool.GuildId != -1)
            {
                GameManager.gameManager.GuildManager.GetCurGuildDataMsg(GameManager.gameManager.PlayerDataPool.GuildId);
            }
        }
    }

    #endregion

    private void SetObjectFalse()
    {
        // The buttons are found by child name, so these names must match the children of
        // m_GuildBtns in the prefab.
        m_GuildBtns.transform.Find("ApplyAllGuildBtn").gameObject.SetActive(false);
        m_GuildBtns.transform.Find("ApplyGuildBtn").gameObject.SetActive(false);
        m_GuildBtns.transform.Find("CreateGuildBtn").gameObject.SetActive(false);
    }

    public override void Dispose()
    {
        // Passes the panel's own name so the name check succeeds and every result listener is
        // removed before the enable and disable handlers themselves.
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnEnable, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnDisable, HandleOnDisable);
    }
}
