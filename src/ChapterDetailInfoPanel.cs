/*
 * Shows one card-game chapter's star pictures in two lists, unlit and lit, that two tab buttons
 * switch between, along with a table of summed properties and a drop list that filters by
 * property. Init loads the chapter's entries from CardGameData and splits them with SeperateList.
 * It then picks a tab, rebuilds the sums and the drop list, and hands the chosen list to the wrap
 * content, which renders rows through OnRenderWrapContent. The filter label's text and m_tabIndex
 * together decide what is shown, and game events registered in HandleOnEnable move entries between
 * the lists and refresh rows and sums. Awake must run before Init, because Init needs the UI
 * references and the drop-list storage that Awake sets up.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text;
using Shark;
using GC_StarPicture_Redraw_Ret = Shark.GC_DispatchEventList.GC_StarPicture_Redraw_Ret;
using GC_StarPicture_Challenge_Ret = Shark.GC_DispatchEventList.GC_StarPicture_Challenge_Ret;
using CG_StarPicture_GetChallengeResult_Ask = Shark.GC_DispatchEventList.CG_StarPicture_GetChallengeResult_Ask;

public class ChapterDetailInfoPanel : ComponentBase
{
    public GameObject m_prfbPropertyTableItem;

    public UIScrollView m_newScrollView;

    public UICustomWrapContent m_wrapContent;

    public UILabel m_emptyListTipsLabel;

    public GameObject m_emptyContainer;

    public UILabel m_popupListLable;

    public Transform m_arraw;

    public UIScrollView m_propertyScrollView;

    public UIGrid m_propertyGrid;

    public GameObject m_lightenBtn;

    public GameObject m_redrawBtn;

    public GameObject m_cardShortageMsgBox;

    public GameObject m_popupListBtn;

    public GameObject m_popScrollableDropList;

    public UISprite m_chapterBgSprite;

    public UILabel m_chapterNameLabel;
    public UILabel m_chapterOrderNameLabel;
    public UILabel m_chapterCenterNameLabel;

    /// <summary>
    /// The chapter passed to the last Init call.
    /// </summary>
    private ChapterTableItem m_chapterTableItem;

    private CardGameData m_cardGameData;

    /// <summary>
    /// Every star picture of the chapter, lit or not; property sums and the drop list are always
    /// rebuilt from this full list, never from a filtered one.
    /// </summary>
    private List<ListStarPictureInfo> m_listStarPictureInfo;

    /// <summary>
    /// The list the wrap content currently renders; OnRenderWrapContent indexes into it, and
    /// InitStarPictureTableList replaces it whenever the tab or the filter changes.
    /// </summary>
    private List<ListStarPictureInfo> m_currentStarPictureList;

    /// <summary>
    /// Distinct attribute ids found across the chapter, sorted before they fill the drop list.
    /// </summary>
    private List<int> m_allPropertyNames;

    /// <summary>
    /// Summed attribute values of lit star pictures only, keyed by attribute id.
    /// </summary>
    private Dictionary<int, ProperSumInfo> m_allPropertySum;

    private CardGamePanel m_parentPanel;

    /// <summary>
    /// Items per row, used when grouping the current list into pairs.
    /// </summary>
    private int COLUMN_COUNT;

    private Vector3 m_scrollViewOrgPosit;

    private UIWrapContentHelper m_wrapContentHelper;

    private bool isFirstTime;

    /// <summary>
    /// Table item of the last challenge result received; the methods that send a challenge result
    /// read its star picture id.
    /// </summary>
    private CommonStarPictureTableItem m_cspti;

    /// <summary>
    /// Selects which half of m_doubleList is shown; its integer value is the array index.
    /// </summary>
    private eTabIndex m_tabIndex;

    /// <summary>
    /// Index 0 holds star pictures not yet lit (lighten tab) and index 1 holds lit ones (redraw
    /// tab).
    /// </summary>
    private List<ListStarPictureInfo>[] m_doubleList;

    /// <summary>
    /// Label text meaning "no filter"; it is the first drop-list entry, and comparing the popup
    /// label against it tells whether a filter is active.
    /// </summary>
    private string PROPERTY_FILTER_NAME;

    /// <summary>
    /// Entries offered by the popup drop list, rebuilt by UpdatePropertyTableList.
    /// </summary>
    private List<string> m_dropList;
    #region methods

    private void InitVariables()
    {
        COLUMN_COUNT = 2;
        isFirstTime = true;
        PROPERTY_FILTER_NAME = "";
    }

    /// <summary>
    /// SetAttributes must come first, because the wrap helper and scroll view used below are the
    /// references it assigns.
    /// </summary>
    public override void Awake()
    {
        InitVariables();
        SetAttributes();

        if (isFirstTime)
        {
            isFirstTime = false;

            // The wrap helper calls OnRenderWrapContent for each visible row, so row content
            // always comes from m_currentStarPictureList.
            PROPERTY_FILTER_NAME = StrDictionary.GetClientDictionaryString("#{1667004}");
            m_wrapContentHelper = UIWrapContentHelper.Create(m_wrapContent);
            m_wrapContentHelper.OnRenderEvent = OnRenderWrapContent;

            m_scrollViewOrgPosit = m_newScrollView.transform.localPosition;
            // Clearing the clip offset starts the scroll view's clipping at its origin before any
            // content is shown.
            m_newScrollView.GetComponent<UIPanel>().clipOffset = Vector2.zero;
            m_dropList = new List<string>();


        }

        // The show and hide events carry an object name, and the handlers ignore names other than
        // this panel's. Calling HandleOnEnable directly here registers the data events right away
        // instead of waiting for the first show event.
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.CardGame_PanelShow, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.CardGame_PanelHide, HandleOnDisable);
    }

    /// <summary>
    /// Reads references by position from the attribute list, so the order of objects configured on
    /// the prefab must match these indices exactly; slots 18 and 19 are only used to attach the
    /// back and help handlers.
    /// </summary>
    private void SetAttributes()
    {
        AttributeList attrList = GetAttrList();
        m_prfbPropertyTableItem = attrList.m_lstGameObj[0];
        m_newScrollView = attrList.m_lstGameObj[1].GetComponent<UIScrollView>();
        m_wrapContent = attrList.m_lstGameObj[2].GetComponent<UICustomWrapContent>();
        m_emptyListTipsLabel = attrList.m_lstGameObj[3].GetComponent<UILabel>();
        m_emptyContainer = attrList.m_lstGameObj[4];
        m_popupListLable = attrList.m_lstGameObj[5].GetComponent<UILabel>();
        m_arraw = attrList.m_lstGameObj[6].transform;
        m_propertyScrollView = attrList.m_lstGameObj[7].GetComponent<UIScrollView>();
        m_propertyGrid = attrList.m_lstGameObj[8].GetComponent<UIGrid>();
        m_lightenBtn = attrList.m_lstGameObj[9];
        m_redrawBtn = attrList.m_lstGameObj[10];
        m_cardShortageMsgBox = attrList.m_lstGameObj[11];
        m_popupListBtn = attrList.m_lstGameObj[12];
        m_popScrollableDropList = attrList.m_lstGameObj[13];
        m_chapterBgSprite = attrList.m_lstGameObj[14].GetComponent<UISprite>();
        m_chapterNameLabel = attrList.m_lstGameObj[15].GetComponent<UILabel>();
        m_chapterOrderNameLabel = attrList.m_lstGameObj[16].GetComponent<UILabel>();
        m_chapterCenterNameLabel = attrList.m_lstGameObj[17].GetComponent<UILabel>();

        attrList.m_lstGameObj[18].GetComponent<UIButton>().onClick.Add(new EventDelegate(GoBackBtnOnClick));
        attrList.m_lstGameObj[19].GetComponent<UIButton>().onClick.Add(new EventDelegate(HelpTipsBtnOnClick));
        m_lightenBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(LightenBtnOnClick));
        m_redrawBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(RedrawBtnOnClick));
        m_popupListBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(PopupListBtnOnClick));

        // Makes sure the message box and drop-list objects carry their scripts before
        // ShowCardShortageMsgBox or PopupListBtnOnClick look them up.
        CheckAndAddComp(m_cardShortageMsgBox, typeof(CardShortageMessageBox), true);
        CheckAndAddComp(m_popScrollableDropList, typeof(PopScrollableDropList), true);
    }

    private void ClearContainerPoints(GameObject container)
    {
        for (int i = 0; i < container.transform.childCount; i++)
        {
            GameObject.Destroy(container.transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Rebuilds two results from the given list. Every attribute id present, lit or not, goes into
    /// m_allPropertyNames, with no duplicates, for the drop list. Only lit entries add to
    /// m_allPropertySum. For example, two lit entries with first attribute id 7 and values 10 and
    /// 5, where the second was redrawn with an extra 3, give a sum of 18 under key 7.
    /// </summary>
    private void UpdateAllPropertyInfo(List<ListStarPictureInfo> list)
    {
        ListStarPictureInfo lspi = null;
        // The collections are reused rather than recreated, so each call starts from empty and
        // earlier sums never accumulate twice.
        if (null == m_allPropertySum)
        {
            m_allPropertySum = new Dictionary<int, ChapterDetailInfoPanel.ProperSumInfo>();
        }
        else
        {
            m_allPropertySum.Clear();
        }

        if (null == m_allPropertyNames)
        {
            m_allPropertyNames = new List<int>();
        }
        else
        {
            m_allPropertyNames.Clear();
        }

        int nAttribute1Id = -1;
        int nAttribute2Id = -1;
        for (int i = 0; i < list.Count; i++)
        {
            lspi = list[i];
            if (lspi.m_starPictureBase.Attribute1ID != -1)
            {
                nAttribute1Id = lspi.m_starPictureBase.Attribute1ID;
                if (!m_allPropertyNames.Contains(lspi.m_starPictureBase.Attribute1ID))
                {
                    m_allPropertyNames.Add(lspi.m_starPictureBase.Attribute1ID);
                }
            }

            // The second attribute counts only for entries flagged as double-attribute.
            if (lspi.m_starPictureBase.IsDoubleAttr)
            {
                nAttribute2Id = lspi.m_starPictureBase.Attribute2ID;
                if (!m_allPropertyNames.Contains(lspi.m_starPictureBase.Attribute2ID))
                {
                    m_allPropertyNames.Add(lspi.m_starPictureBase.Attribute2ID);
                }
            }

            if (m_cardGameData.IsLightened(lspi.m_starPictureId))
            {
                // The index argument tells AddProperty which base value and which redraw bonus
                // slot to add: 0 for the first attribute, 1 for the second.
                AddProperty(m_allPropertySum, nAttribute1Id, lspi, 0);
                if (lspi.m_starPictureBase.IsDoubleAttr)
                {
                    AddProperty(m_allPropertySum, nAttribute2Id, lspi, 1);
                }
            }
        }
    }

    /// <summary>
    /// Refreshes sums and the drop list together so the two always describe the same data. When
    /// isReset is true, the filter label goes back to "no filter" and the property scroll view is
    /// repositioned.
    /// </summary>
    private void UpdatePropertyTableList(bool isReset, List<ListStarPictureInfo> list)
    {
        UpdateAllPropertyInfo(list);

        m_dropList.Clear();
        // The "no filter" entry is always first, followed by property names in ascending id order.
        m_dropList.Add(PROPERTY_FILTER_NAME);
        m_allPropertyNames.Sort();
        for (int i = 0; i < m_allPropertyNames.Count; i++)
        {
            m_dropList.Add(CardGameData.GetPropertyNameById(m_allPropertyNames[i]));
        }

        if (isReset)
        {
            m_popupListLable.text = PROPERTY_FILTER_NAME;
        }

        UpdatePropertyScollView(m_allPropertySum, isReset);
    }

    /// <summary>
    /// Syncs the grid's children with the dictionary. An empty or null dictionary hides the whole
    /// grid. Otherwise the grid grows or hides children so exactly dict.Count are filled, in
    /// ascending key order. For example, with 3 entries and 5 existing children, needCount is -2,
    /// children 3 and 4 are hidden, and no reposition happens unless bForeceUpdate is set.
    /// </summary>
    private void UpdatePropertyScollView(Dictionary<int, ProperSumInfo> dict, bool bForeceUpdate = false)
    {
        if (null == dict || dict.Count == 0)
        {
            m_propertyGrid.gameObject.SetActive(false);
            return;
        }
        else
        {
            m_propertyGrid.gameObject.SetActive(true);
        }

        GameObject go = null;
        int needCount = dict.Count - m_propertyGrid.transform.childCount;
        // Repositioning is needed only when new children were created, unless the caller forces
        // it.
        bool needRepositon = needCount > 0;

        int nPropertyId = 0;
        List<KeyValuePair<int, ProperSumInfo>> childValueList = dict.OrderBy(property => property.Key).ToList();
        ProperSumInfo pi = null;
        string strProperty = "";
        if (needCount > 0)
        {
            for (int i = 0; i < needCount; i++)
            {
                // New children are appended, so the child at index i always lines up with the i-th
                // sorted entry in the fill loop below.
                go = NGUITools.AddChild(m_propertyGrid.gameObject, m_prfbPropertyTableItem);
            }
        }
        else if (needCount < 0)
        {
            for (int i = dict.Count; i < m_propertyGrid.transform.childCount; i++)
            {
                m_propertyGrid.transform.GetChild(i).gameObject.SetActive(false);
            }
        }

        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < dict.Count; i++)
        {
            // Filling re-activates each used child, which restores rows hidden by an earlier call
            // that had fewer entries.
            go = m_propertyGrid.transform.GetChild(i).gameObject;
            pi = childValueList[i].Value;
            PropertyTableItem script = CheckAndAddComp<PropertyTableItem>(go, true);
            script.rootObj.SetActive(true);
            // The value text is formatted by property type, taken from the id that matches the
            // stored name, and prefixed with a plus sign.
            nPropertyId = CardGameData.GetPropertyIdByName(pi.m_name);
            sb.Remove(0, sb.Length);
            sb.Append("+").Append(UIManager.GetAttrValueTxt(pi.m_value, (EPropertyType)nPropertyId));
            strProperty = sb.ToString();
            script.m_nameLabel.text = pi.m_name;
            script.m_valueLabel.text = strProperty;
        }

        // Resetting the scroll position after a reposition keeps the table scrolled to its start
        // when rows were added or a reset was requested.
        if (needRepositon ||
            bForeceUpdate)
        {
            m_propertyGrid.repositionNow = true;
            m_propertyScrollView.ResetPosition();
        }

        sb = null;
    }

    /// <summary>
    /// Adds one attribute of a lit entry into the running sum for nId, creating the entry on first
    /// use. Ids with no property name are skipped entirely. A redrawn entry also adds its extra
    /// property for the same attribute slot (index 0 or 1).
    /// </summary>
    void AddProperty(Dictionary<int, ProperSumInfo> dict, int nId, ListStarPictureInfo lspi, int index)
    {
        ProperSumInfo pi = null;
        string strName = CardGameData.GetPropertyNameById(nId);
        if (strName != "")
        {
            if (dict.ContainsKey(nId))
            {
                pi = dict[nId];
            }
            else
            {
                pi = new ProperSumInfo();
                dict.Add(nId, pi);
            }

            pi.m_propertyId = CardGameData.GetPropertyIdByName(strName);
            pi.m_name = strName;
            if (index == 0)
            {
                pi.m_value += lspi.m_starPictureBase.Attribute1Value;
            }
            else
            {
                pi.m_value += lspi.m_starPictureBase.Attribute2Value;
            }

            if (m_cardGameData.IsRedrawed(lspi.m_starPictureId))
            {
                pi.m_value += m_cardGameData.GetExtraProperty(lspi.m_starPictureId, index);
            }
        }
    }

    public void TargetItemOnClick(GameObject targetItem)
    {
    }

    /// <summary>
    /// Handles an extra-property result for one star picture, but only if that picture is among the
    /// rendered rows. It recomputes all sums from the full chapter list and shows either the single
    /// filtered property or every property. Only then does it tell the row itself to update.
    /// </summary>
    private void UpdateExtraProperty(GC_StarPicture_Redraw_Ret vMsg)
    {
        CommonStarPictureTableItem cspti = null;
        for (int i = 0; i < m_wrapContent.transform.childCount; i++)
        {
            cspti = (CommonStarPictureTableItem)CheckAndAddComp(m_wrapContent.transform.GetChild(i).gameObject, typeof(CommonStarPictureTableItem), true);
            if (cspti != null &&
                cspti.GetCurrentListStarPictureInfo().m_starPictureId == vMsg.starPictureId)
            {
                UpdateAllPropertyInfo(m_listStarPictureInfo);
                int nPropertyId = CardGameData.GetPropertyIdByName(m_popupListLable.text);
                if (nPropertyId != -1)
                {
                    GetListByPropertyId(nPropertyId);

                    Dictionary<int, ProperSumInfo> dict = new Dictionary<int, ProperSumInfo>();
                    if (m_allPropertySum.ContainsKey(nPropertyId))
                    {
                        dict.Add(nPropertyId, m_allPropertySum[nPropertyId]);
                    }
                    UpdatePropertyScollView(dict);
                }
                else
                {
                    UpdatePropertyScollView(m_allPropertySum);
                }
                cspti.UpdateExtraProperty(vMsg);
                break;
            }
        }
    }

    /// <summary>
    /// After a challenge result, the sums are refreshed without resetting the filter, and the
    /// matching rendered row is remembered in m_cspti.
    /// </summary>
    private void UpdateChallengeInfo(GC_StarPicture_Challenge_Ret vMsg)
    {
        CommonStarPictureTableItem cspti = null;
        UpdatePropertyTableList(false, m_listStarPictureInfo);

        for (int i = 0; i < m_wrapContent.transform.childCount; i++)
        {
            cspti = (CommonStarPictureTableItem)CheckAndAddComp(m_wrapContent.transform.GetChild(i).gameObject, typeof(CommonStarPictureTableItem), true);
            if (cspti != null &&
                cspti.GetCurrentListStarPictureInfo().m_starPictureId == vMsg.starPictureId)
            {
                m_cspti = cspti;
                break;
            }
        }
    }
    private void FailedChallenge()
    {
        CG_StarPicture_GetChallengeResult_Ask vMsg = new CG_StarPicture_GetChallengeResult_Ask();
        vMsg.starPictureId = m_cspti.GetCurrentListStarPictureInfo().m_starPictureId;
        vMsg.isSuccess = false;
        NetworkSystem.Instance.SendMessage(vMsg);
    }
    private void SuccessChallenge()
    {
        CG_StarPicture_GetChallengeResult_Ask vMsg = new CG_StarPicture_GetChallengeResult_Ask();
        vMsg.starPictureId = m_cspti.GetCurrentListStarPictureInfo().m_starPictureId;
        vMsg.isSuccess = true;
        NetworkSystem.Instance.SendMessage(vMsg);
    }

    /// <summary>
    /// The card ids and amounts are not read; every rendered row re-reads its own card count.
    /// </summary>
    private void UpdateTableListCardInfo(List<int> cardsId, byte[] cardsAmount)
    {
        CommonStarPictureTableItem cspti = null;
        for (int i = 0; i < m_wrapContent.transform.childCount; i++)
        {
            cspti = (CommonStarPictureTableItem)CheckAndAddComp(m_wrapContent.transform.GetChild(i).gameObject, typeof(CommonStarPictureTableItem), true);
            if (cspti != null)
            {
                cspti.UpdateCardCount();
            }
        }
    }

    /// <summary>
    /// Moves the star picture that was just lit from the unlit list to the lit list. Both lists are
    /// re-sorted because card counts have changed, and the current filter and tab are reapplied.
    /// Sums are recomputed first, from the data layer's lit state.
    /// </summary>
    private void UpdateLightenState(int starPictureId, List<int> cardsId, byte[] cardsAmount)
    {
        //服务器的消息只会在数量够的情况下才会下发，所以将starPictureId之前的状态设为点亮，以供显示的顺序正常
        UpdatePropertyTableList(false, m_listStarPictureInfo);
        for (int i = 0; i < m_doubleList[0].Count; i++)
        {
            if (starPictureId == m_doubleList[0][i].m_starPictureId)
            {
                m_doubleList[1].Add(m_doubleList[0][i]);
                m_doubleList[0].RemoveAt(i);
                break;
            }
        }

        m_doubleList[0].Sort(new SortedByLightenable());
        m_doubleList[1].Sort(new SortedByRedrawable());

        // Reapplying through the filter path rebuilds both the property table and the shown list,
        // so the moved entry disappears from the lighten tab at once.
        CommonPopupListValueChange();

        // The parent's chapter red points are refreshed only while its main panel is active.
        if (m_parentPanel != null && m_parentPanel.m_mainPlanel != null && m_parentPanel.m_mainPlanel.activeSelf)
        {
            m_parentPanel.UpdateChapterRedPoints();
        }
    }

    /// <summary>
    /// After a failed redraw, the row with the matching id redraws itself and every rendered row
    /// refreshes its card count.
    /// </summary>
    private void UpdateRedrawTableItem(GC_StarPicture_Redraw_Ret vMsg)
    {
        CommonStarPictureTableItem cspti = null;
        for (int i = 0; i < m_wrapContent.transform.childCount; i++)
        {
            cspti = (CommonStarPictureTableItem)CheckAndAddComp(m_wrapContent.transform.GetChild(i).gameObject, typeof(CommonStarPictureTableItem), true);
            if (cspti != null)
            {
                if (cspti.GetCurrentListStarPictureInfo().m_starPictureId == vMsg.starPictureId)
                {
                    cspti.Redraw(vMsg);
                }
                cspti.UpdateCardCount();
            }
        }
    }

    private void OnPopListCloseFinished()
    {
        m_popScrollableDropList.gameObject.SetActive(false);
    }

    /// <summary>
    /// Acts as a toggle: if the drop list is already active, a press only closes it when it is
    /// showing, and otherwise opens it with the current m_dropList entries and a pop animation.
    /// </summary>
    public void PopupListBtnOnClick()
    {
        PopScrollableDropList script = (PopScrollableDropList)CheckAndAddComp(m_popScrollableDropList, typeof(PopScrollableDropList), true);
        if (m_popScrollableDropList.gameObject.activeSelf)
        {
            if (script.IsOnShow())
            {
                script.CloseUI();
            }
            return;
        }
        UIAnimationUtil.AddPopUIAnimation(2, m_popScrollableDropList);
        script.ShowUI(m_dropList, DropListItemOnClick, OnClosePopScrollableDropListUI, false);
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
    }

    /// <summary>
    /// The chosen entry's text is read from its child named "Label". Picking the entry that is
    /// already shown changes nothing, so the list is not rebuilt.
    /// </summary>
    private void DropListItemOnClick(GameObject go)
    {
        if (go == null)
            return;
        UILabel lable = go.transform.Find("Label").GetComponent<UILabel>();
        if (lable == null)
            return;
        if (m_popupListLable.text == lable.text)
            return;
        m_popupListLable.text = lable.text;
        CommonPopupListValueChange();
    }

    public void OnClosePopScrollableDropListUI()
    {
    }

    /// <summary>
    /// Returns to the chapter list. The parent's main panel and red points are refreshed before the
    /// close animation, and OnCloseFinished deactivates this panel when the animation ends.
    /// </summary>
    public void GoBackBtnOnClick()
    {
        m_parentPanel.ShowMainPanel(true);
        m_parentPanel.UpdateChapterRedPoints();
        UIAnimationUtil.CommonCloseUI(rootObj, OnCloseFinished);
    }
    private void OnCloseFinished()
    {
        rootObj.SetActive(false);
    }
    /// <summary>
    /// Filters the current tab's list to entries whose first or second attribute id equals
    /// propertyId, keeping the existing order.
    /// </summary>
    private List<ListStarPictureInfo> GetListByPropertyId(int propertyId)
    {
        List<ListStarPictureInfo> list = new List<ListStarPictureInfo>();
        ListStarPictureInfo lspi = null;
        for (int i = 0; i < m_doubleList[(int)m_tabIndex].Count; i++)
        {
            lspi = m_doubleList[(int)m_tabIndex][i];
            if (lspi.m_starPictureBase.Attribute1ID == propertyId ||
                lspi.m_starPictureBase.Attribute2ID == propertyId)
            {
                list.Add(lspi);
            }
        }
        return list;
    }

    /// <summary>
    /// Applies the filter label to both the property table and the star picture list. A label that
    /// maps to id -1 shows all sums and the whole current tab. Otherwise only that property's sum,
    /// if any entry is lit, and the matching entries are shown. Forcing the update resets the
    /// property scroll view.
    /// </summary>
    private void CommonPopupListValueChange()
    {
        int nPropertyId = CardGameData.GetPropertyIdByName(m_popupListLable.text);
        if (nPropertyId != -1)
        {
            List<ListStarPictureInfo> list = GetListByPropertyId(nPropertyId);
            Dictionary<int, ProperSumInfo> dict = new Dictionary<int, ProperSumInfo>();
            if (m_allPropertySum.ContainsKey(nPropertyId))
            {
                dict.Add(nPropertyId, m_allPropertySum[nPropertyId]);
            }
            UpdatePropertyScollView(dict, true);
            InitStarPictureTableList(list);
        }
        else
        {
            UpdatePropertyScollView(m_allPropertySum, true);
            InitStarPictureTableList(m_doubleList[(int)m_tabIndex]);
        }
    }
    public void OnPopupListValueChange()
    {
    }

    public void CloseBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22002);
        m_parentPanel.CloseBtnOnClick();
    }

    private List<ListStarPictureInfo> GetDoubleStarPictureInfoByIndex(int index)
    {
        if (null == m_currentStarPictureList ||
            m_currentStarPictureList.Count == 0)
        {
            return null;
        }

        if (index < 0)
        {
            return null;
        }
        if (m_currentStarPictureList.Count / COLUMN_COUNT < index)
        {
            return null;
        }

        int temp = index * COLUMN_COUNT;
        if (temp >= m_currentStarPictureList.Count)
        {
            return null;
        }


        List<ListStarPictureInfo> ssList = new List<ListStarPictureInfo>();

        ssList.Add(m_currentStarPictureList[temp]);

        if (temp + 1 < m_currentStarPictureList.Count)
        {
            ssList.Add(m_currentStarPictureList[temp + 1]);
        }

        return ssList;
    }

    /// <summary>
    /// Called by the wrap helper with a row object and an index into m_currentStarPictureList;
    /// indexes outside the list are ignored, so rows past the end keep their old content.
    /// </summary>
    private void OnRenderWrapContent(GameObject gameObj, int idx)
    {
        if (gameObj.transform == null)
        {
            return;
        }

        if (null == m_currentStarPictureList)
        {
            return;
        }

        if (idx < 0 || idx >= m_currentStarPictureList.Count)
        {
            return;
        }

        CommonStarPictureTableItem script = null;

        ListStarPictureInfo lspi = null;

        lspi = m_currentStarPictureList[idx];
        UIEventListener.Get(gameObj.gameObject).onClick = TargetItemOnClick;
        script = (CommonStarPictureTableItem)CheckAndAddComp(gameObj, typeof(CommonStarPictureTableItem), true);
        if (script == null)
        {
            script = CheckAndAddComp<CommonStarPictureTableItem>(gameObj, true);
        }

        UIEventListener.Get(gameObj).onClick = TableItemOnClick;
        // Init binds the row to this panel and its entry, which lets rows call back into
        // ShowCardShortageMsgBox and ShowCardTipsPanel.
        script.Init(this, lspi);
    }

    private void ShowProperDescTips(GameObject go, string msg, Vector3 offset)
    {
    }

    /// <summary>
    /// Shows the star picture tip at the row's position. The row is briefly moved under the first
    /// UIRoot so that its localPosition is read in root space, then it is moved back to its
    /// original parent.
    /// </summary>
    public void TableItemOnClick(GameObject tableItem)
    {
        if (tableItem == null)
            return;
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        CommonStarPictureTableItem script = (CommonStarPictureTableItem)CheckAndAddComp(tableItem, typeof(CommonStarPictureTableItem), true);
        Transform parent = script.rootObj.transform.parent.transform;
        UIRoot root = UIRoot.list[0];
        script.rootObj.transform.SetParent(root.transform);
        PopTip.Instance.ToPopStarPictureTips(script.GetCurrentListStarPictureInfo().m_starPictureId, script.rootObj.transform.localPosition, true);
        script.rootObj.transform.SetParent(parent);
    }

    /// <summary>
    /// Sets up the panel for one chapter. The background sprite name is built from the chapter's
    /// sprite index, so index 2 gives "starpic_03". The two lists are cleared or created and then
    /// refilled from the chapter. A tab is chosen, the sums and drop list are reset, and the chosen
    /// tab's list is shown.
    /// </summary>
    public void Init(CardGamePanel parentPanel, ChapterTableItem cti)
    {
        StringBuilder sb = new StringBuilder();

        sb.Append("starpic_0").Append(cti.GetSpriteIndex() + 1);
        m_chapterBgSprite.spriteName = sb.ToString();
        m_chapterOrderNameLabel.text = cti.m_ss.OrderName;
        m_chapterNameLabel.text = cti.GetName();
        m_chapterCenterNameLabel.text = m_chapterOrderNameLabel.text + "·" + cti.GetName();

        m_parentPanel = parentPanel;
        m_cardGameData = GameManager.gameManager.PlayerDataPool.CardGameData;
        m_chapterTableItem = cti;

        // The array is created once and reused, so repeated Init calls for other chapters start
        // from empty lists.
        if (null == m_doubleList)
        {
            m_doubleList = new List<ListStarPictureInfo>[2];
            m_doubleList[0] = new List<ListStarPictureInfo>();
            m_doubleList[1] = new List<ListStarPictureInfo>();
        }
        else
        {
            if (null != m_doubleList[0])
            {
                m_doubleList[0].Clear();
            }

            if (null != m_doubleList[1])
            {
                m_doubleList[1].Clear();
            }
        }

        m_listStarPictureInfo = m_cardGameData.GetStarPictureListByChapterId(cti.Id);

        SeperateList(m_listStarPictureInfo);

        // A pending request to open the panel for a given star picture is consumed once. It
        // selects the lighten tab when that picture is still unlit and the redraw tab otherwise;
        // without a request, the lighten tab is chosen whenever any entry is unlit.
        if (m_cardGameData.ShouldOpenPanel)
        {
            m_cardGameData.ShouldOpenPanel = false;
            SwitchBtn(IsStarPictureInLightenList(m_cardGameData.OpenPanelForStarPictureId));
        }
        else
        {
            SwitchBtn(m_doubleList[0].Count > 0 ? true : false);
        }
        UpdatePropertyTableList(true, m_listStarPictureInfo);

        InitStarPictureTableList(m_doubleList[(int)m_tabIndex]);
    }

    private bool IsStarPictureInLightenList(int starPictureId)
    {
        for (int i = 0; i < m_doubleList[0].Count; i++)
        {
            if (m_doubleList[0][i].m_starPictureId == starPictureId)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Splits entries by lit state using the data layer. Each list is re-sorted after every add, so
    /// both end up ordered by their comparers.
    /// </summary>
    private void SeperateList(List<ListStarPictureInfo> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (!m_cardGameData.IsLightened(list[i].m_starPictureId))
            {
                m_doubleList[0].Add(list[i]);
                m_doubleList[0].Sort(new SortedByLightenable());
            }
            else
            {
                m_doubleList[1].Add(list[i]);
                m_doubleList[1].Sort(new SortedByRedrawable());
            }
        }
    }
    /// <summary>
    /// Shows the list or an empty-state tip. On the lighten tab the tip depends on whether a filter
    /// is active, and the redraw tab has one tip of its own. A non-empty list triggers the delayed
    /// refresh so the wrap content re-renders from the top.
    /// </summary>
    private void InitStarPictureTableList(List<ListStarPictureInfo> list)
    {
        m_currentStarPictureList = list;

        if (m_currentStarPictureList.Count == 0)
        {
            m_emptyContainer.gameObject.SetActive(true);
            if (m_tabIndex == eTabIndex.TAB_LIGHTEN)
            {
                if (m_popupListLable.text == PROPERTY_FILTER_NAME)
                {
                    m_emptyListTipsLabel.text = StrDictionary.GetClientDictionaryString("#{11526}");
                }
                else
                {
                    m_emptyListTipsLabel.text = StrDictionary.GetClientDictionaryString("#{11535}");
                }
            }
            else
            {
                m_emptyListTipsLabel.text = StrDictionary.GetClientDictionaryString("#{11527}");
            }
            m_newScrollView.gameObject.SetActive(false);
        }
        else
        {
            m_emptyContainer.gameObject.SetActive(false);
            m_newScrollView.gameObject.SetActive(true);
            StartCoroutineManager.inst.StopCoroutine(DelayRefresh());
            StartCoroutineManager.inst.StartCoroutine(DelayRefresh());
        }
    }

    /// <summary>
    /// Waits 0.01 seconds before resetting the scroll and telling the wrap helper the new row
    /// count. The count is read after the wait, so it reflects m_currentStarPictureList at that
    /// moment.
    /// </summary>
    IEnumerator DelayRefresh()
    {
        yield return new WaitForSeconds(0.01f);
        m_wrapContentHelper.ResetScroll();
        m_wrapContentHelper.Refresh(m_currentStarPictureList.Count);
    }

    /// <summary>
    /// Each tab button has "Selected" and "UnSelected" children, and exactly one of each pair is
    /// active, matching the chosen tab.
    /// </summary>
    private void SwitchBtn(bool isSelectLighten)
    {
        if (isSelectLighten)
        {
            m_tabIndex = eTabIndex.TAB_LIGHTEN;
        }
        else
        {
            m_tabIndex = eTabIndex.TAB_REDRAW;
        }
        m_lightenBtn.transform.Find("Selected").gameObject.SetActive(isSelectLighten);
        m_lightenBtn.transform.Find("UnSelected").gameObject.SetActive(!isSelectLighten);
        m_redrawBtn.transform.Find("Selected").gameObject.SetActive(!isSelectLighten);
        m_redrawBtn.transform.Find("UnSelected").gameObject.SetActive(isSelectLighten);
    }

    /// <summary>
    /// Shows the list for the newly chosen tab. With a filter active, the tab's list is filtered in
    /// its current order. Without one, both lists are re-sorted first, because card counts may have
    /// changed since they were last sorted.
    /// </summary>
    private void CommonTabBtnOnClick()
    {
        int nPropertyId = CardGameData.GetPropertyIdByName(m_popupListLable.text);
        if (nPropertyId != -1)
        {
            List<ListStarPictureInfo> list = GetListByPropertyId(nPropertyId);
            InitStarPictureTableList(list);
        }
        else
        {
            m_doubleList[0].Sort(new SortedByLightenable());
            m_doubleList[1].Sort(new SortedByRedrawable());
            InitStarPictureTableList(m_doubleList[(int)m_tabIndex]);
        }
    }

    /// <summary>
    /// Pressing the tab that is already selected only plays the sound and does not rebuild the
    /// list.
    /// </summary>
    public void LightenBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        if (m_tabIndex == eTabIndex.TAB_LIGHTEN)
        {
            return;
        }
        SwitchBtn(true);
        CommonTabBtnOnClick();
    }

    public void RedrawBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        if (m_tabIndex == eTabIndex.TAB_REDRAW)
        {
            return;
        }
        SwitchBtn(false);
        CommonTabBtnOnClick();
    }

    /// <summary>
    /// Opens the card-shortage box with a pop animation and fills it with the star picture, its
    /// texts and the given card list.
    /// </summary>
    public void ShowCardShortageMsgBox(ListStarPictureInfo lspi, string title, string content, List<ListCardInfo> list)
    {
        UIAnimationUtil.AddPopUIAnimation(2, m_cardShortageMsgBox);
        CheckAndAddComp<CardShortageMessageBox>(m_cardShortageMsgBox, true).Init(lspi, title, content, list);
    }

    public void ShowCardTipsPanel(int nCardId, int nStarPictureId)
    {
        m_parentPanel.ShowCardTipsPanel(nCardId, nStarPictureId);
    }
    public void HelpTipsBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        // The help text stores line breaks as the two characters backslash and n, which are turned
        // into real newlines before display.
        HelpTipsUI.OpenWaitBox(StrDictionary.GetClientDictionaryString("#{11532}").Replace("\\n", "\n"), StrDictionary.GetClientDictionaryString("#{11531}"), NGUIText.Alignment.Left);
    }

    /// <summary>
    /// Registers the data events only when the show event names this panel's object. Each
    /// registration here is paired with an unregistration in HandleOnDisable, and both guide events
    /// simply send the panel back.
    /// </summary>
    private void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }

        // 重画成功返回
        CEventManager.Instance.RegisterEvent<int, List<int>, byte[]>(EEventType.CardGame_StarPicture_Redraw,
            UpdateLightenState);

        // 重画请求失败返回
        CEventManager.Instance.RegisterEvent<GC_StarPicture_Redraw_Ret>(EEventType.CardGame_StarPicture_RedrawFaile,
            UpdateRedrawTableItem);

        // Extra-property results refresh the sums and the matching row.
        CEventManager.Instance.RegisterEvent<GC_StarPicture_Redraw_Ret>(EEventType.CardGame_Redraw_ExtraProperty,
            UpdateExtraProperty);

        CEventManager.Instance.RegisterEvent<GC_StarPicture_Challenge_Ret>(EEventType.CardGame_Challenge_Ret,
            UpdateChallengeInfo);

        // Card-count changes refresh the count on every rendered row.
        CEventManager.Instance.RegisterEvent<List<int>, byte[]>(EEventType.CardGame_Number_Update,
            UpdateTableListCardInfo);

        CEventManager.Instance.RegisterEvent(EEventType.Guide_Card_Play_Challenge, GoBackBtnOnClick);
        CEventManager.Instance.RegisterEvent(EEventType.CardGame_Guide_NeedLanSe_Redraw, GoBackBtnOnClick);
    }

    /// <summary>
    /// Mirrors HandleOnEnable for the hide event of this panel's object, so no handler fires while
    /// the panel is hidden.
    /// </summary>
    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }

        // 重画成功返回
        CEventManager.Instance.UnRegisterEvent<int, List<int>, byte[]>(EEventType.CardGame_StarPicture_Redraw,
            UpdateLightenState);

        // 重画请求失败返回
        CEventManager.Instance.UnRegisterEvent<GC_StarPicture_Redraw_Ret>(EEventType.CardGame_StarPicture_RedrawFaile,
            UpdateRedrawTableItem);

        CEventManager.Instance.UnRegisterEvent<GC_StarPicture_Redraw_Ret>(EEventType.CardGame_Redraw_ExtraProperty,
            UpdateExtraProperty);

        CEventManager.Instance.UnRegisterEvent<GC_StarPicture_Challenge_Ret>(EEventType.CardGame_Challenge_Ret,
            UpdateChallengeInfo);

        CEventManager.Instance.UnRegisterEvent<List<int>, byte[]>(EEventType.CardGame_Number_Update,
            UpdateTableListCardInfo);

        CEventManager.Instance.UnRegisterEvent(EEventType.Guide_Card_Play_Challenge, GoBackBtnOnClick);
        CEventManager.Instance.UnRegisterEvent(EEventType.CardGame_Guide_NeedLanSe_Redraw, GoBackBtnOnClick);
    }

    /// <summary>
    /// Removes the data events and the show/hide subscriptions made in Awake, then drops the UI
    /// references; the panel should not be used after this.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.CardGame_PanelShow, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.CardGame_PanelHide, HandleOnDisable);

        m_prfbPropertyTableItem = null;
        m_newScrollView = null;
        m_wrapContent = null;
        m_emptyListTipsLabel = null;
        m_emptyContainer = null;
        m_popupListLable = null;
        m_arraw = null;
        m_propertyScrollView = null;
        m_propertyGrid = null;
        m_lightenBtn = null;
        m_redrawBtn = null;
        m_cardShortageMsgBox = null;
        m_popupListBtn = null;
        m_popScrollableDropList = null;
        m_chapterBgSprite = null;
        m_chapterNameLabel = null;
        m_chapterOrderNameLabel = null;
        m_chapterCenterNameLabel = null;
    }
    #endregion

    #region help classes
    /// <summary>
    /// Sorts star pictures for the redraw tab. Pictures whose cards are enough come first, and
    /// higher Quality comes first within each group. For example, with x enough at quality 3 and y
    /// not enough at quality 5, it returns -1 + -2 = -3, so x is placed first.
    /// </summary>
    class SortedByRedrawable : Comparer<ListStarPictureInfo>
    {
        public override int Compare(ListStarPictureInfo x, ListStarPictureInfo y)
        {
            CardGameData cardGameData = GameManager.gameManager.PlayerDataPool.CardGameData;
            if ((cardGameData.IsCardEnoughForStarPicture(x.m_starPictureBase) &&
                cardGameData.IsCardEnoughForStarPicture(y.m_starPictureBase)) ||
                (!cardGameData.IsCardEnoughForStarPicture(x.m_starPictureBase) &&
                !cardGameData.IsCardEnoughForStarPicture(y.m_starPictureBase)))
            {
                // Same group: the difference y minus x puts higher quality first, so qualities 3
                // and 5 give 2 and y goes first.
                return y.m_starPictureBase.Quality - x.m_starPictureBase.Quality;
            }
            else if (cardGameData.IsCardEnoughForStarPicture(x.m_starPictureBase) &&
                !cardGameData.IsCardEnoughForStarPicture(y.m_starPictureBase))
            {
                return -1 + -Math.Abs(y.m_starPictureBase.Quality - x.m_starPictureBase.Quality);
            }
            return 1;
        }
    }

    /// <summary>
    /// Sorts star pictures for the lighten tab by the same rule: pictures whose cards are enough
    /// come first, then higher Quality first.
    /// </summary>
    class SortedByLightenable : Comparer<ListStarPictureInfo>
    {
        public override int Compare(ListStarPictureInfo x, ListStarPictureInfo y)
        {
            CardGameData cardGameData = GameManager.gameManager.PlayerDataPool.CardGameData;
            if ((cardGameData.IsCardEnoughForStarPicture(x.m_starPictureBase) &&
                cardGameData.IsCardEnoughForStarPicture(y.m_starPictureBase)) ||
                (!cardGameData.IsCardEnoughForStarPicture(x.m_starPictureBase) &&
                !cardGameData.IsCardEnoughForStarPicture(y.m_starPictureBase)))
            {
                return y.m_starPictureBase.Quality - x.m_starPictureBase.Quality;
            }
            else if (cardGameData.IsCardEnoughForStarPicture(x.m_starPictureBase) &&
                !cardGameData.IsCardEnoughForStarPicture(y.m_starPictureBase))
            {
                // The result is always at most -1, so x stays ahead of y even when both have equal
                // quality.
                return -1 + -Math.Abs(y.m_starPictureBase.Quality - x.m_starPictureBase.Quality);
            }
            return 1;
        }
    }

    /// <summary>
    /// One row of the property table: an attribute's name, its id, and the value summed over lit
    /// star pictures, starting at zero.
    /// </summary>
    class ProperSumInfo
    {
        public int m_propertyId;
        public string m_name;
        public int m_value;
        public ProperSumInfo()
        {
            m_value = 0;
        }
    }

    class SortedByPropertyId : Comparer<ProperSumInfo>
    {
        public override int Compare(ProperSumInfo x, ProperSumInfo y)
        {
            if (y.m_propertyId > x.m_propertyId)
            {
                return 1;
            }
            else if (x.m_propertyId == y.m_propertyId)
            {
                return 0;
            }
            else
            {
                return -1;
            }
        }
    }
    /// <summary>
    /// Values double as indices into m_doubleList, so they must stay 0 and 1.
    /// </summary>
    enum eTabIndex
    {
        TAB_LIGHTEN = 0,
        TAB_REDRAW = 1
    }
    #endregion
}
