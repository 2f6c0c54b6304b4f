/*
 * Reads nineteen columns per row, mixing integers, strings and three integer lists, assigned in
 * the same order as the properties are declared. Id is not a column; it returns GetId from the
 * base row. Every setter is private, so callers cannot reassign any property after ReadColumns
 * runs, although the returned List instances can still have their contents changed.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_ArtifactBase : TableRow<Tab_ArtifactBase>
    {
        public int Id
        {
            get { return GetId(); }
        }

        public int AttributeLessId { get; private set; }
        public int Class { get; private set; }
        public int CopySceneID { get; private set; }
        public int DescId { get; private set; }
        public int FakeobjID { get; private set; }
        public string Getpath { get; private set; }
        public string GetpathName { get; private set; }
        public int Index { get; private set; }
        public List<int> LevelAddPassiveSkillList { get; private set; }
        public List<int> LevelConditionList { get; private set; }
        public int LevelLimit { get; private set; }
        public int LevelUpType { get; private set; }
        public int MissionID { get; private set; }
        public string Name { get; private set; }
        public string NameSprite { get; private set; }
        public List<int> PassiveSkillList { get; private set; }
        public int SceneGroupPointId { get; private set; }
        public string SubTitle { get; private set; }
        public string Title { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            // The order of these calls is the column layout: inserting or removing a read shifts
            // every value after it into the wrong property.
            AttributeLessId = line.ReadInt();
            Class = line.ReadInt();
            CopySceneID = line.ReadInt();
            DescId = line.ReadInt();
            FakeobjID = line.ReadInt();
            // Getpath and GetpathName are consecutive string columns, so swapping these two reads
            // would still compile and would silently exchange their values.
            Getpath = line.ReadString();
            GetpathName = line.ReadString();
            Index = line.ReadInt();
            // Two list columns are read back to back, each through ReadList with ReadInt as the
            // element reader.
            LevelAddPassiveSkillList = line.ReadList(line.ReadInt);
            LevelConditionList = line.ReadList(line.ReadInt);
            LevelLimit = line.ReadInt();
            LevelUpType = line.ReadInt();
            MissionID = line.ReadInt();
            Name = line.ReadString();
            NameSprite = line.ReadString();
            PassiveSkillList = line.ReadList(line.ReadInt);
            SceneGroupPointId = line.ReadInt();
            SubTitle = line.ReadString();
            Title = line.ReadString();
        }
    }
}
