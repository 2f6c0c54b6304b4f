/*
 * Fills the guild battle schedule panel from the shared GuildBattleData, choosing an in-progress
 * view or an end-of-week view by the battle State. Labels, round rows and the enter button are
 * bound once by fixed index from the AttributeList lists. Init then rewrites them each time the
 * panel is enabled, so elements are reset rather than left over from an earlier state. The
 * in-progress view shows up to ten round pairings with winner and own-guild highlighting. The end
 * view lists up to twenty guild names and hides the round rows.
 */
using System;
using System.Collections.Generic;
using Shark;
using UnityEngine;

class GuildBattleBeginPanelLogic : ComponentBase
{
    private Transform[] RoundList = null;
    UILabel Title = null;
    UILabel WeekLabel = null;
    UILabel OneRoundLabel = null;
    UILabel TwoRoundLabel = null;
    UILabel[] EndList = null;
    UIButton EnterSceneBtn = null;

    private GuildBattleData GuildBattleInfo
    {
        get
        {
            return GameManager.gameManager.GuildManager.GuildBattle;
        }
    }
    private ServerConfig ServerCfg
    {
        get
        {
            return GameManager.gameManager.ServerCfg;
        }
    }

    public override void Awake()
    {
        InitInspector();
    }

    /// <summary>
    /// Requires at least 10 entries in m_lstGameObj, 24 labels (four fixed labels plus 20 end-list
    /// labels from index 4) and one button; shorter lists make the List indexers throw.
    /// </summary>
    void InitInspector()
    {
        AttributeList attributeList = GetAttrList();
        List<GameObject> objList = attributeList.m_lstGameObj;
        List<UILabel> labList = attributeList.m_lstLabel;
        List<UIButton> btnList = attributeList.m_lstUIButton;

        RoundList = new Transform[10];
        for (int i = 0; i < RoundList.Length; ++i)
        {
            RoundList[i] = objList[i].transform;
        }
        Title = labList[0];
        WeekLabel = labList[1];
        OneRoundLabel = labList[2];
        TwoRoundLabel = labList[3];
        EndList = new UILabel[20];
        for (int i = 0; i < EndList.Length; ++i)
        {
            EndList[i] = labList[4 + i];
        }
        EnterSceneBtn = btnList[0];
    }


