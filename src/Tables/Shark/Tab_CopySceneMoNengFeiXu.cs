/*
 * Reads the int list ItemIDList followed by two ints, LevelLimit and PassIndex; the list must come
 * first in the line because it is read first.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_CopySceneMoNengFeiXu : TableRow<Tab_CopySceneMoNengFeiXu>
    {
        public List<int> ItemIDList { get; private set; }
        public int LevelLimit { get; private set; }
        public int PassIndex { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            ItemIDList = line.ReadList(line.ReadInt);
            LevelLimit = line.ReadInt();
            PassIndex = line.ReadInt();
        }
    }
}
