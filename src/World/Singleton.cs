/// <summary>
/// One lazily made instance per type, reached as Singleton&lt;T&gt;.Instance or GetInstance(); a class
/// deriving from Singleton&lt;itself&gt; is also reached as T.Instance.
/// </summary>
public class Singleton<T> where T : class, new()
{
    private static T m_Instance = null;

    public static T Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new T();
            }
            return m_Instance;
        }
    }

    public static T GetInstance()
    {
        return Instance;
    }
}
