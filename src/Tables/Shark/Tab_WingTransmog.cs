/*
 * Reads a wing appearance row, keyed by GetId, from fifteen columns in a fixed order: ids for the
 * wing, description strings, the effect, the menu object and unlock data, plus an icon path, a
 * flag, a name, a wing level and an int list of model ids. ReadColumns sets every value once, and
 * outside code only reads them afterwards.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_WingTransmog : TableRow<Tab_WingTransmog>
    {
        public int ID
        {
            get { return GetId(); }
        }

        public int AvatarExp { get; private set; }
        public int CharWingID { get; private set; }
        public int DescribeID { get; private set; }
        public int EffectID { get; private set; }
        public string IconPath { get; private set; }
        public bool IsShowAfterGetting { get; private set; }
        public int KPJDesStrID { get; private set; }
        public int MenuFakeObjID { get; private set; }
        public string Name { get; private set; }
        public int UnLockItemId { get; private set; }
        public int UnlockID { get; private set; }
        public int UnlockType { get; private set; }
        public int UnlockWingDesStrID { get; private set; }
        public int WingLevel { get; private set; }
        public List<int> WingModelIDList { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            AvatarExp = line.ReadInt();
            CharWingID = line.ReadInt();
            DescribeID = line.ReadInt();
            EffectID = line.ReadInt();
            IconPath = line.ReadString();
            IsShowAfterGetting = line.ReadBool();
            KPJDesStrID = line.ReadInt();
            MenuFakeObjID = line.ReadInt();
            Name = line.ReadString();
            // UnLockItemId, UnlockID and UnlockType are three distinct int columns read in this
            // order; their similar names make them easy to mix up when editing.
            UnLockItemId = line.ReadInt();
            UnlockID = line.ReadInt();
            UnlockType = line.ReadInt();
            UnlockWingDesStrID = line.ReadInt();
            WingLevel = line.ReadInt();
            WingModelIDList = line.ReadList(line.ReadInt);
        }
    }
}
