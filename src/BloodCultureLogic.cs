/// <summary>
/// Drives a two-tab blood panel: a level-up tab with level stats, an animated experience bar and a
/// popup listing three backpack items whose decompose request goes to the server, and a mix tab
/// listing mix entries 1 to 7 with their conditions, cost item, attributes and passive skills.
/// Awake must run InitInspector before anything else, because every other method reads the UI
/// references it copies out of the root's AttributeList. Values come from GameManager's
/// PlayerDataPool (BloodData, BackPack) and the Shark table singletons, and are re-read on every
/// refresh. Update moves the bar from OldExp/OldLevel toward NowExp/NowLevel, while a preview model
/// in FakeObj can be browsed across mix entries.
/// </summary>
public class BloodCultureLogic : ComponentBase {
    private UILabel Level;
    private UILabel NextLevel;
    private UILabel Attack;
    private UILabel NextAttack;
    private UILabel Hp;
    private UILabel NextHp;
    private UILabel Defense;
    private UILabel NextDefense;
    private UILabel m_FenJieMoney;
    private UILabel m_AttrPowerByLevel;
    private UILabel m_AttrPowerByMixLevel;
    private UILabel m_Num1;
    private UILabel m_Num2;
    private UILabel m_Num3;
    private UILabel m_DicInfo;
    private UILabel m_CurLevel;
    private UILabel m_CurExp;
    private UILabel m_LevelLimit;
    private UILabel m_MixLimit;
    /// <summary>
    /// Up to four attribute lines for the selected mix level, filled by InitMixAtt; labels past the
    /// last valid attribute are hidden.
    /// </summary>
    private UILabel[] m_MixAttr;
    /// <summary>
    /// Required-level labels for mixed slots; index is the mix ID, so SetMixItem writes entries 1
    /// to 7.
    /// </summary>
    private UILabel[] m_MixLvl;
    /// <summary>
    /// Required-level labels for unmixed slots, indexed by mix ID 1 to 7 like m_MixLvl.
    /// </summary>
    private UILabel[] m_NoMixLvl;
    /// <summary>
    /// Name labels for the mix slots, indexed by mix ID 1 to 7 in SetMixItem.
    /// </summary>
    private UILabel[] m_MaxName;
    private UILabel m_CostNum;
    private UILabel m_Level;
    private UILabel m_LockInfo;
    /// <summary>
    /// Root of the item popup: hidden in InitInspector, popped open by OnClickLevelUp and hidden
    /// again by CloseFenJie.
    /// </summary>
    private UnityEngine.GameObject FenJie;
    /// <summary>
    /// Four anchors where PlayAttrEff spawns an effect each time the animated bar passes a level.
    /// </summary>
    private UnityEngine.GameObject[] m_AttrEff;
    private UnityEngine.GameObject[] m_ItemEff;
    /// <summary>
    /// One anchor per entry of ItemId; InitItemEff spawns an effect only on anchors whose item is
    /// in the backpack.
    /// </summary>
    private UnityEngine.GameObject[] m_EffItem;
    /// <summary>
    /// FJItem1..3 show ItemId[0..2] with their backpack counts; InitFenJie refreshes them.
    /// </summary>
    private UIItemCtrl FJItem1;
    private UIItemCtrl FJItem2;
    private UIItemCtrl FJItem3;
    private UnityEngine.GameObject m_ZhiHuiMix;
    private UnityEngine.GameObject m_DeBtn;
    private UnityEngine.GameObject m_NoDeBtn;
    private UnityEngine.GameObject m_DicPanel;
    private UnityEngine.GameObject m_FenJieEff;
    private UIScrollView m_AllSkillList;
    private UIGrid m_AllSkillGrid;
    private UnityEngine.GameObject m_AllSkillObj;
    private UnityEngine.GameObject m_LevelBtn;
    private UnityEngine.GameObject m_LevelUpHui;
    private UnityEngine.GameObject m_Att;
    private UIScrollView m_AttList;
    private UIGrid m_AttGrid;
    private UnityEngine.GameObject m_AttObj;
    private UnityEngine.GameObject m_ActiveSealExp;
    private UnityEngine.GameObject m_ExpLvEfff;
    private UnityEngine.GameObject m_PeopleEff;
    private UnityEngine.GameObject m_BloodLevelUp;
    private UnityEngine.GameObject m_BloodMix;
    private UIGrid m_MixSkillGrid;
    private UnityEngine.GameObject m_MixObj;
    private UnityEngine.GameObject m_Limit;
    private UnityEngine.GameObject m_ZhiHui;
    private UnityEngine.GameObject m_NoAct;
    private UnityEngine.GameObject Act;
    private UnityEngine.GameObject m_MixBtn;
    private UnityEngine.GameObject m_NoEnough;
    /// <summary>
    /// Mix slots indexed by mix ID: InitInspector fills entries 1 to 7 and entry 0 stays null, so
    /// the loops here start at 1.
    /// </summary>
    private BloodMixItem[] m_MixItemList;
    private UIItemCtrl CostItem;
    /// <summary>
    /// Preview model; Awake points FakeTexture at the FakeObjRoot camera's target texture so the
    /// model shows in the UI, and Update ticks it every frame.
    /// </summary>
    private Games.FakeObject.FakeObject FakeObj;
    /// <summary>
    /// Experience bar; UpdateExp writes a 0..1 fill ratio, and ExpLvlEff hides an effect while the
    /// value is exactly zero.
    /// </summary>
    private UIProgressBar UIProgressBar;
    private UnityEngine.GameObject m_Red_MixItem;
    private UnityEngine.GameObject m_MixTabRed1;
    private UnityEngine.GameObject m_MixTabRed2;
    private UnityEngine.GameObject m_LevelUpTabRed1;
    private UnityEngine.GameObject m_LevelUpTabRed2;
    private UnityEngine.GameObject m_FenJieRed;
    private UnityEngine.GameObject m_LvCombatEffectRoot;
    private UnityEngine.GameObject m_MixCombatEffectRoot;
    private UnityEngine.GameObject m_RightBtn;
    private UnityEngine.GameObject m_LeftBtn;
    private UnityEngine.GameObject UnLockSprite;
    /// <summary>
    /// Six connectors between consecutive mix entries: m_Line[i-1] links list positions i-1 and i,
    /// and InitMixLine uses its Y scale as a fill amount.
    /// </summary>
    private UnityEngine.GameObject[] m_Line;
    private UIAnchor m_LevelRightTop;
    private UIAnchor m_LevelRight;
    private UIAnchor m_LevelRightBottom;
    private UIAnchor m_LevelLeftTop;
    private UIAnchor m_LevelBottom;
    private UIAnchor m_MixRightTop;
    private UIAnchor m_MixRightBottom;
    private UIAnchor m_MixRight;
    private UIAnchor m_MixLeft;
    private UIAnchor m_MixLeftTop;
    private int[] bloodName;
    /// <summary>
    /// Data IDs of the three items shown in the popup; their backpack counts drive the popup, its
    /// total and the level-up red points.
    /// </summary>
    private int[] ItemId;
    private int[] Chang;
    /// <summary>
    /// Level cap. At or above it, the level-up controls are hidden and the bar is drawn full.
    /// </summary>
    public int BloodMaxLvl;
    private int PROPERTY_DESC_STR_DICT_ID_STA;
    private UITexture FakeTexture;
    /// <summary>
    /// Group name for the two effects OnEnable creates, so OnDisable can remove both with one
    /// RemoveByGroupName call.
    /// </summary>
    private string EFFECT_NAME_ZhanDouli;
    /// <summary>
    /// Default model ID per MenPai, indexed by MenPai / 10 - 1; MenPai 20 gives index 1 and model
    /// 600005. Only MenPai values from 10 to 49 give a valid index.
    /// </summary>
    private int[] m_TypeId;
    /// <summary>
    /// Sprite names are built as "Name_" + (MenPai / 10 - 1) + NameIconId, with "0" standing in for
    /// the default model.
    /// </summary>
    private UISprite m_BloodName;
    private UISprite m_LevelName;
    /// <summary>
    /// Mix ID whose model is on show; 0 means the default model from m_TypeId. GetLeftId and
    /// GetRightId step from this value.
    /// </summary>
    private int CurShowId;
    /// <summary>
    /// Mix ID selected on the mix tab; the matching mix-level row is SelectBloodIndex * 1000 + 1,
    /// so ID 3 reads row 3001.
    /// </summary>
    private int SelectBloodIndex;
    /// <summary>
    /// NowExp/NowLevel are the target values read from BloodData; OldExp/OldLevel are where the bar
    /// is drawn, and Update walks them toward the target.
    /// </summary>
    private int NowExp;
    private int OldExp;
    private int NowLevel;
    private int OldLevel;
    /// <summary>
    /// Set by OnLevelUp so that the next time the bar wraps past a level, OldLevel jumps straight
    /// to NowLevel instead of animating each level in turn.
    /// </summary>
    private bool IsLevelUp;
    /// <summary>
    /// For each ItemId entry, whether the backpack held at least one at the last InitFenJie;
    /// InitItemEff reads it.
    /// </summary>
    private bool[] ItemNum;

    /// <summary>
    /// Resets the per-instance state and tables; InitInspector calls it first so ItemNum and
    /// FakeObj exist before any refresh uses them.
    /// </summary>
    private void InitVariables() {
        this.ItemNum = new bool[3];
        this.IsLevelUp = false;
        this.CurShowId = 0;
        // -1 means no mix entry is selected until FirstSelectIndex or SetSelectIndex picks one.
        this.SelectBloodIndex = -1;
        this.m_TypeId = new int[]{600004, 600005, 600006, 600007};
        this.PROPERTY_DESC_STR_DICT_ID_STA = 20000;
        this.EFFECT_NAME_ZhanDouli = "BG_ui_zhandouli_01_pop";
        this.BloodMaxLvl = 200;
        this.Chang = new int[]{174, 94, 152, 162, 204, 184};
        this.ItemId = new int[]{103000600, 103000601, 103000602};
        this.bloodName = new int[]{2, 2, 1, 4, 3};
        this.FakeObj = new Games.FakeObject.FakeObject();
    }

