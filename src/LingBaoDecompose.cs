/*
 * Lists decomposable backpack items in a fixed grid, lets the player toggle a selection, shows the
 * currency totals the selection yields, and sends the chosen item GUIDs to the server. Awake order
 * matters: InitVariables allocates the four-label array that InitInspector fills. GetUnLockItemId
 * must fill m_UnLockItemId before the grid is built, because both the item order and the
 * preselection depend on it. Items whose id is an unlock parameter from Tab_LingBaoBase are listed
 * last and start unselected, while all others start selected. m_SelectList is the shared selection
 * that every click, the totals and the send step read.
 */
using Games.Item;
using Shark;
using System;
using System.Collections.Generic;
using UnityEngine;

public class LingBaoDecompose : ComponentBase
{
    private UIScrollView m_ScrollView;
    private UIGrid m_Grid;
    private GameObject m_ItemPrefab;
    private UIButton m_DecomposeBtn;
    private UILabel[] m_MoneyLabels;

    private LingBaoData LingBaoData
    {
        get { return GameManager.gameManager.PlayerDataPool.LingBaoData; }
    }

    /// <summary>
    /// Number of grid slots; backpack items beyond this count are not shown and cannot be selected.
    /// </summary>
    private int BAGCOUNT = 60;
    private int money1 = 0;
    private int money2 = 0;
    private int money3 = 0;
    private int money4 = 0;

    private List<int> m_UnLockItemId;
    /// <summary>
    /// Items not matched by an unlock id; ShowDecomposePanel selects all of them when the panel
    /// opens.
    /// </summary>
    private List<UIItemCtrl> m_SpecialItem;
    private List<UIItemCtrl> m_UnLockItem;
    private List<UIItemCtrl> m_SelectList;

    private void InitVariables()
    {
        m_MoneyLabels = new UILabel[4];
        BAGCOUNT = 60;
        m_UnLockItemId = new List<int>();
        m_SpecialItem = new List<UIItemCtrl>();
        m_UnLockItem = new List<UIItemCtrl>();
        m_SelectList = new List<UIItemCtrl>();
    }

    private void InitInspector()
    {
        var attrlist = GetAttrList();
        var m_lstGameObj = attrlist.m_lstGameObj;
        var m_lstLabel = attrlist.m_lstLabel;
        var m_lstSprite = attrlist.m_lstSprite;
        var m_lstTexture = attrlist.m_lstTexture;
        var m_lstBtn = attrlist.m_lstUIButton;

        m_ScrollView = m_lstGameObj[0].GetComponent<UIScrollView>();
        m_Grid = m_lstGameObj[1].GetComponent<UIGrid>();
        m_ItemPrefab = m_lstGameObj[2];
        for (int i = 0; i < m_MoneyLabels.Length; i++)
        {
            m_MoneyLabels[i] = m_lstLabel[i];
        }
        m_DecomposeBtn = m_lstBtn[0];
        m_lstBtn[0].onClick.Add(new EventDelegate(this.OnDecomposeOKBtnClick));
        m_lstBtn[1].onClick.Add(new EventDelegate(this.OnCloseBtnClick));
    }

    public override void Awake()
    {
        InitVariables();
        InitInspector();
        GetUnLockItemId();
        Start();
    }

    private void Start()
    {
        ShowDecomposePanel();
    }

    private void ShowDecomposePanel()
    {
        InitBagList();
        for (int i = 0; i < m_SpecialItem.Count; i++)
        {
            m_SpecialItem[i].SetSelect(true);
            m_SelectList.Add(m_SpecialItem[i]);
        }
        UpdateSelectMoney();
    }

    private void InitBagList()
    {
        List<CItem> itemList = GetDecomposeItemList();
        NGUITools.DestroyChildren(m_Grid.transform);
        int count = itemList.Count;
        for (int idx = 0; idx < BAGCOUNT; ++idx)
        {
            // Every slot gets a prefab instance, but only slots that hold an item get UIItemCtrl
            // and a click handler, so empty slots ignore clicks.
            GameObject obj_item = NGUITools.AddChild(m_Grid.gameObject, m_ItemPrefab);
            if (idx < count)
            {
                UIItemCtrl uiItem = this.CheckAndAddComp<UIItemCtrl>(obj_item);
                uiItem.ChangeItem(itemList[idx]);
                UIEventListener.Get(obj_item).onClick = OnSelectItem;
                // This uses the same id list that GetDecomposeItemList used to order the items, so
                // the unlock items are the ones at the end of the grid.
                if (CheckUnLockItem(itemList[idx]))
                {
                    m_UnLockItem.Add(uiItem);
                }
                else
                {
                    m_SpecialItem.Add(uiItem);
                }
            }
        }

        m_Grid.Reposition();
        m_ScrollView.ResetPosition();
    }

