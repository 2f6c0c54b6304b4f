/*
 * Drives one row of an exchange shop: InitItem binds widgets, stores the table row and shows the
 * reward item, its name with a tier suffix, the cost item and amount, and how the row's score
 * compares with what is equipped in the same slot. The disabled buy button shows when the player's
 * level is below the row's limit or the pack holds too few cost items. The exchange button repeats
 * these checks in JugleEchange before sending a request with the row id, and OnEChangeSuccess
 * rechecks the pack afterwards. Awake does nothing, so InitItem has to be called before the other
 * members.
 */
using System;
using System.Collections.Generic;
using Games.Item;
using Shark;
using ixlavo.hotfix;
using UnityEngine;

public class shopInfo : ComponentBase
{
    UILabel m_EquipName;
    UILabel m_CostNum;
    UILabel EquipJifenTips;

    GameObject m_BuyBtn;
    GameObject m_noBuyBtn;
    GameObject m_Start;
    UIItemCtrl m_ItemIcon;
    UIItemCtrl m_CostIcon;

    /// <summary>
    /// Row ID set by InitItem; the table row is looked up again with it when exchanging.
    /// </summary>
    int ShopIndex;
    public Tab_CopySceneShop ShopInfo { get; set; }
    GameObject m_Tisheng;
    GameObject m_bIsReduce;
    private int CostItemId;

    /// <summary>
    /// Indexed by the row's JieLvl, 0 to 14; each entry becomes a dictionary key written as
    /// "#{...}".
    /// </summary>
    string[] Jie;

    #region Default function

    private void InitVariables()
    {
        CostItemId = 105500001;
        Jie = new string[]
        {
            "1667064",
            "1667064",
            "1667065",
            "1667066",
            "1667067",
            "1667068",
            "1667069",
            "1667070",
            "1667071",
            "1667072",
            "1667073",
            "1667074",
            "1667075",
            "1667076",
            "1667077"
        };
        ShopInfo = null;
    }

    public override void Awake()
    {
    }

    /// <summary>
    /// Binds widgets by list position: game objects 0 buy, 1 disabled buy, 2 m_Start, 3 item icon,
    /// 4 cost icon, 5 shown for a higher score, 6 shown for a lower score; 7 and 8 are the quality
    /// effect and title shared by both icons. Labels 0 to 2 are name, cost and tips.
    /// </summary>
    void InitInspector()
    {
        InitVariables();

        AttributeList attributeList = rootTransform.GetComponent<AttributeList>();
        List<GameObject> lstGameObj = attributeList.m_lstGameObj;
        m_ItemIcon = CheckAndAddComp<UIItemCtrl>(lstGameObj[3]);
        m_ItemIcon.SetQualityEffect(lstGameObj[7]);
        m_ItemIcon.SetItemTitle(lstGameObj[8]);
        m_ItemIcon.rootObj.GetComponent<UIButton>().onClick.Clear();
        m_ItemIcon.rootObj.GetComponent<UIButton>()
            .onClick.Add(new EventDelegate(m_ItemIcon.BtnOnClick));

        m_CostIcon = CheckAndAddComp<UIItemCtrl>(lstGameObj[4]);
        m_CostIcon.SetQualityEffect(lstGameObj[7]);
        m_CostIcon.SetItemTitle(lstGameObj[8]);
        m_CostIcon.rootObj.GetComponent<UIButton>().onClick.Clear();
        m_CostIcon.rootObj.GetComponent<UIButton>()
            .onClick.Add(new EventDelegate(m_CostIcon.BtnOnClick));

        m_BuyBtn = lstGameObj[0];
        m_noBuyBtn = lstGameObj[1];
        m_Start = lstGameObj[2];

        m_Tisheng = lstGameObj[5];
        m_bIsReduce = lstGameObj[6];

        List<UILabel> lstUILabel = attributeList.m_lstLabel;
        m_EquipName = lstUILabel[0];
        m_CostNum = lstUILabel[1];
        EquipJifenTips = lstUILabel[2];
        attributeList.m_lstUIButton[0].onClick.Add(new EventDelegate(echangeBtn));
    }

    /// <summary>
    /// Removes handlers from button 0 and drops the widget references.
    /// </summary>
    public override void Dispose()
    {
        AttributeList attributeList = rootObj.GetComponent<AttributeList>();
        for (int i = 0; i < 1; i++)
        {
            Utils.RemoveButtonOnClickEnvent(attributeList.m_lstUIButton[i]);
        }

        m_ItemIcon = null;
        m_CostIcon = null;

        m_BuyBtn = null;
        m_noBuyBtn = null;
        m_Start = null;

        m_ItemIcon = null;
        m_CostIcon = null;

        m_Tisheng = null;
        m_bIsReduce = null;

        m_EquipName = null;
        m_CostNum = null;
        EquipJifenTips = null;
    }

