/*
 * Drives an NGUI panel that lists the player's class skills and shows the selected skill's level,
 * cost and next-level effect. It sends skill upgrade requests through NetworkSystem and lets the
 * player swap the ShenTong worn on each skill through a popup. OnEnable fills the learned and worn
 * skill lists from PlayerDataPool and paints each slot's ShenTong icon; Start then fills the slot
 * items and their red points, selects the first item and binds the help and upgrade buttons.
 * Selecting an item stores m_ClickSkillID and m_LastClickedSkillItem and recomputes the
 * full-level, level-met and money-enough flags that the upgrade button checks before sending
 * CG_UpgradeSkillLevel_Ask, and the result comes back through the ShowUpSkillLevelResult event.
 * Skill IDs are grouped by ID / 100: a class skill and the ShenTong IDs matched to it share that
 * quotient, and the hundreds digit picks the type label.
 */
using Games.GlobeDefine;
using UnityEngine;
using System.Collections.Generic;
using Shark;
using Games.Item;
using System;
using Games;


public class SkillLevelUpItemLogic : MonoBehaviour
{
    /// <summary>
    /// One entry per MenPaiSkills slot, built by GetUsedSkillsList: the worn ShenTong ID of that
    /// slot's ID / 100 group, or the class skill ID itself when none is worn; OnClickShenTongIcon
    /// edits it in place and re-sorts it.
    /// </summary>
    protected List<int> m_OwnUsedSkills = new List<int>();//已装备神通
    /// <summary>
    /// Every non-negative SkillId in OwnSkillInfo, in array order; membership is what decides
    /// whether a ShenTong counts as learned.
    /// </summary>
    private List<int> m_OwnLearnSkills = new List<int>();//已学神通
    /// <summary>
    /// Extra skill levels keyed by Tab_SkillBase id; Awake replaces this empty dictionary with the
    /// equipment stone manager's SkillAddDict, and SetSkillLevel and ShowSkillStatus add its value
    /// to the shown level.
    /// </summary>
    private Dictionary<int, int> ExSkillLevel = new Dictionary<int, int>();
    //每个item前面的红点是否显示
    private List<bool> skillRetPointList = new List<bool>();

    /// <summary>
    /// Set by OnClickSkillItem to 100 times (hundreds digit of the skill ID + 1); for ID 1234 that
    /// is 100 * (2 + 1) = 300.
    /// </summary>
    private int mBtnSkillListSymbolNum;
    /// <summary>
    /// Set to 10 each time OnClickSkillBtn redraws the skill details.
    /// </summary>
    private int mBtnSkillOrSTSymbolNum;
    private int mBtnSTIconSymbolNum;

    public GameObject m_SkillList;
    public GameObject m_SkillBtn;
    public GameObject m_ShenTongBtn;
    public GameObject m_SkillDesc;
    public GameObject m_MoneyIconAndNum;
    public GameObject m_SkillUpBtn;
    public GameObject m_ShenTongDesc;
    public GameObject m_STNowStatus;
    public GameObject m_STNextStatus;
    public GameObject m_STNeedItem;
    public GameObject m_ToActiveBtn;
    public GameObject m_STUpBtn;
    public GameObject m_ShenTongList;
    /// <summary>
    /// Index 0 holds the placeholder slot sprites and index 1 the worn ShenTong icons;
    /// SetShenTongIconByState and OnClickShenTongIcon switch between them.
    /// </summary>
    public UIAtlas[] m_Atlas;
    PlayerData.MONEY m_money;
    /// <summary>
    /// NGUI color tags put in front of label text: entry 1 marks a met level requirement, entry 7
    /// an affordable cost, and entry 5 an unmet requirement or short cost.
    /// </summary>
    private string[] _0xColorCodes = { "[ededed]", "[09ac20]", "[05f0ff]", "[9e18e1]", "[e97500]", 
                                           "[960000]", "[ffffff]", "[2c2f31]"};                         //解决卡牌两集IOS上效果不一致问题

    //技能相关属性默认值
    private int SkillUsedSymbolNum;

    /// <summary>
    /// Currently selected skill item; SetClickedSkillItemSelectState reads it as the previous
    /// selection, and level and ShenTong icon updates are written to it.
    /// </summary>
    private GameObject m_LastClickedSkillItem = null;

    //升级按钮是否可以点击
    private bool mCanLevelUp = false;
    //技能是否满级
    private bool mHaveFullLevel = false;
    //技能是否可以升级
    private bool mCanUpSkillLevel = false;
    //是否有足够的技能升级金钱 
    private bool mHaveEnoughSkillMoneyForTip = false;
    //神通是否可以升级
    private bool mCanUpShenTongLevel = false;
    //是否有足够的神通升级物
    private bool haveEnoughSTItemForTip = false;
    //玩家是否足够的等级
    private bool isLittleToUserLevelFortip = false;
    //人物面板上，是否点击了神通icon
    private bool mHaveCacthClickedSTBtn;

    //当前装备栏内已学的神通等级（技能等级）
    private OwnSkillData m_skillData;

    //购买框面板是否已打开 
    private bool m_buyPanelIsOpen = false;

    /// <summary>
    /// 0 means nothing is selected yet; UpgradeSkillButtonDidClick refuses to send a request in
    /// that case.
    /// </summary>
    private int m_ClickSkillID = 0;  //点击选中更新的技能ID

    /// <summary>
    /// ShenTong last activated through the popup, or the worn one found by HaveUsedST; the -1 entry
    /// of the popup reverts this ID to its group's base skill.
    /// </summary>
    private int m_ActiveSTID = 0;
    
    private GameObject LastClickedSTIconForActive = null;
    private GameObject LastClickedSTIconForShow = null;
    private GameObject CurClickedSTIconForShow = null;

    //打开的界面类型
    private GameDefine_Globe.EPanelsCallType m_callType;

    //技能强化，神通晋阶，技能按钮升级的特效挂载点
    GameObject mSkillEffectPoint;
    GameObject mShenTongEffectPoint;
    GameObject mSkillBtnEffectPoint;

    /// <summary>
    /// Invalid: no ShenTong of the group is learned; CanUsed: the class skill itself is worn and at
    /// least one ShenTong of its group is learned; BeUsed: a ShenTong already replaces the class
    /// skill in m_OwnUsedSkills.
    /// </summary>
    private enum ShenTongState
    {
        Invalid = -1,
        CanUsed = 0,
        BeUsed = 1,
    }

    /// <summary>
    /// Handler for SetEnumPanelCallState, registered in OnEnable and removed in OnDisable.
    /// </summary>
    private void SetPanelCallType(GameDefine_Globe.EPanelsCallType type)
    {
        m_callType = type;
    }

    void Awake()
    {
        // Each instance starts in the init call type until the event sets another one.
        m_callType = GameDefine_Globe.EPanelsCallType.EPCT_INIT;
        ExSkillLevel = GameManager.gameManager.EquipSetStoneManager.SkillAddDict;
    }

    // Use this for initialization
    void Start()
    {
        // Unity runs OnEnable before Start, so the learned and worn lists are already filled; the
        // slot items are filled only here, once, while OnEnable repeats on each re-enable.
        ShowSkillList();
        ShowSkillItemListRedPoint();
        // Selects the first child so the detail panel is not blank; the same-item check in
        // OnClickSkillItem passes because m_LastClickedSkillItem is still null.
        OnClickSkillItem(m_SkillList.transform.GetChild(0).gameObject);
        InitOnClickInfo();
    }

