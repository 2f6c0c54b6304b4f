/*
 * Static helpers that fill the header widgets of equipment tooltips: icon, name, level
 * requirement, sect requirement, slot and strengthen level. Optional labels passed as null are
 * skipped, so each screen can show only some fields. A sect/job id is read in two parts: id / 10
 * is the sect and id % 10 is the stage. IsFitMenPai and GetChangJobLvl use that split. Two static
 * lists are shared by every caller.
 */
using UnityEngine;
using System.Collections.Generic;
using Games.Item;
using Shark;

using ixlavo.hotfix;

/// <summary>
/// 装备使用工具（临时存放）
/// </summary>
public class EquipUtils
{
    // 自己和对方的装备基础属性列表（防止在遍历时被改写值）
    public static List<int> MyBaseAttrList = new List<int>();
    public static List<int> OtherBaseAttrList = new List<int>();

    /// <summary>
    /// Fills a divine-beast equipment slot. When the search result item vEquip is given, the item
    /// control is set from it; otherwise it is set from the table ID. A strengthen level of 0 or
    /// less clears the level label.
    /// </summary>
    public static void InitPetEquipBaseInfo(ShenShouItemCtrl vEquipItemCtrl, Tab_ShenShouEquipBase vShenShouTab, UILabel vEquipName, UILabel vEquipQHLvl, int nQHLvl, int nShenShouUnitId = -1, GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem vEquip=null)
    {
        if (null != vEquip)
        {
            vEquipItemCtrl.SetItem(vEquip);
        }
        else
        {
            vEquipItemCtrl.SetItem(vShenShouTab.ID);
        }
        vEquipName.text = vShenShouTab.Name;
        if (nQHLvl > 0)
        {
            vEquipQHLvl.text = "+" + nQHLvl;
        }
        else
        {
            vEquipQHLvl.text = string.Empty;
        }
    }

