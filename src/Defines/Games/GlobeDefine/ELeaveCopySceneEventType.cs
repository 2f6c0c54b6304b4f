/*
 * Leave-copy-scene event kinds: Auto as 0, ECEType_Activity as 1.
 */
namespace Games.GlobeDefine
{
    public enum ELeaveCopySceneEventType
    {
        Auto = 0,
        ECEType_Activity = 1,
    }
}
