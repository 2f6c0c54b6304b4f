/*
 * Shows the ladder match result panel from the round results in the player data pool, counts down,
 * closes itself, then reports the overall outcome. Awake binds the widgets and calls Start, which
 * draws the three round icons and the backdrop and starts a repeating countdown timer. When the
 * count reaches zero, the timer is removed and UI 357 is closed. Dispose runs OnDestroy, which
 * tallies the rounds. When an outcome is decided, it opens UI 179 and fires the copy-scene-end
 * event with that outcome.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Games.GlobeDefine;
using Shark;
using Games.LogicObj;

public class LadderSmallResUILogic : ComponentBase
{
    private GameObject m_WinUIBg;
    private GameObject m_LoseUIBg;

    private GameObject m_BgEffectRoot;
    private GameObject m_ResultEffectRoot;

    private GameObject m_WinBgEffect;
    private GameObject m_WinResEffect;

    private GameObject m_LoseBgEffect;
    private GameObject m_LoseResEffect;

    private GameObject m_DrawBgEffect;
    private GameObject m_DrawResEffect;

    private UISprite m_Round1;
    private UISprite m_Round2;
    private UISprite m_Round3;

    private UILabel m_CountTime;

    /// <summary>
    /// Countdown start. CountTime decrements before displaying, so the label shows 3, 2, 1 and 0
    /// over four ticks.
    /// </summary>
    private int m_TimtLimit;
    private void InitInspector()
    {
        this.m_TimtLimit = 4;
        // Result codes index this array: 0 draw, 1 win, 2 lose.
        this.m_RoungResultIcons = new string[] { "icon_dogfall", "icon_win", "icon_lose" };
        List<GameObject> lstGameObj = this.rootObj.GetComponent<AttributeList>().m_lstGameObj;
        this.m_WinUIBg = lstGameObj[0];
        this.m_LoseUIBg = lstGameObj[1];

        this.m_BgEffectRoot = lstGameObj[2];
        this.m_ResultEffectRoot = lstGameObj[3];

        this.m_WinBgEffect = lstGameObj[4];
        this.m_WinResEffect = lstGameObj[5];

        this.m_LoseBgEffect = lstGameObj[6];
        this.m_LoseResEffect = lstGameObj[7];

        this.m_DrawBgEffect = lstGameObj[8];
        this.m_DrawResEffect = lstGameObj[9];

        this.m_Round1 = lstGameObj[10].GetComponent<UISprite>();
        this.m_Round2 = lstGameObj[11].GetComponent<UISprite>();
        this.m_Round3 = lstGameObj[12].GetComponent<UISprite>();

        this.m_CountTime = lstGameObj[13].GetComponent<UILabel>();
    }
    public override void Awake()
    {
        this.InitInspector();
        // Start is called directly after InitInspector, since it needs the bound widgets.
        this.Start();
    }
    private void Start()
    {
        this.InitPanel();
        // The timer name must match the one RemoveTimer uses in CountTime.
        CreateAndAddTimer(0,1f,-1,false,"LadderSmallResUILogic_CountTime",new Timer.ProcessOnceCallBack(CountTime),null,null,null);
    }

    /// <summary>
    /// Kept in a field so the UI-open callback reads the result after OnDestroy has returned.
    /// </summary>
    private int m_ResultType = -1;
    private void OnDestroy()
    {
        this.m_ResultType = GetFinalResult();
        Debug.LogError("Final Result : " + m_ResultType);
        if (m_ResultType != -1)
        {
            UIManager.ShowUI(179, (bool bSync, object[] vParam) => {
                GC_DispatchEventList.GC_SearchFriend_Ret.GC_CopySceneEnd cGCopySceneEnd = new GC_DispatchEventList.GC_SearchFriend_Ret.GC_CopySceneEnd();
                // Only result 1 counts as success, and the raw result code is passed along as the
                // parameter.
                cGCopySceneEnd.IsSuccess = m_ResultType == 1;
                cGCopySceneEnd.CopySceneParam = m_ResultType;
                CEventManager.Instance.FireEvent<GC_DispatchEventList.GC_SearchFriend_Ret.GC_CopySceneEnd>(EEventType.OnCopySceneEnd, cGCopySceneEnd);
            }, new object[0]);
        }
    }
    public override void Dispose()
    {
        OnDestroy();
    }
    private void InitPanel()
    {
        List<int> roundResultList = GameManager.gameManager.PlayerDataPool.LadderMatchData.RoundResultList;
        // Rounds without a result yet get -1, which SetRountResult turns into a blank sprite.
        for (int i = 0; i < 3; i++)
        {
            if (i < roundResultList.Count)
            {
                switch (i)
                {
                    case 0:
                        SetRountResult(this.m_Round1, roundResultList[i]);
                        break;
                    case 1:
                        SetRountResult(this.m_Round2, roundResultList[i]);
                        break;
                    case 2:
                        SetRountResult(this.m_Round3, roundResultList[i]);
                        break;
                }
            }
            else
            {
                switch (i)
                {
                    case 0:
                        SetRountResult(this.m_Round1, -1);
                        break;
                    case 1:
                        SetRountResult(this.m_Round2, -1);
                        break;
                    case 2:
                        SetRountResult(this.m_Round3, -1);
                        break;
                }
            }
        }
        
        // The backdrop follows the last round's result, not the tally from GetFinalResult.
        int nFinalResult = roundResultList[roundResultList.Count-1];
        switch (nFinalResult)
        {
            case 1:
                this.m_WinUIBg.SetActive(true);

                NGUITools.AddChild(m_BgEffectRoot, this.m_WinBgEffect, true);
                NGUITools.AddChild(m_ResultEffectRoot, this.m_WinResEffect, true);
                break;
            case 0:
                this.m_LoseUIBg.SetActive(true);
                // A draw uses the lose background together with the draw effects.
                NGUITools.AddChild(m_BgEffectRoot, this.m_DrawBgEffect, true);
                NGUITools.AddChild(m_ResultEffectRoot, this.m_DrawResEffect, true);
                break;
            case 2:
                this.m_LoseUIBg.SetActive(true);
                NGUITools.AddChild(m_BgEffectRoot, this.m_LoseBgEffect, true);
                NGUITools.AddChild(m_ResultEffectRoot, this.m_LoseResEffect, true);
                break;
        }
    }

    private int GetFinalResult()
    {
        int nWinNum  = 0;
        int nLoseNum = 0;
        int nDrawNum = 0;

        List<int> roundResultList = GameManager.gameManager.PlayerDataPool.LadderMatchData.RoundResultList;
        for (int i = 0; i < roundResultList.Count; i++)
        {
            switch (roundResultList[i])
            {
                case 0:
                    nDrawNum++;
                    break;
                case 1:
                    nWinNum++;
                    break;
                case 2:
                    nLoseNum++;
                    break;
            }
        }

        // The checks run in order, and a later match overwrites an earlier one; any tally not
        // listed stays -1. For rounds 1, 0, 2 there is one of each, giving 0. For 0, 0, 1, two
        // draws and a win give 1. For 1, 2 after two rounds, nothing matches, giving -1.
        int nRet = -1;

        if (nWinNum == 2)
        {
            nRet = 1;
        }
        if (nLoseNum == 2)
        {
            nRet = 2;
        }
        if (nDrawNum == 3)
        {
            nRet = 0;
        }
        if (nDrawNum == 2 && nWinNum == 1)
        {
            nRet = 1;
        }
        if (nDrawNum == 2 && nLoseNum == 1)
        {
            nRet = 2;
        }
        if (nDrawNum == 1 && nLoseNum == 1 && nWinNum == 1)
        {
            nRet = 0;
        }

        return nRet;
    }
    private string[] m_RoungResultIcons;
    private void SetRountResult(UISprite m_Round,int nResult)
    {
        // Codes outside 0 to 2, such as the -1 from InitPanel, clear the sprite.
        if (nResult >= 0 && nResult <= 2)
        {
            m_Round.spriteName = m_RoungResultIcons[nResult];
            
        }
        else
        {
            m_Round.spriteName = "";
        }
    }
    private void CountTime(object o)
    {
        this.m_TimtLimit--;
        // The number is wrapped in an NGUI colour tag and followed by dictionary string 1662286.
        this.m_CountTime.text = "[00c200]" + this.m_TimtLimit + StrDictionary.GetSimpleString(1662286, new object[0]);
        // At zero, the timer is removed before the close so the callback does not fire again.
        if (this.m_TimtLimit == 0)
        {
            RemoveTimer("LadderSmallResUILogic_CountTime");
            UIManager.CloseUI(357, true, false, null, new object[0]);
        }
    }
}
