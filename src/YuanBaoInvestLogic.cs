/*
 * Runs the investment panel. It lists the reward rows of a chosen investment type, shows tips and
 * buttons for opening or upgrading an investment, and offers a drop-down for picking a type. The
 * held type is mission data MDId, where 0 selects the layout for an investment not yet opened, and
 * claimed rewards are bits in mission data MDId2. SelectIndex is the type being viewed. InitGift
 * rebuilds the rows as YuanBaoInvestItem children, unclaimed first. Confirm boxes call InvestBtn
 * or AddInvestBtnOnClick, which check the player's yuanbao before sending a request, and
 * UpdateReqInfo, when registered, redraws money, tips and rows.
 */
using System.Collections.Generic;
using Games.Item;
using Shark;
using UnityEngine;
using LitJson;
using Games.GlobeDefine;

public class YuanBaoInvestLogic : ComponentBase
{
    #region UI
    public UIGrid m_GiftGrid;
    public UIScrollView m_GiftScrollView;
    public GameObject m_GiftTypeObj;

    public UILabel m_BindYuanBao;
    public UILabel m_YuanBao;

    /// <summary>
    /// These IDs match YuanBaoInvestItem's constants, so the panel and its rows read the same
    /// mission data.
    /// </summary>
    public const int MDId = 1017;
    public const int MDId2 = 1018;

    public UILabel m_Tips1;
    public UILabel m_Tips2;
    public UILabel m_Tips3;

    public GameObject m_Type1;
    public GameObject m_Type2;
    public GameObject m_Type3;



    #region 二级菜单

    public GameObject m_SelectPanel;
    public UIGrid m_SelectGrid;
    public GameObject m_SelectTypeObj;
    public UILabel m_SelectLable;
    public GameObject m_SelectBg;
    public GameObject m_OnClickBg;
    #endregion

    #endregion
    /// <summary>
    /// SelectIndex starts at 3 and is replaced in Awake by the held type whenever that type is
    /// non-zero.
    /// </summary>
    public int SelectIndex = 3;

    public override void Awake()
    {
        // Attribute list indices 0 to 16 are read in a fixed order, and the prefab list must keep
        // that order.
        List<GameObject> objArray = rootObj.GetComponent<AttributeList>().m_lstGameObj;
        m_GiftGrid = objArray[0].GetComponent<UIGrid>();
        m_GiftScrollView = objArray[1].GetComponent<UIScrollView>();
        m_GiftTypeObj = objArray[2];

        m_BindYuanBao = objArray[3].GetComponent<UILabel>();
        m_YuanBao = objArray[4].GetComponent<UILabel>();

        m_Tips1 = objArray[5].GetComponent<UILabel>();
        m_Tips2 = objArray[6].GetComponent<UILabel>();
        m_Tips3 = objArray[7].GetComponent<UILabel>();

        m_Type1 = objArray[8];
        m_Type2 = objArray[9];
        m_Type3 = objArray[10];

        m_SelectPanel = objArray[11];
        m_SelectGrid = objArray[12].GetComponent<UIGrid>();
        m_SelectTypeObj = objArray[13];
        m_SelectLable = objArray[14].GetComponent<UILabel>();
        m_SelectBg = objArray[15];
        m_OnClickBg = objArray[16];



        // The Help button is found by going two parents up from the scroll view.
        UIEventListener.Get(m_GiftScrollView.transform.parent.parent.Find("Help").gameObject).onClick = OnClickHelp;

        // Type1's button starts a first investment and Type2's upgrades one. Type3 gets no click
        // handler here.
        UIEventListener.Get(m_Type1.transform.Find("Sprite").gameObject).onClick = OnClickKaiTong;
        UIEventListener.Get(m_Type2.transform.Find("Sprite").gameObject).onClick = OnClickAddInvest;

        UIEventListener.Get(m_OnClickBg).onClick = SelectBtnOnClick;
        UIEventListener.Get(m_SelectBg.transform.parent.Find("Mask").gameObject).onClick = OnCloseSelect;

        int MissionId = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(
            (Shark.EMissionDataId)MDId);
        if (MissionId != 0)
        {
            SelectIndex = MissionId;
        }

        InitGift(SelectIndex);
    }
    #region
    /// <summary>
    /// HandleOnEnable registers the same two handlers that HandleOnDisable removes, so the two
    /// calls need to come in pairs or the handlers run more than once per event.
    /// </summary>
    private void HandleOnEnable()
    {
        CEventManager.Instance.RegisterEvent<int>(EEventType.ET_YuanBaoInvestSelect, SelectUpdateInfo);
        CEventManager.Instance.RegisterEvent(EEventType.UpdateReqInfo, UpdateReqInfo);
        m_BindYuanBao.text = GameManager.gameManager.PlayerDataPool.Money.GetMoney_BindYuanBao().ToString();
        m_YuanBao.text = GameManager.gameManager.PlayerDataPool.Money.GetMoney_YuanBao().ToString();
    }

