/*
 * Reads two ints and two strings per row, alternating types in the order the columns appear.
 */
namespace Shark
{
    public class Tab_GuildFormationTypeNew : TableRow<Tab_GuildFormationTypeNew>
    {
        public int FormationDesc { get; private set; }
        public string Icon { get; private set; }
        public int LevelLimit { get; private set; }
        public string Name { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            // FormationDesc is read as an int, not as text.
            FormationDesc = line.ReadInt();
            Icon = line.ReadString();
            LevelLimit = line.ReadInt();
            Name = line.ReadString();
        }
    }
}