    /// <summary>
    /// Copies references out of the AttributeList on the root transform by fixed list positions;
    /// each position must match how the prefab's lists are ordered, or the wrong objects get wired
    /// up.
    /// </summary>
    private void InitInspector() {
        this.InitVariables();
        AttributeList list = base.rootTransform.GetComponent<AttributeList>();
        System.Collections.Generic.List<UnityEngine.GameObject> lstGameObj = list.m_lstGameObj;
        // Adds a BloodMixItem to objects 38..44 and gives each its slot number i - 37, so object
        // 38 becomes slot 1 and object 44 slot 7, the same numbers as the mix IDs.
        for (int i = 38; i <= 44; i++) {
            this.CheckAndAddComp<BloodMixItem>(lstGameObj[i], true, null).InitInspector(i - 37);
        }
        this.m_AttrEff = new UnityEngine.GameObject[4];
        this.m_EffItem = new UnityEngine.GameObject[3];
        this.m_MixItemList = new BloodMixItem[8];
        this.m_Line = new UnityEngine.GameObject[6];
        // Each item slot shares quality-effect object 74 and title object 75; its button's click
        // list is cleared first so only the slot's own BtnOnClick remains.
        this.FJItem1 = this.CheckAndAddComp<UIItemCtrl>(lstGameObj[8], true, null);
        this.FJItem1.SetQualityEffect(lstGameObj[74]);
        this.FJItem1.SetItemTitle(lstGameObj[75]);
        this.FJItem1.rootObj.GetComponent<UIButton>().onClick.Clear();
        this.FJItem1.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(this.FJItem1.BtnOnClick)));
        this.CostItem = this.CheckAndAddComp<UIItemCtrl>(lstGameObj[45], true, null);
        this.CostItem.SetQualityEffect(lstGameObj[74]);
        this.CostItem.SetItemTitle(lstGameObj[75]);
        this.CostItem.rootObj.GetComponent<UIButton>().onClick.Clear();
        this.CostItem.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(this.CostItem.BtnOnClick)));
        this.FJItem2 = this.CheckAndAddComp<UIItemCtrl>(lstGameObj[9], true, null);
        this.FJItem2.SetQualityEffect(lstGameObj[74]);
        this.FJItem2.SetItemTitle(lstGameObj[75]);
        this.FJItem2.rootObj.GetComponent<UIButton>().onClick.Clear();
        this.FJItem2.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(this.FJItem2.BtnOnClick)));
        this.FJItem3 = this.CheckAndAddComp<UIItemCtrl>(lstGameObj[10], true, null);
        this.FJItem3.SetQualityEffect(lstGameObj[74]);
        this.FJItem3.SetItemTitle(lstGameObj[75]);
        this.FJItem3.rootObj.GetComponent<UIButton>().onClick.Clear();
        this.FJItem3.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(this.FJItem3.BtnOnClick)));
        this.FJItem1 = ComponetFactory.Inst.GetComponent<UIItemCtrl>(lstGameObj[8], null);
        this.FenJie = lstGameObj[0];
        // Popup starts hidden; OnClickLevelUp opens it.
        this.FenJie.SetActive(false);
        this.m_AttrEff[0] = lstGameObj[1];
        this.m_AttrEff[1] = lstGameObj[2];
        this.m_AttrEff[2] = lstGameObj[3];
        this.m_AttrEff[3] = lstGameObj[4];
        this.m_EffItem[0] = lstGameObj[5];
        this.m_EffItem[1] = lstGameObj[6];
        this.m_EffItem[2] = lstGameObj[7];
        this.m_ZhiHuiMix = lstGameObj[11];
        this.m_DeBtn = lstGameObj[12];
        this.m_NoDeBtn = lstGameObj[13];
        this.m_DicPanel = lstGameObj[14];
        this.m_FenJieEff = lstGameObj[15];
        this.m_AllSkillList = lstGameObj[16].GetComponent<UIScrollView>();
        this.m_AllSkillGrid = lstGameObj[17].GetComponent<UIGrid>();
        this.m_AllSkillObj = lstGameObj[18];
        this.m_LevelBtn = lstGameObj[19];
        this.m_LevelUpHui = lstGameObj[20];
        this.m_Att = lstGameObj[21];
        this.m_AttList = lstGameObj[22].GetComponent<UIScrollView>();
        this.m_AttGrid = lstGameObj[23].GetComponent<UIGrid>();
        this.m_AttObj = lstGameObj[24];
        this.m_ActiveSealExp = lstGameObj[25];
        this.m_ExpLvEfff = lstGameObj[26];
        this.m_PeopleEff = lstGameObj[27];
        this.m_BloodLevelUp = lstGameObj[28];
        this.m_BloodMix = lstGameObj[29];
        // Mix tab starts hidden so the level-up tab is what shows first.
        this.m_BloodMix.SetActive(false);
        this.m_MixSkillGrid = lstGameObj[30].GetComponent<UIGrid>();
        this.m_MixObj = lstGameObj[31];
        this.m_Limit = lstGameObj[32];
        this.m_ZhiHui = lstGameObj[33];
        this.m_NoAct = lstGameObj[34];
        this.Act = lstGameObj[35];
        this.m_MixBtn = lstGameObj[36];
        this.m_NoEnough = lstGameObj[37];
        // Slots are stored at their mix ID; m_MixItemList[0] is left null.
        this.m_MixItemList[1] = ComponetFactory.Inst.GetComponent<BloodMixItem>(lstGameObj[38], null);
        this.m_MixItemList[2] = ComponetFactory.Inst.GetComponent<BloodMixItem>(lstGameObj[39], null);
        this.m_MixItemList[3] = ComponetFactory.Inst.GetComponent<BloodMixItem>(lstGameObj[40], null);
        this.m_MixItemList[4] = ComponetFactory.Inst.GetComponent<BloodMixItem>(lstGameObj[41], null);
        this.m_MixItemList[5] = ComponetFactory.Inst.GetComponent<BloodMixItem>(lstGameObj[42], null);
        this.m_MixItemList[6] = ComponetFactory.Inst.GetComponent<BloodMixItem>(lstGameObj[43], null);
        this.m_MixItemList[7] = ComponetFactory.Inst.GetComponent<BloodMixItem>(lstGameObj[44], null);
        this.UIProgressBar = lstGameObj[46].GetComponent<UIProgressBar>();
        this.m_Red_MixItem = lstGameObj[47];
        this.m_MixTabRed1 = lstGameObj[48];
        this.m_MixTabRed2 = lstGameObj[49];
        this.m_LevelUpTabRed1 = lstGameObj[50];
        this.m_LevelUpTabRed2 = lstGameObj[51];
        this.m_FenJieRed = lstGameObj[52];
        this.m_LvCombatEffectRoot = lstGameObj[53];
        this.m_MixCombatEffectRoot = lstGameObj[54];
        this.m_RightBtn = lstGameObj[55];
        this.m_LeftBtn = lstGameObj[56];
        this.UnLockSprite = lstGameObj[57];
        this.m_Line[0] = lstGameObj[58];
        this.m_Line[1] = lstGameObj[59];
        this.m_Line[2] = lstGameObj[60];
        this.m_Line[3] = lstGameObj[61];
        this.m_Line[4] = lstGameObj[62];
        this.m_Line[5] = lstGameObj[63];
        this.m_LevelRightTop = lstGameObj[64].GetComponent<UIAnchor>();
        this.m_LevelRight = lstGameObj[65].GetComponent<UIAnchor>();
        this.m_LevelRightBottom = lstGameObj[66].GetComponent<UIAnchor>();
        this.m_LevelLeftTop = lstGameObj[67].GetComponent<UIAnchor>();
        this.m_LevelBottom = lstGameObj[68].GetComponent<UIAnchor>();
        this.m_MixRightTop = lstGameObj[69].GetComponent<UIAnchor>();
        this.m_MixRightBottom = lstGameObj[70].GetComponent<UIAnchor>();
        this.m_MixRight = lstGameObj[71].GetComponent<UIAnchor>();
        this.m_MixLeft = lstGameObj[72].GetComponent<UIAnchor>();
        this.m_MixLeftTop = lstGameObj[73].GetComponent<UIAnchor>();
        System.Collections.Generic.List<UILabel> lstLabel = list.m_lstLabel;
        // Label arrays are sized 4 and 8 to match the label positions copied below.
        this.m_MixAttr = new UILabel[4];
        this.m_MixLvl = new UILabel[8];
        this.m_NoMixLvl = new UILabel[8];
        this.m_MaxName = new UILabel[8];
        this.Level = lstLabel[0];
        this.NextLevel = lstLabel[1];
        this.Attack = lstLabel[2];
        this.NextAttack = lstLabel[3];
        this.Hp = lstLabel[4];
        this.NextHp = lstLabel[5];
        this.Defense = lstLabel[6];
        this.NextDefense = lstLabel[7];
        this.m_FenJieMoney = lstLabel[8];
        this.m_AttrPowerByLevel = lstLabel[9];
        this.m_AttrPowerByMixLevel = lstLabel[10];
        this.m_Num1 = lstLabel[11];
        this.m_Num2 = lstLabel[12];
        this.m_Num3 = lstLabel[13];
        this.m_DicInfo = lstLabel[14];
        this.m_CurLevel = lstLabel[15];
        this.m_CurExp = lstLabel[16];
        this.m_LevelLimit = lstLabel[17];
        this.m_MixLimit = lstLabel[18];
        this.m_MixAttr[0] = lstLabel[19];
        this.m_MixAttr[1] = lstLabel[20];
        this.m_MixAttr[2] = lstLabel[21];
        this.m_MixAttr[3] = lstLabel[22];
        this.m_MixLvl[0] = lstLabel[23];
        this.m_MixLvl[1] = lstLabel[24];
        this.m_MixLvl[2] = lstLabel[25];
        this.m_MixLvl[3] = lstLabel[26];
        this.m_MixLvl[4] = lstLabel[27];
        this.m_MixLvl[5] = lstLabel[28];
        this.m_MixLvl[6] = lstLabel[29];
        this.m_MixLvl[7] = lstLabel[30];
        this.m_NoMixLvl[0] = lstLabel[31];
        this.m_NoMixLvl[1] = lstLabel[32];
        this.m_NoMixLvl[2] = lstLabel[33];
        this.m_NoMixLvl[3] = lstLabel[34];
        this.m_NoMixLvl[4] = lstLabel[35];
        this.m_NoMixLvl[5] = lstLabel[36];
        this.m_NoMixLvl[6] = lstLabel[37];
        this.m_NoMixLvl[7] = lstLabel[38];
        this.m_MaxName[0] = lstLabel[39];
        this.m_MaxName[1] = lstLabel[40];
        this.m_MaxName[2] = lstLabel[41];
        this.m_MaxName[3] = lstLabel[42];
        this.m_MaxName[4] = lstLabel[43];
        this.m_MaxName[5] = lstLabel[44];
        this.m_MaxName[6] = lstLabel[45];
        this.m_MaxName[7] = lstLabel[46];
        this.m_CostNum = lstLabel[47];
        this.m_Level = lstLabel[48];
        this.m_LockInfo = lstLabel[49];
        System.Collections.Generic.List<UISprite> lstSprite = list.m_lstSprite;
        this.m_BloodName = lstSprite[0];
        this.m_LevelName = lstSprite[1];
        System.Collections.Generic.List<UITexture> lstTexture = list.m_lstTexture;
        this.FakeTexture = lstTexture[0];
        System.Collections.Generic.List<UIButton> lstUIButton = list.m_lstUIButton;
        // Buttons 0 and 9 both close the panel. Dispose removes handlers from positions 0 to 12,
        // so the count must stay in step with this list.
        lstUIButton[0].onClick.Add(new EventDelegate(new EventDelegate.Callback(this.OnClickClostBtn)));
        lstUIButton[1].onClick.Add(new EventDelegate(new EventDelegate.Callback(this.OnClickHelp)));
        lstUIButton[2].onClick.Add(new EventDelegate(new EventDelegate.Callback(this.OnClickBloodMisBtn)));
        lstUIButton[3].onClick.Add(new EventDelegate(new EventDelegate.Callback(this.OnClickBloodLevelUp)));
        lstUIButton[4].onClick.Add(new EventDelegate(new EventDelegate.Callback(this.OnClickCloseFenJie)));
        lstUIButton[5].onClick.Add(new EventDelegate(new EventDelegate.Callback(this.OnClickFenJie)));
        lstUIButton[6].onClick.Add(new EventDelegate(new EventDelegate.Callback(this.OpenAllAttOnClick)));
        lstUIButton[7].onClick.Add(new EventDelegate(new EventDelegate.Callback(this.OnClickLevelUp)));
        lstUIButton[8].onClick.Add(new EventDelegate(new EventDelegate.Callback(this.OnClickMixBtn)));
        lstUIButton[9].onClick.Add(new EventDelegate(new EventDelegate.Callback(this.OnClickClostBtn)));
        lstUIButton[10].onClick.Add(new EventDelegate(new EventDelegate.Callback(this.OnLeftBtnClick)));
        lstUIButton[11].onClick.Add(new EventDelegate(new EventDelegate.Callback(this.OnRightBtnClick)));
        lstUIButton[12].onClick.Add(new EventDelegate(new EventDelegate.Callback(this.OnCloseAllAtt)));
    }

    /// <summary>
    /// Calls OnDisable and OnDestroy first, while references still exist, so events are
    /// unregistered and the model hidden. It then strips click handlers from the thirteen buttons
    /// and nulls references. Several methods test one of these fields for null and return, so
    /// events or callbacks arriving after this do nothing there.
    /// </summary>
    public override void Dispose() {
        this.OnDisable();
        this.OnDestroy();
        AttributeList component = this.rootObj.GetComponent<AttributeList>();
        for (int i = 0; i < 13; i++) {
            ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(component.m_lstUIButton[i]);
        }
        this.FenJie = null;
        this.m_AttrEff[0] = null;
        this.m_AttrEff[1] = null;
        this.m_AttrEff[2] = null;
        this.m_AttrEff[3] = null;
        this.m_EffItem[0] = null;
        this.m_EffItem[1] = null;
        this.m_EffItem[2] = null;
        this.FJItem1 = null;
        this.FJItem2 = null;
        this.FJItem3 = null;
        this.m_ZhiHuiMix = null;
        this.m_DeBtn = null;
        this.m_NoDeBtn = null;
        this.m_DicPanel = null;
        this.m_FenJieEff = null;
        this.m_AllSkillList = null;
        this.m_AllSkillGrid = null;
        this.m_AllSkillObj = null;
        this.m_LevelBtn = null;
        this.m_LevelUpHui = null;
        this.m_Att = null;
        this.m_AttList = null;
        this.m_AttGrid = null;
        this.m_AttObj = null;
        this.m_ActiveSealExp = null;
        this.m_ExpLvEfff = null;
        this.m_PeopleEff = null;
        this.m_BloodLevelUp = null;
        this.m_BloodMix = null;
        this.m_MixSkillGrid = null;
        this.m_MixObj = null;
        this.m_Limit = null;
        this.m_ZhiHui = null;
        this.m_NoAct = null;
        this.Act = null;
        this.m_MixBtn = null;
        this.m_NoEnough = null;
        this.m_MixItemList[1] = null;
        this.m_MixItemList[2] = null;
        this.m_MixItemList[3] = null;
        this.m_MixItemList[4] = null;
        this.m_MixItemList[5] = null;
        this.m_MixItemList[6] = null;
        this.m_MixItemList[7] = null;
        this.CostItem = null;
        this.UIProgressBar = null;
        this.m_Red_MixItem = null;
        this.m_MixTabRed1 = null;
        this.m_MixTabRed2 = null;
        this.m_LevelUpTabRed1 = null;
        this.m_LevelUpTabRed2 = null;
        this.m_FenJieRed = null;
        this.m_LvCombatEffectRoot = null;
        this.m_MixCombatEffectRoot = null;
        this.m_RightBtn = null;
        this.m_LeftBtn = null;
        this.UnLockSprite = null;
        this.m_Line[0] = null;
        this.m_Line[1] = null;
        this.m_Line[2] = null;
        this.m_Line[3] = null;
        this.m_Line[4] = null;
        this.m_Line[5] = null;
        this.m_LevelRightTop = null;
        this.m_LevelRight = null;
        this.m_LevelRightBottom = null;
        this.m_LevelLeftTop = null;
        this.m_LevelBottom = null;
        this.m_MixRightTop = null;
        this.m_MixRightBottom = null;
        this.m_MixRight = null;
        this.m_MixLeft = null;
        this.m_MixLeftTop = null;
        this.Level = null;
        this.NextLevel = null;
        this.Attack = null;
        this.NextAttack = null;
        this.Hp = null;
        this.NextHp = null;
        this.Defense = null;
        this.NextDefense = null;
        this.m_FenJieMoney = null;
        this.m_AttrPowerByLevel = null;
        this.m_AttrPowerByMixLevel = null;
        this.m_Num1 = null;
        this.m_Num2 = null;
        this.m_Num3 = null;
        this.m_DicInfo = null;
        this.m_CurLevel = null;
        this.m_CurExp = null;
        this.m_LevelLimit = null;
        this.m_MixLimit = null;
        this.m_MixAttr[0] = null;
        this.m_MixAttr[1] = null;
        this.m_MixAttr[2] = null;
        this.m_MixAttr[3] = null;
        this.m_MixLvl[0] = null;
        this.m_MixLvl[1] = null;
        this.m_MixLvl[2] = null;
        this.m_MixLvl[3] = null;
        this.m_MixLvl[4] = null;
        this.m_MixLvl[5] = null;
        this.m_MixLvl[6] = null;
        this.m_MixLvl[7] = null;
        this.m_NoMixLvl[0] = null;
        this.m_NoMixLvl[1] = null;
        this.m_NoMixLvl[2] = null;
        this.m_NoMixLvl[3] = null;
        this.m_NoMixLvl[4] = null;
        this.m_NoMixLvl[5] = null;
        this.m_NoMixLvl[6] = null;
        this.m_NoMixLvl[7] = null;
        this.m_MaxName[0] = null;
        this.m_MaxName[1] = null;
        this.m_MaxName[2] = null;
        this.m_MaxName[3] = null;
        this.m_MaxName[4] = null;
        this.m_MaxName[5] = null;
        this.m_MaxName[6] = null;
        this.m_MaxName[7] = null;
        this.m_CostNum = null;
        this.m_Level = null;
        this.m_LockInfo = null;
        this.m_BloodName = null;
        this.m_LevelName = null;
        this.FakeTexture = null;
    }

    /// <summary>
    /// Old and New values are set equal before any refresh, so the bar starts at the stored
    /// experience without animating.
    /// </summary>
    public override void Awake() {
        this.InitInspector();
        this.NowExp = GameManager.gameManager.PlayerDataPool.BloodData.Exp;
        this.OldExp = this.NowExp;
        this.NowLevel = GameManager.gameManager.PlayerDataPool.BloodData.Level;
        this.OldLevel = this.NowLevel;
        this.FakeTexture.mainTexture = GameManager.gameManager.ActiveScene.FakeObjRoot.GetComponent<UnityEngine.Camera>().targetTexture;
        this.IsLevelUp = false;
        // Clears effects left under m_PeopleEff before the panels are built.
        NGUITools.DestroyChildren(this.m_PeopleEff.transform);
        // FirstSelectIndex must come before UpdateMixPanel, which reads SelectBloodIndex for every
        // part of the mix tab.
        this.FirstSelectIndex();
        this.InitAllLevelUpPanel();
        this.InitFakeObj();
        this.InitLineEff();
        this.UpdateMixPanel();
        this.InitExp1();
        this.UpDateAllRedPoint();
        this.ExpLvlEff();
        this.InitAnchor();
        EffectManager.Instance.CreateEffect("UIEffect/BG_UI_jindutiao_lv_01", this.m_ExpLvEfff, 0, "BG_UI_xuemai_01", -1, null);
        // OnEnable is called here directly to register the event handlers and create the combat
        // effects.
        this.OnEnable();
    }

    /// <summary>
    /// Turns on the ten UIAnchor components of both tabs so they position their widgets.
    /// </summary>
    public void InitAnchor() {
        this.m_LevelRightTop.enabled = true;
        this.m_LevelRightBottom.enabled = true;
        this.m_LevelRight.enabled = true;
        this.m_LevelLeftTop.enabled = true;
        this.m_LevelBottom.enabled = true;
        this.m_MixRightTop.enabled = true;
        this.m_MixRightBottom.enabled = true;
        this.m_MixRight.enabled = true;
        this.m_MixLeft.enabled = true;
        this.m_MixLeftTop.enabled = true;
    }

    /// <summary>
    /// Creates one looping effect under each of the six connector objects; InitMixLine later scales
    /// or hides those objects.
    /// </summary>
    public void InitLineEff() {
        for (int i = 0; i < 6; i++) {
            EffectManager.Instance.CreateEffect("UIEffect/BG_ui_xuemaironghe_01", this.m_Line[i], 0, "BG_UI_xuemai_01", -1, null);
        }
    }

    /// <summary>
    /// Places the bar without animation. At the cap it shows dictionary text #{2145}, a full bar,
    /// and swaps m_LevelBtn for m_LevelUpHui. Otherwise, if Old is not behind New, the bar snaps to
    /// NowExp divided by the Exp of the NowLevel row, e.g. 300 / 1000 gives 0.3. A missing table
    /// row leaves the bar as it was.
    /// </summary>
    public void InitExp1() {
        if (this.NowLevel >= this.BloodMaxLvl) {
            this.m_CurExp.text = StrDictionary.GetClientDictionaryString("#{2145}");
            this.UpdateExp(1f);
            this.m_LevelBtn.SetActive(false);
            this.m_LevelUpHui.SetActive(true);
        } else {
            float nowRatio = 0f;
            Shark.Tab_BloodBase dataById = Shark.DataInstance<Shark.Tab_BloodBase>.Instance.GetDataById(this.NowLevel);
            Shark.Tab_BloodBase oldLevelBase = Shark.DataInstance<Shark.Tab_BloodBase>.Instance.GetDataById(this.OldLevel);
            if ((dataById != null) && (oldLevelBase != null)) {
                nowRatio = ((float) this.NowExp) / dataById.Exp;
                float oldRatio = ((float) this.OldExp) / oldLevelBase.Exp;
                if ((this.OldExp >= this.NowExp) && (this.OldLevel >= this.NowLevel)) {
                    this.OldExp = this.NowExp;
                    this.OldLevel = this.NowLevel;
                    this.UpdateExp(nowRatio);
                }
            }
        }
    }

    /// <summary>
    /// Runs every frame: ticks the model, then moves the bar. Once Dispose has nulled m_LevelBtn,
    /// only the model tick runs.
    /// </summary>
    public override void Update() {
        if (this.FakeObj != null) {
            this.FakeObj.Update();
        }
        if (this.m_LevelBtn == null) {
            return;
        }
        this.ExpLvlEff();
        // This branch uses == while InitExp1 uses >=; above the cap, the else branch runs and
        // looks up table rows for that level.
        if (this.NowLevel == this.BloodMaxLvl) {
            this.m_CurExp.text = StrDictionary.GetClientDictionaryString("#{2145}");
            this.UpdateExp(1f);
            this.m_LevelBtn.SetActive(false);
            this.m_LevelUpHui.SetActive(true);
        } else {
            float barRatio;
            Shark.Tab_BloodBase dataById = Shark.DataInstance<Shark.Tab_BloodBase>.Instance.GetDataById(this.NowLevel);
            Shark.Tab_BloodBase oldLevelBase = Shark.DataInstance<Shark.Tab_BloodBase>.Instance.GetDataById(this.OldLevel);
            // If either level row is missing, the frame ends before the labels are written.
            if ((dataById == null) || (oldLevelBase == null)) {
                return;
            }
            float nowRatio = ((float) this.NowExp) / dataById.Exp;
            float oldRatio = ((float) this.OldExp) / oldLevelBase.Exp;
            // The bar snaps to the target when it has caught up or is already past it, for
            // instance when a fresh read lowered OldLevel below NowLevel.
            if (((this.OldExp >= this.NowExp) && (this.OldLevel >= this.NowLevel)) || (this.OldLevel > this.NowLevel)) {
                this.OldExp = this.NowExp;
                this.OldLevel = this.NowLevel;
                this.UpdateExp(nowRatio);
            } else {
                // Moves the fill forward by 1.5 per second, so an empty bar fills in about two
                // thirds of a second. OldExp is then derived back from the old level's Exp, e.g.
                // ratio 0.93 of 1000 gives 930.
                barRatio = oldRatio + (UnityEngine.Time.deltaTime * 1.5f);
                this.UpdateExp(barRatio);
                this.OldExp = (int) (oldLevelBase.Exp * barRatio);
                // Example: Old is level 5 at 930 and New is level 6 at 200. 930 >= 200 but 5 < 6,
                // so the bar keeps filling until the ratio reaches 1. It then wraps to level 6 at
                // 0 and fills again until OldExp reaches 200, where it snaps.
                if (((this.OldExp >= this.NowExp) && (this.OldLevel >= this.NowLevel)) || (this.OldLevel > this.NowLevel)) {
                    this.OldExp = this.NowExp;
                    this.OldLevel = this.NowLevel;
                    this.UpdateExp(nowRatio);
                } else if (barRatio >= 1f) {
                    barRatio = 0f;
                    this.OldExp = 0;
                    this.OldLevel++;
                    // After an OnLevelUp event, the first wrap jumps OldLevel to NowLevel, so a
                    // gain of several levels animates only one wrap.
                    if (this.IsLevelUp) {
                        this.IsLevelUp = false;
                        if (this.OldLevel != this.NowLevel) {
                            this.OldLevel = this.NowLevel;
                        }
                    }
                    EffectManager.Instance.CreateEffect("UIEffect/BG_ui_xuemaironghe_jindutiao_01", this.m_ActiveSealExp, 0, "BG_FirstEffect", 0xbb8, null);
                    this.PlayAttrEff();
                }
            }
            // The labels follow the animated Old values, not the stored ones.
            this.m_CurLevel.text = "LV." + this.OldLevel.ToString();
            this.m_CurExp.text = string.Concat(this.OldExp.ToString(), "/", oldLevelBase.Exp);
        }
    }

    /// <summary>
    /// Toggles the bar effect only when its state has to change: off while the bar is exactly 0, on
    /// otherwise.
    /// </summary>
    public void ExpLvlEff() {
        if ((this.UIProgressBar.value == 0f) && this.m_ExpLvEfff.activeSelf) {
            this.m_ExpLvEfff.SetActive(false);
        } else if ((this.UIProgressBar.value != 0f) && !this.m_ExpLvEfff.activeSelf) {
            this.m_ExpLvEfff.SetActive(true);
        }
    }

    /// <summary>
    /// The argument is a fill ratio from 0 to 1 (1 means full), not an experience amount.
    /// </summary>
    public void UpdateExp(float OldExp) {
        this.UIProgressBar.value = OldExp;
    }

    /// <summary>
    /// Registers seven handlers; OnDisable removes the same seven. The combat effect roots are
    /// emptied before the effects are created again, so enabling more than once does not stack
    /// copies.
    /// </summary>
    private void OnEnable() {
        CEventManager.Instance.RegisterEvent(EEventType.BloodLevelUp, new MyEventHandler(this.OnLevelUp));
        CEventManager.Instance.RegisterEvent(EEventType.PlayItemEff, new MyEventHandler(this.PlayItemEffect));
        CEventManager.Instance.RegisterEvent<int>(EEventType.BloodMixSec, new MyEventHandler<int>(this.MixSuc));
        CEventManager.Instance.RegisterEvent<int>(EEventType.BloodSelectIndex, new MyEventHandler<int>(this.SetSelectIndex));
        CEventManager.Instance.RegisterEvent(EEventType.OpenFenJie, new MyEventHandler(this.OnClickLevelUp));
        CEventManager.Instance.RegisterEvent<int>(EEventType.BloodMISOpen, new MyEventHandler<int>(this.OpenMixPanel));
        CEventManager.Instance.RegisterEvent(EEventType.RedPoint_BLoodCultureNeedUpdate, new MyEventHandler(this.UpDateAllRedPoint));
        NGUITools.DestroyChildren(this.m_LvCombatEffectRoot.transform);
        NGUITools.DestroyChildren(this.m_MixCombatEffectRoot.transform);
        EffectManager.Instance.CreateEffect("UIEffect/BG_ui_zhandouli_01_pop", this.m_LvCombatEffectRoot, 0, this.EFFECT_NAME_ZhanDouli, -1, null);
        EffectManager.Instance.CreateEffect("UIEffect/BG_ui_zhandouli_01_pop", this.m_MixCombatEffectRoot, 0, this.EFFECT_NAME_ZhanDouli, -1, null);
        this.UpDateAllRedPoint();
    }

    /// <summary>
    /// Unregisters the handlers, removes the effect group created in OnEnable, refreshes the red
    /// points and hides the model with argument false.
    /// </summary>
    private void OnDisable() {
        CEventManager.Instance.UnRegisterEvent(EEventType.BloodLevelUp, new MyEventHandler(this.OnLevelUp));
        CEventManager.Instance.UnRegisterEvent(EEventType.PlayItemEff, new MyEventHandler(this.PlayItemEffect));
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.BloodMixSec, new MyEventHandler<int>(this.MixSuc));
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.BloodSelectIndex, new MyEventHandler<int>(this.SetSelectIndex));
        CEventManager.Instance.UnRegisterEvent(EEventType.OpenFenJie, new MyEventHandler(this.OnClickLevelUp));
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.BloodMISOpen, new MyEventHandler<int>(this.OpenMixPanel));
        CEventManager.Instance.UnRegisterEvent(EEventType.RedPoint_BLoodCultureNeedUpdate, new MyEventHandler(this.UpDateAllRedPoint));
        EffectManager.Instance.RemoveByGroupName(this.EFFECT_NAME_ZhanDouli);
        this.UpDateAllRedPoint();
        if (this.FakeObj != null) {
            this.FakeObj.HideFakeObj(false);
        }
    }

    /// <summary>
    /// Hides the model with argument true; Dispose calls this after OnDisable.
    /// </summary>
    private void OnDestroy() {
        if (this.FakeObj != null) {
            this.FakeObj.HideFakeObj(true);
        }
    }

    public void OnClickHelp() {
        // The dictionary text holds a literal backslash followed by n, which is turned into a real
        // newline before the help box opens.
        HelpTipsUI.OpenWaitBox(StrDictionary.GetClientDictionaryString("#{3438}").Replace(@"\n", "\n"), StrDictionary.GetClientDictionaryString("#{3437}"), NGUIText.Alignment.Left);
    }

    /// <summary>
    /// Tells every skill item in the all-skills grid which mix ID is now on show, so each can
    /// update its own effect.
    /// </summary>
    public void ActivitySkillEff() {
        for (int i = 0; i < this.m_AllSkillGrid.GetChildList().Count; i++) {
            BloodSkillItem component = ComponetFactory.Inst.GetComponent<BloodSkillItem>(this.m_AllSkillGrid.GetChildList()[i].gameObject, null);
            if (component != null) {
                component.OpenReEff(this.CurShowId);
            }
        }
    }

    /// <summary>
    /// 获取当前模型ID
    /// </summary>
    /// <returns></returns>
    public int GetCurId() {
        // Starts from the MenPai default model, then scans the mix list. Each mixed entry with a
        // model for this MenPai (a slot that is not -1) replaces the choice, so the one latest in
        // the list wins; with IDs 1 and 3 mixed, CurShowId ends at 3. CurShowId is written here as
        // a side effect.
        int menPai = GameManager.gameManager.PlayerDataPool.AttrData.MenPai;
        int item = this.m_TypeId[(menPai / 10) - 1];
        System.Collections.Generic.List<Shark.Tab_BloodMix> bloodMixList = this.GetBloodMixList();
        this.CurShowId = 0;
        for (int i = 0; i < bloodMixList.Count; i++) {
            if (this.JugleIsMix(bloodMixList[i].ID) && (bloodMixList[i].FakeobjIdList[(menPai / 10) - 1] != -1)) {
                item = bloodMixList[i].FakeobjIdList[(menPai / 10) - 1];
                this.CurShowId = bloodMixList[i].ID;
            }
        }
        // The name sprites are set here as well, using suffix "0" for the default model, or the
        // entry's NameIconId when it is not negative.
        if (this.CurShowId == 0) {
            this.m_BloodName.spriteName = "Name_" + ((menPai / 10) - 1).ToString() + "0";
            this.m_LevelName.spriteName = "Level_0";
        } else {
            Shark.Tab_BloodMix dataById = Shark.DataInstance<Shark.Tab_BloodMix>.Instance.GetDataById(this.CurShowId);
            if ((dataById != null) && (dataById.NameIconId >= 0)) {
                this.m_BloodName.spriteName = "Name_" + ((menPai / 10) - 1).ToString() + dataById.NameIconId.ToString();
                this.m_LevelName.spriteName = "Level_" + dataById.NameIconId.ToString();
            }
        }
        return item;
    }

    public void OnLeftBtnClick() {
        // GetLeftId returns -1 when there is nothing to the left and 0 for the default model; the
        // ID is stored before UpdateModel, which reads CurShowId.
        int leftId = this.GetLeftId();
        if (leftId < 0) {
            return;
        }
        this.CurShowId = leftId;
        this.ActivitySkillEff();
        this.UpdateModel(leftId);
    }

    public void OnRightBtnClick() {
        // Negative means nothing to the right. GetRightId also returns -1 while the entry on show
        // is not mixed, so browsing stops at the first locked entry.
        int rightId = this.GetRightId();
        if (rightId < 0) {
            return;
        }
        this.CurShowId = rightId;
        this.ActivitySkillEff();
        this.UpdateModel(rightId);
    }

    /// <summary>
    /// The model is built again only when the wanted model ID differs from the one loaded;
    /// otherwise the loaded one is just shown. The caller must set CurShowId first, because the
    /// lock label, lock sprite and arrow buttons are worked out from it. A missing table row
    /// returns early and leaves those controls unchanged.
    /// </summary>
    private void UpdateModel(int nId) {
        int menPai = GameManager.gameManager.PlayerDataPool.AttrData.MenPai;
        if (nId == 0) {
            if ((this.FakeObj.FakeObjectById == null) || (this.FakeObj.FakeObjectById.Id != this.m_TypeId[(menPai / 10) - 1])) {
                this.FakeObj.initFakeObject(this.m_TypeId[(menPai / 10) - 1], GameManager.gameManager.ActiveScene.FakeObjTrans, Games.GlobeDefine.GameDefine_Globe.EFakeObjType.Normal, -1, -1, -1, -1, -1, -1, -1, Games.GlobeDefine.EFakeObjActivityAvatarType.Blood);
            } else {
                this.FakeObj.ShowFakeObj();
            }
            this.m_BloodName.spriteName = "Name_" + ((menPai / 10) - 1).ToString() + "0";
            this.m_LevelName.spriteName = "Level_0";
        } else {
            Shark.Tab_BloodMix dataById = Shark.DataInstance<Shark.Tab_BloodMix>.Instance.GetDataById(nId);
            if (dataById == null) {
                return;
            }
            if ((this.FakeObj.FakeObjectById == null) || (this.FakeObj.FakeObjectById.Id != dataById.FakeobjIdList[(menPai / 10) - 1])) {
                this.FakeObj.initFakeObject(dataById.FakeobjIdList[(menPai / 10) - 1], GameManager.gameManager.ActiveScene.FakeObjTrans, Games.GlobeDefine.GameDefine_Globe.EFakeObjType.Normal, -1, -1, -1, -1, -1, -1, -1, Games.GlobeDefine.EFakeObjActivityAvatarType.Blood);
            } else {
                this.FakeObj.ShowFakeObj();
            }
            if (dataById.NameIconId >= 0) {
                this.m_BloodName.spriteName = "Name_" + ((menPai / 10) - 1).ToString() + dataById.NameIconId.ToString();
                this.m_LevelName.spriteName = "Level_" + dataById.NameIconId.ToString();
            }
        }
        // Entries that are not mixed can still be previewed; they show the lock sprite and text
        // #{3439} with the entry's name.
        if ((this.CurShowId == 0) || this.JugleIsMix(this.CurShowId)) {
            this.m_LockInfo.gameObject.SetActive(false);
        } else {
            Shark.Tab_BloodMix shownMix = Shark.DataInstance<Shark.Tab_BloodMix>.Instance.GetDataById(nId);
            if (shownMix == null) {
                return;
            }
            this.m_LockInfo.text = ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex("#{3439}", shownMix.Name);
            this.m_LockInfo.gameObject.SetActive(true);
        }
        this.UnLockSprite.SetActive(!this.JugleIsMix(this.CurShowId) && (this.CurShowId != 0));
        this.m_LeftBtn.SetActive(this.GetLeftId() >= 0);
        this.m_RightBtn.SetActive(this.GetRightId() >= 0);
    }

    /// <summary>
    /// Returns the ID of the first list entry with a model for this MenPai, or -1 if none has one.
    /// </summary>
    public int GetMinId() {
        int index = -1;
        int menPai = GameManager.gameManager.PlayerDataPool.AttrData.MenPai;
        System.Collections.Generic.List<Shark.Tab_BloodMix> bloodMixList = this.GetBloodMixList();
        for (int i = 0; i < bloodMixList.Count; i++) {
            if (bloodMixList[i].FakeobjIdList[(menPai / 10) - 1] != -1) {
                index = bloodMixList[i].ID;
                break;
            }
        }
        return index;
    }

    public int GetLeftId() {
        int index = -1;
        int menPai = GameManager.gameManager.PlayerDataPool.AttrData.MenPai;
        // The first entry with a model has the default model (ID 0) to its left.
        if (this.CurShowId == this.GetMinId()) {
            return 0;
        }
        System.Collections.Generic.List<Shark.Tab_BloodMix> bloodMixList = this.GetBloodMixList();
        // Reads positions 0 to CurShowId - 2, treating ID n as sitting at position n - 1, and
        // keeps the last one with a model; CurShowId 4 checks positions 0 to 2. With CurShowId 0
        // the loop does not run and the result is -1.
        for (int i = 0; i < (this.CurShowId - 1); i++) {
            if (bloodMixList[i].FakeobjIdList[(menPai / 10) - 1] != -1) {
                index = bloodMixList[i].ID;
            }
        }
        return index;
    }

    public int GetRightId() {
        int index = -1;
        System.Collections.Generic.List<Shark.Tab_BloodMix> bloodMixList = this.GetBloodMixList();
        // While a locked entry is on show, nothing further right is offered.
        if (!this.JugleIsMix(this.CurShowId) && (this.CurShowId != 0)) {
            return index;
        }
        int menPai = GameManager.gameManager.PlayerDataPool.AttrData.MenPai;
        // Starts at position CurShowId, which under the ID n at position n - 1 layout is the entry
        // after the one on show; from the default model (0) it starts at the first entry.
        for (int i = this.CurShowId; i < bloodMixList.Count; i++) {
            if (bloodMixList[i].FakeobjIdList[(menPai / 10) - 1] != -1) {
                index = bloodMixList[i].ID;
                break;
            }
        }
        return index;
    }

    /// <summary>
    /// Handler for BloodLevelUp. IsLevelUp is set after InitAllLevelUpPanel, because that call
    /// resets it to false.
    /// </summary>
    public void OnLevelUp() {
        EffectManager.Instance.CreateEffect("UIEffect/BG_UI_xuemaironghe_03", this.m_PeopleEff, 0, "BG_UI_xuemai_01", -1, null);
        this.InitAllLevelUpPanel();
        this.IsLevelUp = true;
    }

    /// <summary>
    /// Plays a timed effect on all four attribute anchors; Update calls it on each level wrap.
    /// </summary>
    public void PlayAttrEff() {
        for (int i = 0; i <= 3; i++) {
            EffectManager.Instance.CreateEffect("UIEffect/BG_ui_xuemaironghe_shuxingtisheng_01", this.m_AttrEff[i], 0, "BG_UI_xuemai_01", 0x7d0, null);
        }
    }

    /// <summary>
    /// Uses ItemNum as left by the last InitFenJie, so it marks the items that were present before
    /// the request was sent.
    /// </summary>
    public void InitItemEff() {
        for (int i = 0; i < 3; i++) {
            if (this.ItemNum[i]) {
                EffectManager.Instance.CreateEffect("UIEffect/BG_UI_xuemaironghe_04", this.m_EffItem[i], 0, "BG_UI_xuemai_01", -1, null);
            }
        }
    }

    /// <summary>
    /// Reads only NowExp and NowLevel from BloodData and leaves OldExp and OldLevel alone, so
    /// Update animates from where the bar was to the new values.
    /// </summary>
    public void InitAllLevelUpPanel() {
        this.IsLevelUp = false;
        this.NowExp = GameManager.gameManager.PlayerDataPool.BloodData.Exp;
        this.NowLevel = GameManager.gameManager.PlayerDataPool.BloodData.Level;
        this.InitAttPanel();
        this.InitPowerByLevel();
        this.InitExp();
        this.InitAllSkillLest();
        this.DeleteAllEff();
        this.InitDic();
        this.InitFenJie();
    }

    /// <summary>
    /// Finds the first list entry whose required level (condition 0) is above the current level and
    /// shows text #{3436} with that level and the entry's name. With level 45 and requirements 30,
    /// 50, 80, it names the 50 entry. When every requirement is reached, the panel hides.
    /// </summary>
    public void InitDic() {
        if (this.m_DicPanel == null) {
            return;
        }
        System.Collections.Generic.List<Shark.Tab_BloodMix> bloodMixList = this.GetBloodMixList();
        int level = GameManager.gameManager.PlayerDataPool.BloodData.Level;
        int index = -1;
        for (int i = 0; i < bloodMixList.Count; i++) {
            if (bloodMixList[i].LevelUpConditionValueList[0] > level) {
                index = i;
                break;
            }
        }
        if (index == -1) {
            this.m_DicPanel.SetActive(false);
        } else {
            this.m_DicPanel.SetActive(true);
            this.m_DicInfo.text = ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex("#{3436}", bloodMixList[index].LevelUpConditionValueList[0], bloodMixList[index].Name);
        }
    }

    public void PlayItemEffect() {
    }

    /// <summary>
    /// Asks slots 1 to 7 to clear their effects; slot 0 is null and is skipped.
    /// </summary>
    public void DeleteAllEff() {
        if (this.m_MixItemList != null) {
            for (int i = 1; i < 8; i++) {
                this.m_MixItemList[i].DeleteEff();
            }
        }
    }

    /// <summary>
    /// Clears the connector effects and both kinds of slot effects before the panel closes, so none
    /// carry over to the next opening.
    /// </summary>
    public void DeleteMixEff() {
        for (int i = 0; i < 6; i++) {
            NGUITools.DestroyChildren(this.m_Line[i].transform);
        }
        for (int j = 1; j < 8; j++) {
            this.m_MixItemList[j].DeleteAllEff();
        }
        for (int k = 1; k < 8; k++) {
            this.m_MixItemList[k].DeleteEff();
        }
    }

    /// <summary>
    /// Effects are cleared before UI 330 is closed.
    /// </summary>
    public void OnClickClostBtn() {
        this.DeleteMixEff();
        UIManager.CloseUI(330, true, false, null);
    }

    /// <summary>
    /// The bar's Old values are synced to the stored ones before the request goes out, so the
    /// level-up that may follow animates from the current point. Item effects play first, based on
    /// the counts from the last InitFenJie.
    /// </summary>
    public void OnClickFenJie() {
        this.InitItemEff();
        this.NowExp = GameManager.gameManager.PlayerDataPool.BloodData.Exp;
        this.OldExp = this.NowExp;
        this.NowLevel = GameManager.gameManager.PlayerDataPool.BloodData.Level;
        this.OldLevel = this.NowLevel;
        // Sends a CG_BloodDecompose_Ask with no fields set; the popup then closes after half a
        // second through the coroutine.
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_BloodDecompose_Ask message = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_BloodDecompose_Ask();
        Shark.NetworkSystem.Instance.SendMessage(message);
        StartCoroutineManager.inst.StartCoroutine(this.CloseLock());
    }

    /// <summary>
    /// Runs on StartCoroutineManager rather than on this component, so it still fires half a second
    /// later, whatever state this panel is in by then.
    /// </summary>
    private System.Collections.IEnumerator CloseLock() {
        yield return new UnityEngine.WaitForSeconds(0.5f);
        this.OnClickCloseFenJie();
    }

    /// <summary>
    /// Switching to the level-up tab rebuilds the model through GetCurId, which resets CurShowId to
    /// the latest mixed entry, then refreshes the tab.
    /// </summary>
    public void OnClickBloodLevelUp() {
        NGUITools.DestroyChildren(this.m_PeopleEff.transform);
        NGUITools.DestroyChildren(this.m_FenJieEff.transform);
        this.InitFakeObj();
        this.InitAllLevelUpPanel();
        this.m_BloodLevelUp.SetActive(true);
        this.m_BloodMix.SetActive(false);
    }

    public void OnClickBloodMisBtn() {
        // Old is synced to New so the bar does not animate when the player later comes back to the
        // level-up tab.
        this.NowExp = GameManager.gameManager.PlayerDataPool.BloodData.Exp;
        this.NowLevel = GameManager.gameManager.PlayerDataPool.BloodData.Level;
        this.OldExp = this.NowExp;
        this.OldLevel = this.NowLevel;
        this.m_BloodLevelUp.SetActive(false);
        this.m_BloodMix.SetActive(true);
        // Selection goes back to the first unmixed entry each time the tab opens.
        this.FirstSelectIndex();
        this.UpdateMixPanel();
    }

    /// <summary>
    /// Also handles the OpenFenJie event. The m_EffItem check makes it a no-op after Dispose, and
    /// the popup opens only below the cap.
    /// </summary>
    public void OnClickLevelUp() {
        if (this.m_EffItem[0] == null) {
            return;
        }
        if (GameManager.gameManager.PlayerDataPool.BloodData.Level < this.BloodMaxLvl) {
            this.InitFenJie();
            this.DeleItemEff();
            UIAnimationUtil.AddPopUIAnimation(2, this.FenJie);
        }
    }

    public void DeleItemEff() {
        for (int i = 0; i < 3; i++) {
            NGUITools.DestroyChildren(this.m_EffItem[i].transform);
        }
    }

    /// <summary>
    /// Plays the common close animation; CloseFenJie deactivates the popup when it finishes.
    /// </summary>
    public void OnClickCloseFenJie() {
        UIAnimationUtil.CommonCloseUI(this.FenJie, new EventDelegate.Callback(this.CloseFenJie));
    }

    public void CloseFenJie() {
        this.FenJie.SetActive(false);
    }

    /// <summary>
    /// Unlike UpdateModel, this always calls initFakeObject, after GetCurId has set CurShowId and
    /// the name sprites. FakeObj is created again if it is null.
    /// </summary>
    public void InitFakeObj() {
        this.UnLockSprite.SetActive(false);
        this.m_LockInfo.gameObject.SetActive(false);
        if (this.FakeObj == null) {
            this.FakeObj = new Games.FakeObject.FakeObject();
        }
        int menPai = GameManager.gameManager.PlayerDataPool.AttrData.MenPai;
        int curId = this.GetCurId();
        this.FakeObj.initFakeObject(curId, GameManager.gameManager.ActiveScene.FakeObjTrans, Games.GlobeDefine.GameDefine_Globe.EFakeObjType.Normal, -1, -1, -1, -1, -1, -1, -1, Games.GlobeDefine.EFakeObjActivityAvatarType.Blood);
        this.FakeObj.ShowFakeObj();
        this.m_RightBtn.SetActive(this.GetRightId() >= 0);
        this.m_LeftBtn.SetActive(this.GetLeftId() >= 0);
    }

    /// <summary>
    /// Power is summed over HP, Attack and Defence, using power rows 0, 30 and 0x1f. Each product
    /// is truncated on its own: a Ratio of 0.5 with HP 101 adds 50. A missing power row adds
    /// nothing, and a missing level row leaves the label unchanged.
    /// </summary>
    public void InitPowerByLevel() {
        if (this.m_AttrPowerByLevel == null) {
            return;
        }
        Games.Blood.BloodData bloodData = GameManager.gameManager.PlayerDataPool.BloodData;
        Shark.Tab_BloodBase dataById = Shark.DataInstance<Shark.Tab_BloodBase>.Instance.GetDataById(bloodData.Level);
        if (dataById != null) {
            Shark.Tab_AttrPowerBase powerBase = Shark.DataInstance<Shark.Tab_AttrPowerBase>.Instance.GetDataById(0);
            int attrPower = 0;
            if (powerBase != null) {
                attrPower += (int) (powerBase.Ratio * dataById.HP);
            }
            powerBase = Shark.DataInstance<Shark.Tab_AttrPowerBase>.Instance.GetDataById(30);
            if (powerBase != null) {
                attrPower += (int) (powerBase.Ratio * dataById.Attack);
            }
            powerBase = Shark.DataInstance<Shark.Tab_AttrPowerBase>.Instance.GetDataById(0x1f);
            if (powerBase != null) {
                attrPower += (int) (powerBase.Ratio * dataById.Defence);
            }
            this.m_AttrPowerByLevel.text = attrPower.ToString();
        }
    }

    /// <summary>
    /// Index is the mix-level row, e.g. 3001 for entry 3. Entries with a negative attribute ID are
    /// skipped. Each AttrValue × Ratio is truncated before adding. If the row is missing, as with
    /// SelectBloodIndex -1 (row -999), the label is left unchanged.
    /// </summary>
    public void InitPowerByMix(int Index) {
        Shark.Tab_BloodMixLevel dataById = Shark.DataInstance<Shark.Tab_BloodMixLevel>.Instance.GetDataById(Index);
        if (dataById != null) {
            int attrPower = 0;
            for (int i = 0; i < dataById.AttrIdList.Count; i++) {
                if (dataById.AttrIdList[i] >= 0) {
                    Shark.Tab_AttrPowerBase powerBase = Shark.DataInstance<Shark.Tab_AttrPowerBase>.Instance.GetDataById(dataById.AttrIdList[i]);
                    if (powerBase != null) {
                        attrPower += (int) (dataById.AttrValueList[i] * powerBase.Ratio);
                    }
                }
            }
            this.m_AttrPowerByMixLevel.text = attrPower.ToString();
        }
    }

    public void InitAttPanel() {
        if (this.NextAttack == null) {
            return;
        }
        Games.Blood.BloodData bloodData = GameManager.gameManager.PlayerDataPool.BloodData;
        // At the cap the next-level labels are hidden, since there is no next level to preview.
        if (bloodData.Level >= this.BloodMaxLvl) {
            this.NextAttack.gameObject.SetActive(false);
            this.NextDefense.gameObject.SetActive(false);
            this.NextHp.gameObject.SetActive(false);
            this.NextLevel.gameObject.SetActive(false);
        }
        Shark.Tab_BloodBase dataById = Shark.DataInstance<Shark.Tab_BloodBase>.Instance.GetDataById(bloodData.Level);
        if (dataById != null) {
            this.Level.text = bloodData.Level.ToString();
            this.Attack.text = dataById.Attack.ToString();
            this.Hp.text = dataById.HP.ToString();
            this.Defense.text = dataById.Defence.ToString();
        }
        // Next-level deltas are the next row minus the current row, e.g. Attack 120 to 135 shows
        // "+15". If no next row exists, those labels keep their old text.
        Shark.Tab_BloodBase nextLevelBase = Shark.DataInstance<Shark.Tab_BloodBase>.Instance.GetDataById(bloodData.Level + 1);
        if (nextLevelBase != null) {
            this.NextLevel.text = (bloodData.Level + 1).ToString();
            this.NextAttack.text = "+" + (nextLevelBase.Attack - dataById.Attack).ToString();
            this.NextHp.text = "+" + (nextLevelBase.HP - dataById.HP).ToString();
            this.NextDefense.text = "+" + (nextLevelBase.Defence - dataById.Defence).ToString();
        }
    }

    /// <summary>
    /// Toggles the full attribute popup: it is built when opened and animated closed when already
    /// open.
    /// </summary>
    public void OpenAllAttOnClick() {
        if (!this.m_Att.activeSelf) {
            this.InitAllAtt();
            UIAnimationUtil.AddPopUIAnimation(2, this.m_Att.gameObject);
        } else {
            this.CloseAllAtt();
        }
    }

    public void CloseAllAtt() {
        UIAnimationUtil.CommonCloseUI(this.m_Att, new EventDelegate.Callback(this.OnCloseAllAtt));
    }

    public void OnCloseAllAtt() {
        this.m_Att.SetActive(false);
    }

    public void InitAllAtt() {
        // attrIds and attrValues are parallel lists: index k of one matches index k of the other.
        // Each attribute ID appears at most once.
        System.Collections.Generic.List<int> attrIds = new System.Collections.Generic.List<int>();
        System.Collections.Generic.List<int> attrValues = new System.Collections.Generic.List<int>();
        int bloodLevel = GameManager.gameManager.PlayerDataPool.BloodData.Level;
        Shark.Tab_BloodBase dataById = Shark.DataInstance<Shark.Tab_BloodBase>.Instance.GetDataById(bloodLevel);
        if (dataById != null) {
            // Base stats from the level row, under IDs 0 (HP), 0x1f (Defence) and 30 (Attack);
            // zero values are left out.
            if (dataById.HP != 0) {
                attrIds.Add(0);
                attrValues.Add(dataById.HP);
            }
            if (dataById.Defence != 0) {
                attrIds.Add(0x1f);
                attrValues.Add(dataById.Defence);
            }
            if (dataById.Attack != 0) {
                attrIds.Add(30);
                attrValues.Add(dataById.Attack);
            }
        }
        // Each mixed entry 1..7 adds its row (ID × 1000 + 1). Attributes already listed are summed
        // in place, so base HP 500 plus a mix giving 100 under ID 0 shows 600; new IDs are
        // appended.
        for (int i = 1; i < 8; i++) {
            if (this.JugleIsMix(i)) {
                Shark.Tab_BloodMixLevel mixLevel = Shark.DataInstance<Shark.Tab_BloodMixLevel>.Instance.GetDataById((i * 0x3e8) + 1);
                for (int j = 0; j < mixLevel.AttrIdList.Count; j++) {
                    if (attrIds.Contains(mixLevel.AttrIdList[j])) {
                        for (int k = 0; k < attrIds.Count; k++) {
                            if (attrIds[k] == mixLevel.AttrIdList[j]) {
                                attrValues[k] += mixLevel.AttrValueList[j];
                                break;
                            }
                        }
                    } else {
                        attrIds.Add(mixLevel.AttrIdList[j]);
                        attrValues.Add(mixLevel.AttrValueList[j]);
                    }
                }
            }
        }
        // The grid is rebuilt from scratch. The attribute ID doubles as the string-dictionary ID
        // for its name, and IDs with no dictionary row are skipped.
        NGUITools.DestroyChildren(this.m_AttGrid.transform);
        for (int m = 0; m < attrIds.Count; m++) {
            Shark.Tab_StrDictionary strDictionary = Shark.DataInstance<Shark.Tab_StrDictionary>.Instance.GetDataById(attrIds[m]);
            if (strDictionary != null) {
                string msg = null;
                msg = strDictionary.StrDictionary + ":    [00c200ff]+" + UIManager.GetAttrValueTxt(attrValues[m], (Shark.EPropertyType) attrIds[m], 0);
                UnityEngine.GameObject go = NGUITools.AddChild(this.m_AttGrid.gameObject, this.m_AttObj, true);
                this.CheckAndAddComp<BloodAttrLogic>(go, true, null).InitInfo(msg);
            }
        }
        this.m_AttGrid.Reposition();
        this.m_AttList.ResetPosition();
    }

    /// <summary>
    /// The level label is always updated. Below the cap the experience text uses the Exp of the
    /// next level's row, not the current one.
    /// </summary>
    public void InitExp() {
        if (this.m_CurLevel == null) {
            return;
        }
        Games.Blood.BloodData bloodData = GameManager.gameManager.PlayerDataPool.BloodData;
        this.m_CurLevel.text = "LV." + bloodData.Level.ToString();
        if (bloodData.Level >= this.BloodMaxLvl) {
            return;
        }
        Shark.Tab_BloodBase dataById = Shark.DataInstance<Shark.Tab_BloodBase>.Instance.GetDataById(bloodData.Level + 1);
        if (dataById != null) {
            this.m_CurExp.text = bloodData.Exp.ToString() + "/" + dataById.Exp.ToString();
        }
    }

    /// <summary>
    /// Rebuilds the skill grid: first the five skills of the possessed-model row, then every
    /// positive passive skill of every mix entry. That row is keyed by MenPai / 10 itself, not
    /// minus one as with m_TypeId, and needs at least five SkillIDList entries.
    /// </summary>
    public void InitAllSkillLest() {
        Games.Blood.BloodData bloodData = GameManager.gameManager.PlayerDataPool.BloodData;
        if (this.m_AllSkillGrid == null) {
            return;
        }
        NGUITools.DestroyChildren(this.m_AllSkillGrid.transform);
        System.Collections.Generic.List<Shark.Tab_BloodMix> bloodMixList = this.GetBloodMixList();
        this.m_AllSkillGrid.Reposition();
        this.m_AllSkillList.ResetPosition();
        int key = GameManager.gameManager.PlayerDataPool.AttrData.MenPai / 10;
        Shark.Tab_BloodPossessedModel dataById = Shark.DataInstance<Shark.Tab_BloodPossessedModel>.Instance.GetDataById(key);
        if (dataById != null) {
            for (int i = 0; i < 5; i++) {
                int skill = dataById.SkillIDList[i];
                UnityEngine.GameObject go = NGUITools.AddChild(this.m_AllSkillGrid.gameObject, this.m_AllSkillObj, true);
                this.CheckAndAddComp<BloodSkillItem>(go, true, null).InitBloodSkill(skill, -1);
            }
        }
        if (bloodMixList.Count > 0) {
            for (int j = 0; j < bloodMixList.Count; j++) {
                for (int k = 0; k < bloodMixList[j].PassiveSkillList.Count; k++) {
                    // Skills of unmixed entries get locked flag true. The mix number passed is
                    // position j + 1, which assumes the list holds IDs 1, 2, 3... in order.
                    if (bloodData.GetBloodMixById(bloodMixList[j].ID) == null) {
                        if (bloodMixList[j].PassiveSkillList[k] > 0) {
                            UnityEngine.GameObject skillObj = NGUITools.AddChild(this.m_AllSkillGrid.gameObject, this.m_AllSkillObj, true);
                            BloodSkillItem item = this.CheckAndAddComp<BloodSkillItem>(skillObj, true, null);
                            item.InitSkillItem(bloodMixList[j].PassiveSkillList[k], true, j + 1);
                            item.InitSkillReEff();
                        }
                    } else if (bloodMixList[j].PassiveSkillList[k] > 0) {
                        UnityEngine.GameObject skillObj = NGUITools.AddChild(this.m_AllSkillGrid.gameObject, this.m_AllSkillObj, true);
                        BloodSkillItem skillItem = this.CheckAndAddComp<BloodSkillItem>(skillObj, true, null);
                        skillItem.InitSkillItem(bloodMixList[j].PassiveSkillList[k], false, j + 1);
                        skillItem.InitSkillReEff();
                    }
                }
            }
        }
        // Repositioned again after adding children; the earlier call only reset the grid once it
        // had been emptied.
        this.m_AllSkillGrid.Reposition();
        this.m_AllSkillList.ResetPosition();
    }

    /// <summary>
    /// Refreshes the three item slots and the total shown. An item with zero in the backpack gets a
    /// red "0" and ItemNum false.
    /// </summary>
    public void InitFenJie() {
        if (this.FJItem1 == null) {
            return;
        }
        Games.Item.CItem citem = new Games.Item.CItem {
            ItemShowGetPath = true,
            ItemId = this.ItemId[0],
            ItemCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(this.ItemId[0])
        };
        if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(this.ItemId[0]) == 0) {
            this.m_Num1.text = "[FF3E3E]0";
            this.ItemNum[0] = false;
        } else {
            this.m_Num1.text = citem.ItemCount.ToString();
            this.ItemNum[0] = true;
        }
        this.FJItem1.ChangeItem(citem);
        this.FJItem1.m_ShowGetPath = true;
        Games.Item.CItem itemData = new Games.Item.CItem {
            ItemShowGetPath = true,
            ItemId = this.ItemId[1],
            ItemCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(this.ItemId[1])
        };
        if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(this.ItemId[1]) == 0) {
            this.m_Num2.text = "[FF3E3E]0";
            this.ItemNum[1] = false;
        } else {
            this.m_Num2.text = itemData.ItemCount.ToString();
            this.ItemNum[1] = true;
        }
        this.FJItem2.ChangeItem(itemData);
        this.FJItem2.m_ShowGetPath = true;
        Games.Item.CItem item3 = new Games.Item.CItem {
            ItemShowGetPath = true,
            ItemId = this.ItemId[2],
            ItemCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(this.ItemId[2])
        };
        if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(this.ItemId[2]) == 0) {
            this.m_Num3.text = "[FF3E3E]0";
            this.ItemNum[2] = false;
        } else {
            this.m_Num3.text = item3.ItemCount.ToString();
            this.ItemNum[2] = true;
        }
        this.FJItem3.ChangeItem(item3);
        this.FJItem3.m_ShowGetPath = true;
        Shark.Tab_CommonItem dataById = Shark.DataInstance<Shark.Tab_CommonItem>.Instance.GetDataById(this.ItemId[0]);
        Shark.Tab_CommonItem commonItem = Shark.DataInstance<Shark.Tab_CommonItem>.Instance.GetDataById(this.ItemId[1]);
        Shark.Tab_CommonItem thirdItemTab = Shark.DataInstance<Shark.Tab_CommonItem>.Instance.GetDataById(this.ItemId[2]);
        int fenJieMoney = 0;
        // Total is each count times its item's UseParam: counts 3, 0, 2 with UseParam 10, 20, 50
        // give 30 + 0 + 100 = 130. It stays 0 if any of the three item rows is missing.
        if ((dataById != null) && ((commonItem != null) && (thirdItemTab != null))) {
            fenJieMoney = ((citem.ItemCount * dataById.UseParam) + (itemData.ItemCount * commonItem.UseParam)) + (item3.ItemCount * thirdItemTab.UseParam);
        }
        // A zero total shows m_NoDeBtn in place of m_DeBtn.
        if (fenJieMoney == 0) {
            this.m_NoDeBtn.SetActive(true);
            this.m_DeBtn.SetActive(false);
        } else {
            this.m_NoDeBtn.SetActive(false);
            this.m_DeBtn.SetActive(true);
        }
        this.m_FenJieMoney.text = fenJieMoney.ToString();
    }

    /// <summary>
    /// Builds a new list from the table dictionary's values on every call, in the dictionary's
    /// enumeration order; callers index it by position.
    /// </summary>
    private System.Collections.Generic.List<Shark.Tab_BloodMix> GetBloodMixList() {
        System.Collections.Generic.List<Shark.Tab_BloodMix> bloodMixList = new System.Collections.Generic.List<Shark.Tab_BloodMix>();
        using (System.Collections.Generic.Dictionary<int, Shark.Tab_BloodMix>.Enumerator enumerator = Shark.DataInstance<Shark.Tab_BloodMix>.Instance.GetData().GetEnumerator()) {
            while (enumerator.MoveNext()) {
                Shark.Tab_BloodMix item = enumerator.Current.Value;
                bloodMixList.Add(item);
            }
        }
        return bloodMixList;
    }

    /// <summary>
    /// Handler for BloodMixSec with the mix ID. It shows tip #{3434}, fires BLoodCultureNeedUpdate
    /// and rebuilds the mix tab before starting the effects. MixId indexes m_MixItemList directly,
    /// so it must be 1 to 7.
    /// </summary>
    public void MixSuc(int MixId) {
        if (this.m_MixSkillGrid == null) {
            return;
        }
        Shark.Tab_BloodMix dataById = Shark.DataInstance<Shark.Tab_BloodMix>.Instance.GetDataById(MixId);
        if (dataById != null) {
            MessageTipManager.ShowTips(ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex("#{3434}", dataById.Name));
        }
        CEventManager.Instance.FireEvent(EEventType.BLoodCultureNeedUpdate);
        this.UpdateMixPanel();
        this.m_MixItemList[MixId].SetLeftEffect();
        // Each skill item in the mix grid gets the ID so it can play its own activation effect.
        for (int i = 0; i < this.m_MixSkillGrid.GetChildList().Count; i++) {
            BloodSkillItem component = ComponetFactory.Inst.GetComponent<BloodSkillItem>(this.m_MixSkillGrid.GetChildList()[i].gameObject, null);
            if (component != null) {
                component.OnActEff(MixId);
            }
        }
    }

    /// <summary>
    /// Rebuilds every part of the mix tab for SelectBloodIndex. The null check makes it a no-op
    /// after Dispose.
    /// </summary>
    public void UpdateMixPanel() {
        if (this.m_MixSkillGrid == null) {
            return;
        }
        this.IsLevelUp = false;
        this.InitPowerByMix((this.SelectBloodIndex * 0x3e8) + 1);
        this.InitMixAtt();
        this.InitMixSkill();
        this.InitBottom();
        this.SetMixItem();
        this.InitActEff();
        this.InitMixLine();
        this.UpDateAllRedPoint();
    }

    /// <summary>
    /// For each entry with a slot: reaching the required level unlocks it, and being mixed turns
    /// its active effect on. Entries below the level stay locked, and their effect state is not
    /// touched. Entry IDs must be 0 to 7, as they index m_MixItemList.
    /// </summary>
    public void InitActEff() {
        System.Collections.Generic.List<Shark.Tab_BloodMix> bloodMixList = this.GetBloodMixList();
        if (bloodMixList.Count > 0) {
            int level = GameManager.gameManager.PlayerDataPool.BloodData.Level;
            for (int i = 0; i < bloodMixList.Count; i++) {
                if (this.m_MixItemList[bloodMixList[i].ID] != null) {
                    if (level >= bloodMixList[i].LevelUpConditionValueList[0]) {
                        if (!this.JugleIsMix(bloodMixList[i].ID)) {
                            this.m_MixItemList[bloodMixList[i].ID].SetActEff(false);
                        } else {
                            this.m_MixItemList[bloodMixList[i].ID].SetActEff(true);
                        }
                        this.m_MixItemList[bloodMixList[i].ID].SetLock(false);
                    } else {
                        this.m_MixItemList[bloodMixList[i].ID].SetLock(true);
                    }
                }
            }
        }
    }

    public void FirstSelectIndex() {
        System.Collections.Generic.List<Shark.Tab_BloodMix> bloodMixList = this.GetBloodMixList();
        if (bloodMixList.Count > 0) {
            // Defaults to the last entry so that something is selected when every entry is mixed.
            // Otherwise the first unmixed entry wins. An empty table leaves the selection
            // unchanged.
            this.SelectBloodIndex = bloodMixList[bloodMixList.Count - 1].ID;
            for (int i = 0; i < bloodMixList.Count; i++) {
                if (!this.JugleIsMix(bloodMixList[i].ID)) {
                    this.SelectBloodIndex = bloodMixList[i].ID;
                    return;
                }
            }
        }
    }

    public void OpenMixPanel(int Index) {
        if (this.m_MixSkillGrid == null) {
            return;
        }
        // Switching tabs resets the selection through FirstSelectIndex, so the requested index is
        // applied afterwards.
        this.OnClickBloodMisBtn();
        this.SetSelectIndex(Index);
    }

    /// <summary>
    /// Handler for BloodSelectIndex; any new selection rebuilds the whole mix tab.
    /// </summary>
    public void SetSelectIndex(int NewIndex) {
        this.SelectBloodIndex = NewIndex;
        this.UpdateMixPanel();
    }

    public void InitMixAtt() {
        Shark.Tab_BloodMixLevel dataById = Shark.DataInstance<Shark.Tab_BloodMixLevel>.Instance.GetDataById((this.SelectBloodIndex * 0x3e8) + 1);
        Games.Blood.BloodData bloodData = GameManager.gameManager.PlayerDataPool.BloodData;
        int shownAttrCount = 0;
        // All four lines are shown first, then lines from the used count to 3 are hidden. Three
        // valid attributes fill labels 0 to 2 and hide label 3.
        for (int i = 0; i < 4; i++) {
            if (this.m_MixAttr[i] != null) {
                this.m_MixAttr[i].gameObject.SetActive(true);
            }
        }
        if (dataById != null) {
            for (int j = 0; j < dataById.AttrIdList.Count; j++) {
                if (dataById.AttrIdList[j] != -1) {
                    Shark.Tab_StrDictionary strDictionary = Shark.DataInstance<Shark.Tab_StrDictionary>.Instance.GetDataById(dataById.AttrIdList[j]);
                    // A missing dictionary row ends the method, so later attributes, the hiding
                    // step and the level label are all skipped.
                    if (strDictionary == null) {
                        return;
                    }
                    string str = "[A7B4CEFF]" + strDictionary.StrDictionary + ":  [00c200]" + UIManager.GetAttrValueTxt(dataById.AttrValueList[j], (Shark.EPropertyType) dataById.AttrIdList[j], 0);
                    if (shownAttrCount < 4) {
                        this.m_MixAttr[shownAttrCount++].text = str;
                    }
                }
            }
        }
        for (int k = shownAttrCount; k < 4; k++) {
            this.m_MixAttr[k].gameObject.SetActive(false);
        }
        this.m_Level.text = StrDictionary.GetClientDictionaryString("#{1671038}") + "： " + bloodData.Level.ToString();
    }

    /// <summary>
    /// 初始化血脉融合技能
    /// </summary>
    public void InitMixSkill() {
        if (this.m_MixSkillGrid == null) {
            return;
        }
        // One skill item is created per positive passive skill of the selected entry, locked when
        // the entry is not mixed.
        NGUITools.DestroyChildren(this.m_MixSkillGrid.transform);
        Shark.Tab_BloodMix dataById = Shark.DataInstance<Shark.Tab_BloodMix>.Instance.GetDataById(this.SelectBloodIndex);
        int skillCount = 0;
        if (dataById != null) {
            for (int i = 0; i < dataById.PassiveSkillList.Count; i++) {
                if (!this.JugleIsMix(dataById.ID)) {
                    if (dataById.PassiveSkillList[i] > 0) {
                        UnityEngine.GameObject go = NGUITools.AddChild(this.m_MixSkillGrid.gameObject, this.m_MixObj, true);
                        this.CheckAndAddComp<BloodSkillItem>(go, true, null).InitSkillItem(dataById.PassiveSkillList[i], true, this.SelectBloodIndex);
                        skillCount++;
                    }
                } else if (dataById.PassiveSkillList[i] > 0) {
                    UnityEngine.GameObject skillObj = NGUITools.AddChild(this.m_MixSkillGrid.gameObject, this.m_MixObj, true);
                    this.CheckAndAddComp<BloodSkillItem>(skillObj, true, null).InitSkillItem(dataById.PassiveSkillList[i], false, this.SelectBloodIndex);
                    skillCount++;
                }
            }
        }
        // Moves the grid 36 units right for each missing skill out of four: x = 242 + (4 - count)
        // * 36, so 2 skills give 314 and 4 give 242.
        this.m_MixSkillGrid.transform.localPosition = new UnityEngine.Vector3((float) (0xf2 + ((4 - skillCount) * 0x24)), -22f, 0f);
        this.m_MixSkillGrid.Reposition();
    }

    // 是否已经血脉融合
    public bool JugleIsMix(int Index) {
        // Mixed means BloodData holds a mix record for this ID; GetBloodMixById returns null
        // otherwise.
        return (GameManager.gameManager.PlayerDataPool.BloodData.GetBloodMixById(Index) != null);
    }

    public void InitBottom() {
        if (this.m_NoAct == null) {
            return;
        }
        // Condition 0 is the required level. Condition 1 is the ID of a mix entry that must be
        // mixed first, or -1 for none. bIsSucc ends false if either is unmet and decides whether
        // the mix button can show.
        Shark.Tab_BloodMix dataById = Shark.DataInstance<Shark.Tab_BloodMix>.Instance.GetDataById(this.SelectBloodIndex);
        int level = GameManager.gameManager.PlayerDataPool.BloodData.Level;
        bool bIsSucc = true;
        if (dataById != null) {
            string levelLimitText = null;
            string mixLimitText = null;
            // Met conditions are coloured green and unmet ones red, using NGUI colour tags in
            // front of the text.
            if (level < dataById.LevelUpConditionValueList[0]) {
                levelLimitText = "[C51C3C]";
                bIsSucc = false;
            } else {
                levelLimitText = "[00c200ff]";
            }
            if (dataById.LevelUpConditionValueList[1] == -1) {
                mixLimitText = StrDictionary.GetClientDictionaryString("#{1671039}");
            } else {
                Shark.Tab_BloodMix needMix = Shark.DataInstance<Shark.Tab_BloodMix>.Instance.GetDataById(dataById.LevelUpConditionValueList[1]);
                // A missing prerequisite row returns early, leaving the labels, cost item and
                // buttons in their previous state.
                if (needMix == null) {
                    return;
                }
                if (this.JugleIsMix(dataById.LevelUpConditionValueList[1])) {
                    mixLimitText = "[00c200ff]";
                } else {
                    mixLimitText = "[C51C3C]";
                    bIsSucc = false;
                }
                mixLimitText = mixLimitText + StrDictionary.GetClientDictionaryString("#{1671040}") + needMix.Name;
            }
            levelLimitText = levelLimitText + StrDictionary.GetClientDictionaryString("#{1671041}") + ": " + level.ToString() + "/" + dataById.LevelUpConditionValueList[0].ToString();
            this.m_LevelLimit.text = levelLimitText;
            this.m_MixLimit.text = mixLimitText;
        }
        // A mixed entry shows only Act. Otherwise the cost item is shown and InitCostItem decides
        // the button.
        if (this.JugleIsMix(this.SelectBloodIndex)) {
            this.CostItem.rootObj.SetActive(false);
            this.m_MixBtn.SetActive(false);
            this.m_ZhiHuiMix.SetActive(false);
            this.m_NoAct.SetActive(false);
            this.Act.SetActive(true);
        } else {
            this.m_NoAct.SetActive(true);
            this.Act.SetActive(false);
            this.CostItem.rootObj.SetActive(true);
            this.InitCostItem(bIsSucc);
        }
    }

    /// <summary>
    /// The three level-up indicators switch together, and so do the two mix-tab indicators. The
    /// null check makes it a no-op after Dispose.
    /// </summary>
    public void UpDateAllRedPoint() {
        if (this.m_LevelUpTabRed1 == null) {
            return;
        }
        if (this.JudgeLevelUpRedPoint()) {
            this.m_LevelUpTabRed1.SetActive(true);
            this.m_LevelUpTabRed2.SetActive(true);
            this.m_FenJieRed.SetActive(true);
        } else {
            this.m_LevelUpTabRed1.SetActive(false);
            this.m_LevelUpTabRed2.SetActive(false);
            this.m_FenJieRed.SetActive(false);
        }
        if (this.JudgeMixRedPoint()) {
            this.m_MixTabRed1.SetActive(true);
            this.m_MixTabRed2.SetActive(true);
        } else {
            this.m_MixTabRed1.SetActive(false);
            this.m_MixTabRed2.SetActive(false);
        }
    }

    /// <summary>
    /// True when some entry is not mixed yet, its level requirement is met, its prerequisite is
    /// mixed or is -1, and the backpack holds at least CostItemCount of its cost item.
    /// </summary>
    public bool JudgeMixRedPoint() {
        System.Collections.Generic.List<Shark.Tab_BloodMix> bloodMixList = this.GetBloodMixList();
        int level = GameManager.gameManager.PlayerDataPool.BloodData.Level;
        bool canMix = false;
        if (bloodMixList.Count > 0) {
            for (int i = 0; i < bloodMixList.Count; i++) {
                if (!this.JugleIsMix(bloodMixList[i].ID) && (level >= bloodMixList[i].LevelUpConditionValueList[0])) {
                    if (this.JugleIsMix(bloodMixList[i].LevelUpConditionValueList[1]) || (bloodMixList[i].LevelUpConditionValueList[1] == -1)) {
                        if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(bloodMixList[i].CostItemID) >= bloodMixList[i].CostItemCount) {
                            canMix = true;
                            break;
                        }
                    }
                }
            }
        }
        return canMix;
    }

    /// <summary>
    /// True below the cap when any of the three ItemId items has a count above zero.
    /// </summary>
    public bool JudgeLevelUpRedPoint() {
        if (GameManager.gameManager.PlayerDataPool.BloodData.Level >= this.BloodMaxLvl) {
            return false;
        }
        for (int i = 0; i < 3; i++) {
            int itemID = this.ItemId[i];
            if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(itemID) > 0) {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The cost slot shows the item without a count; the count goes into m_CostNum as have/need,
    /// e.g. "3/5". Too few items shows m_NoEnough and m_ZhiHui; enough items show the mix button
    /// only when bIsSucc is true.
    /// </summary>
    public void InitCostItem(bool bIsSucc) {
        Shark.Tab_BloodMix dataById = Shark.DataInstance<Shark.Tab_BloodMix>.Instance.GetDataById(this.SelectBloodIndex);
        if (dataById == null) {
            return;
        }
        Games.Item.CItem itemData = new Games.Item.CItem {
            ItemShowGetPath = true
        };
        itemData.ItemId = dataById.CostItemID;
        this.CostItem.ChangeItem(itemData);
        int itemCountByDataId = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(dataById.CostItemID);
        if (itemCountByDataId < dataById.CostItemCount) {
            this.m_CostNum.color = ixlavo.hotfix.Utils.GetColorByString("FF3E3E");
            this.m_NoEnough.SetActive(true);
            this.m_Red_MixItem.SetActive(false);
            this.m_MixBtn.SetActive(false);
            this.m_ZhiHui.SetActive(true);
        } else {
            this.m_CostNum.color = ixlavo.hotfix.Utils.GetColorByString("FFFFFF");
            this.m_NoEnough.SetActive(false);
            if (bIsSucc) {
                this.m_Red_MixItem.SetActive(true);
                this.m_MixBtn.SetActive(true);
                this.m_ZhiHui.SetActive(false);
            } else {
                this.m_Red_MixItem.SetActive(false);
                this.m_MixBtn.SetActive(false);
                this.m_ZhiHui.SetActive(true);
            }
        }
        this.m_CostNum.text = itemCountByDataId.ToString() + "/" + dataById.CostItemCount.ToString();
    }

    /// <summary>
    /// Line i-1 links list positions i-1 and i. If both requirements are at or above the level, it
    /// is hidden with Y scale 0. If the level lies between them, it is filled in part. Otherwise it
    /// is full. Requirements 30 and 50 at level 40 give (40 - 30) / (50 - 30) = 0.5. m_Line has six
    /// entries, so the table can hold at most seven entries.
    /// </summary>
    public void InitMixLine() {
        int level = GameManager.gameManager.PlayerDataPool.BloodData.Level;
        System.Collections.Generic.List<Shark.Tab_BloodMix> bloodMixList = this.GetBloodMixList();
        if (bloodMixList.Count > 0) {
            for (int i = 1; i < bloodMixList.Count; i++) {
                if (this.m_Line[i - 1] != null) {
                    if ((bloodMixList[i].LevelUpConditionValueList[0] >= level) && (bloodMixList[i - 1].LevelUpConditionValueList[0] >= level)) {
                        this.m_Line[i - 1].SetActive(false);
                        this.m_Line[i - 1].transform.localScale = new UnityEngine.Vector3(1f, 0f, 1f);
                    } else if ((bloodMixList[i].LevelUpConditionValueList[0] > level) && (bloodMixList[i - 1].LevelUpConditionValueList[0] <= level)) {
                        float lineFill = ((float) (level - bloodMixList[i - 1].LevelUpConditionValueList[0])) / ((float) (bloodMixList[i].LevelUpConditionValueList[0] - bloodMixList[i - 1].LevelUpConditionValueList[0]));
                        this.m_Line[i - 1].SetActive(true);
                        this.m_Line[i - 1].transform.localScale = new UnityEngine.Vector3(1f, lineFill, 1f);
                    } else {
                        this.m_Line[i - 1].SetActive(true);
                        this.m_Line[i - 1].transform.localScale = new UnityEngine.Vector3(1f, 1f, 1f);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Each slot gets its name and required level from table row i. The activity and selected
    /// states are set even when the row is missing.
    /// </summary>
    public void SetMixItem() {
        for (int i = 1; i < 8; i++) {
            Shark.Tab_BloodMix dataById = Shark.DataInstance<Shark.Tab_BloodMix>.Instance.GetDataById(i);
            if (this.m_MixItemList[i] != null) {
                if (dataById != null) {
                    this.m_MaxName[i].text = dataById.Name;
                    this.m_MixLvl[i].text = "LV." + dataById.LevelUpConditionValueList[0].ToString();
                    this.m_NoMixLvl[i].text = "LV." + dataById.LevelUpConditionValueList[0].ToString();
                }
                if (!this.JugleIsMix(i)) {
                    this.m_MixItemList[i].SetIsActivity(false);
                } else {
                    this.m_MixItemList[i].SetIsActivity(true);
                }
                if (i != this.SelectBloodIndex) {
                    this.m_MixItemList[i].SetSelect(false);
                } else {
                    this.m_MixItemList[i].SetSelect(true);
                }
            }
        }
    }

    /// <summary>
    /// Sends CG_BloodMis_Ask with the selected ID and no local checks; the mix button is only shown
    /// by InitCostItem when the conditions and cost are met.
    /// </summary>
    public void OnClickMixBtn() {
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_BloodMis_Ask message = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_BloodMis_Ask();
        message.Id = this.SelectBloodIndex;
        Shark.NetworkSystem.Instance.SendMessage(message);
    }
}
