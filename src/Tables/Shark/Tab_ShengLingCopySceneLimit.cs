/*
 * Holds one limit row: a boss count, an active flag and two integer lists, read in that order;
 * there is no ID accessor.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_ShengLingCopySceneLimit : TableRow<Tab_ShengLingCopySceneLimit>
    {
        public int BossCount { get; private set; }
        public bool IsActive { get; private set; }
        public List<int> UnLockParamList { get; private set; }
        public List<int> UnLockTypeList { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            BossCount = line.ReadInt();
            IsActive = line.ReadBool();
            // Params are read before types, and pairing them by index relies on both lists having
            // equal length.
            UnLockParamList = line.ReadList(line.ReadInt);
            UnLockTypeList = line.ReadList(line.ReadInt);
        }
    }
}
