/*
 * Lets the player choose how many times to reclaim a reward, shows the cost of that choice, and
 * sends the choice. Awake binds the widgets by list position, hooks up the buttons and slider, and
 * subscribes to enable and disable events that add or remove Init as the handler for
 * FindTwice_Init. Init stores the entry, the limits and the stage, then sets a dirty flag that
 * Update uses to redraw once. The add and sub buttons only change the count and set the flag,
 * while the slider recomputes the count and redraws at once. OnClickOK sends the stage, the entry
 * ID and the chosen count.
 */
using UnityEngine;
using System.Collections.Generic;

public class FindTwicePanel : ComponentBase 
{
    public UILabel m_TopLabel = null;
    public UILabel m_MoneyLabel = null;
    public UILabel m_Times = null;
    public UISlider m_ProgressBar = null;
    public UILabel m_VIPLabel = null;
    public GameObject m_CloseBtn = null;
    public GameObject m_SureBtn = null;
    public GameObject m_CancelBtn = null;
    public GameObject m_AddBtn = null;
    public GameObject m_SubBtn = null;
    private int nNowTimes;                                          //所选次数
    private int nMaxTimes;                                          //正常最大可找回次数
    private int VipMaxTime;                                         //会员消费会员最大次数
    private int nStage = 0;                                         //找回的类型
    private Shark.Tab_FindRewardClass vCurTab;                      //当前找回的项
    /// <summary>
    /// Dirty flag: Init, OnClickAdd and OnClickSub set it, and Update redraws and clears it, so the
    /// labels are rebuilt only after a change.
    /// </summary>
    private bool IsUpdate = false;
    private const string Green = "[007C14FF]";
    private const string Blue = "[0072FFFF]";
    private const string PuTong = "[43596BFF]";
    private const string Red = "[FF0A0AFF]";
    /// <summary>
    /// Upper limit of the selectable count: nMaxTimes, or nMaxTimes + VipMaxTime when nStage is 1;
    /// the add button, slider and progress mapping all use it.
    /// </summary>
    private int nMyTime;

    public override void Awake()
    {
        // The widgets are taken by index, so the attribute list must keep exactly this order of
        // ten entries; reordering it binds the wrong components.
        List<GameObject> widgets = GetAttrList().m_lstGameObj;
        m_TopLabel = widgets[0].GetComponent<UILabel>();
        m_MoneyLabel = widgets[1].GetComponent<UILabel>();
        m_Times = widgets[2].GetComponent<UILabel>();
        m_ProgressBar = widgets[3].GetComponent<UISlider>();
        m_VIPLabel = widgets[4].GetComponent<UILabel>();
        m_CloseBtn = widgets[5];
        m_SureBtn = widgets[6];
        m_CancelBtn = widgets[7];
        m_AddBtn = widgets[8];
        m_SubBtn = widgets[9];
        // The close and cancel buttons share one handler.
        UIEventListener.Get(m_CloseBtn).onClick = OnClikcCanel;
        UIEventListener.Get(m_SureBtn).onClick = OnClickOK;
        UIEventListener.Get(m_CancelBtn).onClick = OnClikcCanel;
        UIEventListener.Get(m_AddBtn).onClick = OnClickAdd;
        UIEventListener.Get(m_SubBtn).onClick = OnClickSub;
        m_ProgressBar.onChange.Add(new EventDelegate(OnClickSlider));
        // Runs the enable handler directly with the panel's own name, so Init is registered as
        // soon as the panel is created, without waiting for a FindTwiceEnable event.
        HandleOnEnable(this.rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.FindTwiceEnable, new MyEventHandler<string>(HandleOnEnable));
        CEventManager.Instance.RegisterEvent<string>(EEventType.FindTwiceDisable, new MyEventHandler<string>(HandleOnDisable));
    }

    public void HandleOnEnable(string vStr)
    {
        // Events carry an object name, and the method returns unless IsEqualObjName accepts it, so
        // only the matching panel reacts.
        if (!IsEqualObjName(vStr))
            return;
        CEventManager.Instance.RegisterEvent<Shark.Tab_FindRewardClass, int, int, int>(EEventType.FindTwice_Init, new MyEventHandler<Shark.Tab_FindRewardClass, int, int, int>(Init));
    }

