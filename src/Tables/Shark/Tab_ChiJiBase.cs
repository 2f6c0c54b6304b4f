/*
 * Reads a row of three floats, PosX, PosY and Radii, in that order; the row's Id is not read here.
 */
namespace Shark
{
    public class Tab_ChiJiBase : TableRow<Tab_ChiJiBase>
    {
        /// <summary>
        /// Id is computed by GetId on every access rather than stored.
        /// </summary>
        public int Id
        {
            get { return GetId(); }
        }

        public float PosX { get; private set; }
        public float PosY { get; private set; }
        public float Radii { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            PosX = line.ReadFloat();
            PosY = line.ReadFloat();
            Radii = line.ReadFloat();
        }
    }
}
