/*
 * Drives the four-tab artifact unlock panel. Each tab is a Tab_ShenQiRenZhuClass row whose ID maps
 * to tab child ID - 1, and a tab after the first can be chosen only once the previous class's
 * reward artifact is activated. For the chosen class, UpdatePanel clones the hidden template entry
 * for each goal type, ordered CanOpen, UnOpened, Opened, while counting goals whose mission bit is
 * set. UpdateDownItem turns those counts into the bottom progress block. The open button sends the
 * current tab index, and the Event_SQRZ_Open reply reaches SetPanelStage, which closes this panel
 * and opens the new-artifact reveal.
 */
using UnityEngine;
using Shark;
using Games.Item;
using Games.LogicObj;
using System;
using System.Collections.Generic;

class ShenQiRenZhuPanel : ComponentBase
{
    public UIScrollView m_ScrollView;
    public UIGrid m_Table;
    public GameObject m_Tag;
    public GameObject m_TabList;
    public GameObject m_DownInfo;

    /// <summary>
    /// Currently selected tab, used as a 1-based class id for table lookups and for the open
    /// request.
    /// </summary>
    private int nIndex = 1;
    /// <summary>
    /// Counts from the last UpdatePanel: entries whose mission bit is set, and all entries listed;
    /// UpdateDownItem reads both.
    /// </summary>
    private int nOpenNum = 0;
    private int nAllNum = 0;

    ArtifactData ArtifactData { get { return GameManager.gameManager.PlayerDataPool.ArtifactData; } }

    public override void Awake()
    {
        UIEventListener.Get(m_DownInfo.transform.Find("CanOpen").gameObject).onClick = OnClickOpen;

        UIEventListener.Get(m_TabList.transform.Find("1/UnActive").gameObject).onClick = Switch_1;
        UIEventListener.Get(m_TabList.transform.Find("2/UnActive").gameObject).onClick = Switch_2;
        UIEventListener.Get(m_TabList.transform.Find("3/UnActive").gameObject).onClick = Switch_3;
        UIEventListener.Get(m_TabList.transform.Find("4/UnActive").gameObject).onClick = Switch_4;

        // The template entry is wired once and then hidden; UpdatePanel clones it with its
        // children for each goal.
        InitShenQiShenZhuTag(m_Tag);
        m_Tag.SetActive(false);

        // InitPanel runs before the first HandleOnEnable, so the first listing is built before the
        // per-show listeners are registered.
        InitPanel();

        // Registers the per-show listeners for the initial opening; later openings arrive through
        // Event_ClickShenQiBtn, which is broadcast with an object name and filtered in the
        // handler.
        HandleOnEnable(this.rootObj.name);
        CEventManager.Instance.RegisterEvent(EEventType.Event_ClickShenQiBtn, new MyEventHandler<string>(HandleOnEnable));
        CEventManager.Instance.RegisterEvent(EEventType.Event_CloseShenQiBtn, new MyEventHandler<string>(HandleOnDisable));
    }

    /// <summary>
    /// 初始化神器神佑条目
    /// </summary>
    /// <param name="root"></param>
    /// <returns></returns>
    public ShenQiRenZhuTag InitShenQiShenZhuTag(GameObject root)
    {
        // Used for the template, for each clone and again on existing rows in SetTagStage; each
        // call re-points the entry's child references and runs ProcessInit.
        ShenQiRenZhuTag tag = this.CheckAndAddComp<ShenQiRenZhuTag>(root, false);
        tag.m_ItemTable = root.transform.Find("ItemList").GetComponent<UITable>();
        tag.m_ItemLabel = root.transform.Find("Top").gameObject;
        tag.m_ItemObj = root.transform.Find("Item").gameObject;
        tag.m_LabelObj = root.transform.Find("Label").gameObject;

        tag.CanOpen = root.transform.Find("Right/CanOpen").gameObject;
        tag.Opened = root.transform.Find("Right/Opened").gameObject;
        tag.NoOpened = root.transform.Find("Right/NoOpen").gameObject;
        tag.rootTransform.gameObject.SetActive(true);

        tag.ProcessInit(null);

        return tag;
    }

