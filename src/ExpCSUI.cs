/*
 * Shows one of several sub-panels chosen by an integer type that arrives through the ET_EXP_TYPE
 * event, and turns clicks in them into network requests. Awake binds widgets by fixed index from
 * the attribute list and listens for activation events. HandleOnEnable then subscribes the panel
 * events, and HandleOnDisable or Dispose removes them along with the two named effects.
 * OpenExpCSUI fills the chosen panel from player data, the backpack and data tables, and Update
 * refreshes the end-panel countdown and the ShouHu lost-experience labels every frame. A type-5
 * open stores m_BestShouHuItemId for OnClickOpShouHu0Btn, and the visibility of m_CoinOne and
 * m_CoinTwo is the encouragement choice that OnClickOkBtn reads.
 */
using Games.Item;
using Shark;
using System;
using System.Collections;
using ixlavo.hotfix;
using UnityEngine;

public class ExpCSUI : ComponentBase
{
    public GameObject m_Encourage;
    public GameObject m_Potion;
    public GameObject m_End;

    public GameObject m_CoinOne;
    public GameObject m_CoinTwo;

    public UILabel m_ExpPotionTitle;
    public GameObject m_PrefExpPotionUnit;
    public UIGrid m_ExpPotionGrid;

    public UILabel m_Time;
    public UILabel m_Kill;
    public UILabel m_Exp;
    public UILabel m_TimeCounter;
    /// <summary>
    /// Time at which the end panel closes itself. The type-0 open sets it to the current server
    /// time plus the table's WaitEndTime, and FixedUpdate compares it with server time every frame.
    /// </summary>
    public DateTime m_EndTime;

    public GameObject m_BestRecord;
    public UILabel m_BestRecordLabel;

    public GameObject m_BestRecordEffectPos;
    public GameObject m_WinEffectPos;
    /// <summary>
    /// Backpack item ids checked in this order when the potion list is built. Each id adds at most
    /// one row, so the list has at most four rows.
    /// </summary>
    private int[] m_ExpPitionItemIdArray = { 103500004, 103500003, 103500002, 103500001 };
    /// <summary>
    /// Shop item ids offered as purchase rows, used only when none of the potion ids above is in
    /// the backpack.
    /// </summary>
    private int[] m_ExpPitionShopItemIdArray = { 6000001 };
    /// <summary>
    /// Item ids looked for in the backpack during a type-5 open. Among copies that have not
    /// expired, the id with the highest GetShouHuExpRate wins.
    /// </summary>
    private int[] m_ExpShouHuItemIdArray = { 110010043, 110010053 };
    /// <summary>
    /// Shop item ids for the two purchase offers in the ShouHu panel. Index 0 feeds m_ShouHu1 and
    /// OnClickOpShouHu1Btn, and index 1 feeds m_ShouHu2 and OnClickOpShouHu2Btn.
    /// </summary>
    private int[] m_ExpShouHuShopItemIdArray = { 1000014, 6000008 };
    public GameObject m_ShouHu;
    public GameObject m_ShouHuNone;
    public UILabel m_ShouHuNoneTitle;
    public UILabel m_ShouHuNoneRate;
    public UILabel m_ShouHuNoneExpLost;
    public UILabel m_ShouHuNoneBottom;
    public GameObject m_ShouHu1;
    public GameObject m_ShouHu2;
    public GameObject m_ShouHuExist;
    public UILabel m_ShouHuExistTitle;
    public UILabel m_ShouHuExistExpLost;
    public UILabel m_ShouHuExistBottom;
    public GameObject m_ShouHu0;
    /// <summary>
    /// Zero means no active guardian was found. It is reset to zero at the start of each type-5
    /// open, before the backpack is scanned.
    /// </summary>
    private int m_BestShouHuItemId;
    /// <summary>
    /// Rate of m_BestShouHuItemId as returned by GetShouHuExpRate. It is shown with a percent sign
    /// in the ShouHu-exist view.
    /// </summary>
    private int m_BestShouHuRate;
    /// <summary>
    /// Each effect name is both the resource path under UIEffect/ and the effect's group name,
    /// which lets HandleOnDisable remove the effect using the same string.
    /// </summary>
    private const string BestRecordEffectName = "BG_UI_jingyanjiesuan_01";
    private const string WinEffectName = "BG_ui_fuben_shengli_01";
    private float m_ClickEncourageBtnTime;

