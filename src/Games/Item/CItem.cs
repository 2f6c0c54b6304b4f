/*
 * Represents one client-side inventory item. It holds the fields received from the server (id,
 * guid, bind flag, count, data, timers, star and upgrade levels, extra attributes) and lazily
 * cached rows from Tab_CommonItem and Tab_EquipAttr. An instance is built by a protocol
 * constructor or reused through InitComItem or InitEquipItem, and it is reset by CleanUp, which
 * restores the -1 sentinels that the query methods test. Nearly every query goes through
 * GetCommonItemTab, so a missing table row makes a query return -1, 0, false or an empty string
 * rather than throw. Combat power sums table ratios times attribute values, filtered by the main
 * player's attack type. Cooldown, pack and expiry checks read GameManager and ServerTimeHelper.
 */
using System.Collections.Generic;
using Games.GlobeDefine;
using Shark;
using UnityEngine;
using System;
using Games.GlobeDefine;

namespace Games.Item
{
    public class CItem
    {
        public int m_nItemId;
        /// <summary>
        /// Stays -1 until a protocol constructor or Init call assigns it. StartCount treats a value
        /// of zero or below as an item with no server instance and reads its stars from the table.
        /// </summary>
        private long m_nItemGuid;
        private bool m_bBindFlag;
        private int m_nItemCount;
        /// <summary>
        /// GetTmpItemRemainTime reads this as a server-time timestamp when it is positive. -1 or 0
        /// means there is none.
        /// </summary>
        private long m_nItemData;
        private bool m_ShowGetPath = true;
        /// <summary>
        /// Holds the result of the last GetExAttrPower run that had an attribute list. It is reset
        /// to -1 by the constructors, the Init calls and CleanUp.
        /// </summary>
        private int m_ExAttrCombatValue;

		/// <summary>
		/// Backed by m_CuiLianLevel, declared further down. The protocol paths overwrite it only
		/// when the message marks the level as specified.
		/// </summary>
		public int CuiLianLevel
		{
			get
			{
				return m_CuiLianLevel;
			}
			set
			{
				m_CuiLianLevel = value;
			}
		}

        public int ShenBingLevel { get; set; }
        public int BaoShiLevel { get; set; }
        public int ShenQiLvl { get; set; }

        /// <summary>
        /// Each entry packs an attribute id and its amount as amount * 100 + id. For example, 1507
        /// means id 7 with amount 15 (1507 % 100 = 7, 1507 / 100 = 15). Only positive values from
        /// the equip message are kept, so the list has 0 to 4 entries, or is null for
        /// non-equipment.
        /// </summary>
        private List<int> m_ArtifactAttrList;
        private int m_nStarCount;
        private int m_DealCD;

        /// <summary>
        /// -1 means the item never expires in IsTimeOut. Any other value is compared with
        /// ServerTimeHelper.CurServerTime.
        /// </summary>
        private long m_ActiveTime = -1;

        private int m_nItemUseCount;
        private bool IsConsumption;
        private List<EquipSetStone> m_StoneHoles;

        /// <summary>
        /// These are caches filled on demand by GetCommonItemTab and GetEquipAttrTab. The protocol
        /// paths also assign them directly.
        /// </summary>
        private Tab_CommonItem m_vItemInfo = null;
        private Tab_EquipAttr m_vEquipInfo = null;

        private int m_CuiLianLevel;

        public int ItemId
        {
            get { return m_nItemId; }
            set { m_nItemId = value; }
        }

        public long ItemGuid
        {
            get { return m_nItemGuid; }
            set { m_nItemGuid = value; }
        }

        public bool BindFlag
        {
            get { return m_bBindFlag; }
            set { m_bBindFlag = value; }
        }

        public int ItemCount
        {
            get { return m_nItemCount; }
            set { m_nItemCount = value; }
        }

        public long ItemData
        {
            get { return m_nItemData; }
            set { m_nItemData = value; }
        }

        public int ItemDealCD
        {
            get { return m_DealCD; }
            set { m_DealCD = value; }
        }

        public bool ItemShowGetPath
        {
            get { return m_ShowGetPath; }
            set { m_ShowGetPath = value; }
        }

        public int ItemUseCount
        {
            get { return m_nItemUseCount; }
            set { m_nItemUseCount = value; }
        }

        /// <summary>
        /// Only the equip constructor creates this list. The default constructor and the
        /// common-item constructor leave it null, and no other code shown adds stones to it.
        /// </summary>
        public List<EquipSetStone> StoneHoles
        {
            get { return m_StoneHoles; }
        }

