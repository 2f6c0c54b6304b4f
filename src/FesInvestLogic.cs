/*
 * Drives a panel where the player picks an investment tier from the Tab_YuanBaoInvestType table
 * and then buys it or upgrades to it. Awake binds widgets and sets SelectIndex from the
 * eMission_InvestType mission value. It then calls RefreshPanel, which fills the labels (InitInfo)
 * and shows one state button (InitBtn). A picker built by SelectBtnOnClick lists higher Type 3
 * tiers; choosing one arrives through the UI_FesInvestSelectIndex event, which updates SelectIndex
 * and refreshes. The server schedule in ServerCfg splits the activity into phases at
 * FesInvestStartTime plus two days and FesInvestEndTime minus one day, and both labels and buttons
 * depend on the phase.
 */
using Shark;
using System;
using System.Collections.Generic;
using UnityEngine;
using Games.GlobeDefine;
using Games.Item;

//// 模块描述：节日盛惠投资图标选择
public class FesInvestLogic : ComponentBase
{
    /// <summary>
    /// These widget fields are set only by InitInspector from fixed positions in the root's
    /// AttributeList, so they are null until Awake runs.
    /// </summary>
    GameObject m_BuyBtn;

    GameObject m_NoRecharge;

    GameObject m_YiDuiHuan;

    GameObject m_SelectBg;

    UIGrid m_SelectGrid;

    GameObject m_SelectTypeObj;

    GameObject m_SelectPanel;

    GameObject m_EffReCharge;

    GameObject m_YiLingQuBtn;

    GameObject m_BuyEff;

    GameObject m_SelectEff;

    UILabel m_Cost;

    UILabel m_RewardMoney;

    UILabel m_Info;

    UILabel m_TimeInfo;
    /// <summary>
    /// The tier ID the panel shows and buys; it starts from the stored investment type, or 24 when
    /// none is stored, and SelectUpdateInfo changes it.
    /// </summary>
    public int SelectIndex;
    private void InitInspector()
    {
        // The list indices here must match the order in which the prefab's AttributeList holds its
        // objects, labels and buttons; a reordered prefab binds the wrong widgets or throws out of
        // range.
        AttributeList a = this.rootTransform.GetComponent<AttributeList>();
        List<GameObject> goList = a.m_lstGameObj;
        List<UILabel> labList = a.m_lstLabel;
        List<UISprite> spriteList = a.m_lstSprite;
        List<UIButton> buttonList = a.m_lstUIButton;
        m_BuyBtn = goList[0];
        m_NoRecharge = goList[1];
        m_YiDuiHuan = goList[2];
        m_SelectBg = goList[3];
        m_SelectGrid = goList[4].GetComponent<UIGrid>();
        m_SelectTypeObj = goList[5];
        m_SelectPanel = goList[6];
        m_EffReCharge = goList[7];
        m_YiLingQuBtn = goList[8];
        m_BuyEff = goList[9];
        m_SelectEff = goList[10];

        m_Cost = labList[0];
        m_RewardMoney = labList[1];
        m_Info = labList[2];
        m_TimeInfo = labList[3];

        buttonList[0].onClick.Add(new EventDelegate(OnCloseSelect));
        buttonList[1].onClick.Add(new EventDelegate(SelectBtnOnClick));
        buttonList[2].onClick.Add(new EventDelegate(OnClickAddInvest));
        buttonList[3].onClick.Add(new EventDelegate(OnClickHelp));
        buttonList[4].onClick.Add(new EventDelegate(OnClickBuyBtn));
    }
    public override void Awake()
    {
        // Widgets must be bound before anything below reads them, including RefreshPanel and the
        // effect containers.
        InitInspector();
        // Awake calls HandleOnEnable directly with this root's own name, so the panel's event
        // handlers are live at once without waiting for an OnRootAwake event.
        HandleOnEnable(this.rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnRootAwake, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnRootDestroy, HandleOnDisable);
        int Missions = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.eMission_InvestType);
        SelectIndex = Missions;
        // A stored value of 0 means no tier is held yet, so tier 24 is shown as the default
        // choice.
        if (Missions == 0)
        {
            SelectIndex = 24;
        }
        RefreshPanel();
        // An effect is created only when its container has no child, so running Awake again does
        // not stack duplicate effects.
        if (m_EffReCharge.transform.childCount == 0)
        {
            EffectManager.Instance.CreateEffect("UIEffect/BG_UI_yuanbaotouzi_anniu_01", m_EffReCharge, 0, "BG_FirstEffect");
        }
        if (m_BuyEff.transform.childCount == 0)
        {
            EffectManager.Instance.CreateEffect("UIEffect/BG_UI_yuanbaotouzi_anniu_01", m_BuyEff, 0, "BG_FirstEffect");
        }

