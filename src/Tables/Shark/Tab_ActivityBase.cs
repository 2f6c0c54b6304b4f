/*
 * Holds one activity row: level limits, open and end times, join limits, rewards, sorting and
 * display settings, UI ids and where the target NPC stands. ReadColumns fills every property in
 * one pass, in the order written, and the private setters keep other code from changing them
 * afterwards. The reads carry no column name or index, so inserting, removing or reordering one
 * shifts every value after it into the wrong property.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_ActivityBase : TableRow<Tab_ActivityBase>
    {
        /// <summary>
        /// ID comes from the base class through GetId and is not read among the columns below.
        /// </summary>
        public int ID
        {
            get { return GetId(); }
        }

        public int ActivityPoint { get; private set; }
        public string ActivityTxtType { get; private set; }
        public int ActivityType { get; private set; }
        public int AddActivityId { get; private set; }
        public int AfterSomeDayOpen { get; private set; }
        public string BtnName { get; private set; }
        public int CopySceneID { get; private set; }
        public List<int> EndTimeList { get; private set; }
        public int InitLogic { get; private set; }
        public int IntroduceId { get; private set; }
        public bool IsRecommond { get; private set; }
        public bool IsRedPoint { get; private set; }
        public bool IsSupportOtherWorld { get; private set; }
        public int JoinCountId { get; private set; }
        public int JoinLimit { get; private set; }
        public int JoinLimitType { get; private set; }
        public int MaxLvlLimit { get; private set; }
        public string MenuIcon { get; private set; }
        public int MinLvlLimit { get; private set; }
        public int MissionID { get; private set; }
        public int MopUpID { get; private set; }
        public int MopUpMDID { get; private set; }
        public string Name { get; private set; }
        public List<int> OpenTimeList { get; private set; }
        public int OpenTimeType { get; private set; }
        public int OpenType { get; private set; }
        public int PrepareTime { get; private set; }
        public int RefreshType { get; private set; }
        public List<int> RewardIDList { get; private set; }
        public int Rounds { get; private set; }
        public int SearchType { get; private set; }
        public int ShowLevel { get; private set; }
        public int ShowType { get; private set; }
        public int SortWeight { get; private set; }
        public int SubUIID { get; private set; }
        public int TargetNpcDataID { get; private set; }
        /// <summary>
        /// The target NPC position is kept as X and Z only, as floats; no Y value is read.
        /// </summary>
        public float TargetNpcPosX { get; private set; }
        public float TargetNpcPosZ { get; private set; }
        public int TargetNpcSceneID { get; private set; }
        public string TimeDesc { get; private set; }
        public int TotalPoint { get; private set; }
        public int TunSongIndex { get; private set; }
        public string TxtTips { get; private set; }
        public int UIID { get; private set; }
        /// <summary>
        /// Unlike the other properties this one is lower case; it is an int, while MenuIcon holds a
        /// string.
        /// </summary>
        public int icon { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            // Each read call matches the type of the property it fills: ReadFloat for the two
            // position values, ReadBool for the three flags and ReadList for the three lists.
            ActivityPoint = line.ReadInt();
            ActivityTxtType = line.ReadString();
            ActivityType = line.ReadInt();
            AddActivityId = line.ReadInt();
            AfterSomeDayOpen = line.ReadInt();
            BtnName = line.ReadString();
            CopySceneID = line.ReadInt();
            // EndTimeList and OpenTimeList are two separate int lists read at different points,
            // and nothing here pairs them or checks that their lengths agree.
            EndTimeList = line.ReadList(line.ReadInt);
            InitLogic = line.ReadInt();
            IntroduceId = line.ReadInt();
            IsRecommond = line.ReadBool();
            IsRedPoint = line.ReadBool();
            IsSupportOtherWorld = line.ReadBool();
            JoinCountId = line.ReadInt();
            JoinLimit = line.ReadInt();
            JoinLimitType = line.ReadInt();
            MaxLvlLimit = line.ReadInt();
            MenuIcon = line.ReadString();
            MinLvlLimit = line.ReadInt();
            MissionID = line.ReadInt();
            MopUpID = line.ReadInt();
            MopUpMDID = line.ReadInt();
            Name = line.ReadString();
            OpenTimeList = line.ReadList(line.ReadInt);
            OpenTimeType = line.ReadInt();
            OpenType = line.ReadInt();
            PrepareTime = line.ReadInt();
            RefreshType = line.ReadInt();
            // RewardIDList holds reward ids only; this row reads no counts to go with them.
            RewardIDList = line.ReadList(line.ReadInt);
            Rounds = line.ReadInt();
            SearchType = line.ReadInt();
            ShowLevel = line.ReadInt();
            ShowType = line.ReadInt();
            SortWeight = line.ReadInt();
            SubUIID = line.ReadInt();
            TargetNpcDataID = line.ReadInt();
            TargetNpcPosX = line.ReadFloat();
            TargetNpcPosZ = line.ReadFloat();
            TargetNpcSceneID = line.ReadInt();
            TimeDesc = line.ReadString();
            TotalPoint = line.ReadInt();
            TunSongIndex = line.ReadInt();
            TxtTips = line.ReadString();
            UIID = line.ReadInt();
            // The last read fills icon; this method reads no column after it.
            icon = line.ReadInt();
        }
    }
}
