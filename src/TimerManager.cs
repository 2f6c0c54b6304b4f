/*
 * Drives all active timers and registered components once per Update call. CreateTimer takes a
 * Timer from TimerPools, fills in delays, loop count and callbacks and adds it to the active list.
 * Update counts each timer down by deltaTime or by one frame and runs its callback at zero; after
 * the last loop it runs the finish callback and hands the timer to RemoveTimer, which clears it
 * and returns it to the pool. After the timers, every registered component gets ProcessUpdate.
 */
using System.Collections.Generic;
using System;

/// <summary>
/// 计时器管理器
/// </summary>
public class TimerManager
{
    /// <summary>
    /// 计时器列表
    /// </summary>
    private List<Timer> allTimers;

    /// <summary>
    /// 计时器更新需要组..
    /// </summary>
    public List<ComponentBase> allComps;

    /// <summary>
    /// 当前时间默认帧数
    /// </summary>                             
    private float curTime = 0;
    private float curFrame = 0;
    private static TimerManager inst;
    public static TimerManager Inst
    {
        get
        {
            if (inst == null)
            {
                inst = new TimerManager();
            }
            return inst;
        }
    }
    public TimerManager()
    {
        allTimers = new List<Timer>();
        allComps = new List<ComponentBase>();
    }
    /// <summary>
    /// 创建计时器
    /// </summary>
    public Timer CreateTimer(float delayStartTime, float delayOnceTime, int loopCount, bool isFrame, Timer.ProcessOnceCallBack callback1 = null, object o1 = null, Timer.FinishAllCallBack callback2 = null, object o2 = null)
    {
        // The pooled timer is already cleared and marked in use, so only the fields set below need
        // filling.
        Timer timer = TimerPools.Inst.GetOneTimer();

        timer.delayStartTimeOrFrame = delayStartTime;
        timer.delayTimeOrFrame = delayOnceTime;
        timer.cacheDelayTimeOrFrame = delayOnceTime;
        timer.loopCount = loopCount;

        if (isFrame)
        {
            timer.timerType = TimerType.FRAME;
        }
        else
        {
            timer.timerType = TimerType.Timer;
        }

        timer.m_processOnceCallBack = callback1;
        timer.m_processOnePara = o1;
        timer.m_finishAllCallBack = callback2;
        timer.m_finishPara = o2;

        AddTimer(timer);
        return timer;
    }
    /// <summary>
    /// 创建计时器
    /// </summary>
    public Timer CreateTimer(float delayStartTime, float delayOnceTime, int loopCount, bool isFrame, string timerName, Timer.ProcessOnceCallBack callback1 = null, object o1 = null, Timer.FinishAllCallBack callback2 = null, object o2 = null)
    {
        Timer timer = CreateTimer(delayStartTime, delayOnceTime, loopCount, isFrame, callback1, o1, callback2, o2);
        if (timer == null)
        {
            return null;
        }
        timer.timerName = timerName;
        return timer;
    }
    /// <summary>
    /// 删除一个Timer
    /// </summary>
    public void RemoveTimer(Timer timer)
    {
        // The timer is cleared and pooled as well as unlisted, so a caller must drop its
        // reference; Update notices when a callback removes its own timer.
        if (timer != null)
        {
            timer.Clear();
            TimerPools.Inst.Recycle(timer);
            allTimers.Remove(timer);
        }
    }
    private void AddTimer(Timer timer)
    {
        if (timer != null)
        {
            allTimers.Add(timer);
        }
    }
    public void AddComponentBase(ComponentBase comp)
    {
        // Duplicates are ignored so a component gets ProcessUpdate at most once per Update.
        if (allComps.Contains(comp))
        { return; }

        allComps.Add(comp);
    }
    public void RemoveComponentBase(ComponentBase comp)
    {
        if (allComps.Contains(comp))
        {
            allComps.Remove(comp);
        }
    }
    /// <summary>
    /// 更新所有的计时器处理
    /// </summary>
    private float delataTime;
    public void Update()
    {
        // Read once so every timer in this pass steps by the same amount.
        delataTime = UnityEngine.Time.deltaTime;

        for (int i = 0; i < allTimers.Count; i++)
        {
            Timer timer = allTimers[i];
            //玩计时器起始调用加帧数
            if (timer.delayStartTimeOrFrame > 0)
            {
                float startStep = timer.timerType == TimerType.FRAME ? 1 : delataTime;
                timer.delayStartTimeOrFrame -= startStep;
                // Tests the remaining delay minus one more step, so the interval starts one step
                // early: a 3-frame start delay skips one frame (3 to 2) and on the next (2 to 1)
                // falls through to count down the interval.
                if (timer.delayStartTimeOrFrame - startStep > 0)
                { continue; }
            }

            //是否是时间
            if (timer.timerType == TimerType.Timer)
            {
                timer.delayTimeOrFrame -= delataTime;

                //开始进入CALLBack
                if (timer.delayTimeOrFrame <= 0)
                {
                    timer.ProgressOneCallBack();
                    // The callback may have removed this timer; the list then shifted left, so i
                    // steps back to revisit the same index.
                    if (!allTimers.Contains(timer))
                    {
                        i--;
                        continue;
                    }

                    timer.curCount++;
                    // The interval restarts from its cached value, dropping any overshoot below
                    // zero.
                    timer.ReSetDelayTime();

                    // With loopCount 2 the callback runs at curCount 1, 2 and 3 and the timer ends
                    // after the third; i then steps back because the entry left the list.
                    if (timer.loopCount != -1 && timer.curCount > timer.loopCount)
                    {
                        timer.FinishCallBack();
                        RemoveTimer(timer);
                        i--;
                    }
                }
            }
            else if (timer.timerType == TimerType.FRAME)
            {
                // Frame timers lose one per Update, so an interval of 1 fires every frame.
                timer.delayTimeOrFrame -= 1;

                //开始进入CALLBack
                if (timer.delayTimeOrFrame <= 0)
                {
                    timer.ProgressOneCallBack();
                    if (!allTimers.Contains(timer))
                    {
                        i--;
                        continue;
                    }

                    timer.curCount++;
                    timer.ReSetDelayTime();

                    if (timer.loopCount != -1 && timer.curCount > timer.loopCount)
                    {
                        timer.FinishCallBack();
                        RemoveTimer(timer);
                        i--;
                    }
                }
            }
        }

        //更新入侵组件里面的Update
        if (allComps != null)
        {
            for (int i = 0; i < allComps.Count; i++)
            {
                ComponentBase comp = allComps[i];
                if (comp != null)
                {
                    comp.ProcessUpdate();
                }
            }
        }
    }
}
