/*
 * Holds the player's pet state on the client: level, experience, a bit set of unlocked mounts, the
 * selected mount, learned mount skills, and an Id-sorted list of ShengLing units. Init or
 * Init(data) loads the pet side, and FillShengLingData loads the ShengLing side and rebuilds a
 * per-group cache of skill activation flags. Later calls such as AddNewPetSkill, PetSkillLevelUp,
 * AddShengLing and UpdateShengLing patch that state in place. The Can* and red-point checks
 * combine this state with DataInstance tables and with the backpack and player data in
 * GameManager's PlayerDataPool, returning false whenever a table row they need is missing.
 * ShengLing table rows are reached by composite ids built from a base offset, the unit id times
 * 1000, and a level or step.
 */
using System;
using System.Collections.Generic;
using Shark;
using UnityEngine;

namespace Games.Pet
{
    public class PetData
    {
        private int m_Level;
        private int m_Exp;
        /// <summary>
        /// Bit set of unlocked mounts, indexed by mount id through BitOperator. It stays null until
        /// an Init overload runs, and IsActiveMount reports false while it is null.
        /// </summary>
        private byte[] m_Mount;
        private int m_SelMountIdx;
        /// <summary>
        /// Learned mount skills, each with an Id and a Level. Level 0 means learned but not yet
        /// raised, and GetPetSkillLevel returns -1 for ids that are absent.
        /// </summary>
        private List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDPetSkillData> m_SkillList;
        private bool m_bNotic;
        /// <summary>
        /// Ids of skills added at level 0 by Init() or AddNewPetSkill since the last Init. Both
        /// Init overloads clear it.
        /// </summary>
        private List<int> m_UnLockSkillList;
        private bool m_bIsFirstClick;
        /// <summary>
        /// Kept sorted by ascending Id by FillShengLingData and AddShengLing, so lookups and totals
        /// walk it in that order.
        /// </summary>
        private List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDShengLingUnit> m_ShengLingList;
        /// <summary>
        /// Group id (8, 9 or 10) mapped to three cached activation flags. CanPlaySkillEffect
        /// compares a row's IsActiveList against these flags to detect changes.
        /// </summary>
        private readonly Dictionary<int, List<int>> m_CacheCurSkillDict = new Dictionary<int, List<int>>();

        public List<int> CacheShengLingSelectBossList = new List<int>();

        /// <summary>
        /// Starts with level 1 and empty lists, but with no mount bit set. The selection is set
        /// through the field rather than the SelMountIdx property, so FittingManager is not
        /// notified here.
        /// </summary>
        public PetData()
        {
            m_Level = 1;
            m_Exp = 0;
            m_Mount = null;
            m_SkillList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDPetSkillData>();
            m_bNotic = true;
            m_UnLockSkillList = new List<int>();
            m_bIsFirstClick = true;
            m_ShengLingList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDShengLingUnit>();
            CacheShengLingSelectBossList.Clear();
            // -1 marks "no cached copy-scene type", which makes GetDefaultLevel compute a level
            // from the table instead.
            CacheShengLingCopySceneType = -1;
            m_CacheCurSkillDict = new Dictionary<int, List<int>>();
        }

        /// <summary>
        /// Resets the pet to a fresh level-1 state. Mount 1 is marked unlocked, and every
        /// non-negative battle skill of mount row 1 is granted at level 0.
        /// </summary>
        public void Init()
        {
            m_Level = 1;
            m_Exp = 0;
            // A 30-byte mask holds bits for mount ids as indexed by BitOperator. SetPetMount and
            // IsActiveMount read and write this same array.
            m_Mount = new byte[30];
            BitOperator.SetBitFlag(m_Mount, 1, true);

            m_bNotic = true;
            m_SkillList.Clear();
            m_UnLockSkillList.Clear();
            m_bIsFirstClick = true;

            Tab_PetMount data = DataInstance<Tab_PetMount>.Instance.GetDataById(1);
            if (null != data)
            {
                for (int i = 0; i < data.BattleSkillList.Count; i++)
                {
                    int nSkillId = data.BattleSkillList[i];
                    // Negative entries in BattleSkillList are skipped here and in
                    // GetPetMountBySkillId, so they never become skills.
                    if (nSkillId >= 0)
                    {
                        GC_DispatchEventList.GC_SearchFriend_Ret.SMDPetSkillData skillData = new GC_DispatchEventList.GC_SearchFriend_Ret.SMDPetSkillData();
                        skillData.Id = nSkillId;
                        skillData.Level = 0;
                        this.m_SkillList.Add(skillData);
                        m_UnLockSkillList.Add(nSkillId);
                    }
                }
            }
        }

