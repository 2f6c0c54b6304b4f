/*
 * Shows one row of friend-search results and handles its add-friend button. SetSearchitem first
 * rebinds the widgets through InitInspector. It then copies the SearchUnit fields into properties
 * and fills in the level, name, hex guid, recommendation text, head portrait and profession icon.
 * While enabled, the row listens for ET_UpdateSearchAddFreindPanel and grays its add sprite when
 * the stored Guid is already a friend. AddFriendBtnOnClick checks friendship and a level-or-VIP
 * gate before it asks the friend manager to add the player and fires three refresh events.
 */
using System.Collections.Generic;
using UnityEngine;
using Games;
using Games.GlobeDefine;
using Games.Item;
using Shark;
using DataCenter;

public class SearchItem : ComponentBase
{
    private UISprite m_HeadIcon;
    private UISprite m_ProfessionIcon;
    private UILabel m_LevelLabel;
    private UILabel m_NameLabel;
    private UILabel m_GuidLabel;
    private UILabel m_RecommendType;
    private GameObject m_SelectIcon;
    private UISprite m_DianFengLvlBg;
    private GrayUISprite m_AddFriendSprite;

    /// <summary>
    /// Indexed by the profession number 0 to 3 that SetSearchitem derives from MenPai.
    /// </summary>
    private string[] m_professionIcons;

    #region prop
    public long Guid
    {
        get;
        set;
    }

    public long GuildId
    {
        get;
        set;
    }

    public bool IsOnLine
    {
        get;
        set;
    }

    public int Level
    {
        get;
        set;
    }

    public int MenPai
    {
        get;
        set;
    }

    public string Name
    {
        get;
        set;
    }

    public int ObjId
    {
        get;
        set;
    }

    public int Portrait
    {
        get;
        set;
    }

    public int RecommendType
    {
        get;
        set;
    }

    public bool IsSelect
    {
        get;
        set;
    }
    #endregion

    /// <summary>
    /// Registration follows the enabled state, so a disabled row gets no update events.
    /// </summary>
    void OnEnable()
    {
        //注册事件
        CEventManager.Instance.RegisterEvent(EEventType.ET_UpdateSearchAddFreindPanel, UpdateAddFreiendPanel);
    }

    void OnDisable()
    {
        //解注册事件
        CEventManager.Instance.UnRegisterEvent(EEventType.ET_UpdateSearchAddFreindPanel, UpdateAddFreiendPanel);
    }

    /// <summary>
    /// Called on every SetSearchitem; the add-button handler is only added once. The
    /// widget order in AttributeList must match the indices used here.
    /// </summary>
    void InitInspector()
    {
        m_professionIcons = new string[] { "role_01", "role_02", "role_03", "role_04" };

        AttributeList attribute = rootObj.GetComponent<AttributeList>();
        List<GameObject> gameobjList = attribute.m_lstGameObj;
        m_HeadIcon = gameobjList[0].GetComponent<UISprite>();
        m_ProfessionIcon = gameobjList[1].GetComponent<UISprite>();
        m_LevelLabel = gameobjList[2].GetComponent<UILabel>();
        m_NameLabel = gameobjList[3].GetComponent<UILabel>();
        m_GuidLabel = gameobjList[4].GetComponent<UILabel>();
        m_RecommendType = gameobjList[5].GetComponent<UILabel>();
        m_SelectIcon = gameobjList[6];
        m_DianFengLvlBg = gameobjList[7].GetComponent<UISprite>();
        m_AddFriendSprite = gameobjList[8].GetComponent<GrayUISprite>();

        // The first entry of m_lstUIButton must be the add-friend button.
        EventDelegate.Add(attribute.m_lstUIButton[0].onClick, AddFriendBtnOnClick);
    }

    /// <summary>
    /// Checks the Guid stored by the last SetSearchitem call.
    /// </summary>
    public void UpdateAddFreiendPanel()
    {
        bool vIsFriend = GameManager.gameManager.FriendManager.IsFriend(this.Guid);
        if (vIsFriend)
        {
            m_AddFriendSprite.SetGray();
        }
        else
        {
            m_AddFriendSprite.ClearGray();
        }
    }

