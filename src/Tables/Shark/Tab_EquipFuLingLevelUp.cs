/*
 * Reads a float AttrValue followed by six ints, MoneyNum, MoneyType, ShowLevel, Step, UnLockType
 * and UnlockId, in that order.
 */
namespace Shark
{
    public class Tab_EquipFuLingLevelUp : TableRow<Tab_EquipFuLingLevelUp>
    {
        /// <summary>
        /// AttrValue is the only float here, while the AttrValue in Tab_EquipFuLingAttr is an int,
        /// so moving values between the two needs a conversion.
        /// </summary>
        public float AttrValue { get; private set; }
        public int MoneyNum { get; private set; }
        public int MoneyType { get; private set; }
        public int ShowLevel { get; private set; }
        public int Step { get; private set; }
        public int UnLockType { get; private set; }
        public int UnlockId { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            AttrValue = line.ReadFloat();
            MoneyNum = line.ReadInt();
            MoneyType = line.ReadInt();
            ShowLevel = line.ReadInt();
            Step = line.ReadInt();
            UnLockType = line.ReadInt();
            UnlockId = line.ReadInt();
        }
    }
}
