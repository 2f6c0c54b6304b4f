/// <summary>
/// 计时器
/// </summary>
public class Timer
{

    //回调
    public delegate void ProcessOnceCallBack(object o);

    //全部结束时调用
    public delegate void FinishAllCallBack(object o);

    private long uuid;
    public bool isUse = false;

    public string timerName = "";                                     //计时器名字
    public TimerType timerType = TimerType.Timer;                     //计时器类型
    /// <summary>
    /// Counted down before the first interval: in seconds for TimerType.Timer, in frames for
    /// TimerType.FRAME.
    /// </summary>
    public float delayStartTimeOrFrame = 0;                           //开始延时时间
    public float delayTimeOrFrame = 0;                                //每次延时时间
    /// <summary>
    /// ReSetDelayTime copies this back into delayTimeOrFrame after each callback, so every interval
    /// has the same length.
    /// </summary>
    public float cacheDelayTimeOrFrame = 0;                           //备份每次延时时间，因为是重复循环
    /// <summary>
    /// Any other value makes the callback run loopCount + 1 times, because TimerManager ends the
    /// timer only once curCount exceeds it.
    /// </summary>
    public int loopCount = -1;                                        //所需循环次数，-1，无穷大
    public int curCount = 0;                                          //当前次数

    public ProcessOnceCallBack m_processOnceCallBack;                 //每次回调传入事件
    public FinishAllCallBack m_finishAllCallBack;                     //全部结束回调事件
    public object m_processOnePara;                                   //每次回调传入参数
    public object m_finishPara;                                       //结束回调参数


    public void ReSetDelayTime()
    {
        delayTimeOrFrame = cacheDelayTimeOrFrame;
    }

    public void ProgressOneCallBack()
    {
        if (m_processOnceCallBack != null)
        {
            m_processOnceCallBack(m_processOnePara);
        }
    }

    public void FinishCallBack()
    {
        if (m_finishAllCallBack != null)
        {
            m_finishAllCallBack(m_finishPara);
        }
    }
    //将没有用的计时器放回计时器池里面，
    public void Clear()
    {
        // Resets the use flag, callbacks, arguments, counters and interval; name, type, start
        // delay and cached interval keep their old values.
        isUse = false;
        delayTimeOrFrame = 0;
        m_finishAllCallBack = null;
        m_finishPara = null;
        m_processOnceCallBack = null;
        m_processOnePara = null;
        curCount = 0;
        loopCount = 0;
    }
}
