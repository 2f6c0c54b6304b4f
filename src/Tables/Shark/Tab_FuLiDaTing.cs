/*
 * Row type built from two parallel option sets, Normal and YB. Each set has an item id list, an
 * item count list, a money cost, a shown money amount and a money type. Shared fields are an
 * activity id, a CanUseAddExpRate flag, ExpIndex, MFId, a base money cost and type, a name and
 * YBAddExpRate. Id comes from GetId().
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_FuLiDaTing : TableRow<Tab_FuLiDaTing>
    {
        public int Id
        {
            get { return GetId(); }
        }

        public int ActivityId { get; private set; }
        public bool CanUseAddExpRate { get; private set; }
        public int ExpIndex { get; private set; }
        public int MFId { get; private set; }
        public int MoneyCost { get; private set; }
        public int MoneyType { get; private set; }
        public string Name { get; private set; }
        public List<int> NormalItemCountList { get; private set; }
        public List<int> NormalItemIdList { get; private set; }
        public int NormalMoneyCost { get; private set; }
        public int NormalMoneyShow { get; private set; }
        public int NormalMoneyType { get; private set; }
        public int YBAddExpRate { get; private set; }
        public List<int> YBItemCountList { get; private set; }
        public List<int> YBItemIdList { get; private set; }
        public int YBMoneyCost { get; private set; }
        public int YBMoneyShow { get; private set; }
        public int YBMoneyType { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            ActivityId = line.ReadInt();
            // CanUseAddExpRate is read with ReadBool and is the only bool column in the row.
            CanUseAddExpRate = line.ReadBool();
            ExpIndex = line.ReadInt();
            MFId = line.ReadInt();
            MoneyCost = line.ReadInt();
            MoneyType = line.ReadInt();
            Name = line.ReadString();
            // Within each set the count list is read before the id list. The lists are separate
            // columns, so an id and its count line up only by index.
            NormalItemCountList = line.ReadList(line.ReadInt);
            NormalItemIdList = line.ReadList(line.ReadInt);
            NormalMoneyCost = line.ReadInt();
            NormalMoneyShow = line.ReadInt();
            NormalMoneyType = line.ReadInt();
            YBAddExpRate = line.ReadInt();
            YBItemCountList = line.ReadList(line.ReadInt);
            YBItemIdList = line.ReadList(line.ReadInt);
            YBMoneyCost = line.ReadInt();
            YBMoneyShow = line.ReadInt();
            YBMoneyType = line.ReadInt();
        }
    }
}
