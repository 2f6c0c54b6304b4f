/// <summary>
/// Game scenes; only XinshouScene, value 0, is defined.
/// </summary>
public enum eGameScene
{
    XinshouScene = 0,
}
