/*
 * Holds one passive skill row: integer combat and cooldown settings, an icon and a name string,
 * plus description and sound IDs.
 */
namespace Shark
{
    public class Tab_PassiveSkillBase : TableRow<Tab_PassiveSkillBase>
    {
        /// <summary>
        /// ID is not a column read by ReadColumns; it comes from the base class's GetId.
        /// </summary>
        public int ID
        {
            get { return GetId(); }
        }

        public int CombatType { get; private set; }
        public int CoolDownTime { get; private set; }
        public int DamageBoardID { get; private set; }
        public string Icon { get; private set; }
        public string Name { get; private set; }
        public int SkillDescId { get; private set; }
        public int SoundId { get; private set; }

        /// <summary>
        /// No column name or index is passed, so the call order is the column order. Moving a read
        /// would shift every later property onto the wrong column.
        /// </summary>
        protected override void ReadColumns(TableLine line)
        {
            CombatType = line.ReadInt();
            CoolDownTime = line.ReadInt();
            DamageBoardID = line.ReadInt();
            Icon = line.ReadString();
            Name = line.ReadString();
            SkillDescId = line.ReadInt();
            SoundId = line.ReadInt();
        }
    }
}
