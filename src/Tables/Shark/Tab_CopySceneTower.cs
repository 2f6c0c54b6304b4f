/*
 * Reads a row made of a bool, the int list MonsterIDList, three ints and the string TowerName,
 * with Id computed by GetId.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_CopySceneTower : TableRow<Tab_CopySceneTower>
    {
        public int Id
        {
            get { return GetId(); }
        }

        public bool IsUnlockRune { get; private set; }
        public List<int> MonsterIDList { get; private set; }
        /// <summary>
        /// Name holds an int read with ReadInt; the row's only string value is TowerName.
        /// </summary>
        public int Name { get; private set; }
        public int RecommendPower { get; private set; }
        public int StageClearRuneExp { get; private set; }
        public string TowerName { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            IsUnlockRune = line.ReadBool();
            MonsterIDList = line.ReadList(line.ReadInt);
            Name = line.ReadInt();
            RecommendPower = line.ReadInt();
            StageClearRuneExp = line.ReadInt();
            TowerName = line.ReadString();
        }
    }
}
