/*
 * Drives a cross-server activity panel. Awake binds widgets from the AttributeList, fills reward
 * cells from Tab_KuaFuActivityReward rows whose activity id is 1, shows the remaining join count
 * and the event window, and centers the reward list on the tier matching today's points. Update
 * rewrites the countdown to ServerCfg.SnowCarvinalEndTime every frame. The join button sends a
 * match request after a level check. Both daily counters are read from mission data that packs a
 * day key with the value, so each reads as 0 once the server day changes.
 */
using Shark;
using System;
using UnityEngine;
using ixlavo.hotfix;

public class SnowCarnivalLogic : ComponentBase
{
    #region Variables
    private UIScrollView m_RewardView;       // 奖励滚动视图
    private UIGrid m_RewardList;
    private UIWrapContentHelper m_UIWrapContentHelper;
    private UILabel Time;
    private UILabel Form;
    private UILabel LevelLimit;
    private UILabel DicInfo;
    private UIButton JoinBtn;
    private AttributeList m_attrlist;
    /// <summary>
    /// RewardStartId and RewardEndId hold the first and last reward keys found for activity 1;
    /// InitPanel treats every id between them as a reward row.
    /// </summary>
    private int RewardStartId;
    private int RewardEndId;
    private Tab_KuaFuActivityBase vData;
    private Tab_CopySceneLimit vCSData;
    /// <summary>
    /// Set once the first matching reward key is taken, so later matches only move RewardEndId.
    /// </summary>
    private bool isFirst;
    private UISprite Icon;
    private UILabel CountDown;
    private UICenterOnChild CenterOnClild;
    #endregion
    /// <summary>
    /// Read through on every access, so the current ServerCfg is always used rather than a cached
    /// copy.
    /// </summary>
    private ServerConfig m_ServerConfig { get { return GameManager.gameManager.ServerCfg; } }
    public override void Dispose()
    {
        // Slots 0 and 1 are the join and help buttons wired in Init; their click delegates are
        // removed before the references are dropped.
        for(int i = 0; i < 2; i++)
        {
            ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(m_attrlist.m_lstUIButton[i]);
        }
        m_RewardView = null;
        m_RewardList = null;
        m_UIWrapContentHelper = null;
        Time = null;
        Form = null;
        LevelLimit = null;
        DicInfo = null;
        JoinBtn = null;
        m_attrlist = null;
        vData = null;
        vCSData = null;
        Icon = null;
        CountDown = null;
        CenterOnClild = null;
    }

    public override void Awake()
    {
        // Init must run first because it fills every widget field that Recenter and InitPanel use.
        Init();
        CenterOnClild.Recenter();
        Start();
    }

    private void Start()
    {
        InitPanel();
    }

