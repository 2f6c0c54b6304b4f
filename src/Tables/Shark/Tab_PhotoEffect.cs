/*
 * Holds one row with an effect ID and a name, read as an integer then a string.
 */
namespace Shark
{
    public class Tab_PhotoEffect : TableRow<Tab_PhotoEffect>
    {
        public int EffectID { get; private set; }
        public string Name { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            EffectID = line.ReadInt();
            Name = line.ReadString();
        }
    }
}
