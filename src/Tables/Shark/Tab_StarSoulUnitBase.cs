/*
 * Builds one unit row from nineteen columns that ReadColumns reads strictly left to right, mixing
 * flags, ids, strings and four integer lists. The key is not one of these columns; ID forwards to
 * GetId from TableRow. The setters are private, so outside code can only read these values once
 * the row is filled.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_StarSoulUnitBase : TableRow<Tab_StarSoulUnitBase>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public bool CanDecompose { get; private set; }
        public bool CanFly { get; private set; }
        public int CharSoulId { get; private set; }
        public int DescStrId { get; private set; }
        public int FakeObjId { get; private set; }
        /// <summary>
        /// The list properties are filled by ReadList with ReadInt as the element reader, so each
        /// element is parsed the same way as a single int column.
        /// </summary>
        public List<int> FlySkillList { get; private set; }
        public int FuncOpenFakeObjId { get; private set; }
        public List<int> ItemIdList { get; private set; }
        public int MaxFlyLevel { get; private set; }
        public int MaxLevel { get; private set; }
        public string Name { get; private set; }
        public string NameIcon { get; private set; }
        public int Quality { get; private set; }
        public List<int> SkillList { get; private set; }
        public int UnLockAttr { get; private set; }
        public int UnLockModel { get; private set; }
        public List<int> UnLockParamList { get; private set; }
        public int UnLockType { get; private set; }
        public int unlockDescStrId { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            // The reads follow the alphabetical order of the property names, with the lower-case
            // unlockDescStrId last; a new column must be read at its position in the line, not
            // simply added at the end.
            CanDecompose = line.ReadBool();
            CanFly = line.ReadBool();
            CharSoulId = line.ReadInt();
            DescStrId = line.ReadInt();
            FakeObjId = line.ReadInt();
            FlySkillList = line.ReadList(line.ReadInt);
            FuncOpenFakeObjId = line.ReadInt();
            ItemIdList = line.ReadList(line.ReadInt);
            MaxFlyLevel = line.ReadInt();
            MaxLevel = line.ReadInt();
            Name = line.ReadString();
            NameIcon = line.ReadString();
            Quality = line.ReadInt();
            SkillList = line.ReadList(line.ReadInt);
            UnLockAttr = line.ReadInt();
            UnLockModel = line.ReadInt();
            UnLockParamList = line.ReadList(line.ReadInt);
            UnLockType = line.ReadInt();
            unlockDescStrId = line.ReadInt();
        }
    }
}
