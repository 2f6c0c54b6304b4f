/*
 * EMSEO_ISShow is the only member and equals zero.
 */
namespace Shark
{
    public enum EMissionSceneEffectOpt
    {
        EMSEO_ISShow = 0,
    }
}
