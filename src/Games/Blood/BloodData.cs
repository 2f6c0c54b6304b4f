/*
 * Keeps the player's blood level, experience and list of owned blood mixes, and works out two
 * red-dot hints from them. InitBloodData replaces all three from a server record.
 * SetBloodLevelAndExp and AddNewBloodMix then apply later changes. The red-dot checks compare this
 * state against the Tab_BloodMix table and backpack item counts. The level they read comes from
 * the copy held by GameManager's PlayerDataPool, not necessarily this instance.
 */
using System.Collections.Generic;
using Shark;

namespace Games.Blood
{
	public class BloodData
    {
        /// <summary>
        /// Caps the stored level at MaxLevel: a stored 250 reads as 200. Before any init or
        /// cleanup, the stored -1 passes through unchanged.
        /// </summary>
        public int Level
        {
            get { return m_nLevel >= MaxLevel ? MaxLevel : m_nLevel; }
        }

        public int Exp
        {
            get { return m_nExp; }
        }

        public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDBloodMixUnit> BloodMixList
        {
            get { return m_BloodMixList; }
        }

        /// <summary>
        /// CleanUp runs first, so the mixes from any earlier record are dropped rather than merged
        /// with the new list.
        /// </summary>
        public void InitBloodData(GC_DispatchEventList.GC_SearchFriend_Ret.SMDBloodData vData)
        {
            CleanUp();
            m_BloodMixList.AddRange(vData.BloodMixList);
            m_nLevel = vData.Level;
            m_nExp = vData.Exp;
        }

        public void CleanUp()
        {
            m_BloodMixList.Clear();
            m_nLevel = 0;
            m_nExp = 0;
        }

        public void SetBloodLevelAndExp(int nLevel, int nExp)
        {
            m_nLevel = nLevel;
            m_nExp = nExp;
        }

        /// <summary>
        /// Linear search by Id that returns the first match, or null when the mix is not owned.
        /// </summary>
        public GC_DispatchEventList.GC_SearchFriend_Ret.SMDBloodMixUnit GetBloodMixById(int nId)
        {
            for (int i = 0; i < m_BloodMixList.Count; i++)
            {
                if (m_BloodMixList[i].Id == nId)
                {
                    return m_BloodMixList[i];
                }
            }

            return null;
        }

        /// <summary>
        /// A mix that is already owned is left as it is, so its level is never reset to 1.
        /// </summary>
        public void AddNewBloodMix(int nId)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDBloodMixUnit unit = GetBloodMixById(nId);
            if (unit != null)
            {
                return;
            }

            unit = new GC_DispatchEventList.GC_SearchFriend_Ret.SMDBloodMixUnit();
            unit.Id = nId;
            unit.Level = 1;
            m_BloodMixList.Add(unit);
        }

        /// <summary>
        /// Walks the whole table and keeps overwriting the result, so the BloodPossessedId of the
        /// last owned entry in the table's enumeration order wins. Returns 1 when no entry is
        /// owned.
        /// </summary>
        public int GetActiveBloodAwakenId()
        {
            int nAwakenId = 1;
            foreach (var kvp in DataInstance<Tab_BloodMix>.Instance.GetData())
            {
                if (GetBloodMixById(kvp.Key) != null)
                {
                    nAwakenId = kvp.Value.BloodPossessedId;
                }
            }

            return nAwakenId;
        }

        /// <summary>
        /// Flattens the table's values into a list in enumeration order.
        /// </summary>
        List<Tab_BloodMix> GetBloodMixList()
        {
            List<Tab_BloodMix> nBloodMixList = new List<Tab_BloodMix>();
            foreach (var kvp in DataInstance<Tab_BloodMix>.Instance.GetData())
            {
                Tab_BloodMix tab = kvp.Value;

                nBloodMixList.Add(tab);
            }

            return nBloodMixList;
        }

        public bool JudgeMixRedPoint()
        {
            List<Tab_BloodMix> nBloodMixList = GetBloodMixList();
            int nBloodLevel = GameManager.gameManager.PlayerDataPool.BloodData.Level;
            bool isShouldShowRedTip = false;
            if (nBloodMixList.Count > 0)
            {
                for (int i = 0; i < nBloodMixList.Count; i++)
                {
                    // A mix is skipped if it is already owned, if the blood level is below element
                    // 0 of its condition list, or if element 1 names a prerequisite mix that is
                    // not owned. A value of -1 in element 1 means no prerequisite.
                    if (GetBloodMixById(nBloodMixList[i].ID) != null
                        || nBloodLevel < nBloodMixList[i].LevelUpConditionValueList[0]
                        || (GetBloodMixById(nBloodMixList[i].LevelUpConditionValueList[1]) == null
                            && nBloodMixList[i].LevelUpConditionValueList[1] != -1))
                    {
                        continue;
                    }
                    // Skips the mix when the backpack holds fewer of CostItemID than
                    // CostItemCount.
                    if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(nBloodMixList[i].CostItemID) < nBloodMixList[i].CostItemCount)
                    {
                        continue;
                    }
                    
                    // 获得一个未开启的，要求血脉等级达到的，前置技能满足的，精华满足的，有一个即可
                    isShouldShowRedTip = true;
                    break;
                }
            }
            
            return isShouldShowRedTip;
        }

        public bool JudgeLevelUpRedPoint()
        {
            // At the level cap no level-up hint is shown, whatever items are held.
            if (GameManager.gameManager.PlayerDataPool.BloodData.Level >= MaxLevel)
            {
                return false;
            }

            // 当前拥有少量精华那么显示红点
            for (int i = 0; i < ItemId.Length; i++)
            {
                int nItemId = ItemId[i];
                if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(nItemId) <= 0)
                {
                    continue;
                }
                
                return true;
            }

            return false;
        }

        public bool IsOpenedBloodAwaken()
        {
            return BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)EFunctionType.EFT_OpenBloodAwaken);
        }

        /// <summary>
        /// Item ids checked by JudgeLevelUpRedPoint.
        /// </summary>
        int[] ItemId =
        {
            103000600,
            103000601,
            103000602
        };

        int MaxLevel = 200;
        
        List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDBloodMixUnit> m_BloodMixList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDBloodMixUnit>();

        /// <summary>
        /// Starts at -1 and becomes 0 only after CleanUp or InitBloodData runs.
        /// </summary>
        int m_nLevel = -1;

        int m_nExp;
    }
}
