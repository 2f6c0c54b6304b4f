/*
 * Shows one reward tier of a point-based event. Init reads the tier's reward row and fills its
 * item slots, reusing existing children and cloning the template for any extras, then hides slots
 * left over. It also shows the tier's point threshold. The reached marker and effect light when
 * today's points fall in this tier's range, with the next tier row setting the upper bound.
 * Dispose strips the click handlers from the slots and drops the references.
 */
using System;
using Games.GlobeDefine;
using Shark;
using UnityEngine;
using Games.Item;

public class SnowCarnivalItem : ComponentBase
{
    private GameObject ItemList;
    private GameObject GetSprite;
    private GameObject m_Item;
    private GameObject ReachedSprite;
    private UILabel JiFen;
    private AttributeList m_attrlist;
    private UIItemCtrl ItemCtrl;
    private bool IsGet = false;
    private GameObject EffectPrefab;

    #region 生命周期

    public override void Dispose()
    {
        for (int i = 0; i < ItemList.transform.childCount; i++)
        {
            // Init adds a click handler on each call, so every slot, hidden or shown, has its
            // handlers removed.
            ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(ItemList.transform.GetChild(i).GetComponent<UIButton>());
        }
        ItemList = null;
        GetSprite = null;
        m_Item = null;
        ReachedSprite = null;
        JiFen = null;
        m_attrlist = null;
        ItemCtrl = null;
        EffectPrefab = null;
    }

    public override void Awake()
    {
        InitBind();
    }

    #endregion

    #region 数据绑定

    private void InitBind()
    {
        // Fixed AttributeList positions: object 0 is the slot parent, 1 the slot template, 2 the
        // reached marker, 3 the quality effect used in Init and 5 the effect. Label 0 shows the
        // threshold.
        m_attrlist = GetAttrList();
        ItemList = m_attrlist.m_lstGameObj[0];
        m_Item = m_attrlist.m_lstGameObj[1];
        ReachedSprite = m_attrlist.m_lstGameObj[2];
        EffectPrefab = m_attrlist.m_lstGameObj[5];

        JiFen = m_attrlist.m_lstLabel[0];
    }

    #endregion

    public void Init(int ItemId)
    {
        Tab_KuaFuActivityReward Reward = DataInstance<Tab_KuaFuActivityReward>.Instance.GetDataById(ItemId);
        if (Reward == null)
        {
            return;
        }
        // The next tier is the row with id + 1. Null means this is the last tier, which has no
        // upper bound.
        Tab_KuaFuActivityReward NextReward = DataInstance<Tab_KuaFuActivityReward>.Instance.GetDataById(ItemId + 1);
        int j = 0;
        for (int i = 0; i < Reward.ItemIdList.Count; i++)
        {
            if (Reward.ItemIdList[i] > 0)
            {
                GameObject node;
                // Slot j counts only positive ids. Example: ids [a, 0, b] with one existing child
                // put a in that child and clone the template for b.
                if (j < ItemList.transform.childCount)
                {
                    node = ItemList.transform.GetChild(j).gameObject;
                    node.SetActive(true);
                }
                else
                {
                    node = UnityEngine.Object.Instantiate(m_attrlist.m_lstGameObj[1], ItemList.transform) as GameObject;
                }
                ItemCtrl = this.CheckAndAddComp<UIItemCtrl>(node);
                ItemCtrl.SetQualityEffect(m_attrlist.m_lstGameObj[3]);
                EventDelegate.Add(node.GetComponent<UIButton>().onClick, ItemCtrl.BtnOnClick);

                CItem item = new CItem();
                item.ItemId = Reward.ItemIdList[i];
                // The count is set only above 1, so single items show no number.
                if (Reward.ItemCountList[i] > 1)
                {
                    item.ItemCount = Reward.ItemCountList[i];
                }
                item.ItemShowGetPath = false;
                this.CheckAndAddComp<UIItemCtrl>(node).ChangeItem(item);
                this.CheckAndAddComp<UIItemCtrl>(node).SetShowGetWay(false);
                this.CheckAndAddComp<UIItemCtrl>(node).m_ShowGetPath = false;

                j++;
            }
        }
        // Hides the slots left over from an earlier Init that had more items.
        for (int i = j; i < ItemList.transform.childCount; i++)
        {
            ItemList.transform.GetChild(i).gameObject.SetActive(false);
        }

        JiFen.text = Reward.Point.ToString();
        int Point = GetPoint();
        // Example: tiers at 100 and 200 points with 150 points light only the 100 tier. The last
        // tier lights at any value at or above its threshold.
        if (NextReward != null)
        {
            if (Point >= Reward.Point && Point < NextReward.Point)
            {
                ReachedSprite.SetActive(true);
                EffectPrefab.SetActive(true);             
            }
            else
            {
                ReachedSprite.SetActive(false);
                EffectPrefab.SetActive(false);
            }
        }
        else
        {
            if (Point >= Reward.Point)
            {
                ReachedSprite.SetActive(true);
                EffectPrefab.SetActive(true);
             
            }
            else
            {
                ReachedSprite.SetActive(false);
                EffectPrefab.SetActive(false);
            }
        }
    }
    private int GetPoint()
    {
        // The mission value packs YYMMDD × 1000 plus the points. Example: today's YYMMDD × 1000 +
        // 42 returns 42. A value stored on another day returns 0.
        long Data = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMD_SNOWMAN_POINT);
        int Day = (int)Data / 1000;
        DateTime now = new DateTime(ServerTimeHelper.CurServerTime * 10000);
        // Uses a two-digit year to match the packed date.
        int NowYear = now.Year % 100 * 10000 + now.Month * 100 + now.Day;
        if (Day == NowYear)
        {
            return (int)Data % 1000;
        }
        else
        {
            return 0;
        }
    }
}
