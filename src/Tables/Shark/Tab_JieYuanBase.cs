/*
 * Reads fifteen columns of one row into properties only ReadColumns assigns: two pairs of integer
 * lists, four strings and seven integers, with the row id supplied by GetId rather than read.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_JieYuanBase : TableRow<Tab_JieYuanBase>
    {
        /// <summary>
        /// Comes from the base row, so ReadColumns skips it.
        /// </summary>
        public int ID
        {
            get { return GetId(); }
        }

        public List<int> BaseAttrIdList { get; private set; }
        public List<int> BaseAttrValueList { get; private set; }
        public int Component { get; private set; }
        public int Decompose { get; private set; }
        public string Describe { get; private set; }
        public string DropModle { get; private set; }
        public int GetPathId { get; private set; }
        public string Icon { get; private set; }
        public string Name { get; private set; }
        public int Quality { get; private set; }
        public List<int> SpecialAttrIdList { get; private set; }
        public List<int> SpecialAttrValueList { get; private set; }
        public int SpecialSymbol { get; private set; }
        public int SuitId { get; private set; }
        public int UnLockLevel { get; private set; }

        /// <summary>
        /// The reads follow the column order exactly; inserting a column means adding its read at
        /// the same position, or every later property is shifted.
        /// </summary>
        protected override void ReadColumns(TableLine line)
        {
            BaseAttrIdList = line.ReadList(line.ReadInt);
            BaseAttrValueList = line.ReadList(line.ReadInt);
            Component = line.ReadInt();
            Decompose = line.ReadInt();
            Describe = line.ReadString();
            DropModle = line.ReadString();
            GetPathId = line.ReadInt();
            Icon = line.ReadString();
            Name = line.ReadString();
            Quality = line.ReadInt();
            // The special list pair is read separately from the base pair, and neither pair is
            // checked for equal length.
            SpecialAttrIdList = line.ReadList(line.ReadInt);
            SpecialAttrValueList = line.ReadList(line.ReadInt);
            SpecialSymbol = line.ReadInt();
            SuitId = line.ReadInt();
            UnLockLevel = line.ReadInt();
        }
    }
}
