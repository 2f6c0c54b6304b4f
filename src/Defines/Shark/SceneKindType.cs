/*
 * Scene kind types; only SKT_WORLD_ALKSITONE, value 0, is defined.
 */
namespace Shark
{
    public enum SceneKindType
    {
        SKT_WORLD_ALKSITONE = 0,
    }
}
