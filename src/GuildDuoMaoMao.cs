/*
 * Fills a guild event info panel from player data and mission data, and counts down two timers
 * every frame. Awake binds 17 labels in a fixed order, registers for the hotfix enable and disable
 * events, and runs the enable path once. Enabling writes the static captions and subscribes
 * UpdateInfo to GE_RESPONSE_UIOPEN; disabling removes that subscription. Update uses only the two
 * end times in PlayerDataPool, while UpdateInfo reads the scene counts, the guild points and two
 * daily limit counters.
 */
using System;
using Shark;
using UnityEngine;

public class GuildDuoMaoMao : ComponentBase
{
    public override void Awake()
    {
        // Label order in the AttributeList is fixed. Index 15 is the low timer value and 16 its
        // caption, the reverse of the high pair at 13 and 14.
        AttributeList attrList = this.GetAttrList();
        var m_lstLabel = attrList.m_lstLabel;
        this.TitleLabel = m_lstLabel[0];
        this.HighLabel = m_lstLabel[1];
        this.LowLabel = m_lstLabel[2];
        this.HighNum = m_lstLabel[3];
        this.LowNum = m_lstLabel[4];
        this.Label_1 = m_lstLabel[5];
        this.SceneHighLabel = m_lstLabel[6];
        this.SceneLowLabel = m_lstLabel[7];
        this.SceneHighNum = m_lstLabel[8];
        this.SceneLowNum = m_lstLabel[9];
        this.DicStr = m_lstLabel[10];
        this.GuildPointLabel = m_lstLabel[11];
        this.GuildPointNum = m_lstLabel[12];
        this.HighTimeLabel = m_lstLabel[13];
        this.HighTimeNum = m_lstLabel[14];
        this.LowTimeNum = m_lstLabel[15];
        this.LowTimeLabel = m_lstLabel[16];
        CEventManager.Instance.RegisterEvent<string>(EEventType.GE_HOTFIX_UI_ENABLE, new MyEventHandler<string>(this.HandleOnEnable));
        CEventManager.Instance.RegisterEvent<string>(EEventType.GE_HOTFIX_UI_DISABLE, new MyEventHandler<string>(this.HandleOnDisable));
        this.HandleOnEnable(base.rootObj.name);
    }

    public void HandleOnEnable(string vStr)
    {
        if (!base.IsEqualObjName(vStr))
        {
            return;
        }
        this.DicStr.text = StrDictionary.GetClientDictionaryString("#{2357}", new object[0]);
        this.TitleLabel.text = StrDictionary.GetClientDictionaryString("#{2358}", new object[0]);
        this.HighLabel.text = StrDictionary.GetClientDictionaryString("#{2351}", new object[0]);
        this.LowLabel.text = StrDictionary.GetClientDictionaryString("#{2352}", new object[0]);
        this.Label_1.text = StrDictionary.GetClientDictionaryString("#{2353}", new object[0]);
        this.SceneHighLabel.text = StrDictionary.GetClientDictionaryString("#{2354}", new object[0]);
        this.SceneLowLabel.text = StrDictionary.GetClientDictionaryString("#{2355}", new object[0]);
        this.GuildPointLabel.text = StrDictionary.GetClientDictionaryString("#{2356}", new object[0]);
        this.HighTimeLabel.text = StrDictionary.GetClientDictionaryString("#{2363}", new object[0]);
        this.LowTimeLabel.text = StrDictionary.GetClientDictionaryString("#{2364}", new object[0]);
        // UpdateInfo is called right after subscribing, so the labels are filled without waiting
        // for the next event.
        CEventManager.Instance.RegisterEvent(EEventType.GE_RESPONSE_UIOPEN, new MyEventHandler(this.UpdateInfo));
        this.UpdateInfo();
    }

    public void HandleOnDisable(string vStr)
    {
        if (!base.IsEqualObjName(vStr))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent(EEventType.GE_RESPONSE_UIOPEN, new MyEventHandler(this.UpdateInfo));
    }

