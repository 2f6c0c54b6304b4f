/*
 * Shows one daily recharge gift: its reward items, the player's progress toward the gift's gold
 * target, and one of three button states. Awake must run first, because it fills the widget fields
 * from the attribute list and wires the two buttons. Init then stores the table row that GetStage,
 * InitStage and OnClickOpen read later. The button state and the progress label both come from the
 * day's recharged amount in mission data, and the claimed state also comes from a per-gift bit
 * flag. Claiming sends a request to the server and changes nothing locally, so the view changes
 * only when InitStage runs again.
 */
using UnityEngine;
using System.Collections.Generic;
using ixlavo;
using Games;
using Games.Item;
using Shark;


public class RechargeGiftTag : ComponentBase
{
        ///充值宝箱
    public GameObject m_ItemCtrl;
    public GameObject m_GlodNum;
    public UIGrid m_Grid;
    public UILabel m_GoldNum;
    public GameObject m_CanOpen;
    public GameObject m_NoOpen;
    public GameObject m_Opened;

    /// <summary>
    /// Row passed to Init; it is null until Init runs, so InitStage and OnClickOpen need Init to
    /// have been called first.
    /// </summary>
    Tab_RechargeGift vCurTab;

    public override void Awake()
    {
        // Slots 0 to 6 are read by position, so the attribute list's order in the prefab must
        // match these assignments.
        List<GameObject> activeGoList = this.GetAttrList().m_lstGameObj;
        m_ItemCtrl = activeGoList[0];
        m_GlodNum = activeGoList[1];
        m_Grid = activeGoList[2].GetComponent<UIGrid>();
        m_GoldNum = activeGoList[3].GetComponent<UILabel>();
        m_CanOpen = activeGoList[4];
        m_NoOpen = activeGoList[5];
        m_Opened = activeGoList[6];

        // Only the claimable and not-yet-reached states get handlers; the opened state has no
        // click action.
        UIEventListener.Get(m_CanOpen).onClick = OnClickOpen;
        UIEventListener.Get(m_NoOpen).onClick = OnClickRecharge;
    }

    public void InitStage()
    {
        // Stage 1 means claimable, stage 2 means the target is not reached yet, and any other
        // value (GetStage gives 3) shows the opened state.
        int nStage = GetStage(vCurTab);
        if(nStage == 1)
        {
            m_Opened.SetActive(false);
            m_CanOpen.SetActive(true);
            m_NoOpen.SetActive(false);
        }
        else if(nStage == 2)
        {
            m_Opened.SetActive(false);
            m_CanOpen.SetActive(false);
            m_NoOpen.SetActive(true);
        }
        else
        {
            m_Opened.SetActive(true);
            m_CanOpen.SetActive(false);
            m_NoOpen.SetActive(false);
        }
    }

    public void Init(Tab_RechargeGift vTab)
    {
        vCurTab = vTab;
        InitStage();

        // The job-specific item is picked by MenPai / 10 - 1, so MenPai 20 reads element 1; a
        // value of zero or less means this job gets no item.
        if(vTab.ItemByJobList[GameManager.gameManager.PlayerDataPool.AttrData.MenPai / 10 - 1] > 0)
        {
            CItem item = new CItem() { ItemId = vTab.ItemByJobList[GameManager.gameManager.PlayerDataPool.AttrData.MenPai / 10 - 1]};
            GameObject goItem = NGUITools.AddChild(m_Grid.gameObject, m_ItemCtrl);
            UIItemCtrl itemCtrl = this.CheckAndAddComp<UIItemCtrl>(goItem);
            itemCtrl.rootObj.SetActive(true);
            itemCtrl.ChangeItem(item);
            
            Tab_EquipAttr equip = DataInstance<Tab_EquipAttr>.Instance.GetDataById(item.ItemId);
            if(equip != null)
            {
                // Turns on the star children "Star/1" up to "Star/N" under the item root, one for
                // each StarCount of the equipment row.
                for(int j = 1; j <= equip.StarCount; ++j)
                {
                    itemCtrl.rootTransform.Find("Star/" + j.ToString()).gameObject.SetActive(true);
                }
            }
            
        }

        for(int i = 0; i < vTab.RewardItemIdList.Count; ++i)
        {
            CItem item = new CItem() { ItemId = vTab.RewardItemIdList[i]};
            // Negative ids mark unused reward slots and add no grid child.
            if(item.ItemId < 0)
                continue;

            GameObject goItem = NGUITools.AddChild(m_Grid.gameObject, m_ItemCtrl);
            UIItemCtrl itemCtrl = this.CheckAndAddComp<UIItemCtrl>(goItem);
            itemCtrl.rootObj.SetActive(true);
            itemCtrl.ChangeItem(item);

            // The count label stays hidden for a single item and appears only for amounts above 1.
            if(vTab.RewardItemNumList[i] > 1)
            {
                itemCtrl.rootTransform.Find("ItemNum").gameObject.SetActive(true);
                itemCtrl.rootTransform.Find("ItemNum").GetComponent<UILabel>().text = vTab.RewardItemNumList[i].ToString();
            }
        }

        int md = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.MD_Recharged_Amount_Per_Day);
        // Progress is capped on display: with Glod 100, a recharge of 30 shows "30/100" and a
        // recharge of 150 shows "100/100", each with a different NGUI colour tag.
        if(md < vTab.Glod)
        {
            m_GoldNum.text = "[FF0A0AFF]" + md.ToString() + "/" + vTab.Glod.ToString();
        }
        else
        {
            m_GoldNum.text = "[00C200FF]" + vTab.Glod.ToString() + "/" + vTab.Glod.ToString();
        }
    }

    public int GetStage(Tab_RechargeGift vTab)
    {
        int md = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.MD_Recharged_Amount_Per_Day);
        // The recharge check comes first, so an unmet target always gives stage 2 whatever the
        // claim bit holds.
        if(md < vTab.Glod)
        {
            return 2;
        }

        // Bit number vTab.Id of the gift-flag mission data records a claim: a clear bit gives 1
        // (claimable), a set bit gives 3 (opened).
        if(!BitOperator.GetBitFlag(GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.MD_Recharge_Gift_Flag), (int)vTab.Id))
        {
            return 1;
        }
        return 3;
    }

    public void OnClickRecharge(GameObject vObj)
    {
        GameObject charUI = UIManager.GetUIByUIInfo(EUIID.UI_FirstRecharge);
        if(charUI == null)
        {
            // Once the first-recharge UI finishes opening, the callback fires OpenRechangeTag with
            // 3.
            UIManager.OnOpenUIDelegate openEvent = delegate(bool bSync, object[] vParam)
            {
                CEventManager.Instance.FireEvent<int>(EEventType.OpenRechangeTag, 3);
            };
            UIManager.ShowUI(EUIID.UI_FirstRecharge, openEvent);
        }
        else
        {
            // When the first-recharge UI already exists, it fires RechargeConfirmClosed with no
            // object instead of opening it again.
            CEventManager.Instance.FireEvent<GameObject>(EEventType.RechargeConfirmClosed, null);
        }
    }

    public void OnClickOpen(GameObject vObj)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_RechargeGift_Ask msg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_RechargeGift_Ask();
        // Only the gift id goes to the server; the panel's state changes only when InitStage runs
        // again.
        msg.RechargeGiftId = vCurTab.Id;
        NetworkSystem.Instance.SendMessage(msg);
    }
}
