/*
 * Drives a wish panel with two kinds of wish, exp and money, each limited per day by a VIP-level
 * allowance. Awake binds widgets by index, draws the panel with UpdateWish and subscribes
 * UpdateWish to WISH_CHG; Dispose undoes the subscription and the button handlers. UpdateWish and
 * both click handlers decode the same packed mission value, where value / 1000 is a time and value
 * % 1000 is the wish count. They then index the table cost lists by that count. Each frame, Update
 * calls WishCountDown to show the free money-wish timer or, once it runs out, the ready state.
 */
using System.Collections.Generic;
using UnityEngine;
using Shark;
using System;
using ixlavo.hotfix;

public class Wish : ComponentBase
{
    // Label

    UILabel m_WishMoneyLabel;
    UILabel m_WishExpLabel;
    UILabel m_ExpWishCostLabel;
    UILabel m_MoneyWishCostLabel;
    UILabel m_ExpWishCountLabel;
    UILabel m_MoneyWishCountLabel;
    UILabel m_MoneyWishFreeLabel;
    UILabel m_NextVipTipsExp;
    UILabel m_NextVipTipsMoney;
    UILabel m_WishLabel;

    //panle

    GameObject m_LeftCostPanel;
    GameObject m_Tips;
    GameObject m_ExpBtn;
    GameObject m_MoneyBtn;
    GameObject m_ExpCostPanel;
    GameObject m_MoneyCostPanel;

    // Effect

    GameObject m_RightEffect;
    GameObject m_LeftEffect;
    GameObject m_FreeEff;

    // MdID

    int ExpMdId;
    int MoneyMdId;

    /// <summary>
    /// Set once the free-wish ready effect has been created, so WishCountDown creates it once until
    /// InitVariables or Dispose clears the flag.
    /// </summary>
    bool NoFree;
    
    // Effect

    List<string> effectList = new List<string>();

    void InitVariables()
    {
        // MdID

        ExpMdId = (int)EMissionDataId.EMD_WISHE_COUNT;
        MoneyMdId = (int)EMissionDataId.EMD_WISHM_COUNT2;

        NoFree = false;
    }

    public override void Awake()
    {
        // Ids must be set and widgets bound before UpdateWish runs, or it returns early on a null
        // m_LeftCostPanel.
        InitVariables();

        InitInspector();

        UpdateWish();

        // OnEnable is called directly so the WISH_CHG handler is registered as soon as the panel
        // is created.
        OnEnable();
    }

    void OnEnable()
    {
        CEventManager.Instance.RegisterEvent(EEventType.WISH_CHG, UpdateWish);
    }

    void OnDisable()
    {
        CEventManager.Instance.UnRegisterEvent(EEventType.WISH_CHG, UpdateWish);
        DeleteEffectByGroupName();
    }

    public override void Dispose()
    {
        // Unregisters the event and removes tracked effects before the widget references are
        // dropped.
        OnDisable();

        AttributeList a = rootObj.GetComponent<AttributeList>();

        // Three buttons, matching the three handlers added in InitInspector: close, exp wish and
        // money wish.
        for(int i = 0; i < 3; i++)
        {
            Utils.RemoveButtonOnClickEnvent(a.m_lstUIButton[i]);
        }

        m_WishMoneyLabel = null;
        m_WishExpLabel = null;
        m_ExpWishCostLabel = null;
        m_MoneyWishCostLabel = null;
        m_ExpWishCountLabel = null;
        m_MoneyWishCountLabel = null;
        m_MoneyWishFreeLabel = null;
        m_NextVipTipsExp = null;
        m_NextVipTipsMoney = null;
        m_WishLabel = null;
        m_LeftCostPanel = null;
        m_Tips = null;
        m_ExpBtn = null;
        m_MoneyBtn = null;
        m_ExpCostPanel = null;
        m_MoneyCostPanel = null;
        m_RightEffect = null;
        m_LeftEffect = null;
        m_FreeEff = null;

        ExpMdId = -1;
        MoneyMdId = -1;
        NoFree = false;
    }


