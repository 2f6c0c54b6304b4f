/*
 * Reads one row of 29 values into properties that only this class sets: mostly ints, plus one int
 * list, two bools and the Name string. Id is computed through GetId and is separate from MDId,
 * SceneId and the other columns whose names end in ID, which are plain values read from the line.
 * The reads run in the same order as the property declarations and must keep matching the line's
 * columns.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_CopySceneLimit : TableRow<Tab_CopySceneLimit>
    {
        public int Id
        {
            get { return GetId(); }
        }

        public int ActivityID { get; private set; }
        public int AttendTimes { get; private set; }
        public int BuyAttendTimesMDID { get; private set; }
        public int BuyCostID { get; private set; }
        public int CSBonusTimes { get; private set; }
        /// <summary>
        /// CoolDownTime and CoolDownTimeMDID are both ints read back to back, and neither is turned
        /// into another row here.
        /// </summary>
        public int CoolDownTime { get; private set; }
        public int CoolDownTimeMDID { get; private set; }
        public int CopySceneType { get; private set; }
        public int CostItemID { get; private set; }
        public int CostNum { get; private set; }
        public int DamageRankID { get; private set; }
        public int EvaluationLogic { get; private set; }
        public int ExtraPassReward { get; private set; }
        /// <summary>
        /// GuideDictIDList is the only list column; ReadList is handed ReadInt, so every element is
        /// parsed as an int.
        /// </summary>
        public List<int> GuideDictIDList { get; private set; }
        public int IntroduceId { get; private set; }
        public bool IsShowAutoExit { get; private set; }
        public bool IsShowMov { get; private set; }
        public int LogicTime { get; private set; }
        public int MDId { get; private set; }
        /// <summary>
        /// MaxLvl is read before MinLvl, and nothing here checks that MinLvl does not exceed
        /// MaxLvl.
        /// </summary>
        public int MaxLvl { get; private set; }
        public int MinLvl { get; private set; }
        public int MinMenCount { get; private set; }
        public string Name { get; private set; }
        public int PassIndex { get; private set; }
        public int ReliveTimes { get; private set; }
        public int SceneId { get; private set; }
        public int TeamPlatformId { get; private set; }
        public int UseItemAddCountID { get; private set; }
        public int VIPLimitID { get; private set; }
        public int WaitEndTime { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            ActivityID = line.ReadInt();
            AttendTimes = line.ReadInt();
            BuyAttendTimesMDID = line.ReadInt();
            BuyCostID = line.ReadInt();
            CSBonusTimes = line.ReadInt();
            CoolDownTime = line.ReadInt();
            CoolDownTimeMDID = line.ReadInt();
            CopySceneType = line.ReadInt();
            CostItemID = line.ReadInt();
            CostNum = line.ReadInt();
            DamageRankID = line.ReadInt();
            EvaluationLogic = line.ReadInt();
            ExtraPassReward = line.ReadInt();
            GuideDictIDList = line.ReadList(line.ReadInt);
            IntroduceId = line.ReadInt();
            // IsShowAutoExit and IsShowMov are the only bool reads, and they sit between
            // IntroduceId and LogicTime in the sequence.
            IsShowAutoExit = line.ReadBool();
            IsShowMov = line.ReadBool();
            LogicTime = line.ReadInt();
            MDId = line.ReadInt();
            MaxLvl = line.ReadInt();
            MinLvl = line.ReadInt();
            MinMenCount = line.ReadInt();
            Name = line.ReadString();
            PassIndex = line.ReadInt();
            ReliveTimes = line.ReadInt();
            SceneId = line.ReadInt();
            TeamPlatformId = line.ReadInt();
            UseItemAddCountID = line.ReadInt();
            VIPLimitID = line.ReadInt();
            WaitEndTime = line.ReadInt();
        }
    }
}
