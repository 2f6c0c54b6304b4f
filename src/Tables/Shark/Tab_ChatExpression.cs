/*
 * Reads the integer Frames and then two strings, Icon and Name, per row in that order; all three
 * setters are private.
 */
namespace Shark
{
    public class Tab_ChatExpression : TableRow<Tab_ChatExpression>
    {
        public int Frames { get; private set; }
        public string Icon { get; private set; }
        public string Name { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            Frames = line.ReadInt();
            Icon = line.ReadString();
            Name = line.ReadString();
        }
    }
}