        /// <summary>
        /// Loads server data, replacing level, experience, mounts, selection and skills. Unlike
        /// Init(), it does not fill UnLockSkillList, so only skills added afterwards appear there.
        /// </summary>
        public void Init(GC_DispatchEventList.GC_SearchFriend_Ret.SMDPetData data)
        {
            this.m_Level = data.Level;
            this.m_Exp = data.Exp;
            this.m_Mount = data.PetMount;
            // Assigning through the property also pushes the selection to FittingManager.
            this.SelMountIdx = data.SelMountId;
            this.m_bNotic = true;
            // The skill list is cleared and refilled from data, and GetPetSkillLevel returns the
            // first matching id. The mount array reference is taken
            // from data, so SetPetMount writes into that same array.
            this.m_SkillList.Clear();
            this.m_SkillList.AddRange(data.MountSkill);
            m_UnLockSkillList.Clear();
            m_bIsFirstClick = true;
        }

        public int Level
        {
            get { return this.m_Level; }
        }

        public int Exp
        {
            get { return this.m_Exp; }
        }

        public int SelMountIdx
        {
            get { return this.m_SelMountIdx; }
            // Each assignment, whether from Init(data) or SetSelMountIndex, also calls
            // FittingManager.SetEquipId with EFittingType.Pet and the new index.
            set
            {
                this.m_SelMountIdx = value;
                Singleton<FittingManager>.Instance.SetEquipId(EFittingType.Pet, this.m_SelMountIdx);
            }
        }

        public bool Notic
        {
            get { return this.m_bNotic; }
            set { this.m_bNotic = value; }
        }

        public List<int> UnLockSkillList
        {
            get { return m_UnLockSkillList; }
        }

        public bool IsFirstClick
        {
            get { return m_bIsFirstClick; }
            set { m_bIsFirstClick = value; }
        }

        // 设置等级
        public void SetLevel(int nLevel)
        {
            this.m_Level = nLevel;
        }

        // 设置当前经验
        public void SetCurExp(int nExp)
        {
            this.m_Exp = nExp;
        }

        // 设置当前选择的坐骑
        public void SetSelMountIndex(int nIndex)
        {
            this.SelMountIdx = nIndex;
        }

        // 根据属性下标获取属性值
        public int GetPetAttrValueByIndex(int nIndex, Tab_PetBase nData)
        {
            int nRet = 0;
            if (null == nData)
            {
                return nRet;
            }

            nRet = GetPetAttrBaseValueByIndex(nIndex, nData);
            return nRet;
        }

        // 根据属性下标获取基础属性值
        public int GetPetAttrBaseValueByIndex(int nIndex, Tab_PetBase nData)
        {
            int nRet = 0;
            if (null == nData)
            {
                return nRet;
            }

            // Index 0 is HpMax, 1 is PMAttack, 2 is PMDefence and 3 is Speed. Any other index
            // leaves the result at 0.
            switch (nIndex)
            {
                case 0:
                    nRet = nData.HpMax;
                    break;
                case 1:
                    nRet = nData.PMAttack;
                    break;
                case 2:
                    nRet = nData.PMDefence;
                    break;
                case 3:
                    nRet = nData.Speed;
                    break;
            }

            return nRet;
        }

        // 根据属性下标获得AttrId
        public int GetPetAttrId(int nIndex)
        {
            switch (nIndex)
            {
                case 0:
                    return 0;
                case 1:
                    return 30;
                case 2:
                    return 31;
                case 3:
                    return 13;
            }
            return -1;
        }

        public bool IsActiveMount(int nId)
        {
            if (null == m_Mount)
            {
                return false;
            }

            return BitOperator.GetBitFlag(m_Mount, nId);
        }

