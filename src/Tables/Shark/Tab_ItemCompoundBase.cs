/*
 * Reads eleven columns of one row, including a name, a pair of integer lists and several integers,
 * and exposes the row id as ID via GetId.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_ItemCompoundBase : TableRow<Tab_ItemCompoundBase>
    {
        /// <summary>
        /// Taken from the base row, not read from a column.
        /// </summary>
        public int ID
        {
            get { return GetId(); }
        }

        public int CompoundID { get; private set; }
        public int CompoundNum { get; private set; }
        public int CostType { get; private set; }
        public int CostValue { get; private set; }
        public int LevelVisible { get; private set; }
        public string Name { get; private set; }
        public int Rate { get; private set; }
        public List<int> RequireIDList { get; private set; }
        public List<int> RequireNumList { get; private set; }
        public int StrIdManual { get; private set; }
        public int Type { get; private set; }

        /// <summary>
        /// Statement order mirrors the columns, so a read that is moved or dropped shifts every
        /// value after it.
        /// </summary>
        protected override void ReadColumns(TableLine line)
        {
            CompoundID = line.ReadInt();
            CompoundNum = line.ReadInt();
            CostType = line.ReadInt();
            CostValue = line.ReadInt();
            LevelVisible = line.ReadInt();
            Name = line.ReadString();
            Rate = line.ReadInt();
            // RequireIDList and RequireNumList are read independently; no length check ties them
            // together.
            RequireIDList = line.ReadList(line.ReadInt);
            RequireNumList = line.ReadList(line.ReadInt);
            StrIdManual = line.ReadInt();
            Type = line.ReadInt();
        }
    }
}
