/*
 * Scene class types: EType_InitiativeCity 0 and EType_NormalCity 1.
 */
namespace Games.GlobeDefine
{
    public enum SceneClassType
    {
        EType_InitiativeCity = 0,
        EType_NormalCity = 1,
    }
}