    void InitInspector()
    {
        AttributeList inspector = rootTransform.GetComponent<AttributeList>();
        List<GameObject> goLst = inspector.m_lstGameObj;

        // Indices are positional in the prefab's AttributeList, so reordering that list changes
        // which widget each field receives.
        m_LeftCostPanel = goLst[0];
        m_Tips = goLst[1];
        m_ExpBtn = goLst[2];
        m_MoneyBtn = goLst[3];
        m_ExpCostPanel = goLst[4];
        m_MoneyCostPanel = goLst[5];
        m_RightEffect = goLst[6];
        m_LeftEffect = goLst[7];
        m_FreeEff = goLst[8];

        List<UILabel> lableLst = inspector.m_lstLabel;

        m_WishMoneyLabel = lableLst[0];
        m_WishExpLabel = lableLst[1];
        m_ExpWishCostLabel= lableLst[2];
        m_MoneyWishCostLabel = lableLst[3];
        m_ExpWishCountLabel= lableLst[4];
        m_MoneyWishCountLabel = lableLst[5];
        m_MoneyWishFreeLabel = lableLst[6];
        m_NextVipTipsExp = lableLst[7];
        m_NextVipTipsMoney = lableLst[8];
        m_WishLabel = lableLst[9];

        List<UIButton> btnLst = inspector.m_lstUIButton;
        btnLst[0].onClick.Add(new EventDelegate(OnClickCloseBtn));

        btnLst[1].onClick.Add(new EventDelegate(OnClickWishExp));

        btnLst[2].onClick.Add(new EventDelegate(OnClickWishMoney));

    }

    public void AddEffectByGroupName(string name)
    {
        // Duplicates are skipped, so repeated wishes add the group name only once.
        if (!effectList.Contains(name))
        {
            effectList.Add(name);
        }
    }

    public void DeleteEffectByGroupName()
    {
        for (int i = 0; i < effectList.Count; i++)
        {
            EffectManager.Instance.RemoveByGroupName(effectList[i]);
        }
        // Cleared after removal so a later disable finds nothing left to remove.
        effectList.Clear();
    }

    public override void Update()
    {
        WishCountDown();
    }

    public void WishCountDown()
    {
        // m_MoneyWishFreeLabel is null after Dispose, which stops this per-frame work.
        if (m_MoneyWishFreeLabel != null)
        {
            long startime = GameManager.gameManager.PlayerDataPool.NextFreeWishTick;

            // Zero or less means there is no free-wish timer, and the labels are left as they are.
            if (startime > 0)
            {
                DateTime sTime = new DateTime(startime);
                // Server time is in milliseconds; multiplying by TicksPerMillisecond puts it in
                // the DateTime tick units that NextFreeWishTick uses, so 1,000 ms becomes
                // 10,000,000 ticks.
                DateTime curtime = new DateTime(ServerTimeHelper.CurServerTime * TimeSpan.TicksPerMillisecond);

                if (curtime < sTime)
                {
                    TimeSpan ts = sTime - curtime;

                    m_WishLabel.text = StrDictionary.GetClientDictionaryString("#{1669288}");

                    // Passes the Hours, Minutes and Seconds parts of the remaining span; for
                    // example, 1 h 5 min 30 s gives 1, 5, 30.
                    m_MoneyWishFreeLabel.text = Utils.GetClientDictionaryString_WithNameSex("#{93116}", (ts.Hours), (ts.Minutes), (ts.Seconds));

                    // While the timer still runs, any ready effect under m_FreeEff is removed.
                    NGUITools.DestroyChildren(m_FreeEff.transform);

                }
                else
                {
                    m_MoneyWishFreeLabel.text = Utils.GetClientDictionaryString_WithNameSex("#{93117}");

                    // When the free wish is due, the cost panel is hidden and the tips are shown
                    // in its place; UpdateWish swaps them back only while no free time exists.
                    m_LeftCostPanel.SetActive(false);
                    m_Tips.gameObject.SetActive(true);

                    m_WishLabel.text = StrDictionary.GetClientDictionaryString("#{1669289}");
                    
                    if(!NoFree)
                    {
                        NoFree = true;

                        EffectManager.Instance.CreateEffect(
                "UIEffect/BG_UI_lingqu_tip_01",
                m_FreeEff, 0,
                "BG_UI_lingqu_01");
                    }
                }
            }
        }
    }

