/*
 * Runs the donation prompt for a temporary guild request: a server-result event supplies the
 * donation type and the requesting player's id and name, and the panel lists the matching backpack
 * items in up to ten grid slots. The player either picks an item, which also pops its tip, or
 * switches to vitality mode; mHaveItemToDonate holds which mode is active. The donate button
 * checks the active mode's conditions and sends a donation request naming the player, mode and
 * chosen item.
 */
using UnityEngine;
using System.Collections.Generic;
using Shark;
using Games.Item;

public class TemporaryDonateTipPanel : ComponentBase
{
    #region MemberVariable
    public GameObject m_ChooseItemIcon;
    public GameObject m_ChooseVitalityIcon;
    public GameObject m_Grid;
    /// <summary>
    /// Ids from the present table row that the backpack holds, each table id at most once, in
    /// reverse table order.
    /// </summary>
    private List<int> CanDonateItemsList = new List<int>();

    int mDonateType;
    /// <summary>
    /// Mode flag: true donates a chosen item, false donates vitality; SendDonateMsg turns it into
    /// type 2 or 1.
    /// </summary>
    bool mHaveItemToDonate = false;
    /// <summary>
    /// -1 means no item chosen; CanDonateByItem refuses to send in item mode while it is -1.
    /// </summary>
    int mClickedDonatedItemId = -1;
    GameObject mLastClickedDonateItem = null;
    long mToDonatePlayerGuid;
    string mRequestPlayerName;     // to donating player's name
    #endregion


    #region Lifecycle
    public override void Awake()
    {
        CanDonateItemsList = new List<int>();
        // Registers the server-result handler at once for this root; later create and destroy
        // events with a matching name register or release it again.
        HandleOnEnable(rootObj.name);
        this.Start();
        CEventManager.Instance.RegisterEvent<string>(EEventType.CreateGameObjectEnd, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.DestroyGameObjectEnd, HandleOnDisable);
    }


