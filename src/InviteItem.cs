/*
 * Shows one row of the invite list: a team invite or match request (type 3) or a guild invite
 * (type 4). After Awake, the owner calls InitItem_Team or InitItem_Guild, which store the message
 * and type and fill the labels and head icon. The accept and refuse buttons switch on the stored
 * type to reply through the team or guild manager and update the function-event manager's current
 * list. Both buttons destroy the row's root object and fire CloseEventQueue and EQUpdateLayout so
 * the queue view closes and lays itself out again.
 */
using UnityEngine;
using Shark;
using System.Collections.Generic;
using Games.Item;

/// <summary>
/// 进入队伍请求Item
/// </summary>
public class InviteItem : ComponentBase
{
    private UISprite m_HeadIcon;
    private UILabel m_Level;
    private UILabel m_Target;
    private UILabel m_DisplayLabel;

    private GC_DispatchEventList.GC_SearchFriend_Ret.GC_TeamInvite m_Msg;
    private GC_DispatchEventList.GC_InviteGuildToPlayer_Ret m_MsgGuild;

    /// <summary>
    /// Chooses which stored message the buttons answer. It stays -1 until an Init call, and type 5
    /// has empty cases.
    /// </summary>
    private int m_Type;//-1无意义，3组队确认发邀请，4公会邀请


    /// <summary>
    /// Sprite names for the level badge; InitItem_Team picks one by whether the level is above 370.
    /// </summary>
    private string DianFengLvl;//巅峰级数显示
    private string NormalLvl;//普通级数显示

    private void InitAttr()
    {
        m_Type = -1;
        DianFengLvl = "DianFengLvl_00";
        NormalLvl = "DianFengLvl_01";
    }

    /// <summary>
    /// Relies on list order: sprite 0 is the head icon; labels 0 to 2 are level, target and
    /// message; button 0 refuses and button 1 accepts.
    /// </summary>
    private void InitInspector()
    {
        AttributeList attrList = GetAttrList();
        List<UILabel> llabels = attrList.m_lstLabel;
        List<UISprite> lSprites = attrList.m_lstSprite;
        List<UIButton> lButtons = attrList.m_lstUIButton;

        m_HeadIcon = lSprites[0];
        m_Level = llabels[0];
        m_Target = llabels[1];
        m_DisplayLabel = llabels[2];
        lButtons[0].onClick.Add(new EventDelegate(CanelBtnOnClick));
        lButtons[1].onClick.Add(new EventDelegate(OkBtnOnClick));

    }

    public override void Awake()
    {
        InitAttr();
        InitInspector();
    }

    /// <summary>
    /// 种类可变Item数据设置（3组队确认发送）
    /// </summary>
    public void InitItem_Team(int nType, GC_DispatchEventList.GC_SearchFriend_Ret.GC_TeamInvite vMsg)
    {
        m_Type = nType;
        m_Msg = vMsg;
        string strtile = "";
        string strmsg = "";
        // Level 1 and class 10 are shown when the message gives neither sender nor target, or when
        // the sender is not a known member.
        int nLevel = 1;
        int nMenpai = 10;

        // An invite from a sender: name, level and class come from the team member lookup, and the
        // title stays empty.
        if (vMsg.SenderGuidSpecified)
        {
            string strName = "";
            TeamMemberUnit memberUnit = GameManager.gameManager.TeamManager.GetMemberByGuid(vMsg.SenderGuid);
            if (memberUnit != null)
            {
                strName = memberUnit.Name;
                nLevel = memberUnit.Level;
                nMenpai = memberUnit.MenPai;
            }

            strmsg = StrDictionary.GetClientDictionaryString("#{1010}", strName, vMsg.UserName);
        }
        else if (vMsg.TeamTargetIdSpecified)
        {
            //匹配请求
            strtile = StrDictionary.GetSimpleString(1662248);
            string strMinLvl = "";//最小等级
            string strMaxLvl = "";
            Tab_TeamPlatform tpf = DataInstance<Tab_TeamPlatform>.Instance.GetDataById(vMsg.TeamTargetId);
            if (tpf != null)
            {
                strtile += tpf.Name;
            }

            strMinLvl = ixlavo.hotfix.Utils.GetLvlString(vMsg.MinLimit, true) + StrDictionary.GetSimpleString(1662039);
            strMaxLvl = ixlavo.hotfix.Utils.GetLvlString(vMsg.MaxLimit, true) + StrDictionary.GetSimpleString(1662039); ;
            strtile += " (" + strMinLvl + "—" + strMaxLvl + ") ";

            nLevel = vMsg.Level;
            nMenpai = vMsg.MenPai;
            strmsg = StrDictionary.GetClientDictionaryString("#{1009}", vMsg.UserName);
        }

        UIManager.SetLabel(m_DisplayLabel, strmsg);
        UIManager.SetLabel(m_Target, strtile);
        // Levels above 370 show the amount over 370 with the other badge. For example, 385 shows
        // "15" with DianFengLvl_00, while 370 shows "370" with DianFengLvl_01.
        bool bIsAduvanced = nLevel > 370;
        UIManager.SetLabel(m_Level, bIsAduvanced ? (nLevel - 370).ToString() : nLevel.ToString());

        Transform trans = m_Level.transform.Find("Sprite");
        if (trans != null)
        {
            UIManager.SetSprite(trans.GetComponent<UISprite>(),
                bIsAduvanced ? DianFengLvl : NormalLvl);
        }

        // The head icon comes from the class's default character model, and it is left unchanged
        // if either table row is missing.
        Tab_OccupationBase tob = DataInstance<Tab_OccupationBase>.Instance.GetDataById(nMenpai);
        if (tob != null)
        {
            Tab_CharModel tcm = DataInstance<Tab_CharModel>.Instance.GetDataById(tob.DefaultModel);
            if (tcm != null)
            {
                UIManager.SetSprite(m_HeadIcon, tcm.HeadPic);
            }
        }
    }

