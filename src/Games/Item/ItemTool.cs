/*
 * Static helpers that classify item ids, read the table row for each class, decide whether an item
 * can be merged, equipped or unequipped, and order items for display. The class of an item is its
 * id divided by 10000000, and that class chooses which table is read: ShenShou, BenYuan, JieYuan,
 * XingHun or CommonItem. The equip checks and the sort read global player state through
 * GameManager: backpack and equip pack membership, job, level and server time. Compare calls
 * IsCombatUp for both items, and IsCombatUp calls CanEquipItem with tips off. As a result, every
 * comparison made during a sort repeats these checks.
 */
using System.Collections.Generic;
using Shark;
using Games.GlobeDefine;

namespace Games.Item
{
    internal class ItemTool
    {
        /// <summary>
        /// Item ids are divided by this value to get their class. Example: id 23000001 / 10000000 =
        /// 2, which is then cast to EItemClass.
        /// </summary>
        public static readonly int Mod_ItenClass = 10000000;

        /// <summary>
        /// Integer division truncates, so any id below 10000000 gives class 0.
        /// </summary>
        public static EItemClass GetItemClass(int nItemId)
        {
            return (EItemClass)(nItemId / Mod_ItenClass);
        }

        public static string GetDropModel(int nItemId)
        {
            // The class chooses the table. There is no STARSOUL branch here, so those ids fall
            // through to the CommonItem lookup. Returns null when the row is missing.
            EItemClass etype = GetItemClass(nItemId);
            if (etype == EItemClass.SHENSHOU)
            {
                Tab_ShenShouEquipBase tabSheShou = DataInstance<Tab_ShenShouEquipBase>.Instance.GetDataById(nItemId);
                if (tabSheShou != null)
                {
                    return tabSheShou.DropModle;
                }
            }
            else if (etype == EItemClass.BENYUAN)
            {
                Tab_BenYuanItemBase itemBase = DataInstance<Tab_BenYuanItemBase>.Instance.GetDataById(nItemId);
                if (itemBase != null)
                {
                    return itemBase.DropModle;
                }
            }
            else if (etype == EItemClass.JIEYUAN)
            {
                Tab_JieYuanBase jieyuan = DataInstance<Tab_JieYuanBase>.Instance.GetDataById(nItemId);
                if (jieyuan != null)
                {
                    return jieyuan.DropModle;
                }
            }
            else
            {
                Tab_CommonItem comItem = DataInstance<Tab_CommonItem>.Instance.GetDataById(nItemId);
                if (comItem != null)
                {
                    return comItem.DropModle;
                }
            }
            return null;
        }

        public static int GetItemQuality(int nItemId)
        {
            // Uses the same class dispatch as GetDropModel, plus a STARSOUL branch; -1 means the
            // row is missing.
            EItemClass eType = GetItemClass(nItemId);
            if (eType == EItemClass.SHENSHOU)
            {
                Tab_ShenShouEquipBase shenshouData = DataInstance<Tab_ShenShouEquipBase>.Instance.GetDataById(nItemId);
                if (shenshouData != null)
                {
                    return shenshouData.Quality;
                }
            }
            else if (eType == EItemClass.BENYUAN)
            {
                Tab_BenYuanItemBase itemBase = DataInstance<Tab_BenYuanItemBase>.Instance.GetDataById(nItemId);
                if (itemBase != null)
                {
                    return itemBase.Quality;
                }
            }
            else if (eType == EItemClass.JIEYUAN)
            {
                Tab_JieYuanBase jieyuan = DataInstance<Tab_JieYuanBase>.Instance.GetDataById(nItemId);
                if (jieyuan != null)
                {
                    return jieyuan.Quality;
                }
            }
            else if (eType == EItemClass.STARSOUL)
            {
                Tab_XingHunItemBase xingHunItemBase = DataInstance<Tab_XingHunItemBase>.Instance.GetDataById(nItemId);
                if (xingHunItemBase != null)
                {
                    return xingHunItemBase.Quality;
                }
            }
            else
            {
                Tab_CommonItem comItem = DataInstance<Tab_CommonItem>.Instance.GetDataById(nItemId);
                if (comItem != null)
                {
                    return comItem.Quality;
                }
            }
            return -1;
        }

