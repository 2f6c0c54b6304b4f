/*
 * Holds one pose row: achievement, animation, text and unlock IDs, an icon path, a name and the
 * IsUsePaoPao flag, with Id taken from GetId.
 */
namespace Shark
{
    public class Tab_PoseBase : TableRow<Tab_PoseBase>
    {
        public int Id
        {
            get { return GetId(); }
        }

        public int AchievementID { get; private set; }
        public int AnimationID { get; private set; }
        public string IconPath { get; private set; }
        public bool IsUsePaoPao { get; private set; }
        public string Name { get; private set; }
        public int TextID { get; private set; }
        public int UnlockID { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            AchievementID = line.ReadInt();
            AnimationID = line.ReadInt();
            IconPath = line.ReadString();
            // IsUsePaoPao is the only boolean column. It sits between the icon path and the name,
            // so it must keep this position.
            IsUsePaoPao = line.ReadBool();
            Name = line.ReadString();
            TextID = line.ReadInt();
            UnlockID = line.ReadInt();
        }
    }
}