    void Init()
    {
        isFirst = false;
        RewardEndId = 0;
        RewardStartId = 0;

        // All widgets come from fixed AttributeList slots, so the prefab's list order must match
        // these indices.
        m_attrlist = GetAttrList();
        m_RewardView = m_attrlist.m_lstGameObj[0].GetComponent<UIScrollView>();
        m_RewardList = m_attrlist.m_lstGameObj[1].GetComponent<UIGrid>();
        CenterOnClild = m_attrlist.m_lstGameObj[1].GetComponent<UICenterOnChild>();
        Time = m_attrlist.m_lstLabel[0];
        Form = m_attrlist.m_lstLabel[1];
        LevelLimit = m_attrlist.m_lstLabel[2];
        DicInfo = m_attrlist.m_lstLabel[3];
        JoinBtn = m_attrlist.m_lstUIButton[0];
        Icon = m_attrlist.m_lstSprite[0];
        CountDown = m_attrlist.m_lstLabel[4];

        JoinBtn.onClick.Add(new EventDelegate(OnJoinBtnClick));
        m_attrlist.m_lstUIButton[1].onClick.Add(new EventDelegate(OnHlepBtnClick));

        // Every existing child gets the item component up front, including child 0, which
        // InitPanel clones when more cells are needed.
        for (int k = 0; k < m_RewardList.transform.childCount; k++)
        {
            this.CheckAndAddComp<SnowCarnivalItem>(m_RewardList.transform.GetChild(k).gameObject);
        }


    }
    void InitPanel()
    {
        // Row 1 of the activity base table supplies the level limit, description, join limit and
        // copy scene id; without it the panel stays unfilled.
        vData = DataInstance<Tab_KuaFuActivityBase>.Instance.GetDataById(1);
        if (vData == null) return;
        LevelLimit.text = ixlavo.hotfix.Utils.GetLvlString(vData.LevelLimit, true);

        DicInfo.text = StrDictionary.GetClientDictionaryString("#{" + vData.ActivityDesc + "}");


        // Keys are taken in the table's enumeration order: the first key with activity id 1
        // becomes RewardStartId and each later one overwrites RewardEndId. With only one match
        // RewardEndId stays 0 and the loop below fills no cell.
        foreach (var keyvalue in DataInstance<Tab_KuaFuActivityReward>.Instance.GetData())
        {
            if (keyvalue.Value.KuaFuActivityId == 1)
            {
                if (!isFirst)
                {
                    RewardStartId = keyvalue.Key;
                    isFirst = true;
                }
                else
                {
                    RewardEndId = keyvalue.Key;
                }
            }
        }

        // Cells are filled in descending id order: with start 5 and end 8 the loop runs 4 times
        // and children 0 to 3 get ids 8, 7, 6, 5. Each cell is renamed to its id so the centering
        // loop below can Find it by name.
        for (int i = 0; i < RewardEndId - RewardStartId + 1; i++)
        {
            if (RewardStartId < RewardEndId && RewardEndId - i >= RewardStartId)
            {
                GameObject InstanceObj;
                if (i < m_RewardList.transform.childCount)
                {
                    InstanceObj = m_RewardList.transform.GetChild(i).gameObject;
                    InstanceObj.SetActive(true);
                }
                else
                {
                    InstanceObj = GameObject.Instantiate(m_RewardList.transform.GetChild(0).gameObject, m_RewardList.transform);
                    InstanceObj.SetActive(true);
                }

                this.CheckAndAddComp<SnowCarnivalItem>(InstanceObj).Init(RewardEndId - i);
                InstanceObj.name = (RewardEndId - i).ToString();

            }
            
        }
        m_RewardList.Reposition();
        // Only the presence of the copy scene row is checked; when it is missing, the join count,
        // icon, dates and centering are all skipped.
        vCSData = DataInstance<Tab_CopySceneLimit>.Instance.GetDataById(vData.CopySceneID);
        if (vCSData == null) return;

        int Index = GetJoinCount();
        // Form shows remaining joins as left/total and turns red at zero; for example JoinCount 3
        // and Index 1 shows 2/3.
        if (vData.JoinCount - Index == 0)
        {
            Form.color = Color.red;
        }
        Form.text = (vData.JoinCount - Index).ToString() + "/" + vData.JoinCount;

        if (Index >= vData.JoinCount)
        {
            JoinBtn.isEnabled = false;
        }
        else
            JoinBtn.isEnabled = true;

        // The festival row is keyed by ServerCfg.SnowCarvinalTAId; when found it supplies the icon
        // and replaces the description set above.
        Tab_FestivalDic featureFestivalInfo = DataInstance<Tab_FestivalDic>.Instance.GetDataById(m_ServerConfig.SnowCarvinalTAId);
        if (featureFestivalInfo == null) return;

        Icon.spriteName = featureFestivalInfo.ActivityIcon;

        DateTime dt = GameManager.gameManager.ServerCfg.SnowCarvinalStartTime;
        DateTime edt = m_ServerConfig.SnowCarvinalEndTime;

        // Only the month and day of the start and end times are passed to the format string.
        Time.text = StrDictionary.GetClientDictionaryString("#{1669313}", dt.Month, dt.Day, edt.Month, edt.Day);

        DicInfo.text = StrDictionary.GetClientDictionaryString("#{" + featureFestivalInfo.StrDicList[0] + "}");

        int Point = GetPoint();

        // Finds the tier whose point range holds today's points: with tiers 0, 100, 200 at ids 5,
        // 6, 7 and Point 150, id 6 matches because 150 >= 100 and 150 < 200. A row with no
        // successor matches any Point at or above its own threshold, and a missing d1 ends the
        // method without centering.
        for (int i = RewardStartId; i < RewardEndId; i++)
        {
            Tab_KuaFuActivityReward d1 = DataInstance<Tab_KuaFuActivityReward>.Instance.GetDataById(i);
            if (d1 == null) return;
            Tab_KuaFuActivityReward d2 = DataInstance<Tab_KuaFuActivityReward>.Instance.GetDataById(i + 1);

            //有下一个
            if (d2 != null)
            {
                if (Point >= d1.Point && Point < d2.Point)
                {
                    CenterOnClild.CenterOn(m_RewardList.transform.Find(i.ToString()));
                    break;
                }
            }
            //是最后一个
            else
            {
                if (Point >= d1.Point)
                {
                    CenterOnClild.CenterOn(m_RewardList.transform.Find(i.ToString()));
                    break;
                }
            }
        }

    }