    /// <summary>
    /// Sends the exchange request only when JugleEchange passes; otherwise nothing happens.
    /// </summary>
    public void echangeBtn()
    {
        if (JugleEchange())
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.CG_CSShopExchange_Ask ask =
                new GC_DispatchEventList.GC_SearchFriend_Ret.CG_CSShopExchange_Ask();
            ask.Index = ShopIndex;
            NetworkSystem.Instance.SendMessage(ask);
        }
    }

    /// <summary>
    /// False when the row or its reward item row is missing, the player's level is below
    /// LevelLimit, or the pack holds fewer cost items than ConsumNum. LevelLimit comes from
    /// ShopInfo and the rest from the lookup by ShopIndex; InitItem sets both from the same row.
    /// </summary>
    public bool JugleEchange()
    {
        var idx = DataInstance<Tab_CopySceneShop>.Instance.GetDataById(ShopIndex);
        if (idx == null)
        {
            return false;
        }

        var itemInfo = DataInstance<Tab_CommonItem>.Instance.GetDataById(idx.AwardItemId);
        if (itemInfo == null)
        {
            return false;
        }

        var Level = GameManager.gameManager.PlayerDataPool.AttrData.Level;
        if (ShopInfo.LevelLimit > Level)
        {
            return false;
        }

        if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(idx.ConsumItemId) < idx.ConsumNum)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Marks a shortfall after an exchange: red cost text and the disabled button. With enough
    /// items left it changes neither.
    /// </summary>
    public void OnEChangeSuccess()
    {
        var idx = DataInstance<Tab_CopySceneShop>.Instance.GetDataById(ShopIndex);
        if (idx == null)
        {
            return;
        }

        if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(idx.ConsumItemId) < idx.ConsumNum)
        {
            m_CostNum.color = Utils.GetColorByString("FF3E3E");
            m_noBuyBtn.SetActive(true);
        }

        m_CostNum.text = idx.ConsumNum.ToString();
    }

    #endregion

    public void InitItem(Tab_CopySceneShop vShop)
    {
        InitInspector();
        ShopIndex = vShop.ID;
        ShopInfo = vShop;
        // m_Start stays only when the reward id divided by 10,000,000 is 11, e.g. 110012345; it is
        // hidden here but never shown.
        if ((vShop.AwardItemId / 10000000) != 11)
        {
            m_Start.SetActive(false);
        }

        CItem Item = new CItem();
        Item.ItemId = vShop.AwardItemId;
        Item.BindFlag = vShop.IsBind;
        // Without the reward item row, the method stops before the score, name, icons and cost are
        // filled.
        var itemExcel = DataInstance<Tab_CommonItem>.Instance.GetDataById(vShop.AwardItemId);
        if (itemExcel == null)
        {
            return;
        }

        int needComponentId = vShop.Component;
        CItem oldEquip = GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipedItemByComponent(needComponentId);
        long oldEquipScore = 0;
        long newEquipScore = vShop.Score;

        // With nothing equipped the old score stays 0, so any positive row score shows the
        // higher-score marker.
        if (oldEquip == null)
        {
            EquipJifenTips.text = Utils.GetClientDictionaryString_WithNameSex("#{97002}");
        }
        else
        {
            EquipJifenTips.text =
                Utils.GetClientDictionaryString_WithNameSex("#{97003}", oldEquip.GetCombatValue());
            oldEquipScore = oldEquip.GetCombatValue();
        }

        if (oldEquipScore < newEquipScore)
        {
            m_Tisheng.SetActive(true);
            m_bIsReduce.SetActive(false);
        }
        else if (oldEquipScore == newEquipScore)
        {
            m_Tisheng.SetActive(false);
            m_bIsReduce.SetActive(false);
        }
        else
        {
            m_Tisheng.SetActive(false);
            m_bIsReduce.SetActive(true);
        }

        // The range check keeps the index inside the 15 entries of Jie; other tiers leave the name
        // label unchanged.
        if (vShop.JieLvl >= 0
            && vShop.JieLvl <= 14)
        {
            m_EquipName.text = itemExcel.Name + "·" + StrDictionary.GetClientDictionaryString("#{" + Jie[vShop.JieLvl]
                                                                                              + "}");
        }

        m_ItemIcon.ChangeItem(Item);
        m_ItemIcon.m_ShowGetPath = false;
        var costItem = new CItem();
        costItem.ItemId = vShop.ConsumItemId;
        var Level = GameManager.gameManager.PlayerDataPool.AttrData.Level;
        m_CostIcon.ChangeItem(costItem);
        var itemCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(vShop.ConsumItemId);
        // A level shortfall also replaces the tips text set above with message 97004 and the
        // required level.
        if (vShop.LevelLimit > Level)
        {
            m_noBuyBtn.SetActive(true);
            EquipJifenTips.text = Utils.GetClientDictionaryString_WithNameSex("#{97004}", vShop.LevelLimit);
        }
        else
        {
            m_noBuyBtn.SetActive(false);
        }

        // This runs after the level branch, which may hide the disabled button; here it can only
        // be shown, so either failed check leaves it visible.
        if (itemCount < vShop.ConsumNum)
        {
            m_CostNum.color = Utils.GetColorByString("FF3E3E");
            m_noBuyBtn.SetActive(true);
        }

        m_CostNum.text = vShop.ConsumNum.ToString();
    }
}
