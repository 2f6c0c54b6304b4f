/// <summary>
/// Tells the hot-update layer which build it runs in, as the main side was compiled: the hot-update
/// assembly is built once for every platform, so it cannot test the platform defines itself.
/// This build is a desktop player, not the editor and not a phone, as Application reports.
/// </summary>
public class EnvHelper
{
    public static readonly EnvHelper instance = new EnvHelper();

    public bool IsUnity_Editor()
    {
        return UnityEngine.Application.isEditor;
    }

    public bool IsUNITY_STANDALONE()
    {
        return true;
    }

    public bool IsUNITY_ANDROID()
    {
        return false;
    }

    public bool IsUNITY_ANDROID_TEMP()
    {
        return false;
    }

    public bool IsUNITY_IOS()
    {
        return false;
    }

    public bool IsUNITY_WP8()
    {
        return false;
    }

    public bool IsDEVELOPMENT_BUILD()
    {
        return false;
    }
}