        /// <summary>
        /// Builds an empty item that IsValid rejects, because the item id is -1. Every numeric
        /// field starts at its "none" sentinel.
        /// </summary>
        public CItem()
        {
            m_nItemId = -1;
            m_nItemGuid = -1;
            m_bBindFlag = false;
            m_nItemCount = 0;
            m_nItemData = -1;
            m_ExAttrCombatValue = -1;
            m_vItemInfo = null;
            m_vEquipInfo = null;
            m_ArtifactAttrList = null;
            m_ActiveTime = -1;
            m_StoneHoles = null;
            m_nStarCount = -1;
            m_DealCD = 0;
            m_ShowGetPath = true;
            IsConsumption = false;
            ShenBingLevel = 0;
            BaoShiLevel = 0;
            m_nItemUseCount = 0;
            m_CuiLianLevel = 0;
        }

        /// <summary>
        /// Builds a non-equipment item from a SMDComItem message. The equip table and the artifact
        /// list stay null, so equipment-only queries return their defaults.
        /// </summary>
        public CItem(GC_DispatchEventList.GC_SearchFriend_Ret.SMDComItem nItem)
        {
            m_nItemId = nItem.ItemId;
            m_nItemGuid = nItem.ItemGuid;
            m_bBindFlag = nItem.ItemBind;
            m_nItemCount = nItem.ItemCount;
            m_nItemData = nItem.ItemData;
            m_ExAttrCombatValue = -1;
            m_vItemInfo = DataInstance<Tab_CommonItem>.Instance.GetDataById(m_nItemId);
            m_vEquipInfo = null;
            m_ArtifactAttrList = null;
            // The expiry comes from DeletTime here. InitComItem instead sets ActiveTime to -1, so
            // the two ways of loading the same message differ in IsTimeOut.
            m_ActiveTime = nItem.DeletTime;
            for (int i = 0; i < 3; i++)
            {
                GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipExAttr m_ArtifactAttr = new GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipExAttr();
            }
            m_StoneHoles = null;
            m_nStarCount = -1;
            m_DealCD = nItem.ItemDealCd;
            m_ShowGetPath = true;

            // Only the last decimal digit of ItemAttr sets the consumption flag. For example, 23
            // gives 3, so IsConsumption is true, and 40 gives 0, so it is false. The full value is
            // still kept as the use count below.
            if (nItem.ItemAttr % 10 == 0)
            {
                IsConsumption = false;
            }
            else
            {
                IsConsumption = true;
            }
            ShenBingLevel = 0;
            BaoShiLevel = 0;
            m_nItemUseCount = (int)nItem.ItemAttr;

            // When the level is unspecified, m_CuiLianLevel keeps its field default of 0.
            if (nItem.CuiLianLevelSpecified)
                m_CuiLianLevel = nItem.CuiLianLevel;
        }

        /// <summary>
        /// Builds an equipment item from a SMDEquipItem message. Its count is fixed at 1, and both
        /// table rows are looked up immediately, so they do not wait for the lazy getters.
        /// </summary>
        public CItem(GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipItem nEquip)
        {
            m_nItemId = nEquip.ItemId;
            m_nItemGuid = nEquip.ItemGuid;
            m_bBindFlag = nEquip.ItemBind;
            m_nItemData = nEquip.ItemData;
            m_nItemCount = 1;
            m_DealCD = nEquip.ItemDealCd;
            m_ShowGetPath = true;
            m_ExAttrCombatValue = -1;

            m_vItemInfo = DataInstance<Tab_CommonItem>.Instance.GetDataById(m_nItemId);
            m_vEquipInfo = DataInstance<Tab_EquipAttr>.Instance.GetDataById(m_nItemId);

            m_ArtifactAttrList = new List<int>();
            m_StoneHoles = new List<EquipSetStone>();

            m_nStarCount = nEquip.StarCount;

            m_ActiveTime = nEquip.ActiveTime;

            IsConsumption = false;
           
            // The four packed attribute slots are copied in order, and zero or negative slots are
            // skipped. The list index therefore does not match the slot number once a slot is
            // empty.
            if (nEquip.AttrAndValue1 > 0)
            {
                m_ArtifactAttrList.Add(nEquip.AttrAndValue1);
            }
            if (nEquip.AttrAndValue2 > 0)
            {
                m_ArtifactAttrList.Add(nEquip.AttrAndValue2);
            }
            if (nEquip.AttrAndValue3 > 0)
            {
                m_ArtifactAttrList.Add(nEquip.AttrAndValue3);
            }
            if (nEquip.AttrAndValue4 > 0)
            {
                m_ArtifactAttrList.Add(nEquip.AttrAndValue4);
            }

            // An unspecified level falls back to 0 so that a reused message field cannot carry a
            // stale value.
            if (nEquip.ShenBingLevelSpecified)
                ShenBingLevel = nEquip.ShenBingLevel;
            else
                ShenBingLevel = 0;

            if (nEquip.BaoShiLevelSpecified)
                BaoShiLevel = nEquip.BaoShiLevel;
            else
                BaoShiLevel = 0;
        }