    //初始化点击信息绑定
    private void InitOnClickInfo()
    {
        //help tips
        UIEventListener.Get(m_SkillBtn.transform.parent.Find("HelpBtn").gameObject).onClick = HelpTipsBtnOnClick;
        //技能按钮升级
        UIEventListener.Get(m_STUpBtn).onClick = UpgradeSkillButtonDidClick;
    }

    void OnEnable()
    {
        GetLearnedSkillList();
        GetUsedSkillsList();
        // m_OwnLearnSkills and m_OwnUsedSkills are filled first because the state check reads them
        // to decide which ShenTong icons are usable or worn.
        RefreshAllShenTongIcon();
        // Each registration here has a matching UnRegisterEvent in OnDisable, so a disabled panel
        // gets no callbacks.
        CEventManager.Instance.RegisterEvent<GameDefine_Globe.EPanelsCallType>(EEventType.SetEnumPanelCallState, SetPanelCallType);
        CEventManager.Instance.RegisterEvent<int>(EEventType.ShowUpSkillLevelResult, ShowUpSkillLevelResult);
        // ShowSkillTips refreshes only costs, button state and red points through
        // UpdatePanelBindMoney.
        CEventManager.Instance.RegisterEvent(EEventType.ShowSkillTips, UpdatePanelBindMoney);
    }

    void OnDisable()
    {
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.ShowUpSkillLevelResult, ShowUpSkillLevelResult);
        CEventManager.Instance.UnRegisterEvent(EEventType.ShowSkillTips, UpdatePanelBindMoney);
        CEventManager.Instance.UnRegisterEvent<GameDefine_Globe.EPanelsCallType>(EEventType.SetEnumPanelCallState, SetPanelCallType);

