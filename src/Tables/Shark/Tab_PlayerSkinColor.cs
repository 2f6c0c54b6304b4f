/*
 * Holds one skin color row of six integers: experience, a cost item and count, a limit type and
 * value, and RGB.
 */
namespace Shark
{
    public class Tab_PlayerSkinColor : TableRow<Tab_PlayerSkinColor>
    {
        public int AvatarExp { get; private set; }
        public int CostItemID { get; private set; }
        public int CostNum { get; private set; }
        public int LimitType { get; private set; }
        public int LimitValue { get; private set; }
        public int RGB { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            AvatarExp = line.ReadInt();
            CostItemID = line.ReadInt();
            CostNum = line.ReadInt();
            LimitType = line.ReadInt();
            LimitValue = line.ReadInt();
            // RGB is kept as one raw integer; nothing here splits it into channels.
            RGB = line.ReadInt();
        }
    }
}
