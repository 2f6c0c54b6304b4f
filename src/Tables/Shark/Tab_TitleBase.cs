/*
 * Reads one title row, keyed by GetId, from twelve columns: strings for effect, icon and name, two
 * flags, and ints and int lists for attributes, quality and class.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_TitleBase : TableRow<Tab_TitleBase>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public string EffectName { get; private set; }
        public string Icon { get; private set; }
        public bool IsShowAfterGetting { get; private set; }
        public bool IsVip { get; private set; }
        public int Link { get; private set; }
        public string Name { get; private set; }
        /// <summary>
        /// OwnAttrIDList and OwnAttrValueList are read as separate lists, so any pairing by index
        /// depends on the data alone.
        /// </summary>
        public List<int> OwnAttrIDList { get; private set; }
        public List<int> OwnAttrValueList { get; private set; }
        public int Quality { get; private set; }
        public int StrID { get; private set; }
        public int TitleClassID { get; private set; }
        public int Type { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            EffectName = line.ReadString();
            Icon = line.ReadString();
            // The two flags sit between Icon and Link in the line, so both must be read with
            // ReadBool at that point.
            IsShowAfterGetting = line.ReadBool();
            IsVip = line.ReadBool();
            Link = line.ReadInt();
            Name = line.ReadString();
            OwnAttrIDList = line.ReadList(line.ReadInt);
            OwnAttrValueList = line.ReadList(line.ReadInt);
            Quality = line.ReadInt();
            StrID = line.ReadInt();
            TitleClassID = line.ReadInt();
            Type = line.ReadInt();
        }
    }
}
