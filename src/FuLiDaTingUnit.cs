/*
 * Renders one FuLiDaTing table entry for the panel and sends the claim request for it. SetContent
 * stores the entry's id, bind mode and cost for OnTakeBtnClick. It shows either the claim controls
 * or the already-claimed marker, based on the entry's mission flag. It then appends reward icons
 * to its own grid: an optional experience reward, the mode's item list and an optional money
 * reward. The bind flag chooses between the YB and Normal columns of the table row throughout.
 */
using System;
using System.Collections.Generic;
using Games.GlobeDefine;
using Games.Item;
using Shark;
using UnityEngine;

public class FuLiDaTingUnit : ComponentBase                     // 福利大厅
{
    public override void Awake()
    {
        this.InitInspector();
    }

    private void InitInspector()
    {
        AttributeList attrList = this.GetAttrList();
        List<GameObject> m_lstGameObj = attrList.m_lstGameObj;
        List<UILabel> m_lstLabel = attrList.m_lstLabel;
        List<UIButton> m_lstUIButton = attrList.m_lstUIButton;
        this.m_Grid = m_lstGameObj[0].GetComponent<UIGrid>();
        this.m_TakeBtnGo = m_lstGameObj[1];
        this.m_MoneyGo = m_lstGameObj[2];
        this.m_AlreadyGo = m_lstGameObj[3];
        this.m_ItemPrefab = m_lstGameObj[4];
        this.m_ActivityName = m_lstLabel[0];
        this.m_ActivityCount = m_lstLabel[1];
        this.m_MoneyCount = m_lstLabel[2];
        m_lstUIButton[0].onClick.Add(new EventDelegate(new EventDelegate.Callback(this.OnTakeBtnClick)));
    }

    /// <summary>
    /// Rewards are appended without clearing the grid. The panel creates a fresh unit for each
    /// entry on every rebuild.
    /// </summary>
    public void SetContent(Tab_FuLiDaTing vFuLi, bool bIsBind)
    {
        this.CurId = vFuLi.Id;
        // The GameObject is renamed to the entry id, so each row can be found by name.
        base.rootObj.name = this.CurId.ToString();
        this.b_IsBind = bIsBind;
        this.m_MoneyType = vFuLi.MoneyType;
        this.m_MoneyCost = vFuLi.MoneyCost;
        this.m_ActivityName.text = vFuLi.Name;
        Tab_ActivityBase activity = DataInstance<Tab_ActivityBase>.Instance.GetDataById(vFuLi.ActivityId);
        if (activity!=null)
        {
            this.m_ActivityCount.text = StrDictionary.GetClientDictionaryString("#{1663026}", new object[]
            {
                activity.TotalPoint
            });
        }
        bool missionFlagById = GameManager.gameManager.MissionManager.Missions.GetMissionFlagById((EMissionFlagId)vFuLi.MFId);
        // Cached so OnTakeBtnClick can refuse a second claim without querying the mission flag
        // again.
        this.b_IsTake = missionFlagById;
        if (missionFlagById)
        {
            this.m_TakeBtnGo.SetActive(false);
            this.m_MoneyGo.SetActive(false);
            this.m_AlreadyGo.SetActive(true);
        }
        else
        {
            this.m_TakeBtnGo.SetActive(true);
            this.m_MoneyGo.SetActive(true);
            this.m_AlreadyGo.SetActive(false);
            // Overrides the line above, so the cost display only appears in bind mode.
            this.m_MoneyGo.SetActive(bIsBind);
            // The take button sits 15 units higher in bind mode, leaving room for the cost line
            // below it.
            this.m_TakeBtnGo.transform.localPosition = ((!bIsBind) ? new Vector3(195f, 0f, 0f) : new Vector3(195f, 15f, 0f));
            this.m_MoneyCount.text = vFuLi.MoneyCost.ToString();
            long money_BindYuanBao = GameManager.gameManager.PlayerDataPool.Money.GetMoney_BindYuanBao();
            long money_YuanBao = GameManager.gameManager.PlayerDataPool.Money.GetMoney_YuanBao();
            // The affordability check adds bind and normal YuanBao together, the same test
            // OnTakeBtnClick uses. For example, 30 bind plus 20 normal against a cost of 50
            // passes.
            this.m_MoneyCount.color = ((money_BindYuanBao + money_YuanBao >= (long)this.m_MoneyCost) ? ixlavo.hotfix.Utils.GetColorByString("1851A6") : ixlavo.hotfix.Utils.GetColorByString("FF0A0A"));
        }
        // An ExpIndex of 0 or less means the entry has no experience reward.
        if (vFuLi.ExpIndex > 0)
        {
            long param = 0L;
            int level = GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.Level;
            Tab_ActivityBonus activityBonus = DataInstance<Tab_ActivityBonus>.Instance.GetDataById(level);
            // When the player's level has no bonus row, or the index is out of range, param stays
            // 0 and an icon with count 0 is still added.
            if (activityBonus!=null && vFuLi.ExpIndex < activityBonus.ParamList.Count)
            {
                param = activityBonus.ParamList[vFuLi.ExpIndex];
            }
            if (bIsBind)
            {
                // Convert.ToInt64 rounds to the nearest integer, while the ExpRate step below
                // truncates. For example, 1000 with a YBAddExpRate of 1.5 gives 1500, and an
                // ExpRate of 2 then gives 3000.
                param = Convert.ToInt64(param * vFuLi.YBAddExpRate);
            }
            // The player's rate only applies when it is above 1, so a rate of 1 or less never
            // lowers the reward.
            if (vFuLi.CanUseAddExpRate && GameManager.Instance.PlayerDataPool.ExpRate > 1f)
            {
                param = (long)(param * GameManager.gameManager.PlayerDataPool.ExpRate);
            }
            GameObject rewardObject = NGUITools.AddChild(this.m_Grid.gameObject, this.m_ItemPrefab, true);
            FuLiDaTingReward fuLiDaTingReward = base.CheckAndAddComp<FuLiDaTingReward>(rewardObject, true, null);
            if (fuLiDaTingReward!=null)
            {
                fuLiDaTingReward.Init_FindRewardItem(160000022, param, false);
                fuLiDaTingReward.ShowGetPath(false);
            }
        }
        List<int> itemIds = bIsBind ? vFuLi.YBItemIdList : vFuLi.NormalItemIdList;
        List<int> itemCounts = bIsBind ? vFuLi.YBItemCountList : vFuLi.NormalItemCountList;
        // Ids and counts are read as pairs. The loop stops at the shorter list, and negative ids
        // are skipped while 0 is kept.
        for (int i = 0; i < itemIds.Count; i++)
        {
            if (i >= itemCounts.Count)
            {
                break;
            }
            if (itemIds[i] >= 0)
            {
                GameObject rewardObject = NGUITools.AddChild(this.m_Grid.gameObject, this.m_ItemPrefab, true);
                FuLiDaTingReward fuLiDaTingReward = base.CheckAndAddComp<FuLiDaTingReward>(rewardObject, true, null);
                if (fuLiDaTingReward!=null)
                {
                    fuLiDaTingReward.Init_FindRewardItem(itemIds[i], (long)itemCounts[i], true);
                    fuLiDaTingReward.ShowGetPath(false);
                }
            }
        }
        // The money reward is shown with the show id as its icon, not the money type. It is only
        // added when the type is greater than 0.
        int id = bIsBind ? vFuLi.YBMoneyType : vFuLi.NormalMoneyType;
        long moneyCount = bIsBind ? ((long)vFuLi.YBMoneyCost) : ((long)vFuLi.NormalMoneyCost);
        int moneyShowId = bIsBind ? vFuLi.YBMoneyShow : vFuLi.NormalMoneyShow;
        if (id > 0)
        {
            GameObject rewardObject = NGUITools.AddChild(this.m_Grid.gameObject, this.m_ItemPrefab, true);
            FuLiDaTingReward fuLiDaTingReward = base.CheckAndAddComp<FuLiDaTingReward>(rewardObject, true, null);
            if (fuLiDaTingReward!=null)
            {
                fuLiDaTingReward.Init_FindRewardItem(moneyShowId, moneyCount, false);
                fuLiDaTingReward.ShowGetPath(false);
            }
        }
        this.m_Grid.Reposition();
    }

