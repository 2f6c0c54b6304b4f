/*
 * Holds a single integer column, MaxAP, read by ReadColumns; no ID accessor.
 */
namespace Shark
{
    public class Tab_SkillSkinBase : TableRow<Tab_SkillSkinBase>
    {
        public int MaxAP { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            MaxAP = line.ReadInt();
        }
    }
}
