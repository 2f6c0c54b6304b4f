/*
 * Row type with an activity id, a DicId, a FuntionOpenID, an MDID, a name, a Parm value, a score,
 * a shown item id and a UIID. ID comes from the inherited GetId(), while every other property is
 * read in the order listed, with the one string column, Name, fifth.
 */
namespace Shark
{
    public class Tab_EternalTreasure : TableRow<Tab_EternalTreasure>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public int ActivityId { get; private set; }
        public int DicId { get; private set; }
        public int FuntionOpenID { get; private set; }
        public int MDID { get; private set; }
        public string Name { get; private set; }
        public int Parm { get; private set; }
        public int Score { get; private set; }
        public int ShowItemId { get; private set; }
        public int UIID { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            ActivityId = line.ReadInt();
            DicId = line.ReadInt();
            FuntionOpenID = line.ReadInt();
            MDID = line.ReadInt();
            Name = line.ReadString();
            Parm = line.ReadInt();
            Score = line.ReadInt();
            ShowItemId = line.ReadInt();
            UIID = line.ReadInt();
        }
    }
}
