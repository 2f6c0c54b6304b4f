/*
 * Holds the local player's avatar collection: skins keyed by id as AvatarUnit values, plus level,
 * exp and the equipped cloth and weapon ids. Server data enters through Init and UpdateAvatarUnit.
 * AddUnGetAvatar fills in unowned placeholder units from the skin table, so owned and unowned
 * skins are looked up the same way. Equipped ids are copied into FittingManager on every set, and
 * try-on ids are read back from it. Ids that become owned are queued for the red dot, and the same
 * red-dot check also scans the backpack for decomposable avatar-related items.
 */
using System;
using System.Collections.Generic;
using Shark;
using Games.Item;

public class AvatarData
{
    /// <summary>
    /// Skins keyed by id. The first unit added for an id wins, because AddAvatarUnit skips ids that
    /// are already present.
    /// </summary>
    private Dictionary<int, AvatarUnit> m_AvatarDict = new Dictionary<int, AvatarUnit>();
    /// <summary>
    /// Ids flagged as newly obtained, with no duplicates. Entries leave only through
    /// RemoveGetNewAvatar.
    /// </summary>
    private List<int> m_GetNewAvatarList = new List<int>();
    private int m_AvatarLevel;
    private int m_AvatarExp;

    /// <summary>
    /// Both equip ids start at -1 and keep that value until Init or a setter assigns them.
    /// </summary>
    private int m_EquipClothId = -1;
    private int m_EquipWeapon = -1;

    /// <summary>
    /// Try-on ids are kept in FittingManager, not here, and these properties only read them.
    /// </summary>
    public int TryClothId
    {
        get { return FittingManager.Instance.GetTryId(EFittingType.EFT_CLOTH); }
    }

    public int TryWeaponId
    {
        get { return FittingManager.Instance.GetTryId(EFittingType.EFT_WEAPON); }
    }

    /// <summary>
    /// Each assignment is passed on to FittingManager, so its equipped cloth id matches this field.
    /// </summary>
    public int EquipClothId
    {
        get { return m_EquipClothId; }
        set
        {
            m_EquipClothId = value;
            FittingManager.Instance.SetEquipId(EFittingType.EFT_CLOTH, m_EquipClothId);
        }
    }
    /// <summary>
    /// Same forwarding as EquipClothId, for the weapon slot.
    /// </summary>
    public int EquipWeaponId
    {
        get { return m_EquipWeapon; }
        set
        {
            m_EquipWeapon = value;
            FittingManager.Instance.SetEquipId(EFittingType.EFT_WEAPON, m_EquipWeapon);
        }
    }

    public int AvatarLevel
    {
        get { return m_AvatarLevel; }
        set { m_AvatarLevel = value; }
    }

    public int AvatarExp
    {
        get { return m_AvatarExp; }
        set { m_AvatarExp = value; }
    }

    /// <summary>
    /// Duplicate ids are ignored, so a placeholder added earlier is not replaced by an owned unit
    /// passed in later. DelAvatarUnit and UpdateAvatarUnit handle replacement themselves.
    /// </summary>
    private void AddAvatarUnit(AvatarUnit vUnit)
    {
        if (m_AvatarDict.ContainsKey(vUnit.Id) == false)
        {
            m_AvatarDict.Add(vUnit.Id, vUnit);
        }
    }

    /// <summary>
    /// Existing entries are not cleared first, and units whose id is already held are skipped. Call
    /// this before AddUnGetAvatar, because placeholders added first would block the owned units for
    /// those ids.
    /// </summary>
    public void Init(GC_DispatchEventList.GC_SearchFriend_Ret.SMDAvatarData vAvatarData)
    {
        EquipClothId = vAvatarData.SelectModelId; EquipWeaponId = vAvatarData.SelectWeaponId;

        for (int i = 0; i < vAvatarData.AvatarUnits.Count; ++i)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDAvatarUnit data = vAvatarData.AvatarUnits[i];
            AddAvatarUnit(new AvatarUnit(data));
        }

