/*
 * Declares two copy types with explicit values 7 and 8, none at 0.
 */
namespace Shark
{
    public enum ECopyType
    {
        eCopySceneType_YuanSuShiLian = 7,
        eCopySceneType_XiLianFuBen = 8,
    }
}
