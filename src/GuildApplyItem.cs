/*
 * Handles a click on one row of the guild application list: it marks the row as selected, asks the
 * server for details of the player the row stands for, and announces the selection. The row's root
 * object name holds that player's guid.
 */
using System.Collections.Generic;
using UnityEngine;

public class GuildApplyItem : ComponentBase
{
    public override void Awake()
    {
        InitInspector();
    }

    private void InitInspector()
    {
        AttributeList _l = GetAttrList();
        List<UIButton> _uiBtnlst = _l.m_lstUIButton;
        _uiBtnlst[0].onClick.Add(new EventDelegate(GuildApplyItemBtnOnClick));
    }

    public void GuildApplyItemBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        rootObj.transform.Find("SelectIcon").gameObject.SetActive(true);
        // long.Parse throws if the row name is not a number, so whatever creates the rows must
        // name each one with the applicant's guid.
        long Guid = long.Parse(rootObj.name);
        Shark.CG_CheckOtherPlayerInfo _messageCG_Guild = new Shark.CG_CheckOtherPlayerInfo();
        _messageCG_Guild.Guid = Guid;
        Shark.NetworkSystem.Instance.SendMessage(_messageCG_Guild);
        // The row's root object is sent with the event so that listeners know which row was
        // selected.
        CEventManager.Instance.FireEvent(EEventType.ET_GUILD_APPLY_ITEM_SELECT, rootObj);
    }
}
