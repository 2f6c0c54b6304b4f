/*
 * Builds the attribute rows of an equipment tooltip. Base attributes come from the item's
 * Tab_EquipAttr row and are scaled by the Tab_EquipFuLingLevelUp row for the item's component and
 * ghost level. Extra attributes come from the Tab_EquipFuLingAttr rows of that component that are
 * unlocked at that level, summed per attribute id. InitEquipGhostAttr reads the level from the
 * local player's data, and InitEquipGhost_Other reads it from a ShowItem's GhostUnit. Both fill
 * pre-built child rows under m_AttrRoot, hide the rows left over, and move m_Line below the last
 * shown row. Awake must bind the two objects before either Init method runs.
 */
using System.Collections.Generic;
using Games.Item;
using Games;
using Shark;
using UnityEngine;

using ixlavo.hotfix;

/// <summary>
/// 装备独特属性
/// </summary>
public class EquipGhostAttrTip : ComponentBase
{
    /// <summary>
    /// Parent of the pre-built row objects; its child count caps how many attributes can be shown,
    /// so any entries beyond it are dropped.
    /// </summary>
    private GameObject m_AttrRoot;
    /// <summary>
    /// Separator that is moved to y = -BaseAttrHeight after the rows are filled.
    /// </summary>
    private GameObject m_Line;

    /// <summary>
    /// One row to display. Type 0 rows are scaled by ghost level and drawn white, and Type 1 rows
    /// show their summed value in green.
    /// </summary>
    private class AttrUnit
    {
        public int AttrId { get; set; }
        public int AttrValue { get; set; }
        public int Type { get; set; }   // 0.基础属性  1.附加属性
        public int Component { get; set; } //部件类型
    }
	public int BaseAttrHeight { get; set; }
	/// <summary>
	/// Reset to 0 on each Init call and not added to in this class.
	/// </summary>
	public float BaseCombatPower { get; set; }
	/// <summary>
	/// Running total of combat power for every row shown, reset at the start of each Init call.
	/// </summary>
	public float AddCombatPower { get; set; }
	
    private void InitInspector()
    {
        AttributeList obj = this.GetAttrList();
        List<GameObject> lstStar = obj.m_lstGameObj;
        List<UISprite> lstIcon = obj.m_lstSprite;
        List<UILabel> lstTxt = obj.m_lstLabel;

        // Both objects depend on the order of the inspector list: index 0 is the row root and
        // index 1 is the separator line.
        m_AttrRoot = lstStar[0];
        m_Line = lstStar[1];
    }

    public override void Awake()
    {
        InitInspector();
    }

    /// <summary>
    /// Fills the tooltip from the player's own item, using the item's component from its equip
    /// table.
    /// </summary>
    public void InitEquipGhostAttr(CItem vItem)
    {
        BaseCombatPower = 0f;
        AddCombatPower = 0f;
        // Height starts at 40 and grows by 25 per shown row, so 3 attributes give 40 + 75 = 115
        // and the line sits at y = -115.
        BaseAttrHeight = 40;
        List<AttrUnit> lstAttr = this.GetGhostAttrList(vItem.ItemId, vItem.GetEquipAttrTab.Component);
        for (int i = 0; i < m_AttrRoot.transform.childCount; i++)
        {
            Transform child = m_AttrRoot.transform.GetChild(i);
            // Children are reused by index: row i shows lstAttr[i], and the children past the list
            // length are hidden, so rows from an earlier item do not linger.
            if (i < lstAttr.Count)
            {
                child.gameObject.SetActive(true);
                SetAttrLabel(child, lstAttr[i]);
                BaseAttrHeight += 25;
            }
            else
            {
                child.gameObject.SetActive(false);
            }
        }

        m_Line.transform.localPosition = new Vector3(0, -BaseAttrHeight, 0);
    }

    /// <summary>
    /// Same layout pass as InitEquipGhostAttr, but every value comes from the ShowItem, so it works
    /// for an item that is not in the local player's data.
    /// </summary>
    public void InitEquipGhost_Other(ShowItem vItem)
    {
        BaseCombatPower = 0f;
        AddCombatPower = 0f;
        BaseAttrHeight = 40;
        List<AttrUnit> lstAttr = this.GetGhostAttrList_Other(vItem);
        for (int i = 0; i < m_AttrRoot.transform.childCount; i++)
        {
            Transform child = m_AttrRoot.transform.GetChild(i);
            if (i < lstAttr.Count)
            {
                child.gameObject.SetActive(true);
                SetAttrLabel_Other(child, lstAttr[i], vItem);
                BaseAttrHeight += 25;
            }
            else
            {
                child.gameObject.SetActive(false);
            }
        }

        m_Line.transform.localPosition = new Vector3(0, -BaseAttrHeight, 0);
    }

