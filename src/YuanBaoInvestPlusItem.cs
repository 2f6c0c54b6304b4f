/*
 * Shows one reward row of the invest panel. InitItem fills the labels from a Tab_YuanBaoInvest row
 * and a fixed item icon. UpdateIsLingQuBtn then picks which of three button objects to show, using
 * two mission-data values. Index packs the row ID as type*100 + slot: 1305 is type 13, slot 5. The
 * type part is matched against mission data MDId, and the slot part selects a bit in MDId2. A
 * click sends both parts to the server in a CG_YuanBaoInvest_Ask, and YuanBaoInvestPlusLogic calls
 * UpdateIsLingQuBtn again after updates.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Games.GlobeDefine;
using Games.Item;
using Shark;

public class YuanBaoInvestPlusItem : ComponentBase
{
    public int Index = -1;
    public Tab_YuanBaoInvest ShopData
    {
        get;
        set;
    }

    public UILabel m_Tips1;
    public UILabel m_Tips2;

    public UILabel m_MoneyNum;

    public const int MDId = 1092;
    public const int MDId2 = 1093;

    public GameObject m_LingQuBtn;
    public GameObject m_NoLingQuBtn;
    public GameObject m_YiLingQuBtn;
    public GameObject m_LingQuEff;

    public UIItemCtrl m_ItemCtrl;

    private const int BindYuanBaoItemId = 160000030;

    public override void Awake()
    {
        // Children are read by position in the attribute list (tips 0-1, money 2, buttons 3-5,
        // effect 6, item 7-9), so the prefab's list order must match these indices.
        List<GameObject> list = GetAttrList().m_lstGameObj;

        m_ItemCtrl = CheckAndAddComp<UIItemCtrl>(list[7].gameObject);
        m_ItemCtrl.SetQualityEffect(list[8]);
        m_ItemCtrl.SetItemTitle(list[9]);
        // Existing click handlers on the item icon are cleared before BtnOnClick is added, so only
        // that handler runs per click.
        m_ItemCtrl.rootObj.GetComponent<UIButton>().onClick.Clear();
        m_ItemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_ItemCtrl.BtnOnClick));

        m_Tips1 = list[0].GetComponent<UILabel>();
        m_Tips2 = list[1].GetComponent<UILabel>();

        m_MoneyNum = list[2].GetComponent<UILabel>();

        m_LingQuBtn = list[3];
        m_NoLingQuBtn = list[4];
        m_YiLingQuBtn = list[5];
        m_LingQuEff = list[6];

        m_ItemCtrl = ComponetFactory.Inst.GetComponent<UIItemCtrl>(list[7].gameObject);

        UIEventListener.Get(m_LingQuBtn).onClick = LingQuBtnOnClick;
    }
    public void echangeBtn(GameObject vObj)
    {
       
    }
    public void InitItem(Tab_YuanBaoInvest vShopInfo, int index)
    {
        Index = index;
        ShopData = vShopInfo;
        // A dictionary ID of -1 hides the label; any other value is looked up as "#{id}".
        if (vShopInfo.StrDic == -1)
        {
            m_Tips1.gameObject.SetActive(false);
        }
        else
        {
            m_Tips1.text = StrDictionary.GetClientDictionaryString("#{" + vShopInfo.StrDic.ToString() + "}");
        }

        if (vShopInfo.Dic == -1)
        {
            m_Tips2.gameObject.SetActive(false);
        }
        else
        {
            m_Tips2.text = StrDictionary.GetClientDictionaryString("#{" + vShopInfo.Dic.ToString() + "}");
        }
       
        m_MoneyNum.text = vShopInfo.MoneyNum.ToString();

        UpdateIsLingQuBtn();

        CItem itm = new CItem();
        itm.ItemId = BindYuanBaoItemId;
        m_ItemCtrl.ChangeItem(itm);
        m_ItemCtrl.m_ShowGetPath = false;
    }

    public void UpdateIsLingQuBtn()
    {
        // Buttons are decided in order. A wrong type or a level below LevelLimit shows
        // m_NoLingQuBtn. Otherwise the slot bit in MDId2 shows m_YiLingQuBtn when set and
        // m_LingQuBtn when clear.
        int MissionReward = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)MDId);

        // The effect is created only while m_LingQuEff has no children, so repeated refreshes do
        // not stack copies.
        if (m_LingQuEff.transform.childCount == 0)
        {
            EffectManager.Instance.CreateEffect("UIEffect/BG_UI_lingqu_huodong_pop_01", m_LingQuEff, 0, "BG_FirstEffect");
        }
        
        // Integer division strips the slot: Index 1305 / 100 = 13, which must equal the current
        // MDId value.
        if (MissionReward != Index / 100)
        {
            m_NoLingQuBtn.SetActive(true);
            m_LingQuBtn.SetActive(false);
            m_YiLingQuBtn.SetActive(false);
            return;
        }

        int level = GameManager.gameManager.PlayerDataPool.AttrData.Level;
        int index = Index % 100;

        if (level < ShopData.LevelLimit)
        {
            m_NoLingQuBtn.SetActive(true);
            m_LingQuBtn.SetActive(false);
            m_YiLingQuBtn.SetActive(false);
            return;
        }

        if (!GetYuanBaoInvest(index))
        {
            m_NoLingQuBtn.SetActive(false);
            m_LingQuBtn.SetActive(false);
            m_YiLingQuBtn.SetActive(true);
            return;
        }

        m_NoLingQuBtn.SetActive(false);
        m_LingQuBtn.SetActive(true);
        m_YiLingQuBtn.SetActive(false);
    }

    public void LingQuBtnOnClick(GameObject vObj)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_YuanBaoInvest_Ask ask = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_YuanBaoInvest_Ask();
        // Splits the packed Index: 1305 sends Index 5 and YuanBaoInvestType 13.
        ask.Index = Index % 100;
        ask.YuanBaoInvestType = Index / 100;
        ask.OptType = (int)EventReturnEnum.YuanBaoInvestEvent_DrawInvestPayback;
        NetworkSystem.Instance.SendMessage(ask);
    }
    public bool GetYuanBaoInvest(int Index)
    {
        // Tests bit Index of MDId2; for slot 5 the mask is 1 << 5 = 32. Returns true when that bit
        // is clear.
        if ((GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)MDId2) & (1 << Index)) == 0)
        {
            return true;
        }
        return false;
    } 
}
