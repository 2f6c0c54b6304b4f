/*
 * Reads a copy scene id and two integer lists per row, with ID from GetId.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_LevelSealCopyScene : TableRow<Tab_LevelSealCopyScene>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public int CopySceneId { get; private set; }
        public List<int> CostValueList { get; private set; }
        public List<int> ShowItemList { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            CopySceneId = line.ReadInt();
            // CostValueList and ShowItemList are independent columns; nothing here relates their
            // lengths.
            CostValueList = line.ReadList(line.ReadInt);
            ShowItemList = line.ReadList(line.ReadInt);
        }
    }
}
