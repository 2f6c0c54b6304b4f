/*
 * Opens a shop panel for an item by looking it up through three tables (common item, get-path
 * info, get-path base), choosing the panel from the path's fourth parameter, and, once the panel
 * reports back, selecting the item in it and running a stored callback. It also reports an item's
 * price for a currency and opens the shop filtered to a class and type.
 */
using UnityEngine;
using Shark;



class ShopHelper 
{
    public  delegate void OpenShopCallBack();
    /// <summary>
    /// One static slot shared by all calls, so a second OpenShopBuyItemById call replaces the
    /// callback before the first panel reports back.
    /// </summary>
    static OpenShopCallBack m_callBack = null;

    /// <summary>
    /// 打开商店购买物品道具
    /// </summary>
    /// <param name="pathInfoType">路径类型：0---金币，1---钻石</param>
    public static void OpenShopBuyItemById(int nItemId, OpenShopCallBack vCallBack = null, int pathInfoType = 0)
    {
        var commonItemData = DataInstance<Tab_CommonItem>.Instance.GetDataById(nItemId);

        if (commonItemData == null)
        {
            Debug.LogError("Get commonItem error");
            return;
        }

        var getPathData = DataInstance<Tab_GetPathInfo>.Instance.GetDataById(commonItemData.GetPathID);

        if (getPathData == null)
        {
            Debug.LogError("Get getPathInfo error");
            return;
        }

        // pathInfoType is a zero-based index into GetPathInfoIDList, not an ID, so the list must
        // hold at least pathInfoType + 1 entries.
        var getPathBaseData = DataInstance<Tab_GetPathBase>.Instance.GetDataById(getPathData.GetPathInfoIDList[pathInfoType]);

        if (getPathBaseData == null)
        {
            Debug.LogError("Get getPathBase error");
            return;
        }

        m_callBack = vCallBack;
        if (getPathBaseData.ParamList[3] != 3 && getPathBaseData.ParamList[3] != 5)
        {
            GameManager.gameManager.PlayerDataPool.IsGoToShop = true;

            // The third argument packs both inputs into one int, e.g. item 1234 with type 1 gives
            // 12340 + 1 = 12341.
            UIManager.ShowUI(18, OnShowShopPanel, nItemId * 10 + pathInfoType);
        }
        else
        {
            // Only value 5 is gated by guild membership and level; value 3 opens panel 159
            // directly.
            if (getPathBaseData.ParamList[3] == 5 && !HaveEnoughGuildLevel(getPathBaseData))
                return;

            GameManager.gameManager.PlayerDataPool.IsGoToShop = true;
            UIManager.ShowUI(159, OnShowShopPanel, nItemId * 10 + pathInfoType);
        }
    }

    public static bool HaveEnoughGuildLevel(Tab_GetPathBase getPathBase)
    {
        bool result = false;
        // A GuildGuid of -1 shows a tip and returns false; a null getPathBase returns false with
        // no tip.
        if (Singleton<ObjManager>.Instance.MainPlayer.GuildGuid == -1)
            CEventManager.Instance.FireEvent<string>(EEventType.ShowSystemTip, StrDictionary.GetClientDictionaryString("#{3108}"));
        else if (getPathBase != null)
        {
            // ParamList[2] holds the minimum guild level, inclusive.
            if (GameManager.gameManager.PlayerDataPool.GuildLevel >= getPathBase.ParamList[2])
                result = true;
            else
                CEventManager.Instance.FireEvent<string>(EEventType.ShowSystemTip, StrDictionary.GetClientDictionaryString("#{3107}"));
        }
        return result;
    }

    static void OnShowShopPanel(bool bSucc, object[] param)
    {
        if (param != null && param.Length > 0)
        {
            int shopItemId = System.Convert.ToInt32(param[0]);
            CEventManager.Instance.FireEvent<int>(EEventType.SelectItemOnShop, shopItemId);

            // The callback runs only when the panel reports success and parameters were passed.
            if (m_callBack != null && bSucc == true)
            {
                m_callBack();
            }
        }
    }

    /// <summary>
    /// GoldType: 1--金币，2--钻石
    /// </summary>
    public static int GetItemMoneyCost(int nItemId, int nGoldType)
    {
        var enumerator = DataInstance<Tab_ShopItem>.Instance.GetData().GetEnumerator();
        while (enumerator.MoveNext())
        {
            // The first entry in enumeration order that matches both item and currency wins.
            if (enumerator.Current.Value.ItemID == nItemId
            && enumerator.Current.Value.GoldType == nGoldType)
            {
                return enumerator.Current.Value.PayGold;
            }
        }

        return -1;
    }

    public static void ShowShopUIByType(int nClassId, int nType)
    {
        UIManager.ShowUI(18, delegate(bool bSucc, object[] param) {
            // Fired whether or not bSucc is true.
            CEventManager.Instance.FireEvent<int, int>(EEventType.SelectShopTypeOnShop, nClassId, nType);
        });
    }
}
