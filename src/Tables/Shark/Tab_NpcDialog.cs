/*
 * Row type holding dialog text as a string followed by an integer script id, read in that order.
 */
namespace Shark
{
    public class Tab_NpcDialog : TableRow<Tab_NpcDialog>
    {
        public string Dialog { get; private set; }
        public int ScriptId { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            Dialog = line.ReadString();
            ScriptId = line.ReadInt();
        }
    }
}