        /// <summary>
        /// Sets the mount's bit in m_Mount, which is the array taken from server data after
        /// Init(data).
        /// </summary>
        public void SetPetMount(int nId)
        {
            BitOperator.SetBitFlag(m_Mount, nId, true);
        }

        /// <summary>
        /// Linear search that returns the first matching entry's level. It returns -1 when the
        /// skill is not learned, and AddNewPetSkill and CanLearnSkill use that -1 as "absent".
        /// </summary>
        public int GetPetSkillLevel(int nSkillId)
        {
            for (int i = 0; i < m_SkillList.Count; i++)
            {
                if (m_SkillList[i].Id == nSkillId)
                {
                    return m_SkillList[i].Level;
                }
            }
            return -1;
        }

        /// <summary>
        /// Scans every mount row and returns the first one whose BattleSkillList contains the skill
        /// id, in the table's enumeration order. It returns null if no row lists the id.
        /// </summary>
        public Tab_PetMount GetPetMountBySkillId(int nSkillId)
        {
            foreach (var item in DataInstance<Tab_PetMount>.Instance.GetData())
            {
                for (int i = 0; i < item.Value.BattleSkillList.Count; i++)
                {
                    int id = item.Value.BattleSkillList[i];
                    if (id >= 0 && id == nSkillId)
                    {
                        return item.Value;
                    }
                }
            }
            return null;
        }

        public int GetSkillCount()
        {
            return m_SkillList.Count;
        }

        /// <summary>
        /// Adds each id that is not yet learned at level 0 and records it in UnLockSkillList. An id
        /// repeated in the list is added once, because the first add makes GetPetSkillLevel return
        /// 0 for the repeat.
        /// </summary>
        public void AddNewPetSkill(List<int> list)
        {
            for (int i = 0; i < list.Count; i++)
            {
                int id = list[i];
                if (GetPetSkillLevel(id) < 0)
                {
                    GC_DispatchEventList.GC_SearchFriend_Ret.SMDPetSkillData skillData = new GC_DispatchEventList.GC_SearchFriend_Ret.SMDPetSkillData();
                    skillData.Id = id;
                    skillData.Level = 0;
                    this.m_SkillList.Add(skillData);
                    m_UnLockSkillList.Add(id);
                }
            }
        }

        /// <summary>
        /// Sets the level on the first entry with the id. If the skill is not learned, nothing
        /// changes.
        /// </summary>
        public void PetSkillLevelUp(int nSkillId, int nLevel)
        {
            for (int i = 0; i < m_SkillList.Count; i++)
            {
                if (m_SkillList[i].Id == nSkillId)
                {
                    m_SkillList[i].Level = nLevel;
                    return;
                }
            }
        }

        // 是否可以学习技能
        public bool CanLearnSkill(int nSkillId)
        {
            // Before checking cost, the skill must belong to a mount, that mount must be unlocked,
            // and the skill must be learned.
            Tab_PetMount mount = GetPetMountBySkillId(nSkillId);
            if (null == mount)
            {
                return false;
            }
            if (!IsActiveMount(mount.Id))
            {
                return false;
            }
            int nlevel = GetPetSkillLevel(nSkillId);
            if (nlevel < 0)
            {
                return false;
            }
            // Skill rows are keyed by base skill id plus level. For skill 5000 at level 2, the
            // current row is 5002 and the next is 5003.
            Tab_PetBattleSkill data = DataInstance<Tab_PetBattleSkill>.Instance.GetDataById(nSkillId + nlevel);
            if (null == data)
            {
                return false;
            }
            // When the next-level row is missing, the skill is at its maximum level and cannot be
            // learned further.
            Tab_PetBattleSkill nextData = DataInstance<Tab_PetBattleSkill>.Instance.GetDataById(nSkillId + nlevel + 1);
            if (null == nextData)
            {
                return false;
            }

            // The cost is the current-level row's item and count, compared against the backpack.
            if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(data.ItemId) < data.ItemCount)
            {
                return false;
            }

            return true;
        }

