/*
 * Drives one reward row of the investment panel. InitItem stores the table row and a composite
 * index, fills the tip and amount labels, and shows the item with ID BindYuanBaoItemId. The index
 * carries two values: Index / 100 is the investment type and Index % 100 is the reward slot, so
 * 305 means type 3, slot 5. UpdateIsLingQuBtn compares the type with mission data MDId, the player
 * level with the row's limit, and the slot with the bit mask in mission data MDId2. From that it
 * shows exactly one of three buttons. The claim button sends the slot and type back to the server.
 */
using System.Collections.Generic;
using Games.Item;
using Shark;
using UnityEngine;

public class YuanBaoInvestItem : ComponentBase
{
    public UILabel m_Tips1;
    public UILabel m_Tips2;
    public UILabel m_MoneyNum;

    /// <summary>
    /// The value stored under MDId is compared with the type part of Index, and the value under
    /// MDId2 is tested bit by bit against the slot part.
    /// </summary>
    public const int MDId = 1017;
    public const int MDId2 = 1018;

    public GameObject m_LingQuBtn;
    public GameObject m_NoLingQuBtn;
    public GameObject m_YiLingQuBtn;

    public GameObject m_LingQuEff;
    public UIItemCtrl m_ItemCtrl;

    private const int BindYuanBaoItemId = 160000030;

    public Tab_YuanBaoInvest ShopData { get; set; }
    /// <summary>
    /// Index stays -1 until InitItem runs, and the button logic and the claim request depend on it.
    /// </summary>
    public int Index = -1;

    public override void Awake()
    {
        List<GameObject> objArray = rootObj.GetComponent<AttributeList>().m_lstGameObj;
        // Attribute list order: 0 to 2 are the labels, 3 to 5 the three button states, 6 the
        // effect holder, and 7 to 9 the item control with its quality and title objects.
        m_ItemCtrl = CheckAndAddComp<UIItemCtrl>(objArray[7], true, null);
        m_ItemCtrl.SetQualityEffect(objArray[8]);
        m_ItemCtrl.SetItemTitle(objArray[9]);
        // The button's click list is replaced so that clicking the icon runs only the item
        // control's own handler.
        m_ItemCtrl.rootObj.GetComponent<UIButton>().onClick.Clear();
        m_ItemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_ItemCtrl.BtnOnClick));
        m_Tips1 = objArray[0].GetComponent<UILabel>();
        m_Tips2 = objArray[1].GetComponent<UILabel>();
        m_MoneyNum = objArray[2].GetComponent<UILabel>();

        m_LingQuBtn = objArray[3];
        m_NoLingQuBtn = objArray[4];
        m_YiLingQuBtn = objArray[5];
        m_LingQuEff = objArray[6];

        UIEventListener.Get(m_LingQuBtn).onClick = LingQuBtnOnClick;
    }

    public void echangeBtn(GameObject vObj)
    {

    }

    public void InitItem(Tab_YuanBaoInvest vShopInfo,int index)
    {
        Index = index;
        ShopData = vShopInfo;

        // A value of -1 in StrDic or Dic hides the matching label instead of looking up a string.
        if (vShopInfo.StrDic == -1)
        {
            m_Tips1.gameObject.SetActive(false);
        }
        else
        {
            m_Tips1.text = StrDictionary.GetClientDictionaryString("#{" + vShopInfo.StrDic + "}");
        }

        if (vShopInfo.Dic == -1)
        {
            m_Tips2.gameObject.SetActive(false);
        }
        else
        {
            m_Tips2.text = StrDictionary.GetClientDictionaryString("#{" + vShopInfo.Dic + "}");
        }
        m_MoneyNum.text = vShopInfo.MoneyNum.ToString();

        UpdateIsLingQuBtn();

        Games.Item.CItem m_ComItem = new Games.Item.CItem();
        m_ComItem.ItemId = BindYuanBaoItemId;
        m_ItemCtrl.ChangeItem(m_ComItem);
		m_ItemCtrl.m_ShowGetPath = false; 
    }
    public void UpdateIsLingQuBtn()
    {
        int MissionId = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(
            (Shark.EMissionDataId)MDId);
        // The effect is created only when the holder has no children, so repeated refreshes do not
        // stack copies.
        if (m_LingQuEff.transform.childCount == 0)
        {
            EffectManager.Instance.CreateEffect("UIEffect/BG_UI_lingqu_huodong_pop_01", m_LingQuEff, 0, "BG_FirstEffect");
        }
        // A row whose type differs from the type the player holds shows the unavailable button,
        // and no further checks run.
        if (MissionId != Index / 100)
        {
            m_NoLingQuBtn.SetActive(true);
            m_LingQuBtn.SetActive(false);
            m_YiLingQuBtn.SetActive(false);
            return;
        }
        //控制按钮
        int Level = GameManager.gameManager.PlayerDataPool.AttrData.Level;
        int CanLingQu = Index % 100;
        if (Level < ShopData.LevelLimit)
        {
            m_NoLingQuBtn.SetActive(true);
            m_LingQuBtn.SetActive(false);
            m_YiLingQuBtn.SetActive(false);
            return;
        }

        // GetYuanBaoInvest returns false when the slot's bit is set, which shows the claimed
        // button, and true when the bit is clear, which enables claiming.
        if (!GetYuanBaoInvest(CanLingQu))
        {
            //已领取
            m_NoLingQuBtn.SetActive(false);
            m_LingQuBtn.SetActive(false);
            m_YiLingQuBtn.SetActive(true);
            return;
        }
        else
        {
            //可以领取
            m_NoLingQuBtn.SetActive(false);
            m_LingQuBtn.SetActive(true);
            m_YiLingQuBtn.SetActive(false);
        }
    }

    public void LingQuBtnOnClick(GameObject vObj)
    {
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_YuanBaoInvest_Ask Req = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_YuanBaoInvest_Ask();
        // An Index of 305 sends Index 5 and YuanBaoInvestType 3.
        Req.Index = Index % 100;
        Req.YuanBaoInvestType = Index / 100;
        Req.OptType = (int)EQuestOptType.EQOT_GetAward;
        NetworkSystem.Instance.SendMessage(Req);
    }

    public bool GetYuanBaoInvest(int Index)
    {
        int CanLingQu = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(
            (Shark.EMissionDataId)MDId2);
        // Example: with a mask of 0b0101, slot 2 is set and returns false, while slot 1 is clear
        // and returns true. C# masks an int shift count to five bits, so slot 33 tests bit 1.
        if ((CanLingQu & (1 << Index)) == 0)
        {
            return true;
        }
        return false;
    }
}
