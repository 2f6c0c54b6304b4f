/*
 * Row type for the main mission table, keyed through GetId and carrying about forty columns. They
 * cover data ids, NPC positions and scenes for accepting, completing and targeting a mission,
 * story and chapter ids, behaviour flags, links to next missions and a cost list. ReadColumns
 * fills them in one pass, and because no column index is passed, each read takes the next column.
 * All setters are private, so a row's values are fixed once it is loaded.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_MissionBase : TableRow<Tab_MissionBase>
    {
        public int Id
        {
            get { return GetId(); }
        }

        public int AcceptDataID { get; private set; }
        public float AccepteNpcPosX { get; private set; }
        public float AccepteNpcPosY { get; private set; }
        public float AccepteNpcPosZ { get; private set; }
        public int AccepteNpcSceneID { get; private set; }
        public int BeforeMissionStoryID { get; private set; }
        public int BonusID { get; private set; }
        public int ChapterNameStringID { get; private set; }
        public int ChapterStringID { get; private set; }
        public int CompleteDataID { get; private set; }
        public float CompleteNpcPosX { get; private set; }
        public float CompleteNpcPosY { get; private set; }
        public float CompleteNpcPosZ { get; private set; }
        public int CompleteNpcSceneID { get; private set; }
        public float DelayAffterCommit { get; private set; }
        public int DimChangeOnAccept { get; private set; }
        public int FailedID { get; private set; }
        public bool IsAutoAptMission { get; private set; }
        public bool IsAutoComplete { get; private set; }
        public bool IsCanUseShoe { get; private set; }
        public bool IsMissionComplete { get; private set; }
        public bool IsNeedTransmit { get; private set; }
        public bool IsUseFlyPath { get; private set; }
        public bool IsUseMount { get; private set; }
        public int LimitID { get; private set; }
        public int LogicID { get; private set; }
        public int LogicType { get; private set; }
        public int MidMissionStoryID { get; private set; }
        public int MissionType { get; private set; }
        public int NextBranchMissionID { get; private set; }
        public int NextMissionID { get; private set; }
        public int OpenUIID { get; private set; }
        public List<int> PassMissionCostList { get; private set; }
        public int PreMissionStoryID { get; private set; }
        public int StoryMovId { get; private set; }
        public int SubId { get; private set; }
        public int TargetDataID { get; private set; }
        public float TargetNpcPosX { get; private set; }
        public float TargetNpcPosY { get; private set; }
        public float TargetNpcPosZ { get; private set; }
        public int TargetNpcSceneID { get; private set; }
        public int UIParam { get; private set; }

        /// <summary>
        /// The sequence of reads is the contract with the table data. Adding, removing or moving a
        /// column means changing this method at the same position, or every later property is
        /// misread.
        /// </summary>
        protected override void ReadColumns(TableLine line)
        {
            AcceptDataID = line.ReadInt();
            // The accept NPC position is stored as three float columns followed by the scene id as
            // an integer. The complete and target groups below use the same four-column shape.
            AccepteNpcPosX = line.ReadFloat();
            AccepteNpcPosY = line.ReadFloat();
            AccepteNpcPosZ = line.ReadFloat();
            AccepteNpcSceneID = line.ReadInt();
            BeforeMissionStoryID = line.ReadInt();
            BonusID = line.ReadInt();
            ChapterNameStringID = line.ReadInt();
            ChapterStringID = line.ReadInt();
            CompleteDataID = line.ReadInt();
            CompleteNpcPosX = line.ReadFloat();
            CompleteNpcPosY = line.ReadFloat();
            CompleteNpcPosZ = line.ReadFloat();
            CompleteNpcSceneID = line.ReadInt();
            // DelayAffterCommit is the only float read outside the position groups, so its column
            // must hold a value ReadFloat can parse.
            DelayAffterCommit = line.ReadFloat();
            DimChangeOnAccept = line.ReadInt();
            FailedID = line.ReadInt();
            // Seven consecutive boolean columns follow, each read with ReadBool in the order the
            // properties are listed.
            IsAutoAptMission = line.ReadBool();
            IsAutoComplete = line.ReadBool();
            IsCanUseShoe = line.ReadBool();
            IsMissionComplete = line.ReadBool();
            IsNeedTransmit = line.ReadBool();
            IsUseFlyPath = line.ReadBool();
            IsUseMount = line.ReadBool();
            LimitID = line.ReadInt();
            LogicID = line.ReadInt();
            LogicType = line.ReadInt();
            MidMissionStoryID = line.ReadInt();
            MissionType = line.ReadInt();
            NextBranchMissionID = line.ReadInt();
            NextMissionID = line.ReadInt();
            OpenUIID = line.ReadInt();
            // PassMissionCostList is the only list column in this row. ReadList is given
            // line.ReadInt, so its elements are parsed as integers.
            PassMissionCostList = line.ReadList(line.ReadInt);
            PreMissionStoryID = line.ReadInt();
            StoryMovId = line.ReadInt();
            SubId = line.ReadInt();
            TargetDataID = line.ReadInt();
            TargetNpcPosX = line.ReadFloat();
            TargetNpcPosY = line.ReadFloat();
            TargetNpcPosZ = line.ReadFloat();
            TargetNpcSceneID = line.ReadInt();
            // UIParam is the final column, and nothing is read after it.
            UIParam = line.ReadInt();
        }
    }
}
