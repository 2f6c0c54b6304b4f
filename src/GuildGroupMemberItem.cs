/*
 * Shows one member row in a guild group list. SetGuildGroupMemberItem copies a member record into
 * the properties and writes each label with an NGUI colour tag chosen by whether the member is
 * online. Position names come from the Tab_GuildPermission table, and realm names from the
 * advanced row for the big realm level.
 */
using Shark;
using UnityEngine;

public class GuildGroupMemberItem : ComponentBase
{
    private string normalColor = "[1C2832]";
    private string unOnlineColor = "[7b848b]";
    public int IsSelect { get; set; }
    public int GroupId { get; set; }
    public UISprite m_MenPaiIcon;
    /// <summary>
    /// SetGuildGroupMemberItem writes this field, not the GroupMemberId property.
    /// </summary>
    public long m_GroupMemberId = 0;
    public long GroupMemberId { get; set; }
    public UILabel m_NameLabel;
    public string Name { get; set; }
    public UILabel m_Realm;
    public int BigRealm { get; set; }
    public int SmallRealm { get; set; }
    public UILabel m_Level;
    public int Level { get; set; }
    public UILabel m_MenPai;
    public int MenPai { get; set; }
    public UILabel m_Position;
    public int MemberPosition { get; set; }
    public int ChangeJobLevel { get; set; }
    private GameObject mLastClickedApplyMember;

    private string GetOnlineColor(bool isOnline)
    {
        // Gives the colour tag that goes in front of every label text, so offline members are
        // drawn in a different colour.
        return isOnline ? normalColor : unOnlineColor;
    }

    public void SetGuildGroupMemberItem(GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember item)
    {
        string color = GetOnlineColor(item.IsOnline);
        m_GroupMemberId = item.CharGuid;
        Name = item.CharName;
        BigRealm = item.RealmBigLevel;
        SmallRealm = item.RealmSmallLevel;
        Level = item.CharLevel;
        MenPai = item.MenPai;
        MemberPosition = item.GuildPosition;
        GroupId = item.GroupId;
        ChangeJobLevel = item.ChangeJobLevel;
        // The icon name depends on both the MenPai value and whether the member is online.
        m_MenPaiIcon.spriteName = GuildChooseTabUI.GetMenPaiIconName(MenPai, item.IsOnline);
        m_NameLabel.text = color + Name;
        m_Realm.text = color + GetRealmName(BigRealm, SmallRealm);
        m_Level.text = color + Level.ToString();
        // The MenPai value and the job-change level are added together to form the key for the
        // name lookup.
        m_MenPai.text = color + GuildManager.GetMenPaiName(MenPai + ChangeJobLevel);
        m_Position.text = color + GetPositionName(MemberPosition, GroupId);
    }

    private string GetPositionName(int position, int groupId)
    {
        string name = null;
        Tab_GuildPermission buf = DataInstance<Tab_GuildPermission>.Instance.GetDataById(position);
        if (buf == null)
        {
            Debug.LogError("未找到，职位是否正确");
            // On a missing permission row the result is null, so the position label shows only the
            // colour tag.
            return null;
        }
        name = buf.Name;
        // Positions 4 and 5 get the group number added, built as dictionary text, group id,
        // dictionary text, then the position name; for example, group 2 gives "…2…" followed by
        // the name.
        if (position == 5 || position == 4) name = StrDictionary.GetClientDictionaryString("#{1663089}") + groupId + StrDictionary.GetClientDictionaryString("#{1663090}") + name;
        return name;
    }

    private string GetRealmName(int bigLevel, int smallLevel)
    {
        string name = null;
        // The name depends only on the big realm level; if no row is found, the result is null and
        // an error is logged.
        Tab_AdvancedBase buf = RealmData.GetAdvancedDataByLevel((eBigLevel)bigLevel);
        if (buf != null)
        {
            name = buf.Name;
        }
        else
        {
            Debug.LogError("未能成功获取境界名字");
        }
        return name;
    }

    ///主界面左键点击
    public void GuildMemberItemBtnOnClick()
    {

    }

    private void UpdateMessage()
    {
        // Fires the event that refreshes the chat area by character.
        CEventManager.Instance.FireEvent(EEventType.ET_UPDATE_CHATAREA_BYCHAR);
    }
}
