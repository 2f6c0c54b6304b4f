/*
 * Shows one honor reward row. InitItem takes a Tab_LadderHonor row and fills the grid's existing
 * child slots, item rewards first and then BangYuan and BangYin amounts. It then shows one of
 * three buttons, based on the player's live ladder honor and claimed-reward bit flags. The row is
 * kept in m_Data so UpdateItem can rebuild the view and GetBtnOnClick can claim it by ID. Awake
 * must bind the widgets before InitItem runs.
 */
using UnityEngine;
using Shark;
using Games.Item;
using ixlavo;
using ixlavo.hotfix;
using System.Collections.Generic;

public class HonorGiftItem : ComponentBase
{
    /// <summary>
    /// Read from the player data pool on each access, so every InitItem and click sees the pool's
    /// current ladder data.
    /// </summary>
    Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDLadderData LadderData
    {
        get
        {
            return GameManager.gameManager.PlayerDataPool.LadderData;
        }
    }
    private GameObject m_DoneBtn;
    private GameObject m_GetBtn;
    private GameObject m_NoOpenBtn;

    private UILabel m_HonorPoint;
    private UIGrid m_ItemGrid;
    private Tab_LadderHonor m_Data;

    public override void Awake()
    {
        InitInspector();
    }

    public override void Dispose()
    {
        // Only the get button had a handler added in InitInspector, so it is the only one cleared
        // here.
        m_GetBtn.GetComponent<UIButton>().onClick.Clear();

        m_DoneBtn = null;
        m_GetBtn = null;
        m_NoOpenBtn = null;
        m_HonorPoint = null;
        m_ItemGrid = null;
    }

    private void InitInspector()
    {
        // Widgets are bound by list position: 0 done button, 1 get button, 2 not-open button, 3
        // honor label, 4 reward grid. Reordering the prefab list breaks this mapping.
        var AttrList = rootObj.GetComponent<AttributeList>();
        var objlist = AttrList.m_lstGameObj; //物体列表

        this.m_DoneBtn = objlist[0];
        this.m_GetBtn = objlist[1];
        this.m_NoOpenBtn = objlist[2];
        this.m_HonorPoint = objlist[3].GetComponent<UILabel>();
        this.m_ItemGrid = objlist[4].GetComponent<UIGrid>();

        m_GetBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(GetBtnOnClick));
    }

    public void InitItem(Tab_LadderHonor vData)
    {
        m_Data = vData;
        m_HonorPoint.text = StrDictionary.GetSimpleString(1662276) + m_Data.HonorNeed + StrDictionary.GetSimpleString(1662277);

        List<CItem> itemlist = GetHonorItemAward();
        List<CItem> moneylist = GetHonorMoneyAward();

        // itemindex ends at the number of item rewards and is where money rewards start;
        // moneyindex ends at the total of filled slots. With 2 items and 1 money reward, items
        // fill slots 0 and 1, money fills slot 2, and moneyindex is 3.
        int itemindex = 0;
        int moneyindex = 0;
        if (itemlist.Count > 0)
        {
            for (int i = 0; i < itemlist.Count; ++i)
            {
                // Slots are existing grid children and Transform.GetChild throws past the child
                // count, so the grid must hold a slot for every reward.
                var itemData = CheckAndAddComp<UIItemCtrl>(m_ItemGrid.transform.GetChild(i).gameObject);
                itemData.ChangeItem(itemlist[i]);
                itemData.SetShowGetWay(false);
                itemData.m_ShowGetPath = false;

                ++itemindex;
                ++moneyindex;
            }
        }

        if (moneylist.Count > 0)
        {
            for (int i = 0; i < moneylist.Count; ++i)
            {
                var itemData = CheckAndAddComp<UIItemCtrl>(m_ItemGrid.transform.GetChild(itemindex + i).gameObject);
                itemData.ChangeItem(moneylist[i]);
                itemData.SetShowGetWay(false);
                itemData.m_ShowGetPath = false;
                itemData.SetCountLabel(Utils.GetBigValueString(moneylist[i].ItemCount));

                ++moneyindex;
            }

        }

        // Hides the unused slots from the end back to the total count and shows the used ones,
        // so a later InitItem with more rewards shows them again.
        for (int i = m_ItemGrid.transform.childCount - 1; i >= 0; --i)
        {
            m_ItemGrid.transform.GetChild(i).gameObject.SetActive(i < moneyindex);
        }

        m_ItemGrid.Reposition();

        // All three buttons are hidden, then one is shown. Not-open shows while honor is below
        // HonorNeed, done shows when the row's bit in HonorBonusFlag is set, and get shows
        // otherwise. With HonorNeed 500 and Honor 300, not-open wins even if the bit is set.
        m_DoneBtn.SetActive(false);
        m_GetBtn.SetActive(false);
        m_NoOpenBtn.SetActive(false);

        int curData = LadderData.Honor;
        if (m_Data.HonorNeed > curData)
        {
            m_NoOpenBtn.SetActive(true);
        }
        else if (BitOperator.GetBitFlag(LadderData.HonorBonusFlag, m_Data.ID))
        {
            m_DoneBtn.SetActive(true);
        }
        else
        {
            m_GetBtn.SetActive(true);
        }
    }

    public void UpdateItem()
    {
        // Does nothing until InitItem has stored a row; otherwise redraws that row against the
        // current ladder data.
        if (m_Data != null)
            InitItem(m_Data);
    }

    private List<CItem> GetHonorItemAward()
    {
        List<CItem> list = new List<CItem>();
        // IdItemList and CountItemList are read in parallel by index. A -1 in either skips the
        // pair, and CountItemList must be at least as long as IdItemList.
        for (int i = 0; i < m_Data.IdItemList.Count; ++i)
        {
            int vDataItemId = m_Data.IdItemList[i];
            int vDataItemCount = m_Data.CountItemList[i];
            if (vDataItemCount != -1 && vDataItemId != -1)
            {
                Games.Item.CItem vModelData = new Games.Item.CItem();
                vModelData.ItemId = vDataItemId;
                vModelData.ItemCount = vDataItemCount;
                list.Add(vModelData);
            }

        }

        return list;
    }

    private List<CItem> GetHonorMoneyAward()
    {
        List<CItem> list = new List<CItem>();
        // Only positive amounts become entries, BangYuan before BangYin, so the list holds zero to
        // two items.
        if (m_Data.BangYuan > 0)
        {
            Games.Item.CItem vModelData = new Games.Item.CItem();
            vModelData.ItemId = 107000321;
            vModelData.ItemCount = m_Data.BangYuan;
            list.Add(vModelData);
        }

        if (m_Data.BangYin > 0)
        {
            Games.Item.CItem vModelData = new Games.Item.CItem();
            vModelData.ItemId = 107000322;
            vModelData.ItemCount = m_Data.BangYin;
            list.Add(vModelData);
        }

        return list;
    }


    public void GetBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);

        // The click sound has already played when this check returns early.
        if (Utils.IsInOtherWorld(true, 0))
            return;

        // A claim is sent only while the row's bit is clear. The buttons are not changed here, so
        // the view stays as it is until InitItem or UpdateItem runs again.
        bool isGetted = BitOperator.GetBitFlag(LadderData.HonorBonusFlag, m_Data.ID);
        if (!isGetted)
        {
            Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_LadderData vData = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_LadderData();
            vData.LadderType = 3;
            vData.HonirIndex = m_Data.ID;
            NetworkSystem.Instance.SendMessage(vData);
        }
    }
}
