/*
 * Scene change types; MapChangeToGuildMap is the only entry, valued 0.
 */
namespace GameLogic
{
    public enum SceneChangeType
    {
        MapChangeToGuildMap = 0,
    }
}
