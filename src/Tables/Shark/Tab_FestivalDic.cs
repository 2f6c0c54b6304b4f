/*
 * Row type holding two strings, ActivityDic and ActivityIcon, four string lists of icon and
 * dictionary entries, and an int list StrDicList.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_FestivalDic : TableRow<Tab_FestivalDic>
    {
        public string ActivityDic { get; private set; }
        public string ActivityIcon { get; private set; }
        public List<string> BigIconList { get; private set; }
        public List<string> DicList { get; private set; }
        public List<string> MiniMapIconList { get; private set; }
        public List<string> SmallIconList { get; private set; }
        public List<int> StrDicList { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            ActivityDic = line.ReadString();
            ActivityIcon = line.ReadString();
            // Each of these four string lists is read as its own column, so BigIconList, DicList,
            // MiniMapIconList and SmallIconList can differ in length.
            BigIconList = line.ReadList(line.ReadString);
            DicList = line.ReadList(line.ReadString);
            MiniMapIconList = line.ReadList(line.ReadString);
            SmallIconList = line.ReadList(line.ReadString);
            StrDicList = line.ReadList(line.ReadInt);
        }
    }
}
