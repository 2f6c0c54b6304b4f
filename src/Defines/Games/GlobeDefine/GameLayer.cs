/*
 * Layer ids as int constants: LayerActionUIBase 0 and LayerActionEffect 1.
 */
namespace Games.GlobeDefine
{
    public static class GameLayer
    {
        public const int LayerActionUIBase = 0;
        public const int LayerActionEffect = 1;
    }
}
