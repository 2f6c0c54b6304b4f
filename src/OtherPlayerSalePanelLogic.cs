/*
 * Fills a fixed pool of grid rows with auction entries from the auction data's PriceItems list.
 * Child i always shows entry i, and children past the list's end or failing a State filter are
 * hidden. Awake reads the inspector references, then listens for UI enable and disable broadcasts
 * that carry an object name. Only a broadcast naming this root registers or unregisters the two
 * data-refresh events. The full refresh shows every entry, the sell view only State 2 entries and
 * the notice view only State 1 entries, and the two tab buttons swap their selection markers
 * before refreshing.
 */
using UnityEngine;
using System.Collections.Generic;

public class OtherPlayerSalePanelLogic : ComponentBase
{
    private UIScrollView m_ItemScrollView;
    private UIGrid m_ItemGuid;
    private GameObject m_OtherPlayerSaleItemObj;
    private GameObject m_OnSellBtnSelect;
    private GameObject m_OnNoticeSelect;
    private GameObject m_NoTitle;

    /// <summary>
    /// Reads references by fixed index from the root's AttributeList, so the prefab's list order
    /// must match: 0 scroll view, 1 grid, 2 item object, 3 sell marker, 4 notice marker, 5 empty
    /// title. It also makes sure every existing grid child carries an OtherSaleItem. The refresh
    /// methods only loop over these children, so entries beyond the child count are never
    /// displayed.
    /// </summary>
    void InitInspector()
    {
        var at2 = rootTransform.GetComponent<AttributeList>();

        var goList = at2.m_lstGameObj;
        m_ItemScrollView = goList[0].GetComponent<UIScrollView>();
        m_ItemGuid = goList[1].GetComponent<UIGrid>();
        m_OtherPlayerSaleItemObj = goList[2];
        m_OnSellBtnSelect = goList[3];
        m_OnNoticeSelect = goList[4];
        m_NoTitle = goList[5];

        for (int i = 0; i < m_ItemGuid.transform.childCount; i++)
        {
            GameObject childItem = m_ItemGuid.GetChild(i).gameObject;

            CheckAndAddComp<OtherSaleItem>(childItem);
        }
    }

    public override void Awake()
    {
        InitInspector();
        // Runs the enable path once with its own name, so the data events are registered before
        // any enable broadcast arrives.
        HandleOnEnable(rootObj.name);
        // These two name listeners live for the component's whole life, while the data events are
        // bound only between a matching enable and disable.
        CEventManager.Instance.RegisterEvent<string>(EEventType.ET_UI_RegisterOnEnable, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ET_UI_RegisterOnDisable, HandleOnDisable);
    }

    public void HandleOnEnable(string str)
    {
        // Enable and disable broadcasts are shared by all panels; comparing the name keeps other
        // panels' broadcasts from toggling this panel's listeners.
        if (!IsEqualObjName(str))
        {
            return;
        }

        OnEnable();   
    }

