/*
 * Reads eight columns per row, mostly floats plus two integer ids and one float list; the class
 * has no ID property.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_CharMount : TableRow<Tab_CharMount>
    {
        public int BindID { get; private set; }
        /// <summary>
        /// EffectOffsetY, EffectOffsetZ and FlyAddHeight are consecutive floats, and only their
        /// order separates them.
        /// </summary>
        public float EffectOffsetY { get; private set; }
        public float EffectOffsetZ { get; private set; }
        public float FlyAddHeight { get; private set; }
        public List<float> HeadInfoAddHeightList { get; private set; }
        public int ModelId { get; private set; }
        public float SoulStarOffsetY { get; private set; }
        public int UIModelId { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            BindID = line.ReadInt();
            EffectOffsetY = line.ReadFloat();
            EffectOffsetZ = line.ReadFloat();
            FlyAddHeight = line.ReadFloat();
            // HeadInfoAddHeightList is the only list, and it holds floats because ReadFloat is
            // passed as the element reader.
            HeadInfoAddHeightList = line.ReadList(line.ReadFloat);
            ModelId = line.ReadInt();
            SoulStarOffsetY = line.ReadFloat();
            UIModelId = line.ReadInt();
        }
    }
}