        /// <summary>
        /// Reloads this instance from a SMDComItem message, mirroring the common-item constructor,
        /// except that ActiveTime is always set to -1. ShenBingLevel, BaoShiLevel and StoneHoles
        /// are not touched and keep whatever the instance held before.
        /// </summary>
        public void InitComItem(GC_DispatchEventList.GC_SearchFriend_Ret.SMDComItem nItem)
        {
            m_nItemId = nItem.ItemId;
            m_nItemGuid = nItem.ItemGuid;
            m_bBindFlag = nItem.ItemBind;
            m_nItemCount = nItem.ItemCount;
            m_nItemData = nItem.ItemData;
            m_ExAttrCombatValue = -1;
            m_vItemInfo = DataInstance<Tab_CommonItem>.Instance.GetDataById(m_nItemId);
            m_vEquipInfo = null;
            m_ArtifactAttrList = null;
            m_nStarCount = -1;
            m_DealCD = nItem.ItemDealCd;
            m_ShowGetPath = true;
            m_ActiveTime = -1;
            if (nItem.ItemAttr % 10 == 0)
            {
                IsConsumption = false;
            }
            else
            {
                IsConsumption = true;
            }
            m_nItemUseCount = (int)nItem.ItemAttr;

            // The existing CuiLianLevel is kept when the message does not carry one.
            if (nItem.CuiLianLevelSpecified)
                m_CuiLianLevel = nItem.CuiLianLevel;
        }

        /// <summary>
        /// Reloads this instance from a SMDEquipItem message, applying the same attribute filtering
        /// as the equip constructor. StoneHoles, ShenBingLevel, BaoShiLevel and CuiLianLevel are
        /// not touched here and keep their earlier values.
        /// </summary>
        public void InitEquipItem(GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipItem nEquip)
        {
            m_nItemId = nEquip.ItemId;
            m_nItemGuid = nEquip.ItemGuid;
            m_bBindFlag = nEquip.ItemBind;
            m_nItemData = nEquip.ItemData;
            m_nItemCount = 1;
            m_DealCD = nEquip.ItemDealCd;
            m_ShowGetPath = true;
            m_ExAttrCombatValue = -1;
            m_vItemInfo = DataInstance<Tab_CommonItem>.Instance.GetDataById(m_nItemId);
            m_vEquipInfo = DataInstance<Tab_EquipAttr>.Instance.GetDataById(m_nItemId);
            m_ArtifactAttrList = new List<int>();
            m_nStarCount = nEquip.StarCount;
            
            IsConsumption = false;
            if (nEquip.AttrAndValue1 > 0)
            {
                m_ArtifactAttrList.Add(nEquip.AttrAndValue1);
            }
            if (nEquip.AttrAndValue2 > 0)
            {
                m_ArtifactAttrList.Add(nEquip.AttrAndValue2);
            }
            if (nEquip.AttrAndValue3 > 0)
            {
                m_ArtifactAttrList.Add(nEquip.AttrAndValue3);
            }
            if (nEquip.AttrAndValue4 > 0)
            {
                m_ArtifactAttrList.Add(nEquip.AttrAndValue4);
            }

            m_ActiveTime = nEquip.ActiveTime;
        }

        /// <summary>
        /// Returns the instance to the default-constructor state for the fields it lists.
        /// StoneHoles, ShenBingLevel, BaoShiLevel and ShenQiLvl keep their values.
        /// </summary>
        public void CleanUp()
        {
            m_nItemId = -1;
            m_nItemGuid = -1;
            m_bBindFlag = false;
            m_nItemCount = 0;
            m_nItemData = -1;
            m_ExAttrCombatValue = -1;
            m_vItemInfo = null;
            m_vEquipInfo = null;
            m_ArtifactAttrList = null;
            m_nStarCount = -1;
            m_DealCD = 0;
            m_ShowGetPath = true;
            m_ActiveTime = -1;
            IsConsumption = false;
            m_nItemUseCount = 0;
            m_CuiLianLevel = 0;
        }