        // 是否可以解锁新的坐骑
        public bool CanUnlockAnyPetMount()
        {
            Dictionary<int, Tab_PetMount> dic = DataInstance<Tab_PetMount>.Instance.GetData();
            foreach (var item in dic)
            {
                if (2 == item.Value.UnLockType)          // 物品
                {
                    if (!IsActiveMount(item.Key))
                    {
                        if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(item.Value.UnLockParam) >= item.Value.UnLockParamSec)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        // 是否显示红点
        public bool CanShowTrainRedPoint()
        {
            return (CanShowLevelUpRedPoint() || CanShowSkillLevelUpRedPoint());
        }

        //能否升级
        public bool CanShowLevelUpRedPoint()
        {
            // A missing row for Level + 1 means the pet is at its maximum level, so no red point
            // is shown.
            Tab_PetBase data1 = DataInstance<Tab_PetBase>.Instance.GetDataById(Level + 1);
            if (null == data1)
            {
                return false;
            }
            Tab_PetBase data = DataInstance<Tab_PetBase>.Instance.GetDataById(Level);
            if (null == data)
            {
                return false;
            }
            Tab_CommonItem item = DataInstance<Tab_CommonItem>.Instance.GetDataById(data.ItemID);
            if (null == item)
            {
                return false;
            }
            int count = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(data.ItemID);

            // For rows with Step 5 or below, holding any of the level-up item is enough to show
            // the red point.
            if (data.Step <= 5)
                return count > 0;

            // Otherwise, the experience the held items give must cover the gap to the row's Exp.
            // With data.Exp 500, current Exp 200, UseParam 100 and 3 items, 300 >= 300 shows the
            // red point.
            int exp = data.Exp - Exp;
            if (item.UseParam * count >= exp)
            {
                return true;
            }
            return false;
        }

        //技能升级的红点
        public bool CanShowSkillLevelUpRedPoint()
        {
            var dic = DataInstance<Tab_PetBattleSkill>.Instance.GetData();

            // Tries every battle-skill table key as a skill id. Keys that no mount lists in
            // BattleSkillList fail inside CanLearnSkill, so only listed skill ids can succeed.
            foreach (var item in dic)
            {
                if (CanLearnSkill(item.Key))
                    return true;
            }

            return false;
        }

        // 圣灵列表
        public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDShengLingUnit> ShengLingList
        {
            get { return m_ShengLingList; }
        }

        /// <summary>
        /// Replaces the list, sorts it by Id, then rebuilds the per-group flag cache from the new
        /// units. Call this before CanPlaySkillEffect, which relies on that cache.
        /// </summary>
        public void FillShengLingData(List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDShengLingUnit> vList)
        {
            m_ShengLingList.Clear();
            m_ShengLingList.AddRange(vList);
            m_ShengLingList.Sort((left, right) => { return left.Id - right.Id; });

            InitSkillDict();
        }

        //初始化
        private void InitSkillDict()
        {
            // Every rebuild starts groups 8, 9 and 10 with three zero flags each, then copies in
            // flags for the units that are present.
            m_CacheCurSkillDict.Clear();
            List<int> left = new List<int>();
            left.Add(0);
            left.Add(0);
            left.Add(0);
            m_CacheCurSkillDict.Add(8, left);

            List<int> middle = new List<int>();
            middle.Add(0);
            middle.Add(0);
            middle.Add(0);
            m_CacheCurSkillDict.Add(9, middle);

            List<int> right = new List<int>();
            right.Add(0);
            right.Add(0);
            right.Add(0);
            m_CacheCurSkillDict.Add(10, right);

            for (int i = 0; i < m_ShengLingList.Count; i++)
            {
                GC_DispatchEventList.GC_SearchFriend_Ret.SMDShengLingUnit vData = m_ShengLingList[i];
                // Only units with Id above 7 have group flags. Their rows use offset 200000: Id 9
                // at Step 3 reads row 209003.
                if (vData.Id > 7)
                {
                    //ShengLingLevelUp Unit
                    int baseId = 200000 + vData.Id * (1000) + vData.Step;
                    Tab_ShengLingLevelUp data = DataInstance<Tab_ShengLingLevelUp>.Instance.GetDataById(baseId);
                    if (null != data)
                    {
                        for (int j = 0; j < data.IsActiveList.Count; j++)
                        {
                            // Writes into the list cached under the unit's own Id, one flag per
                            // IsActiveList position.
                            m_CacheCurSkillDict[vData.Id][j] = data.IsActiveList[j];
                        }
                    }
                }
            }
        }

        //更新
        private void UpdateSkill(Tab_ShengLingLevelUp vData, int nIndex)
        {
            int nJie = GetJieComponent(vData.Id);
            m_CacheCurSkillDict[nJie][nIndex] = vData.IsActiveList[nIndex];
        }

        //得到阶级组成
        private int GetJieComponent(int nId)
        {
            // Extracts the group id from a composite row id: 209003 % 100000 is 9003, and 9003 /
            // 1000 is 9.
            return (nId % (100000)) / (1000);
        }

        //看是否可以播放特效
        public bool CanPlaySkillEffect(Tab_ShengLingLevelUp vData, int nIndex)
        {
            bool bUpdate = false;

            //判断是否需要开启激活的Shader特效
            int nJie = GetJieComponent(vData.Id);
            if (!m_CacheCurSkillDict.ContainsKey(nJie))
            {
                return false;
            }

            if (m_CacheCurSkillDict[nJie][nIndex] != vData.IsActiveList[nIndex])
            {
                bUpdate = true;                                       //检测技能是否有变化
                UpdateSkill(vData, nIndex);                           //更新技能
            }

            return bUpdate;
        }

        //圣灵更新
        public void UpdateShengLing(GC_DispatchEventList.GC_SearchFriend_Ret.SMDShengLingUnit vUnit)
        {
            for (int i = 0; i < m_ShengLingList.Count; i++)
            {
                if (m_ShengLingList[i].Id == vUnit.Id)
                {
                    m_ShengLingList[i] = vUnit;
                }
            }
        }

        //圣灵添加
        public void AddShengLing(GC_DispatchEventList.GC_SearchFriend_Ret.SMDShengLingUnit vUnit)
        {
            bool bExit = true;
            for (int i = 0; i < m_ShengLingList.Count; i++)
            {
                if (m_ShengLingList[i].Id == vUnit.Id)
                {
                    bExit = false;
                    break;
                }
            }

            if (bExit)
            {
                m_ShengLingList.Add(vUnit);
                m_ShengLingList.Sort((left, right) => { return left.Id - right.Id; });
            }
        }

        // 通过ID找到系统中含有的圣灵
        public GC_DispatchEventList.GC_SearchFriend_Ret.SMDShengLingUnit GetShengLingItem(int nItemId)
        {
            for (int i = 0; i < m_ShengLingList.Count; ++i)
            {
                if (m_ShengLingList[i].Id == nItemId)
                {
                    return m_ShengLingList[i];
                }
            }

            return null;
        }

        // 得到升阶星星上有几颗星
        public static int GetShengLingStarCount(GC_DispatchEventList.GC_SearchFriend_Ret.SMDShengLingUnit vItem)
        {
            int nStarCount = 0;
            if (vItem.Step != 0)
            {
                if ((vItem.Step % 5) == 0)
                {
                    nStarCount = 5;
                }
                else
                {
                    nStarCount = vItem.Step % 5;
                }
            }

            return nStarCount;
        }

        // 根据升阶数得到阶级
        public static int GetShengLingJieLvl(int Step)
        {
            int nJieLvl = 0;
            if (Step / 5 > 0 && Step % 5 > 0)
            {
                nJieLvl = Step / 5 + 1;
            }
            else if (Step / 5 > 0 && Step % 5 == 0)
            {
                if ((Step / 5 - 1) != 0)
                {
                    nJieLvl = Step / 5;
                }
                else
                {
                    nJieLvl = 1;
                }
            }
            else
            {
                nJieLvl = 1;
            }

            return nJieLvl;
        }

        // 检测圣灵红点
        public bool CheckShengLingRedPoint()
        {
            // Gated on function-open bit 188 of PlayerDataPool.FunctionOpen. While that bit is
            // clear, no ShengLing red point is shown.
            if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, 188))
            {
                return false;
            }

            bool bOpen = false;
            Dictionary<int, Tab_ShengLingBase> tab = DataInstance<Tab_ShengLingBase>.Instance.GetData();
            // For each base-table id it checks activation, then strengthening, then stepping up,
            // and stops at the first one that is possible.
            foreach (var kvPair in tab)
            {
                int nItemId = kvPair.Key;
                if (CanShengLingJH(nItemId))
                {
                    bOpen = true;
                    break;
                }

                if (CanShengLingQH(nItemId))
                {
                    bOpen = true;
                    break;
                }

                if(CanShengLingJie(nItemId))
                {
                    bOpen = true;
                    break;
                }
            }
            return bOpen;
        }

        // 圣灵是否可以激活
        public bool CanShengLingJH(int nItemId)
        {
            bool bOpen = false;
            Tab_ShengLingBase vBase = DataInstance<Tab_ShengLingBase>.Instance.GetDataById(nItemId);
            if (vBase != null)
            {
                // 检测是否激活
                bool bCanJiHuo = true;
                for (int i = 0; i < m_ShengLingList.Count; ++i)
                {
                    if (m_ShengLingList[i].Id == nItemId)
                    {
                        bCanJiHuo = false;
                        break;
                    }
                }

                // 检测等级是否满足
                if (bCanJiHuo)
                {
                    if (GameManager.gameManager.PlayerDataPool.AttrData.Level >= vBase.UnlockLevel)
                    {
                        // 检测对应物品的数量
                        if (vBase.ItemId != -1)
                        {
                            int nCurCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(vBase.ItemId);
                            if (vBase.ItemCount <= nCurCount)
                            {
                                bOpen = true;
                            }
                        }
                        else
                        {
                            bOpen = true;
                        }
                    }
                }
            }

            return bOpen;
        }

        // 圣灵是否可以强化
        public bool CanShengLingQH(int nItemId)
        {
            bool bOpen = false;
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDShengLingUnit vItem = GetShengLingItem(nItemId);
            if (vItem != null)
            {
                int baseId = (100000 + nItemId * (1000) + vItem.Level);
                int nextId = (100000 + nItemId * (1000) + vItem.Level) + 1;
                var com1 = DataInstance<Tab_ShengLingLevelUp>.Instance.GetDataById(baseId);
                var com2 = DataInstance<Tab_ShengLingLevelUp>.Instance.GetDataById(nextId);
                if (com1 != null && com2 != null)
                {
                    int nCurCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(com1.ItemId);
                    if (nCurCount >= com1.ItemCount)
                    {
                        bOpen = true;
                    }
                }
            }

            return bOpen;
        }

        // 圣灵是否可以进阶
        public bool CanShengLingJie(int nItemId)
        {
            bool bOpen = false;
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDShengLingUnit vItem = GetShengLingItem(nItemId);
            if (vItem != null)
            {
                int baseId = (200000 + nItemId * (1000) + vItem.Step);
                int nextId = (200000 + nItemId * (1000) + vItem.Step) + 1;
                var com1 = DataInstance<Tab_ShengLingLevelUp>.Instance.GetDataById(baseId);
                var com2 = DataInstance<Tab_ShengLingLevelUp>.Instance.GetDataById(nextId);
                if (com1 != null && com2 != null)
                {
                    int nCurCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(com1.ItemId);
                    if (nCurCount >= com1.ItemCount)
                    {
                        bOpen = true;
                    }
                }
            }

            return bOpen;
        }

        //获得强化圣灵总等级
        public int GetAllShengLingEquipLvl()
        {
            int nTotalLvl = 0;
            for (int i = 0; i < m_ShengLingList.Count; i++)
            {
                nTotalLvl += m_ShengLingList[i].Level;
            }

            return nTotalLvl;
        }

        //获得中心圣灵的强化总等级
        public int GetCenterShengLingLvl()
        {
            int nTotalLvl = 0;
            for (int i = 0; i < m_ShengLingList.Count; i++)
            {
                if (m_ShengLingList[i].Id > 7)
                {
                    nTotalLvl += m_ShengLingList[i].Level;
                }
            }

            return nTotalLvl;
        }

        //可挑战件数量
        public static int GetShengLingBossCount()
        {
            if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, 189))
            {
                return 0;
            }

