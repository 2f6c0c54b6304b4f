/*
 * Runs a timed recharge reward panel. Awake binds the widgets and calls InitGift. InitGift sets
 * the festival banner, lists the reward items for the configured award index and world level, and
 * ends by setting the button state. While the panel is enabled, SetBtnState also reruns on each
 * recharge-update event. FixedUpdate keeps a countdown to the activity end. The claim button sends
 * a request, and the recharge button opens or refreshes the diamond shop.
 */
using System;
using System.Collections.Generic;
using Games.GlobeDefine;
using Games.LogicObj;
using Shark;
using UnityEngine;
using Games.Item;

public class ReChargeActLogic : ComponentBase
{
    #region 参数
    private UIGrid m_RewardGrid;
    private GameObject m_RewardObj;
    private GameObject  m_YiLingQuBtn;
    private GameObject  m_NoLingQuBtn;
    private GameObject m_LingQuBtn;
    private UIItemCtrl  m_RewardIcon;
    private UILabel     m_TimeLable;

    private GameObject m_EffReCharge;
    private GameObject m_EffLingQu;
    private UISprite    m_DicInfo;

    #endregion

    #region Function

    /// <summary>
    /// The subscription follows the component's enable state, so a hidden panel ignores updates.
    /// </summary>
    private void OnEnable()
    {
        CEventManager.Instance.RegisterEvent(EEventType.UpdateRechargeActivity, SetBtnState);     
    }

    private void OnDisable()
    {
        CEventManager.Instance.UnRegisterEvent(EEventType.UpdateRechargeActivity, SetBtnState);
    }

    private void FixedUpdate()
    {
        RechargeDown();
    }

	/// <summary>
	/// 判断是否开启充值活动
	/// </summary>
 	public bool IsOpenActivityReCharge()
	{
        // The window is half-open: open from the start time inclusive up to the end time
        // exclusive.
        ServerConfig config = GameManager.gameManager.ServerCfg;


        DateTime startDate = config.ActivityRechargeStart;
        DateTime endDate = config.ActivityRechargeEnd;
        // Converts server milliseconds to DateTime ticks (×10000).
        DateTime CurServerTime = new DateTime(ServerTimeHelper.CurServerTime * 10000);

        if (CurServerTime >= startDate && CurServerTime < endDate)
        {
            return true;
        }

		return false;
	}

    public void RechargeDown()
    {
        DateTime EndTime = GameManager.gameManager.ServerCfg.ActivityRechargeEnd;
        DateTime CurServerTime = new DateTime(ServerTimeHelper.CurServerTime * 10000);

        if (CurServerTime < EndTime)
        {
            TimeSpan time = EndTime - CurServerTime;
            // Unlike the shop countdown, the days branch here also appends seconds.
            if (time.Days != 0)
            {
                m_TimeLable.text = time.Days + StrDictionary.GetClientDictionaryString("#{1671002}")
                    + time.Hours + StrDictionary.GetClientDictionaryString("#{1667025}")
                    + time.Minutes + StrDictionary.GetClientDictionaryString("#{1667026}")
                    + time.Seconds + StrDictionary.GetClientDictionaryString("#{1667105}");
            }
            else
            {
                m_TimeLable.text = time.Hours + StrDictionary.GetClientDictionaryString("#{1667025}")
                    + time.Minutes + StrDictionary.GetClientDictionaryString("#{1667026}")
                    + time.Seconds + StrDictionary.GetClientDictionaryString("#{1667105}");
            }
        }
        else
        {
            m_TimeLable.text = StrDictionary.GetClientDictionaryString("#{1671001}");
        }
    }
    #endregion

    #region 继承方法

    public override void Awake()
    {
        InitInspector();

        InitGift();
    }

    #endregion

    #region 数据

