/*
 * Fills a scroll grid with one FindReward entry per Tab_FindRewardClass row the player qualifies
 * for, or shows a no-activity sprite when the checked mission-data slots are all zero. Awake binds
 * widgets and buttons, calls HandleOnEnable once itself, and registers for UI enable and disable
 * events. HandleOnEnable subscribes to FindReward_DATA_UPDATE so that UpdateFindRewardPanel
 * rebuilds the list when data changes, and HandleOnDisable drops that subscription. The high and
 * low buttons form a two-way toggle that stores 1 or 2 in nStage and rebuilds the list. Every
 * rebuild goes through GetFindList and then InitFindReward.
 */
using Shark;
using System;
using System.Collections.Generic;
using UnityEngine;

public class FindRewardPanel : ComponentBase
{
    public UIGrid m_FindGrid;

    public UIScrollView m_FindScrollView;

    public GameObject m_NoActivitySprite;

    public GameObject m_ActivitySprite;

    public GameObject m_FindRewardTag;

    public GameObject m_HighObj;

    public GameObject m_LowObj;

    public GameObject m_ParentForGoldItem;

    public GameObject m_GoldItem;

    public UILabel m_DownLabel;

    public GameObject m_HelpBtn;

    public GameObject m_HighBtn;

    public GameObject m_LowBtn;

    /// <summary>
    /// Stage passed to each FindReward.Init: 1 for the high tab, 2 for the low tab.
    /// UpdateFindReward resets it to 1, and UpdateFindRewardPanel leaves it as it is.
    /// </summary>
    private int nStage;

    public override void Awake()
    {
        // Slots 0 to 12 of the AttributeList are read by position, so the prefab's list order must
        // match these assignments exactly.
        List<GameObject> lstGameObj = this.rootTransform.GetComponent<AttributeList>().m_lstGameObj;
        this.m_FindGrid = lstGameObj[0].GetComponent<UIGrid>();
        this.m_FindScrollView = lstGameObj[1].GetComponent<UIScrollView>();
        this.m_NoActivitySprite = lstGameObj[2];
        this.m_ActivitySprite = lstGameObj[3];
        this.m_FindRewardTag = lstGameObj[4];
        this.m_HighObj = lstGameObj[5];
        this.m_LowObj = lstGameObj[6];
        this.m_ParentForGoldItem = lstGameObj[7];
        this.m_GoldItem = lstGameObj[8];
        this.m_DownLabel = lstGameObj[9].GetComponent<UILabel>();
        this.m_HelpBtn = lstGameObj[10];
        this.m_HighBtn = lstGameObj[11];
        this.m_LowBtn = lstGameObj[12];
        UIEventListener.Get(this.m_HelpBtn).onClick = new UIEventListener.VoidDelegate(this.FindRewardHelp);
        UIEventListener.Get(this.m_HighBtn).onClick = new UIEventListener.VoidDelegate(this.OnClickHighFind);
        UIEventListener.Get(this.m_LowBtn).onClick = new UIEventListener.VoidDelegate(this.OnClickLowFind);
        // A copy of the gold item prefab is created under its parent before the next line, which
        // finds the UIMoneyOpt inside that new child.
        NGUITools.AddChild(this.m_ParentForGoldItem, this.m_GoldItem, true);
        this.m_ParentForGoldItem.transform.GetComponentInChildren<UIMoneyOpt>().InitBtn(MONEYTYPE.MONEY_GOLD, MONEYTYPE.MONEY_CHIP, MONEYTYPE.MONEY_CASH, MONEYTYPE.MONEY_MAX);
        // Called directly with this panel's own name so the first fill and the data-update
        // subscription happen now, without waiting for a UI_ONENABLE event.
        this.HandleOnEnable(this.rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UI_ONENABLE, new MyEventHandler<string>(this.HandleOnEnable));
        CEventManager.Instance.RegisterEvent<string>(EEventType.UI_ONDISABLE, new MyEventHandler<string>(this.HandleOnDisable));
    }

