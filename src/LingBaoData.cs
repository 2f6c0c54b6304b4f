/*
 * Keeps the client's copy of a player's unit list from a server message and answers questions
 * about it by joining each unit with static tables. It checks whether a unit can be unlocked,
 * computes combat power from level rows and attribute rates, and decides whether red-point hints
 * show for unlocking, attribute refining, levelling and decomposing. FillLingBaoData replaces the
 * backing message, UnLockLingBaoUnit and UpdateLingBaoUnit edit its list, and unit lookups read
 * through LingBaoList, so queries see the latest of these calls. Level-up rows are keyed as unit
 * id times 1000 plus level, and type rows as unit id divided by 10. LoginData holds account and
 * session fields and parses server-list and notice text into dictionaries keyed by row id.
 */
using Games.Item;
using System.Collections.Generic;
using Shark;
using Games;
using UnityEngine;
using SMDLingBaoData = Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDLingBaoData;
using SMDLingBaoUnit = Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDLingBaoUnit;
public class LingBaoData
{
    /// <summary>
    /// Starts as an empty message from the constructor and is replaced wholesale by
    /// FillLingBaoData.
    /// </summary>
    private SMDLingBaoData m_LingBaoData;
    public bool AutoSelectLevelUp;
    public bool AutoSelectQiLing;
    /// <summary>
    /// Yields null when no message is held, which is why each list method below checks for null
    /// before using it.
    /// </summary>
    public List<SMDLingBaoUnit> LingBaoList
    {
        get
        {
            return m_LingBaoData != null ? m_LingBaoData.LingBaoList : null;
        }
    }
    /// <summary>
    /// Unlike LingBaoList, the point getters read m_LingBaoData directly, so they require a
    /// non-null message to be held.
    /// </summary>
    public int LingBaoPointPurple
    {
        get
        {
            return m_LingBaoData.LingBaoPointPurple;
        }
    }
    public int LingBaoPointOragne
    {
        get
        {
            return m_LingBaoData.LingBaoPointOrange;
        }
    }
    public int LingBaoPointRed
    {
        get
        {
            return m_LingBaoData.LingBaoPointRed;
        }
    }
    public int LingBaoPointGold
    {
        get
        {
            return m_LingBaoData.LingBaoPointGold;
        }
    }
    /// <summary>
    /// Starts at -1 and is not read within this class.
    /// </summary>
    public int ItemSelectId = -1;
    public LingBaoData()
    {
        m_LingBaoData = new SMDLingBaoData();
    }
    public void FillLingBaoData(SMDLingBaoData data)
    {
        m_LingBaoData = data;
    }
    /// <summary>
    /// Returns 1 when unit1's quality is lower or equal and -1 otherwise, so a sort using it puts
    /// higher quality first; for qualities 3 and 5 it returns 1, placing the quality-5 item ahead.
    /// </summary>
    public int CompareTo(CItem unit1, CItem unit2)
    {
        if(unit1.GetQuality() <= unit2.GetQuality())
        {
            return 1;
        }
        return -1;
    }
    /// <summary>
    /// Adds the unit only when a list exists and Contains does not already find it, so repeated
    /// unlock messages for the same object do not duplicate it.
    /// </summary>
    public void UnLockLingBaoUnit(SMDLingBaoUnit nUnit)
    {
        if (LingBaoList == null)
        {
            return;
        }
        if (LingBaoList.Contains(nUnit))
        {
            return;
        }
        LingBaoList.Add(nUnit);
    }
    /// <summary>
    /// Scans in order and swaps in nUnit for every entry with the same Id; an unknown Id changes
    /// nothing, and the scan ends at the first null entry, leaving later entries unchecked.
    /// </summary>
    public void UpdateLingBaoUnit(SMDLingBaoUnit nUnit)
    {
        if(LingBaoList == null || LingBaoList.Count == 0)
        {
            return;
        }
        for(int i = 0; i < LingBaoList.Count; i++)
        {
            var tempUnit = LingBaoList[i];
            if(tempUnit == null)
            {
                return;
            }
            if(tempUnit.Id == nUnit.Id)
            {
                LingBaoList[i] = nUnit;
            }
        }
    }
    /// <summary>
    /// Returns the first entry with a matching Id, or null when there is no list, the list is
    /// empty, nothing matches, or a null entry is reached first; most other methods rely on this
    /// lookup to decide whether a unit is owned.
    /// </summary>
    public SMDLingBaoUnit GetLingBaoUnitById(int nId)
    {
        if (LingBaoList == null || LingBaoList.Count == 0)
        {
            return null;
        }
        for (int i = 0; i < LingBaoList.Count; i++)
        {
            var tempUnit = LingBaoList[i];
            if (tempUnit == null)
            {
                return null;
            }
            if(tempUnit.Id == nId)
            {
                return tempUnit;
            }
        }
        return null;
    }
    /// <summary>
    /// Decides from the unit's base row whether it can be unlocked now; it does not check whether
    /// the unit is already owned, and tips show only when bIsShowTip is set and the level or
    /// item-count test fails.
    /// </summary>
    public bool CanUnLockLingBao(int nId, bool bIsShowTip)
    {
        if (nId < 0)
        {
            return false;
        }
        Tab_LingBaoBase tabData = DataInstance<Tab_LingBaoBase>.Instance.GetDataById(nId);
        if (tabData == null)
        {
            return false;
        }
        int nUnLockType = tabData.UnlockType;
        if (nUnLockType == 0)
        {
            //不能解锁
            return false;
        }
        else if (nUnLockType == 1)
        {
            //前置灵宝要求
            int nParam1 = tabData.UnlockParam;
            int nParam2 = tabData.UnlockParamSec;
            // Type 1 needs the prerequisite unit UnlockParam at level UnlockParamSec or higher;
            // for example, with UnlockParamSec 5 a prerequisite at level 4 fails with a tip, while
            // a prerequisite not owned fails with no tip.
            var tempUnit = GetLingBaoUnitById(nParam1);
            if(tempUnit == null)
            {
                return false;
            }
            if(tempUnit.Level < nParam2)
            {
                if (bIsShowTip)
                {
                    MessageTipManager.ShowTips(1135, new object[0]);
                }
                return false;
            }
        }
        else if (nUnLockType == 2)
        {
            //前置道具要求
            int nParam1 = tabData.UnlockParam;
            int nParam2 = tabData.UnlockParamSec;
            // Type 2 needs at least UnlockParamSec of item UnlockParam in the backpack; negative
            // parameters fail at once without a tip.
            if (nParam1 < 0 || nParam2 < 0)
            {
                return false;
            }
            if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(nParam1) < nParam2)
            {
                if (bIsShowTip)
                {
                    MessageTipManager.ShowTips(11647, new object[0]);
                }
                return false;
            }
        }
        // Any UnlockType other than 0, 1 or 2 reaches here and counts as unlockable.
        return true;
    }
    //获取灵宝战斗力
    public int GetLingBaoCombatPower(int nId)
    {
        // Passing true means a unit with no refined attributes adds nothing beyond its base power.
        return GetBaseCombatPower(nId) + GetQiLingCombatPower(nId, true);
    }
    //获取基础属性的战斗力
    public int GetBaseCombatPower(int nId)
    {
        // For an unowned id the level-1 row is used, so id 12 reads row 12001; an owned unit at
        // level 7 reads row 12007.
        SMDLingBaoUnit tempUnit = GetLingBaoUnitById(nId);
        Tab_LingBaoLevelUp tabLevelUpData;
        int nHPAttrAdd = 0;
        if(tempUnit == null)
        {
            tabLevelUpData = DataInstance<Tab_LingBaoLevelUp>.Instance.GetDataById(nId * 1000 + 1);
            if(tabLevelUpData == null)
            {
                return 0;
            }
        }
        else
        {
            Tab_LingBaoBase tabData = DataInstance<Tab_LingBaoBase>.Instance.GetDataById(tempUnit.Id);
            if(tabData == null)
            {
                return 0;
            }
            tabLevelUpData = DataInstance<Tab_LingBaoLevelUp>.Instance.GetDataById(tempUnit.Id * 1000 + tempUnit.Level);
            if(tabLevelUpData == null)
            {
                return 0;
            }
            // Only a unit attribute with AttrId 3 that also appears in the base row sets the
            // bonus, as Rate/10000 times that row's value; with Rate 5000 and value 200 the bonus
            // is 100, and if several match the last one wins.
            if(tempUnit.AttrList.Count > 0)
            {
                for(int i = 0; i < tempUnit.AttrList.Count; i++)
                {
                    int nAttrId = tempUnit.AttrList[i].AttrId;
                    if (nAttrId < 0)
                    {
                        continue;
                    }
                    for(int j = 0; j < tabData.AttrIdList.Count; j++)
                    {
                        if(nAttrId == tabData.AttrIdList[j] && nAttrId == 3)
                        {
                            nHPAttrAdd = (int)(tempUnit.AttrList[i].Rate / 10000f * tabData.AttrValueList[j]);
                        }
                    }
                }
            }
        }
        int nCombatPower = 0;
        // Each level-row attribute becomes value × (1 + bonus/10000) × its Tab_AttrPowerBase
        // ratio, truncated before summing; a bonus of 100 scales every attribute by 1.01. Every
        // attribute id here needs a Tab_AttrPowerBase row.
        for (int i = 0; i < tabLevelUpData.AttrIdList.Count; i++)
        {
            float fCombatPower = tabLevelUpData.AttrValueList[i] * (1f + nHPAttrAdd / 10000f)
                * DataInstance<Tab_AttrPowerBase>.Instance.GetDataById(tabLevelUpData.AttrIdList[i]).Ratio;
            nCombatPower += (int)fCombatPower;
        }
        return nCombatPower;
    }
    //获取器灵属性的战斗力
    public int GetQiLingCombatPower(int nId, bool bActualCombat)
    {
        // Unowned units give 0, and the refine row is looked up by the base row's Type rather than
        // by unit id.
        SMDLingBaoUnit tempUnit = GetLingBaoUnitById(nId);
        if (tempUnit == null)
        {
            return 0;
        }
        Tab_LingBaoBase tabData = DataInstance<Tab_LingBaoBase>.Instance.GetDataById(tempUnit.Id);
        if (tabData == null)
        {
            return 0;
        }
        Tab_LingBaoQiLing tabDataQiLing = DataInstance<Tab_LingBaoQiLing>.Instance.GetDataById(tabData.Type);
        if (tabDataQiLing == null)
        {
            return 0;
        }
        float fCombatPower = 0;
        // With no refined attributes, real combat counts nothing; the preview path scales each
        // base value by DefaultAttrValue/10000, converts it with CalcCombatPowerByAdd, and keeps
        // the smallest result instead of a sum. With values 100 and 300 and a default of 5000, the
        // inputs are 50 and 150.
        if (tempUnit.AttrList.Count == 0)
        {
            if (bActualCombat)
            {
                return 0;
            }
            for (int i = 0; i < tabData.AttrIdList.Count; i++)
            {
                int nAttrId = tabData.AttrIdList[i];
                if(nAttrId < 0)
                {
                    continue;
                }
                int nAttrValue = tabDataQiLing.DefaultAttrValue;
                if(nAttrValue < 0)
                {
                    continue;
                }
                float fAttrValue = tabData.AttrValueList[i] * nAttrValue / 10000f;
                fAttrValue = MyUtility.CalcCombatPowerByAdd((int)fAttrValue, nAttrId);
                if (i == 0)
                {
                    fCombatPower = fAttrValue;
                }
                else if(i > 0)
                {
                    fCombatPower = Mathf.Min(fCombatPower, fAttrValue);
                }
            }
            return (int)fCombatPower;
        }
        else
        {
            // Sums, over refined attributes that match a base attribute id, the converted power of
            // value × Rate/10000 truncated to int; Rate 10000 gives the full table value, and
            // attributes with no matching base id add nothing.
            int nTempPower = 0;
            for (int i = 0; i < tempUnit.AttrList.Count; i++)
            {
                int nAttrId = tempUnit.AttrList[i].AttrId;
                if (nAttrId < 0)
                {
                    continue;
                }
                for (int j = 0; j < tabData.AttrIdList.Count; j++)
                {
                    if (nAttrId == tabData.AttrIdList[j])
                    {
                        fCombatPower = MyUtility.CalcCombatPowerByAdd((int)(tabData.AttrValueList[j] * tempUnit.AttrList[i].Rate / 10000f), nAttrId);
                        nTempPower += (int)fCombatPower;
                    }
                }
            }
            return nTempPower;
        }
    }
    //检查是否存在解锁的红点
    public bool CheckUnLockRedPoint(int nId)
    {
        // An already-owned unit never shows an unlock hint, and a missing base row or type row (id
        // 123 reads type row 12) also returns false.
        var tempUnit = GetLingBaoUnitById(nId);
        if(tempUnit != null)
        {
            return false;
        }
        Tab_LingBaoBase tabData = DataInstance<Tab_LingBaoBase>.Instance.GetDataById(nId);
        if (tabData == null)
        {
            return false;
        }

        Tab_LingBaoType tabTypeData = DataInstance<Tab_LingBaoType>.Instance.GetDataById(nId / 10);
        if(tabTypeData == null)
        {
            return false;
        }

        int nType = tabData.UnlockType;
        // Tests the same level condition as CanUnLockLingBao type 1 but without tips, and also
        // requires the prerequisite's base row to exist.
        if(nType == 1)
        {
            Tab_LingBaoBase tabData1 = DataInstance<Tab_LingBaoBase>.Instance.GetDataById(tabData.UnlockParam);
            if (tabData1 == null)
            {
                return false;
            }
            var tempUnit1 = GetLingBaoUnitById(tabData.UnlockParam);
            if(tempUnit1 == null)
            {
                return false;
            }
            if(tempUnit1.Level < tabData.UnlockParamSec)
            {
                return false;
            }
            return true;
        }
        else if(nType == 2)
        {
            // Same item-count test as CanUnLockLingBao type 2, without tips or the
            // negative-parameter check.
            if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(tabData.UnlockParam) < tabData.UnlockParamSec)
            {
                return false;
            }
            return true;
        }
        // Type 0 and any other type give no hint here, although CanUnLockLingBao lets unknown
        // types pass.
        return false;
    }
    //检查是否存在器灵的红点
    public bool CheckQiLingRedPoint(int nId)
    {
        // Shows a refine hint for an owned unit whose base, type and refine rows exist, when its
        // attributes are not all maxed and the backpack holds the refine item count.
        SMDLingBaoUnit tempUnit = GetLingBaoUnitById(nId);
        if(tempUnit == null)
        {
            return false;
        }
        Tab_LingBaoBase tabData = DataInstance<Tab_LingBaoBase>.Instance.GetDataById(tempUnit.Id);
        if(tabData == null)
        {
            return false;
        }
        Tab_LingBaoType tabTypeData = DataInstance<Tab_LingBaoType>.Instance.GetDataById(tempUnit.Id/10);
        if(tabTypeData == null)
        {
            return false;
        }

        Tab_LingBaoQiLing tabQiLingData = DataInstance<Tab_LingBaoQiLing>.Instance.GetDataById(tabData.Type);
        if(tabQiLingData == null)
        {
            return false;
        }

        // Counts as maxed only when the unit has as many attributes as its base row and each Rate
        // is 10000; three of three at 10000 returns false, while fewer attributes than the base
        // row skip this test.
        if(tabData.AttrIdList.Count == tempUnit.AttrList.Count)
        {
            int nCount = 0;
            for(int i = 0; i < tempUnit.AttrList.Count; i++)
            {
                if(tempUnit.AttrList[i].Rate == 10000)
                {
                    nCount++;
                }
            }
            if(nCount == tempUnit.AttrList.Count)
            {
                return false;
            }
        }

        if(GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(tabQiLingData.ItemId) < tabQiLingData.ItemCount)
        {
            return false;
        }
        return true;
    }
    //检查是否存在升级的红点
    public bool CheckLevelUpRedPoint(int nId)
    {
        // Needs both the current level row and the next one, so id 12 at level 7 reads rows 12007
        // and 12008; a unit at its top level returns false.
        SMDLingBaoUnit tempUnit = GetLingBaoUnitById(nId);
        if (tempUnit == null)
        {
            return false;
        }
        Tab_LingBaoBase tabData = DataInstance<Tab_LingBaoBase>.Instance.GetDataById(tempUnit.Id);
        if (tabData == null)
        {
            return false;
        }
        Tab_LingBaoType tabTypeData = DataInstance<Tab_LingBaoType>.Instance.GetDataById(tempUnit.Id / 10);
        if (tabTypeData == null)
        {
            return false;
        }
        Tab_LingBaoLevelUp tabLevelData = DataInstance<Tab_LingBaoLevelUp>.Instance.GetDataById(tempUnit.Id * 1000 + tempUnit.Level);
        if(tabLevelData == null)
        {
            return false;
        }
        Tab_LingBaoLevelUp tabLevelDataNext = DataInstance<Tab_LingBaoLevelUp>.Instance.GetDataById(tempUnit.Id * 1000 + tempUnit.Level + 1);
        if(tabLevelDataNext == null)
        {
            return false;
        }
        // The money type and cost come from the current level's row, not the next level's.
        if(GameManager.gameManager.PlayerDataPool.Money.GetMoneyByType(tabLevelData.MoneyType) < tabLevelData.MoneyCost)
        {
            return false;
        }
        return true;
    }
    //检查分解灵宝的红点
    public bool CheckDecomposeRedPoint()
    {
        // True as soon as any backpack item's common-table id is one of the four ids listed below.
        List<CItem> ItemList = GameManager.gameManager.PlayerDataPool.BackPack.GetList();
        for (int i = 0; i < ItemList.Count; i++)
        {
            CItem tempItem = ItemList[i];
            if (tempItem.GetCommonItemTab.Id == 103000410 || tempItem.GetCommonItemTab.Id == 103000411
                || tempItem.GetCommonItemTab.Id == 103000412 || tempItem.GetCommonItemTab.Id == 103000413)
            {
                return true;
            }
        }
        return false;
    }
    //检查升级红点
    public bool CanLevelUp()
    {
        // Returns true at the first owned unit passing CheckLevelUpRedPoint; null entries are
        // skipped here, whereas the id lookup stops at them.
        bool bFlag = false;
        if(LingBaoList == null)
        {
            return bFlag;
        }
        for (int i = 0; i < LingBaoList.Count; i++)
        {
            var tempUnit = LingBaoList[i];
            if (tempUnit == null)
            {
                continue;
            }
            if (CheckLevelUpRedPoint(tempUnit.Id))
            {
                return true;
            }
        }
        return bFlag;
    }
    /// <summary>
    /// Returns true at the first owned unit passing CheckQiLingRedPoint, skipping null entries.
    /// </summary>
    public bool CanQiLing()
    {
        bool bFlag = false;
        if (LingBaoList == null)
        {
            return bFlag;
        }
        for (int i = 0; i < LingBaoList.Count; i++)
        {
            var tempUnit = LingBaoList[i];
            if (tempUnit == null)
            {
                continue;
            }
            if (CheckQiLingRedPoint(tempUnit.Id))
            {
                return true;
            }
        }
        return bFlag;
    }
    //检查灵宝界面tab页的红点
    public bool CanShowLingBaoTabRedPoint()
    {
        bool bFlag1 = false;
        bool bFlag2 = false;
        bool bFlag3 = false;
        bool bFlag4 = false;
        if (LingBaoList == null)
        {
            return false;
        }
        for (int i = 0; i < LingBaoList.Count; i++)
        {
            var tempUnit = LingBaoList[i];
            if (tempUnit == null)
            {
                continue;
            }
            if (CheckQiLingRedPoint(tempUnit.Id))
            {
                bFlag1 = true;
                break;
            }
        }

        for (int i = 0; i < LingBaoList.Count; i++)
        {
            var tempUnit = LingBaoList[i];
            if (tempUnit == null)
            {
                continue;
            }
            if (CheckLevelUpRedPoint(tempUnit.Id))
            {
                bFlag2 = true;
                break;
            }
        }

        // The dictionary enumerator is driven by hand, and Dispose runs after the loop whether it
        // ends by break or exhaustion.
        Dictionary<int, Tab_LingBaoBase>.Enumerator em = DataInstance<Tab_LingBaoBase>.Instance.GetData().GetEnumerator();
        while (em.MoveNext())
        {
            var info = em.Current;
            if (CheckUnLockRedPoint(info.Key))
            {
                bFlag3 = true;
                break;
            }
        }
        em.Dispose();
        bFlag4 = CheckDecomposeRedPoint();
        return bFlag1 || bFlag2 || bFlag3 || bFlag4;
    }

    //是否和灵宝解锁道具符合
    public bool CheckUnLockItem(int nId, int nItemId)
    {
        Tab_LingBaoBase tabData = DataInstance<Tab_LingBaoBase>.Instance.GetDataById(nId);
        if (tabData == null)
        {
            return false;
        }
        if (tabData.UnlockType == 2 && tabData.UnlockParam == nItemId)
        {
            return true;
        }
        return false;
    }
}
public class LoginData
{
    /// <summary>
    /// Login identity and session fields; only the methods below change them in this class, and
    /// some also write PlayerPreferenceData.
    /// </summary>
    public class AccountData
    {
        public string m_account = string.Empty;
        public string m_accountName = string.Empty;
        public string m_strSession = string.Empty;
        public string m_strSign = string.Empty;
        public int m_nIdChannel = -1;
        public string m_strChannelData = string.Empty;

