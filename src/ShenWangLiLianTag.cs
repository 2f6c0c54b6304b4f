/*
 * Shows one task tag with a stage, a reward grid, a goal label and two buttons. InitTag stores the
 * stage and row index, shows the state object for that stage, then fills rewards and labels from
 * the Tab_ShenWangLiLian row with that index. The "can open" button sends a request to the server.
 * The "not open" button opens a UI chosen by the index. Awake must run before any click, because
 * it attaches the handlers.
 */
using Games.Item;
using Shark;
using UnityEngine;

class ShenWangLiLianTag : ComponentBase {
    public GameObject m_ItemCtrl;
    public UITable m_Grid;
    public GameObject m_Opened;
    public GameObject m_CanOpen;
    public GameObject m_NoOpen;
    public UILabel m_DicStrLabel;
    public UISprite m_IconSprite;
    public UILabel m_GoalLabel;
    public UILabel m_DicStrLabel_2;
    public GameObject m_Effect;
    int m_Index;
    int m_Stage;
    public override void Awake()
    {
        UIEventListener.Get(m_CanOpen).onClick = OnClickBtn;
        UIEventListener.Get(m_NoOpen).onClick = OnClickGoTo;
    }

    /// <summary>
    /// nStage picks which state object is shown; nIndex is both the table row id and the key for
    /// the navigation switch.
    /// </summary>
    public void InitTag(int nStage,int nIndex)
    {
        m_Index = nIndex;
        m_Stage = nStage;

        // Only one state object is activated and none are deactivated here. Stages other than 1–3
        // activate none.
        switch (m_Stage)
        {
            case 1:
                m_Opened.SetActive(true);
                break;
            case 2:
                m_CanOpen.SetActive(true);
                break;
            case 3:
                m_NoOpen.SetActive(true);
                break;
        }

        InitReward();
        InitTopLabel();
    }
    void InitReward()
    {
        // A missing row leaves the grid empty and is not repositioned.
        Tab_ShenWangLiLian vTable = DataInstance<Tab_ShenWangLiLian>.Instance.GetDataById(m_Index);

        if (vTable == null)
        {
            return;
        }

        for (int i = 0; i < vTable.ItemIdList.Count; i++ )
        {
            // Ids of zero or less, and ids absent from the common item table, are skipped without
            // a slot.
            if (vTable.ItemIdList[i] > 0 && DataInstance<Tab_CommonItem>.Instance.GetDataById(vTable.ItemIdList[i]) != null)
            {
                CItem vCItem = new CItem();
                vCItem.ItemId = vTable.ItemIdList[i];
                // Each reward clones the m_ItemCtrl template under the grid, so calling this twice
                // on the same tag adds duplicate slots.
                GameObject vGameObj = NGUITools.AddChild(m_Grid.gameObject, m_ItemCtrl, true);

                UIItemCtrl vCtrl = CheckAndAddComp<UIItemCtrl>(vGameObj);

                vCtrl.SetQualityEffect(m_Effect);
                vGameObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(vCtrl.BtnOnClick));

                vCtrl.ChangeItem(vCItem);
                vCtrl.m_ShowGetPath = false;
                vCtrl.rootObj.SetActive(true);
            }           
        }

