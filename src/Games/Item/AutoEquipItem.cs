/*
 * Queues backpack item GUIDs for an auto-equip prompt flow, in three FIFO queues: equipment to put
 * on, equipment to show for comparison, and quick-use consumables. The Add methods filter items by
 * their table requirements (sect, level and advancement ranges, expiry) and by combat value. The
 * first successful add while IsShowing is false fires AUTO_EQUIP and sets the flag, so later adds
 * only enqueue. Consumers read each queue's head through the GetNow methods and pop it with
 * DeleteEquip, EndAutoEquip, DeleteLookEquip or EndAutoUseItem. Only GUIDs are stored, and they
 * are resolved against the backpack when read, so an item that has left the backpack reads as
 * null.
 */
using System.Collections.Generic;
using UnityEngine;
using Shark;
using Games.GlobeDefine;

namespace Games.Item
{
    // 自动装备管理
    public class AutoEquipItem
    {
        public const float AUTOEQUIP_DURATION = 2.99f;
        public const float AUTOITEM_DURATION = 4.99f;

        /// <summary>
        /// GUIDs of backpack items to equip. AddEquip(CItem, ...) refuses a GUID already present
        /// here.
        /// </summary>
        private Queue<long> m_Equip;
        /// <summary>
        /// GUIDs of items to show rather than equip. AddShowEquip does no duplicate check, so a
        /// GUID can appear more than once.
        /// </summary>
        private Queue<long> m_LookEquip;
        /// <summary>
        /// GUIDs of quick-use items, filtered and deduplicated by AddItem.
        /// </summary>
        private Queue<long> m_Item;
        /// <summary>
        /// Gates event firing for all three queues, so one AUTO_EQUIP event covers work queued in
        /// any of them.
        /// </summary>
        private bool m_IsShowing;

        public AutoEquipItem()
        {
            m_Equip = new Queue<long>();
            m_Item = new Queue<long>();
            m_LookEquip = new Queue<long>();
            m_IsShowing = false;
        }

        /// <summary>
        /// 获取正在自动处理装备或道具标志
        /// </summary>
        public bool IsShowing
        {
            get
            {
                return m_IsShowing;
            }

            // Setting false re-arms firing, so the next successful add fires AUTO_EQUIP again.
            // Nothing in this class sets it back to false after construction.
            set
            {
                m_IsShowing = value;
            }
        }

        /// <summary>
        /// 添加自动装备物品
        /// </summary>
        /// <param name="lGuid"></param>
        private void AddEquip(long lGuid)
        {
            // Negative GUIDs are rejected; -1 is also what DeleteEquip returns for an empty queue.
            if (lGuid < 0)
            {
                return;
            }

            // The GUID is enqueued before the event fires, so a handler that runs during FireEvent
            // can already see it through GetNowEquip.
            m_Equip.Enqueue(lGuid);
            if (!m_IsShowing)
            {
                CEventManager.Instance.FireEvent(EEventType.AUTO_EQUIP);
                m_IsShowing = true;
            }
        }

        /// <summary>
        /// Same as AddEquip(long) but targets m_LookEquip, and shares the m_IsShowing flag with it.
        /// </summary>
        private void AddShowEquip(long lGuid)
        {
            if (lGuid < 0)
            {
                return;
            }

            m_LookEquip.Enqueue(lGuid);
            if (!m_IsShowing)
            {
                CEventManager.Instance.FireEvent(EEventType.AUTO_EQUIP);
                m_IsShowing = true;
            }
        }

        #region 背包中装备的获取处理

        /// <summary>
        /// 添加背包中一组装备进入自动装备（如进入游戏初始化）
        /// </summary>
        /// <param name="nMenPai"></param>
        /// <param name="nLevel"></param>
        /// <param name="nAdvLevel"></param>
        public void AddBackPackEquip(int nMenPai, int nLevel, int nAdvLevel)
        {
            CItemContainer equipPack = GameManager.gameManager.PlayerDataPool.EquipPack;
            List<CItem> lstItems = GameManager.gameManager.PlayerDataPool.BackPack.ItemList;
            // Every backpack item with an equip attribute table, other than component 10, goes
            // through the full AddEquip(CItem, ...) filter.
            for (int i = 0; i < lstItems.Count; i++)
            {
                CItem item = lstItems[i];
                // Component 10 items are excluded from the bulk scan, matching the exclusion in
                // CheckCombatInQueue.
                if (item.GetEquipAttrTab != null && item.GetEquipAttrTab.Component != 10)
                {
                    AddEquip(lstItems[i], nMenPai, nLevel, nAdvLevel);
                }
            }
        }
        #endregion

