/*
 * Holds one row of pet stats and costs: nine integer columns read in a fixed order, with no row ID
 * property of its own.
 */
namespace Shark
{
    public class Tab_PetBase : TableRow<Tab_PetBase>
    {
        public int Exp { get; private set; }
        public int HpMax { get; private set; }
        public int ItemID { get; private set; }
        public int Level { get; private set; }
        public int MoneyType { get; private set; }
        public int PMAttack { get; private set; }
        public int PMDefence { get; private set; }
        public int Speed { get; private set; }
        public int Step { get; private set; }

        /// <summary>
        /// Reads follow the alphabetical order of the property names. A new column must be read at
        /// the same position it holds in the line.
        /// </summary>
        protected override void ReadColumns(TableLine line)
        {
            Exp = line.ReadInt();
            HpMax = line.ReadInt();
            ItemID = line.ReadInt();
            Level = line.ReadInt();
            MoneyType = line.ReadInt();
            PMAttack = line.ReadInt();
            PMDefence = line.ReadInt();
            Speed = line.ReadInt();
            Step = line.ReadInt();
        }
    }
}
