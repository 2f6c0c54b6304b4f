/*
 * Displays one auction entry as a row. The entry's payload chooses which of three item displays is
 * shown, and the name, count and price labels are filled from it. References come from the row's
 * own AttributeList by index. A quality-effect object and a title object come from an
 * AttributeList three parents up, which ties the row to the panel's hierarchy.
 * SetOtherSaleItemInfo relies on the references set in Awake.
 */
using UnityEngine;
using Shark;
using Games.Item;
using Games.GlobeDefine;

public class OtherSaleItem : ComponentBase
{
    // Inspector组件
    private JieYuanItemCtrl m_ItemCtrl_JieYuan;
    private BenYuanItemCtrl m_ItemCtrl_BenYuan;
    private UIItemCtrl m_ItemCtrl;
    private UISprite m_CareStarIcon;
    private UILabel m_Limit;
    private UILabel m_ItemName;

    private UILabel m_RarePriceLabel;
    private UILabel m_CommonPriveLabel;

    private GameObject m_RareTitle;

    private GameObject m_IsSelect;

    private GameObject m_RareObj;

    private GameObject m_CommonObj;

    private Games.Item.CItem m_Item;
    private Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit m_Item_BenYuan;
    private Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDAuctionItem m_DataItem;
    private Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit m_Item_JieYuan;
    public override void Awake()
    {
        InitInspector();
    }

    /// <summary>
    /// Indexes 0 to 11 map to the three item controls, the star icon, the count label, the name
    /// label, two price labels, the rare title, the select marker, and the rare and common groups.
    /// </summary>
    private void InitInspector()
    {
        var at2 = rootTransform.GetComponent<AttributeList>();

        var goList = at2.m_lstGameObj;
        m_ItemCtrl_JieYuan = CheckAndAddComp<JieYuanItemCtrl>(goList[0]);
        m_ItemCtrl_BenYuan = CheckAndAddComp<BenYuanItemCtrl>(goList[1]);
        m_ItemCtrl = CheckAndAddComp<UIItemCtrl>(goList[2]);
        m_CareStarIcon = goList[3].GetComponent<UISprite>();
        m_Limit = goList[4].GetComponent<UILabel>();
        m_ItemName = goList[5].GetComponent<UILabel>();

        m_RarePriceLabel = goList[6].GetComponent<UILabel>();
        m_CommonPriveLabel = goList[7].GetComponent<UILabel>();
        m_RareTitle = goList[8];
        m_IsSelect = goList[9];

        m_RareObj = goList[10];
        m_CommonObj = goList[11];

        m_ItemCtrl_JieYuan = CheckAndAddComp<JieYuanItemCtrl>(goList[0]);
        m_ItemCtrl_BenYuan = CheckAndAddComp<BenYuanItemCtrl>(goList[1]);

        

        // Walks up three levels to the panel's AttributeList and passes its entries 6 and 7 to the
        // item control as its quality effect and title.
        var goList2 = rootTransform.parent.parent.parent.GetComponent<AttributeList>().m_lstGameObj;
        m_ItemCtrl.SetQualityEffect(goList2[6]);
        m_ItemCtrl.SetItemTitle(goList2[7]);
    }

    

