/*
 * Row type for mini-map entries, keyed through GetId. ReadColumns fills it with a display flag, a
 * level range, a name, NPC and offline-reward ids, a position and several type values. The order
 * of reads is the column order of the data, so the two must always change together.
 */
namespace Shark
{
    public class Tab_MiniMap : TableRow<Tab_MiniMap>
    {
        public int Id
        {
            get { return GetId(); }
        }

        public bool IsShowFlyShoe { get; private set; }
        public int MaxLvl { get; private set; }
        public int MinLvl { get; private set; }
        public string Name { get; private set; }
        public int NpcID { get; private set; }
        public int OfflineRewardID { get; private set; }
        public float PosX { get; private set; }
        public float PosY { get; private set; }
        public float PosZ { get; private set; }
        public int Quality { get; private set; }
        public int Scene { get; private set; }
        public int ShowType { get; private set; }
        public int Type { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            IsShowFlyShoe = line.ReadBool();
            MaxLvl = line.ReadInt();
            MinLvl = line.ReadInt();
            Name = line.ReadString();
            NpcID = line.ReadInt();
            OfflineRewardID = line.ReadInt();
            // PosX, PosY and PosZ are three separate float columns, not one vector column, and are
            // read one after another.
            PosX = line.ReadFloat();
            PosY = line.ReadFloat();
            PosZ = line.ReadFloat();
            Quality = line.ReadInt();
            Scene = line.ReadInt();
            ShowType = line.ReadInt();
            Type = line.ReadInt();
        }
    }
}
