/*
 * Shows a reward panel for a time-limited activity and lets the player claim one reward row from a
 * table. On Awake, DoCourtime binds widgets and then, only while server time is inside the
 * configured start/end window, picks a red-packet row from mission values and shows its items, a
 * five-digit counter and either the claim button or the disabled one. It also subscribes to form
 * open/close events, whose handlers add or remove the count-change listener when the event names
 * this panel's root object. A claim click checks the row's unlock time and sends a request for
 * activity id 25. Dispose undoes the button and event bindings.
 */
using Shark;
using System;
using System.Collections;
using System.Collections.Generic;
using Games.GlobeDefine;
using Games.Item;
using ixlavo.hotfix;
using UnityEngine;


public class KaiMenLiShiPanel : ComponentBase
{
    UIGrid m_RewardGrid;
    GameObject m_RewardObj;
    GameObject m_LingQuBtn;
    GameObject m_NoLingQuBtn;

    int Index = -1;
    public Tab_XianYuShengHuiAward vInfo;
    UILabel m_Dic;
    UILabel m_DayInfo;
    UILabel m_NumLabel;
    UILabel m_Dic2;
    /// <summary>
    /// Row chosen by InitReward through GetRedPacketIndex; OnClickEchange reads its GetTime, so a
    /// click relies on InitReward having found a row.
    /// </summary>
    Tab_SpringFestivalRedPacket vPacket;
    UIItemCtrl m_RewardIcon;
    #region 默认函数

    private void InitVariables()
    {
        vInfo = null;
        Index = -1;
    }

