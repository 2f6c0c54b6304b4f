/*
 * Keeps recycled Timer objects for reuse by TimerManager. GetOneTimer hands out the first pooled
 * timer after clearing it and marking it in use, or a new one when the pool is empty; Recycle
 * stores a returned timer unless the pool is past its size limit.
 */
using System.Collections.Generic;

public class TimerPools
{
    //包含能使用的计时器
    private List<Timer> allUser = null;

    //回收后可复用的计时器
    private List<Timer> timers;
    private static TimerPools inst;
    public static TimerPools Inst
    {
        get
        {
            if (inst == null)
            {
                inst = new TimerPools();
            }
            return inst;
        }
    }
    //最大计时器数量
    public int maxNumber = 10;

    public TimerPools()
    {
        timers = new List<Timer>();
    }
    /// <summary>
    /// 获取一个计时器
    /// </summary>
    public Timer GetOneTimer()
    {
        //计时器池里面有计时器..
        if (timers.Count > 0)
        {
            Timer timer = timers[0];
            timer.Clear();
            timer.isUse = true;
            timers.Remove(timer);
            return timer;
        }
        else
        {
            return CreateTimer();
        }
    }

    private Timer CreateTimer()
    {
        return new Timer() { isUse = true };
    }

    /// <summary>
    /// 回收计时器
    /// </summary>
    public void Recycle(Timer timer)
    {
        if (timer != null)
        {
            // A timer is kept while the pool holds maxNumber or fewer, so with 10 the pool grows
            // to at most 11; past that the timer is dropped.
            if (timers.Count > maxNumber)
            {
                timer.Clear();
                timer = null;
                return;
            }
            timers.Add(timer);
        }
    }
}
