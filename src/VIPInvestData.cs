/*
 * Works out a VIP investment's state from a start date stored as a yyyymmdd integer and the server
 * clock. It reports whether the plan is still active and which day and week of it is current. It
 * also picks reward rows from Tab_VIPInvestReward by player level or by RefreshType. The
 * properties are plain values set from outside. Clear sets every one to zero, and every date
 * method then treats the plan as absent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Shark;

public class VIPInvestData
{
    public int VIPInvestStartTime { get; set; }
    public int VIPInvestType { get; set; }
    public int InvestTags { get; set; }
    public int RefreshType { get; set; }
    public int ResidueInvestDays { get; set; }

    public VIPInvestData()
    {

    }

    public void Clear()
    {
        VIPInvestStartTime = 0;
        VIPInvestType = 0;
        InvestTags = 0;
        RefreshType = 0;
        ResidueInvestDays = 0;
    }

    /// <summary>
    /// The plan runs from the start date for 28 days when VIPInvestType is 0 and for 7 days
    /// otherwise. Both dates become yyyymmdd integers, which sort in date order.
    /// </summary>
    public bool IsHaveVIPInvest()
    {
        if (VIPInvestStartTime > 0)
        {
            // Splits the packed integer with integer division and modulo: 10000 gives the year,
            // the middle two digits give the month and the last two give the day.
            DateTime StartTime = new DateTime(VIPInvestStartTime / 10000, VIPInvestStartTime % 10000 / 100, VIPInvestStartTime % 100); //投资开始时间
            DateTime EndTime = new DateTime();
            if (VIPInvestType == 0)
            {
                EndTime = StartTime.AddDays(28); //投资结束时间
            }
            else
            {
                EndTime = StartTime.AddDays(7);
            }
            // Scaled by 10000 into DateTime ticks, so one unit of server time counts as one
            // millisecond.
            DateTime CurrentInvestDate = new DateTime(ServerTimeHelper.CurServerTime * 10000L); //当前投资时间
            int currentInvestDate = CurrentInvestDate.Year * 10000 + CurrentInvestDate.Month * 100 + CurrentInvestDate.Day; //当前投资时间整数型
            int endInvestDate = EndTime.Year * 10000 + EndTime.Month * 100 + EndTime.Day; //投资结束时间整数型

            // A strict comparison, so on the end date itself the plan is no longer active.
            if (currentInvestDate < endInvestDate)
            { 
                return true;
            }
        }
       
        return false;

    }
    /// <summary>
    /// 获取距离开始投资日期之间相差的天数
    /// </summary>
    /// <returns></returns>
    public int GetDayTags()
    {
        // Only whole days count, because the current time is cut to midnight before subtracting.
        // Duration makes the span positive even when the start lies in the future. For example, 10
        // days after the start gives 10 % 7 = 3. It returns -1 when no start time is set.
        if (VIPInvestStartTime > 0)
        {
            DateTime StartTime = new DateTime(VIPInvestStartTime / 10000, VIPInvestStartTime % 10000 / 100, VIPInvestStartTime % 100); //投资开始时间
            DateTime currentTime = new DateTime(ServerTimeHelper.CurServerTime * 10000L); //当前投资时间
            DateTime CurrentInvestDate = new DateTime(currentTime.Year, currentTime.Month, currentTime.Day); //当前投资时间
            TimeSpan startSpan = new TimeSpan(StartTime.Ticks);
            TimeSpan currentSpan = new TimeSpan(CurrentInvestDate.Ticks);
            TimeSpan span = currentSpan.Subtract(startSpan).Duration();
            return span.Days % 7;
        }
        return -1;
    }
    /// <summary>
    /// 从开始投资算起，当前投资的是第几周期
    /// </summary>
    /// <returns></returns>
    public int GetZhouQi()
    {
        // Uses the same whole-day span as GetDayTags, divided by 7 and counted from 1: day 0 to 6
        // is period 1, and day 10 is period 2. It returns -1 without a start time.
        if (VIPInvestStartTime > 0)
        {
            DateTime StartTime = new DateTime(VIPInvestStartTime / 10000, VIPInvestStartTime % 10000 / 100, VIPInvestStartTime % 100); //投资开始时间
            DateTime currentTime = new DateTime(ServerTimeHelper.CurServerTime * 10000L); //当前投资时间
            DateTime CurrentInvestDate = new DateTime(currentTime.Year, currentTime.Month, currentTime.Day); //当前投资时间
            TimeSpan startSpan = new TimeSpan(StartTime.Ticks);
            TimeSpan currentSpan = new TimeSpan(CurrentInvestDate.Ticks);
            TimeSpan span = currentSpan.Subtract(startSpan).Duration();
            return span.Days / 7 + 1;
        }
        return -1;
    }
    /// <summary>
    /// 获取未开启的天数的投资奖励列表,按天数排序
    /// </summary>
    /// <returns></returns>
    public List<Tab_VIPInvestReward> GetNoOpenGiftList()
    {
        // Takes rows whose level band holds the player's level. A MaxLvlLimit of -1 means there is
        // no upper limit, so only MinLvlLimit is checked.
        List<Tab_VIPInvestReward> ret = new List<Tab_VIPInvestReward>();
        foreach (var item in DataInstance<Tab_VIPInvestReward>.Instance.GetData())
        {
            Tab_VIPInvestReward NoOpenGift = item.Value;
            if (NoOpenGift.MaxLvlLimit != -1)
            {
                if (NoOpenGift.MinLvlLimit <= GameManager.gameManager.PlayerDataPool.AttrData.Level &&GameManager.gameManager.PlayerDataPool.AttrData.Level <= NoOpenGift.MaxLvlLimit)
                {
                    ret.Add(NoOpenGift);
                }
            }
            else
            {
                if (GameManager.gameManager.PlayerDataPool.AttrData.Level >= NoOpenGift.MinLvlLimit)
                {
                    ret.Add(NoOpenGift);
                }
            }
        }

        // Ascending DayNum order, found by subtracting the two values.
        ret.Sort((Tab_VIPInvestReward left, Tab_VIPInvestReward right) => {
            return left.DayNum - right.DayNum;
        });

        return ret;
    }

    /// <summary>
    /// 获取用于展示天数的列表
    /// </summary>
    /// <returns></returns>
    public List<Tab_VIPInvestReward> GetCurGiftList()
    {
        List<Tab_VIPInvestReward> ret = new List<Tab_VIPInvestReward>();
        foreach (var item in DataInstance<Tab_VIPInvestReward>.Instance.GetData())
        {
            Tab_VIPInvestReward Gift = item.Value;
            // RefreshType 0 and 1 both pick rows whose RefreshType is 1. Each value from 2 to 10
            // picks rows with the same value. Any other value returns an empty list.
            if (RefreshType == 0 || RefreshType == 1)  //0-1展示第1天 
            {
                if (Gift.RefreshType == 1)
                {
                    ret.Add(Gift);
                }
            }
            else if (RefreshType == 2)  //2展示第2天
            {
                if (Gift.RefreshType == 2)
                {
                    ret.Add(Gift);
                }
            }
            else if (RefreshType == 3)  //3展示第3天
            {
                if (Gift.RefreshType == 3)
                {
                    ret.Add(Gift);
                }
            }
            else if (RefreshType == 4)  //4展示第4天
            {
                if (Gift.RefreshType == 4)
                {
                    ret.Add(Gift);
                }
            }
            else if (RefreshType == 5)  //5展示第5天
            {
                if (Gift.RefreshType == 5)
                {
                    ret.Add(Gift);
                }
            }
            else if (RefreshType == 6)  //6展示第6天
            {
                if (Gift.RefreshType == 6)
                {
                    ret.Add(Gift);
                }
            }
            else if (RefreshType == 7)  //7展示第7天
            {
                if (Gift.RefreshType == 7)
                {
                    ret.Add(Gift);
                }
            }
            else if (RefreshType == 8)  //8展示第1周 
            {
                if (Gift.RefreshType == 8)
                {
                    ret.Add(Gift);
                }
            }
            else if (RefreshType == 9)  //9展示第2周
            {
                if (Gift.RefreshType == 9)
                {
                    ret.Add(Gift);
                }
            }
            else if (RefreshType == 10)  //10展示第3周
            {
                if (Gift.RefreshType == 10)
                {
                    ret.Add(Gift);
                }
            }
        }

        // Same ascending DayNum sort as GetNoOpenGiftList.
        ret.Sort((Tab_VIPInvestReward left, Tab_VIPInvestReward right) => {
            return left.DayNum - right.DayNum;
        });

        return ret;
    }
}