    public bool IshasFreeTime()
    {   
        // Refreshes the countdown labels first, so each check also updates the display.
        WishCountDown();

        long startime = GameManager.gameManager.PlayerDataPool.NextFreeWishTick;

        if (startime > 0)
        {
            DateTime sTime = new DateTime(startime);
            DateTime curtime = new DateTime(ServerTimeHelper.CurServerTime * TimeSpan.TicksPerMillisecond);

            // True once server time reaches the stored tick; a tick of zero or less gives false.
            if (curtime >= sTime)
            {
                return true;
            }
        }

        return false;
    }

    public void UpdateWish()
    {
        if (m_LeftCostPanel == null) return;

        // The button-update event fires even when the table rows below turn out to be missing.
        CEventManager.Instance.FireEvent(EEventType.WISH_BTN_UPDATA);

        if (!IshasFreeTime())
        {
            m_LeftCostPanel.SetActive(true);
            m_Tips.gameObject.SetActive(false);
        }
        
        int vipLevel = GameManager.gameManager.PlayerDataPool.VipLvl;

        int palyerLevel = GameManager.gameManager.PlayerDataPool.AttrData.Level;

        // The activity bonus row is keyed by player level; its EABP_WISH_EXP parameter is the exp
        // reward shown below.
        Tab_ActivityBonus abData = DataInstance<Tab_ActivityBonus>.Instance.GetDataById(palyerLevel);

        Tab_VIPLimit ExpWish_vl = DataInstance<Tab_VIPLimit>.Instance.GetDataById((int)(EVipMethodData.EVMD_WISH_A));
        Tab_VIPLimit MoneyWish_vl = DataInstance<Tab_VIPLimit>.Instance.GetDataById((int)(EVipMethodData.EVMD_WISH_B));

        // Wish base row 1 serves the exp wish and row 2 the money wish, in step with RetType 1 and
        // 2 in the click handlers.
        Tab_WishBase ExpWish_wb = DataInstance<Tab_WishBase>.Instance.GetDataById(1);
        Tab_WishBase MoneyWish_wb = DataInstance<Tab_WishBase>.Instance.GetDataById(2);

        // If any row is missing, the labels keep whatever the previous call wrote.
        if (ExpWish_vl == null || ExpWish_wb == null || MoneyWish_wb == null || MoneyWish_vl == null || abData == null)
        {
            return;
        }

        m_WishMoneyLabel.text = "[46FF3CFF]" + MoneyWish_wb.AwardMoney.ToString() + "[E3D589FF]" + StrDictionary.GetClientDictionaryString("#{1669290}");

        m_WishExpLabel.text = "[46FF3CFF]" + Utils.GetExpString(abData.ParamList[(int)EActivityBonusPara.EABP_WISH_EXP]) + "[E3D589FF]" + StrDictionary.GetClientDictionaryString("#{1672003}");

        int expwishmdid = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)ExpMdId);
        int moneywishmdid = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)MoneyMdId);

        // The packed value splits into time and count; for example, 17000003 gives time 17000 and
        // count 3.
        int exptime = expwishmdid / 1000;
        int moneytime = moneywishmdid / 1000;

        int expCheckDailyTime = TimeCheckHelp.CheckRefreshTime(exptime, ERefreshType.ERT_Daily);
        int expwishcount;
        int moneywishcount;

        int moneyCheckDailyTime = TimeCheckHelp.CheckRefreshTime(moneytime, ERefreshType.ERT_Daily);

        // If CheckRefreshTime returns the stored time unchanged, the count is taken as current.
        // Otherwise the count is 0, as if no wish had been made since the daily refresh.
        if (expCheckDailyTime == exptime)
        {
            expwishcount = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)ExpMdId) % 1000;

        }
        else
        {
            expwishcount = 0;
        }

        if (moneyCheckDailyTime == moneytime)
        {

            moneywishcount = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)MoneyMdId) % 1000;
        }
        else
        {

            moneywishcount = 0;
        }

        // VIPList is indexed by VIP level, so it needs an entry for every level a player can hold.
        int expnum = ExpWish_vl.VIPList[vipLevel];
        int moneynum = MoneyWish_vl.VIPList[vipLevel];

        // Remaining wishes; for example, a limit of 5 with 3 used leaves 2.
        int expwish_lave = expnum - expwishcount;
        int moneywish_lave = moneynum - moneywishcount;

        // With no exp wishes left, the cost panel hides, the button switches from its have sprite
        // to its no sprite, and the next-VIP tip appears.
        if (expwish_lave <= 0)
        {
            UpdateNextTips(true);

            m_ExpCostPanel.SetActive(false);

            m_ExpBtn.transform.Find("no").GetComponent<UISprite>().gameObject.SetActive(true);
            m_ExpBtn.transform.Find("have").GetComponent<UISprite>().gameObject.SetActive(false);

            m_NextVipTipsExp.gameObject.SetActive(true);

        }

        // The money wish stays available while a free wish is due, even with no paid wishes left.
        if (moneywish_lave <= 0 && !IshasFreeTime())
        {
            UpdateNextTips(false);

            m_MoneyCostPanel.SetActive(false);

            m_MoneyBtn.transform.Find("no").GetComponent<UISprite>().gameObject.SetActive(true);
            m_MoneyBtn.transform.Find("have").GetComponent<UISprite>().gameObject.SetActive(false);

            m_NextVipTipsMoney.gameObject.SetActive(true);
        }

        // Only exactly zero gets the extra colour prefix on the remaining number; the total keeps
        // the usual colour.
        if (expwish_lave == 0)
        {
            m_ExpWishCountLabel.text = "[FF0A0AFF]" + expwish_lave.ToString() + "[1851A6FF]" + "/" + expnum.ToString();
        }
        else
        {
            m_ExpWishCountLabel.text = "[1851A6FF]" + expwish_lave.ToString() + "/" + expnum.ToString();
        }

        if (moneywish_lave == 0)
        {
            m_MoneyWishCountLabel.text = "[FF0A0AFF]" + moneywish_lave.ToString()+"[1851A6FF]" + "/" + moneynum.ToString();
        }
        else
        {
            m_MoneyWishCountLabel.text = "[1851A6FF]" + moneywish_lave.ToString() + "/" + moneynum.ToString();
        }

        // ExpWish

        if (expwishcount < ExpWish_wb.ConsumMoneyList.Count)
        {
            // The cost is the entry at today's count, or the last entry once the count passes the
            // list. The colour changes when GetMoney_YuanBao is below it. With costs [10, 20, 50]
            // and count 5, the label shows 50.
            if (GameManager.gameManager.PlayerDataPool.Money.GetMoney_YuanBao() < ExpWish_wb.ConsumMoneyList[expwishcount])
            {
                m_ExpWishCostLabel.text = "[FF0A0AFF]"+ExpWish_wb.ConsumMoneyList[expwishcount].ToString();
            }
            else
            {
                m_ExpWishCostLabel.text = "[1851A6FF]"+ExpWish_wb.ConsumMoneyList[expwishcount].ToString();
            }
        }
        else
        {
            if (GameManager.gameManager.PlayerDataPool.Money.GetMoney_YuanBao() < ExpWish_wb.ConsumMoneyList[(ExpWish_wb.ConsumMoneyList.Count - 1)])
            {
                m_ExpWishCostLabel.text = "[FF0A0AFF]" + ExpWish_wb.ConsumMoneyList[(ExpWish_wb.ConsumMoneyList.Count - 1)].ToString();
            }
            else
            {
                m_ExpWishCostLabel.text = "[1851A6FF]" + ExpWish_wb.ConsumMoneyList[(ExpWish_wb.ConsumMoneyList.Count - 1)].ToString();
            }
           
        }

        // MoneyWish

        if (moneywishcount < MoneyWish_wb.ConsumMoneyList.Count)
        {
            // Same cost lookup, fallback and colouring as the exp wish, using the money wish list.
            if (GameManager.gameManager.PlayerDataPool.Money.GetMoney_YuanBao() < MoneyWish_wb.ConsumMoneyList[moneywishcount])
            {
                m_MoneyWishCostLabel.text = "[FF0A0AFF]" + MoneyWish_wb.ConsumMoneyList[moneywishcount].ToString();
            }
            else
            {
                m_MoneyWishCostLabel.text = "[1851A6FF]" + MoneyWish_wb.ConsumMoneyList[moneywishcount].ToString();
            }
        }
        else
        {
            if (GameManager.gameManager.PlayerDataPool.Money.GetMoney_YuanBao() < MoneyWish_wb.ConsumMoneyList[(MoneyWish_wb.ConsumMoneyList.Count - 1)])
            {
                m_MoneyWishCostLabel.text = "[FF0A0AFF]" + MoneyWish_wb.ConsumMoneyList[(MoneyWish_wb.ConsumMoneyList.Count - 1)].ToString();
            }
            else
            {
                m_MoneyWishCostLabel.text = "[1851A6FF]" + MoneyWish_wb.ConsumMoneyList[(MoneyWish_wb.ConsumMoneyList.Count - 1)].ToString();
            }
        }
    }

    public void UpdateNextTips(bool IsExp)
    {
        // Scans upward from the current VIP level for the first level with a larger allowance,
        // then passes that level and the extra count. For example, VIPList [1, 1, 2, 3] at level 1
        // gives level 2 and 1 more.
        if (IsExp)
        {
            Tab_VIPLimit expWish = DataInstance<Tab_VIPLimit>.Instance.GetDataById((int)(EVipMethodData.EVMD_WISH_A));

            int expvipLevel = GameManager.gameManager.PlayerDataPool.VipLvl;

            bool havefind = false;

            for (int i = expvipLevel; i < expWish.VIPList.Count; i++)
            {
                if (expWish.VIPList[i] > expWish.VIPList[expvipLevel])
                {
                    m_NextVipTipsExp.text = Utils.GetClientDictionaryString_WithNameSex("#{93114}", (i), (expWish.VIPList[i] - expWish.VIPList[expvipLevel]));

                    havefind = true;
                    break;
                }
            }

            // No later level has a larger allowance, so a different message is shown.
            if (!havefind)
            {
                m_NextVipTipsExp.text = Utils.GetClientDictionaryString_WithNameSex("#{93115}");
            }
        }
        else
        {
            Tab_VIPLimit moneyWish = DataInstance<Tab_VIPLimit>.Instance.GetDataById((int)(EVipMethodData.EVMD_WISH_B));

            int moneyvipLevel = GameManager.gameManager.PlayerDataPool.VipLvl;

            bool havefind = false;

            for (int i = moneyvipLevel; i < moneyWish.VIPList.Count; i++)
            {
                if (moneyWish.VIPList[i] > moneyWish.VIPList[moneyvipLevel])
                {
                    m_NextVipTipsMoney.text = Utils.GetClientDictionaryString_WithNameSex("#{93114}", (i), (moneyWish.VIPList[i] - moneyWish.VIPList[moneyvipLevel]));

                    havefind = true;
                    break;
                }
            }

            if (!havefind)
            {
                m_NextVipTipsMoney.text = Utils.GetClientDictionaryString_WithNameSex("#{93115}");
            }
        }
    }

    public void OnClickWishMoney()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22021, 1.0f);

        int vipLevel = GameManager.gameManager.PlayerDataPool.VipLvl;

        Tab_VIPLimit MoneyWish_vl = DataInstance<Tab_VIPLimit>.Instance.GetDataById((int)(EVipMethodData.EVMD_WISH_B));

        Tab_WishBase MoneyWish_wb = DataInstance<Tab_WishBase>.Instance.GetDataById(2);

        if (MoneyWish_vl == null || MoneyWish_wb == null)
        {
            return;
        }

        // Recomputes the count the same way UpdateWish does instead of reusing its result.
        int moneywishmdid = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)MoneyMdId);

        int moneytime = moneywishmdid / 1000;

        int moneyCheckDailyTime = TimeCheckHelp.CheckRefreshTime(moneytime, ERefreshType.ERT_Daily);
        int moneywishcount;

        if (moneyCheckDailyTime == moneytime)
        {
            moneywishcount = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)MoneyMdId) % 1000;
        }
        else
        {
            moneywishcount = 0;
        }

        // Remaining is computed before the clamp below, so the clamp only changes which cost entry
        // is checked.
        int moneywish_lave = MoneyWish_vl.VIPList[vipLevel] - moneywishcount;
        int curYuanBao = GameManager.gameManager.PlayerDataPool.Money.GetMoney_YuanBao();

        if (moneywishcount >= MoneyWish_wb.ConsumMoneyList.Count)
        {
            moneywishcount = MoneyWish_wb.ConsumMoneyList.Count - 1;
        }

        // A due free wish sends the request regardless of cost or remaining count; RetType 2 marks
        // the money wish.
        if ((curYuanBao >= MoneyWish_wb.ConsumMoneyList[moneywishcount] && moneywish_lave > 0) || IshasFreeTime())
        {
            // Effect
            SetLeftEffect();
            // Effect End

            GC_DispatchEventList.GC_SearchFriend_Ret.CG_Wish_Ask moneywish = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_Wish_Ask();
            moneywish.RetType = 2;

            NetworkSystem.Instance.SendMessage(moneywish);
        }
        else if(moneywish_lave <= 0)
        {
            // The checks run in order, so no wishes left takes precedence over too little
            // currency.
            MessageTipManager.ShowTips(90011);
        }
        else if (curYuanBao < MoneyWish_wb.ConsumMoneyList[moneywishcount])
        {
            MessageTipManager.ShowTips(93118);// 元宝不足
        }
    }

    public void OnClickCloseBtn()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22002, 1.0f);
        // Closes this panel through UIManager.
        UIManager.CloseUI((int)EUIINDEX.IT_Wish);
    }

    public void OnClickWishExp()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22021, 1.0f);

        int vipLevel = GameManager.gameManager.PlayerDataPool.VipLvl;

        Tab_VIPLimit ExpWish_vl = DataInstance<Tab_VIPLimit>.Instance.GetDataById((int)(EVipMethodData.EVMD_WISH_A));

        Tab_WishBase ExpWish_wb = DataInstance<Tab_WishBase>.Instance.GetDataById(1);

        // Read before the null check; the value is unused when a table row is missing.
        int expwishmdid = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)ExpMdId);
        

        if (ExpWish_vl == null || ExpWish_wb == null)
        {
            return;
        }

        int exptime = expwishmdid / 1000;
        

        int expCheckDailyTime = TimeCheckHelp.CheckRefreshTime(exptime, ERefreshType.ERT_Daily);
        int expwishcount;

        if (expCheckDailyTime == exptime)
        {
            expwishcount = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)ExpMdId) % 1000;
        }
        else
        {
            expwishcount = 0;
        }
        
        int expwish_lave = ExpWish_vl.VIPList[vipLevel] - expwishcount;

        int curYuanBao = GameManager.gameManager.PlayerDataPool.Money.GetMoney_YuanBao();

        if (expwishcount >= ExpWish_wb.ConsumMoneyList.Count)
        {
            expwishcount = ExpWish_wb.ConsumMoneyList.Count - 1;
        }

        // Unlike the money wish, there is no free path here: both the cost and the remaining count
        // must allow the request.
        if (curYuanBao >= ExpWish_wb.ConsumMoneyList[expwishcount] && expwish_lave > 0)
        {
            // Effect
            SetRightEffect();
            // Effect End

            GC_DispatchEventList.GC_SearchFriend_Ret.CG_Wish_Ask expwish = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_Wish_Ask();
            expwish.RetType = 1;

            NetworkSystem.Instance.SendMessage(expwish);
        }
        else if(expwish_lave <= 0)
        {
            MessageTipManager.ShowTips(90011);
        }
        else if (curYuanBao < ExpWish_wb.ConsumMoneyList[expwishcount])
        {
            MessageTipManager.ShowTips(93118);// 元宝不足
        }
    }

    public void SetLeftEffect()
    {
        EffectManager.Instance.CreateEffect(
                "UIEffect/BG_UI_qiyuan_01",
                m_LeftEffect, 0,
                "BG_UI_qiyuan_01");

        // Both sides use the same group name, which AddEffectByGroupName stores only once.
        AddEffectByGroupName("BG_UI_qiyuan_01");
    }

    public void SetRightEffect()
    {
        EffectManager.Instance.CreateEffect(
                "UIEffect/BG_UI_qiyuan_01",
                m_RightEffect, 0,
                "BG_UI_qiyuan_01");

        AddEffectByGroupName("BG_UI_qiyuan_01");
    }
}
