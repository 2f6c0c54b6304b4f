/*
 * Drives the invest panel. It lists the reward rows of one invest type, shows one of three tip
 * layouts, and sends open or enlarge requests after a confirm box. SelectIndex holds the type
 * being viewed, MDId mission data holds the player's current type, and MDId2 is a bit set over row
 * slots shared with YuanBaoInvestPlusItem. Picking a type in the dropdown fires
 * YuanBaoInvestUI_ClicClickGift, which SelectUpdateInfo handles by rebuilding the list. An
 * InvestYuanBaoInfo event runs UpdateReqInfo to refresh money, tips and rows. Both listeners are
 * registered only while this panel's UI name is enabled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Games.GlobeDefine;
using Games.Item;
using Shark;

public class YuanBaoInvestPlusLogic : ComponentBase
{
    public UIGrid m_GiftGrid;
    public UIScrollView m_GiftScrollView;
    public GameObject m_GiftTypeObj;

    public UILabel m_BindYuanBao;
    public UILabel m_YuanBao;

    public const int MDId = 1092;
    public const int MDId2 = 1093;

    /// <summary>
    /// Defaults to type 13 and is replaced in Awake by the MDId value when that is non-zero.
    /// </summary>
    public int SelectIndex = 13;


    public UILabel m_Tips1;
    public UILabel m_Tips2;
    public UILabel m_Tips3;

    public GameObject m_Type1;
    public GameObject m_Type2;
    public GameObject m_Type3;

    public GameObject m_SelectPanel;
    public UIGrid m_SelectGrid;
    public GameObject m_SelectTypeObj;

    public UILabel m_SelectLable;
    public GameObject m_OnClickBg;
    public GameObject m_SelectBg;

    public override void Awake()
    {
        // Indices 0-16 of the attribute list map to fixed widgets, so the prefab's list order must
        // match.
        List<GameObject> list = GetAttrList().m_lstGameObj;

        m_GiftGrid = list[0].GetComponent<UIGrid>();
        m_GiftScrollView = list[1].GetComponent<UIScrollView>();
        m_GiftTypeObj = list[2];

        m_BindYuanBao = list[3].GetComponent<UILabel>();
        m_YuanBao = list[4].GetComponent<UILabel>();

        m_Tips1 = list[5].GetComponent<UILabel>();
        m_Tips2 = list[6].GetComponent<UILabel>();
        m_Tips3 = list[7].GetComponent<UILabel>();

        m_Type1 = list[8];
        m_Type2 = list[9];
        m_Type3 = list[10];

        m_SelectPanel = list[11];
        m_SelectGrid = list[12].GetComponent<UIGrid>();
        m_SelectTypeObj = list[13];

        m_SelectLable = list[14].GetComponent<UILabel>();

        m_SelectBg = list[15];
        m_OnClickBg = list[16];

        // Help is found by name two levels above the scroll view, and the Sprite children of
        // m_Type1 and m_Type2 act as the open and enlarge buttons; these names must exist in the
        // prefab.
        UIEventListener.Get(m_GiftScrollView.transform.parent.parent.Find("Help").gameObject).onClick = OnClickHelp;
        UIEventListener.Get(m_Type1.transform.Find("Sprite").gameObject).onClick = OnClickKaiTong;
        UIEventListener.Get(m_Type2.transform.Find("Sprite").gameObject).onClick = OnClickAddInvest;

        UIEventListener.Get(m_SelectPanel.transform.Find("Mask").gameObject).onClick = OnCloseSelect;
        UIEventListener.Get(m_OnClickBg).onClick = SelectBtnOnClick;

        // A non-zero MDId value makes the list open on the player's current type instead of the
        // default 13.
        int MissionReward = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)MDId);

        if (MissionReward != 0)
        {
            SelectIndex = MissionReward;
        }
        
        InitGift(SelectIndex);
        // Called directly with the panel's own root name so the listeners and money labels are set
        // up on first show, without waiting for an UpdateUIName event.
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UpdateUIName, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.DisableUIName, HandleOnDisable);
    }

    private void HandleOnEnable(string str)
    {
        // UpdateUIName and DisableUIName carry any UI's name, so calls for other panels are
        // ignored.
        if (!IsEqualObjName(str))
            return;

        CEventManager.Instance.RegisterEvent<int>(EEventType.YuanBaoInvestUI_ClicClickGift, SelectUpdateInfo);
        CEventManager.Instance.RegisterEvent(EEventType.InvestYuanBaoInfo, UpdateReqInfo);
        m_BindYuanBao.text = GameManager.gameManager.PlayerDataPool.Money.GetMoney_BindYuanBao().ToString();
        m_YuanBao.text = GameManager.gameManager.PlayerDataPool.Money.GetMoney_YuanBao().ToString();
    }

    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
            return;

        CEventManager.Instance.UnRegisterEvent<int>(EEventType.YuanBaoInvestUI_ClicClickGift, SelectUpdateInfo);
        CEventManager.Instance.UnRegisterEvent(EEventType.InvestYuanBaoInfo, UpdateReqInfo);
    }

    public void OnClickHelp(GameObject vObj)
    {
        // Literal \n sequences in the body string are turned into real line breaks before display.
        HelpTipsUI.OpenWaitBox(StrDictionary.GetClientDictionaryString("#{134201}").Replace(@"\n", "\n"),
            StrDictionary.GetClientDictionaryString("#{134200}"), NGUIText.Alignment.Left);
    }

    public void UpdateReqInfo()
    {
        m_BindYuanBao.text = GameManager.gameManager.PlayerDataPool.Money.GetMoney_BindYuanBao().ToString();
        m_YuanBao.text = GameManager.gameManager.PlayerDataPool.Money.GetMoney_YuanBao().ToString();

        int MissionReward = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)MDId);

        // Tips and list follow the MDId type here, but SelectIndex is left unchanged, so later
        // confirm boxes still use the last picked type.
        InitTipPanel(MissionReward);

        UpdateShopInfo();

        InitGift(MissionReward);
    }

    public void SelectUpdateInfo(int Index)
    {
        // Stores the picked type so the open and enlarge buttons act on it, rebuilds the list for
        // it and closes the dropdown.
        SelectIndex = Index;

        InitGift(Index);
        OnCloseSelect(null);
    }

    public void UpdateShopInfo()
    {
        if (m_GiftGrid == null)
            return;

        for (int i = 0; i < m_GiftGrid.GetChildList().Count; i++)
        {
            // Each grid child is a row built by InitGift; its button state is recomputed from the
            // current mission data and player level.
            CheckAndAddComp<YuanBaoInvestPlusItem>(m_GiftGrid.GetChildList()[i].gameObject).UpdateIsLingQuBtn();
        }
        // Fired after the rows are refreshed so listeners of JudgeInvestShowRedPoint see the new
        // mission data.
        CEventManager.Instance.FireEvent(EEventType.JudgeInvestShowRedPoint);
    }

    /// <summary>
    /// Confirm callback of OnClickKaiTong. Unbound YuanBao must cover the full MoneyConsum of
    /// SelectIndex; if not, the not-enough tip is shown. Otherwise a RecInvest request for
    /// SelectIndex is sent.
    /// </summary>
    public void InvestBtn(object param)
    {
        int YuanBao = GameManager.gameManager.PlayerDataPool.Money.GetMoney_YuanBao();
        Tab_YuanBaoInvestType YuanBaoInvestType = DataInstance<Tab_YuanBaoInvestType>.Instance.GetDataById(SelectIndex);

        if (YuanBaoInvestType == null)
        {
            return;
        }

        if (YuanBao < YuanBaoInvestType.MoneyConsum)
        {
            UIManager.ShowUI(UIInfo.YuanBaoNotEnoughUITip);
            return;
        }

        GC_DispatchEventList.GC_SearchFriend_Ret.CG_YuanBaoInvest_Ask ask = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_YuanBaoInvest_Ask();
        ask.OptType = (int)EventReturnEnum.YuanBaoInvestEvent_RecInvest;
        ask.YuanBaoInvestType = SelectIndex;
        NetworkSystem.Instance.SendMessage(ask);
    }

    /// <summary>
    /// Confirm callback of OnClickAddInvest, which needs only the cost difference. With the current
    /// type costing 1000 and the selected one 3000, 2000 YuanBao is enough and 1999 shows the tip.
    /// Returns silently if either the selected type or the MDId type has no table row.
    /// </summary>
    public void AddInvestBtnOnClick(object param)
    {
        int YuanBao = GameManager.gameManager.PlayerDataPool.Money.GetMoney_YuanBao();

        Tab_YuanBaoInvestType YuanBaoInvestType = DataInstance<Tab_YuanBaoInvestType>.Instance.GetDataById(SelectIndex);
        int NowMissionReward = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)MDId);
        Tab_YuanBaoInvestType NowYuanBaoInvestType = DataInstance<Tab_YuanBaoInvestType>.Instance.GetDataById(NowMissionReward);

        if (YuanBaoInvestType == null || NowYuanBaoInvestType == null)
        {
            return;
        }

        if (YuanBao < (YuanBaoInvestType.MoneyConsum - NowYuanBaoInvestType.MoneyConsum))
        {
            UIManager.ShowUI(UIInfo.YuanBaoNotEnoughUITip);
            return;
        }

        GC_DispatchEventList.GC_SearchFriend_Ret.CG_YuanBaoInvest_Ask ask = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_YuanBaoInvest_Ask();
        ask.OptType = (int)EventReturnEnum.YuanBaoInvestEvent_EnlargeYuanBaoInvest;
        ask.YuanBaoInvestType = SelectIndex;
        NetworkSystem.Instance.SendMessage(ask);
    }

    public void InitGift(int OpenIndex)
    {
        int MissionReward = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)MDId);

        // An unknown OpenIndex returns before anything is cleared, so the grid and labels stay as
        // they were.
        Tab_YuanBaoInvestType ti = DataInstance<Tab_YuanBaoInvestType>.Instance.GetDataById(OpenIndex);
        if (ti == null)
        {
            return;
        }

        m_SelectLable.text = ti.MoneyConsum.ToString();

        // Old rows are destroyed first, so each call rebuilds the grid from scratch.
        NGUITools.DestroyChildren(m_GiftGrid.transform);
        m_GiftScrollView.ResetPosition();

        // Rows are copied out of the table's dictionary into a list so they can be walked twice.
        Dictionary<int, Tab_YuanBaoInvest>.Enumerator m_Iter = DataInstance<Tab_YuanBaoInvest>.Instance.GetData().GetEnumerator();
        List<Tab_YuanBaoInvest> m_tTab_CloudPurchases = new List<Tab_YuanBaoInvest>();

        while (m_Iter.MoveNext())
        {
            m_tTab_CloudPurchases.Add(m_Iter.Current.Value);
        }

        if (m_tTab_CloudPurchases.Count > 0)
        {
            // The first pass adds rows of this type whose slot bit in MDId2 is clear; the second
            // pass adds those whose bit is set, so clear-bit rows are created first. Row ID 1305
            // belongs to type 13 and checks bit 5.
            for (int i = 0; i < m_tTab_CloudPurchases.Count; i++)
            {
                if (m_tTab_CloudPurchases[i].ID / 100 == OpenIndex && GetYuanBaoInvest(m_tTab_CloudPurchases[i].ID % 100))
                {
                    GameObject obj = NGUITools.AddChild(m_GiftGrid.gameObject, m_GiftTypeObj);
                    YuanBaoInvestPlusItem vTITAove = CheckAndAddComp<YuanBaoInvestPlusItem>(obj);
                    // The full row ID is passed as the item's Index; the item splits it again into
                    // type and slot.
                    vTITAove.InitItem(m_tTab_CloudPurchases[i], m_tTab_CloudPurchases[i].ID);
                    m_GiftGrid.Reposition();
                }
            }
            for (int i = 0; i < m_tTab_CloudPurchases.Count; i++)
            {
                if (m_tTab_CloudPurchases[i].ID / 100 == OpenIndex && !GetYuanBaoInvest(m_tTab_CloudPurchases[i].ID % 100))
                {
                    GameObject obj = NGUITools.AddChild(m_GiftGrid.gameObject, m_GiftTypeObj);
                    YuanBaoInvestPlusItem vTITAove = CheckAndAddComp<YuanBaoInvestPlusItem>(obj);
                    vTITAove.InitItem(m_tTab_CloudPurchases[i], m_tTab_CloudPurchases[i].ID);
                    m_GiftGrid.Reposition();
                }
            }
        }

        m_BindYuanBao.text = GameManager.gameManager.PlayerDataPool.Money.GetMoney_BindYuanBao().ToString();
        m_YuanBao.text = GameManager.gameManager.PlayerDataPool.Money.GetMoney_YuanBao().ToString();

        // The tip layout follows the player's MDId type, not OpenIndex, so browsing types changes
        // only the list and the cost label.
        InitTipPanel(MissionReward);
        // Reposition and ResetPosition run again once all rows exist, so the scroll view fits the
        // final content.
        m_GiftGrid.Reposition();
        m_GiftScrollView.ResetPosition();
    }

    public bool GetYuanBaoInvest(int Index)
    {
        // Same bit test as YuanBaoInvestPlusItem.GetYuanBaoInvest: true when bit Index of MDId2 is
        // clear.
        if ((GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)MDId2) & (1 << Index)) == 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Type is the player's MDId type and SelectIndex the type being viewed. Type 13, or Type equal
    /// to SelectIndex, shows m_Type3 with that type's cost. Any other non-zero Type shows m_Type2
    /// with the current cost and the extra cost (1000 and 3000 gives 2000). Type 0 shows m_Type1
    /// with the selected type's full cost. A missing table row returns without changing visibility.
    /// </summary>
    public void InitTipPanel(int Type)
    {
        Tab_YuanBaoInvestType ti = DataInstance<Tab_YuanBaoInvestType>.Instance.GetDataById(Type);
        Tab_YuanBaoInvestType next = DataInstance<Tab_YuanBaoInvestType>.Instance.GetDataById(SelectIndex);

        if (Type == 13
            || Type == SelectIndex)
        {
            if (ti == null)
            {
                return;
            }

            m_Tips3.text = StrDictionary.GetClientDictionaryString("#{134001}", ti.MoneyConsum);
            m_Tips3.gameObject.SetActive(true);
            m_Tips2.gameObject.SetActive(false);
            m_Tips1.gameObject.SetActive(false);

            m_Type3.SetActive(true);
            m_Type2.SetActive(false);
            m_Type1.SetActive(false);
            return;
        }

        if (Type != 0)
        {
            if (ti == null || next == null)
            {
                return;
            }

            m_Tips1.text = StrDictionary.GetClientDictionaryString("#{134001}", ti.MoneyConsum);
            m_Tips2.text = StrDictionary.GetClientDictionaryString("#{134002}", (next.MoneyConsum - ti.MoneyConsum));
            m_Tips3.gameObject.SetActive(false);
            m_Tips2.gameObject.SetActive(true);
            m_Tips1.gameObject.SetActive(true);

            m_Type3.SetActive(false);
            m_Type2.SetActive(true);
            m_Type1.SetActive(false);
        }
        else
        {
            if (next == null)
            {
                return;
            }

            m_Tips1.text = StrDictionary.GetClientDictionaryString("#{134000}");
            m_Tips2.text = StrDictionary.GetClientDictionaryString("#{134002}", (next.MoneyConsum));
            m_Tips3.gameObject.SetActive(false);
            m_Tips2.gameObject.SetActive(true);
            m_Tips1.gameObject.SetActive(true);

            m_Type3.SetActive(false);
            m_Type2.SetActive(false);
            m_Type1.SetActive(true);
        }
    }

    /// <summary>
    /// Opens a confirm box with the selected type's MoneyConsum and MoneyNum; OK calls InvestBtn,
    /// which checks money again before sending.
    /// </summary>
    public void OnClickKaiTong(GameObject vObj)
    {
        Tab_YuanBaoInvestType ti = DataInstance<Tab_YuanBaoInvestType>.Instance.GetDataById(SelectIndex);

        if (ti == null)
        {
            return;
        }

        MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{134202}", ti.MoneyConsum, ti.MoneyNum),
            null, new MessageBoxLogic.OnOKClickParam(InvestBtn), null, null, null, NGUIText.Alignment.Left, -1, -1,
            StrDictionary.GetClientDictionaryString("#{1663016}"), StrDictionary.GetClientDictionaryString("#{1663017}"));

        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
    }

    /// <summary>
    /// Needs table rows for both the current MDId type and SelectIndex. The box shows only the cost
    /// difference, matching the check in AddInvestBtnOnClick.
    /// </summary>
    public void OnClickAddInvest(GameObject vObj)
    {
        int MissionReward = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)MDId);

        Tab_YuanBaoInvestType last = DataInstance<Tab_YuanBaoInvestType>.Instance.GetDataById(MissionReward);
        if (last == null)
        {
            return;
        }

        Tab_YuanBaoInvestType ti = DataInstance<Tab_YuanBaoInvestType>.Instance.GetDataById(SelectIndex);
        if (ti == null)
        {
            return;
        }

        MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{134202}", (ti.MoneyConsum - last.MoneyConsum), ti.MoneyNum),
            null, new MessageBoxLogic.OnOKClickParam(AddInvestBtnOnClick), null, null, null, NGUIText.Alignment.Left, -1, -1,
            StrDictionary.GetClientDictionaryString("#{1663016}"), StrDictionary.GetClientDictionaryString("#{1663017}"));

        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
    }

    /// <summary>
    /// Used by the Mask click and after a pick; entries are destroyed so SelectBtnOnClick can
    /// rebuild them next time.
    /// </summary>
    public void OnCloseSelect(GameObject vObj)
    {
        m_SelectPanel.SetActive(false);

        NGUITools.DestroyChildren(m_SelectGrid.transform);
        m_SelectGrid.Reposition();
    }

    public void SelectBtnOnClick(GameObject vnObj)
    {
        // Background height is reset to 160 on each open and shrinks by 44 for each type-2 row
        // below the current type; two such rows give 160 - 88 = 72.
        m_SelectBg.gameObject.GetComponent<UIWidget>().height = 160;

        int MissionReward = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)MDId);

        // When the current MDId type is 13, the dropdown is not opened and keeps its old entries.
        if (MissionReward == 13)
        {
            return;
        }

        NGUITools.DestroyChildren(m_SelectGrid.transform);
        m_SelectGrid.Reposition();

        Dictionary<int, Tab_YuanBaoInvestType>.Enumerator m_Iter = DataInstance<Tab_YuanBaoInvestType>.Instance.GetData().GetEnumerator();
        List<Tab_YuanBaoInvestType> m_tTab_CloudPurchases = new List<Tab_YuanBaoInvestType>();

        while (m_Iter.MoveNext())
        {
            m_tTab_CloudPurchases.Add(m_Iter.Current.Value);
        }

        if (m_tTab_CloudPurchases.Count > 0)
        {
            for (int i = 0; i < m_tTab_CloudPurchases.Count; i++)
            {
                // Only type-2 rows with an ID at or above the current MDId type become entries;
                // lower type-2 rows only shrink the background.
                if (m_tTab_CloudPurchases[i].ID >= MissionReward)
                {
                    if (m_tTab_CloudPurchases[i].Type == 2)
                    {
                        GameObject obj = NGUITools.AddChild(m_SelectGrid.gameObject, m_SelectTypeObj);
                        // AddComponent on an active object runs YuanBaoPlusSelectTag.Awake at
                        // once, so its label is bound before InitItem writes to it.
                        obj.AddComponent(typeof(YuanBaoPlusSelectTag));
                        YuanBaoPlusSelectTag vTITAove = obj.GetComponent<YuanBaoPlusSelectTag>();
                        vTITAove.InitItem(m_tTab_CloudPurchases[i], m_tTab_CloudPurchases[i].ID);
                        m_SelectGrid.Reposition();
                    }
                }
                else
                {
                    if (m_tTab_CloudPurchases[i].Type == 2)
                    {
                        m_SelectBg.gameObject.GetComponent<UIWidget>().height = m_SelectBg.gameObject.GetComponent<UIWidget>().height - 44;
                    }
                }
            }
        }
        m_SelectPanel.SetActive(true);
    }

    public override void Dispose()
    {
        // Removes the per-show listeners first, then the name listeners registered in Awake.
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UpdateUIName, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.DisableUIName, HandleOnDisable);
    }
}