    //控件对象的绑定
    private void InitInspector()
    {
        AttributeList KeyList = rootTransform.GetComponent<AttributeList>();
        List<GameObject> gameObjectList = KeyList.m_lstGameObj;

        // Object 1 is both the large reward icon and the template m_RewardObj cloned for each
        // reward. Objects 7 and 8 are reused as the quality effect and title for every clone.
        m_RewardIcon = this.CheckAndAddComp<UIItemCtrl>(gameObjectList[1]);
        m_RewardIcon.SetQualityEffect(gameObjectList[7]);
        m_RewardIcon.SetItemTitle(gameObjectList[8]);
        m_RewardIcon.rootObj.GetComponent<UIButton>().onClick.Clear();
        m_RewardIcon.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_RewardIcon.BtnOnClick));

        m_RewardGrid            = gameObjectList[0].GetComponent<UIGrid>();
        m_RewardObj             = gameObjectList[1];
        m_YiLingQuBtn           = gameObjectList[2];
        m_NoLingQuBtn           = gameObjectList[3];
        m_LingQuBtn             = gameObjectList[4];
        m_EffReCharge           = gameObjectList[5];
        m_EffLingQu             = gameObjectList[6];

        List<UISprite> SpriteList = KeyList.m_lstSprite;
        m_DicInfo = SpriteList[0];

        List<UILabel> LabelList = KeyList.m_lstLabel;
        m_TimeLable = LabelList[0];

        //按钮绑定
        List<UIButton> ButtonList = KeyList.m_lstUIButton;
        ButtonList[0].onClick.Add(new EventDelegate(LingQuOnClick));
        ButtonList[1].onClick.Add(new EventDelegate(this.OnRechargeBtnClick));
    }

    public void InitGift()
    {
        ServerConfig Serverconfig = GameManager.gameManager.ServerCfg;
        Tab_FestivalDic FestivalDic = DataInstance<Tab_FestivalDic>.Instance.GetDataById(Serverconfig.ActivityIdRecharge);
        // The banner is hidden when the festival row is missing or has no sprite name.
        if (FestivalDic == null)
        {
            m_DicInfo.gameObject.SetActive(false);
        }
        else
        { 
            if (FestivalDic.ActivityDic != null)
            {
                m_DicInfo.spriteName = FestivalDic.ActivityDic;
                m_DicInfo.gameObject.SetActive(true);
            }
            else
            {
                m_DicInfo.gameObject.SetActive(false);
            }
        }

        ServerConfig config = GameManager.gameManager.ServerCfg;


        // Without base row 1 or an open window, the panel builds no rewards and this method never
        // reaches SetBtnState.
        if (DataInstance<Tab_XianYuShengHuiBase>.Instance.GetDataById(1) == null)
        {
            return;
        }

        if (IsOpenActivityReCharge() == false)
        {
            return;
        }

        int RewardWorldLvl = config.ActivityRechargeWorldLvl;
        int RewardIndex = config.ActivityRechargeAwardIndex;

        List<Tab_XianYuShengHuiAward> AwardList = GetAwardList();
        Tab_XianYuShengHuiAward RewardData = null;
        // Scans award rows with the configured index and XianYuId 1 in table enumeration order. It
        // keeps the last one whose LevelLimit is at or below the world level and stops at the
        // first one above it. Example: matches with limits 30, 50 and 70 at world level 60 pick
        // 50.
        for (int i = 0; i < AwardList.Count; i++)
        {
            if (AwardList[i].ParmSec == RewardIndex && AwardList[i].XianYuId == 1)
            {
                if (RewardWorldLvl < AwardList[i].LevelLimit)
                {
                    break;
                }
                RewardData = AwardList[i];
            }

        }

        if (RewardData == null)
        {
            return;
        }

        Tab_BonusByStage BonusData = DataInstance<Tab_BonusByStage>.Instance.GetDataById(RewardData.AwardIdex);

        if(BonusData == null)
        {
            return ;
        }

        // ItemIDList and ItemNumList are read as parallel lists, and ids of 0 or below are
        // skipped.
        for (int j = 0; j < BonusData.ItemIDList.Count; j++)
        {
            if (BonusData.ItemIDList[j] > 0)
            {
                GameObject Obj = NGUITools.AddChild(m_RewardGrid.gameObject, m_RewardObj);
                UIItemCtrl ItemCtrl = this.CheckAndAddComp<UIItemCtrl>(Obj);
                ItemCtrl.SetQualityEffect(rootTransform.GetComponent<AttributeList>().m_lstGameObj[7]);
                ItemCtrl.SetItemTitle(rootTransform.GetComponent<AttributeList>().m_lstGameObj[8]);
                ItemCtrl.rootObj.GetComponent<UIButton>().onClick.Clear();
                ItemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(ItemCtrl.BtnOnClick));
                CItem item = new CItem();
                item.ItemShowGetPath = false;
                item.ItemId = BonusData.ItemIDList[j];
                item.ItemCount = BonusData.ItemNumList[j];
                item.BindFlag = true;
                ItemCtrl.ChangeItem(item);
                ItemCtrl.m_ShowGetPath = false;
            }
            m_RewardGrid.Reposition();
        }

        // Centers short rows with x = 75 − 45 × count. For example, 3 items give x = −60. Grids of
        // more than 5 items keep their prefab position.
        if (m_RewardGrid.transform.childCount <= 5)
        {
            m_RewardGrid.transform.localPosition = new Vector3(75 - m_RewardGrid.transform.childCount * 45, -68 , 0);
        }

        SetBtnState();
    }

    public void YiSetLingQu(bool IsLingQu)
    {
        for (int i = 0; i < m_RewardGrid.GetChildList().Count; i++)
        {
            // Each reward child must have a child named "YiLingQu". Find returns null otherwise,
            // and the line throws.
            m_RewardGrid.GetChildList()[i].transform.Find("YiLingQu").gameObject.SetActive(IsLingQu);
        }
    }

    //设置按钮状态
    public void SetBtnState()
    {
        if (m_EffReCharge == null)
        {
            return;
        }
        // The effect is created only while its parent has no children, so repeated calls do not
        // stack effects.
        if (m_EffReCharge.transform.childCount == 0)
        {
            EffectManager.Instance.CreateEffect("UIEffect/BG_UI_yuanbaotouzi_anniu_01", m_EffReCharge, 0, "BG_FirstEffect", -1);                            
        }

        int ReChargeMoney = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMD_FIRST_RECHARGE);
        bool Openflag = IsOpenActivityReCharge();
        // A mission value of 1 shows the claim button with its effect. A value of 2 shows the
        // unavailable button plus the claimed markers. Anything else, or a closed window, shows
        // the unavailable button without markers.
        if (ReChargeMoney == 1 && Openflag == true)
        {
            m_LingQuBtn.SetActive(true);

            if (m_EffLingQu.transform.childCount == 0)
            {
                EffectManager.Instance.CreateEffect("UIEffect/BG_UI_lingqu_pop_01", m_EffLingQu, 0, "BG_FirstEffect", -1);                
            }

            m_NoLingQuBtn.SetActive(false);
            YiSetLingQu(false);
        }
        else if (ReChargeMoney == 2 && Openflag == true)
        {
            m_LingQuBtn.SetActive(false);
            m_NoLingQuBtn.SetActive(true);
            YiSetLingQu(true);
        }
        else
        {
            m_LingQuBtn.SetActive(false);
            m_NoLingQuBtn.SetActive(true);
            YiSetLingQu(false);
        }     
    }
    public void LingQuOnClick()
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_TimeLimitActivity_Ask askMsg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_TimeLimitActivity_Ask();
        // Sends activity id 1 with no ReqType set; nothing changes locally.
        askMsg.TimeLimitActivityId = 1;
        NetworkSystem.Instance.SendMessage( askMsg);
    }
    public void OnRechargeBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);//UI按钮点击音效统一

        // If the diamond shop is closed, it opens it and, in the open callback, fires the event
        // that selects the recharge tab. If the shop is already open, it only fires the update
        // event with null.
        if (UIManager.GetUIByUIInfo(UIInfo.DiamondShopUI) == null)
        {
            UIManager.ShowUI(UIInfo.DiamondShopUI, (bSync, vParam) => CEventManager.Instance.FireEvent<int>(EEventType.ShowDiamondShopUI, (int)DiamondShopUI.RechargeTab));
        }
        else
        {
            CEventManager.Instance.FireEvent<GameObject>(EEventType.UpdateDiamondShopInfo, null);
        }
    }
    private List<Tab_XianYuShengHuiAward> GetAwardList()
    {
        // Copies every row of the award table into a new list.
        List<Tab_XianYuShengHuiAward> AwardList = new List<Tab_XianYuShengHuiAward>();
        Dictionary<int, Tab_XianYuShengHuiAward>.Enumerator Iter = DataInstance<Tab_XianYuShengHuiAward>.Instance.GetData().GetEnumerator();

        while (Iter.MoveNext())
        {
            Tab_XianYuShengHuiAward Item = Iter.Current.Value;
            AwardList.Add(Item);
        }
        return AwardList;
    }
    #endregion
}
