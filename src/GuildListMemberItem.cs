/*
 * Binds one row of the guild list to a GuildMemberUnit and reports clicks on that row. Awake
 * resolves the labels, sprites and button by fixed positions in the attribute list.
 * SetGuildListItem copies the unit's fields into properties and labels, then styles the row: ranks
 * 1 to 3 get a badge and decorated text, and every other rank gets plain text. A click reads the
 * guild id from the row object's name and the index from its "Idx" child label, both written by
 * the panel's render callbacks. It then shows the "ClickBG" highlight and fires two events that
 * the list panel handles. Awake must run before SetGuildListItem, because the label fields are
 * only set there.
 */
using System.Collections.Generic;
using UnityEngine;
using Shark;
using ixlavo.hotfix;

public class GuildListMemberItem : ComponentBase
{
    public int IsSelect { get; set; }

    public long GuildId { get; set; }

    public string Name { get; set; }

    public int Level { get; set; }

    public int MemberCount { get; set; }

    public int MaxMemberCount { get; set; }

    public string GulidChiefName { get; set; }

    UILabel m_GuildId;
    UILabel m_GuildName;
    UILabel m_GuildLevel;
    UILabel m_GuildMemberCount;
    UILabel m_GuildChiefName;
    UISprite m_GuildRankNumIcon;
    UISprite m_GuildRankNumBg;
    /// <summary>
    /// Three sprite names each, read at index RankId - 1 for ranks 1 to 3 only.
    /// </summary>
    private string[] m_RankNumIcons;
    private string[] m_RankNumBgs;

    public override void Awake()
    {
        InitVariables();
        InitInspector();
    }

    private void InitVariables()
    {
        m_RankNumIcons = new string[] { "paiming_01", "paiming_02", "paiming_03" };
        m_RankNumBgs = new string[] { "bg4", "bg5", "bg6"};
    }

    private void InitInspector()
    {
        AttributeList al = GetAttrList();
        List<GameObject> lstGameObj = al.m_lstGameObj;
        List<UILabel> lstLabel = al.m_lstLabel;
        List<UISprite> lstSprite = al.m_lstSprite;
        List<UITexture> lstTexture = al.m_lstTexture;
        List<UIButton> lstUIButton = al.m_lstUIButton;
        // Indexes follow the order of the prefab's attribute list, so it needs at least five
        // labels, two sprites and one button, or these reads throw.
        m_GuildId = lstLabel[0];
        m_GuildName = lstLabel[1];
        m_GuildLevel = lstLabel[2];
        m_GuildMemberCount = lstLabel[3];
        m_GuildChiefName = lstLabel[4];
        m_GuildRankNumIcon = lstSprite[0];
        m_GuildRankNumBg = lstSprite[1];
        lstUIButton[0].onClick.Add(new EventDelegate(this.GuildListItemBtnOnClick));
    }

