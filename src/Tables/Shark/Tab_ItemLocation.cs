/*
 * Reads two float coordinates followed by two integers per row.
 */
namespace Shark
{
    public class Tab_ItemLocation : TableRow<Tab_ItemLocation>
    {
        public float PosX { get; private set; }
        public float PosZ { get; private set; }
        public int ProgressBase { get; private set; }
        public int SceneID { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            // PosX and PosZ are read as floats; there is no PosY column in this row.
            PosX = line.ReadFloat();
            PosZ = line.ReadFloat();
            ProgressBase = line.ReadInt();
            SceneID = line.ReadInt();
        }
    }
}