    public override void Dispose()
    {
        this.HandleOnDisable(base.rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.GE_HOTFIX_UI_ENABLE, new MyEventHandler<string>(this.HandleOnEnable));
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.GE_HOTFIX_UI_DISABLE, new MyEventHandler<string>(this.HandleOnDisable));
    }

    /// <summary>
    /// Skips the whole countdown until both times are non-zero. The times are in milliseconds:
    /// multiplying by 10000 gives DateTime ticks, and the added 1200000000 ticks is 120 seconds.
    /// Both sides use the same base, so only their difference matters.
    /// </summary>
    public override void Update()
    {
        if (GameManager.gameManager.PlayerDataPool.GuildDuoMaoMaoLowTime == 0L || GameManager.gameManager.PlayerDataPool.GuildDuoMaoMaoHighTime == 0L)
        {
            return;
        }
        DateTime endTime = new DateTime(GameManager.gameManager.PlayerDataPool.GuildDuoMaoMaoLowTime * 10000L + 1200000000L);
        DateTime now = new DateTime(ServerTimeHelper.CurServerTime * 10000L);
        TimeSpan timeSpan = endTime - now;
        // After the end time has passed, the timer stays at 00:00 instead of showing a negative
        // value.
        if (timeSpan.TotalSeconds < 0)
        {
            this.LowTimeNum.text = "00:00";
        }
        else
        {
            this.LowTimeNum.text = timeSpan.Minutes.ToString("00") + ":" + timeSpan.Seconds.ToString("00");
        }
        endTime = new DateTime(GameManager.gameManager.PlayerDataPool.GuildDuoMaoMaoHighTime * 10000L + 1200000000L);
        timeSpan = endTime - now;
        if (timeSpan.TotalSeconds < 0)
        {
            this.HighTimeNum.text = "00:00";
        }
        else
        {
            this.HighTimeNum.text = timeSpan.Minutes.ToString("00") + ":" + timeSpan.Seconds.ToString("00");
        }
    }

    public void UpdateInfo()
    {
        // A non-zero scene count is coloured with the [00C200] NGUI markup, and zero with
        // [ff0a0a].
        string str = "";
        if (GameManager.gameManager.PlayerDataPool.DuoMaoMaoSceneHighNum != 0)
        {
            str = "[00C200]";
        }
        else
        {
            str = "[ff0a0a]";
        }
        this.SceneHighNum.text = str + GameManager.gameManager.PlayerDataPool.DuoMaoMaoSceneHighNum.ToString();
        if (GameManager.gameManager.PlayerDataPool.DuoMaoMaoSceneLowNum != 0)
        {
            str = "[00C200]";
        }
        else
        {
            str = "[ff0a0a]";
        }
        this.SceneLowNum.text = str + GameManager.gameManager.PlayerDataPool.DuoMaoMaoSceneLowNum.ToString();
        this.GuildPointNum.text = GameManager.gameManager.PlayerDataPool.GuildDuoMaoMaoPoint.ToString();
        // If row 261 is missing, the method returns here, leaving both limit labels unchanged.
        Tab_GroupPoint dataById = DataInstance<Tab_GroupPoint>.Instance.GetDataById(261);
        if (dataById == null)
        {
            return;
        }
        DateTime now = new DateTime(ServerTimeHelper.CurServerTime * 10000L);
        // Builds a yyMMdd number from server time, for comparison with the low six digits of the
        // stored counter.
        int todayStamp = now.Year % 100 * 10000 + now.Month * 100 + now.Day;
        // The counter's low six digits hold the day it was written, and the digits above them hold
        // the count. A value of 3,000,000 plus today's stamp reads as a count of 3. A stamp from
        // another day is treated as a count of 0.
        if (todayStamp == GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)(dataById.LimitIndex + 685)) % 1000000)
        {
            string highColor = "";
            // Reaching the limit switches the count to the [ff0a0a] colour. For example, 5/5 is
            // shown that way and 4/5 is not.
            if (GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)(dataById.LimitIndex + 685)) / 1000000 >= dataById.LimitNum)
            {
                highColor = "[ff0a0a]";
            }
            else
            {
                highColor = "[00C200]";
            }
            this.HighNum.text = highColor + (GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)(dataById.LimitIndex + 685)) / 1000000).ToString() + "/" + dataById.LimitNum.ToString();
        }
        else
        {
            this.HighNum.text = "[00C200]0/" + dataById.LimitNum.ToString();
        }
        Tab_GroupPoint dataById2 = DataInstance<Tab_GroupPoint>.Instance.GetDataById(262);
        if (dataById2 == null)
        {
            return;
        }
        // Same day-stamp check as the high counter, but the label shows only the count, with no
        // limit.
        if (todayStamp == GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)(dataById2.LimitIndex + 685)) % 1000000)
        {
            string lowColor = "";
            if (GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)(dataById2.LimitIndex + 685)) / 1000000 >= dataById2.LimitNum)
            {
                lowColor = "[ff0a0a]";
            }
            else
            {
                lowColor = "[00C200]";
            }
            this.LowNum.text = lowColor + (GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)(dataById2.LimitIndex + 685)) / 1000000).ToString();
        }
        else
        {
            this.LowNum.text = "[00C200]0";
        }
    }

    public UILabel TitleLabel;

    public UILabel HighLabel;

    public UILabel LowLabel;

    public UILabel HighNum;

    public UILabel LowNum;

    public UILabel Label_1;

    public UILabel SceneHighLabel;

    public UILabel SceneLowLabel;

    public UILabel SceneHighNum;

    public UILabel SceneLowNum;

    public UILabel DicStr;

    public UILabel GuildPointLabel;

    public UILabel GuildPointNum;

    public UILabel HighTimeLabel;

    public UILabel HighTimeNum;

    public UILabel LowTimeNum;

    public UILabel LowTimeLabel;
}
