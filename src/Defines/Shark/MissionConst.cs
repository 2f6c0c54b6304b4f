/*
 * Mission type numbers nested under MissionConst: main, daily, branch, story and copy.
 */
namespace Shark
{
    public static class MissionConst
    {
        public enum MissionType
        {
            Main = 0,
            Daily = 1,
            Branch = 2,
            Story = 3,
            Copy = 4,
        }
    }
}
