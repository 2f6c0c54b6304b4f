/*
 * Reads one row of eleven columns in alphabetical order of the property names: a float list, four
 * integer lists, four integers and two strings. The ID comes from the base row.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_XingHunZhuanJingBase : TableRow<Tab_XingHunZhuanJingBase>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public List<float> DescParamList { get; private set; }
        public string Icon { get; private set; }
        public int MaxLevel { get; private set; }
        public int MenPai { get; private set; }
        public string Name { get; private set; }
        public int Position { get; private set; }
        public int SkillType { get; private set; }
        public List<int> StrDescIdList { get; private set; }
        public List<int> UnLockIdList { get; private set; }
        public int UnLockType { get; private set; }
        public List<int> UnLockValueList { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            // This is the only list read with ReadFloat; the other lists use ReadInt, so each
            // ReadList call must keep its own element reader.
            DescParamList = line.ReadList(line.ReadFloat);
            Icon = line.ReadString();
            MaxLevel = line.ReadInt();
            MenPai = line.ReadInt();
            Name = line.ReadString();
            Position = line.ReadInt();
            SkillType = line.ReadInt();
            StrDescIdList = line.ReadList(line.ReadInt);
            UnLockIdList = line.ReadList(line.ReadInt);
            // UnLockType is a single integer that sits between two list columns, so it is read
            // with ReadInt, not ReadList.
            UnLockType = line.ReadInt();
            UnLockValueList = line.ReadList(line.ReadInt);
        }
    }
}
