/*
 * Reads the widest row in this group, 37 int, bool and string values, from one line into
 * properties that only this class sets. The sequence inside ReadColumns must match the column
 * sequence of the line exactly, because each read takes no name or index and simply gets the next
 * value. Id is not among these values; it is computed by GetId on each access.
 */
namespace Shark
{
    public class Tab_CommonItem : TableRow<Tab_CommonItem>
    {
        public int Id
        {
            get { return GetId(); }
        }

        public int BindType { get; private set; }
        public bool CanCompound { get; private set; }
        public bool CanGift { get; private set; }
        public bool CanThrow { get; private set; }
        public bool CanWarehouse { get; private set; }
        public int ClassID { get; private set; }
        public int CooldownId { get; private set; }
        public int DecomposeId { get; private set; }
        public string DropModle { get; private set; }
        public int ExistTime { get; private set; }
        public int GetPathID { get; private set; }
        public string Icon { get; private set; }
        /// <summary>
        /// IconAtlasName holds an int and is read with ReadInt, unlike Icon beside it, which is a
        /// string.
        /// </summary>
        public int IconAtlasName { get; private set; }
        public bool IsAuctionItem { get; private set; }
        public bool IsCanBatchUse { get; private set; }
        public bool IsQuickUse { get; private set; }
        public bool IsRareItem { get; private set; }
        public bool IsUseOnGet { get; private set; }
        public int ItemButtonID { get; private set; }
        public int LimitMDId { get; private set; }
        public int MaxAdvRequire { get; private set; }
        public int MaxLevelRequire { get; private set; }
        public int MaxStackSize { get; private set; }
        public int MenPaiRequire { get; private set; }
        public int MinAdvRequire { get; private set; }
        public int MinLevelRequire { get; private set; }
        public string Name { get; private set; }
        public int Quality { get; private set; }
        public int SellPrice { get; private set; }
        public int SortId { get; private set; }
        public int SubClassID { get; private set; }
        public int SystemRemind { get; private set; }
        public string Tips { get; private set; }
        public int UseLimitNum { get; private set; }
        public int UseLimitNumTotal { get; private set; }
        public int UseLogicId { get; private set; }
        public int UseParam { get; private set; }
        public int UseParamSec { get; private set; }

        /// <summary>
        /// Moving, adding or removing any read shifts every later value: removing the CanThrow
        /// line, for example, would make CanWarehouse take the value meant for CanThrow, and
        /// ClassID would then read the CanWarehouse column as an int.
        /// </summary>
        protected override void ReadColumns(TableLine line)
        {
            BindType = line.ReadInt();
            CanCompound = line.ReadBool();
            CanGift = line.ReadBool();
            CanThrow = line.ReadBool();
            CanWarehouse = line.ReadBool();
            ClassID = line.ReadInt();
            CooldownId = line.ReadInt();
            DecomposeId = line.ReadInt();
            // DropModle, Icon, Name and Tips are the only string reads; every other value is read
            // as an int or a bool.
            DropModle = line.ReadString();
            ExistTime = line.ReadInt();
            GetPathID = line.ReadInt();
            Icon = line.ReadString();
            IconAtlasName = line.ReadInt();
            IsAuctionItem = line.ReadBool();
            IsCanBatchUse = line.ReadBool();
            IsQuickUse = line.ReadBool();
            IsRareItem = line.ReadBool();
            IsUseOnGet = line.ReadBool();
            ItemButtonID = line.ReadInt();
            LimitMDId = line.ReadInt();
            // MaxAdvRequire and MaxLevelRequire are read before MinAdvRequire and MinLevelRequire,
            // with MaxStackSize and MenPaiRequire between them, so the two bounds of a pair are
            // not adjacent in the line.
            MaxAdvRequire = line.ReadInt();
            MaxLevelRequire = line.ReadInt();
            MaxStackSize = line.ReadInt();
            MenPaiRequire = line.ReadInt();
            MinAdvRequire = line.ReadInt();
            MinLevelRequire = line.ReadInt();
            Name = line.ReadString();
            Quality = line.ReadInt();
            SellPrice = line.ReadInt();
            SortId = line.ReadInt();
            SubClassID = line.ReadInt();
            SystemRemind = line.ReadInt();
            Tips = line.ReadString();
            // UseLimitNum and UseLimitNumTotal are separate columns; nothing here relates one to
            // the other.
            UseLimitNum = line.ReadInt();
            UseLimitNumTotal = line.ReadInt();
            UseLogicId = line.ReadInt();
            UseParam = line.ReadInt();
            UseParamSec = line.ReadInt();
        }
    }
}