    public void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }

        OnDisable();
    }

    private void OnEnable()
    {
        CEventManager.Instance.RegisterEvent(EEventType.ET_OnOtherPlayerSaleItem, UpdateOtherPlayerSaleItem);
        CEventManager.Instance.RegisterEvent(EEventType.ET_UpdateSellItem, UpdateSellItem);
    }

    private void OnDisable()
    {
        CEventManager.Instance.UnRegisterEvent(EEventType.ET_OnOtherPlayerSaleItem, UpdateOtherPlayerSaleItem);
        CEventManager.Instance.UnRegisterEvent(EEventType.ET_UpdateSellItem, UpdateSellItem);
    }

    /// <summary>
    /// InitInspector runs again first, rereading references and adding any missing row components.
    /// With 3 entries and 5 children, children 0 to 2 are shown and filled, and children 3 and 4
    /// are hidden.
    /// </summary>
    public void UpdateOtherPlayerSaleItem()
    {
        InitInspector();
        var list = GameManager.gameManager.AuctionManager.AuctionData.PriceItems;
        // On an empty list the empty title is turned on and every child is hidden.
        if (list.Count > 0)
        {
            m_NoTitle.SetActive(false);
            for (int i = 0; i < m_ItemGuid.transform.childCount; i++)
            {
                if (!CheckListByIndexIsNull(list, i))
                {
                    var t = list[i];
                    m_ItemGuid.transform.GetChild(i).gameObject.SetActive(true);
                    CheckAndAddComp<OtherSaleItem>(m_ItemGuid.transform.GetChild(i).gameObject).SetOtherSaleItemInfo(t);

                }
                else
                {
                    m_ItemGuid.transform.GetChild(i).gameObject.SetActive(false);
                }
            }

            // Relaying out the grid after the toggles closes the gaps left by hidden rows, and the
            // scroll view then returns to its start position.
            m_ItemGuid.Reposition();
            m_ItemScrollView.ResetPosition();
        }
        else
        {
            m_NoTitle.SetActive(true);
            for (int i = 0; i < m_ItemGuid.transform.childCount; i++)
            {
                m_ItemGuid.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Uses the same index mapping but shows only State 1 entries, and a hidden entry still keeps
    /// its slot. With states [2, 1], only child 1 is shown. When the list is empty nothing is
    /// changed, so the rows and the empty title keep their previous state.
    /// </summary>
    public void UpdateNoticeItem()
    {
        var list = GameManager.gameManager.AuctionManager.AuctionData.PriceItems;

        if (list.Count > 0)
        {
            for (int i = 0; i < m_ItemGuid.transform.childCount; i++)
            {
                if (!CheckListByIndexIsNull(list, i))
                {
                    var t = list[i];

                    if (t.State == 1)
                    {
                        m_ItemGuid.transform.GetChild(i).gameObject.SetActive(true);
                        CheckAndAddComp<OtherSaleItem>(m_ItemGuid.transform.GetChild(i).gameObject).SetOtherSaleItemInfo(t);
                    }
                    else
                    {
                        m_ItemGuid.transform.GetChild(i).gameObject.SetActive(false);
                    }
                }
                else
                {
                    m_ItemGuid.transform.GetChild(i).gameObject.SetActive(false);
                }
                m_ItemGuid.Reposition();
                m_ItemScrollView.ResetPosition();
            }
        }

    }

    /// <summary>
    /// Folds the empty-list, range and State 1 checks into one flag. Unlike UpdateNoticeItem, an
    /// empty list here hides every child.
    /// </summary>
    public void UpdateNoticeItem2()
    {
        var list = GameManager.gameManager.AuctionManager.AuctionData.PriceItems;

        for (int i = 0; i < m_ItemGuid.transform.childCount; i++)
        {
            var go = m_ItemGuid.transform.GetChild(i).gameObject;
            var isTrue = list.Count > 0 && !CheckListByIndexIsNull(list, i) && list[i].State == 1;
            if (isTrue)
            {
                m_ItemGuid.transform.GetChild(i).gameObject.SetActive(true);
                CheckAndAddComp<OtherSaleItem>(m_ItemGuid.transform.GetChild(i).gameObject).SetOtherSaleItemInfo(list[i]);
            }
            else
            {
                go.SetActive(isTrue);
            }

            m_ItemGuid.Reposition();
            m_ItemScrollView.ResetPosition();
        }
    }

    /// <summary>
    /// Shows only State 2 entries by index. Setting repositionNow makes the grid lay itself out on
    /// its next update rather than at once.
    /// </summary>
    public void UpdateSellItem()
    {
        InitInspector();

        var list = GameManager.gameManager.AuctionManager.AuctionData.PriceItems;

        if (list.Count > 0)
        {
            for (int i = 0; i < m_ItemGuid.transform.childCount; i++)
            {
                if (!CheckListByIndexIsNull(list, i))
                {
                    var t = list[i];

                    if (t.State == 2)
                    {
                        m_ItemGuid.transform.GetChild(i).gameObject.SetActive(true);
                        CheckAndAddComp<OtherSaleItem>(m_ItemGuid.transform.GetChild(i).gameObject).SetOtherSaleItemInfo(t);
                    }
                    else
                    {
                        m_ItemGuid.transform.GetChild(i).gameObject.SetActive(false);
                    }
                }
                else
                {
                    m_ItemGuid.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
        }
        m_ItemGuid.repositionNow = true;
        m_ItemScrollView.ResetPosition();
    }

    /// <summary>
    /// Returns true only when vIndex is past the end. With a Count of 3, indexes 0 to 2 give false
    /// and 3 gives true; a negative index also gives false.
    /// </summary>
    public bool CheckListByIndexIsNull(List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDAuctionItem> vCheckList, int vIndex)
    {
        if (vIndex <= vCheckList.Count - 1)
        {
            return false;
        }

        return true;
    }

    public void OnSellBtnOnClick()
    {
        // The markers swap only when the notice marker is on and the sell marker is off, so
        // clicking the active tab again keeps the markers and just refreshes.
        if(m_OnNoticeSelect.activeSelf && !m_OnSellBtnSelect.activeSelf)
        {
            m_OnSellBtnSelect.SetActive(true);
            m_OnNoticeSelect.SetActive(false);
        }

        UpdateSellItem();
    }

    public void OnNoticeBtnOnclick()
    {
        if (!m_OnNoticeSelect.activeSelf && m_OnSellBtnSelect.activeSelf)
        {
            m_OnSellBtnSelect.SetActive(false);
            m_OnNoticeSelect.SetActive(true);
        }

        UpdateNoticeItem();
    }

    /// <summary>
    /// Sends the disable path its own name so the data events are removed, then drops both name
    /// listeners.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_UI_RegisterOnEnable, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_UI_RegisterOnDisable, HandleOnDisable);
    }
}
