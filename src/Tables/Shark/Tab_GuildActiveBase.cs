/*
 * Holds one row of string and integer columns plus a float list, filled by ReadColumns in a fixed
 * sequence.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_GuildActiveBase : TableRow<Tab_GuildActiveBase>
    {
        public int ActivityID { get; private set; }
        public string Descript { get; private set; }
        public int IconItemId { get; private set; }
        public string Name { get; private set; }
        public string OpenType { get; private set; }
        public List<float> TargetParamList { get; private set; }
        public int TargetType { get; private set; }
        public string UnlockType { get; private set; }

        /// <summary>
        /// The reads take no column index, so the statement order is the column order; swapping two
        /// lines would shift values into the wrong properties.
        /// </summary>
        protected override void ReadColumns(TableLine line)
        {
            ActivityID = line.ReadInt();
            Descript = line.ReadString();
            IconItemId = line.ReadInt();
            Name = line.ReadString();
            OpenType = line.ReadString();
            // Each list element is parsed by ReadFloat, passed in as a delegate.
            TargetParamList = line.ReadList(line.ReadFloat);
            TargetType = line.ReadInt();
            UnlockType = line.ReadString();
        }
    }
}
