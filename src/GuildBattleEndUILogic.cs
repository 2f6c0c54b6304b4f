/*
 * Shows the end-of-battle result screen: a win or lose banner for the player's guild and a ranked
 * list of players built from GuildBattleData.EndInfo. Awake calls HandleOnEnable once itself, then
 * subscribes to the shared enable and disable UI events, each handler acting only when the event
 * names this object. Leaving the screen sends an end-of-battle request to the server and closes
 * the UI. Every disable calls GuildBattleData.CleanUp.
 */
using System;
using System.Collections.Generic;
using Shark;
using UnityEngine;

class GuildBattleEndUILogic : ComponentBase
{
    GameObject Win = null;
    GameObject Lose = null;
    UIGrid RankList = null;
    GameObject RankPrefab = null;

    public override void Awake()
    {
        InitInspector();
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.LOGIC_ACTIVE_ON_ENABLE_UI, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OLGIC_ACTIVE_ON_DISABLE_UI, HandleOnDisable);
    }

    /// <summary>
    /// Needs at least four game objects and one button; objList[2] must carry a UIGrid, and
    /// objList[3] is the row template that Init clones.
    /// </summary>
    void InitInspector()
    {
        AttributeList attributeList = GetAttrList();
        List<GameObject> objList = attributeList.m_lstGameObj;
        List<UILabel> labList = attributeList.m_lstLabel;
        List<UISprite> spriteList = attributeList.m_lstSprite;
        List<UITexture> txtList = attributeList.m_lstTexture;
        List<UIButton> btnList = attributeList.m_lstUIButton;

        Win = objList[0];
        Lose = objList[1];
        RankList = objList[2].GetComponent<UIGrid>();
        RankPrefab = objList[3];

        btnList[0].onClick.Add(new EventDelegate(OnExitBtnClick));
    }
    private GuildBattleData GuildBattleInfo
    {
        get
        {
            return GameManager.gameManager.GuildManager.GuildBattle;
        }
    }
    void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        // Without result data there is nothing to show, so the screen sends the exit request and
        // closes itself at once.
        if (GuildBattleInfo.EndInfo == null)
        {
            OnExitBtnClick();
            return;
        }
        Init();
    }
    void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        GuildBattleInfo.CleanUp();
    }

    void Init()
    {
        long guildGuid = GameManager.gameManager.PlayerDataPool.GuildId;
        bool IsWin = GuildBattleInfo.EndInfo.WinGuildGuid == guildGuid;
        Win.SetActive(IsWin);
        Lose.SetActive(!IsWin);
        // Reuses the grid's existing children as rows and instantiates RankPrefab only when they
        // run out; e.g. with 3 children and 5 ranks, children 0-2 are reused and 2 rows are
        // created, while with 8 children the later loop hides children 5-7.
        int size = 0;
        for (int i = 0; i < GuildBattleInfo.EndInfo.RankData.Count; ++i)
        {
            GameObject obj = null;
            if (size < RankList.transform.childCount)
            {
                obj = RankList.transform.GetChild(size).gameObject;
            }
            if (obj == null)
            {
                obj = UnityEngine.GameObject.Instantiate(RankPrefab, RankList.transform) as GameObject;
            }
            obj.SetActive(true);
            obj.name = i.ToString();
            SetUnit(obj.transform, GuildBattleInfo.EndInfo.RankData[i], i, GuildBattleInfo.EndInfo.WinGuildGuid, GuildBattleInfo.EndInfo.WinGuildMoney, GuildBattleInfo.EndInfo.LoseGuildMoney);
            ++size;
        }
        for (int i = size; i < RankList.transform.childCount; ++i)
        {
            RankList.transform.GetChild(i).gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Treats LongParam1 as the player's guild guid, which decides both the red or blue marker and
    /// whether the winning or losing guild money is shown. nIndex is the zero-based rank: 0, 1 and
    /// 2 show the First, Second and Third markers, and later ranks show nIndex + 1 in Num, so index
    /// 3 shows 4.
    /// </summary>
    private void SetUnit(Transform trans, GC_DispatchEventList.GC_SearchFriend_Ret.SMDRankUnit vUnit, int nIndex, long lWinGuid, int nWinGuildMoney, int nLoseGuildMoney)
    {
        bool IsRed = vUnit.LongParam1 == GuildBattleInfo.RedGuildGuid;
        Transform sType = trans.Find("Red");
        if (sType != null)
        {
            sType.gameObject.SetActive(IsRed);
        }       
        sType = trans.Find("Blue");
        if (sType != null)
        {
            sType.gameObject.SetActive(!IsRed);
        }
        sType = trans.Find("First");
        if (sType != null)
        {
            sType.gameObject.SetActive(nIndex == 0);
        }
        sType = trans.Find("Second");
        if (sType != null)
        {
            sType.gameObject.SetActive(nIndex == 1);
        }
        sType = trans.Find("Third");
        if (sType != null)
        {
            sType.gameObject.SetActive(nIndex == 2);
        }
        sType = trans.Find("Num");
        if (sType != null)
        {
            sType.gameObject.SetActive(nIndex > 2);
            if (nIndex > 2)
            {
                UIManager.SetLabel(sType.GetComponent<UILabel>(), (nIndex + 1).ToString());
            }
        }
        sType = trans.Find("Name");
        if (sType != null)
        {
            UIManager.SetLabel(sType.GetComponent<UILabel>(), vUnit.StrParam1);
        }
        sType = trans.Find("Kill");
        if (sType != null)
        {
            UIManager.SetLabel(sType.GetComponent<UILabel>(), vUnit.IntParam3.ToString());
        }
        sType = trans.Find("Die");
        if (sType != null)
        {
            UIManager.SetLabel(sType.GetComponent<UILabel>(), vUnit.IntParam4.ToString());
        }
        sType = trans.Find("Flag");
        if (sType != null)
        {
            UIManager.SetLabel(sType.GetComponent<UILabel>(), vUnit.IntParam2.ToString());
        }
        sType = trans.Find("Mine");
        if (sType != null)
        {
            sType.gameObject.SetActive(vUnit.Guid == Singleton<ObjManager>.Instance.MainPlayer.GUID);
        }
        bool IsWin = vUnit.LongParam1 == lWinGuid;
        sType = trans.Find("Point");
        if (sType != null)
        {
            // Appends a coloured "(label+money)" suffix to the point count; e.g. IntParam1 of 120
            // for a winning guild with nWinGuildMoney 500 gives 120 followed by the #{1663069}
            // text and +500 in brackets.
            UIManager.SetLabel(sType.GetComponent<UILabel>(), vUnit.IntParam1.ToString() + ChatTool.SetTextColor(ColorManager.ItemQualityColor[0], string.Format("({0}+{1})", IsWin ? StrDictionary.GetClientDictionaryString("#{1663069}") : StrDictionary.GetClientDictionaryString("#{1663070}"), IsWin ? nWinGuildMoney : nLoseGuildMoney)));
        }
    }
    /// <summary>
    /// The UI closes straight after the send, without waiting for any reply.
    /// </summary>
    public void OnExitBtnClick()
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_OptOnCSEnd Req = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_OptOnCSEnd();
        Req.OptRequest = 0;
        NetworkSystem.Instance.SendMessage(Req);
        UIManager.CloseUI(UIInfo.GuildBattleEndUI);
    }

    /// <summary>
    /// Runs the disable path first so CleanUp also happens when the component is destroyed, then
    /// drops both event subscriptions.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.LOGIC_ACTIVE_ON_ENABLE_UI, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OLGIC_ACTIVE_ON_DISABLE_UI, HandleOnDisable);
    }
}
