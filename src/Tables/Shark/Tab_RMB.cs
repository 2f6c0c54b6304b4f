/*
 * Holds one shop product row: prices in YuanBao, BindYuanBao and OldMoney, buy and show limits,
 * sale times, reward item lists and several IDs. ReadColumns reads all twenty-two columns from one
 * line in alphabetical property order. ID comes from GetId rather than from a column.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_RMB : TableRow<Tab_RMB>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public int BindYuanBao { get; private set; }
        public int BuyLevelLimit { get; private set; }
        public int BuyVipLimit { get; private set; }
        public int FirstFlagId { get; private set; }
        public string Icon { get; private set; }
        public List<int> ItemCountList { get; private set; }
        public List<int> ItemIdList { get; private set; }
        public int LastGiftId { get; private set; }
        public int LimitValue { get; private set; }
        public int MDId { get; private set; }
        public int MenPaiItemCount { get; private set; }
        public List<int> MenPaiItemIdList { get; private set; }
        public string Name { get; private set; }
        public int OffSaleTime { get; private set; }
        public int OldMoney { get; private set; }
        public int OnSaleTime { get; private set; }
        public int RefreshType { get; private set; }
        public int ShopId { get; private set; }
        public int ShowLevelLimit { get; private set; }
        public int ShowLevelLimitMax { get; private set; }
        public int ShowVipLimit { get; private set; }
        public int ShowVipLimitMax { get; private set; }
        public int YuanBao { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            BindYuanBao = line.ReadInt();
            BuyLevelLimit = line.ReadInt();
            BuyVipLimit = line.ReadInt();
            FirstFlagId = line.ReadInt();
            Icon = line.ReadString();
            // ItemCountList is read before ItemIdList because that is the column order. The two
            // are separate lists, so any pairing by index is up to the code that uses them.
            ItemCountList = line.ReadList(line.ReadInt);
            ItemIdList = line.ReadList(line.ReadInt);
            LastGiftId = line.ReadInt();
            LimitValue = line.ReadInt();
            MDId = line.ReadInt();
            // MenPaiItemCount is a single integer, while MenPaiItemIdList is a list; they are
            // separate columns.
            MenPaiItemCount = line.ReadInt();
            MenPaiItemIdList = line.ReadList(line.ReadInt);
            Name = line.ReadString();
            // OffSaleTime is read before OnSaleTime, following the column order rather than time
            // order.
            OffSaleTime = line.ReadInt();
            OldMoney = line.ReadInt();
            OnSaleTime = line.ReadInt();
            RefreshType = line.ReadInt();
            ShopId = line.ReadInt();
            // Each show limit is followed directly by its paired Max column, for both level and
            // VIP.
            ShowLevelLimit = line.ReadInt();
            ShowLevelLimitMax = line.ReadInt();
            ShowVipLimit = line.ReadInt();
            ShowVipLimitMax = line.ReadInt();
            YuanBao = line.ReadInt();
        }
    }
}