    /// <summary>
    /// 种类可变Item数据设置（4公会邀请）
    /// </summary>
    public void InitItem_Guild(int nType, GC_DispatchEventList.GC_InviteGuildToPlayer_Ret vMsg)
    {
        m_Type = nType;
        m_MsgGuild = vMsg;
        string strtile = "";
        string strmsg = "";
        int nLevel = 1;
        int nMenpai = 10;

        strmsg = StrDictionary.GetClientDictionaryString("#{3257}", vMsg.Name, vMsg.GuildName);
        // The title is cleared; guild rows get no level-over-370 conversion and no badge sprite
        // change.
        strtile = null;
        nLevel = vMsg.Level;
        nMenpai = vMsg.MemPai;

        UIManager.SetLabel(m_DisplayLabel, strmsg);
        UIManager.SetLabel(m_Target, strtile);
        UIManager.SetLabel(m_Level, nLevel.ToString());
        Tab_OccupationBase tob = DataInstance<Tab_OccupationBase>.Instance.GetDataById(nMenpai);
        if (tob != null)
        {
            Tab_CharModel tcm = DataInstance<Tab_CharModel>.Instance.GetDataById(tob.DefaultModel);
            if (tcm != null)
            {
                UIManager.SetSprite(m_HeadIcon, tcm.HeadPic);
            }
        }
    }

    public void ItemBtnOnClcik()
    {
        // Only team rows open the invite board.
        switch (m_Type)
        {
            case 3:
                //组队邀请有效
                GameManager.gameManager.TeamManager.ShowInviteBoard(m_Msg);
                break;
        }
    }

    /// <summary>
    /// 点击图标同意加入
    /// </summary>
    public void OkBtnOnClick()
    {
        // Sends the acceptance and then removes the message from the manager's current list,
        // before the row is destroyed.
        switch (m_Type)
        {
            case 3:
                GameManager.gameManager.TeamManager.ReturnAcceptInvite(m_Msg);
                GameManager.gameManager.FuncEventManager.UpdateCurList_Team(m_Msg);
                break;
            case 4:
                GameManager.gameManager.GuildManager.SendAgreeJoinGuildMsg(m_MsgGuild.GuildId, m_MsgGuild.PlayerId, true);
                GameManager.gameManager.FuncEventManager.UpdateCurList_Guild(m_MsgGuild);
                break;
            case 5:

                break;
        }

        UnityEngine.Object.Destroy(this.rootObj);

        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);
        //关闭EventQueueView界面
        CEventManager.Instance.FireEvent(EEventType.CloseEventQueue);
        //刷新EventQueue
        CEventManager.Instance.FireEvent(EEventType.EQUpdateLayout);
    }

    /// <summary>
    /// 点击拒绝同意 
    /// </summary>
    public void CanelBtnOnClick()
    {
        // RefuseInvite already destroys the row, and the tip is shown only for team invites.
        RefuseInvite();

        if (m_Type == 3)
        {
            MessageTipManager.ShowTips(1060);
        }
        //关闭EventQueueView界面
        CEventManager.Instance.FireEvent(EEventType.CloseEventQueue);
        //刷新EventQueue
        CEventManager.Instance.FireEvent(EEventType.EQUpdateLayout);
    }

    public void RefuseInvite()
    {
        // Public so the row can be refused without firing the close and layout events; guild rows
        // send false as the join answer.
        switch (m_Type)
        {
            case 3:
                //组队邀请有效
                GameManager.gameManager.TeamManager.ReturnRefuseInvite(m_Msg);
                GameManager.gameManager.FuncEventManager.UpdateCurList_Team(m_Msg);
                break;
            case 4:
                GameManager.gameManager.GuildManager.SendAgreeJoinGuildMsg(m_MsgGuild.GuildId, m_MsgGuild.PlayerId, false);
                GameManager.gameManager.FuncEventManager.UpdateCurList_Guild(m_MsgGuild);
                break;
            case 5:
                break;
        }

        UnityEngine.Object.Destroy(this.rootObj);
    }
}
