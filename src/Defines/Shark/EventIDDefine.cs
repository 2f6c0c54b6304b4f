/*
 * Its single member copies EEventType.OnRecvSameSceneUserCount through an int cast.
 */
namespace Shark
{
    public enum EventIDDefine
    {
        GameTeamSameSceneUserListUpdate = (int)EEventType.OnRecvSameSceneUserCount,
    }
}
