/*
 * GUI sound effect ids: ButtonClick_Commone is 0 and ButtonClick_Forward is 1.
 */
namespace Games.GlobeDefine
{
    public enum GUISOUNDEFFECTID
    {
        ButtonClick_Commone = 0,
        ButtonClick_Forward = 1,
    }
}
