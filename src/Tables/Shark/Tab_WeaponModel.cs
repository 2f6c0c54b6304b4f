/*
 * Reads a model row, keyed by GetId: two string lists for bind points and resource paths, then an
 * int scale and a sound id.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_WeaponModel : TableRow<Tab_WeaponModel>
    {
        public int Id
        {
            get { return GetId(); }
        }

        public List<string> BindPointList { get; private set; }
        public List<string> ResPathList { get; private set; }
        public int Scale { get; private set; }
        public int SoundId { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            // Both lists use ReadString for each element; their lengths come from the data.
            BindPointList = line.ReadList(line.ReadString);
            ResPathList = line.ReadList(line.ReadString);
            Scale = line.ReadInt();
            SoundId = line.ReadInt();
        }
    }
}
