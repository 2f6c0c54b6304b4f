/*
 * Holds the player's current choices on the equipment-stone screen (equipment, hole index, stone,
 * a pending tip) and turns them into network requests, table lookups and UI events. OnInsertHole
 * and LevelUp send a CG_EquipSuitStone_Ask for the cached equipment's component and hole.
 * UpdateEquipSetStone then writes the server's result into PlayerDataPool, fires refresh events
 * and shows any cached tip. The hole-based lookups need CacheSelectEquip to be set and
 * CacheSelectHoleIndex to be 0 or 1; otherwise they log an error and return null. GetStoneDict,
 * GetNextLevel and IsHaveSuit regroup PlayerDataPool.EquipSuitStoneData, which is keyed by
 * component, into lists keyed by stone Id so they can count suit members and compare levels.
 */
using Games.Item;
using Shark;
using static Shark.GC_DispatchEventList.GC_SearchFriend_Ret;
using System.Collections.Generic;
using UnityEngine;

public class EquipSetStoneManager
{
    /// <summary>
    /// -1 means no hole is selected; the hole-based lookups below accept only 0 and 1.
    /// </summary>
    private int m_CacheSelectHoleIndex = -1;

    private CItem m_CacheSelectEquip;

    private CItem m_CacheSelectStone;

    private bool m_CacheEnOrUnEquip = false;

    /// <summary>
    /// Maps a skill base id to its added level. UpdateSkillAttr rebuilds it in full each time.
    /// </summary>
    private Dictionary<int, int> m_SkillAddDict = new Dictionary<int, int>();

    public Dictionary<int, int> SkillAddDict
    {
        get { return m_SkillAddDict; }
    }

    /// <summary>
    /// Set before a request is sent. UpdateEquipSetStone shows it and then sets it to null, so each
    /// message appears at most once.
    /// </summary>
    public string CacheTipMessage { get; set; }

    public bool CacheEnOrUnEquip
    {
        get { return m_CacheEnOrUnEquip; }
        set { m_CacheEnOrUnEquip = value; }
    }

    public int CacheSelectHoleIndex
    {
        get { return m_CacheSelectHoleIndex; }
        set { m_CacheSelectHoleIndex = value; }
    }

    public CItem CacheSelectEquip
    {
        get { return m_CacheSelectEquip; }
        set { m_CacheSelectEquip = value; }
    }

    public CItem CacheSelectStone
    {
        get { return m_CacheSelectStone; }
        // Assigning null is ignored, so the previously cached stone stays in place. ClearData does
        // not reset this field either.
        set { if (value == null) return; m_CacheSelectStone = value; }
    }

