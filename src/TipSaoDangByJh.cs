/*
 * Runs a mop-up confirmation popup. It shows how many cost items the next mop-up needs against how
 * many the backpack holds. It also lets the player add up to six extra counts, paid first with
 * score at 400 per count, then with YuanBao money at 40 per count. Awake binds the widgets and
 * buttons from an AttributeList and registers two events. The popup-open event supplies the
 * copy-scene and activity rows to InitMopUpNeedUI, and mission changes recompute the item counts
 * through UpdateCostItem. The add, subtract and tick buttons change HuangJingBossNum and refresh
 * the costs, and the OK button sends the mop-up request with that count.
 */
using Games;
using Games.Item;
using Shark;
using System;
using ixlavo.hotfix;
using UnityEngine;

public class TipSaoDangByJh : ComponentBase
{
    private UIItemCtrl m_CostItem;
    private UILabel m_CurLabel;
    private UILabel m_NeedLabel;
    private GameObject m_Gou;

    /// <summary>
    /// Extra counts chosen, from 0 to TotalBossNum; reset to 0 whenever the tick is cleared.
    /// </summary>
    private int HuangJingBossNum = 0;
    /// <summary>
    /// Tick state; the subtract button and direct increments only act while it is set.
    /// </summary>
    private bool m_GouXuan = false;
    private Tab_ActivityBase m_Data;
    private Tab_CopySceneLimit m_CopySceneData;
    /// <summary>
    /// Set by the item-count check; OK refuses with a tip while it is false.
    /// </summary>
    private bool m_bCanMopUp;
    //是否有足够钱吧
    private bool m_bMoney;
    private UILabel m_BossNum;
    private UILabel m_CostNum;
    private UILabel m_ScoreNum;
    /// <summary>
    /// Ceiling for HuangJingBossNum; it and the per-count prices below are set in Awake.
    /// </summary>
    private int TotalBossNum;
    private int BossConst;
    private int ScoreCost;
    private AttributeList m_attrlist;
    void OnEnable()
    {
        // The popup-open event must arrive before OK is pressed, because it is what sets
        // m_CopySceneData and m_Data.
        CEventManager.Instance.RegisterEvent<Tab_CopySceneLimit, Tab_ActivityBase>(EEventType.EEvent_Check_MopUp_Popup_UI, InitMopUpNeedUI);
        CEventManager.Instance.RegisterEvent(EEventType.EEvent_MissionChange, UpdateCostItem);
    }

    void OnDisable()
    {
        CEventManager.Instance.UnRegisterEvent<Tab_CopySceneLimit, Tab_ActivityBase>(EEventType.EEvent_Check_MopUp_Popup_UI, InitMopUpNeedUI);
        CEventManager.Instance.UnRegisterEvent(EEventType.EEvent_MissionChange, UpdateCostItem);
    }

    public override void Awake()
    {
        InitBind();
        InitClick();
        HuangJingBossNum = 0;
        m_GouXuan = false;
        m_bCanMopUp = true;
        m_bMoney = true;
        TotalBossNum = 6;
        BossConst = 40;
        ScoreCost = 400;
        // Registers the event handlers; Dispose calls OnDisable to remove them.
        OnEnable();
    }

    public override void Dispose()
    {
        // Removes the click handler that InitBind added to the cost item before the references are
        // dropped.
        Utils.RemoveButtonOnClickEnvent(m_CostItem.rootTransform.GetComponent<UIButton>());
        OnDisable();
        m_CostItem = null;
        m_CurLabel = null;
        m_NeedLabel = null;
        m_Gou = null;
        m_Data = null;
        m_CopySceneData = null;
        m_BossNum = null;
        m_CostNum = null;
        m_ScoreNum = null;
        m_attrlist = null;
    }