    /// <summary>
    /// Mirror of SetAttrLabel that takes the ghost level from vItem.GhostUnit.Level.
    /// </summary>
    private void SetAttrLabel_Other(Transform vChild, AttrUnit vAttr, ShowItem vItem)
    {
        UILabel lblAttr = vChild.Find("AttrName").GetComponent<UILabel>();
        UILabel lblValue = vChild.Find("AttrValue").GetComponent<UILabel>();
        // A base row is scaled by the level-up table, while an extra row is shown as already
        // summed by GetExAttrList_Other.
        if (vAttr.Type == 0)
        {
            int ghostLevel = vItem.GhostUnit.Level;
            // The table key packs the component and level together, so component 3 at level 7
            // looks up id 30007.
            int nKey = vAttr.Component * 10000 + ghostLevel;
            Tab_EquipFuLingLevelUp lvlupTab = DataInstance<Tab_EquipFuLingLevelUp>.Instance.GetDataById(nKey);
            if (null == lvlupTab)
            {
                // With no level-up row, the labels keep whatever they held before and no combat
                // power is added, but the caller still keeps the row active and counts its height.
                return;
            }
            lblAttr.text = StrDictionary.GetClientDictionaryString("#{" + vAttr.AttrId + "}") + "：";
            // The level-up value is read as a ratio over 10000. For example, base 500 with table
            // value 12000 gives 500 * 12000 / 10000 = 600, truncated toward zero.
            int attrValue = (int)(((float)vAttr.AttrValue) * ((float)lvlupTab.AttrValue) / 10000);
            lblValue.text = "+" + UIManager.GetAttrValueTxt(attrValue,(EPropertyType)vAttr.AttrId);
            AddCombatPower += MyUtility.CalcCombatPowerByAdd(attrValue, vAttr.AttrId);

            lblAttr.color = Utils.GetColorByString("ffffff");
            lblValue.color = Utils.GetColorByString("ffffff");
            return;
        }

        lblAttr.text = StrDictionary.GetClientDictionaryString("#{" + vAttr.AttrId + "}");
        lblValue.text = "+" + UIManager.GetAttrValueTxt(vAttr.AttrValue,(EPropertyType)vAttr.AttrId);
        AddCombatPower += MyUtility.CalcCombatPowerByAdd(vAttr.AttrValue, vAttr.AttrId);
        lblAttr.color = Utils.GetColorByString("10FF00");
        lblValue.color = Utils.GetColorByString("10FF00");
        return;
    }

    /// <summary>
    /// Writes one row's name, value and colour, and adds the row's combat power to AddCombatPower.
    /// The base branch uses the player's ghost level for the attribute's component.
    /// </summary>
    private void SetAttrLabel(Transform vChild, AttrUnit vAttr)
    {
        UILabel lblAttr = vChild.Find("AttrName").GetComponent<UILabel>();
        UILabel lblValue = vChild.Find("AttrValue").GetComponent<UILabel>();
        if (vAttr.Type == 0)
        {
            int ghostLevel = GameManager.gameManager.PlayerDataPool.EquipGhostData.GetGhostLevelByComponent(vAttr.Component);
            int nKey = vAttr.Component * 10000 + ghostLevel;
            Tab_EquipFuLingLevelUp lvlupTab = DataInstance<Tab_EquipFuLingLevelUp>.Instance.GetDataById(nKey);
            if (null == lvlupTab)
            {
                return;
            }
            // Base rows get a full-width colon after the name, and extra rows do not.
            lblAttr.text = StrDictionary.GetClientDictionaryString("#{" + vAttr.AttrId + "}") + "：";
            int attrValue = (int)(((float)vAttr.AttrValue) * ((float)lvlupTab.AttrValue) / 10000);
            lblValue.text = "+" + UIManager.GetAttrValueTxt(attrValue, (EPropertyType)vAttr.AttrId);
            AddCombatPower += MyUtility.CalcCombatPowerByAdd(attrValue, vAttr.AttrId);

            lblAttr.color = Utils.GetColorByString("ffffff");
            lblValue.color = Utils.GetColorByString("ffffff");
            return;
        }

        lblAttr.text = StrDictionary.GetClientDictionaryString("#{" + vAttr.AttrId + "}");
        lblValue.text = "+" + UIManager.GetAttrValueTxt(vAttr.AttrValue, (EPropertyType)vAttr.AttrId);
        AddCombatPower += MyUtility.CalcCombatPowerByAdd(vAttr.AttrValue, vAttr.AttrId);
        lblAttr.color = Utils.GetColorByString("10FF00");
        lblValue.color = Utils.GetColorByString("10FF00");
        return;
    }
    