    /// <summary>
    /// Form events carry an object name, and IsEqualObjName filters them so only events for this
    /// panel change the count subscription.
    /// </summary>
    private void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.RegisterEvent<int>(EEventType.HongBao_NumChange, UpdateNum);
    }

    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.HongBao_NumChange, UpdateNum);
    }

    /// <summary>
    /// Binds widgets by list position: game objects 0 grid, 1 reward item (both the icon and the
    /// clone template), 2 quality effect, 3 title, 4 claim button, 5 disabled button; labels 0 to 3
    /// are the two descriptions, day range and counter. Reordering the prefab's lists changes what
    /// each field points at.
    /// </summary>
    void InitInspector()
    {
        InitVariables();

        AttributeList attributeList = rootTransform.GetComponent<AttributeList>();
        List<GameObject> lstGameObj = attributeList.m_lstGameObj;
        m_RewardIcon = CheckAndAddComp<UIItemCtrl>(lstGameObj[1]);
        m_RewardIcon.SetQualityEffect(lstGameObj[2]);
        m_RewardIcon.SetItemTitle(lstGameObj[3]);
        // Clearing first leaves the item's own BtnOnClick as the only click handler.
        m_RewardIcon.rootObj.GetComponent<UIButton>().onClick.Clear();
        m_RewardIcon.rootObj.GetComponent<UIButton>()
            .onClick.Add(new EventDelegate(m_RewardIcon.BtnOnClick));
        m_RewardGrid = lstGameObj[0].GetComponent<UIGrid>();
        m_RewardObj = lstGameObj[1];

        m_LingQuBtn = lstGameObj[4];

        m_NoLingQuBtn = lstGameObj[5];

        List<UISprite> lstUISprite = attributeList.m_lstSprite;

        List<UILabel> lstUILabel = attributeList.m_lstLabel;
        m_Dic = lstUILabel[0];
        m_DayInfo = lstUILabel[1];
        m_NumLabel = lstUILabel[2];
        m_Dic2 = lstUILabel[3];
        // Button 0 is the claim button; Dispose removes handlers from this same index.
        attributeList.m_lstUIButton[0].onClick.Add(new EventDelegate(OnClickEchange));
    }

    /// <summary>
    /// Mirrors DoCourtime: removes the claim handler, calls HandleOnDisable with its own name to
    /// drop the count listener, then unregisters both form events.
    /// </summary>
    public override void Dispose()
    {
        AttributeList attributeList = rootObj.GetComponent<AttributeList>();
        for (int i = 0; i < 1; i++)
        {
            Utils.RemoveButtonOnClickEnvent(attributeList.m_lstUIButton[i]);
        }

        m_RewardGrid = null;
        m_RewardObj = null;
        Index = -1;
        vInfo = null;
        m_Dic = null;
        m_DayInfo = null;
        HandleOnDisable(this.rootObj.name);

        CEventManager.Instance.UnRegisterEvent<string>(EEventType.InitForm, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.EndForm, HandleOnDisable);
        m_RewardIcon = null;
    }

    #endregion

    public override void Update()
    {
    }

    public void CountDown()
    {

    }

    public void InitDic()
    {
        ServerConfig Cfg = GameManager.gameManager.ServerCfg;

    }

    public void OnClickEchange()
    {
        // Multiplying by 10000 turns milliseconds into DateTime ticks of 100 ns, counted from
        // DateTime's year-one origin.
        System.DateTime now = new System.DateTime(ServerTimeHelper.CurServerTime * 10000);

        // Before the row's unlock time, only tip 138202 is shown and nothing is sent.
        if (GetDateTimeByLong(vPacket.GetTime) > now)
        {
            MessageTipManager.ShowTips(138202);
            return;
        }
        else
        {
            // The buttons are swapped at once, before any server reply.
            m_LingQuBtn.SetActive(false);
            m_NoLingQuBtn.SetActive(true);
            GC_DispatchEventList.GC_SearchFriend_Ret.CG_TimeLimitActivity_Ask ask = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_TimeLimitActivity_Ask();
            ask.TimeLimitActivityId = 25;
            NetworkSystem.Instance.SendMessage(ask);
        }
    }
    public void SetLingQu()
    {
    }

    public override void Awake()
    {
        DoCourtime();
    }

    /// <summary>
    /// InitInspector must run first because InitReward writes to the bound widgets; HandleOnEnable
    /// is called directly since the panel is already open when its own InitForm event would have
    /// fired.
    /// </summary>
    public void DoCourtime()
    {
        InitInspector();
        InitReward();
        HandleOnEnable(this.rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.InitForm, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.EndForm, HandleOnDisable);
    }

    /// <summary>
    /// 判断开门礼遇活动是否开启
    /// </summary>
    /// <returns></returns>
    public bool IsOpenKaiMenLiShi()
    {
        ServerConfig Cfg = GameManager.gameManager.ServerCfg;

        System.DateTime now = new System.DateTime(ServerTimeHelper.CurServerTime * 10000);
        // The window is half-open: start time counts as open, end time as closed.
        if (now >= Cfg.KaiMenLiShiStartTime && now < Cfg.KaiMenLiShiEndTime)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Does nothing outside the activity window or without base row 25; otherwise resets both
    /// buttons, then decides which one to show and fills texts and reward icons.
    /// </summary>
    public void InitReward()
    {
        ServerConfig Cfg = GameManager.gameManager.ServerCfg;
        System.DateTime now = new System.DateTime(ServerTimeHelper.CurServerTime * 10000);
        Tab_XianYuShengHuiBase idx = DataInstance<Tab_XianYuShengHuiBase>.Instance.GetDataById(25);
        if (!IsOpenKaiMenLiShi())
        {
            return;
        }
        if (idx == null)
        {
            return;
        }
        m_LingQuBtn.SetActive(false);
        m_NoLingQuBtn.SetActive(false);
        // The mission id to read comes from the base row's StartWordLevelMd; its value is the
        // level used to pick the red-packet row.
        int StartWorldLvl = GameManager.gameManager.MissionManager.Missions  //开服天数
            .GetMissionDataById((EMissionDataId)idx.StartWordLevelMd);
        int RedPacketNum = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)1456);
        // Counter shows mission value 1456 in five digits.
        m_NumLabel.text = GetNumStr(RedPacketNum, 5);
        var t = GetRedPacketIndex(20, StartWorldLvl);
        vPacket = t;
        // The disabled button shows when mission value 1351 is non-zero, no row matched, or the
        // row's unlock time is still ahead; otherwise the claim button shows.
        if (GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)1351)!=0
            || t == null
            ||GetDateTimeByLong(t.GetTime) > now)
        {
            m_NoLingQuBtn.SetActive(true);
        }
        else
        {
            m_LingQuBtn.SetActive(true);
        }
        //活动描述
        m_Dic.text = StrDictionary.GetClientDictionaryString("#{138200}");
        m_Dic2.text = StrDictionary.GetClientDictionaryString("#{138201}");

        // One day is taken off so an end at midnight displays as the last open day.
        System.DateTime EndTime = GameManager.gameManager.ServerCfg.KaiMenLiShiEndTime.AddDays(-1);

        System.DateTime StartTime = GameManager.gameManager.ServerCfg.KaiMenLiShiStartTime;
        m_DayInfo.text = StrDictionary.GetClientDictionaryString("#{170041}", StartTime.Month, StartTime.Day, EndTime.Month, EndTime.Day);
        if (t == null)
        {
            return;
        }
        // For each positive item id a clone of the template is added under the grid;
        // ShowItemNumList is read at the same index, so it must be at least as long as
        // ShowItemList.
        for (int i = 0; i < t.ShowItemList.Count; i++)
        {

            if (t.ShowItemList[i] > 0)
            {
                GameObject newObj =
                    NGUITools.AddChild(m_RewardGrid.gameObject, m_RewardObj);
                var itemInfo = CheckAndAddComp<UIItemCtrl>(newObj);
                var widgets = rootTransform.GetComponent<AttributeList>().m_lstGameObj;
                itemInfo.SetQualityEffect(widgets[2]);
                itemInfo.SetItemTitle(widgets[3]);
                itemInfo.rootObj.GetComponent<UIButton>().onClick.Clear();
                itemInfo.rootObj.GetComponent<UIButton>()
                    .onClick.Add(new EventDelegate(itemInfo.BtnOnClick));
                CItem item = new CItem();
                item.ItemShowGetPath = false;//不显示获取途径
                item.ItemId = t.ShowItemList[i];
                item.ItemCount = t.ShowItemNumList[i];
                itemInfo.ChangeItem(item);
                itemInfo.m_ShowGetPath = false;
            }

            m_RewardGrid.Reposition();
        }
    }
    /// <summary>
    /// 领取后更新插入数字
    /// </summary>  
    protected void UpdateNum(int nReward)
    {

        // Unity's object test skips the animation once the label has been destroyed.
        if (m_NumLabel)
        {
            AddAndProcessCoroutine(UpdateNumPerFrame(nReward));
        }
    }
    /// <summary>
    /// Fixed-width text: longer numbers keep their last digits, shorter ones get leading zeros,
    /// e.g. 1234567 with width 5 gives "34567" and 42 gives "00042".
    /// </summary>
    string GetNumStr(int nReward, int nLength)
    {
        string num = nReward.ToString();
        if (num.Length > nLength)
        {
            num = num.Substring(num.Length - nLength, nLength);
        }
        else
        {
            num = num.PadLeft(nLength, '0');
        }
        return num;
    }
    /// <summary>
    /// Counts up from 0, one step per frame: at power p it adds 10^p while the count is below the
    /// reward mod 10^(p+1), otherwise moves to the next power. For 23: 1, 2, 3, then a step to p=1,
    /// then 13, 23, then the effect. A reward of 0 or less shows "00000" and plays the effect at
    /// once.
    /// </summary>
    IEnumerator UpdateNumPerFrame(int nReward)
    {
        int nCur = 0;
        int nPow = 0;
        m_NumLabel.text = GetNumStr(nCur, 5);
        while (nCur < nReward)
        {
            yield return new WaitForEndOfFrame();
            if (nCur < nReward % (int)Mathf.Pow(10, nPow + 1))
            {
                nCur += (int)Mathf.Pow(10, nPow);
            }
            else
            {
                nPow += 1;
            }
            m_NumLabel.text = GetNumStr(nCur, 5);
        }
        //特效
        EffectManager.Instance.CreateEffect("UIEffect/BG_ui_richang_02", m_NumLabel.gameObject, 0, "BG_ui_richang_01");
    }

    /// <summary>
    /// 判断领取红包记录
    /// </summary>
    /// <param name="Index"></param>
    /// <returns></returns>
    public bool GetTreasureRecord(int Index, int Md)
    {
        // True when bit Index of the mission value is clear, e.g. Index 20 tests the value against
        // 1 << 20.
        if ((GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)Md)
             & (1 << Index)) == 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 根据开服天数获取物品id
    /// </summary>
    /// <param name="Lvl"></param>
    public Tab_SpringFestivalRedPacket GetRedPacketIndex(int Index, int Lvl)
    {
        // Among rows whose AwardIdex equals Index and Parm equals cost, keeps the one with the
        // highest LevelLimit not above Lvl; on equal limits the later row wins because of >=. With
        // limits 1, 5 and 10 and Lvl 7, the row with 5 is returned; null if none match.
        int CurReference = -1;
        // cost is 2 when bit Index of mission value 1343 is set, else 1, so the Parm rows chosen
        // differ by that bit.
        int cost = !GetTreasureRecord(Index, 1343) ? 2 : 1;//是否该组物品是否领过 如果领过返回2
        Tab_SpringFestivalRedPacket vPacket = null;
        foreach (var item in DataInstance<Tab_SpringFestivalRedPacket>.Instance.GetData().Values)
        {
            if (Index == item.AwardIdex && cost == item.Parm && item.LevelLimit <= Lvl && item.LevelLimit >= CurReference)
            {
                CurReference = item.LevelLimit;
                vPacket = item;
            }
        }
        return vPacket;
    }

    /// <summary>
    /// Copies every Tab_FestivalMonster row into a new list in the dictionary's order.
    /// </summary>
    List<Tab_FestivalMonster> GetAwardList()
    {
        List<Tab_FestivalMonster> list = new List<Tab_FestivalMonster>();
        foreach (var item in DataInstance<Tab_FestivalMonster>.Instance.GetData())
        {
            var Award = item.Value;
            list.Add(Award);
        }
        return list;
    }

    /// <summary>
    /// Splits a packed decimal: last two digits are minutes, then hour, day and month two digits
    /// each, and the rest the year. Out-of-range fields make the DateTime constructor throw.
    /// </summary>
    public static DateTime GetDateTimeByLong(long nTime)
    {
        int year = (int)(nTime / 100000000);
        int month = (int)(nTime / 1000000 % 100);
        int day = (int)(nTime / 10000 % 100);
        int hour = (int)(nTime / 100 % 100);
        int minute = (int)(nTime % 100);
        DateTime t = new DateTime(year, month, day, hour, minute, 0);
        return t;
    }


    public void OnClickLingQuBtn()
    {
    }
}
