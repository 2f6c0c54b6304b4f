/*
 * Drives the add-friend panel. Awake binds the scene objects and buttons from the root's
 * AttributeList, clears the result grid, asks FriendManager for recommended players and subscribes
 * to three friend events. Replies arrive through UpdateSearchByNameOrGuid (one player) or
 * UpdateSearchByRemmenc (a list), and each handler rebuilds the grid from m_SearchItemObj so only
 * the latest result is shown. Clicking a row makes its SearchItem the only selected one. The
 * Friend_UpdateSearchFriend event requests recommendations again once every listed player has
 * become a friend, and Dispose removes the three subscriptions.
 */
using ixlavo.hotfix;
using Shark;
using static Shark.GC_DispatchEventList;
using System.Collections.Generic;
using UnityEngine;

public class AddFriendPanelLogic : ComponentBase
{
	private GameObject m_FriendPanel;
	private GameObject m_AddFriendPanel;
	private GameObject m_SendMessagePanel;
	private GameObject m_SendGiftPanel;
	private UIScrollView m_SearchScrollView;
	private UIGrid m_SearchGrid;
	private GameObject m_SearchItemObj;
	private UILabel m_SearchCondition;
	
	/// <summary>
	/// Fills the fields by position from the AttributeList on the root, so the order of its object
	/// and button lists must match the indices used here; buttons 0 to 2 are bound to close,
	/// recommend and search.
	/// </summary>
	private void InitInspector()
	{
		AttributeList vAttributeList = rootTransform.GetComponent<AttributeList>();
        List<GameObject> vObjs = vAttributeList.m_lstGameObj;
        m_FriendPanel = vObjs[0];
        m_AddFriendPanel = vObjs[1];
        m_SendMessagePanel = vObjs[2];
        m_SendGiftPanel = vObjs[3];
        m_SearchScrollView = vObjs[4].GetComponent<UIScrollView>();
        m_SearchGrid = vObjs[5].GetComponent<UIGrid>();
        m_SearchItemObj = vObjs[6];
        m_SearchCondition = vObjs[7].GetComponent<UILabel>();

        List<UIButton> vUIButtons = vAttributeList.m_lstUIButton;
        vUIButtons[0].onClick.Add(new EventDelegate(ClosePanel));
        vUIButtons[1].onClick.Add(new EventDelegate(RecommendBtnOnClick));
        vUIButtons[2].onClick.Add(new EventDelegate(SearchBtnOnClick));
	}
	
	public override void Awake()
	{
		InitInspector();
		// Passes the root's own name, which is the value OnEnable tests with IsEqualObjName before
		// it runs the setup.
		OnEnable(rootTransform.name);
	}

    public override void Dispose()
    {
        OnDisable(rootObj.name);
    }

    private void OnEnable(string str)
	{
        if (!IsEqualObjName(str))
            return;

		// Clears rows left from an earlier search; the reply to the recommendation request then
		// repopulates the grid through UpdateSearchByRemmenc.
		NGUITools.DestroyChildren (m_SearchGrid.transform);
        GameManager.gameManager.FriendManager.SearchByRemmend();
        CEventManager.Instance.RegisterEvent<GC_SearchFriend_Ret.SearchUnit>(EEventType.Friend_UpdateSearchByNameOrGuid, UpdateSearchByNameOrGuid);
        CEventManager.Instance.RegisterEvent<List<GC_SearchFriend_Ret.SearchUnit>>(EEventType.Friend_UpdateSearchByRemmenc, UpdateSearchByRemmenc);
        CEventManager.Instance.RegisterEvent(EEventType.Friend_UpdateSearchFriend, UpdateSearchFriend);
	}
	
	private void OnDisable(string str)
	{
        if (!IsEqualObjName(str))
            return;

        CEventManager.Instance.UnRegisterEvent<GC_SearchFriend_Ret.SearchUnit>(EEventType.Friend_UpdateSearchByNameOrGuid, UpdateSearchByNameOrGuid);
        CEventManager.Instance.UnRegisterEvent<List<GC_SearchFriend_Ret.SearchUnit>>(EEventType.Friend_UpdateSearchByRemmenc, UpdateSearchByRemmenc);
        CEventManager.Instance.UnRegisterEvent(EEventType.Friend_UpdateSearchFriend, UpdateSearchFriend);
	}

    /// <summary>
    /// 判断是否推荐列表里的玩家均在好友列表中,均在则重新刷新一次推荐列表
    /// </summary>
    private void UpdateSearchFriend()
    {
        // Starts true, so an empty grid also counts as all friends and, with zero rows, the
        // recommendation list is requested again.
        bool tIsUpdateList = true;
        for (int i = 0; i < m_SearchGrid.transform.childCount; i++)
        {
            SearchItem tSearchItem = CheckAndAddComp<SearchItem>(m_SearchGrid.transform.GetChild(i).gameObject);
            if (!GameManager.gameManager.FriendManager.IsFriend(tSearchItem.Guid))
                tIsUpdateList = false;
        }
        if (tIsUpdateList)
            RecommendBtnOnClick();
    }

