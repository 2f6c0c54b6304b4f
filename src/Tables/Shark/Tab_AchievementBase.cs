/*
 * Holds one achievement row: points, bonus lists, goal count, icon, name, class and sub class ids
 * and a client visibility flag. ReadColumns fills it once, and the private setters keep other code
 * from changing it. The reads name no column, so their order alone decides which value goes to
 * which property.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_AchievementBase : TableRow<Tab_AchievementBase>
    {
        /// <summary>
        /// Sub classes of achievements that the client tells apart. The code gives no number for
        /// TRAINING.
        /// </summary>
        public enum eSubClassId
        {
            /// <summary>
            /// As the first member with no value given, TRAINING is 0 under C# rules; SubClassID is
            /// an int, so comparing the two needs a cast.
            /// </summary>
            TRAINING,
        }

        public int ID
        {
            get { return GetId(); }
        }

        public int AchievementPoint { get; private set; }
        public List<int> BonusIDList { get; private set; }
        public List<int> BonusNumList { get; private set; }
        public List<int> BonusTypeList { get; private set; }
        public int ClassID { get; private set; }
        public int GoalNum { get; private set; }
        public string Icon { get; private set; }
        public string Name { get; private set; }
        public bool ShowAtClient { get; private set; }
        public int StrDictID { get; private set; }
        public int SubClassID { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            AchievementPoint = line.ReadInt();
            // ReadList gets ReadInt as the reader for each element; the three bonus lists are read
            // one after another and separately.
            BonusIDList = line.ReadList(line.ReadInt);
            BonusNumList = line.ReadList(line.ReadInt);
            BonusTypeList = line.ReadList(line.ReadInt);
            ClassID = line.ReadInt();
            GoalNum = line.ReadInt();
            Icon = line.ReadString();
            Name = line.ReadString();
            ShowAtClient = line.ReadBool();
            StrDictID = line.ReadInt();
            SubClassID = line.ReadInt();
        }
    }
}
