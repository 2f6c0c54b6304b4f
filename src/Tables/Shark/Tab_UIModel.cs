/*
 * Reads a model row of an animation id, an int Scale and six float offsets and rotations, in the
 * order listed.
 */
namespace Shark
{
    public class Tab_UIModel : TableRow<Tab_UIModel>
    {
        public int AnimaId { get; private set; }
        public int Scale { get; private set; }
        public float XOffSet { get; private set; }
        public float XRotation { get; private set; }
        public float YOffSet { get; private set; }
        public float YRotation { get; private set; }
        public float ZOffset { get; private set; }
        public float ZRotation { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            AnimaId = line.ReadInt();
            // Scale is read with ReadInt while the six fields after it use ReadFloat, so changing
            // its type needs a matching change of reader.
            Scale = line.ReadInt();
            XOffSet = line.ReadFloat();
            XRotation = line.ReadFloat();
            YOffSet = line.ReadFloat();
            YRotation = line.ReadFloat();
            ZOffset = line.ReadFloat();
            ZRotation = line.ReadFloat();
        }
    }
}
