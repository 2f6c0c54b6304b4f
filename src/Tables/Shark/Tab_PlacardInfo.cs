/*
 * Holds one notice row of five display strings and a flag for whether the signature shows.
 */
namespace Shark
{
    public class Tab_PlacardInfo : TableRow<Tab_PlacardInfo>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public string Name { get; private set; }
        public string RightTitle { get; private set; }
        public string Content { get; private set; }
        public string SignatureName { get; private set; }
        public string SignatureDate { get; private set; }
        public bool SignatureVisible { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            // These reads are not in alphabetical order. Name, RightTitle, Content and the
            // signature fields must stay in this exact sequence to match the columns.
            Name = line.ReadString();
            RightTitle = line.ReadString();
            Content = line.ReadString();
            SignatureName = line.ReadString();
            SignatureDate = line.ReadString();
            SignatureVisible = line.ReadBool();
        }
    }
}
