/*
 * Drives the mini map UI: a zone tab that draws the current or chosen scene's map texture with
 * NPC, monster, transfer, teammate and auto-path markers, and a world tab of scene buttons that
 * request a scene change. Awake binds widgets from the root AttributeList by index, loads the
 * scene table row and the Tab_MiniMap rows for that scene, then builds the target list and starts
 * timers. Markers are placed by WorldPositConvertToPanelLocalPosit, which scales scene logic
 * coordinates onto the map texture, and clicks on the map are scaled back into a target for
 * AutoSearch. The path being followed lives in the shared MiniMapData from PlayerDataPool; it is
 * drawn as marker points, and Update deletes markers as the hero arrow reaches them. Event
 * handlers are added and removed in HandleOnEnable and HandleOnDisable, filtered by the root
 * object's name, and Dispose removes the rest.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Games.LogicObj;
using Shark;
using ixlavo.hotfix;

public class MiniMapPanel : ComponentBase
{
    /// <summary>
    /// The open mini map, or null while none is open.
    /// </summary>
    public static MiniMapPanel Instance { get; private set; }

    /// <summary>
    /// Values are compared against Tab_MiniMap.Type as ints, so the member order is the table
    /// encoding: PT_NPC is 0, PT_MONSTER 1, PT_TRANSFER 2.
    /// </summary>
    public enum ePointType
    {
        PT_NPC,
        PT_MONSTER,
        PT_TRANSFER,
    }

    /// <summary>
    /// Compared against Tab_MiniMap.ShowType as ints. ST_POINT shows only the marker sprite and
    /// ST_NAME only the name label. The two ST_TUTENG values show an effect instead, and those rows
    /// are kept out of the monster target list.
    /// </summary>
    public enum eShowType
    {
        ST_POINT,
        ST_NAME,
        ST_TUTENG_EFFECT,
        ST_TUTENG_EFFECT_SEC,
    }

    /// <summary>
    /// Doubles as the index into m_arrPanels, so ZoneTab must stay 0 and WorldTab 1 to match the
    /// order InitSceneData fills that array.
    /// </summary>
    private enum ePanelIndex
    {
        ZoneTab,
        WorldTab,
    }

    // ui components
    private GameObject m_btnClose;
    private GameObject m_plnZone;
    private GameObject m_plnWorld;
    private UIScrollView m_scrollView;
    private GameObject m_updateArrow;
    private GameObject m_downdateArrow;
    private UIGrid m_gridZoneTargets;
    private GameObject m_prfbTargetItemObj;
    private GameObject m_heroArrow;
    private GameObject m_zoneMapBg;
    
    private GameObject m_prfbTruePathPoint;
    private GameObject m_prfbNpcPoint;
    private GameObject m_prfbChiefMonsterPoint;
    private GameObject m_prfbTransfer;

    private GameObject m_monsterPointContainer;
    private GameObject m_npcPointContainer;
    private GameObject m_teamerPointContainer;
    private GameObject m_transferPointContainer;
    private GameObject m_pathPointContainer;
    
    private GameObject m_locationSprite;
    private GameObject m_sceneBtnContainer;
    private UITexture m_worldMapBgTexture;

    private GameObject m_targetTabBtnContainer;


    private GameObject RightTabBtns;
    private GameObject m_changeToWorldBtn;
    private GameObject m_returnToZoneBtn;

    private GameObject m_BtnGoSceneMirror;
    // monster Tips components
    private GameObject m_monsterTipsPanel;
    private UILabel m_recommendLevelNameLabel;
    private UILabel m_recommendLevelValueLabel;
    private UILabel m_recommendDefenceNameLabel;
    private UILabel m_recommendDefenceValueLabel;
    private UIGrid m_monsterInfoGrid;
    private GameObject m_prfbInfoLine;
    private UISprite m_monsterTipsMainBg;
    private UISprite m_monsterTipsSubBg;
    private BoxCollider m_monsterTipsBoxCollider;

    private GameObject m_circle1;
    private GameObject m_circle2;
    private UIScrollView m_worldMapScrollView;
    private UIAttributePage RightTabAttributePage;
    private UITexture m_miniMapBgTexture;
    private UILabel m_nameAndCoordinate;

    // monster tips line type.
    private enum EInfoLineType
    {
        Level,
        Defence,
        /// <summary>
        /// BlueEquip, PurPleEquip and Exp each choose a different MiniMapData.arrColor entry in
        /// SetMonsterTipsLine.
        /// </summary>
        BlueEquip,
        PurPleEquip,
        Exp
    }

    // ui data
    ePanelIndex m_eCurrentPanelIndex = ePanelIndex.ZoneTab;
    /// <summary>
    /// Holds m_plnZone and m_plnWorld in ePanelIndex order; filled in InitSceneData and switched by
    /// SetActiveContentPanel.
    /// </summary>
    GameObject[] m_arrPanels;
    /// <summary>
    /// The target list type currently shown. SetZoneTargetType returns early when asked for this
    /// same type, so InitUIData resets it to ZIT_NONE to force the first build.
    /// </summary>
    MiniMapData.eZoneTargetType m_eCurrentZoneTargetType;
    private bool m_bOnShow = false;
    /// <summary>
    /// Every Tab_MiniMap row whose Scene equals m_nSceneId, refilled by LoadSceneData; the marker
    /// drawers and the target list all read from it.
    /// </summary>
    List<Tab_MiniMap> m_lstMinimapData = new List<Tab_MiniMap>();

    int m_nSceneId = 0;
    UISprite m_mapBgLogicSprite;
    Tab_SceneClass m_currentSceneClassData = null;
    // 大地图的逻辑宽高
    float m_sceneLogicWidth;
    float m_sceneLogicHeight;
    // 地图显示区域的逻辑尺寸
    float m_fHalfMapBgLogicWidth;
    /// <summary>
    /// Half the background sprite size, set in SetContainerSize.
    /// </summary>
    float m_fHalfMapBgLogicHeight;

    // 地图显示区域的物理尺寸，像素
    float m_fMapBgScreenPhysicWidth;
    /// <summary>
    /// Screen-pixel sizes worked out by CalcMapBoardSize from the UIRoot scaling.
    /// </summary>
    float m_fMapBgScreenPhysicHeight;

    // 地图显示纹理的物理尺寸，像素
    float m_fMapBgTxtureScreenPhysicWidth;
    float m_fMapBgTxtureScreenPhysicHeight;

    // 地图设置
    float EAT_POINT_RANGE = 15.0f;
    /// <summary>
    /// Distance between path markers in scene units; InitSceneData replaces this default with
    /// SceneMapLogicWidth / 256 * 5.
    /// </summary>
    float PATH_POINT_SPACE = 8.0f;
    /// <summary>
    /// PatchPoints drops its final filler marker when that marker would land closer than this to
    /// the next path point.
    /// </summary>
    float MIN_DIST_BETWEEN_TOW_POINT = 3.0f;
    float LAST_POINT_MOD_SCALE = 0.5f;
    /// <summary>
    /// Passed to AutoSearch as the distance offset only for NPC targets; every other target type
    /// gets 0.
    /// </summary>
    float DISTANCE_TO_NPC = 1.8f;

    /// <summary>
    /// Passed as the interval of the timer InitUIData creates for CyclingRequestTeamerPosit.
    /// </summary>
    public static float REQUEST_TEAMER_POSIT_INTERVAL = 0.5f;

    MiniMapData m_miniMapData;
    /// <summary>
    /// Set once the world map texture load has been queued, so SetActiveContentPanel queues it only
    /// on the first world tab visit after InitSceneData.
    /// </summary>
    bool m_isInitSceneBtn;
    /// <summary>
    /// Click gate for world map scene buttons; SceneEnterBtnOnClick clears it and RestoreClickState
    /// sets it again after 2 seconds.
    /// </summary>
    bool m_isCanClick;
    TeamerPoint[] m_arrTeamerPoint;

    GameObject m_currentTargetTabBtn;
    Vector2 m_mouseDownPos;
    /// <summary>
    /// Half of how much the map texture exceeds the visible background sprite, computed in
    /// InitUIData; FocusOnHero shifts the texture by this much toward whichever edge the hero is
    /// near.
    /// </summary>
    int DIFF_X_OF_ZOOM_PANEL;
    int DIFF_Y_OF_ZOOM_PANEL;
    /// <summary>
    /// Running counter MakePathPoint uses to name path markers; DrawPathPoint resets it to 0, so
    /// names grow along the path in drawing order.
    /// </summary>
    int m_pathPointIndex;
    PlayerData m_playerData;
    string m_strMapPlaceName;

    #region override function
    public override void Awake()
    {
        Instance = this;
        // Recreated on each open because HandleOnDisable sets this list to null.
        m_monsterPointList = new List<MonsterPoint>();
        m_autoSelectItem = null;
        int tempSceneId = GameManager.gameManager.PlayerDataPool.MiniMapData.SceneId;
        // A SceneId of -1 means no scene was chosen, so the running scene is shown;
        // HandleOnDisable writes -1 back on close.
        if (tempSceneId == -1)
        {
            tempSceneId = GameManager.gameManager.RunningScene;
        }
        // Order matters: SetAttributes binds the widgets InitSceneData and InitUIData use, and
        // InitUIData needs the scene row and background sprite that InitSceneData sets.
        SetAttributes();
        
        InitSceneData(tempSceneId);
        InitUIData();

        // Registers myUpdate as a repeating timer under a fixed name; HandleOnDisable removes it
        // by that same name.
        CreateAndAddTimer(1, 1, -1, false, "MiniMap_myUpdate", myUpdate, null, null, null);

        // Awake calls the enable handler itself with its own root name, so the name check passes
        // and the per-open events are registered right away.
        HandleOnEnable(rootObj.name);

        // Later enable and disable notifications arrive here for any name; both handlers return
        // early when IsEqualObjName rejects it.
        CEventManager.Instance.RegisterEvent<string>(EEventType.HandleEnable2, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.HandleDisable2, HandleOnDisable);
    }
    #endregion

    /// <summary>
    /// delegate add listener to ui components.
    /// </summary>
    void SetAttributes()
    {
        // Widgets are bound by position in the AttributeList on the root object, so the prefab's
        // list order must match these indices exactly; inserting an entry shifts every later
        // binding.
        AttributeList attribute = rootObj.GetComponent<AttributeList>();
        m_btnClose = attribute.m_lstGameObj[0];
        m_plnZone = attribute.m_lstGameObj[1];
        m_plnWorld = attribute.m_lstGameObj[2];
        m_scrollView = attribute.m_lstGameObj[3].GetComponent<UIScrollView>();
        m_updateArrow = attribute.m_lstGameObj[4];
        m_downdateArrow = attribute.m_lstGameObj[5];
        m_gridZoneTargets = attribute.m_lstGameObj[6].GetComponent<UIGrid>();
        m_prfbTargetItemObj = attribute.m_lstGameObj[7];
        m_heroArrow = attribute.m_lstGameObj[8];
        m_zoneMapBg = attribute.m_lstGameObj[9];
        m_prfbTruePathPoint = attribute.m_lstGameObj[10];
        m_prfbNpcPoint = attribute.m_lstGameObj[11];
        m_prfbChiefMonsterPoint = attribute.m_lstGameObj[12];
        m_prfbTransfer = attribute.m_lstGameObj[13];
        m_monsterPointContainer = attribute.m_lstGameObj[14];
        m_npcPointContainer = attribute.m_lstGameObj[15];
        m_teamerPointContainer = attribute.m_lstGameObj[16];
        m_transferPointContainer = attribute.m_lstGameObj[17];
        m_pathPointContainer = attribute.m_lstGameObj[18];
        m_locationSprite = attribute.m_lstGameObj[19];
        m_sceneBtnContainer = attribute.m_lstGameObj[20];
        m_worldMapBgTexture = attribute.m_lstGameObj[21].GetComponent<UITexture>();
        m_targetTabBtnContainer = attribute.m_lstGameObj[22];
        RightTabBtns = attribute.m_lstGameObj[23];
        m_changeToWorldBtn = attribute.m_lstGameObj[24];
        m_returnToZoneBtn = attribute.m_lstGameObj[25];
        m_BtnGoSceneMirror = attribute.m_lstGameObj[26];
        m_monsterTipsPanel = attribute.m_lstGameObj[27];
        m_recommendLevelNameLabel = attribute.m_lstGameObj[28].GetComponent<UILabel>();
        m_recommendLevelValueLabel = attribute.m_lstGameObj[29].GetComponent<UILabel>();
        m_recommendDefenceNameLabel = attribute.m_lstGameObj[30].GetComponent<UILabel>();
        m_recommendDefenceValueLabel = attribute.m_lstGameObj[31].GetComponent<UILabel>();
        m_monsterInfoGrid = attribute.m_lstGameObj[32].GetComponent<UIGrid>();
        m_prfbInfoLine = attribute.m_lstGameObj[33];
        m_monsterTipsMainBg = attribute.m_lstGameObj[34].GetComponent<UISprite>();
        m_monsterTipsSubBg = attribute.m_lstGameObj[35].GetComponent<UISprite>();
        m_monsterTipsBoxCollider = attribute.m_lstGameObj[36].GetComponent<BoxCollider>();
        m_circle1 = attribute.m_lstGameObj[37];
        m_circle2 = attribute.m_lstGameObj[38];
        m_worldMapScrollView = attribute.m_lstGameObj[39].GetComponent<UIScrollView>();
        RightTabAttributePage = attribute.m_lstGameObj[40].GetComponent<UIAttributePage>();
        m_miniMapBgTexture = attribute.m_lstGameObj[41].GetComponent<UITexture>();
        m_nameAndCoordinate = attribute.m_lstGameObj[42].GetComponent<UILabel>();


        // Entries 43 to 47 are wired only as buttons; 46 and 47 both open the scene mirror UI.
        m_btnClose.GetComponent<UIButton>().onClick.Add(new EventDelegate(CloseBtnOnClick));
        attribute.m_lstGameObj[43].GetComponent<UIButton>().onClick.Add(new EventDelegate(SwitchPageBtnOnClick));
        attribute.m_lstGameObj[44].GetComponent<UIButton>().onClick.Add(new EventDelegate(GoToBtnOnClick));
        attribute.m_lstGameObj[45].GetComponent<UIButton>().onClick.Add(new EventDelegate(MonsterTipsMaskOnClick));
        attribute.m_lstGameObj[46].GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClickShowSceneMirror));
        attribute.m_lstGameObj[47].GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClickShowSceneMirror));
    }

    private Obj_MainPlayer MainPlayer
    {
        get
        {
            return Singleton<ObjManager>.GetInstance().MainPlayer;
        }
    }

    /// <summary>
    /// Places the hero arrow, then slides the map texture so the hero's side of the map is in view.
    /// Example: a texture 800 wide on a sprite 400 wide gives DIFF_X_OF_ZOOM_PANEL 200; an arrow at
    /// x 150 exceeds 400 * 0.25 = 100, so the texture moves to x -200. Inside the middle band on an
    /// axis, that axis keeps its current position.
    /// </summary>
    private void FocusOnHero()
    {
        if (MainPlayer == null)
            return;

        m_heroArrow.transform.localPosition = WorldPositConvertToPanelLocalPosit(
            MainPlayer.Position.x, MainPlayer.Position.z);

        float fMapX = m_miniMapBgTexture.transform.localPosition.x;
        float fMapY = m_miniMapBgTexture.transform.localPosition.y;
        float fDelta = 0.25f;
        if (m_heroArrow.transform.localPosition.x > m_mapBgLogicSprite.width * fDelta)
            fMapX = -DIFF_X_OF_ZOOM_PANEL;        
        if (m_heroArrow.transform.localPosition.x < -m_mapBgLogicSprite.width * fDelta)
            fMapX = DIFF_X_OF_ZOOM_PANEL;

        if (m_heroArrow.transform.localPosition.y > m_mapBgLogicSprite.height * fDelta)
            fMapY = -DIFF_Y_OF_ZOOM_PANEL;      
        if (m_heroArrow.transform.localPosition.y < -m_mapBgLogicSprite.height * fDelta)
            fMapY = DIFF_Y_OF_ZOOM_PANEL;

        m_miniMapBgTexture.transform.localPosition = new Vector3(fMapX, fMapY, .0f);
    }

    /// <summary>
    /// Tab buttons are children named by the integer value of each target type from 0 up to
    /// ZTT_TRANSFER. The click handler parses the name back into the type, so renaming a child
    /// breaks both lookups.
    /// </summary>
    void BindRightBottomTabBtnEvents()
    {
        for (int i = 0; i <= (int)MiniMapData.eZoneTargetType.ZTT_TRANSFER; i++)
        {
            GameObject goBtn = m_targetTabBtnContainer.transform.Find(i.ToString()).gameObject;
            UIEventListener.Get(goBtn).onClick = RightBottomTabBtnOnClick;
        }
    }
    void RightBottomTabBtnOnClick(GameObject go)
    {
        CloseMonsterTipsPanel();
        // int.Parse throws if the clicked object's name is not a number.
        SetZoneTargetType((MiniMapData.eZoneTargetType)int.Parse(go.name));
    }

    /// <summary>
    /// Timer callback that sends a teammate position request only while the main player is in a
    /// team; positions are drawn when the UpdateTeamerPosits event reaches UpdateTeamerPosits.
    /// </summary>
    void CyclingRequestTeamerPosit(object o)
    {
        if (ObjManager.GetInstance().MainPlayer == null)
            return;

        if (ObjManager.GetInstance().MainPlayer.IsInTeam())
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestTeamerPosits msg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestTeamerPosits();
            NetworkSystem.Instance.SendMessage(msg);
        }     
    }

    void SetHeroArrowSign(bool isFlying)
    {
    }
    #region Button OnClick

    // ------------------------- function ------------------------------
    public bool IsOnShow
    {
        get
        {
            return m_bOnShow;
        }
    }

    // 加载位置图和起始数据
    public void InitSceneData( int nSceneId)
    {
        // Resets per-open state: the click gate is open and the world tab scene buttons are marked
        // as not yet set up.
        m_playerData = GameManager.gameManager.PlayerDataPool;
        m_isCanClick = true;
        m_isInitSceneBtn = false;

        m_miniMapData = GameManager.gameManager.PlayerDataPool.MiniMapData;

        int idx = 0;
        m_arrPanels = new GameObject[2];
        m_arrPanels[idx++] = m_plnZone;
        m_arrPanels[idx++] = m_plnWorld;

        m_nSceneId = nSceneId;

        m_currentSceneClassData = DataInstance<Tab_SceneClass>.Instance.GetDataById(m_nSceneId);

        // Marker spacing scales with the map size; a SceneMapLogicWidth of 512 gives 512 / 256 * 5
        // = 10 scene units between markers.
        PATH_POINT_SPACE = m_currentSceneClassData.SceneMapLogicWidth / 256f * 5;
        m_strMapPlaceName = m_currentSceneClassData.Name;
        // Adds the row's offsets to the current position rather than setting it, so the offset
        // applies on top of wherever the background already sits.
        m_zoneMapBg.transform.localPosition += new Vector3(m_currentSceneClassData.MiniMapXOffset, m_currentSceneClassData.MiniMapYOffset);
        SetPanelTitle(m_strMapPlaceName);

        // Clicks on the background are turned into a move target by LittleMapPanelOnClick.
        UIEventListener.Get(m_zoneMapBg).onClick = LittleMapPanelOnClick;

        // Must run after the scene row is loaded and before InitUIData, which reads
        // m_mapBgLogicSprite set here.
        SetContainerSize();
    }

    void InitUIData()
    {
        // Scenes of type eST_NONE have no mini map: the UI is closed and nothing below runs, so
        // the teamer point array and timer are not created.
        if (m_currentSceneClassData.Type == (int)eSceneType.eST_NONE)
        {
            UIManager.CloseUI(EUIID.UI_MiniMap);
            return;
        }
        // The arrow is shown only when the map belongs to the scene the player is in; while
        // browsing another scene's map it stays hidden, and Update then skips its placement.
        m_heroArrow.SetActive(GameManager.gameManager.RunningScene == m_nSceneId);
        if (m_monsterTipsPanel.activeSelf)
            CloseMonsterTipsPanel();

        if (m_heroArrow.activeSelf)
        {
            m_circle1.SetActive(true);
        }
        CalcMapBoardSize();
        m_bOnShow = true;
        SetMapData();
        m_eCurrentZoneTargetType = MiniMapData.eZoneTargetType.ZIT_NONE;
        m_currentTargetTabBtn = null;
        BindRightBottomTabBtnEvents();
        SetActiveContentPanel(ePanelIndex.ZoneTab);
        // Opens on the monster list; because the current type was just set to ZIT_NONE,
        // SetZoneTargetType does not return early.
        SetZoneTargetType(MiniMapData.eZoneTargetType.ZTT_MONSTER);

        m_changeToWorldBtn.SetActive(true);
        m_returnToZoneBtn.SetActive(!m_changeToWorldBtn.activeSelf);

        // Integer division; for example a 1024 wide texture on a 600 wide sprite gives 212.
        DIFF_X_OF_ZOOM_PANEL = (m_miniMapBgTexture.width - m_mapBgLogicSprite.width) / 2;
        DIFF_Y_OF_ZOOM_PANEL = (m_miniMapBgTexture.height - m_mapBgLogicSprite.height) / 2;

        SetHeroArrowSign(ObjManager.GetInstance().MainPlayer.IsFlying);
        // 绘制路径
        if (GameManager.gameManager.AutoSearch.IsAutoSearching)
        {
            // A path is drawn only while auto search is running; otherwise any stale path left in
            // MiniMapData is dropped so it is not drawn later.
            DrawPathPoint(m_miniMapData.m_currentPathVectorPoint);
        }
        else
        {

            m_miniMapData.m_currentPathVectorPoint.Clear();
        }
        // Exactly three teammate markers exist, found as TeamerPoint_0 to TeamerPoint_2 under the
        // container; UpdateTeamerPosits fills them in message order.
        m_arrTeamerPoint = new TeamerPoint[3];
        for (int i = 0; i < 3; i++)
        {
            m_arrTeamerPoint[i] = this.CheckAndAddComp<TeamerPoint>(m_teamerPointContainer.transform.Find("TeamerPoint_" + i).gameObject);
        }
        HideAllTeamerPoints();
        CreateAndAddTimer(0, REQUEST_TEAMER_POSIT_INTERVAL, -1, false, "MiniMap_CyclingRequestTeamerPosit", CyclingRequestTeamerPosit);
        if (m_nSceneId == GameManager.gameManager.RunningScene)
        {
            // With no mirrors for the current scene the button is hidden and the method returns;
            // this is the last step, so nothing else is skipped.
            if(GameManager.Instance.ServerCfg.GetCurSceneMirrorCount() == 0)
            {
                m_BtnGoSceneMirror.SetActive(false);
                return;
            }
            Tab_SceneClass curTable = DataInstance<Tab_SceneClass>.Instance.GetDataById(GameManager.Instance.PlayerDataPool.CurSceneClassId);
            // The label joins the scene name, the instance id plus one so the first instance reads
            // 1, and a dictionary suffix.
            if(curTable != null)
                m_BtnGoSceneMirror.GetComponentInChildren<UILabel>().text = string.Concat(curTable.Name, GameManager.Instance.PlayerDataPool.CurSceneInstId + 1, StrDictionary.GetClientDictionaryString("#{1667115}"));
        }
        else
            m_BtnGoSceneMirror.SetActive(false);
    }

    /// <summary>
    /// Shows m_circle2 0.4 seconds after the coroutine starts.
    /// </summary>
    IEnumerator DelayToShowNextCircle2()
    {
        yield return new WaitForSeconds(0.4f);
        m_circle2.SetActive(true);
    }

    void SetMapData()
    {
        // Reloads the same row InitSceneData already read, then sets the map's logic size used by
        // both coordinate conversions.
        m_currentSceneClassData = DataInstance<Tab_SceneClass>.Instance.GetDataById(m_nSceneId);
        
        // 大地图的逻辑宽高
        m_sceneLogicWidth = m_currentSceneClassData.SceneMapLogicWidth;
        m_sceneLogicHeight = m_currentSceneClassData.SceneMapLogicWidth;

        // The texture is loaded through an ABManager task rather than inline, using the row's
        // SceneMapTexture under Texture/MiniMap/.
        GameManager.gameManager.ABManager.AddLoadTask(new TexutrueLoadTask().CreateOne("Texture/MiniMap/" + m_currentSceneClassData.SceneMapTexture, m_miniMapBgTexture));

        LoadSceneData();

        // Transfer points are drawn once per open here; NPC and monster markers are instead
        // rebuilt by SetZoneTargetType whenever the tab changes.
        DrawTransferPoints();
    }
    
    /// <summary>
    /// 地图上的点
    /// </summary>
    void LoadSceneData()
    {
        // Cleared first so a repeat call does not duplicate rows; then the whole Tab_MiniMap table
        // is scanned.
        m_lstMinimapData.Clear();
        foreach (Tab_MiniMap data in DataInstance<Tab_MiniMap>.Instance.GetData().Values)
        {
            if (data.Scene == m_nSceneId)
            {
                m_lstMinimapData.Add(data);
            }
        }
    }

    /// <summary>
    /// 绘制NPC
    /// </summary>
    void DrawNpcPoints()
    {
        // Each NPC row becomes one marker drawn one depth above the path container, so markers sit
        // over the path points.
        foreach (Tab_MiniMap data in m_lstMinimapData)
        {
            if (data.Type == (int)ePointType.PT_NPC)
            {
                GameObject npcPointObj = NGUITools.AddChild(m_npcPointContainer.gameObject, m_prfbNpcPoint);
                npcPointObj.GetComponent<UIWidget>().depth = m_pathPointContainer.GetComponent<UIWidget>().depth + 1;
                npcPointObj.transform.localPosition = WorldPositConvertToPanelLocalPosit(data.PosX, data.PosZ);
            }
        }
    }
     
    /// <summary>
    /// 世界坐标转换为面板坐标
    /// </summary>
    /// <param name="worldX"></param>
    /// <param name="worldZ"></param>
    /// <returns></returns>
    Vector3 WorldPositConvertToPanelLocalPosit(float worldX, float worldZ)
    {
        // X
        float fWorldX = (float)m_miniMapBgTexture.width * worldX / m_sceneLogicWidth;
        // Scales scene coordinates onto the texture and moves the origin from the texture centre
        // to its bottom-left corner. Example: texture 512 wide, scene logic width 256, worldX 64
        // gives 512 * 64 / 256 = 128, then -256 + 128 = -128. World 0 lands on the left edge and
        // the full logic width on the right edge.
        float fWorldZ = (float)m_miniMapBgTexture.height * worldZ / m_sceneLogicHeight;

        return new Vector3(-m_miniMapBgTexture.width * 0.5f + fWorldX, -m_miniMapBgTexture.height * 0.5f + fWorldZ, 0.0f);
    }

    void DrawTransferPoints()
    {
        foreach (Tab_MiniMap data in m_lstMinimapData)
        {
            if (data.Type == (int)ePointType.PT_TRANSFER)
            {
                // Same placement as NPC markers, plus the row's Name shown on the child Label when
                // that label exists.
                GameObject instO = NGUITools.AddChild(m_transferPointContainer.gameObject, m_prfbTransfer);
                UIWidget widget = instO.GetComponent<UIWidget>();
                instO.GetComponent<UIWidget>().depth = m_pathPointContainer.GetComponent<UIWidget>().depth + 1;
                UILabel labelName = instO.transform.Find("Label").GetComponent<UILabel>();
                if (labelName)
                {
                    labelName.depth = m_pathPointContainer.GetComponent<UIWidget>().depth + 1;
                    labelName.text = data.Name;
                }
                instO.transform.localPosition = WorldPositConvertToPanelLocalPosit(data.PosX, data.PosZ);
            }
        }
    }

    void DrawMonsterPoints()
    {
        GameObject instO;
        // All monster markers share this depth; the red point sprite goes one higher.
        int nDepth = m_pathPointContainer.GetComponent<UIWidget>().depth + 1;
        if (m_monsterPointList == null)
            m_monsterPointList = new List<MonsterPoint>();
        else
            m_monsterPointList.Clear();
        MonsterPoint mp;
        foreach (Tab_MiniMap data in m_lstMinimapData)
        {
            if (data.Type == (int)ePointType.PT_MONSTER)
            {
                // 特殊怪物，是否有动画
                instO = NGUITools.AddChild(m_monsterPointContainer.gameObject, m_prfbChiefMonsterPoint);
                // Named by the row Id so FindMonsterPointById can locate it when a list item is
                // clicked.
                instO.name = data.Id.ToString();
                instO.GetComponent<UIWidget>().depth = nDepth;
                mp = this.CheckAndAddComp<MonsterPoint>(instO);
                mp.m_data = data;
                m_monsterPointList.Add(mp);
                // Quality is used 1-based, so Quality 1 picks arrColor[0].
                UIManager.SetLabelColor(mp.m_nameLabel, MiniMapData.arrColor[data.Quality - 1]);
                mp.m_redPointSprite.depth = nDepth + 1;
                mp.m_redPointSprite.gameObject.SetActive(false);
                // Branches on ShowType: ST_POINT keeps the sprite and hides the name, ST_NAME
                // blanks the sprite and shows the name, and anything else blanks both and may
                // attach an effect.
                if (data.ShowType == (int)eShowType.ST_POINT)
                {
                    // hide name label
                    mp.m_nameLabel.gameObject.SetActive(false);
                }
                else if (data.ShowType == (int)eShowType.ST_NAME)
                {
                    // hide sprite
                    instO.GetComponent<UISprite>().spriteName = "";
                    mp.m_nameLabel.gameObject.SetActive(true);
                    mp.m_nameLabel.depth = nDepth;
                    mp.m_nameLabel.text = data.Name;
                }
                else
                {
                    // show tuteng effect
                    instO.GetComponent<UISprite>().spriteName = "";
                    mp.m_nameLabel.gameObject.SetActive(false);
                    NGUITools.DestroyChildren(mp.m_effect.transform);
                    // For scenes 500, 501 and 502 the effect shows while server time is before
                    // BossData.TuTengLifeTime, whatever the effect ShowType. In scenes 610 to 612
                    // each ShowType reads its own slot of ShenShiTuTengTimeList, and the marker is
                    // deactivated once that time has passed. In any other scene an effect-type row
                    // ends up with neither sprite nor name.
                    if ((data.Scene == 500) || (data.Scene == 501) || (data.Scene == 502))
                    {
                        if (ServerTimeHelper.CurServerTime < BossData.TuTengLifeTime)
                        {
                            EffectManager.Instance.CreateEffect("UIEffect/" + EFFECT_NAME_TUTENG, mp.m_effect, 0, EFFECT_NAME_TUTENG);
                        }
                    }
                    else if (data.Scene == 610)//幻域
                    {
                        // ST_TUTENG_EFFECT_SEC uses a different effect asset but passes the same
                        // EFFECT_NAME_TUTENG name as the other branch.
                        if (data.ShowType == (int)eShowType.ST_TUTENG_EFFECT_SEC)
                        {
                            if (ServerTimeHelper.CurServerTime < BossData.ShenShiTuTengTimeList[(int)EWorldBossType.WBT_XuanMu])
                            {
                                instO.SetActive(true);
                                EffectManager.Instance.CreateEffect("UIEffect/BG_UI_xiaoditu_tishi_02" , mp.m_effect, 0, EFFECT_NAME_TUTENG);
                            }
                            else
                            {
                                instO.SetActive(false);
                            }
                        }
                        else if (data.ShowType == (int)eShowType.ST_TUTENG_EFFECT)
                        {
                            if (ServerTimeHelper.CurServerTime < BossData.ShenShiTuTengTimeList[(int)EWorldBossType.WBT_XuanLong])
                            {
                                instO.SetActive(true);
                                EffectManager.Instance.CreateEffect("UIEffect/" + EFFECT_NAME_TUTENG, mp.m_effect, 0, EFFECT_NAME_TUTENG);
                            }
                            else
                            {
                                instO.SetActive(false);
                            }
                        }
                    }
                    else if (data.Scene == 611)//幻界
                    {
                        if (data.ShowType == (int)eShowType.ST_TUTENG_EFFECT_SEC)
                        {
                            if (ServerTimeHelper.CurServerTime < BossData.ShenShiTuTengTimeList[(int)EWorldBossType.WBT_ChunYang])
                            {
                                instO.SetActive(true);
                                EffectManager.Instance.CreateEffect("UIEffect/BG_UI_xiaoditu_tishi_02" , mp.m_effect, 0, EFFECT_NAME_TUTENG);
                            }
                            else
                            {
                                instO.SetActive(false);
                            }
                        }
                        else if (data.ShowType == (int)eShowType.ST_TUTENG_EFFECT)
                        {
                            if (ServerTimeHelper.CurServerTime < BossData.ShenShiTuTengTimeList[(int)EWorldBossType.WBT_XuanFeng])
                            {
                                instO.SetActive(true);
                                EffectManager.Instance.CreateEffect("UIEffect/" + EFFECT_NAME_TUTENG, mp.m_effect, 0, EFFECT_NAME_TUTENG);
                            }
                            else
                            {
                                instO.SetActive(false);
                            }
                        }
                    }
                    else if (data.Scene == 612)//仙界
                    {
                        if (data.ShowType == (int)eShowType.ST_TUTENG_EFFECT_SEC)
                        {
                            if (ServerTimeHelper.CurServerTime < BossData.ShenShiTuTengTimeList[(int)EWorldBossType.WBT_WuJi])
                            {
                                instO.SetActive(true);
                                EffectManager.Instance.CreateEffect("UIEffect/BG_UI_xiaoditu_tishi_02" , mp.m_effect, 0, EFFECT_NAME_TUTENG);
                            }
                            else
                            {
                                instO.SetActive(false);
                            }
                        }
                        else if (data.ShowType == (int)eShowType.ST_TUTENG_EFFECT)
                        {
                            if (ServerTimeHelper.CurServerTime < BossData.ShenShiTuTengTimeList[(int)EWorldBossType.WBT_LiuYun])
                            {
                                instO.SetActive(true);
                                EffectManager.Instance.CreateEffect("UIEffect/" + EFFECT_NAME_TUTENG, mp.m_effect, 0, EFFECT_NAME_TUTENG);
                            }
                            else
                            {
                                instO.SetActive(false);
                            }
                        }
                    }
                }
                // Position is set for every monster row, including those deactivated above.
                instO.transform.localPosition = WorldPositConvertToPanelLocalPosit(data.PosX, data.PosZ);
            }
        }
    }

    string EFFECT_NAME_TUTENG = "BG_UI_xiaoditu_tishi";
    /// <summary>
    /// Rebuilt by DrawMonsterPoints and read by myUpdate; HandleOnDisable sets it to null, which
    /// makes myUpdate return, and Awake recreates it.
    /// </summary>
    List<MonsterPoint> m_monsterPointList = new List<MonsterPoint>();
    /// <summary>
    /// Timer callback that keeps the effect on ST_TUTENG_EFFECT markers in step with time while the
    /// current scene class passes Utils.IsInYiLuoZhanJing. Past BossData.TuTengLifeTime the effect
    /// children are destroyed; before it an effect is created only when none is attached, so
    /// repeated ticks do not stack effects. Other rows and scenes are left as DrawMonsterPoints
    /// made them.
    /// </summary>
    void myUpdate(object o)
    {
        if (m_monsterPointList == null)
            return;

        foreach(MonsterPoint mp in m_monsterPointList)
        {
            if(mp.m_data != null && mp.m_data.ShowType == (int)eShowType.ST_TUTENG_EFFECT && mp.m_effect != null)
            {
                // 1协助者现身的时候，不造Effect
                if (Utils.IsInYiLuoZhanJing(GameManager.gameManager.PlayerDataPool.CurSceneClassId))
                    if (ServerTimeHelper.CurServerTime > BossData.TuTengLifeTime)
                    {
                        NGUITools.DestroyChildren(mp.m_effect.transform);
                    }
                    else
                    {
                        if (mp != null && mp.m_effect != null && mp.m_effect.transform.childCount <= 0)
                            EffectManager.Instance.CreateEffect("UIEffect/" + EFFECT_NAME_TUTENG, mp.m_effect, 0, EFFECT_NAME_TUTENG);
                    }
            }
        }
      

    }

    /// <summary>
    /// Shorthand for the world boss data in PlayerDataPool, read fresh on each access.
    /// </summary>
    private WorldBossData BossData
    {
        get
        {
            return GameManager.gameManager.PlayerDataPool.WorldBossData;
        }
    }

    /// <summary>
    /// Makes the click collider and every marker container exactly the size of the background
    /// sprite and centres the containers, so all markers share one coordinate frame with the map.
    /// </summary>
    void SetContainerSize()
    {
        m_mapBgLogicSprite = m_zoneMapBg.GetComponent<UISprite>();

        {
            BoxCollider collider = m_zoneMapBg.GetComponent<BoxCollider>();
            // The collider follows the background's local position so clicks line up after the
            // offset added in InitSceneData.
            collider.size = new Vector3(m_mapBgLogicSprite.width, m_mapBgLogicSprite.height, 1);
            collider.transform.localPosition = m_zoneMapBg.transform.localPosition;
        }

        {
            UISprite sprite = m_monsterPointContainer.GetComponent<UISprite>();
            sprite.width = m_mapBgLogicSprite.width;
            sprite.height = m_mapBgLogicSprite.height;
            sprite.transform.localPosition = Vector3.zero;
        }
        {
            UISprite sprite = m_npcPointContainer.GetComponent<UISprite>();
            sprite.width = m_mapBgLogicSprite.width;
            sprite.height = m_mapBgLogicSprite.height;
            sprite.transform.localPosition = Vector3.zero;
        }
        {
            UISprite sprite = m_transferPointContainer.GetComponent<UISprite>();
            sprite.width = m_mapBgLogicSprite.width;
            sprite.height = m_mapBgLogicSprite.height;
            sprite.transform.localPosition = Vector3.zero;
        }
        {
            UISprite sprite = m_pathPointContainer.GetComponent<UISprite>();
            sprite.width = m_mapBgLogicSprite.width;
            sprite.height = m_mapBgLogicSprite.height;
            sprite.transform.localPosition = Vector3.zero;
        }
        {
            UISprite sprite = m_teamerPointContainer.GetComponent<UISprite>();
            sprite.width = m_mapBgLogicSprite.width;
            sprite.height = m_mapBgLogicSprite.height;
            sprite.transform.localPosition = Vector3.zero;
        }

        // The sprite width is an int, so the halving truncates before the float store: a width of
        // 401 stores 200.
        m_fHalfMapBgLogicWidth = m_mapBgLogicSprite.width / 2;
        m_fHalfMapBgLogicHeight = m_mapBgLogicSprite.height / 2;
    }

    // ----------------------------------------------------------------------
    void ClearContainerPoints(GameObject container)
    {
        NGUITools.DestroyChildren(container.transform);
    }

    public void EmptyClick()
    {
        MessageTipManager.ShowTips(11207);
    }

    // map bg click
    void LittleMapPanelOnClick(GameObject go)
    {
        // The point is measured from the texture's bottom-left corner, making this the inverse of
        // WorldPositConvertToPanelLocalPosit. Example: on a 512 wide texture with logic width 256,
        // a click 384 from the left gives 256 * 384 / 512 = 192.
        Vector2 point = GetTouchPoint(m_miniMapBgTexture);
        float worldX = (m_sceneLogicWidth * point.x / m_miniMapBgTexture.width);
        float worldZ = (m_sceneLogicHeight * point.y / m_miniMapBgTexture.height);

        // Clicks that fall outside the texture would give coordinates below 0 or past the map
        // size; they are clamped to the map edge.
        worldX = Mathf.Clamp(worldX, 0.0f , m_sceneLogicWidth);
        worldZ = Mathf.Clamp(worldZ, 0.0f, m_sceneLogicHeight);
        PlayerMoveTo(worldX, 0.0f, worldZ, MiniMapData.eZoneTargetType.ZIT_NONE, -1);
    }
    /// <summary>
    /// 获得点击的本地坐标
    /// </summary>
    /// <returns></returns>
    Vector2 GetTouchPoint(UIWidget vWidget)
    {
        // 将世界坐标点击位置，转化为小地图本地坐标
        Vector3 stack = vWidget.transform.worldToLocalMatrix.MultiplyPoint(UICamera.lastHit.point);
        // Uses the last NGUI raycast hit, so it is meaningful only inside a click handler; the
        // local point is shifted by half the widget size to measure from its bottom-left corner.
        return new Vector2(stack.x + vWidget.width / 2.0f, stack.y + vWidget.height / 2.0f);
    }

    public void OnDragStart()
    {
    }
    public void OnDragMove()
    {
    }
    public void OnDragEnd()
    {
    }

    /// <summary>
    /// Stores the target in MiniMapData so end callbacks can read it, then asks AutoSearch for a
    /// path. NPC targets stop DISTANCE_TO_NPC short and auto-select the NPC on arrival, monster
    /// targets auto-select a monster, and plain map clicks (ZIT_NONE) get no end callback.
    /// </summary>
    void PlayerMoveTo(float targetX, float targetY, float targetZ, 
        MiniMapData.eZoneTargetType targetType, int npcId)
    {
        m_miniMapData.m_targetType = targetType;
        if (m_miniMapData.m_targetType == MiniMapData.eZoneTargetType.ZTT_NPC)
            m_miniMapData.m_distOffset = DISTANCE_TO_NPC;
        else
            m_miniMapData.m_distOffset = 0.0f;
        m_miniMapData.m_selectedNpcId = npcId;
        AutoSearchPoint param = new AutoSearchPoint(m_nSceneId, new Vector3(targetX, targetY, targetZ), -1);
        AutoSearch.PathSearchDelegate onEndDelegate = null;
        if(targetType == MiniMapData.eZoneTargetType.ZTT_NPC)
            onEndDelegate = m_miniMapData.AutoSelectNpcOnEnd;
        else if (targetType == MiniMapData.eZoneTargetType.ZTT_MONSTER)
            onEndDelegate = m_miniMapData.AutoSelectMonsterOnEnd;
            
        // On success the path list in MiniMapData is drawn; on failure the old markers are removed
        // so no stale route stays on screen.
        if (GameManager.gameManager.AutoSearch.BuildPath(param, true, true,
            m_miniMapData.m_distOffset, onEndDelegate, null, null))
        {
            DrawPathPoint(m_miniMapData.m_currentPathVectorPoint);
        }
        else
        {
            ClearContainerPoints(m_pathPointContainer);
        }
    }

    /// <summary>
    /// Scans the whole Tab_SceneNpc table for the row whose Id matches the stored selection and
    /// selects that row's DataID; nothing happens for other target types or when no row matches.
    /// </summary>
    public void AutoSelectTargetOnEnd(params object[] objects)
    {
        if (m_miniMapData.m_targetType == MiniMapData.eZoneTargetType.ZTT_NPC || 
            m_miniMapData.m_targetType == MiniMapData.eZoneTargetType.ZTT_MONSTER)
        {
            foreach (Tab_SceneNpc data in DataInstance<Tab_SceneNpc>.Instance.GetData().Values)
            {
                if (data.Id == m_miniMapData.m_selectedNpcId)
                {
                    ObjManager.GetInstance().MainPlayer.SelectNcp(data.DataID);
                    return;
                }
            }
        }
    }

    GameObject MakePathPoint(Vector3 pos, float angle, bool isLast)
    {
        // Each marker gets a TruePathPointData component and sits one depth above the path
        // container.
        GameObject truePathPoint = NGUITools.AddChild(m_pathPointContainer.gameObject, m_prfbTruePathPoint);
        this.CheckAndAddComp<TruePathPointData>(truePathPoint);
        truePathPoint.GetComponent<UIWidget>().depth = m_pathPointContainer.GetComponent<UIWidget>().depth + 1;
        truePathPoint.transform.localPosition = WorldPositConvertToPanelLocalPosit(pos.x, pos.z);
        // angle is the heading in degrees on the map plane; the extra 90 turns the sprite to point
        // along it.
        truePathPoint.transform.rotation = Quaternion.Euler(0.0f, 0.0f, angle + 90);

        // The end marker is named 10000 plus its index, above every regular marker name.
        // RemovePathPointByWalkPass relies on this: reaching the end removes all others, and
        // passing a regular marker never removes the end. Its arrow sprite is blanked and the
        // EndSprite child shown instead.
        if (isLast)
        {
            // 最后的路径点贴图
            truePathPoint.name = (10000 + m_pathPointIndex).ToString();
            truePathPoint.GetComponent<UISprite>().spriteName = "";
            truePathPoint.transform.Find("EndSprite").gameObject.SetActive(true);
        }
        else
        {
            truePathPoint.name = m_pathPointIndex.ToString();
        }
        // Incremented for every marker, the end marker included.
        ++m_pathPointIndex;
        return truePathPoint;
    }

    /// <summary>
    /// Redraws from Singleton&lt;MiniMapData&gt;.Instance, replacing the panel's MiniMapData
    /// reference with that object.
    /// </summary>
    internal void DrawPathPoint()
    {
        m_miniMapData = Singleton<MiniMapData>.Instance;
        DrawPathPoint(m_miniMapData.m_currentPathVectorPoint);
    }

    void DrawPathPoint(List<Vector3> list)
    {
        // A null or empty list leaves existing markers untouched.
        if (list == null ||  list.Count == 0)
            return;

        // Old markers are cleared and the index restarts at 0 so names again follow path order.
        ClearContainerPoints(m_pathPointContainer);

        Vector3 prePoint = Vector3.zero;
        Vector3 currentPoint = Vector3.zero;
        Vector3 nextPoint = Vector3.zero;
        Vector3 lastPoint = Vector3.zero;

        m_pathPointIndex = 0;

        if (list.Count > 1)
        {
            // A list shorter than m_intPathCount is treated as partly walked, so filler markers
            // are first drawn from the player to the first remaining point; drawn first, they get
            // the lowest names and are eaten first.
            if(list.Count < m_miniMapData.m_intPathCount)
            {
                PatchPoints(Singleton<ObjManager>.GetInstance().MainPlayer.ObjTransform.position, list[0], list.Count == 1);
            }
            for (int i = 0; i < list.Count; i++)
            {
                currentPoint = list[i];
                bool isLast;
                float deltaX;
                float deltaZ;
                // Each point faces the next point; the last one faces away from the point before
                // it, keeping the end marker aligned with the final segment.
                if (i != list.Count - 1)
                {
                    isLast = false;
                    nextPoint = list[i + 1];
                    deltaX = nextPoint.x - currentPoint.x;
                    deltaZ = nextPoint.z - currentPoint.z;
                }
                else
                {
                    isLast = true;
                    deltaX = currentPoint.x - prePoint.x;
                    deltaZ = currentPoint.z - prePoint.z;
                }

                // Atan2 in degrees lies in -180..180; adding 360 and taking the remainder maps it
                // to 0..360. For example, a segment going straight down in Z gives -90, which
                // becomes 270.
                float angle = (Mathf.Atan2(deltaZ, deltaX) * Mathf.Rad2Deg + 360) % 360;
                    
                MakePathPoint(currentPoint, angle, isLast);

                // Filler markers between this point and the next are drawn after the point itself,
                // so their names come after it.
                if (i != list.Count - 1)
                {
                    PatchPoints(currentPoint, nextPoint, i + 1 == list.Count - 1);
                }
                prePoint = currentPoint;
            }
        }
        else
        {
            // A single point is the destination: the end marker faces away from the player, and
            // fillers are drawn from the player to it.
            nextPoint = list[0];
            float deltaX = nextPoint.x - MainPlayer.ObjTransform.position.x;
            float deltaZ = nextPoint.z - MainPlayer.ObjTransform.position.z;

            float angle = (Mathf.Atan2(deltaZ, deltaX) * Mathf.Rad2Deg + 360) % 360;
            MakePathPoint(nextPoint, angle , true);
            PatchPoints(Singleton<ObjManager>.GetInstance().MainPlayer.ObjTransform.position, nextPoint, true);
        }
    }
    
    /// <summary>
    /// Fills a segment with evenly spaced regular markers, with a count of distance /
    /// PATH_POINT_SPACE rounded to nearest. Example with spacing 10 and distance 27: remainder 7 is
    /// at least 5, so 3 markers. The first sits on the start and the second 10 along. The last goes
    /// halfway from the second to the end, at 18.5, and is kept because 8.5 is not under
    /// MIN_DIST_BETWEEN_TOW_POINT. A distance of 4 gives 0 markers.
    /// </summary>
    void PatchPoints(Vector3 currentPoint, Vector3 nextPoint, bool isNextPointLastPoint)
    {
        Vector3 direction = Vector3.zero;
        // Heights are zeroed so only map-plane distance sets the count.
        float distance = MyUtility.GetDistance2D(new Vector3(currentPoint.x, 0, currentPoint.z), 
            new Vector3(nextPoint.x, 0, nextPoint.z));
        float loseLeader = distance % PATH_POINT_SPACE;
        int judgeCircular = 0;

        if (loseLeader >= PATH_POINT_SPACE * 0.5f)
            judgeCircular = 1;
        else
            judgeCircular = 0;
        
        int pointCount = (int)(distance / PATH_POINT_SPACE) + judgeCircular;
        direction = (nextPoint - currentPoint).normalized;
        Vector3 skyPoint = Vector3.zero;

        Vector3 lastPoint = currentPoint;

        float deltaX = nextPoint.x - currentPoint.x;
        float deltaZ = nextPoint.z - currentPoint.z;

        float angle = (Mathf.Atan2(deltaZ, deltaX) * Mathf.Rad2Deg + 360) % 360;

        for (int i = 0; i < pointCount; i++)
        {
            // The last filler is placed halfway between the previous filler and the segment end
            // rather than on the regular grid, and is skipped when that leaves it too close to the
            // end point.
            if(i == pointCount - 1)
            {
                skyPoint = lastPoint + direction * (MyUtility.GetDistance2D(lastPoint, nextPoint) * 0.5f);
                if (MyUtility.GetDistance2D(skyPoint, nextPoint) < MIN_DIST_BETWEEN_TOW_POINT)
                    continue;
            }
            else 
                skyPoint = currentPoint + direction * (PATH_POINT_SPACE * i);
            
            MakePathPoint(skyPoint, angle, false);
            lastPoint = skyPoint;
        }
    }
    #endregion

    #region monster Tips panel method
    /// <summary>
    /// With no list item selected it shows tip 11005. Otherwise it routes to the item's stored
    /// position, passing the item's type and NpcID so PlayerMoveTo picks the arrival behaviour.
    /// </summary>
    public void GoToBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect((int)SD.eFmod_Skill_cancel, 1.0f);
        CloseMonsterTipsPanel();
        if (m_currentSelectTableItem == null)
        {
            MessageTipManager.ShowTips(11005);
        }
        else
        {
            PlayerMoveTo(m_currentSelectTableItem.m_miniMapData.PosX, 
                m_currentSelectTableItem.m_miniMapData.PosY, m_currentSelectTableItem.m_miniMapData.PosZ, 
                (MiniMapData.eZoneTargetType)m_currentSelectTableItem.Type, 
                m_currentSelectTableItem.m_miniMapData.NpcID);
        }
        
    }

    /// <summary>
    /// Toggles the Point child that marks a monster marker as selected.
    /// </summary>
    void SetMonsterPointSelected(GameObject vGo, bool bSelected)
    {
        vGo.transform.Find("Point").gameObject.SetActive(bSelected);
    }

    /// <summary>
    /// Linear search of the monster container by child name; returns null when no marker has that
    /// Id.
    /// </summary>
    GameObject FindMonsterPointById(int nId)
    {
        int nCount = m_monsterPointContainer.transform.childCount;
        string cmps = nId.ToString();
        for (int k = 0; k < nCount; k++)
        {
            if (m_monsterPointContainer.transform.GetChild(k).gameObject.name == cmps)
            {
                return m_monsterPointContainer.transform.GetChild(k).gameObject;
            }
        }
        return null;
    }

    /// <summary>
    /// The last clicked list item and its monster marker, used to clear the previous highlight and
    /// by GoToBtnOnClick.
    /// </summary>
    TargetItemData m_currentSelectTableItem;
    GameObject m_currentMonsterPoint;

    /// <summary>
    /// Marks the clicked list item as the single selection. For monster items it also highlights
    /// the matching map marker. When the row has an OfflineRewardID with a Tab_OfflineReward row,
    /// it fills and positions the tips panel; an id of -1 or a missing row closes the tips instead.
    /// NPC and transfer items only change the selection.
    /// </summary>
    public void TargetItemOnClick(GameObject targetItem)
    {
        TargetItemData targetItemData = this.CheckAndAddComp<TargetItemData>(targetItem);
        if (m_currentSelectTableItem != null)
            m_currentSelectTableItem.Selected = false;
        m_currentSelectTableItem = targetItemData;
        m_currentSelectTableItem.Selected = true;

        // move to target
        if (targetItemData.Type == (int)MiniMapData.eZoneTargetType.ZTT_MONSTER)
        {
            if (m_currentMonsterPoint != null)
                SetMonsterPointSelected(m_currentMonsterPoint, false);

            m_currentMonsterPoint = FindMonsterPointById(targetItemData.m_miniMapData.Id);
            SetMonsterPointSelected(m_currentMonsterPoint, true);
            if (m_currentSelectTableItem.m_miniMapData.OfflineRewardID == -1)
            {
                CloseMonsterTipsPanel();
                return;
            }
            Tab_OfflineReward rewardTable = DataInstance<Tab_OfflineReward>.Instance.GetDataById(m_currentSelectTableItem.m_miniMapData.OfflineRewardID);
            if (rewardTable == null)
            {
                CloseMonsterTipsPanel();
            }
            else
            {
                if (m_monsterTipsPanel.activeSelf == false)
                    m_monsterTipsPanel.SetActive(true);

                int nInfoLineNum = 3;
                Vector3 ParentWorldPos;
                float fWidth;
                float fYPos;
                // SceneType 0 compares level and PMDefence and lists drop and exp lines; any other
                // SceneType compares two attributes from RecAttrIdList and shows no lines.
                if (rewardTable.SceneType == 0)
                {
                    m_recommendLevelValueLabel.text = rewardTable.RecMinLv.ToString();
                    bool bEnough = m_playerData.MainPlayerBaseAttr.Level >= rewardTable.RecMinLv;
                    SetLabelColorByEnough(m_recommendLevelNameLabel, bEnough);
                    SetLabelColorByEnough(m_recommendLevelValueLabel, bEnough);

                    m_recommendDefenceValueLabel.text = rewardTable.RecMinDef.ToString();
                    bEnough = m_playerData.AttrData.PMDefence >= rewardTable.RecMinDef;
                    SetLabelColorByEnough(m_recommendDefenceNameLabel, bEnough);
                    SetLabelColorByEnough(m_recommendDefenceValueLabel, bEnough);

                    nInfoLineNum = 3;
                    bool bCheckRedEquipStatus = false;
                    // One line is dropped for each drop slot marked -1. Both present gives blue at
                    // 0, purple at 1 and exp at 2. With only slot 0 missing, purple is at 0 and
                    // exp at 1. With only slot 1 missing, blue is at 0 and exp at 1. With both
                    // missing, only exp is left.
                    if (rewardTable.ViewDroplevelList[0] == -1 || rewardTable.ViewDropNumList[0] == -1)
                    {
                        --nInfoLineNum;
                    }

                    if (rewardTable.ViewDroplevelList[1] == -1 || rewardTable.ViewDropNumList[1] == -1)
                    {
                        --nInfoLineNum;
                        bCheckRedEquipStatus = true;
                    }

                    // Line objects are rebuilt each time and named by index; SetMonsterTipsLine
                    // later looks them up by child position.
                    NGUITools.DestroyChildren(m_monsterInfoGrid.transform);
                    for (int i = 0; i < nInfoLineNum; ++i)
                    {
                        GameObject instO = NGUITools.AddChild(m_monsterInfoGrid.gameObject, m_prfbInfoLine);
                        instO.name = i.ToString();
                        instO.SetActive(true);
                    }

                    m_monsterInfoGrid.Reposition();
                    // Exp always takes the last line.
                    SetMonsterTipsLine(EInfoLineType.Exp, nInfoLineNum - 1, StrDictionary.GetClientDictionaryString("#{1667030}"),
                        GetExpString(rewardTable.StandardExp), -1);
                    if (nInfoLineNum > 1 && nInfoLineNum < 3)
                    {
                        if (bCheckRedEquipStatus)
                        {
                            SetMonsterTipsLine(EInfoLineType.BlueEquip, 0, GetDropEquipName(rewardTable.ViewDroplevelList[0]),
                            GetEquipUnitString(rewardTable.ViewDropNumList[0]), rewardTable.ViewDroplevelList[0]);
                        }
                        else
                        {
                            SetMonsterTipsLine(EInfoLineType.PurPleEquip, 0, GetDropEquipName(rewardTable.ViewDroplevelList[1]),
                            GetEquipUnitString(rewardTable.ViewDropNumList[1]), -1);
                        }
                    }
                    else if (nInfoLineNum == 3)
                    {
                        SetMonsterTipsLine(EInfoLineType.BlueEquip, 0, GetDropEquipName(rewardTable.ViewDroplevelList[0]),
                            GetEquipUnitString(rewardTable.ViewDropNumList[0]), rewardTable.ViewDroplevelList[0]);

                        SetMonsterTipsLine(EInfoLineType.PurPleEquip, 1, GetDropEquipName(rewardTable.ViewDroplevelList[1]),
                            GetEquipUnitString(rewardTable.ViewDropNumList[1]), -1);
                    }
                }                           
                else 
                {
                    m_recommendLevelValueLabel.text = rewardTable.RecAttrValueList[0].ToString();
                    m_recommendLevelNameLabel.text = StrDictionary.GetClientDictionaryString("#{11006}") + StrDictionary.GetClientDictionaryString("#{" + rewardTable.RecAttrIdList[0] + "}") + "：";
                    bool bEnough = IsJieYuanPropertyEnough(rewardTable.RecAttrIdList[0], rewardTable.RecAttrValueList[0]);
                    SetLabelColorByEnough(m_recommendLevelNameLabel, bEnough);
                    SetLabelColorByEnough(m_recommendLevelValueLabel, bEnough);

                    m_recommendDefenceValueLabel.text = rewardTable.RecAttrValueList[1].ToString();
                    m_recommendDefenceNameLabel.text = StrDictionary.GetClientDictionaryString("#{11006}") + StrDictionary.GetClientDictionaryString("#{" + rewardTable.RecAttrIdList[1] + "}") + "：";
                    bEnough = IsJieYuanPropertyEnough(rewardTable.RecAttrIdList[1], rewardTable.RecAttrValueList[1]);
                    SetLabelColorByEnough(m_recommendDefenceNameLabel, bEnough);
                    SetLabelColorByEnough(m_recommendDefenceValueLabel, bEnough);

                    nInfoLineNum = 0;
                }

                // Background heights follow the line count; 0 hides the sub background entirely.
                switch (nInfoLineNum)
                {
                    case 3:
                        m_monsterTipsMainBg.height = 138;
                        m_monsterTipsSubBg.height = 76;
                        m_monsterTipsSubBg.gameObject.SetActive(true);
                        break;
                    case 2:
                        m_monsterTipsMainBg.height = 118;
                        m_monsterTipsSubBg.height = 56;
                        m_monsterTipsSubBg.gameObject.SetActive(true);
                        break;
                    case 1:
                        m_monsterTipsMainBg.height = 94;
                        m_monsterTipsSubBg.height = 34;
                        m_monsterTipsSubBg.gameObject.SetActive(true);
                        break;
                    case 0:
                        m_monsterTipsMainBg.height = 61;
                        m_monsterTipsSubBg.height = 0;
                        m_monsterTipsSubBg.gameObject.SetActive(false);
                        break;
                }
                // The marker position is converted into UIRoot space so the thresholds below
                // compare against root coordinates.
                ParentWorldPos = UIRoot.list[0].transform.InverseTransformPoint(m_currentMonsterPoint.transform.position);
                fWidth = m_monsterTipsMainBg.width * 0.5f;
                fYPos = 0.0f;

                // Left of -150 the tip opens to the right of the marker; otherwise it opens to the
                // left, overlapping the marker by 20. Example with a 300 wide background: a marker
                // at -200 puts the tip at -200 + 150 + 50 = 0, and a marker at 100 puts it at 100
                // - 130 = -30.
                if (ParentWorldPos.x < -150.0f)
                {
                    fWidth = -fWidth;
                    fWidth += -50.0f;
                }
                else
                    fWidth -= 20.0f;

                // Below -50 the tip is lifted to height / 2 - 40 above the marker; otherwise it is
                // shifted down by half its height.
                if (ParentWorldPos.y < -50.0f)
                {
                    fYPos = -m_monsterTipsMainBg.height * 0.5f + 40.0f;
                }
                else
                {
                    fYPos = m_monsterTipsMainBg.height * 0.5f;
                }

                m_monsterTipsMainBg.transform.localPosition = new Vector3(ParentWorldPos.x - fWidth, ParentWorldPos.y - fYPos);
            }
        }
    }

     
    PlayerData PlayerData
    {
        get
        {
            return GameManager.gameManager.PlayerDataPool;
        }
    }

    /// <summary>
    /// Checks one of six paired attack or defence attributes against the requirement; any other
    /// property id returns false, so its labels take the not-enough color.
    /// </summary>
    bool IsJieYuanPropertyEnough(int nId, int nRequireValue)
    {
        switch ((EPropertyType)nId)
        {
            case EPropertyType.EPT_XuanMingAttack:
                return PlayerData.AttrData.XuanMingAttack >= nRequireValue;
            case EPropertyType.EPT_XuanMingDefence:
                return PlayerData.AttrData.XuanMingDefence >= nRequireValue;
            case EPropertyType.EPT_ChunYangAttack:
                return PlayerData.AttrData.ChunYangAttack >= nRequireValue;
            case EPropertyType.EPT_ChunYangDefence:
                return PlayerData.AttrData.ChunYangDefence >= nRequireValue;
            case EPropertyType.EPT_WuJiAttack:
                return PlayerData.AttrData.WuJiAttack >= nRequireValue;
            case EPropertyType.EPT_WuJiDefence:
                return PlayerData.AttrData.WuJiDefence >= nRequireValue;
        }
        return false;
    }

    /// <summary>
    /// nChildIndex must be an existing child of the info grid, which TargetItemOnClick creates just
    /// before. For BlueEquip the color comes from nQuality / 100 with integer division: 150 gives 1
    /// and arrColor[0], while 250 or 99 give arrColor[2].
    /// </summary>
    void SetMonsterTipsLine(EInfoLineType nType, int nChildIndex, string sName, string sValue, int nQuality = -1)
    {
        UILabel nameLabel = m_monsterInfoGrid.transform.GetChild(nChildIndex).Find("NameLabel").GetComponent<UILabel>();
        UILabel valueLabel = m_monsterInfoGrid.transform.GetChild(nChildIndex).Find("ValueLabel").GetComponent<UILabel>();
        nameLabel.text = sName;
        valueLabel.text = sValue;
        switch (nType)
        {
            case EInfoLineType.BlueEquip:
                if (nQuality / 100 == 1)
                    UIManager.SetLabelColor(nameLabel, MiniMapData.arrColor[0]);
                else
                    UIManager.SetLabelColor(nameLabel, MiniMapData.arrColor[2]);
                break;
            case EInfoLineType.PurPleEquip:
                UIManager.SetLabelColor(nameLabel, MiniMapData.arrColor[3]);
                break;
            case EInfoLineType.Exp:
                UIManager.SetLabelColor(nameLabel, MiniMapData.arrColor[1]);
                break;
        }       
    }

    string GetEquipUnitString(int nCount)
    {
        StringBuilder stack = new StringBuilder();
        stack.Append(nCount).Append(StrDictionary.GetClientDictionaryString("#{1667031}"));
        return stack.ToString();
    }

    /// <summary>
    /// Builds a dictionary key from 29000 plus the id, so 3 gives #{29003}, looks it up and appends
    /// a full-width colon for the name label.
    /// </summary>
    string GetDropEquipName(int nStrId)
    {
        StringBuilder stack = new StringBuilder();
        int nStrBaseId = 29000;
        stack.Append("#{").Append(nStrBaseId + nStrId).Append("}");
        string str = StrDictionary.GetClientDictionaryString(stack.ToString());
        stack.Remove(0, stack.Length);

        stack.Append(str).Append("：");
        return stack.ToString();
    }

    /// <summary>
    /// Formats the exp with Utils.GetHpString and appends a dictionary suffix.
    /// </summary>
    string GetExpString(long nExp)
    {
        StringBuilder stack = new StringBuilder();
        stack.Remove(0, stack.Length);
        stack.Append(Utils.GetHpString(nExp));
        stack.Append(StrDictionary.GetClientDictionaryString("#{1667032}"));
        return stack.ToString();
    }

    /// <summary>
    /// A null label is ignored; the two colors come from dictionary strings that UIManager turns
    /// into colors.
    /// </summary>
    public static void SetLabelColorByEnough(UILabel label, bool nEnough)
    {
        if (label == null) return;
        string sColor = "";
        
        if (nEnough)
        {
            sColor = StrDictionary.GetClientDictionaryString("#{3737}");
            label.color = UIManager.Instance().getColorByString(sColor);
        }
        else
        {
            sColor = StrDictionary.GetClientDictionaryString("#{3717}");
            label.color = UIManager.Instance().getColorByString(sColor);
        }
    }

    void CloseMonsterTipsPanel()
    {
        m_monsterTipsPanel.SetActive(false);
    }
    #endregion

    /// <summary>
    /// Runs every frame from Update. It snapshots the path markers into a list, because Destroy
    /// only takes effect at frame end and childCount would still count them. Any marker within
    /// EAT_POINT_RANGE (15 local units) of the hero arrow is destroyed together with every marker
    /// whose name number is lower. Example: reaching marker 7 removes markers 0 to 7, and reaching
    /// the end marker, named from 10000 up, removes all.
    /// </summary>
    void RemovePathPointByWalkPass()
    {
        if (m_pathPointContainer == null)
            return;
        System.Collections.ArrayList al = new System.Collections.ArrayList();

        GameObject go;
        for (int i = 0; i < m_pathPointContainer.transform.childCount; ++i)
        {
            go = m_pathPointContainer.transform.GetChild(i).gameObject;
            al.Add(go);
        }

        bool recheck = true;
        while (recheck)
        {
            recheck = false;
            for (int i = 0; i < al.Count; ++i)
            {
                go = (al[i] as GameObject);
                if (Vector3.Distance(m_heroArrow.transform.localPosition, go.transform.localPosition) < EAT_POINT_RANGE)
                {
                    // int.Parse relies on every child of the path container being named by
                    // MakePathPoint.
                    int index = int.Parse(go.name);
                    GameObject.Destroy(go);
                    al.RemoveAt(i);
                    // When older markers were also removed, positions in the list shifted
                    // unpredictably, so the scan restarts; otherwise i-- re-reads the slot the
                    // removed marker left.
                    if (RemovePassOverPoint(al, index))
                    {
                        // 当且仅当有被消失的时候，二次检查
                        recheck = true;
                        break;
                    }
                    i--;
                }
            }
        }

        al.Clear();
        al = null;
    }

    /// <summary>
    /// Removes every marker whose numeric name is below currentIndex and reports whether any were
    /// removed; a null or empty list reports false.
    /// </summary>
    private bool RemovePassOverPoint(System.Collections.ArrayList arr, int currentIndex)
    {
        if (arr == null || arr.Count == 0)
            return false;
        GameObject go;
        bool hasDestroy = false;
        for (int i = 0; i < arr.Count; ++i)
        {
            go = (arr[i] as GameObject);

            if (int.Parse(go.name) < currentIndex)
            {
                hasDestroy = true;
                GameObject.Destroy(go);
                arr.RemoveAt(i);
                i--;
            }
        }
        return hasDestroy;
    }

    /// <summary>
    /// Heading in radians measured from +Z toward +X, the reverse argument order from the Atan2
    /// calls above.
    /// </summary>
    public static float GetDirFromVector(Vector3 vect)
    {
        return (float)Mathf.Atan2(vect.x, vect.z);
    }

    
    #region the right top ui of minimap : To World Btn and To Zone Btn

    /// <summary>
    /// Toggles between the two content panels; the world and zone buttons stay mutually exclusive
    /// because one's state is derived from the other.
    /// </summary>
    public void SwitchPageBtnOnClick()
    {
        if (m_eCurrentPanelIndex == ePanelIndex.ZoneTab)
        {
            m_changeToWorldBtn.SetActive(false);
            m_returnToZoneBtn.SetActive(!m_changeToWorldBtn.activeSelf);
            SetActiveContentPanel(ePanelIndex.WorldTab);
        }
        else
        {
            m_changeToWorldBtn.SetActive(true);
            m_returnToZoneBtn.SetActive(!m_changeToWorldBtn.activeSelf);
            SetActiveContentPanel(ePanelIndex.ZoneTab);
        }
    }
    #endregion

    #region area minimap tab

    /// <summary>
    /// All panels are hidden before the chosen one is shown, so exactly one is active. Opening the
    /// world tab also closes the monster tips, refreshes the scene buttons each time and queues the
    /// world map texture only on the first visit.
    /// </summary>
    void SetActiveContentPanel(ePanelIndex panelIndex)
    {
        m_eCurrentPanelIndex = panelIndex;
        for (ePanelIndex i = ePanelIndex.ZoneTab; i <= ePanelIndex.WorldTab; ++i)
        {
            m_arrPanels[(int)i].SetActive(false);
        }
        m_arrPanels[(int)panelIndex].SetActive(true);
        switch (panelIndex)
        {
            case ePanelIndex.WorldTab:
                CloseMonsterTipsPanel();
                InitSceneBtns(m_isInitSceneBtn);
                if (m_isInitSceneBtn == false)
                {
                    m_isInitSceneBtn = true;
                    GameManager.gameManager.ABManager.AddLoadTask(new TexutrueLoadTask().CreateOne("Texture/MiniMap/worldmap", m_worldMapBgTexture));
                }
                break;
        }
    }

    /// <summary>
    /// Returns the BossNum of the first entry for sceneId with a positive count, or -1 when there
    /// is none or no list.
    /// </summary>
    public int GetFestivalBoss(int sceneId)
    {
        List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDSceneBossInfo> array = GameManager.gameManager.PlayerDataPool.GetSceneBoss();
        if (array != null)
        {
            for (int i = 0; i < array.Count; i++)
            {
                if (array[i].BossNum > 0)
                {
                    if (array[i].SceneId == sceneId)
                    {
                        return array[i].BossNum;
                    }
                }
            }
        }
        return -1;
    }

    /// <summary>
    /// Same search as GetFestivalBoss, over the group point list.
    /// </summary>
    public int GetFestivalGroupPoint(int sceneId)
    {
        List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDFesGroupPointInfo> array = GameManager.gameManager.PlayerDataPool.GetFesGroupPoint();
        if (array != null)
        {
            for (int i = 0; i < array.Count; i++)
            {
                if (array[i].GroupPointNum > 0)
                {
                    if (array[i].SceneId == sceneId)
                    {
                        return array[i].GroupPointNum;
                    }
                }
            }
        }
        return -1;
    }

    /// <summary>
    /// Fills each world map button from Tab_SceneClass rows with Type 0 and a WorldMap other than
    /// -1, matched to a child named Btn_ plus WorldMap; rows without such a child are skipped.
    /// </summary>
    void InitSceneBtns (bool isInit)
    {
        
        foreach (Tab_SceneClass data in DataInstance<Tab_SceneClass>.Instance.GetData().Values)
        {
            //build world map
            if (data.Type == 0 && data.WorldMap != -1)
            {
                Transform childObj = m_sceneBtnContainer.transform.Find("Btn_" + data.WorldMap);
                if (childObj != null)
                {
                    SceneEnterBtn seb = this.CheckAndAddComp<SceneEnterBtn>(childObj.gameObject);
                    seb.SetCityName(data.Name);
                    seb.SetBossNum(GetFestivalBoss(data.SceneID));
                    seb.SetGroupPointNum(GetFestivalGroupPoint(data.SceneID),GetFestivalBoss(data.SceneID));
                    seb.SetLevelLimit(data.LevelRange);
                    seb.m_sc = data;
                    seb.ShowCurrentSign(false);

                    // Players below LevelLimit see a gray button; the click handler is still
                    // attached below.
                    if (GameManager.gameManager.PlayerDataPool.AttrData.Level < data.LevelLimit)
                    {
                        seb.ShowBtn(SceneEnterBtn.eStatus.GRAY);
                    }
                    else
                    {
                        seb.ShowBtn(SceneEnterBtn.eStatus.NORMAL);
                        // Only the running scene's button gets the current-scene sign and scrolls
                        // the world map toward it.
                        if (GameManager.gameManager.RunningScene == data.SceneID)
                        {
                            seb.ShowCurrentSign(true);

                            /*动态移动滚动条 真实场景坐标的偏移并不能用相对滚动条反向移动，因为相对滚动条是不断改变的.
                             * 相对滚动条能被移动最大距离是相对滚动条大小的30%
                             * 
                             * * 滚动条的归零位置localpositon：(33f, 0.0f, 0.0f,). 
                             * * 绝大部分情况，最多前后移动33单位（0-33），就是移动到尽头--相对滚动条的宽度占33*3=99(作为边界判断基准值-这是在文字拉宽到两排后才能受到边界)，少量情况出现移动33单位（-33-66）*/
                            Vector3 screenPos = UIRoot.list[0].transform.InverseTransformPoint(seb.rootTransform.position);
                            Vector3 newPos = m_worldMapScrollView.panel.transform.localPosition;
                            // Shifts the panel by the button's x to move it toward the centre,
                            // then clamps the result to the range -328..33. Example: a panel at 33
                            // and a button at 200 give -167 and a clip offset of 200; a button at
                            // -50 would give 83, clamped to 33 with clip offset 0. The clip offset
                            // moves opposite to the panel so the visible window stays put on
                            // screen.
                            newPos -= new Vector3(screenPos.x, 0.0f, 0.0f);

                            if (newPos.x > 33.0f)
                                newPos = new Vector3(33.0f,newPos.y);
                            if (newPos.x < -328.0f)
                                newPos = new Vector3(-328.0f, newPos.y);
                            m_worldMapScrollView.panel.transform.localPosition = newPos;
                            m_worldMapScrollView.panel.clipOffset = new Vector2(-(newPos.x - 33.0f), 0.0f);
                        }
                    }

                    UIEventListener.Get(seb.rootObj).onClick = SceneEnterBtnOnClick;
                }
            }
        }
    }

    /// <summary>
    /// Restores the click gate 2 seconds after the coroutine starts.
    /// </summary>
    IEnumerator RestoreClickState()
    {
        yield return new WaitForSeconds(2.0f);
        m_isCanClick = true;
    }
    void SceneEnterBtnOnClick(GameObject go)
    {
        // While the gate is closed, further clicks are ignored; it closes before the null checks,
        // so even a rejected click blocks the buttons for 2 seconds.
        if (!m_isCanClick)
            return;

        m_isCanClick = false;
        StartCoroutineManager.inst.StopCoroutine(RestoreClickState());
        AddAndProcessCoroutine(RestoreClickState());
        if (go == null)
            return;
        SceneEnterBtn btn = this.CheckAndAddComp<SceneEnterBtn>(go);
        if (btn == null)
            return;
        // The scene change is sent only when MiniMapData.CheckChangeSceneCondition accepts the
        // row.
        if (GameManager.gameManager.PlayerDataPool.MiniMapData.CheckChangeSceneCondition(btn.m_sc, true))
        {
            ChangeScene(btn.m_sc);
        }
    }

    private void ChangeScene(Tab_SceneClass sc)
    {
        // The mini map closes before the transfer message is handed to the main player.
        UIManager.CloseUI(EUIID.UI_MiniMap);
        // 向服务器发送消息
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_WorldTrans msg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_WorldTrans();
        msg.SceneId = sc.SceneID;
        ObjManager.Instance.MainPlayer.ChangeScene(msg);
    }
    #endregion

    #region right tab bottom tab button on click
    public void ZoneBtnOnClick()
    {
        SetActiveContentPanel(ePanelIndex.ZoneTab);
    }

    public void CountryBtnOnClick()
    {

    }

    public void WorldBtnOnClick()
    {
        SetActiveContentPanel(ePanelIndex.WorldTab);
    }
    #endregion

    #region bottom
    ScrollviewItemFit m_autoSelectItem = null;
    /// <summary>
    /// Returns rows of the given type in list order; monster rows with either effect ShowType are
    /// left out of the list, though DrawMonsterPoints still puts them on the map.
    /// </summary>
    List<Tab_MiniMap> GetTargetListByType(MiniMapData.eZoneTargetType type)
    {
        List<Tab_MiniMap> list = new List<Tab_MiniMap>();
        foreach (var item in m_lstMinimapData)
        {
            if (item.Type == (int)type)
            {
                if (type == MiniMapData.eZoneTargetType.ZTT_MONSTER)
                {
                    if (item.ShowType != (int)eShowType.ST_TUTENG_EFFECT && item.ShowType != (int)eShowType.ST_TUTENG_EFFECT_SEC)
                        list.Add(item);
                }
                else
                    list.Add(item);
            }
        }
        return list;
    }

    /// <summary>
    /// Rebuilds the target list for a new type. NPC and monster markers are cleared while transfer
    /// markers stay, list items are added or destroyed to match the count, and markers for the new
    /// type are drawn. Each item is then filled and placed by cellHeight, and the tab highlight
    /// moves. The first item whose OfflineRewardID equals the recommended id is selected after a
    /// yield.
    /// </summary>
    void SetZoneTargetType(MiniMapData.eZoneTargetType type)
    {
        if (type == m_eCurrentZoneTargetType)
            return;

        // 清理
        ClearContainerPoints(m_npcPointContainer);
        ClearContainerPoints(m_monsterPointContainer);

        List<Tab_MiniMap> targetList = GetTargetListByType(type);
        // Items are reused by position; only the difference is created or destroyed.
        int countDelta = targetList.Count - m_gridZoneTargets.transform.childCount;
        // The scroll position is reset only when the item count changed.
        bool bResetWhenHideChildren = countDelta != 0;
        if (countDelta > 0)
        {
            // add
            for (int i = 0; i < countDelta; ++i)
            {
                GameObject go = m_gridZoneTargets.gameObject;
                GameObject newObj = NGUITools.AddChild(go, m_prfbTargetItemObj);
                UIEventListener.Get(newObj).onClick = TargetItemOnClick;
            }
        }
        else if (countDelta < 0)
        {
            // hide
            for (int i = targetList.Count; i < m_gridZoneTargets.transform.childCount; ++i)
            {
                // Destroy finishes at frame end, so childCount does not drop inside this loop and
                // its bounds stay fixed.
                GameObject.Destroy(m_gridZoneTargets.transform.GetChild(i).gameObject);
            }
        }

        switch (type)
        {
            case MiniMapData.eZoneTargetType.ZTT_NPC:
                // 绘制头村中的npc目标
                DrawNpcPoints();
                break;
            case MiniMapData.eZoneTargetType.ZTT_MONSTER:
                // 绘制头村中monster点
                DrawMonsterPoints();
                break;
        }

        GameObject goForSelected = null;
        // setup
        GameObject childItemGameObj = null;
        TargetItemData data = null;
        Tab_MiniMap tabMinMap;
        // A value of -1 means there is no recommended row, and then nothing is auto-selected.
        int recommendOfflineId = MiniMapData.GetPerfectGuaJiOffLineId();
        m_autoSelectItem = null;
        for (int i = 0; i < targetList.Count; ++i)
        {
            tabMinMap = targetList[i];
            childItemGameObj = m_gridZoneTargets.transform.GetChild(i).gameObject;
            // Positions are set directly from cellHeight rather than by repositioning the grid; a
            // cellHeight of 60 puts item 3 at y -180.
            childItemGameObj.transform.localPosition = new Vector3(0.0f, -i * m_gridZoneTargets.cellHeight, 0.0f);
            data = this.CheckAndAddComp<TargetItemData>(childItemGameObj);
            data.m_miniMapData = tabMinMap;
            data.Selected = false;
            data.Index = i;
            data.SetTargetName(tabMinMap.Name, tabMinMap.Quality);
            data.Type = (int)type;
            data.m_levelRangeLabel.text = new StringBuilder().Append("Lv.").Append(tabMinMap.MinLvl).Append("-").Append(tabMinMap.MaxLvl).ToString();
            data.m_flyShoe.SetActive(tabMinMap.IsShowFlyShoe);

            if (recommendOfflineId != -1 && m_autoSelectItem == null && tabMinMap.OfflineRewardID == recommendOfflineId)
            {
                // hit
                goForSelected = childItemGameObj;
                m_autoSelectItem = data.rootObj.GetComponent<ScrollviewItemFit>();
            }
        }

        if (bResetWhenHideChildren)
        m_scrollView.ResetPosition();
        m_eCurrentZoneTargetType = type;

        // tab button
        if (m_currentTargetTabBtn != null)
        {
            m_currentTargetTabBtn.transform.Find("Selected").gameObject.SetActive(false);
            m_currentTargetTabBtn.transform.Find("UnSelected").gameObject.SetActive(true);
        }
        // The tab child is found by the type's integer name, the same naming
        // BindRightBottomTabBtnEvents uses.
        m_currentTargetTabBtn = m_targetTabBtnContainer.transform.Find(((int)m_eCurrentZoneTargetType).ToString()).gameObject;
        m_currentTargetTabBtn.transform.Find("Selected").gameObject.SetActive(true);
        m_currentTargetTabBtn.transform.Find("UnSelected").gameObject.SetActive(false);

        // 为了解决两个地图都没有做列表，一来就弹出详细信息的需求
        AddAndProcessCoroutine(DelayToSelect(goForSelected));
    }

    /// <summary>
    /// Selects after a yield instead of inline; a null object, when nothing matched, does nothing.
    /// Items at index 5 or later are scrolled to the centre with a -80 offset.
    /// </summary>
    IEnumerator DelayToSelect(GameObject vGo)
    {
        yield return 5;
        if (vGo != null)
        {
            TargetItemOnClick(vGo);

            // 为了解决选中的项不可见的问题
            if (m_autoSelectItem != null && m_currentSelectTableItem != null && m_currentSelectTableItem.Index >= 5)
            {
                m_autoSelectItem.MoveToCenter(-80.0f);
            }
        }
    }

    public void NpcBtnOnClick()
    {
        SetZoneTargetType(MiniMapData.eZoneTargetType.ZTT_NPC);
    }

    public void MonsterBtnOnClick()
    {
        SetZoneTargetType(MiniMapData.eZoneTargetType.ZTT_MONSTER);
    }

    public void TransferBtnOnClick()
    {
        SetZoneTargetType(MiniMapData.eZoneTargetType.ZTT_TRANSFER);
    }
    #endregion

    /// <summary>
    /// Clears every marker layer and the HeroArrowEffect and TargetPointEffect groups before
    /// closing; the path data in MiniMapData is not touched here.
    /// </summary>
    public void CloseBtnOnClick()
    {
        m_bOnShow = false;
        EffectManager.Instance.RemoveByGroupName("HeroArrowEffect");
        EffectManager.Instance.RemoveByGroupName("TargetPointEffect");
        ClearContainerPoints(m_pathPointContainer);
        HideAllTeamerPoints();
        ClearContainerPoints(m_transferPointContainer);
        ClearContainerPoints(m_monsterPointContainer);
        ClearContainerPoints(m_npcPointContainer);
        UIManager.CloseUI(EUIID.UI_MiniMap);
        GameManager.gameManager.SoundManager.PlaySoundEffect((int)SD.eFmod_UI_cancel, 1.0f);
    }

    /// <summary>
    /// Needs m_arrTeamerPoint, which InitUIData creates.
    /// </summary>
    void HideAllTeamerPoints()
    {
        for (int i = 0; i < m_arrTeamerPoint.Length; ++i)
        {
            m_arrTeamerPoint[i].HideAllIcon();
        }
    }

    #region monster mouse deal
    /// <summary>
    /// Converts the background sprite and map texture sizes from UI units into screen pixels, using
    /// the UIRoot's manual size on the fitted axis. With both fit flags set, width decides when
    /// manual width / height exceeds 1.5. Example: a manual size of 1280x720 gives 1.78, so a 400
    /// wide sprite on a 1920 pixel wide screen is 400 * 1920 / 1280 = 600 pixels. With neither flag
    /// set, both scales stay 0.
    /// </summary>
    void CalcMapBoardSize()
    {
        if (m_mapBgLogicSprite == null)
            return;
        UIRoot s = NGUITools.FindInParents<UIRoot>(UICamera.mainCamera.gameObject);

        float root_scale = 0f;
        float screen_scale = 0f;
        if (s.fitWidth && s.fitHeight)
        {
            if ((float)s.manualWidth / s.manualHeight > 1.5f)
            {
                // 优先看宽度的匹配
                root_scale = s.manualWidth;
                screen_scale = Screen.width;
            }
            else
            {
                root_scale = s.manualHeight;
                screen_scale = Screen.height;
            }
        }
        else if (s.fitWidth)
        {
            root_scale = s.manualWidth;
            screen_scale = Screen.width;
        }
        else if (s.fitHeight)
        {
            root_scale = s.manualHeight;
            screen_scale = Screen.height;
        }

        m_fMapBgScreenPhysicWidth = m_mapBgLogicSprite.width * screen_scale / root_scale;
        m_fMapBgScreenPhysicHeight = m_mapBgLogicSprite.height * screen_scale / root_scale;

        m_fMapBgTxtureScreenPhysicWidth = m_miniMapBgTexture.width * screen_scale / root_scale;
        m_fMapBgTxtureScreenPhysicHeight = m_miniMapBgTexture.height * screen_scale / root_scale;
    }

    #endregion

    void SetPanelTitle(string title)
    {
        m_nameAndCoordinate.text = title;
    }

    // 每帧更新
    public void Update()
    {
        // Per-frame work happens only on the zone tab: hero arrow position and facing, eating path
        // markers, and the list scroll arrows.
        Obj_MainPlayer mp = ObjManager.GetInstance().MainPlayer;
        if (mp == null)
            return;

        switch (m_eCurrentPanelIndex)
        {
            case ePanelIndex.ZoneTab:
                // 坐标换算
                if (m_heroArrow != null && m_heroArrow.activeSelf == true)
                {
                    m_heroArrow.transform.localPosition = WorldPositConvertToPanelLocalPosit(mp.Position.x,
                            mp.Position.z);
                    // 角色的小地图箭头传坐标
                    RemovePathPointByWalkPass();

                    // 让箭头面向前方

                    float yaw = mp.rootTransform.rotation.eulerAngles.y;
                    // Unity yaw turns clockwise seen from above, while a UI Z rotation turns
                    // counterclockwise, so the yaw is negated to keep the arrow pointing the way
                    // the player faces.
                    m_heroArrow.transform.rotation = Quaternion.Euler(0.0f, 0.0f, -yaw);
                    
                }
                
                // 1设置右侧怪物节点展开按钮的显示
                // 箭头变灰
                if (m_scrollView.shouldMoveVertically == true)
                {
                    // Counts rows: visible rows in the panel, rows scrolled past (offsets under 5
                    // count as 0), and rows left below. Example: a panel 300 high, cellHeight 60,
                    // 8 items and clip offset -130 give 5 visible, 2 scrolled past and 1 left, so
                    // both arrows show; at offset -3 only the down arrow shows.
                    int nChildrenOfPanel = Mathf.CeilToInt(m_scrollView.panel.height / m_gridZoneTargets.cellHeight);
                    int nMinCtnOfLocal = (int)(Mathf.Abs(Mathf.Abs(m_scrollView.panel.clipOffset.y) < 5 ? 0 : m_scrollView.panel.clipOffset.y) / m_gridZoneTargets.cellHeight);
                    int nMaxCtnOfLocal = m_gridZoneTargets.transform.childCount - nChildrenOfPanel - nMinCtnOfLocal;

                    if (m_scrollView.panel.clipOffset.y < 0 && (nMinCtnOfLocal > 0 || nMaxCtnOfLocal <= 0))
                        m_updateArrow.SetActive(true);
                    else
                        m_updateArrow.SetActive(false);

                    if (nMinCtnOfLocal <= 0 || nMaxCtnOfLocal > 0)
                        m_downdateArrow.SetActive(true);
                    else
                        m_downdateArrow.SetActive(false);
                }
                else
                {
                    m_updateArrow.SetActive(false);
                    m_downdateArrow.SetActive(false);
                }
                break;
        }
    }

    #region right tab logic
    /// <summary>
    /// Checks the active right-tab page by its object name before switching; an unexpected name
    /// logs an error and switches nothing.
    /// </summary>
    public void SwitchZoneTab()
    {
        string n = RightTabAttributePage.curActivePage.gameObject.name;
        if (GetTabType(n) == TabType.InvalidTab)
        {
            Debug.LogError("MiniMapPanel : SwitchZoneTab () is error TabType .");
            return;
        }
        SetActiveContentPanel(ePanelIndex.ZoneTab);
    }

    /// <summary>
    /// Same check as SwitchZoneTab, then opens the world panel.
    /// </summary>
    public void SwitchWorldTab()
    {
        string n = RightTabAttributePage.curActivePage.gameObject.name;
        if (GetTabType(n) == TabType.InvalidTab)
        {
            Debug.LogError("MiniMapPanel : SwitchWorldTab () is error TabType .");
            return;
        }
        SetActiveContentPanel(ePanelIndex.WorldTab);

    }

    /// <summary>
    /// Switches the panel, then finds the right-tab button named after the enum value and invokes
    /// its InactiveBtn's onClickObj so the tab control follows.
    /// </summary>
    void SwitchTab(ePanelIndex type)
    {
        SetActiveContentPanel(type);
        GameObject goButton = this.RightTabBtns.transform.Find(type.ToString()).gameObject;
        if (goButton != null)
        {
            ProUIButton pro = goButton.transform.Find("InactiveBtn").GetComponent<ProUIButton>();
            if (pro != null && pro.onClickObj != null)
                pro.onClickObj(pro);
        }
    }

    public void GoToZoneMap()
    {
        SwitchTab(ePanelIndex.ZoneTab);
    }

    /// <summary>
    /// Values mirror ePanelIndex, with -1 for a name that matches neither.
    /// </summary>
    enum TabType
    {
        InvalidTab = -1,
        ZoneTab = 0,
        WorldTab = 1,
    }

    private TabType GetTabType(string tab_Name)
    {
        switch (tab_Name)
        {
            case "ZoneTab":
                return TabType.ZoneTab;
            case "WorldTab":
                return TabType.WorldTab;
        }
        return TabType.InvalidTab;
    }

    #endregion

    /// <summary>
    /// Clears the pending world transfer flag in MiniMapData when the response event fires.
    /// </summary>
    private void WorldTransferRespond()
    {
        GameManager.gameManager.PlayerDataPool.MiniMapData.m_isRequestWorldTrans = false;
    }

    /// <summary>
    /// Fills the three teammate markers from the message in order. A marker is hidden when the
    /// message has fewer entries, when the teammate is in a scene other than the running one, or
    /// when the entry is the main player. Otherwise it is placed on the map and shows the leader
    /// icon as the data says. Leaving the team hides them all.
    /// </summary>
    void UpdateTeamerPosits(GC_DispatchEventList.GC_SearchFriend_Ret.GC_RetTeamerPosits vMsg)
    {
        Obj_MainPlayer mp = ObjManager.GetInstance().MainPlayer;
        if (mp == null)
            return;
        if (mp.IsInTeam() == false)
        {
            HideAllTeamerPoints();
            return;
        }

        TeamerPoint point;
        GC_DispatchEventList.GC_SearchFriend_Ret.TeamerPosits data;
        for (int i = 0; i < m_arrTeamerPoint.Length; i++)
        {
            point = m_arrTeamerPoint[i];
            if (i >= vMsg.Data.Count)
            {
                point.HideAllIcon();
            }
            else
            {
                data = vMsg.Data[i];
                if (data.SceneId != GameManager.gameManager.RunningScene)
                {
                    point.HideAllIcon();
                }
                else
                {
                    if (data.UserGuid == mp.GUID)
                    {
                        point.HideAllIcon();
                    }
                    else
                    {
                        point.rootTransform.localPosition = WorldPositConvertToPanelLocalPosit(data.X, data.Z);
                        point.ShowIcon(data.IsLeader);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Event handler that redraws the shared path from MiniMapData.
    /// </summary>
    void UpdateDrawPath()
    {
        DrawPathPoint(m_miniMapData.m_currentPathVectorPoint);
    }

    public void MonsterTipsMaskOnClick()
    {
        CloseMonsterTipsPanel();
    }

    public void OnClickShowSceneMirror()
    {
        UIManager.ShowUI(EUIID.UI_SceneMirror);
        GameManager.gameManager.SoundManager.PlaySoundEffect((int)SD.eFmod_UI_confirm, 1.0f);
    }

    /// <summary>
    /// Registers the events that should reach only an open panel.
    /// </summary>
    void HandleOnEnable(string str)
    {
        //自己打开的UI，自己关闭的时候触发
        if (!IsEqualObjName(str))
            return;

        CEventManager.Instance.RegisterEvent(EEventType.WorldTransferRespond, WorldTransferRespond);
        CEventManager.Instance.RegisterEvent<bool>(EEventType.SetHeroArrowSign, SetHeroArrowSign);
        CEventManager.Instance.RegisterEvent<GC_DispatchEventList.GC_SearchFriend_Ret.GC_RetTeamerPosits>(EEventType.UpdateTeamerPosits, UpdateTeamerPosits);
        CEventManager.Instance.RegisterEvent(EEventType.HideAllTeamerPosits, HideAllTeamerPoints);
        CEventManager.Instance.RegisterEvent(EEventType.UpdateMinimapDrawPath, UpdateDrawPath);
        CEventManager.Instance.RegisterEvent(EEventType.OpenMiniMapEx, SwitchPageBtnOnClick);
    }

    void HandleOnDisable(string str)
    {
        //自己打开的UI，自己关闭的时候触发
        if (!IsEqualObjName(str))
            return;

        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.SetHeroArrowSign, SetHeroArrowSign);
        CEventManager.Instance.UnRegisterEvent<GC_DispatchEventList.GC_SearchFriend_Ret.GC_RetTeamerPosits>(EEventType.UpdateTeamerPosits, UpdateTeamerPosits);
        CEventManager.Instance.UnRegisterEvent(EEventType.HideAllTeamerPosits, HideAllTeamerPoints);
        CEventManager.Instance.UnRegisterEvent(EEventType.UpdateMinimapDrawPath, UpdateDrawPath);
        CEventManager.Instance.UnRegisterEvent(EEventType.OpenMiniMapEx, SwitchPageBtnOnClick);
        // Resets the chosen scene to -1 so the next Awake falls back to the running scene.
        GameManager.gameManager.PlayerDataPool.MiniMapData.SceneId = -1;
        EffectManager.Instance.RemoveByGroupName(EFFECT_NAME_TUTENG);
        // Nulling the list stops myUpdate, and the timer itself is removed by name below.
        if (m_monsterPointList != null)
            m_monsterPointList.Clear();
        m_monsterPointList = null;
        RemoveTimer("MiniMap_myUpdate");
    }

    /// <summary>
    /// Runs the disable cleanup for this panel, then drops the enable and disable listeners added
    /// in Awake and clears Instance.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.HandleEnable2, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.HandleDisable2, HandleOnDisable);
        Instance = null;
    }
}
