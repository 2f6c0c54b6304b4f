/*
 * Static helpers for auction listings. They read and write the id, guid and count of an
 * SMDAuctionItem, whichever of its two payloads it carries. Stall and buy requests are forwarded
 * to GameManager.gameManager.AuctionManager, and filter values are mapped to dictionary text. The
 * getters check ComItem before EquipItem, so an item carrying both reports the ComItem values,
 * while SetGuid writes to both. IsRare goes through GetItemId, so it inherits that fallback, and
 * the name helpers return an empty string for any value they do not list.
 */
using System.Collections.Generic;
using Shark;
using UnityEngine;
using Games.Item;
using Games.GlobeDefine;
using Games;
using System.Collections.Generic;
using Games.LogicObj;


public class AuctionItemOperator
{
    /// <summary>
    /// Returns ComItem's id first, then EquipItem's, and -1 when both payloads are null.
    /// </summary>
    public static int GetItemId(GC_DispatchEventList.GC_SearchFriend_Ret.SMDAuctionItem vItem)
    {
        if (vItem.ComItem != null)
            return vItem.ComItem.ItemId;

        if (vItem.EquipItem != null)
            return vItem.EquipItem.ItemId;

        return -1;
    }

    /// <summary>
    /// Uses the same priority as GetItemId and returns -1 when the item carries neither payload.
    /// </summary>
    public static long GetGuid(GC_DispatchEventList.GC_SearchFriend_Ret.SMDAuctionItem vItem)
    {
        if (vItem.ComItem != null)
            return vItem.ComItem.ItemGuid;

        if (vItem.EquipItem != null)
            return vItem.EquipItem.ItemGuid;
        return -1;
    }

    /// <summary>
    /// Unlike the getters, this writes the guid into both payloads when both are present; with
    /// neither present nothing changes.
    /// </summary>
    public static void SetGuid(GC_DispatchEventList.GC_SearchFriend_Ret.SMDAuctionItem vItem, long lItemGuid)
    {
        if (vItem.ComItem != null)
            vItem.ComItem.ItemGuid = lItemGuid;
        if (vItem.EquipItem != null)
            vItem.EquipItem.ItemGuid = lItemGuid;
    }

    /// <summary>
    /// An equipment entry always counts as one piece because only a ComItem stores a count; an item
    /// with neither payload gives 0.
    /// </summary>
    public static int GetCount(GC_DispatchEventList.GC_SearchFriend_Ret.SMDAuctionItem vItem)
    {
        if (vItem.ComItem != null)
            return vItem.ComItem.ItemCount;

        if (vItem.EquipItem != null)
            return 1;
        return 0;
    }

    /// <summary>
    /// Only ComItem has a count field, so on an equipment-only item this does nothing and GetCount
    /// keeps returning 1.
    /// </summary>
    public static void SetCount(GC_DispatchEventList.GC_SearchFriend_Ret.SMDAuctionItem vItem, int nCount)
    {
        if (vItem.ComItem != null)
            vItem.ComItem.ItemCount = nCount;
    }

    /// <summary>
    /// An item with no payload gives id -1, and any id without a Tab_CommonItem row is reported as
    /// not rare.
    /// </summary>
    public static bool IsRare(GC_DispatchEventList.GC_SearchFriend_Ret.SMDAuctionItem vItem)
    {
        Tab_CommonItem vTab = DataInstance<Tab_CommonItem>.Instance.GetDataById(GetItemId(vItem));
        if (vTab == null)
            return false;
        return vTab.IsRareItem;
    }

    /// <summary>
    /// Checks the player's own stall list before sending: when it holds exactly 8 entries, tip 3307
    /// is shown and no request reaches AuctionManager.
    /// </summary>
    public static void StallOn(long lGuid, int nCount, int nTotalPrice, string password)
    {
        if (GameManager.gameManager.AuctionManager.AuctionData.UserStall.Count == 8)
        {
            MessageTipManager.ShowTips(3307);
            return;
        }
        GameManager.gameManager.AuctionManager.StallOn(lGuid, nCount, nTotalPrice, password);
    }

    /// <summary>
    /// Passes straight to AuctionManager.ReSatllOn with no local stall-count check, unlike StallOn.
    /// </summary>
    public static void ReStallOn(long lItemGuid, int nItemId, int nPrice, string password)
    {
        GameManager.gameManager.AuctionManager.ReSatllOn(lItemGuid, nItemId, nPrice, password);
    }

    /// <summary>
    /// No count or price check is made here; the request goes straight to AuctionManager.BuyItem.
    /// </summary>
    public static void BuyItem(long lItemGuid, int nCount, string password)
    {
        GameManager.gameManager.AuctionManager.BuyItem(lItemGuid, nCount, password);
    }

    public static void StallOff(long lGuid)
    {
        GameManager.gameManager.AuctionManager.StallOff(lGuid);
    }

    #region 设置界面显示相关
    private static Dictionary<int, string> dicEquipJie = new Dictionary<int, string>();

    /// <summary>
    /// Maps a star filter value to display text: -1 and each of 0 through 3 have their own
    /// dictionary string, and any other value gives "".
    /// </summary>
    public static string SetStarCountName(int nCount)
    {
        string vName = "";
        switch (nCount)
        {
            case -1:
                vName = StrDictionary.GetSimpleString(1662078);
                break;
            case 0:
                vName = StrDictionary.GetSimpleString(1662079);
                break;
            case 1:
                vName = StrDictionary.GetSimpleString(1662080);
                break;
            case 2:
                vName = StrDictionary.GetSimpleString(1662081);
                break;
            case 3:
                vName = StrDictionary.GetSimpleString(1662082);
                break;
        }

        return vName;
    }