    public override void Update()
    {
        // CurServerTime is multiplied by 10000 because a DateTime tick is 100 ns, so the value is
        // taken as milliseconds counted from DateTime's year-1 origin.
        DateTime dt = new DateTime(ServerTimeHelper.CurServerTime * 10000);
        DateTime edt = m_ServerConfig.SnowCarvinalEndTime;
        if (dt < edt)
        {
            TimeSpan ts = edt - dt;

            // The days part is left out when less than a full day remains, so 23 h 5 min shows no
            // days; once server time reaches the end, a fixed text replaces the timer.
            if (ts.Days != 0)
            {
                CountDown.text = ts.Days + StrDictionary.GetClientDictionaryString("#{1671002}") + ts.Hours + StrDictionary.GetClientDictionaryString("#{1667025}") + ts.Minutes + StrDictionary.GetClientDictionaryString("#{1667026}") + ts.Seconds + StrDictionary.GetClientDictionaryString("#{1667105}");
            }
            else
            {
                CountDown.text = ts.Hours + StrDictionary.GetClientDictionaryString("#{1667025}") + ts.Minutes + StrDictionary.GetClientDictionaryString("#{1667026}") + ts.Seconds + StrDictionary.GetClientDictionaryString("#{1667105}");
            }
        }
        else
        {
            CountDown.text = StrDictionary.GetClientDictionaryString("#{1671001}");
        }
    }

    void OnHlepBtnClick()
    {
        HelpTipsUI.OpenWaitBox(StrDictionary.GetClientDictionaryString("#{161013}"), StrDictionary.GetClientDictionaryString("#{161012}"), NGUIText.Alignment.Left);
    }

    void OnJoinBtnClick()
    {

        // Below the level limit only a tip is shown and no request is sent.
        if (GameManager.gameManager.PlayerDataPool.AttrData.Level < vData.LevelLimit)
        {
            MessageTipManager.ShowTips(1135);
            return;
        }
        NetworkSystem.Instance.SendMessage(new GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestKuaFuActivityMach());
    }

    int GetJoinCount()
    {
        // The mission value packs dayKey * 100 + count, where dayKey is yy * 10000 + mm * 100 + dd
        // of server time.
        long count = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.DataId_SnowCarvinalMachCount);

        int mday = (int)count / 100;

        DateTime serverDate = new DateTime(ServerTimeHelper.CurServerTime * 10000);
        int year = serverDate.Year % 100;
        int server_day = year * 10000 + serverDate.Month * 100 + serverDate.Day;
        // A stored day key other than today's means the count belongs to an earlier day, so 0 is
        // returned; a stored dayKey * 100 + 3 with today's key returns 3.
        if (mday == server_day)
        {
            int num = (int)count % 100;
            return num;
        }

        return 0;
    }
    
    int GetPoint()
    {
        // Same packing as GetJoinCount but with three low digits for the value, dayKey * 1000 +
        // points, so points are read modulo 1000.
        long count = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.DataId_SnowCarvinalPoint);

        int mday = (int)count / 1000;

        DateTime serverDate = new DateTime(ServerTimeHelper.CurServerTime * 10000);
        int year = serverDate.Year % 100;
        int server_day = year * 10000 + serverDate.Month * 100 + serverDate.Day;
        if (mday == server_day)
        {
            int num = (int)count % 1000;
            return num;
        }

        return 0;
    }

}
