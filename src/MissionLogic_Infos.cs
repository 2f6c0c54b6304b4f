/*
 * Drives a mission-detail panel that shows either one chosen mission or, when none is given, a
 * status message for the daily or guild round. Awake binds every widget by fixed index from the
 * root's AttributeList, wires the five buttons and subscribes to the guide-tips event. Init stores
 * the mission and tab state, then takes the selected path or the unselected path. The selected
 * path shows the buttons for the tab, fills name, progress text and bonus slots. The click
 * handlers read the same two stored fields and pass the work to MissionManager or open the
 * GuideTips UI. Dispose removes the event subscription.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Shark;
using Games.Item;
using ixlavo.hotfix;
using UnityEngine;

public class MissionLogic_Infos : ComponentBase
{
    public GameObject m_Select;
    public GameObject m_UnSelect;
    public UILabel m_UnSelectLabel;

    public GameObject m_NameTitle;
    public GameObject m_RoundTitle;

    public UILabel m_SectionName;
    public UILabel m_MissionName;
    public UILabel m_MissionFlowText;

    public GameObject m_Bonus;
    public GameObject m_Effect;
    public GameObject m_EffectRoot;

    public GameObject m_SkipBtn;
    public GameObject m_GoToBtn;
    public GameObject m_SubmitBtn;
    public GameObject m_LevelBtn;
    public GameObject m_AcceptBtn;

    public UIGrid m_BtnsGrid;

    /// <summary>
    /// A null value means the unselected layout; Init sets it and the click handlers read it.
    /// </summary>
    MissionUnit m_MissionUnit = null;
    /// <summary>
    /// Saved by Init so OnAcceptClick can choose round 19 or 11 later without being passed the tab.
    /// </summary>
    EMissionTabState m_eMissionTabState;

    public override void Awake()
    {
        // Bindings depend only on list order: the AttributeList needs at least 17 entries in
        // exactly this order, and moving one entry shifts every widget after it.
        List<GameObject> objList = rootObj.GetComponent<AttributeList>().m_lstGameObj;
        m_Select = objList[0];
        m_UnSelect = objList[1];
        m_UnSelectLabel = objList[2].GetComponent<UILabel>();
        m_NameTitle = objList[3];
        m_RoundTitle = objList[4];

        m_SectionName = objList[5].GetComponent<UILabel>();
        m_MissionName = objList[6].GetComponent<UILabel>();
        m_MissionFlowText = objList[7].GetComponent<UILabel>();
        m_Bonus = objList[8];

        m_Effect = objList[9];
        m_EffectRoot = objList[10];

        m_SkipBtn = objList[11];
        m_GoToBtn = objList[12];
        m_SubmitBtn = objList[13];
        m_LevelBtn = objList[14];
        m_AcceptBtn = objList[15];

        m_BtnsGrid = objList[16].GetComponent<UIGrid>();

        UIEventListener.Get(m_SkipBtn).onClick = OnSkipClick;
        UIEventListener.Get(m_GoToBtn).onClick = OnGotoClick;
        UIEventListener.Get(m_SubmitBtn).onClick = OnSumbitClick;
        UIEventListener.Get(m_LevelBtn).onClick = OnLevelBtnClick;
        UIEventListener.Get(m_AcceptBtn).onClick = OnAcceptClick;

        // Runs the same handler once at startup so the effect check does not wait for the first
        // event.
        OnEnable(rootObj.name);
     
        // Paired with the UnRegisterEvent call in Dispose, which must name the same handler to
        // remove it.
        CEventManager.Instance.RegisterEvent<string>(EEventType.Event_OpenGuideTips, OnEnable);
    }

    /// <summary>
    /// Called both from Awake and by Event_OpenGuideTips; strings that fail IsEqualObjName are
    /// ignored.
    /// </summary>
    void OnEnable(string str)
    {
        if (IsEqualObjName(str) == false)
            return;

        // The empty-children test stops repeated events from creating the effect again once
        // anything sits under m_EffectRoot.
        if (m_EffectRoot.transform.childCount == 0)
        {
            EffectManager.Instance.CreateEffect("UIEffect/BG_UI_chongdianxiaoqian_anniu_01", m_EffectRoot, 0, "BG_FirstEffect", -1, null);
        }
    }

    /// <summary>
    /// Must run after Awake, since it uses the bound widgets; calling it again switches the panel
    /// to another mission or tab.
    /// </summary>
    public void Init(EMissionTabState eMissionTabState, MissionUnit vMissionUnit)
    {
        m_MissionUnit = vMissionUnit;
        m_eMissionTabState = eMissionTabState;
        if (m_MissionUnit != null)
        {
            SetMissionSelect(eMissionTabState);
        }
        else
        {
            m_Select.SetActive(false);
            m_UnSelect.SetActive(true);
            // Hidden first so that only InitUnSelectLabel can show it again, and only when the
            // round is still available.
            m_AcceptBtn.SetActive(false);
            // These round ids match the ones OnAcceptClick passes to Mission_Accept; other tabs
            // get a fixed message and no accept button.
            switch (eMissionTabState)
            {
                case EMissionTabState.Table_Daily:
                    InitUnSelectLabel(19);
                    break;
                case EMissionTabState.Table_Guild:
                    InitUnSelectLabel(11);
                    break;
                default:
                    m_UnSelectLabel.text = Utils.GetClientDictionaryString_WithNameSex("#{11445}");
                    break;
            }
        }
    }

    public override void Dispose()
    {
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.Event_OpenGuideTips, OnEnable);
    }

    /// <summary>
    /// Checks run in order: level too low, then round finished, then available. For example, a
    /// LevelLimit of 30 with a player at level 25 shows the level message with 30. If the round
    /// config is missing, the label is left unchanged.
    /// </summary>
    void InitUnSelectLabel(int nRoundId)
    {
        Tab_MissionRoundConfig roundConfig = DataInstance<Tab_MissionRoundConfig>.Instance.GetDataById(nRoundId);
        int nPlayerLevel = GameManager.gameManager.PlayerDataPool.AttrData.Level;
        if (roundConfig != null)
        {
            if (roundConfig.LevelLimit > nPlayerLevel)
            {
                m_UnSelectLabel.text = Utils.GetClientDictionaryString_WithNameSex("#{11443}", roundConfig.LevelLimit);
            }
            else if (IsRoundMissionfinish(nRoundId))
            {
                m_UnSelectLabel.text = Utils.GetClientDictionaryString_WithNameSex("#{11446}", roundConfig.Name);
            }
            else
            {
                m_UnSelectLabel.text = Utils.GetClientDictionaryString_WithNameSex("#{11447}", roundConfig.Name);
                m_AcceptBtn.SetActive(true);
            }
        }
    }

    /// <summary>
    /// A missing config counts as finished. Otherwise the round is finished only when its cooldown
    /// stamp equals the current cooldown period and its section counter has passed Sessions. With
    /// Sessions 2, a section of 3 gives true and a section of 2 gives false.
    /// </summary>
    bool IsRoundMissionfinish(int nRoundId)
    {
        Tab_MissionRoundConfig roundConfig = DataInstance<Tab_MissionRoundConfig>.Instance.GetDataById(nRoundId);
        if (roundConfig == null)
            return true;
        if (MissionRoundManager.Instance.GetCoolDownTime(nRoundId) == MissionRoundManager.Instance.NowCoolDown(roundConfig.CooldownType) &&
            MissionRoundManager.Instance.GetSection(nRoundId) > roundConfig.Sessions)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Every optional widget is hidden first so nothing from an earlier Init stays visible, and
    /// each tab then turns on only what it needs. Init calls this only when a mission is set.
    /// </summary>
    void SetMissionSelect(EMissionTabState eMissionTabState)
    {
        m_Select.SetActive(true);
        m_UnSelect.SetActive(false);
        m_SectionName.gameObject.SetActive(false);
        m_NameTitle.SetActive(false);
        m_RoundTitle.SetActive(false);
        m_SkipBtn.SetActive(false);
        m_SubmitBtn.SetActive(false);
        m_LevelBtn.SetActive(false);
        switch (eMissionTabState)
        {
            case EMissionTabState.Table_Main:
                m_NameTitle.SetActive(true);
                m_MissionName.text = GetColorNameStr(MissionManager.GetMissionNameFormatTxt(m_MissionUnit));
                InitGotoBtn();
                // An empty result means the mission has no section, so the section label stays
                // hidden.
                string str = GetSectionDesc();
                if (str.Equals(string.Empty) == false)
                {
                    m_SectionName.gameObject.SetActive(true);
                    m_SectionName.text = str;
                }
                break;
            case EMissionTabState.Table_Branch:
                m_NameTitle.SetActive(true);
                m_MissionName.text = GetColorNameStr(MissionManager.GetMissionNameFormatTxt(m_MissionUnit));
                InitGotoBtn();
                break;
            case EMissionTabState.Table_Daily:
            // Daily and guild missions share the round layout, with a round title and skip and
            // go-to buttons instead of the name title.
            case EMissionTabState.Table_Guild://家族
                InitRoundMissionInfos();
                break;
        }
        // Called after all the toggling so the grid lays out only the buttons left active.
        m_BtnsGrid.Reposition();

        m_MissionFlowText.text = GetColorFlowStr(MissionManager.RegexStringWithoutColor(GameManager.gameManager.MissionManager.GetParamString(m_MissionUnit.MissionId)));
        InitBonus(m_MissionUnit.MissionId);
    }

    /// <summary>
    /// Returns true only for completed missions. A non-regional mission qualifies when
    /// CompleteDataID is -1. A regional mission qualifies when Param[11] is neither dart type and
    /// Param[14] is 0, so its Param needs at least 15 entries.
    /// </summary>
    bool IsSumbitMission()
    {
        if (m_MissionUnit.State == (int)EMissionState.MissionState_Complete)
        {
            Tab_MissionBase missionUnit = DataInstance<Tab_MissionBase>.Instance.GetDataById(m_MissionUnit.MissionId);
            if (missionUnit.LogicType != (int)EMissionLogicType.LogicType_Regional)
            {
                if (missionUnit.CompleteDataID == -1)
                    return true;
            }
            else
            {
                EScript_Logic_Type eType = (EScript_Logic_Type)m_MissionUnit.Param[11];
                if (eType != EScript_Logic_Type.Logic_Dart_1 && 
                    eType != EScript_Logic_Type.Logic_Dart_0 &&
                    m_MissionUnit.Param[14] == 0)
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 初始化前往按钮的显示
    /// </summary>
    void InitGotoBtn()
    {
        // Priority: the level-limit button first, then submit, then equip-upgrade missions with
        // none of the three buttons, and otherwise go-to.
        if (GameManager.gameManager.MissionManager.IsLevelLimitMission(m_MissionUnit))
        {
            m_LevelBtn.SetActive(true);
            m_GoToBtn.SetActive(false);
            m_SubmitBtn.SetActive(false);
        }
        else if (IsSumbitMission())
        {
            m_LevelBtn.SetActive(false);
            m_GoToBtn.SetActive(false);
            m_SubmitBtn.SetActive(true);
        }
        else
        {
            Tab_MissionBase missionUnit = DataInstance<Tab_MissionBase>.Instance.GetDataById(m_MissionUnit.MissionId);
            if (missionUnit != null && missionUnit.SubId == (int)EMissionParamType.ParamType_EquipUpgrade)
            {
                m_LevelBtn.SetActive(false);
                m_GoToBtn.SetActive(false);
                m_SubmitBtn.SetActive(false);
            }
            else
            {
                m_LevelBtn.SetActive(false);
                m_GoToBtn.SetActive(true);
                m_SubmitBtn.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 获取章节描述
    /// </summary>
    string GetSectionDesc()
    {
        if (m_MissionUnit != null)
        {
            Tab_MissionBonus bonusUnit = DataInstance<Tab_MissionBonus>.Instance.GetDataById(m_MissionUnit.MissionId);
            if (bonusUnit != null && bonusUnit.SectionProcess != -1)
            {
                // Integer division takes the section id from the thousands part, so a
                // SectionProcess of 3005 looks up section 3.
                int sectionId = bonusUnit.SectionProcess / 1000;
                Tab_MissionSectionReward reward = DataInstance<Tab_MissionSectionReward>.Instance.GetDataById(sectionId);
                if (reward != null)
                {
                    // Yields the section order and name separated by one space.
                    return string.Format("{0} {1}", reward.SectionOrder, reward.Name);
                }
            }
        }
        return string.Empty;
    }

    void InitRoundMissionInfos()
    {
        Tab_MissionBase missionBaseUnit = DataInstance<Tab_MissionBase>.Instance.GetDataById(m_MissionUnit.MissionId);
        if (missionBaseUnit == null)
            return;
        Tab_MissionRoundConfig roundUnit = DataInstance<Tab_MissionRoundConfig>.Instance.GetDataById(missionBaseUnit.SubId);
        if (roundUnit == null)
            return;
        m_RoundTitle.SetActive(true);
        bool bIsLastRoundMission = GameManager.gameManager.MissionManager.IsLastRoundMission(m_MissionUnit.MissionId);
        // Skip appears only before the last round and when the first skip cost is positive;
        // PassMissionCostList must have at least one element.
        m_SkipBtn.SetActive(!bIsLastRoundMission && missionBaseUnit.PassMissionCostList[0] > 0);
        m_GoToBtn.SetActive(!bIsLastRoundMission);
        m_MissionName.text = GetColorNameStr(MissionManager.GetMissionNameFormatTxt(m_MissionUnit));
        int nRoundInSection = MissionRoundManager.Instance.GetRoundInSection(missionBaseUnit.SubId);
        // The zero-based round counter is shown one-based, so a counter of 0 appears as round 1
        // next to roundUnit.Rounds. GetColorFlowStr then highlights any "n/m" in the result.
        m_MissionName.text = GetColorFlowStr(Utils.GetClientDictionaryString_WithNameSex("#{11435}", nRoundInSection + 1, roundUnit.Rounds));
    }

    /// <summary>
    /// 初始化奖励
    /// </summary>
    void InitBonus(int nMissionId)
    {
        Tab_MissionBase missionBaseUnit = DataInstance<Tab_MissionBase>.Instance.GetDataById(nMissionId);
        if (missionBaseUnit != null)
        {
            List<IdAndCount> lstBonus = null;
            lstBonus = GameManager.gameManager.MissionManager.GetMissionBonus(missionBaseUnit);
            // A null or empty bonus list hides the whole bonus row.
            if (lstBonus != null && lstBonus.Count > 0)
            {
                m_Bonus.SetActive(true);
                // Slots are the existing children and none are created. With 4 slots and 2
                // bonuses, slots 0 and 1 are filled and 2 and 3 are hidden. Bonuses beyond the
                // slot count are not shown.
                for (int i = 0; i < m_Bonus.transform.childCount; i++)
                {
                    GameObject itemObj = m_Bonus.transform.GetChild(i).gameObject;
                    if (i < lstBonus.Count)
                    {
                        itemObj.gameObject.SetActive(true);
                        int nId = lstBonus[i].m_Id;
                        long nCount = lstBonus[i].m_Count;
                        GameManager.gameManager.PlayerDataPool.ItemCtrl = null;
                        UIItemCtrl uiItemCtrl = CheckAndAddComp<UIItemCtrl>(itemObj);
                        if (uiItemCtrl != null)
                        {
                            CItem cItem = new CItem();
                            cItem.ItemId = nId;
                            // CItem takes an int count; for score and coin the label below is
                            // rebuilt from the full long value.
                            cItem.ItemCount = (int)nCount;

                            uiItemCtrl.ChangeItem(cItem);
                            uiItemCtrl.SetShowGetWay(false);
                            // Only these two currencies get the big-number label format; other
                            // items keep the label ChangeItem gives them.
                            if (cItem.ItemId == (int)EItemConfigId.ItemConfigId_Score || 
                                cItem.ItemId == (int)EItemConfigId.ItemConfigId_Coin)
                            {
                                uiItemCtrl.SetCountLabel(Utils.GetBigValueString(nCount));
                            }
                        }
                      
                    }
                    else
                    {
                        itemObj.gameObject.SetActive(false);
                    }
                }
                // Repositioned after the slots are toggled so the hidden ones leave no gaps.
                m_Bonus.GetComponent<UIGrid>().Reposition();
            }
            else
            {
                m_Bonus.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Wraps text in full-width parentheses in an NGUI colour tag and puts a base colour tag before
    /// the whole string. For example, "Name（3）" becomes "[43596b]Name[1851a6]（3）[-]". The pattern
    /// is greedy, so "（a）b（c）" is wrapped as one span.
    /// </summary>
    string GetColorNameStr(string str)
    {
        if (Regex.IsMatch(str, @"（.+）") == true)
        {
            IEnumerator enumerator = Regex.Matches(str, @"（.+）").GetEnumerator();
            while (enumerator.MoveNext())
            {
                Match match = enumerator.Current as Match;
                if (match != null && match.Groups.Count > 0)
                {
                    // "[-]" closes the inner tag, so the text after it goes back to the base
                    // colour.
                    string strRegex = @"[1851a6]" + match.Groups[0].ToString() + @"[-]";
                    // Replace acts on every occurrence of the matched text, not only this match's
                    // position.
                    str = str.Replace(match.Groups[0].ToString(), strRegex);
                }
            }
        }
        return @"[43596b]" + str;
    }

    /// <summary>
    /// Highlights each progress count written as digits/digits, so "Kill 3/10" becomes
    /// "[43596b]Kill [1851a6]3/10[-]".
    /// </summary>
    string GetColorFlowStr(string str)
    {
        if (Regex.IsMatch(str, @"[0-9]+/[0-9]+") == true)
        {
            IEnumerator enumerator = Regex.Matches(str, @"[0-9]+/[0-9]+").GetEnumerator();
            while (enumerator.MoveNext())
            {
                Match match = enumerator.Current as Match;
                if (match != null && match.Groups.Count > 0)
                {
                    string strRegex = @"[1851a6]" + match.Groups[0].ToString() + @"[-]";
                    str = str.Replace(match.Groups[0].ToString(), strRegex);
                }
            }
        }
        return @"[43596b]" + str;
    }

    public void OnGotoClick(GameObject m_Go)
    {
        if (m_MissionUnit != null)
        {
            Tab_MissionBase missionUnit = DataInstance<Tab_MissionBase>.Instance.GetDataById(m_MissionUnit.MissionId);
            if (missionUnit != null)
            {
                // A regional Dart_1 mission that is not yet complete opens guide tips instead of
                // pathing.
                if (missionUnit.LogicType == (int)EMissionLogicType.LogicType_Regional && m_MissionUnit.Param[11] == (int)EScript_Logic_Type.Logic_Dart_1 && m_MissionUnit.State != (int)EMissionState.MissionState_Complete)
                {
                    // Converts the button's world position into the first UIRoot's local space and
                    // moves it half the sprite width to the right, which is the right edge when
                    // the sprite is centred.
                    GameManager.gameManager.PlayerDataPool.ChatUrlPosition = UIRoot.list[0].transform.InverseTransformPoint(m_GoToBtn.transform.position) + ((m_GoToBtn.GetComponent<UISprite>().width / 2) * Vector3.right);
                    GameManager.gameManager.UpAndRedPointManager.SelectType = UpAndRedPointManager.ESelectType.ItemMission;
                    UIManager.ShowUI((int)EUIHotfixID.GuideTips_UI);
                }
                else
                {
                    // The task UI closes before path search starts.
                    UIManager.CloseUI((int)EUIHotfixID.TaskUI, true);
                    GameManager.gameManager.MissionManager.OnMissionPathSearch(m_MissionUnit);
                }
            }
        }
        // The click sound plays even when no mission is set.
        GameManager.gameManager.SoundManager.PlaySoundEffect(22002, 1f);
    }

    public void OnSkipClick(GameObject m_Go)
    {
        if (m_MissionUnit != null)
        {
            GameManager.gameManager.MissionManager.MissionSkip(m_MissionUnit.MissionId);
        }
        GameManager.gameManager.SoundManager.PlaySoundEffect(22002, 1f);
    }

    public void OnSumbitClick(GameObject m_Go)
    {
        // The submit button is made active only by InitGotoBtn, which runs only with a mission
        // set.
        GameManager.gameManager.MissionManager.Mission_Submit(m_MissionUnit.MissionId);
        GameManager.gameManager.SoundManager.PlaySoundEffect(22002, 1f);
    }

    //等级引导
    public void OnLevelBtnClick(GameObject m_Go)
    {
        // Unlike the go-to case, the offset is the full sprite width.
        GameManager.gameManager.PlayerDataPool.ChatUrlPosition = UIRoot.list[0].transform.InverseTransformPoint(m_LevelBtn.transform.position) + (m_LevelBtn.GetComponent<UISprite>().width * Vector3.right);
        GameManager.gameManager.UpAndRedPointManager.SelectType = UpAndRedPointManager.ESelectType.LevelMission;
        UIManager.ShowUI((int)EUIHotfixID.GuideTips_UI);
        GameManager.gameManager.SoundManager.PlaySoundEffect(22002, 1f);
    }

    public void OnAcceptClick(GameObject m_Go)
    {
        // Daily and guild map to the same round ids used by Init; other tabs do nothing.
        if (m_eMissionTabState == EMissionTabState.Table_Daily)
        {
            GameManager.gameManager.MissionManager.Mission_Accept(-1, null, 19);
        }
        else if (m_eMissionTabState == EMissionTabState.Table_Guild)
        {
            // A negative GuildId shows tip 2201 and stops before accepting.
            if (GameManager.gameManager.PlayerDataPool.GuildId < 0)
            {
                MessageTipManager.ShowTips(2201);
                return;
            }
            GameManager.gameManager.MissionManager.Mission_Accept(-1, null, 11);
        }
    }
}
