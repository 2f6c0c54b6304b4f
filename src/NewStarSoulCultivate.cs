/*
 * Drives the star soul cultivation panel, using the player's XingHunData (level, exp, selected id)
 * and the Tab_XingHunLevelUp row for that level. Each row carries a Step and a SubLevel. Awake
 * calls InitVariables and then InitInspector, which binds every widget by fixed index from the
 * prefab's AttributeList. It then attaches effects and registers for the show and hide events.
 * HandleOnEnable and HandleOnDisable add and remove the listeners that redraw the panel through
 * RefreshPanel and PlayAttrEff, so redraws only follow those events while the panel is shown. The
 * item button sends a CG_XingHunLevelUp message and leaves the redraw to those events. A preview
 * model (FakeObj) is drawn through the scene FakeObjRoot camera's render texture into FakeTexture.
 */
using Games.GlobeDefine;
using Games.Item;
using Shark;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 星魂培养UI
/// </summary>
public class NewStarSoulCultivate : ComponentBase
{
    /// <summary>
    /// Each node array has 10 slots, filled in InitInspector. The level loops use slots 1 to
    /// FullLvl (9), so slot 0 is bound and cleared but is not read by those loops.
    /// </summary>
    private GameObject[] m_ActItem;
    private GameObject[] m_NoActItem;
    private GameObject[] m_ActLine;
    private GameObject m_NextAttPanel;
    private GameObject m_NoEnought;
    private UIItemCtrl m_ExpItem;
    private GameObject m_FreeRed;
    private GameObject m_ItemRedPoint;
    private GameObject m_CombatEffectRoot;
    private GameObject m_ItemEff;
    /// <summary>
    /// Three effect anchors, one per attribute row. PlayAttrEff plays an effect on each of them.
    /// </summary>
    private GameObject[] m_AttrEff;
    private GameObject[] m_NoActEff;
    private GameObject m_StarSoulEff;
    private GameObject m_Dic;
    private GameObject m_btn;
    private GameObject m_FullLvl;

    private UISprite[] m_Item;
    private UISprite[] m_Guang;
    private UISprite[] m_Line;
    private UISprite m_ModleName;

    private Games.FakeObject.FakeObject FakeObj = null;

    private UILabel[] m_NextAttItem;
    private UILabel[] m_CurAttItem;
    private UILabel[] m_AttName;
    private UILabel m_StepName;
    private UILabel m_Exp;
    private UILabel m_ExpItemNum;
    private UILabel m_AttrPowerByLevel;
    private UILabel[] m_Zi;

    private UITexture FakeTexture;

    /// <summary>
    /// Backpack data id of the consumable used for cultivation. The item red point, the item widget
    /// and the cultivate button all compare the owned count against 1.
    /// </summary>
    private int ExpItemId;

    /// <summary>
    /// Highest step. A level row counts as fully cultivated when Step &gt;= FullJie and SubLevel
    /// &gt;= FullLvl. GetMaxJie can raise this value to the largest Step found in the table.
    /// </summary>
    private int FullJie;

    /// <summary>
    /// Sub-levels per step. This matches the nine node slots 1..9, and InitColor uses it to turn a
    /// step into a range of level ids.
    /// </summary>
    private int FullLvl;

    /// <summary>
    /// Indexed directly by Step. InitPanel only reads entries 1..FullJie, so the 21 entries cover
    /// indices 0..20.
    /// </summary>
    private string[] StepName;

    /// <summary>
    /// Five outline colour strings, indexed by a level row's Icon value 0..4 in InitColor.
    /// </summary>
    private string[] m_Eff;

    /// <summary>
    /// Five label colour tags, paired index for index with m_Eff.
    /// </summary>
    private string[] m_Col;

    /// <summary>
    /// Must run before InitInspector and the effect loop in Awake, because FullLvl bounds those
    /// loops and FakeObj must exist before any preview call.
    /// </summary>
    private void InitVariables()
    {
        ExpItemId = 103053000;
        FullJie = 20;
        FullLvl = 9;
        StepName = new string[] { StrDictionary.GetClientDictionaryString("#{1662013}"), StrDictionary.GetClientDictionaryString("#{1662013}"), StrDictionary.GetClientDictionaryString("#{1662014}"), 
                                    StrDictionary.GetClientDictionaryString("#{1662015}"), StrDictionary.GetClientDictionaryString("#{1662016}"), StrDictionary.GetClientDictionaryString("#{1662017}"),
                                    StrDictionary.GetClientDictionaryString("#{1662018}"), StrDictionary.GetClientDictionaryString("#{1669044}"), StrDictionary.GetClientDictionaryString("#{1669045}"),
                                    StrDictionary.GetClientDictionaryString("#{1669046}"), StrDictionary.GetClientDictionaryString("#{1669047}"), StrDictionary.GetClientDictionaryString("#{1669048}"),
                                    StrDictionary.GetClientDictionaryString("#{1669049}"), StrDictionary.GetClientDictionaryString("#{1669050}"), StrDictionary.GetClientDictionaryString("#{1669051}"),
                                    StrDictionary.GetClientDictionaryString("#{1669052}"), StrDictionary.GetClientDictionaryString("#{1669235}"), StrDictionary.GetClientDictionaryString("#{1669236}"), 
                                    StrDictionary.GetClientDictionaryString("#{1669237}"), StrDictionary.GetClientDictionaryString("#{1669238}"), StrDictionary.GetClientDictionaryString("#{1669239}")};
                                  
        m_Eff = new string[] { "0e2777ff", "591585ff", "77380eff", "77220eff", "763d00ff"};
        m_Col = new string[] { "[eff3ffff]", "[f5efffff]", "[fffaefff]", "[fff2efff]", "[fffaefff]"};
        FakeObj = new Games.FakeObject.FakeObject();
    }