    public override void Dispose()
    {
        // Runs the disable path first so the FindReward_DATA_UPDATE subscription is dropped along
        // with the enable and disable listeners.
        this.HandleOnDisable(this.rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UI_ONENABLE, new MyEventHandler<string>(this.HandleOnEnable));
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UI_ONDISABLE, new MyEventHandler<string>(this.HandleOnDisable));
    }

    private void HandleOnEnable(string str)
    {
        // Returns early unless IsEqualObjName accepts the event's name, so events carrying another
        // object's name leave this panel alone.
        if (!base.IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.RegisterEvent(EEventType.FindReward_DATA_UPDATE, new MyEventHandler(this.UpdateFindRewardPanel));
        this.UpdateFindReward();
        this.m_DownLabel.text = StrDictionary.GetClientDictionaryString("#{36010}", new object[0]);
    }

    private void HandleOnDisable(string str)
    {
        if (!base.IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent(EEventType.FindReward_DATA_UPDATE, new MyEventHandler(this.UpdateFindRewardPanel));
    }

    private void UpdateFindReward()
    {
        // Each full refresh goes back to the high tab (stage 1), which matches the tab marker set
        // further down.
        this.nStage = 1;
        bool hasData = false;
        // The panel counts as having data if any mission-data slot from 751 to 780 or from 161 to
        // 190 is non-zero. The loops run to the end rather than stopping at the first hit.
        for (int i = 751; i <= 780; i++)
        {
            if (GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)i) != 0)
            {
                hasData = true;
            }
        }
        for (int i = 161; i <= 190; i++)
        {
            if (GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)i) != 0)
            {
                hasData = true;
            }
        }
        if (!hasData)
        {
            this.m_NoActivitySprite.SetActive(true);
            this.m_ActivitySprite.SetActive(false);
            return;
        }
        // The "True" child of each tab object is its selected marker. The high tab is marked here
        // to agree with nStage = 1.
        this.m_HighObj.transform.Find("True").gameObject.SetActive(true);
        this.m_LowObj.transform.Find("True").gameObject.SetActive(false);
        this.m_NoActivitySprite.SetActive(false);
        this.m_ActivitySprite.SetActive(true);
        this.InitFindReward();
    }

    /// <summary>
    /// Keeps table rows by one of three rules. If MinLvl and CSLvl are both -1, the row needs the
    /// level (WLLevel % 1000) to reach the JoinLimit of the first activity in its base row. If
    /// MinLvl is set, the level must lie in MinLvl..MaxLvl inclusive. Otherwise a row with CSLvl
    /// set needs CSLvl to equal GetTianDaoShengYuanMax. Example: WLLevel 12045 gives level 45,
    /// which passes a 40 to 50 row.
    /// </summary>
    private List<Tab_FindRewardClass> GetFindList()
    {
        List<Tab_FindRewardClass> list = new List<Tab_FindRewardClass>();
        foreach (KeyValuePair<int, Tab_FindRewardClass> current in DataInstance<Tab_FindRewardClass>.Instance.GetData())
        {
            Tab_FindRewardClass value = current.Value;
            if (value != null)
            {
                if (value.MinLvl == -1 && value.CSLvl == -1)
                {
                    Tab_FindRewardBase dataById = DataInstance<Tab_FindRewardBase>.Instance.GetDataById(value.BaseID);
                    Tab_ActivityBase activityData = DataInstance<Tab_ActivityBase>.Instance.GetDataById(dataById.ActicityBaseIDList[0]);
                    if (activityData != null && GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.WLLevel) % 1000 >= activityData.JoinLimit)
                    {
                        list.Add(value);
                    }
                }
                else if (value.MinLvl != -1)
                {
                    if (GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.WLLevel) % 1000 >= value.MinLvl && GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.WLLevel) % 1000 <= value.MaxLvl)
                    {
                        list.Add(value);
                    }
                }
                else if (value.CSLvl != -1 && value.CSLvl == this.GetTianDaoShengYuanMax())
                {
                    list.Add(value);
                }
            }
        }
        return list;
    }

    /// <summary>
    /// Returns the highest 0-based offset of any set flag across TianDaoShengYuan1 to 10 and
    /// TianDaoZhuFu1 to 10 together. Example: ShengYuan3 and ZhuFu5 set give offsets 2 and 4, so
    /// the result is 4. With no flag set, or only the first flag of a range, the result is 0.
    /// </summary>
    private int GetTianDaoShengYuanMax()
    {
        int result = 0;
        for (EMissionFlagId i = EMissionFlagId.TianDaoShengYuan1; i <= EMissionFlagId.TianDaoShengYuan10; i++)
        {
            if (GameManager.gameManager.MissionManager.Missions.GetMissionFlagById(i))
            {
                int flagIndex = i - EMissionFlagId.TianDaoShengYuan1;
                if (result < flagIndex)
                {
                    result = flagIndex;
                }
            }
        }
        for (EMissionFlagId i = EMissionFlagId.TianDaoZhuFu1; i <= EMissionFlagId.TianDaoZhuFu10; i++)
        {
            if (GameManager.gameManager.MissionManager.Missions.GetMissionFlagById(i))
            {
                int flagIndex = i - EMissionFlagId.TianDaoZhuFu1;
                if (result < flagIndex)
                {
                    result = flagIndex;
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Rebuilds the grid from scratch. Old children are destroyed, then entries are added in two
    /// passes, so rows whose combined % 100 parts are non-zero come before rows where they sum to
    /// zero. Each mission-data value packs two parts, value / 100 and value % 100; for example, 305
    /// splits into 3 and 5. A row is skipped in both passes when its two / 100 parts sum to zero.
    /// </summary>
    private void InitFindReward()
    {
        List<Tab_FindRewardClass> findList = this.GetFindList();
        NGUITools.DestroyChildren(this.m_FindGrid.transform);
        for (int i = 0; i < findList.Count; i++)
        {
            Tab_FindRewardBase dataById = DataInstance<Tab_FindRewardBase>.Instance.GetDataById(findList[i].BaseID);
            if (dataById != null)
            {
                int num = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)dataById.MDId) / 100;
                int maxCount = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)dataById.MDId) % 100;
                int num3 = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)dataById.VipMDId) / 100;
                int vipMaxCount = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)dataById.VipMDId) % 100;
                if (num + num3 != 0 && maxCount + vipMaxCount != 0)
                {
                    // Children are named by their index in findList, not by their position in the
                    // grid, so the names can skip numbers.
                    GameObject gameObject = NGUITools.AddChild(this.m_FindGrid.gameObject, this.m_FindRewardTag, true);
                    base.CheckAndAddComp<FindReward>(gameObject, true, null).Init(findList[i], maxCount, this.nStage, vipMaxCount);
                    gameObject.name = i.ToString();
                }
            }
        }
        // Second pass over the same rows, adding only those whose MDId and VipMDId % 100 parts sum
        // to zero.
        for (int i = 0; i < findList.Count; i++)
        {
            Tab_FindRewardBase dataById = DataInstance<Tab_FindRewardBase>.Instance.GetDataById(findList[i].BaseID);
            if (dataById != null)
            {
                int num = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)dataById.MDId) / 100;
                int maxCount = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)dataById.MDId) % 100;
                int num2 = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)dataById.VipMDId) / 100;
                int vipMaxCount = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)dataById.VipMDId) % 100;
                if (num + num2 != 0 && maxCount + vipMaxCount == 0)
                {
                    GameObject gameObject = NGUITools.AddChild(this.m_FindGrid.gameObject, this.m_FindRewardTag, true);
                    base.CheckAndAddComp<FindReward>(gameObject, true, null).Init(findList[i], maxCount, this.nStage, vipMaxCount);
                    gameObject.name = i.ToString();
                }
            }
        }
        // Reposition lays out the newly added children once both passes are done.
        this.m_FindGrid.Reposition();
    }

    public void OnClickHighFind(GameObject m_Go)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
        // Acts only when the high tab is not already selected, so clicking the active tab does not
        // rebuild the list.
        if (!this.m_HighObj.transform.Find("True").gameObject.activeSelf)
        {
            this.m_HighObj.transform.Find("True").gameObject.SetActive(true);
            this.m_LowObj.transform.Find("True").gameObject.SetActive(false);
            this.nStage = 1;
            this.InitFindReward();
        }
    }

    public void OnClickLowFind(GameObject m_Go)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
        // Mirror of OnClickHighFind: selects the low tab and rebuilds the list with stage 2.
        if (!this.m_LowObj.transform.Find("True").gameObject.activeSelf)
        {
            this.m_HighObj.transform.Find("True").gameObject.SetActive(false);
            this.m_LowObj.transform.Find("True").gameObject.SetActive(true);
            this.nStage = 2;
            this.InitFindReward();
        }
    }

    public void FindRewardHelp(GameObject m_Go)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
        // The dictionary text holds literal backslash-n sequences, and Replace turns them into
        // real line breaks before the help box shows the text.
        HelpTipsUI.OpenWaitBox(StrDictionary.GetClientDictionaryString("#{36009}", new object[0]).Replace("\\n", "\n"), StrDictionary.GetClientDictionaryString("#{36008}", new object[0]), NGUIText.Alignment.Left);
    }

    /// <summary>
    /// Handler for FindReward_DATA_UPDATE. Unlike UpdateFindReward, it tests only slots 751 to 780
    /// and keeps nStage and the tab markers, so the list is rebuilt for whichever tab is selected.
    /// </summary>
    private void UpdateFindRewardPanel()
    {
        bool hasData = false;
        for (int i = 751; i <= 780; i++)
        {
            if (GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)i) != 0)
            {
                hasData = true;
            }
        }
        if (!hasData)
        {
            this.m_NoActivitySprite.SetActive(true);
            this.m_ActivitySprite.SetActive(false);
            return;
        }
        this.m_NoActivitySprite.SetActive(false);
        this.m_ActivitySprite.SetActive(true);
        this.InitFindReward();
    }
}
