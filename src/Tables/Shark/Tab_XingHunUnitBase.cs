/*
 * Reads one unit row of thirteen columns: four integer lists, five integers and four strings,
 * taken in alphabetical order of the property names. The ID is supplied by the base row's GetId.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_XingHunUnitBase : TableRow<Tab_XingHunUnitBase>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public List<int> AttrIdList { get; private set; }
        public List<int> AttrValueList { get; private set; }
        public int CharXingHunId { get; private set; }
        public string EffectPath { get; private set; }
        public int FakeObjId { get; private set; }
        public int ItemId { get; private set; }
        public int MenPai { get; private set; }
        public string Name { get; private set; }
        public string NameIcon { get; private set; }
        public string StarSoulName { get; private set; }
        public List<int> UnLockParamList { get; private set; }
        public List<int> UnLockTypeList { get; private set; }
        public int UnlockDescStrId { get; private set; }

        /// <summary>
        /// The two attribute lists and the two unlock lists are each read on their own; nothing
        /// here pairs them up or checks that their lengths agree.
        /// </summary>
        protected override void ReadColumns(TableLine line)
        {
            AttrIdList = line.ReadList(line.ReadInt);
            AttrValueList = line.ReadList(line.ReadInt);
            CharXingHunId = line.ReadInt();
            EffectPath = line.ReadString();
            FakeObjId = line.ReadInt();
            ItemId = line.ReadInt();
            MenPai = line.ReadInt();
            Name = line.ReadString();
            NameIcon = line.ReadString();
            StarSoulName = line.ReadString();
            // UnLockParamList is read before UnLockTypeList, matching the alphabetical column
            // order, so swapping these two lines would swap their contents.
            UnLockParamList = line.ReadList(line.ReadInt);
            UnLockTypeList = line.ReadList(line.ReadInt);
            UnlockDescStrId = line.ReadInt();
        }
    }
}
