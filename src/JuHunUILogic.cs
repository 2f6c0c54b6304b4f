/*
 * Runs a JuHun item screen with six equipped slots, a core slot, a 440-slot bag and three popups
 * for decomposing, listing attributes and leveling up. Widgets come by fixed index from the root's
 * AttributeList. Double-clicks and panel buttons check JuHunData locally and then only send
 * network requests. The screen redraws when the matching CEventManager events arrive, reading back
 * from JuHunData in the player data pool. Awake must bind widgets before wiring clicks and must
 * build the bag controls before the first refresh. Quality glow effects on the slots are pooled in
 * m_EffectDic, keyed by the number each effect carries as its name.
 */
using Games.Item;
using Shark;
using System;
using System.Collections.Generic;
using UnityEngine;

    /// <summary>
    /// Every widget field is null until InitBind runs in Awake, and Dispose nulls them again. Any
    /// handler that runs outside that window would dereference null.
    /// </summary>
    public class JuHunUILogic : ComponentBase
    {

        /// <summary>
        /// Each access reads through the game manager's player data pool. The screen never keeps
        /// its own copy of the JuHun lists, so every redraw shows current data.
        /// </summary>
        private JuHunData JuHunData { get { return GameManager.gameManager.PlayerDataPool.JuHunData; } }
        /// <summary>
        /// Slot i is bound to m_lstGameObj[40 + i]. The same i selects the entry in
        /// JuHunData.EquipedJuHunList and the effect in EquipedEffect.
        /// </summary>
        private UIItemCtrl[] EquipedList = new UIItemCtrl[6];
        /// <summary>
        /// Bound to m_lstGameObj[0]. ResetUnit treats it as index -1 and reads JuHunCoreUnit for
        /// it.
        /// </summary>
        private UIItemCtrl Core = null;
        /// <summary>
        /// Its transform is the parent for the 439 bag clones made in InitBagSize.
        /// </summary>
        private WrapScrollViewContent BagList = null;
        /// <summary>
        /// Template bag cell, which also serves as bag slot 0.
        /// </summary>
        private GameObject UnitPrefab = null;
        private UIScrollView ScrollView = null;
        private GameObject GoldItem;
        private GameObject GoldItemParent = null;

        /// <summary>
        /// Decompose popup; its grid is rebuilt by InitDecomposePanel each time it opens or its
        /// filter changes.
        /// </summary>
        private GameObject DecomposePanel = null;
        private UIGrid DecomposeList = null;
        private UIScrollView DecomposeScrollView = null;
        private GameObject DecomposePrefab = null;
        private UILabel DecomposeExp = null;
        private UILabel DecomposeMaskLabel = null;
        private GameObject DecomposeSp = null;
        private GameObject DecomposeMaskPanel = null;
        private UIButton DecomposeBtn = null;

        /// <summary>
        /// Attribute summary popup, filled by ShowAttrPanel.
        /// </summary>
        private GameObject AttrPanel = null;
        private UIGrid AttrList = null;
        private UIScrollView AttrScrollView = null;
        private GameObject AttrPrefab = null;

        /// <summary>
        /// Level-up popup; LevelUpCore and LevelUpEquip are alternative item displays, and only one
        /// is active at a time.
        /// </summary>
        private GameObject LevelUpPanel = null;
        private UIItemCtrl LevelUpCore = null;
        private UIItemCtrl LevelUpEquip = null;
        /// <summary>
        /// InitLevelUpPanel shows at most these three attributes and ignores further entries of the
        /// attribute list.
        /// </summary>
        private UILabel[] LevelUpAttr = new UILabel[3];
        private UILabel LevelUpNeed = null;
        private UILabel LevelUpName = null;
        private UILabel LevelUpLevel = null;
        private GameObject LevelUpMaxLevel = null;
        private UIButton LevelUpBtn = null;
        private Transform LevelUpEffectParent = null;
        private GameObject LevelUpEffectPrefab = null;
        private Transform EquipEffectParent = null;
        private GameObject EquipEffectPrefab = null;

        private UILabel Desc = null;

        public override void Dispose()
        {
            // Passes the root's own name so HandleOnDisable's name check succeeds and the one-shot
            // effects are hidden before their references are dropped.
            HandleOnDisable(rootObj.name);

            // Unregisters the same nine handlers OnEnable registers, with the same generic
            // argument types.
            CEventManager.Instance.UnRegisterEvent(EEventType.ET_JUHUN_BAG_SIZE_CHANGE, ResetBagSize);
            CEventManager.Instance.UnRegisterEvent<long>(EEventType.ET_JUHUN_ON_EQUIP, OnEquipJuHun);
            CEventManager.Instance.UnRegisterEvent(EEventType.ET_JUHUN_ON_UNLOCK, OnUnLockJuHun);
            CEventManager.Instance.UnRegisterEvent<long>(EEventType.ET_JUHUN_ON_SHOW_LEVEL_UP_PANEL, ShowLevelUpPanel);
            CEventManager.Instance.UnRegisterEvent<long>(EEventType.ET_JUHUN_ON_LEVEL_UP, OnLevelUp);
            CEventManager.Instance.UnRegisterEvent(EEventType.ET_JUHUN_ON_UNEQUIP, OnUnEquipJuHun);
            CEventManager.Instance.UnRegisterEvent(EEventType.ET_JUHUN_ON_DECOMPOSE, OnDecomposeJuHun);
            CEventManager.Instance.UnRegisterEvent(EEventType.ET_ON_CLOSE_LOGIN, ChangeShader);
            CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_ON_SHOW_RIGHT_UI, HandleOnDisable);

            // Clears the click handlers on the six equipped-slot objects (40 to 45), the same
            // objects InitBind gave BtnOnClick delegates.
            for (int i = 0; i < 6; i++)
            {
                ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(m_attrlist.m_lstGameObj[40 + i].GetComponent<UIButton>());
            }

            // The core slot object, which also received a BtnOnClick delegate in InitBind.
            ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(m_attrlist.m_lstGameObj[0].GetComponent<UIButton>());

            // Drops every widget, prefab, effect and pool reference. Any handler still invoked
            // afterwards would hit null fields.
            EquipedList = null;
            Core = null;
            BagList = null;
            UnitPrefab = null;
            ScrollView = null;
            GoldItem = null;
            GoldItemParent = null;
            DecomposePanel = null;
            DecomposeList = null;
            DecomposeScrollView = null;
            DecomposePrefab = null;
            DecomposeExp = null;
            DecomposeMaskLabel = null;
            DecomposeSp = null;
            DecomposeMaskPanel = null;
            DecomposeBtn = null;
            AttrPanel = null;
            AttrList = null;
            AttrScrollView = null;
            AttrPrefab = null;
            LevelUpPanel = null;
            LevelUpCore = null;
            LevelUpEquip = null;
            LevelUpAttr = null;
            LevelUpNeed = null;
            LevelUpName = null;
            LevelUpLevel = null;
            LevelUpMaxLevel = null;
            LevelUpBtn = null;
            LevelUpEffectParent = null;
            LevelUpEffectPrefab = null;
            EquipEffectParent = null;
            EquipEffectPrefab = null;
            Desc = null;
            LeftEffectPrefab = null;
            LeftEffectRoot = null;
            DecomposeEffectPrefab = null;
            DecomposeEffectRoot = null;
            UnuseEffectRoot = null;
            QualityEffectPrefab = null;
            CoreQualityEffectPrefab = null;
            DecomposeItemList = null;
            BagItemList = null;
            LevelUpEffect = null;
            EquipEffect = null;
            LeftEffect = null;
            DecomposeEffect = null;
            EquipedEffect = null;
            CoreEffect = null;
            m_EffectDic = null;
            m_attrlist = null;
        }

        /// <summary>
        /// Highest bag count seen so far. ResetBagSize redraws this many cells, so cells left over
        /// after the bag shrinks are cleared rather than keeping stale icons.
        /// </summary>
        private int OldCount = 0;

        /// <summary>
        /// Highest quality that the decompose grid treats as a candidate. Awake raises stored
        /// values below 3 to 3, and the mask buttons accept only 3 to 5.
        /// </summary>
        private int MaskQuily = 3;
        /// <summary>
        /// When true, the decompose grid also shows items it does not preselect instead of hiding
        /// them. The value is persisted in PlayerPreferenceData.
        /// </summary>
        private bool IsShowAll = false;
        /// <summary>
        /// Guids selected for decomposition. OnDecomposeUnitClick keeps it free of duplicates, and
        /// InitDecomposePanel clears and refills it from the preselection rules.
        /// </summary>
        private List<long> DecomposeItemList = new List<long>();
        /// <summary>
        /// Holds 440 controls after InitBagSize, with index equal to bag position.
        /// </summary>
        private UIItemCtrl[] BagItemList = null;
        //升级
        private long LevelUpGuid = -1;
        private GameObject LevelUpEffect = null;
        private GameObject EquipEffect = null;
        /// <summary>
        /// Local x for the attribute labels when a next-level value is shown. At max level the
        /// labels move to 0 and are centered.
        /// </summary>
        private float m_LevelUpOffsetX = -5;
        private GameObject LeftEffectPrefab = null;
        private Transform LeftEffectRoot = null;
        private GameObject LeftEffect = null;
        private GameObject DecomposeEffectPrefab = null;
        private Transform DecomposeEffectRoot = null;
        private GameObject DecomposeEffect = null;
        private Transform UnuseEffectRoot = null;
        /// <summary>
        /// Indexed by item quality. ResetUnit only requests qualities 2 to 5, so the lower entries
        /// are not read by this class.
        /// </summary>
        private GameObject[] QualityEffectPrefab = new GameObject[6];
        /// <summary>
        /// Indexed by quality for the core slot. GetEffect reaches it with keys 12 to 15 through
        /// key % 10.
        /// </summary>
        private GameObject[] CoreQualityEffectPrefab = new GameObject[6];
        /// <summary>
        /// Current glow effect per equipped slot, or null. Its name holds the quality so ResetUnit
        /// can tell whether it still matches.
        /// </summary>
        private GameObject[] EquipedEffect = new GameObject[6];
        /// <summary>
        /// Current core glow, or null. Its name holds 10 + quality, keeping core keys apart from
        /// equipped keys in the pool.
        /// </summary>
        private GameObject CoreEffect = null;
        /// <summary>
        /// Pool of inactive glow effects. Keys are 2 to 5 for equipped slots and 12 to 15 for the
        /// core slot, taken from each object's name.
        /// </summary>
        private Dictionary<int, List<GameObject>> m_EffectDic = new Dictionary<int, List<GameObject>>();

        /// <summary>
        /// Indexed widget lists. Every index used by InitBind and InitClick must match the
        /// positions set on this component.
        /// </summary>
        private AttributeList m_attrlist; 


        public override void Awake()
        {
         
            // InitBind must come first, because InitClick and every later step read m_attrlist and
            // the fields it fills.
            InitBind();
            InitClick();
            // BagItemList has to exist before Init, since Init's ResetBagSize indexes it.
            InitBagSize();

            // Seeds OldCount before the first redraw so exactly the current bag is drawn.
            OldCount = JuHunData.JuHunBagList.Count;
            Init();

            // Raises stored masks below 3 and writes the value back, so the preference and
            // MaskQuily agree.
            if (PlayerPreferenceData.JuHunDecomposeMask < 3)
            {
                PlayerPreferenceData.JuHunDecomposeMask = 3;
            }
            MaskQuily = PlayerPreferenceData.JuHunDecomposeMask;
            IsShowAll = PlayerPreferenceData.JuHunDecomposeShowAll;
            DecomposeSp.SetActive(IsShowAll);

            // Each one-shot effect is instantiated once and kept hidden; the event handlers replay
            // it by switching it off and on.
            LevelUpEffect = GameObject.Instantiate(LevelUpEffectPrefab, LevelUpEffectParent) as GameObject;
            LevelUpEffect.SetActive(false);
            EquipEffect = GameObject.Instantiate(EquipEffectPrefab, EquipEffectParent) as GameObject;
            EquipEffect.SetActive(false);
            // Unlike the others, LeftEffect starts active; only ChangeShader hides it.
            LeftEffect = GameObject.Instantiate(LeftEffectPrefab, LeftEffectRoot) as GameObject;
            DecomposeEffect = GameObject.Instantiate(DecomposeEffectPrefab, DecomposeEffectRoot) as GameObject;
            DecomposeEffect.SetActive(false);

            // The core and equipped slots share one handler, which requests an unequip for the
            // double-clicked item.
            Core.SetDoubleClick(OnEquipUnitDoubleClick);

            for (int i = 0; i < EquipedList.Length; i++)
            {
                EquipedList[i].SetDoubleClick(OnEquipUnitDoubleClick);
            }

            // The text comes from the client string dictionary by key.
            UIManager.SetLabel(Desc, StrDictionary.GetClientDictionaryString("#{85007}"));

            // Start and OnEnable are called directly at the end of Awake. The gold widget and
            // event handlers therefore come up only after the slots and bag are drawn.
            Start();

            OnEnable();
        }

        void Start()
        {
            // Clones GoldItem under its parent, then configures the UIMoneyOpt found there. The
            // first money type is JuHun exp, the same balance ResetDecomposeExp and
            // InitLevelUpPanel read.
            NGUITools.AddChild(GoldItemParent, GoldItem);
            GoldItemParent.transform.GetComponentInChildren<UIMoneyOpt>().InitBtn(MONEYTYPE.MONEY_JUHUN_EXP, (MONEYTYPE)24, (MONEYTYPE)25, MONEYTYPE.DUMMY_MONEYTYPE);
        }

        /// <summary>
        /// Each RegisterEvent here has a matching UnRegisterEvent in Dispose. Adding or removing
        /// one means changing both lists.
        /// </summary>
        private void OnEnable()
        {
            CEventManager.Instance.RegisterEvent(EEventType.ET_JUHUN_BAG_SIZE_CHANGE, ResetBagSize);
            CEventManager.Instance.RegisterEvent<long>(EEventType.ET_JUHUN_ON_EQUIP, OnEquipJuHun);
            CEventManager.Instance.RegisterEvent(EEventType.ET_JUHUN_ON_UNLOCK, OnUnLockJuHun);
            CEventManager.Instance.RegisterEvent<long>(EEventType.ET_JUHUN_ON_SHOW_LEVEL_UP_PANEL, ShowLevelUpPanel);
            CEventManager.Instance.RegisterEvent<long>(EEventType.ET_JUHUN_ON_LEVEL_UP, OnLevelUp);
            CEventManager.Instance.RegisterEvent(EEventType.ET_JUHUN_ON_UNEQUIP, OnUnEquipJuHun);
            CEventManager.Instance.RegisterEvent(EEventType.ET_JUHUN_ON_DECOMPOSE, OnDecomposeJuHun);
            CEventManager.Instance.RegisterEvent(EEventType.ET_ON_CLOSE_LOGIN, ChangeShader);
            CEventManager.Instance.RegisterEvent<string>(EEventType.ET_ON_SHOW_RIGHT_UI, HandleOnDisable);
        }

        /// <summary>
        /// Serves ET_ON_SHOW_RIGHT_UI and Dispose. Any name other than this screen's root is
        /// ignored; otherwise the level-up, equip and decompose effects are hidden.
        /// </summary>
        void HandleOnDisable(string str)
        {
            if (str != rootObj.name)
            {
                return;
            }

            LevelUpEffect.SetActive(false);
            EquipEffect.SetActive(false);
            DecomposeEffect.SetActive(false);
        }


        /// <summary>
        /// Assigning UIEventListener.onClick replaces the previous delegate, so calling this again,
        /// as OnEquipJuHun does, does not stack handlers. Buttons 4, 5 and 6 share one handler that
        /// reads the mask value from the clicked object's name.
        /// </summary>
        void InitClick()
        {
            UIEventListener.Get(m_attrlist.m_lstUIButton[0].gameObject).onClick = new UIEventListener.VoidDelegate(OnGotoComposeUIBtnClick);

            UIEventListener.Get(m_attrlist.m_lstUIButton[1].gameObject).onClick = new UIEventListener.VoidDelegate(OnAutoDecomposeBtnClick);
            UIEventListener.Get(m_attrlist.m_lstUIButton[2].gameObject).onClick = new UIEventListener.VoidDelegate(OnCloseDecomposeBtnClick);
            UIEventListener.Get(m_attrlist.m_lstUIButton[3].gameObject).onClick = new UIEventListener.VoidDelegate(OnShowAllToggleChange);

            UIEventListener.Get(m_attrlist.m_lstUIButton[4].gameObject).onClick = new UIEventListener.VoidDelegate(OnDecomposeMaskBtnClick);
            UIEventListener.Get(m_attrlist.m_lstUIButton[5].gameObject).onClick = new UIEventListener.VoidDelegate(OnDecomposeMaskBtnClick);
            UIEventListener.Get(m_attrlist.m_lstUIButton[6].gameObject).onClick = new UIEventListener.VoidDelegate(OnDecomposeMaskBtnClick);
            UIEventListener.Get(m_attrlist.m_lstUIButton[7].gameObject).onClick = new UIEventListener.VoidDelegate(OnCloseDecomposeMaskPanelBtnClick);
            UIEventListener.Get(m_attrlist.m_lstUIButton[8].gameObject).onClick = new UIEventListener.VoidDelegate(OnShowDecomposeMaskPanelBtnClick);
            UIEventListener.Get(m_attrlist.m_lstUIButton[9].gameObject).onClick = new UIEventListener.VoidDelegate(OnDecomposeHelpBtnClick);
            UIEventListener.Get(m_attrlist.m_lstUIButton[10].gameObject).onClick = new UIEventListener.VoidDelegate(OnDecomposeBtnClick);
            UIEventListener.Get(m_attrlist.m_lstUIButton[11].gameObject).onClick = new UIEventListener.VoidDelegate(OnAttrBtnClick);

            UIEventListener.Get(m_attrlist.m_lstUIButton[12].gameObject).onClick = new UIEventListener.VoidDelegate(OnCloseLevelPanelBtnClick);
            UIEventListener.Get(m_attrlist.m_lstUIButton[13].gameObject).onClick = new UIEventListener.VoidDelegate(OnLevelUpBtnClick);
            UIEventListener.Get(m_attrlist.m_lstUIButton[14].gameObject).onClick = new UIEventListener.VoidDelegate(OnCloseAttrBtnClick);
            UIEventListener.Get(m_attrlist.m_lstUIButton[15].gameObject).onClick = new UIEventListener.VoidDelegate(OnHelpBtnClick);
        }
        /// <summary>
        /// Slot map in m_lstGameObj: 0 is the core slot; 1 to 3 are the bag list, template and
        /// scroll view; 4 and 5 the gold widget; 6 to 14 the decompose popup; 15 to 18 the
        /// attribute popup; 19 to 33 the level-up popup and its effects; 34 the description; 35 to
        /// 39 effect prefabs and roots; 40 to 45 the equipped slots; 46 to 57 the glow prefabs; 58
        /// and 59 template decorations.
        /// </summary>
        void InitBind()
        {
            m_attrlist = rootTransform.GetComponent<AttributeList>();
            EquipedList[0] = CheckAndAddComp<UIItemCtrl>(m_attrlist.m_lstGameObj[40], true);
            EquipedList[1] = CheckAndAddComp<UIItemCtrl>(m_attrlist.m_lstGameObj[41], true);
            EquipedList[2] = CheckAndAddComp<UIItemCtrl>(m_attrlist.m_lstGameObj[42], true);
            EquipedList[3] = CheckAndAddComp<UIItemCtrl>(m_attrlist.m_lstGameObj[43], true);
            EquipedList[4] = CheckAndAddComp<UIItemCtrl>(m_attrlist.m_lstGameObj[44], true);
            EquipedList[5] = CheckAndAddComp<UIItemCtrl>(m_attrlist.m_lstGameObj[45], true);
            // Each slot's UIButton forwards clicks to that slot's own BtnOnClick.
            for (int i = 0; i < 6; i++)
            {
                EquipedList[i].rootTransform.GetComponent<UIButton>().onClick.Add(new EventDelegate(EquipedList[i].BtnOnClick));
            }

            Core = CheckAndAddComp<UIItemCtrl>(m_attrlist.m_lstGameObj[0], true);
            Core.rootTransform.GetComponent<UIButton>().onClick.Add(new EventDelegate(Core.BtnOnClick));

            BagList = CheckAndAddComp<WrapScrollViewContent>(m_attrlist.m_lstGameObj[1], true);
            BagList.Init(72, null);
            // The bag template is configured here, before InitBagSize renames it to slot 0 and
            // clones it 439 times.
            UnitPrefab = m_attrlist.m_lstGameObj[2];
            var item = CheckAndAddComp<UIItemCtrl>(UnitPrefab, true);
            UnitPrefab.GetComponent<UIButton>().onClick.Add(new EventDelegate(item.BtnOnClick));
            item.SetQualityEffect(m_attrlist.m_lstGameObj[58]);
            item.SetItemTitle(m_attrlist.m_lstGameObj[59]);

            ScrollView = m_attrlist.m_lstGameObj[3].GetComponent<UIScrollView>();
            GoldItem = m_attrlist.m_lstGameObj[4];
            GoldItemParent = m_attrlist.m_lstGameObj[5];

            DecomposePanel = m_attrlist.m_lstGameObj[6];
            DecomposeList = m_attrlist.m_lstGameObj[7].GetComponent<UIGrid>();
            DecomposeScrollView = m_attrlist.m_lstGameObj[8].GetComponent<UIScrollView>();
            DecomposePrefab = m_attrlist.m_lstGameObj[9];
            // The decompose template gets the same click delegate and quality effect.
            // InitDecomposePanel clones it and sets OnDecomposeUnitClick on every cell.
            var dItem = CheckAndAddComp<UIItemCtrl>(DecomposePrefab, true);
            DecomposePrefab.GetComponent<UIButton>().onClick.Add(new EventDelegate(dItem.BtnOnClick));
            dItem.SetQualityEffect(m_attrlist.m_lstGameObj[58]);
            DecomposeExp = m_attrlist.m_lstGameObj[10].GetComponent<UILabel>();
            DecomposeMaskLabel = m_attrlist.m_lstGameObj[11].GetComponent<UILabel>();
            DecomposeSp = m_attrlist.m_lstGameObj[12];
            DecomposeMaskPanel = m_attrlist.m_lstGameObj[13];
            DecomposeBtn = m_attrlist.m_lstGameObj[14].GetComponent<UIButton>();

            AttrPanel = m_attrlist.m_lstGameObj[15];
            AttrList = m_attrlist.m_lstGameObj[16].GetComponent<UIGrid>();
            AttrScrollView = m_attrlist.m_lstGameObj[17].GetComponent<UIScrollView>();
            AttrPrefab = m_attrlist.m_lstGameObj[18];

            LevelUpPanel = m_attrlist.m_lstGameObj[19];
            LevelUpCore = CheckAndAddComp<UIItemCtrl>(m_attrlist.m_lstGameObj[20], true);
            LevelUpEquip = CheckAndAddComp<UIItemCtrl>(m_attrlist.m_lstGameObj[21], true);
            LevelUpAttr[0] = m_attrlist.m_lstGameObj[22].GetComponent<UILabel>();
            LevelUpAttr[1] = m_attrlist.m_lstGameObj[23].GetComponent<UILabel>();
            LevelUpAttr[2] = m_attrlist.m_lstGameObj[24].GetComponent<UILabel>();
            LevelUpNeed = m_attrlist.m_lstGameObj[25].GetComponent<UILabel>();
            LevelUpName = m_attrlist.m_lstGameObj[26].GetComponent<UILabel>();
            LevelUpLevel = m_attrlist.m_lstGameObj[27].GetComponent<UILabel>();
            LevelUpMaxLevel = m_attrlist.m_lstGameObj[28];
            LevelUpBtn = m_attrlist.m_lstGameObj[29].GetComponent<UIButton>();
            LevelUpEffectParent = m_attrlist.m_lstGameObj[30].transform;
            LevelUpEffectPrefab = m_attrlist.m_lstGameObj[31];
            EquipEffectParent = m_attrlist.m_lstGameObj[32].transform;
            EquipEffectPrefab = m_attrlist.m_lstGameObj[33];

            Desc = m_attrlist.m_lstGameObj[34].GetComponent<UILabel>();

            LeftEffectPrefab = m_attrlist.m_lstGameObj[35];
            LeftEffectRoot = m_attrlist.m_lstGameObj[36].transform;
            DecomposeEffectPrefab = m_attrlist.m_lstGameObj[37];
            DecomposeEffectRoot = m_attrlist.m_lstGameObj[38].transform;
            UnuseEffectRoot = m_attrlist.m_lstGameObj[39].transform;
            // Entries 0 to 5 are equipped-slot glows by quality; the next block holds the matching
            // core-slot glows.
            QualityEffectPrefab[0] = m_attrlist.m_lstGameObj[46];
            QualityEffectPrefab[1] = m_attrlist.m_lstGameObj[47];
            QualityEffectPrefab[2] = m_attrlist.m_lstGameObj[48];
            QualityEffectPrefab[3] = m_attrlist.m_lstGameObj[49];
            QualityEffectPrefab[4] = m_attrlist.m_lstGameObj[50];
            QualityEffectPrefab[5] = m_attrlist.m_lstGameObj[51];
            CoreQualityEffectPrefab[0] = m_attrlist.m_lstGameObj[52];
            CoreQualityEffectPrefab[1] = m_attrlist.m_lstGameObj[53];
            CoreQualityEffectPrefab[2] = m_attrlist.m_lstGameObj[54];
            CoreQualityEffectPrefab[3] = m_attrlist.m_lstGameObj[55];
            CoreQualityEffectPrefab[4] = m_attrlist.m_lstGameObj[56];
            CoreQualityEffectPrefab[5] = m_attrlist.m_lstGameObj[57];
        }

        /// <summary>
        /// Redraws slots and bag, then looks for the slot now holding lGuid, checking the core
        /// first and then the equipped slots. The equip effect is moved there and replayed by an
        /// off/on toggle. If no slot matches, the effect is neither moved nor replayed.
        /// </summary>
        private void OnEquipJuHun(long lGuid)
        {
            InitClick();
            InitLeftPanel();
            ResetBagSize();
            if (Core.Item != null && Core.Item.ItemGuid == lGuid)
            {
                EquipEffect.transform.position = Core.rootTransform.position;
                EquipEffect.SetActive(false);
                EquipEffect.SetActive(true);
            }
            else
            {
                for (int i = 0; i < EquipedList.Length; i++)
                {
                    if (EquipedList[i].Item != null && EquipedList[i].Item.ItemGuid == lGuid)
                    {
                        EquipEffect.transform.position = EquipedList[i].rootTransform.position;
                        EquipEffect.SetActive(false);
                        EquipEffect.SetActive(true);
                        break;
                    }
                }
            }

            UIManager.CloseAllTipUI();
        }

        /// <summary>
        /// Unlocking only changes slot states, so only the left panel is redrawn.
        /// </summary>
        private void OnUnLockJuHun()
        {
            InitLeftPanel();
        }

        /// <summary>
        /// Decomposed items leave the bag, so both the slots and the bag are redrawn before the
        /// decompose effect replays.
        /// </summary>
        private void OnDecomposeJuHun()
        {
            InitLeftPanel();
            ResetBagSize();

            DecomposeEffect.SetActive(false);
            DecomposeEffect.SetActive(true);
        }

        private void OnUnEquipJuHun()
        {
            InitLeftPanel();
            ResetBagSize();
        }

        /// <summary>
        /// Redraws only the side that holds the item: the bag if it is not equipped, the slots
        /// otherwise. The level-up popup is then refilled with the new level, a tip is shown and
        /// the level-up effect replays. The effect must be enabled after InitLevelUpPanel, because
        /// that method hides it.
        /// </summary>
        private void OnLevelUp(long lGuid)
        {
            if(JuHunData.GetEquipedJuHunByGuid(lGuid) == null)
            {
                ResetBagSize();
            }
            else
            {
                InitLeftPanel();
            }
            InitLevelUpPanel(lGuid);

            MessageTipManager.ShowTips(85010);

            LevelUpEffect.SetActive(false);
            LevelUpEffect.SetActive(true);
        }

        public void OnAutoDecomposeBtnClick(GameObject go)
        {
            ShowDecomposePanel();
        }

        /// <summary>
        /// Toggles one grid cell in and out of the selection. Padding cells with no item or a
        /// negative guid are ignored. The Contains checks keep DecomposeItemList consistent even if
        /// the cell's select flag and the list disagree. The exp preview is recomputed after every
        /// toggle.
        /// </summary>
        public void OnDecomposeUnitClick(GameObject go)
        {
            UIItemCtrl unit = CheckAndAddComp<UIItemCtrl>(go, true);

            if (unit == null)
            {
                return;
            }

            if (unit.Item == null)
            {
                return;
            }

            if (unit.Item.ItemGuid < 0)
            {
                return;
            }

            if (unit.IsSelect)
            {
                if (DecomposeItemList.Contains(unit.Item.ItemGuid))
                {
                    DecomposeItemList.Remove(unit.Item.ItemGuid);
                }
                unit.SetSelect(false);
            }
            else
            {
                if (!DecomposeItemList.Contains(unit.Item.ItemGuid))
                {
                    DecomposeItemList.Add(unit.Item.ItemGuid);
                }
                unit.SetSelect(true);
            }

            ResetDecomposeExp();
        }

        /// <summary>
        /// Flips and persists the show-all flag, then rebuilds the grid. The rebuild also discards
        /// manual picks and reapplies the automatic preselection.
        /// </summary>
        public void OnShowAllToggleChange(GameObject go)
        {
            IsShowAll = !IsShowAll;
            PlayerPreferenceData.JuHunDecomposeShowAll = IsShowAll;
            DecomposeSp.SetActive(IsShowAll);
            InitDecomposePanel();
        }

        /// <summary>
        /// Does nothing with an empty selection. Otherwise all guids go out in one request, the
        /// local selection is cleared and the popup closes. The bag is redrawn later, when
        /// ET_JUHUN_ON_DECOMPOSE arrives.
        /// </summary>
        public void OnDecomposeBtnClick(GameObject go)
        {
            if (DecomposeItemList.Count <= 0)
            {
                return;
            }

            GC_DispatchEventList.GC_SearchFriend_Ret.CG_DecomposeJuHun_Ask ask = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_DecomposeJuHun_Ask();

            ask.List.AddRange(DecomposeItemList);

            Shark.NetworkSystem.Instance.SendMessage(ask);

            DecomposeItemList.Clear();

            OnCloseDecomposeBtnClick(rootObj);
        }

        /// <summary>
        /// The clicked button's GameObject name is the quality value; non-numeric names and values
        /// outside 3 to 5 are ignored. For example, a name of "4" sets MaskQuily to 4, saves it,
        /// rebuilds the grid and closes the mask popup.
        /// </summary>
        public void OnDecomposeMaskBtnClick(GameObject go)
        {
            int value = -1;
            if (!Int32.TryParse(go.name, out value))
            {
                return;
            }
            if (value < 3 || value > 5)
            {
                return;
            }

            MaskQuily = value;

            PlayerPreferenceData.JuHunDecomposeMask = MaskQuily;

            InitDecomposePanel();
            DecomposeMaskPanel.SetActive(false);
        }

        public void OnShowDecomposeMaskPanelBtnClick(GameObject go)
        {
            DecomposeMaskPanel.SetActive(true);
        }

        public void OnCloseDecomposeMaskPanelBtnClick(GameObject go)
        {
            DecomposeMaskPanel.SetActive(false);
        }

        /// <summary>
        /// CommonCloseUI plays the close animation, and the callback then deactivates the panel.
        /// </summary>
        public void OnCloseDecomposeBtnClick(GameObject go)
        {
            UIAnimationUtil.CommonCloseUI(DecomposePanel, OnDecomposePanelClose);
        }

        private void OnDecomposePanelClose()
        {
            DecomposePanel.SetActive(false);
        }

        public void OnDecomposeHelpBtnClick(GameObject go)
        {
            // Both texts are looked up by key in the client string dictionary.
            string description = StrDictionary.GetClientDictionaryString("#{85000}");
            HelpTipsUI.OpenWaitBox(StrDictionary.GetClientDictionaryString("#{85001}"), description, NGUIText.Alignment.Left);
        }

        public void OnAttrBtnClick(GameObject go)
        {
            ShowAttrPanel();
        }

        public void OnCloseAttrBtnClick(GameObject go)
        {
            UIAnimationUtil.CommonCloseUI(AttrPanel, OnAttrPanelClose);
        }

        private void OnAttrPanelClose()
        {
            AttrPanel.SetActive(false);
        }

        /// <summary>
        /// Opens the compose UI. Once it reports back, the callback fires ET_ON_GOTO_COMPOSE_UI
        /// with the JuHun tab so that screen can switch to it.
        /// </summary>
        public void OnGotoComposeUIBtnClick(GameObject go)
        {
            UIManager.ShowUI((int)EUIID.UI_Compose, delegate (bool bSucc, object[] param)
            {
                CEventManager.Instance.FireEvent(EEventType.ET_ON_GOTO_COMPOSE_UI, (int)EUIEquipTab.Equip_JuHun);
            });
        }

        /// <summary>
        /// Checks locally before sending. The panel and the slots are updated only when
        /// ET_JUHUN_ON_LEVEL_UP comes back.
        /// </summary>
        public void OnLevelUpBtnClick(GameObject go)
        {
            if (LevelUpGuid < 0)
            {
                return;
            }

            if (!JuHunData.CanLevelUp(LevelUpGuid))
            {
                return;
            }

            GC_DispatchEventList.GC_SearchFriend_Ret.CG_LevelUpJuHun_Ask ask = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_LevelUpJuHun_Ask();
            ask.Guid = LevelUpGuid;

            Shark.NetworkSystem.Instance.SendMessage(ask);
        }

        /// <summary>
        /// LevelUpGuid is reset immediately, while the panel is still animating closed, so the
        /// level-up button cannot send for the old target.
        /// </summary>
        public void OnCloseLevelPanelBtnClick(GameObject go)
        {
            UIAnimationUtil.CommonCloseUI(LevelUpPanel, OnLevelPanelClose);
            LevelUpGuid = -1;
        }

        private void OnLevelPanelClose()
        {
            LevelUpPanel.SetActive(false);
        }

        /// <summary>
        /// Requests equipping a bag item when CanEquipJuHunData passes with its second argument
        /// true. ResetBagUnit calls the same check with false for the better-item hint.
        /// </summary>
        public void OnBagUnitDoubleClick(GameObject go)
        {
            UIItemCtrl unit = CheckAndAddComp<UIItemCtrl>(go, true);

            if (unit == null)
            {
                return;
            }

            if (unit.Item == null)
            {
                return;
            }

            if (!JuHunData.CanEquipJuHunData(unit.Item.ItemGuid, true))
            {
                return;
            }

            GC_DispatchEventList.GC_SearchFriend_Ret.CG_EquipJuHun_Ask ask = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_EquipJuHun_Ask();
            ask.Guid = unit.Item.ItemGuid;

            NetworkSystem.Instance.SendMessage(ask);

            UIManager.CloseAllTipUI();
        }

        /// <summary>
        /// Requests unequipping the item in a core or equipped slot when CanUnEquipJuHun allows it.
        /// </summary>
        public void OnEquipUnitDoubleClick(GameObject go)
        {
            UIItemCtrl unit = CheckAndAddComp<UIItemCtrl>(go, true);

            if (unit == null)
            {
                return;
            }

            if (unit.Item == null)
            {
                return;
            }

            if (!JuHunData.CanUnEquipJuHun(unit.Item.ItemGuid))
            {
                return;
            }

            GC_DispatchEventList.GC_SearchFriend_Ret.CG_UnEquipJuHun_Ask ask = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_UnEquipJuHun_Ask();
            ask.Guid = unit.Item.ItemGuid;

            NetworkSystem.Instance.SendMessage(ask);

            UIManager.CloseAllTipUI();
        }

        public void OnHelpBtnClick(GameObject go)
        {
            string title = StrDictionary.GetClientDictionaryString("#{85014}");
            string description = StrDictionary.GetClientDictionaryString("#{85013}");
            HelpTipsUI.OpenWaitBox(title, description, NGUIText.Alignment.Left);
        }

        /// <summary>
        /// Draws the slots, then the bag.
        /// </summary>
        void Init()
        {
            InitLeftPanel();
            ResetBagSize();
        }

        void InitLeftPanel()
        {
            for (int i = 0; i < EquipedList.Length; i++)
            {
                ResetUnit(EquipedList[i], i);
            }
            ResetUnit(Core, -1);
        }

        /// <summary>
        /// nIndex is -1 for the core slot and 0 to 5 for equipped slots. A slot is locked when it
        /// has no data (index past EquipedJuHunList), empty when it has data with Guid &lt;= 0, and
        /// valid when Guid &gt; 0. The child objects "Name", "Empty", "Lock" and "RedPoint" are
        /// optional and are switched by these states. For example, with four entries in
        /// EquipedJuHunList, indexes 4 and 5 are drawn locked.
        /// </summary>
        void ResetUnit(UIItemCtrl ctrl, int nIndex)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunDataUnit juHunUnitData = null;
            if (nIndex >= 0 && nIndex < JuHunData.EquipedJuHunList.Count)
            {
                juHunUnitData = JuHunData.EquipedJuHunList[nIndex];
            }
            else if (nIndex < 0)
            {
                juHunUnitData = JuHunData.JuHunCoreUnit;
            }

            Shark.Tab_CommonItem itemData = null;
            if (juHunUnitData != null)
            {
                itemData = DataInstance<Tab_CommonItem>.Instance.GetDataById(juHunUnitData.Id);
            }
            bool bLocked = juHunUnitData == null;
            bool bEmpty = juHunUnitData != null && juHunUnitData.Guid <= 0;
            bool bValid = juHunUnitData != null && juHunUnitData.Guid > 0;
            bool bLevelUp = bValid && JuHunData.CanLevelUp(juHunUnitData.Guid);

            //图标
            if (bLocked || bEmpty)
            {
                ctrl.ChangeItem(null);
            }
            else
            {
                // Reuses the slot's CItem when it has one. ItemCount carries the level, and the
                // count label is then overwritten with GetLevelString text, which is blank for
                // items that cannot level.
                Games.Item.CItem item = ctrl.Item;
                if (item == null)
                {
                    item = new Games.Item.CItem();
                }
                item.CleanUp();
                item.ItemId = juHunUnitData.Id;
                item.ItemGuid = juHunUnitData.Guid;
                item.ItemCount = juHunUnitData.Level;
                ctrl.ChangeItem(item);
            }

            Transform trans = ctrl.rootTransform;

            //<名字>
            Transform nameTransform = trans.Find("Name");
            if (nameTransform != null)
            {
                nameTransform.gameObject.SetActive(bValid);
                // The name label is shown only for valid slots. It keeps its old text if the item
                // table has no row.
                if (bValid)
                {
                    if (itemData != null)
                    {
                        UIManager.SetLabel(nameTransform.GetComponent<UILabel>(), itemData.Name);
                    }
                }
            }
            //</名字>

            //<位置空白>
            Transform transform = trans.Find("Empty");
            if (transform != null)
            {
                transform.gameObject.SetActive(bEmpty);
            }
            //</位置空白>

            //<等级>
            ctrl.SetCountLabel(bEmpty ? "" : GetLevelString(juHunUnitData));
            //</等级>

            //<锁>
            Transform lockPanel = trans.Find("Lock");
            if (lockPanel != null)
            {
                lockPanel.gameObject.SetActive(bLocked);
                // Only locked slots fill the unlock-level label, using the value from
                // GetUnLockLevel.
                if (juHunUnitData == null)
                {
                    Transform unLockLevel = lockPanel.Find("UnLockLevel");
                    if (unLockLevel != null)
                    {
                        UIManager.SetLabel(unLockLevel.GetComponent<UILabel>(), GetUnLockLevel(nIndex));
                    }
                }
            }
            //</锁>

            //<可升级>
            Transform redPoint = trans.Find("RedPoint");
            if (redPoint != null)
            {
                // The red point shows when the item can level up, or when the slot is empty and
                // some bag item can be equipped.
                redPoint.gameObject.SetActive(bLevelUp || (bEmpty && JuHunData.CanEquipJuHunAny()));
            }
            //</可升级>

            //特效
            if (nIndex >= 0)
            {
                // Keeps the slot glow in step with the item. For example, if the slot's item goes
                // from quality 3 to 4, the effect named "3" no longer matches and is returned to
                // pool key 3. GetEffect(4) then supplies a glow, and it is renamed "4". Items
                // below quality 2 or above 5 get no glow.
                if (EquipedEffect[nIndex] != null)
                {
                    int q = -1;
                    Int32.TryParse(EquipedEffect[nIndex].name, out q);
                    if (itemData == null || q != itemData.Quality)
                    {
                        RecycleEffect(EquipedEffect[nIndex]);
                        EquipedEffect[nIndex] = null;
                    }
                }
                if (EquipedEffect[nIndex] == null && itemData != null && bValid && itemData.Quality >= 2 && itemData.Quality <= 5)
                {
                    GameObject go = GetEffect(itemData.Quality);
                    go.transform.parent = trans;
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localScale = Vector3.one;
                    go.name = itemData.Quality.ToString();
                    EquipedEffect[nIndex] = go;
                }
            }
            else
            {
                // Same as the equipped case, but keys are offset by 10. A quality-5 core item uses
                // key 15 and CoreQualityEffectPrefab[5].
                if (CoreEffect != null)
                {
                    int q = -1;
                    Int32.TryParse(CoreEffect.name, out q);
                    if (itemData == null || q != 10 + itemData.Quality)
                    {
                        RecycleEffect(CoreEffect);
                        CoreEffect = null;
                    }
                }
                if (CoreEffect == null && itemData != null && bValid && itemData.Quality >= 2 && itemData.Quality <= 5)
                {
                    GameObject go = GetEffect(10 + itemData.Quality);
                    go.transform.parent = trans;
                    go.transform.localPosition = Vector3.zero;
                    go.transform.localScale = Vector3.one;
                    go.name = (itemData.Quality + 10).ToString();
                    CoreEffect = go;
                }
            }
        }

        /// <summary>
        /// Builds a fixed 440 bag cells once. The template itself becomes cell 0, named "0", and
        /// clones named "1" to "439" are parented under the bag list. Every cell gets the
        /// equip-on-double-click handler.
        /// </summary>
        void InitBagSize()
        {
            BagItemList = new UIItemCtrl[440];

            UnitPrefab.name = "0";
            BagItemList[0] = CheckAndAddComp<UIItemCtrl>(UnitPrefab, true);
            BagItemList[0].SetDoubleClick(OnBagUnitDoubleClick);

            for (int i = 0; i < 439; i++)
            {
                GameObject unit = GameObject.Instantiate(UnitPrefab, BagList.rootTransform) as GameObject;
                unit.name = (i + 1).ToString();
                UIItemCtrl ctrl = CheckAndAddComp<UIItemCtrl>(unit, true);
                BagItemList[(i + 1)] = ctrl;
                BagItemList[(i + 1)].SetDoubleClick(OnBagUnitDoubleClick);
            }
            BagList.ResetPosition();
            ScrollView.ResetPosition();

        }

        /// <summary>
        /// Redraws max(current count, OldCount) cells, stopping at the 440 that exist. For example,
        /// if the bag had 30 items and now has 25, cells 25 to 29 are redrawn as empty.
        /// </summary>
        void ResetBagSize()
        {
            int Count = JuHunData.JuHunBagList.Count;
            OldCount = Mathf.Max(Count, OldCount);

            for (int i = 0; i < OldCount; i++)
            {
                if (i >= BagItemList.Length)
                {
                    break;
                }
                ResetBagUnit(BagItemList[i], i);
            }
        }

        /// <summary>
        /// Cells past the end of JuHunBagList are drawn empty. Filled cells reuse their CItem, and
        /// ShowBetterEffect is driven by CanEquipJuHunData(guid, false).
        /// </summary>
        void ResetBagUnit(UIItemCtrl ctrl, int nIndex)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunDataUnit juHunUnitData = null;

            if (nIndex >= 0 && nIndex < JuHunData.JuHunBagList.Count)
            {
                juHunUnitData = JuHunData.JuHunBagList[nIndex];
            }

            Shark.Tab_CommonItem itemData = null;
            if (juHunUnitData != null)
            {
                itemData = DataInstance<Tab_CommonItem>.Instance.GetDataById(juHunUnitData.Id);
            }
            bool bEmpty = juHunUnitData == null;

            //图标
            if (bEmpty)
            {
                ctrl.ChangeItem(null);
            }
            else
            {
                Games.Item.CItem item = ctrl.Item;
                if (item == null)
                {
                    item = new Games.Item.CItem();
                }
                item.CleanUp();
                item.ItemId = juHunUnitData.Id;
                item.ItemGuid = juHunUnitData.Guid;
                item.ItemCount = juHunUnitData.Level;
                ctrl.ChangeItem(item);

                ctrl.ShowBetterEffect(JuHunData.CanEquipJuHunData(juHunUnitData.Guid, false));
            }

            Transform nameTransform = ctrl.rootTransform.Find("Name");
            if (nameTransform != null)
            {
                nameTransform.gameObject.SetActive(!bEmpty);
                if (!bEmpty)
                {
                    if (itemData != null)
                    {
                        UIManager.SetLabel(nameTransform.GetComponent<UILabel>(), itemData.Name);
                    }
                }
            }

            //<等级>
            ctrl.SetCountLabel(bEmpty ? "" : GetLevelString(juHunUnitData));
            //</等级>
        }

        /// <summary>
        /// Opens the decompose popup with pop animation 1. Before building the grid it calls
        /// ClearItemClick on every bag and equipped control and closes open tips.
        /// </summary>
        void ShowDecomposePanel()
        {
            UIAnimationUtil.AddPopUIAnimation(1, DecomposePanel);
            for (int i = 0; i < BagItemList.Length; i++)
            {
                BagItemList[i].ClearItemClick();
            }
            for (int i = 0; i < EquipedList.Length; i++)
            {
                EquipedList[i].ClearItemClick();
            }
            UIManager.CloseAllTipUI();

            InitDecomposePanel();
        }

        /// <summary>
        /// Grid size is the bag count plus 30, capped at 440, then rounded up to a multiple of 6,
        /// and never smaller than the existing child count. For example, a 20-item bag gives 50,
        /// which rounds up to 54.
        /// </summary>
        void InitDecomposePanel()
        {
            DecomposeItemList.Clear();

            int nCount = JuHunData.JuHunBagList.Count;
            nCount = Mathf.Min(440, nCount + 30);
            int rest = nCount % 6;
            if (rest > 0)
            {
                nCount += 6 - rest;
            }

            nCount = Mathf.Max(nCount, DecomposeList.transform.childCount);

            // realChildCount is kept separate from i because hidden items take no cell. The next
            // visible item reuses the same child.
            int realChildCount = 0;
            for (int i = 0; i < nCount; i++)
            {
                GameObject go = null;
                if (realChildCount < DecomposeList.transform.childCount)
                {
                    go = DecomposeList.transform.GetChild(realChildCount).gameObject;
                }

                if (go == null)
                {
                    go = GameObject.Instantiate(DecomposePrefab, DecomposeList.transform) as GameObject;
                }

                var ctrl = CheckAndAddComp<UIItemCtrl>(go, true);
                // Assigned on every rebuild; the = assignment replaces the previous handler
                // instead of adding another.
                UIEventListener.Get(go).onClick = this.OnDecomposeUnitClick;

                realChildCount++;

                // Cells past the end of the bag are shown empty and unselected.
                if (i >= JuHunData.JuHunBagList.Count)
                {
                    ResetDecomposeUnit(go.transform, null, false); continue;
                }

                var unit = JuHunData.JuHunBagList[i];
                // A result of -1 hides the item, 0 shows it unselected, and 1 shows it selected
                // and adds its guid to DecomposeItemList.
                int decomposeReason = CanDecomposeUnit(unit, IsShowAll);
                if (decomposeReason < 0)
                {
                    realChildCount--;//不可见个数--
                    continue;
                }
                else if (decomposeReason == 0)
                {
                    ResetDecomposeUnit(go.transform, unit, false);
                }
                else
                {
                    ResetDecomposeUnit(go.transform, unit, true);
                    DecomposeItemList.Add(unit.Guid);
                }
            }

            // After the cells are laid out, the grid is repositioned, the scroll is reset, the exp
            // preview is recomputed and the mask label shows the quality name for MaskQuily.
            DecomposeList.Reposition();

            DecomposeScrollView.ResetPosition();

            ResetDecomposeExp();

            UIManager.SetLabel(DecomposeMaskLabel, string.Format("{0}及以下", ixlavo.hotfix.Utils.GetQualityName(MaskQuily)));

        }

        /// <summary>
        /// The selection is cleared first so a reused child never keeps an old highlight. A null
        /// unit only blanks the cell.
        /// </summary>
        void ResetDecomposeUnit(Transform trans, GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunDataUnit vUnit, bool bSelect)
        {
            bool bEmpty = vUnit == null;
            UIItemCtrl ctrl = CheckAndAddComp<UIItemCtrl>(trans.gameObject, true);
            if (ctrl == null)
            {
                return;
            }
            ctrl.SetSelect(false);
            if (bEmpty)
            {
                ctrl.ChangeItem(null);
                return;
            }
            Games.Item.CItem item = ctrl.Item;
            if (item == null)
            {
                item = new Games.Item.CItem();
            }
            item.CleanUp();
            item.ItemId = vUnit.Id;
            item.ItemGuid = vUnit.Guid;
            item.ItemCount = vUnit.Level;
            ctrl.ChangeItem(item);
            ctrl.SetCountLabel(GetLevelString(vUnit));
            ctrl.SetSelect(bSelect);
        }

        /// <summary>
        /// Only attribute types 0 and 3 are candidates, and items without a table row are hidden.
        /// Items that cannot level are always preselected. Items above MaskQuily are shown
        /// unselected when show-all is on and hidden otherwise. The rest are compared with other
        /// bag items that share an attribute id.
        /// </summary>
        int CanDecomposeUnit(GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunDataUnit vUnit, bool bShowAll)
        {
            Shark.Tab_JuHunAttr juHunUnitData = DataInstance<Tab_JuHunAttr>.Instance.GetDataById(vUnit.Id);
            if (juHunUnitData == null)
            {
                return -1;
            }
            if(juHunUnitData.Type != 3 && juHunUnitData.Type != 0)
            {
                return -1;
            }
            if (juHunUnitData.LevelupType < 0)
            {
                return 1;
            }

            Shark.Tab_CommonItem itemData1 = DataInstance<Tab_CommonItem>.Instance.GetDataById(vUnit.Id);
            if (itemData1 == null)
            {
                return -1;
            }
            if (itemData1.Quality > MaskQuily)
            {
                if (IsShowAll)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }

            // Scans the bag for another item sharing an attribute. A better one elsewhere, or an
            // equal one placed earlier, makes this item preselected. For example, quality-3 copies
            // at bag positions 2 and 7: position 7 meets position 2 before finding itself and
            // returns 1, while position 2 finds itself first and falls through, so the first copy
            // is kept.
            int count1 = JuHunData.JuHunBagList.Count;
            bool bFindSelf = false;
            for (int i = 0; i < count1; i++)
            {
                var unit = JuHunData.JuHunBagList[i];
                if (vUnit.Guid == unit.Guid)
                {
                    bFindSelf = true;
                    continue;
                }

                Shark.Tab_JuHunAttr juHunUnitData2 = DataInstance<Tab_JuHunAttr>.Instance.GetDataById(unit.Id);
                if (juHunUnitData2 == null)
                {
                    continue;
                }

                Shark.Tab_CommonItem itemData2 = DataInstance<Tab_CommonItem>.Instance.GetDataById(unit.Id);
                if (itemData2 == null)
                {
                    continue;
                }
                //品质相同的，取决定性属性
                if (!HaveSameAttr(juHunUnitData, juHunUnitData2))
                {
                    continue;
                }
                if (itemData1.Quality < itemData2.Quality)
                {
                    return 1;
                }
                if (!bFindSelf && itemData1.Quality == itemData2.Quality)
                {
                    return 1;
                }
            }

            // No better or earlier equal duplicate was found, so the item is shown unselected only
            // in show-all mode.
            return bShowAll ? 0 : -1;
        }

        /// <summary>
        /// Adds up the decompose exp of the selected guids and shows the current JuHun exp followed
        /// by "+N" in a separate color, omitted when N is 0. For example, a balance of 500 with 120
        /// selected reads "500+120". The decompose button is enabled only when the sum is above 0.
        /// </summary>
        void ResetDecomposeExp()
        {
            int Exp1 = 0;
            for (int i = 0; i < DecomposeItemList.Count; i++)
            {
                Exp1 += JuHunData.GetJuHunDecomposeExp(DecomposeItemList[i]);
            }
            int Exp2 = GameManager.gameManager.PlayerDataPool.Money.GetMoney_JuHunExp();
            UIManager.SetLabel(DecomposeExp, ChatTool.SetTextColor(ColorManager.UITextColor[(int)EUITextColor.EWhiteWord1], Exp2.ToString() + ChatTool.SetTextColor("[007c14]", (Exp1 > 0 ? "+" + Exp1 : ""))));

            DecomposeBtn.isEnabled = (Exp1 > 0);
        }

        /// <summary>
        /// Returns "" for a null unit, a missing attribute row or an item that cannot level, and
        /// "Lv.N" otherwise.
        /// </summary>
        string GetLevelString(Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunDataUnit vUnit)
        {
            if (vUnit == null)
            {
                return "";
            }

            Shark.Tab_JuHunAttr juHunUnitData = DataInstance<Tab_JuHunAttr>.Instance.GetDataById(vUnit.Id);
            if (juHunUnitData == null)
            {
                return "";
            }

            if (juHunUnitData.LevelupType < 0)
            {
                return "";
            }

            return string.Format("Lv.{0}", vUnit.Level);
        }

        /// <summary>
        /// Negative ids are unused attribute entries. Returns true at the first id present in both
        /// lists.
        /// </summary>
        bool HaveSameAttr(Shark.Tab_JuHunAttr vData1, Shark.Tab_JuHunAttr vData2)
        {
            for (int i = 0; i < vData1.AttrIDList.Count; i++)
            {
                if (vData1.AttrIDList[i] >= 0)
                {
                    for (int j = 0; j < vData2.AttrIDList.Count; j++)
                    {
                        if (vData2.AttrIDList[j] >= 0 && vData1.AttrIDList[i] == vData2.AttrIDList[j])
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Opens with pop animation 2 and lists attribute rows for the core item (when its Guid is
        /// positive) and then the equipped items, skipping negative guids. Rows are reused by
        /// position, and children past the final count are hidden.
        /// </summary>
        void ShowAttrPanel()
        {
            UIAnimationUtil.AddPopUIAnimation(2, AttrPanel);

            int nCount = 0;
            if (JuHunData.JuHunCoreUnit != null && JuHunData.JuHunCoreUnit.Guid > 0)
            {
                nCount = ResetAttrUnit(nCount, JuHunData.JuHunCoreUnit);
            }

            for (int i = 0; i < JuHunData.EquipedJuHunList.Count; i++)
            {
                var unit = JuHunData.EquipedJuHunList[i];
                if (unit.Guid < 0)
                {
                    continue;
                }
                nCount = ResetAttrUnit(nCount, unit);
            }

            for (int i = nCount; i < AttrList.transform.childCount; i++)
            {
                AttrList.transform.GetChild(i).gameObject.SetActive(false);
            }

            AttrList.Reposition();

            AttrScrollView.ResetPosition();
        }

        /// <summary>
        /// Writes one row per non-negative attribute id, starting at child nCount, and instantiates
        /// AttrPrefab when the existing children run out. Returns the advanced count so the caller
        /// can chain units.
        /// </summary>
        int ResetAttrUnit(int nCount, GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunDataUnit vUnit)
        {
            if (vUnit.Guid < 0)
            {
                return nCount;
            }

            Shark.Tab_JuHunAttr juHunUnitData = DataInstance<Tab_JuHunAttr>.Instance.GetDataById(vUnit.Id);
            if (juHunUnitData == null)
            {
                return nCount;
            }

            for (int i = 0; i < juHunUnitData.AttrIDList.Count; i++)
            {
                if (juHunUnitData.AttrIDList[i] >= 0)
                {
                    GameObject go = null;
                    if (nCount < AttrList.transform.childCount)
                    {
                        go = AttrList.transform.GetChild(nCount).gameObject;
                    }

                    if (go == null)
                    {
                        go = GameObject.Instantiate(AttrPrefab, AttrList.transform) as GameObject;
                    }

                    go.SetActive(true);

                    nCount++;

                    Transform aIdTran = go.transform.Find("AttrId");
                    if (aIdTran != null)
                    {
                        UIManager.SetLabel(aIdTran.GetComponent<UILabel>(),
                                         StrDictionary.GetClientDictionaryString("#{" + juHunUnitData.AttrIDList[i] + "}"));
                    }

                    Transform aValueTran = go.transform.Find("AttrValue");
                    if (aValueTran != null)
                    {
                        string content = StrDictionary.GetClientDictionaryString("#{" + juHunUnitData.AttrIDList[i] + "}") + " ";
                        // Value at level L is base + inc × (L − 1) + range × (L − 1) × L / 2,
                        // truncated to int. For example, with base 100, inc 10, range 2 and L = 3,
                        // that is 100 + 20 + 6 = 126.
                        int nValue = (int)(juHunUnitData.AttrValueList[i] + juHunUnitData.AttrValueIncList[i] * (vUnit.Level - 1) + juHunUnitData.AttrValueIncRangeList[i] * (vUnit.Level - 1) * vUnit.Level / 2.0f);
                        UIManager.SetLabel(aValueTran.GetComponent<UILabel>(),
                                            content + ChatTool.SetTextColor(ColorManager.ItemQualityColor[0], UIManager.GetAttrValueStringIncOrDel(nValue, (EPropertyType)(juHunUnitData.AttrIDList[i]))));
                    }
                }
            }
            return nCount;
        }

        /// <summary>
        /// Maps the slot index to a fixed level: 340 for the core (negative index), and 325, 330,
        /// 335 and 340 for indexes 2 to 5. Other indexes give 0. The number is followed by a
        /// dictionary suffix.
        /// </summary>
        string GetUnLockLevel(int index)
        {
            int level = 0;
            if (index < 0)
            {
                level = 340;
            }
            else if (index == 2)
            {
                level = 325;
            }
            else if (index == 3)
            {
                level = 330;
            }
            else if (index == 4)
            {
                level = 335;
            }
            else if (index == 5)
            {
                level = 340;
            }
            return string.Format("{0}" + StrDictionary.GetClientDictionaryString("#{1669144}"), level);
        }

        /// <summary>
        /// Opens with pop animation 2, then fills the panel.
        /// </summary>
        void ShowLevelUpPanel(long lGuid)
        {
            UIAnimationUtil.AddPopUIAnimation(2, LevelUpPanel);

            InitLevelUpPanel(lGuid);
        }

        /// <summary>
        /// LevelUpGuid is set before any lookup, so it stays set even when the method returns
        /// early. The unit is looked up among equipped items first, then in the bag. Non-levelable
        /// items leave the panel unchanged.
        /// </summary>
        void InitLevelUpPanel(long lGuid)
        {
            // Hidden here; OnLevelUp enables it again after this call.
            LevelUpEffect.SetActive(false);

            LevelUpGuid = lGuid;
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDJuHunDataUnit juHunUnit = JuHunData.GetEquipedJuHunByGuid(lGuid);
            if (juHunUnit == null)
            {
                juHunUnit = JuHunData.GetJuHunInBagByGuid(lGuid);
            }
            if (juHunUnit == null)
            {
                return;
            }

            Shark.Tab_JuHunAttr jUHunData = DataInstance<Tab_JuHunAttr>.Instance.GetDataById(juHunUnit.Id);
            if (jUHunData == null)
            {
                return;
            }

            //不可升级的
            if (jUHunData.LevelupType < 0)
            {
                return;
            }

            //升级数据
            bool bMaxLevel = false;
            // Selects the QualityList column that holds the required exp, so LevelupType 1 reads
            // column 0.
            int index = jUHunData.LevelupType - 1;
            // The row is keyed by current level. The item counts as max level when there is no row
            // or Level >= MaxLevel. levelUpData is read below only when not at max level.
            Shark.Tab_JuHunLevelUp levelUpData = DataInstance<Tab_JuHunLevelUp>.Instance.GetDataById(juHunUnit.Level);
            if (levelUpData == null || juHunUnit.Level >= jUHunData.MaxLevel)
            {
                bMaxLevel = true;
            }

            //图标数据
            Shark.Tab_CommonItem itemData1 = DataInstance<Tab_CommonItem>.Instance.GetDataById(juHunUnit.Id);
            if (itemData1 == null)
            {
                return;
            }

            bool bCore = false;
            UIItemCtrl itemCtrl = LevelUpEquip;
            // Core items use the core display and all others the equip display; exactly one of the
            // two is active.
            if (JuHunData.IsCore(jUHunData))
            {
                bCore = true;
                itemCtrl = LevelUpCore;
            }
            LevelUpCore.rootObj.SetActive(bCore);
            LevelUpEquip.rootObj.SetActive(!bCore);

            UIManager.SetLabel(LevelUpName, itemData1.Name);
            UIManager.SetLabel(LevelUpLevel, "LV" + juHunUnit.Level);

            Games.Item.CItem item = itemCtrl.Item;
            if (item == null)
            {
                item = new Games.Item.CItem();
            }
            item.CleanUp();
            item.ItemGuid = lGuid;
            item.ItemId = juHunUnit.Id;
            // The count is zeroed because the level is shown in the LevelUpLevel label instead.
            item.ItemCount = 0;
            itemCtrl.ChangeItem(item);

            for (int i = 0; i < jUHunData.AttrIDList.Count; i++)
            {
                if (i >= LevelUpAttr.Length)
                {
                    break;
                }
                int nattr = jUHunData.AttrIDList[i];
                LevelUpAttr[i].gameObject.SetActive(nattr >= 0);
                if (nattr >= 0)
                {
                    // Same formula as ResetAttrUnit, at the current level.
                    int nValue = (int)(jUHunData.AttrValueList[i] + (juHunUnit.Level - 1) * jUHunData.AttrValueIncList[i] + (juHunUnit.Level - 1) * juHunUnit.Level / 2.0f * jUHunData.AttrValueIncRangeList[i]);
                    string content = StrDictionary.GetClientDictionaryString("#{" + jUHunData.AttrIDList[i] + "}")
                                     + UIManager.GetAttrValueStringIncOrDel(nValue, (EPropertyType)(nattr));

                    UIManager.SetLabel(LevelUpAttr[i], content);

                    // At max level the label is centered at x = 0. Otherwise it is right-pivoted
                    // at m_LevelUpOffsetX to leave room for the AddValue child showing the
                    // next-level value.
                    LevelUpAttr[i].pivot = bMaxLevel ? UIWidget.Pivot.Center : UIWidget.Pivot.Right;

                    Vector3 v3 = LevelUpAttr[i].transform.localPosition;
                    v3.x = bMaxLevel ? 0 : m_LevelUpOffsetX;
                    LevelUpAttr[i].transform.localPosition = v3;

                    Transform aValueTran = LevelUpAttr[i].transform.Find("AddValue");
                    if (aValueTran != null)
                    {
                        aValueTran.gameObject.SetActive(!bMaxLevel);
                        if (!bMaxLevel)
                        {
                            // This is the same formula evaluated at Level + 1. With base 100, inc
                            // 10, range 2 and level 3, it gives 100 + 30 + 12 = 142, next to the
                            // current 126.
                            int nNewValue = (int)(jUHunData.AttrValueList[i] + juHunUnit.Level * jUHunData.AttrValueIncList[i] + juHunUnit.Level * (juHunUnit.Level + 1) / 2.0f * jUHunData.AttrValueIncRangeList[i]);
                            UIManager.SetLabel(aValueTran.GetComponent<UILabel>(), UIManager.GetAttrValueStringIncOrDel(nNewValue, (EPropertyType)(nattr)));
                        }
                    }
                }
            }

            // The enabled state comes from CanLevelUp; the button, exp label and max-level marker
            // are switched by bMaxLevel.
            LevelUpBtn.isEnabled = JuHunData.CanLevelUp(lGuid);

            LevelUpMaxLevel.SetActive(bMaxLevel);
            LevelUpBtn.gameObject.SetActive(!bMaxLevel);
            LevelUpNeed.gameObject.SetActive(!bMaxLevel);

            if (!bMaxLevel)
            {
                int nExp = GameManager.gameManager.PlayerDataPool.Money.GetMoney_JuHunExp();
                string expContent = "";
                // The held exp appears plain when it is strictly greater than the requirement, and
                // in ItemQualityColor[5] otherwise. The label reads "held/needed".
                if (nExp > levelUpData.QualityList[index])
                {
                    expContent += nExp.ToString();
                }
                else
                {
                    expContent += ChatTool.SetTextColor(ColorManager.ItemQualityColor[5], nExp.ToString());
                }

                UIManager.SetLabel(LevelUpNeed, ChatTool.SetTextColor(ColorManager.UITextColor[(int)EUITextColor.EWhiteWord1],
                    expContent + "/" + levelUpData.QualityList[index]));
            }
        }

        /// <summary>
        /// Takes the first pooled effect for the key and reactivates it, or instantiates a new one.
        /// Keys below 10 use QualityEffectPrefab[key], and higher keys use
        /// CoreQualityEffectPrefab[key % 10]. The caller must set parent, transform and name, since
        /// the name is what RecycleEffect reads back.
        /// </summary>
        GameObject GetEffect(int nQuality)
        {
            GameObject go = null;
            if (m_EffectDic.ContainsKey(nQuality))
            {
                List<GameObject> value = m_EffectDic[nQuality];
                if (value.Count > 0)
                {
                    go = value[0];
                    go.SetActive(true);
                    value.RemoveAt(0);
                }
            }
            if (go == null)
            {
                if (nQuality < 10)
                {
                    go = GameObject.Instantiate(QualityEffectPrefab[nQuality]) as GameObject;
                }
                else
                {
                    go = GameObject.Instantiate(CoreQualityEffectPrefab[nQuality % 10]) as GameObject;
                }
            }
            return go;
        }

        /// <summary>
        /// The pool key is parsed from the object's name, and a non-numeric name leaves the object
        /// untouched. Otherwise it is moved under UnuseEffectRoot, deactivated and appended to its
        /// key's list, which is created on first use.
        /// </summary>
        void RecycleEffect(GameObject go)
        {
            int n = -1;
            if (!Int32.TryParse(go.name, out n))
            {
                return;
            }

            go.transform.parent = UnuseEffectRoot;
            go.SetActive(false);

            if (m_EffectDic.ContainsKey(n))
            {
                m_EffectDic[n].Add(go);
            }
            else
            {
                List<GameObject> value = new List<GameObject>();
                value.Add(go);
                m_EffectDic.Add(n, value);
            }
        }

        /// <summary>
        /// Runs on ET_ON_CLOSE_LOGIN and hides the left effect and every slot glow. The glows stay
        /// referenced in EquipedEffect and CoreEffect rather than going back to the pool.
        /// </summary>
        void ChangeShader()
        {
            LeftEffect.SetActive(false);
            for (int i = 0; i < EquipedEffect.Length; i++)
            {
                if (EquipedEffect[i] != null)
                {
                    EquipedEffect[i].SetActive(false);
                }
            }
            if (CoreEffect != null)
            {
                CoreEffect.SetActive(false);
            }
        }
    }
