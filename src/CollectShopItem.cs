/*
 * One exchange row. InitItem adds an inner-grid cell for each required item, skipping -1 slots,
 * showing the owned count, and then adds a final cell for the DropDescID reward. If any
 * requirement is short or the activity is not open, the buy button is swapped for the disabled
 * one. echangeBtn checks the activity window and every requirement again before sending an
 * exchange request that carries Index. OnEChangeSuccess rereads owned counts into the cells that
 * already exist.
 */
using System;
using UnityEngine;
using Games.GlobeDefine;
using Shark;
using Games.Item;
using Games;
using Games.Mission;

public class CollectShopItem : ComponentBase
{
    public UIGrid m_GiftGrid;
    public UIScrollView m_GiftScrollView;
    public GameObject m_GiftTypeObj;
    public GameObject m_noBuyBtn;
    public GameObject m_BuyBtn;
    public GameObject m_BuyEff;
    public GameObject m_Effect;

    public Tab_CollectActivity ShopData { get; set; }

    /// <summary>
    /// Stays -1 until InitItem sets it to the table row ID that echangeBtn and OnEChangeSuccess
    /// look up.
    /// </summary>
    public int Index = -1;

    /// <summary>
    /// 兑换按钮
    /// </summary>
    /// <param name="vObj"></param>
    public void echangeBtn(GameObject vObj)
    {
        Tab_CollectActivity temCollection = DataInstance<Tab_CollectActivity>.Instance.GetDataById(Index);
        if (temCollection == null)
            return;
        if (!IsOpenCollect())
            return;

        // ShowItemIDList and ShowItemNumList are read in parallel by index, with -1 IDs being
        // empty slots. A single shortfall returns without sending anything.
        for (int i = 0; i < temCollection.ShowItemIDList.Count; i++)
        {
            if (temCollection.ShowItemIDList[i] != -1)
            {
                if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(temCollection.ShowItemIDList[i]) < temCollection.ShowItemNumList[i])
                {
                    return;
                }
            }
        }

        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_ExchangeGift_Req request = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_ExchangeGift_Req();
        // The request carries only the row's table ID.
        request.ExchangeIndex = Index;
        NetworkSystem.Instance.SendMessage(request);
    }
    /// <summary>
    /// 判断活动是否开启
    /// </summary>
    /// <returns></returns>
    public bool IsOpenCollect()
    {
        long temTime = GameManager.gameManager.PlayerDataPool.CollectActivityEnd;
        if (temTime > 0)
        {
            DateTime conversionTime = new DateTime(temTime);
           DateTime  time2 = new DateTime(ServerTimeHelper.CurServerTime * TimeSpan.TicksPerMillisecond);
            // Uses the same tick conversion as CollectLogic.CollectCountDown, but the exact end
            // tick still counts as open.
            if (time2 <= conversionTime)
            {
                return true;
            }
        }
        return false;
    }
    public void OnEChangeSuccess()
    {
        Tab_CollectActivity temCollection = DataInstance<Tab_CollectActivity>.Instance.GetDataById(Index);
        if (temCollection == null)
            return ;
        int childIndex = 0;
        for (int i = 0; i < temCollection.ShowItemIDList.Count; i++)
        {
            if (temCollection.ShowItemIDList[i] != -1)
            {
                // Grid children exist only for entries that are not -1, so the child index counts
                // only those entries.
                GameObject temGridObj = m_GiftGrid.GetChildList()[childIndex++].gameObject;
                if (temGridObj == null)
                    continue;
                // Shortfalls are colored red and disable buying, and the owned count is written in
                // every case.
                UILabel cost = temGridObj.transform.Find("Num").gameObject.GetComponent<UILabel>();
                int ownCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(temCollection.ShowItemIDList[i]);
                if (ownCount < temCollection.ShowItemNumList[i])
                {
                    cost.color = ixlavo.hotfix.Utils.GetColorByString("FF3E3E");
                    m_noBuyBtn.SetActive(true); ;
                    m_BuyBtn.SetActive(false); ;
                }
                cost.text = ownCount.ToString();
            }
        }
    }

    public void InitItem(Tab_CollectActivity vShopInfo, int index)
    {
        Index = index;
        ShopData = vShopInfo;
        // The effect is created only when m_BuyEff has no children, so calling InitItem again does
        // not stack effects.
        if (m_BuyEff.transform.childCount == 0)
        {
            EffectManager.Instance.CreateEffect("UIEffect/BG_UI_lingqu_huodong_pop_01", m_BuyEff, 0, "BG_FirstEffect");
        }
        for (int i = 0; i < vShopInfo.ShowItemIDList.Count; i++)
        {
            if (vShopInfo.ShowItemIDList[i] != -1)
            {
                Shark.Tab_CommonItem temRewardItemBase = DataInstance<Tab_CommonItem>.Instance.GetDataById(vShopInfo.ShowItemIDList[i]);
                // An unknown item ID returns at once, so the remaining requirement cells and the
                // reward cell are not added.
                if (temRewardItemBase == null)
                    return;
                GameObject temObj = NGUITools.AddChild(m_GiftGrid.gameObject, m_GiftTypeObj);
                UIItemCtrl temCtrl = this.CheckAndAddComp<UIItemCtrl>(temObj);
                temCtrl.SetQualityEffect(m_Effect);
                temObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(temCtrl.BtnOnClick));
                CItem curItem = new CItem();
                if (temRewardItemBase.BindType != 0)
                {
                    curItem.BindFlag = true;
                }
                curItem.ItemShowGetPath = true;
                curItem.ItemId = vShopInfo.ShowItemIDList[i];
                curItem.ItemCount = vShopInfo.ShowItemNumList[i];

                int ownCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(vShopInfo.ShowItemIDList[i]);
                UILabel cost = temObj.transform.Find("Num").gameObject.GetComponent<UILabel>();
                // Either a shortfall on this item or a closed activity turns the row's buy button
                // off.
                if (ownCount < vShopInfo.ShowItemNumList[i]|| !IsOpenCollect())
                {
                    cost.color = ixlavo.hotfix.Utils.GetColorByString("FF3E3E");
                    m_noBuyBtn.SetActive(true); ;
                    m_BuyBtn.SetActive(false); ;
                }
                cost.text = ownCount.ToString();
                // Assigned with = on each pass, so the button holds a single echangeBtn handler.
                UIEventListener.Get(m_BuyBtn).onClick = echangeBtn;

                // The cell at index SumItem - 1 has its jiahao sprite changed to denghao, giving
                // the last requirement a different sprite from the others.
                if(i == vShopInfo.SumItem - 1)
                {
                    temObj.transform.Find("jiahao").gameObject.GetComponent<UISprite>().spriteName = "denghao";
                }

                temCtrl.ChangeItem(curItem);
                temCtrl.m_ShowGetPath = true;
                m_GiftGrid.Reposition();
            }
        }
        // The reward cell is added last. Its jiahao child is hidden, no count is written to it,
        // and the get-path display is off.
        GameObject resultObj = NGUITools.AddChild(m_GiftGrid.gameObject, m_GiftTypeObj);
        UIItemCtrl resultCtrl = this.CheckAndAddComp<UIItemCtrl>(resultObj);
        resultCtrl.SetQualityEffect(m_Effect);
        resultObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(resultCtrl.BtnOnClick));
        CItem resultItem = new CItem();
        resultItem.ItemShowGetPath = false;
        resultItem.ItemId = vShopInfo.DropDescID;
        resultObj.transform.Find("jiahao").gameObject.SetActive(false);
        resultCtrl.ChangeItem(resultItem);
        resultCtrl.m_ShowGetPath = false;
        m_GiftGrid.Reposition();

    }

    public void SignTypeBtnOnClick()
    {
        
    }

}