        #region 获得装备的处理

        /// <summary>
        /// 添加一组装备进入自动装备（如拾取加入背包时自动装备的物品）
        /// </summary>
        /// <param name="nMenPai"></param>
        /// <param name="nLevel"></param>
        /// <param name="nAdvLevel"></param>
        public void AddEquip(List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipItem> items, int nMenPai, int nLevel, int nAdvLevel)
        {
            CItemContainer equipPack = GameManager.gameManager.PlayerDataPool.EquipPack;
            CItemContainer backpack = GameManager.gameManager.PlayerDataPool.BackPack;
            for (int i = 0; i < items.Count; ++i)
            {
                // A GUID missing from the backpack returns from the whole method, so the list
                // entries after it are not processed.
                CItem item = backpack.GetItemByGuid(items[i].ItemGuid);
                if (item == null)
                    return;
                AddEquip(item, nMenPai, nLevel, nAdvLevel);
            }
        }

        /// <summary>
        /// 添加一件装备进入自动装备
        /// </summary>
        /// <param name="vItem"></param>
        public void AddEquip(CItem vItem, int nMenPai, int nLevel, int nAdvLevel)
        {
            // Decides whether an item is queued to equip, queued to show, or dropped. Checks run
            // in order, and each failed check returns silently.
            if (vItem == null)
            {
                return;
            }

            // Only the equip queue is checked, so a GUID already in m_LookEquip can still be
            // queued here.
            if (m_Equip.Contains(vItem.ItemGuid))
            {
                return;
            }

            CItemContainer equip = GameManager.gameManager.PlayerDataPool.EquipPack;
            Tab_CommonItem tabComItem = vItem.GetCommonItemTab;
            if (tabComItem == null)
            {
                return;
            }

            Tab_EquipAttr tabEquip = vItem.GetEquipAttrTab;
            if (tabEquip == null)
            {
                return;
            }

            // 检测门派
            if (tabComItem.MenPaiRequire > 0 && !EquipUtils.IsFitMenPai(tabComItem.MenPaiRequire))
            {
                return;
            }

            // Both bounds are inclusive: with Min 30 and Max 50, levels 30 and 50 pass and 29
            // fails.
            if ((nLevel < tabComItem.MinLevelRequire) || (nLevel > tabComItem.MaxLevelRequire))
            {
                return;
            }

            if ((nAdvLevel < tabComItem.MinAdvRequire) || (nAdvLevel > tabComItem.MaxAdvRequire))
            {
                return;
            }

            if (tabEquip != null)
            {
                // An ActiveTime of 0 means the item never expires; a positive time earlier than
                // the server time means it has expired and is skipped.
                if (vItem.ActiveTime > 0L && vItem.ActiveTime < ServerTimeHelper.CurServerTime)//装备过期不提示
                {
                    return;
                }

                // All equipped pieces in the same slot component are compared, since a component
                // can hold more than one piece.
                List<CItem> lstEquip = equip.GetEquipedListByComponent(tabEquip.Component);
                // Empty slot: the item is queued unless a queued item for the same component has
                // equal or higher combat value.
                if (lstEquip.Count <= 0)
                {
                    if (!CheckCombatInQueue(vItem))
                    {   // 没有装备
                        AddEquip(vItem.ItemGuid);                        
                    }
                }
                else
                {
                    // Only equipped pieces weaker than the new item matter. Example: with pieces
                    // of 100 and 300 equipped, a new item of 200 is compared against the 100 piece
                    // only. For that piece, IsShowEquip sends the item to the show queue and
                    // returns. Otherwise the item is queued to equip if no queued item dominates
                    // it, and the loop stops.
                    for (int i = 0; i < lstEquip.Count; i++)
                    {
                        if (lstEquip[i].GetCombatValue() < vItem.GetCombatValue())
                        {
                            if (ItemTool.IsShowEquip(vItem, lstEquip[i]))
                            {
                                AddShowEquip(vItem.ItemGuid);
                                return;
                            }
                            if (!CheckCombatInQueue(vItem))
                            {   // 有装备但是该物品战斗力较高   
                                AddEquip(vItem.ItemGuid);
                                break;
                            }                             
                        }
                    }
                    return;
                }
            }
        }
        #endregion