    private void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }

        CEventManager.Instance.RegisterEvent<int, long, string>(EEventType.GuildDonateTipPanel_DisplayByServerRet, ShowCanDonateItems);
    }

    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }

        CEventManager.Instance.UnRegisterEvent<int, long, string>(EEventType.GuildDonateTipPanel_DisplayByServerRet, ShowCanDonateItems);
    }


    private void Start()
    {

    }
    #endregion


    #region EventHandler
    private void ShowCanDonateItems(int Type, long toDonatePlayerId, string requestName)
    {
        mDonateType        = Type;
        mToDonatePlayerGuid = toDonatePlayerId;
        mRequestPlayerName = requestName;

        // Order matters: the old selection is cleared before the list is rebuilt, the mode is
        // picked from the new list, and the icons and slots are drawn last.
        SetChooseItemStateDefualt();
        GetCanDonateItemIdList(Type);
        SetHaveItemToDonateStateDefualt();
        SetDonateChooseIcon();
        ShowDonateListItems();
    }

    /// <summary>
    ///  筛选出玩家背包里可以捐赠的道具
    /// </summary>
    /// <param name="Type"></param>
    private void GetCanDonateItemIdList(int Type)
    {
        Tab_GuildPresent guildPresentTab = DataInstance<Tab_GuildPresent>.Instance.GetDataById(Type);
        if (guildPresentTab == null)
        {
            // An unknown type returns before clearing, so the previous list stays and is redrawn.
            return;
        }

        if (CanDonateItemsList.Count != 0)
        {
            CanDonateItemsList.Clear();
        }

        int backPackItemNumber = GameManager.gameManager.PlayerDataPool.BackPack.ItemList.Count;
        // Example: table ids [A, B, C] with only A and C in the backpack yield [C, A]; several
        // stacks of one id still add it once because of the break.
        for (int i = guildPresentTab.ItemIDList.Count - 1; i >= 0; i--)
        {
            int tmpItemId = guildPresentTab.ItemIDList[i];
            for (int j = 0; j < backPackItemNumber; j++)
            {
                if (tmpItemId == GameManager.gameManager.PlayerDataPool.BackPack.ItemList[j].ItemId)
                {
                    CanDonateItemsList.Add(tmpItemId);
                    break;
                }
            }
        }
    }


    private void SetHaveItemToDonateStateDefualt()
    {
        // Item mode is the default whenever any item qualifies; otherwise the panel opens in
        // vitality mode.
        if (CanDonateItemsList.Count == 0)
        {
            mHaveItemToDonate = false;
            return;
        }

        mHaveItemToDonate = true;
    }


    public void OnClickChooseItemIcon()
    {
        // Entering item mode keeps any current selection; an empty list is caught later by
        // CanDonateByItem.
        if (mHaveItemToDonate)
        {
            return;
        }

        mHaveItemToDonate = true;
        SetDonateChooseIcon();
    }


    public void OnClickChooseVitalityIcon()
    {
        if (!mHaveItemToDonate)
        {
            return;
        }

        // Leaving item mode drops the chosen item so the request carries -1.
        mHaveItemToDonate = false;
        SetChooseItemStateDefualt();
        SetDonateChooseIcon();
    }


    private void SetChooseItemStateDefualt()
    {
        mClickedDonatedItemId = -1;
        if (mLastClickedDonateItem != null)
        {
            mLastClickedDonateItem.transform.Find("SelectIcon").gameObject.SetActive(false);
        }
        mLastClickedDonateItem = null;
    }
    private void SetDonateChooseIcon()
    {
        m_ChooseItemIcon.gameObject.SetActive(mHaveItemToDonate);
        m_ChooseVitalityIcon.gameObject.SetActive(!mHaveItemToDonate);
    }


    private void ShowDonateListItems()
    {
        // Fills at most ten slots and expects the grid to have at least ten children; qualifying
        // items past the tenth are not shown.
        for (int i = 0; i < 10; ++i)
        {
            if (i < CanDonateItemsList.Count)
            {
                GameObject DonateIconGo = m_Grid.transform.GetChild(i).transform.Find("Icon").gameObject;
                DonateIconGo.gameObject.SetActive(true);
                DonateIconGo.GetComponent<UISprite>().spriteName = GetDonateItemIconContent(CanDonateItemsList[i]);

                CItem commonItem = GameManager.gameManager.PlayerDataPool.BackPack.GetItemByItemId(CanDonateItemsList[i]);
                if (commonItem == null)
                {
                    Debug.LogError("Can not Get This item in backPack");
                    continue;
                }
                DonateIconGo.transform.Find("Quality").GetComponent<UISprite>().spriteName = GetItemQualityContent(commonItem.GetQuality());
                DonateIconGo.transform.Find("ItemCountTxt").GetComponent<UILabel>().text = commonItem.ItemCount.ToString();
                // The id is stored as label text and read back with int.Parse when the slot is
                // pressed.
                DonateIconGo.transform.Find("ItemId").GetComponent<UILabel>().text = CanDonateItemsList[i].ToString();
                // Slots use OnPressDonateItem, which also pops the item tip.
                UIEventListener.Get(DonateIconGo).onClick = OnPressDonateItem;

            }
            else
            {
                m_Grid.transform.GetChild(i).transform.Find("Icon").gameObject.SetActive(false);
            }
        }
    }
    private string GetDonateItemIconContent(int itemId)
    {
        Tab_CommonItem itemTab = DataInstance<Tab_CommonItem>.Instance.GetDataById(itemId);
        if (itemTab == null)
        {
            Debug.LogError("Can not Get CommonItem Table");
            return null;
        }
        return itemTab.Icon;
    }
    public static string GetItemQualityContent(int nQuality)
    {
        string content = string.Empty;
        // Only qualities 1 to 6 map to a border sprite, e.g. 3 gives common_border_3; anything
        // else gives an empty name.
        if (nQuality > 0 && nQuality < 7)
        {
            content = "common_border_" + nQuality;
        }

        return content;
    }


    private void OnClickDonateItem(GameObject go)
    {
        OnClickChooseItemIcon();
        // Clicking the already selected slot changes nothing beyond forcing item mode.
        if (mLastClickedDonateItem == go)
        {
            return;
        }
        if (mLastClickedDonateItem != null)
        {
            mLastClickedDonateItem.transform.Find("SelectIcon").gameObject.SetActive(false);
        }
        go.transform.Find("SelectIcon").gameObject.SetActive(true);
        mClickedDonatedItemId = int.Parse(go.transform.Find("ItemId").GetComponent<UILabel>().text);
        mLastClickedDonateItem = go;
    }

    /// <summary>
    ///  一定要捐赠，因此点击物品后就会确定是要捐赠物品，并展示物品的tips
    /// </summary>
    /// <param name="go"></param>
    private void OnPressDonateItem(GameObject go)
    {
        OnClickChooseItemIcon();
        // Unlike OnClickDonateItem, pressing the selected slot again still reshows its tip.
        if (mLastClickedDonateItem != null)
        {
            mLastClickedDonateItem.transform.Find("SelectIcon").gameObject.SetActive(false);
        }
        go.transform.Find("SelectIcon").gameObject.SetActive(true);
        mClickedDonatedItemId = int.Parse(go.transform.Find("ItemId").GetComponent<UILabel>().text);

        CItem itemInfo = GameManager.gameManager.PlayerDataPool.BackPack.GetItemByItemId(mClickedDonatedItemId);
        if (itemInfo == null)
        {
            Debug.LogError("Can not Get Item Form backPack");
            return;
        }

        // The slot position is converted into the first UI root's local space; x is then fixed at
        // 200 and y raised by half the quality frame's height.
        Vector3 showItemTipPos = UIRoot.list[0].transform.InverseTransformPoint(go.transform.position);
        showItemTipPos.x = 200.0f;

        showItemTipPos.y += go.transform.Find("Quality").GetComponent<UISprite>().height / 2;
        PopTip.Instance.ToPopItemTips(itemInfo, null, showItemTipPos);

        mLastClickedDonateItem = go;
    }






    public void OnClickDonateBtn()
    {
        if (!CanDonate())
        {
            return;
        }
        SendDonateMsg();
    }


    #region 判断捐赠条件是否都达成
    /// <summary>
    ///  根据选择的捐赠类型判断是否达到捐赠条件，然后发送消息给服务器请求捐赠。
    /// </summary>
    bool CanDonate()
    {
        bool canDonate = true;
        // Each check applies only in its own mode; item-mode failures and a vitality shortfall
        // show a tip message, while missing table rows only log.
        if (!CanDonateByItem())
        {
            return false;
        }
        if (!CanDonateByVitality())
        {
            return false;
        }
        return canDonate;
    }

    bool CanDonateByItem()
    {
        if (mHaveItemToDonate)
        {
            if (CanDonateItemsList.Count == 0)
            {
                CEventManager.Instance.FireEvent<string>(EEventType.ShowTipMsg, StrDictionary.GetClientDictionaryString("#{1663163}"));
                return false;
            }
            if (mClickedDonatedItemId == -1)
            {
                CEventManager.Instance.FireEvent<string>(EEventType.ShowTipMsg, StrDictionary.GetClientDictionaryString("#{1663164}"));
                return false;
            }
        }
        return true;
    }
    bool CanDonateByVitality()
    {
        if (!mHaveItemToDonate)
        {
            int vitality = GameManager.gameManager.PlayerDataPool.Money.GetMoney_Vitality();
            Tab_GuildPresent guildPresentTab = DataInstance<Tab_GuildPresent>.Instance.GetDataById(mDonateType);
            if (guildPresentTab == null)
            {
                Debug.LogError("Can not get guildPresent table");
                return false;
            }
            // The vitality cost comes from the GodWordCharm row whose id is the present row's
            // JobLimit, compared against its CraftReq.
            Tab_GodWordCharm godWordCharmTab = DataInstance<Tab_GodWordCharm>.Instance.GetDataById(guildPresentTab.JobLimit);
            if (godWordCharmTab == null)
            {
                Debug.LogError("Can not get godWordCharm table");
                return false;
            }
            // Example: with CraftReq 50, vitality 49 is refused and 50 passes.
            if (vitality < godWordCharmTab.CraftReq)
            {

                CEventManager.Instance.FireEvent<string>(EEventType.ShowTipMsg, StrDictionary.GetClientDictionaryString("#{1663165}"));
                return false;
            }
        }
        return true;
    }
    #endregion

    private void SendDonateMsg()
    {
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_TemporaryIncantationDonation request = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_TemporaryIncantationDonation();

        request.RequestPlayerId = mToDonatePlayerGuid;
        // In vitality mode RequestItemId is -1, since leaving item mode and each new server result
        // reset the selection.
        request.DonateType = mHaveItemToDonate == true ? 2 : 1;
        request.RequestItemId = mClickedDonatedItemId;
        request.RequestPlayerName = mRequestPlayerName;
        NetworkSystem.Instance.SendMessage(request);
    }


    public void OnClickCloseBtn()
    {
        UIManager.CloseUI(UIInfo.GuildDonateTipUI);
    }
    #endregion


    public override void Dispose()
    {
        // Releases the server-result handler and both lifecycle listeners registered in Awake.
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.CreateGameObjectEnd, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.DestroyGameObjectEnd, HandleOnDisable);
    }
}
