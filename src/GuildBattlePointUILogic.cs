/*
 * Drives the in-battle score overlay: each side's points against a maximum, player counts, flag
 * counts and five flag sprites, all read from GuildManager.GuildBattle. Awake binds the widgets by
 * fixed index, registers UpdatePoint and UpdateFlag on the point and flag events, and draws once
 * through OnEnable and Init. UpdatePoint relies on Init having picked the point labels and attack
 * marker from whichever MyGuild or Enemy child is shown on each side. Clicking a flag sprite moves
 * the player to that flag's configured position, using the flag index UpdateFlag writes into the
 * sprite's name.
 */
using Shark;
using System.Linq;
using UnityEngine;

public class GuildBattlePointUILogic : ComponentBase
{
    /// <summary>
    /// 红方分数面板
    /// </summary>
    public Transform Red;
    /// <summary>
    /// 蓝方分数面板
    /// </summary>
    public Transform Blue;
    /// <summary>
    /// 红方总人数
    /// </summary>
    public UILabel RedCount;
    /// <summary>
    /// 蓝方总人数
    /// </summary>
    public UILabel BlueCount;
    /// <summary>
    /// 红方旗子数量
    /// </summary>
    public UILabel RedFlag;
    /// <summary>
    /// 蓝方旗子数量
    /// </summary>
    public UILabel BlueFlag;

    /// <summary>
    /// 5个旗子
    /// </summary>
    public UISprite[] FlagList;

    public UILabel Desc1;

    public UILabel Desc2;



    //红方的积分
    private UILabel RedPointLabel;

    //蓝方的积分
    private UILabel BluePointLabel;

    private GameObject CanAttack;

    private GuildManager GuildManager { get { return GameManager.gameManager.GuildManager; } }

    public override void Awake()
    {
        // Overwrites the public fields from the list: m_lstGameObj must hold at least 13 objects,
        // with indices 2-5 and 11-12 carrying UILabel and 6-10 carrying UISprite.
        AttributeList Com = rootObj.GetComponent<AttributeList>();

        Red = Com.m_lstGameObj[0].transform;
        Blue = Com.m_lstGameObj[1].transform;
        RedCount = Com.m_lstGameObj[2].GetComponent<UILabel>();
        BlueCount = Com.m_lstGameObj[3].GetComponent<UILabel>();
        RedFlag = Com.m_lstGameObj[4].GetComponent<UILabel>();
        BlueFlag = Com.m_lstGameObj[5].GetComponent<UILabel>();
        FlagList = new UISprite[5];
        FlagList[0] = Com.m_lstGameObj[6].GetComponent<UISprite>();
        FlagList[1] = Com.m_lstGameObj[7].GetComponent<UISprite>();
        FlagList[2] = Com.m_lstGameObj[8].GetComponent<UISprite>();
        FlagList[3] = Com.m_lstGameObj[9].GetComponent<UISprite>();
        FlagList[4] = Com.m_lstGameObj[10].GetComponent<UISprite>();
        Desc1 = Com.m_lstGameObj[11].GetComponent<UILabel>();
        Desc2 = Com.m_lstGameObj[12].GetComponent<UILabel>();

        for (int i = 0; i < FlagList.Length; i++)
        {
            UIEventListener.Get(FlagList[i].gameObject).onClick = OnFlagBtnClick;
        }

        CEventManager.Instance.RegisterEvent(EEventType.LOGIC_GUILDBATTLE_POINT_UI, UpdatePoint);
        CEventManager.Instance.RegisterEvent(EEventType.LOGIC_GUILDBATTLE_FLAG_UI, UpdateFlag);
        OnEnable();
    }

    public override void Dispose()
    {
        CEventManager.Instance.UnRegisterEvent(EEventType.LOGIC_GUILDBATTLE_POINT_UI, UpdatePoint);
        CEventManager.Instance.UnRegisterEvent(EEventType.LOGIC_GUILDBATTLE_FLAG_UI, UpdateFlag);


        Red = null;
        Blue = null;
        RedCount = null;
        BlueCount = null;
        RedFlag = null;
        BlueFlag = null;
        FlagList = null;
        Desc1 = null;
        Desc2 = null;
    }

    public void OnEnable()
    {

        Init();
    }

    public void OnFlagBtnClick(GameObject go)
    {
        // The name holds the flag index written by UpdateFlag, not the display slot; a name that
        // is not a number, or lies outside 0-4, is ignored.
        int index = -1;
        if (!int.TryParse(go.name, out index))
        {
            return;
        }
        if (index < 0 || index >= FlagList.Length)
        {
            return;
        }
        // Each flag uses two consecutive Tab_ClientConfig ids, x at 2009 + 2*index and y right
        // after; e.g. index 1 reads ids 2011 and 2012, and index 4 reads 2017 and 2018.
        float x = DataInstance<Tab_ClientConfig>.Instance.GetDataById(2009 + index * 2).Param;
        float y = DataInstance<Tab_ClientConfig>.Instance.GetDataById(2010 + index * 2).Param;
        GameManager.gameManager.PlayerDataPool.MiniMapData.StartShiLiMoveTo(x, y);
    }

