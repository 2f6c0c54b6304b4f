/*
 * Holds one name part row: six string columns, each followed by an integer Num column.
 */
namespace Shark
{
    public class Tab_RoleName : TableRow<Tab_RoleName>
    {
        public string FemaleName { get; private set; }
        public int FemaleNameNum { get; private set; }
        public string MaleName { get; private set; }
        public int MaleNameNum { get; private set; }
        public string MidSymbol { get; private set; }
        public int MidSymbolNum { get; private set; }
        public string PostSymbol { get; private set; }
        public int PostSymbolNum { get; private set; }
        public string PreSymbol { get; private set; }
        public int PreSymbolNum { get; private set; }
        public string Surnname { get; private set; }
        public int SurnnameNum { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            // Reads alternate between a string and an integer, so each name column and its Num
            // column must stay adjacent. Dropping one read would shift every later value into a
            // reader of the wrong type. The pairs run in alphabetical order: FemaleName, MaleName,
            // MidSymbol, PostSymbol, PreSymbol, then Surnname.
            FemaleName = line.ReadString();
            FemaleNameNum = line.ReadInt();
            MaleName = line.ReadString();
            MaleNameNum = line.ReadInt();
            MidSymbol = line.ReadString();
            MidSymbolNum = line.ReadInt();
            PostSymbol = line.ReadString();
            PostSymbolNum = line.ReadInt();
            PreSymbol = line.ReadString();
            PreSymbolNum = line.ReadInt();
            Surnname = line.ReadString();
            SurnnameNum = line.ReadInt();
        }
    }
}
