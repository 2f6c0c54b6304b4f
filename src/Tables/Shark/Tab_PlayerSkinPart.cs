/*
 * Holds one skin part row: a custom color ID, a default color, a name and a list of recommended
 * color IDs.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_PlayerSkinPart : TableRow<Tab_PlayerSkinPart>
    {
        public int CustomColorID { get; private set; }
        public int DefaultColor { get; private set; }
        public string Name { get; private set; }
        public List<int> RecommendColorIDList { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            CustomColorID = line.ReadInt();
            DefaultColor = line.ReadInt();
            Name = line.ReadString();
            // The recommended list is read last, with ReadInt for each element.
            RecommendColorIDList = line.ReadList(line.ReadInt);
        }
    }
}
