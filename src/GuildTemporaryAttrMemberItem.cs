/*
 * Fills one guild member row's public widgets from a member record. The icon, class name, position
 * and realm come from lookups, and the counts are shown as plain numbers.
 */
using Shark;
using UnityEngine;

public class GuildTemporaryAttrMemberItem : ComponentBase
{
    #region Variable declaration

    public UISprite m_MenPaiIcon;
    public UILabel m_NameLabel;
    public UILabel m_Realm;
    public UILabel m_Level;
    public UILabel m_MenPai;
    public UILabel m_Position;
    public UILabel m_CurRequest;
    public UILabel m_CurDonate;
    public UILabel m_HistoryDonate;

    #endregion

    #region Mono
    #endregion

    public void SetGuildMemberListItem(Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember guildMember)
    {
        m_MenPaiIcon.spriteName = GuildChooseTabUI.GetMenPaiIconName(guildMember.MenPai, guildMember.IsOnline);
        m_NameLabel.text = guildMember.CharName;
        m_Realm.text = GetRealmName(guildMember.RealmBigLevel, guildMember.RealmSmallLevel);
        m_Level.text = guildMember.CharLevel.ToString();
        // The class name is looked up by the sum of MenPai and ChangeJobLevel.
        m_MenPai.text = GuildManager.GetMenPaiName(guildMember.MenPai + guildMember.ChangeJobLevel);
        m_Position.text = GetPositionName(guildMember.GuildPosition, guildMember.GroupId);
        m_CurRequest.text = guildMember.NowRequestNum.ToString();
        m_CurDonate.text = guildMember.NowDonationNum.ToString();
        m_HistoryDonate.text = guildMember.AllDonationNum.ToString();
    }

    private string GetPositionName(int position, int groupId)
    {
        string name = null;
        Tab_GuildPermission tab = DataInstance<Tab_GuildPermission>.Instance.GetDataById(position);
        if (tab == null)
        {
            Debug.LogError("未找到，职位是否正确");
        }
        else
        {
            name = tab.Name;
            // Positions 4 and 5 get the group id between two dictionary strings in front of the
            // position name. A missing permission row logs an error and returns null.
            if (position == 5 || position == 4)
            {
                name = StrDictionary.GetClientDictionaryString("#{1663089}") + groupId + StrDictionary.GetClientDictionaryString("#{1663090}") + name;
            }
        }

        return name;

    }

    private string GetRealmName(int bigLevel, int smallLevel)
    {
        string str = null;
        // The realm name is looked up by the big level alone. A missing row logs an error and
        // leaves the label null.
        Tab_AdvancedBase advancedBase = RealmData.GetAdvancedDataByLevel((eBigLevel)bigLevel);
        if (advancedBase != null )
        {
            str = advancedBase.Name;
        }
        else
        {
            Debug.LogError("未能成功获取境界名字");
        }
        return str;
    }
}
