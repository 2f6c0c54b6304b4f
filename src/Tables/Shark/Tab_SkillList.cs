/*
 * Reads a path name string, an introduction string, a passive skill id and an item name string
 * from one line, in that order.
 */
namespace Shark
{
    public class Tab_SkillList : TableRow<Tab_SkillList>
    {
        public string GetPathName { get; private set; }
        public string Introduce { get; private set; }
        public int PassiveSkillID { get; private set; }
        public string PathItemName { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            GetPathName = line.ReadString();
            Introduce = line.ReadString();
            PassiveSkillID = line.ReadInt();
            PathItemName = line.ReadString();
        }
    }
}