    void InitClick()
    {
        // Button order in the AttributeList is fixed: 0 and 2 close, 1 confirm, 3 add, 4 subtract,
        // 5 tick.
        UIEventListener.Get(m_attrlist.m_lstUIButton[0].gameObject).onClick = CloseUIBtnOnClick;
        UIEventListener.Get(m_attrlist.m_lstUIButton[1].gameObject).onClick = OKBtnOnClick;
        UIEventListener.Get(m_attrlist.m_lstUIButton[2].gameObject).onClick = CloseUIBtnOnClick;

        UIEventListener.Get(m_attrlist.m_lstUIButton[3].gameObject).onClick = AddBossBtn;
        UIEventListener.Get(m_attrlist.m_lstUIButton[4].gameObject).onClick = SubBossBtn;
        UIEventListener.Get(m_attrlist.m_lstUIButton[5].gameObject).onClick = CheckAddBtn;

    }
    void InitBind()
    {
        m_attrlist = rootTransform.GetComponent<AttributeList>();
        // Object order is fixed: 0 cost item, 1 owned-count label, 2 needed-count label, 3 tick
        // mark, 4 count label, 5 money-cost label, 6 score-cost label.
        m_CostItem = CheckAndAddComp<UIItemCtrl>(m_attrlist.m_lstGameObj[0]);
        // Clicking the cost item forwards to the item control's own handler.
        m_CostItem.rootTransform.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_CostItem.BtnOnClick));
        m_CurLabel = m_attrlist.m_lstGameObj[1].GetComponent<UILabel>();
        m_NeedLabel = m_attrlist.m_lstGameObj[2].GetComponent<UILabel>();
        m_Gou = m_attrlist.m_lstGameObj[3];


        m_BossNum = m_attrlist.m_lstGameObj[4].GetComponent<UILabel>();
        m_CostNum = m_attrlist.m_lstGameObj[5].GetComponent<UILabel>();
        m_ScoreNum = m_attrlist.m_lstGameObj[6].GetComponent<UILabel>();
    }
    public void AddBossBtn(GameObject go)
    {


        // While unticked, add first ticks the box; CheckAddBtn2 then calls back here when the
        // count is 0, so the first press ends at a count of 1.
        if (m_GouXuan == false)
        {
            CheckAddBtn2();
            return;
        }

        // The count stops at TotalBossNum, which is 6.
        if (HuangJingBossNum >= TotalBossNum)
        {
            return;
        }

        HuangJingBossNum++;
        UpdateMoneyNum();
    }

    public void UpdateMoneyNum()
    {
        //剩余重置转换扫荡
        int leftNum = HuangJingBossNum;
        //钻够钱不
        int playermoney = GameManager.gameManager.PlayerDataPool.Money.GetMoney_YuanBao();
        //积分
        int jifenNum= GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_Iayer_Sore);
      
        
        m_BossNum.text = HuangJingBossNum.ToString();
        //-----计算造价-------
        int jifenorder = jifenNum / ScoreCost;
        if (leftNum <= jifenorder)
        {
            m_ScoreNum.text = (leftNum * ScoreCost).ToString();
            leftNum = 0;
        }
        else
        {
            m_ScoreNum.text = (jifenorder * ScoreCost).ToString();
            leftNum = leftNum - jifenorder;
        }
        m_CostNum.text = (leftNum * BossConst).ToString(); ;
        // Only the money part is checked against the player's YuanBao; the score part is already
        // capped by the score held.
        if (playermoney < leftNum * BossConst)
        {
            m_bMoney = false;

            return;
        }
       

        m_bMoney = true;


    }
    public void CheckAddBtn(GameObject go)
    {
        // The tick toggles between no extra counts and the maximum: clearing it zeroes the count,
        // and setting it with a count of 0 jumps to TotalBossNum.
        m_GouXuan = !m_GouXuan;
        m_Gou.SetActive(m_GouXuan);
        if (m_GouXuan == false)
        {
            HuangJingBossNum = 0;
            m_BossNum.text = HuangJingBossNum.ToString();
            UpdateMoneyNum();
            return;
        }

        if (HuangJingBossNum == 0)
        {
            HuangJingBossNum = TotalBossNum;
            UpdateMoneyNum();
        }

    }

    /// <summary>
    /// Same toggle as CheckAddBtn, but ticking with a count of 0 goes through AddBossBtn, which now
    /// sees the tick set and raises the count to 1.
    /// </summary>
    public void CheckAddBtn2()
    {
        m_GouXuan = !m_GouXuan;
        m_Gou.SetActive(m_GouXuan);
        if (m_GouXuan == false)
        {
            HuangJingBossNum = 0;
            m_BossNum.text = HuangJingBossNum.ToString();
            UpdateMoneyNum();
            return;
        }

        if (HuangJingBossNum == 0)
        {
            AddBossBtn(rootObj);
        }

    }


        public void SubBossBtn(GameObject go)
    {
        GameManager.gameManager.PlayerDataPool.Money.GetMoney_YuanBao();

        if (m_GouXuan == false)
        {
            return;
        }

        // The count never drops below 0; reaching 0 leaves the tick set.
        if (HuangJingBossNum <= 0)
        {
            return;
        }

        HuangJingBossNum--;

        UpdateMoneyNum();
    }

    void InitMopUpNeedUI(Tab_CopySceneLimit vCopySceneData, Tab_ActivityBase vData)
    {
        // Without a mop-up row for the activity, the popup keeps whatever data it showed before.
        Tab_MopUpBase table = DataInstance<Tab_MopUpBase>.Instance.GetDataById(vData.MopUpID);
        if (table == null)
        {
            return;
        }

        m_Data = vData;
        m_CopySceneData = vCopySceneData;

        CItem citem = new CItem();
        citem.ItemId = table.ItemID;
        m_CostItem.ChangeItem(citem);
        m_CostItem.m_ShowGetPath = true;

        // The mission value is read as a refresh stamp times 100 plus today's use count.
        int refreshTimes = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)m_Data.MopUpMDID);
        int curTime = TimeCheckHelp.CheckRefreshTime(refreshTimes, ERefreshType.ERT_Day);
        int num = 0;
        // A stamp that differs from the current one is treated as a new day, so the first entry
        // applies; otherwise the use count picks the entry. Example: with value 1203 and current
        // stamp 12 the need is CountMaxList[3], and with stamp 13 it is CountMaxList[0]. The use
        // count must stay within CountMaxList.
        if (refreshTimes / 100 != curTime)
        {
            num = table.CountMaxList[0];
            m_NeedLabel.text = num + "";
        }
        else
        {
            refreshTimes = refreshTimes % 100;
            num = table.CountMaxList[refreshTimes];
            m_NeedLabel.text = num + "";
        }

        int numHave = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(table.ItemID);
        // Fewer owned items than needed blocks OK and recolours the owned-count label.
        if (numHave < num)
        {
            m_bCanMopUp = false;
            m_CurLabel.color = "c51c3c".GetColorByString();
        }
        else
        {
            m_bCanMopUp = true;
            m_CurLabel.color = "ffffff".GetColorByString();
        }

        m_CurLabel.text = numHave.ToString();
    }

    public void CloseUIBtnOnClick(GameObject go)
    {
        UIManager.CloseUI(EUIID.EUIID_TipSaodang);
        GameManager.gameManager.SoundManager.PlaySoundEffect(EUISoundId.EUISoundId_Commom_Close);
    }

    /// <summary>
    /// Repeats InitMopUpNeedUI's need-versus-owned check whenever missions change, so the labels
    /// and m_bCanMopUp follow item use; it does nothing before the popup has received its data.
    /// </summary>
    void UpdateCostItem()
    {
        if (m_Data != null)
        {
            Tab_MopUpBase table = DataInstance<Tab_MopUpBase>.Instance.GetDataById(m_Data.MopUpID);
            int refreshTimes = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)m_Data.MopUpMDID);
            int curTime = TimeCheckHelp.CheckRefreshTime(refreshTimes, ERefreshType.ERT_Day);
            int num = 0;
            if (refreshTimes / 100 != curTime)
            {
                num = table.CountMaxList[0];
                m_NeedLabel.text = num + "";
            }
            else
            {
                refreshTimes = refreshTimes % 100;
                num = table.CountMaxList[refreshTimes];
                m_NeedLabel.text = num + "";
            }

            int numHave = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(table.ItemID);
            if (numHave < num)
            {
                m_bCanMopUp = false;
                m_CurLabel.color = "c51c3c".GetColorByString();
            }
            else
            {
                m_bCanMopUp = true;
                m_CurLabel.color = "ffffff".GetColorByString();
            }

            m_CurLabel.text = numHave.ToString();
        }
    }

    public void OKBtnOnClick(GameObject go)
    {
        // Item shortage is checked before money, so its tip takes precedence.
        if (m_bCanMopUp == true)
        {
            if (m_bMoney == false)
            {
                MessageTipManager.ShowTips(3103);

                // Returns without closing, so the player can lower the extra count and retry.
                return;
            }
            GC_DispatchEventList.GC_SearchFriend_Ret.CG_MopUpCopyScene_Ask vCMopUpCopyScene = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_MopUpCopyScene_Ask();
            vCMopUpCopyScene.CopySceneId = m_CopySceneData.Id;
            //0——正常扫荡，1——重置扣道具类扫荡，2——重置扣钻类扫荡
            vCMopUpCopyScene.Type = 2;
            //附加扣的
            vCMopUpCopyScene.MoneyAdd = HuangJingBossNum;
            // The request carries the raw extra count; the score and money split shown in the
            // popup is not sent.
            NetworkSystem.Instance.SendMessage(vCMopUpCopyScene);
        }
        else
        {
            MessageTipManager.ShowTips(24012);
            return;
        }

        // The popup closes only after a request has been sent.
        UIManager.CloseUI(EUIID.EUIID_TipSaodang);
        GameManager.gameManager.SoundManager.PlaySoundEffect(EUISoundId.EUISoundId_Commom_Close);
    }
   
}
