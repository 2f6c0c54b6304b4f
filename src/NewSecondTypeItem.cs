/*
 * Represents one second-level auction type row under an expanded first-level class.
 * InitSeconeeType loads the Tab_AuctionType row and sets the label. A click highlights the row and
 * clears both the third-level list and the name filter. When the type has an OrderList, the click
 * also writes the search parameters into the shared AuctionManager cache and requests page 1 of
 * results. The first OrderList entry and the hundreds of the type ID decide which third-level
 * content is loaded and how the search is narrowed.
 */
using UnityEngine;
using Shark;
using System.Collections.Generic;
using ixlavo.hotfix;

public class NewSecondTypeItem : ComponentBase
{
    UILabel m_ItemName;
    GameObject m_SelectIcon;

    Tab_AuctionType m_SecondTypeItem = null;

    public override void Awake()
    {
        InitInspector();
    }
    #region BaseMethod
    void InitInspector()
    {
        AttributeList att = rootObj.GetComponent<AttributeList>();
        List<GameObject> gameObjects = att.m_lstGameObj;
        m_ItemName = gameObjects[0].GetComponent<UILabel>();
        m_SelectIcon = gameObjects[1];
        UIButton mSecondTypeBtn = att.m_lstUIButton[0];

        EventDelegate itemBtnDelegate = new EventDelegate(SecondTypeItemBtnOnClick);
        mSecondTypeBtn.onClick.Clear();
        mSecondTypeBtn.onClick.Add(itemBtnDelegate);
    }

    public void InitSeconeeType(int nId)
    {
        // If no row is found, m_SecondTypeItem stays null and the label is unchanged. The click
        // handler reads OrderList from this field, so it relies on a row having been found.
        m_SecondTypeItem = DataInstance<Tab_AuctionType>.Instance.GetDataById(nId);
        if (null != m_SecondTypeItem)
        {
            m_ItemName.text = m_SecondTypeItem.Name;
            // The deselected state uses the same color string, so a new row starts out looking
            // unselected.
            m_ItemName.color = Utils.GetColorByString("43596b");
        }
    }
    #endregion

    #region UIMethod
    public void SetSelectFales()
    {
        m_SelectIcon.SetActive(false);
        m_ItemName.color = Utils.GetColorByString("43596b");
    }

    public void SetSelectTrue()
    {
        m_SelectIcon.SetActive(true);
        m_ItemName.color = Utils.GetColorByString("1c2832");
    }

    public void SecondTypeItemBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        CEventManager.Instance.FireEvent(EEventType.WantBuy_ClearThirdType);
        SetSelectTrue();
        GameManager.gameManager.AuctionManager.CacheSearchItemName = string.Empty;

        // An empty OrderList stops here: the row is highlighted, but nothing is loaded or
        // searched.
        if (m_SecondTypeItem.OrderList.Count > 0)
        {
            // The auction item type is derived from this type's ID and passed to the search in
            // both branches below.
            GameManager.gameManager.AuctionManager.CacheSearchAuctionItemType = AuctionItemOperator.GetSearchAuctionItemType(m_SecondTypeItem.ID);
            // A first entry other than -1 loads this type's third-level list and searches the
            // whole type with search ID 0. It also sets the type ID and resets the star, quality
            // and JieLvl filters to -1.
            if (-1 != m_SecondTypeItem.OrderList[0])
            {
                CEventManager.Instance.FireEvent<Tab_AuctionType>(EEventType.WantBuy_LoadThirdType, m_SecondTypeItem);
                //不是虎符碎片的情况，选择所有类型，搜素此种类型的第一页
                GameManager.gameManager.AuctionManager.CacheSearchId = 0;
                GameManager.gameManager.AuctionManager.CacheSearchMenpai = m_SecondTypeItem.Menpai;
                GameManager.gameManager.AuctionManager.CacheSearchComponent = m_SecondTypeItem.Component;
                GameManager.gameManager.AuctionManager.CacheSearchType = false;
                GameManager.gameManager.AuctionManager.CacheAuctionTypeId = m_SecondTypeItem.ID;
                GameManager.gameManager.AuctionManager.CacheSearchStarCount = -1;
                GameManager.gameManager.AuctionManager.CacheSearchQuality = -1;
                GameManager.gameManager.AuctionManager.CacheSearchJieLvl = -1;
                GameManager.gameManager.AuctionManager.SearchItemByItemId(
                        GameManager.gameManager.AuctionManager.CacheSearchId, 1,
                        GameManager.gameManager.AuctionManager.CacheSearchChannel,
                        false,
                        GameManager.gameManager.AuctionManager.CacheSearchMenpai,
                        GameManager.gameManager.AuctionManager.CacheSearchComponent,
                        GameManager.gameManager.AuctionManager.CacheSearchQuality,
                        GameManager.gameManager.AuctionManager.CacheSearchJieLvl,
                        GameManager.gameManager.AuctionManager.CacheAuctionTypeId,
                        GameManager.gameManager.AuctionManager.CacheSearchStarCount,
                        GameManager.gameManager.AuctionManager.CacheSearchAuctionItemType);
            }
            else
            {
                // Branches on the hundreds of the ID. For example, 1305 / 100 is 13 and raises
                // WantBuy_LoadHuFu, and 1602 / 100 is 16 and loads this type's third-level list.
                // Any other value raises WantBuy_LoadThirdTypeList.
                if (13 == m_SecondTypeItem.ID / 100)
                {
                    //选择碎片，显示出具体的碎片
                    CEventManager.Instance.FireEvent(EEventType.WantBuy_LoadHuFu);
                }
                else if (16 == m_SecondTypeItem.ID / 100)
                {
                    CEventManager.Instance.FireEvent<Tab_AuctionType>(EEventType.WantBuy_LoadThirdType, m_SecondTypeItem);
                }
                else
                {
                    CEventManager.Instance.FireEvent(EEventType.WantBuy_LoadThirdTypeList);
                }
                GameManager.gameManager.AuctionManager.CacheSearchMenpai = m_SecondTypeItem.Menpai;
                GameManager.gameManager.AuctionManager.CacheSearchComponent = m_SecondTypeItem.Component;
                GameManager.gameManager.AuctionManager.CacheSearchType = false;
                // In this branch both the type ID and the search ID are -1. The quality, JieLvl
                // and star filters keep their cached values, unlike the other branch, which resets
                // them.
                GameManager.gameManager.AuctionManager.CacheAuctionTypeId = -1;
                GameManager.gameManager.AuctionManager.SearchItemByItemId(-1, 1,
                        GameManager.gameManager.AuctionManager.CacheSearchChannel,
                        false,
                        GameManager.gameManager.AuctionManager.CacheSearchMenpai,
                        GameManager.gameManager.AuctionManager.CacheSearchComponent,
                        GameManager.gameManager.AuctionManager.CacheSearchQuality,
                        GameManager.gameManager.AuctionManager.CacheSearchJieLvl,
                        GameManager.gameManager.AuctionManager.CacheAuctionTypeId,
                        GameManager.gameManager.AuctionManager.CacheSearchStarCount,
                        GameManager.gameManager.AuctionManager.CacheSearchAuctionItemType);
            }
        }
    }
    #endregion

    #region UILiener
    #endregion
}
