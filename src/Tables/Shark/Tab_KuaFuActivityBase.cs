/*
 * Reads seven integer columns per row; every property is an int, including the description fields,
 * and only ReadColumns sets them.
 */
namespace Shark
{
    public class Tab_KuaFuActivityBase : TableRow<Tab_KuaFuActivityBase>
    {
        public int ActivityDesc { get; private set; }
        public int CopySceneDesc { get; private set; }
        public int CopySceneID { get; private set; }
        public int GamePlayDesc { get; private set; }
        public int JoinCount { get; private set; }
        public int LevelLimit { get; private set; }
        public int MaxPoint { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            // All reads are ReadInt, so a swapped statement would still read the same type and
            // quietly put values in the wrong properties.
            ActivityDesc = line.ReadInt();
            CopySceneDesc = line.ReadInt();
            CopySceneID = line.ReadInt();
            GamePlayDesc = line.ReadInt();
            JoinCount = line.ReadInt();
            LevelLimit = line.ReadInt();
            MaxPoint = line.ReadInt();
        }
    }
}