    /// <summary>
    /// Fills a standard equipment header from the item's common and equip tables. Lookups that do
    /// not match leave their label unchanged, except the slot label, which is cleared for
    /// components outside 0 to 10.
    /// </summary>
    public static void InitEquipBaseInfo(UIItemCtrl vEquipItemCtrl, CItem vEquipItem, UILabel vEquipName, UILabel vEquipCombatValue, UILabel vEquipCommonValue, UILabel vEquipLimitTitle, UILabel vEquipLimitValue, UILabel vEquipMenPai, UILabel vEquipComponent, UILabel vEquipQHLvl, int nQHLvl, GameObject vStarRoot, UILabel vQiangHuaLvl = null)
    {
        Tab_EquipAttr vEquipTab = vEquipItem.GetEquipAttrTab;
        Tab_CommonItem vCommonTab = vEquipItem.GetCommonItemTab;
        // An item with a guid of 0 or less takes its star count from the table, unless the table
        // gives -1.
        if (vEquipItem.ItemGuid <= 0 && vEquipItem.GetEquipAttrTab.StarCount != -1)
        {
            vEquipItem.StartCount = vEquipItem.GetEquipAttrTab.StarCount;
        }
        vEquipItemCtrl.ChangeItem(vEquipItem);

        if (vEquipItem.IsPlayerEquiped())
        {
            vEquipItemCtrl.SetEquiped(true);
        }

        // A requirement of -1 prefixes the name with a generic dictionary string; otherwise the
        // name is prefixed with the sect name and a dot.
        if (vCommonTab.MenPaiRequire == -1)
        {
            vEquipName.text = StrDictionary.GetSimpleString(1662180/*通用*/) + vCommonTab.Name;
        }
        else
        {
            Tab_ChangeJobBase gterTab = DataInstance<Tab_ChangeJobBase>.Instance.GetDataById(vCommonTab.MenPaiRequire);
            if (null != gterTab)
            {
                vEquipName.text = gterTab.MenPaiName + "·" + vCommonTab.Name;
            }
        }

        if (null != vEquipLimitValue) // 不是所有界面都支持等级
        {
            int myLvl = GameManager.gameManager.PlayerDataPool.AttrData.Level;
            // For example, at player level 40 with a requirement of 50, the text turns red and
            // gets the shortfall of 10 appended.
            if (myLvl >= vCommonTab.MinLevelRequire)
            {
                vEquipLimitValue.color = Utils.GetColorByString("ffffff");
                vEquipLimitValue.text = Utils.GetLvlString(vCommonTab.MinLevelRequire);
            }
            else
            {
                vEquipLimitValue.color = Utils.GetColorByString("ff0a0a");
                vEquipLimitValue.text = Utils.GetLvlString(vCommonTab.MinLevelRequire) + "(" + StrDictionary.GetSimpleString(1662181/*等级不足*/) + (vCommonTab.MinLevelRequire - myLvl) + ")";
            }
        }

        // 不是所有界面都支持门派
        if (null != vEquipMenPai)
        {
            int nMenPaiRequire = vCommonTab.MenPaiRequire;
            Tab_ChangeJobBase vMenPaiTab = DataInstance<Tab_ChangeJobBase>.Instance.GetDataById(nMenPaiRequire);
            if (null != vMenPaiTab)
            {
                // An id whose stage digit is outside 1 to 6 gets an empty stage string, so only
                // the sect name is shown.
                if (string.IsNullOrEmpty(GetChangJobLvl(nMenPaiRequire)))
                {
                    vEquipMenPai.text = vMenPaiTab.MenPaiName;
                }
                else
                {
                    vEquipMenPai.text = vMenPaiTab.MenPaiName + "(" + GetChangJobLvl(nMenPaiRequire) + ")";
                }

                if (false == IsFitMenPai(nMenPaiRequire))
                {
                    vEquipMenPai.color = Utils.GetColorByString("ff0a0a");
                }
                else
                {
                    vEquipMenPai.color = Utils.GetColorByString("e3d589");
                }
            }
            else
            {
                // With no matching sect row (for example a requirement of -1), the generic string
                // is shown instead.
                vEquipMenPai.text = StrDictionary.GetClientDictionaryString("#{1662180}");
            }
        }

        // 不是所有界面都支持部位
        if (null != vEquipComponent)
        {
            string component = string.Empty;
            switch (vEquipTab.Component)
            {
                case 0:
                    component = vEquipTab.JieLvl + StrDictionary.GetSimpleString(1662182/*头盔*/);
                    break;
                case 1:
                    component = vEquipTab.JieLvl + StrDictionary.GetSimpleString(1662183);
                    break;
                case 2:
                    component = vEquipTab.JieLvl + StrDictionary.GetSimpleString(1662184);
                    break;
                case 3:
                    component = vEquipTab.JieLvl + StrDictionary.GetSimpleString(1662185);
                    break;
                case 4:
                    component = vEquipTab.JieLvl + StrDictionary.GetSimpleString(1662186);
                    break;
                case 5:
                    component = vEquipTab.JieLvl + StrDictionary.GetSimpleString(1662187);
                    break;
                case 6:
                    component = vEquipTab.JieLvl + StrDictionary.GetSimpleString(1662188);
                    break;
                case 7:
                    component = vEquipTab.JieLvl + StrDictionary.GetSimpleString(1662189);
                    break;
                case 8:
                    component = vEquipTab.JieLvl + StrDictionary.GetSimpleString(1662190);
                    break;
                case 9:
                    component = vEquipTab.JieLvl + StrDictionary.GetSimpleString(1662190);
                    break;
                case 10:
                    component = vEquipTab.JieLvl + StrDictionary.GetSimpleString(1662191);
                    break;
            }
            vEquipComponent.text = component;
        }

        if (null != vEquipQHLvl)
        {
            // In the player's own tips, a strengthen level only shows for an item in the player's
            // equip pack. An item with a guid of 0 or less is marked as recommended rather than
            // equipped.
            if (GameManager.gameManager.OtherPlayerData.IsOtherTips == false)
            {
                // A component of -1 means the guid is not among the worn equipment, so the passed
                // level is dropped.
                if (GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipComponetByGuId(vEquipItem.ItemGuid) == -1) //不是我装备中的
                {
                    nQHLvl = 0;
                }


                if (vEquipItem.IsPlayerEquiped() && vEquipItem.ItemGuid > 0)
                {
                    vEquipItemCtrl.SetEquiped();
                }
                else if (vEquipItem.ItemGuid <= 0)
                {
                    vEquipItemCtrl.SetTuiJian();
                }
            }

            // For another player's tips, nQHLvl is used as passed in.
            if (nQHLvl > 0)
            {
                vEquipQHLvl.text = "+" + nQHLvl;
            }
            else
            {
                vEquipQHLvl.text = string.Empty;
            }
        }
    }

    // 角色是否满足穿戴某件装备的门派和转职等级要求
    public static bool IsFitMenPai(int nMenPaiRequire)
    {
        if (nMenPaiRequire == -1)
        {
            return true;
        }

        int nPlayerMenPai = GameManager.gameManager.PlayerDataPool.ChangeJobId;
        if (nPlayerMenPai / 10 == nMenPaiRequire / 10 && nPlayerMenPai >= nMenPaiRequire)
        {
            return true;
        }

        return false;
    }

    // 拷贝并判断有过有洗炼数据
    public static bool IsHaveXiLianAttr(List<int> vOldList, ref List<int> vNewList)
    {
        for (int i = 0; i < vOldList.Count; i++)
        {
            if (vOldList[i] > 0)
            {
                vNewList.Add(vOldList[i]);
            }
        }

        if (vNewList.Count == 0)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Maps the stage digit (id % 10) to a dictionary string. For example, 21 uses the string for
    /// stage 1, and 20 or 27 return an empty string.
    /// </summary>
    public static string GetChangJobLvl(int nChangJobId)
    {
        string strLevel = string.Empty;
        switch (nChangJobId % 10)
        {
            case 1:
                strLevel = StrDictionary.GetSimpleString(1662192);
                break;
            case 2:
                strLevel = StrDictionary.GetSimpleString(1662193);
                break;
            case 3:
                strLevel = StrDictionary.GetSimpleString(1662194);
                break;
            case 4:
                strLevel = StrDictionary.GetSimpleString(1662195);
                break;
            case 5:
                strLevel = StrDictionary.GetSimpleString(1662196);
                break;
            case 6:
                strLevel = StrDictionary.GetSimpleString(1662197);
                break;
        }
        return strLevel;
    }
}