    /// <summary>
    /// Acts only when the event's object name matches this component's object, then rebuilds the
    /// whole panel.
    /// </summary>
    void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        Init();
    }

    void Init()
    {
        if (GuildBattleInfo.State == EGuildBattleState.GuildBattleState_End)
        {
            InitEnd();
        }
        else
        {
            InitBegin();
        }
    }

    /// <summary>
    /// States other than the four checked below leave Title with whatever text it had before.
    /// </summary>
    void InitBegin()
    {
        if (GuildBattleInfo.State == EGuildBattleState.GuildBattleState_ReadyRound)
        {
            UIManager.SetLabel(Title, StrDictionary.GetClientDictionaryString("#{14004}"));
        }
        else if (GuildBattleInfo.State == EGuildBattleState.GuildBattleState_OneRound)
        {
            UIManager.SetLabel(Title, StrDictionary.GetClientDictionaryString("#{14005}"));
        }
        else if (GuildBattleInfo.State == EGuildBattleState.GuildBattleState_TwoRoundBegin)
        {
            UIManager.SetLabel(Title, StrDictionary.GetClientDictionaryString("#{14006}"));
        }
        else if (GuildBattleInfo.State == EGuildBattleState.GuildBattleState_TwoRound)
        {
            UIManager.SetLabel(Title, StrDictionary.GetClientDictionaryString("#{14007}"));
        }

        int validNum = 0;
        // Fills at most min(10, RoundList.Count) rows; e.g. with 3 rounds, rows 0-2 are filled and
        // validNum ends at 3, so the loop after this one hides rows 3-9.
        for (int i = 0; i < RoundList.Length; ++i)
        {
            if (i >= GuildBattleInfo.RoundList.Count)
            {
                break;
            }
            var roundData = GuildBattleInfo.RoundList[i];
            RoundList[i].gameObject.SetActive(true);
            Transform win = RoundList[i].Find("Red");
            if (win != null)
            {
                // Win holds 1 when the red side won and 2 when the blue side won; any other value
                // leaves both sides without the Win marker and in the plain colour.
                bool isWin = roundData.Win == 1;
                bool isMy = roundData.RedGuild == GameManager.gameManager.PlayerDataPool.GuildId;
                UILabel lab = win.GetComponent<UILabel>();
                if (lab != null)
                {
                    UIManager.SetLabel(lab, GetGuildName(roundData.RedGuild));
                    UIManager.SetLabelColor(lab, isWin ? ColorManager.UITextColor[1] : ColorManager.UITextColor[0]);
                    // For the player's own guild, the fixed colour set inside the branch below
                    // replaces the win or lose colour just applied, so own-guild names look the
                    // same whether they won or not.
                    lab.effectStyle = isMy ? UILabel.Effect.Outline8 : UILabel.Effect.None;
                    if (isMy)
                    {
                        lab.effectColor = UIManager.Instance().getColorByString("461f07ff");
                        UIManager.SetLabelColor(lab, "[ffe88dff]");
                    }
                }
                Transform subWin = win.Find("Win");
                if (subWin != null)
                {
                    subWin.gameObject.SetActive(isWin);
                }
            }
            win = RoundList[i].Find("Blue");
            if (win != null)
            {
                bool isWin = roundData.Win == 2;
                bool isMy = roundData.BlueGuild == GameManager.gameManager.PlayerDataPool.GuildId;
                UILabel lab = win.GetComponent<UILabel>();
                if (lab != null)
                {
                    UIManager.SetLabel(lab, GetGuildName(roundData.BlueGuild));
                    UIManager.SetLabelColor(lab, isWin ? ColorManager.UITextColor[1] : ColorManager.UITextColor[0]);
                    lab.effectStyle = isMy ? UILabel.Effect.Outline8 : UILabel.Effect.None;
                    if (isMy)
                    {
                        lab.effectColor = UIManager.Instance().getColorByString("461f07ff");
                        UIManager.SetLabelColor(lab, "[ffe88dff]");
                    }
                }
                Transform subWin = win.Find("Win");
                if (subWin != null)
                {
                    subWin.gameObject.SetActive(isWin);
                }
            }
            ++validNum;
        }
        for (int i = validNum; i < RoundList.Length; ++i)
        {
            RoundList[i].gameObject.SetActive(false);
        }
        // End-of-week labels belong to InitEnd, so they are hidden here in case the panel last
        // showed the end view.
        for (int i = 0; i < EndList.Length; ++i)
        {
            EndList[i].gameObject.SetActive(false);
        }
        UIManager.SetLabelColor(WeekLabel, ColorManager.ItemQualityColor[0]);

        bool l1 = GuildBattleInfo.State == EGuildBattleState.GuildBattleState_OneRound;
        // Relies on enum ordering: any state with a greater value than OneRound counts as past, so
        // TwoRound colours this label with ItemQualityColor[5], OneRound itself with [0] and
        // earlier states with UITextColor[3].
        bool l2 = GuildBattleInfo.State > EGuildBattleState.GuildBattleState_OneRound;
        UIManager.SetLabelColor(OneRoundLabel, l1 ? ColorManager.ItemQualityColor[0] : (l2 ? ColorManager.ItemQualityColor[5] : ColorManager.UITextColor[3]));

        bool l3 = GuildBattleInfo.State == EGuildBattleState.GuildBattleState_TwoRound;
        UIManager.SetLabelColor(TwoRoundLabel, l3 ? ColorManager.ItemQualityColor[0] : ColorManager.UITextColor[3]);
        EnterSceneBtn.isEnabled = GuildBattleInfo.CanEnterGuildBattleScene(GameManager.gameManager.PlayerDataPool.GuildId);
    }

    void InitEnd()
    {
        UIManager.SetLabel(Title, StrDictionary.GetClientDictionaryString("#{14008}"));
        int index = 0;
        int round = 0;
        int count = 0;
        // Walks GuildBattleGuidDic in its enumeration order in groups of four: index counts 0-3
        // within a group and round counts finished groups. Tracing 20 entries: entry 0 has no
        // suffix, entry 3 gets #{1663067}, entry 4 gets #{1663066}, entry 7 gets #{1663067}, and
        // entry 16 gets #{1663066} while entry 19 gets none because round has reached 4.
        var wIt = GuildBattleInfo.GuildBattleGuidDic.GetEnumerator();
        while (wIt.MoveNext())
        {
            if (count >= EndList.Length)
            {
                break;
            }
            string win = "";
            if (index == 0 && round > 0)
            {
                win = StrDictionary.GetClientDictionaryString("#{1663066}");
            }
            else if (index >= 3 && round < 4)
            {
                win = StrDictionary.GetClientDictionaryString("#{1663067}");
            }
            UIManager.SetLabel(EndList[count], wIt.Current.Value + win);
            EndList[count].gameObject.SetActive(true);
            ++index;
            if (index >= 4)
            {
                ++round;
                index = 0;
            }
            ++count;
        }
        wIt.Dispose();
        for (int i = count; i < EndList.Length; ++i)
        {
            EndList[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < RoundList.Length; ++i)
        {
            RoundList[i].gameObject.SetActive(false);
        }

        // Treats CurServerTime as milliseconds and converts it to DateTime ticks; Sunday, reported
        // by DayOfWeek as 0, is mapped to 7 so days run 1 (Monday) to 7.
        DateTime time = new DateTime(ServerTimeHelper.CurServerTime * TimeSpan.TicksPerMillisecond);
        int dayInWeek = (int)time.DayOfWeek == 0 ? 7 : ((int)time.DayOfWeek);
        // Schedule times use the same day*10000 + hour*100 + minute form that
        // GuildBattlePanelLogic.NeenRequest compares against, so dividing by 10000 keeps only the
        // day; e.g. 62000 gives 6, and the labels are highlighted only on a Saturday.
        bool isEnd = dayInWeek == (GameManager.gameManager.ServerCfg.GuildBattleOneRoundTime / 10000);
        UIManager.SetLabelColor(WeekLabel, isEnd ? ColorManager.ItemQualityColor[0] : ColorManager.UITextColor[3]);
        UIManager.SetLabelColor(OneRoundLabel, isEnd ? ColorManager.ItemQualityColor[5] : ColorManager.UITextColor[3]);
        UIManager.SetLabelColor(TwoRoundLabel, isEnd ? ColorManager.ItemQualityColor[5] : ColorManager.UITextColor[3]);
        EnterSceneBtn.isEnabled = false;
    }
    /// <summary>
    /// Falls back to dictionary string #{1663068} when the guid is missing or maps to an empty
    /// name; the null-or-empty check covers both, since a failed TryGetValue leaves name at its
    /// default.
    /// </summary>
    private string GetGuildName(long lGuid)
    {
        string name = "";
        GuildBattleInfo.GuildBattleGuidDic.TryGetValue(lGuid, out name);
        if (String.IsNullOrEmpty(name))
        {
            return StrDictionary.GetClientDictionaryString("#{1663068}");
        }
        return name;
    }
}