    /// <summary>
    /// The order matters: widgets must be bound before the red point checks, which dereference
    /// m_FreeRed and m_ItemRedPoint. HandleOnEnable is called directly once so the first show does
    /// not wait for an event.
    /// </summary>
    public override void Awake()
    {
        InitVariables();
        InitInspector();

        RefreshFreeRed();
        ItenRedPoint();

        // Each of slots 1..9 gets a looping effect while its anchor is hidden. InitLevelItem later
        // activates only the anchor of the next node to reach.
        for (int i = 1; i <= FullLvl; ++i)
        {
            m_NoActEff[i].SetActive(false);
            EffectManager.Instance.CreateEffect("UIEffect/BG_xinghun_01", m_NoActEff[i], 0, "zhandouli", -1);
        }

        EffectManager.Instance.CreateEffect("UIEffect/BG_ui_zhandouli_01_pop", m_CombatEffectRoot, 0, "zhandouli", -1);
        // Points the UI texture at the render target of the preview camera, so the model built by
        // UpdateFakeObj shows inside the panel.
        FakeTexture.mainTexture = GameManager.gameManager.ActiveScene.FakeObjRoot.GetComponent<Camera>().targetTexture;

        RefreshPanel();
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ResetUIGameObjPosWithAnim, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ResetUIGameObjPosNoAnim, HandleOnDisable);
    }

    /// <summary>
    /// Events carry an object name, and ones meant for another UI are ignored. The listeners added
    /// here are removed in HandleOnDisable. The preview, model name sprite and red points are then
    /// refreshed for the current selection.
    /// </summary>
    private void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }

        CEventManager.Instance.RegisterEvent(EEventType.RefreshStarSoulCultivateUI, RefreshPanelDo);
        CEventManager.Instance.RegisterEvent<int>(EEventType.PlayAttrEffBySoulLv, PlayAttrEff);

        if (FakeObj != null)
        {
            FakeObj.ShowFakeObj();
        }
        UpdateFakeObj(GetShowFakeObjId());

        Tab_XingHunUnitBase data = DataInstance<Tab_XingHunUnitBase>.Instance.GetDataById(GetSelectId());
        if (data != null)
        {
            m_ModleName.spriteName = data.StarSoulName;
        }

        RefreshFreeRed();
        ItenRedPoint();

    }
    
    /// <summary>
    /// Hides the preview without the true flag. OnDestroy passes true when the panel goes away for
    /// good.
    /// </summary>
    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent(EEventType.RefreshStarSoulCultivateUI, RefreshPanelDo);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.PlayAttrEffBySoulLv, PlayAttrEff);
        if (FakeObj != null)
        {
            FakeObj.HideFakeObj();
        }

    }

    private void OnDestroy()
    {
        if (FakeObj != null)
        {
            FakeObj.HideFakeObj(true);
        }

    }

    /// <summary>
    /// 达到最大级以后满级板子
    /// </summary>
    public void JugleFullLvl()
    { 
        // Example: a row with Step 20 and SubLevel 9 hides the description and the button and
        // shows the full-level panel. Any lower row shows the reverse. When no row exists for the
        // level, the three objects keep their current state.
        int level = GetStarSoulLevel();
        int exp = GetStarSoulExp();

        Tab_XingHunLevelUp levelT = DataInstance<Tab_XingHunLevelUp>.Instance.GetDataById(level);
        if (levelT == null)
        {
            return;
        }

        if (levelT.Step >= FullJie && levelT.SubLevel >= FullLvl)
        {
            m_Dic.SetActive(false);
            m_btn.SetActive(false);
            m_FullLvl.SetActive(true);
        }
        else
        {
            m_Dic.SetActive(true);
            m_btn.SetActive(true);
            m_FullLvl.SetActive(false);
        }
    }

    /// <summary>
    /// 根据选中卡牌刷新当前形象
    /// </summary>
    /// <param name="nId"></param>
    private void UpdateFakeObj(int nId)
    {
        // Skipped when FakeTexture is unbound. nId is -1 when the selected id has no
        // Tab_XingHunUnitBase row (see GetShowFakeObjId). The texture is reassigned after each
        // init so it follows the camera's current render target.
        if (FakeTexture != null)
        {
            FakeObj.initFakeObject(nId, GameManager.gameManager.ActiveScene.FakeObjTrans, GameDefine_Globe.EFakeObjType.EFOTP_XingHun, -1, -1, -1, -1, -1, -1, -1, EFakeObjActivityAvatarType.EFOA_StarSoulItem);
            FakeTexture.mainTexture = GameManager.gameManager.ActiveScene.FakeObjRoot.GetComponent<Camera>().targetTexture;

        }
    }

    /// <summary>
    /// 免费转盘红点
    /// </summary>
    public void RefreshFreeRed()
    {
        // Each mission value packs a time stamp and a count: value / 100 is the stamp and value %
        // 100 is the count. When CheckRefreshTime returns a stamp different from the stored one,
        // the daily refresh has passed and the count is read as 0. The dot shows when 3 + bought -
        // used > 0. Example: free value 1234502 with an unchanged stamp gives used 2, and with
        // nothing bought 3 + 0 - 2 = 1, so the dot shows; with used 3 it hides.
        if (m_FreeRed == null)
        {
            return;
        }

        int maxCount = 3;

        int rollCount = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_XINGHUN_FREE_ROLL);
        int LastCount = rollCount % 100;
        if (TimeCheckHelp.CheckRefreshTime(rollCount / 100, ERefreshType.ERT_Daily) != (rollCount / 100))
        {
            LastCount = 0;
        }

        int buyrollCount = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_XINGHUN_BUY_ROLL);
        int buyLastCount = buyrollCount % 100;
        if (TimeCheckHelp.CheckRefreshTime(buyrollCount / 100, ERefreshType.ERT_Daily) != (buyrollCount / 100))
        {
            buyLastCount = 0;
        }

        if (maxCount + buyLastCount - LastCount > 0)
        {
            m_FreeRed.SetActive(true);
        }
        else
        {
            m_FreeRed.SetActive(false);
        }
    }

    /// <summary>
    /// 通用物品数量
    /// </summary>
    public void ItenRedPoint()
    {
        // Shows the dot when at least one cultivation item is held. Needs InitInspector to have
        // bound m_ItemRedPoint first.
        if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(ExpItemId) < 1)
        {
            m_ItemRedPoint.SetActive(false);
        }
        else
        {
            m_ItemRedPoint.SetActive(true);
        }
    }

    public int GetStarSoulLevel()
    {
        return GameManager.gameManager.PlayerDataPool.XingHunData.XingHunLvl;
    }

    public int GetSelectId()
    {
        return GameManager.gameManager.PlayerDataPool.XingHunData.XingHunSelectId;
    }

    public int GetStarSoulExp()
    {
        return GameManager.gameManager.PlayerDataPool.XingHunData.XingHunExp;
    }

    /// <summary>
    /// Removes the click handlers from buttons 0..2, which are the three bound in InitInspector. It
    /// then clears every widget reference, which makes RefreshPanel, InitFakeObj and PlayAttrEff
    /// return early from then on. Finally it unhooks all events and hides the preview for good
    /// through OnDestroy.
    /// </summary>
    public override void Dispose()
    {
        AttributeList BindAttr = rootObj.GetComponent<AttributeList>();

        for (int i = 0; i < 3; ++i)
        {
            ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(BindAttr.m_lstUIButton[i]);
        }

        m_ActItem[0] = null;
        m_ActItem[1] = null;
        m_ActItem[2] = null;
        m_ActItem[3] = null;
        m_ActItem[4] = null;
        m_ActItem[5] = null;
        m_ActItem[6] = null;
        m_ActItem[7] = null;
        m_ActItem[8] = null;
        m_ActItem[9] = null;
        m_NoActItem[0] = null;
        m_NoActItem[1] = null;
        m_NoActItem[2] = null;
        m_NoActItem[3] = null;
        m_NoActItem[4] = null;
        m_NoActItem[5] = null;
        m_NoActItem[6] = null;
        m_NoActItem[7] = null;
        m_NoActItem[8] = null;
        m_NoActItem[9] = null;
        m_ActLine[0] = null;
        m_ActLine[1] = null;
        m_ActLine[2] = null;
        m_ActLine[3] = null;
        m_ActLine[4] = null;
        m_ActLine[5] = null;
        m_ActLine[6] = null;
        m_ActLine[7] = null;
        m_ActLine[8] = null;
        m_ActLine[9] = null;
        m_NextAttPanel = null;
        m_NoEnought = null;
        m_ExpItem = null;
        m_FreeRed = null;
        m_ItemRedPoint = null;
        m_CombatEffectRoot = null;
        m_ItemEff = null;
        m_AttrEff[0] = null;
        m_AttrEff[1] = null;
        m_AttrEff[2] = null;
        m_NoActEff[0] = null;
        m_NoActEff[1] = null;
        m_NoActEff[2] = null;
        m_NoActEff[3] = null;
        m_NoActEff[4] = null;
        m_NoActEff[5] = null;
        m_NoActEff[6] = null;
        m_NoActEff[7] = null;
        m_NoActEff[8] = null;
        m_NoActEff[9] = null;
        m_StarSoulEff = null;
        m_Dic = null;
        m_btn = null;
        m_FullLvl = null;

        m_Item[0] = null;
        m_Item[1] = null;
        m_Item[2] = null;
        m_Item[3] = null;
        m_Item[4] = null;
        m_Item[5] = null;
        m_Item[6] = null;
        m_Item[7] = null;
        m_Item[8] = null;
        m_Item[9] = null;
        m_Guang[0] = null;
        m_Guang[1] = null;
        m_Guang[2] = null;
        m_Guang[3] = null;
        m_Guang[4] = null;
        m_Guang[5] = null;
        m_Guang[6] = null;
        m_Guang[7] = null;
        m_Guang[8] = null;
        m_Guang[9] = null;
        m_Line[0] = null;
        m_Line[1] = null;
        m_Line[2] = null;
        m_Line[3] = null;
        m_Line[4] = null;
        m_Line[5] = null;
        m_Line[6] = null;
        m_Line[7] = null;
        m_Line[8] = null;
        m_Line[9] = null;
        m_ModleName = null;
        m_NextAttItem[0] = null;
        m_NextAttItem[1] = null;
        m_NextAttItem[2] = null;
        m_CurAttItem[0] = null;
        m_CurAttItem[1] = null;
        m_CurAttItem[2] = null;
        m_AttName[0] = null;
        m_AttName[1] = null;
        m_AttName[2] = null;
        m_StepName = null;
        m_Exp = null;
        m_ExpItemNum = null;
        m_AttrPowerByLevel = null;
        m_Zi[0] = null;
        m_Zi[1] = null;
        m_Zi[2] = null;
        m_Zi[3] = null;
        m_Zi[4] = null;
        m_Zi[5] = null;
        m_Zi[6] = null;
        m_Zi[7] = null;
        m_Zi[8] = null;
        m_Zi[9] = null;

        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ResetUIGameObjPosWithAnim, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ResetUIGameObjPosNoAnim, HandleOnDisable);
        OnDestroy();
    }

    /// <summary>
    /// Forwards the per-frame tick to the preview object.
    /// </summary>
    public override void Update()
    {
        if (FakeObj != null)
        {
            FakeObj.Update();
        }
    }

    /// <summary>
    /// Binds widgets by fixed positions in the prefab's lists. GameObjects 0-9 are active nodes,
    /// 10-19 inactive nodes, 20-29 progress lines and 30-53 single objects, with 54 and 55 handed
    /// to the item control. Sprites 0-29 are nodes, glows and lines, and 30 is the model name.
    /// Labels run 0-22. Buttons 0-2 are free roll, help and cultivate. Texture 0 is the preview.
    /// Reordering those lists in the prefab shifts every mapping here.
    /// </summary>
    private void InitInspector()
    {
        AttributeList BindAttr = rootTransform.GetComponent<AttributeList>();
        m_ActItem = new GameObject[10];
        m_NoActItem = new GameObject[10];
        m_ActLine = new GameObject[10];
        m_NoActEff = new GameObject[10];
        m_AttrEff = new GameObject[3];

        m_Item = new UISprite[10];
        m_Line = new UISprite[10];
        m_Guang = new UISprite[10];
        m_NextAttItem = new UILabel[3];
        m_CurAttItem = new UILabel[3];
        m_AttName = new UILabel[3];
        m_Zi = new UILabel[10];

        List<GameObject> objList = BindAttr.m_lstGameObj;
        // Object 32 gets a UIItemCtrl added if it lacks one. Its button's click list is cleared
        // before the control's own BtnOnClick is added, so only that handler remains.
        m_ExpItem = CheckAndAddComp<UIItemCtrl>(objList[32], true);
        m_ExpItem.SetQualityEffect(objList[54]);
        m_ExpItem.SetItemTitle(objList[55]);
        m_ExpItem.rootObj.GetComponent<UIButton>().onClick.Clear();
        m_ExpItem.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_ExpItem.BtnOnClick));

        m_ActItem[0] = objList[0];
        m_ActItem[1] = objList[1];
        m_ActItem[2] = objList[2];
        m_ActItem[3] = objList[3];
        m_ActItem[4] = objList[4];
        m_ActItem[5] = objList[5];
        m_ActItem[6] = objList[6];
        m_ActItem[7] = objList[7];
        m_ActItem[8] = objList[8];
        m_ActItem[9] = objList[9];
        m_NoActItem[0] = objList[10];
        m_NoActItem[1] = objList[11];
        m_NoActItem[2] = objList[12];
        m_NoActItem[3] = objList[13];
        m_NoActItem[4] = objList[14];
        m_NoActItem[5] = objList[15];
        m_NoActItem[6] = objList[16];
        m_NoActItem[7] = objList[17];
        m_NoActItem[8] = objList[18];
        m_NoActItem[9] = objList[19];
        m_ActLine[0] = objList[20];
        m_ActLine[1] = objList[21];
        m_ActLine[2] = objList[22];
        m_ActLine[3] = objList[23];
        m_ActLine[4] = objList[24];
        m_ActLine[5] = objList[25];
        m_ActLine[6] = objList[26];
        m_ActLine[7] = objList[27];
        m_ActLine[8] = objList[28];
        m_ActLine[9] = objList[29];
        m_NextAttPanel = objList[30];
        m_NoEnought = objList[31];
        m_FreeRed = objList[33];
        m_ItemRedPoint = objList[34];
        m_CombatEffectRoot = objList[35];
        m_ItemEff = objList[36];
        m_AttrEff[0] = objList[37];
        m_AttrEff[1] = objList[38];
        m_AttrEff[2] = objList[39];
        m_NoActEff[0] = objList[40];
        m_NoActEff[1] = objList[41];
        m_NoActEff[2] = objList[42];
        m_NoActEff[3] = objList[43];
        m_NoActEff[4] = objList[44];
        m_NoActEff[5] = objList[45];
        m_NoActEff[6] = objList[46];
        m_NoActEff[7] = objList[47];
        m_NoActEff[8] = objList[48];
        m_NoActEff[9] = objList[49];
        m_StarSoulEff = objList[50];
        m_Dic = objList[51];
        m_btn = objList[52];
        m_FullLvl = objList[53];

        List<UISprite> spriteList = BindAttr.m_lstSprite;
        m_Item[0] = spriteList[0];
        m_Item[1] = spriteList[1];
        m_Item[2] = spriteList[2];
        m_Item[3] = spriteList[3];
        m_Item[4] = spriteList[4];
        m_Item[5] = spriteList[5];
        m_Item[6] = spriteList[6];
        m_Item[7] = spriteList[7];
        m_Item[8] = spriteList[8];
        m_Item[9] = spriteList[9];
        m_Guang[0] = spriteList[10];
        m_Guang[1] = spriteList[11];
        m_Guang[2] = spriteList[12];
        m_Guang[3] = spriteList[13];
        m_Guang[4] = spriteList[14];
        m_Guang[5] = spriteList[15];
        m_Guang[6] = spriteList[16];
        m_Guang[7] = spriteList[17];
        m_Guang[8] = spriteList[18];
        m_Guang[9] = spriteList[19];
        m_Line[0] = spriteList[20];
        m_Line[1] = spriteList[21];
        m_Line[2] = spriteList[22];
        m_Line[3] = spriteList[23];
        m_Line[4] = spriteList[24];
        m_Line[5] = spriteList[25];
        m_Line[6] = spriteList[26];
        m_Line[7] = spriteList[27];
        m_Line[8] = spriteList[28];
        m_Line[9] = spriteList[29];
        m_ModleName = spriteList[30];

        List<UILabel> labelList = BindAttr.m_lstLabel;
        m_NextAttItem[0] = labelList[0];
        m_NextAttItem[1] = labelList[1];
        m_NextAttItem[2] = labelList[2];
        m_CurAttItem[0] = labelList[3];
        m_CurAttItem[1] = labelList[4];
        m_CurAttItem[2] = labelList[5];
        m_AttName[0] = labelList[6];
        m_AttName[1] = labelList[7];
        m_AttName[2] = labelList[8];
        m_StepName = labelList[9];
        m_Exp = labelList[10];
        m_ExpItemNum = labelList[11];
        m_AttrPowerByLevel = labelList[12];
        m_Zi[0] = labelList[13];
        m_Zi[1] = labelList[14];
        m_Zi[2] = labelList[15];
        m_Zi[3] = labelList[16];
        m_Zi[4] = labelList[17];
        m_Zi[5] = labelList[18];
        m_Zi[6] = labelList[19];
        m_Zi[7] = labelList[20];
        m_Zi[8] = labelList[21];
        m_Zi[9] = labelList[22];

        List<UIButton> buttonList = BindAttr.m_lstUIButton;
        buttonList[0].onClick.Add(new EventDelegate(OnClickFreeRoll));
        buttonList[1].onClick.Add(new EventDelegate(OnClickHelp));
        buttonList[2].onClick.Add(new EventDelegate(OnClickItemCultivate));

        FakeTexture = BindAttr.m_lstTexture[0];
    }

    /// <summary>
    /// The flag picks the effects. With 2, the attribute effects are skipped and PleyAddExpEff
    /// plays BG_xinghun_02. With 1, the attribute effects play and then BG_xinghun_03. Any other
    /// value plays the attribute effects and BG_xinghun_02. The early return covers the cleared
    /// state after Dispose.
    /// </summary>
    public void PlayAttrEff(int IsEff)
    {
        if (m_AttrEff[0] == null)
        {
            return;
        }
        if (FakeObj != null)
        {
            FakeObj.ShowFakeObj();
        }

        UpdateFakeObj(GetShowFakeObjId());

        Tab_XingHunUnitBase data = DataInstance<Tab_XingHunUnitBase>.Instance.GetDataById(GetSelectId());
        if (data != null)
        {
            m_ModleName.spriteName = data.StarSoulName;
        }

        RefreshFreeRed();
        ItenRedPoint();

        if (IsEff != 2)
        {
            for (int i = 0; i < 3; i++)
            {
                EffectManager.Instance.CreateEffect("UIEffect/BG_ui_xuemaironghe_shuxingtisheng_01", m_AttrEff[i], 0, "BG_UI_StarSoul_01", 2000);
            }
        }
        PleyAddExpEff(IsEff);
    }

    /// <summary>
    /// Fills slots 1..9 from the level ids of the current step: (Step - 1) * FullLvl + 1 through
    /// Step * FullLvl. Example: Step 3 covers ids 19..27, and id 19 goes to slot 1. Node and line
    /// sprites are named from the row's Icon. Levels above the current one get grey label colours.
    /// Reached levels get m_Eff and m_Col colours by Icon, and an Icon outside 0..4 leaves those
    /// colours unchanged.
    /// </summary>
    public void InitColor()
    {
        int level = GetStarSoulLevel();

        Tab_XingHunLevelUp levelT = DataInstance<Tab_XingHunLevelUp>.Instance.GetDataById(level);
        if (levelT == null)
        {
            return;
        }

        int showId = levelT.Step;

        int effId = 1;

        for (int i = ((showId - 1) * FullLvl + 1); i <= (showId * FullLvl); i++)
        {
            Tab_XingHunLevelUp tablv = DataInstance<Tab_XingHunLevelUp>.Instance.GetDataById(i);
            if (tablv != null)
            {
                m_Item[effId].spriteName = "StarSoulItem_" + tablv.Icon;
                m_Line[effId].spriteName = "StarSoulLine_" + tablv.Icon;
            }
            if (i > level)
            {
                m_Zi[effId].effectColor = UIManager.Instance().getColorByString("3e3e3eff");
                UIManager.SetLabelColor(m_Zi[effId], "[efefefff]");

            }
            else
            {
                if (Convert.ToInt32(tablv.Icon) >= 0 && Convert.ToInt32(tablv.Icon) <= 4)
                {
                    m_Zi[effId].effectColor = UIManager.Instance().getColorByString(m_Eff[Convert.ToInt32(tablv.Icon)]);
                    UIManager.SetLabelColor(m_Zi[effId], m_Col[Convert.ToInt32(tablv.Icon)]);
                }
            }

            effId++;
        }
    }

    /// <summary>
    /// Returns the preview model id for the selected unit, or -1 when that unit has no table row.
    /// </summary>
    private int GetShowFakeObjId()
    {
        int selectId = GetSelectId();
        Tab_XingHunUnitBase xingTable = DataInstance<Tab_XingHunUnitBase>.Instance.GetDataById(selectId);
        if (xingTable != null)
        {
            return xingTable.FakeObjId;
        }

        return -1;
    }

    /// <summary>
    /// 帮助
    /// </summary>
    public void OnClickHelp()
    {
        // The dictionary text holds literal backslash-n sequences, which are turned into real line
        // breaks before the help box opens.
        HelpTipsUI.OpenWaitBox(StrDictionary.GetClientDictionaryString("#{4311}").Replace("\\n", "\n"), StrDictionary.GetClientDictionaryString("#{4310}"), NGUIText.Alignment.Left);
    }

    /// <summary>
    /// The step name is only written for Step 1..FullJie, otherwise the label keeps its old text.
    /// The exp label shows the current exp over the current row's EXP. Example: exp 120 and EXP 300
    /// give "120/300".
    /// </summary>
    public void InitPanel()
    {
        int level = GetStarSoulLevel();
        int exp = GetStarSoulExp();
        Tab_XingHunLevelUp tabLv = DataInstance<Tab_XingHunLevelUp>.Instance.GetDataById(level);
        if (tabLv == null)
        {
            return;
        }

        if (tabLv.Step > 0 && tabLv.Step <= FullJie)
        {
            m_StepName.text = StepName[tabLv.Step];
        }
        m_Exp.text = exp.ToString() + "/" + tabLv.EXP.ToString(); ;
    }

    /// <summary>
    /// Sums Ratio * value over the row's attributes, skipping values &lt;= 0 and ids with no power
    /// row. Each term is truncated by the int cast: Ratio 0.5 and value 101 add 50. With no level
    /// row the label is left unchanged.
    /// </summary>
    public void InitPowerByLevel()
    {
        int level = GetStarSoulLevel();
        Tab_XingHunLevelUp levelT = DataInstance<Tab_XingHunLevelUp>.Instance.GetDataById(level);
        if (levelT != null)
        {
            int num = 0;
            for (int i = 0; i < levelT.AttrIdList.Count; ++i)
            {
                Tab_AttrPowerBase attrT = DataInstance<Tab_AttrPowerBase>.Instance.GetDataById(levelT.AttrIdList[i]);
                if (attrT != null)
                {
                    if (levelT.AttrValueList[i] > 0)
                    {
                        num += (int)(attrT.Ratio * levelT.AttrValueList[i]);
                    }
                }
            }
            m_AttrPowerByLevel.text = num.ToString();
        }
    }

    /// <summary>
    /// Reuses the control's CItem when present and clears it before setting the id and count. A
    /// zero count is coloured with UINeedGoldColor[1]. The label always reads count over 1, for
    /// example "5/1", matching the need count of 1.
    /// </summary>
    public void InitLevelUpItem()
    {
        int itemDataId = ExpItemId;
        int count = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(itemDataId);

        CItem tmpItem = m_ExpItem.Item;
        if (tmpItem == null)
        {
            tmpItem = new CItem();
        }
        tmpItem.CleanUp();
        tmpItem.ItemId = itemDataId;
        tmpItem.ItemCount = count;
        m_ExpItem.ChangeItem(tmpItem);

        string str = "";

        if (count <= 0)
        {
            str = ChatTool.SetTextColor(ColorManager.UINeedGoldColor[1], "0");
        }
        else
        {
            str = count.ToString();
        }
        m_ExpItem.SetCountLabel(str + "/1");
        m_ExpItem.SetNeedCount(1, true);
    }

    /// <summary>
    /// Hides every next-node effect first, so only the node chosen below can end up lit.
    /// </summary>
    public void InitLevelItem()
    {
        for (int i = 1; i <= 9; ++i)
        {
            m_NoActEff[i].SetActive(false);
        }
        int level = GetStarSoulLevel();
        int exp = GetStarSoulExp();

        Tab_XingHunLevelUp levelT = DataInstance<Tab_XingHunLevelUp>.Instance.GetDataById(level);
        if (levelT == null)
        {
            return;
        }

        // Slots up to SubLevel show as reached, with their connecting line at full width (x scale
        // 1).
        for (int i = 1; i <= levelT.SubLevel; ++i)
        {
            if (m_ActItem[i] == null || m_NoActItem[i] == null)
            {
                continue;
            }
            m_ActItem[i].SetActive(true);
            m_NoActItem[i].SetActive(false);
            m_ActLine[i].transform.localScale = new Vector3(1, 1, 1);
        }

        // The remaining slots show as unreached, with their line collapsed to x scale 0.
        for (int i = (levelT.SubLevel + 1); i <= FullLvl; ++i)
        {
            if (m_ActItem[i] == null || m_NoActItem[i] == null)
            {
                continue;
            }
            m_ActItem[i].SetActive(false);
            m_NoActItem[i].SetActive(true);
            m_ActLine[i].transform.localScale = new Vector3(0, 1, 1);
        }

        // Fills the line of the next node by progress. Example: SubLevel 4, exp 150 and EXP 300
        // give slot 5 an x scale of 0.5. At SubLevel 9 there is no next slot, so this block is
        // skipped. The partial fill also needs a row for level + 1.
        if ((levelT.SubLevel + 1) <= FullLvl)
        {
            Tab_XingHunLevelUp nextLv = DataInstance<Tab_XingHunLevelUp>.Instance.GetDataById(level + 1);
            if (nextLv != null)
            {
                float scale = exp * 1.0f / levelT.EXP;
                m_ActLine[(levelT.SubLevel + 1)].transform.localScale = new Vector3(scale, 1, 1);
            }
            // Activates the looping effect only on the slot at SubLevel + 1, the node now being
            // filled.
            for (int j = 1; j <= FullLvl; ++j)
            {
                if (j != (levelT.SubLevel + 1))
                {
                    m_NoActEff[j].SetActive(false);
                }
                else
                {
                    if (levelT.SubLevel == FullLvl && levelT.Step == FullJie)
                    {
                        m_NoActEff[j].SetActive(false);
                    }
                    else
                    {
                        m_NoActEff[j].SetActive(true);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Having no row for level + 1 means the top level, so the next-attribute panel is hidden. An
    /// id of -1 hides that attribute's label. Both loops index three-slot label arrays by attribute
    /// position, so a row's AttrIdList is expected to hold at most three entries.
    /// </summary>
    public void InitAttPanel()
    {
        int level = GetStarSoulLevel();

        Tab_XingHunLevelUp levelT = DataInstance<Tab_XingHunLevelUp>.Instance.GetDataById(level);
        if (levelT == null)
        {
            return;
        }

        Tab_XingHunLevelUp nextLevelT = DataInstance<Tab_XingHunLevelUp>.Instance.GetDataById(level + 1);
        if (nextLevelT == null)
        {
            m_NextAttPanel.SetActive(false);
        }
        else
        {
            for (int i = 0; i < nextLevelT.AttrIdList.Count; ++i)
            {
                if (nextLevelT.AttrIdList[i] == -1)
                {
                    m_NextAttItem[i].gameObject.SetActive(false);
                }
                else
                {
                    m_NextAttItem[i].gameObject.SetActive(true);
                    m_NextAttItem[i].text = UIManager.GetAttrValueTxt(nextLevelT.AttrValueList[i], (EPropertyType)nextLevelT.AttrIdList[i]);
                }
            }
        }

        for (int i = 0; i < levelT.AttrIdList.Count; ++i)
        {
            if (levelT.AttrIdList[i] == -1)
            {
                m_CurAttItem[i].gameObject.SetActive(false);
            }
            else
            {
                m_CurAttItem[i].gameObject.SetActive(true);
                // The attribute name is aligned on its colon by UITool before the value is
                // written.
                string str = UIManager.GetAttrNameById(levelT.AttrIdList[i]);
                m_AttName[i].text = str;
                UITool.AdjustLabelXSpace(m_AttName[i], ":");
                m_CurAttItem[i].text = UIManager.GetAttrValueTxt(levelT.AttrValueList[i], (EPropertyType)levelT.AttrIdList[i]);
            }
        }
    }

    /// <summary>
    /// Scans every level row and raises FullJie to the largest Step that is at least its current
    /// value.
    /// </summary>
    private void GetMaxJie()
    {
        List<Tab_XingHunLevelUp> jieList = new List<Tab_XingHunLevelUp>();
        foreach (KeyValuePair<int, Tab_XingHunLevelUp> kvp in DataInstance<Tab_XingHunLevelUp>.Instance.GetData())
        {
            Tab_XingHunLevelUp tmpLv = kvp.Value;
            if (tmpLv.Step >= FullJie)
            {
                FullJie = tmpLv.Step;
            }
        }
    }

    /// <summary>
    /// Handler for RefreshStarSoulCultivateUI: redraws the panel, then rebuilds the preview for the
    /// current selection.
    /// </summary>
    public void RefreshPanelDo()
    {
        RefreshPanel();
        InitFakeObj();
    }

    public void InitFakeObj()
    {
        // A null m_ModleName means the panel was disposed, so nothing is touched.
        if (m_ModleName == null)
        {
            return;
        }
        if (FakeObj != null)
        {
            FakeObj.ShowFakeObj();
        }

        UpdateFakeObj(GetShowFakeObjId());

        Tab_XingHunUnitBase data = DataInstance<Tab_XingHunUnitBase>.Instance.GetDataById(GetSelectId());
        if (data != null)
        {
            m_ModleName.spriteName = data.StarSoulName;
        }

        RefreshFreeRed();
        ItenRedPoint();
    }
    /// <summary>
    /// Rebuilds every section from the current player data. JugleFullLvl runs last and sets the
    /// final visibility of the description, button and full-level panel.
    /// </summary>
    public void RefreshPanel()
    {
        if (m_ModleName == null)
        {
            return;
        }

        InitColor();

        Tab_XingHunUnitBase data = DataInstance<Tab_XingHunUnitBase>.Instance.GetDataById(GetSelectId());
        if (data != null)
        {
            m_ModleName.spriteName = data.StarSoulName;
        }

        RefreshFreeRed();
        ItenRedPoint();
        InitPanel();
        InitPowerByLevel();
        InitLevelUpItem();
        InitLevelItem();
        InitAttPanel();
        JugleFullLvl();
    }
    /// <summary>
    /// Shows tip 11647 and sends nothing when no cultivation item is held. Otherwise it plays the
    /// progress bar effect and sends the level-up request with OptType 2. The panel is not updated
    /// here; the redraw comes from the registered events.
    /// </summary>
    public void OnClickItemCultivate()
    {
        if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(ExpItemId) < 1)
        {
            MessageTipManager.ShowTips(11647);
            return;
        }
        EffectManager.Instance.CreateEffect("UIEffect/BG_UI_SB_jindutiao_01", m_ItemEff, 0, "BG_UI_xuemai_01", 2000);
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_XingHunLevelUp cmsg = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_XingHunLevelUp();

        cmsg.OptType = 2;
        Shark.NetworkSystem.Instance.SendMessage(cmsg);
    }

    //普通消耗升级IsLevelUp为1
    public void PleyAddExpEff(int IsLevelUp)
    {
       
        // Any value other than 1 plays BG_xinghun_02. A value of 1 plays BG_xinghun_03 on the same
        // anchor.
        if (IsLevelUp != 1)
        {
            EffectManager.Instance.CreateEffect("UIEffect/BG_xinghun_02", m_StarSoulEff, 0, "BG_UI_StarSoul_01", 2000);
            return;
        }
        EffectManager.Instance.CreateEffect("UIEffect/BG_xinghun_03", m_StarSoulEff, 0, "BG_UI_StarSoul_01", 2000);
    }

    /// <summary>
    /// 点击免费转盘
    /// </summary>
    public void OnClickFreeRoll()
    {
        // Opens the free roll window. The free-roll red point here is refreshed from mission data
        // on the next show or refresh event.
        UIManager.ShowUI(UIInfo.NewStarSoulFreeRoll);
    }
}