        public static bool CanMergeItem(CItem vSourceItem, CItem vTargetItem)
        {
            // Items merge only if they share ItemId, BindFlag and ItemDealCD. When both are
            // diamonds they must also share CuiLianLevel.
            if (vSourceItem.IsDiamond() && vTargetItem.IsDiamond())
            {
                if (vSourceItem.ItemId == vTargetItem.ItemId &&
                    vSourceItem.BindFlag == vTargetItem.BindFlag &&
                    vSourceItem.ItemDealCD == vTargetItem.ItemDealCD)
                {
                    if (vSourceItem.CuiLianLevel == vTargetItem.CuiLianLevel)
                    {
                        return true;
                    }
                    return false;
                }
                return false;
            }
            return vSourceItem.ItemId == vTargetItem.ItemId && vSourceItem.BindFlag == vTargetItem.BindFlag && vSourceItem.ItemDealCD == vTargetItem.ItemDealCD;
        }

        // 是否可以提升战力
        public static bool IsCombatUp(CItem vItem)
        {
            // Items without an EquipAttr row never count as upgrades, and the Component read below
            // comes from that row. CanEquipItem is then called with tips off, and it also requires
            // the item to be in the backpack.
            if (vItem.GetEquipAttrTab == null)
            {
                return false;
            }

            // 已满足装备条件
            if (CanEquipItem(vItem, false) == false)
            {
                return false;
            }

            // A positive ActiveTime that is already earlier than the current server time excludes
            // the item; an ActiveTime of 0 or less skips this check.
            if (vItem.ActiveTime > 0 && vItem.ActiveTime < ServerTimeHelper.CurServerTime)
            {
                return false;
            }

            // The candidate's combat value is computed once and compared with each equipped item
            // of the same component.
            long combat_new = vItem.GetCombatValue();

            bool oldEquipped = false;

            CItemContainer equippack = GameManager.gameManager.PlayerDataPool.EquipPack;

            // Checks every equipped item with the same component. A single weaker one gives true.
            // If the slot holds only items with equal or higher combat, the result is false. If
            // nothing is equipped there, the result is true.
            for (int i = 0; i < equippack.GetList().Count; i++)
            {
                CItem item = equippack.GetList()[i];

                if (item.GetEquipAttrTab != null)
                {
                    if (vItem.GetEquipAttrTab.Component == item.GetEquipAttrTab.Component)
                    {
                        oldEquipped = true;//已经穿上装备了

                        if (combat_new > item.GetCombatValue())
                        {
                            return true;
                        }
                    }
                }
            }

            return !oldEquipped;//没有穿装备的情况下,默认可以提升战力
        }

        public static void ItemSort(List<CItem> list)
        {
            // List.Sort is unstable, so items that Compare rates equal may change order from one
            // sort to the next.
            list.Sort(Compare);
        }

