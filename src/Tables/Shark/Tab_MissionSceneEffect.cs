/*
 * Row type that places a scene effect: an integer effect id followed by X, Y and Z position
 * columns read as floats.
 */
namespace Shark
{
    public class Tab_MissionSceneEffect : TableRow<Tab_MissionSceneEffect>
    {
        public int EffectId { get; private set; }
        public float PosX { get; private set; }
        public float PosY { get; private set; }
        public float PosZ { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            EffectId = line.ReadInt();
            PosX = line.ReadFloat();
            PosY = line.ReadFloat();
            PosZ = line.ReadFloat();
        }
    }
}
