/*
 * Drives a skill panel in which each listed skill has three variant slots ("ShenTong") that can be
 * learned, upgraded and equipped in place of the skill. Skill ids are grouped by arithmetic: id /
 * 100 names a skill's group, id / 10 * 10 or id / 100 * 100 gives its base skill, and base + 1 to
 * base + 3 are its variants, so the code moves between them without table lookups. Clicking a
 * skill item loads its three variant icons and the details of the equipped or first variant.
 * Clicking a variant icon fills its level, effect text, cooldown, required item and upgrade flags.
 * Upgrade and equip requests go to the server, and the AddSkill event reply refreshes the display.
 * The current selection is also stored as a cached UI number, which Start decodes to reselect the
 * same skill and variant.
 */
using Games.Item;
using System;
using System.Collections.Generic;
using System.Linq;
using Shark;
using Games.LogicObj;
using UnityEngine;
using Games.GlobeDefine;

public class ShenTongLevelUpLogic : ComponentBase
{
    /// <summary>
    /// Set to false by the first OnClickSkillItem call, so the automatic selection made from Start
    /// plays no click sound while later clicks do.
    /// </summary>
    private bool IsFirst = true;

    /// <summary>
    /// Display state of a skill's variant slot in the skill list, worked out by GetShenTongState:
    /// Invalid when no variant is learned, CanUsed when one is learned but the base skill is still
    /// equipped, BeUsed when a variant is equipped in the base skill's place.
    /// </summary>
    private enum ShenTongState
    {
        Invalid = -1,
        CanUsed = 0,
        BeUsed,
    }
    /// <summary>
    /// Holds one id per skill group, filled by GetUsedSkillsList: the equipped variant of that
    /// group, or the base skill when none is equipped. Equip actions keep one entry per group by
    /// replacing or swapping entries.
    /// </summary>
    protected List<int> m_OwnUsedSkills = new List<int>();

    /// <summary>
    /// Ids of the skills and variants the player owns, with negative ids skipped; a variant counts
    /// as learned when its id is here.
    /// </summary>
    private List<int> m_OwnLearnSkills = new List<int>();

    private Dictionary<int, int> ExSkillLevel = new Dictionary<int, int>();

    /// <summary>
    /// Hundreds part of the cached UI number, 100 * (group digit + 1); for skill 10300 the digit is
    /// 3, so this becomes 400.
    /// </summary>
    private int mBtnSkillListSymbolNum;
    /// <summary>
    /// Ones part of the cached UI number, the selected variant's position 1 to 3; it is 0 when the
    /// clicked icon carried no id.
    /// </summary>
    private int mBtnSTIconSymbolNum;

    /// <summary>
    /// Index 0 holds the atlas for the Invalid and CanUsed placeholders, and index 1 holds the
    /// atlas for equipped variant icons.
    /// </summary>
    public UIAtlas[] m_Atlas = new UIAtlas[2];
    public GameObject m_SkillList;
    public GameObject m_ShenTongDesc;
    public GameObject m_STNowStatus;
    public GameObject m_STNextStatus;
    public GameObject m_STNeedItem;
    public UIItemCtrl m_STNeedItemCtrl;
    public GameObject m_ToActiveBtn;
    public GameObject m_STUpBtn;
    public GameObject m_MaxLevel;
    public GameObject m_BtnRedPoint;
    private PlayerData.MONEY m_money;
    private int SkillUsedSymbolNum;

    private GameObject m_LastClickedSkillItem;
    /// <summary>
    /// Set by SetShenTongUpgradeState when the selected variant's level row has NextLevel -1.
    /// </summary>
    private bool mHaveFullLevel;
    /// <summary>
    /// True only when the items suffice, the level requirement is met and the variant is not at max
    /// level.
    /// </summary>
    private bool mCanUpShenTongLevel;
    /// <summary>
    /// True when the backpack holds at least PayItem of the level row's ItemID.
    /// </summary>
    private bool haveEnoughSTItemForTip;
    /// <summary>
    /// True when the player's level is at least the row's LevelLimit; UpgradeSTButtonDidClick
    /// refuses the upgrade while it is false.
    /// </summary>
    private bool isLittleToUserLevelFortip;
    private bool mHaveCacthClickedSTBtn;
    private OwnSkillData m_skillData;
    private bool m_buyPanelIsOpen = false;
    /// <summary>
    /// Base skill id of the selected skill item, parsed from that item's ID label.
    /// </summary>
    private int m_ClickSkillID;
    /// <summary>
    /// Variant shown in the detail area, parsed from the clicked icon's ShenTongIdTag; 0 means no
    /// variant is selected.
    /// </summary>
    private int m_ClickSTID;
    /// <summary>
    /// Variant equipped for the selected skill, as found by HaveUsedST; it is set to 0 when the
    /// base skill itself is the one equipped.
    /// </summary>
    private int m_ActiveSTID;

    /// <summary>
    /// NGUI color tags that are put in front of label text; only indices 1, 5 and 7 are read here.
    /// </summary>
    private string[] _0xColorCodes = {"[ededed]","[09ac20]","[05f0ff]","[9e18e1]","[e97500]","[960000]" ,"[ffffff]","[2c2f31]",};

    /// <summary>
    /// Red point flags for the skill list, one for each MenPaiSkills entry that is not -1, rebuilt
    /// by ShowSkillItemListRedPoint.
    /// </summary>
    private List<bool> skillRetPointList = new List<bool>();

    /// <summary>
    /// Icon that carries the worn (PeiDai) mark, so the mark can be moved off it when another
    /// variant is equipped.
    /// </summary>
    private GameObject LastClickedSTIconForActive;
    /// <summary>
    /// Icon whose hover sprite was last turned on; its hover is cleared when another icon is
    /// clicked.
    /// </summary>
    private GameObject LastClickedSTIconForShow;
    /// <summary>
    /// Icon most recently clicked; equip actions switch its ShaderIcon and PeiDai children.
    /// </summary>
    private GameObject CurClickedSTIconForShow;
    private GameDefine_Globe.EPanelsCallType m_callType;
    /// <summary>
    /// Icon under which SetShenTongEffect plays the level-up effect when the server confirms an
    /// upgrade.
    /// </summary>
    private GameObject mShenTongEffectPoint;
    /// <summary>
    /// Upgrade button under which SetBtnUpEffect plays its effect right after the request is sent.
    /// </summary>
    private GameObject mSkillBtnEffectPoint;
    public GameObject LevelUpEffect;
    public GameObject m_SkillDetail;
    private int lostMoney;

    /// <summary>
    /// Handler for the SetPanelCallType event while the panel is shown; it stores the caller type.
    /// </summary>
    private void SetPanelCallType(GameDefine_Globe.EPanelsCallType type)
    {
        this.m_callType = type;
    }

    /// <summary>
    /// Binds the serialized objects by fixed position in the attribute list, so the prefab's list
    /// order must match indices 0 to 12. It then hooks the three variant icons and the help,
    /// change-panel and upgrade buttons, and loads both skill lists. Next it runs Start directly
    /// and the per-display setup at once through HandleOnEnable. Finally it listens for the
    /// panel-level events that repeat that setup or tear it down.
    /// </summary>
    public override void Awake()
    {
		this.m_callType = GameDefine_Globe.EPanelsCallType.NULL;
        ExSkillLevel = GameManager.gameManager.EquipSetStoneManager.SkillAddDict;
        List<GameObject> objLst = GetAttrList().m_lstGameObj;

        m_SkillList = objLst[0];
        m_ShenTongDesc = objLst[1];
        m_STNowStatus = objLst[2];
        m_STNextStatus = objLst[3];
        m_STNeedItem = objLst[4];
        m_STNeedItemCtrl = this.CheckAndAddComp<UIItemCtrl>(objLst[5], true, null);
        m_ToActiveBtn = objLst[6];
        m_STUpBtn = objLst[7];
        m_MaxLevel = objLst[8];
        m_BtnRedPoint = objLst[9];
        m_Atlas[0] = objLst[10].GetComponent<UIAtlas>();
        m_Atlas[1] = objLst[11].GetComponent<UIAtlas>();
        m_SkillDetail = objLst[12];

        UIEventListener.Get(m_ShenTongDesc.transform.Find("ShenTong Item_0").gameObject).onClick = OnClickSTIcon;
        UIEventListener.Get(m_ShenTongDesc.transform.Find("ShenTong Item_1").gameObject).onClick = OnClickSTIcon;
        UIEventListener.Get(m_ShenTongDesc.transform.Find("ShenTong Item_2").gameObject).onClick = OnClickSTIcon;
        UIEventListener.Get(m_SkillDetail.transform.Find("HelpBtn").gameObject).onClick = HelpTipsBtnOnClick;
        UIEventListener.Get(m_ShenTongDesc.transform.Find("ToActiveBtn (1)").gameObject).onClick = OnClickGoToChangeShenTongPanel;
        UIEventListener.Get(m_ShenTongDesc.transform.Find("ShenTongUpBtn").gameObject).onClick = UpgradeSTButtonDidClick;

        // Start reaches both lists through OnClickSkillItem and HaveUsedST, so they are filled
        // first.
        GetLearnedSkillList();
        GetUsedSkillsList();
        // Called directly, so the first selection happens here, before HandleOnEnable registers
        // the AddSkill and item events.
        Start();

        // The panel's own root name is passed in, so the name check inside passes.
        HandleOnEnable(this.rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.TopPanelElementIsOperate, HandleOnEnable); //HandleOnEnable
        CEventManager.Instance.RegisterEvent<string>(EEventType.BottonPanelElementUnOperate, HandleOnDisable); //HandleOnDisable
    }

