/*
 * Reads SlotNum, the int list SlotTypeList, UnlockGodVIPLevel and the int list
 * UnlockGodWordLevelList, alternating single values and lists in that order.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_DiamondSet : TableRow<Tab_DiamondSet>
    {
        public int SlotNum { get; private set; }
        /// <summary>
        /// SlotNum is stored as read and is not compared with the length of SlotTypeList.
        /// </summary>
        public List<int> SlotTypeList { get; private set; }
        public int UnlockGodVIPLevel { get; private set; }
        public List<int> UnlockGodWordLevelList { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            SlotNum = line.ReadInt();
            SlotTypeList = line.ReadList(line.ReadInt);
            UnlockGodVIPLevel = line.ReadInt();
            UnlockGodWordLevelList = line.ReadList(line.ReadInt);
        }
    }
}