        #region 获得道具的处理

        /// <summary>
        /// 添加道具到自动使用队列
        /// </summary>
        /// <param name="lGuid"></param>
        public void AddItem(long lGuid, int nMenPai, int nLevel, int nAdvLevel)
        {
            // Filters a backpack item for quick use and, if it passes, enqueues it and fires
            // AUTO_EQUIP when nothing is showing.
            if (lGuid < 0)
            {
                return;
            }

            CItemContainer backpack = GameManager.gameManager.PlayerDataPool.BackPack;
            CItem item = backpack.GetItemByGuid(lGuid);
            if (item == null)
            {
                return;
            }

            Tab_CommonItem tabCH = item.GetCommonItemTab;
            if (tabCH == null)
            {
                return;
            }

            // 检测是否可快捷使用
            if (!tabCH.IsQuickUse)
            {
                return;
            }

            // A negative UseLogicId rejects the item even when IsQuickUse is set.
            if (tabCH.UseLogicId < 0)
            {
                return;
            }

            // 检测门派
            if (tabCH.MenPaiRequire > 0 && !EquipUtils.IsFitMenPai(tabCH.MenPaiRequire))
            {
                return;
            }

            if ((nLevel < tabCH.MinLevelRequire) || (nLevel > tabCH.MaxLevelRequire))
            {
                return;
            }

            if ((nAdvLevel < tabCH.MinAdvRequire) || (nAdvLevel > tabCH.MaxAdvRequire))
            {
                return;
            }

            if (m_Item.Contains(lGuid))
            {
                return;
            }

            // For batch-usable items, only one GUID per ItemId is kept queued; items that are not
            // batch-usable may queue several GUIDs with the same ItemId. Queued GUIDs no longer in
            // the backpack are ignored here.
            var it = m_Item.GetEnumerator();
            while (it.MoveNext())
            {
                CItem itemTemp = backpack.GetItemByGuid(it.Current);
                if (itemTemp != null)
                {
                    if (itemTemp.ItemId == item.ItemId)
                    {
                        if (tabCH.IsCanBatchUse)    // 可批量使用
                        {
                            return;
                        }
                    }
                }
            }


            m_Item.Enqueue(lGuid);
            if (!m_IsShowing)
            {
                CEventManager.Instance.FireEvent(EEventType.AUTO_EQUIP);
                m_IsShowing = true;
            }
        }
        #endregion

