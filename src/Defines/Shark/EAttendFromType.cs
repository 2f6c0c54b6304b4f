/*
 * Lists three attend sources valued 0 to 2; the prefixes differ between members.
 */
namespace Shark
{
    public enum EAttendFromType
    {
        CST_TrainNewRobot = 0,
        CST_ByScore = 1,
        AFT_KeepOn = 2,
    }
}