    /// <summary>
    /// Widgets are bound by their position in the attribute list, so reordering the prefab's list
    /// entries breaks these assignments. m_CoinTwo reads index 15 even though it is assigned first.
    /// </summary>
    public override void Awake()
    {
        var comList = GetAttrList();
        m_CoinTwo = comList.m_lstGameObj[15];
        m_Encourage = comList.m_lstGameObj[0];
        m_Potion = comList.m_lstGameObj[1];
        m_End = comList.m_lstGameObj[2];
        m_CoinOne = comList.m_lstGameObj[3];
        m_ExpPotionTitle = comList.m_lstLabel[0];
        m_PrefExpPotionUnit = comList.m_lstGameObj[4];
        m_ExpPotionGrid = comList.m_lstGameObj[5].GetComponent<UIGrid>();
        m_Time = comList.m_lstLabel[1];
        m_Kill = comList.m_lstLabel[2];
        m_Exp = comList.m_lstLabel[3];
        m_TimeCounter=comList.m_lstLabel[4];
        m_BestRecord = comList.m_lstGameObj[6];
        m_BestRecordLabel = comList.m_lstLabel[5];
        m_BestRecordEffectPos = comList.m_lstGameObj[7];
        m_WinEffectPos = comList.m_lstGameObj[8];
        m_ShouHu = comList.m_lstGameObj[9];
        m_ShouHuNone= comList.m_lstGameObj[10];
        m_ShouHuNoneTitle = comList.m_lstLabel[6];
        m_ShouHuNoneRate = comList.m_lstLabel[7];
        m_ShouHuNoneExpLost = comList.m_lstLabel[8];
        m_ShouHuNoneBottom = comList.m_lstLabel[9];
        m_ShouHu1 = comList.m_lstGameObj[11];
        m_ShouHu2 = comList.m_lstGameObj[12];
        m_ShouHuExist = comList.m_lstGameObj[13];
        m_ShouHuExistTitle = comList.m_lstLabel[10];
        m_ShouHuExistExpLost = comList.m_lstLabel[11];
        m_ShouHuExistBottom = comList.m_lstLabel[12];
        m_ShouHu0 = comList.m_lstGameObj[14];

        // Nine buttons are registered here, and Dispose removes indices 0 to 8, so adding a button
        // also means raising that loop bound. Buttons 2, 5 and 6 all close the UI.
        Utils.RegistButtonOnClickEnvent(comList.m_lstUIButton[0], OnClickOkBtn);
        Utils.RegistButtonOnClickEnvent(comList.m_lstUIButton[1], OnClickCancelBtn);
        Utils.RegistButtonOnClickEnvent(comList.m_lstUIButton[2], OnClickCloseBtn);
        Utils.RegistButtonOnClickEnvent(comList.m_lstUIButton[3], OnClickCoinOneBtn);
        Utils.RegistButtonOnClickEnvent(comList.m_lstUIButton[4], OnClickCoinTwoBtn);
        Utils.RegistButtonOnClickEnvent(comList.m_lstUIButton[5], OnClickCloseBtn);
        Utils.RegistButtonOnClickEnvent(comList.m_lstUIButton[6], OnClickCloseBtn);
        Utils.RegistButtonOnClickEnvent(comList.m_lstUIButton[7], OnClickOpShouHu1Btn);
        Utils.RegistButtonOnClickEnvent(comList.m_lstUIButton[8], OnClickOpShouHu2Btn);

        // Subscribes the panel events at once for this object. Later activations and deactivations
        // repeat the subscribe and unsubscribe through ET_OnActive and ET_OnDeActive, filtered by
        // object name.
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ET_OnActive, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ET_OnDeActive, HandleOnDisable);
    }

    /// <summary>
    /// Undoes Awake in three steps: button handlers first, then the panel-event subscriptions
    /// through HandleOnDisable, then the activation listeners.
    /// </summary>
    public override void Dispose()
    {
        var attrList = rootTransform.GetComponent<AttributeList>();
        for (int i = 0; i < 9; i++)
        {
            Utils.RemoveButtonOnClickEnvent(attrList.m_lstUIButton[i]);
        }
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_OnActive, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_OnDeActive, HandleOnDisable);
    }

    /// <summary>
    /// Activation events carry an object name and also fire for other objects. The name check
    /// limits the subscription to this panel's root.
    /// </summary>
    private void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.RegisterEvent<int>(EEventType.ET_EXP_TYPE, OpenExpCSUI);
        CEventManager.Instance.RegisterEvent<long,int>(EEventType.ET_BEST_EXP_RECORD, ShowBestRecord);
        CEventManager.Instance.RegisterEvent<int>(EEventType.ET_SWITCH_EXP_ENCOURAGE_TYPE, SwitchEncourageType);
        CEventManager.Instance.RegisterEvent(EEventType.ET_CLOSE_EXP_SUB_UI, CloseExpSubUI);
    }

    /// <summary>
    /// Mirrors HandleOnEnable and also removes the best-record and win effects by group name, so
    /// they do not outlive the panel.
    /// </summary>
    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.ET_EXP_TYPE, OpenExpCSUI);
        CEventManager.Instance.UnRegisterEvent<long, int>(EEventType.ET_BEST_EXP_RECORD, ShowBestRecord);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.ET_SWITCH_EXP_ENCOURAGE_TYPE, SwitchEncourageType);
        CEventManager.Instance.UnRegisterEvent(EEventType.ET_CLOSE_EXP_SUB_UI, CloseExpSubUI);
        EffectManager.Instance.RemoveByGroupName(BestRecordEffectName);
        EffectManager.Instance.RemoveByGroupName(WinEffectName);
    }

    public override void Update()
    {
        FixedUpdate();
    }

    /// <summary>
    /// Recomputes labels every frame while their panels are visible, so they follow server time and
    /// changes to ExpLost without waiting for a new event.
    /// </summary>
    private void FixedUpdate()
    {
        if (m_End.activeSelf)
        {
            // Multiplying by 10000 treats server time as milliseconds and turns it into DateTime
            // ticks of 100 ns, so 1500 ms becomes 15,000,000 ticks (1.5 s). m_EndTime is built the
            // same way, so only the difference between the two matters.
            TimeSpan leaveTime = m_EndTime - new DateTime(ServerTimeHelper.CurServerTime * 10000);
            // The cast truncates toward zero, so any remaining time strictly between -1 and 1
            // second triggers the close; for example, both 0.6 s and -0.4 s give 0.
            if ((int)leaveTime.TotalSeconds == 0)
                UIManager.CloseUI((int)EUIID.UI_ExpCS_New, true, false);

            m_TimeCounter.text = StrDictionary.GetClientDictionaryString("#{50403}", leaveTime.TotalSeconds);
        }
        if(m_ShouHu.activeSelf)
        {
            // Once the mission flag is set, lost experience is shown as 0 instead of ExpLost. A
            // type-5 open applies the same rule, and both the None and Exist labels are updated
            // here whichever view is showing.
            bool bonus = GameManager.gameManager.MissionManager.Missions.GetMissionFlagById(EMissionFlagId.EM_FlagExpCopySceneBounsFinished);
            if (bonus)
            {
                m_ShouHuNoneExpLost.text = StrDictionary.GetClientDictionaryString("#{50037}", "0");
                m_ShouHuExistExpLost.text = StrDictionary.GetClientDictionaryString("#{50037}", "0");
            }
            else
            {
                m_ShouHuNoneExpLost.text = StrDictionary.GetClientDictionaryString("#{50037}", Utils.GetExpString(GameManager.gameManager.PlayerDataPool.ExpCSData.ExpLost));
                m_ShouHuExistExpLost.text = StrDictionary.GetClientDictionaryString("#{50037}", Utils.GetExpString(GameManager.gameManager.PlayerDataPool.ExpCSData.ExpLost));
            }
            
        }
    }

    /// <summary>
    /// Each type value has its own if block. Types 3, 4 and 0 switch among the encouragement,
    /// potion and end panels. Type 5 only turns on the ShouHu panel and leaves the others as they
    /// are. Any other value changes nothing.
    /// </summary>
    public void OpenExpCSUI(int type)
    {
        if (type == 3)//选择鼓舞方式界面
        {
            m_Encourage.SetActive(true);
            m_Potion.SetActive(false);
            m_End.SetActive(false);
            // With Buff at 5 or more the second coin choice is preselected; below 5 the first one
            // is. Whichever is visible is what OnClickOkBtn sends.
            if (GameManager.gameManager.PlayerDataPool.ExpCSData.Buff >= 5)
            {
                m_CoinOne.SetActive(false);
                m_CoinTwo.SetActive(true);
            }
            else
            {
                m_CoinOne.SetActive(true);
                m_CoinTwo.SetActive(false);
            }
        }

        if (type == 4)//选择药水界面
        {
            m_Encourage.SetActive(false);
            m_Potion.SetActive(true);
            m_End.SetActive(false);

            CItemContainer backPack = GameManager.gameManager.PlayerDataPool.BackPack;
            // Rows from an earlier open are cleared before the rebuild, so reopening the panel
            // does not stack duplicate rows.
            NGUITools.DestroyChildren(m_ExpPotionGrid.gameObject.transform);
            m_ExpPotionGrid.gameObject.SetActive(true);
            for (int i = 0; i < m_ExpPitionItemIdArray.Length; i++)
            {
                // A bound copy takes priority over an unbound one with the same id. Only one of
                // the two gets a row, showing that stack's count.
                CItem tempBindItem = backPack.GetBindItemByItemId(m_ExpPitionItemIdArray[i]);
                CItem tempItem = backPack.GetItemByItemId(m_ExpPitionItemIdArray[i]);
                if (tempBindItem == null && tempItem == null)
                {
                    continue;
                }
                if (tempBindItem != null)
                {
                    var newItem = NGUITools.AddChild(m_ExpPotionGrid.gameObject, m_PrefExpPotionUnit, true);
                    ExpPotionUnit comp = CheckAndAddComp<ExpPotionUnit>(newItem, true);
                    comp.SetExpPotion(tempBindItem.ItemId, tempBindItem.ItemGuid, tempBindItem.ItemCount);
                }
                else if (tempItem != null)
                {
                    var newItem = NGUITools.AddChild(m_ExpPotionGrid.gameObject, m_PrefExpPotionUnit, true);
                    ExpPotionUnit comp = CheckAndAddComp<ExpPotionUnit>(newItem, true);
                    comp.SetExpPotion(tempItem.ItemId, tempItem.ItemGuid, tempItem.ItemCount);
                }
            }

            // An empty grid means none of the potion ids is held, so the shop rows are shown
            // instead, under a different title.
            if (m_ExpPotionGrid.GetChildList().Count == 0)
            {
                for (int i = 0; i < m_ExpPitionShopItemIdArray.Length; i++)
                {
                    var newItem = NGUITools.AddChild(m_ExpPotionGrid.gameObject, m_PrefExpPotionUnit, true);
                    ExpPotionUnit comp = CheckAndAddComp<ExpPotionUnit>(newItem, true);
                    comp.CreateExpPotion(m_ExpPitionShopItemIdArray[i]);
                }

                m_ExpPotionTitle.text = StrDictionary.GetClientDictionaryString("#{1669156}");
            }
            else
            {
                m_ExpPotionTitle.text = StrDictionary.GetClientDictionaryString("#{1669157}");
            }

            // Reposition lays out the newly added rows, and ResetPosition on the parent scroll
            // view returns the list to its start. The grid's parent is expected to carry a
            // UIScrollView.
            m_ExpPotionGrid.transform.GetComponent<UIGrid>().Reposition();
            m_ExpPotionGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
        }

        if (type == 0)
        {
            m_Encourage.SetActive(false);
            m_Potion.SetActive(false);
            m_End.SetActive(true);
			
            var _obj = GameManager.gameManager.PlayerDataPool.ExpCSData;

            m_Kill.text = _obj.MonsterKillNum.ToString();

            // Experience is shown with two truncated decimals in units of 10^4, 10^8 or 10^12,
            // plus the matching dictionary suffix. For example, Exp 123456789 gives 123456789 /
            // 10^8 = 1 and 23456789 / 10^6 = 23, which shows as "1.23" with the 10^8 suffix.
            // Values below 10000 are printed as they are.
            long wan = 10000;
            long yi = 100000000;
            long wanyi = 1000000000000;

            if (_obj.Exp < wan)
                m_Exp.text = _obj.Exp.ToString();
            else if (_obj.Exp < yi)
                m_Exp.text = _obj.Exp / wan + "." + (_obj.Exp % wan / (wan / 100)).ToString("D2") + StrDictionary.GetClientDictionaryString("#{1669005}");
            else if (_obj.Exp < wanyi)
                m_Exp.text = _obj.Exp / yi + "." + (_obj.Exp % yi / (yi / 100)).ToString("D2") + StrDictionary.GetClientDictionaryString("#{1669006}");
            else
                m_Exp.text = _obj.Exp / wanyi + "." + (_obj.Exp % wanyi / (wanyi / 100)).ToString("D2") + StrDictionary.GetClientDictionaryString("#{1669007}");
            // Table row 702 supplies both the displayed duration and the end-panel wait. If the
            // row is missing, m_Time and m_EndTime keep their previous values.
            Tab_CopySceneLimit _data = DataInstance<Tab_CopySceneLimit>.Instance.GetDataById(702);
            if (_data != null)
            {
                // LogicTime is in milliseconds and is split into minutes and leftover seconds. For
                // example, 905000 ms is 905 s, shown as 15 and 5 around the two unit strings.
                m_Time.text = (_data.LogicTime / 1000) / 60 + StrDictionary.GetClientDictionaryString("#{1662057}") + (_data.LogicTime / 1000) % 60 + StrDictionary.GetClientDictionaryString("#{1662058}");
                m_EndTime = new DateTime(ServerTimeHelper.CurServerTime * 10000).AddSeconds(_data.WaitEndTime / 1000);
            }

            EffectManager.Instance.CreateEffect("UIEffect/" + WinEffectName, m_WinEffectPos, EffectLogic.PlayStyle.NORMAL, WinEffectName);
            GameManager.gameManager.SoundManager.PlaySoundEffect((int)EEffectSoundId.EES_Male_Btn02);
        }

        if (type == 5)//守护界面
        {
            m_ShouHu.SetActive(true);
            m_BestShouHuItemId = 0;
            m_BestShouHuRate = 0;
            CItemContainer backPack = GameManager.gameManager.PlayerDataPool.BackPack;
            // Checks every backpack slot for each candidate id, skips null slots, and counts an
            // item only while its ActiveTime is not earlier than the current server time. The
            // first match becomes the best. A later match replaces it only with a strictly higher
            // rate, so on a tie the id that comes earlier in m_ExpShouHuItemIdArray is kept.
            for (int i = 0; i < m_ExpShouHuItemIdArray.Length; i++)
            {
                for (int j = 0; j < backPack.GetItemCount(); j++)
                {
                    CItem tempItem = backPack.ItemList[j];
                    if (tempItem != null)
                    {
                        if (tempItem.ItemId == m_ExpShouHuItemIdArray[i])
                        {
                            if (tempItem.ActiveTime >= ServerTimeHelper.CurServerTime)
                            {
                                if (m_BestShouHuItemId == 0)
                                {
                                    m_BestShouHuItemId = tempItem.ItemId;
                                    m_BestShouHuRate = ExpCopySceneStageUILogic.GetShouHuExpRate(m_BestShouHuItemId);
                                }
                                else
                                {
                                    int tempRate = ExpCopySceneStageUILogic.GetShouHuExpRate(tempItem.ItemId);
                                    if (tempRate > m_BestShouHuRate)
                                    {
                                        m_BestShouHuItemId = tempItem.ItemId;
                                        m_BestShouHuRate = tempRate;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // No active item was found, so the None view shows two shop offers built from the shop
            // and item tables. If a table row is missing, that offer's widget is left as it was.
            if (m_BestShouHuItemId == 0)
            {
                m_ShouHuNone.SetActive(true);
                m_ShouHuExist.SetActive(false);
                var shopitem = DataInstance<Tab_ShopItem>.Instance.GetDataById(m_ExpShouHuShopItemIdArray[0]);
                if (shopitem != null)
                {
                    var temp = DataInstance<Tab_CommonItem>.Instance.GetDataById(shopitem.ItemID);
                    if (temp != null)
                    {
                        m_ShouHu1.SetActive(true);
                        CItem obj = new CItem();
                        obj.ItemId = temp.Id;
                        UIItemCtrl Ctrl = CheckAndAddComp<UIItemCtrl>(m_ShouHu1.transform.Find("Item").gameObject, true);
                        Ctrl.ChangeItem(obj);
                        m_ShouHu1.transform.Find("NameLabel").GetComponent<UILabel>().text = temp.Name;
                        m_ShouHu1.transform.Find("CoinIcon").GetComponent<UISprite>().spriteName = Utils.GetMoneyIcon((MONEYTYPE)shopitem.GoldType);
                        m_ShouHu1.transform.Find("CoinLabel").GetComponent<UILabel>().text = "" + shopitem.PayGold;
                    }
                    // The rate label uses the first offer's item and is set even when that item's
                    // row is missing.
                    m_ShouHuNoneRate.text = StrDictionary.GetClientDictionaryString("#{50036}", ExpCopySceneStageUILogic.GetShouHuExpRate(shopitem.ItemID) + "%");
                }

                var shopitem2 = DataInstance<Tab_ShopItem>.Instance.GetDataById(m_ExpShouHuShopItemIdArray[1]);
                if (shopitem2 != null)
                {
                    var temp2 = DataInstance<Tab_CommonItem>.Instance.GetDataById(shopitem2.ItemID);
                    if (temp2 != null)
                    {
                        m_ShouHu2.SetActive(true);
                        CItem obj = new CItem();
                        obj.ItemId = temp2.Id;
                        // Only the second offer marks its display item as bound.
                        obj.BindFlag = true;
                        UIItemCtrl Ctrl = CheckAndAddComp<UIItemCtrl>(m_ShouHu2.transform.Find("Item").gameObject, true);
                        Ctrl.ChangeItem(obj);
                        m_ShouHu2.transform.Find("NameLabel").GetComponent<UILabel>().text = temp2.Name;
                        m_ShouHu2.transform.Find("CoinIcon").GetComponent<UISprite>().spriteName = Utils.GetMoneyIcon((MONEYTYPE)shopitem2.GoldType);
                        m_ShouHu2.transform.Find("CoinLabel").GetComponent<UILabel>().text = "" + shopitem2.PayGold;
                    }
                }
                m_ShouHuNoneTitle.text = StrDictionary.GetClientDictionaryString("#{50035}");
                bool bonus = GameManager.gameManager.MissionManager.Missions.GetMissionFlagById(EMissionFlagId.EM_FlagExpCopySceneBounsFinished);
                if (bonus)
                {
                    m_ShouHuNoneExpLost.text = StrDictionary.GetClientDictionaryString("#{50037}", "0");
                }
                else
                {
                    m_ShouHuNoneExpLost.text = StrDictionary.GetClientDictionaryString("#{50037}", Utils.GetExpString(GameManager.gameManager.PlayerDataPool.ExpCSData.ExpLost));
                }
                m_ShouHuNoneBottom.text = StrDictionary.GetClientDictionaryString("#{50038}");
            }
            else
            {
                // At least one active item was found, so the Exist view shows it with its rate.
                // Its lost-experience label follows the same mission-flag rule as the None view.
                m_ShouHuNone.SetActive(false);
                m_ShouHuExist.SetActive(true);
                var temp = DataInstance<Tab_CommonItem>.Instance.GetDataById(m_BestShouHuItemId);
                if (temp != null)
                {
                    m_ShouHu0.SetActive(true);
                    CItem obj = new CItem();
                    obj.ItemId = temp.Id;
                    UIItemCtrl Ctrl = CheckAndAddComp<UIItemCtrl>(m_ShouHu0.transform.Find("Item").gameObject, true);
                    Ctrl.ChangeItem(obj);
                    m_ShouHu0.transform.Find("DescLabel").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1672002}") + m_BestShouHuRate + "%";
                }
                m_ShouHuExistTitle.text = StrDictionary.GetClientDictionaryString("#{50039}");
                bool bonus = GameManager.gameManager.MissionManager.Missions.GetMissionFlagById(EMissionFlagId.EM_FlagExpCopySceneBounsFinished);
                if (bonus)
                {
                    m_ShouHuExistExpLost.text = StrDictionary.GetClientDictionaryString("#{50037}", "0");
                }
                else
                {
                    m_ShouHuExistExpLost.text = StrDictionary.GetClientDictionaryString("#{50037}", Utils.GetExpString(GameManager.gameManager.PlayerDataPool.ExpCSData.ExpLost));
                }
                m_ShouHuExistBottom.text = StrDictionary.GetClientDictionaryString("#{50038}");
            }
        }
    }

    /// <summary>
    /// Sends Type 0 with the first shop item id placed in the ItemGuid field.
    /// </summary>
    public void OnClickOpShouHu1Btn()
    {
        var codeObj = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_ExpShouHu_Ask();
        codeObj.ItemGuid = m_ExpShouHuShopItemIdArray[0];
        codeObj.Type = 0;
        NetworkSystem.Instance.SendMessage(codeObj);
    }

    /// <summary>
    /// Same request as OnClickOpShouHu1Btn, for the offer at index 1 shown in m_ShouHu2.
    /// </summary>
    public void OnClickOpShouHu2Btn()
    {
        var codeObj = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_ExpShouHu_Ask();
        codeObj.ItemGuid = m_ExpShouHuShopItemIdArray[1];
        codeObj.Type = 0;
        NetworkSystem.Instance.SendMessage(codeObj);
    }

    /// <summary>
    /// Finds the first backpack item that matches m_BestShouHuItemId and is still active, then
    /// sends its guid with Type 1. This relies on an earlier type-5 open having set that id. If no
    /// matching active item remains, nothing is sent.
    /// </summary>
    public void OnClickOpShouHu0Btn()
    {
        CItemContainer backPack = GameManager.gameManager.PlayerDataPool.BackPack;
        CItem shouHuItem = null;
        for (int j = 0; j < backPack.ItemList.Count; j++)
        {
            if (backPack.ItemList[j].ItemId == m_BestShouHuItemId && backPack.ItemList[j].ActiveTime >= ServerTimeHelper.CurServerTime)
            {
                shouHuItem = backPack.ItemList[j];
                break;
            }
        }
        if (shouHuItem != null)
        {
            var codeObj = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_ExpShouHu_Ask();
            codeObj.ItemGuid = shouHuItem.ItemGuid;
            codeObj.Type = 1;
            NetworkSystem.Instance.SendMessage(codeObj);
        }
    }

    IEnumerator CloseEndUI()
    {
        yield return new WaitForSeconds(10f);
        UIManager.CloseUI((int)EUIID.UI_ExpCS_New, true, false);
    }

    /// <summary>
    /// Clicking flips this coin choice and hides the other one, so the two act as an exclusive
    /// toggle. Both can end up hidden.
    /// </summary>
    public void OnClickCoinOneBtn()
    {
        m_CoinOne.SetActive(!m_CoinOne.activeSelf);
        if (m_CoinTwo.activeSelf)
        {
            m_CoinTwo.SetActive(false);
        }
    }

    public void OnClickCoinTwoBtn()
    {
        m_CoinTwo.SetActive(!m_CoinTwo.activeSelf);
        if (m_CoinOne.activeSelf)
        {
            m_CoinOne.SetActive(false);
        }
    }

    public void OnClickOkBtn()
    {
        UIButton.m_fLastClickTime = 0;
        var codeObj = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_ExpEncourage_Ask();
        // Sends type 2 for the first coin choice and type 1 for the second. If neither is visible,
        // no request is sent.
        if(m_CoinOne.activeSelf)
        {
            codeObj.Type = (byte)2;
            NetworkSystem.Instance.SendMessage(codeObj);
        }
        else if(m_CoinTwo.activeSelf)
        {
            codeObj.Type = (byte)1;
            NetworkSystem.Instance.SendMessage(codeObj);
        }
    }

    /// <summary>
    /// Sends the encouragement request with type 3, whatever coin choice is shown.
    /// </summary>
    public void OnClickCancelBtn()
    {
        UIButton.m_fLastClickTime = 0;
        var codeObj = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_ExpEncourage_Ask();
        codeObj.Type = (byte)3;
        NetworkSystem.Instance.SendMessage(codeObj);
    }

    public void OnClickCloseBtn()
    {
        UIManager.CloseUI((int)EUIID.UI_ExpCS_New, true, false);
        GameManager.gameManager.SoundManager.PlaySoundEffect((int)EEffectSoundId.EES_Button_Click);
    }

    /// <summary>
    /// Closes the UI before asking the main player to leave the copy scene.
    /// </summary>
    public void OnClickQuitBtn()
    {
        UIManager.CloseUI((int)EUIID.UI_ExpCS_New, true, false);
        Singleton<ObjManager>.Instance.MainPlayer.QuitCopyScene();
    }

    /// <summary>
    /// Forwards the first parameter as the ET_EXP_TYPE payload. It reaches OpenExpCSUI only while
    /// the panel is subscribed through HandleOnEnable. vParam needs at least one element, and that
    /// element is expected to hold an int because the listener takes int.
    /// </summary>
    public static void OnOpenExpCSUI(bool bSync, object[] vParam)
    {
        CEventManager.Instance.FireEvent(EEventType.ET_EXP_TYPE, vParam[0]);
    }

    /// <summary>
    /// Type 0 appends ratio as a percentage, type 1 formats it with GetExpStringNoDot, and type 2
    /// hides the label while keeping the record object and effect. Any other type shows the label
    /// with its previous text.
    /// </summary>
    public void ShowBestRecord(long ratio,int type)
    {
        m_BestRecord.SetActive(true);
        EffectManager.Instance.CreateEffect("UIEffect/" + BestRecordEffectName, m_BestRecordEffectPos, EffectLogic.PlayStyle.NORMAL, BestRecordEffectName);
        m_BestRecordLabel.gameObject.SetActive(true);
        if(type==0)
        {
            m_BestRecordLabel.text = StrDictionary.GetClientDictionaryString("#{1669158}") + ratio + "%";
        }
        else if(type==1)
        {
            m_BestRecordLabel.text = StrDictionary.GetClientDictionaryString("#{1669158}") + Utils.GetExpStringNoDot(ratio);
        }
        else if(type==2)
        {
            m_BestRecordLabel.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Maps 1 and 2 to the same toggles as the coin buttons, so sending the same switch twice hides
    /// that choice again.
    /// </summary>
    public void SwitchEncourageType(int type)
    {
        if(type==1)
        {
            OnClickCoinOneBtn();
        }
        else if(type == 2)
        {
            OnClickCoinTwoBtn();
        }
    }

    /// <summary>
    /// Hides the encouragement, potion and ShouHu panels but leaves the end panel, so its countdown
    /// keeps running.
    /// </summary>
    public void CloseExpSubUI()
    {
        m_Encourage.SetActive(false);
        m_Potion.SetActive(false);
        m_ShouHu.SetActive(false);
    }
}