            int nCount = 0;
            Tab_ShengLingCopySceneLimit lastScene = null;
            Dictionary<int, Tab_ShengLingCopySceneLimit> tab = DataInstance<Tab_ShengLingCopySceneLimit>.Instance.GetData();
            foreach (var item in tab)
            {
                Tab_ShengLingCopySceneLimit unit = item.Value;
                // Inactive rows are skipped without ending the walk. Only an active row that fails
                // a condition ends it.
                if (unit.IsActive)
                {
                    bool bError = false;
                    // UnLockTypeList and UnLockParamList are read in parallel by index. A type of
                    // -1 is skipped, and types other than 0, 1 and 2 place no condition.
                    for (int i = 0; i < unit.UnLockTypeList.Count; i++)
                    {
                        int nType = unit.UnLockTypeList[i];
                        int nValue = unit.UnLockParamList[i];
                        if(nType != -1)
                        {
                            switch(nType)
                            {
                                case 0:                                  // 系统开放
                                    if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, nValue))
                                    {
                                        bError = true;
                                    }
                                    break;
                                case 1:                                  // 等级
                                    if (GameManager.gameManager.PlayerDataPool.AttrData.Level < nValue)
                                    {
                                        bError = true;
                                    }
                                    break;
                                case 2:                                     // 统帅
                                    // Passes only when the last decimal digit of ChangeJobId is 3
                                    // or more. For example, 23 passes and 12 fails.
                                    if (GameManager.gameManager.PlayerDataPool.ChangeJobId % 10 < 3)
                                    {
                                        bError = true;
                                    }
                                    break;
                            }
                        }
                    }