        AvatarLevel = vAvatarData.AvatarLevel;
        AvatarExp = vAvatarData.AvatarExp;
    }

    public void SetLevelAndExp(int nLevel, int nExp)
    {
        AvatarLevel = nLevel;
        AvatarExp = nExp;
    }

    /// <summary>
    /// 添加未获得的外形数据
    /// </summary>
    public void AddUnGetAvatar()
    {
        // Walks every skin table row and adds a placeholder only for ids not already in the
        // dictionary, so owned units are never overwritten.
        Dictionary<int, Tab_PlayerSkinBase>.Enumerator iter = DataInstance<Tab_PlayerSkinBase>.Instance.GetData().GetEnumerator();
        while (iter.MoveNext())
        {
            if (m_AvatarDict.ContainsKey(iter.Current.Key) == false)
            {
				Tab_PlayerSkinBase info = iter.Current.Value;
				if (info.OccupationLimit == GameManager.gameManager.PlayerDataPool.AttrData.MenPai)
				{
					// only skins of the local player's occupation
	                AddAvatarUnit(new AvatarUnit(iter.Current.Value));
				}
            }
        }
        iter.Dispose();
    }

    /// <summary>
    /// Drops the held unit and, if the skin table still has the id, puts back an unowned
    /// placeholder built from that row. The occupation filter of AddUnGetAvatar is not applied
    /// here. Ids not held do nothing.
    /// </summary>
    public void DelAvatarUnit(int nId)
    {
        if (m_AvatarDict.ContainsKey(nId))
        {
            RemoveAvatarUnit(nId);
            Tab_PlayerSkinBase skinData = DataInstance<Tab_PlayerSkinBase>.Instance.GetDataById(nId);
            if (skinData != null)
            {
                AddAvatarUnit(new AvatarUnit(skinData));
            }
        }
    }

    /// <summary>
    /// Returns null for ids not held, including skins that AddUnGetAvatar filtered out.
    /// </summary>
    public AvatarUnit GetAvatarUnit(int nId)
    {
        if (m_AvatarDict.ContainsKey(nId))
        {
            return m_AvatarDict[nId];
        }
        return null;
    }

    public AvatarUnit GetTryClothUnit()
    {
        return GetAvatarUnit(TryClothId);
    }

    public AvatarUnit GetTryWeaponUnit()
    {
        return GetAvatarUnit(TryWeaponId);
    }

    /// <summary>
    /// Returns null when either the avatar or its part is missing.
    /// </summary>
    public AvatarPartUnit GetAvatarPartUnit(int nId, int nPartId)
    {
        AvatarUnit unit = GetAvatarUnit(nId);
        if (unit != null)
        {
            return unit.GetPartUnit(nPartId);
        }
        return null;
    }

    private void RemoveAvatarUnit(int nId)
    {
        m_AvatarDict.Remove(nId);
    }

    public void UpdateAvatarUnit(GC_DispatchEventList.GC_SearchFriend_Ret.SMDAvatarUnit vAvatarUnit)
    {
        int id = vAvatarUnit.Id;
        if (m_AvatarDict.ContainsKey(id))
        {
            // Read before the update, because AvatarUnit.UpdateAvatarUnit sets UnGet to false. A
            // placeholder turning into an owned skin is what marks it as new.
            bool bWasUnGet = m_AvatarDict[id].UnGet;
            m_AvatarDict[id].UpdateAvatarUnit(vAvatarUnit);
            if (bWasUnGet)
            {
                AddGetNewAvatar(id);
            }
        }
        else
        {
            // Ids not held before, or held only as unowned entries, are flagged as new. Updates to
            // owned units never raise the flag.
            AddAvatarUnit(new AvatarUnit(vAvatarUnit));
            // AddGetNewAvatar still drops ids that have no Tab_FittingBase row.
            AddGetNewAvatar(vAvatarUnit.Id);
        }
    }

	// combine all avatar unit to server-style data.
    public List<GC_DispatchEventList.GC_SearchFriend_Ret.AvatarColorInfo> GetUIAvatarInfo()
    {
        // The cloth entry is filled before the weapon entry. A try id missing from the dictionary
        // is skipped, so the list holds zero to two entries.
        List<GC_DispatchEventList.GC_SearchFriend_Ret.AvatarColorInfo> listAvatarInfo = new List<GC_DispatchEventList.GC_SearchFriend_Ret.AvatarColorInfo>();
        FillAvatarInfo(listAvatarInfo, FittingManager.Instance.GetTryId(EFittingType.EFT_CLOTH));
        FillAvatarInfo(listAvatarInfo, FittingManager.Instance.GetTryId(EFittingType.EFT_WEAPON));
        return listAvatarInfo;
    }

    /// <summary>
    /// 填充发到服务器的结构
    /// </summary>
    private void FillAvatarInfo(List<GC_DispatchEventList.GC_SearchFriend_Ret.AvatarColorInfo> vList, int nId)
    {
        // Builds one AvatarColorInfo. ModelId comes from the unit's skin table row, and each
        // non-null part adds an AvatarPart with its PartId and Color, in dictionary order.
        if (m_AvatarDict.ContainsKey(nId))
        {
            AvatarUnit unit = m_AvatarDict[nId];
            Tab_PlayerSkinBase skinBase = DataInstance<Tab_PlayerSkinBase>.Instance.GetDataById(unit.Id);
            GC_DispatchEventList.GC_SearchFriend_Ret.AvatarColorInfo info = new GC_DispatchEventList.GC_SearchFriend_Ret.AvatarColorInfo();
            info.ModelId = skinBase.ModelID;
            Dictionary<int, AvatarPartUnit>.ValueCollection.Enumerator iter = unit.DictAvatarParts.Values.GetEnumerator();
            while (iter.MoveNext())
            {
                AvatarPartUnit partUnit = iter.Current;
                if (partUnit != null)
                {
                    GC_DispatchEventList.GC_SearchFriend_Ret.AvatarPart part = new GC_DispatchEventList.GC_SearchFriend_Ret.AvatarPart();
                    part.PartId = partUnit.PartId;
                    part.Color = partUnit.Color;
                    info.Part.Add(part);
                }
            }
            iter.Dispose();
            vList.Add(info);
        }
    }

    /// <summary>
    /// Calls CleanUp on every unit but leaves the dictionary, the new-avatar list, level and exp
    /// unchanged.
    /// </summary>
    public void Reset()
    {
        Dictionary<int, AvatarUnit>.ValueCollection.Enumerator iter = m_AvatarDict.Values.GetEnumerator();
        while (iter.MoveNext())
        {
            AvatarUnit unit = iter.Current;
            if (unit != null)
            {
                unit.CleanUp();
            }
        }
        iter.Dispose();
    }

    /// <summary>
    /// 检查是否显示外形红点
    /// </summary>
    public bool CanShowRedPoint()
    {
        // Any pending new-avatar id is enough, so the backpack scan runs only when the list is
        // empty.
        if (m_GetNewAvatarList.Count > 0)
            return true;

        return CanShowDecomposeRedPoint();
    }

    public void RemoveGetNewAvatar(int nId)
    {
        m_GetNewAvatarList.Remove(nId);
    }

    public void AddGetNewAvatar(int nId)
    {
        // Only ids with a Tab_FittingBase row are recorded, so each recorded id has a type for
        // CanShowGetNewAvatarRedPoint to match.
        if (DataInstance<Tab_FittingBase>.Instance.GetDataById(nId) == null)
            return;

        if (m_GetNewAvatarList.Contains(nId) == false)
        {
            m_GetNewAvatarList.Add(nId);
        }
    }

    public bool IsGetNewAvatar(int nId)
    {
        return m_GetNewAvatarList.Contains(nId);
    }

    /// <summary>
    /// True when the Tab_FittingBase Type of any pending new id equals nType. Ids whose row is
    /// missing are skipped.
    /// </summary>
    public bool CanShowGetNewAvatarRedPoint(int nType)
    {
        for (int i = 0; i < m_GetNewAvatarList.Count; ++i)
        {
            Tab_FittingBase data = DataInstance<Tab_FittingBase>.Instance.GetDataById(m_GetNewAvatarList[i]);
            if (data != null && nType == data.Type)
            {
                return true;
            }
        }
        return false;
    }

    //! 判断背包是否有可以分解的外形相关道具
    public bool CanShowDecomposeRedPoint()
    {
        // Stops at the first item that CanDecomposeItem accepts in red-dot mode. That mode leaves
        // out plain skin, weapon skin and wing skin items.
        List<CItem> ConsumeItemList = GameManager.gameManager.PlayerDataPool.BackPack.GetList();
        for (int i = 0; i < ConsumeItemList.Count; ++i)
        {
            CItem item = ConsumeItemList[i];
            if (CanDecomposeItem(item, true))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Checks UseLogicId against the three expiry item kinds first. With bIsForRedPoint false,
    /// skin, weapon skin and wing skin items are also accepted with no further check. Items with no
    /// common item row return false.
    /// </summary>
    public bool CanDecomposeItem(CItem vItem, bool bIsForRedPoint)
    {
        if (vItem.GetCommonItemTab == null)
            return false;

        if (vItem.GetCommonItemTab.UseLogicId == (int)EPropFunctionType.EPFT_SKIN_OVERDUE)
        {
            // Integer division drops the last digit to get the base skin id, so item 12347 gives
            // 12340. The item counts only if that skin is held with an ExpireTime below zero.
            int nModelId = (vItem.ItemId / 10) * 10;
            AvatarUnit avatarInfo = GetAvatarUnit(nModelId);
            if (avatarInfo != null && avatarInfo.ExpireTime < 0)
            {
                return true;
            }
        }
        if (vItem.GetCommonItemTab.UseLogicId == (int)EPropFunctionType.EPFT_Wing_OVERDUE)
        {
            // Wings use the same last-digit rounding, checked against WingData instead.
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDWingUnit wingInfo = GameManager.gameManager.PlayerDataPool.WingData.GetWingUnit((vItem.ItemId / 10) * 10);
            if (wingInfo != null && wingInfo.ExpireTime < 0)
            {
                return true;
            }
        }
        if (vItem.GetCommonItemTab.UseLogicId == (int)EPropFunctionType.EPFT_PET_MOUNT_MOUNT_OVERDUE)
        {
            // Mount expiry items count when PetData reports the mount given by UseParam as active.
            if (GameManager.gameManager.PlayerDataPool.PetData.IsActiveMount(vItem.GetCommonItemTab.UseParam) == true)
            {
                return true;
            }
        }
        if (bIsForRedPoint == false)
        {
            if (vItem.GetCommonItemTab.UseLogicId == (int)EPropFunctionType.EPFT_SKIN || vItem.GetCommonItemTab.UseLogicId == (int)EPropFunctionType.EPFT_WEAPON_SKIN)
            {
                return true;
            }
            else if (vItem.GetCommonItemTab.UseLogicId == (int)EPropFunctionType.EPFT_WING_SKIN)
            {
                return true;
            }
        }
        return false;
    }
}