        public static int Compare(CItem a, CItem b)
        {
            // Each comparison runs IsCombatUp for both items, which scans the equip pack and
            // checks the backpack.
            bool is_a_combat_up = IsCombatUp(a);
            bool is_b_combat_up = IsCombatUp(b);

            // When both items are upgrades, higher SortId comes first, then higher quality, stars,
            // equip step and combat value in that order; if all are equal the result is 0.
            if (is_a_combat_up && is_b_combat_up)
            {
                if (a.SortId() != b.SortId())
                {
                    if (a.SortId() > b.SortId())
                    {
                        return -1;
                    }
                    else
                    {
                        return 1;
                    }
                }

                if (a.GetQuality() != b.GetQuality())
                {
                    if (a.GetQuality() > b.GetQuality())
                    {
                        return -1;
                    }
                    else
                    {
                        return 1;
                    }
                }

                if (a.StartCount != b.StartCount)
                {
                    if (a.StartCount > b.StartCount)
                    {
                        return -1;
                    }
                    else
                    {
                        return 1;
                    }
                }

                if (a.GetEquipStep() != b.GetEquipStep())
                {
                    if (a.GetEquipStep() > b.GetEquipStep())
                    {
                        return -1;
                    }
                    else
                    {
                        return 1;
                    }
                }

                long a_combat = a.GetCombatValue();
                long b_combat = b.GetCombatValue();

                if (a_combat != b_combat)
                {
                    if (a_combat > b_combat)
                    {
                        return -1;
                    }
                    else
                    {
                        return 1;
                    }
                }

                return 0;
            }
            else
            {
                // Otherwise an upgrade goes before a non-upgrade. When neither is an upgrade,
                // higher SortId comes first.
                if (is_a_combat_up != is_b_combat_up)
                {
                    if (is_a_combat_up == true)
                    {
                        return -1;
                    }
                    else
                    {
                        return 1;
                    }
                }

                if (a.SortId() != b.SortId())
                {
                    if (a.SortId() > b.SortId())
                    {
                        return -1;
                    }
                    else
                    {
                        return 1;
                    }
                }

                // Quality, stars, step and combat are compared, all descending, only when both
                // items are equipment.
                if (a.IsEquipMent() && b.IsEquipMent())
                {
                    if (a.GetQuality() != b.GetQuality())
                    {
                        if (a.GetQuality() > b.GetQuality())
                        {
                            return -1;
                        }
                        else
                        {
                            return 1;
                        }
                    }

                    if (a.StartCount != b.StartCount)
                    {
                        if (a.StartCount > b.StartCount)
                        {
                            return -1;
                        }
                        else
                        {
                            return 1;
                        }
                    }

                    if (a.GetEquipStep() != b.GetEquipStep())
                    {
                        if (a.GetEquipStep() > b.GetEquipStep())
                        {
                            return -1;
                        }
                        else
                        {
                            return 1;
                        }
                    }

                    long a_combat = a.GetCombatValue();
                    long b_combat = b.GetCombatValue();

                    if (a_combat != b_combat)
                    {
                        if (a_combat > b_combat)
                        {
                            return -1;
                        }
                        else
                        {
                            return 1;
                        }
                    }
                }

                // Unbound items come before bound ones, and then larger stacks come first.
                // Example: two unbound non-equipment stacks with the same SortId and counts of 10
                // and 3 put the 10 first.
                if (a.BindFlag != b.BindFlag)
                {
                    if (a.BindFlag == false)
                    {
                        return -1;
                    }

                    return 1;
                }

                if (a.ItemCount != b.ItemCount)
                {
                    if (a.ItemCount > b.ItemCount)
                    {
                        return -1;
                    }
                    else
                    {
                        return 1;
                    }
                }

                return 0;
            }
        }

