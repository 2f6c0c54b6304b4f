/*
 * Fills the two labels of an equipment tooltip for the equip table's RMBAttribute: the attribute
 * text, and a cap read from the Tab_RMBAttribute table. The level passed for the text is the
 * player's level for the player's own real items, the owner's level when showing another player's
 * item, and -1 otherwise. Awake must bind the labels before InitEquipExtinctAttr is called.
 */
using System.Collections.Generic;
using Games.Item;
using Games;
using Shark;

using ixlavo.hotfix;

/// <summary>
/// 装备湮灭属性
/// </summary>
public class ExtinctAttrTip : ComponentBase
{
    private UILabel m_AttrValue;
    private UILabel m_MaxValue;

	/// <summary>
	/// Set to a fixed 90 on each init and not changed here.
	/// </summary>
	public int ExtinctAttrHeight { get; set; }
	public float AddCombatPower { get; set; }
	
    private void InitInspector()
    {
        List<UILabel> lstLabel = this.GetAttrList().m_lstLabel;
        // Depends on the order of the inspector label list: index 0 is the value label and index 1
        // is the cap label.
        m_AttrValue = lstLabel[0];
        m_MaxValue = lstLabel[1];
    }

    public override void Awake()
    {
        InitInspector();
    }

    public void InitEquipExtinctAttr(CItem vEquipItem, ShowItem vShowEquip = null)
    {
        AddCombatPower = 0f;
        ExtinctAttrHeight = 90;
        int nMyLvl = -1;
        if (false == GameManager.gameManager.OtherPlayerData.IsOtherTips)
        {
            if (vEquipItem.ItemGuid > 0)
                nMyLvl = GameManager.gameManager.PlayerDataPool.AttrData.Level; //对自己装备显示是否满足等级 
            else
                nMyLvl = -1;
        }
        else
        {
            if (null != vShowEquip)
                nMyLvl = vShowEquip.OnwerLevel;
        }


        Tab_EquipAttr vEquipTab = vEquipItem.GetEquipAttrTab;
        // When RMBAttribute is -1, neither label is changed.
        if (vEquipTab.RMBAttribute != -1)
        {
            m_AttrValue.text = UIManager.GetAttrValueTxt(0, (EPropertyType)vEquipTab.RMBAttribute, nMyLvl);
            //湮灭上限
            int count = DataInstance<Tab_RMBAttribute>.Instance.GetData().Count;
            // Uses the row count as the row id, so a table with 5 rows reads id 5. If no row has
            // that id, the cap label is left unchanged.
            Tab_RMBAttribute rmbAttribute = DataInstance<Tab_RMBAttribute>.Instance.GetDataById(count);
            if (null != rmbAttribute)
            {
                int maxValue = 0;
                // Only attributes 28 and 29 pick a cap from ParamList index 0 or 1, and any other
                // attribute shows a cap of 0.
                if (vEquipTab.RMBAttribute == 28)
                {
                    maxValue = rmbAttribute.ParamList[0];
                }
                else if (vEquipTab.RMBAttribute == 29)
                {
                    maxValue = rmbAttribute.ParamList[1];
                }
                m_MaxValue.text = StrDictionary.GetSimpleString(1662198/*灵元吸收上限：*/) + maxValue + "]";
                // The first child of the cap label is shown only for component 3.
                if (vEquipItem.GetEquipAttrTab.Component == 3)
                {
                    m_MaxValue.transform.GetChild(0).gameObject.SetActive(true);
                }
                else
                {
                    m_MaxValue.transform.GetChild(0).gameObject.SetActive(false);
                }
            }
        }
    }
}