                    if (bError)
                    {
                        break;
                    }

                    lastScene = unit;
                }
            }

            if (null == lastScene)
            {
                nCount = 0;
            }
            else
            {
                nCount = lastScene.BossCount;
            }

            return nCount;
        }

        /// <summary>
        /// Reads the cached type from the global PlayerDataPool.PetData, not from an instance,
        /// because the method is static. A cached value other than -1 returns that row directly,
        /// which is null when no row has that id.
        /// </summary>
        public static Tab_ShengLingCopySceneType GetDefaultLevel()
        {
            Tab_ShengLingCopySceneType defaultLevel = null;
            if (GameManager.gameManager.PlayerDataPool.PetData.CacheShengLingCopySceneType != -1)
            {
                return DataInstance<Tab_ShengLingCopySceneType>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.PetData.CacheShengLingCopySceneType);
            }

            Dictionary<int, Tab_ShengLingCopySceneType> tab = DataInstance<Tab_ShengLingCopySceneType>.Instance.GetData();
            // Uses the same walk as GetShengLingBossCount, keeping the last active row before the
            // first failing one. Here type 2 compares the total ShengLing strengthen level, type 3
            // compares the total for units above Id 7, and type 0 is not checked.
            foreach (var item in tab)
            {
                Tab_ShengLingCopySceneType unit = item.Value;
                if (unit.IsActive)
                {
                    bool bError = false;
                    for (int i = 0; i < unit.UnLockTypeList.Count; i++)
                    {
                        int nType = unit.UnLockTypeList[i];
                        int nValue = unit.UnLockParamList[i];
                        if (nType != -1)
                        {
                            switch (nType)
                            {
                                case 1:                                  // 等级
                                    if (GameManager.gameManager.PlayerDataPool.AttrData.Level < nValue)
                                    {
                                        bError = true;
                                    }
                                    break;
                                case 2:                                 // 圣灵强化总等级
                                    if (GameManager.gameManager.PlayerDataPool.PetData.GetAllShengLingEquipLvl() < nValue)
                                    {
                                        bError = true;
                                    }
                                    break;
                                case 3:                                     // 中心圣灵强化总等级
                                    if (GameManager.gameManager.PlayerDataPool.PetData.GetCenterShengLingLvl() < nValue)
                                    {
                                        bError = true;
                                    }
                                    break;
                            }
                        }
                    }

                    if (bError)
                    {
                        break;
                    }

                    defaultLevel = unit;
                }
            }

            //开服活动难度都不行 就给个默认的
            if (null == defaultLevel)
                defaultLevel = DataInstance<Tab_ShengLingCopySceneType>.Instance.GetData()[1];

            return defaultLevel;
        }

        /// <summary>
        /// Set to -1 in the constructor. Any other value makes GetDefaultLevel return that
        /// copy-scene type row directly.
        /// </summary>
        public int CacheShengLingCopySceneType { get; set; }
    }
}
