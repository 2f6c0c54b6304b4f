namespace Shark
{
    public enum eSceneType
    {
        eST_NONE = 0,
    }
}