    /// <summary>
    /// Payloads are checked in this order: ComItem, EquipItem, BenYuanItem, JieYuanItem. Each match
    /// clears the other item fields, so the last non-null payload wins; an entry with both
    /// EquipItem and JieYuanItem gets the JieYuan display. If no payload is set, the item fields
    /// keep the values from the previous call.
    /// </summary>
    public void SetOtherSaleItemInfo(Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDAuctionItem vItem)
    {
        m_DataItem = vItem;

        if (m_DataItem.ComItem != null)
        {
            m_Item_BenYuan = null;
            m_Item_JieYuan = null;
            m_Item = new CItem(vItem.ComItem);
        }

        if (m_DataItem.EquipItem != null)
        {
            m_Item_BenYuan = null;
            m_Item_JieYuan = null;
            m_Item = new CItem(vItem.EquipItem);
        }

        if (m_DataItem.BenYuanItem != null)
        {
            m_Item = null;
            m_Item_JieYuan = null;
            m_Item_BenYuan = m_DataItem.BenYuanItem;
        }

        if (m_DataItem.JieYuanItem != null)
        {
            m_Item = null;
            m_Item_BenYuan = null;
            m_Item_JieYuan = m_DataItem.JieYuanItem;
        }

        // hide

        m_ItemCtrl.rootObj.SetActive(false);
        m_ItemCtrl_BenYuan.rootObj.SetActive(false);
        m_ItemCtrl_JieYuan.rootObj.SetActive(false);
        
            // show

        if (m_Item != null)
        {
            m_ItemCtrl.rootObj.SetActive(true);
            m_ItemCtrl.ChangeItem(m_Item);
            m_ItemName.text = m_Item.GetName();
            // The count label is shown only for stacks larger than one; a count of 1 hides it.
            if (m_Item.ItemCount > 1)
            {
                m_Limit.gameObject.SetActive(true);
                m_Limit.text = m_Item.ItemCount.ToString();
            }
            else
            {
                m_Limit.gameObject.SetActive(false);
            }
        }


        if (m_Item_BenYuan != null)
        {
            // If the table has no row for this Id, the BenYuan control stays hidden and the name
            // and count labels keep their earlier text.
            var data = DataInstance<Tab_BenYuanItemBase>.Instance.GetDataById(m_Item_BenYuan.Id);
            if (data != null)
            {
                m_ItemCtrl_BenYuan.rootObj.SetActive(true);
                m_ItemCtrl_BenYuan.ChangeItem(m_Item_BenYuan);
                m_ItemName.text = data.Name;
                m_Limit.gameObject.SetActive(false);
            }
        }
        if (m_Item_JieYuan != null)
        {
            var data = DataInstance<Tab_JieYuanBase>.Instance.GetDataById(m_Item_JieYuan.Id);
            if (data != null)
            {
                m_ItemCtrl_JieYuan.rootObj.SetActive(true);
                m_ItemCtrl_JieYuan.ChangeItem(m_Item_JieYuan, true, false);
                m_ItemName.text = data.Name;
                m_Limit.gameObject.SetActive(false);
            }
        }


        // The price always goes to the common group, and the rare group is hidden whatever the
        // entry holds.
        m_CommonObj.SetActive(true);
        m_CommonPriveLabel.text = m_DataItem.Price.ToString();

        m_RareObj.SetActive(false);
    }

    // 点击关注按钮
    public void CareBtnOnClick()
    {
        // Shows tip 3318 with the entry's cared count, so SetOtherSaleItemInfo must have run
        // first.
        MessageTipManager.ShowTips(3318, m_DataItem.CaredCount);
    }

    // 点击列表按钮是否显示Select
    public void SetSelectFalse()
    {
        // The activeSelf checks skip SetActive calls that would not change anything.
        if (m_IsSelect.activeSelf)
        {
            m_IsSelect.SetActive(false);
        }
    }

    public void SetSelectTrue()
    {
        if(!m_IsSelect.activeSelf)
        {
            m_IsSelect.SetActive(true);
        }
    }
    // 销毁

    public override void Dispose()
    {
        // Only the references are cleared; the scene objects they point to are left as they are.
        m_ItemCtrl_JieYuan = null;
        m_ItemCtrl_BenYuan = null;
        m_ItemCtrl = null;
        m_CareStarIcon = null;
        m_Limit = null;
        m_ItemName = null;
        m_RarePriceLabel = null;
        m_CommonPriveLabel = null;
        m_RareTitle = null;
        m_IsSelect = null;
        m_RareObj = null;
        m_CommonObj = null;
    }

}
