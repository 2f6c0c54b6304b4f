/*
 * Measures how many worn equipment pieces reach each quality-and-star goal, and totals the combat
 * power of that equipment. The constructor keeps rows whose UseLogic is eSUL_Equip, sorted with
 * AnalyzeSortCompare. GetCurRate and GetCombatPower both start from the equip pack list, keep only
 * items whose slot lies between Head and Hand inclusive, and sort them by quality. GetCurRate then
 * counts, for each goal row, the items that meet that row's quality (ParamList[0]) and star
 * (ParamList[1]) minimums, and stops at the first row not yet met.
 */
using System.Collections.Generic;
using System;
using Games.Item;
using Shark;

/// <summary>
/// 当前装备强化度
/// </summary>
public class AnalyzeLogicEquip : AnalyzeLogic
{
    public AnalyzeLogicEquip()
    {
        IsFull = false;
        DataList = new List<Tab_StrengthenBase>();
        foreach (var obj in DataInstance<Tab_StrengthenBase>.Instance.GetData())
        {
            var data = obj.Value;
            if (data.UseLogic == (int)eStrengthenUseLogic.eSUL_Equip)
            {
                DataList.Add(data);
            }
        }

        if (DataList.Count > 0)
        {
            AnalyzeSortCompare compare = new AnalyzeSortCompare();
            DataList.Sort(compare);
            Name = StrDictionary.GetClientDictionaryString("#{1669029}");
            Icon = DataList[0].Icon;
        }
    }
    public override string GetCurRate()
    {
        base.GetCurRate();
        List<CItem> equipList = GameManager.gameManager.PlayerDataPool.EquipPack.GetList();
        // 去掉坐骑
        List<CItem> newEquipList = new List<CItem>();
        // The slot is looked up from the item GUID, and items whose slot number falls outside Head
        // to Hand inclusive are dropped.
        for (int i = 0; i < equipList.Count; i++)
        {
            int nPosId = GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipComponetByGuId(equipList[i].ItemGuid);
            if (nPosId >= ((int)eEquipComponetType.Head) && nPosId <= (int)(eEquipComponetType.Hand))
            {
                newEquipList.Add(equipList[i]);
            }
        }

        AnalyzeEquipCompare compare = new AnalyzeEquipCompare();
        newEquipList.Sort(compare);

        int j = 0;
        // CurRate is overwritten on every pass, so after the loop it holds the count for the row
        // being shown, whether the loop broke or ran to the end.
        for (; j < DataList.Count; j++)
        {
            var data = DataList[j];
            int nCount = GetEquipCount(newEquipList, data);
            CurRate = nCount;

            CurStrengthenBaseData = data;

            if (data.GoalNum > nCount)
            {
                break;
            }
        }

        string result = "[43596b]";
        // When all rows are met, the last row is shown and IsFull is set. The two branches build
        // the same goal text and differ only in the markup prefix before the (count/goal) suffix.
        if (j == DataList.Count)
        {
            IsFull = true;
            CurStrengthenBaseData = DataList[j - 1];
            string str = StrDictionary.GetClientDictionaryString("#{110000}",
                        "[1851a6]" + CurStrengthenBaseData.GoalNum + "件" + GetColorName(CurStrengthenBaseData.ParamList[0]) + CurStrengthenBaseData.ParamList[1] + "星[43596b]");
            result += str;
            result += "  [00c200](" + CurRate + "/" + CurStrengthenBaseData.GoalNum + ")";
        }
        else
        {
            string str = StrDictionary.GetClientDictionaryString("#{110000}",
                        "[1851a6]" + CurStrengthenBaseData.GoalNum + "件" + GetColorName(CurStrengthenBaseData.ParamList[0]) + CurStrengthenBaseData.ParamList[1] + "星[43596b]");
            result += str;
            result += "  [43596b](" + CurRate + "/" + CurStrengthenBaseData.GoalNum + ")";
        }

        return result;
    }
    public override int GetCombatPower()
    {
        base.GetCombatPower();

        float curPower = 0;
        List<CItem> equipList = GameManager.gameManager.PlayerDataPool.EquipPack.GetList();
        // 去掉坐骑
        List<CItem> newEquipList = new List<CItem>();
        for (int i = 0; i < equipList.Count; i++)
        {
            // Uses the same slot filter as GetCurRate, so both methods look at the same set of
            // items.
            int nPosId = GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipComponetByGuId(equipList[i].ItemGuid);
            if (nPosId >= ((int)eEquipComponetType.Head) && nPosId <= (int)(eEquipComponetType.Hand))
            {
                newEquipList.Add(equipList[i]);
            }
        }

        AnalyzeEquipCompare compare = new AnalyzeEquipCompare();
        newEquipList.Sort(compare);

        for (int j = 0; j < newEquipList.Count; j++)
        {
            float sum = 0;
            // 计算基础属性战斗力
            CItem item = newEquipList[j];
            Tab_EquipAttr tabEquipAttr = item.GetEquipAttrTab;
            if (null != tabEquipAttr)
            {
                // Reads up to four fixed attribute slots from the equip attribute table, and skips
                // any slot whose ID is -1.
                for (int i = 0; i < 4; i++)
                {
                    int nAttrId = -1;
                    int nAttrValue = -1;
                    switch (i)
                    {
                        case 0:
                            nAttrId = tabEquipAttr.Attribute0ID;
                            nAttrValue = tabEquipAttr.Attribute0Value;
                            break;
                        case 1:
                            nAttrId = tabEquipAttr.Attribute1ID;
                            nAttrValue = tabEquipAttr.Attribute1Value;
                            break;
                        case 2:
                            nAttrId = tabEquipAttr.Attribute2ID;
                            nAttrValue = tabEquipAttr.Attribute2Value;
                            break;
                        case 3:
                            nAttrId = tabEquipAttr.Attribute3ID;
                            nAttrValue = tabEquipAttr.Attribute3Value;
                            break;
                    }

                    if (nAttrId != -1)
                    {
                        sum += MyUtility.CalcCombatPowerByAdd(nAttrValue, nAttrId);
                    }
                }

                // Each artifact attribute entry packs value and ID as value * 100 + id. For
                // example, 12345 gives a value of 123 and an ID of 45.
                if (null != item.ArtifactAttrList && item.ArtifactAttrList.Count > 0)
                {
                    for (int i = 0; i < item.ArtifactAttrList.Count; i++)
                    {
                        sum += MyUtility.CalcCombatPowerByAdd((int)(item.ArtifactAttrList[i] / 100), (int)(item.ArtifactAttrList[i] % 100));
                    }
                }

                // Each item's sum is truncated to int before it is added, so fractional power is
                // dropped item by item.
                curPower += (int)(sum);
            }
        }

        return (int)(curPower);
    }
    public override bool IsDone()
    {
        return base.IsDone();
    }
    private int GetEquipCount(List<CItem> vEquipList, Tab_StrengthenBase vTargetData)
    {
        int nCount = 0;
        // An item counts only when both its quality and its star count reach the row's minimums.
        // Example: for ParamList [4, 3], an item of quality 5 with 3 stars counts, but one of
        // quality 4 with 2 stars does not.
        for (int i = 0; i < vEquipList.Count; i++)
        {
            CItem item = vEquipList[i];
            if (vTargetData.ParamList[0] <= item.GetQuality() && vTargetData.ParamList[1] <= item.StartCount)
            {
                nCount++;
            }
        }

        return nCount;
    }
    private string GetColorName(int nQuality)
    {
        // Qualities 1 to 6 map to fixed dictionary names, and any other value gives an empty
        // string.
        switch (nQuality)
        {
            case 1:
                return StrDictionary.GetClientDictionaryString("#{1672006}");
            case 2:
                return StrDictionary.GetClientDictionaryString("#{1672007}");
            case 3:
                return StrDictionary.GetClientDictionaryString("#{1672008}");
            case 4:
                return StrDictionary.GetClientDictionaryString("#{1672009}");
            case 5:
                return StrDictionary.GetClientDictionaryString("#{1672010}");
            case 6:
                return StrDictionary.GetClientDictionaryString("#{1672011}");
        }

        return string.Empty;
    }

    private class AnalyzeEquipCompare : IComparer<CItem>
    {
        /// <summary>
        /// Orders items by ascending quality, with the sign taken from the difference of the two
        /// quality values.
        /// </summary>
        public int Compare(CItem x, CItem y)
        {
            return x.GetQuality() - y.GetQuality();
        }
    }
}
