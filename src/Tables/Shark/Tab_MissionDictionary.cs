/*
 * Row type holding the text and presentation settings of a mission, keyed through GetId. It
 * carries delays, dialog flags, effect types, path-finding flags, four description strings and
 * scene effect ids. ReadColumns reads every column in a single fixed sequence.
 */
namespace Shark
{
    public class Tab_MissionDictionary : TableRow<Tab_MissionDictionary>
    {
        public int Id
        {
            get { return GetId(); }
        }

        public int BottomDelay { get; private set; }
        public int BottomDict { get; private set; }
        public bool DialogArrow { get; private set; }
        public bool DialogGuide { get; private set; }
        public int EftTypeApt { get; private set; }
        public int EftTypeCpt { get; private set; }
        public string FollowText { get; private set; }
        public int GuideText { get; private set; }
        public bool IsAutoFindPath { get; private set; }
        public bool IsCAutoFindPath { get; private set; }
        public bool IsCanFindPath { get; private set; }
        public string MissionAcceptDesc { get; private set; }
        public string MissionDesc { get; private set; }
        public string MissionDoneDesc { get; private set; }
        public string MissionName { get; private set; }
        public int SceneEffectIdApt { get; private set; }
        public int SceneEffectIdCpt { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            BottomDelay = line.ReadInt();
            BottomDict = line.ReadInt();
            // DialogArrow and DialogGuide are boolean columns, read with ReadBool between integer
            // columns.
            DialogArrow = line.ReadBool();
            DialogGuide = line.ReadBool();
            EftTypeApt = line.ReadInt();
            EftTypeCpt = line.ReadInt();
            // FollowText is read as a string, while GuideText right after it is read as an
            // integer, so these two adjacent columns differ in type.
            FollowText = line.ReadString();
            GuideText = line.ReadInt();
            IsAutoFindPath = line.ReadBool();
            IsCAutoFindPath = line.ReadBool();
            IsCanFindPath = line.ReadBool();
            // MissionAcceptDesc, MissionDesc, MissionDoneDesc and MissionName are four consecutive
            // string columns.
            MissionAcceptDesc = line.ReadString();
            MissionDesc = line.ReadString();
            MissionDoneDesc = line.ReadString();
            MissionName = line.ReadString();
            SceneEffectIdApt = line.ReadInt();
            SceneEffectIdCpt = line.ReadInt();
        }
    }
}