        public string m_strGameId = string.Empty;
        public string m_strGameKey = string.Empty;
        public string m_strServerName = string.Empty;
        public int m_nServerId = -1;

        public string m_strToken = string.Empty;
        public string m_strVerifyUrl = string.Empty;
        public string m_pf = string.Empty;//平台
        public string m_pfkey = string.Empty;//鉴权串
        public string m_accessToken = string.Empty;//敏感token

        public string m_time = string.Empty;
        public string m_sdkUserId = string.Empty;
        public bool m_bInit = false;
        public int ysdkLoginType;

        public long m_nGameStartTime = 0;
        public bool m_bIsSavedAccount = false;
        public string m_subPlatformId;
        public string m_subGameId;

        /// <summary>
        /// Sets a local account with empty session and sign, channel -1 and init flag on, and
        /// stores the account as the persisted last account.
        /// </summary>
        public void SetTestData(string account)
        {
            m_account = account;
            m_strSession = string.Empty;
            m_strSign = string.Empty;
            m_bInit = true;
            m_nIdChannel = -1;
            PlayerPreferenceData.LastAccount = m_account;
        }

        /// <summary>
        /// Clears the account and keeps the validation string as the session, marking the data
        /// initialized.
        /// </summary>
        public void SetChannelData(string validateInfo)
        {
            m_account = string.Empty;
            m_strSession = validateInfo;
            m_bInit = true;
        }
        /// <summary>
        /// Persists userID as both last account and user id, and keeps sign in m_strSign.
        /// </summary>
        public void SetAccountInfo(string userID, string sign, string accessToken, int gameServerValidateInfo)
        {
            PlayerPreferenceData.LastAccount = userID;
            PlayerPreferenceData.UserID = userID;
            m_strSign = sign;
        }
        /// <summary>
        /// Resets the identity, session and flag fields and the persisted account and user id;
        /// fields such as m_strSign, channel and server keep their values.
        /// </summary>
        public void CleanData()
        {
            m_account = string.Empty;
            m_accountName = string.Empty;
            m_strSession = string.Empty;
            m_bInit = false;
            m_bIsSavedAccount = false;
            PlayerPreferenceData.LastAccount = string.Empty;
            PlayerPreferenceData.UserID = string.Empty;
        }

