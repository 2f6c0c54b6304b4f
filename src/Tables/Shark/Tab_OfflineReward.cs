/*
 * Row type for offline reward settings, keyed through GetId. It holds recommended attribute ids
 * and values as integer lists, RecMinDef and RecMinLv, a scene type, standard attribute power and
 * experience, and two view-drop lists. ReadColumns reads them in that order.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_OfflineReward : TableRow<Tab_OfflineReward>
    {
        public int Id
        {
            get { return GetId(); }
        }

        public List<int> RecAttrIdList { get; private set; }
        public List<int> RecAttrValueList { get; private set; }
        public int RecMinDef { get; private set; }
        public int RecMinLv { get; private set; }
        public int SceneType { get; private set; }
        public int StandardAttrpower { get; private set; }
        public int StandardExp { get; private set; }
        public List<int> ViewDropNumList { get; private set; }
        public List<int> ViewDroplevelList { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            RecAttrIdList = line.ReadList(line.ReadInt);
            RecAttrValueList = line.ReadList(line.ReadInt);
            RecMinDef = line.ReadInt();
            RecMinLv = line.ReadInt();
            SceneType = line.ReadInt();
            StandardAttrpower = line.ReadInt();
            StandardExp = line.ReadInt();
            // The two view-drop columns are read last, each as its own integer list through
            // ReadList and ReadInt.
            ViewDropNumList = line.ReadList(line.ReadInt);
            ViewDroplevelList = line.ReadList(line.ReadInt);
        }
    }
}