        GameDefine_Globe.EPanelsCallType type = m_callType;
    }

    //判断指定的数字某个bit表示的数字
    private int GetByteOfSkillSymbol(int i)
    {
        // Returns decimal digit i of SkillUsedSymbolNum, counting from the units: for 12345, i = 1
        // gives 12345 % 100 / 10 = 4 and i = 4 gives 12345 / 10000 = 1, which would also keep any
        // digits above the fifth.
        int num = 0;

        switch (i)
        {
            case 0:
                num = SkillUsedSymbolNum % 10; break;
            case 1:
                num = SkillUsedSymbolNum % 100 / 10; break;
            case 2:
                num = SkillUsedSymbolNum % 1000 / 100; break;
            case 3:
                num = SkillUsedSymbolNum % 10000 / 1000; break;
            case 4:
                num = SkillUsedSymbolNum / 10000; break;
            default:
                num = 1;  //// 界面数据有问题，置免费功能。
                break;
        }

        return num;
    }

    //根据玩家标志位获取已学习的神通列表
    private void GetLearnedSkillList()
    {
        m_OwnLearnSkills.Clear();
        for (uint i = 0; i < GameManager.gameManager.PlayerDataPool.OwnSkillInfo.Length; i++)
        {
            // Negative IDs mark empty slots and are skipped.
            if (GameManager.gameManager.PlayerDataPool.OwnSkillInfo[i].SkillId >= 0)
            {
                m_OwnLearnSkills.Add(GameManager.gameManager.PlayerDataPool.OwnSkillInfo[i].SkillId);
            }
        }
    }

    private void GetUsedSkillsList()
    {
        // Each class skill stands in the list by the ShenTong of its ID / 100 group that the active
        // plan wears, or by itself when none is worn.
        m_OwnUsedSkills.Clear();
        List<int> shenTongList = GameManager.gameManager.PlayerDataPool.GetShenTongList();
        for (int i = 0; i < GameManager.gameManager.PlayerDataPool.MenPaiSkills.Count; i++)
        {
            int usedId = GameManager.gameManager.PlayerDataPool.MenPaiSkills[i];
            for (int j = 0; j < shenTongList.Count; j++)
            {
                // Example: class skill 1200 with 1202 worn gives 12 == 12, so 1202 stands in the
                // list; -1 entries in the worn list are ignored.
                if (shenTongList[j] != -1 && shenTongList[j] / 100 == usedId / 100)
                {
                    usedId = shenTongList[j];
                    break;
                }
            }
            m_OwnUsedSkills.Add(usedId);
        }
    }

    //显示门派技能的信息
    private void ShowSkillList()
    {
        // Nothing is filled when the player's class has no Tab_OccupationBase row.
        if (Tab_OccupationBase.Instance.GetDataById(ObjManager.GetInstance().MainPlayer.MenPai) != null)
        {
            for (int i = 0; i < GameManager.gameManager.PlayerDataPool.MenPaiSkills.Count; i++)
            {
                // List index i maps to item skill_(i + 1), the same naming SetShenTongIconByState
                // uses; -1 entries leave their item untouched.
                if (GameManager.gameManager.PlayerDataPool.MenPaiSkills[i] != -1)
                {
                    AddSkillListItem(GameManager.gameManager.PlayerDataPool.MenPaiSkills[i], i + 1);
                }
            }
        }
    }

    //判断技能是否开启
    private bool HaveLockIcon(int i)
    {
        // Returns true when slot i is open, not locked: AddSkillListItem hides LockIcon on true.
        // Slots 0 and 1 are always open, 2 to 5 follow their function-open bits, and any index
        // above 5 counts as locked. Example: item skill_3 calls this with 2 and reads the first
        // ShenTong bit.
        byte[] funcBit = GameManager.gameManager.PlayerDataPool.FunctionOpen;
        bool isShowLocked = false;

        if(i >= 2)
        {
            switch (i)
            {
                case 2:
                    isShowLocked = BitOperator.GetBitFlag(funcBit, (int)EFunctionOpenFlagBit.EFOFB_SHENTONG_FIRST); break;
                case 3:
                    isShowLocked = BitOperator.GetBitFlag(funcBit, (int)EFunctionOpenFlagBit.EFOFB_SHENTONG_SECOND); break;
                case 4:
                    isShowLocked = BitOperator.GetBitFlag(funcBit, (int)EFunctionOpenFlagBit.EFOFB_SHENTONG_THIRD); break;
                case 5:
                    isShowLocked = BitOperator.GetBitFlag(funcBit, (int)EFunctionOpenFlagBit.EFOFB_SKILL_FIFTH); break;
                default:
                    break;
            }
        }else
        {
            isShowLocked = true;
        }

      

        return isShowLocked;
    }

    //将技能添加生成针对于某个技能的icon
    private void AddSkillListItem(int skillId, int i)//添加技能list
    {
        Tab_SkillEx skillData = Tab_SkillEx.Instance.GetDataById(skillId);
        // The Tab_SkillEx row is used here only for its BaseId; the icon comes from Tab_SkillBase.
        Tab_SkillBase skillBaseData = Tab_SkillBase.Instance.GetDataById(skillData.BaseId);
        
        GameObject skillItem = m_SkillList.transform.Find("skill_" + i).gameObject;
        skillItem.transform.Find("SkillIcon").GetComponent<UISprite>().spriteName = skillBaseData.Icon;
        // Passed i - 1, so item skill_n checks slot n - 1; the level label is shown exactly when
        // the lock is hidden.
        skillItem.transform.Find("LockIcon").gameObject.SetActive(!HaveLockIcon(i - 1));
        skillItem.transform.Find("Level").gameObject.SetActive(HaveLockIcon(i - 1));
        // The ID label is the only place the item keeps its skill ID; OnClickSkillItem and
        // OnClickShenTongIconBtn parse it back.
        skillItem.transform.Find("ID").GetComponent<UILabel>().text = skillId.ToString();
        // The level uses the exact ID, while ShowSkillDetail looks up ID / 100 * 100.
        skillItem.transform.Find("Level").GetComponent<UILabel>().text = GetSkillLevel(skillId).ToString() + StrDictionary.GetClientDictionaryString("#{1669144}");
        UIEventListener.Get(skillItem).onClick = OnClickSkillItem;
    }

    //设置全部神通子物体表示的激活态
    private void RefreshAllShenTongIcon()
    {
        if (Tab_OccupationBase.Instance.GetDataById(ObjManager.GetInstance().MainPlayer.MenPai) != null)
        {
            // Skips the first and last MenPaiSkills entries: with 6 entries, i runs 1 to 4 and
            // updates skill_2 to skill_5.
            for (int i = 1; i < GameManager.gameManager.PlayerDataPool.MenPaiSkills.Count - 1; i++)
            {
                if (GameManager.gameManager.PlayerDataPool.MenPaiSkills[i] != -1)
                {
                    ShenTongState shenTongState = GetShenTongState(GameManager.gameManager.PlayerDataPool.MenPaiSkills[i]);
                    SetShenTongIconByState(i, shenTongState, GameManager.gameManager.PlayerDataPool.MenPaiSkills[i]);
                }
            }
        }
    }

    //获取神通的状态
    private ShenTongState GetShenTongState(int skillId)
    {
        ShenTongState tempState = ShenTongState.Invalid;
        // A class skill still in the worn list has no ShenTong on; it becomes CanUsed if any of ID
        // + 1 to ID + 3 is learned, e.g. 1200 with 1202 learned. When GetUsedSkillsList replaced
        // it by a ShenTong it is no longer found, which reads as BeUsed.
        if (m_OwnUsedSkills.Contains(skillId))
        {
            for (int i = 0; i < 3; i++)
            {
                if (m_OwnLearnSkills.Contains(skillId + i + 1))
                {
                    tempState = ShenTongState.CanUsed;
                    break;
                }
            }
        }
        else
        {
            tempState = ShenTongState.BeUsed;
        }

        return tempState;
    }

    //根据状态设置神通图标
    private void SetShenTongIconByState(int i, ShenTongState shenTongState, int skillId)
    {
        // i is the MenPaiSkills index, so the item is skill_(i + 1).
        GameObject skillItem = m_SkillList.transform.Find("skill_" + (i + 1).ToString()).gameObject;
        string spriteName = null;
        int num = 0;
        UISprite icon = skillItem.transform.Find("ShenTongIcon/Icon").GetComponent<UISprite>();
        // Invalid and CanUsed draw a fixed sprite from atlas 0; BeUsed draws the worn ShenTong's
        // own icon from atlas 1.
        switch (shenTongState)
        {
            case ShenTongState.Invalid:
                spriteName = "new_jineng11";
                num = 0;
                break;
            case ShenTongState.CanUsed:
                spriteName = "new_jineng07";
                num = 0;
                break;
            case ShenTongState.BeUsed:
                spriteName = GetUsedSTIconName(skillId);
                num = 1;
                break;
            default:
                break;
        }
        UIManager.SetAtlas(icon, m_Atlas[num]);
        UIManager.SetSprite(icon, spriteName);
    }

    //点击神通子物体
    public void OnClickShenTongIconBtn(GameObject go)
    {
        GameObject skillItem = go.transform.parent.gameObject;
        // Selecting the parent item first sets m_LastClickedSkillItem, which OnClickShenTongIcon
        // later writes the new icon to.
        OnClickSkillItem(skillItem);

        // The state is recomputed from the lists rather than from the icon, so it reflects any
        // swap made since OnEnable.
        int skillId = int.Parse(skillItem.transform.Find("ID").GetComponent<UILabel>().text);
        ShenTongState shenTongState = GetShenTongState(skillId);

        if (shenTongState == ShenTongState.Invalid)
        {
            MessageTipManager.ShowTips(1702);
            return;
        }

        // Only CanUsed and BeUsed reach the popup; the empty branch lets them through.
        if (shenTongState == ShenTongState.CanUsed || shenTongState == ShenTongState.BeUsed) //添加一个可以使用状态，判断是否可以点击
        {
            ;
        }
        else
        {
            return;
        }

        ShowShenTongIconList(go, skillId, shenTongState);
    }

    //显示神通子物体根据状态表示的图标
    private void ShowShenTongIconList(GameObject go, int skillId, ShenTongState shenTongState)
    {
        m_ShenTongList.gameObject.SetActive(true);
        // Converts the clicked icon's world position into the first UIRoot's local space and
        // shifts it by a fixed offset so the popup sits beside the icon.
        m_ShenTongList.transform.localPosition = UIRoot.list[0].transform.InverseTransformPoint(go.transform.position) + new Vector3(487, -189, 0);

        // Slots 1 to 3 are filled first, then slot 4's sprite is chosen by the state.
        LoadMagicalPowerIcon(skillId);
        STDischargeIcon(shenTongState);
    }

    //从等级神通数据表中读取神通图标
    private void LoadMagicalPowerIcon(int skillId)
    {
        for (int i = 0; i < 3; i++)
        {
            // The candidates are the three IDs after the group's tens base: 1200 and 1205 both
            // give 1201, 1202 and 1203.
            int id = skillId / 10 * 10 + i + 1;
            // GetSkillLevel returns 0 for an unlearned ID, which is what shows the lock.
            int level = GetSkillLevel(id);
            Tab_SkillEx skillData = Tab_SkillEx.Instance.GetDataById(id);
            if (skillData == null)
            {
                Debug.LogError("have no find the skillex");
                // Stops at the first missing row, leaving that slot and the later ones as they
                // were.
                return;
            }
            SetShenTongIcon(i, skillData.Icon);

            //根据等级表示是否锁定
            if (level == 0)
            {
                SetShenLockTongIcon(i, true);
            }
            else
            {
                SetShenLockTongIcon(i, false);
            }
            //表示神通id
            m_ShenTongList.transform.Find((i + 1).ToString() + "/ShenTongIdTag").GetComponent<UILabel>().text = (skillId / 10 * 10 + i + 1).ToString();
        }
    }

    //设置神通列表图标
    private void SetShenTongIcon(int i, string name)
    {
        m_ShenTongList.transform.Find((i + 1).ToString()).GetComponent<UISprite>().spriteName = name;
    }

    //设置神通列表是否锁定
    private void SetShenLockTongIcon(int i, bool show)
    {
        m_ShenTongList.transform.Find((i + 1).ToString() + "/LockIcon").gameObject.SetActive(show);
    }

    //设置最后一个神通子物体图标
    private void STDischargeIcon(ShenTongState shenTongState)
    {
        // Slot 4 is not filled by LoadMagicalPowerIcon; only its LockIcon sprite changes here, and
        // Invalid never reaches this method.
        if (shenTongState == ShenTongState.BeUsed)
        {
            m_ShenTongList.transform.Find("4" + "/LockIcon").GetComponent<UISprite>().spriteName = "new_jineng12";
        }
        else if (shenTongState == ShenTongState.CanUsed)
        {
            m_ShenTongList.transform.Find("4" + "/LockIcon").GetComponent<UISprite>().spriteName = "new_jineng07";
        }

    }

    //点击神通列表icon 
    public void OnClickShenTongIcon(GameObject go)
    {
        // The tag text comes from LoadMagicalPowerIcon for slots 1 to 3.
        int id = int.Parse(go.transform.Find("ShenTongIdTag").GetComponent<UILabel>().text);
        if (m_OwnLearnSkills.Contains(id))//所拥有的神通列表
        {
            // Clicking the ShenTong already worn returns before the popup is hidden, so it stays
            // open; the combat check below does the same.
            if (m_OwnUsedSkills.Contains(id))
            {
                return;
            }

			// Swapping is refused while the main player is in any combat state other than none.
			if (Singleton<ObjManager>.GetInstance().MainPlayer.CombatState != Shark.ECombatState.ECS_None)
			{
				CEventManager.Instance.FireEvent<string>(EEventType.ShowFlowTips, StrDictionary.GetClientDictionaryString("#{1718}"));
				return;
			}

            m_ActiveSTID = id;
            // Replaces the worn entry of the same ID / 100 group, e.g. 1201 replaces 1200 or 1203,
            // then sorts; only m_OwnUsedSkills and the selected item's icon change here.
            for (int i = 0; i < m_OwnUsedSkills.Count; i++)
            {
                if (m_OwnUsedSkills[i] / 100 == m_ActiveSTID / 100)
                {
                    m_OwnUsedSkills[i] = m_ActiveSTID;
                    // Sorting inside the loop is followed by break, so the loop never continues
                    // over the reordered list.
                    m_OwnUsedSkills.Sort();

                    UISprite stIcon = m_LastClickedSkillItem.transform.Find("ShenTongIcon/Icon").GetComponent<UISprite>();
                    UIManager.SetAtlas(stIcon, m_Atlas[1]);
                    UIManager.SetSprite(stIcon, GetUsedSTIconName(id));

                    break;
                }
            }
        }

        else if (id == -1)//未开放神通，无法激活
        {
            // Reverts the ShenTong held in m_ActiveSTID to its base: 1202 is removed and 1200
            // added. The group comes from m_ActiveSTID, not from the selected item.
            m_OwnUsedSkills.Remove(m_ActiveSTID);
            m_OwnUsedSkills.Add(m_ActiveSTID / 10 * 10);
            m_OwnUsedSkills.Sort();

            //更新当前的图标为空图片
            UISprite icon = m_LastClickedSkillItem.transform.Find("ShenTongIcon/Icon").GetComponent<UISprite>();
            UIManager.SetAtlas(icon, m_Atlas[0]);
            UIManager.SetSprite(icon, "new_jineng07");
            m_ActiveSTID = 0;
        }

        // Reached after a learned swap, after the -1 entry, and for IDs that are neither learned
        // nor -1.
        m_ShenTongList.gameObject.SetActive(false);
    }

    //点击
    public void OnClickShenTongMash()
    {
        m_ShenTongList.gameObject.SetActive(false);
    }

    //显示神通item是否包含神通
    private void ShowSkillItemListRedPoint()
    {
        if (Tab_OccupationBase.Instance.GetDataById(ObjManager.GetInstance().MainPlayer.MenPai) != null)
        {
            if (skillRetPointList.Count != 0)
            {
                skillRetPointList.Clear();
            }

            // Only non -1 skills add a flag, so flag k belongs to the k-th filled skill; the loop
            // below writes it to child k, and the two line up while -1 entries come only after
            // filled ones.
            for (int i = 0; i < GameManager.gameManager.PlayerDataPool.MenPaiSkills.Count; i++)
            {
                if (GameManager.gameManager.PlayerDataPool.MenPaiSkills[i] != -1)
                {
                    skillRetPointList.Add(GameManager.gameManager.PlayerDataPool.SkillRedPointManager.SkillIconHaveRedPoint(GameManager.gameManager.PlayerDataPool.MenPaiSkills[i]));
                }
            }

            for (int i = 0; i < skillRetPointList.Count; ++i)
            {
                m_SkillList.transform.GetChild(i).gameObject.transform.Find("Tip").gameObject.SetActive(skillRetPointList[i]);
            }
        }
    }

    //设置神通item是否包含补充
    private void SetShenTongIconRedPoint(int skillId)
    {
        for (int i = 0; i < 3; i++)
        {
            // Same three IDs as LoadMagicalPowerIcon, but the description items are numbered from
            // 0: ID + 1 maps to ShenTong Item_0.
            int id = skillId / 10 * 10 + i + 1;
            if (GameManager.gameManager.PlayerDataPool.SkillRedPointManager.ShenTongIconHaveRedPoint(id))
            {
                m_ShenTongDesc.transform.Find("ShenTong Item_" + i + "/Tip").gameObject.SetActive(true);
            }
            else
            {
                m_ShenTongDesc.transform.Find("ShenTong Item_" + i + "/Tip").gameObject.SetActive(false);
            }
        }
    }

    //判断是否包含指定的技能
    private bool HaveSkill(int skillId)
    {
        bool isHave = false;
        if (m_OwnLearnSkills.Contains(skillId))
        {
            isHave = true;
        }

        return isHave;
    }

    //点击技能Item
    private void OnClickSkillItem(GameObject skillItem)
    {
        int skillId = int.Parse(skillItem.transform.Find("ID").GetComponent<UILabel>().text);

        //技能未解锁
        if (skillItem.transform.Find("LockIcon").gameObject.activeSelf)
        {
            // A locked item only shows a tip; the selection, m_ClickSkillID and the detail panel
            // stay as they were.
            CEventManager.Instance.FireEvent<string>(EEventType.ShowFlowTips, StrDictionary.GetClientDictionaryString("#{1722}"));
            return;
        }

        //点击的目标与上次点击的目标一直则取消反应
        if (skillItem == m_LastClickedSkillItem)
        {
            // Re-clicking the selected item does nothing, so its detail is not redrawn;
            // ShowUpSkillLevelResult redraws after an upgrade instead.
            return;
        }

        mBtnSkillListSymbolNum = 100 * (skillId / 100 % 10 + 1);//and最后两位是01，10，11表示三围加成
        // Must run before m_LastClickedSkillItem is updated, since it treats that field as the
        // item to unhighlight.
        SetClickedSkillItemSelectState(skillItem);

        // Set before OnClickSkillBtn, which reads it.
        m_ClickSkillID = skillId;
        OnClickSkillBtn();
        m_LastClickedSkillItem = skillItem;
        // SetSkillEffect plays the upgrade effect on this item when the result event arrives.
        mSkillEffectPoint = skillItem;
        mHaveCacthClickedSTBtn = false;
    }

    private void SetClickedSkillItemSelectState(GameObject skillItem)
    {
        if (m_LastClickedSkillItem != null)
        {
            // Restores the previous item's normal look: selection frame off, level background on,
            // selected level style off.
            m_LastClickedSkillItem.transform.Find("SelectIcon").gameObject.SetActive(false);
            m_LastClickedSkillItem.transform.Find("Level/BG").gameObject.SetActive(true);
            m_LastClickedSkillItem.transform.Find("Level/Select").gameObject.SetActive(false);
        }
        skillItem.transform.Find("SelectIcon").gameObject.SetActive(true);
        skillItem.transform.Find("Level/BG").gameObject.SetActive(false);
        skillItem.transform.Find("Level/Select").gameObject.SetActive(true);
    }

    //设置选择技能问题
    public void OnClickSkillBtn()
    {
        // Redraws the type label, the detail with its upgrade flags, and the current and next
        // effect text for m_ClickSkillID.
        int skillId = m_ClickSkillID;
        SetSkillType(skillId);
        ShowSkillDetail(skillId);
        ShowSkillStatus(skillId);
        mBtnSkillOrSTSymbolNum = 10;
    }

    //设置技能类型
    private void SetSkillType(int skillId)
    {
        // The hundreds digit picks the label: 1034 gives 0, 1434 gives 4, and any other digit the
        // third label.
        int skillTypeId = skillId / 100 % 10;
        string skillType = null;
        if (skillTypeId == 0)
        {
            skillType = StrDictionary.GetClientDictionaryString("#{1669276}");
        }
        else if (skillTypeId == 4)
        {
            skillType = StrDictionary.GetClientDictionaryString("#{1669277}");
        }
        else
        {
            skillType = StrDictionary.GetClientDictionaryString("#{1669278}");
        }
        m_SkillDesc.transform.Find("SkillNameLabel").GetComponent<UILabel>().text = skillType;
    }

    //获取已使用的神通名字
    private string GetUsedSTIconName(int skillId)
    {
        string spriteName = null;
        // Returns the icon of the first worn entry in the same ID / 100 group, or null when the
        // group has none.
        for (int i = 0; i < m_OwnUsedSkills.Count; i++)
        {
            if (m_OwnUsedSkills[i] / 100 == skillId / 100)
            {
                spriteName = Tab_SkillEx.Instance.GetDataById(m_OwnUsedSkills[i]).Icon;
                break;
            }
        }

        return spriteName;
    }


    //判断神通是否可以使用
    private bool HaveUsedST(int skillId)
    {
        // True only for a learned ShenTong that is not worn while another skill of its group is;
        // as a side effect m_ActiveSTID becomes that worn skill. A learned and worn ID sets
        // m_ActiveSTID to 0, and an unlearned ID leaves it unchanged.
        bool isHave = false;
        if (m_OwnLearnSkills.Contains(skillId))
        {
            if (!m_OwnUsedSkills.Contains(skillId))
            {
                for (int i = 0; i < m_OwnUsedSkills.Count; i++)
                {
                    if (m_OwnUsedSkills[i] / 100 == skillId / 100)
                    {
                        m_ActiveSTID = m_OwnUsedSkills[i];
                        isHave = true;
                        break;
                    }
                }
            }
            else//该技能已经被使用，激活按钮不可点击，此处为没有使用的技能并且已有的技能才可使用的判断surface
            {
                m_ActiveSTID = 0;

            }
        }

        return isHave;
    }

    //显示具体的技能详情
    private void ShowSkillDetail(int skillId)
    {
        Tab_SkillEx skillDesc = Tab_SkillEx.Instance.GetDataById(skillId);
        Tab_SkillBase skillBase = Tab_SkillBase.Instance.GetDataById(skillDesc.BaseId);
        // The level is read from the group base, ID / 100 * 100, so ShenTong 1203 shows the level
        // of 1200.
        int skillLevelNum = GetSkillLevel(skillId / 100 * 100);
        // The level row ID is LevelUpID plus the current level: LevelUpID 5000 at level 3 reads
        // row 5003, whose NextLevel of -1 marks the maximum.
        Tab_SkillLevel skillLevelData = Tab_SkillLevel.Instance.GetDataById(skillBase.LevelUpID + skillLevelNum); // 得到技能等级属性 
        // Despite the name, this is the player's current level, compared with the row's
        // LevelLimit.
        int needLevel = GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.Level;

        m_SkillDesc.transform.Find("SkillName/SkillNameLabel").GetComponent<UILabel>().text = skillDesc.Name; //得到技能名称
        SetSkillLevel(skillDesc, skillLevelNum);
        // The cooldown value is divided by 1000 with integer division, so 1500 shows 1.
        m_SkillDesc.transform.Find("ColdTime").GetComponent<UILabel>().text = (Tab_CoolDownTime.Instance.GetDataById(skillDesc.CDTimeId).CDTime / 1000).ToString();//得到技能冷却 

        // These calls also set mHaveFullLevel, isLittleToUserLevelFortip,
        // mHaveEnoughSkillMoneyForTip and mCanLevelUp, which the upgrade path depends on; with no
        // level row neither branch runs and the flags keep their earlier values.
        if ((skillLevelData != null) && (skillLevelData.NextLevel != -1))
        {
            SetSkillLevelFullState(false);
            SetNeedUserLevelState(needLevel, skillLevelData.LevelLimit);
            SetNeedMoneyState(skillLevelData, skillLevelNum);
            SetSkillLevelUpBtnState(needLevel, skillLevelData);
        }
        else if (skillLevelData != null && skillLevelData.NextLevel == -1)
        {
            SetSkillLevelFullState(true);
            mCanLevelUp = false;
        }
    }

    //设置技能满级状态 
    private void SetSkillLevelFullState(bool fullLevel)
    {
        mHaveFullLevel = fullLevel;

        // Full level hides the cost, requirement and upgrade button and shows the max mark; false
        // restores them.
        m_MoneyIconAndNum.gameObject.SetActive(!fullLevel);
        m_SkillDesc.transform.Find("MaxIcon").gameObject.SetActive(fullLevel);
        m_SkillDesc.transform.Find("LevelUpReq").gameObject.SetActive(!fullLevel);
        m_SkillUpBtn.transform.gameObject.SetActive(!fullLevel);
    }

    //设置技能需要的角色等级
    private void SetNeedUserLevelState(int baseLevel, int skillLevelLimit)
    {
        // isLittleToUserLevelFortip ends true when the player meets the limit, e.g. level 40
        // against limit 35; a level equal to the limit also passes.
        if (baseLevel >= skillLevelLimit)
        {
            m_SkillDesc.transform.Find("LevelUpReq").GetComponent<UILabel>().text = _0xColorCodes[1] + skillLevelLimit.ToString();
            isLittleToUserLevelFortip = true;
        }
        else
        {
            m_SkillDesc.transform.Find("LevelUpReq").GetComponent<UILabel>().text = _0xColorCodes[5] + skillLevelLimit.ToString();
            isLittleToUserLevelFortip = false;
        }

    }
    //更新面板所有绑银需要显示信息，避免重复cost读表
    private void UpdatePanelBindMoney()
    {
        // Handler for ShowSkillTips: recomputes only the cost and button state for m_ClickSkillID
        // plus the red points, without redrawing the text.
        Tab_SkillEx skillDesc = Tab_SkillEx.Instance.GetDataById(m_ClickSkillID);
        Tab_SkillBase skillBase = Tab_SkillBase.Instance.GetDataById(skillDesc.BaseId);
        int skillLevelNum = GetSkillLevel(m_ClickSkillID / 100 * 100);
        Tab_SkillLevel skillLevelData = Tab_SkillLevel.Instance.GetDataById(skillBase.LevelUpID + skillLevelNum); // 得到技能等级属性 
        int needLevel = GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.Level;
        SetNeedMoneyState(skillLevelData, skillLevelNum);
        SetSkillLevelUpBtnState(needLevel, skillLevelData);
        m_SkillBtn.transform.Find("Tip").gameObject.SetActive(GameManager.gameManager.PlayerDataPool.SkillRedPointManager.SkillBtnHaveRedPoint(m_ClickSkillID));
        ShowSkillItemListRedPoint();
    }

    //设置技能需要的金钱
    private void SetNeedMoneyState(Tab_SkillLevel skillLevel, int mskillLevelNum)
    {
        // Level 0 shows no cost and counts as affordable; skillLevel is not read on this branch.
        if (mskillLevelNum == 0)
        {
            m_MoneyIconAndNum.transform.Find("NeedMoneyIcon").gameObject.SetActive(false);
            m_MoneyIconAndNum.transform.Find("NeedMoney").gameObject.SetActive(false);
            mHaveEnoughSkillMoneyForTip = true;
        }
        else
        {
            m_MoneyIconAndNum.transform.Find("NeedMoneyIcon").gameObject.SetActive(true);
            m_MoneyIconAndNum.transform.Find("NeedMoney").gameObject.SetActive(true);

            m_MoneyIconAndNum.transform.Find("NeedMoneyIcon").GetComponent<UISprite>().spriteName = GetMoneyIcon(skillLevel.GoldType);

            // Balance of the row's currency type; GetMoney returns 0 for an unknown type.
            long bindMoney = GetMoney(skillLevel.GoldType);
            // The comparison is inclusive: 500 held against a cost of 500 counts as enough.
            if (bindMoney >= skillLevel.PayGold)
            {
                m_MoneyIconAndNum.transform.Find("NeedMoney").GetComponent<UILabel>().text = _0xColorCodes[7] + skillLevel.PayGold.ToString();
                mHaveEnoughSkillMoneyForTip = true;
            }
            else
            {
                m_MoneyIconAndNum.transform.Find("NeedMoney").GetComponent<UILabel>().text = _0xColorCodes[5] + skillLevel.PayGold.ToString();
                mHaveEnoughSkillMoneyForTip = false;

                // Stored as a negative shortfall: 300 held against 500 needed gives -200.
                lostMoney = bindMoney - skillLevel.PayGold;
            }
        }
    }
    /// <summary>
    /// Shortfall from the last unaffordable check; SetNeedMoneyState writes it only when money is
    /// short.
    /// </summary>
    long lostMoney = 0;
    //设置技能升级按钮是否可以点击 
    private void SetSkillLevelUpBtnState(int BaseLevel, Tab_SkillLevel skillLevel)
    {
        // Both money and player level must meet the row for mCanLevelUp to become true.
        long bindMoney = GetMoney(skillLevel.GoldType);
        if (bindMoney >= skillLevel.PayGold && BaseLevel >= skillLevel.LevelLimit)
        {
            mCanLevelUp = true;
        }
        else
        {
            mCanLevelUp = false;
        }
    }

    //设置技能等级界面上的爬
    private void SetSkillLevel(Tab_SkillEx skillEx, int mSkillLevel)
    {
        // Shows the base level plus the stone bonus, e.g. level 3 with bonus 2 reads 3+ followed
        // by entry 1's color tag and 2.
        if (ExSkillLevel.ContainsKey(skillEx.BaseId))
        {
            ((UILabel)m_SkillDesc.transform.Find("SkillLevel").GetComponent<UILabel>()).text = mSkillLevel + "+" + _0xColorCodes[1] + ExSkillLevel[skillEx.BaseId];
        }
        else
        {
            ((UILabel)m_SkillDesc.transform.Find("SkillLevel").GetComponent<UILabel>()).text = mSkillLevel.ToString();
        }
    }

    //显示技能状态（技能等级影响技能描述文本）
    private void ShowSkillStatus(int skillDataID)
    {
        string iconName = "";
        Tab_SkillEx simpleSkillData = Tab_SkillEx.Instance.GetDataById(skillDataID); //得到技能名称
        Tab_SkillBase skillBase = Tab_SkillBase.Instance.GetDataById(simpleSkillData.BaseId);
        int mSkillLevelNum = GetSkillLevel(skillDataID / 100 * 100);
        Tab_SkillLevel mLevelSkillData = Tab_SkillLevel.Instance.GetDataById(skillBase.LevelUpID + mSkillLevelNum); // 得到技能等级属性 
        m_SkillDesc.transform.Find("DescLabel").GetComponent<UILabel>().text = simpleSkillData.SkillType;
        // The stone bonus joins the level passed to GetSkillHurt, so the effect text includes it.
        int ExSkilllv = 0;
        if (ExSkillLevel.ContainsKey(simpleSkillData.BaseId))
            ExSkilllv = ExSkillLevel[simpleSkillData.BaseId];
        // Unlearned skills show a fixed current text and the level-1 effect as next; the maximum
        // shows a fixed next text; other levels show level and level + 1. With no level row and a
        // level above 0, both labels keep their old text.
        if (mSkillLevelNum == 0)
        {
            m_SkillDesc.transform.Find("NowStatus").GetComponent<UILabel>().text = iconName + StrDictionary.GetClientDictionaryString("#{1663047}");
            m_SkillDesc.transform.Find("NextStatus").GetComponent<UILabel>().text = iconName + string.Format(simpleSkillData.SkillDesc.ToString(), GetSkillHurt(simpleSkillData.SkillReplaceID, mSkillLevelNum + ExSkilllv + 1, 0));
        }
        else if (mLevelSkillData != null && mLevelSkillData.NextLevel == -1)
        {
            m_SkillDesc.transform.Find("NowStatus").GetComponent<UILabel>().text = iconName + string.Format(simpleSkillData.SkillDesc.ToString(), GetSkillHurt(simpleSkillData.SkillReplaceID, mSkillLevelNum + ExSkilllv, 0));
            m_SkillDesc.transform.Find("NextStatus").GetComponent<UILabel>().text = iconName + "[8b450f]" + StrDictionary.GetClientDictionaryString("#{1672066}");
        }
        else if (mLevelSkillData != null && mLevelSkillData.NextLevel != -1)
        {
            m_SkillDesc.transform.Find("NowStatus").GetComponent<UILabel>().text = iconName + string.Format(simpleSkillData.SkillDesc.ToString(), GetSkillHurt(simpleSkillData.SkillReplaceID, mSkillLevelNum + ExSkilllv, 0));
            m_SkillDesc.transform.Find("NextStatus").GetComponent<UILabel>().text = iconName + string.Format(simpleSkillData.SkillDesc.ToString(), GetSkillHurt(simpleSkillData.SkillReplaceID, mSkillLevelNum + ExSkilllv + 1, 0));
        }
    }

    //获取技能的等级
    private int GetSkillLevel(int skillid)
    {
        int level = 0;

        // Linear search for the exact ID; returns 0 when the ID is not learned or is negative,
        // which callers read as unlearned.
        for (uint i = 0; i < GameManager.gameManager.PlayerDataPool.OwnSkillInfo.Length; i++)
        {
            if (GameManager.gameManager.PlayerDataPool.OwnSkillInfo[i].SkillId >= 0 && 
                GameManager.gameManager.PlayerDataPool.OwnSkillInfo[i].SkillId == skillid)
            {
                level = GameManager.gameManager.PlayerDataPool.OwnSkillInfo[i].SkillLevel;
                break;
            }
        }

        return level;
    }

    //获取技能书的数量
    private int GetBookNum(int needItemID)
    {
        List<CItem> booklist = GameManager.gameManager.PlayerDataPool.BackPack.GetList();//背包中所有的物品当到集合中
        int bookNum = 0;
        // Sums every stack with the ID: stacks of 3 and 5 give 8.
        for (int i = 0; i < booklist.Count; ++i)
        {
            if (booklist[i].ItemId == needItemID)
            {
                bookNum = bookNum + booklist[i].ItemCount;
            }
        }
        return bookNum;
    }

    //获取绑银的数量
    private long GetMoney(int goldType)
    {
        long moneyNum = 0;

        // Currency types 0, 1 and 2 map to three balances; any other type returns 0.
        if (goldType == 0)
        {
            moneyNum = GameManager.gameManager.PlayerDataPool.m_Money.GetMoney_Money();  //钱
        }
        else if (goldType == 1)
        {
            moneyNum = GameManager.gameManager.PlayerDataPool.m_Money.GetMoney_YuanBao(); //元宝
        }
        else if (goldType == 2)
        {
            moneyNum = GameManager.gameManager.PlayerDataPool.m_Money.GetMoney_BindMoney();   //绑银
        }

        return moneyNum;
    }

    //获取各种金钱的图标
    private string GetMoneyIcon(int moneyType)
    {
        string iconName = null;

        // Same type numbering as GetMoney; unknown types return null.
        if (moneyType == 0)
        {
            iconName = "gold_001";
        }
        else if (moneyType == 1)
        {
            iconName = "gold_003";
        }
        else if (moneyType == 2)
        {
            iconName = "gold_002";
        }

        return iconName;
    }


    //设置神通激活按钮
    private void SetShenTongActiveBtn(int skillDataID)
    {
		// Label 1729 for a worn ShenTong, 1730 otherwise; SetSelectSTStatusAndBtnClose also resets
		// it to 1730.
		if (m_OwnUsedSkills.Contains(skillDataID))
		{
			m_ToActiveBtn.transform.Find("Label").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1729}");
		}
		else
		{
			m_ToActiveBtn.transform.Find("Label").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1730}");
		}
    }

    //根据属性判断神通显示
    private void SetShenTongUpgradeState(Tab_SkillLevel skillLevelShentong)
    {
        int baseLevel = GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.Level;
        int bookNum = GetBookNum(skillLevelShentong.ItemID);
        // These writes share mHaveFullLevel and isLittleToUserLevelFortip with the skill detail
        // path, so whichever path ran last decides what UpgradeSkillButtonDidClick sees.
        // mHaveFullLevel is set at the maximum but not cleared here.
        if (skillLevelShentong.NextLevel == -1)
        {
            m_STNeedItem.gameObject.SetActive(false);
            mHaveFullLevel = true;
        }
        else
        {
            if (bookNum >= skillLevelShentong.PayItem)
            {
                haveEnoughSTItemForTip = true;
            }
            else
            {
                haveEnoughSTItemForTip = false;
            }
            if (baseLevel >= skillLevelShentong.LevelLimit)
            {
                isLittleToUserLevelFortip = true;
            }
            else
            {
                isLittleToUserLevelFortip = false;
            }
        }
    }

    //按质判定神通
    private void SetShenTongNeedItem(Tab_SkillLevel skillLevelShentong)
    {
        // Reads mHaveFullLevel and haveEnoughSTItemForTip, so SetShenTongUpgradeState must run
        // first; at full level nothing is drawn.
        if (mHaveFullLevel) return;
        Tab_CommonItem commonItem = Tab_CommonItem.Instance.GetDataById(skillLevelShentong.ItemID);
        int bookNum = GetBookNum(skillLevelShentong.ItemID);
        m_STNeedItem.gameObject.SetActive(true);
        m_STNeedItem.transform.Find("Sprite").GetComponent<UISprite>().spriteName = commonItem.Icon;
        // Quality 1 to 6 gives a border sprite name; other values give an empty name.
        m_STNeedItem.transform.Find("Quality").GetComponent<UISprite>().spriteName = GetItemQualityContent(commonItem.Quality);
        // The count shows held over needed, e.g. 3/5, with entry 5's color when short.
        if (haveEnoughSTItemForTip)
        {
            (m_STNeedItem.transform.Find("Label").GetComponent<UILabel>()).text = _0xColorCodes[7] + bookNum.ToString() + "/" + skillLevelShentong.PayItem.ToString();
        }
        else
        {
            (m_STNeedItem.transform.Find("Label").GetComponent<UILabel>()).text = _0xColorCodes[5] + bookNum.ToString() + "/" + skillLevelShentong.PayItem.ToString();
        }
        m_STNeedItem.transform.Find("Name").GetComponent<UILabel>().text = commonItem.Name;
    }

    //神通升级按钮
    private void SetShenTongUpBtn()
    {
        // All three must hold: enough items, level met, and not at the maximum.
        if (haveEnoughSTItemForTip && isLittleToUserLevelFortip && !mHaveFullLevel)
        {
            mCanUpShenTongLevel = true;
        }
        else
        {
            mCanUpShenTongLevel = false;
        }
    }

    //获取道具的品质描述
    public string GetItemQualityContent(int nQuality)
    {
        string content = string.Empty;

        // Only qualities 1 to 6 give a border sprite, e.g. 3 gives common_border_3; anything else
        // returns an empty string.
        if (nQuality > 0
            && nQuality < 7)
        {
            content = "common_border_" + nQuality;
        }

        return content;
    }

    //设置神通状态为空 
    private void SetSelectSTStatusAndBtnClose()
    {
        // Blanks the ShenTong description, hides its requirement and item, and turns off its
        // upgrade flag.
        m_ShenTongDesc.transform.Find("LevelUpReq").gameObject.SetActive(false);
        m_ShenTongDesc.transform.Find("SkillLevel").gameObject.SetActive(false);
        m_STNowStatus.GetComponent<UILabel>().text = null;
        m_STNowStatus.transform.Find("Label").GetComponent<UILabel>().text = null;
        m_STNextStatus.GetComponent<UILabel>().text = null;
        m_STNextStatus.transform.Find("Label").GetComponent<UILabel>().text = null;
        m_STNeedItem.gameObject.SetActive(false);
        m_ToActiveBtn.transform.Find("Label").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1730}");
        m_ShenTongDesc.transform.Find("STName").GetComponent<UILabel>().text = null;
        m_ShenTongDesc.transform.Find("STDesc").GetComponent<UILabel>().text = null;
        mCanUpShenTongLevel = false;
    }

    //获取技能的伤害（带技能等级相关）
    private int GetSkillHurt(int skillid, int skilllevel, int shentonglevel)
    {
        Tab_SkillCalculate mTab_SkillCalculate = Tab_SkillCalculate.Instance.GetDataById(skillid);

        // Base value plus per-level growth: base 100, 20 per skill level, level 3 and ShenTong
        // level 0 give 160. Callers in this panel pass 0 for the ShenTong level.
        return mTab_SkillCalculate.BaseValue + (skilllevel * mTab_SkillCalculate.SkillLevelValue) + (shentonglevel * mTab_SkillCalculate.TheurgyLevelValue);
    }

    //升级按钮回调
    public void UpgradeSkillButtonDidClick(GameObject vObj)
    {
        // Checks run in order and only the first failure is reported: no selection, full level,
        // level requirement, then money.
        if (m_ClickSkillID == 0)
        {
            CEventManager.Instance.FireEvent<string>(EEventType.ShowFlowTips, StrDictionary.GetClientDictionaryString("#{1711}"));
            return;
        }
        if (mHaveFullLevel)
        {
            CEventManager.Instance.FireEvent<string>(EEventType.ShowFlowTips, StrDictionary.GetClientDictionaryString("#{1717}"));
            return;
        }
        else if (isLittleToUserLevelFortip == false)
        {
            CEventManager.Instance.FireEvent<string>(EEventType.ShowFlowTips, StrDictionary.GetClientDictionaryString("#{1714}"));
            return;
        }
        else if (mHaveEnoughSkillMoneyForTip == false)
        {
            // A short balance opens the buy box along with the tip; its callback
            // SetBuyBoxPanelEvent does nothing, so no request is sent from here after a purchase.
            UIManager.ShowUI(UIInfo.BuyBox, SetBuyBoxPanelEvent);
            CEventManager.Instance.FireEvent<string>(EEventType.ShowFlowTips, StrDictionary.GetClientDictionaryString("#{3104}"));
            return;
        }
        // The panel does not change its level display on send; it waits for
        // ShowUpSkillLevelResult, while the button effect plays at once.
        Shark.GC_DispatchEventList.CG_UpgradeSkillLevel_Ask skillUpdateRequest = new Shark.GC_DispatchEventList.CG_UpgradeSkillLevel_Ask();
        skillUpdateRequest.SkillId = m_ClickSkillID;
        NetworkSystem.Instance.SendMessage(skillUpdateRequest);
        mSkillBtnEffectPoint = m_SkillUpBtn;
        SetBtnUpEffect();
    }

    private void SetBuyBoxPanelEvent(bool bSucc, object param)
    {

    }

    //类型按钮绑钱相关回调
    public void OnclickMoneyTypeButton(int mType, int baseMoneyType)
    {
		// Sends the same request as UpgradeSkillButtonDidClick for m_ClickSkillID, but without its
		// selection, level or money checks.
		Shark.GC_DispatchEventList.CG_UpgradeSkillLevel_Ask skillUpdateRequest = new Shark.GC_DispatchEventList.CG_UpgradeSkillLevel_Ask();
		skillUpdateRequest.SkillId = m_ClickSkillID;
		NetworkSystem.Instance.SendMessage(skillUpdateRequest);
    }

    //更新技能客户端显示
    void ShowUpSkillLevelResult(int skillid)
    {
        // Handler for ShowUpSkillLevelResult: the effect goes to mSkillEffectPoint and the level
        // label to m_LastClickedSkillItem, both the selected item, then ShowSkillDetail recomputes
        // the upgrade flags for the new level.
        GameManager.gameManager.SoundManager.PlaySoundEffect(21003);
        SetSkillEffect();
        SetSkillIconLevel(skillid);
        ShowSkillDetail(skillid);
        ShowSkillStatus(skillid);
        m_SkillBtn.transform.Find("Tip").gameObject.SetActive(GameManager.gameManager.PlayerDataPool.SkillRedPointManager.SkillBtnHaveRedPoint(skillid));
        ShowSkillItemListRedPoint();
    }

    //显示技能等级
    private void SetSkillIconLevel(int skillId)
    {
        // Uses the exact ID passed in and writes to the selected item, so it assumes the upgraded
        // skill is the one selected.
        int skillLevelNum = GetSkillLevel(skillId);
        m_LastClickedSkillItem.transform.Find("Level").GetComponent<UILabel>().text = skillLevelNum.ToString() + StrDictionary.GetClientDictionaryString("#{1669144}");
    }

    // Close
    void Close()
    {
        // After closing, the main panel state event fires with false, and any open dialogue window
        // is moved back to the origin and told the end dialogue panel opened.
        UIManager.CloseUI(UIInfo.PlayerInfoForSkillLevelUp, true);
        CEventManager.Instance.FireEvent<bool>(EEventType.SetMainPanelState, false);
        if (UIManager.GetUIByUIInfo(UIInfo.DialogueWindow) != null)
        {
            UIManager.GetUIByUIInfo(UIInfo.DialogueWindow).transform.localPosition = Vector3.zero;
            CEventManager.Instance.FireEvent(EEventType.OpenEndDialogPanelSuccess);
        }
    }

    //获取数字的byte位表示的值
    private int GetByteValue(int i, int value)
    {
        // Inverse of GetByteOfSkillSymbol: places value at decimal position i, e.g. i = 2 and
        // value 3 give 300; an index outside 0 to 4 gives 0.
        int num = 0;

        switch (i)
        {
            case 0:
                num = value; break;
            case 1:
                num = value * 10; break;
            case 2:
                num = value * 100; break;
            case 3:
                num = value * 1000; break;
            case 4:
                num = value * 10000; break;
            default:
                num = 0;
                break;
        }

        return num;
    }

    public void CloseBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22002);
        Close();
    }

    public void HelpTipsBtnOnClick(GameObject vObj)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        // The help text stores line breaks as a literal backslash-n, replaced here with real
        // newlines.
        HelpTipsUI.OpenWaitBox(StrDictionary.GetClientDictionaryString("#{1700}").Replace("\\n", "\n"), StrDictionary.GetClientDictionaryString("#{1703}"), NGUIText.Alignment.Left);
    }


    //技能强化，神通进阶成功的特效，播放强化技能，神通进阶+1的动画
    private void  SetSkillEffect()
    {
        // Plays the skill upgrade effect on the EffectPos child of the item that was selected when
        // the result arrived.
        GameObject mEffectPos = mSkillEffectPoint.transform.Find("EffectPos").gameObject;
        if (mEffectPos != null)
        {
            EffectManager.Instance.CreateEffect("UIEffect/BG_UI_jinengqianghua", mEffectPos, 0, "BG_UI_SkillForge", 1000);
        }
    }

    private void SetShenTongEffect()
    {
        // Same pattern for the ShenTong level-up effect, anchored on mShenTongEffectPoint.
        GameObject mEffectPos = mShenTongEffectPoint.transform.Find("EffectPos").gameObject;
        if (mEffectPos != null)
        {
            EffectManager.Instance.CreateEffect("UIEffect/BG_UI_ShenTongLevelUp", mEffectPos, 0, "BG_UI_ShenTongLevelUp", 1000);
        }
    }

    private void SetBtnUpEffect()
    {
        // mSkillBtnEffectPoint is set to the upgrade button just before this call in
        // UpgradeSkillButtonDidClick.
        GameObject mEffectPos = mSkillBtnEffectPoint.transform.Find("EffectPos").gameObject;
        if (mEffectPos != null)
        {
            EffectManager.Instance.CreateEffect("UIEffect/BG_UI_jinengshengji_anniu", mEffectPos, 0, "BG_UI_SkillBtn", 1000);
        }
    }
}
