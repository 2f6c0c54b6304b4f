/*
 * Drives an eight-slot lucky-roll wheel UI with a low and a high prize pool, plus a free-reward
 * panel and a shop panel. Awake binds widgets from an AttributeList by fixed indices, fills the
 * slots, and registers for coin updates and for single and ten-roll results. A single result
 * starts a two-turn quick spin whose finish calls InitOnFinish, which sets a slow spin onto the
 * winning slot; the slow spin's finish calls ClearSlowRoll to announce the prize, highlight the
 * slot and restore the buttons. Ten-roll results skip the quick spin and step through the list
 * backwards, sharing nCount, NowIndex, m_TenRoll and m_OneRoll between these methods, with each
 * step after the first started from CountDown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Games.Item;
using Shark;

public class LuckyRollLogic : ComponentBase
{
    /// <summary>
    /// The eight wheel slots; a result's RollId (0-7) indexes this array and m_EffRoll alike.
    /// </summary>
    private UIItemCtrl[] m_FireWorks;
    private GameObject m_HighRollPanel;
    private GameObject m_LowRollPanel;

    private UIItemCtrl FreeCoin;
    private GameObject m_NoLingQu;
    private GameObject m_LingQu;
    private GameObject m_FreePanel;
    private GameObject m_XingWenShopPanel;
    private UIGrid m_ShopGrid;
    private UIScrollView m_ShopScrollView;
    private GameObject m_ShopObj;

    private GameObject m_RollPanel;
    private GameObject m_HighBtn;
    private GameObject m_HighHuiBtn;
    private GameObject m_LowBtn;
    private GameObject m_LowHuiBtn;
    private GameObject m_HighRed;
    private GameObject m_HighRed2;
    private GameObject m_LowRed;
    private GameObject m_LowRed2;
    private GameObject m_FreeRed;
    private GameObject m_RollEff;
    private TweenRotation m_RollQuick;
    private TweenRotation m_RollSlow;
    /// <summary>
    /// Highlight anchors, one per slot in the same order as m_FireWorks; ClearSlowRoll places the
    /// landing effect under m_EffRoll[RollId].
    /// </summary>
    private GameObject[] m_EffRoll;
    private UILabel m_BindYuanBaoNum;
    private UILabel m_Dic;
    private UILabel m_TimeLable;
    private UILabel m_MoneyNum;
    private UILabel m_HighTenNum;
    private UILabel m_HighOneNum;
    private UILabel m_LowOneNum;
    private UILabel m_LowTenNum;
    private UILabel m_ShopDic;

    /// <summary>
    /// Results of the last ten-roll; InitOnFinish and ClearSlowRoll read it from the end towards
    /// index 0 as nCount falls.
    /// </summary>
    private List<GC_DispatchEventList.GC_SearchFriend_Ret.LuckyRollItem> m_TenRoll;
    /// <summary>
    /// Result used when nCount is 0: the single roll, or m_TenRoll[0] as the final step of a
    /// ten-roll.
    /// </summary>
    private GC_DispatchEventList.GC_SearchFriend_Ret.LuckyRollItem m_OneRoll;

    /// <summary>
    /// Ten-roll steps not yet started; 0 outside a ten-roll, which makes InitOnFinish and
    /// ClearSlowRoll use m_OneRoll and lets OnRollFinish re-enable the buttons.
    /// </summary>
    private int nCount;
    /// <summary>
    /// Slot the wheel currently points at, the starting point for GetCurIndex; reset to 0 together
    /// with the wheel rotation.
    /// </summary>
    private int NowIndex;
    private int FireWorkItemId;

    /// <summary>
    /// Ignores notifications for other objects; the registrations here must stay matched one for
    /// one with the removals in HandleOnDisable.
    /// </summary>
    private void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }

        CEventManager.Instance.RegisterEvent(EEventType.UpdateCoin, InitNum);
        CEventManager.Instance.RegisterEvent<List<GC_DispatchEventList.GC_SearchFriend_Ret.LuckyRollItem>>(EEventType.LuckyRollStart, InitStart);
        CEventManager.Instance.RegisterEvent<List<GC_DispatchEventList.GC_SearchFriend_Ret.LuckyRollItem>>(EEventType.LuckyRollStartTen, InitTenRoll);
        
    }

    /// <summary>
    /// Removes exactly the three handlers that HandleOnEnable adds.
    /// </summary>
    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }

        CEventManager.Instance.UnRegisterEvent(EEventType.UpdateCoin, InitNum);
        CEventManager.Instance.UnRegisterEvent<List<GC_DispatchEventList.GC_SearchFriend_Ret.LuckyRollItem>>(EEventType.LuckyRollStart, InitStart);
        CEventManager.Instance.UnRegisterEvent<List<GC_DispatchEventList.GC_SearchFriend_Ret.LuckyRollItem>>(EEventType.LuckyRollStartTen, InitTenRoll);
        
    }

	/// <summary>
	/// Binds fields to entries of the root's AttributeList by position, so the indices here must
	/// follow the prefab's list order; a reordered list binds the wrong widgets without any error.
	/// Must run before any other method, since all of them use these fields.
	/// </summary>
	void InitInspector()
	{
        m_TenRoll = new List<GC_DispatchEventList.GC_SearchFriend_Ret.LuckyRollItem>();
        m_OneRoll = new GC_DispatchEventList.GC_SearchFriend_Ret.LuckyRollItem();
	    AttributeList tAttributeList = rootTransform.GetComponent<AttributeList>();

	    //GameObject
		List<GameObject> listGameObj = tAttributeList.m_lstGameObj;
        // Entries 0-7 are the slots; entries 10 and 11 are shared quality-effect and title objects
        // passed to every slot and to FreeCoin.
        m_FireWorks = new UIItemCtrl[8];
        m_EffRoll = new GameObject[8];
        for (int i = 0; i < 8;i++ )
        {
            m_FireWorks[i] = CheckAndAddComp<UIItemCtrl>(listGameObj[i], true);
            m_FireWorks[i].SetQualityEffect(listGameObj[10]);
            m_FireWorks[i].SetItemTitle(listGameObj[11]);
            // Clearing first leaves the item's own BtnOnClick as the only click handler.
            m_FireWorks[i].rootObj.GetComponent<UIButton>().onClick.Clear();
            m_FireWorks[i].rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_FireWorks[i].BtnOnClick));
        }
        
        m_HighRollPanel = listGameObj[8];
        m_LowRollPanel = listGameObj[9];
        FreeCoin = CheckAndAddComp<UIItemCtrl>(listGameObj[12], true);
        FreeCoin.SetQualityEffect(listGameObj[10]);
        FreeCoin.SetItemTitle(listGameObj[11]);
        FreeCoin.rootObj.GetComponent<UIButton>().onClick.Clear();
        FreeCoin.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(FreeCoin.BtnOnClick));
        m_NoLingQu = listGameObj[13];
        m_LingQu = listGameObj[14];
        m_FreePanel = listGameObj[15];
        m_XingWenShopPanel = listGameObj[16];
        m_ShopGrid = listGameObj[17].GetComponent<UIGrid>();
        m_ShopScrollView = listGameObj[18].GetComponent<UIScrollView>();
        m_ShopObj = listGameObj[19];

        m_RollPanel = listGameObj[20];
        m_HighBtn = listGameObj[21];
        m_HighHuiBtn = listGameObj[22];
        m_LowBtn = listGameObj[23];
        m_LowHuiBtn = listGameObj[24];
        m_HighRed = listGameObj[25];
        m_LowRed = listGameObj[26];
        m_FreeRed = listGameObj[27];
        m_HighRed2 = listGameObj[28];
        m_LowRed2 = listGameObj[29];
        m_RollEff = listGameObj[30];

        // Entries 31-38 are the slot highlight anchors, in slot order.
        m_EffRoll[0] = listGameObj[31];
        m_EffRoll[1] = listGameObj[32];
        m_EffRoll[2] = listGameObj[33];
        m_EffRoll[3] = listGameObj[34];
        m_EffRoll[4] = listGameObj[35];
        m_EffRoll[5] = listGameObj[36];
        m_EffRoll[6] = listGameObj[37];
        m_EffRoll[7] = listGameObj[38];

        // The roll panel carries both tweens; tweenGroup 1 is taken as the quick spin and 2 as the
        // slow spin. If either is missing its field stays null and the SetOnFinished calls below
        // throw.
        TweenRotation[] tComponents = m_RollPanel.GetComponents<TweenRotation>();
        for (int i = 0; i < tComponents.Length;i++ )
        {
            if (tComponents[i].tweenGroup == 1)
            {
                m_RollQuick = tComponents[i];
            }
            else if (tComponents[i].tweenGroup == 2)
            {
                m_RollSlow = tComponents[i];
            }
        }
        
        // These callbacks chain the spin: the end of the quick spin starts the slow spin, and the
        // end of the slow spin finishes the roll.
        m_RollQuick.SetOnFinished(InitOnFinish);
        m_RollSlow.SetOnFinished(ClearSlowRoll);

		//Sprite
		List<UISprite> listSprite = tAttributeList.m_lstSprite;
		
		//Label
		List<UILabel> listLabel = tAttributeList.m_lstLabel;

        m_TimeLable = listLabel[0];
        m_MoneyNum = listLabel[1];
        m_HighTenNum = listLabel[2];
        m_HighOneNum = listLabel[3];
        m_LowOneNum = listLabel[4];
        m_LowTenNum = listLabel[5];
        m_Dic = listLabel[6];
        m_BindYuanBaoNum = listLabel[7];
        m_ShopDic = listLabel[8];

		//UIButton
		List<UIButton> listUIButton = tAttributeList.m_lstUIButton;

        // Button entries 0-10; each index must match the button the prefab places there.
        listUIButton[0].onClick.Add(new EventDelegate(OnClickHighBtn));
        listUIButton[1].onClick.Add(new EventDelegate(OnClickHighOne));
        listUIButton[2].onClick.Add(new EventDelegate(OnClickHighTen));
        listUIButton[3].onClick.Add(new EventDelegate(OnClickLowBtn));
        listUIButton[4].onClick.Add(new EventDelegate(OnClickLowOne));
        listUIButton[5].onClick.Add(new EventDelegate(OnClickLowTen));
        listUIButton[6].onClick.Add(new EventDelegate(OnOpenFreePanel));
        listUIButton[7].onClick.Add(new EventDelegate(OnCloseFreePanel));
        listUIButton[8].onClick.Add(new EventDelegate(OnClickFreeCoin));
        listUIButton[9].onClick.Add(new EventDelegate(OnClickCloseShop));
        listUIButton[10].onClick.Add(new EventDelegate(OnClickOpenShop));
    }
    /// <summary>
    /// Handles a ten-roll result without a quick spin. Expects at least ten entries, since the
    /// first step reads m_TenRoll[9]. m_OneRoll is set to entry 0 because the last step runs with
    /// nCount at 0, where InitOnFinish and ClearSlowRoll read m_OneRoll instead of the list.
    /// </summary>
    public void InitTenRoll(List<GC_DispatchEventList.GC_SearchFriend_Ret.LuckyRollItem> nRoll)
    {
        m_TenRoll.Clear();
        m_TenRoll.AddRange(nRoll);
        m_OneRoll = m_TenRoll[0];
        nCount = 10;
        InitOnFinish();
    }
    /// <summary>
    /// Handles a single result: greys out the roll buttons and spins two full turns from the
    /// current angle. Expects a non-empty list and uses only entry 0; returns early if the widgets
    /// are not bound yet.
    /// </summary>
    public void InitStart(List<GC_DispatchEventList.GC_SearchFriend_Ret.LuckyRollItem> nRoll)
    {
        if (m_HighBtn == null)
        {
            return;
        }
        m_OneRoll = nRoll[0];
        m_HighBtn.SetActive(false);
        m_HighHuiBtn.SetActive(true);
        m_LowBtn.SetActive(false);
        m_LowHuiBtn.SetActive(true);
        // Stops any slow spin still running so only the quick tween drives the rotation.
        m_RollSlow.enabled = false;
        Quaternion tQ = m_RollPanel.transform.localRotation;
        float fEula = tQ.eulerAngles.z;
        m_RollQuick.style = UITweener.Style.Once;
        m_RollQuick.from = new Vector3(0f, 0f, fEula);
        // Subtracting 720 gives two full turns in the negative z direction, ending at the starting
        // angle, so the slow spin can still measure from NowIndex.
        m_RollQuick.to = new Vector3(0f, 0f, fEula - 720f);
        m_RollQuick.enabled = true;
        // ResetToBeginning before PlayForward restarts the tween from the new from value even if
        // it has run before.
        m_RollQuick.ResetToBeginning();
        m_RollQuick.PlayForward();
    }
    /// <summary>
    /// Returns how many 45-degree steps take the wheel from NowIndex to NextInde on the eight-slot
    /// ring, always 1-8. Forward case: 2 to 6 gives 4; wrap case: 6 to 2 gives 8-6+2 = 4; the same
    /// slot gives 8, a full turn, so the wheel always visibly moves.
    /// </summary>
    public int GetCurIndex(int NextInde)
    {
        if (NowIndex > NextInde)
        {
            return 8 - NowIndex + NextInde;
        }
        else if(NowIndex == NextInde)
        {
            return 8;
        }
        return NextInde - NowIndex;
    }
    /// <summary>
    /// Called by the quick spin's finish, by InitTenRoll and by CountDown; sets up and plays the
    /// slow spin onto the next result. Buttons are greyed here too because ten-roll steps never
    /// pass through InitStart.
    /// </summary>
    public void InitOnFinish()
    {
        if (m_HighBtn == null)
        {
            return;
        }
        m_HighBtn.SetActive(false);
        m_HighHuiBtn.SetActive(true);
        m_LowBtn.SetActive(false);
        m_LowHuiBtn.SetActive(true);
        if (m_RollQuick == null)
        {
            return;
        }
        m_RollQuick.enabled = false;
        Quaternion tQ = m_RollPanel.transform.localRotation;
        float fEula = tQ.eulerAngles.z;
        // Ten-roll step: nCount is decremented before indexing, so with nCount 10 it reads
        // m_TenRoll[9], and ClearSlowRoll later reads the same entry at the new nCount.
        if (nCount > 0)
        {
            nCount--;
            // GetCurIndex must run before NowIndex is updated, since it measures from the old
            // slot. Example: from slot 3 to RollId 1 gives 6 steps, so the target is fEula - 270.
            int tCount = GetCurIndex(m_TenRoll[nCount].RollId);
            NowIndex = m_TenRoll[nCount].RollId;
            m_RollSlow.style = UITweener.Style.Once;
            m_RollSlow.from = new Vector3(0f, 0f, fEula);
            m_RollSlow.to = new Vector3(0f, 0f, fEula - tCount * 45);
        }
        else
        {
            // Single roll, or the final ten-roll step: the target is m_OneRoll, with the same 45
            // degrees per slot.
            int idex = GetCurIndex(m_OneRoll.RollId);
            NowIndex = m_OneRoll.RollId;
            if (m_TenRoll.Count == 10)
            {
                m_RollSlow.style = UITweener.Style.Once;
                m_RollSlow.from = new Vector3(0f, 0f, fEula);
                m_RollSlow.to = new Vector3(0f, 0f, fEula - idex * 45);
            }
            m_RollSlow.style = UITweener.Style.Once;
            m_RollSlow.from = new Vector3(0f, 0f, fEula);
            m_RollSlow.to = new Vector3(0f, 0f, fEula - idex * 45);
        }
        // The slow spin's finish calls ClearSlowRoll.
        m_RollSlow.enabled = true;
        m_RollSlow.ResetToBeginning();
        m_RollSlow.PlayForward();
    }
    /// <summary>
    /// Aborts any spin, removes highlights and puts the wheel back to angle 0 with NowIndex 0, so
    /// later step counts match the reset rotation. Clearing nCount ends a ten-roll in progress and
    /// lets OnRollFinish re-enable the buttons; m_TenRoll is left as it is.
    /// </summary>
    public void StopRollAndClear()
    {
        for (int i = 0; i < 8; i++)
        {
            NGUITools.DestroyChildren(m_EffRoll[i].transform);
        }
        m_RollSlow.enabled = false;
        m_RollQuick.enabled = false;
        nCount = 0;
        // (0,0,0,1) is the identity rotation.
        m_RollPanel.transform.localRotation = new Quaternion(0, 0, 0, 1);
        NowIndex = 0;
        OnRollFinish();
        
    }
    /// <summary>
    /// Refreshes the item red points; the roll buttons come back only when no ten-roll steps
    /// remain, so between steps they stay greyed.
    /// </summary>
    public void OnRollFinish()
    {
        CheckItemRedPoint();
        if (nCount <= 0)
        {
            m_HighBtn.SetActive(true);
            m_HighHuiBtn.SetActive(false);
            m_LowBtn.SetActive(true);
            m_LowHuiBtn.SetActive(false);
        }
    }
    /// <summary>
    /// Runs when the slow spin ends: reports the item the wheel landed on through UpdateLuckyRoll,
    /// moves the highlight to its slot and finishes the step. nCount already points at the entry
    /// InitOnFinish used, since it was decremented there.
    /// </summary>
    public void ClearSlowRoll()
    {
        int nShowEffIdex = -1;
        if (nCount > 0 )
        {
            // The bounds check keeps m_TenRoll[nCount] inside the list if it holds fewer entries
            // than nCount.
            if (m_TenRoll != null && nCount < m_TenRoll.Count)
            {
                CItem nCItem = new CItem();
                nCItem.ItemId = m_TenRoll[nCount].ItemId;
                nShowEffIdex = m_TenRoll[nCount].RollId;
                CEventManager.Instance.FireEvent<CItem>(EEventType.UpdateLuckyRoll, nCItem);
            }
        }
        else
        {
            if (m_OneRoll != null)
            {
                CItem nCItem = new CItem();
                nCItem.ItemId = m_OneRoll.ItemId;
                nShowEffIdex = m_OneRoll.RollId;
                CEventManager.Instance.FireEvent<CItem>(EEventType.UpdateLuckyRoll, nCItem);
            }
        }
        // Old highlights are removed before the new one is made, so only the newest slot keeps a
        // highlight.
        for (int i = 0; i < 8; i++)
        {
            NGUITools.DestroyChildren(m_EffRoll[i].transform);
        }
        // Only RollIds 0-7 have an anchor; the effect variant follows whichever pool panel is
        // shown, and none is made if neither is active.
        if ( nShowEffIdex >= 0 && nShowEffIdex < 8)
        {
            if (m_LowRollPanel.activeSelf)
            {
                EffectManager.Instance.CreateEffect("UIEffect/BG_UI_LuckyRoll_zhuan_01", m_EffRoll[nShowEffIdex], 0, "BG_UI_qiyuan_01");
            }
            else if(m_HighRollPanel.activeSelf)
            {
                EffectManager.Instance.CreateEffect("UIEffect/BG_UI_LuckyRoll_zhuan_02", m_EffRoll[nShowEffIdex], 0, "BG_UI_qiyuan_01");
            }
            
        }
        m_RollSlow.enabled = false;
        OnRollFinish();
    }
    /// <summary>
    /// Any running spin is cancelled and the buttons restored before the shop opens.
    /// </summary>
    public void OnClickOpenShop()
    {
        StopRollAndClear();
        m_XingWenShopPanel.SetActive(true);
        InitShopInfo();
    }
    public void OnClickCloseShop()
    {
        m_XingWenShopPanel.SetActive(false);
    }
    /// <summary>
    /// Refreshes the currency label and asks every existing shop entry to refresh itself; returns
    /// if the grid is not bound yet.
    /// </summary>
    public void UpdateShopInfo()
    {
        if (m_ShopGrid == null)
        {
            return;
        }
        m_BindYuanBaoNum.text = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_BindYuanBaoNum).ToString();
        for (int i = 0; i < m_ShopGrid.GetChildList().Count; i++)
        {
            LuckyRollShopItem tLuckyRollShopItem = ComponetFactory.Inst.GetComponent<LuckyRollShopItem>(m_ShopGrid.GetChildList()[i].gameObject);
            if (tLuckyRollShopItem != null)
            {
                tLuckyRollShopItem.OnEcharge();
            }
        }
    }
    /// <summary>
    /// Builds the shop entries only once: if the grid already has children it just refreshes them.
    /// </summary>
    public void InitShopInfo()
    {
        if(m_ShopGrid.transform.childCount > 0)
        {
            UpdateShopInfo();
            return;
        }
        m_ShopDic.text = StrDictionary.GetClientDictionaryString("#{139002}");
        ServerConfig tServerConfig = GameManager.gameManager.ServerCfg;
        List<GC_DispatchEventList.GC_SearchFriend_Ret.FestivalShopItemInfo> nRoll = GameManager.gameManager.PlayerDataPool.XingWenShopInfo;
        // Without table row 26, the same id the requests send as TimeLimitActivityId, the shop
        // stays empty, though the description label is already set.
        if (DataInstance<Tab_XianYuShengHuiBase>.Instance.GetDataById(26) == null)
        {
            return;
        }
        m_BindYuanBaoNum.text = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_BindYuanBaoNum).ToString();
        NGUITools.DestroyChildren(m_ShopGrid.transform);
        // One entry per XingWenShopInfo record, cloned from the m_ShopObj template; grid and
        // scroll view are laid out once after the loop.
        for (int i = 0; i < nRoll.Count;i++ )
        {
            GameObject temp = NGUITools.AddChild(m_ShopGrid.gameObject,m_ShopObj);
            LuckyRollShopItem tLuckyRollShopItem = CheckAndAddComp<LuckyRollShopItem>(temp, true);
            tLuckyRollShopItem.InitItem(nRoll[i]);
        }
        m_ShopGrid.Reposition();
        m_ShopScrollView.ResetPosition();
    }
    /// <summary>
    /// Cancels any spin before showing the free panel and refreshing its claim state.
    /// </summary>
    public void OnOpenFreePanel()
    {
        StopRollAndClear();
        m_FreePanel.SetActive(true);
        InitFreeAct();
    }
    public void OnCloseFreePanel()
    {
        m_FreePanel.SetActive(false);
    }
    /// <summary>
    /// Sends ReqType 4 for activity 26 and closes the panel; which claim button is visible is set
    /// by InitFreeAct.
    /// </summary>
    public void OnClickFreeCoin()
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_TimeLimitActivity_Ask ask = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_TimeLimitActivity_Ask();
        ask.TimeLimitActivityId = 26;
        ask.ReqType = 4;
        m_FreePanel.SetActive(false);
        NetworkSystem.Instance.SendMessage(ask);
    }
    /// <summary>
    /// Besides the countdown text, this starts the next ten-roll step whenever steps remain and the
    /// slow spin has stopped, which is how every step after the first is chained.
    /// </summary>
    public void CountDown()
    {
        if (nCount > 0 && !m_RollSlow.enabled)
        {
            InitOnFinish();
        }
        DateTime tEndTime = GameManager.gameManager.ServerCfg.LuckyRollEndTime;
        // One DateTime tick is 100 ns, so multiplying by 10000 treats CurServerTime as
        // milliseconds counted from DateTime's zero point.
        DateTime tCurTime = new DateTime(ServerTimeHelper.CurServerTime * 10000);
        if (tCurTime < tEndTime)
        {
            TimeSpan tLeftTime = tEndTime - tCurTime;
            // Days appear only when non-zero: 1 d 2 h 3 min 4 s shows all four numbers, 0 days
            // shows only hours, minutes and seconds, each number followed by a dictionary string.
            if (tLeftTime.Days != 0)
            {
                m_TimeLable.text = tLeftTime.Days + StrDictionary.GetClientDictionaryString("#{1671002}") + tLeftTime.Hours + StrDictionary.GetClientDictionaryString("#{1667025}") + tLeftTime.Minutes + StrDictionary.GetClientDictionaryString("#{1667026}") + tLeftTime.Seconds + StrDictionary.GetClientDictionaryString("#{1667105}");
            }
            else
            {
                m_TimeLable.text = tLeftTime.Hours + StrDictionary.GetClientDictionaryString("#{1667025}") + tLeftTime.Minutes + StrDictionary.GetClientDictionaryString("#{1667026}") + tLeftTime.Seconds + StrDictionary.GetClientDictionaryString("#{1667105}");
            }
        }
        else
        {
            // At or after the end time a fixed dictionary string replaces the countdown.
            m_TimeLable.text = StrDictionary.GetClientDictionaryString("#{1671001}");
        }
    }
    /// <summary>
    /// Shows the free-reward red point under the same rule InitFreeAct uses for the claim button;
    /// the two must be kept in step.
    /// </summary>
    public void CheckFreeRedPoint()
    {
        int nCurDay = TimeCheckHelp.CheckRefreshTime(0, ERefreshType.ERT_Day);
        int nLoginDay = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_Year4_LoginDay);
        // The stored value packs a day and a value as day * 1000 + value; it counts only when its
        // day equals the current refresh day, otherwise it is treated as 0. Example: with current
        // day 57, 57150 gives 150 and 56150 gives 0.
        if (nLoginDay / 1000 == nCurDay)
        {
            nLoginDay = nLoginDay % 1000;
        }
        else
        {
            nLoginDay = 0;
        }
        // Claimable only when the received flag is not 1 and today's value is at least 150.
        if (GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_Year4_LuckyRollHasReceive) == 1 || nLoginDay < 150)
        {
            m_FreeRed.SetActive(false);
        }
        else
        {
            m_FreeRed.SetActive(true);
        }
    }
    /// <summary>
    /// Sets the claim and no-claim buttons and the reward shown; returns before filling FreeCoin if
    /// config row 3100 (used as item id) or 3101 (used as item count) is missing.
    /// </summary>
    public void InitFreeAct()
    {
        m_Dic.text = StrDictionary.GetClientDictionaryString("#{139001}");
        int nCurDay = TimeCheckHelp.CheckRefreshTime(0, ERefreshType.ERT_Day);
        int nLoginDay = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_Year4_LoginDay);
        if (nLoginDay / 1000 == nCurDay)
        {
            nLoginDay = nLoginDay % 1000;
        }
        else
        {
            nLoginDay = 0;
        }
        if (GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_Year4_LuckyRollHasReceive) == 1 || nLoginDay < 150)
        {
            m_LingQu.SetActive(false);
            m_NoLingQu.SetActive(true);
        }
        else
        {
            m_LingQu.SetActive(true);
            m_NoLingQu.SetActive(false);
        }
        Tab_ClientConfig tConfig = DataInstance<Tab_ClientConfig>.Instance.GetDataById(3100);
        Tab_ClientConfig tConfig2 = DataInstance<Tab_ClientConfig>.Instance.GetDataById(3101);
        if (tConfig2 == null || tConfig == null)
        {
            return;
        }
        CItem tCItem = new CItem();
        tCItem.ItemShowGetPath = false;
        tCItem.ItemId = tConfig.Param;
        tCItem.ItemCount = tConfig2.Param;
        FreeCoin.ChangeItem(tCItem);
        FreeCoin.m_ShowGetPath = false;
    }
    /// <summary>
    /// True only inside [LuckyRollStartTime, LuckyRollEndTime): the start is inclusive, the end
    /// exclusive.
    /// </summary>
    public bool IsOpenActivityFireWorks()
    {
        ServerConfig tServerConfig = GameManager.gameManager.ServerCfg;
        DateTime tCurTime = new DateTime(ServerTimeHelper.CurServerTime * 10000);
        if (tCurTime >= tServerConfig.LuckyRollStartTime && tCurTime < tServerConfig.LuckyRollEndTime)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// Refreshes red points, shop data, the currency label and the cost labels; runs on every
    /// UpdateCoin event and returns if the labels are not bound yet.
    /// </summary>
    public void InitNum()
    {
        if(m_LowOneNum == null){
            return;
        }
        CheckFreeRedPoint();
        UpdateShopInfo();
        m_MoneyNum.text = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_BindYuanBaoNum).ToString();
        int nLow = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(105102018);
        // Colours are reset before the checks so a label turned red earlier goes back once the
        // count recovers.
        m_LowTenNum.color = ixlavo.hotfix.Utils.GetColorByString("1C2832");
        m_LowOneNum.color = ixlavo.hotfix.Utils.GetColorByString("1C2832");
        // The ten-roll costs 8 items and the single roll 1, matching OnClickLowTen and
        // OnClickLowOne; with 5 items the "5/8" label turns red and "5/1" stays normal.
        if (nLow < 8)
        {
            m_LowTenNum.color = ixlavo.hotfix.Utils.GetColorByString("FF3E3E");
        }
        if (nLow < 1)
        {
            m_LowOneNum.color = ixlavo.hotfix.Utils.GetColorByString("FF3E3E");
        }
        m_LowTenNum.text = nLow + "/8";
        m_LowOneNum.text = nLow + "/1";
        // Same rule for the high pool's item.
        int nHigh = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(105102019);
        m_HighOneNum.color = ixlavo.hotfix.Utils.GetColorByString("1C2832");
        m_HighTenNum.color = ixlavo.hotfix.Utils.GetColorByString("1C2832");
        if (nHigh < 8)
        {
            m_HighTenNum.color = ixlavo.hotfix.Utils.GetColorByString("FF3E3E");
        }
        if (nHigh < 1)
        {
            m_HighOneNum.color = ixlavo.hotfix.Utils.GetColorByString("FF3E3E");
        }
        m_HighTenNum.text = nHigh + "/8";
        m_HighOneNum.text = nHigh + "/1";
        
    }
	#region BaseMethods

	/// <summary>
	/// Undoes Awake's registrations; HandleOnDisable is given the root's own name so its name check
	/// passes.
	/// </summary>
	public override void Dispose()
	{
		AttributeList tAttributeList = rootObj.GetComponent<AttributeList>();

		HandleOnDisable(rootObj.name);
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnAfterEnableComponet, HandleOnEnable);
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnBeforeDisableComponet, HandleOnDisable);
	}

	/// <summary>
	/// InitInspector must come first because every later call reads the bound fields. The low pool
	/// is shown and filled by default.
	/// </summary>
	public override void Awake()
	{
		InitInspector(); //勿删
        CheckItemRedPoint();
        CheckFreeRedPoint();
        m_LowRollPanel.SetActive(true);
        m_HighRollPanel.SetActive(false);
        InitNum();
        m_FreePanel.SetActive(false);
        InitFreeAct();
        SetRollItemInfo(ELuckyRollType.ELRT_LowPool);
		// Registers the coin and roll handlers right away using the root's own name, then listens
		// for later enable and disable notifications that add or remove them again.
		HandleOnEnable(rootObj.name);

		CEventManager.Instance.RegisterEvent<string>(EEventType.OnAfterEnableComponet, HandleOnEnable);
		CEventManager.Instance.RegisterEvent<string>(EEventType.OnBeforeDisableComponet, HandleOnDisable);
	}

	#endregion
    /// <summary>
    /// Switches to the high pool; the wheel is reset before its slots are refilled, so no spin from
    /// the other pool lands on the new items.
    /// </summary>
    public void OnClickHighBtn()
    {
        m_HighRollPanel.SetActive(true);
        m_LowRollPanel.SetActive(false);
        StopRollAndClear();
        SetRollItemInfo(ELuckyRollType.ELRT_HighPool);
    }
    public void OnClickLowBtn()
    {
        m_HighRollPanel.SetActive(false);
        m_LowRollPanel.SetActive(true);
        StopRollAndClear();
        SetRollItemInfo(ELuckyRollType.ELRT_LowPool);
    }
    /// <summary>
    /// Puts each pool entry's item into the slot named by its RollId; entries outside 0-7 are
    /// skipped, and slots with no entry keep their previous item. An unknown type yields an empty
    /// list and changes nothing.
    /// </summary>
    public void SetRollItemInfo(ELuckyRollType vType)
    {
        ServerConfig tServerConfig = GameManager.gameManager.ServerCfg;
        List<GC_DispatchEventList.GC_SearchFriend_Ret.LuckyRollItem> nRoll = new List<GC_DispatchEventList.GC_SearchFriend_Ret.LuckyRollItem>();
        if (vType == ELuckyRollType.ELRT_HighPool)
        {
            nRoll = GameManager.gameManager.PlayerDataPool.HighLuckyRollInfo;
        } 
        else if (vType == ELuckyRollType.ELRT_LowPool)
        {
            nRoll = GameManager.gameManager.PlayerDataPool.LowLuckyRollInfo;
        }
        for (int i = 0; i < nRoll.Count; i++)
        {
            if (nRoll[i].RollId >= 0 && nRoll[i].RollId < 8)
            {
                CItem nCItem = new CItem();
                nCItem.ItemShowGetPath = false;
                nCItem.ItemId = nRoll[i].ItemId;
                m_FireWorks[nRoll[i].RollId].ChangeItem(nCItem);
                m_FireWorks[nRoll[i].RollId].m_ShowGetPath = false;
            }
        }
    }
    public void SetBtnState()
    {

    }
    /// <summary>
    /// Checks the high-pool item count against the ten-roll cost of 8 before sending, otherwise
    /// shows tip 139000. This only sends the request; the wheel starts only in InitStart or
    /// InitTenRoll.
    /// </summary>
    public void OnClickHighTen()
    {
        if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(105102019) < 8)
        {
            MessageTipManager.ShowTips(139000);
            return;
        }
        // ReqType 3 selects the high pool and 2 the low; SelectIndex 1 is a single roll and 2 a
        // ten-roll, as in all four click handlers.
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_TimeLimitActivity_Ask ask = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_TimeLimitActivity_Ask();
        ask.TimeLimitActivityId = 26;
        ask.ReqType = 3;
        ask.SelectIndex = 2;
        NetworkSystem.Instance.SendMessage(ask);
    }
    /// <summary>
    /// Same as OnClickHighTen with a cost of 1 and SelectIndex 1.
    /// </summary>
    public void OnClickHighOne()
    {
        if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(105102019) < 1)
        {
            MessageTipManager.ShowTips(139000);
            return;
        }
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_TimeLimitActivity_Ask ask = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_TimeLimitActivity_Ask();
        ask.TimeLimitActivityId = 26;
        ask.ReqType = 3;
        ask.SelectIndex = 1;
        NetworkSystem.Instance.SendMessage(ask);
    }
    /// <summary>
    /// Low-pool single roll: costs 1 of the low-pool item and sends ReqType 2 with SelectIndex 1.
    /// </summary>
    public void OnClickLowOne()
    {
        if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(105102018) < 1)
        {
            MessageTipManager.ShowTips(139000);
            return;
        }
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_TimeLimitActivity_Ask ask = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_TimeLimitActivity_Ask();
        ask.TimeLimitActivityId = 26;
        ask.ReqType = 2;
        ask.SelectIndex = 1;
        NetworkSystem.Instance.SendMessage(ask);
    }
    public void OnClickLowTen()
    {
        if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(105102018) < 8)
        {
            MessageTipManager.ShowTips(139000);
            return;
        }
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_TimeLimitActivity_Ask ask = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_TimeLimitActivity_Ask();
        ask.TimeLimitActivityId = 26;
        ask.ReqType = 2;
        ask.SelectIndex = 2;
        NetworkSystem.Instance.SendMessage(ask);
    }
    /// <summary>
    /// Copies every row of the award table into a new list, in the table dictionary's enumeration
    /// order.
    /// </summary>
    private List<Tab_XianYuShengHuiAward> GetAwardList()
    {
        List<Tab_XianYuShengHuiAward> tTab_XianYuShengHuiAwards = new List<Tab_XianYuShengHuiAward>();
        Dictionary<int, Tab_XianYuShengHuiAward>.Enumerator enumerator = DataInstance<Tab_XianYuShengHuiAward>.Instance.GetData().GetEnumerator();
        while (enumerator.MoveNext())
        {
            Tab_XianYuShengHuiAward item = enumerator.Current.Value;
            tTab_XianYuShengHuiAwards.Add(item);
        }
        return tTab_XianYuShengHuiAwards;
    }
    /// <summary>
    /// Red points follow the ten-roll cost: each pool's two markers show when it holds at least 8
    /// of its item.
    /// </summary>
    private void CheckItemRedPoint()
    {
        int nLow = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(105102018);
        int nHigh = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(105102019);
        if (nLow >= 8)
        {
            m_LowRed.SetActive(true);
            m_LowRed2.SetActive(true);
        }
        else
        {
            m_LowRed.SetActive(false);
            m_LowRed2.SetActive(false);
        }
        if (nHigh >= 8)
        {
            m_HighRed.SetActive(true);
            m_HighRed2.SetActive(true);
        }
        else
        {
            m_HighRed.SetActive(false);
            m_HighRed2.SetActive(false);
        }
    }
}
