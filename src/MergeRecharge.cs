/*
 * Builds and drives a reward panel for the MergeReCharge activity window, which is bounded by
 * start and end times in the server config. Awake binds the prefab references, then InitGift picks
 * one Tab_XianYuShengHuiAward row and clones one icon per item in its bonus. Update refreshes the
 * countdown label every frame. SetBtnState reads the EMDI_MergedReChargeIndex mission value to
 * choose which buttons and markers show; it runs after InitGift and again on each UI_MAIL_LIST
 * event while the panel is enabled. The panel's two buttons send the request for activity 12 or
 * open UI 309.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

using Games.GlobeDefine;
using Games.Item;
using Games.Mission;
using Shark;
using ixlavo.hotfix;

public class MergeRecharge : ComponentBase
{
    private UILabel m_TimeLable;
    UIGrid m_RewardGrid;
    GameObject m_RewardObj;
    GameObject m_YiLingQuBtn;
    GameObject m_NoLingQuBtn;
    GameObject m_LingQuBtn;
    GameObject m_EffReCharge;
    GameObject m_EffLingQu;
    private UIItemCtrl m_RewardIcon;
    private UISprite m_DicInfo;
    /// <summary>
    /// Binds fixed slots of the AttributeList: m_lstGameObj[1] is both the stand-alone reward icon
    /// and the template InitGift clones, and slots 7 and 8 go to every icon as its quality effect
    /// and title objects.
    /// </summary>
    private void InitInspector()
    {
        AttributeList rAttr = rootTransform.GetComponent<AttributeList>();
        List<GameObject> rList = rAttr.m_lstGameObj;
        m_RewardIcon = CheckAndAddComp<UIItemCtrl>(rList[1]);
        m_RewardIcon.SetQualityEffect(rList[7]);
        m_RewardIcon.SetItemTitle(rList[8]);
        // Clearing before adding leaves the icon button with exactly one click handler, its own
        // BtnOnClick.
        m_RewardIcon.rootObj.GetComponent<UIButton>().onClick.Clear();
        m_RewardIcon.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_RewardIcon.BtnOnClick));
        m_RewardGrid = rList[0].GetComponent<UIGrid>();
        m_RewardObj = rList[1];
        m_LingQuBtn = rList[2];
        m_NoLingQuBtn = rList[3];
        m_LingQuBtn = rList[4];
        m_EffReCharge = rList[5];
        m_EffLingQu = rList[6];
        List<UISprite> rUISprite = rAttr.m_lstSprite;
        m_DicInfo = rUISprite[0];
        List<UILabel> lUILabel = rAttr.m_lstLabel;
        m_TimeLable = lUILabel[0];
        List<UIButton> ub = rAttr.m_lstUIButton;
        // Dispose later removes handlers from these same first two buttons, so the button list
        // order must match this binding.
        ub[0].onClick.Add(new EventDelegate(LingQuOnClick));
        ub[1].onClick.Add(new EventDelegate(OnRechargeBtnClick));
    }

    /// <summary>
    /// Drops the UI_MAIL_LIST registration and the lazy-load registrations made in Awake, strips
    /// the click handlers, then nulls the fields; the m_TimeLable null check in RechargeDown makes
    /// later Update calls do nothing.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.Hotfix_TabLazyLoad_Enalbe, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.Hotfix_TabLazyLoad_Disable, HandleOnDisable);

        AttributeList rAttr = rootObj.GetComponent<AttributeList>();
        for (var i = 0; i < 2; i++)
        {
            Utils.RemoveButtonOnClickEnvent(rAttr.m_lstUIButton[i]);
        }

        m_RewardGrid = null;
        m_RewardObj = null;
        m_LingQuBtn = null;
        m_NoLingQuBtn = null;
        m_LingQuBtn = null;
        m_EffReCharge = null;
        m_EffLingQu = null;
        m_DicInfo = null;
        m_TimeLable = null;
    }
    
    /// <summary>
    /// Tab lazy-load events carry an object name; only the event naming this panel's root turns the
    /// UI_MAIL_LIST subscription on or off.
    /// </summary>
    void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
            return;
        CEventManager.Instance.RegisterEvent(EEventType.UI_MAIL_LIST, SetBtnState);
    }
    void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
            return;
        CEventManager.Instance.UnRegisterEvent(EEventType.UI_MAIL_LIST, SetBtnState);
    }
    public override void Update()
    {
        RechargeDown();
    }
    /// <summary>
    /// The window is half-open: true from the start time inclusive up to, but not including, the
    /// end time.
    /// </summary>
    public bool IsOpenActivityReCharge()
    {
        ServerConfig rServer = GameManager.gameManager.ServerCfg;
        // DateTime ticks are 100 ns, so multiplying by 10,000 treats CurServerTime as milliseconds
        // counted from DateTime's zero point.
        DateTime curTime = new DateTime(ServerTimeHelper.CurServerTime * 10000);
        if (curTime >= rServer.MergeReChargeStartTime && curTime < rServer.MergeReChargeEndTime)
            return true;
        else
            return false;
    }
    /// <summary>
    /// Writes the remaining time of the activity into the label each frame; once the end time is
    /// reached it shows a fixed dictionary string.
    /// </summary>
    public void RechargeDown()
    {
        if (m_TimeLable == null)
            return;
        DateTime endTime = GameManager.gameManager.ServerCfg.MergeReChargeEndTime;
        DateTime curTime = new DateTime(ServerTimeHelper.CurServerTime * 10000);
        if (curTime < endTime)
        {
            TimeSpan ts = endTime - curTime;
            // The day part is left out when under a day: 1 d 2 h 3 m 4 s gives "1", "2", "3", "4"
            // each followed by its dictionary suffix, while 0 d 5 h 0 m 9 s gives only "5", "0",
            // "9". Hours, Minutes and Seconds are components, so they stay within 0–23 and 0–59.
            if (ts.Days != 0)
                m_TimeLable.text = ts.Days + StrDictionary.GetClientDictionaryString("#{1671002}") + ts.Hours + StrDictionary.GetClientDictionaryString("#{1667025}")
                                   + ts.Minutes + StrDictionary.GetClientDictionaryString("#{1667026}") + ts.Seconds + StrDictionary.GetClientDictionaryString("#{1667105}");
            else
                m_TimeLable.text = ts.Hours + StrDictionary.GetClientDictionaryString("#{1667025}") + ts.Minutes + StrDictionary.GetClientDictionaryString("#{1667026}")
                                 + ts.Seconds + StrDictionary.GetClientDictionaryString("#{1667105}");
        }
        else
        {
            m_TimeLable.text = StrDictionary.GetClientDictionaryString("#{1671001}");
        }
    }
    public override void Awake()
    {
        InitInspector();
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.Hotfix_TabLazyLoad_Enalbe, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.Hotfix_TabLazyLoad_Disable, HandleOnDisable);

        InitGift();
    }
    /// <summary>
    /// Shows nothing if base row 12 is missing or the activity is closed; otherwise fills the grid
    /// with the chosen bonus and finishes by setting button states.
    /// </summary>
    public void InitGift()
    {
        var server = GameManager.gameManager.ServerCfg;

        Tab_XianYuShengHuiBase tabXianYu = DataInstance<Tab_XianYuShengHuiBase>.Instance.GetDataById(12);
        if (tabXianYu == null)
            return;
        if (!IsOpenActivityReCharge())
            return;

        int WorldLvl = server.MergeReChargeWorldLvl;
        int RechargeIndex = server.MergeRechageIndex;
        List<Tab_XianYuShengHuiAward> tabList = GetAwardList();
        Tab_XianYuShengHuiAward tabXianYuAward = null;
        // Keeps rows whose ParmSec equals the server's recharge index and whose XianYuId is base
        // row 12's Id, and stops at the first such row whose LevelLimit exceeds the world level.
        // With matching LevelLimits 0, 50, 100 in that order and world level 70, the row with 50
        // is chosen; if the first match already exceeds it, nothing is chosen and the method
        // returns.
        for (int i = 0; i < tabList.Count; i++)
        {
            if (tabList[i].ParmSec != RechargeIndex || tabList[i].XianYuId != tabXianYu.Id)
                continue;
            if (WorldLvl < tabList[i].LevelLimit)
                break;
            tabXianYuAward = tabList[i];
        }
        if (tabXianYuAward == null)
            return;

        Tab_BonusByStage award = DataInstance<Tab_BonusByStage>.Instance.GetDataById(tabXianYuAward.AwardIdex);
        if (award == null)
            return;
        // Zero or negative item ids are skipped, so they leave no icon; the count comes from
        // ItemNumList at the same position.
        for (int j = 0; j < award.ItemIDList.Count; j++)
        {
            if (award.ItemIDList[j] > 0)
            {
                // Each icon is a copy of the m_RewardObj template placed under the grid, wired
                // like the stand-alone icon with its own click handler.
                GameObject rObj = NGUITools.AddChild(m_RewardGrid.gameObject, m_RewardObj);
                UIItemCtrl rIc = CheckAndAddComp<UIItemCtrl>(rObj);
                List<GameObject> rList = rootTransform.GetComponent<AttributeList>().m_lstGameObj;
                rIc.SetQualityEffect(rList[7]);
                rIc.SetItemTitle(rList[8]);
                rIc.rootObj.GetComponent<UIButton>().onClick.Clear();
                rIc.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(rIc.BtnOnClick));

                CItem tempItem = new CItem();
                tempItem.ItemShowGetPath = false;
                tempItem.ItemId = award.ItemIDList[j];
                tempItem.ItemCount = award.ItemNumList[j];
                tempItem.BindFlag = true;
                rIc.ChangeItem(tempItem);
                rIc.m_ShowGetPath = false;
            }
            m_RewardGrid.Reposition();
        }
        // Grids of up to five children are shifted left by 45 per child from x = 75: three
        // children put the grid at x = -60, five at x = -150. Larger grids keep their position.
        if (m_RewardGrid.transform.childCount <= 5)
        {
            m_RewardGrid.transform.localPosition = new Vector3(75 - m_RewardGrid.transform.childCount * 45, -68, 0);
        }

        SetBtnState();
    }

    /// <summary>
    /// Toggles the child named "YiLingQu" under every grid entry; each entry needs such a direct
    /// child, because a failed Find leaves nothing to call gameObject on.
    /// </summary>
    public void YiSetLingQu(bool IsLingQu)
    {
        
        for (int i = 0; i < m_RewardGrid.GetChildList().Count; i++)
        {
            m_RewardGrid.GetChildList()[i].transform.Find("YiLingQu").gameObject.SetActive(IsLingQu);
        
        }

    }
    /// <summary>
    /// Ends in one of three states: value 1 while open shows m_LingQuBtn with its effect; value 2
    /// while open shows m_NoLingQuBtn and turns the per-item markers on; anything else, or a closed
    /// activity, shows m_NoLingQuBtn with the markers off.
    /// </summary>
    public void SetBtnState()
    {
        if (m_LingQuBtn == null)
            return;

        // Effects are created only into an empty holder, so repeated calls from UI_MAIL_LIST
        // events do not stack copies.
        if(m_EffReCharge.transform.childCount == 0)
        {
            EffectManager.Instance.CreateEffect("UIEffect/BG_UI_yuanbaotouzi_anniu_01", m_EffReCharge, 0, "BG_FirstEffect");
        }

        var missionManager = GameManager.gameManager.MissionManager;
        int RechargeIndex = missionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_MergedReChargeIndex);
        bool bvalue = IsOpenActivityReCharge();
        if (RechargeIndex == 1 && bvalue)
        {
            m_LingQuBtn.SetActive(true);
            if (m_EffLingQu.transform.childCount == 0)
            {
                EffectManager.Instance.CreateEffect("UIEffect/BG_UI_lingqu_pop_01", m_EffLingQu, 0, "BG_FirstEffect");
            }

            m_NoLingQuBtn.SetActive(false);
            YiSetLingQu(false);
            return;
        }
        else if (RechargeIndex == 2 && bvalue)
        {
            m_LingQuBtn.SetActive(false);
            m_NoLingQuBtn.SetActive(true);

            YiSetLingQu(true);
            return;
        }
        m_LingQuBtn.SetActive(false);
        m_NoLingQuBtn.SetActive(true);

        YiSetLingQu(false);
    }
    
    /// <summary>
    /// Sends the activity request with id 12, the same id used to look up the base row in InitGift;
    /// the result arrives as a server update, not as a return value.
    /// </summary>
    public  void LingQuOnClick()
    {
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_TimeLimitActivity_Ask reqMsg = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_TimeLimitActivity_Ask();
        reqMsg.TimeLimitActivityId = 12;
        NetworkSystem.Instance.SendMessage(reqMsg);
    }
    /// <summary>
    /// If UI 309 is not open, it is shown and UI_ENTRUST_TAB fires with 3 once it has loaded; if it
    /// is already open, UI_ENTAUST_VIPTAB fires instead with a null object.
    /// </summary>
    public void OnRechargeBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
        if (UIManager.GetUIByUIInfo(309) == null)
        {
            UIManager.ShowUI(309, (bSuccess,param)=>
            {
                CEventManager.Instance.FireEvent<int>(EEventType.UI_ENTRUST_TAB, 3);
            });
        }
        else
        {
            CEventManager.Instance.FireEvent<GameObject>(EEventType.UI_ENTAUST_VIPTAB, null);
        }
    }

    /// <summary>
    /// Copies every award row out of the table in the table's enumeration order, which is the order
    /// InitGift's level cut-off relies on.
    /// </summary>
    private List<Tab_XianYuShengHuiAward> GetAwardList()
    {
        List<Tab_XianYuShengHuiAward> rInfo = new List<Tab_XianYuShengHuiAward>();
        var lst = DataInstance<Tab_XianYuShengHuiAward>.Instance.GetData();
        foreach (KeyValuePair<int, Tab_XianYuShengHuiAward> item in lst)
        {
            Tab_XianYuShengHuiAward entry = item.Value;
            rInfo.Add(entry);
        }
        return rInfo;
    }
}