        // The picker button's effect is shown only until the player first opens the picker, which
        // sets IsOpenFesTouzi.
        if (!GameManager.gameManager.PlayerDataPool.IsOpenFesTouzi)
        {
            if (m_SelectEff.transform.childCount == 0)
            {
                EffectManager.Instance.CreateEffect("UIEffect/BG_UI_touzifanli_01", m_SelectEff, 0, "BG_FirstEffect");
            }
        }
    }
    public override void Dispose()
    {
        // Dispose calls HandleOnDisable with its own name so that the per-panel handlers are
        // removed even when no OnRootDestroy event is raised.
        HandleOnDisable(this.rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnRootAwake, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnRootDestroy, HandleOnDisable);
    }
    void HandleOnEnable(string str)
    {
        // Root events are broadcast for every root, so this returns early unless IsEqualObjName
        // accepts the name.
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.RegisterEvent<int>(EEventType.UI_FesInvestSelectIndex, SelectUpdateInfo);
        CEventManager.Instance.RegisterEvent(EEventType.FesInvestPanelUpdate, RefreshPanel);
    }
    void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.UI_FesInvestSelectIndex, SelectUpdateInfo);
        CEventManager.Instance.UnRegisterEvent(EEventType.FesInvestPanelUpdate, RefreshPanel);
    }
    public void SelectUpdateInfo(int Index)
    {
        // This returns early when the widgets are not yet bound, because RefreshPanel and
        // OnCloseSelect would touch them.
        if (this.m_RewardMoney == null)
        {
            return;
        }
        this.SelectIndex = Index;
        RefreshPanel();
        OnCloseSelect();
    }
    public void OnCloseSelect()
    {
        m_SelectPanel.SetActive(false);
        // Picker entries are destroyed on close and rebuilt on each open, so they always reflect
        // the current tier.
        NGUITools.DestroyChildren(m_SelectGrid.transform);
        m_SelectGrid.Reposition();
    }
    public void SelectBtnOnClick()
    {
        GameManager.gameManager.PlayerDataPool.IsOpenFesTouzi = true;
        NGUITools.DestroyChildren(m_SelectEff.transform);
        // The picker background is reset to 158 before the loop below shrinks it by 35 for each
        // Type 3 tier the player has already passed. For example, three such tiers leave it at 158
        // - 105 = 53.
        m_SelectBg.gameObject.GetComponent<UIWidget>().height = 158;
        int Missions = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.eMission_InvestType);
        // When the stored tier is 24 the picker is not opened. The effect is still removed and the
        // height still reset.
        if (Missions == 24)
        {
            return;
        }
        NGUITools.DestroyChildren(m_SelectGrid.transform);
        m_SelectGrid.Reposition();
        // The table is copied into a list so that the loop can index it, and the entries keep the
        // dictionary's enumeration order.
        Dictionary<int, Tab_YuanBaoInvestType>.Enumerator iter = DataInstance<Tab_YuanBaoInvestType>.Instance.GetData().GetEnumerator();
        List<Tab_YuanBaoInvestType> List = new List<Tab_YuanBaoInvestType>();
        while (iter.MoveNext())
        {
            List.Add(iter.Current.Value);
        }
        if (List.Count > 0)
        {
            for (int i = 0; i < List.Count; i++)
            {
                // Only Type 3 tiers whose ID is at or above the current tier become selectable
                // entries. An ID of 0 (no tier held) therefore lists every Type 3 tier.
                if (List[i].ID >= Missions)
                {
                    if (List[i].Type == 3)
                    {
                        GameObject go = NGUITools.AddChild(m_SelectGrid.gameObject, m_SelectTypeObj);
                        CheckAndAddComp<YuanBaoSelectTag>(go).InitItem(List[i], List[i].ID);
                        m_SelectGrid.Reposition();
                    }
                }
                else
                {
                    if (List[i].Type == 3)
                        m_SelectBg.gameObject.GetComponent<UIWidget>().height = m_SelectBg.gameObject.GetComponent<UIWidget>().height - 35;
                }
            }
        }
        m_SelectPanel.SetActive(true);
    }
    public void CountDown()
    {
        // Multiplying by 10000 turns a millisecond count into the 100-nanosecond ticks that the
        // DateTime constructor expects.
        DateTime StartTime = new DateTime(ServerTimeHelper.CurServerTime * 10000);
        ServerConfig m_ServerCfg = GameManager.gameManager.ServerCfg;
        // Before the start time plus two days the label counts down to that moment; after it, the
        // label counts down to FesInvestEndTime.
        if (m_ServerCfg.FesInvestStartTime.AddDays(2) > StartTime)
        {
            TimeSpan timeinterval = m_ServerCfg.FesInvestStartTime.AddDays(2) - StartTime;
            m_TimeInfo.text = StrDictionary.GetClientDictionaryString("#{134404}", timeinterval.Days, timeinterval.Hours, timeinterval.Minutes, timeinterval.Seconds);
        }
        else
        {
            TimeSpan timeInterval = m_ServerCfg.FesInvestEndTime - StartTime;
            m_TimeInfo.text = StrDictionary.GetClientDictionaryString("#{134405}", timeInterval.Days, timeInterval.Hours, timeInterval.Minutes, timeInterval.Seconds);
        }
    }
    public void RefreshPanel()
    {
        InitInfo();
        InitBtn();
    }
    public void InitInfo()
    {
        int IDIndex = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.eMission_InvestType);
        // InvestType is the tier already held, while SelectType is the tier shown. Only the shown
        // tier must be Type 3 for the labels to update.
        Tab_YuanBaoInvestType InvestType = DataInstance<Tab_YuanBaoInvestType>.Instance.GetDataById(IDIndex);
        Tab_YuanBaoInvestType SelectType = DataInstance<Tab_YuanBaoInvestType>.Instance.GetDataById(SelectIndex);

        if (SelectType.Type != 3)
        {
            return;
        }

        m_Cost.text = SelectType.MoneyConsum.ToString();
        DateTime NowTime = new DateTime(ServerTimeHelper.CurServerTime * 10000);
        ServerConfig m_ServerCfg = GameManager.gameManager.ServerCfg;
        // While still before the start time plus two days, the reward label shows 0.
        if (m_ServerCfg.FesInvestStartTime.AddDays(2) > NowTime)
        {
            /////////////////////////////////返率
            m_RewardMoney.text = "0";
        }
        else
        {
            // The whole days elapsed since the start time plus two days pick the reward row keyed
            // as tier * 100 + day. For example, tier 25 at 3.6 days gives Day 3 and key 2503. When
            // no such row exists, the label is left as it was.
            int Day = (int)(NowTime - m_ServerCfg.FesInvestStartTime.AddDays(2)).TotalDays;
            Tab_YuanBaoInvest TempType = DataInstance<Tab_YuanBaoInvest>.Instance.GetDataById(IDIndex * 100 + Day);
            if (TempType != null)
            {
                m_RewardMoney.text = TempType.MoneyNum.ToString();
            }
        }
        if (InvestType != null)
        {
            // The info text gets the held tier's cost and two dates: the start time plus two days
            // and the end time minus one day. With no held tier the cost passed is 0.
            m_Info.text = StrDictionary.GetClientDictionaryString("#{134400}", InvestType.MoneyConsum, m_ServerCfg.FesInvestStartTime.AddDays(2).Month, m_ServerCfg.FesInvestStartTime.AddDays(2).Day, m_ServerCfg.FesInvestEndTime.AddDays(-1).Month, m_ServerCfg.FesInvestEndTime.AddDays(-1).Day);
        }
        else
        {
            m_Info.text = StrDictionary.GetClientDictionaryString("#{134400}", 0, m_ServerCfg.FesInvestStartTime.AddDays(2).Month, m_ServerCfg.FesInvestStartTime.AddDays(2).Day, m_ServerCfg.FesInvestEndTime.AddDays(-1).Month, m_ServerCfg.FesInvestEndTime.AddDays(-1).Day);
        }

    }
    public void InitBtn()
    {
        if (m_BuyBtn == null)
        {
            return;
        }
        // All four state buttons are hidden first, and each branch below shows exactly one of
        // them.
        m_BuyBtn.SetActive(false);
        m_NoRecharge.SetActive(false);
        m_YiDuiHuan.SetActive(false);
        m_YiLingQuBtn.SetActive(false);
        DateTime NowTime = new DateTime(ServerTimeHelper.CurServerTime * 10000);

        ServerConfig m_ServerCfg = GameManager.gameManager.ServerCfg;
        int InvestType = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.eMission_InvestType);
        // A FesInvestRet value of 1 overrides every time phase and shows only m_YiLingQuBtn.
        if (GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.eMission_FesInvestRet) == 1)
        {
            m_YiLingQuBtn.SetActive(true);
        }
        else
            if (m_ServerCfg.FesInvestStartTime.AddDays(2) > NowTime)
            {
                // Before the start time plus two days, buying is offered for any tier above the
                // held one, including a first purchase from 0.
                if (SelectIndex > InvestType)
                {
                    m_BuyBtn.SetActive(true);
                }
                else
                {
                    m_NoRecharge.SetActive(true);
                }
            }
            else if (m_ServerCfg.FesInvestEndTime.AddDays(-1) > NowTime)
            {
                // Between the start time plus two days and the end time minus one day, only a
                // player who already holds a tier may buy a higher one. A player holding none sees
                // m_NoRecharge.
                if (SelectIndex > InvestType && InvestType != 0)
                {
                    m_BuyBtn.SetActive(true);
                }
                else
                {
                    if (InvestType == 0)
                    {
                        m_NoRecharge.SetActive(true);
                    }
                    else
                    {
                        m_YiDuiHuan.SetActive(true);
                        m_EffReCharge.SetActive(false);
                    }
                }
            }
            else
            {
                // From the end time minus one day onward, buying a higher tier is offered again.
                // When it is not offered, the held-tier state shows with its effect on.
                if (SelectIndex > InvestType)
                {
                    m_BuyBtn.SetActive(true);
                }
                else
                {
                    if (InvestType != 0)
                    {
                        m_YiDuiHuan.SetActive(true);
                        m_EffReCharge.SetActive(true);
                    }
                    else
                    {
                        m_NoRecharge.SetActive(true);
                    }
                }
            }
    }
    public void OnClickBuyBtn()
    {
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_TimeLimitActivity_Ask pdata = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_TimeLimitActivity_Ask();
        // The Buy button sends ReqType 1 for activity 22 without a SelectIndex, unlike the
        // confirmed purchase in OnClickGetInvest.
        pdata.TimeLimitActivityId = 22;
        pdata.ReqType = 1;
        NetworkSystem.Instance.SendMessage(pdata);
    }
    public void OnClickHelp()
    {
        // The help text's literal backslash-n sequences are turned into real line breaks before
        // display.
        HelpTipsUI.OpenWaitBox(StrDictionary.GetClientDictionaryString("#{134402}").Replace("\\n", "\n"), StrDictionary.GetClientDictionaryString("#{134401}"));
    }
    public void OnClickAddInvest()
    {
        int InvestType = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.eMission_InvestType);
        Tab_YuanBaoInvestType CurrType = DataInstance<Tab_YuanBaoInvestType>.Instance.GetDataById(InvestType);
        // num is the cost already paid for the held tier, or 0 when no tier is held. The
        // confirmation shows the full cost for a first purchase, or otherwise the paid amount and
        // the difference. For example, a held cost of 1000 and a selected cost of 3000 give 1000
        // and 2000.
        int num = 0;
        if (CurrType != null)
        {
            num = CurrType.MoneyConsum;
        }
        Tab_YuanBaoInvestType SelectType = DataInstance<Tab_YuanBaoInvestType>.Instance.GetDataById(SelectIndex);
        if (SelectType == null)
        {
            return;
        }
        if (CurrType == null)
        {
            MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{134406}", SelectType.MoneyConsum),
                 (string)null, OnClickGetInvest, (MessageBoxLogic.OnCancelClickParam)null, (object)null, (object)null,
                 NGUIText.Alignment.Center, -1, -1, StrDictionary.GetClientDictionaryString("#{1663016}"), StrDictionary.GetClientDictionaryString("#{1663017}"));

            GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        }
        else
        {
            MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{134403}", num, SelectType.MoneyConsum - num),
                 (string)null, OnClickGetInvest, (MessageBoxLogic.OnCancelClickParam)null, (object)null, (object)null,
                 NGUIText.Alignment.Center, -1, -1, StrDictionary.GetClientDictionaryString("#{1663016}"), StrDictionary.GetClientDictionaryString("#{1663017}"));
            GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        }

    }
    public void OnClickGetInvest(object param)
    {
        // The balance and costs are read again at confirmation time rather than reused from the
        // dialog. Only the difference from the held tier is charged.
        int IgotMoney = GameManager.gameManager.PlayerDataPool.Money.GetMoney_YuanBao();
        Tab_YuanBaoInvestType SelectType = DataInstance<Tab_YuanBaoInvestType>.Instance.GetDataById(SelectIndex);
        int InvestType = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.eMission_InvestType);
        Tab_YuanBaoInvestType CurrType = DataInstance<Tab_YuanBaoInvestType>.Instance.GetDataById(InvestType);
        if (SelectType == null)
        {
            return;
        }
        int num = 0;
        if (CurrType != null)
        {
            num = CurrType.MoneyConsum;
        }

        if (IgotMoney < SelectType.MoneyConsum - num)
        {
            // When the balance is short of the difference, UI 281 opens and no request is sent.
            UIManager.ShowUI(281);
            return;
        }
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_TimeLimitActivity_Ask pdata = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_TimeLimitActivity_Ask();
        pdata.TimeLimitActivityId = 22;
        pdata.SelectIndex = SelectIndex;
        pdata.ReqType = 2;
        NetworkSystem.Instance.SendMessage(pdata);
    }
}