    public void HandleOnDisable(string vStr)
    {
        if (!IsEqualObjName(vStr))
            return;
        CEventManager.Instance.UnRegisterEvent<Shark.Tab_FindRewardClass, int, int, int>(EEventType.FindTwice_Init, new MyEventHandler<Shark.Tab_FindRewardClass, int, int, int>(Init));
    }

    public override void Dispose()
    {
        // Removes the Init registration before dropping the enable and disable subscriptions
        // themselves.
        HandleOnDisable(this.rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.FindTwiceEnable, new MyEventHandler<string>(HandleOnEnable));
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.FindTwiceDisable, new MyEventHandler<string>(HandleOnDisable));
    }

    public void Init(Shark.Tab_FindRewardClass vTab , int Max ,int Stage , int nVipMax)
    {
        this.vCurTab = vTab;
        this.nMaxTimes = Max;
        this.nStage = Stage;
        this.VipMaxTime = nVipMax;
        // The selection starts at the full count. For example, Max 3 and nVipMax 2 give a starting
        // count of 5, and the slider gets 5 steps.
        nNowTimes = nMaxTimes + nVipMax;
        IsUpdate = true;
        m_ProgressBar.numberOfSteps = Max + nVipMax;
        Shark.Tab_FindRewardBase vTab2 = Shark.DataInstance<Shark.Tab_FindRewardBase>.Instance.GetDataById(vTab.BaseID);
        if (vTab2 != null)
        {
            // The heading that includes the member count is used only when all four hold: stage 1,
            // a VIP level above 0, an entry marked IsVIP, and a nonzero VipMaxTime. Otherwise the
            // heading shows only the normal count.
            if (nStage == 1 && GameManager.gameManager.PlayerDataPool.VipLvl > 0 && vTab2.IsVIP && VipMaxTime != 0)
                m_TopLabel.text = StrDictionary.GetClientDictionaryString("#{36011}", vTab2.Name, nMaxTimes, VipMaxTime);
            else
                m_TopLabel.text = StrDictionary.GetClientDictionaryString("#{36012}", vTab2.Name, nMaxTimes);
        }

        nMyTime = nMaxTimes;
        if (nStage == 1)
            nMyTime = nMaxTimes + VipMaxTime;
    }


    public override void Update()
    {
        if (IsUpdate)
        {
            // Maps a count of 1..nMyTime onto a slider value of 0..1. For example, nMyTime 5 and
            // nNowTimes 3 give 2/4 = 0.5.
            m_ProgressBar.value = (float)(nNowTimes - 1) / (float)(nMyTime - 1);
            m_Times.text = nNowTimes.ToString();

            if (nStage == 1)
            {
                Shark.Tab_FindRewardBase vTab = Shark.DataInstance<Shark.Tab_FindRewardBase>.Instance.GetDataById(vCurTab.BaseID);
                int bandYuanBao = GameManager.gameManager.PlayerDataPool.Money.GetMoney_BindYuanBao();
                int YuanBao = GameManager.gameManager.PlayerDataPool.Money.GetMoney_YuanBao();
                // For example, nMaxTimes 3 and nNowTimes 5 give i = 2 extra member-only times.
                int i = nNowTimes - nMaxTimes;  //会员找回的次数
                int TotalVip = 0;               //会员找回的钱
                if (i > 0)
                {
                    // The per-time member price is reached through three lookups: the entry's
                    // first activity ID, that activity's copy scene limit, and its BuyCostID
                    // record, whose first CountMaxList value is the price. If any lookup returns
                    // null, TotalVip stays 0. With a price of 20 and i = 2, TotalVip is 40.
                    Shark.Tab_ActivityBase vActiv = Shark.DataInstance<Shark.Tab_ActivityBase>.Instance.GetDataById(vTab.ActicityBaseIDList[0]);
                    if (vActiv != null)
                    {
                        Shark.Tab_CopySceneLimit vTab2 = Shark.DataInstance<Shark.Tab_CopySceneLimit>.Instance.GetDataById(vActiv.CopySceneID);
                        if (vTab2 != null)
                        {
                            Shark.Tab_MopUpBase vTab3 = Shark.DataInstance<Shark.Tab_MopUpBase>.Instance.GetDataById(vTab2.BuyCostID);
                            if (vTab3 != null)
                                TotalVip = i * vTab3.CountMaxList[0];
                        }
                    }
                }
                string str = Green;
                // Bound and unbound currency are added together and compared with the total cost.
                // For example, HighCost 10 × 5 + 40 = 90, so a combined balance of 89 turns the
                // amount red.
                if (bandYuanBao + YuanBao < vTab.HighCost * nNowTimes + TotalVip)
                    str = Red;

                m_MoneyLabel.text = StrDictionary.GetClientDictionaryString("#{36015}", str, (vTab.HighCost * nNowTimes + TotalVip).ToString());
                if (TotalVip != 0)
                {
                    m_VIPLabel.gameObject.SetActive(true);
                    // TotalVip / i recovers the per-time member price for the breakdown text, and
                    // i is above 0 whenever TotalVip is nonzero.
                    m_VIPLabel.text = StrDictionary.GetClientDictionaryString("#{36017}", vTab.HighCost, nNowTimes, TotalVip / i, i);
                }
                else
                {
                    m_VIPLabel.gameObject.SetActive(true);
                    m_VIPLabel.text = StrDictionary.GetClientDictionaryString("#{36018}", vTab.HighCost, nNowTimes);
                }
            }
            else
            {
                // For any stage other than 1, only bound money is checked, against LowCost ×
                // count, and no member surcharge applies. The breakdown label ends up active here
                // as well.
                m_VIPLabel.gameObject.SetActive(false);
                Shark.Tab_FindRewardBase vTab = Shark.DataInstance<Shark.Tab_FindRewardBase>.Instance.GetDataById(vCurTab.BaseID);
                int money = GameManager.gameManager.PlayerDataPool.Money.GetMoney_BindMoney();
                string str = Green;
                if (money < vTab.LowCost * nNowTimes)
                    str = Red;
                m_VIPLabel.gameObject.SetActive(true);
                m_VIPLabel.text = StrDictionary.GetClientDictionaryString("#{36019}", vTab.LowCost, nNowTimes);      
                m_MoneyLabel.text = StrDictionary.GetClientDictionaryString("#{36016}",str, (vTab.LowCost * nNowTimes).ToString());
            }

            // Cleared after drawing so the next redraw waits for another change.
            IsUpdate = false;
        }
    }

    public void OnClickAdd(GameObject m_Go)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22021);
        // The count cannot go above nMyTime. At the limit, the sound still plays but nothing
        // changes.
        if (nNowTimes < nMyTime)
        {
            nNowTimes++;
            IsUpdate = true;
        }
    }

    public void OnClickSlider()
    {
        if (m_ProgressBar != null)
        {
            // With only two choices, the slider is forced to one of its ends: values of 0.5 and
            // above snap to 1, lower values snap to 0.
            if (nMyTime == 2)
            {
                if (m_ProgressBar.value >= 0.5f && m_ProgressBar.value != 1)
                {
                    m_ProgressBar.value = 1;
                }
                if (m_ProgressBar.value < 0.5f && m_ProgressBar.value != 0)
                {
                    m_ProgressBar.value = 0;
                }
            }
            // The inverse of Update's mapping. For example, a value of 0.5 with nMyTime 5 gives
            // round(2) + 1 = 3. The result is then clamped to 1..nMyTime.
            int selectedTimes = Mathf.RoundToInt(m_ProgressBar.value * (nMyTime - 1)) + 1;
            if (selectedTimes < 1)
                selectedTimes = 1;
            if (selectedTimes > nMyTime)
                selectedTimes = nMyTime;
            nNowTimes = selectedTimes;
            m_Times.text = nNowTimes.ToString();


            // Repeats Update's cost rendering right away instead of setting IsUpdate, so any
            // change to the cost rules must be made in both places.
            if (nStage == 1)
            {
                Shark.Tab_FindRewardBase vTab = Shark.DataInstance<Shark.Tab_FindRewardBase>.Instance.GetDataById(vCurTab.BaseID);
                int bandYuanBao = GameManager.gameManager.PlayerDataPool.Money.GetMoney_BindYuanBao();
                int YuanBao = GameManager.gameManager.PlayerDataPool.Money.GetMoney_YuanBao();
                int i = nNowTimes - nMaxTimes;  //会员找回的次数
                int TotalVip = 0;               //会员找回的钱
                if (i > 0)
                {
                    Shark.Tab_ActivityBase vActiv = Shark.DataInstance<Shark.Tab_ActivityBase>.Instance.GetDataById(vTab.ActicityBaseIDList[0]);
                    if (vActiv != null)
                    {
                        Shark.Tab_CopySceneLimit vTab2 = Shark.DataInstance<Shark.Tab_CopySceneLimit>.Instance.GetDataById(vActiv.CopySceneID);
                        if (vTab2 != null)
                        {
                            Shark.Tab_MopUpBase vTab3 = Shark.DataInstance<Shark.Tab_MopUpBase>.Instance.GetDataById(vTab2.BuyCostID);
                            if (vTab3 != null)
                                TotalVip = i * vTab3.CountMaxList[0];
                        }
                    }
                }
                string str = Green;
                if (bandYuanBao + YuanBao < vTab.HighCost * nNowTimes + TotalVip)
                    str = Red;

                m_MoneyLabel.text = StrDictionary.GetClientDictionaryString("#{36015}", str, (vTab.HighCost * nNowTimes + TotalVip).ToString());
                if (TotalVip != 0)
                {
                    m_VIPLabel.gameObject.SetActive(true);
                    m_VIPLabel.text = StrDictionary.GetClientDictionaryString("#{36017}", vTab.HighCost, nNowTimes, TotalVip / i, i);
                }
                else
                {
                    m_VIPLabel.gameObject.SetActive(true);
                    m_VIPLabel.text = StrDictionary.GetClientDictionaryString("#{36018}", vTab.HighCost, nNowTimes);
                }
            }
            else
            {
                Shark.Tab_FindRewardBase vTab = Shark.DataInstance<Shark.Tab_FindRewardBase>.Instance.GetDataById(vCurTab.BaseID);
                int money = GameManager.gameManager.PlayerDataPool.Money.GetMoney_BindMoney();
                string str = Green;
                if (money < vTab.LowCost * nNowTimes)
                    str = Red;
                m_VIPLabel.gameObject.SetActive(true);
                m_VIPLabel.text = StrDictionary.GetClientDictionaryString("#{36019}", vTab.LowCost, nNowTimes);      
                m_MoneyLabel.text = StrDictionary.GetClientDictionaryString("#{36016}", str, (vTab.LowCost * nNowTimes).ToString());
            }
        }

    }

    public void OnClickSub(GameObject m_Go)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22021);
        // The count cannot go below 1.
        if (nNowTimes > 1)
        {
            nNowTimes--;
            IsUpdate = true;
        }
    }

    public void OnClikcCanel(GameObject m_Go)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        // Both the close and cancel buttons end here, and nothing is sent to the server.
        UIManager.CloseUI(214);
    }

    public void OnClickOK(GameObject m_Go)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);

        // The request carries the stage, the entry ID and the chosen count. The panel is not
        // closed here, and no balance check is made before sending.
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_RewardType vMsg = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_RewardType();
        vMsg.Type = 11;
        vMsg.nParam1 = nStage;      //找回类型！
        vMsg.nParam2 = vCurTab.ID;   //找回项
        vMsg.nParam3 = nNowTimes;   //找回项次数
        Shark.NetworkSystem.Instance.SendMessage(vMsg);
    }
}