    private void UpdateSelectMoney()
    {
        // The decompose button stays enabled only while something is selected.
        m_DecomposeBtn.isEnabled = m_SelectList.Count == 0 ? false : true;
        // These locals hide the fields of the same name, so the fields are not updated here.
        int money1 = 0;
        int money2 = 0;
        int money3 = 0;
        int money4 = 0;
        for (int i = 0; i < m_SelectList.Count; i++)
        {
            var selectItem = m_SelectList[i];
            int scrollExp = selectItem.Item.GetCommonItemTab.UseParam;
            int itemCount = selectItem.Item.ItemCount;
            // UseParamSec picks the currency and UseParam is the amount per unit. A stack of 3
            // with UseParam 5 paid in MoneyIDJinBi adds 15 to the first label. Currency types
            // outside these four cases are not counted.
            switch ((Shark.MONEYTYPE)(selectItem.Item.GetCommonItemTab.UseParamSec))
            {
                case MONEYTYPE.MoneyIDJinBi:
                    {
                        money1 += scrollExp * itemCount;
                        break;
                    }
                case MONEYTYPE.MONEYID_DIANQUAN:
                    {
                        money2 += scrollExp * itemCount;
                        break;
                    }
                case MONEYTYPE.MONEYID_JIFEN:
                    {
                        money3 += scrollExp * itemCount;
                        break;
                    }
                case MONEYTYPE.MONEYID_SHENGWANG:
                    {
                        money4 += scrollExp * itemCount;
                        break;
                    }
            }
        }
        SetMoneyLabel(m_MoneyLabels[0], money1);
        SetMoneyLabel(m_MoneyLabels[1], money2);
        SetMoneyLabel(m_MoneyLabels[2], money3);
        SetMoneyLabel(m_MoneyLabels[3], money4);
    }

    private void GetUnLockItemId()
    {
        var enumerator= DataInstance<Tab_LingBaoBase>.Instance.GetData().GetEnumerator();
        while (enumerator.MoveNext())
        {
            // Rows with UnlockType 2 name the item id that unlocks them in UnlockParam.
            if (enumerator.Current.Value.UnlockType == 2)
            {
                m_UnLockItemId.Add(enumerator.Current.Value.UnlockParam);
            }
        }
        enumerator.Dispose();
    }

    private bool CheckUnLockItem(CItem vItem)
    {
        for (int i = 0; i < m_UnLockItemId.Count; i++)
        {
            if (m_UnLockItemId[i] == vItem.ItemId)
            {
                return true;
            }
        }
        return false;
    }

    private List<CItem> GetDecomposeItemList()
    {
        List<CItem> itemList = GameManager.gameManager.PlayerDataPool.BackPack.GetList();
        List<CItem> decomposeList = new List<CItem>();
        List<CItem> unLockList = new List<CItem>();
        for (int i = 0; i < itemList.Count; i++)
        {
            CItem vItem = itemList[i];
            // Only backpack items whose common item row has UseLogicId 43 become candidates for
            // decomposition.
            if (vItem.GetCommonItemTab.UseLogicId == 43)
            {
                decomposeList.Add(vItem);
            }
        }
        // Walking backwards keeps Remove from shifting entries that have not yet been visited.
        for (int i = decomposeList.Count - 1; i >= 0; i--)
        {
            CItem vItem = decomposeList[i];
            for (int j = 0; j < m_UnLockItemId.Count; j++)
            {
                if (vItem.ItemId == m_UnLockItemId[j])
                {
                    unLockList.Add(vItem);
                    decomposeList.Remove(vItem);
                }
            }
        }
        // Each group is sorted on its own with LingBaoData.CompareTo, and the unlock items are
        // then appended after the rest.
        decomposeList.Sort(this.LingBaoData.CompareTo);
        unLockList.Sort(this.LingBaoData.CompareTo);
        List<CItem> all = new List<CItem>();
        all.AddRange(decomposeList);
        all.AddRange(unLockList);
        return all;
    }

    private void SetMoneyLabel(UILabel nLabel, long nCount)
    {
        // Counts up to 99999 show exactly; from 100000 on, the abbreviated form from
        // GetBigValueString is shown with a trailing plus sign.
        if (nCount < 100000)
        {
            nLabel.text = nCount.ToString();
        }
        else
        {
            nLabel.text = ixlavo.hotfix.Utils.GetBigValueString(nCount) + "+";
        }
    }

    #region Button

    public void OnSelectItem(GameObject go)
    {
        UIItemCtrl tab = this.CheckAndAddComp<UIItemCtrl>(go);
        if (tab == null)
        {
            return;
        }
        // Flips the visual state and the list membership together, so the two stay in step before
        // the totals are recomputed.
        tab.SetSelect(!tab.IsSelect);
        if (m_SelectList.Contains(tab))
        {
            m_SelectList.Remove(tab);
        }
        else
        {
            m_SelectList.Add(tab);
        }
        UpdateSelectMoney();
    }

    public void OnDecomposeOKBtnClick()
    {
        if (m_SelectList.Count == 0)
        {
            return;
        }
        // Collects each selected item's GUID for the request. The panel closes right after
        // sending, without waiting for a reply.
        List<long> itemGuidList = new List<long>();
        for (int i = 0; i < m_SelectList.Count; i++)
        {
            itemGuidList.Add(m_SelectList[i].Item.ItemGuid);
        }
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_LingBaoDecompose_Ask item = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_LingBaoDecompose_Ask();
        item.DecomposeList.AddRange(itemGuidList);
        NetworkSystem.Instance.SendMessage(item);
        UIManager.CloseUI(UIInfo.LingBaoDecompose);
    }

    public void OnCloseBtnClick()
    {
        UIManager.CloseUI(UIInfo.LingBaoDecompose);
    }

    #endregion
}
