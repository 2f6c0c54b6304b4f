/*
 * Builds a scrolling list of trial goals from every Tab_ShenWangLiLian row. Goals whose condition
 * is met come first, unmet goals next and already-claimed goals last. Claim state comes from bits
 * of the MDI_ShenWangAward mission value indexed by row ID, and unclaimed goals are checked by
 * GetStage. A bottom bar shows claimed/total and enables a button that requests opening artifact
 * 15 once every goal is claimed. Rebuilds are triggered by EventSendShenWangShiLian, which is
 * registered only while this UI is set up, through name-filtered setup and destroy events.
 */
using UnityEngine;
using System;
using ixlavo.hotfix;
using Shark;
using System.Collections.Generic;
using Games.Item;


class ShenWangLiLian : ComponentBase
{
    public UIScrollView m_ScrollView;
    public UIGrid m_Grid;
    public GameObject m_Tag;

    public UILabel m_DownLabel_1;
    public UILabel m_DownLabel_2;
    public UILabel m_DownLabel_3;
    public UILabel m_MiaoShuLabel;

    public GameObject m_DownCanOpen;
    public GameObject m_DownOpened;
    public GameObject m_DownNoOpen;
    public GameObject m_Effect;
    /// <summary>
    /// Shortcut to the player's artifact data pool.
    /// </summary>
    private ArtifactData ArtifactData
    {
        get { return GameManager.gameManager.PlayerDataPool.ArtifactData; }
    }
    int nIndex = 0;
    int nOpenNum = 0;
    int nAllNum = 0;
    /// <summary>
    /// Count of claimed goals from the last InitPanel; InitDownInfo compares it with ALLTypeNum.
    /// </summary>
    int nMark = 0;