    /// <summary>
    /// Sends an upgrade request for the cached hole. m_CacheSelectEquip is read without a null
    /// check, so an equipment must be selected before this is called.
    /// </summary>
    public void LevelUp()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(21026, 10f);
        CG_EquipSuitStone_Ask vNetData = new CG_EquipSuitStone_Ask();
        // Type 1 marks an upgrade. OnInsertHole sends Type 0 with the same index and component
        // fields.
        vNetData.Type = 1;
        vNetData.Index = m_CacheSelectHoleIndex;
        vNetData.Component = GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipComponetByGuId(m_CacheSelectEquip.ItemGuid);
        NetworkSystem.Instance.SendMessage(vNetData);
    }

    /// <summary>
    /// Resets only the equipment, the hole and the flag; CacheSelectStone and CacheTipMessage keep
    /// their values.
    /// </summary>
    public void ClearData()
    {
        CacheEnOrUnEquip = false;
        CacheSelectEquip = null;
        CacheSelectHoleIndex = -1;
    }

    // 镶嵌
    public void OnInsertHole()
    {
        // Like LevelUp, this dereferences m_CacheSelectEquip, so an equipment must already be
        // selected.
        GameManager.gameManager.SoundManager.PlaySoundEffect(21024, 10f);
        CG_EquipSuitStone_Ask vNetData = new CG_EquipSuitStone_Ask();
        vNetData.Type = 0;
        vNetData.Index = m_CacheSelectHoleIndex;
        vNetData.Component = GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipComponetByGuId(m_CacheSelectEquip.ItemGuid);
        NetworkSystem.Instance.SendMessage(vNetData);
    }

    /// <summary>
    /// Applies a server result: it stores vStone at nComponent/nIndex and makes nIndex the selected
    /// hole. The hole is set before GetEquipSetStone runs, so the UpdateEquipSuitStone event
    /// carries the updated stone. If no equipment is cached, that call logs an error and the event
    /// carries null.
    /// </summary>
    public void UpdateEquipSetStone(int nComponent, int nIndex, SMDSuitStone vStone)
    {
        // The tip appears only for stones above level 1.
        if (vStone.Level > 1)
        {
            MessageTipManager.ShowTips(1669053);
        }
        m_CacheSelectHoleIndex = nIndex;
        GameManager.gameManager.PlayerDataPool.UpdateEquipSuitData(nComponent, nIndex, vStone);
        CEventManager.Instance.FireEvent(EEventType.UpdateSelectEquip, 1);
        CEventManager.Instance.FireEvent(EEventType.UpdateEquip);
        EquipSetStone vNewSetStone = GetEquipSetStone();
        CEventManager.Instance.FireEvent(EEventType.UpdateEquipSuitStone, vNewSetStone, false);
        // Red points are checked after UpdateEquipSuitData, so the checks see the new level.
        GameManager.gameManager.UpAndRedPointManager.CheckEquipRedPoint();
        bool vIsShowRedPoint = EquipSetStoneRedPointCheck();
        CEventManager.Instance.FireEvent(EEventType.UpdateEquipSuitStoneRedPoint, vIsShowRedPoint);

        // The cached tip is shown last, after every refresh event has fired.
        if (!string.IsNullOrEmpty(CacheTipMessage))
        {
            Debug.Log(CacheTipMessage);
            MessageTipManager.ShowTips(CacheTipMessage);
            CacheTipMessage = null;
        }
    }

    /// <summary>
    /// Rebuilds the dictionary from the server list. When a skill id repeats, the last entry wins:
    /// [(5,1),(5,3)] gives {5:3}. An empty list leaves the dictionary empty.
    /// </summary>
    public void UpdateSkillAttr(List<SkillAddtion> vSkillList)
    {
        m_SkillAddDict.Clear();
        for (int nIndex = 0; nIndex < vSkillList.Count; ++nIndex)
        {
            SkillAddtion vSkillAddtion = vSkillList[nIndex];
            if (m_SkillAddDict.ContainsKey(vSkillAddtion.SkillBaseId))
            {
                m_SkillAddDict[vSkillAddtion.SkillBaseId] = vSkillAddtion.SkillAddLevel;
            }
            else
            {
                m_SkillAddDict.Add(vSkillAddtion.SkillBaseId, vSkillAddtion.SkillAddLevel);
            }
        }
    }

    public bool EquipSetStoneRedPointCheck()
    {
        return GameManager.gameManager.UpAndRedPointManager.CheckSuiStoneRedPoint();
    }

    private bool CheckSameStone(List<EquipSetStone> vList, int nStoneId)
    {
        // A null or empty list counts as "not found".
        if (vList == null || vList.Count == 0) return false;
        for (int i = 0; i < vList.Count; i++)
        {
            if (vList[i].Id == nStoneId) return true;
        }
        return false;
    }

    /// <summary>
    /// Reads the raw value for nLevel from the row, so nLevel must be a valid index into
    /// LevelAttrList.
    /// </summary>
    public string GetAttrValue(Tab_EquipSetStoneAttr vAttrData, int nLevel)
    {
        string strValue = "";

        int attrKey = vAttrData.AttrID;
        int attrValue = vAttrData.LevelAttrList[nLevel];

        // The listed attribute ids hold values in hundredths and are shown as a percent; for
        // example, 250 becomes "2.5%". All other ids are printed as the plain integer.
        if (attrKey == 22 || attrKey == 23 || attrKey == 24 || attrKey == 25 || attrKey == 26 ||
            attrKey == 27 || attrKey == 28 || attrKey == 29 || attrKey == 32 || attrKey == 33 || attrKey == 15)
        {
            float dValue = attrValue / 100.0f;
            strValue += dValue + "%";
        }
        else
        {
            strValue += attrValue;
        }
        return strValue;
    }

    /// <summary>
    /// Maps levels in bands 1–2, 3–4, 5–7, 8–10 and 11–15. Any other value, including 0 or a
    /// negative, falls through to EquipSetStoneColor_5.
    /// </summary>
    public string GetQualityColor(int nLevel)
    {
        switch (nLevel)
        {
            case 1:case 2: return ColorManager.EquipSetStoneColor_0;
            case 3: case 4: return ColorManager.EquipSetStoneColor_1;
            case 5: case 6: case 7: return ColorManager.EquipSetStoneColor_2;
            case 8: case 9: case 10: return ColorManager.EquipSetStoneColor_3;
            case 11: case 12: case 13: case 14: case 15: return ColorManager.EquipSetStoneColor_4;
            default: return ColorManager.EquipSetStoneColor_5;
        }
    }

    public Tab_EquipSlotSet GetEquipSlotSetData()
    {
        // Needs a cached equipment with a positive guid. Without one it logs an error and returns
        // null; a missing table row also gives null.
        if (m_CacheSelectEquip == null || m_CacheSelectEquip.ItemGuid <= 0)
        {
            Debug.LogError("m_CacheSelectEquip is Null Or ItemGuid <= 0");
            return null;
        }
        int vComponet = GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipComponetByGuId(m_CacheSelectEquip.ItemGuid);
        Tab_EquipSlotSet eessData = DataInstance<Tab_EquipSlotSet>.Instance.GetDataById(vComponet);
        if (eessData == null) return null;
        return eessData;
    }

    // 获取当前对象孔的数据
    public Tab_EquipSlotSetAttr GetEquipSlotSetAttrData()
    {
        if (m_CacheSelectEquip == null || m_CacheSelectEquip.ItemGuid <= 0)
        {
            Debug.LogError("m_CacheSelectEquip is Null Or ItemGuid <= 0");
            return null;
        }
        // SetTypeList is indexed by hole, and only holes 0 and 1 are accepted here.
        if (m_CacheSelectHoleIndex < 0 || m_CacheSelectHoleIndex > 1)
        {
            Debug.LogError("m_CacheSelectHoleIndex is " + m_CacheSelectHoleIndex);
            return null;
        }
        int vComponet = GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipComponetByGuId(m_CacheSelectEquip.ItemGuid);
        Tab_EquipSlotSet eessData = DataInstance<Tab_EquipSlotSet>.Instance.GetDataById(vComponet);
        if (eessData == null) return null;
        // Two-step lookup: the component's slot-set row gives the set type id for the hole, and
        // that id keys Tab_EquipSlotSetAttr.
        Tab_EquipSlotSetAttr eessaData = DataInstance<Tab_EquipSlotSetAttr>.Instance.GetDataById(eessData.SetTypeList[m_CacheSelectHoleIndex]);
        if (eessaData == null) return null;
        return eessaData;
    }

    public EquipSetStone GetEquipSetStone()
    {
        if (m_CacheSelectEquip == null || m_CacheSelectEquip.ItemGuid <= 0)
        {
            Debug.LogError("m_CacheSelectEquip is Null Or ItemGuid <= 0");
            return null;
        }
        if (m_CacheSelectHoleIndex < 0 || m_CacheSelectHoleIndex > 1)
        {
            Debug.LogError("m_CacheSelectHoleIndex is " + m_CacheSelectHoleIndex);
            return null;
        }
        int vComponet = GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipComponetByGuId(m_CacheSelectEquip.ItemGuid);
        // Returns the stone the pool stores for this component at the selected hole.
        return GameManager.gameManager.PlayerDataPool.GetEquipSuitStone(vComponet)[m_CacheSelectHoleIndex];
    }

    /// <summary>
    /// Regroups the stones of every component by stone Id and skips holes with Id &lt;= 0. Example:
    /// component 3 holds [A lv2, empty] and component 5 holds [A lv4, B lv1], giving {A:[lv2, lv4],
    /// B:[lv1]}. The lists are new, but their items are the pool's own objects.
    /// </summary>
    public Dictionary<int, List<EquipSetStone>> GetStoneDict()
    {
        Dictionary<int, List<EquipSetStone>> cache_dict = new Dictionary<int, List<EquipSetStone>>();
        var enumerator = GameManager.gameManager.PlayerDataPool.EquipSuitStoneData.GetEnumerator();
        while (enumerator.MoveNext())
        {
            List<EquipSetStone> esList = enumerator.Current.Value;
            for (int i = 0; i < esList.Count; i++)
            {
                if (esList[i].Id > 0)
                {
                    List<EquipSetStone> vList;
                    if (!cache_dict.ContainsKey(esList[i].Id))
                    {
                        vList = new List<EquipSetStone>();
                        cache_dict.Add(esList[i].Id, vList);
                    }
                    else
                    {
                        vList = cache_dict[esList[i].Id];
                    }
                    vList.Add(esList[i]);
                }
            }
        }
        return cache_dict;
    }

    /// <summary>
    /// Simulates one level-up of the selected hole on copies of the pool data. It then compares the
    /// current and simulated levels of stone nItemId to find which rank changed, and returns the
    /// simulated level at that rank.
    /// </summary>
    public int GetNextLevel(int nItemId, int nSuitNum, out int nRealSuiNum)
    {
        nRealSuiNum = 0;
        Dictionary<int, List<EquipSetStone>> cache_dict = new Dictionary<int, List<EquipSetStone>>();
        var enumerator = GameManager.gameManager.PlayerDataPool.EquipSuitStoneData.GetEnumerator();
        while (enumerator.MoveNext())
        {
            int id = enumerator.Current.Key;
            List<EquipSetStone> esList = enumerator.Current.Value;
            List<EquipSetStone> vList = new List<EquipSetStone>();
            for (int i = 0; i < esList.Count; i++)
            {
                // Each stone is copied into a new EquipSetStone, so raising Level below leaves the
                // pool data unchanged.
                EquipSetStone stone = new EquipSetStone(esList[i].Id, esList[i].Level, 0);
                vList.Add(stone);
            }

            cache_dict.Add(id, vList);
        }

        int nComponent = GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipComponetByGuId(m_CacheSelectEquip.ItemGuid);
        // 先更新之前的等级。
        if (cache_dict.ContainsKey(nComponent))
        {
            int curr_level = cache_dict[nComponent][m_CacheSelectHoleIndex].Level;
            // The level is capped at 15: level 14 becomes 15, and level 15 stays at 15.
            if ((curr_level + 1) < 15)
            {
                curr_level++;
            }
            else
            {
                curr_level = 15;
            }
            cache_dict[nComponent][m_CacheSelectHoleIndex].Level = curr_level;

            // Same grouping as GetStoneDict, but over the simulated copies.
            Dictionary<int, List<EquipSetStone>> cache_cal_dict = new Dictionary<int, List<EquipSetStone>>();
            var cal_enumerator = cache_dict.GetEnumerator();
            while (cal_enumerator.MoveNext())
            {
                List<EquipSetStone> esList = cal_enumerator.Current.Value;
                for (int i = 0; i < esList.Count; i++)
                {
                    if (esList[i].Id > 0)
                    {
                        List<EquipSetStone> vList;
                        if (!cache_cal_dict.ContainsKey(esList[i].Id))
                        {
                            vList = new List<EquipSetStone>();
                            cache_cal_dict.Add(esList[i].Id, vList);
                        }
                        else
                        {
                            vList = cache_cal_dict[esList[i].Id];
                        }
                        vList.Add(esList[i]);
                    }
                }
            }

            // 拿到之前的等级与现在等级的差
            if (cache_cal_dict.ContainsKey(nItemId))
            {
                // vList1 holds the current levels and vList2 the simulated ones, both sorted from
                // highest to lowest. Example: current [4,2] and simulated [4,3] first differ at
                // i=1, so nRealSuiNum is 2 and the method returns 3.
                List<EquipSetStone> vList1 = GetStoneDict()[nItemId];
                vList1.Sort((left, right) => right.Level - left.Level);
                List<EquipSetStone> vList2 = cache_cal_dict[nItemId];
                vList2.Sort((left, right) => right.Level - left.Level);

                for (int i = 0; i < vList1.Count; i++)
                {
                    if (vList1[i].Level != vList2[i].Level)
                    {
                        nRealSuiNum = i + 1;
                        break;
                    }
                }
                // If no level differs, for example when the hole is already at 15 or holds a
                // different stone, the rank falls back to 1 and the top simulated level is
                // returned.
                if (nRealSuiNum == 0) nRealSuiNum = 1;
                return vList2[nRealSuiNum - 1].Level;
            }
        }
        // Reached when the selected component has no stone data or the simulation holds no stone
        // with Id nItemId.
        return 0;
    }

    /// <summary>
    /// Counts the holes that hold stone nItemId and scans SetNumList from the end, skipping -1
    /// entries. It returns the last threshold that the count reaches. With bIsActive, the count
    /// gets one extra, as if one more of this stone were inserted. Example: SetNumList [2,4,-1]
    /// with 3 stones and bIsActive gives a count of 4, so it returns true with nRetSuitNum 4.
    /// </summary>
    public bool IsHaveSuit(int nItemId, Tab_EquipSlotSetAttr vSuiyData, out int nRetSuitNum, bool bIsActive = false)
    {
        nRetSuitNum = 0;
        Dictionary<int, List<EquipSetStone>> cache_dict = GetStoneDict();
        if (bIsActive)
        {
            int nTotal = 0;
            if (cache_dict.ContainsKey(nItemId))
            {
                nTotal = cache_dict[nItemId].Count + 1;
            }
            else
            {
                nTotal++;
            }
            for (int i = vSuiyData.SetNumList.Count - 1; i >= 0; --i)
            {
                int nSuitNum = vSuiyData.SetNumList[i];
                if (nSuitNum != -1 && nTotal >= nSuitNum)
                {
                    nRetSuitNum = nSuitNum;
                    return true;
                }
            }
        }
        else
        {
            // Without bIsActive, a stone that is not inserted anywhere can never form a suit.
            if (cache_dict.ContainsKey(nItemId))
            {
                int nTotal = cache_dict[nItemId].Count;
                for (int i = vSuiyData.SetNumList.Count - 1; i >= 0; --i)
                {
                    int nSuitNum = vSuiyData.SetNumList[i];
                    if (nSuitNum != -1 && nTotal >= nSuitNum)
                    {
                        nRetSuitNum = nSuitNum;
                        return true;
                    }
                }
            }
        }
        return false;
    }

    // 通过道具Id查询
    public Tab_EquipSlotSetAttr GetEquipSlotSetAttrData(int nItemId)
    {
        // Linear scan that returns the first row whose ItemID matches, or null if none does.
        var enumerator = DataInstance<Tab_EquipSlotSetAttr>.Instance.GetData().GetEnumerator();
        while (enumerator.MoveNext())
        {
            Tab_EquipSlotSetAttr vData = enumerator.Current.Value;
            if (vData.ItemID == nItemId) return vData;
        }
        return null;
    }

    // 通过Component和Index取SetAttr
    public Tab_EquipSlotSetAttr GetEquipSlotSetAttrByComonentAndIndex(int nComonent, int nIndex)
    {
        // Returns null if the component has no row, the index is not 0 or 1, or the attribute row
        // is missing.
        Tab_EquipSlotSet vSlotSet = DataInstance<Tab_EquipSlotSet>.Instance.GetDataById(nComonent);
        if (vSlotSet != null)
        {
            if (nIndex == 0 || nIndex == 1)
            {
                int vData = vSlotSet.SetTypeList[nIndex];
                Tab_EquipSlotSetAttr vCost = DataInstance<Tab_EquipSlotSetAttr>.Instance.GetDataById(vData);
                if (vCost != null) return vCost;
            }
        }
        return null;
    }
    // 获取级数所需材料
    public Tab_EquipSlotSetCost GetEquipSlotSetCost(int nComonent, int nIndex)
    {
        var enumerator = DataInstance<Tab_EquipSlotSetCost>.Instance.GetData().GetEnumerator();
        while (enumerator.MoveNext())
        {
            Tab_EquipSlotSetCost vCost = enumerator.Current.Value;
            // Hole in the cost table is 1-based, so hole index 0 matches Hole 1.
            if (vCost.Component == nComonent && (vCost.Hole - 1) == nIndex) return vCost;
        }
        return null;
    }

    // 通过子id(Attr)反向查找母id(Set)
    public int GetFirstComponentByStoneId(int nStoneId, out int nHoleIndex)
    {
        nHoleIndex = 0;
        int nTargetFirstComponent = -1;
        Tab_EquipSlotSetAttr vStoneAttrData = null;
        var enumerator = DataInstance<Tab_EquipSlotSetAttr>.Instance.GetData().GetEnumerator();
        while (enumerator.MoveNext())
        {
            Tab_EquipSlotSetAttr data = enumerator.Current.Value;
            if (data.ItemID == nStoneId)
            {
                vStoneAttrData = data;
                break;
            }
        }

        if (vStoneAttrData != null)
        {
            Tab_EquipSlotSet vEquipSlotAttrTabData = null;
            var vALLComponentTabList = new List<Tab_EquipSlotSet>();
            var enumerator1 = DataInstance<Tab_EquipSlotSet>.Instance.GetData().GetEnumerator();
            while (enumerator1.MoveNext())
            {
                Tab_EquipSlotSet data = enumerator1.Current.Value;
                List<int> vSetTypeList = data.SetTypeList;
                for (int i = 0; i < vSetTypeList.Count; i++)
                {
                    if (vSetTypeList[i] == vStoneAttrData.Id)
                    {
                        // A row that references the attribute in more than one hole is added once
                        // per matching hole.
                        vALLComponentTabList.Add(data);
                    }
                }
            }

            // Sorting by ascending Id makes the first equipped match the lowest-numbered
            // component.
            vALLComponentTabList.Sort((left, right) => left.Id - right.Id);
            var vEquipedComponentList = GetEquipedComonents();
            for (int i = 0; i < vALLComponentTabList.Count; i++)
            {
                if (vEquipedComponentList.Contains(vALLComponentTabList[i].Id))
                {
                    nTargetFirstComponent = vALLComponentTabList[i].Id;
                    vEquipSlotAttrTabData = vALLComponentTabList[i];
                    break;
                }
            }
            if (vEquipSlotAttrTabData != null)
            {
                List<int> vSetTypeLis = vEquipSlotAttrTabData.SetTypeList;
                // nHoleIndex is the first hole of the chosen component whose set type matches.
                for (int i = 0; i < vSetTypeLis.Count; i++)
                {
                    if (vSetTypeLis[i] == vStoneAttrData.Id)
                    {
                        nHoleIndex = i;
                        break;
                    }
                }
            }
        }

        return nTargetFirstComponent;
    }

    /// <summary>
    /// Collects the component of every item in EquipPack and sorts the list ascending; duplicates
    /// are kept.
    /// </summary>
    private List<int> GetEquipedComonents()
    {
        List<int> vList = new List<int>();
        List<CItem> vEquipedList = GameManager.gameManager.PlayerDataPool.EquipPack.GetList();
        for (int i = 0; i < vEquipedList.Count; i++)
        {
            vList.Add(vEquipedList[i].GetEquipAttrTab.Component);
        }
        vList.Sort((left, right) => left - right);
        return vList;
    }

    // 检测装备镶嵌宝石，是否符合条件
    public static bool CheckEquipSlotStone(long lEquipGuid)
    {
        // Static, so it reaches the manager instance through GameManager. It returns true as soon
        // as one hole of the equipment's component is below level 15 and the backpack holds enough
        // of both materials for its next level.
        Dictionary<int, List<EquipSetStone>> vEquipSuitStone = GameManager.gameManager.PlayerDataPool.EquipSuitStoneData;
        int vComonent = GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipComponetByGuId(lEquipGuid);
        if (vEquipSuitStone.ContainsKey(vComonent))
        {
            List<EquipSetStone> vStoneList = vEquipSuitStone[vComonent];
            for (int i = 0; i < vStoneList.Count; ++i)
            {
                EquipSetStone veSetStone = vStoneList[i];
                Tab_EquipSlotSetAttr vEquipSlotSetAttr = GameManager.gameManager.EquipSetStoneManager.GetEquipSlotSetAttrByComonentAndIndex(vComonent, i);
                Tab_EquipSlotSetCost vEquipSlotSetCost = GameManager.gameManager.EquipSetStoneManager.GetEquipSlotSetCost(vComonent, i);

                if (vEquipSlotSetAttr != null && vEquipSlotSetCost != null && veSetStone.Level < 15)
                {
                    int vFirstItemId = vEquipSlotSetAttr.ItemID;
                    // The second material is a fixed item id, while the first comes from the
                    // hole's attribute row.
                    int vSecondItemId = 103200101;
                    // The cost lists are indexed by the current level. The Level < 15 check keeps
                    // that index below 15.
                    int vFirstItemCount = vEquipSlotSetCost.ItemFirstLevelList[veSetStone.Level];
                    int vSecondItemCount = vEquipSlotSetCost.ItemSecondLevelList[veSetStone.Level];
                    int vHaveFirstItemCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(vFirstItemId);
                    int vHaveSecondItemcount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(vSecondItemId);
                    // Hole 0 needs only the materials; any other hole also needs the player to be
                    // level 300 or higher.
                    if (i == 0)
                    {
                        if (vHaveFirstItemCount >= vFirstItemCount && vHaveSecondItemcount >= vSecondItemCount)
                        {
                            return true;
                        }
                    }
                    else
                    {
                        if (GameManager.gameManager.PlayerDataPool.AttrData.Level >= 300
                            && vHaveFirstItemCount >= vFirstItemCount && vHaveSecondItemcount >= vSecondItemCount)
                        {
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }
}