    private void HandleOnDisable(string str)
    {
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.ET_YuanBaoInvestSelect, SelectUpdateInfo);
        CEventManager.Instance.UnRegisterEvent(EEventType.UpdateReqInfo, UpdateReqInfo);
    }
    #endregion

    public void OnClickHelp(GameObject vObj)
    {
        // The dictionary text holds literal backslash-n pairs, and Replace turns them into real
        // line breaks for the help box.
        HelpTipsUI.OpenWaitBox(StrDictionary.GetClientDictionaryString("#{134005}").Replace(@"\n", "\n"), StrDictionary.GetClientDictionaryString("#{134004}"), NGUIText.Alignment.Left);
    }
    //全部刷新
    public void UpdateReqInfo()
    {
        m_BindYuanBao.text = GameManager.gameManager.PlayerDataPool.Money.GetMoney_BindYuanBao().ToString();
        m_YuanBao.text = GameManager.gameManager.PlayerDataPool.Money.GetMoney_YuanBao().ToString();
        //刷新界面panel
        int Index = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(
            (Shark.EMissionDataId)MDId);
        // The tips and rows use the held type from MDId rather than SelectIndex, so after this
        // refresh the view shows the type the player now owns.
        InitTipPanel(Index);
        // UpdateShopInfo also fires UpdateYuanBaoTips, which InitGift does not do on its own.
        UpdateShopInfo();
        InitGift(Index);
    }

    public void SelectUpdateInfo(int Index)
    {
        // This handler receives the type chosen in the drop-down, redraws the rows for it and
        // closes the drop-down.
        SelectIndex = Index;
        InitGift(Index);
        OnCloseSelect(null);
    }

    // 刷新当前显示的商城
    public void UpdateShopInfo()
    {
        if (null == m_GiftGrid) return;

        // Each grid child gets a YuanBaoInvestItem, added if missing, and re-evaluates which
        // button it shows.
        for (int i = 0; i < m_GiftGrid.GetChildList().Count; ++i)
        {
            CheckAndAddComp<YuanBaoInvestItem>(m_GiftGrid.GetChildList()[i].gameObject, true, null).UpdateIsLingQuBtn();
        }
        //重新刷新红点
        CEventManager.Instance.FireEvent(EEventType.UpdateYuanBaoTips);
    }

    public void InvestBtn(object param)
    {
        // Consume is the player's current yuanbao balance, not a cost.
        int Consume = GameManager.gameManager.PlayerDataPool.Money.GetMoney_YuanBao();
        Tab_YuanBaoInvestType Data = DataInstance<Tab_YuanBaoInvestType>.Instance.GetDataById(SelectIndex);
        if (Data == null)
        {
            return;
        }
        // Example: if MoneyConsum is 1000 and the player holds 800, the charge box opens and no
        // request is sent.
        if (Consume < Data.MoneyConsum)
        {
            UIManager.ShowUI(EUIWindow.UI_YuanBaoChargeBox);
            return;
        }
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_YuanBaoInvest_Ask Req = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_YuanBaoInvest_Ask();
        Req.OptType = (int)EQuestOptType.EQOT_ModeToType;
        Req.YuanBaoInvestType = SelectIndex;
        NetworkSystem.Instance.SendMessage(Req);
    }

    public void AddInvestBtnOnClick(object param)
    {
        int Consume = GameManager.gameManager.PlayerDataPool.Money.GetMoney_YuanBao();
        Tab_YuanBaoInvestType Data = DataInstance<Tab_YuanBaoInvestType>.Instance.GetDataById(SelectIndex);

        int Index = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(
            (Shark.EMissionDataId)MDId);
        // The upgrade only costs the difference between the selected type and the held type. With
        // a held type costing 1000 and a selected type costing 3000, the player needs 2000.
        Tab_YuanBaoInvestType DataNow = DataInstance<Tab_YuanBaoInvestType>.Instance.GetDataById(Index);

        if (Data == null||DataNow == null)
        {
            return;
        }
        //减去当前等级所需消费
        if (Consume < Data.MoneyConsum - DataNow.MoneyConsum)
        {
            UIManager.ShowUI(EUIWindow.UI_YuanBaoChargeBox);
            return;
        }
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_YuanBaoInvest_Ask Req = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_YuanBaoInvest_Ask();
        Req.OptType = (int)EQuestOptType.EQOT_UpToType;
        Req.YuanBaoInvestType = SelectIndex;
        NetworkSystem.Instance.SendMessage(Req);
    }

    /// <summary>
    /// 初始化商品
    /// </summary>
    public void InitGift(int OpenIndex)
    {
        // The held type is used only for the tip panel, so the tips follow the owned type while
        // the rows follow OpenIndex.
        int MissionId = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(
            (Shark.EMissionDataId)MDId);

        Tab_YuanBaoInvestType Type = DataInstance<Tab_YuanBaoInvestType>.Instance.GetDataById(OpenIndex);
        if (Type == null)
        {
            return;
        }

        // The drop-down label shows the cost of the type being viewed.
        m_SelectLable.text = Type.MoneyConsum.ToString();

        NGUITools.DestroyChildren(m_GiftGrid.transform);
        m_GiftScrollView.ResetPosition();
        // Every table row is copied into a list so it can be scanned twice.
        var dic = DataInstance<Tab_YuanBaoInvest>.Instance.GetData().GetEnumerator();
        List<Tab_YuanBaoInvest> List = new List<Tab_YuanBaoInvest>();
        while (dic.MoveNext())
        {
            List.Add(dic.Current.Value);
        }
        if (List.Count > 0)
        {
            //先生成未领取的
            for (int i = 0; i < List.Count; i++)
            {
                // Two passes place unclaimed slots first and claimed ones after, and table order
                // is kept within each pass. Example: if row 301 is claimed and row 302 is not, 302
                // is listed first.
                if (List[i].ID / 100 == OpenIndex && GetYuanBaoInvest(List[i].ID % 100))
                {
                    GameObject obj = NGUITools.AddChild(m_GiftGrid.gameObject, m_GiftTypeObj, true);
                    CheckAndAddComp<YuanBaoInvestItem>(obj, true, null).InitItem(List[i], List[i].ID);
                    m_GiftGrid.Reposition();
                }               
            }
            //后生成已领取的
            for (int i = 0; i < List.Count; i++)
            {
                if (List[i].ID / 100 == OpenIndex && !GetYuanBaoInvest(List[i].ID % 100))
                {
                    GameObject obj = NGUITools.AddChild(m_GiftGrid.gameObject, m_GiftTypeObj, true);
                    CheckAndAddComp<YuanBaoInvestItem>(obj, true, null).InitItem(List[i], List[i].ID);
                    m_GiftGrid.Reposition();
                }
            }

        }

        m_BindYuanBao.text = GameManager.gameManager.PlayerDataPool.Money.GetMoney_BindYuanBao().ToString();
        m_YuanBao.text = GameManager.gameManager.PlayerDataPool.Money.GetMoney_YuanBao().ToString();
        InitTipPanel(MissionId);
        // A final Reposition and ResetPosition lay out the full grid and scroll it back to the
        // start.
        m_GiftGrid.Reposition();
        m_GiftScrollView.ResetPosition();
    }
    //Index 代表是否领取的变量（域变量）
    public bool GetYuanBaoInvest(int Index)
    {
        int CanLingQu = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(
            (Shark.EMissionDataId)MDId2);
        // A clear bit returns true, meaning the slot can still be claimed. This must stay in step
        // with YuanBaoInvestItem.GetYuanBaoInvest, which the rows use.
        if ((CanLingQu & (1 << Index)) == 0)
        {
            return true;
        }
        return false;
    }


    //初始化提示框
    public void InitTipPanel(int Type)
    {
        Tab_YuanBaoInvestType Data = DataInstance<Tab_YuanBaoInvestType>.Instance.GetDataById(Type);
        Tab_YuanBaoInvestType SelectData = DataInstance<Tab_YuanBaoInvestType>.Instance.GetDataById(SelectIndex);
        // A held type of 3, or a held type equal to the selection, shows only Tips3 with the held
        // cost and the Type3 layout.
        if (Type == 3||Type == SelectIndex)//三种 第4种情况 和 选择中类型相同
        {
            if (Data == null)
            {
                return;
            }
            m_Tips3.text = StrDictionary.GetClientDictionaryString("#{134001}", Data.MoneyConsum);
            m_Tips3.gameObject.SetActive(true);
            m_Tips2.gameObject.SetActive(false);
            m_Tips1.gameObject.SetActive(false);

            m_Type3.SetActive(true);
            m_Type2.SetActive(false);
            m_Type1.SetActive(false);

            return;
        }
        // A non-zero held type that differs from the selection shows the upgrade layout, and Tips2
        // shows the difference: selected 3000 minus held 1000 gives 2000.
        if (Type != 0)
        {
            if (Data == null|| SelectData == null)
            {
                return;
            }
            m_Tips1.text = StrDictionary.GetClientDictionaryString("#{134001}", Data.MoneyConsum);
            m_Tips2.text = StrDictionary.GetClientDictionaryString("#{134002}", SelectData.MoneyConsum - Data.MoneyConsum);
            m_Tips3.gameObject.SetActive(false);
            m_Tips2.gameObject.SetActive(true);
            m_Tips1.gameObject.SetActive(true);

            m_Type3.SetActive(false);
            m_Type2.SetActive(true);
            m_Type1.SetActive(false);
            return;
        }
        // A held type of 0 shows the opening layout, with the full cost of the selected type in
        // Tips2.
        if (SelectData == null)
        {
            return;
        }
        m_Tips1.text = StrDictionary.GetClientDictionaryString("#{134000}");
        m_Tips2.text = StrDictionary.GetClientDictionaryString("#{134002}", SelectData.MoneyConsum);
        m_Tips3.gameObject.SetActive(false);
        m_Tips2.gameObject.SetActive(true);
        m_Tips1.gameObject.SetActive(true);

        m_Type3.SetActive(false);
        m_Type2.SetActive(false);
        m_Type1.SetActive(true);

    }

    public void OnClickKaiTong(GameObject vObj)
    {
        Tab_YuanBaoInvestType Data = DataInstance<Tab_YuanBaoInvestType>.Instance.GetDataById(SelectIndex);
        if (Data == null)
        {
            return;
        }
        // If the player confirms, InvestBtn runs and checks the balance again before sending the
        // request.
        MessageBoxLogic.OpenOKCancelBox(
            StrDictionary.GetClientDictionaryString("#{134006}", Data.MoneyConsum, Data.MoneyNum)
            , null, InvestBtn, null, null, null, NGUIText.Alignment.Left, -1, -1,
            StrDictionary.GetClientDictionaryString("#{1663016}"), StrDictionary.GetClientDictionaryString("#{1663017}"));
        GameManager.gameManager.SoundManager.PlaySoundEffect(0x55f3, 1f);
    }
    public void OnClickAddInvest(GameObject vObj)
    {
        int Index = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(
            (Shark.EMissionDataId)MDId);
        Tab_YuanBaoInvestType Data = DataInstance<Tab_YuanBaoInvestType>.Instance.GetDataById(Index);
        if (Data == null)
        {
            return;
        }
        Tab_YuanBaoInvestType SelectData = DataInstance<Tab_YuanBaoInvestType>.Instance.GetDataById(SelectIndex);
        if (SelectData == null)
        {
            return;
        }
        // The upgrade confirmation shows the cost difference, the same amount that
        // AddInvestBtnOnClick checks.
        MessageBoxLogic.OpenOKCancelBox(
            StrDictionary.GetClientDictionaryString("#{134006}", SelectData.MoneyConsum - Data.MoneyConsum, SelectData.MoneyNum)
            , null, AddInvestBtnOnClick, null, null, null, NGUIText.Alignment.Left, -1, -1,
            StrDictionary.GetClientDictionaryString("#{1663016}"), StrDictionary.GetClientDictionaryString("#{1663017}"));
        GameManager.gameManager.SoundManager.PlaySoundEffect(0x55f3, 1f);
    }

    public void OnCloseSelect(GameObject vObj)
    {
        m_SelectPanel.SetActive(false);
        // Drop-down entries are destroyed on close, and SelectBtnOnClick rebuilds them each time
        // it opens.
        NGUITools.DestroyChildren(m_SelectGrid.transform);
        m_SelectGrid.Reposition();
    }

    public void SelectBtnOnClick(GameObject vnObj)
    {
        // The background is reset to 158 on each open, then shrinks by 35 for every table row
        // whose ID is below the held type. With a held type of 2 and rows 1, 2 and 3, it ends at
        // 123.
        m_SelectBg.gameObject.GetComponent<UIWidget>().height = 158;

        int MissionId = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(
                (Shark.EMissionDataId)MDId);
        // When the held type is 3, the drop-down does not open at all.
        if (MissionId == 3)
        {
            return;
        }

        NGUITools.DestroyChildren(m_SelectGrid.transform);
        m_SelectGrid.Reposition();
        var dic = DataInstance<Tab_YuanBaoInvestType>.Instance.GetData().GetEnumerator();
        List<Tab_YuanBaoInvestType> List = new List<Tab_YuanBaoInvestType>();
        while (dic.MoveNext())
        {
            List.Add(dic.Current.Value);
        }

        if (List.Count > 0)
        {
            for (int i = 0; i < List.Count; i++)
            {
                // Rows at or above the held type add an entry only when their Type is 1. Other
                // rows at or above it neither add an entry nor shrink the background.
                if (List[i].ID >= MissionId)
                {
                    if (List[i].Type == 1)
                    {
                        GameObject obj = NGUITools.AddChild(m_SelectGrid.gameObject, m_SelectTypeObj, true);
                        CheckAndAddComp<YuanBaoSelectTag>(obj, true, null).InitItem(List[i], List[i].ID);
                        m_SelectGrid.Reposition();
                    }
                }
                else
                {
                    m_SelectBg.gameObject.GetComponent<UIWidget>().height = m_SelectBg.gameObject.GetComponent<UIWidget>().height - 35;
                }
            }
        }

        m_SelectPanel.SetActive(true);
    }



}