    public void SetSearchitem(GC_DispatchEventList.GC_SearchFriend_Ret.SearchUnit item)
    {
        // Runs first because the widget fields used below are assigned there.
        InitInspector();
        this.Guid = item.FriendMember.Guid;
        this.GuildId = item.FriendMember.GuildId;
        this.IsOnLine = item.FriendMember.isOnline;
        this.Level = item.FriendMember.Level;
        this.MenPai = item.FriendMember.Menpai;
        this.Name = item.FriendMember.Name;
        this.ObjId = item.FriendMember.ObjId;
        this.Portrait = item.FriendMember.Portrait;
        this.RecommendType = item.RecommendType;

        // Levels above 370 show only the excess on the DianFengLvl_00 background, for example 385
        // shows "15". Levels of 370 or less show the level itself on DianFengLvl_01.
        int vMaxLevel = 370;
        if (Level > vMaxLevel)
        {
            m_LevelLabel.text = (Level - vMaxLevel) + "";
            m_DianFengLvlBg.spriteName = "DianFengLvl_00";
        }
        else
        {
            m_LevelLabel.text = Level + "";
            m_DianFengLvlBg.spriteName = "DianFengLvl_01";
        }   


        m_NameLabel.text = Name;

        // Formats the guid as uppercase hexadecimal, for example 255 becomes "FF".
        m_GuidLabel.text = string.Format("{0:X}", Guid);

        // Types 1 to 4 pick a dictionary string. Any other value leaves the label's previous text
        // in place, which a reused row would carry over.
        switch (RecommendType)
        {
            case 1:
                m_RecommendType.text = StrDictionary.GetSimpleString(1662257);
                break;
            case 2:
                m_RecommendType.text = StrDictionary.GetSimpleString(1662258);
                break;
            case 3:
                m_RecommendType.text = StrDictionary.GetSimpleString(1662259);
                break;
            case 4:
                m_RecommendType.text = StrDictionary.GetSimpleString(1662260);
                break;
            default:
                break;
        }

        // The portrait is found through three tables: occupation to role base attribute to
        // character model. A missing row or a -1 id at either of the first two steps leaves the
        // previous head sprite.
        Tab_OccupationBase vOccDef = DataInstance<Tab_OccupationBase>.Instance.GetDataById(MenPai);
        if (null != vOccDef && vOccDef.RoleBaseId != -1)
        {
            var vCharAttr = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(vOccDef.RoleBaseId);
            if (null != vCharAttr && vCharAttr.CharModelID != -1)
            {
                Tab_CharModel vModelData = DataInstance<Tab_CharModel>.Instance.GetDataById(vCharAttr.CharModelID);
                m_HeadIcon.spriteName = vModelData.HeadPic;
            }
        }
        // Integer division maps MenPai to a profession index. For example 23 gives 23/10 - 1 = 1,
        // so "role_02". Values below 10, or 50 and above, fall outside 0 to 3 and leave the icon
        // unchanged.
        int nProfession = MenPai / 10 - 1;
        if (0 <= nProfession && nProfession <= 3)
        {
            m_ProfessionIcon.spriteName = m_professionIcons[nProfession];
        }
    }

    /// <summary>
    /// Compares with activeSelf first, so SetActive is called only when the visible state actually
    /// differs from IsSelect.
    /// </summary>
    public void UpdateIsSelectStatus()
    { 
        if (IsSelect)
        {
            if (!m_SelectIcon.activeSelf)
            {
                m_SelectIcon.SetActive(true);
            }
        }
        else
        {
            if (m_SelectIcon.activeSelf)
            {
                m_SelectIcon.SetActive(false);
            }
        }
    }

    public void AddFriendBtnOnClick()
    {
        // The click sound plays before any check, even when the add is refused.
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        bool vIsFriend = GameManager.gameManager.FriendManager.IsFriend(this.Guid);
        if (vIsFriend)
        {
            MessageTipManager.ShowTips(StrDictionary.GetSimpleString(1662250));
        }
        else
        {
            // Clears every selection held by the friend manager before the add attempt.
            GameManager.gameManager.FriendManager.SetAllSelectFalse();

            // Either player level 100 or more, or VIP level 4 or more, is enough. Otherwise only a
            // tip is shown and no add request is made.
            if (GameManager.gameManager.PlayerDataPool.AttrData.Level >= 100 || GameManager.gameManager.PlayerDataPool.VipLvl >= 4)
            {
                GameManager.gameManager.FriendManager.AddFriend(this.Guid);
                GameManager.gameManager.FriendManager.AddRecent(this.Guid, false);

                // After the add and recent-contact calls, these events tell the gift panel,
                // give-gift button and search panel to refresh.
                CEventManager.Instance.FireEvent(EEventType.ET_OpenGiftFriendPanel);
                CEventManager.Instance.FireEvent(EEventType.ET_UpdateGiveGiftButton);
                CEventManager.Instance.FireEvent(EEventType.ET_UpdateSearchFriendPanel);
            }
            else
            {
                MessageTipManager.ShowTips(StrDictionary.GetSimpleString(1662219));
            }
        }
    }
}
