/*
 * Runs a fireworks activity panel that counts down to the server's ActivityFireWorksEnd on every
 * FixedUpdate. On Awake it binds widgets and, while the activity is open, picks one
 * Tab_XianYuShengHuiAward row using the server's world level and award index. That row supplies
 * the fireworks item and a grid of preview rewards. Claim clicks arrive as the FireWorksOnClick
 * event and send a request for activity 2, and the buy button opens UI 342.
 */
using Shark;
using System;
using System.Collections.Generic;
using UnityEngine;
using Games.GlobeDefine;
using Games.Item;

public class FireWorksLogic : ComponentBase
{
    private UIGrid m_RewardGrid;
    private GameObject m_RewardObj;
    private UIItemCtrl m_FireWorks;
    private UILabel m_TimeLable;
    private UIItemCtrl m_RewardIcon;
    private int FireWorkItemId;

    private void OnEnable()
    {
        // The claim handler is registered only while the component is enabled, and OnDisable
        // removes it.
        CEventManager.Instance.RegisterEvent<int>(EEventType.FireWorksOnClick, LingQuOnClick);
    }
    private void OnDisable()
    {
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.FireWorksOnClick, LingQuOnClick);
    }
    private void FixedUpdate()
    {
        CountDown();
    }
    private void InitInspector()
    {
        AttributeList al = this.rootTransform.GetComponent<AttributeList>();
        List<GameObject> goList = al.m_lstGameObj;
        List<UILabel> labList = al.m_lstLabel;
        List<UISprite> spriteList = al.m_lstSprite;
        List<UIButton> buttonList = al.m_lstUIButton;

        // goList[1] serves both as this icon and as the template that InitGift clones into the
        // grid, and goList[3] and goList[4] are shared by every icon.
        m_RewardIcon = CheckAndAddComp<UIItemCtrl>(goList[1]);
        m_RewardIcon.SetQualityEffect(goList[3]);
        m_RewardIcon.SetItemTitle(goList[4]);
        // Clearing onClick before adding BtnOnClick leaves exactly one handler, even if the prefab
        // already had one.
        m_RewardIcon.rootObj.GetComponent<UIButton>().onClick.Clear();
        m_RewardIcon.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_RewardIcon.BtnOnClick));

        m_FireWorks = CheckAndAddComp<UIItemCtrl>(goList[2]);
        m_FireWorks.SetQualityEffect(goList[3]);
        m_FireWorks.SetItemTitle(goList[4]);
        m_FireWorks.rootObj.GetComponent<UIButton>().onClick.Clear();
        m_FireWorks.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_FireWorks.BtnOnClick));

        m_RewardGrid = goList[0].GetComponent<UIGrid>();
        m_RewardObj = goList[1];
        m_TimeLable = labList[0];
        buttonList[0].onClick.Add(new EventDelegate(BuyBtnOnClick));
    }
    public void CountDown()
    {
        ServerConfig m_ServerCfg = GameManager.gameManager.ServerCfg;
        DateTime m_EndDate = m_ServerCfg.ActivityFireWorksEnd;
        DateTime NowTime = new DateTime(ServerTimeHelper.CurServerTime * 10000);
        if (NowTime < m_EndDate)
        {
            TimeSpan timeinterval = m_EndDate - NowTime;
            // The days part is left out when it is zero. For example, 1 day 2 h 3 m 4 s shows all
            // four parts, while 0 days 5 h shows only hours, minutes and seconds.
            if (timeinterval.Days != 0)
            {
                m_TimeLable.text = timeinterval.Days + StrDictionary.GetClientDictionaryString("#{1671002}") + timeinterval.Hours + StrDictionary.GetClientDictionaryString("#{1667025}") + timeinterval.Minutes + StrDictionary.GetClientDictionaryString("#{1667026}") + timeinterval.Seconds + StrDictionary.GetClientDictionaryString("#{1667105}");
            }
            else
            {
                m_TimeLable.text = timeinterval.Hours + StrDictionary.GetClientDictionaryString("#{1667025}") + timeinterval.Minutes + StrDictionary.GetClientDictionaryString("#{1667026}") + timeinterval.Seconds + StrDictionary.GetClientDictionaryString("#{1667105}");
            }
        }
        else
        {
            m_TimeLable.text = StrDictionary.GetClientDictionaryString("#{1671001}");
        }
    }

    public bool IsOpenActivityFireWorks()
    {
        ServerConfig m_ServerCfg = GameManager.gameManager.ServerCfg;
        DateTime time = new DateTime(ServerTimeHelper.CurServerTime * 10000);
        // The open window is half-open: it includes the start instant and excludes the end
        // instant.
        if (time >= m_ServerCfg.ActivityFireWorksStart && time < m_ServerCfg.ActivityFireWorksEnd)
        {
            return true;
        }
        return false;
    }

    public override void Awake()
    {
        InitInspector();
        InitGift();
    }
    public void InitGift()
    {
        ServerConfig m_ServerCfg = GameManager.gameManager.ServerCfg;
        // Nothing is filled unless base row 2 exists and the activity is open, so the icons keep
        // their prefab contents otherwise.
        if (DataInstance<Tab_XianYuShengHuiBase>.Instance.GetDataById(2) == null)
        {
            return;
        }

        if (!IsOpenActivityFireWorks())
        {
            return;
        }

        int NeedLvl = m_ServerCfg.ActivityFireWorksWorldLvl;
        int AwardIndex = m_ServerCfg.ActivityFireWorksAwardIndex;

        List<Tab_XianYuShengHuiAward> l_Award = GetAwardList();
        Tab_XianYuShengHuiAward tabResult = null;
        // Rows for XianYuId 2 with the server's award index are scanned in table enumeration
        // order. The last one is kept until a row's LevelLimit exceeds the world level, which
        // stops the scan, so the result depends on that order.
        for (int i = 0; i < l_Award.Count; i++)
        {
            if (l_Award[i].ParmSec == AwardIndex && l_Award[i].XianYuId == 2)
            {

                if (NeedLvl < l_Award[i].LevelLimit)
                {
                    break;
                }
                tabResult = l_Award[i];
            }
        }
        if (tabResult == null)
        {
            return;
        }
        Tab_BonusByStage Award = DataInstance<Tab_BonusByStage>.Instance.GetDataById(tabResult.AwardIdex);
        if (Award == null)
        {
            return;
        }
        // The first item of the bonus row becomes the fireworks item, and a negative ID leaves the
        // preview grid empty.
        FireWorkItemId = Award.ItemIDList[0];
        if (FireWorkItemId < 0)
        {
            return;
        }
        CItem FireWorkItem = new CItem();
        FireWorkItem.ItemShowGetPath = false;
        FireWorkItem.ItemId = FireWorkItemId;
        this.m_FireWorks.ChangeItem(FireWorkItem);
        this.m_FireWorks.m_ShowGetPath = false;

        for (int j = 0; j < tabResult.ShowItemList.Count; j++)
        {
            // Entries of 0 or less are skipped. Each positive ID is cloned from m_RewardObj and
            // shown with the star count from Tab_EquipAttr when that table has the ID.
            if (tabResult.ShowItemList[j] > 0)
            {
                GameObject go = NGUITools.AddChild(m_RewardGrid.gameObject, m_RewardObj);
                UIItemCtrl Icon = CheckAndAddComp<UIItemCtrl>(go);
                AttributeList al = this.rootTransform.GetComponent<AttributeList>();
                List<GameObject> goList = al.m_lstGameObj;
                Icon.SetQualityEffect(goList[3]);
                Icon.SetItemTitle(goList[4]);
                Icon.rootObj.GetComponent<UIButton>().onClick.Clear();
                Icon.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(Icon.BtnOnClick));
                CItem newItem = new CItem();
                newItem.ItemShowGetPath = false;
                newItem.ItemId = tabResult.ShowItemList[j];
                Tab_EquipAttr equipConfig = DataInstance<Tab_EquipAttr>.Instance.GetDataById(tabResult.ShowItemList[j]);
                if (equipConfig != null)
                {
                    if (newItem.StartCount != -1)
                        newItem.StartCount = equipConfig.StarCount;
                }
                Icon.ChangeItem(newItem);
                Icon.m_ShowGetPath = false;
            }
            m_RewardGrid.Reposition();
        }
    }
    public void SetBtnState()
    {
    }

    public void LingQuOnClick(int Num)
    {

        // This returns early if InitInspector has not run, since the grid is bound only there.
        if (m_RewardGrid == null)
        {
            return;
        }
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_TimeLimitActivity_Ask pdata = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_TimeLimitActivity_Ask();
        pdata.TimeLimitActivityId = 2;
        // The request carries activity 2 and the count that the event passed in.
        pdata.BuyNum = Num;
        NetworkSystem.Instance.SendMessage(pdata);
    }

    public void BuyBtnOnClick()
    {
        UIManager.ShowUI(342);
    }
    List<Tab_XianYuShengHuiAward> GetAwardList()
    {
        // All award rows are copied in dictionary enumeration order, which is the order that
        // InitGift's scan depends on.
        List<Tab_XianYuShengHuiAward> List = new List<Tab_XianYuShengHuiAward>();

        Dictionary<int, Tab_XianYuShengHuiAward>.Enumerator iter = DataInstance<Tab_XianYuShengHuiAward>.Instance.GetData().GetEnumerator();

        while (iter.MoveNext())
        {
            Tab_XianYuShengHuiAward Temp = iter.Current.Value;
            List.Add(Temp);
        }

        return List;
    }
}
