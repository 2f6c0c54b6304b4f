/*
 * Holds one rank row: a name string, then ShowNum and ShowType integers, with ID taken from GetId
 * rather than a column.
 */
namespace Shark
{
    public class Tab_RankBase : TableRow<Tab_RankBase>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public string Name { get; private set; }
        public int ShowNum { get; private set; }
        public int ShowType { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            Name = line.ReadString();
            ShowNum = line.ReadInt();
            ShowType = line.ReadInt();
        }
    }
}
