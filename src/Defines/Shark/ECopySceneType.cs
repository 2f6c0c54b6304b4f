/*
 * Lists copy scene kinds with explicit values; CardCopy, 6, is listed second but is the highest.
 */
namespace Shark
{
    public enum ECopySceneType
    {
        NoMultiHandCopy = 0,
        CardCopy = 6,
        ModuoCopyScene = 2,
        LevelSealCopyScene = 3,
        FaeryCopyScene = 4,
        ECST_TEAR = 5,
    }
}
