/*
 * Lists the titles of one title class in a scroll grid and shows the details of the selected
 * title, and the player can wear an owned title from here. Init merges the player's owned titles
 * in the class with the unowned titles from the class table, sorts them by id and builds one row
 * per title. Clicking a row, or selecting one automatically after a fill, updates the description,
 * attribute rows, expiry countdown and wear button. The title-change and title-list handlers are
 * registered only while this panel is shown. Hiding the panel asks for a fresh title list if a
 * wear change arrived.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Shark;

public class TitleSubRightPanel : ComponentBase
{
    public UIScrollView m_scrollView;
    public UIGrid m_grid;
    public GameObject m_prfbSubTitleTableItemBtn;
    public GameObject m_passivePropertyContainer;
    public GameObject m_passiveNoPropertyContainer;
    public GameObject m_timeContainer;
    public UILabel m_descriptionLabel;
    public UILabel m_expiredLabel;
    public GameObject m_wareBtn;

    /// <summary>
    /// Row whose details are on screen; the click handler deselects it before selecting another.
    /// </summary>
    private SubTitleTableItemBtn m_currentSelectedItem;

    private HonorData m_honorData;

    /// <summary>
    /// Set by a wear change, so that HandleOnDisable asks the server for the title list again.
    /// </summary>
    private bool m_isChangeTitle;

    private TitlePanel m_parentPanel;

    private int m_classId;

    /// <summary>
    /// Countdown value, shown and then decremented on each UpdateTime call.
    /// </summary>
    private long m_seconds;

    public override void Awake()
    {
        SetAttributes();
        // Runs the enable handler with this panel's own root name, so the title events are
        // registered as if a ShowSubPanel event had named it.
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ShowSubPanel, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.HideSubPanel, HandleOnDisable);
    }

    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ShowSubPanel, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.HideSubPanel, HandleOnDisable);
    }

    private void SetAttributes()
    {
        AttributeList attrList = GetAttrList();

        // The indices 0–8 must match the order of the prefab's attribute slots; a reordered slot
        // list breaks every lookup below.
        m_scrollView = attrList.m_lstGameObj[0].GetComponent<UIScrollView>();
        m_grid = attrList.m_lstGameObj[1].GetComponent<UIGrid>();
        m_prfbSubTitleTableItemBtn = attrList.m_lstGameObj[2];
        m_passivePropertyContainer = attrList.m_lstGameObj[3];
        m_passiveNoPropertyContainer = attrList.m_lstGameObj[4];
        m_timeContainer = attrList.m_lstGameObj[5];
        m_descriptionLabel = attrList.m_lstGameObj[6].GetComponent<UILabel>();
        m_expiredLabel = attrList.m_lstGameObj[7].GetComponent<UILabel>();
        m_wareBtn = attrList.m_lstGameObj[8];

        m_wareBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(WareBtnOnClick));
        m_descriptionLabel.gameObject.GetComponent<UIButton>().onClick.Add(new EventDelegate(DescriptionOnClick));
    }

    public void Init(TitlePanel parent, int classId)
    {
        // Cleared on each Init, so only a wear change made during this showing triggers the
        // refresh on hide.
        m_isChangeTitle = false;
        m_parentPanel = parent;
        m_classId = classId;

        m_honorData = GameManager.gameManager.PlayerDataPool.HonorData;

        //获取相关的title列表
        List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDTitleUnitData> list = GetTitleListByClassId(classId);

        //填充左边scrollview
        FillLeftScrollView(true, list);
    }

    /// <summary>
    /// Linear search by Id that keeps a catalogue entry from duplicating a title the player already
    /// owns.
    /// </summary>
    private bool IsTitleExist(List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDTitleUnitData> list, int titleId)
    {
        for (int i = 0; i < list.Count; ++i)
        {
            if (list[i].Id == titleId)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The list starts with owned titles whose base row has this class id. Then each id from the
    /// class table is added as a placeholder if it is not already present and not flagged
    /// IsShowAfterGetting. Example: owned {12} and class ids {10, 12, 14, -1} give [12, 10, 14],
    /// sorted to [10, 12, 14].
    /// </summary>
    private List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDTitleUnitData> GetTitleListByClassId(int classId)
    {
        List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDTitleUnitData> list = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDTitleUnitData>();
        GC_DispatchEventList.GC_SearchFriend_Ret.SMDTitleUnitData addData = null;

        Tab_TitleBase tb;
        for (int i = 0; i < m_honorData.TitleList.Count; ++i)
        {
            //1、从已有称号中查找
            tb = DataInstance<Tab_TitleBase>.Instance.GetDataById(m_honorData.TitleList[i].Id);
            if (tb != null && tb.TitleClassID == classId)
            {
                list.Add(m_honorData.TitleList[i]);
            }
        }

        Tab_TitleClass titleClass = DataInstance<Tab_TitleClass>.Instance.GetDataById(classId);
        if (titleClass != null)
        {
            for (int i = 0; i < titleClass.TitleIDList.Count; ++i)
            {
                // -1 ends the class id list, so any ids after it are ignored.
                if (titleClass.TitleIDList[i] == -1)
                {
                    break;
                }

                tb = DataInstance<Tab_TitleBase>.Instance.GetDataById(titleClass.TitleIDList[i]);
                if (tb != null && !IsTitleExist(list, titleClass.TitleIDList[i]) && !tb.IsShowAfterGetting)
                {
                    addData = new GC_DispatchEventList.GC_SearchFriend_Ret.SMDTitleUnitData();
                    addData.Id = titleClass.TitleIDList[i];
                    // An ExpireTime of -1 marks an unowned title: the row gets Owned false and
                    // WareBtnOnClick refuses it.
                    addData.ExpireTime = -1;
                    list.Add(addData);
                }
            }
        }
        
        list.Sort(new SortById());

        return list;
    }

    private void FillLeftScrollView(bool isFill, List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDTitleUnitData> list)
    {
        if (list == null)
        {
            return;
        }
        // Matches the child count to the list. For example, 7 titles and 4 rows add 3 rows, while
        // 2 titles and 4 rows destroy rows 2 and 3. Unity destroys them at frame end, and the loop
        // below only touches indices under list.Count.
        int dValue = list.Count - m_grid.transform.childCount;
        GameObject targetObj = null;
        //添加
        if (dValue > 0)
        {
            for (int i = 0; i < dValue; ++i)
            {
                targetObj = NGUITools.AddChild(m_grid.gameObject, m_prfbSubTitleTableItemBtn, true);
            }
        }
        //移除
        else if (dValue < 0)
        {
            for (int i = list.Count; i < m_grid.transform.childCount; ++i)
            {
                GameObject.Destroy(m_grid.transform.GetChild(i).gameObject);
            }
        }

        Tab_TitleBase tb = null;

        bool bFound = false;
        SubTitleTableItemBtn first = null;
        for (int i = 0; i < list.Count; ++i)
        {
            tb = DataInstance<Tab_TitleBase>.Instance.GetDataById(list[i].Id);

            targetObj = m_grid.transform.GetChild(i).gameObject;
            // Places each row by hand at i times cellHeight downward, so row 3 sits at -3 ×
            // cellHeight, before Reposition runs.
            targetObj.transform.localPosition = new Vector3(0, i * -m_grid.cellHeight, 0);
            SubTitleTableItemBtn subTableItem = targetObj.GetComponent<SubTitleTableItemBtn>();
            if (subTableItem == null)
            {
                subTableItem = targetObj.AddComponent<SubTitleTableItemBtn>();
            }
            // Assigns rather than adds the handler, so refilling an existing row never stacks
            // click handlers.
            UIEventListener.Get(subTableItem.gameObject).onClick = SubTitleTableItemBtnOnClick;
            if (i == 0)
            {
                first = subTableItem;
            }
            subTableItem.Init(i, tb, SubTitleTableItemBtnOnClick);
            subTableItem.Data = list[i];
            subTableItem.Owned = subTableItem.Data.ExpireTime >= 0;

            // A worn row counts as read and never shows a red point. Other rows show one only when
            // a read flag exists for the title and is still false.
            if (subTableItem.m_wareFlag.activeSelf)
            {
                if (m_honorData.m_titleReadFlagDict.ContainsKey(tb.ID))
                {
                    m_honorData.m_titleReadFlagDict[tb.ID] = true;
                }
                subTableItem.m_redPoint.SetActive(false);
            }
            else
            {
                if (m_honorData.m_titleReadFlagDict.ContainsKey(tb.ID))
                {
                    subTableItem.m_redPoint.SetActive(!m_honorData.m_titleReadFlagDict[tb.ID]);
                }
                else
                {
                    subTableItem.m_redPoint.SetActive(false);
                }
            }

            // Selects the row of the currently worn title through the click handler and deselects
            // the rest; if no row matches, the first row is selected below.
            if (m_honorData.CurrentTitleId == tb.ID)
            {
                bFound = true;
                SubTitleTableItemBtnOnClick(subTableItem.gameObject);
            }
            else
            {
                subTableItem.Selected = false;
            }
        }
        if (!bFound && first != null)
        {
            SubTitleTableItemBtnOnClick(first.gameObject);
        }

        m_grid.Reposition();

        // Only the first fill resets the scroll, so a refresh after a list update keeps the
        // player's scroll position.
        if (isFill)
            m_scrollView.ResetPosition();

        // Class 3 scrolls only with more than 5 rows; every other class always scrolls.
        if (m_classId == 3)
        {
            if (list.Count > 5)
            {
                m_scrollView.enabled = true;
            }
            else
            {
                m_scrollView.enabled = false;
            }
        }
        else
        {
            m_scrollView.enabled = true;
        }
    }

    /// <summary>
    /// Title id 0 shows the no-property container and hides the time area. Otherwise each index i
    /// fills the child "PropLabel_i", so propContainer needs one such child per entry. valueList
    /// must run parallel to idList, and an id of -1 hides its row.
    /// </summary>
    private void FillProperty(Tab_TitleBase tb, List<int> idList, List<int> valueList, GameObject noPropContainer, GameObject propContainer)
    {
        if (tb.ID == 0)
        {
            noPropContainer.SetActive(true);
            propContainer.SetActive(false);
            m_timeContainer.SetActive(false);
            return;
        }
        else
        {
            noPropContainer.SetActive(false);
            propContainer.SetActive(true);
            // The click handler may hide the time area again afterwards, depending on the title's
            // expiry.
            m_timeContainer.SetActive(true);
        }

        int id;
        UILabel nameLabel, valueLabel;
        StringBuilder builder = new StringBuilder();
        for (int i = 0; i < idList.Count; ++i)
        {
            id = idList[i];
            builder.Remove(0, builder.Length);
            builder.Append("PropLabel_").Append(i);
            GameObject objContaniner = propContainer.transform.Find(builder.ToString()).gameObject;
            nameLabel = objContaniner.transform.Find("NameLabel").GetComponent<UILabel>();
            valueLabel = objContaniner.transform.Find("ValueLabel").GetComponent<UILabel>();

            objContaniner.SetActive(id != -1);
            if (id != -1)
            {
                builder.Remove(0, builder.Length);
                builder.Append("#{").Append(idList[i]).Append("}");
                // The attribute id is used as the dictionary key "#{id}" for the attribute name.
                nameLabel.text = StrDictionary.GetClientDictionaryString(builder.ToString());

                UITool.AdjustLabelXSpace(nameLabel, "");

                builder.Remove(0, builder.Length);
                builder.Append("+").Append(UIManager.GetAttrValueTxt(valueList[i], (EPropertyType)idList[i], 0));
                valueLabel.text = builder.ToString();
            }
        }
        builder = null;
    }

    /// <summary>
    /// Switches the selection, clears a pending red point and refreshes the description,
    /// attributes, countdown and wear button for the clicked row.
    /// </summary>
    private void SubTitleTableItemBtnOnClick(GameObject go)
    {
        //cancle last selected
        if (m_currentSelectedItem != null)
        {
            m_currentSelectedItem.Selected = false;
        }

        SubTitleTableItemBtn subTableItem = go.GetComponent<SubTitleTableItemBtn>();

        //selected new
        m_currentSelectedItem = subTableItem;
        m_currentSelectedItem.Selected = true;

        // On the first view of a new title, it is marked read and the parent panel's red points
        // are refreshed. The handler then fires whether any new title remains and updates the menu
        // bar red point.
        if (m_currentSelectedItem.m_redPoint.activeSelf)
        {
            m_currentSelectedItem.m_redPoint.SetActive(false);
            if (m_honorData.m_titleReadFlagDict.ContainsKey(m_currentSelectedItem.m_tb.ID))
            {
                m_honorData.m_titleReadFlagDict[m_currentSelectedItem.m_tb.ID] = true;
            }
            m_parentPanel.UpdateRedPoints();
            CEventManager.Instance.FireEvent<bool>(EEventType.OnGetTitleOrAwake, m_honorData.IsHasNewTitle());
            CEventManager.Instance.FireEvent<bool, bool>(EEventType.MenuBarRedPointChange, false, true);
        }

        StringBuilder builder = new StringBuilder();
        builder.Append("#{").Append(subTableItem.m_tb.StrID).Append("}");
        m_descriptionLabel.text = StrDictionary.GetClientDictionaryString(builder.ToString());
        builder = null;

        FillProperty(subTableItem.m_tb, subTableItem.m_tb.OwnAttrIDList, subTableItem.m_tb.OwnAttrValueList, m_passiveNoPropertyContainer, m_passivePropertyContainer);

        GC_DispatchEventList.GC_SearchFriend_Ret.SMDTitleUnitData data = subTableItem.Data;
        // Owned titles only. VIP titles count down to the player's VipTime. ExpireTime 0 shows no
        // timer. Otherwise ExpireTime is a millisecond timestamp: 1,000,090,000 against a server
        // time of 1,000,000,000 gives 90 seconds.
        if (data != null && data.ExpireTime >= 0)
        {
            if (subTableItem.m_tb.IsVip)
            {
                // VipTime is compared in seconds, so the millisecond server time is divided by
                // 1000 first.
                long sec = GameManager.gameManager.PlayerDataPool.VipTime - ServerTimeHelper.CurServerTime / 1000;
                if (sec > 0)
                {
                    StartCountDown(sec);
                }
                else
                {
                    m_timeContainer.SetActive(false);
                    CancleUpdateTime();
                }
            }
            else if (data.ExpireTime == 0)
            {
                CancleUpdateTime();
                m_timeContainer.SetActive(false);
            }
            else
            {
                m_seconds = (data.ExpireTime - ServerTimeHelper.CurServerTime) / 1000;
                StartCountDown(m_seconds);
            }
        }
        else
        {
            m_timeContainer.SetActive(false);
            CancleUpdateTime();
        }

        // The wear button is enabled only for an owned title that is not already worn.
        SetWareBtnState(m_honorData.CurrentTitleId != m_currentSelectedItem.m_tb.ID && m_currentSelectedItem.Owned);
    }

    private void StartCountDown(long nSeconds)
    {
        m_timeContainer.SetActive(true);
        m_seconds = nSeconds;
        // Removes any running "UpdateTime" timer before adding one, so only one countdown timer
        // exists.
        CancleUpdateTime();
        CreateAndAddTimer(0f, 1f, -1, false, "UpdateTime", UpdateTime, null, null, null);
    }

    public void CancleUpdateTime()
    {
        RemoveTimer("UpdateTime");
    }

    /// <summary>
    /// Shows the current m_seconds and then decrements it, so the first display is the full
    /// remaining time; nothing happens while the root is inactive.
    /// </summary>
    private void UpdateTime(object o)
    {
        if (!rootObj.activeSelf)
        {
            return;
        }
        if (m_timeContainer.activeSelf)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(StrDictionary.GetClientDictionaryString("#{1667029}")).Append(TitleMainRightPanel.MakeLeftTimeStr(m_seconds));
            m_expiredLabel.text = builder.ToString();
            m_seconds--;
            builder = null;
        }
    }
    /// <summary>
    /// Checks in order for no selection (tip 7009), the title already worn (7004) and an unowned
    /// title (7006), then sends the change request. The panel only updates when OnChangedTitle
    /// later calls UpdateWareTitle.
    /// </summary>
    public void WareBtnOnClick()
    {
        if (m_currentSelectedItem == null)
        {
            MessageTipManager.ShowTips(7009);
            return;
        }

        if (m_honorData.CurrentTitleId == m_currentSelectedItem.m_tb.ID)
        {
            MessageTipManager.ShowTips(7004);
            return;
        }

        if (m_currentSelectedItem.Data.ExpireTime == -1)
        {
            MessageTipManager.ShowTips(7006);
            return;
        }

        GC_DispatchEventList.GC_SearchFriend_Ret.CG_ChangeTitle send = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_ChangeTitle();
        send.Id = m_currentSelectedItem.m_tb.ID;
        NetworkSystem.Instance.SendMessage(send);
    }

    /// <summary>
    /// Shows the wear flag only on the row of the now-worn title and updates the wear button; this
    /// needs a selected row, since m_currentSelectedItem is read without a check.
    /// </summary>
    private void UpdateWareTitle()
    {
        m_isChangeTitle = true;
        SubTitleTableItemBtn temp = null;
        for (int i = 0; i < m_grid.transform.childCount; ++i)
        {
            temp = m_grid.transform.GetChild(i).GetComponent<SubTitleTableItemBtn>();
            if (temp == null)
            {
                continue;
            }

            // Cleared first, so rows without table data end with the flag hidden.
            temp.m_wareFlag.SetActive(false);

            if (temp.m_tb != null)
            { 
                temp.m_wareFlag.SetActive(GameManager.gameManager.PlayerDataPool.HonorData.CurrentTitleId == temp.m_tb.ID);
            }
        }
        SetWareBtnState(m_honorData.CurrentTitleId != m_currentSelectedItem.m_tb.ID && m_currentSelectedItem.Owned);
    }

    /// <summary>
    /// 请求title列表成功后回调
    /// </summary>
    private void UpdatePanelByNewList()
    {
        // Rebuilds the list for the same class without resetting the scroll position.
        List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDTitleUnitData> list = GetTitleListByClassId(m_classId);

        FillLeftScrollView(false, list);
    }

    public void DescriptionOnClick()
    {
        if (m_currentSelectedItem == null || m_currentSelectedItem.m_tb == null)
        {
            return;
        }
        // A Link of -1 means the title has no linked menu to open.
        if (m_currentSelectedItem.m_tb.Link != -1)
        {
            CEventManager.Instance.FireEvent<int>(EEventType.GotoLinkedMenu, m_currentSelectedItem.m_tb.Link);
        }
    }

    /// <summary>
    /// Swaps the "Enable" and "Disable" children and switches off the button, its scale effect and
    /// its sound, so a disabled button neither reacts nor plays a sound.
    /// </summary>
    private void SetWareBtnState(bool bEnable)
    {
        m_wareBtn.GetComponent<UIButtonScale>().enabled = bEnable;
        m_wareBtn.GetComponent<UIPlaySound>().enabled = bEnable;
        m_wareBtn.transform.Find("Enable").gameObject.SetActive(bEnable);
        m_wareBtn.transform.Find("Disable").gameObject.SetActive(!bEnable);
        m_wareBtn.GetComponent<UIButton>().enabled = bEnable;
    }

    private class SortById : Comparer<GC_DispatchEventList.GC_SearchFriend_Ret.SMDTitleUnitData>
    {
        public override int Compare(GC_DispatchEventList.GC_SearchFriend_Ret.SMDTitleUnitData x,
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDTitleUnitData y)
        {
            // Sorts by Id in ascending order, using subtraction as the comparison.
            return x.Id - y.Id;
        }
    }

    private void HandleOnEnable(string str)
    {
        // ShowSubPanel and HideSubPanel are broadcast, so only events naming this panel's object
        // are handled.
        if (!IsEqualObjName(str))
            return;
        CEventManager.Instance.RegisterEvent(EEventType.OnChangedTitle, UpdateWareTitle);
        CEventManager.Instance.RegisterEvent(EEventType.HonorGetTitleListSuccess, UpdatePanelByNewList);
    }

    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
            return;
        CEventManager.Instance.UnRegisterEvent(EEventType.OnChangedTitle, UpdateWareTitle);
        CEventManager.Instance.UnRegisterEvent(EEventType.HonorGetTitleListSuccess, UpdatePanelByNewList);

        // A wear change made while the panel was open triggers a new title list request.
        if (m_isChangeTitle)
        {
            GameManager.gameManager.PlayerDataPool.HonorData.RequestTitleList();
        }
        // Stops the countdown timer so it does not keep running while the panel is hidden.
        RemoveTimer("UpdateTime");
    }
}
