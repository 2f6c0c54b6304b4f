/*
 * Reads a row of a list, two integers and a string; ID comes from GetId on the base row rather
 * than from a column.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_ActivityShowBase : TableRow<Tab_ActivityShowBase>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public List<int> EffectIDList { get; private set; }
        public int FakeObjShowId { get; private set; }
        public string Name { get; private set; }
        public int UnLockLevel { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            EffectIDList = line.ReadList(line.ReadInt);
            FakeObjShowId = line.ReadInt();
            // Name is the only text column and is read between the integers, so ReadString must
            // stay at this position.
            Name = line.ReadString();
            UnLockLevel = line.ReadInt();
        }
    }
}
