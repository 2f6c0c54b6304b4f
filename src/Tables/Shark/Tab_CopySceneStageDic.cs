/*
 * Reads a stage row of five ints, an int list, another int and the string Titils, in that fixed
 * order, with ID computed by GetId.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_CopySceneStageDic : TableRow<Tab_CopySceneStageDic>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public int DicNum { get; private set; }
        public int IconId { get; private set; }
        public int PlayStrDic { get; private set; }
        public int StageDic { get; private set; }
        public int StageTip { get; private set; }
        /// <summary>
        /// TipNumIDList is read as a list of ints, and Tips1Num is read as a separate int after it;
        /// nothing here ties Tips1Num to the list's length.
        /// </summary>
        public List<int> TipNumIDList { get; private set; }
        public int Tips1Num { get; private set; }
        public string Titils { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            DicNum = line.ReadInt();
            IconId = line.ReadInt();
            PlayStrDic = line.ReadInt();
            StageDic = line.ReadInt();
            StageTip = line.ReadInt();
            TipNumIDList = line.ReadList(line.ReadInt);
            Tips1Num = line.ReadInt();
            Titils = line.ReadString();
        }
    }
}