        /// <summary>
        /// Returns true when a queued equip GUID that is still in the backpack has the same
        /// component and an equal or higher combat value. Example: with a queued helm of 250, a new
        /// helm of 250 gives true and a new helm of 251 gives false. Queued entries whose component
        /// is 10 are ignored.
        /// </summary>
        private bool CheckCombatInQueue(CItem item)
        {
            bool bIsExist = false;
            var it = m_Equip.GetEnumerator();
            while (it.MoveNext())
            {
                CItem itemEquip = GameManager.gameManager.PlayerDataPool.BackPack.GetItemByGuid(it.Current);
                if (itemEquip != null)
                {
                    if (item.GetEquipAttrTab != null && itemEquip.GetEquipAttrTab != null)
                    {
                        if (itemEquip.GetEquipAttrTab.Component != 10)
                        {
                            if (itemEquip.GetEquipAttrTab.Component == item.GetEquipAttrTab.Component)
                            {
                                if (item.GetCombatValue() <= itemEquip.GetCombatValue())
                                {
                                    bIsExist = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            return bIsExist;
        }

        /// <summary>
        /// Returns true when the slot is empty or the item's combat value is strictly greater than
        /// that of the one piece GetEquipedItemByComponent returns. Returns false when the item has
        /// no equip attribute table.
        /// </summary>
        public bool CombatIsHeighInEquipedItem(CItem item)
        {
            bool bIsHigher = false;
            CItemContainer equipContainer = GameManager.gameManager.PlayerDataPool.EquipPack;
            if(item.GetEquipAttrTab == null)
            {
                return bIsHigher;
            }
            CItem itemEquipped = equipContainer.GetEquipedItemByComponent(item.GetEquipAttrTab.Component);
            if (itemEquipped == null)
            {
                bIsHigher = true;
            }
            else
            {
                if (item.GetCombatValue() > itemEquipped.GetCombatValue())
                {
                    bIsHigher = true;
                }
            }
            return bIsHigher;
        }

        #region 获得自动处理队列

        /// <summary>
        /// 删除自动装备物品
        /// </summary>
        public long DeleteEquip()
        {
            // Pops the head GUID, or returns -1 when the queue is empty.
            long lGuid = -1;
            if (m_Equip.Count > 0)
            {
                lGuid = m_Equip.Dequeue();
            }
            return lGuid;
        }

        /// <summary>
        ///  删除一件装备查看的处理
        /// </summary>
        public void DeleteLookEquip()
        {
            if (m_LookEquip.Count > 0)
            {
                m_LookEquip.Dequeue();
            }
        }
        /// <summary>
        /// Drops every pending show entry at once, unlike DeleteLookEquip, which removes only the
        /// head.
        /// </summary>
        public void RemoveLookEquip()
        {
            m_LookEquip.Clear();
        }
        #endregion

        #region 结束自动操作
        
        /// <summary>
        /// Pops the head equip GUID, then closes the equipment tip popup only if it is open and
        /// showing that same GUID. When the queue is empty, lGuid is -1.
        /// </summary>
        public void EndAutoEquip()
        {
            long lGuid =  DeleteEquip();

            GameObject tipUI = UIManager.GetUIByUIInfo(UIInfo.PopTipEquipUI);

            //修复装备出错时的逻辑
            if (tipUI != null)
            {
                if (tipUI != null)
                {
                    TipEquip popEquip = tipUI.GetComponent<TipEquip>();
                    if (popEquip != null)
                    {
                        if (popEquip.SelectItem != null)
                        {
                            if (lGuid == popEquip.SelectItem.ItemGuid)
                            {
                                PopTip.Instance.ClosePopEquipUI();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 结束快捷使用道具
        /// </summary>
        public void EndAutoUseItem()
        {
            // Pops the head quick-use GUID; does nothing when the queue is empty.
            if (m_Item.Count <= 0)
            {
                return;
            }
            m_Item.Dequeue();
        }
        #endregion

        /// <summary>
        /// Peeks without removing. Returns null when the queue is empty or the head item is no
        /// longer in the backpack; the stale GUID then stays queued until it is popped.
        /// </summary>
        public CItem GetNowEquip()
        {
            if (m_Equip.Count <= 0)
            {
                return null;
            }
            return GameManager.gameManager.PlayerDataPool.BackPack.GetItemByGuid(m_Equip.Peek());
        }

        public CItem GetNowLookEquip()
        {
            if (m_LookEquip.Count <= 0)
            {
                return null;
            }
            return GameManager.gameManager.PlayerDataPool.BackPack.GetItemByGuid(m_LookEquip.Peek());
        }
        public CItem GetNowItem()
        {
            if (m_Item.Count <= 0)
            {
                return null;
            }
            return GameManager.gameManager.PlayerDataPool.BackPack.GetItemByGuid(m_Item.Peek());
        }

        /// <summary>
        /// These checks test queue counts only and do not depend on IsShowing.
        /// </summary>
        public bool IsAnyEquip()
        {
            return m_Equip.Count > 0;
        }

        public bool IsAnyItem()
        {
            return m_Item.Count > 0;
        }

        public bool IsAnyLookEquip()
        {
            return m_LookEquip.Count > 0;
        }
    }

    /// <summary>
    /// 镶嵌8级宝石需要特殊处理
    /// </summary>
    public class EquipSetStone
    {
        public int Id { get; set; }
        public int Level { get; set; }
        public long EquipGuid { get; set; }

        /// <summary>
        /// Holds a gem's Id and Level and the GUID of the target equipment; EquipGuid defaults to 0
        /// when not given.
        /// </summary>
        public EquipSetStone(int nId,int nLevel, long lEquipGuid = 0)
        {
            this.Id = nId;
            this.Level = nLevel;
            this.EquipGuid = lEquipGuid;
        }
    }
}
