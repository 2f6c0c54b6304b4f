/*
 * Keeps the treasure warehouse in a 100-slot CItemContainer and rebuilds it from a server list
 * whose entries may carry equipment, a common item or both. InitWarehouseList clears the container
 * and adds all equipment before all common items. It then sorts the live list in place when IsSort
 * is true.
 */
using System.Collections.Generic;
using Shark;
using UnityEngine;

namespace Games.Item
{
    /// <summary>
    /// 珍宝仓库数据
    /// </summary>
    public class TreasureWarehouseData
    {
        /// <summary>
        /// 珍宝仓库物品数据
        /// </summary>
        public CItemContainer m_WarehouseList = new CItemContainer(100);

        /// <summary>
        /// 是否需要排序
        /// </summary>
        public bool IsSort = true;

        /// <summary>
        /// 初始化玩家本身珍宝仓库里的物品
        /// </summary>
        /// <param name="vTreasureWarehouse">珍宝仓库物品列表</param>
        public void InitWarehouseList(List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDTreasureWarehouse> vTreasureWarehouse)
        {
            m_WarehouseList.ClearItem();

            for (int i = 0; i < vTreasureWarehouse.Count; i++)
            {
                // Adds go through the guid upsert, so a common item with the same guid as added
                // equipment sets that object up again as a common item.
                if (vTreasureWarehouse[i].EquipItem != null)
                    m_WarehouseList.AddItem(vTreasureWarehouse[i].EquipItem);
            }

            for (int j = 0; j < vTreasureWarehouse.Count; j++)
            {
                if (vTreasureWarehouse[j].ComItem != null)
                    m_WarehouseList.AddItem(vTreasureWarehouse[j].ComItem);
            }
            if (IsSort)
                ItemTool.ItemSort(GetItemList());
        }

        /// <summary>
        /// 获取仓库道具列表
        /// </summary>
        public List<CItem> GetItemList()
        {
            return m_WarehouseList.GetList();
        }
    }
}
