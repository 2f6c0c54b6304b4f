/*
 * Row type giving a CharModelId and two float offsets, XOffSet and ZOffset, with Id taken from the
 * base GetId(); no Y offset is read.
 */
namespace Shark
{
    public class Tab_FakeObject : TableRow<Tab_FakeObject>
    {
        public int Id
        {
            get { return GetId(); }
        }

        public int CharModelId { get; private set; }
        public float XOffSet { get; private set; }
        public float ZOffset { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            CharModelId = line.ReadInt();
            XOffSet = line.ReadFloat();
            ZOffset = line.ReadFloat();
        }
    }
}