        /// <summary>
        /// An item counts as valid only with a positive id that resolves to a Tab_CommonItem row.
        /// Calling this also fills the cached row as a side effect.
        /// </summary>
        public bool IsValid()
        {
            if (m_nItemId <= 0 || GetCommonItemTab == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Loads the row once and then serves it from the cache. For an id of zero or below, the
        /// getter clears the cache and returns null. Changing ItemId through its setter does not
        /// clear a cached row, so the row of the earlier id stays in use until CleanUp or an Init
        /// call replaces it.
        /// </summary>
        public Tab_CommonItem GetCommonItemTab
        {
            get
            {
                if (m_nItemId > 0)
                {
                    if (m_vItemInfo == null)
                    {
                        m_vItemInfo = DataInstance<Tab_CommonItem>.Instance.GetDataById(m_nItemId);
                    }
                    return m_vItemInfo;
                }
                m_vItemInfo = null;
                return null;
            }
        }

        /// <summary>
        /// A non-null cache is returned without rechecking the common row. Otherwise the equip row
        /// is looked up only when the common row's ClassID is 4, and it stays null for every other
        /// class or when the common row is missing.
        /// </summary>
        public Tab_EquipAttr GetEquipAttrTab
        {
            get
            {
                if (m_vEquipInfo != null)
                {
                    return m_vEquipInfo;
                }
                if (GetCommonItemTab != null)
                {
                    if (GetCommonItemTab.ClassID == 4)
                    {
                        m_vEquipInfo = DataInstance<Tab_EquipAttr>.Instance.GetDataById(m_nItemId);
                        // A ClassID-4 item without an equip row is reported through
                        // Debug.LogError, and null is still returned to the caller.
                        if (m_vEquipInfo == null)
                        {
                            Debug.LogError("Tab_EquipAttr±í ID Îª " + m_nItemId + "µÄÊý¾Ý²»´æÔÚ£¡ÇëÑÏ¸ñ¼ì²éTXT¡¢EXCELÏà¹ØÎÄ¼þ£¡");
                        }
                    }
                    else
                    {
                        m_vEquipInfo = null;
                    }
                }
                else
                {
                    m_vEquipInfo = null;
                }
                return m_vEquipInfo;
            }
        }

        public List<int> ArtifactAttrList
        {
            get { return m_ArtifactAttrList; }
        }

        /// <summary>
        /// For a ClassID-4 item without a server guid (zero or below), the stars come from the
        /// equip table row. Every other item returns the stored count, which is -1 unless a message
        /// or the setter supplied one.
        /// </summary>
        public int StartCount
        {
            get
            {
                if (GetCommonItemTab.ClassID == 4)
                {
                    if (m_nItemGuid <= 0)
                    {
                        return GetEquipAttrTab.StarCount;
                    }
                    else
                    {
                        return m_nStarCount;
                    }
                }
                else
                {
                    return m_nStarCount;
                }
            }
            set { m_nStarCount = value; }
        }

        public long ActiveTime
        {
            get { return m_ActiveTime; }
            set { m_ActiveTime = value; }
        }

        /// <summary>
        /// The common-row accessors below share one pattern. GetCommonItemTab is called to fill the
        /// cache, then m_vItemInfo is read directly, and the sentinel is returned when no row
        /// exists.
        /// </summary>
        public int SortId()
        {
            int nSortId = -1;
            if (this.GetCommonItemTab != null)
            {
                nSortId = m_vItemInfo.SortId;
            }
            return nSortId;
        }

        public bool IsEquipMent()
        {
            bool bIsEquipMent = false;
            if (this.GetCommonItemTab != null)
            {
                bIsEquipMent = m_vItemInfo.ClassID == (int)EM_Item_Type.item_type_equip;
            }
            return bIsEquipMent;
        }

        public bool IsDiamond()
        {
            bool bIsDiamond = false;
            if (this.GetCommonItemTab != null)
            {
                bIsDiamond = m_vItemInfo.ClassID == (int)EM_Item_Type.item_type_diamond;
            }
            return bIsDiamond;
        }

        public bool IsMaterial()
        {
            bool bIsMaterial = false;
            if (this.GetCommonItemTab != null)
            {
                bIsMaterial = (m_vItemInfo.SubClassID == (int)EM_Item_Sub_Type.item_sub_type_essential);
            }
            return bIsMaterial;
        }

        /// <summary>
        /// For equipment, the quality threshold depends on the equip row: Component 2 needs at
        /// least Blue quality, while every other component needs at least Purple. Non-equipment
        /// uses the table's own IsRareItem flag.
        /// </summary>
        public bool IsRareItem()
        {
            if (this.GetCommonItemTab == null)
            {
                return false;
            }
            if (GetCommonItemTab.ClassID == (int)EM_Item_Type.item_type_equip)
            {
                if (GetEquipAttrTab.Component == 2)
                {
                    if (GetCommonItemTab.Quality >= (int)(EM_QualityId.EM_QualityId_Blue))
                        return true;
                    else
                        return false;
                }
                else
                if (GetCommonItemTab.Quality >= (int)(EM_QualityId.EM_QualityId_Purple))
                    return true;
                else
                    return false;
            }
            else
                return GetCommonItemTab.IsRareItem;
        }

        public bool CanDecompose()
        {
            bool bCanDecompose = false;
            if (this.GetCommonItemTab != null)
            {
                // Any positive DecomposeId marks the item as decomposable. Zero or negative values
                // do not.
                bCanDecompose = m_vItemInfo.DecomposeId > 0 ? true : false;
            }
            return bCanDecompose;
        }
        
        public bool IsMountEquipMent()
        {
            bool bIsMountEquipMent = false;
            if (this.GetCommonItemTab != null)
            {
                bIsMountEquipMent = m_vItemInfo.ClassID == (int)EM_Item_Type.item_type_mount_equip;
            }
            return bIsMountEquipMent;
        }

        public bool IsZhenFaItem()
        {
            bool bIsZhenFaItem = false;
            if (GetCommonItemTab != null)
            {
                bIsZhenFaItem = (m_vItemInfo.ClassID == (int)EM_Item_Type.ItemType_ZhenFa);
            }
            return bIsZhenFaItem;
        }

        /// <summary>
        /// Returns the same MinLevelRequire value as GetMinLevelRequire.
        /// </summary>
        public int GetEquipLevel()
        {
            int nEquipLevel = -1;
            if (this.GetCommonItemTab != null)
            {
                nEquipLevel = m_vItemInfo.MinLevelRequire;
            }
            return nEquipLevel;
        }

        /// <summary>
        /// Reads JieLvl from the equip row. It returns -1 for items with no equip row, including
        /// every item whose ClassID is not 4.
        /// </summary>
        public int GetEquipStep()
        {
            int nEquipStep = -1;
            if (this.GetEquipAttrTab != null)
            {
                nEquipStep = GetEquipAttrTab.JieLvl;
            }
            return nEquipStep;
        }

        /// <summary>
        /// Decides whether an attribute id may count toward combat power. For Component 2, magic
        /// weapon and talisman equipment, physical attack counts only for a main player whose
        /// attack type is ItemAtk_WU, and magic attack only for ItemAtk_FA. Every other attribute
        /// and component passes. The equip row must exist, because Component is read without a null
        /// check.
        /// </summary>
        public bool CanAddCombatForAttack(int nAttrId)
        {
            int nAttackType = 0;
            if (GetEquipAttrTab.Component == 2 || GetEquipAttrTab.Component == (int)EquipConent.EQUIP_MAGICWEAPON || GetEquipAttrTab.Component == (int)EquipConent.EQUIP_TALISMAN)
            {
                // Without an ObjManager or a main player, the attack type cannot be resolved, so
                // these components contribute nothing at all.
                if (Singleton<ObjManager>.GetInstance() == null || Singleton<ObjManager>.GetInstance().MainPlayer == null)
                    return false;

                // The attack type is found in two steps: the player's MenPai selects an occupation
                // row, whose RoleBaseId selects a Tab_RoleBaseAttr row. If the occupation row is
                // missing, nAttackType stays 0 and is compared as it is.
                Tab_OccupationBase occuTab = DataInstance<Tab_OccupationBase>.Instance.GetDataById(Singleton<ObjManager>.GetInstance().MainPlayer.MenPai);
                if (occuTab != null)
                {
                    nAttackType = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(occuTab.RoleBaseId).AttackType;
                }

                if (nAttrId == (int)EPlayerAttr.ePA_Attack && nAttackType != (int)EItemAttr_Atk.ItemAtk_WU)
                    return false;

                if (nAttrId == (int)EPlayerAttr.ePA_MagicAttack && nAttackType != (int)EItemAttr_Atk.ItemAtk_FA)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Adds up Ratio * value over the equip row's four fixed attributes and the packed artifact
        /// attributes. It returns -1 when there is no equip row.
        /// </summary>
        public int GetCombatValue()
        {
            if (this.GetEquipAttrTab == null)
            {
                return -1;
            }
            float nCombatValue = 0;
            Tab_AttrPowerBase attrPowerData;
            // Attribute slots with an id below 0 are empty. Ids with no Tab_AttrPowerBase row add
            // nothing.
            if (this.GetEquipAttrTab.Attribute0ID >= 0 && CanAddCombatForAttack(this.GetEquipAttrTab.Attribute0ID))
            {
                attrPowerData = DataInstance<Tab_AttrPowerBase>.Instance.GetDataById(this.GetEquipAttrTab.Attribute0ID);
                if (attrPowerData != null)
                {
                    nCombatValue = nCombatValue + attrPowerData.Ratio * this.GetEquipAttrTab.Attribute0Value;
                }
            }
            if (this.GetEquipAttrTab.Attribute1ID >= 0 && CanAddCombatForAttack(this.GetEquipAttrTab.Attribute1ID))
            {
                attrPowerData = DataInstance<Tab_AttrPowerBase>.Instance.GetDataById(this.GetEquipAttrTab.Attribute1ID);
                if (attrPowerData != null)
                {
                    nCombatValue = nCombatValue + attrPowerData.Ratio * this.GetEquipAttrTab.Attribute1Value;
                }
            }
            if (this.GetEquipAttrTab.Attribute2ID >= 0 && CanAddCombatForAttack(this.GetEquipAttrTab.Attribute2ID))
            {
                attrPowerData = DataInstance<Tab_AttrPowerBase>.Instance.GetDataById(this.GetEquipAttrTab.Attribute2ID);
                if (attrPowerData != null)
                {
                    nCombatValue = nCombatValue + attrPowerData.Ratio * this.GetEquipAttrTab.Attribute2Value;
                }
            }
            if (this.GetEquipAttrTab.Attribute3ID >= 0 && CanAddCombatForAttack(this.GetEquipAttrTab.Attribute3ID))
            {
                attrPowerData = DataInstance<Tab_AttrPowerBase>.Instance.GetDataById(this.GetEquipAttrTab.Attribute3ID);
                if (attrPowerData != null)
                {
                    nCombatValue = nCombatValue + attrPowerData.Ratio * this.GetEquipAttrTab.Attribute3Value;
                }
            }
            if (m_ArtifactAttrList != null)
            {
                for (int i = 0; i < m_ArtifactAttrList.Count; i++)
                {
                    // Each packed entry is split into id (last two digits) and amount (the rest).
                    // For example, 1507 with a Ratio of 2.0 adds 2.0 * 15 = 30.
                    int nAttrId = m_ArtifactAttrList[i] % 100;
                    if (CanAddCombatForAttack(nAttrId))
                    {
                        attrPowerData = DataInstance<Tab_AttrPowerBase>.Instance.GetDataById(nAttrId);
                        if (attrPowerData != null)
                        {
                            nCombatValue = nCombatValue + attrPowerData.Ratio * (m_ArtifactAttrList[i] / 100);
                        }
                    }
                }
            }
            // Convert.ToInt32 rounds the float to the nearest integer, with ties going to the even
            // number: 12.5 gives 12 and 13.5 gives 14. GetExAttrPower truncates instead.
            return Convert.ToInt32(nCombatValue);
        }

        /// <summary>
        /// Computes only the artifact-attribute share of combat power, using the same split and
        /// filter as GetCombatValue, and stores it in m_ExAttrCombatValue. A cast truncates the
        /// total, so 30.9 becomes 30. With a null list, it returns the stored value, which is -1
        /// after any constructor, Init call or CleanUp.
        /// </summary>
        public int GetExAttrPower()
        {
            float nExAttrPower = 0;
            if (m_ArtifactAttrList != null)
            {
                for (int i = 0; i < m_ArtifactAttrList.Count; i++)
                {
                    int nAttrId = m_ArtifactAttrList[i] % 100;
                    Tab_AttrPowerBase attrPowerData;
                    if (CanAddCombatForAttack(nAttrId))
                    {
                        attrPowerData = DataInstance<Tab_AttrPowerBase>.Instance.GetDataById(nAttrId);
                        if (attrPowerData != null)
                        {
                            nExAttrPower = nExAttrPower + attrPowerData.Ratio * (m_ArtifactAttrList[i] / 100);
                        }
                    }
                }
                m_ExAttrCombatValue = (int)nExAttrPower;
            }
            return m_ExAttrCombatValue;
        }

        public int GetEquipAttrAndValue(int nJingJieLvl, int nQualityId, int attrType)
        {
            return 0;
        }

        public int GetMenPaiRequire()
        {
            int nMenPaiRequire = -1;
            if (this.GetCommonItemTab != null)
            {
                nMenPaiRequire = m_vItemInfo.MenPaiRequire;
            }
            return nMenPaiRequire;
        }
        
        public int GetMinLevelRequire()
        {
            int nMinLevelRequire = -1;
            if (this.GetCommonItemTab != null)
            {
                nMinLevelRequire = m_vItemInfo.MinLevelRequire;
            }
            return nMinLevelRequire;
        }

        public int GetMaxLevelRequire()
        {
            int nMaxLevelRequire = -1;
            if (this.GetCommonItemTab != null)
            {
                nMaxLevelRequire = m_vItemInfo.MaxLevelRequire;
            }
            return nMaxLevelRequire;
        }

        public int GetMinAdvRequire()
        {
            int nMinAdvRequire = -1;
            if (this.GetCommonItemTab != null)
            {
                nMinAdvRequire = m_vItemInfo.MinAdvRequire;
            }
            return nMinAdvRequire;
        }

        public int GetMaxAdvRequire()
        {
            int nMaxAdvRequire = -1;
            if (this.GetCommonItemTab != null)
            {
                nMaxAdvRequire = m_vItemInfo.MaxAdvRequire;
            }
            return nMaxAdvRequire;
        }

        public bool IsNeedAddRemind()
        {
            bool bIsNeedAddRemind = false;
            if (this.GetCommonItemTab != null)
            {
                // Any positive SystemRemind value asks for a reminder.
                bIsNeedAddRemind = m_vItemInfo.SystemRemind > 0;
            }
            return bIsNeedAddRemind;
        }

        public string GetIcon()
        {
            string nStrIcon = string.Empty;
            if (this.GetCommonItemTab != null)
            {
                nStrIcon = m_vItemInfo.Icon;
            }
            return nStrIcon;
        }

        public string GetName()
        {
            string nStrName = string.Empty;
            if (this.GetCommonItemTab != null)
            {
                nStrName = m_vItemInfo.Name;
            }
            return nStrName;
        }

        public int GetClass()
        {
            int nClass = -1;
            if (this.GetCommonItemTab != null)
            {
                nClass = m_vItemInfo.ClassID;
            }
            return nClass;
        }

        public int GetSubClass()
        {
            int nClass = -1;
            if (this.GetCommonItemTab != null)
            {
                nClass = m_vItemInfo.SubClassID;
            }
            return nClass;
        }

        public int GetQuality()
        {
            if (GetCommonItemTab != null)
            {
                return GetCommonItemTab.Quality;
            }
            return -1;
        }

        public bool CanSell()
        {
            bool bCanSell = false;
            if (this.GetCommonItemTab != null)
            {
                // An item is sellable only with a positive SellPrice.
                bCanSell = m_vItemInfo.SellPrice > 0;
            }
            return bCanSell;
        }

        public bool CanUse()
        {
            bool bCanUse = false;
            if (this.GetCommonItemTab != null)
            {
                // Only a UseLogicId of exactly -1 marks the item as unusable. Every other value,
                // including 0, counts as usable.
                bCanUse = m_vItemInfo.UseLogicId != -1;
            }
            return bCanUse;
        }

        public bool CanThrow()
        {
            bool bCanThrow = false;
            if (this.GetCommonItemTab != null)
            {
                bCanThrow = m_vItemInfo.CanThrow;
            }
            return bCanThrow;
        }

        /// <summary>
        /// Checks three things in order: the item is valid, it is equipment, and its guid is
        /// currently in the player's EquipPack. Items built from another player's data therefore
        /// return false unless they share a guid with an equipped item.
        /// </summary>
        public bool IsPlayerEquiped()
        {
            if (!IsValid())
            {
                return false;
            }

            if (!IsEquipMent())
            {
                return false;
            }
            if (GameManager.gameManager.PlayerDataPool.EquipPack.GetItemByGuid(m_nItemGuid) == null)
            {
                return false;
            }
            return true;
        }

        public bool IsTimeLimitItem()
        {
            bool bIsTimeLimitItem = false;
            if (this.GetCommonItemTab != null)
            {
                // An ExistTime of -1 means unlimited. Any other value, including 0, marks the item
                // as time-limited.
                bIsTimeLimitItem = (m_vItemInfo.ExistTime != -1);
            }
            return bIsTimeLimitItem;
        }

        public int GetLeftTime()
        {
            int nLeftTime = 0;
            if (this.GetCommonItemTab != null)
            {
                // ExistTime is multiplied by 60, and negative results are clamped to 0. For
                // example, 30 gives 1800, and -1 gives -60, which becomes 0.
                nLeftTime = m_vItemInfo.ExistTime * 60;
                if (nLeftTime < 0)
                {
                    nLeftTime = 0;
                }
            }
            return nLeftTime;
        }

        /// <summary>
        /// An item expires only when ActiveTime is 0 or above and strictly earlier than the current
        /// server time. Equal times do not count as expired, and -1 never expires.
        /// </summary>
        public bool IsTimeOut()
        {
            if (ActiveTime < 0)
                return false;

            if (ActiveTime < ServerTimeHelper.CurServerTime)
                return true;

            return false;
        }

        public bool IsItemFull()
        {
            bool bIsFull = false;
            if (this.GetCommonItemTab != null)
            {
                // The count must equal MaxStackSize exactly, so a count above the maximum is not
                // reported as full.
                if (m_nItemCount == m_vItemInfo.MaxStackSize)
                {
                    bIsFull = true;
                }
            }
            return bIsFull;
        }

        /// <summary>
        /// The cooldown methods look up the item's CooldownId in the player's CoolDownData. Without
        /// a common row, they return 0 or false.
        /// </summary>
        public int GetItemCDTime()
        {
            int nItemCDTime = 0;
            if (this.GetCommonItemTab != null)
            {
                nItemCDTime = GameManager.gameManager.PlayerDataPool.CoolDownData.GetCdTime(m_vItemInfo.CooldownId);
            }
            return nItemCDTime;
        }

        public long GetItemCDStartTime()
        {
            long lItemCDStartTime = 0;
            if (this.GetCommonItemTab != null)
            {
                lItemCDStartTime = GameManager.gameManager.PlayerDataPool.CoolDownData.GetCdStartTime(m_vItemInfo.CooldownId);
            }
            return lItemCDStartTime;
        }

        public long GetItemCDTimeLeft()
        {
            long lItemCDTimeLeft = 0;
            if (this.GetCommonItemTab != null)
            {
                lItemCDTimeLeft = GameManager.gameManager.PlayerDataPool.CoolDownData.GetCdTimeLeft(m_vItemInfo.CooldownId);
            }
            return lItemCDTimeLeft;
        }

        public long GetItemCDTimeElapsed()
        {
            long lItemCDTimeElapsed = 0;
            if (this.GetCommonItemTab != null)
            {
                lItemCDTimeElapsed = GameManager.gameManager.PlayerDataPool.CoolDownData.GetCdTimeElapsed(m_vItemInfo.CooldownId);
            }
            return lItemCDTimeElapsed;
        }

        public bool GetItemIsCD()
        {
            bool bItemIsCD = false;
            if (this.GetCommonItemTab != null)
            {
                bItemIsCD = GameManager.gameManager.PlayerDataPool.CoolDownData.WhetherOutCd(m_vItemInfo.CooldownId);
            }
            return bItemIsCD;
        }

        /// <summary>
        /// ItemData is read as an expiry timestamp. The result is ItemData minus the current server
        /// time, which becomes negative once that time has passed. It returns -1 when ItemData is 0
        /// or below.
        /// </summary>
        public long GetTmpItemRemainTime()
        {
            long returnLongValue = -1;
            if (ItemData > 0)
            {
                returnLongValue = this.ItemData - ServerTimeHelper.CurServerTime;
            }
            return returnLongValue;
        }

        public bool GetIsConsumption()
        {
            return IsConsumption;
        }


        public void SetIsConsumption(bool value)
        {
                IsConsumption = value;
           
        }

        /// <summary>
        /// Bound items can never be auctioned. Otherwise the common row must carry IsAuctionItem,
        /// and non-equipment also needs its own Tab_AuctionItem row. The common row is read without
        /// a null check, so the item id must resolve first.
        /// </summary>
        public bool IsCanAuction()
        {
            if (BindFlag)
            {
                return false;
            }
            if (GetCommonItemTab.IsAuctionItem)
            {
                if (GetCommonItemTab.ClassID == (int)EM_Item_Type.item_type_equip)
                {
                    return true;
                }
                else
                {
                    if (DataInstance<Tab_AuctionItem>.Instance.GetDataById(ItemId) != null)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Scans the backpack and then the equip pack for an entry with the same guid, and stops at
        /// the first match. Items that still carry the default guid of -1 match any other item with
        /// that guid.
        /// </summary>
        public bool IsMyEquip()
        {
            List<CItem> backList = GameManager.gameManager.PlayerDataPool.BackPack.GetList();
            for (int i = 0; i < backList.Count; i++)
            {
                if (this.ItemGuid == backList[i].ItemGuid)
                {
                    return true;
                }
            }
            List<CItem> equipList = GameManager.gameManager.PlayerDataPool.EquipPack.GetList();
            for (int i = 0; i < equipList.Count; i++)
            {
                if (this.ItemGuid == equipList[i].ItemGuid)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Applies only to equipment whose equip row has Component EQUIP_SHOUHU. Such an item is
        /// timed out once ActiveTime is at or before the current server time. Unlike IsTimeOut, an
        /// ActiveTime of -1 counts as timed out here. All other items return false.
        /// </summary>
        public bool IsShouHuTimeOut()
        {
            if (IsEquipMent())
            {
                if (GetEquipAttrTab.Component == (int)EquipConent.EQUIP_SHOUHU)
                {
                    if (ActiveTime - ServerTimeHelper.CurServerTime > 0)
                        return false;
                    else
                        return true;
                }
                else
                    return false;
            }
            else
                return false;
        }
    }
}