    /// <summary>
    /// Same list as GetGhostAttrList, but it reads the item id and component from vItem.Equip.
    /// </summary>
    private List<AttrUnit> GetGhostAttrList_Other(ShowItem vItem)
    {
        List<AttrUnit> lstAttr = new List<AttrUnit>();
        Tab_EquipAttr vEquipTab = DataInstance<Tab_EquipAttr>.Instance.GetDataById(vItem.Equip.ItemId);
        if (null == vEquipTab)
        {
            return null;
        }
        if (vEquipTab.Attribute0ID != -1)
        {
            AttrUnit attr0 = new AttrUnit();
            attr0.AttrId = vEquipTab.Attribute0ID;
            attr0.AttrValue = vEquipTab.Attribute0Value;
            attr0.Type = 0;
            attr0.Component = vItem.Equip.GetEquipAttrTab.Component;
            lstAttr.Add(attr0);
        }
        if (vEquipTab.Attribute1ID != -1)
        {
            AttrUnit attr1 = new AttrUnit();
            attr1.AttrId = vEquipTab.Attribute1ID;
            attr1.AttrValue = vEquipTab.Attribute1Value;
            attr1.Type = 0;
            attr1.Component = vItem.Equip.GetEquipAttrTab.Component;
            lstAttr.Add(attr1);
        }
        if (vEquipTab.Attribute2ID != -1)
        {
            AttrUnit attr2 = new AttrUnit();
            attr2.AttrId = vEquipTab.Attribute2ID;
            attr2.AttrValue = vEquipTab.Attribute2Value;
            attr2.Type = 0;
            attr2.Component = vItem.Equip.GetEquipAttrTab.Component;
            lstAttr.Add(attr2);
        }
        if (vEquipTab.Attribute3ID != -1)
        {
            AttrUnit attr3 = new AttrUnit();
            attr3.AttrId = vEquipTab.Attribute3ID;
            attr3.AttrValue = vEquipTab.Attribute3Value;
            attr3.Type = 0;
            attr3.Component = vItem.Equip.GetEquipAttrTab.Component;
            lstAttr.Add(attr3);
        }

        List<AttrUnit> lstExAttr = GetExAttrList_Other(vItem);
        lstAttr.AddRange(lstExAttr);
        return lstAttr;
    }

    /// <summary>
    /// Collects up to four base attributes, skipping any slot whose id is -1, and then appends the
    /// merged extra attributes. The base attributes keep their table slot order.
    /// </summary>
    private List<AttrUnit> GetGhostAttrList(int nItemId, int nComponent)
    {
        List<AttrUnit> lstAttr = new List<AttrUnit>();
        Tab_EquipAttr vEquipTab = DataInstance<Tab_EquipAttr>.Instance.GetDataById(nItemId);
        if (null == vEquipTab)
        {
            return null;
        }
        if (vEquipTab.Attribute0ID != -1)
        {
            AttrUnit attr0 = new AttrUnit();
            attr0.AttrId = vEquipTab.Attribute0ID;
            attr0.AttrValue = vEquipTab.Attribute0Value;
            attr0.Type = 0;
            attr0.Component = nComponent;
            lstAttr.Add(attr0);
        }
        if (vEquipTab.Attribute1ID != -1)
        {
            AttrUnit attr1 = new AttrUnit();
            attr1.AttrId = vEquipTab.Attribute1ID;
            attr1.AttrValue = vEquipTab.Attribute1Value;
            attr1.Type = 0;
            attr1.Component = nComponent;
            lstAttr.Add(attr1);
        }
        if (vEquipTab.Attribute2ID != -1)
        {
            AttrUnit attr2 = new AttrUnit();
            attr2.AttrId = vEquipTab.Attribute2ID;
            attr2.AttrValue = vEquipTab.Attribute2Value;
            attr2.Type = 0;
            attr2.Component = nComponent;
            lstAttr.Add(attr2);
        }
        if (vEquipTab.Attribute3ID != -1)
        {
            AttrUnit attr3 = new AttrUnit();
            attr3.AttrId = vEquipTab.Attribute3ID;
            attr3.AttrValue = vEquipTab.Attribute3Value;
            attr3.Type = 0;
            attr3.Component = nComponent;
            lstAttr.Add(attr3);
        }

        List<AttrUnit> lstExAttr = GetExAttrList(nComponent);
        lstAttr.AddRange(lstExAttr);
        return lstAttr;
    }

