/*
 * Row type holding effect path strings, light and Rimb colour strings with float powers, int Rimb
 * widths, a mount point, an exclusion id and a StarCount. Colours are kept as the raw strings
 * ReadColumns returns; nothing here parses them.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_EquipStarEffect : TableRow<Tab_EquipStarEffect>
    {
        public List<string> EffectPathList { get; private set; }
        public int ExclusionId { get; private set; }
        public List<string> LightColorList { get; private set; }
        public List<float> LightPowerList { get; private set; }
        public string MountPoint { get; private set; }
        public List<string> RimbColorList { get; private set; }
        public List<float> RimbPowerList { get; private set; }
        public List<int> RimbWidthList { get; private set; }
        public int StarCount { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            EffectPathList = line.ReadList(line.ReadString);
            ExclusionId = line.ReadInt();
            // LightColorList and LightPowerList, like the Rimb lists below, are read
            // independently. Their entries line up only if the source columns hold equal counts.
            LightColorList = line.ReadList(line.ReadString);
            LightPowerList = line.ReadList(line.ReadFloat);
            MountPoint = line.ReadString();
            RimbColorList = line.ReadList(line.ReadString);
            RimbPowerList = line.ReadList(line.ReadFloat);
            RimbWidthList = line.ReadList(line.ReadInt);
            StarCount = line.ReadInt();
        }
    }
}