    /// <summary>
    /// Number of non-null table rows counted by the last InitPanel.
    /// </summary>
    int ALLTypeNum = 0;
    /// <summary>
    /// The template m_Tag is wired with its own ShenWangLiLianTag in the same way every cloned row
    /// is. Then the list is built straight away for this object's name, and the setup/destroy
    /// listeners take over later refreshes.
    /// </summary>
    public override void Awake()
    {
        UIEventListener.Get(m_DownCanOpen).onClick = OnClickBtn;
        var liLianTag = CheckAndAddComp<ShenWangLiLianTag>(m_Tag, false);
        liLianTag.m_ItemCtrl = m_Tag.transform.Find("Item").gameObject;
        liLianTag.m_Grid = m_Tag.transform.Find("ItemList").GetComponent<UITable>();
        liLianTag.m_DicStrLabel = m_Tag.transform.Find("Top/DicStr").GetComponent<UILabel>();
        liLianTag.m_IconSprite = m_Tag.transform.Find("Top/Icon").GetComponent<UISprite>();
        liLianTag.m_GoalLabel = m_Tag.transform.Find("Top/Label").GetComponent<UILabel>();
        liLianTag.m_DicStrLabel_2 = m_Tag.transform.Find("Top/MoneyNum").GetComponent<UILabel>();
        liLianTag.m_CanOpen = m_Tag.transform.Find("Right/CanOpen").gameObject;
        liLianTag.m_Opened = m_Tag.transform.Find("Right/Opened").gameObject;
        liLianTag.m_NoOpen = m_Tag.transform.Find("Right/NoOpen").gameObject;
        liLianTag.m_Effect = m_Effect;
        liLianTag.ProcessInit();

        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.EventUISetupFinish, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.EventUIDestroyFinish, HandleOnDisable);

    }

	/// <summary>
	/// Setup and destroy events are broadcast for every UI, so only those naming this object are
	/// handled.
	/// </summary>
	public void HandleOnEnable(string str)
	{
		if(!IsEqualObjName(str)) return;
		
		InitPanel();
		CEventManager.Instance.RegisterEvent(EEventType.EventSendShenWangShiLian,InitPanel);
	}
	
	/// <summary>
	/// Removes the rebuild listener so a destroyed panel no longer rebuilds.
	/// </summary>
	public void HandleOnDisable(string str)
	{
		if(!IsEqualObjName(str)) return;

		CEventManager.Instance.UnRegisterEvent(EEventType.EventSendShenWangShiLian,InitPanel);
	}

    /// <summary>
    /// Must run after InitPanel has counted nMark and ALLTypeNum. If artifact 15 is active, the bar
    /// shows Opened. Otherwise, with fewer goals claimed than exist, it shows NoOpen with a red
    /// count, e.g. "[3/6]". Once all are claimed, it shows CanOpen.
    /// </summary>
    void InitDownInfo()
    {
        m_DownLabel_1.text = StrDictionary.GetClientDictionaryString("#{38050}");
        m_DownLabel_2.text = "[ffb966FF]" + StrDictionary.GetClientDictionaryString("#{38051}");
        m_DownOpened.SetActive(false);
        m_DownNoOpen.SetActive(false);
        m_DownCanOpen.SetActive(false);

        if (GameManager.gameManager.PlayerDataPool.ArtifactData.IsArtifactActivated(15))
        {
            m_DownOpened.SetActive(true);
            m_DownLabel_3.text = "[FFB96F][" + nMark + "/" + ALLTypeNum.ToString() + "]";
        }
        else
        {
            if (nMark < ALLTypeNum)
            {
                m_DownNoOpen.SetActive(true);
                m_DownLabel_3.text = "[FF0A0A][" + nMark + "/" + ALLTypeNum.ToString() + "]";
            }
            else
            {
                m_DownCanOpen.SetActive(true);
                m_DownLabel_3.text = "[FFB96F][" + nMark + "/" + ALLTypeNum.ToString() + "]";
            }
        }

        m_MiaoShuLabel.text = StrDictionary.GetClientDictionaryString("#{38052}");
    }

    
    /// <summary>
    /// True when the equipped USE_GATES item, or any USE_GATES item in the backpack, stays active
    /// at least 120 minutes (7,200,000 ms) past current server time. Both values are in
    /// milliseconds.
    /// </summary>
    bool GetShouHuStage()
    {
        var oItem = GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipedItemByComponent((int)EU_ItemComponent.USE_GATES);
        if (null != oItem && oItem.ActiveTime - ServerTimeHelper.CurServerTime >= 120 * 60 * 1000)
        {
            return true;
        }

        List<CItem> lstShouHuItem = GameManager.gameManager.PlayerDataPool.BackPack.GetEquipedListByComponent((int)EU_ItemComponent.USE_GATES);
        for (int i = 0; i < lstShouHuItem.Count; ++i)
        {
            if (null != lstShouHuItem[i] && lstShouHuItem[i].ActiveTime - ServerTimeHelper.CurServerTime >= 120 * 60 * 1000)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Goal types 1–6 are checked against player state, and any other type counts as met.
    /// </summary>
    public int GetStage(int GoalType, int GoalNum)
    {
        //符合返回2	不符合返回3	发消息后返回值
        switch (GoalType)
        {
            case 1:
                if (GameManager.gameManager.PlayerDataPool.AttrData.Level >= GoalNum)
                {
                    return 2;
                }
                else
                {
                    return 3;
                }
            case 2:
                if (GameManager.gameManager.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.MDI_TitlePlayerMail) > 0)
                {
                    return 2;
                }
                else
                {
                    return 3;
                }
            case 3:
                if (GetShouHuStage())
                {
                    return 2;
                }
                else
                {
                    return 3;
                }
            case 4:
                //修炼时间
                int nTime = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.MDI_PlayerTitle);
                // The stored value is read as (year-2000)*10000 + month*100 + day. When it is 0,
                // the start is year 1, so elapsed days are far above 30 and the result is 3. More
                // than 30 whole days since the start returns 3, otherwise 2. A month or day out of
                // range makes the DateTime constructor throw.
                DateTime currentDateTime = new DateTime(ServerTimeHelper.CurServerTime * TimeSpan.TicksPerMillisecond);
                DateTime st = new DateTime(1, 1, 1);
                if (nTime != 0)
                {
                    st = new DateTime(nTime / 10000 + 2000, nTime / 100 % 100, nTime % 100);
                }
                DateTime et = currentDateTime;
                TimeSpan dt = et - st;
                if ((int)dt.TotalDays > 30)
                {
                    return 3;
                }
                else
                {
                    return 2;
                }
            case 5:
                if (GameManager.gameManager.PlayerDataPool.VipLvl >= 4)
                {
                    return 2;
                }
                else
                {
                    return 3;
                }
            case 6:
                //星运
                if (GameManager.gameManager.PlayerDataPool.VIPInvestData.VIPInvestType == 1)
                {
                    return 3;
                }
                if (GameManager.gameManager.PlayerDataPool.VIPInvestData.IsHaveVIPInvest() == true)
                {
                    return 2;
                }
                else
                {
                    return 3;
                }
        }
        return 2;
    }


    /// <summary>
    /// Only reachable while m_DownCanOpen is shown; it sends the open-artifact request and changes
    /// nothing locally.
    /// </summary>
    public void OnClickBtn(GameObject vObj)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_OpenShenWangShiLian msg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_OpenShenWangShiLian();
        msg.SendType = (int)GC_DispatchEventList.GC_SearchFriend_Ret.CG_OpenShenWangShiLian.ESendType.EOpenArtifact;
        NetworkSystem.Instance.SendMessage(msg);
    }

    /// <summary>
    /// Clears the counters and the old rows, then makes three passes over the table, adding state-2
    /// rows, then state-3 rows, then claimed rows. Within each pass the order follows dictionary
    /// enumeration. Only the first pass updates ALLTypeNum and nMark, so the later passes must not
    /// count again.
    /// </summary>
    public void InitPanel()
    {
        ALLTypeNum = 0;
        nMark = 0;
        Dictionary<int, Tab_ShenWangLiLian>.Enumerator ie1 = DataInstance<Tab_ShenWangLiLian>.Instance.GetData().GetEnumerator();
		
		NGUITools.DestroyChildren(m_Grid.transform);
		
        while (ie1.MoveNext())
        {
            Tab_ShenWangLiLian liLianData = ie1.Current.Value;
            if (null != liLianData)
            {
                ALLTypeNum++;

                int nCurType = 0;
                // The row ID is the bit index in the claim mask, so IDs must fit that mask's
                // width.
                if (BitOperator.GetBitFlag(GameManager.gameManager.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.MDI_ShenWangAward), liLianData.ID))
                {
                    nMark++;
                    nCurType = 1;
                }
                else
                {
                    nCurType = GetStage(liLianData.GoalType, liLianData.GoalNum);
                }
                if (nCurType == 2)
                {
                    GameObject go_choose = NGUITools.AddChild(m_Grid.gameObject, m_Tag);
                    go_choose.SetActive(true);
                    var liLianTag = CheckAndAddComp<ShenWangLiLianTag>(go_choose, false);
                    liLianTag.m_ItemCtrl = go_choose.transform.Find("Item").gameObject;
                    liLianTag.m_Grid = go_choose.transform.Find("ItemList").GetComponent<UITable>();
                    liLianTag.m_DicStrLabel = go_choose.transform.Find("Top/DicStr").GetComponent<UILabel>();
                    liLianTag.m_IconSprite = go_choose.transform.Find("Top/Icon").GetComponent<UISprite>();
                    liLianTag.m_GoalLabel = go_choose.transform.Find("Top/Label").GetComponent<UILabel>();
                    liLianTag.m_DicStrLabel_2 = go_choose.transform.Find("Top/MoneyNum").GetComponent<UILabel>();
                    liLianTag.m_CanOpen = go_choose.transform.Find("Right/CanOpen").gameObject;
                    liLianTag.m_Opened = go_choose.transform.Find("Right/Opened").gameObject;
                    liLianTag.m_NoOpen = go_choose.transform.Find("Right/NoOpen").gameObject;
                    liLianTag.m_Effect = m_Effect;
					
                    liLianTag.ProcessInit();
                    liLianTag.InitTag(nCurType, liLianData.ID);
                }
            }
        }

        ie1 = DataInstance<Tab_ShenWangLiLian>.Instance.GetData().GetEnumerator();
        while (ie1.MoveNext())
        {
            Tab_ShenWangLiLian liLianData = ie1.Current.Value;
            if (null != liLianData)
            {
                int nCurType = 0;

                if (BitOperator.GetBitFlag(GameManager.gameManager.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.MDI_ShenWangAward), liLianData.ID))
                {
                    nCurType = 1;
                }
                else
                {
                    nCurType = GetStage(liLianData.GoalType, liLianData.GoalNum);
                }
                if (nCurType == 3)
                {
                    GameObject go_choose = NGUITools.AddChild(m_Grid.gameObject, m_Tag);
                    go_choose.SetActive(true);
                    var liLianTag = CheckAndAddComp<ShenWangLiLianTag>(go_choose, false);
                    liLianTag.m_ItemCtrl = go_choose.transform.Find("Item").gameObject;
                    liLianTag.m_Grid = go_choose.transform.Find("ItemList").GetComponent<UITable>();
                    liLianTag.m_DicStrLabel = go_choose.transform.Find("Top/DicStr").GetComponent<UILabel>();
                    liLianTag.m_IconSprite = go_choose.transform.Find("Top/Icon").GetComponent<UISprite>();
                    liLianTag.m_GoalLabel = go_choose.transform.Find("Top/Label").GetComponent<UILabel>();
                    liLianTag.m_DicStrLabel_2 = go_choose.transform.Find("Top/MoneyNum").GetComponent<UILabel>();
                    liLianTag.m_CanOpen = go_choose.transform.Find("Right/CanOpen").gameObject;
                    liLianTag.m_Opened = go_choose.transform.Find("Right/Opened").gameObject;
                    liLianTag.m_NoOpen = go_choose.transform.Find("Right/NoOpen").gameObject;
                    liLianTag.m_Effect = m_Effect;
				
                    liLianTag.ProcessInit();
                    liLianTag.InitTag(nCurType, liLianData.ID);
                }

            }
        }

        ie1 = DataInstance<Tab_ShenWangLiLian>.Instance.GetData().GetEnumerator();
        while (ie1.MoveNext())
        {
            Tab_ShenWangLiLian liLianData = ie1.Current.Value;
            if (null != liLianData)
            {
                int nCurType = 0;

                if (BitOperator.GetBitFlag(GameManager.gameManager.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.MDI_ShenWangAward), liLianData.ID))
                {
                    nCurType = 1;

                    GameObject go_choose = NGUITools.AddChild(m_Grid.gameObject, m_Tag);
                    go_choose.SetActive(true);
                    var liLianTag = CheckAndAddComp<ShenWangLiLianTag>(go_choose, false);
                    liLianTag.m_ItemCtrl = go_choose.transform.Find("Item").gameObject;
                    liLianTag.m_Grid = go_choose.transform.Find("ItemList").GetComponent<UITable>();
                    liLianTag.m_DicStrLabel = go_choose.transform.Find("Top/DicStr").GetComponent<UILabel>();
                    liLianTag.m_IconSprite = go_choose.transform.Find("Top/Icon").GetComponent<UISprite>();
                    liLianTag.m_GoalLabel = go_choose.transform.Find("Top/Label").GetComponent<UILabel>();
                    liLianTag.m_DicStrLabel_2 = go_choose.transform.Find("Top/MoneyNum").GetComponent<UILabel>();
                    liLianTag.m_CanOpen = go_choose.transform.Find("Right/CanOpen").gameObject;
                    liLianTag.m_Opened = go_choose.transform.Find("Right/Opened").gameObject;
                    liLianTag.m_NoOpen = go_choose.transform.Find("Right/NoOpen").gameObject;
                    liLianTag.m_Effect = m_Effect;

                    liLianTag.ProcessInit();
                    liLianTag.InitTag(nCurType, liLianData.ID);
                }

            }
        }

        // Scroll position is reset and the grid laid out only after all rows exist; then the
        // bottom bar is updated from the fresh counts.
        m_ScrollView.ResetPosition();
        m_Grid.Reposition();
        InitDownInfo();
    }

    /// <summary>
    /// Removes the inner rebuild listener through the name-matched handler, then drops the
    /// setup/destroy listeners added in Awake.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.EventUISetupFinish, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.EventUIDestroyFinish, HandleOnDisable);
	}
}
