/// <summary>
/// A window logic of which one is open at a time: the open one registers itself with SetInstance
/// and is reached through Instance().
/// </summary>
public abstract class UIControllerBase<T> : ComponentBase where T : UIControllerBase<T>
{
    private static T s_Instance = null;

    public static T Instance()
    {
        return s_Instance;
    }

    public static void SetInstance(T instance)
    {
        s_Instance = instance;
    }
}
