/*
 * Row type for operation activity gifts: gift id, job id and count lists, a job count and a number
 * limit, a parameter, a second job id list with its count, and a type. ReadColumns alternates
 * between list and scalar columns, so the read order must match the data exactly.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_OperationActivityGift : TableRow<Tab_OperationActivityGift>
    {
        public List<int> GiftIDList { get; private set; }
        public List<int> GiftJobIDList { get; private set; }
        public int GiftJobNum { get; private set; }
        public List<int> GiftNumList { get; private set; }
        public int NumLimit { get; private set; }
        public int Param { get; private set; }
        public List<int> TwoGiftJobIdList { get; private set; }
        public int TwoGiftJobNum { get; private set; }
        public int Type { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            GiftIDList = line.ReadList(line.ReadInt);
            GiftJobIDList = line.ReadList(line.ReadInt);
            GiftJobNum = line.ReadInt();
            GiftNumList = line.ReadList(line.ReadInt);
            NumLimit = line.ReadInt();
            Param = line.ReadInt();
            // TwoGiftJobIdList is read before TwoGiftJobNum, in the same way GiftJobIDList comes
            // before GiftJobNum.
            TwoGiftJobIdList = line.ReadList(line.ReadInt);
            TwoGiftJobNum = line.ReadInt();
            Type = line.ReadInt();
        }
    }
}
