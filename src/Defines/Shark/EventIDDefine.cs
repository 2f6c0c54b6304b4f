namespace Shark
{
    public enum EventIDDefine
    {
        GameTeamSameSceneUserListUpdate = 0,
    }
}