    /// <summary>
    /// Reacts only when the event names this panel's root object. It then registers the events that
    /// matter while the panel is shown, and reloads both skill lists and the variant icons from
    /// current player data.
    /// </summary>
    public void HandleOnEnable(string vStr)
    {
        if (!IsEqualObjName(vStr))
        {
            return;
        }
        // AddSkill carries the upgraded variant id to ShowUpShenTongLevelResult, and backpack
        // changes refresh the required item count.
        CEventManager.Instance.RegisterEvent<int>(EEventType.AddSkill, new MyEventHandler<int>(ShowUpShenTongLevelResult));
        CEventManager.Instance.RegisterEvent(EEventType.ItemOfPlayerPackChanged, new MyEventHandler(UpdateItem));
        CEventManager.Instance.RegisterEvent<GameDefine_Globe.EPanelsCallType>(EEventType.SetPanelCallType, SetPanelCallType);
        GetLearnedSkillList();
        GetUsedSkillsList();
        RefreshAllShenTongIcon();
    }

    void Start()
    {
        ShowSkillList();
        ShowSkillItemListRedPoint();
        // Only the last three digits are used: the hundreds digit picks the skill item and the
        // ones digit picks the variant. Example: a cache of 1402 gives 402, skill number 4 and
        // variant 2, so child 2 of the skill list and icon ShenTong Item_1 are selected.
        int CacheUIInfo = UIManager.GetCacheUIInfo() % 1000;
        if (CacheUIInfo > 0)
        {
            int SkillItemSymbolNum = CacheUIInfo / 100;
            mHaveCacthClickedSTBtn = true;
            // Number 6 comes from group digit 5 (100 * (5 + 1)); mapping it to 5 gives child 3,
            // the same 5-to-4 folding used elsewhere.
            if (SkillItemSymbolNum == 6)
            {
                SkillItemSymbolNum = 5;
            }
            // Number n maps to child n - 2, so a cached 2 selects the first child.
            OnClickSkillItem(m_SkillList.transform.GetChild(SkillItemSymbolNum - 2).gameObject);
            // A ones digit of 0 means no variant was recorded, so the default variant chosen by
            // OnClickSkillItem stays selected.
            if ((CacheUIInfo % 10) != 0)
            {
                GameObject STIconSymbolNumObj = m_ShenTongDesc.transform.Find("ShenTong Item_" + (CacheUIInfo % 10 - 1)).gameObject;
                OnClickSTIcon(STIconSymbolNumObj);
            }
        }
        else
        {
            // Without a cached selection, the first skill item is selected.
            OnClickSkillItem(m_SkillList.transform.GetChild(0).gameObject);
        }
    }