    public void UpdateSearchByNameOrGuid(GC_SearchFriend_Ret.SearchUnit vSearchUnit)
    {
        // The grid is cleared even when vSearchUnit is null, so a search with no match leaves the
        // list empty.
        NGUITools.DestroyChildren(m_SearchGrid.transform);

        if (vSearchUnit != null)
        {
            GameObject tAddObj = NGUITools.AddChild(m_SearchGrid.transform.gameObject, m_SearchItemObj);
            SearchItem tItem = CheckAndAddComp<SearchItem>(tAddObj);
            tItem.SetSearchitem(vSearchUnit);
            // Each row gets a UIDragScrollView that points at the search scroll view, so dragging
            // a row scrolls the list; one is added if the template lacks it.
            UIDragScrollView tMatchScroll = tAddObj.GetComponent<UIDragScrollView>();
            if (tMatchScroll == null)
            {
                tMatchScroll = tAddObj.AddComponent<UIDragScrollView>();
            }
            tMatchScroll.scrollView = m_SearchScrollView;
            UIEventListener.Get(tAddObj).onClick = SearchItemBtnOnClick;
        }

        // Makes the grid lay out the new children immediately instead of waiting for its next
        // update.
        m_SearchGrid.repositionNow = true;
        m_SearchGrid.Reposition();
    }

    public void UpdateSearchByRemmenc(List<GC_SearchFriend_Ret.SearchUnit> vSearchUnits)
    {
        // Does the same rebuild as the single-result handler, but with one row per unit; a null or
        // empty list leaves the grid empty.
        NGUITools.DestroyChildren(m_SearchGrid.transform);

        if (vSearchUnits != null && vSearchUnits.Count > 0)
        {
            for (int i = 0; i < vSearchUnits.Count; i++)
            {
                GameObject tAddObj = NGUITools.AddChild(m_SearchGrid.transform.gameObject, m_SearchItemObj);
                SearchItem tItem = CheckAndAddComp<SearchItem>(tAddObj);
                tItem.SetSearchitem(vSearchUnits[i]);
                UIDragScrollView tMatchScroll = tAddObj.GetComponent<UIDragScrollView>();
                if (tMatchScroll == null)
                {
                    tMatchScroll = tAddObj.AddComponent<UIDragScrollView>();
                }
                tMatchScroll.scrollView = m_SearchScrollView;
                UIEventListener.Get(tAddObj).onClick = SearchItemBtnOnClick;
            }
        }
        m_SearchGrid.repositionNow = true;
        m_SearchGrid.Reposition();
    }

    /// <summary>
    /// 按名字搜索好友
    /// </summary>
    public void SearchBtnOnClick()
    {
        // Ignores an empty label and a label whose text equals dictionary entry #{1669159}; in
        // those cases no request is sent.
        if (string.IsNullOrEmpty(m_SearchCondition.text) || m_SearchCondition.text.Equals(StrDictionary.GetClientDictionaryString("#{1669159}")))
        {
            return;
        }
        GameManager.gameManager.FriendManager.SearchByName(m_SearchCondition.text);
    }

    /// <summary>
    /// 查询推荐好友
    /// </summary>
    public void RecommendBtnOnClick()
    {
        GameManager.gameManager.FriendManager.SearchByRemmend();
    }

    /// <summary>
    /// 选中搜索结果条目
    /// </summary>
    public void SearchItemBtnOnClick(GameObject go)
    {
        // Walks every row so that only the clicked one is selected and all others are cleared;
        // clicking the same row twice keeps it selected.
        for (int i = 0; i < m_SearchGrid.transform.childCount; i++)
        {
            GameObject tSearchItemObj = m_SearchGrid.transform.GetChild(i).gameObject;
            SearchItem tItem = CheckAndAddComp<SearchItem>(tSearchItemObj);
            if (tSearchItemObj != go)
                tItem.IsSelect = false;
            else
                tItem.IsSelect = true;
        }
    }

    public void ForBackBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
        // Closes with the shared UI animation and hides the panel in the callback, then fires the
        // friend list and count events so that listeners refresh.
        UIAnimationUtil.CommonCloseUI(m_AddFriendPanel, new EventDelegate.Callback(ClosePanel));
        CEventManager.Instance.FireEvent(EEventType.Friend_UpdateFriendList);
        CEventManager.Instance.FireEvent(EEventType.Friend_UpdateFriendCount);
    }

    /// <summary>
    /// 关闭面板
    /// </summary>
    private void ClosePanel()
    {
        m_AddFriendPanel.SetActive(false);
    }
}
