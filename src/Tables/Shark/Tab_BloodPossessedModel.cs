/*
 * Reads four integer ids and a trailing integer list per row, assigning each to a property that
 * only ReadColumns can set.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_BloodPossessedModel : TableRow<Tab_BloodPossessedModel>
    {
        public int AnimID { get; private set; }
        public int CharModelID { get; private set; }
        public int EffectID { get; private set; }
        public int EndEffectID { get; private set; }
        public List<int> SkillIDList { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            // The four integer reads share one type, so their order is the only thing keeping each
            // id in its own property.
            AnimID = line.ReadInt();
            CharModelID = line.ReadInt();
            EffectID = line.ReadInt();
            EndEffectID = line.ReadInt();
            SkillIDList = line.ReadList(line.ReadInt);
        }
    }
}