    /// <summary>
    /// -1 shares the EEQK_NORMAL string, so an unset filter and the normal quality show the same
    /// text; a value outside the listed qualities gives "".
    /// </summary>
    public static string SetQualityName(int nQuality)
    {
        string vName = "";
        switch (nQuality)
        {
            case (int)EnumEquipQuality.EEQK_NORMAL:
            case -1:
                vName = StrDictionary.GetSimpleString(1662083);
                break;
            case (int)EnumEquipQuality.EEQK_EXCELLENCE:
                vName = StrDictionary.GetSimpleString(1662084);
                break;
            case (int)EnumEquipQuality.EEQK_EXQUISITE:
                vName = StrDictionary.GetSimpleString(1662085);
                break;
            case (int)EnumEquipQuality.EEQK_PERFECT:
                vName = StrDictionary.GetSimpleString(1662086);
                break;
            case (int)EnumEquipQuality.EEQK_PEERLESS:
                vName = StrDictionary.GetSimpleString(1662087);
                break;
            case (int)EnumEquipQuality.EEQK_LEGEND:
                vName = StrDictionary.GetSimpleString(1662088);
                break;
            case (int)EnumEquipQuality.EEQK_SAINT:
                vName = StrDictionary.GetSimpleString(1662089);
                break;
        }
        return vName;
    }

    /// <summary>
    /// -1 shares the EEQUIPPOINT_EQUAL string, each other listed EEquipPoint value has its own
    /// string, and anything else gives "".
    /// </summary>
    public static string SetJieLvlName(int nJieLvl)
    {
        string vName = "";
        switch (nJieLvl)
        {
            case -1:
            case (int)EEquipPoint.EEQUIPPOINT_EQUAL:
                vName = StrDictionary.GetSimpleString(1662090);
                break;
            case (int)EEquipPoint.EEQUIPPOINT_COMMON:
                vName = StrDictionary.GetSimpleString(1662091);
                break;
            case (int)EEquipPoint.EEQUIPPOINT_NOCOMMON:
                vName = StrDictionary.GetSimpleString(1662092);
                break;
            case (int)EEquipPoint.EEQUIPPOINT_PERFECT:
                vName = StrDictionary.GetSimpleString(1662093);
                break;
            case (int)EEquipPoint.EEQUIPPOINT_SHENBING:
                vName = StrDictionary.GetSimpleString(1662094);
                break;
            case (int)EEquipPoint.EEQUIPPOINT_SHIBING:
                vName = StrDictionary.GetSimpleString(1662095);
                break;
            case (int)EEquipPoint.EEQUIPPOINT_XIANBING:
                vName = StrDictionary.GetSimpleString(1662096);
                break;
            case (int)EEquipPoint.EEQUIPPOINT_YIJIANG:
                vName = StrDictionary.GetSimpleString(1662097);
                break;
            case (int)EEquipPoint.EEQUIPPOINT_XIAODI:
                vName = StrDictionary.GetSimpleString(1662098);
                break;
            case (int)EEquipPoint.EEQUIPPOINT_HUANGQIAN:
                vName = StrDictionary.GetSimpleString(1662099);
                break;
            case (int)EEquipPoint.EEQUIPPOINT_TIANQIAN:
                vName = StrDictionary.GetSimpleString(1662100);
                break;
            case (int)EEquipPoint.EEQUIPPOINT_ZHOUTIAN:
                vName = StrDictionary.GetSimpleString(1662101);
                break;
            case (int)EEquipPoint.EEQUIPPOINT_YUANZUN:
                vName = StrDictionary.GetSimpleString(1662102);
                break;
            case (int)EEquipPoint.EEQUIPPOINT_JISHI:
                vName = StrDictionary.GetSimpleString(1662103);
                break;
            case (int)EEquipPoint.EEQUIPPOINT_HUNDUN:
                vName = StrDictionary.GetSimpleString(1662104);
                break;
            case (int)EEquipPoint.EEQUIPPOINT_NUWA:
                vName = StrDictionary.GetSimpleString(1662105);
                break;
            case (int)EEquipPoint.EEQUIPPOINT_SHANGGU:
                vName = StrDictionary.GetSimpleString(1667079);
                break;
            case (int)EEquipPoint.EEQUIPPOINT_ZUANSHI:
                vName = StrDictionary.GetSimpleString(1667080);
                break;
            case (int)EEquipPoint.EEQUIPPOINT_YINGLONG:
                vName = StrDictionary.GetSimpleString(1667081);
                break;
            case (int)EEquipPoint.EEQUIPPOINT_HUNTUN:
                vName = StrDictionary.GetSimpleString(1667082);
                break;
            case (int)EEquipPoint.EEQUIPPOINT_ZHUBAO:
                vName = StrDictionary.GetSimpleString(1667083);
                break;
        }
        return vName;
    }

    /// <summary>
    /// Classifies by the hundreds part using integer division: 1305 / 100 = 13 gives Medicine, 1602
    /// / 100 = 16 gives Gem, and 1201 or any other value, including negatives, falls through to
    /// Equip.
    /// </summary>
    public static EAuctionItemType GetSearchAuctionItemType(int nAuctionTypeId)
    {
        if ((nAuctionTypeId / 100) == 13)  //个人道具，不显示在拍卖行
            return EAuctionItemType.Medicine;
        else if ((nAuctionTypeId / 100) == 16)
            return EAuctionItemType.Gem;
        else
            return EAuctionItemType.Equip;
    }
    #endregion
}
