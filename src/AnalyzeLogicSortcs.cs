/*
 * Tracks progress and combat power from set stones, grouped into four quality bands by stone
 * level. For each key of the stone dictionary from EquipSetStoneManager, the stones are sorted by
 * level from high to low. Each threshold in the matching slot set row then picks the stone at that
 * position, so the picked level is one that at least that many stones reach. GetCurRate first
 * refreshes QualityAndSortCountDict from these picks, then walks the sorted strengthen rows, each
 * asking for the count of picks at or above the row's quality. GetCombatPower repeats the same
 * picking and adds the set attributes of the first three thresholds at the picked level.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Shark;
using Games.Item;

public class AnalyzeLogicSortcs : AnalyzeLogic
{

    /// <summary>
    /// Maps each band value to how many picks fell into it. It is seeded with all four bands at
    /// zero and overwritten by GetQualityAndSortCountDict on each GetCurRate call.
    /// </summary>
    private Dictionary<int, int> QualityAndSortCountDict = null; 

    public AnalyzeLogicSortcs()
    {
        IsFull = false;

        DataList = new List<Tab_StrengthenBase>();
        
        QualityAndSortCountDict = new Dictionary<int, int>();
        QualityAndSortCountDict.Add((int)ESortQualityType.Type_PuTong, 0);
        QualityAndSortCountDict.Add((int)ESortQualityType.Type_LiangHao, 0);
        QualityAndSortCountDict.Add((int)ESortQualityType.Type_ShiShi, 0);
        QualityAndSortCountDict.Add((int)ESortQualityType.Type_ChuanShuo, 0);

        foreach (var value in DataInstance<Tab_StrengthenBase>.Instance.GetData().Values)
        {
            if (value.UseLogic == (int)EStrengthenLogic.LogicType_Sortcs)
            {
                DataList.Add(value);
            }
        }
        
        if (DataList.Count > 0)
        {
            AnalyzeSortCompare mySortClass = new AnalyzeSortCompare();
            DataList.Sort(mySortClass);

            Name = StrDictionary.GetClientDictionaryString("#{1669034}"); 
            Icon = DataList[0].Icon;
        }

    }


    public override string GetCurRate()
    {
        base.GetCurRate();

        // Must run before the walk, because GetSortCount reads the band counts this call writes.
        GetQualityAndSortCountDict();

        int nIndex = 0;
        for (int i = 0; i < DataList.Count; ++i)
        {
            Tab_StrengthenBase pietyData = DataList[i];
            
            // Here the count depends on the row's own quality in ParamList[0], so CurRate is
            // recomputed per row and ends as the count for the row the walk stops on. Example:
            // bands {1:3, 2:2, 3:1, 4:0} with rows (goal 4, quality 1) then (goal 3, quality 3).
            // The first row counts 6 and passes, the second counts 1 and stops, and the text shows
            // (1/3).
            int nGetSortCount = GetSortCount(pietyData);
            CurRate = nGetSortCount;
            CurStrengthenBaseData = pietyData;
            if (pietyData.GoalNum > nGetSortCount)
            {
                break;
            }

            nIndex++;
        }


        string strColor = "[43596b]";

        // When every row is met, IsFull is set and the last row supplies the goal and quality.
        // CurRate still holds that last row's count, because the walk ended on it without a break.
        if (nIndex == DataList.Count)
        {
            IsFull = true;

            CurStrengthenBaseData = DataList[DataList.Count - 1];

            // The message argument is built from the goal number, a dictionary word and the band
            // name from GetColorName, wrapped in color tags that return to the trailing text
            // color.
            string strQualityName = StrDictionary.GetClientDictionaryString("#{110001}", "[1851a6]" + CurStrengthenBaseData.GoalNum + StrDictionary.GetClientDictionaryString("#{1669035}") + GetColorName(CurStrengthenBaseData.ParamList[0]) + "[43596b]");
         
            strColor += strQualityName;

            strColor = strColor + "  [00c200](" + CurRate + "/" + CurStrengthenBaseData.GoalNum + ")";
        }
        else
        {
            string strQualityName = StrDictionary.GetClientDictionaryString("#{110001}", "[1851a6]" + CurStrengthenBaseData.GoalNum + StrDictionary.GetClientDictionaryString("#{1669035}") + GetColorName(CurStrengthenBaseData.ParamList[0]) + "[43596b]");

            strColor += strQualityName;


            strColor = strColor + "  [43596b](" + CurRate + "/" + CurStrengthenBaseData.GoalNum + ")";
        }

        return strColor;
    }

    //计算品质大于等于vData品质的个数总和
    private int GetSortCount(Tab_StrengthenBase vData)
    {
        // Example: with quality 2 and bands {1:3, 2:2, 3:1, 4:0} the loop returns 2 + 1 + 0 = 3. A
        // quality above 4 matches no band and gives 0.
        int nCount = 0;
        foreach ( var item in QualityAndSortCountDict)
        {
            int nQuality = item.Key;
            int nCurNum = item.Value;
            if (nQuality >= vData.ParamList[0])
            {
                nCount = nCount + nCurNum;
            }
        }

        return nCount;
    }

    public override int GetCombatPower()
    {
        base.GetCombatPower();

        float nCombatPower = 0;

        Dictionary<int, List<EquipSetStone>> tmpDict;
        tmpDict = GameManager.gameManager.EquipSetStoneManager.GetStoneDict();
        foreach (var item in tmpDict)
        {
            List<EquipSetStone> vSetStoneList = item.Value;
            // Sorting in descending order puts the highest level first, so index setNum - 1 below
            // is the setNum-th highest stone. The list obtained from GetStoneDict is sorted in
            // place.
            vSetStoneList.Sort((EquipSetStone holeLeft, EquipSetStone holeRight) => { return holeRight.Level - holeLeft.Level; });
            Tab_EquipSlotSetAttr tagSetSuitData = GameManager.gameManager.EquipSetStoneManager.GetEquipSlotSetAttrData(item.Key);
            // A key with no slot set row contributes nothing.
            if (null == tagSetSuitData)
            {
                continue;
            }

            for (int i = 0; i < tagSetSuitData.SetNumList.Count; ++i)
            {
                int setNum = tagSetSuitData.SetNumList[i];
                // A threshold of -1 is skipped, as is one larger than the number of stones held,
                // which keeps vSetStoneList[setNum - 1] in range. Example: levels [6, 4, 2] with
                // thresholds [2, 3] pick level 4 and then level 2.
                if (setNum == -1 || vSetStoneList.Count < setNum)
                {
                    continue;
                }
                EquipSetStone stoneTemp = vSetStoneList[setNum - 1];
                // The threshold's position selects the attribute group. Positions 0, 1 and 2 read
                // the Set1, Set2 and Set3 attribute slots, and any later position adds nothing.
                switch (i)
                {
                    case 0:
                        {
                            // Each group has four attribute slots, which are tried in turn.
                            for (int j = 0; j < 4; j++)
                            {
                                nCombatPower += SetSuitStoneAttr_0(tagSetSuitData, j, stoneTemp.Level);
                            }
                        }
                        break;
                    case 1:
                        {
                            for (int k = 0; k < 4; k++)
                            {
                                nCombatPower += SetSuitStoneAttr_1(tagSetSuitData, k, stoneTemp.Level);
                            }
                        }
                        break;
                    case 2:
                        {
                            for (int m = 0; m < 4; m++)
                            {
                                nCombatPower += SetSuitStoneAttr_2(tagSetSuitData, m, stoneTemp.Level);
                            }
                        }
                        break;
                    default: break;
                }
            }
        }



        return (int)nCombatPower;
    }

    //一星时的属性
    private float SetSuitStoneAttr_0(Tab_EquipSlotSetAttr vSuitData, int nIndex, int nLevel)
    {
        // Reads the Set1 attribute slot named by nIndex, from 0 to 3; any other index adds
        // nothing. A slot of -1, or a stone attribute row whose AttrID is -1, adds nothing.
        // Otherwise the value comes from LevelAttrList at nLevel - 1, so level 1 reads index 0.
        float nCombatPower = 0;

        Tab_EquipSetStoneAttr attributeData = null;
        switch (nIndex)
        {
            case 0:
                {
                    if (-1 != vSuitData.Set1AttrID0)
                    {
                        attributeData = DataInstance<Tab_EquipSetStoneAttr>.Instance.GetDataById(vSuitData.Set1AttrID0);
                        if (-1 != attributeData.AttrID)
                        {
                            nCombatPower += MyUtility.CalcCombatPowerByAdd(attributeData.LevelAttrList[nLevel - 1], attributeData.AttrID);
                        }
                    }
                }
                break;
            case 1:
                {
                    if (-1 != vSuitData.Set1AttrID1)
                    {
                        attributeData = DataInstance<Tab_EquipSetStoneAttr>.Instance.GetDataById(vSuitData.Set1AttrID1);
                        if (-1 != attributeData.AttrID)
                        {
                            nCombatPower += MyUtility.CalcCombatPowerByAdd(attributeData.LevelAttrList[nLevel - 1], attributeData.AttrID);
                        }
                    }
                }
                break;
            case 2:
                {
                    if (-1 != vSuitData.Set1AttrID2)
                    {
                        attributeData = DataInstance<Tab_EquipSetStoneAttr>.Instance.GetDataById(vSuitData.Set1AttrID2);
                        if (-1 != attributeData.AttrID)
                        {
                            nCombatPower += MyUtility.CalcCombatPowerByAdd(attributeData.LevelAttrList[nLevel - 1], attributeData.AttrID);
                        }
                    }
                }
                break;
            case 3:
                {
                    if (-1 != vSuitData.Set1AttrID3)
                    {
                        attributeData = DataInstance<Tab_EquipSetStoneAttr>.Instance.GetDataById(vSuitData.Set1AttrID3);
                        if (-1 != attributeData.AttrID)
                        {
                            nCombatPower += MyUtility.CalcCombatPowerByAdd(attributeData.LevelAttrList[nLevel - 1], attributeData.AttrID);
                        }
                    }
                }
                break;
            default:
                break;
        }
        return nCombatPower;
    }

    //二星时的属性
    private float SetSuitStoneAttr_1(Tab_EquipSlotSetAttr vSuitData, int nIndex , int nLevel)
    {
        // Works like SetSuitStoneAttr_0 but reads the Set2 attribute slots.
        float nCombatPower = 0;

        Tab_EquipSetStoneAttr attributeData = null;
        switch (nIndex)
        {
            case 0:
                {
                    if (-1 != vSuitData.Set2AttrID0)
                    {
                        attributeData = DataInstance<Tab_EquipSetStoneAttr>.Instance.GetDataById(vSuitData.Set2AttrID0);
                        if (-1 != attributeData.AttrID)
                        {
                            nCombatPower += MyUtility.CalcCombatPowerByAdd(attributeData.LevelAttrList[nLevel - 1], attributeData.AttrID);
                        }
                    }
                }
                break;
            case 1:
                {
                    if (-1 != vSuitData.Set2AttrID1)
                    {
                        attributeData = DataInstance<Tab_EquipSetStoneAttr>.Instance.GetDataById(vSuitData.Set2AttrID1);
                        if (-1 != attributeData.AttrID)
                        {
                            nCombatPower += MyUtility.CalcCombatPowerByAdd(attributeData.LevelAttrList[nLevel - 1], attributeData.AttrID);
                        }
                    }
                }
                break;
            case 2:
                {
                    if (-1 != vSuitData.Set2AttrID2)
                    {
                        attributeData = DataInstance<Tab_EquipSetStoneAttr>.Instance.GetDataById(vSuitData.Set2AttrID2);
                        if (-1 != attributeData.AttrID)
                        {
                            nCombatPower += MyUtility.CalcCombatPowerByAdd(attributeData.LevelAttrList[nLevel - 1], attributeData.AttrID);
                        }
                    }
                }
                break;
            case 3:
                {
                    if (-1 != vSuitData.Set2AttrID3)
                    {
                        attributeData = DataInstance<Tab_EquipSetStoneAttr>.Instance.GetDataById(vSuitData.Set2AttrID3);
                        if (-1 != attributeData.AttrID)
                        {
                            nCombatPower += MyUtility.CalcCombatPowerByAdd(attributeData.LevelAttrList[nLevel - 1], attributeData.AttrID);
                        }
                    }
                }
                break;
            default:
                break;
        }
        return nCombatPower;
    }


    //三星时的属性
    private float SetSuitStoneAttr_2(Tab_EquipSlotSetAttr vSuitData, int nIndex, int nLevel)
    {
        // Works like SetSuitStoneAttr_0 but reads the Set3 attribute slots.
        float nCombatPower = 0;

        Tab_EquipSetStoneAttr attributeData = null;
        switch (nIndex)
        {
            case 0:
                {
                    if (-1 != vSuitData.Set3AttrID0)
                    {
                        attributeData = DataInstance<Tab_EquipSetStoneAttr>.Instance.GetDataById(vSuitData.Set3AttrID0);
                        if (-1 != attributeData.AttrID)
                        {
                            nCombatPower += MyUtility.CalcCombatPowerByAdd(attributeData.LevelAttrList[nLevel - 1], attributeData.AttrID);
                        }
                    }
                }
                break;
            case 1:
                {
                    if (-1 != vSuitData.Set3AttrID1)
                    {
                        attributeData = DataInstance<Tab_EquipSetStoneAttr>.Instance.GetDataById(vSuitData.Set3AttrID1);
                        if (-1 != attributeData.AttrID)
                        {
                            nCombatPower += MyUtility.CalcCombatPowerByAdd(attributeData.LevelAttrList[nLevel - 1], attributeData.AttrID);
                        }
                    }
                }
                break;
            case 2:
                {
                    if (-1 != vSuitData.Set3AttrID2)
                    {
                        attributeData = DataInstance<Tab_EquipSetStoneAttr>.Instance.GetDataById(vSuitData.Set3AttrID2);
                        if (-1 != attributeData.AttrID)
                        {
                            nCombatPower += MyUtility.CalcCombatPowerByAdd(attributeData.LevelAttrList[nLevel - 1], attributeData.AttrID);
                        }
                    }
                }
                break;
            case 3:
                {
                    if (-1 != vSuitData.Set3AttrID3)
                    {
                        attributeData = DataInstance<Tab_EquipSetStoneAttr>.Instance.GetDataById(vSuitData.Set3AttrID3);
                        if (-1 != attributeData.AttrID)
                        {
                            nCombatPower += MyUtility.CalcCombatPowerByAdd(attributeData.LevelAttrList[nLevel - 1], attributeData.AttrID);
                        }
                    }
                }
                break;
            default:
                break;
        }
        return nCombatPower;
    }


    public override bool IsDone()
    {
        return base.IsDone();
    }
    

    /// <summary>
    /// 统计套装宝石 1-2级、3-4级、5-6级、7-10级各有多少个
    /// </summary>
    private void GetQualityAndSortCountDict()
    {
        // Counts are rebuilt from zero on each call, using the same sort and threshold picking as
        // GetCombatPower. Each usable threshold adds one to a band, so a key with three usable
        // thresholds adds three counts.
        int nPagTongCount = 0;
        int nliangHaoCount = 0;
        int nshiShiCount = 0;
        int nchuanShuoCount = 0;

        Dictionary<int, List<EquipSetStone>> tmpDict;

        tmpDict = GameManager.gameManager.EquipSetStoneManager.GetStoneDict();
        foreach (var item in tmpDict)
        {
            List<EquipSetStone> vSetStoneList = item.Value;
            vSetStoneList.Sort((EquipSetStone holeLeft, EquipSetStone holeRight) => { return holeRight.Level - holeLeft.Level; });
            Tab_EquipSlotSetAttr tagSetSuitData = GameManager.gameManager.EquipSetStoneManager.GetEquipSlotSetAttrData(item.Key);
            if (null == tagSetSuitData)
            {
                continue;
            }

            for (int i = 0; i < tagSetSuitData.SetNumList.Count; ++i)
            {
                int setNum = tagSetSuitData.SetNumList[i];
                if (setNum == -1 || vSetStoneList.Count < setNum)
                {
                    continue;
                }
                EquipSetStone stoneTemp = vSetStoneList[setNum - 1];
                // A picked level of 0 or below, or above 10, matches no branch and is not counted.
                if (0 < stoneTemp.Level && 3 > stoneTemp.Level)
                {
                    nPagTongCount++;
                }
                else if (3 <= stoneTemp.Level && 5 > stoneTemp.Level)
                {
                    nliangHaoCount++;
                } 
                else if (5 <= stoneTemp.Level && 7 > stoneTemp.Level)
                {
                    nshiShiCount++;
                }
                else if (7 <= stoneTemp.Level && 10 >= stoneTemp.Level)
                {
                    nchuanShuoCount++;
                }
            }
        }

        // The constructor seeds all four keys, so each of these writes happens, and together they
        // replace the counts from the previous call.
        if (QualityAndSortCountDict.ContainsKey((int)ESortQualityType.Type_PuTong))
        {
            QualityAndSortCountDict[(int)ESortQualityType.Type_PuTong] = nPagTongCount;
        }

        if (QualityAndSortCountDict.ContainsKey((int)ESortQualityType.Type_LiangHao))
        {
            QualityAndSortCountDict[(int)ESortQualityType.Type_LiangHao] = nliangHaoCount;
        }

        if (QualityAndSortCountDict.ContainsKey((int)ESortQualityType.Type_ShiShi))
        {
            QualityAndSortCountDict[(int)ESortQualityType.Type_ShiShi] = nshiShiCount;
        }

        if (QualityAndSortCountDict.ContainsKey((int)ESortQualityType.Type_ChuanShuo))
        {
            QualityAndSortCountDict[(int)ESortQualityType.Type_ChuanShuo] = nchuanShuoCount;
        }
    }

    private string GetColorName(int nQuality)
    {
        // Maps a band value to its display word from the string dictionary. Any value outside 1 to
        // 4 yields an empty string, leaving only the surrounding text.
        switch (nQuality)
        {
            case (int)ESortQualityType.Type_PuTong:
                             return StrDictionary.GetClientDictionaryString("#{1667036}");
            case (int)ESortQualityType.Type_LiangHao:
                             return StrDictionary.GetClientDictionaryString("#{1669036}");
            case (int)ESortQualityType.Type_ShiShi:
                             return StrDictionary.GetClientDictionaryString("#{1669037}");
            case (int)ESortQualityType.Type_ChuanShuo:
                             return StrDictionary.GetClientDictionaryString("#{1669038}");
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Band values run from 1 to 4 in order of rising level range, and GetSortCount relies on this
    /// order when it sums the bands at or above a quality.
    /// </summary>
    private enum ESortQualityType
    {
        Type_PuTong = 1,
        Type_LiangHao = 2,
        Type_ShiShi = 3,
        Type_ChuanShuo = 4,
    }
}
