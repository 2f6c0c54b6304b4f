/*
 * Keeps an ordered list of CItem objects and a slot count, and provides lookups, counts and edits
 * over that list. A slot is simply a position in the list, so removing an item moves every later
 * item down one slot. Items that arrive as SMDComItem or SMDEquipItem records are matched by guid.
 * A matching object is cleaned and set up again in place; otherwise a new object is appended. The
 * slot count is used only to work out free space, and the add methods do not check it. GetList and
 * ItemList return the live list, so sorting or editing that list outside this class changes the
 * container.
 */
using System;
using System.Collections.Generic;
using Shark;
using Games.GlobeDefine;

namespace Games.Item
{
    /// <summary>
    /// 道具容器，该类只有在需要的情况下才允许实例化，比如说背包，宝箱里的道具就可以当做道具容器，但
    /// 不能用来当做操作界面的道具，界面上的道具操作有 ItemTool 类来做
    /// </summary>
    public class CItemContainer
    {
        /// <summary>
        /// 道具链表
        /// </summary>
        private List<CItem> m_Items = new List<CItem>();

        /// <summary>
        /// 允许存放道具格子的个数
        /// </summary>
        private int m_ContainerSize;   // 道具栏格子的个数
        /// <summary>
        /// The getter returns the live list, not a copy. Assigning a list stores that same
        /// reference, so the container and the caller then share one list. Assigning null empties
        /// the current list instead of replacing it.
        /// </summary>
        public List<CItem> ItemList
        {
            get { return m_Items; }
            set
            {
                if (value != null)
                {
                    m_Items = value;
                }
                else
                {
                    m_Items.Clear();
                }
            }
        }

        public int ContainerSize
        {
            get { return m_ContainerSize; }
        }

        /// <summary>
        /// nSize only sets the slot count; the list always starts empty.
        /// </summary>
        public CItemContainer(int nSize)
        {
            m_ContainerSize = nSize;

            if (m_Items == null)
            {
                m_Items = new List<CItem>();
            }
            m_Items.Clear();
        }

        /// <summary>
        /// 功能：设置容器可放置道具的格子个数
        /// </summary>
        public void SetContainerSize(int nSize)
        {
            // Only the number changes. Existing items are kept even when there are now more of
            // them than slots, and GetCanContainerSize then returns a negative value.
            m_ContainerSize = nSize;
        }
        /// <summary>
        /// 取得容器内可放置道具的剩余空间
        /// </summary>
        public int GetCanContainerSize()
        {
            // Every list entry counts against the slot count, valid or not. Example: size 70 with
            // 65 entries gives 5, and size 60 with 65 entries gives -5.
            return m_ContainerSize - m_Items.Count;
        }

