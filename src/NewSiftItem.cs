/*
 * Represents one filter option in the buy panel, chosen by a type code. The codes are 0 for a
 * specific auction item, 1 for a quality, 2 for a JieLvl, 3 for a star count, and 10 for a fixed
 * option whose label comes from the string dictionary. InitSiftItem stores the value and sets the
 * label. A click announces the choice through WantBuy_SiftType, writes it into the shared
 * AuctionManager cache, requests page 1 with every cached parameter, and then raises
 * WantBuyClearSearchResult.
 */
using UnityEngine;
using Shark;
using ixlavo.hotfix;

public class NewSiftItem : ComponentBase
{
    UILabel m_SiftName = null;

    Tab_AuctionItem m_ThirdItem = null;

    int m_nType;

    int m_nQuality;

    int m_nJieLvl;

    int m_nStarCount;

    Tab_AuctionType m_AuctionType = null;

    /// <summary>
    /// Runs from both Awake and InitSiftItem; clearing onClick before adding keeps a single
    /// handler.
    /// </summary>
    public void InitInspactor()
    {
        GameObject go = rootObj.GetComponent<AttributeList>().m_lstGameObj[0];
        m_SiftName = go.GetComponent<UILabel>();

        UIButton siftItemBtn = rootObj.GetComponent<AttributeList>().m_lstUIButton[0];

        EventDelegate siftBtnDelegate = new EventDelegate(SiftItemBtnOnClick);
        siftItemBtn.onClick.Clear();
        siftItemBtn.onClick.Add(siftBtnDelegate);
    }

    public override void Awake()
    {
        InitInspactor();
    }

    public void InitSiftItem(int nId, Tab_AuctionType vAuctionType, int nType)
    {
        InitInspactor();
        m_nType = nType;
        m_AuctionType = vAuctionType;
        // An unlisted type code stores only the type and leaves the label unchanged.
        switch (m_nType)
        {
            case 0:
                m_ThirdItem = DataInstance<Tab_AuctionItem>.Instance.GetDataById(nId);
                if (null != m_ThirdItem)
                {
                    m_SiftName.text = m_ThirdItem.Name;
                }
                break;
            case 1:
                m_nQuality = nId;
                m_SiftName.text = AuctionItemOperator.SetQualityName(m_nQuality);
                break;
            case 2:
                m_nJieLvl = nId;
                m_SiftName.text = AuctionItemOperator.SetJieLvlName(m_nJieLvl);
                break;
            case 3:
                m_nStarCount = nId;
                m_SiftName.text = AuctionItemOperator.SetStarCountName(m_nStarCount);
                break;
            case 10:
                m_SiftName.text = StrDictionary.GetSimpleString(1662112);
                break;
        }
    }
    #region UIMethod
    public void SiftItemBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        GameManager.gameManager.AuctionManager.CacheSearchItemName = string.Empty;
        // Quality, JieLvl and star clicks set the search ID to -1 and change only their own
        // filter, so filters chosen earlier stay in the cache and combine. An item click instead
        // sets the search ID to the item's ID and leaves the filters as they are.
        switch (m_nType)
        {
            case 0:
                CEventManager.Instance.FireEvent<int, string>(EEventType.WantBuy_SiftType, 0, m_ThirdItem.Name);
                GameManager.gameManager.AuctionManager.CacheSearchId = m_ThirdItem.ID;
                break;
            case 1:
                CEventManager.Instance.FireEvent<int, string>(EEventType.WantBuy_SiftType, 1,
                    AuctionItemOperator.SetQualityName(m_nQuality));
                GameManager.gameManager.AuctionManager.CacheSearchId = -1;
                GameManager.gameManager.AuctionManager.CacheSearchQuality = m_nQuality;
                break;
            case 2:
                CEventManager.Instance.FireEvent<int, string>(EEventType.WantBuy_SiftType, 2,
                    AuctionItemOperator.SetJieLvlName(m_nJieLvl));
                GameManager.gameManager.AuctionManager.CacheSearchId = -1;
                GameManager.gameManager.AuctionManager.CacheSearchJieLvl = m_nJieLvl;
                break;
            case 3:
                GameManager.gameManager.AuctionManager.CacheSearchId = -1;
                GameManager.gameManager.AuctionManager.CacheSearchStarCount = m_nStarCount;
                CEventManager.Instance.FireEvent<int, string>(EEventType.WantBuy_SiftType, 3,
                    AuctionItemOperator.SetStarCountName(m_nStarCount));
                break;
            case 10:
                CEventManager.Instance.FireEvent<int, string>(EEventType.WantBuy_SiftType, 10,
                    StrDictionary.GetSimpleString(1662112));
                // A search ID of 0 is the same value the second-type row uses for its whole-type
                // search.
                GameManager.gameManager.AuctionManager.CacheSearchId = 0;
                break;
        }
        int TypeId = -1;
        // Without an auction type, the cached type ID becomes -1.
        if (null != m_AuctionType)
        {
            TypeId = m_AuctionType.ID;
            GameManager.gameManager.AuctionManager.CacheAuctionTypeId = TypeId;
        }
        else
        {
            GameManager.gameManager.AuctionManager.CacheAuctionTypeId = -1;
        }
        // Unlike the second-type row, this search passes the cached CacheSearchType rather than
        // false, and it always asks for page 1.
        GameManager.gameManager.AuctionManager.SearchItemByItemId(
                GameManager.gameManager.AuctionManager.CacheSearchId, 1,
                GameManager.gameManager.AuctionManager.CacheSearchChannel,
                GameManager.gameManager.AuctionManager.CacheSearchType,
                GameManager.gameManager.AuctionManager.CacheSearchMenpai,
                GameManager.gameManager.AuctionManager.CacheSearchComponent,
                GameManager.gameManager.AuctionManager.CacheSearchQuality,
                GameManager.gameManager.AuctionManager.CacheSearchJieLvl,
                GameManager.gameManager.AuctionManager.CacheAuctionTypeId,
                GameManager.gameManager.AuctionManager.CacheSearchStarCount,
                GameManager.gameManager.AuctionManager.CacheSearchAuctionItemType);

        // The clear event fires after the search request has been made.
        CEventManager.Instance.FireEvent(EEventType.WantBuyClearSearchResult);
    }
    #endregion

    #region UILiener
    #endregion
}
