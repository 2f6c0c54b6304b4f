/*
 * Holds one intro row of a text string and a type integer, with ID supplied by GetId instead of a
 * column.
 */
namespace Shark
{
    public class Tab_PropertyIntro : TableRow<Tab_PropertyIntro>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public string Intro { get; private set; }
        public int Type { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            Intro = line.ReadString();
            Type = line.ReadInt();
        }
    }
}
