/*
 * Reads four string columns and one integer per row; all four strings use ReadString, so only
 * their order keeps AnimPath, BindPoint, Dummy and MountModel apart.
 */
namespace Shark
{
    public class Tab_CharWing : TableRow<Tab_CharWing>
    {
        public string AnimPath { get; private set; }
        public string BindPoint { get; private set; }
        public string Dummy { get; private set; }
        public string MountModel { get; private set; }
        public int UIModel { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            AnimPath = line.ReadString();
            BindPoint = line.ReadString();
            Dummy = line.ReadString();
            MountModel = line.ReadString();
            UIModel = line.ReadInt();
        }
    }
}