        // Runs once after all children are added so the table lays them out together.
        m_Grid.Reposition();
    }

    void InitTopLabel()
    {
        Tab_ShenWangLiLian vTable = DataInstance<Tab_ShenWangLiLian>.Instance.GetDataById(m_Index);

        if (vTable == null)
        { 
            return;
        }

        string vStr1 = GetStageNum();
        string vStr = "";
        // A GoalNum of -1 marks text with no goal placeholder. Any other value is passed as the
        // format argument.
        if (vTable.GoalNum == -1)
        {
            vStr = StrDictionary.GetClientDictionaryString("#{" + vTable.DicStrId + "}");
        }
        else
        {
            vStr = StrDictionary.GetClientDictionaryString("#{" + vTable.DicStrId + "}", vTable.GoalNum);
        }


        m_DicStrLabel.text = vStr;
        // The second label shows the reward amount, and the icon is chosen from the reward's
        // currency type.
        m_DicStrLabel_2.text = vTable.RewaredNum.ToString();
        m_IconSprite.spriteName = GetIconSpriteName(vTable.RewaredId);
        m_GoalLabel.text = GetStageNum();
    }

    string GetStageNum()
    {
        // Stage 3, the not-yet-open state, shows no progress. Every other stage counts as
        // complete.
        if (m_Stage == 3)
        {
            return "(0/1)";
        }
        else
        {
            return "(1/1)";
        }
    }

    public void OnClickBtn(GameObject vObj)
    {
        // Sends only the type and row index. Any reply is handled outside this class.
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_OpenShenWangShiLian vNetMsg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_OpenShenWangShiLian();
        vNetMsg.SendType = 1;       //1打开宝箱        
        vNetMsg.Index = m_Index;
        NetworkSystem.Instance.SendMessage(vNetMsg);
    }

    public void OnClickGoTo(GameObject vObj)
    {
        //祝福跨服
        if (ixlavo.hotfix.Utils.IsInOtherWorld(true))
        {
            return;
        }
        // Indices outside 1–6 do nothing.
        switch (m_Index)
        {
            //祝福
            case 1: { UIManager.ShowUI(UIManager.UIFunction.UI_BLESSING); break; }
            case 2: { UIManager.ShowUI(UIManager.UIFunction.UI_BLESSING); break; }
            //购买元宝
            case 3: { ShopHelper.OpenShopBuyItemById(110010043); break; }
            // The event fires in the ShowUI callback with a different argument per index, so the
            // shown UI receives it after opening.
            case 4: { UIManager.ShowUI(UIManager.UIFunction.UI_SHENYI,delegate(bool bSync, object[] vParam) {CEventManager.Instance.FireEvent(EEventType.ET_SHENYI, 1);} ); break; }
            case 5: { UIManager.ShowUI(UIManager.UIFunction.UI_SHENYI, delegate(bool bSync, object[] vParam) { CEventManager.Instance.FireEvent(EEventType.ET_SHENYI, 6); }); break; }
            case 6: { UIManager.ShowUI(UIManager.UIFunction.UI_SHENYI, delegate(bool bSync, object[] vParam) { CEventManager.Instance.FireEvent(EEventType.ET_SHENYI, 2); }); break; }
        }
    }

    public string GetIconSpriteName(int nId)
    {
        string vStr = "";
        // Several currency types share a sprite, and any id not listed yields an empty sprite
        // name.
        switch(nId)
        {
            case (int)MONEYTYPE.MONEYTYPE_YINLIANG: { vStr = "gold_001"; break; }
            case (int)MONEYTYPE.MONEYTYPE_BANGYUAN: { vStr = "gold_003"; break; }
            case (int)MONEYTYPE.MONEYTYPE_PAOYING: { vStr = "gold_005"; break; }
            case (int)MONEYTYPE.MONEYTYPE_PET_YINJIE: { vStr = "gold_008"; break; }
            case (int)MONEYTYPE.MONEYTYPE_GUIBI: { vStr = "gold_010"; break; }
            case (int)MONEYTYPE.MONEYTYPE_PET_JIN: { vStr = "gold_008"; break; }
            case (int)MONEYTYPE.MONEYTYPE_HUOLI: { vStr = "gold_009"; break; }
            case (int)MONEYTYPE.MONEYTYPE_LILIAN: { vStr = "gold_012"; break; }
            case (int)MONEYTYPE.MONEYTYPE_ZIYUAN: { vStr = "gold_010"; break; }
            case (int)MONEYTYPE.MONEYTYPE_JINGLINGXUANJINSHILIAN: { vStr = "gold_013"; break; }
            case (int)MONEYTYPE.MONEYTYPE_HUOLILAN: { vStr = "gold_007"; break; }
            case (int)MONEYTYPE.MONEYTYPE_JINGLINGZHICHI: { vStr = "gold_015"; break; }
            case (int)MONEYTYPE.MONEYTYPE_PET_JIFEN: { vStr = "gold_017"; break; }
            case (int)MONEYTYPE.MONEYTYPE_PET_TONGSHUAIJIFEN: { vStr = "gold_016"; break; }

        }
        return vStr;
    }

}
