/*
 * Row type that pairs a row key from GetId with two strings, a background sprite name and a
 * display name, read in that order.
 */
namespace Shark
{
    public class Tab_LingBaoType : TableRow<Tab_LingBaoType>
    {
        public int Id
        {
            get { return GetId(); }
        }

        public string BgSpriteName { get; private set; }
        public string Name { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            BgSpriteName = line.ReadString();
            Name = line.ReadString();
        }
    }
}
