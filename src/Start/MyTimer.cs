/// <summary>
/// A repeating interval counted on whatever clock the caller passes in (milliseconds, frames ...).
/// </summary>
public class MyTimer
{
    private int m_nInterval = 0;
    private long m_nLastTime = 0;
    private bool m_bSet = false;

    /// <summary>
    /// Starts counting nInterval from nCurTime; a second call starts over.
    /// </summary>
    public void BeginTimer(int nInterval, long nCurTime)
    {
        m_nInterval = nInterval;
        m_nLastTime = nCurTime;
        m_bSet = true;
    }

    public bool IsSetTimer()
    {
        return m_bSet;
    }

    /// <summary>
    /// True once the interval has passed since the start or since the last true, which starts the
    /// next interval at nCurTime. Always false before BeginTimer.
    /// </summary>
    public bool CountingTimer(long nCurTime)
    {
        if (!m_bSet)
        {
            return false;
        }
        if (nCurTime - m_nLastTime >= m_nInterval)
        {
            m_nLastTime = nCurTime;
            return true;
        }
        return false;
    }
}
