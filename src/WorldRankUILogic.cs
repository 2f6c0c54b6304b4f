/*
 * Shows the ladder ranking of a season in a recycled wrap list, along with the local player's rank
 * and score and a dropdown of season buttons. Awake binds widgets by position, sets the
 * refresh-time label and creates a UIWrapContentHelper whose render callback fills each recycled
 * row from m_RankList. While the window is enabled, a LadderRank event replaces m_RankList,
 * refreshes the list and recomputes the player's own row. A ChangeLadderSeason event builds the
 * season buttons. Picking a season sends a CG_LadderData request; the list itself changes only
 * when a LadderRank event arrives. m_CacheSeason tracks the season shown and gates rebuilds of the
 * season panel.
 */
using UnityEngine;
using Lidgren.Network;
using static Shark.NetworkSystem;
using System;
using Shark;
using System.Collections.Generic;
using GameLogic;
using ixlavo.hotfix;
/// <summary>
/// 排行榜
/// </summary>
#region WorldRankUILogic
public class WorldRankUILogic : ComponentBase
{
    //--defined placeholder start--
    UIScrollView m_RankScrollView;
    UICustomWrapContent m_RankWarpContent;
    UILabel m_MyRank;
    UILabel m_MyLadderSore;
    UILabel m_TimitLimit;

    UIWrapContentHelper m_RankWrapContentHelp;

    /// <summary>
    /// The current ranking in list order; CheckMySelf shows an entry's index plus one as its rank.
    /// It stays null until the first LadderRank event.
    /// </summary>
    List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.LadderPlayerUnit> m_RankList;


    GameObject m_SeasionArrow;
    GameObject m_SeasionPanel;
    UIScrollView m_SeasionScrolView;
    UIGrid m_SeasionGrid;
    GameObject m_RankSeasionItem;
    UILabel m_CurSeasion;
    /// <summary>
    /// Season shown, or -1 before the first ChangeLadderSeason. CheckMySelf reads the previous
    /// season's score through m_CacheSeason - 1.
    /// </summary>
    int m_CacheSeason = -1;
    GameObject m_WarmTitle;
    /// <summary>
    /// Season passed to each rank row; it stays 0 until a season button is clicked.
    /// </summary>
    int m_CurSelectSeason;
    /// <summary>
    /// List indexes must match the prefab's AttributeList order: 0 to 11 for widgets and 0 to 2 for
    /// the help, open-panel and close-panel buttons.
    /// </summary>
    void InitInspector()
    {
        AttributeList kAttrList = rootObj.GetComponent<AttributeList>();
        List<GameObject> _rArrGameObject = kAttrList.m_lstGameObj;
        m_RankScrollView = _rArrGameObject[0].GetComponent<UIScrollView>();
        m_RankWarpContent = _rArrGameObject[1].GetComponent<UICustomWrapContent>();

        m_MyRank = _rArrGameObject[2].GetComponent<UILabel>();
        m_MyLadderSore = _rArrGameObject[3].GetComponent<UILabel>();
        m_TimitLimit = _rArrGameObject[4].GetComponent<UILabel>();


        m_SeasionArrow = _rArrGameObject[5];
        m_SeasionPanel = _rArrGameObject[6];
        m_SeasionScrolView = _rArrGameObject[7].GetComponent<UIScrollView>();
        m_SeasionGrid = _rArrGameObject[8].GetComponent<UIGrid>();
        m_RankSeasionItem = _rArrGameObject[9];
        m_CurSeasion = _rArrGameObject[10].GetComponent<UILabel>();
        m_WarmTitle = _rArrGameObject[11];

        List<UIButton> _rArrUIButton = kAttrList.m_lstUIButton;
        _rArrUIButton[0].onClick.Add(new EventDelegate(this.HelpBtnOnClick));
        _rArrUIButton[1].onClick.Add(new EventDelegate(this.ShowSasionPanel));
        _rArrUIButton[2].onClick.Add(new EventDelegate(this.CloseSeasionPanel));
       
        // Gives every pre-placed wrap child a LadderRankItem up front, so the render callback
        // finds one on each recycled row.
        for (int i = 0; i < m_RankWarpContent.transform.childCount; i++)
        {
            GameObject nObj = m_RankWarpContent.transform.GetChild(i).gameObject;
            CheckAndAddComp<LadderRankItem>(nObj);
        }

       
    }