        /// <summary>
        /// Reuses the persisted last account, or creates one from the current tick count and
        /// persists it, so later calls return the same value.
        /// </summary>
        private string GetTestAccount()
        {
            string account = PlayerPreferenceData.LastAccount;
            if (string.IsNullOrEmpty(account))
            {
                account = System.DateTime.Now.Ticks.ToString();
                PlayerPreferenceData.LastAccount = account;
            }
            return account;
        }
    }

    public AccountData AccData = new AccountData();
    public string TxtServerList = "";
    public string TxtNoticeList = "";
    public string TxtSecServerList = "";

    /// <summary>
    /// Keyed by the id each parsed row reports; the first row with a given id is kept and later
    /// ones are ignored.
    /// </summary>
    public Dictionary<int, Shark.Tab_ServerList> ServerList = new Dictionary<int, Shark.Tab_ServerList>();
    public Dictionary<int, Shark.Tab_PlacardInfo> NoticeList = new Dictionary<int, Shark.Tab_PlacardInfo>();
    public Dictionary<int, Shark.Tab_ServerList> SecServerList = new Dictionary<int, Shark.Tab_ServerList>();

    /// <summary>
    /// Splits on '\n' and starts at index 1, so the first line is treated as a header; blank lines
    /// and lines starting with '#' are skipped. "hdr\n5\t...\n#x" yields one row with id 5, and a
    /// trailing '\r' from CRLF text stays on each line passed to Load.
    /// </summary>
    public void ReadSvrLst(string txtSvrLst)
    {
        string[] data = txtSvrLst.Split('\n');
        for (int i = 1; i < data.Length; i++)
        {
            if (!string.IsNullOrEmpty(data[i]) && !data[i].StartsWith("#"))
            {
                Shark.Tab_ServerList tab = new Shark.Tab_ServerList();
                tab.Load(data[i]);
                // Entries are never cleared, so repeated calls add to the rows already loaded.
                if (!ServerList.ContainsKey(tab.Id))
                {
                    ServerList.Add(tab.Id, tab);
                }
            }
        }
    }
    /// <summary>
    /// Same line rules as ReadSvrLst, keyed by the row's ID field and adding to NoticeList across
    /// calls.
    /// </summary>
    public void ReadNotices(string txtNotices)
    {
        string[] data = txtNotices.Split('\n');
        for (int i = 1; i < data.Length; i++)
        {
            if (!string.IsNullOrEmpty(data[i]) && !data[i].StartsWith("#"))
            {
                Shark.Tab_PlacardInfo tab = new Shark.Tab_PlacardInfo();
                tab.Load(data[i]);
                if (!NoticeList.ContainsKey(tab.ID))
                {
                    NoticeList.Add(tab.ID, tab);
                }
            }
        }
    }
}
