/*
 * Reads an animation row: a name string, two integers and a trailing integer list, in that column
 * order.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_Animation : TableRow<Tab_Animation>
    {
        public string AinmName { get; private set; }
        public int NextAnimId { get; private set; }
        public int SoundID { get; private set; }
        public List<int> StartEffectList { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            AinmName = line.ReadString();
            NextAnimId = line.ReadInt();
            SoundID = line.ReadInt();
            // The list is the last column, so no later read in this row depends on where it ends.
            StartEffectList = line.ReadList(line.ReadInt);
        }
    }
}