    /// <summary>
    /// Same merge as GetExAttrList, but the unlock test uses vItem.GhostUnit.Level instead of the
    /// player's stored level.
    /// </summary>
    private List<AttrUnit> GetExAttrList_Other(ShowItem vItem)
    {
        List<AttrUnit> lstAttr = new List<AttrUnit>();
        Dictionary<int, int> dicTemp = new Dictionary<int, int>();  //去除重复属性

        // Candidate extra rows for the item's component, sorted by table ID.
        List<Tab_EquipFuLingAttr> lstExAttr = GetGhostAttrList(vItem.Equip.GetEquipAttrTab.Component);
        for(int i = 0; i < lstExAttr.Count; i++)
        {
            Tab_EquipFuLingAttr tab = lstExAttr[i];
            if (vItem.GhostUnit.Level >= tab.UnlockLevel)
            {
                if (dicTemp.ContainsKey(tab.AttrId))
                {
                    dicTemp[tab.AttrId] += tab.AttrValue;
                }
                else
                {
                    dicTemp.Add(tab.AttrId, tab.AttrValue);
                }
            }
        }

        var eDicTemp = dicTemp.GetEnumerator();
        while(eDicTemp.MoveNext())
        {
            AttrUnit unit = new AttrUnit();
            unit.AttrId = eDicTemp.Current.Key;
            unit.AttrValue = eDicTemp.Current.Value;
            unit.Type = 1;
            unit.Component = vItem.Equip.GetEquipAttrTab.Component;
            lstAttr.Add(unit);
        }
        return lstAttr;
    }

    /// <summary>
    /// Sums the unlocked extra attributes by id. For example, two unlocked rows with AttrId 5 and
    /// values 10 and 20 become one unit with value 30. A row is unlocked when the ghost level is at
    /// or above its UnlockLevel.
    /// </summary>
    private List<AttrUnit> GetExAttrList(int nComponent)
    {
        List<AttrUnit> lstAttr = new List<AttrUnit>();
        Dictionary<int, int> dicTemp = new Dictionary<int, int>();  //去除重复属性

        List<Tab_EquipFuLingAttr> lstExAttr = GetGhostAttrList(nComponent);
        int ghostLevel = GameManager.gameManager.PlayerDataPool.EquipGhostData.GetGhostLevelByComponent(nComponent);
        for (int i = 0; i < lstExAttr.Count; i++)
        {
            Tab_EquipFuLingAttr tab = lstExAttr[i];
            if (ghostLevel >= tab.UnlockLevel)
            {
                if (dicTemp.ContainsKey(tab.AttrId))
                {
                    dicTemp[tab.AttrId] += tab.AttrValue;
                }
                else
                {
                    dicTemp.Add(tab.AttrId, tab.AttrValue);
                }
            }
        }

        // Output order follows the dictionary's enumeration order, not the table order.
        var eDicTemp = dicTemp.GetEnumerator();
        while(eDicTemp.MoveNext())
        {
            AttrUnit unit = new AttrUnit();
            unit.AttrId = eDicTemp.Current.Key;
            unit.AttrValue = eDicTemp.Current.Value;
            unit.Type = 1;
            unit.Component = nComponent;
            lstAttr.Add(unit);
        }
        return lstAttr;
    }

    /// <summary>
    /// Scans every Tab_EquipFuLingAttr row and keeps those of the given component, sorted by
    /// ascending ID. An unknown component yields an empty list.
    /// </summary>
    private List<Tab_EquipFuLingAttr> GetGhostAttrList(int nComponent)
    {
        List<Tab_EquipFuLingAttr> lstExAttr = new List<Tab_EquipFuLingAttr>();
        var eDic = DataInstance<Tab_EquipFuLingAttr>.Instance.GetData().GetEnumerator();
        while (eDic.MoveNext())
        {
            Tab_EquipFuLingAttr tab = eDic.Current.Value;
            if (tab.Component == nComponent)
            {
                lstExAttr.Add(tab);
            }
        }

        // The enumerator is disposed by hand because it is consumed with a while loop rather than
        // foreach.
        eDic.Dispose();

        lstExAttr.Sort((left, right) =>
        {
            // The subtraction gives a negative, zero or positive result, which sorts by ascending
            // ID.
            return left.ID - right.ID;
        }
        );

        return lstExAttr;
    }
}
