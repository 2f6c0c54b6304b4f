/*
 * Reads a row holding a list of strings followed by a Name string; the list is read first, so it
 * must come first in each line.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_ChatWordExpression : TableRow<Tab_ChatWordExpression>
    {
        public List<string> ContentList { get; private set; }
        public string Name { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            ContentList = line.ReadList(line.ReadString);
            Name = line.ReadString();
        }
    }
}
