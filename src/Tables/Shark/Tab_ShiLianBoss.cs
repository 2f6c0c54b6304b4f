/*
 * Maps one boss row to properties: background, boss, CS and title strings, DictID and DropDescID,
 * a FakeObjID, a mop-up flag, a level limit, a list of shown item ids and a team platform id.
 * ReadColumns fills all twelve in one pass, and ID comes from the base row.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_ShiLianBoss : TableRow<Tab_ShiLianBoss>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public string BgName { get; private set; }
        public string BossName { get; private set; }
        public string CSName { get; private set; }
        public int DictID { get; private set; }
        public int DropDescID { get; private set; }
        public int FakeObjID { get; private set; }
        public bool IsCanMopUp { get; private set; }
        public int LevelLimit { get; private set; }
        public List<int> ShowItemIDList { get; private set; }
        public int TeamPlatformId { get; private set; }
        public string TitalName { get; private set; }
        /// <summary>
        /// bossicon keeps its lower-case name and is the last column read, after TitalName.
        /// </summary>
        public string bossicon { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            BgName = line.ReadString();
            BossName = line.ReadString();
            CSName = line.ReadString();
            DictID = line.ReadInt();
            DropDescID = line.ReadInt();
            FakeObjID = line.ReadInt();
            // IsCanMopUp is the only value read with ReadBool in this row.
            IsCanMopUp = line.ReadBool();
            LevelLimit = line.ReadInt();
            ShowItemIDList = line.ReadList(line.ReadInt);
            TeamPlatformId = line.ReadInt();
            TitalName = line.ReadString();
            bossicon = line.ReadString();
        }
    }
}