    public void HandleOnEnable(string str)
    {
        // The show and close events carry a UI object name, and other panels' names are ignored.
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.RegisterEvent<int>(EEventType.Event_SQRZ_Open, SetPanelStage);
        CEventManager.Instance.RegisterEvent(EEventType.Event_SQRZ_Open_GetInfo, UpdatePanel);
        CEventManager.Instance.RegisterEvent(EEventType.Event_SQRZ_ChangeRedPoint, UpdateRedPoint);
        // Resets the scroll and grid so a reopened panel starts at the top with its entries laid
        // out.
        m_ScrollView.ResetPosition();
        m_Table.Reposition();
    }

    public void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.Event_SQRZ_Open, SetPanelStage);
        CEventManager.Instance.UnRegisterEvent(EEventType.Event_SQRZ_Open_GetInfo, UpdatePanel);
        CEventManager.Instance.UnRegisterEvent(EEventType.Event_SQRZ_ChangeRedPoint, UpdateRedPoint);
    }

    /// <summary>
    /// 改变神器侧窗红点
    /// </summary>
    public void UpdateRedPoint()
    {
        // Walks the classes in enumeration order, keeping the previous row so each tab can check
        // whether it is unlocked.
        var datas = DataInstance<Tab_ShenQiRenZhuClass>.Instance.GetData().GetEnumerator();
        Tab_ShenQiRenZhuClass lastData = null;
        while (datas.MoveNext())
        {
            Tab_ShenQiRenZhuClass prevData = lastData;
            lastData = datas.Current.Value;
            bool isHaveRed = false;
            // Only the first class, or one whose predecessor's reward is activated, can show a red
            // point; locked tabs keep isHaveRed false.
            if (prevData == null || prevData != null && ArtifactData.IsArtifactActivated(prevData.RewardId))
            {
                if (ArtifactData.IsArtifactActivated(lastData.RewardId))
                {
                    // A class whose own reward is already activated never shows a red point.
                    m_TabList.transform.GetChild(lastData.ID - 1).Find("RedPoint").gameObject.SetActive(false);
                    continue;
                }
                int nAll = 0;
                int nFinish = 0;
                for (int i = 0; i < lastData.TypeIdList.Count; i++)
                {
                    Tab_ShenQiRenZhuType shenQiRenZhuType = DataInstance<Tab_ShenQiRenZhuType>.Instance.GetDataById(lastData.TypeIdList[i]);
                    if (shenQiRenZhuType != null)
                    {
                        ++nAll;
                        int state = GetTagStage(shenQiRenZhuType);
                        if (state == (int)EShenQiRenZhuState.ESQRZS_CanOpen)
                        {
                            isHaveRed = true;
                        }
                        if (state == (int)EShenQiRenZhuState.ESQRZS_Opened)
                        {
                            ++nFinish;
                        }
                    }
                }
                // A red point also shows when every counted goal is Opened; a class with no
                // resolvable goal rows gives 0 == 0 and also shows one.
                if (nFinish == nAll)
                {
                    isHaveRed = true;
                }
            }
            m_TabList.transform.GetChild(lastData.ID - 1).Find("RedPoint").gameObject.SetActive(isHaveRed);
        }
        datas.Dispose();
    }

    public void InitPanel()
    {
        var d = DataInstance<Tab_ShenQiRenZhuClass>.Instance.GetData().GetEnumerator();
        // Starts at 1 and adds one per activated class, so the panel opens on the first class not
        // yet claimed; with two activated, nIndex becomes 3.
        nIndex = 1;
        while (d.MoveNext())
        {
            Tab_ShenQiRenZhuClass vClass = d.Current.Value;
            // Both the selected and the unselected label of each tab get the class name; this
            // relies on class ids 1 to 4 matching child positions.
            m_TabList.transform.GetChild(vClass.ID - 1).Find("Active/Label").GetComponent<UILabel>().text = vClass.Name;
            m_TabList.transform.GetChild(vClass.ID - 1).Find("UnActive/Label").GetComponent<UILabel>().text = vClass.Name;

            if (ArtifactData.IsArtifactActivated(vClass.RewardId))
            {
                ++nIndex;
            }
        }
        d.Dispose();
        // Capped at 4 to match the four tab handlers, so with every class activated the last tab
        // is shown.
        if (nIndex > 4)
        {
            nIndex = 4;
        }
        SetIndex(nIndex);
        UpdateRedPoint();
    }

    /// <summary>
    /// 初始化每一格神器
    /// </summary>
    private void UpdatePanel()
    {
        nOpenNum = 0;
        nAllNum = 0;
        // Counts are zeroed before the lookup, so a missing class leaves both at 0 for any later
        // UpdateDownItem.
        Tab_ShenQiRenZhuClass vShenQiRenZhuData = DataInstance<Tab_ShenQiRenZhuClass>.Instance.GetDataById(nIndex);
        if (vShenQiRenZhuData == null)
        {
            return;
        }
        // Old rows are destroyed first; otherwise switching tabs would append to the previous
        // class's entries.
        NGUITools.DestroyChildren(this.m_Table.transform);
        m_TabList.transform.GetChild(vShenQiRenZhuData.ID - 1).Find("Active").gameObject.SetActive(true);
        m_TabList.transform.GetChild(vShenQiRenZhuData.ID - 1).Find("UnActive").gameObject.SetActive(false);

        // First of three passes over the same list: CanOpen goals are listed first, then UnOpened,
        // then Opened. Each pass skips entries of -1 and ids without a type row.
        for (int i = 0; i < vShenQiRenZhuData.TypeIdList.Count; i++)
        {
            if (vShenQiRenZhuData.TypeIdList[i] == -1)
            {
                continue;
            }
            Tab_ShenQiRenZhuType shenQiRenZhuType = DataInstance<Tab_ShenQiRenZhuType>.Instance.GetDataById(vShenQiRenZhuData.TypeIdList[i]);
            if (shenQiRenZhuType == null)
            {
                continue;
            }

            int state = GetTagStage(shenQiRenZhuType);
            if (state != (int)EShenQiRenZhuState.ESQRZS_CanOpen)
            {
                continue;
            }
            // Clones the template including its children and activates the clone, since the
            // template itself was hidden in Awake.
            GameObject shenQiRenZhuTag = NGUITools.AddChild(m_Table.gameObject, m_Tag, true);
            shenQiRenZhuTag.SetActive(true);
            ShenQiRenZhuTag tag = InitShenQiShenZhuTag(shenQiRenZhuTag);
            // The mission data id and bit come from the type ID: for ID 203 the class is 203 / 100
            // = 2, the data id is 998 + 2 - 1 = 999 and the bit is 203 % 10 = 3.
            if (BitOperator.GetBitFlag(GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)(998 + (shenQiRenZhuType.ID / 100) - 1)), shenQiRenZhuType.ID % 10))
            {
                ++nOpenNum;
            }
            ++nAllNum;
            tag.Init(shenQiRenZhuType, state);
        }

        for (int i = 0; i < vShenQiRenZhuData.TypeIdList.Count; i++)
        {
            if (vShenQiRenZhuData.TypeIdList[i] == -1)
            {
                continue;
            }
            Tab_ShenQiRenZhuType shenQiRenZhuType = DataInstance<Tab_ShenQiRenZhuType>.Instance.GetDataById(vShenQiRenZhuData.TypeIdList[i]);
            if (shenQiRenZhuType == null)
            {
                continue;
            }

            int state = GetTagStage(shenQiRenZhuType);
            if (state != (int)EShenQiRenZhuState.ESQRZS_UnOpened)
            {
                continue;
            }
            GameObject shenQiRenZhuTag = NGUITools.AddChild(m_Table.gameObject, m_Tag, true);
            shenQiRenZhuTag.SetActive(true);
            ShenQiRenZhuTag tag = InitShenQiShenZhuTag(shenQiRenZhuTag);
            if (BitOperator.GetBitFlag(GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)(998 + (shenQiRenZhuType.ID / 100) - 1)), shenQiRenZhuType.ID % 10))
            {
                ++nOpenNum;
            }
            ++nAllNum;
            tag.Init(shenQiRenZhuType, state);
        }


        for (int i = 0; i < vShenQiRenZhuData.TypeIdList.Count; i++)
        {
            if (vShenQiRenZhuData.TypeIdList[i] == -1)
            {
                continue;
            }
            Tab_ShenQiRenZhuType shenQiRenZhuType = DataInstance<Tab_ShenQiRenZhuType>.Instance.GetDataById(vShenQiRenZhuData.TypeIdList[i]);
            if (shenQiRenZhuType == null)
            {
                continue;
            }

            int state = GetTagStage(shenQiRenZhuType);
            if (state != (int)EShenQiRenZhuState.ESQRZS_Opened)
            {
                continue;
            }
            GameObject shenQiRenZhuTag = NGUITools.AddChild(m_Table.gameObject, m_Tag, true);
            shenQiRenZhuTag.SetActive(true);
            ShenQiRenZhuTag tag = InitShenQiShenZhuTag(shenQiRenZhuTag);
            if (BitOperator.GetBitFlag(GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)(998 + (shenQiRenZhuType.ID / 100) - 1)), shenQiRenZhuType.ID % 10))
            {
                ++nOpenNum;
            }
            ++nAllNum;
            tag.Init(shenQiRenZhuType, state);
            // The Cut divider is hidden when this goal is last in TypeIdList or followed by -1;
            // this uses list position, not the order in which the passes add rows.
            if (i < vShenQiRenZhuData.TypeIdList.Count - 1 && vShenQiRenZhuData.TypeIdList[i + 1] != -1)
                continue;
            tag.rootTransform.gameObject.transform.Find("Cut").gameObject.SetActive(false);           
        }
        m_ScrollView.ResetPosition();
        m_Table.Reposition();

        // Must come after the passes, since it reads the nOpenNum and nAllNum they just set.
        UpdateDownItem();
    }

    /// <summary>
    /// States are resolved in order. A set mission bit gives Opened at once, and an activated class
    /// reward gives Opened for all its goals. Otherwise the goal type's condition decides between
    /// CanOpen and UnOpened, and unknown goal types stay UnOpened.
    /// </summary>
    private int GetTagStage(Tab_ShenQiRenZhuType vTab)
    {
        int state = (int)EShenQiRenZhuState.ESQRZS_UnOpened;
        // The class id is the hundreds part of the type ID, so 203 gives 2; a class row for it is
        // required once the mission bit is unset.
        int index = vTab.ID / 100;
        Tab_ShenQiRenZhuClass vShenQiRenZhuData = DataInstance<Tab_ShenQiRenZhuClass>.Instance.GetDataById(index);

        if (BitOperator.GetBitFlag(GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)(998 + (vTab.ID / 100) - 1)), vTab.ID % 10))
        {
            state = (int)EShenQiRenZhuState.ESQRZS_Opened;
            return state;
        }

        if (ArtifactData.IsArtifactActivated(vShenQiRenZhuData.RewardId))
        {
            state = (int)EShenQiRenZhuState.ESQRZS_Opened;
        }
        else
        {
            switch (vTab.GoalType)
            {
                case (int)EShenQiRenZhu_GoalType.ESQRZ_DefenseNum:
                    if (GameManager.gameManager.PlayerDataPool.AttrData.RealPMDefence >= vTab.GoalNum)
                    {
                        state = (int)EShenQiRenZhuState.ESQRZS_CanOpen;
                    }
                    else
                    {
                        state = (int)EShenQiRenZhuState.ESQRZS_UnOpened;
                    }
                    break;
                case (int)EShenQiRenZhu_GoalType.ESQRZ_Weapon:
                    // For weapon goals GoalNum selects the equipped slot rather than a count; an
                    // empty slot or a missing item table row leaves the goal UnOpened.
                    CItem item = GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipedItemByComponent(vTab.GoalNum);
                    if (item == null)
                    {
                        state = (int)EShenQiRenZhuState.ESQRZS_UnOpened;
                        break;
                    }
                    Tab_CommonItem vCommonItem = DataInstance<Tab_CommonItem>.Instance.GetDataById(item.ItemId);
                    Tab_EquipAttr vEquipAttr = DataInstance<Tab_EquipAttr>.Instance.GetDataById(item.ItemId);
                    if (vCommonItem == null || vEquipAttr == null)
                    {
                        state = (int)EShenQiRenZhuState.ESQRZS_UnOpened;
                        break;
                    }
                    // The item needs StartCount of at least 1, plus either quality of at least
                    // Purple with JieLvl 5 or more, or quality of at least FlavescenceGreenGold
                    // with JieLvl 4 or more.
                    if ((item.StartCount >= 1 && vCommonItem.Quality >= (int)EItemQuality.EIQ_Purple && vEquipAttr.JieLvl >= 5) ||
                       (item.StartCount >= 1 && vCommonItem.Quality >= (int)EItemQuality.EIQ_FlavescenceGreenGold && vEquipAttr.JieLvl >= 4))
                    {
                        state = (int)EShenQiRenZhuState.ESQRZS_CanOpen;
                    }
                    else
                    {
                        state = (int)EShenQiRenZhuState.ESQRZS_UnOpened;
                    }
                    break;
                case (int)EShenQiRenZhu_GoalType.ESQRZ_StarNum:
                    if (GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipStarCount() >= vTab.GoalNum)
                    {
                        state = (int)EShenQiRenZhuState.ESQRZS_CanOpen;
                    }
                    else
                    {
                        state = (int)EShenQiRenZhuState.ESQRZS_UnOpened;
                    }
                    break;
                case (int)EShenQiRenZhu_GoalType.ESQRZ_TJStone:
                    int nSkillStoneCnt = 0;
                    // Counts stones whose Id equals Param across suit indices 0 to 9; the count
                    // only grows, so once it reaches GoalNum the state stays CanOpen for the
                    // remaining indices.
                    for (int i = 0; i < 10; ++i)
                    {
                        List<EquipSetStone> stones = GameManager.gameManager.PlayerDataPool.GetEquipSuitStone(i);
                        for (int j = 0; j < stones.Count; ++j)
                        {
                            if (stones[j].Id == vTab.Param)
                            {
                                ++nSkillStoneCnt;
                            }
                        }
                        if (nSkillStoneCnt >= vTab.GoalNum)
                        {
                            state = (int)EShenQiRenZhuState.ESQRZS_CanOpen;
                            continue;
                        }
                        else
                        {
                            state = (int)EShenQiRenZhuState.ESQRZS_UnOpened;
                        }
                    }
                    break;
                default:
                    break;
            }
        }
        return state;
    }

    public void SetIndex(int index)
    {
        // Every tab is first shown unselected; UpdatePanel then switches the chosen tab to its
        // Active look.
        for (int i = 0; i < m_TabList.transform.childCount; i++)
        {
            m_TabList.transform.GetChild(i).Find("Active").gameObject.SetActive(false);
            m_TabList.transform.GetChild(i).Find("UnActive").gameObject.SetActive(true);
        }
        nIndex = index;
        UpdatePanel();
    }

    public void Switch_1(GameObject vObj)
    {
        // The first tab has no unlock check.
        SetIndex(1);
    }

    public void Switch_2(GameObject vObj)
    {
        // Tabs 2 to 4 open only when the reward of the class before them (ids 1, 2, 3) is
        // activated; otherwise a tip naming that class is shown.
        Tab_ShenQiRenZhuClass proTjData = DataInstance<Tab_ShenQiRenZhuClass>.Instance.GetDataById(1);
        if (proTjData == null)
        {
            return;
        }
        if (ArtifactData.IsArtifactActivated(proTjData.RewardId))
        {
            SetIndex(2);
            return;
        }

        MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{38006}", proTjData.Name));
    }

    public void Switch_3(GameObject vObj)
    {
        Tab_ShenQiRenZhuClass proTjData = DataInstance<Tab_ShenQiRenZhuClass>.Instance.GetDataById(2);
        if (proTjData == null)
        {
            return;
        }
        if (ArtifactData.IsArtifactActivated(proTjData.RewardId))
        {
            SetIndex(3);
            return;
        }

        MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{38006}", proTjData.Name));
    }

    public void Switch_4(GameObject vObj)
    {
        Tab_ShenQiRenZhuClass proTbData = DataInstance<Tab_ShenQiRenZhuClass>.Instance.GetDataById(3);
        if (proTbData == null)
        {
            return;
        }
        if (ArtifactData.IsArtifactActivated(proTbData.RewardId))
        {
            SetIndex(4);
            return;
        }

        MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{38006}", proTbData.Name));
    }

    /// <summary>
    /// 更新底部装备项
    /// </summary>
    public void UpdateDownItem()
    {
        Tab_ShenQiRenZhuClass vShenQiRenZhuData = DataInstance<Tab_ShenQiRenZhuClass>.Instance.GetDataById(nIndex);
        if (vShenQiRenZhuData == null)
        {
            return;
        }
        // Without an artifact row for the reward, the bottom block keeps its previous contents.
        if (DataInstance<Tab_ArtifactBase>.Instance.GetDataById(vShenQiRenZhuData.RewardId) == null)
        {
            return;
        }
        // There are three cases. An activated reward shows Opened with nAllNum/nAllNum. When every
        // listed goal's mission bit is set, CanOpen shows with a button effect. Anything else
        // shows NoOpen with nOpenNum/nAllNum in red, e.g. [2/5].
        if (ArtifactData.IsArtifactActivated(vShenQiRenZhuData.RewardId))
        {
            (m_DownInfo.transform.Find("Label1").GetComponent<UILabel>()).text = StrDictionary.GetClientDictionaryString("#{38005}");
            (m_DownInfo.transform.Find("Label3").GetComponent<UILabel>()).text = "[ffb966FF]" + vShenQiRenZhuData.Name + "!";
            (m_DownInfo.transform.Find("Label2").GetComponent<UILabel>()).text = "[FFB96F][" + nAllNum.ToString() + "/" + nAllNum.ToString() + "]";
            (m_DownInfo.transform.Find("Opened").gameObject).SetActive(true);
            (m_DownInfo.transform.Find("CanOpen").gameObject).SetActive(false);
            (m_DownInfo.transform.Find("NoOpen").gameObject).SetActive(false);
        }
        else
        {
            // Equality also holds when no entries were listed (0 == 0), which shows CanOpen.
            if (nAllNum == nOpenNum)
            {
                (m_DownInfo.transform.Find("Label1").GetComponent<UILabel>()).text = StrDictionary.GetClientDictionaryString("#{38005}");
                (m_DownInfo.transform.Find("Label3").GetComponent<UILabel>()).text = "[ffb966FF]" + vShenQiRenZhuData.Name + "!";
                (m_DownInfo.transform.Find("Label2").GetComponent<UILabel>()).text = "[FFB96F][" + nAllNum.ToString() + "/" + nAllNum.ToString() + "]";
                (m_DownInfo.transform.Find("Opened").gameObject).SetActive(false);
                (m_DownInfo.transform.Find("CanOpen").gameObject).SetActive(true);
                (m_DownInfo.transform.Find("NoOpen").gameObject).SetActive(false);

                SetEffect(m_DownInfo.transform.Find("CanOpen/Effect").gameObject);
            }
            else
            {
                (m_DownInfo.transform.Find("Label1").GetComponent<UILabel>()).text = StrDictionary.GetClientDictionaryString("#{38005}");
                (m_DownInfo.transform.Find("Label3").GetComponent<UILabel>()).text = "[ffb966FF]" + vShenQiRenZhuData.Name + "!";
                (m_DownInfo.transform.Find("Label2").GetComponent<UILabel>()).text = "[FF0A0A][" + nOpenNum.ToString() + "/" + nAllNum.ToString() + "]";
                (m_DownInfo.transform.Find("Opened").gameObject).SetActive(false);
                (m_DownInfo.transform.Find("CanOpen").gameObject).SetActive(false);
                (m_DownInfo.transform.Find("NoOpen").gameObject).SetActive(true);
            }
        }
        (m_DownInfo.transform.Find("Icon").GetComponent<UISprite>()).spriteName = vShenQiRenZhuData.Icon;
        (m_DownInfo.transform.Find("IconLabel").GetComponent<UILabel>()).text = vShenQiRenZhuData.Introduce;
    }

    public void OnClickOpen(GameObject vObj)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_ShenQiRenZhu_Ask askMsg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_ShenQiRenZhu_Ask();
        askMsg.Type = (byte)EPlayerShenQiRenZhuAskType.EPSQRZAT_DaKai;
        // The request carries only the selected class index; the outcome arrives through
        // Event_SQRZ_Open, handled by SetPanelStage.
        askMsg.Index = nIndex;
        NetworkSystem.Instance.SendMessage(askMsg);
    }



    public void SetTagStage(int nIndex)
    {
        // Walks the listed rows, re-wiring each through InitShenQiShenZhuTag to read its Index,
        // and marks rows matching nIndex as Opened.
        for (int i = 0; i < m_Table.transform.childCount; i++)
        {
            GameObject shenQiRenZhuTag = m_Table.transform.GetChild(i).gameObject;
            ShenQiRenZhuTag tag = InitShenQiShenZhuTag(shenQiRenZhuTag);
            if (tag.Index == nIndex)
            {
                tag.SetStage((int)EShenQiRenZhuState.ESQRZS_Opened);
            }
        }
        // One goal is counted as newly open per call, then the bottom block is redrawn from the
        // counts.
        ++nOpenNum;
        UpdateDownItem();
    }

    /// <summary>
    /// 设置面板状态
    /// </summary>
    /// <param name="vIndex"></param>
    public void SetPanelStage(int vIndex)
    {
        // Replies for a tab other than the one shown are ignored.
        if (vIndex == nIndex)
        {
            (m_DownInfo.transform.Find("Opened").gameObject).SetActive(true);
            (m_DownInfo.transform.Find("CanOpen").gameObject).SetActive(false);
            (m_DownInfo.transform.Find("NoOpen").gameObject).SetActive(false);
            Tab_ShenQiRenZhuClass vShenQiRenZhuData = DataInstance<Tab_ShenQiRenZhuClass>.Instance.GetDataById(vIndex);
            // GetNewArtifactId is read and reset by GetNewArtifactUILogic when the reveal UI
            // opens, so it must be set before ShowUI.
            GameManager.gameManager.PlayerDataPool.ArtifactData.GetNewArtifactId = vShenQiRenZhuData.RewardId;
            GameManager.gameManager.PlayerDataPool.ArtifactData.ShowArtifactId = vShenQiRenZhuData.RewardId;
            UIManager.CloseUI(UIInfo.ShenQiRenZhuPanel);
            UIManager.ShowUI(UIInforString.GetNewSQName);
        }
    }

    public void SetEffect(GameObject go)
    {
        EffectManager.Instance.CreateEffect("UIEffect/BG_UI_anniutishi_01", go, 0, "BG_FirstEffect");
    }

    public override void Dispose()
    {
        // Passing the panel's own name makes HandleOnDisable remove the per-show listeners before
        // the show and close handlers are unregistered.
        HandleOnDisable(this.rootObj.name);
        CEventManager.Instance.UnRegisterEvent(EEventType.Event_ClickShenQiBtn, new MyEventHandler<string>(this.HandleOnEnable));
        CEventManager.Instance.UnRegisterEvent(EEventType.Event_CloseShenQiBtn, new MyEventHandler<string>(this.HandleOnDisable));
    }

}