    /// <summary>
    /// Claimed rows do nothing. In bind mode, the combined YuanBao balance must cover the cost,
    /// otherwise tip 93118 is shown and nothing is sent. Free mode sends without a balance check.
    /// The request carries the entry id and the current mode.
    /// </summary>
    public void OnTakeBtnClick()
    {
        if (this.b_IsTake)
        {
            return;
        }
        if (this.b_IsBind)
        {
            long money_BindYuanBao = GameManager.gameManager.PlayerDataPool.Money.GetMoney_BindYuanBao();
            long money_YuanBao = GameManager.gameManager.PlayerDataPool.Money.GetMoney_YuanBao();
            if (money_BindYuanBao + money_YuanBao < (long)this.m_MoneyCost)
            {
                MessageTipManager.ShowTips(93118, new object[0]);
                return;
            }
        }
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestFuLiDaTingReward cg_RequestFuLiDaTingReward = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestFuLiDaTingReward();
        cg_RequestFuLiDaTingReward.Id = this.CurId;
        cg_RequestFuLiDaTingReward.isUseBindYuanBao = this.b_IsBind;
        NetworkSystem.Instance.SendMessage(cg_RequestFuLiDaTingReward);
    }

    private UIGrid m_Grid;

    private GameObject m_TakeBtnGo;

    private GameObject m_MoneyGo;

    private GameObject m_AlreadyGo;

    private GameObject m_ItemPrefab;

    private UILabel m_ActivityName;

    private UILabel m_ActivityCount;

    private UILabel m_MoneyCount;

    private int CurId;

    /// <summary>
    /// m_MoneyCost feeds both the colour check in SetContent and the balance check on click.
    /// </summary>
    private int m_MoneyType;

    private int m_MoneyCost;

    private bool b_IsBind;

    private bool b_IsTake;
}