    public void SetGuildListItem(GuildMemberUnit item)
    {
        // The rank, not the guild id, is what goes into the first label; the guild id used on
        // click comes from the row object's name instead.
        int Id = item.RankId;
        Name = item.GuildName;
        Level = item.GuildLevel;
        MemberCount = item.GuildMemberCount;
        MaxMemberCount = item.GuildMaxMemberCount;
        GulidChiefName = item.GuildChiefName;

        m_GuildId.text = Id.ToString();
        m_GuildName.text = Name;
        m_GuildLevel.text = Level.ToString();
        // For example, 12 members out of 30 renders as "12/30".
        m_GuildMemberCount.text = MemberCount + "/" + MaxMemberCount.ToString();
        m_GuildChiefName.text = GulidChiefName;

        // Rank 2 takes the badge branch and uses index 1 of both sprite arrays; the rank text is
        // cleared because the badge shows it instead. Rank 0, negative ranks and ranks above 3 go
        // to the plain branch.
        if (Id >= 1 && Id <= 3)
        {
            m_GuildId.text = string.Empty;
            m_GuildRankNumBg.spriteName = m_RankNumBgs[Id - 1];
            m_GuildRankNumBg.gameObject.SetActive(true);
            m_GuildRankNumIcon.spriteName = m_RankNumIcons[Id - 1];
            m_GuildRankNumIcon.gameObject.SetActive(true);
            m_GuildName.applyGradient = true;
            m_GuildName.effectStyle = UILabel.Effect.Outline8;
            m_GuildName.effectColor = Utils.GetColorByString("181818");
            m_GuildName.gradientTop = Utils.GetColorByString("FFFDE1");
            m_GuildName.gradientBottom = Utils.GetColorByString("B88D00");
            m_GuildName.color = Utils.GetColorByString("FFFFFF");
            m_GuildLevel.applyGradient = true;
            m_GuildLevel.effectStyle = UILabel.Effect.Outline8;
            m_GuildLevel.effectColor = Utils.GetColorByString("181818");
            m_GuildLevel.gradientTop = Utils.GetColorByString("FFFDE1");
            m_GuildLevel.gradientBottom = Utils.GetColorByString("B88D00");
            m_GuildLevel.color = Utils.GetColorByString("FFFFFF");
            m_GuildMemberCount.applyGradient = true;
            m_GuildMemberCount.effectStyle = UILabel.Effect.Outline8;
            m_GuildMemberCount.effectColor = Utils.GetColorByString("181818");
            m_GuildMemberCount.gradientTop = Utils.GetColorByString("FFFDE1");
            m_GuildMemberCount.gradientBottom = Utils.GetColorByString("B88D00");
            m_GuildMemberCount.color = Utils.GetColorByString("FFFFFF");
            m_GuildChiefName.applyGradient = true;
            m_GuildChiefName.effectStyle = UILabel.Effect.Outline8;
            m_GuildChiefName.effectColor = Utils.GetColorByString("181818");
            m_GuildChiefName.gradientTop = Utils.GetColorByString("FFFDE1");
            m_GuildChiefName.gradientBottom = Utils.GetColorByString("B88D00");
            m_GuildChiefName.color = Utils.GetColorByString("FFFFFF");
        }
        else
        {
            // Rows are recycled as the list scrolls, so this branch must switch off everything the
            // badge branch turned on; otherwise a reused row that once held a top-three guild
            // would keep its badge, gradient and outline.
            m_GuildRankNumBg.gameObject.SetActive(false);
            m_GuildRankNumIcon.gameObject.SetActive(false);
            m_GuildName.applyGradient = false;
            m_GuildLevel.applyGradient = false;
            m_GuildMemberCount.applyGradient = false;
            m_GuildChiefName.applyGradient = false;
            m_GuildName.effectStyle = UILabel.Effect.None;
            m_GuildLevel.effectStyle = UILabel.Effect.None;
            m_GuildMemberCount.effectStyle = UILabel.Effect.None;
            m_GuildChiefName.effectStyle = UILabel.Effect.None;
            m_GuildName.color = Utils.GetColorByString("1C2830");
            m_GuildLevel.color = Utils.GetColorByString("1C2830");
            m_GuildMemberCount.color = Utils.GetColorByString("1C2830");
            m_GuildChiefName.color = Utils.GetColorByString("1C2830");
        }
    }

    /// <summary>
    /// Invoked by the row button and also directly by the panel when it renders row 0.
    /// </summary>
    public void GuildListItemBtnOnClick()
    {

        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        
        // long.Parse throws a FormatException if the row's name has not yet been replaced with a
        // numeric guild id by the panel's render callback.
        long guildId = long.Parse(rootObj.name);
        int idx = int.Parse(rootObj.transform.Find("Idx").GetComponent<UILabel>().text);
        // This only turns this row's highlight on; the previous row's highlight is turned off by
        // the panel when it handles the second event.
        rootObj.transform.Find("ClickBG").gameObject.SetActive(true);
        // The click event is fired first, so the panel records the selected guild and index and
        // shows the description. The game-object event then lets the panel hide the old highlight
        // and remember this row.
        CEventManager.Instance.FireEvent<long, int>(EEventType.GuildManager_OnClickGuild, guildId, idx);
        CEventManager.Instance.FireEvent<GameObject>(EEventType.GuildManager_SetClickedGuildGameobject, rootObj);
    }

    private void UpdateMessage()
    {
        // 更新GuildListPanel的子按钮
        CEventManager.Instance.FireEvent(EEventType.GuildManager_UpdateGuildListPanelChildBtn);
    }
}
