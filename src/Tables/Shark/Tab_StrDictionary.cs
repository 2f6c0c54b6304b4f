/*
 * Holds one row whose only column is a string, which is read into StrDictionary.
 */
namespace Shark
{
    public class Tab_StrDictionary : TableRow<Tab_StrDictionary>
    {
        public string StrDictionary { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            StrDictionary = line.ReadString();
        }
    }
}