    public override void Awake()
    {
        InitInspector();
        InitTimeLimit();
        // Must follow InitInspector because the helper wraps m_RankWarpContent.
        RankWrapContentHelp = UIWrapContentHelper.Create(m_RankWarpContent);
        RankWrapContentHelp.OnRenderEvent = OnRenderWrapContentRank;


        OnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.WindowEnable, OnEnable);

        CEventManager.Instance.RegisterEvent<string>(EEventType.WindowDisable, OnDisable);
    }

    void OnEnable(string str)
    {
                if (!IsEqualObjName(str)) return;
                CEventManager.Instance.RegisterEvent<List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.LadderPlayerUnit>>(EEventType.LadderRank, RefreshLadderRank);
                CEventManager.Instance.RegisterEvent<int>(EEventType.ChangeLadderSeason, InitLadderSeasionPanel);
    }
    void OnDisable(string str)
    {
        if (!IsEqualObjName(str)) return;
        CEventManager.Instance.UnRegisterEvent<List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.LadderPlayerUnit>>(EEventType.LadderRank, RefreshLadderRank);
                    CEventManager.Instance.UnRegisterEvent<int>(EEventType.ChangeLadderSeason, InitLadderSeasionPanel);
    }

    public override void Dispose()
    {
        OnDisable(rootObj.name);
     
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.WindowEnable, OnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.WindowDisable, OnDisable);

        // Strips click delegates from every listed button, including those bound in InitInspector,
        // then drops the widget references.
        List<UIButton> _rArrUIButton = rootObj.GetComponent<AttributeList>().m_lstUIButton;
        for (int i = 0; i < _rArrUIButton.Count; i++)
        {
            ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(_rArrUIButton[i]);
        }
        m_RankScrollView = null;
        m_RankWarpContent = null;
        m_MyRank = null;
        m_MyLadderSore = null;
        m_TimitLimit = null;



        m_SeasionArrow = null;
        m_SeasionPanel = null;
        m_SeasionScrolView = null;
        m_SeasionGrid = null;
        m_RankSeasionItem = null;
        m_CurSeasion = null;
        m_WarmTitle = null;

        
    }

    public void InitTimeLimit()
    {
        m_TimitLimit.text = LadderUtils.GetRefreshTime();
    }



    /// <summary>
    /// nIndex indexes m_RankList. The guard skips rendering while no list has arrived.
    /// </summary>
    void OnRenderWrapContentRank(GameObject vObj, int nIndex)
    {
        if (m_RankList != null && m_RankList.Count > 0)
        {
            LadderRankItem nRankItem = CheckAndAddComp<LadderRankItem>(vObj);
            nRankItem.InitItem(m_RankList[nIndex],nIndex, m_CurSelectSeason);
        }
    }


    /// <summary>
    /// The scroll is reset before Refresh so recycled rows start from the top. A null or empty list
    /// shows m_WarmTitle and zero rows.
    /// </summary>
    void RefreshLadderRank(List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.LadderPlayerUnit> vList)
    {
        RankWrapContentHelp.ResetScroll();
        m_RankList = vList;
        if (vList == null || vList.Count == 0)
        {
            RankWrapContentHelp.Refresh(0);
            m_WarmTitle.SetActive(true);
        }
        else
        {
            m_WarmTitle.SetActive(false);
            RankWrapContentHelp.Refresh(m_RankList.Count);
        }
        CheckMySelf();
        
    }


    /// <summary>
    /// Searches linearly by the main player's GUID, and the first match wins. Example: a match at
    /// index 4 shows rank "5" and that entry's score.
    /// </summary>
    void CheckMySelf()
    {
        long _charGuid = Singleton<ObjManager>.Instance.MainPlayer.GUID;
        int getIndex = -1;
        for (int i = 0; m_RankList != null && i < m_RankList.Count; i++)
        {
            if (m_RankList[i].CharGuid == _charGuid)
            {
                getIndex = i;
                break;
            }
        }

        if (getIndex != -1)
        {
            
            var rankItem = m_RankList[getIndex];
            m_MyLadderSore.text = rankItem.LadderScore.ToString();
            m_MyRank.text = (getIndex + 1).ToString();
        }
        else
        {
            // Not ranked: the rank label shows a dictionary string. The score comes from the
            // MySeasonRankData entry whose SeasonId equals m_CacheSeason - 1 (3 looks up 2), and
            // is "0" if there is none.
            m_MyRank.text = StrDictionary.GetSimpleString(1662289);
            bool isFindPreSeason = false;
            Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDLadderData _rLadderData = GameManager.gameManager.PlayerDataPool.LadderData;
            for(int i = 0; i < _rLadderData.MySeasonRankData.Count; i++)
            {
                if(_rLadderData.MySeasonRankData[i].SeasonId == m_CacheSeason - 1)
                {
                    m_MyLadderSore.text = _rLadderData.MySeasonRankData[i].Score.ToString();
                    isFindPreSeason = true;
                    break;
                }
            }
            if(!isFindPreSeason)
                m_MyLadderSore.text = "0";

        }
        
    }

    /// <summary>
    /// The first call always passes the guard. Later calls are ignored unless nCompleteNum equals
    /// m_CacheSeason - 1. Example: nCompleteNum 2 sets the label to S3 and m_CacheSeason to 3, then
    /// builds buttons S1, S2 and S3.
    /// </summary>
    public void InitLadderSeasionPanel(int nCompleteNum)
    {
        if(m_CacheSeason != -1 && m_CacheSeason - 1 != nCompleteNum)
        {
            return;
        }
        m_CurSeasion.text = "S" + (nCompleteNum + 1) + StrDictionary.GetSimpleString(1662290);
        m_CacheSeason = nCompleteNum + 1;


        for (int i = 0; i <= nCompleteNum; i++)
        {
            // Existing children are reused and the template is cloned only past them, so repeat
            // calls add no duplicate buttons. The onClick handler is assigned, not added.
            if (i < m_SeasionGrid.transform.childCount)
            {
                Transform chileItem = m_SeasionGrid.transform.GetChild(i);
                chileItem.GetChild(0).GetComponent<UILabel>().text = "S" + (i + 1) + StrDictionary.GetSimpleString(1662290);
                // The name carries the season number that SeasionBtnOnClick parses back.
                chileItem.name = (i + 1).ToString();
                UIEventListener.Get(chileItem.gameObject).onClick = SeasionBtnOnClick;

            }
            else
            {
                GameObject nObj = NGUITools.AddChild(m_SeasionGrid.gameObject, m_RankSeasionItem, true);
                nObj.transform.GetChild(0).GetComponent<UILabel>().text = "S" + (i + 1) + StrDictionary.GetSimpleString(1662290);
                nObj.name = (i + 1).ToString();
                UIEventListener.Get(nObj).onClick = SeasionBtnOnClick;

            }

        }


    }

    public UIWrapContentHelper RankWrapContentHelp
    {
        get { return m_RankWrapContentHelp;}
        set { m_RankWrapContentHelp = value;}
    }
    public void SeasionBtnOnClick(UnityEngine.GameObject vObj)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1);
        int nSeason = 0;
        // If the name does not parse, nothing is sent, but the panel still closes.
        if (int.TryParse(vObj.name, out nSeason))
        {
            m_CacheSeason = nSeason;
            m_CurSelectSeason = nSeason;


            Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_LadderData nMsg = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_LadderData();
            nMsg.LadderType = 5;
            nMsg.SeasonId = nSeason;
            Shark.NetworkSystem.Instance.SendMessage(nMsg);
            m_CurSeasion.text = "S" + nSeason + StrDictionary.GetSimpleString(1662290); ;

        }
        CloseSeasionPanel();


    }

    /// <summary>
    /// An arrow rotation of zero marks the panel open and 180 degrees marks it closed. Reposition
    /// runs before ResetPosition so the scroll bounds include any newly added buttons.
    /// </summary>
    public void ShowSasionPanel()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1);
        m_SeasionArrow.transform.localRotation = Quaternion.Euler(Vector3.zero);
        m_SeasionPanel.SetActive(true);
        m_SeasionGrid.Reposition();
        m_SeasionScrolView.ResetPosition();

    }

    public void CloseSeasionPanel()
    {
        m_SeasionArrow.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, 180f));
        m_SeasionPanel.SetActive(false);
    }
    public void HelpBtnOnClick()
    {

        // Help title and body come from the client dictionary.
        string strContent = StrDictionary.GetClientDictionaryString("#{71204}");
        HelpTipsUI.OpenWaitBox(StrDictionary.GetClientDictionaryString("#{71205}"), strContent);

    }

}
#endregion
