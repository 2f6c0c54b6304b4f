/*
 * Maps one table row to typed properties: ReadColumns reads five columns in a fixed order, and the
 * last is a list of integers.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_ShenQiRenZhuClass : TableRow<Tab_ShenQiRenZhuClass>
    {
        /// <summary>
        /// ID comes from the base row's GetId, not from any column read in ReadColumns.
        /// </summary>
        public int ID
        {
            get { return GetId(); }
        }

        public string Icon { get; private set; }
        public string Introduce { get; private set; }
        public string Name { get; private set; }
        public int RewardId { get; private set; }
        public List<int> TypeIdList { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            Icon = line.ReadString();
            Introduce = line.ReadString();
            Name = line.ReadString();
            RewardId = line.ReadInt();
            // ReadList gets ReadInt as its element reader, so each list entry is read as an
            // integer.
            TypeIdList = line.ReadList(line.ReadInt);
        }
    }
}
