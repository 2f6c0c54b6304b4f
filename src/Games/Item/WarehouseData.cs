/*
 * Wraps the warehouse in a CItemContainer that starts at 70 slots. InitWarehouseData and
 * ChangeSize change only the slot count. InitWarehouseList clears the items, then adds common
 * items before equipment, each matched by guid.
 */
using System.Collections.Generic;
using Shark;
using Games.GlobeDefine;
using UnityEngine;

namespace Games.Item
{
    /// <summary>
    /// 仓库数据
    /// </summary>
    public class WarehouseData
    {
        private CItemContainer m_WarehouseList;

        public CItemContainer WarehouseList
        {
            get { return m_WarehouseList; }
        }

        public WarehouseData()
        {
            m_WarehouseList = new CItemContainer(70);
        }

        public void InitWarehouseData(int nSize)
        {
            ChangeSize(nSize);
        }

        public void InitWarehouseList(
            List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDComItem> listItem,
            List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipItem> listEquip)
        {
            m_WarehouseList.ClearItem();
            AddWarehouseItem(listItem);
            AddWarehouseEquip(listEquip);
        }

        public void AddWarehouseItem(List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDComItem> listItem)
        {
            m_WarehouseList.AddItem(listItem);
        }

        public void AddWarehouseEquip(List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipItem> listEquip)
        {
            m_WarehouseList.AddItem(listEquip);
        }

        public void RemoveWarehouseItem(long lGuid)
        {
            // Removes the whole entry found by guid, whatever its ItemCount; an unknown guid does
            // nothing.
            CItem citem = m_WarehouseList.GetItemByGuid(lGuid);
            if (citem != null)
            {
                m_WarehouseList.DeleteItem(citem);
            }
        }

        //更改仓库大小
        public void ChangeSize(int nSize)
        {
            // Existing items are kept even when the new size is smaller than their number.
            m_WarehouseList.SetContainerSize(nSize);
        }

    }
}
