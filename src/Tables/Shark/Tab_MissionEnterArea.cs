/*
 * Row type for enter-area missions: an effect id, a target area id, a target position and a target
 * scene id. TargetPosY is read with ReadInt while the X and Z coordinates use ReadFloat, so its
 * column must parse as an integer.
 */
namespace Shark
{
    public class Tab_MissionEnterArea : TableRow<Tab_MissionEnterArea>
    {
        public int EffectID { get; private set; }
        public int TargetAreaId { get; private set; }
        public float TargetPosX { get; private set; }
        public int TargetPosY { get; private set; }
        public float TargetPosZ { get; private set; }
        public int TargetSceneID { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            EffectID = line.ReadInt();
            TargetAreaId = line.ReadInt();
            TargetPosX = line.ReadFloat();
            TargetPosY = line.ReadInt();
            TargetPosZ = line.ReadFloat();
            TargetSceneID = line.ReadInt();
        }
    }
}
