/*
 * Holds the nested LAYER_INDEX enum, numbering UI, DLG, COLLIDER, TERRAIN and BLOCK_INPUT 0 to 4.
 */
namespace Games.GlobeDefine
{
    public static class GamePublicStruct
    {
        public enum LAYER_INDEX
        {
            UI = 0,
            DLG = 1,
            COLLIDER = 2,
            TERRAIN = 3,
            BLOCK_INPUT = 4,
        }
    }
}
