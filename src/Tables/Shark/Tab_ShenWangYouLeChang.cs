/*
 * Reads one row with a monster name, a PosX/PosZ pair and a list of role base ids; Id comes from
 * GetId.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_ShenWangYouLeChang : TableRow<Tab_ShenWangYouLeChang>
    {
        public int Id
        {
            get { return GetId(); }
        }

        public string MonsterName { get; private set; }
        /// <summary>
        /// Only X and Z are stored; no third coordinate column is read.
        /// </summary>
        public float PosX { get; private set; }
        public float PosZ { get; private set; }
        public List<int> RoleBaseIDList { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            MonsterName = line.ReadString();
            PosX = line.ReadFloat();
            PosZ = line.ReadFloat();
            RoleBaseIDList = line.ReadList(line.ReadInt);
        }
    }
}
