/*
 * Lists two JuHun copy scene requests, DingShenScene 0 and AddToBossScene 1.
 */
namespace Shark
{
    public enum EJuHunCopySceneAskType
    {
        DingShenScene = 0,
        AddToBossScene = 1,
    }
}
