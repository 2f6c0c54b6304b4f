using System.Collections.Generic;
using Shark;
using UnityEngine;

/// <summary>
/// Root of the friend window ("FriendUI"): puts the page logics on its pages (friend lists with
/// the chat, search-and-add, gifts), closes the window, and passes FriendManager's notices on to
/// the events those pages listen for.
/// The order of the root's AttributeList must match the indices used here.
/// </summary>
public class FriendPanel : ComponentBase
{
    public override void Awake()
    {
        AttributeList attribute = rootObj.GetComponent<AttributeList>();
        List<GameObject> lstObjs = attribute.m_lstGameObj;
        CheckAndAddComp<FriendPanelLogic>(lstObjs[0]);
        CheckAndAddComp<AddFriendPanelLogic>(lstObjs[1]);
        CheckAndAddComp<SendGiftPanelLogic>(lstObjs[2]);
        attribute.m_lstUIButton[0].onClick.Add(new EventDelegate(OnCloseClick));

        CEventManager.Instance.RegisterEvent(EEventType.ER_Update_FriendList, OnFriendListUpdate);
        CEventManager.Instance.RegisterEvent<long>(EEventType.ER_SwitchChatPanel, OnSwitchChatPanel);
        CEventManager.Instance.RegisterEvent<long>(EEventType.FriendSendGift, OnSendGift);
        CEventManager.Instance.RegisterEvent(EEventType.ER_UpdateChatInfo, OnChatInfoUpdate);
        CEventManager.Instance.RegisterEvent(EEventType.Friend_UpdateChatPanel, OnChatInfoUpdate);
        CEventManager.Instance.RegisterEvent(EEventType.ER_Update_GiftList, OnGiftUpdate);
        CEventManager.Instance.RegisterEvent(EEventType.ER_GiftUpdate, OnGiftUpdate);
        CEventManager.Instance.RegisterEvent(EEventType.ET_ForceCloseFriendPanel, OnCloseClick);
    }

    public override void Dispose()
    {
        CEventManager.Instance.UnRegisterEvent(EEventType.ER_Update_FriendList, OnFriendListUpdate);
        CEventManager.Instance.UnRegisterEvent<long>(EEventType.ER_SwitchChatPanel, OnSwitchChatPanel);
        CEventManager.Instance.UnRegisterEvent<long>(EEventType.FriendSendGift, OnSendGift);
        CEventManager.Instance.UnRegisterEvent(EEventType.ER_UpdateChatInfo, OnChatInfoUpdate);
        CEventManager.Instance.UnRegisterEvent(EEventType.Friend_UpdateChatPanel, OnChatInfoUpdate);
        CEventManager.Instance.UnRegisterEvent(EEventType.ER_Update_GiftList, OnGiftUpdate);
        CEventManager.Instance.UnRegisterEvent(EEventType.ER_GiftUpdate, OnGiftUpdate);
        CEventManager.Instance.UnRegisterEvent(EEventType.ET_ForceCloseFriendPanel, OnCloseClick);

        AttributeList attribute = rootObj.GetComponent<AttributeList>();
        if (attribute != null && attribute.m_lstUIButton.Count > 0)
        {
            attribute.m_lstUIButton[0].onClick.Clear();
        }
    }

    public void OnCloseClick()
    {
        UIManager.CloseUI(UIInfo.FriendUI);
        GameManager.gameManager.SoundManager.PlaySoundEffect(22002);
    }

    /// <summary>
    /// The friend list and the blacklist both come from the friend data.
    /// </summary>
    private void OnFriendListUpdate()
    {
        CEventManager.Instance.FireEvent(EEventType.FriendUpdateList);
        CEventManager.Instance.FireEvent(EEventType.FriendUpdateBlackNameList);
    }

    private void OnSwitchChatPanel(long lGuid)
    {
        CEventManager.Instance.FireEvent(EEventType.FriendShowSendMessagePanel);
    }

    /// <summary>
    /// A gift to a player (his details' gift button): the gift page shows, with him as the target.
    /// </summary>
    private void OnSendGift(long lGuid)
    {
        CEventManager.Instance.FireEvent(EEventType.FriendShowGiftPanel);
        CEventManager.Instance.FireEvent<long>(EEventType.Panel_Send_Gift_Send_OnClick, lGuid);
    }

    /// <summary>
    /// A private message came or went: the open chat and the system notices are redrawn.
    /// </summary>
    private void OnChatInfoUpdate()
    {
        CEventManager.Instance.FireEvent(EEventType.BAG_UPDATE_CHAT_LIST);
        CEventManager.Instance.FireEvent(EEventType.FriendUpdateSysMsgList);
    }

    private void OnGiftUpdate()
    {
        CEventManager.Instance.FireEvent(EEventType.Panel_Send_Gift_GiftInfo_Update);
        CEventManager.Instance.FireEvent(EEventType.Panel_Send_Gift_Update_Item_Count);
    }
}