        /// <summary>
        /// 比较vItem是否需要优先展示
        /// </summary>
        /// <param name="vItem"></param>
        /// <param name="vEquip"></param>
        /// <returns>true：vItem比已装备的弱</returns>
        public static bool IsShowEquip(CItem vItem, CItem vEquip)
        {
            // With no equipped item, vItem is never reported as weaker.
            if (vEquip == null)
            {
                return false;
            }

            // Quality decides first: lower quality is weaker, and higher quality is not.
            if (vItem.GetQuality() < vEquip.GetQuality())
            {
                return true;
            }

            if (vItem.GetQuality() > vEquip.GetQuality())
            {
                return false;
            }

            // Reached only at equal quality. Fewer stars gives true; otherwise a lower JieLvl
            // still gives true, even when vItem has more stars. Example: equal quality, stars 3
            // against 2, JieLvl 4 against 5 gives true.
            if (vItem.StartCount < vEquip.StartCount)
            {
                return true;
            }

            if (vItem.GetEquipAttrTab != null && vEquip.GetEquipAttrTab != null)
            {
                if (vItem.GetEquipAttrTab.JieLvl < vEquip.GetEquipAttrTab.JieLvl)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 判断卸载装备是否已存在
        /// </summary>
        /// <param name="vItem"></param>
        /// <returns></returns>
        public static bool CanUnEquipItem(CItem vItem)
        {
            // The item must be in the equip pack and must have both a CommonItem row and an
            // EquipAttr row. No tip is shown for any failure.
            if (GameManager.gameManager.PlayerDataPool.EquipPack.GetList().Contains(vItem) == false)
            {
                return false;
            }

            if (DataInstance<Tab_CommonItem>.Instance.GetDataById(vItem.ItemId) == null)
            {
                return false;
            }

            if (DataInstance<Tab_EquipAttr>.Instance.GetDataById(vItem.ItemId) == null)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 判断穿上这件装备是否满足条件
        /// </summary>
        /// <param name="item"></param>
        /// <param name="bShowTips"></param>
        /// <returns></returns>
        public static bool CanEquipItem(CItem item, bool bShowTips = true)
        {
            // 判断是否存在背包 
            if (GameManager.gameManager.PlayerDataPool.BackPack.GetList().Contains(item) == false)
            {
                return false;
            }

            // 判断是不是道具
            Tab_CommonItem comItem = DataInstance<Tab_CommonItem>.Instance.GetDataById(item.ItemId);
            if (comItem == null)
            {
                return false;
            }
            // The job check compares only the tens of job and requirement. Example: job 23 with
            // requirement 31 compares 2 with 3, fails and shows a tip, while job 23 with
            // requirement 25 passes. A requirement of 0 or less skips the check.
            int iJob = GameManager.gameManager.PlayerDataPool.ChangeJobId;
            if (comItem.MenPaiRequire > 0 && iJob / 10 != comItem.MenPaiRequire / 10)
            {
                if (bShowTips)
                {
                    MessageTipManager.ShowTips(11610);//很抱歉，你不能使用该物品(职业限制)
                }
                return false;
            }
            // 门派限制
            if (EquipUtils.IsFitMenPai(comItem.MenPaiRequire) == false)
            {
                // Once IsFitMenPai fails, the method returns false in every case, and these
                // lookups only choose the tip. A complete ChangeJob, Mission and MissionLimit
                // chain gives tip 11662 with LowLevel and the last digit of the requirement. A
                // missing mission row gives 11668. A missing ChangeJob or MissionLimit row shows
                // no tip.
                Tab_ChangeJobBase tblimit = DataInstance<Tab_ChangeJobBase>.Instance.GetDataById(comItem.MenPaiRequire);
                if (tblimit != null)
                {
                    Tab_MissionBase tbMission = DataInstance<Tab_MissionBase>.Instance.GetDataById(tblimit.OpenMissionID);
                    if (tbMission != null)
                    {
                        Tab_MissionLimit tbLimit = DataInstance<Tab_MissionLimit>.Instance.GetDataById(tbMission.LimitID);
                        if (tbLimit != null)
                        {
                           if (bShowTips){
                               MessageTipManager.ShowTips(11662, tbLimit.LowLevel, comItem.MenPaiRequire % 10);//等级不足以装备 , 您需要等级达到XX才能提升为XX,的使者
                           }
                        }
                    }
                    else
                    {
                        if (bShowTips)
                        {
                            MessageTipManager.ShowTips(11668);//目前不能装备
                        }
                    }
                }
                return false; // 非本门派，或已经高于本门派
            }

            int level = GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.Level;
            // Both level bounds are inclusive.
            if (level < comItem.MinLevelRequire ||
                level > comItem.MaxLevelRequire)
            {                
                if (bShowTips)
                {
                    MessageTipManager.ShowTips(11612);
                }
                return false;
            }

            // The EquipAttr check comes last, so an item without that row can still show the job,
            // faction or level tips before it fails.
            Tab_EquipAttr equip = DataInstance<Tab_EquipAttr>.Instance.GetDataById(item.ItemId);
            if (equip == null)
            {
                return false;
            }

            return true;
        }

        public static void GetItemNameAndQuality(int nItemId, out string strName, out int nQuality)
        {
            // These defaults remain when the row is missing: an empty name and quality 0.
            strName = "";
            nQuality = 0;

            var itemClass = GetItemClass(nItemId);

            if (itemClass == EItemClass.SHENSHOU)
            {
                Tab_ShenShouEquipBase shenshouData = DataInstance<Tab_ShenShouEquipBase>.Instance.GetDataById(nItemId);
                if (shenshouData != null)
                {
                    nQuality = shenshouData.Quality;
                    strName = shenshouData.Name;
                    return;
                }
            }
            else if (itemClass == EItemClass.BENYUAN)
            {

                Tab_BenYuanItemBase itemBase = DataInstance<Tab_BenYuanItemBase>.Instance.GetDataById(nItemId);
                if (itemBase != null)
                {
                    nQuality = itemBase.Quality;
                    strName = itemBase.Name;
                    return;
                }

            }
            else if (itemClass == EItemClass.JIEYUAN)
            {
                // Name and quality come from the JieYuanBase row; the suit lookup changes neither.
                Tab_JieYuanBase jieyuanBase = DataInstance<Tab_JieYuanBase>.Instance.GetDataById(nItemId);
                if (jieyuanBase != null)
                {
                    Tab_JieYuanSuitInfo suitInfo = DataInstance<Tab_JieYuanSuitInfo>.Instance.GetDataById(jieyuanBase.SuitId);
                    nQuality = jieyuanBase.Quality;
                    if (suitInfo != null)
                    {
                        strName = jieyuanBase.Name;
                        return;
                    }
                    else
                    {
                        strName = jieyuanBase.Name;
                        return;
                    }
                }
            }
            else if(itemClass == EItemClass.STARSOUL)
            {
                Tab_XingHunItemBase xingHunItemBase = DataInstance<Tab_XingHunItemBase>.Instance.GetDataById(nItemId);
                if (xingHunItemBase != null)
                {
                    nQuality = xingHunItemBase.Quality;
                    strName = xingHunItemBase.Name;
                    return;
                }
            }
            else
            {
                Tab_CommonItem comItem = DataInstance<Tab_CommonItem>.Instance.GetDataById(nItemId);
                if (comItem != null)
                {
                    nQuality = comItem.Quality;
                    strName = comItem.Name;
                }
            }
        }

        /// <summary>
        /// 获得洗炼的血属性类型
        /// </summary>
        public static int GetZhuHunType(CItem vItem, int nIndex)
        {
            if(vItem.IsEquipMent() == true)
            {
                // Runs only for equipment. nIndex 0 picks the first value of the component's group
                // and any other index picks the second. Components outside both groups, and
                // non-equipment, give -1.
                switch (vItem.GetEquipAttrTab.Component)
                {
                    case (int)EquipType.EquipType_WuQi://武器
                    case (int)EquipType.EquipType_XinWu://心物防装
                    case (int)EquipType.EquipType_FaQi://法器手镯
                        if (nIndex == 0)
                            return 1;//生命百分比
                        else
                            return 3;//塔防百分比
                    case (int)EquipType.EquipType_Hat://帽子
                    case (int)EquipType.EquipType_Yizhuang://衣服
                    case (int)EquipType.EquipType_Yaodai://腰带
                    case (int)EquipType.EquipType_Huwan://护腕
                    case (int)EquipType.EquipType_XueXie://鞋子
                        if (nIndex == 0)
                            return 2;//法力百分比
                        else
                            return 4;//会心百分比
                }
            }
            return -1;
        }

        /// <summary>
        /// 得到洗练过的装备(珍宝为100%洗练)
        /// </summary>
        public static List<CItem> GetZhuHunEquipList()
        {
            List<CItem> retList = new List<CItem>();//装备 + 珍宝
            // Takes every equipped item except the EquipType_Mount, EquipType_AirVehicle and
            // EquipType_WomenHeart components, then orders the result by Component.
            List<CItem> itemList = GameManager.gameManager.PlayerDataPool.EquipPack.GetList();
            for (int i = 0; i < itemList.Count; i++)
            {
                CItem item = itemList[i];
                if (item.GetEquipAttrTab.Component != (int)EquipType.EquipType_Mount && item.GetEquipAttrTab.Component != (int)EquipType.EquipType_AirVehicle && item.GetEquipAttrTab.Component != (int)EquipType.EquipType_WomenHeart)
                {
                    retList.Add(item);
                }
            }

            retList.Sort((CItem left, CItem right) =>
            {
                // Subtraction sorts by ascending Component. Because List.Sort is unstable, items
                // with the same component may come out in any order.
                return left.GetEquipAttrTab.Component - right.GetEquipAttrTab.Component;
            }
            );

            return retList;
        }
    }
}
