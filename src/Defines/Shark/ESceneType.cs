/*
 * Scene kinds with explicit values, where EST_City reuses the value 1 of EST_CROSS_MAIN_CITY.
 */
namespace Shark
{
    public enum ESceneType
    {
        ESceneType_PkScene = 0,
        EST_CROSS_MAIN_CITY = 1,
        EST_PVP = 2,
        CopyMap = 3,
        eSceneType_MainCity = 4,
        EST_Mopup = 5,
        EST_City = EST_CROSS_MAIN_CITY,
        SCENETYPE_COPY = 7,
        Arena_Simple = 8,
    }

    /// <summary>
    /// This is a separate type because C# names are case-sensitive.
    /// </summary>
    public enum eSceneType
    {
        eST_NONE = 0,
    }
}