    private void Init()
    {
        // A player whose guild is not the red guild is treated as the blue side here and in
        // UpdatePoint.
        bool IsRed = GameManager.gameManager.PlayerDataPool.GuildId == GuildManager.GuildBattle.RedGuildGuid;

        Transform sType = Red.Find("MyGuild");
        if (sType != null)
        {
            sType.gameObject.SetActive(IsRed);
            if (IsRed)
            {
                // The own side's point label lives under MyGuild and the other side's under Enemy,
                // so each point label field ends up pointing at the visible child.
                RedPointLabel = sType.Find("Point").GetComponent<UILabel>();
            }

            Transform attack = sType.Find("Attack");
            if (attack != null)
            {
                attack.gameObject.SetActive(false);
                if (IsRed)
                {
                    CanAttack = attack.gameObject;
                }
            }
        }

        sType = Red.Find("Enemy");
        if (sType != null)
        {
            sType.gameObject.SetActive(!IsRed);
            if (!IsRed)
            {
                RedPointLabel = sType.Find("Point").GetComponent<UILabel>();
            }
        }

        sType = Blue.Find("MyGuild");
        if (sType != null)
        {
            sType.gameObject.SetActive(!IsRed);
            if (!IsRed)
            {
                BluePointLabel = sType.Find("Point").GetComponent<UILabel>();
            }

            Transform attack = sType.Find("Attack");
            if (attack != null)
            {
                attack.gameObject.SetActive(false);
                if (!IsRed)
                {
                    CanAttack = attack.gameObject;
                }
            }
        }

        sType = Blue.Find("Enemy");
        if (sType != null)
        {
            sType.gameObject.SetActive(IsRed);
            if (IsRed)
            {
                BluePointLabel = sType.Find("Point").GetComponent<UILabel>();
            }
        }

        UpdatePoint();
        UpdateFlag();

        UIManager.SetLabel(Desc1, StrDictionary.GetClientDictionaryString("#{14205}"));
        UIManager.SetLabel(Desc2, StrDictionary.GetClientDictionaryString("#{14206}"));
    }

    private void UpdatePoint()
    {
        // Both point labels are shown and the attack marker hidden first, so an earlier
        // points-full display is undone before the check below.
        RedPointLabel.gameObject.SetActive(true);
        BluePointLabel.gameObject.SetActive(true);
        CanAttack.SetActive(false);

        int red = GuildManager.GuildBattle.RedPoint;
        int blue = GuildManager.GuildBattle.BluePoint;
        int max = GuildManager.GuildBattle.MaxPoint;

        UIManager.SetLabel(RedPointLabel, string.Format("{0}/{1}", red.ToString(), max.ToString()));
        UIManager.SetLabel(BluePointLabel, string.Format("{0}/{1}", blue.ToString(), max.ToString()));

        if (GameManager.gameManager.PlayerDataPool.GuildId == GuildManager.GuildBattle.RedGuildGuid)
        {
            // Once the own side reaches the maximum, e.g. 100 of 100 or more, its point label is
            // swapped for the attack marker; the other side's label always stays visible.
            if (red >= max)
            {
                RedPointLabel.gameObject.SetActive(false);
                CanAttack.SetActive(true);
            }
        }
        else
        {
            if (blue >= max)
            {
                BluePointLabel.gameObject.SetActive(false);
                CanAttack.SetActive(true);
            }
        }

        UIManager.SetLabel(RedCount, GuildManager.GuildBattle.RedPlayerCount.ToString());
        UIManager.SetLabel(BlueCount, GuildManager.GuildBattle.BluePlayerCount.ToString());
    }

    private void UpdateFlag()
    {
        int red = 0;
        int blue = 0;
        GuildManager.GuildBattle.GetFlagCount(out red, out blue);

        UIManager.SetLabel(RedFlag, red.ToString());
        UIManager.SetLabel(BlueFlag, blue.ToString());

        // Camp defaults to red and becomes blue only when the player's guild is the blue guild.
        EGuildBattleCamp camp = EGuildBattleCamp.EGBC_Red;
        if (GameManager.gameManager.PlayerDataPool.GuildId == GuildManager.GuildBattle.BlueGuildGuid)
        {
            camp = EGuildBattleCamp.EGBC_Blue;
        }

        // Display slots map to flags in a mirrored order per camp: slots 0-4 show flags 0,4,2,3,1
        // for red and 1,3,2,4,0 for blue. A flag index beyond FlagCamp reads as 0 and goes through
        // GetFlagSp like any other value.
        for (int i = 0; i < FlagList.Length; ++i)
        {
            int index = 0;
            int flagIndex = GetFlagIndex(i, camp);
            if (flagIndex < GuildManager.GuildBattle.FlagCamp.Count)
            {
                index = GuildManager.GuildBattle.FlagCamp[flagIndex];
            }

            UIManager.SetSprite(FlagList[i], GetFlagSp(index));
            // Storing the flag index in the sprite's name is what lets OnFlagBtnClick map a click
            // back to the actual flag.
            FlagList[i].name = flagIndex.ToString();
        }
    }

    private int GetFlagIndex(int nIndex, EGuildBattleCamp camp)
    {
        switch (nIndex)
        {
            case 0:
                return camp == EGuildBattleCamp.EGBC_Red ? 0 : 1;
            case 1:
                return camp == EGuildBattleCamp.EGBC_Red ? 4 : 3;
            case 2:
                return 2;
            case 3:
                return camp == EGuildBattleCamp.EGBC_Red ? 3 : 4;
            case 4:
                return camp == EGuildBattleCamp.EGBC_Red ? 1 : 0;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Compares the FlagCamp value with the two camp enum values; any value matching neither yields
    /// gb_flag_01.
    /// </summary>
    private string GetFlagSp(int camp)
    {
        if (camp == (int)EGuildBattleCamp.EGBC_Red)
        {
            return "gb_flag_02";
        }
        if (camp == (int)EGuildBattleCamp.EGBC_Blue)
        {
            return "gb_flag_03";
        }
        return "gb_flag_01";
    }
}
