/*
 * One skill base row: an icon, flags and integer codes for targeting, movement and class, plus a
 * level-up id, read in column order.
 */
namespace Shark
{
    public class Tab_SkillBase : TableRow<Tab_SkillBase>
    {
        public string Icon { get; private set; }
        public bool IsAutoSelectTar { get; private set; }
        /// <summary>
        /// IsMove and IsMoveBreak are read as integers, not bools; only IsAutoSelectTar and
        /// IsNeedCount use ReadBool.
        /// </summary>
        public int IsMove { get; private set; }
        public int IsMoveBreak { get; private set; }
        public bool IsNeedCount { get; private set; }
        public int LevelUpID { get; private set; }
        public int SelLogic { get; private set; }
        public int SkillClass { get; private set; }
        public int TargetType { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            Icon = line.ReadString();
            IsAutoSelectTar = line.ReadBool();
            IsMove = line.ReadInt();
            IsMoveBreak = line.ReadInt();
            IsNeedCount = line.ReadBool();
            LevelUpID = line.ReadInt();
            SelLogic = line.ReadInt();
            SkillClass = line.ReadInt();
            TargetType = line.ReadInt();
        }
    }
}