    /// <summary>
    /// Undoes the per-display registrations through HandleOnDisable, then drops the two panel-level
    /// listeners added in Awake.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(this.rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.TopPanelElementIsOperate, HandleOnEnable); //HandleOnEnable
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.BottonPanelElementUnOperate, HandleOnDisable); //HandleOnDisable
    }

    /// <summary>
    /// Name-filtered counterpart of HandleOnEnable; it removes the three per-display handlers so a
    /// hidden panel stops reacting to upgrades, item changes and call-type events.
    /// </summary>
    public void HandleOnDisable(string vStr)
    {
        if (!IsEqualObjName(vStr))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.AddSkill, new MyEventHandler<int>(ShowUpShenTongLevelResult));
        CEventManager.Instance.UnRegisterEvent(EEventType.ItemOfPlayerPackChanged, new MyEventHandler(UpdateItem));
        CEventManager.Instance.UnRegisterEvent<GameDefine_Globe.EPanelsCallType>(EEventType.SetPanelCallType, SetPanelCallType);
        GameDefine_Globe.EPanelsCallType type = this.m_callType;
    }

    /// <summary>
    /// Rebuilds m_OwnLearnSkills from the player's skill slots, skipping negative ids.
    /// </summary>
    private void GetLearnedSkillList()
    {
        m_OwnLearnSkills.Clear();

        for (int i = 0; i < GameManager.gameManager.PlayerDataPool.OwnSkillInfo.Length; i++)
        {
            if (GameManager.gameManager.PlayerDataPool.OwnSkillInfo[i].SkillId >= 0)
            {
                m_OwnLearnSkills.Add(GameManager.gameManager.PlayerDataPool.OwnSkillInfo[i].SkillId);
            }
        }
    }

    /// <summary>
    /// Returns the stored preference value for the current SelectRoleNum; any value other than the
    /// four listed cases yields 0.
    /// </summary>
    private int GetUsedSkillValueSymbolByMenPai()
    {
        int UsedSkillValueSymbol = 0;
        switch (GameManager.gameManager.SelectRoleNum)
        {
            case (int)GameDefine_Globe.MENPAIINFO.JL_MENPAI:
                UsedSkillValueSymbol = PlayerPreferenceData.UsedSkillValueSymbolJL;
                break;
            case (int)GameDefine_Globe.MENPAIINFO.LX_MENPAI:
                UsedSkillValueSymbol = PlayerPreferenceData.UsedSkillValueSymbolLX;
                break;
            case (int)GameDefine_Globe.MENPAIINFO.QM_MENPAI:
                UsedSkillValueSymbol = PlayerPreferenceData.UsedSkillValueSymbolQM;
                break;
            case (int)GameDefine_Globe.MENPAIINFO.QL_MENPAI:
                UsedSkillValueSymbol = PlayerPreferenceData.UsedSkillValueSymbolQL;
                break;
            default:
                break;
        }

        return UsedSkillValueSymbol;
    }

    /// <summary>
    /// For each of the first five MenPaiSkills entries, adds the variant from GetShenTongList that
    /// shares its id / 100 group, or the base skill itself when none does. Example: base 10300 with
    /// 10302 in the list adds 10302, and with no match it adds 10300. When the loop completes, the
    /// list has five entries, one per group.
    /// </summary>
    private void GetUsedSkillsList()
    {
        Tab_OccupationBase newPlayerOccupaiton = DataInstance<Tab_OccupationBase>.Instance.GetDataById(Singleton<ObjManager>.GetInstance().MainPlayer.MenPai);

        m_OwnUsedSkills.Clear();

        for (int i = 0; i < 5; i++)
        {
            // The list is fetched again on every pass, and entries of -1 never match.
            List<int> ShenTongList = GameManager.gameManager.PlayerDataPool.GetShenTongList();
            bool HaveShenTong = true;
            for (int j = 0; j < ShenTongList.Count; j++)
            {
                if ((ShenTongList[j] / 100 == GameManager.gameManager.PlayerDataPool.MenPaiSkills[i] / 100) && ShenTongList[j] != -1)
                {
                    HaveShenTong = false;
                    m_OwnUsedSkills.Add(ShenTongList[j]);
                    break;
                }
            }

            if (HaveShenTong)
            {
                m_OwnUsedSkills.Add(GameManager.gameManager.PlayerDataPool.MenPaiSkills[i]);
            }
        }
    }

    /// <summary>
    /// Entry i goes to the child named skill_(i + 1), and the first and last entries are skipped
    /// along with any -1, so the first listed skill lands on skill_2.
    /// </summary>
    private void ShowSkillList()
    {
        Tab_OccupationBase newPlayerOccupaiton = DataInstance<Tab_OccupationBase>.Instance.GetDataById(Singleton<ObjManager>.GetInstance().MainPlayer.MenPai);
        if (newPlayerOccupaiton == null)
        {
            return;
        }
        for (int i = 1; i < GameManager.gameManager.PlayerDataPool.MenPaiSkills.Count - 1; i++)
        {
            if (GameManager.gameManager.PlayerDataPool.MenPaiSkills[i] != -1)
            {
                AddSkillListItem(GameManager.gameManager.PlayerDataPool.MenPaiSkills[i], i + 1);
            }
        }
    }
    /// <summary>
    /// Returns true when skill slot i is open. Slot 2 is open, slots 3 to 5 depend on function-open
    /// bits, lower slots are open and higher ones are closed. AddSkillListItem shows the lock when
    /// this is false.
    /// </summary>
    private bool HaveLockIcon(int i)
    {
        byte[] charactarFunc = GameManager.gameManager.PlayerDataPool.FunctionOpen;
        bool havaAccFun = false;
        switch (i)
        {
            case 2:
                havaAccFun = true;
                break;
            case 3:
                havaAccFun = (BitOperator.GetBitFlag(charactarFunc, 42));
                break;
            case 4:
                havaAccFun = (BitOperator.GetBitFlag(charactarFunc, 43));
                break;
            case 5:
                havaAccFun = (BitOperator.GetBitFlag(charactarFunc, 64));
                break;
            default:
                havaAccFun = i < 2;
                break;
        }
        return havaAccFun;
    }

    /// <summary>
    /// Writes one skill list entry and returns before touching the UI when no child has the name
    /// skill_i. The skill id is stored as text in the ID label, which OnClickSkillItem later
    /// parses.
    /// </summary>
    private void AddSkillListItem(int skillId, int i)
    {
        Tab_SkillEx CurSkillItem = DataInstance<Tab_SkillEx>.Instance.GetDataById(skillId);

        Tab_SkillBase CurSKillBaseItem = DataInstance<Tab_SkillBase>.Instance.GetDataById(CurSkillItem.BaseId);

        if (m_SkillList.transform.Find("skill_" + i) == null)
        {
            return;
        }

        GameObject SkillItemObj = m_SkillList.transform.Find("skill_" + i).gameObject;
        SkillItemObj.transform.Find("SkillIcon").GetComponent<UISprite>().spriteName = CurSKillBaseItem.Icon;
        SkillItemObj.transform.Find("LockIcon").gameObject.SetActive(!HaveLockIcon(i));
        SkillItemObj.transform.Find("ID").GetComponent<UILabel>().text = skillId.ToString();
        SkillItemObj.transform.Find("Name").GetComponent<UILabel>().text = CurSkillItem.Name;

        UIEventListener.Get(SkillItemObj).onClick = OnClickSkillItem;
    }

    /// <summary>
    /// Recomputes each listed skill's variant state and redraws its variant icon, using the same
    /// index range as ShowSkillList.
    /// </summary>
    private void RefreshAllShenTongIcon()
    {
        Tab_OccupationBase newPlayerOccupaiton = DataInstance<Tab_OccupationBase>.Instance.GetDataById(Singleton<ObjManager>.GetInstance().MainPlayer.MenPai);
        if (newPlayerOccupaiton == null)
        {
            return;
        }

        for (int i = 1; i < GameManager.gameManager.PlayerDataPool.MenPaiSkills.Count - 1; i++)
        {
            if (GameManager.gameManager.PlayerDataPool.MenPaiSkills[i] != -1)
            {
                ShenTongState state = GetShenTongState(GameManager.gameManager.PlayerDataPool.MenPaiSkills[i]);
                SetShenTongIconByState(i, state, GameManager.gameManager.PlayerDataPool.MenPaiSkills[i]);
            }
        }
    }

    /// <summary>
    /// Does not equip anything itself; it asks another panel to open through the OpenShenTongPanel
    /// event.
    /// </summary>
    public void OnClickGoToChangeShenTongPanel(GameObject vObj)
    {
        CEventManager.Instance.FireEvent<GameObject>(EEventType.OpenShenTongPanel, null);
    }

    /// <summary>
    /// Called with a base skill id. If the base is still in m_OwnUsedSkills, no variant is
    /// equipped: the state is CanUsed when any of base + 1 to base + 3 is learned, and Invalid
    /// otherwise. If the base is absent, a variant has taken its place and the state is BeUsed.
    /// Example: 10300 in use and 10302 learned gives CanUsed.
    /// </summary>
    private ShenTongState GetShenTongState(int skillId)
    {
        ShenTongState state = ShenTongState.Invalid; // 默认未学习
        if (m_OwnUsedSkills.Contains(skillId))
        {
            for (int i = 0; i < 3; i++)
            {
                if (m_OwnLearnSkills.Contains(skillId + i + 1))
                {
                    state = ShenTongState.CanUsed;   // 可學會未學
                    break;
                }
            }
        }
        else
        {
            state = ShenTongState.BeUsed;        // 已學
        }
        return state;
    }

    /// <summary>
    /// i is a MenPaiSkills index or a group digit; 5 is folded to 4, and the target is the child
    /// skill_(i + 1).
    /// </summary>
    private void SetShenTongIconByState(int i, ShenTongState shenTongState, int skillId)
    {
        if (i == 5)
        {
            i = 4;
        }
        GameObject skillIconObj = m_SkillList.transform.Find("skill_" + (i + 1).ToString()).gameObject;
        string iconName = null;
        int nAtlasIndex = 0;
        UISprite skillSprite = skillIconObj.transform.Find("ShenTongIcon/Icon").GetComponent<UISprite>();
        switch (shenTongState)
        {
            case ShenTongState.Invalid:
                iconName = "new_jineng11";
                skillIconObj.transform.Find("ShenTongIcon/Name").GetComponent<UILabel>().text = "[FF0A0AFF]" + StrDictionary.GetClientDictionaryString("#{1669174}");
                nAtlasIndex = 0;
                break;
            case ShenTongState.CanUsed:
                iconName = "new_jineng08";
                skillIconObj.transform.Find("ShenTongIcon/Name").GetComponent<UILabel>().text = "[43596BFF]" + StrDictionary.GetClientDictionaryString("#{1669218}");
                nAtlasIndex = 0;
                break;
            case ShenTongState.BeUsed:
                // Shows the equipped variant's own icon and name; the name label is left unchanged
                // when the variant has no table row.
                iconName = GetUsedSTIconName(skillId);
                int shenTongId = GetSkillShentongId(skillId);

                Tab_SkillEx CurSkillItem = DataInstance<Tab_SkillEx>.Instance.GetDataById(shenTongId);
                if (CurSkillItem != null)
                {
                    skillIconObj.transform.Find("ShenTongIcon/Name").GetComponent<UILabel>().text = "[43596BFF]" + CurSkillItem.Name;
                }
                nAtlasIndex = 1;
                break;
            default:
                break;
        }
        UIManager.SetAtlas(skillSprite, m_Atlas[nAtlasIndex]);
        UIManager.SetSprite(skillSprite, iconName);
    }

    /// <summary>
    /// Sets the Tip marker of each skill list child from the red point manager. Flags are collected
    /// only for entries that are not -1, so the n-th flag goes to the n-th child with no gaps for
    /// skipped entries.
    /// </summary>
    private void ShowSkillItemListRedPoint()
    {
        Tab_OccupationBase newPlayerOccupaiton = DataInstance<Tab_OccupationBase>.Instance.GetDataById(Singleton<ObjManager>.GetInstance().MainPlayer.MenPai);

        if (newPlayerOccupaiton != null)
        {
            if (skillRetPointList.Count != 0)
            {
                skillRetPointList.Clear();
            }

            for (int i = 1; i < GameManager.gameManager.PlayerDataPool.MenPaiSkills.Count - 1; i++)
            {
                if (GameManager.gameManager.PlayerDataPool.MenPaiSkills[i] != -1)
                {
                    skillRetPointList.Add(GameManager.gameManager.PlayerDataPool.SkillRedPointManager.ShenTongPanelHaveRedPoint(GameManager.gameManager.PlayerDataPool.MenPaiSkills[i]));
                }
            }

            for (int i = 0; i < skillRetPointList.Count; i++)
            {
                m_SkillList.transform.GetChild(i).gameObject.transform.Find("Tip").gameObject.SetActive(skillRetPointList[i]);
            }
        }
    }

    /// <summary>
    /// Toggles the Tip marker of the three variant icons, building ids as LoadMagicalPowerIcons
    /// does, so 10300 checks 10301 to 10303.
    /// </summary>
    private void SetShenTongIconRedPoint(int skillId)
    {
        for (int i = 0; i < 3; i++)
        {
            int id = (skillId / 10) * 10 + i + 1;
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

    /// <summary>
    /// Handles a skill list click: a locked item only shows a tip, and a repeat click on the
    /// selected item does nothing. Otherwise the item is highlighted and its variants are loaded.
    /// m_LastClickedSkillItem is updated only at the end, because SetClickedSkillItemSelectState
    /// needs the previous item to remove its highlight.
    /// </summary>
    private void OnClickSkillItem(GameObject skillItem)
    {
        if (!IsFirst)
        {
            GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);
        }
        // Cleared before the lock check, so only the first call is silent, even when it hits a
        // locked item.
        IsFirst = false;
      
        int skillId = int.Parse(skillItem.transform.Find("ID").GetComponent<UILabel>().text);

        if (skillItem.transform.Find("LockIcon").gameObject.activeSelf)
        {
            CEventManager.Instance.FireEvent<string>(EEventType.OperateTip, StrDictionary.GetClientDictionaryString("#{1722}"));
            return;
        }

        if (skillItem == m_LastClickedSkillItem)
        {
            return;
        }
        // Example: 10300 gives 103 % 10 = 3, so 400 is stored for the cached UI number.
        mBtnSkillListSymbolNum = 100 * (skillId / 100 % 10 + 1);
        SetClickedSkillItemSelectState(skillItem);
        m_ClickSkillID = skillId;
        OnClickSkillShenTongBtn();

        m_LastClickedSkillItem = skillItem;
        mHaveCacthClickedSTBtn = false;
    }

    private void SetClickedSkillItemSelectState(GameObject skillItem)
    {
        if (m_LastClickedSkillItem != null)
        {
            m_LastClickedSkillItem.transform.Find("BgActive").gameObject.SetActive(false);
            m_LastClickedSkillItem.transform.Find("BgUnActive").gameObject.SetActive(true);
        }

        skillItem.transform.Find("BgActive").gameObject.SetActive(true);
        skillItem.transform.Find("BgUnActive").gameObject.SetActive(false);
    }

    /// <summary>
    /// Loads the three variant icons for m_ClickSkillID. If a variant is equipped, it is shown
    /// highlighted and marked as worn; if not, the first icon goes through the normal click path.
    /// HaveUsedST must run before m_ActiveSTID is read, because it sets that field.
    /// </summary>
    public void OnClickSkillShenTongBtn()
    {
        int skillId = m_ClickSkillID;
        LoadMagicalPowerIcons(skillId);
        int dataSymbol;
        if (HaveUsedST(skillId))
        {
            // Variants end in 1 to 3, so 10302 gives icon index 1.
            int shenTongIndex = m_ActiveSTID % 10 - 1;
            SetSTShaderIcon(shenTongIndex, false);
            SetSTHoverIcon(shenTongIndex, true);
            SetSTNameAndDesc(m_ActiveSTID);
            SetShenTongLevelLabel(GetSkillLevel(m_ActiveSTID));
            SetShenTongNeedUserLevel(m_ActiveSTID);
            SetShenTongStatusToActive(m_ActiveSTID);
            SetSTNeedItemAndBtn(m_ActiveSTID);
            // All three icon references point at the equipped icon, so a later click or equip
            // action moves the hover and worn marks off it.
            LastClickedSTIconForShow = m_ShenTongDesc.transform.Find("ShenTong Item_" + shenTongIndex).gameObject;
            CurClickedSTIconForShow = LastClickedSTIconForShow;
            LastClickedSTIconForActive = CurClickedSTIconForShow;

            mShenTongEffectPoint = m_ShenTongDesc.transform.Find("ShenTong Item_" + shenTongIndex).gameObject;
            mBtnSTIconSymbolNum = shenTongIndex + 1;
        }
        else
        {
            GameObject stIconObj = m_ShenTongDesc.transform.Find("ShenTong Item_" + 0).gameObject;
            OnClickSTIcon(stIconObj);
        }

        // Example: group digit 3 and variant 2 give 1000 + 400 + 2 = 1402. The number is stored
        // when a cached selection already exists or the cached hundreds differ from the current
        // skill's.
        dataSymbol = 1000 + mBtnSkillListSymbolNum + mBtnSTIconSymbolNum;
        if (UIManager.GetCacheUIInfo() % 1000 > 0 || (mBtnSkillListSymbolNum != ((UIManager.GetCacheUIInfo() / 100) * 100)))
        {
            UIManager.AddCacheUIInfo(dataSymbol);
        }

        SetShenTongIconRedPoint(skillId);
    }

    /// <summary>
    /// Returns the icon of the m_OwnUsedSkills entry in skillId's group, or null when the group has
    /// no entry.
    /// </summary>
    private string GetUsedSTIconName(int skillId)
    {
        string iconName = null;
        for (int i = 0; i < m_OwnUsedSkills.Count; i++)
        {
            if (m_OwnUsedSkills[i] / 100 == (skillId / 100))
            {
                iconName = DataInstance<Tab_SkillEx>.Instance.GetDataById(m_OwnUsedSkills[i]).Icon;
                break;
            }
        }
        return iconName;
    }

    /// <summary>
    /// Same group search as GetUsedSTIconName, returning the entry's id or -1.
    /// </summary>
    private int GetSkillShentongId(int nSKillId)
    {
        for (int i = 0; i < m_OwnUsedSkills.Count; i++)
        {
            if (m_OwnUsedSkills[i] / 100 == (nSKillId / 100))
            {
                return m_OwnUsedSkills[i];
            }
        }

        return -1;
    }

    /// <summary>
    /// True when skillId is learned and another id of its group is in m_OwnUsedSkills, meaning a
    /// variant is equipped; that id is then written to m_ClickSTID and m_ActiveSTID. When the base
    /// itself is in the list, both fields become 0. When the skill is not learned, they keep their
    /// old values.
    /// </summary>
    private bool HaveUsedST(int skillId)
    {
        bool HaveST = false;

        if (m_OwnLearnSkills.Contains(skillId))
        {
            if (!m_OwnUsedSkills.Contains(skillId))
            {
                for (int i = 0; i < m_OwnUsedSkills.Count; i++)
                {
                    if (m_OwnUsedSkills[i] / 100 == skillId / 100)
                    {
                        m_ClickSTID = m_OwnUsedSkills[i];
                        m_ActiveSTID = m_OwnUsedSkills[i];
                        HaveST = true;
                        break;
                    }
                }
            }
            else
            {
                m_ClickSTID = 0;
                m_ActiveSTID = 0;
            }
        }

        return HaveST;
    }

    /// <summary>
    /// Reads the level from the player's skill slots; it returns 0 when the id is not found, which
    /// the rest of the code treats as not learned.
    /// </summary>
    private int GetSkillLevel(int skillid)
    {
        int nSkillLevel = 0;
        for (int i = 0; i < GameManager.gameManager.PlayerDataPool.OwnSkillInfo.Length; i++)
        {
            if ((GameManager.gameManager.PlayerDataPool.OwnSkillInfo[i].SkillId >= 0) && GameManager.gameManager.PlayerDataPool.OwnSkillInfo[i].SkillId == skillid)
            {
                nSkillLevel = GameManager.gameManager.PlayerDataPool.OwnSkillInfo[i].SkillLevel;
                break;
            }
        }

        return nSkillLevel;
    }

    /// <summary>
    /// Totals the item across all backpack stacks; stacks of 3 and 2 give 5.
    /// </summary>
    private int GetBookNum(int needItemID)
    {
        List<CItem> backpackList = GameManager.gameManager.PlayerDataPool.BackPack.GetList();
        int nBookNum = 0;
        for (int i = 0; i < backpackList.Count; i++)
        {
            if (backpackList[i].ItemId == needItemID)
            {
                nBookNum += backpackList[i].ItemCount;
            }
        }

        return nBookNum;
    }

    /// <summary>
    /// For each of the three variants of skillid, fills the icon, name, level and lock, and sets
    /// the shaded look. It writes the variant id into ShenTongIdTag, where
    /// OnClickShenTongIconForShow reads it. A missing table row logs an error and stops the loop,
    /// leaving later icons as they were.
    /// </summary>
    public void LoadMagicalPowerIcons(int skillid)
    {
        int Userlevel = GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.Level;
        for (int i = 0; i < 3; i++)
        {
            // skillid / 10 * 10 drops the last digit, so 10300 gives 10301, 10302 and 10303.
            int CurLearnShenTongId = skillid / 10 * 10 + i + 1;
            int shentonglevel = GetSkillLevel(CurLearnShenTongId);

            Tab_SkillEx skillEx = DataInstance<Tab_SkillEx>.Instance.GetDataById(CurLearnShenTongId);
            if (skillEx == null)
            {
                Debug.LogError("have no find the skillex");
                return;
            }

            // Level rows are found by offset, TheurgyUpID plus the current level, so a TheurgyUpID
            // of 500 at level 2 reads row 502.
            Tab_SkillLevel shentonglevelUpgrade = DataInstance<Tab_SkillLevel>.Instance.GetDataById(skillEx.TheurgyUpID + shentonglevel);
            if (shentonglevelUpgrade == null)
            {
                Debug.LogError("have no find the skillLevel");
                return;
            }

            int NeedUserlevel = 0;
            if (shentonglevelUpgrade.NextLevel != -1)
            {
                NeedUserlevel = shentonglevelUpgrade.LevelLimit;
            }

            SetSTIcon(i, skillEx);
            // An unlearned variant (level 0) shows the lock.
            SetShenTongLockIcon(i, shentonglevel == 0);
            SetShenTongIconName(i, skillEx.Name);
            SetShenTongIconLevel(i, shentonglevel);
            // Every icon starts shaded; OnClickSkillShenTongBtn or an equip action removes the
            // shading from the worn one.
            SetSTShaderIcon(i, true);
            m_ShenTongDesc.transform.Find("ShenTong Item_" + i.ToString() + "/ShenTongIdTag").GetComponent<UILabel>().text = (skillid / 10 * 10 + i + 1).ToString();
        }
    }

    private void SetShenTongLockIcon(int i, bool needLock)
    {
        m_ShenTongDesc.transform.Find("ShenTong Item_" + i + "/Lock").gameObject.SetActive(needLock);
    }

    /// <summary>
    /// Compares the player's level with the LevelLimit of the variant's current level row and
    /// builds a colored requirement string. A row with NextLevel -1 (max level) produces nothing.
    /// </summary>
    private void SetShenTongNeedUserLevel(int shentongID)
    {
        int Userlevel = GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.Level;

        int shentonglevel = GetSkillLevel(shentongID);
        bool HaveGetTopLevel = false;
        Tab_SkillEx skillEx = DataInstance<Tab_SkillEx>.Instance.GetDataById(shentongID);
        if (skillEx == null)
        {
            Debug.LogError("have no find the skillex");
            return;
        }

        Tab_SkillLevel shentonglevelUpgrade = DataInstance<Tab_SkillLevel>.Instance.GetDataById(skillEx.TheurgyUpID + shentonglevel);
        if (shentonglevelUpgrade == null)
        {
            Debug.LogError("have no find the skillLevel");
            return;
        }

        if (shentonglevelUpgrade.NextLevel != -1)
        {
            HaveGetTopLevel = Userlevel >= shentonglevelUpgrade.LevelLimit;
        }

        if (shentonglevelUpgrade.NextLevel != -1)
        {
            if (HaveGetTopLevel)
            {
                string strColor = _0xColorCodes[1] + shentonglevelUpgrade.LevelLimit;  // 緑
                SetShenTongNeedUserLevelLabel(strColor);
            }
            else if (!HaveGetTopLevel)
            {
                string strColor = _0xColorCodes[5] + shentonglevelUpgrade.LevelLimit;  // 紅
                SetShenTongNeedUserLevelLabel(strColor);
            }
        }
    }

    private void SetShenTongNeedUserLevelLabel(string text)
    {
    }

    /// <summary>
    /// Writes the level to the detail area; level 0 shows the same dictionary text the skill list
    /// uses for the Invalid state.
    /// </summary>
    private void SetShenTongLevelLabel(int shentongLevel)
    {
        bool HaveSelectedShenTong = m_ShenTongDesc.transform.Find("SkillLevel").gameObject.activeSelf;
        string shenTongLevelStr;
        if (shentongLevel != 0)
        {
            shenTongLevelStr = shentongLevel.ToString();
        }
        else
        {
            shenTongLevelStr = StrDictionary.GetClientDictionaryString("#{1669174}");
        }
        m_ShenTongDesc.transform.Find("SkillLevel").GetComponent<UILabel>().text = shenTongLevelStr;
    }

    private void SetShenTongIconName(int i, string name)
    {
        m_ShenTongDesc.transform.Find("ShenTong Item_" + i + "/STName").GetComponent<UILabel>().text = name;
    }

    private void SetShenTongIconLevel(int i, int shentongLevel)
    {
        if (shentongLevel == 0)
        {
            m_ShenTongDesc.transform.Find("ShenTong Item_" + i + "/Level").GetComponent<UILabel>().text = "0";
        }
        else
        {
            m_ShenTongDesc.transform.Find("ShenTong Item_" + i + "/Level").GetComponent<UILabel>().text = shentongLevel.ToString();
        }
    }

    /// <summary>
    /// Also hides the hover sprite, so reloading the icons clears the previous selection highlight.
    /// </summary>
    private void SetSTIcon(int i, Tab_SkillEx skillEx)
    {
        m_ShenTongDesc.transform.Find("ShenTong Item_" + i + "/Icon").GetComponent<UISprite>().spriteName = skillEx.Icon;
        m_ShenTongDesc.transform.Find("ShenTong Item_" + i + "/SpriteHover").gameObject.SetActive(false);
    }

    /// <summary>
    /// ShaderIcon and PeiDai are kept opposite: one shows when the other is hidden.
    /// </summary>
    private void SetSTShaderIcon(int i, bool showShaderIcon)
    {
        m_ShenTongDesc.transform.Find("ShenTong Item_" + i + "/ShaderIcon").gameObject.SetActive(showShaderIcon);
        m_ShenTongDesc.transform.Find("ShenTong Item_" + i + "/PeiDai").gameObject.SetActive(!showShaderIcon);
    }

    private void SetSTHoverIcon(int i, bool showHoverIcon)
    {
        m_ShenTongDesc.transform.Find("ShenTong Item_" + i + "/SpriteHover").gameObject.SetActive(showHoverIcon);
    }

    /// <summary>
    /// Fills the current and next effect texts and the upgrade button. GetSkillHurt uses the base
    /// skill's level (id / 100 * 100, so 10302 reads 10300) and the variant's level. An unlearned
    /// variant shows its level 1 values and an empty next column. A max-level variant shows its
    /// values and a max text, and hides the button. Otherwise both levels are shown. Cooldown
    /// appears in whole seconds, so 2500 ms shows as 2s.
    /// </summary>
    private void SetShenTongStatusToActive(int skillDataID)
    {
        bool ShenTongIsFullLevel = false;
        string mMagicalDescPrefix = "";

        Tab_SkillEx SkillExRow = DataInstance<Tab_SkillEx>.Instance.GetDataById(skillDataID);
        int nCurSkillLevel = GetSkillLevel(skillDataID / 100 * 100);
        int shentongLevel = GetSkillLevel(skillDataID);
        Tab_SkillLevel shentonglevelUpgradeItem = DataInstance<Tab_SkillLevel>.Instance.GetDataById(SkillExRow.TheurgyUpID + shentongLevel);
        if (shentonglevelUpgradeItem == null)
        {
            return;
        }

        // NextLevel -1 marks the last level row.
        if (shentonglevelUpgradeItem.NextLevel == -1)
        {
            ShenTongIsFullLevel = true;
        }

        if (shentongLevel == 0)
        {
            m_STNextStatus.transform.Find("Label").GetComponent<UILabel>().text = null;
            m_STNextStatus.GetComponent<UILabel>().text = null;
            m_STNowStatus.transform.Find("Label").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1727}");
            // Level 0 describes the effect at level 1, the level that learning the variant would
            // give.
            m_STNowStatus.GetComponent<UILabel>().text = mMagicalDescPrefix + GetSkillHurt(SkillExRow, nCurSkillLevel, shentongLevel + 1);
            m_STUpBtn.transform.Find("Label").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1731}");
            m_STUpBtn.SetActive(true);
            m_MaxLevel.SetActive(false);
        }
        else
        {
            m_STNowStatus.transform.Find("Label").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1728}");
            if (ShenTongIsFullLevel)
            {
                m_STNowStatus.GetComponent<UILabel>().text = mMagicalDescPrefix + GetSkillHurt(SkillExRow, nCurSkillLevel, shentongLevel);
                m_STNextStatus.GetComponent<UILabel>().text = mMagicalDescPrefix + "[8b450f]" + StrDictionary.GetClientDictionaryString("#{1662020}");
                m_MaxLevel.SetActive(true);
                m_STUpBtn.SetActive(false);
            }
            else
            {
                m_STNextStatus.transform.Find("Label").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1733}");
                m_STNowStatus.GetComponent<UILabel>().text = mMagicalDescPrefix + GetSkillHurt(SkillExRow, nCurSkillLevel, shentongLevel);
                m_STNextStatus.GetComponent<UILabel>().text = mMagicalDescPrefix + GetSkillHurt(SkillExRow, nCurSkillLevel, shentongLevel + 1);
                m_STUpBtn.transform.Find("Label").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1732}");
                m_STUpBtn.SetActive(true);
                m_MaxLevel.SetActive(false);

            }
        }

        //冷卻時間
        m_ShenTongDesc.transform.Find("ColdTime").GetComponent<UILabel>().text = (DataInstance<Tab_CoolDownTime>.Instance.GetDataById(SkillExRow.CDTimeId).CDTime / 1000).ToString() + "s";
        //技能距離
        m_ShenTongDesc.transform.Find("Distance").GetComponent<UILabel>().text = SkillExRow.Radius + "m";
        //影響範圍
        Tab_Impact shentonImpact = DataInstance<Tab_Impact>.Instance.GetDataById(SkillExRow.Impact_List[0]);
        // The range text is updated only when the first impact row exists; otherwise the previous
        // text stays.
        if (shentonImpact != null)
        {
            m_ShenTongDesc.transform.Find("Range").GetComponent<UILabel>().text = shentonImpact.ParamValue_List[3] + "m";
        }
    }

    /// <summary>
    /// Resets the three upgrade flags, then runs the helpers in a fixed order.
    /// SetShenTongUpgradeState sets the flags, SetShenTongNeedItem reads mHaveFullLevel and
    /// haveEnoughSTItemForTip, and SetShenTongUpBtn combines all three. In any other order, the
    /// later steps would read stale flags.
    /// </summary>
    private void SetSTNeedItemAndBtn(int skillDataID)
    {
        mHaveFullLevel = false;
        haveEnoughSTItemForTip = false;
        isLittleToUserLevelFortip = false;
        Tab_SkillEx CurSkillItem = DataInstance<Tab_SkillEx>.Instance.GetDataById(skillDataID);
        int shentongLevel = GetSkillLevel(skillDataID); //當前等級
        Tab_SkillLevel shentonglevelUpgrade = DataInstance<Tab_SkillLevel>.Instance.GetDataById(CurSkillItem.TheurgyUpID + shentongLevel);
        SetShenTongActiveBtn(skillDataID);
        SetShenTongUpgradeState(shentonglevelUpgrade);
        SetShenTongNeedItem(shentonglevelUpgrade);
        SetShenTongUpBtn();
    }

    /// <summary>
    /// The button label depends on whether the id is currently equipped.
    /// </summary>
    private void SetShenTongActiveBtn(int skillDataID)
    {
        if (m_OwnUsedSkills.Contains(skillDataID))
        {
            m_ToActiveBtn.transform.Find("Label").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1662137}");
        }
        else
        {
            m_ToActiveBtn.transform.Find("Label").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1730}");
        }
    }

    /// <summary>
    /// At max level the item display is hidden, and the other two flags keep the false values set
    /// by SetSTNeedItemAndBtn.
    /// </summary>
    private void SetShenTongUpgradeState(Tab_SkillLevel skillLevelShentong)
    {
        int Userlevel = GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.Level;
        int HaveBookNum = GetBookNum(skillLevelShentong.ItemID);

        if (skillLevelShentong.NextLevel == -1)
        {
            m_STNeedItem.gameObject.SetActive(false);
            mHaveFullLevel = true;
            return;
        }

        // Example: 4 books against a PayItem of 5 leaves the flag false.
        if (HaveBookNum >= skillLevelShentong.PayItem)
        {
            haveEnoughSTItemForTip = true;
        }
        else
        {
            haveEnoughSTItemForTip = false;
        }
        if (Userlevel >= skillLevelShentong.LevelLimit)
        {
            isLittleToUserLevelFortip = true;
            return;
        }
        isLittleToUserLevelFortip = false;
    }

    /// <summary>
    /// Shows the required item with the count the player holds; nothing is shown for an item id
    /// without a table row.
    /// </summary>
    private void SetShenTongNeedItem(Tab_SkillLevel skillLevelShentong)
    {
        if (mHaveFullLevel)
        {
            return;
        }
        Tab_CommonItem commonItem = DataInstance<Tab_CommonItem>.Instance.GetDataById(skillLevelShentong.ItemID);
        if (commonItem != null)
        {
            int CurItemNum = GetBookNum(skillLevelShentong.ItemID);

            m_STNeedItem.gameObject.SetActive(true);
            CItem itemNew = new CItem();
            itemNew.ItemId = commonItem.Id;
            itemNew.ItemCount = CurItemNum;
            itemNew.ItemShowGetPath = false;
            m_STNeedItemCtrl.ChangeItem(itemNew);
            m_STNeedItem.transform.Find("Sprite").GetComponent<UISprite>().spriteName = commonItem.Icon;
            m_STNeedItem.transform.Find("Quality").GetComponent<UISprite>().spriteName = GetItemQualityContent(commonItem.Quality);
            // The label reads held/needed, such as 3/5, using color index 7 when there are enough
            // items and 5 when short.
            if (haveEnoughSTItemForTip)
            {
                m_STNeedItem.transform.Find("Label").GetComponent<UILabel>().text = _0xColorCodes[7] + CurItemNum.ToString() + "/" + skillLevelShentong.PayItem.ToString();
            }
            else
            {
                m_STNeedItem.transform.Find("Label").GetComponent<UILabel>().text = _0xColorCodes[5] + CurItemNum.ToString() + "/" + skillLevelShentong.PayItem.ToString();
            }

            m_STNeedItem.transform.Find("Name").GetComponent<UILabel>().text = commonItem.Name;
            // The click list is cleared before BtnOnClick is added, so repeated refreshes leave
            // exactly one handler.
            m_STNeedItemCtrl.rootObj.GetComponent<UIButton>().onClick.Clear();
            m_STNeedItemCtrl.SetShowGetWay(false);
            m_STNeedItemCtrl.m_ShowGetPath = false;
            m_STNeedItemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_STNeedItemCtrl.BtnOnClick));
        }
    }

    /// <summary>
    /// Combines the three flags: enough items, level reached and not at max level.
    /// </summary>
    private void SetShenTongUpBtn()
    {
        if (haveEnoughSTItemForTip && isLittleToUserLevelFortip && !mHaveFullLevel)
        {
            mCanUpShenTongLevel = true;
            return;
        }

        mCanUpShenTongLevel = false;
    }

    /// <summary>
    /// Quality 1 to 6 maps to a border sprite name such as common_border_3; any other value gives
    /// an empty name.
    /// </summary>
    public string GetItemQualityContent(int nQuality)
    {
        string itemQuality = string.Empty;
        if (nQuality > 0 && nQuality < 7)
        {
            itemQuality = "common_border_" + nQuality;
        }
        return itemQuality;
    }

    /// <summary>
    /// Clears the detail texts, hides the required item, and resets the equip label and the upgrade
    /// flag.
    /// </summary>
    private void SetSelectSTStatusAndBtnClose()
    {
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

    /// <summary>
    /// Selects a variant icon: OnClickShenTongIconForShow sets m_ClickSTID from the icon's tag,
    /// then the detail area, upgrade flags and button red point are refreshed for it. The icon is
    /// kept as the effect point for a later level-up, and the selection is cached; for example,
    /// 10302 under group digit 3 caches 1402.
    /// </summary>
    public void OnClickSTIcon(GameObject go)
    {
        OnClickShenTongIconForShow(go);
        SetSTNameAndDesc(m_ClickSTID);
        SetShenTongLevelLabel(GetSkillLevel(m_ClickSTID));
        SetShenTongNeedUserLevel(m_ClickSTID);
        SetShenTongStatusToActive(m_ClickSTID);
        SetSTNeedItemAndBtn(m_ClickSTID);
        UpdateRed();

        mShenTongEffectPoint = go;
        mBtnSTIconSymbolNum = m_ClickSTID % 10;
		UIManager.AddCacheUIInfo(1000 + mBtnSkillListSymbolNum + mBtnSTIconSymbolNum);
    }

    /// <summary>
    /// Moves the hover sprite to go and reads the variant id stored in its ShenTongIdTag label. An
    /// empty tag yields 0, which the equip and upgrade handlers answer with a tip.
    /// </summary>
    public void OnClickShenTongIconForShow(GameObject go)
    {
        if (LastClickedSTIconForShow != null && LastClickedSTIconForShow != go)
        {
            LastClickedSTIconForShow.transform.Find("SpriteHover").gameObject.SetActive(false);
        }
        go.transform.Find("SpriteHover").gameObject.SetActive(true);
        CurClickedSTIconForShow = go;

        if (string.IsNullOrEmpty(go.transform.Find("ShenTongIdTag").GetComponent<UILabel>().text))
        {
            m_ClickSTID = 0;
        }
        else
        {
            m_ClickSTID = int.Parse(go.transform.Find("ShenTongIdTag").GetComponent<UILabel>().text);
        }
        LastClickedSTIconForShow = go;
    }

    /// <summary>
    /// Fills the description from the base row (id / 10 * 10), using only the BaseValue of up to
    /// three calculate rows. The number of format arguments follows how many rows exist, and
    /// nothing changes when the first row is missing.
    /// </summary>
    private void SetSTNameAndDesc(int skillId)
    {
        Tab_SkillEx SkillExItem = DataInstance<Tab_SkillEx>.Instance.GetDataById(skillId / 10 * 10); //读表获取神通ID

        Tab_SkillCalculate firstParam = DataInstance<Tab_SkillCalculate>.Instance.GetDataById(SkillExItem.TheurgyReplaceIDList[0]);
        Tab_SkillCalculate secondParam = DataInstance<Tab_SkillCalculate>.Instance.GetDataById(SkillExItem.TheurgyReplaceIDList[1]);
        Tab_SkillCalculate thirdParam = DataInstance<Tab_SkillCalculate>.Instance.GetDataById(SkillExItem.TheurgyReplaceIDList[2]);

        if (firstParam == null)
        {
            return;
        }

        string skillDesc = "";
        if (secondParam == null)
        {
            skillDesc = string.Format(SkillExItem.TheurgyDesc, firstParam.BaseValue);
        }
        else if (thirdParam == null)
        {
            skillDesc = string.Format(SkillExItem.TheurgyDesc, firstParam.BaseValue, secondParam.BaseValue);
        }
        else
        {
            skillDesc = string.Format(SkillExItem.TheurgyDesc, firstParam.BaseValue, secondParam.BaseValue, thirdParam.BaseValue);
        }

        m_ShenTongDesc.transform.Find("DescLabel").GetComponent<UILabel>().text = skillDesc;
    }

    /// <summary>
    /// Equips, swaps or unequips the selected variant. If a variant of this skill is equipped, it
    /// is removed first: clicking that same variant puts the base back and sends the base id, while
    /// clicking another variant puts that one in. If the base is equipped, its entry is replaced by
    /// the clicked variant. Both paths refuse in combat, update the worn marks and the skill list
    /// icon, and then call SetSkillSymbolValue.
    /// </summary>
    public void GetClickedShenTongIDForActive()
    {
        int skillId;
        if (m_ClickSTID == 0)
        {
            CEventManager.Instance.FireEvent<string>(EEventType.OperateTip, StrDictionary.GetClientDictionaryString("#{1712}"));
            return;
        }
        // A variant with level 0 (not learned) cannot be equipped.
        if (GetSkillLevel(m_ClickSTID) == 0)
        {
            CEventManager.Instance.FireEvent<string>(EEventType.OperateTip, StrDictionary.GetClientDictionaryString("#{1702}"));
            return;
        }

        skillId = m_ClickSTID;

        // m_ActiveSTID is 0 when the base is equipped, so this test fails in that case and the
        // base is replaced instead.
        if (m_OwnUsedSkills.Contains(m_ActiveSTID))
        {
            if (Singleton<ObjManager>.GetInstance().MainPlayer.CombatState != ECombatState.ECS_None)
            {
                CEventManager.Instance.FireEvent<string>(EEventType.OperateTip, StrDictionary.GetClientDictionaryString("#{1720}"));
                return;
            }
            m_OwnUsedSkills.Remove(m_ActiveSTID);

            if (m_ActiveSTID == m_ClickSTID)
            {
                // Example: unequipping 10302 restores 10300 and sends 10300.
                skillId = m_ActiveSTID / 10 * 10;
                m_OwnUsedSkills.Add(m_ActiveSTID / 10 * 10);

                m_ToActiveBtn.transform.Find("Label").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1730}");
                if (!CurClickedSTIconForShow.transform.Find("ShaderIcon").gameObject.activeSelf)
                {
                    CurClickedSTIconForShow.transform.Find("ShaderIcon").gameObject.SetActive(true);
                    CurClickedSTIconForShow.transform.Find("PeiDai").gameObject.SetActive(false);
                }
            }
            else
            {
                m_OwnUsedSkills.Add(m_ClickSTID);
                m_ToActiveBtn.transform.Find("Label").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1662137}");
                if (LastClickedSTIconForActive != null)
                {
                    LastClickedSTIconForActive.transform.Find("ShaderIcon").gameObject.SetActive(true);
                    LastClickedSTIconForActive.transform.Find("PeiDai").gameObject.SetActive(false);
                    CurClickedSTIconForShow.transform.Find("ShaderIcon").gameObject.SetActive(false);
                    CurClickedSTIconForShow.transform.Find("PeiDai").gameObject.SetActive(true);
                }

            }
            // Set to the clicked id, even after an unequip.
            m_ActiveSTID = m_ClickSTID;
            // Sorted so the entries stay in id order after the removal and addition.
            m_OwnUsedSkills.Sort();
            // Group digit 5 is folded to 4, so it uses the same child as digit 4; the child index
            // is the digit minus 1.
            int tempSymbol = m_ActiveSTID / 100 % 10;
            if (tempSymbol == 5)
            {
                tempSymbol = 4;
            }
            Tab_SkillEx curProceedingSkillEx = DataInstance<Tab_SkillEx>.Instance.GetDataById(m_ActiveSTID / 10 * 10);
            Tab_SkillBase curProceedingSkillBase = DataInstance<Tab_SkillBase>.Instance.GetDataById(curProceedingSkillEx.BaseId);
            m_SkillList.transform.GetChild(tempSymbol - 1).transform.Find("ShenTongIcon/Icon").GetComponent<UISprite>().spriteName = GetUsedSTIconName(m_ClickSTID);
        }
        else
        {
            if (Singleton<ObjManager>.GetInstance().MainPlayer.CombatState != ECombatState.ECS_None)
            {
                CEventManager.Instance.FireEvent<string>(EEventType.OperateTip, StrDictionary.GetClientDictionaryString("#{1718}"));
                return;
            }
            // The base's entry is replaced in place, keeping one entry per group.
            m_ActiveSTID = m_ClickSTID;
            for (int i = 0; i < m_OwnUsedSkills.Count; i++)
            {
                if ((m_OwnUsedSkills[i] / 100) == (m_ActiveSTID / 100))
                {
                    m_OwnUsedSkills[i] = m_ActiveSTID;
                    m_OwnUsedSkills.Sort();
                    if (LastClickedSTIconForActive != null && LastClickedSTIconForActive != CurClickedSTIconForShow)
                    {
                        LastClickedSTIconForActive.transform.Find("ShaderIcon").gameObject.SetActive(true);
                        LastClickedSTIconForActive.transform.Find("PeiDai").gameObject.SetActive(false);
                    }
                    CurClickedSTIconForShow.transform.Find("ShaderIcon").gameObject.SetActive(false);
                    CurClickedSTIconForShow.transform.Find("PeiDai").gameObject.SetActive(true);

                    int curShenTongPageData = m_OwnUsedSkills[i] / 100 % 10;
                    if (curShenTongPageData == 5)
                    {
                        curShenTongPageData = 4;
                    }
                    m_SkillList.transform.GetChild(curShenTongPageData - 1).transform.Find("ShenTongIcon/Icon").GetComponent<UISprite>().spriteName = GetUsedSTIconName(m_OwnUsedSkills[i]);
                    break;
                }
            }
            m_ToActiveBtn.transform.Find("Label").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1662137}");
        }
        Debug.LogError("正在使用技能数量 : " + m_OwnUsedSkills.Count);


        //設定激活狀態
        SetShenTongIconByState(m_ClickSTID / 100 % 10, GetShenTongState(m_ClickSTID / 10 * 10), m_ClickSTID / 10 * 10);
        // skillId is the clicked variant, or the base after an unequip.
        SetSkillSymbolValue(skillId);

        // The clicked icon now carries the worn mark for the next equip action.
        LastClickedSTIconForActive = CurClickedSTIconForShow;
    }

    /// <summary>
    /// Formats TheurgyDesc with up to three values, each computed as BaseValue + skilllevel *
    /// SkillLevelValue + shentonglevel * TheurgyLevelValue. Example: 100 + 10 * 5 + 2 * 20 = 190.
    /// Returns an empty string when the first calculate row is missing.
    /// </summary>
    private string GetSkillHurt(Tab_SkillEx vTabSkillEx, int skilllevel, int shentonglevel)
    {
        string mMagicalDescPrefix = "";
        Tab_SkillCalculate firstParam = DataInstance<Tab_SkillCalculate>.Instance.GetDataById(vTabSkillEx.TheurgyReplaceIDList[0]);
        Tab_SkillCalculate secondParam = DataInstance<Tab_SkillCalculate>.Instance.GetDataById(vTabSkillEx.TheurgyReplaceIDList[1]);
        Tab_SkillCalculate thirdParam = DataInstance<Tab_SkillCalculate>.Instance.GetDataById(vTabSkillEx.TheurgyReplaceIDList[2]);

        if (firstParam == null)
        {
            return "";
        }

        if (secondParam == null)
        {
            mMagicalDescPrefix = string.Format(vTabSkillEx.TheurgyDesc, firstParam.BaseValue + skilllevel * firstParam.SkillLevelValue + shentonglevel * firstParam.TheurgyLevelValue);
        }
        else if (thirdParam == null)
        {
            mMagicalDescPrefix = string.Format(vTabSkillEx.TheurgyDesc, firstParam.BaseValue + skilllevel * firstParam.SkillLevelValue + shentonglevel * firstParam.TheurgyLevelValue,
                                                                 secondParam.BaseValue + skilllevel * secondParam.SkillLevelValue + shentonglevel * secondParam.TheurgyLevelValue);
        }
        else
        {
            mMagicalDescPrefix = string.Format(vTabSkillEx.TheurgyDesc, firstParam.BaseValue + skilllevel * firstParam.SkillLevelValue + shentonglevel * firstParam.TheurgyLevelValue,
                                                                 secondParam.BaseValue + skilllevel * secondParam.SkillLevelValue + shentonglevel * secondParam.TheurgyLevelValue,
                                                                 thirdParam.BaseValue + skilllevel * thirdParam.SkillLevelValue + shentonglevel * thirdParam.TheurgyLevelValue);
        }

        return mMagicalDescPrefix;
    }

    /// <summary>
    /// Refreshes the flags from current data before checking, so the checks never use an old
    /// display state. The checks run in order: no selection, max level, player level, then items,
    /// with a different item message when the variant's level is 0. Only after all of them pass is
    /// the upgrade request sent and the button effect played. The effect does not wait for the
    /// reply, which arrives through the AddSkill event.
    /// </summary>
    public void UpgradeSTButtonDidClick(GameObject vObj)
    {
        SetSTNeedItemAndBtn(m_ClickSTID);
        if (m_ClickSTID == 0)
        {
            CEventManager.Instance.FireEvent<string>(EEventType.OperateTip, StrDictionary.GetClientDictionaryString("#{1712}"));
            return;
        }
        else if (mHaveFullLevel)
        {
            CEventManager.Instance.FireEvent<string>(EEventType.OperateTip, StrDictionary.GetClientDictionaryString("#{1717}"));
            return;
        }
        else if (!isLittleToUserLevelFortip)
        {
            CEventManager.Instance.FireEvent<string>(EEventType.OperateTip, StrDictionary.GetClientDictionaryString("#{1714}"));
            return;
        }
        else if (!haveEnoughSTItemForTip)
        {
            if (GetSkillLevel(m_ClickSTID) != 0)
            {
                CEventManager.Instance.FireEvent<string>(EEventType.OperateTip, StrDictionary.GetClientDictionaryString("#{1713}"));
            }
            else
            {
                CEventManager.Instance.FireEvent<string>(EEventType.OperateTip, StrDictionary.GetClientDictionaryString("#{1734}"));
            }
            return;
        }
        GC_DispatchEventList.CG_UpgradeShenTongLevel_Ask vRet = new GC_DispatchEventList.CG_UpgradeShenTongLevel_Ask();
        vRet.ShenTongId = m_ClickSTID;
        NetworkSystem.Instance.SendMessage(vRet);
        
        mSkillBtnEffectPoint = m_ShenTongDesc.transform.Find("ShenTongUpBtn").gameObject;

        SetBtnUpEffect();
    }

    /// <summary>
    /// Handles the AddSkill reply with the upgraded variant id. It plays the level-up effect on
    /// mShenTongEffectPoint and a sound, and reloads learned skills when their count differs from
    /// the slot array's length. It then refreshes the details, the icon's level and lock, red
    /// points, the skill list icons, and the selected skill item's Tip.
    /// </summary>
    private void ShowUpShenTongLevelResult(int skillid)
    {
        SetShenTongEffect();
        GameManager.gameManager.SoundManager.PlaySoundEffect(21004, 1.0f);

        if (m_OwnLearnSkills.Count != GameManager.gameManager.PlayerDataPool.OwnSkillInfo.Count())
        {
            GetLearnedSkillList();
        }

        SetSTNeedItemAndBtn(skillid);
        SetShenTongNeedUserLevel(skillid);
        SetSTLevelResult(skillid);
        // The icon index comes from the last digit, so 10302 updates icon 1.
        SetShenTongIconLevel(skillid % 10 - 1, GetSkillLevel(skillid));
        SetShenTongLockIcon(skillid % 10 - 1, false);
        SetShenTongStatusToActive(skillid);
        SetShenTongIconRedPoint(skillid);
        RefreshAllShenTongIcon();
        m_LastClickedSkillItem.transform.Find("Tip").gameObject.SetActive(GameManager.gameManager.PlayerDataPool.SkillRedPointManager.ShenTongBtnHaveRedPoint(skillid));

        UpdateRed();
    }

    private void SetSTLevelResult(int skillid)
    {
        int shenTongId = skillid;
        int shenTonglevel = GetSkillLevel(shenTongId);
        int shenTongIndex = skillid % 10 - 1;
        SetShenTongLevelLabel(shenTonglevel);
        SetShenTongIconLevel(shenTongIndex, shenTonglevel);
    }

    /// <summary>
    /// Sends a change request for the given skill and variant ids.
    /// </summary>
    private void SetLastShenTong(int skillid, int ShenTongId)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_ChangeShenTong_Ask askMsg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_ChangeShenTong_Ask();
        askMsg.SkillId = skillid;
        askMsg.ShenTongId = ShenTongId;
        NetworkSystem.Instance.SendMessage(askMsg);
    }



    /// <summary>
    /// Closes the skill detail panel and fires the Camera_Ctrl event with false. If the item list
    /// panel is open, it is moved back to the origin and CloseReriveCarWin is fired.
    /// </summary>
    private void Close()
    {
        UIManager.CloseUI(UIInfo.NewSkillDetailPanel, true, false, null, new object[0]);
        CEventManager.Instance.FireEvent<bool>(EEventType.Camera_Ctrl, false);
        if (UIManager.GetUIByUIInfo(UIInfo.ItemListDetailPanel))
        {
            UIManager.GetUIByUIInfo(UIInfo.ItemListDetailPanel).transform.localPosition = Vector3.zero;
            CEventManager.Instance.FireEvent(EEventType.CloseReriveCarWin);
        }
    }

    /// <summary>
    /// Acts only when the player owns the base skill of the id's group, meaning an id ending in 00
    /// with the same id / 100; it then records the id locally and sends the change. Example: 10302
    /// matches an owned 10300 and sends SkillId 10300 with ShenTongId 10302. Without that base,
    /// nothing is sent.
    /// </summary>
    private void SetSkillSymbolValue(int CurShenTongId)
    {
        for (int i = 0; i < GameManager.gameManager.PlayerDataPool.OwnSkillInfo.Length; i++)
        {
            if (GameManager.gameManager.PlayerDataPool.OwnSkillInfo[i].SkillId % 100 == 0 && GameManager.gameManager.PlayerDataPool.OwnSkillInfo[i].SkillId / 100 == CurShenTongId / 100)
            {
                GameManager.gameManager.PlayerDataPool.SetShenTongId(CurShenTongId);
                GC_DispatchEventList.GC_SearchFriend_Ret.CG_ChangeShenTong_Ask askMsg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_ChangeShenTong_Ask();
                askMsg.SkillId = (CurShenTongId / 100) * 100;
                askMsg.ShenTongId = CurShenTongId;
                NetworkSystem.Instance.SendMessage(askMsg);
                break;
            }
        }
    }

    public void CloseBtnOnClick()
    {
        Close();
    }

    /// <summary>
    /// Shows the tip for the item the selected variant's next level needs; an item not in the
    /// backpack is shown through a new unbound CItem carrying only its id. The tip is anchored at
    /// the top-left corner of the Quality sprite, half its width left and half its height up from
    /// its center, in UIRoot space.
    /// </summary>
    public void OnClickNeedItemIcon(GameObject go)
    {
        Tab_SkillEx ShenTongData = DataInstance<Tab_SkillEx>.Instance.GetDataById(m_ClickSTID);
        int shenTongLevel = GetSkillLevel(m_ClickSTID);
        Tab_SkillLevel shentonglevelUpgrade = DataInstance<Tab_SkillLevel>.Instance.GetDataById(ShenTongData.TheurgyUpID + shenTongLevel);
        int nStuffTableId = shentonglevelUpgrade.ItemID;
        CItem tempItem = GameManager.gameManager.PlayerDataPool.BackPack.GetItemByItemId(nStuffTableId);
        if (tempItem == null)
        {
            tempItem = new CItem();
            tempItem.m_nItemId = nStuffTableId;
            tempItem.BindFlag = false;
        }
        Vector3 tempV3 = UIRoot.list[0].transform.InverseTransformPoint(go.transform.position);
        tempV3.x -= go.transform.Find("Quality").GetComponent<UISprite>().width / 2;
        tempV3.y += go.transform.Find("Quality").GetComponent<UISprite>().height / 2;
        PopTip.Instance.ToPopItemTips(tempItem, null, tempV3, false, true);
    }

    public void HelpTipsBtnOnClick(GameObject vObj)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);

        // The dictionary text holds literal backslash-n pairs, which are replaced here with real
        // line breaks.
        HelpTipsUI.OpenWaitBox(StrDictionary.GetClientDictionaryString("#{1700}").Replace("\\n", "\n"), StrDictionary.GetClientDictionaryString("#{1703}"), NGUIText.Alignment.Left);
    }

    /// <summary>
    /// Plays the level-up effect at the EffectPos child of the icon last set by OnClickSTIcon or
    /// OnClickSkillShenTongBtn.
    /// </summary>
    private void SetShenTongEffect()
    {
        GameObject lvUpLabel = mShenTongEffectPoint.transform.Find("EffectPos").gameObject;
        if (lvUpLabel != null)
        {
            EffectManager.Instance.CreateEffect("UIEffect/BG_UI_yaoshoujinengshengji_01", lvUpLabel, 0, "BG_UI_ShenTongLevelUp", 1000);
        }
    }

    /// <summary>
    /// Plays the button effect at the upgrade button's EffectPos child.
    /// </summary>
    private void SetBtnUpEffect()
    {
        GameObject SkillUpBtn = mSkillBtnEffectPoint.transform.Find("EffectPos").gameObject;
        if (SkillUpBtn != null)
        {
            EffectManager.Instance.CreateEffect("UIEffect/BG_UI_jinengshengji_anniu", SkillUpBtn, 0, "BG_UI_SkillBtn", 1000);
        }
    }

    /// <summary>
    /// Backpack change handler: redraws the required item display for the selected variant, and
    /// returns quietly when no variant row or level row is found.
    /// </summary>
    private void UpdateItem()
    {
        Tab_SkillEx ShenTongData = DataInstance<Tab_SkillEx>.Instance.GetDataById(m_ClickSTID);
        if (ShenTongData == null)
        {
            return;
        }
        int shenTongLevel = GetSkillLevel(m_ClickSTID);
        Tab_SkillLevel shentonglevelUpgrade = DataInstance<Tab_SkillLevel>.Instance.GetDataById(ShenTongData.TheurgyUpID + shenTongLevel);
        if (shentonglevelUpgrade == null)
        {
            return;
        }
        // Only the item display and the red point are redrawn here; the upgrade flags are
        // recomputed on the next upgrade click.
        SetShenTongNeedItem(shentonglevelUpgrade);
        UpdateRed();
    }

    /// <summary>
    /// Shows the upgrade button's red point when the manager reports one for m_ClickSTID.
    /// </summary>
    public void UpdateRed()
    {
        m_BtnRedPoint.SetActive(GameManager.gameManager.PlayerDataPool.SkillRedPointManager.ShenTongIconHaveRedPoint(m_ClickSTID));
    }
}