        /// <summary>
        /// 得到指定道具栏槽的道具对象
        /// </summary>
        public CItem GetItem(int slot)
        {
            // Slot means list index, so a slot's content shifts after any earlier removal. An
            // out-of-range slot returns null instead of throwing.
            if (slot >= 0 && slot < m_Items.Count)
            {
                return m_Items[slot];
            }
            return null;
        }
        /// <summary>
        /// 根据道具Id返回道具对象
        /// </summary>
        public CItem GetItemByItemId(int nId)
        {
            // Returns the first entry with a matching ItemId, scanning from slot 0, so later
            // stacks with the same id are never returned. An id of -1 always yields null.
            for (int i = 0; i < m_Items.Count; ++i)
            {
                if (nId == -1)
                {
                    return null;
                }
                if (m_Items[i].ItemId == nId)
                {
                    return m_Items[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Works like GetItemByItemId but skips unbound entries, so it returns the first bound
        /// stack with that ItemId.
        /// </summary>
        public CItem GetBindItemByItemId(int nId)
        {
            for (int i = 0; i < m_Items.Count; ++i)
            {
                if (nId == -1)
                {
                    return null;
                }
                if (m_Items[i].BindFlag && m_Items[i].ItemId == nId)
                {
                    return m_Items[i];
                }
            }            
            return null;
        }
        /// <summary>
        /// 根据道具的GUID返回道具对象
        /// </summary>
        public CItem GetItemByGuid(long guid)
        {
            int itemCount = m_Items.Count;
            // A guid of -1 matches nothing.
            if (guid == -1)
            {
                return null;
            }
            for (int i = 0; i < itemCount; i++)
            {
                if (m_Items[i].ItemGuid == guid)
                {
                    return m_Items[i];
                }
            }
            return null;
        }

        /// <summary>
        /// The new CItem is built before the search. If no entry has that guid, the new object is
        /// dropped and the list is unchanged. On a match the entry is replaced by the new object,
        /// so references to the old object held elsewhere no longer point into the container.
        /// </summary>
        public void UpdateItem(GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipItem vEquip)
        {
            CItem item = new CItem(vEquip);

            for (int i = 0; i < m_Items.Count; ++i)
            {
                if (m_Items[i].ItemGuid == vEquip.ItemGuid)
                {
                    m_Items[i] = item;
                    return;
                }
            }
        }
        /// <summary>
        /// 更新指定槽的道具信息
        /// </summary>
        public bool UpdateItem(int slot, CItem item)
        {
            bool bRet = false;
            // Only an existing index can be replaced; a slot equal to Count cannot append.
            if (slot >= 0 && slot < m_Items.Count)
            {
                m_Items[slot] = item;
                bRet = true;
            }
            return bRet;
        }
        /// <summary>
        /// 返回道具栏真实道具个数，排除掉无效的道具对象
        /// </summary>
        public int GetItemCount()
        {
            // Counts one per entry whose IsValid is true, regardless of stack size.
            int nCount = 0;
            for (int i = 0; i < m_Items.Count; i++)
            {
                if (m_Items[i].IsValid())
                {
                    ++nCount;
                }
            }
            return nCount;
        }
        //根据ItemId返回给定的道具个数
        public int GetItemCountByDataId(int dataid)
        {
            int count = 0;
            // Sums ItemCount over every stack with this ItemId. Example: stacks of 5 and 3 give 8.
            // A negative id gives 0.
            if (dataid >= 0)
            {
                int listCount = m_Items.Count;

                for (int i = 0; i < listCount; i++)
                {
                    if (m_Items[i].ItemId == dataid)
                    {
                        count += m_Items[i].ItemCount;
                    }
                }
            }
            return count;
        }

        public int GetBindItemCountByDataId(int dataid)
        {
            int count = 0;
            if (dataid >= 0)
            {
                int listCount = m_Items.Count;

                for (int i = 0; i < listCount; i++)
                {
                    // Only bound stacks are summed.
                    if (m_Items[i].BindFlag && m_Items[i].ItemId == dataid)
                    {
                        count += m_Items[i].ItemCount;
                    }
                }
            }
            return count;
        }

        public int GetItemCountByClass(int nClassId, int nSubClassId)
        {
            int count = 0;

            int length = m_Items.Count;

            for (int i = 0; i < length; i++)
            {
                Tab_CommonItem tab = m_Items[i].GetCommonItemTab;
                // Entries that have no CommonItem row are skipped instead of ending the count.
                if (tab == null) 
                    continue;

                if (tab.ClassID == nClassId && tab.SubClassID == nSubClassId)
                {
                    count += m_Items[i].ItemCount;
                }
            }
            return count;
        }

        public bool IsHaveItem(int dataid)
        {
            if (dataid >= 0)
            {
                int listCount = m_Items.Count;

                for (int i = 0; i < listCount; i++)
                {
                    // Reads the m_nItemId field directly rather than the ItemId property, and
                    // stops at the first match.
                    if (m_Items[i].m_nItemId == dataid)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public bool IsHavaItem(long lGuid)
        {
            // Negative guids, including -1, are never found.
            if(lGuid >= 0)
            {
                int listCount = m_Items.Count;
                for (int i = 0; i < listCount; i++)
                {
                    if(m_Items[i].ItemGuid == lGuid)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public int GetUnBindItemCountByDataId(int dataid)
        {
            int count = 0;
            if (dataid >= 0)
            {
                int listCount = m_Items.Count;

                for (int i = 0; i < listCount; i++)
                {
                    // Only unbound stacks whose ItemDealCD is not -1 are summed.
                    if (m_Items[i].ItemId == dataid &&
                        !m_Items[i].BindFlag &&
                        m_Items[i].ItemDealCD != -1)
                    {
                        count += m_Items[i].ItemCount;
                    }
                }
            }
            return count;
        }

        public bool SetBindItemFlagByGuidId(long guidId, bool flag)
        {
            bool isTrue = false;
            int count = m_Items.Count;
            // The scan continues after a match, so every entry with that guid is updated. The
            // result tells whether at least one entry was updated.
            for (int i = 0; i < count; i++)
            {
                if (m_Items[i].ItemGuid == guidId)
                {
                    m_Items[i].BindFlag = flag;
                    isTrue = true;
                }
            }
            return isTrue;
        }

        public int GetEquipCountByJieAndQuality(int nJieLvl, int nQuality)
        {
            int count = 0;

            for (int i = 0; i < m_Items.Count; i++)
            {
                // Skips invalid entries, non-equipment, items the player has equipped, and ids
                // without an EquipAttr row.
                if (!m_Items[i].IsValid() ||
                    !m_Items[i].IsEquipMent() ||
                    m_Items[i].IsPlayerEquiped() ||
                    DataInstance<Tab_EquipAttr>.Instance.GetDataById(m_Items[i].ItemId) == null)
                {
                    continue;
                }

                // Tier and quality are taken from the digits of the item id: tier is id % 1000 /
                // 10, and quality is the last digit. Example: id 12345 gives 345 / 10 = 34 for
                // tier and 5 for quality.
                int lvl = m_Items[i].ItemId % 1000 / 10;
                int quality = m_Items[i].ItemId % 10;
                int nComponent = m_Items[i].GetEquipAttrTab.Component;
                // 坐骑，飞行器，魔女之心除外
                if (nComponent == 8 || nComponent == 9 || nComponent == 10 || nComponent == 2)
                {
                    // Components 2, 8, 9 and 10 are never counted, whatever their tier or quality.
                    continue;
                }
                if (lvl == nJieLvl && nQuality == quality)
                {

                    // Each matching entry adds one, whatever its ItemCount.
                    count += 1;
                }
            }

            return count;
        }

        public long GetItemGuidByDataID(int dataID)
        {
            if (dataID >= 0)
            {
                int listCount = m_Items.Count;

                for (int i = 0; i < listCount; i++)
                {
                    // Returns the guid of the first match only; -1 means a negative id or no entry
                    // with that ItemId.
                    if (m_Items[i].ItemId == dataID)
                    {
                        return m_Items[i].ItemGuid;
                    }
                }
            }
            return -1;
        }

        public List<CItem> GetList()
        {
            // Returns the live list, not a copy.
            return m_Items;
        }

        /// <summary>
        /// 清空道具容器
        /// </summary>
        public void ClearItem()
        {
            m_Items.Clear();
        }

        public void AddItem(List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDComItem> lstItem)
        {
            // Each element goes through the single-record AddItem, so a record whose guid is
            // already present updates that entry instead of adding a duplicate.
            for (int i = 0; i < lstItem.Count; ++i)
            {
                AddItem(lstItem[i]);
            }
        }

        public void AddItem(List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipItem> lstEquip)
        {
            for (int i = 0; i < lstEquip.Count; ++i)
            {
                AddItem(lstEquip[i]);
            }
        }
        public void AddItem(GC_DispatchEventList.GC_SearchFriend_Ret.SMDComItem item)
        {
            // Upsert by guid. An existing object keeps its identity and slot, and is cleaned up
            // and then set up again from the record; otherwise a new CItem is appended. The slot
            // count is not checked.
            CItem pItem = GetItemByGuid(item.ItemGuid);

            if (pItem != null)
            {
                pItem.CleanUp();
                pItem.InitComItem(item);
            }
            else
            {
                pItem = new CItem(item);

                m_Items.Add(pItem);
            }
        }

        public void AddItem(GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipItem equip)
        {
            // Does the same upsert as the common-item overload, but sets the existing object up
            // again as equipment.
            CItem pItem = GetItemByGuid(equip.ItemGuid);

            if (pItem != null)
            {
                pItem.CleanUp();
                pItem.InitEquipItem(equip);
            }
            else
            {
                pItem = new CItem(equip);

                m_Items.Add(pItem);
            }
        }

        /// <summary>
        /// 添加临时道具
        /// </summary>
        public void AddTmpComItem(List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDComItem> lstItem)
        {
            // The 20-entry limit is checked once, before the loop, and guids are not matched. A
            // list holding 19 entries therefore still receives the whole batch, and repeated guids
            // become separate entries.
            int maxNum = 20;
            if (m_Items.Count >= maxNum)
                return;
            for (int i = 0; i < lstItem.Count; ++i)
            {
                CItem pItem = new CItem(lstItem[i]);
                m_Items.Add(pItem);
            }
        }

        public void AddTmpEquipItem(List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipItem> lstItem)
        {
            // Uses the same single check of the 20-entry limit, with no guid matching, as
            // AddTmpComItem.
            int maxNum = 20;
            if (m_Items.Count >= maxNum)
                return;
            for (int i = 0; i < lstItem.Count; ++i)
            {
                CItem pItem = new CItem(lstItem[i]);
                m_Items.Add(pItem);
            }
        }

        /// <summary>
        /// 根据道具GUID和数量，减少背包里的数量
        /// </summary>
        public CItem DeleteItem(long nItemGuid, int nCount = 1)
        {
            // Removes the whole entry when its stack is no larger than nCount; otherwise subtracts
            // nCount. Example: a stack of 5 with nCount 3 leaves 2, while nCount 5 or 7 removes
            // the entry. The found object is returned in both cases, and null means no match. A
            // long argument picks this overload; an int picks the ItemId overload.
            CItem cItem = GetItemByGuid(nItemGuid);
            if (cItem != null)
            {
                if (cItem.ItemCount <= nCount)
                {
                    m_Items.Remove(cItem);
                }
                else
                {
                    cItem.ItemCount -= nCount;
                }
            }
            return cItem;
        }

        public CItem DeleteItem(int nItemId, int nCount = 1)
        {
            // Only the first stack with this ItemId is touched; any part of nCount beyond that
            // stack is not taken from other stacks.
            CItem cItem = GetItemByItemId(nItemId);
            if (cItem != null)
            {
                if (cItem.ItemCount <= nCount)
                {
                    m_Items.Remove(cItem);
                }
                else
                {
                    cItem.ItemCount -= nCount;
                }
            }
            return cItem;
        }
        /// <summary>
        /// 根据道具对象，减少背包里对应的道具对象
        /// </summary>
        public CItem DeleteItem(CItem nItem)
        {
            // List.Remove drops the first entry that Equals nItem. The item is returned only if it
            // was present.
            if (m_Items.Remove(nItem) == true)
            {
                return nItem;
            }
            return null;
        }

        /// <summary>
        /// 根据道具GUID，添加道具
        /// </summary>
        public CItem AddItem(CItem item, int nCount = 1)
        {
            if (item == null)
            {
                return null;
            }
            // When the guid already exists, the stored entry takes the new ItemId and gains
            // nCount, and the passed object is not inserted, yet the passed object is still what
            // gets returned. Otherwise the passed object is appended as it is and nCount is not
            // applied.
            CItem citem = GetItemByGuid(item.ItemGuid);
            if (citem != null)
            {
                citem.ItemId = item.ItemId;//更改物品


                citem.ItemCount += nCount;
            }
            else
            {
                m_Items.Add(item);
            }
            return item;
        }

        public List<CItem> GetEquipedListByComponent(int nComponent)
        {
            List<CItem> lst = new List<CItem>();
            // The loop stops at the first match, so the returned list holds at most one item.
            for (int i = 0; i < ItemList.Count; ++i)
            {
                CItem item = ItemList[i];

                if (item.GetEquipAttrTab != null)
                {
                    if (item.GetEquipAttrTab.Component == nComponent)
                    {
                        lst.Add(item);
                        break;
                    }
                }
            }

            return lst;
        }

        public CItem GetEquipedItemByComponent(int index)
        {
            CItem result = null;
            // Returns the first entry whose EquipAttr Component equals index, or null if there is
            // none.
            for (int i = 0; i < ItemList.Count; ++i)
            {
                CItem item = ItemList[i];
                if (item.GetEquipAttrTab != null)
                {
                    if (item.GetEquipAttrTab.Component == index)
                    {
                        result = item;
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// equipRing 为 index 0 or 1
        /// </summary>
        public int GetEquipRingIdx(CItem vItem)
        {
            // Gives the item's position in GetEquipedRings order. An item that is not among the
            // rings also gives 0, the same as the first ring.
            int index = 0;

            List<CItem> rings = GetEquipedRings();

            for (int i = 0, l = rings.Count; i < l; i++)
            {
                if (rings[i] == vItem)
                {
                    index = i;
                    break;
                }
            }

            return index;
        }

        public List<CItem> GetEquipedRings()
        {
            // Collects entries with Component 8 in list order, skipping entries without an
            // EquipAttr row.
            List<CItem> rings = new List<CItem>();
            foreach (CItem item in m_Items)
            {
                if (item.GetEquipAttrTab != null)
                {
                    if (item.GetEquipAttrTab.Component == 8)
                    {
                        rings.Add(item);
                    }
                }
            }

            return rings;
        }
        /// <summary>
        /// 根据道具guid获取该装备的类型
        /// </summary>
        public int GetEquipComponetByGuId(long lGuid)
        {
            foreach (CItem item in m_Items)
            {
                if (item.GetEquipAttrTab != null)
                {
                    if (item.ItemGuid == lGuid)
                    {
                        // A Component 8 item is placed by its position in GetEquipedRings. If it
                        // is the only one, or the first of two, the result is 8; the second of two
                        // gives 9. With any other count nothing is returned here and the scan goes
                        // on, ending in -1 unless a later entry has the same guid.
                        if (item.GetEquipAttrTab.Component == 8)
                        {
                            List<CItem> lstRings = GetEquipedRings();
                            if (lstRings.Count == 1)
                            {
                                return 8;
                            }
                            else if (lstRings.Count == 2)
                            {
                                for (int i = 0; i < lstRings.Count; i++)
                                {
                                    if (lstRings[i].ItemGuid == lGuid)
                                    {
                                        if (i == 0)
                                        {
                                            return 8;
                                        }
                                        else
                                        {
                                            return 9;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Other components are returned as stored. The -1 below means no entry
                            // with an EquipAttr row has this guid.
                            return item.GetEquipAttrTab.Component;
                        }
                    }
                }
            }
            return -1;
        }
        public int GetEquipStarCount()
        {
            int nTotal = 0;
            for (int i = 0; i < m_Items.Count; i++)
            {
                // Adds up StartCount over every entry, valid or not.
                nTotal += m_Items[i].StartCount;
            }
            return nTotal;
        }

        public void SortTmpItem()
        {
            CItem item = null;
            // Exchange sort by GetTmpItemRemainTime, smallest first. After pass i, slot i holds
            // the smallest remaining time among slot i and the slots after it.
            // GetTmpItemRemainTime is called twice per compared pair.
            for (int i = 0; i < m_Items.Count; i++)
            {
                for (int j = i + 1; j < m_Items.Count; j++)
                {
                    if (m_Items[j].GetTmpItemRemainTime() < m_Items[i].GetTmpItemRemainTime())
                    {
                        item = m_Items[j];
                        m_Items[j] = m_Items[i];
                        m_Items[i] = item;
                    }
                }
            }
        }

        public void UpdateItemUseCount(long vGuid, int vCount)
        {
            // An unknown guid is ignored.
            CItem item = GetItemByGuid(vGuid);
            if (item != null)
            {
                item.ItemUseCount = vCount;
            }
        }

        public void SyncDiamondCuiLianLevel(long lGuid, int nLevel)
        {
            // An unknown guid is ignored.
            CItem item = GetItemByGuid(lGuid);
            if (item != null)
            {
                item.CuiLianLevel = nLevel;
            }
        }
    }
}
