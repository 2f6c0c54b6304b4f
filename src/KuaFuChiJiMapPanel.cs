/*
 * Shows a minimap panel for one fixed scene. It loads that scene's map texture and table rows,
 * converts world X/Z positions into local positions on the texture, and places markers for NPCs,
 * monsters, transfers, teammates, path points and the current and next circle in separate
 * containers. Awake fills the UI references, reads the scene data, then calls HandleOnEnable,
 * which registers game events and runs InitUIData and InitSuoQuanPanel. Update moves the hero
 * arrow every frame and hides path points it has passed. Clicks on the map or on the go button
 * call PlayerMoveTo, which builds an auto-search path and draws it as point markers;
 * HandleOnDisable and Dispose remove the event registrations.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Text;
using Shark;
using System.Linq;
using Games.GlobeDefine;
using Games.LogicObj;
using DataCenter;
using Games.Item;

// 迷你地图Panel
public class KuaFuChiJiMapPanel : ComponentBase
{
    /// <summary>
    /// UI references. SetAttributes fills them from fixed indices of the prefab's attribute list,
    /// so they stay null until SetAttributes has run.
    /// </summary>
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
    private GameObject m_Quan_1;
    private GameObject m_Quan_2;

    /// <summary>
    /// The tab that is showing now. Update only moves the hero arrow while this is ZoneTab.
    /// </summary>
    private ePanelIndex m_eCurrentPanelIndex;
    /// <summary>
    /// Holds the zone and world content panels, in ePanelIndex order, so SetActiveContentPanel can
    /// index it by that enum.
    /// </summary>
    private GameObject[] m_arrPanels;
    /// <summary>
    /// The target type whose markers are drawn now. InitUIData resets it to ZIT_NONE so that its
    /// next SetZoneTargetType call is not skipped by the same-type check.
    /// </summary>
    private MiniMapData.eZoneTargetType m_eCurrentZoneTargetType;
    /// <summary>
    /// Set to true by InitUIData and to false by CloseBtnOnClick; IsOnShow exposes it.
    /// </summary>
    private bool m_bOnShow;
    /// <summary>
    /// The scene whose tables, texture and coordinates this panel uses. Awake sets it through
    /// InitSceneData.
    /// </summary>
    private int m_nSceneId;
    private UISprite m_mapBgLogicSprite;
    private Tab_SceneClass m_currentSceneClassData;
    /// <summary>
    /// World extents of the scene. WorldPositConvertToPanelLocalPosit divides by these, and
    /// LittleMapPanelOnClick multiplies by them.
    /// </summary>
    private float m_sceneLogicWidth;
    private float m_sceneLogicHeight;
    /// <summary>
    /// Half the width and height of the visible map background sprite, set at the end of
    /// SetContainerSize.
    /// </summary>
    private float m_fHalfMapBgLogicWidth;
    private float m_fHalfMapBgLogicHeight;
    /// <summary>
    /// Size of the background sprite and the map texture in screen pixels, computed by
    /// CalcMapBoardSize from the UIRoot scaling.
    /// </summary>
    private float m_fMapBgScreenPhysicWidth;
    private float m_fMapBgScreenPhysicHeight;
    private float m_fMapBgTxtureScreenPhysicWidth;
    private float m_fMapBgTxtureScreenPhysicHeight;
    /// <summary>
    /// Distance, in panel local units, between the hero arrow and a path point under which
    /// RemovePathPointByWalkPass treats the point as walked over.
    /// </summary>
    private const float EAT_POINT_RANGE = 15f;
    private MiniMapData m_miniMapData;
    private bool m_isInitSceneBtn;
    private bool m_isCanClick;
    /// <summary>
    /// Three teammate markers, found under the teammate container as TeamerPoint_0 to
    /// TeamerPoint_2. Slot i shows entry i of a position reply.
    /// </summary>
    private TeamerPoint[] m_arrTeamerPoint;
    private GameObject m_currentTargetTabBtn;
    private Vector2 m_mouseDownPos;
    /// <summary>
    /// Half of how much the map texture is larger than the visible background sprite on each axis.
    /// FocusOnHero moves the texture by this amount to show an edge region.
    /// </summary>
    private int DIFF_X_OF_ZOOM_PANEL;
    private int DIFF_Y_OF_ZOOM_PANEL;
    /// <summary>
    /// Running counter that gives every path point an integer name. RemovePathPointByWalkPass
    /// compares these names to find the points that come earlier on the path.
    /// </summary>
    private int m_pathPointIndex;
    /// <summary>
    /// The list entry selected now. GoToBtnOnClick moves to its table position, and
    /// TargetItemOnClick clears its Selected flag when another entry is chosen.
    /// </summary>
    private TargetItemData m_currentSelectTableItem;
    /// <summary>
    /// Monster marker that has its Point child switched on. It is switched off again when another
    /// monster entry is clicked.
    /// </summary>
    private GameObject m_currentMonsterPoint;
    private PlayerData m_playerData;
    private ScrollviewItemFit m_autoSelectItem;
    /// <summary>
    /// Monster markers created by the last DrawMonsterPoints call. myUpdate walks this list to add
    /// or remove their effects.
    /// </summary>
    private List<MonsterPoint> m_monsterPointList;
    private UITexture m_bg;
    private string m_strMapPlaceName;

    /// <summary>
    /// Tab_MiniMap rows whose Scene equals m_nSceneId, refilled by LoadSceneData. All marker
    /// drawing and target lists read from it.
    /// </summary>
    private List<Tab_MiniMap> m_lstMinimapData = new List<Tab_MiniMap>();


    // 路径点
    private float PATH_POINT_SPACE = 8f;

    /// <summary>
    /// PatchPoints drops its last filled-in point when that point would lie closer than this to the
    /// next real path point.
    /// </summary>
    private float MIN_DIST_BETWEEN_TOW_POINT = 3f;

    private float LAST_POINT_MOD_SCALE = 0.5f;
    /// <summary>
    /// Stop distance passed to path building when the target is an NPC, so the player stops short
    /// of it instead of on its spot.
    /// </summary>
    private float DISTANCE_TO_NPC = 1.8f;

    /// <summary>
    /// Name of the effect shown on markers with ShowType 2. The same string is the effect group
    /// that HandleOnDisable removes.
    /// </summary>
    private string EFFECT_NAME_TUTENG = "BG_UI_xiaoditu_tishi";

    /// <summary>
    /// Interval of the timer that asks the server for teammate positions.
    /// </summary>
    public static float REQUEST_TEAMER_POSIT_INTERVAL = 0.5f;

    /// <summary>
    /// Picks the label color that SetMonsterTipsLine gives a tips line. Level and Defence lines
    /// keep their color.
    /// </summary>
    private enum EInfoLineType
    {
        Level,      //等级
        Defence,    //防御
        BlueEquip,  //蓝装备
        PurPleEquip,//紫装备
        Exp,        //经验
    };

    /// <summary>
    /// What GetTabType returns for a tab object's name. InvalidTab is returned for any other name.
    /// </summary>
    private enum TabType
    {
        InvalidTab = -1,
        ZoneTab = 0,
        WorldTab = 1
    }


    /// <summary>
    /// Values index m_arrPanels: ZoneTab is 0 and WorldTab is 1.
    /// </summary>
    private enum ePanelIndex
    {
        ZoneTab = 0,
        WorldTab  
    }

    /// <summary>
    /// Matches Tab_MiniMap.Type. DrawNpcPoints keeps Type 0, DrawMonsterPoints keeps Type 1 and
    /// DrawTransferPoints keeps Type 2.
    /// </summary>
    public enum ePointType
    {
        PT_NPC = 0,
        PT_MONSTER,
        PT_TRANSFER,
    }

    /// <summary>
    /// Matches Tab_MiniMap.ShowType for monsters. 0 shows only the point, 1 shows the name label in
    /// place of the sprite, and 2 shows the effect in place of both.
    /// </summary>
    public enum eShowType
    {
        ST_POINT = 0,
        ST_NAME,
        ST_TUTENG_EFFECT,
    }


    /// <summary>
    /// Awake does nothing without a main player. m_monsterPointList then stays null, and myUpdate
    /// checks for that.
    /// </summary>
    public override void Awake()
    {
        // export: 切换到登陆界面脚本会被修改的很厉害, 会存在此处代码无法执行处理的问题
        if (null == Singleton<ObjManager>.GetInstance().MainPlayer)
        {
            return;
        }

        m_monsterPointList = new List<MonsterPoint>();
 
        // The panel always shows this scene id; every table lookup and coordinate conversion below
        // is based on it.
        int nSceneId = 600;

        // 初始化UI属性
        SetAttributes();

        // 初始化场景数据
        InitSceneData(nSceneId);

        // Registers the per-show events and runs InitUIData and InitSuoQuanPanel when the name
        // matches. InitUIData is then run a second time directly below.
        HandleOnEnable(rootObj.name);

        // 初始化
        InitUIData();
        // Registers myUpdate as a repeating timer with interval 1 under the name "myUpdate", which
        // HandleOnDisable removes by that name.
        CreateAndAddTimer(0, 1, -1, false, "myUpdate", myUpdate, null, null, null);
    }

    #region 界面层级

    /// <summary>
    /// Reads the UI references by position in the attribute list, so the indices must stay in step
    /// with the prefab. Indices 3, 6, 21, 39, 40, 43 and 44 are not read here.
    /// </summary>
    private void SetAttributes()
    {
        AttributeList attrList = GetAttrList();
        {
            m_btnClose = attrList.m_lstGameObj[0];
            m_plnZone = attrList.m_lstGameObj[1];
            m_plnWorld = attrList.m_lstGameObj[2];
            m_updateArrow = attrList.m_lstGameObj[4];
            m_downdateArrow = attrList.m_lstGameObj[5];
            m_prfbTargetItemObj = attrList.m_lstGameObj[7];
            m_heroArrow = attrList.m_lstGameObj[8];
            m_zoneMapBg = attrList.m_lstGameObj[9];
            m_prfbTruePathPoint = attrList.m_lstGameObj[10];
            m_prfbNpcPoint = attrList.m_lstGameObj[11];
            m_prfbChiefMonsterPoint = attrList.m_lstGameObj[12];
            m_prfbTransfer = attrList.m_lstGameObj[13];
            m_monsterPointContainer = attrList.m_lstGameObj[14];
            m_npcPointContainer = attrList.m_lstGameObj[15];
            m_teamerPointContainer = attrList.m_lstGameObj[16];
            m_transferPointContainer = attrList.m_lstGameObj[17];
            m_pathPointContainer = attrList.m_lstGameObj[18];
            m_locationSprite = attrList.m_lstGameObj[19];
            m_sceneBtnContainer = attrList.m_lstGameObj[20];
            m_targetTabBtnContainer = attrList.m_lstGameObj[22];
            RightTabBtns = attrList.m_lstGameObj[23];
            m_changeToWorldBtn = attrList.m_lstGameObj[24];
            m_returnToZoneBtn = attrList.m_lstGameObj[25];
            m_BtnGoSceneMirror = attrList.m_lstGameObj[26];
            m_monsterTipsPanel = attrList.m_lstGameObj[27];
            m_recommendLevelNameLabel = attrList.m_lstGameObj[28].GetComponent<UILabel>();
            m_recommendLevelValueLabel = attrList.m_lstGameObj[29].GetComponent<UILabel>();
            m_recommendDefenceNameLabel = attrList.m_lstGameObj[30].GetComponent<UILabel>();
            m_recommendDefenceValueLabel = attrList.m_lstGameObj[31].GetComponent<UILabel>();
            m_monsterInfoGrid = attrList.m_lstGameObj[32].GetComponent<UIGrid>();
            m_prfbInfoLine = attrList.m_lstGameObj[33];
            m_monsterTipsMainBg = attrList.m_lstGameObj[34].GetComponent<UISprite>();
            m_monsterTipsSubBg = attrList.m_lstGameObj[35].GetComponent<UISprite>();
            m_monsterTipsBoxCollider = attrList.m_lstGameObj[36].GetComponent<BoxCollider>();
            m_circle1 = attrList.m_lstGameObj[37];
            m_circle2 = attrList.m_lstGameObj[38];
            m_miniMapBgTexture = attrList.m_lstGameObj[41].GetComponent<UITexture>();
            m_nameAndCoordinate = attrList.m_lstGameObj[42].GetComponent<UILabel>();

            // Index 45 is a button that only closes the monster tips panel.
            attrList.m_lstGameObj[45].GetComponent<UIButton>().onClick.Add(new EventDelegate(MonsterTipsMaskOnClick));
            m_Quan_1 = attrList.m_lstGameObj[46];
            m_Quan_2 = attrList.m_lstGameObj[47];

            // The close button closes the whole panel through UIManager and does not call
            // CloseBtnOnClick.
            UIEventListener.Get(m_btnClose).onClick = OnClickCloseMap;
			// export: 添加 开启小地图事件监听
			CEventManager.Instance.RegisterEvent<string>(EEventType.MiniMap_OnEnable, HandleOnEnable);
			CEventManager.Instance.RegisterEvent<string>(EEventType.MiniMap_OnDisable, HandleOnDisable);
			
		}

    }

    #endregion

    /// <summary>
    /// Runs HandleOnDisable first so the per-show event handlers and the myUpdate timer go away,
    /// then drops the enable and disable listeners added in SetAttributes.
    /// </summary>
    public override void Dispose()
    {
		HandleOnDisable(rootObj.name);
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.MiniMap_OnEnable, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.MiniMap_OnDisable, HandleOnDisable);
    }

    /// <summary>
    /// Closes this panel through UIManager; the marker cleanup done in CloseBtnOnClick is not part
    /// of this path.
    /// </summary>
    public void OnClickCloseMap(GameObject m_Go)
    {
        UIManager.CloseUI(UIInfo.KuaFuChiJiMapPanel);
    }

    private Games.LogicObj.Obj_MainPlayer MainPlayer
    {
        get { return Singleton<ObjManager>.GetInstance().MainPlayer; }
    }

    /// <summary>
    /// Places the hero arrow, then picks one of three texture positions per axis. When the arrow is
    /// more than a quarter of the background sprite's size from the centre, the texture shifts by
    /// the zoom difference toward the other side. For example, with a sprite 400 wide the threshold
    /// is 100: an arrow at x = 150 sets the texture x to -DIFF_X_OF_ZOOM_PANEL, and an arrow at x =
    /// 50 keeps the current x.
    /// </summary>
    void FocusOnHero()
    {
        if (MainPlayer == null)
        {
            return;
        }
     

        m_heroArrow.transform.localPosition =  WorldPositConvertToPanelLocalPosit(MainPlayer.Position.x, MainPlayer.Position.z);

        float newBgX = m_miniMapBgTexture.transform.localPosition.x;
        float newBgY = m_miniMapBgTexture.transform.localPosition.y;

        float spaceRatio = 0.25f;

        if (m_heroArrow.transform.localPosition.x > (m_mapBgLogicSprite.width * spaceRatio))
        {
            newBgX = -DIFF_X_OF_ZOOM_PANEL;
        }
        if (m_heroArrow.transform.localPosition.x < -(m_mapBgLogicSprite.width * spaceRatio))
        {
            newBgX = DIFF_X_OF_ZOOM_PANEL;
        }

        if (m_heroArrow.transform.localPosition.y > (m_mapBgLogicSprite.height * spaceRatio))
        {
            newBgY = -DIFF_Y_OF_ZOOM_PANEL;
        }

        if (m_heroArrow.transform.localPosition.y < -(m_mapBgLogicSprite.height * spaceRatio))
        {
            newBgY = DIFF_Y_OF_ZOOM_PANEL;
        }

        m_miniMapBgTexture.transform.localPosition = new Vector3(newBgX, newBgY, 0);
    }

    /// <summary>
    /// The clicked button's GameObject name must parse as an integer value of eZoneTargetType;
    /// int.Parse throws on any other name.
    /// </summary>
    void RightBottomTabBtnOnClick(GameObject go)
    {
        CloseMonsterTipsPanel();
        SetZoneTargetType((MiniMapData.eZoneTargetType)int.Parse(go.name));
    }

  
    
    /// <summary>
    /// 小队成员，周期性请求其位置
    /// </summary>
    /// <param name="o"></param>
    private void CyclingRequestTeamerPosit(object o)
    {
        // Sends a position request only while the main player is in a team. The reply comes back
        // through the RetTeamerPosits event, which UpdateTeamerPosits handles.
        if (null == Singleton<ObjManager>.GetInstance().MainPlayer)
        {
            return;
        }
        if (Singleton<ObjManager>.GetInstance().MainPlayer.IsInTeam())
        {
            // 请求队员位置
            Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestTeamerPosits aPack = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestTeamerPosits();
            Shark.NetworkSystem.Instance.SendMessage(aPack);
        }
    }

    /// <summary>
    /// 设置 英雄小箭头的飞鞋标记
    /// </summary>
    private void SetHeroArrowSign(bool isFlying)
    {
        
    }

    /// <summary>
    /// True from InitUIData until CloseBtnOnClick.
    /// </summary>
    public bool IsOnShow
    {
        get
        {
            return m_bOnShow;
        }
    }

    // 初始化场景数据(需要设置为静态变量的或者是一个地图只做一次的数据---可进一步优化)
    public void InitSceneData(int nSceneId)
    {
        // Runs once from Awake before InitUIData. It fixes the scene, the path point spacing, the
        // title and the click handler, then sizes the containers. SetContainerSize must run before
        // CalcMapBoardSize and InitUIData, because those read m_mapBgLogicSprite.
        m_playerData = GameManager.gameManager.PlayerDataPool;
        m_isCanClick = true;
        m_isInitSceneBtn = false;
        m_miniMapData = GameManager.gameManager.PlayerDataPool.MiniMapData;
        
        // initialize m_arrPanels
        int nIndex = 0;
        // The order here must match ePanelIndex.
        m_arrPanels = new GameObject[2];
        m_arrPanels[nIndex++] = m_plnZone;
        m_arrPanels[nIndex++] = m_plnWorld;

        m_nSceneId = nSceneId;

        m_currentSceneClassData = DataInstance<Tab_SceneClass>.Instance.GetDataById(m_nSceneId);
        // Spacing grows with the scene width. For example, a width of 512 gives 512 / 256 * 5 = 10
        // world units between filled-in path points.
        PATH_POINT_SPACE = m_currentSceneClassData.SceneMapLogicWidth / 256f * 5f;

        m_strMapPlaceName = m_currentSceneClassData.Name;

        // Adds to the current position, so every call to InitSceneData moves the background by the
        // offset again.
        m_zoneMapBg.transform.localPosition += new Vector3(m_currentSceneClassData.MiniMapXOffset, m_currentSceneClassData.MiniMapYOffset);

        SetPanelTitle(m_strMapPlaceName);
        //这个监听器绑在了m_zoneMapBg上面，跟着地图整个背景走, 相机中心显示取的就是这个世界坐标对应的世界坐标
        UIEventListener.Get(m_zoneMapBg).onClick = (GameObject go) => { LittleMapPanelOnClick(go); };
        //根据给定场景的长和宽 设置各个容器的大小
        SetContainerSize();
    }

    // init UI
    // 该方法会被调用多次 
    private void InitUIData()
    {
        // Scenes of Type -1 get no minimap: the zone map panel is closed and nothing below runs.
        if (m_currentSceneClassData.Type == -1)
        {
            UIManager.CloseUI(UIInfo.ZoneMapPanel);
            return;
        }
        
        // The hero arrow only shows when the player is in the scene this panel draws, and Update
        // only moves it while it is active.
        m_heroArrow.SetActive(GameManager.gameManager.RunningScene == m_nSceneId);

        //如果当前怪物提示面板是显示状态,隐藏它
        if (m_monsterTipsPanel.activeSelf)
        {
            CloseMonsterTipsPanel();
        }

        if (m_heroArrow.activeSelf)
        {
             m_circle1.SetActive(true);
        }

        // Needs m_mapBgLogicSprite from SetContainerSize and returns early without it.
        CalcMapBoardSize();

        m_bOnShow = true;
        //设置小地图数据 && 加载背景大图
        SetMapData();

        // Resetting to ZIT_NONE makes sure the SetZoneTargetType call below redraws its markers,
        // even if monsters were selected before this reinitialisation.
        m_eCurrentZoneTargetType = MiniMapData.eZoneTargetType.ZIT_NONE;
        m_currentTargetTabBtn = null;
        //设置当前正确的Panel显示页
        SetActiveContentPanel(ePanelIndex.ZoneTab);
        //加载右侧怪物list数据 && 设置右侧【怪物 NPC 移民】TabBtn的某一按钮被按下去
        SetZoneTargetType(MiniMapData.eZoneTargetType.ZTT_MONSTER);

        // Half of how much the texture is larger than the visible sprite. The int cast applies to
        // the difference and the halving is integer division, so a texture 601 wide over a sprite
        // 400 wide gives 201 / 2 = 100.
        DIFF_X_OF_ZOOM_PANEL = (int)(m_miniMapBgTexture.width - m_mapBgLogicSprite.width) / 2;
        DIFF_Y_OF_ZOOM_PANEL = (int)(m_miniMapBgTexture.height - m_mapBgLogicSprite.height) / 2;

        SetHeroArrowSign(Singleton<ObjManager>.GetInstance().MainPlayer.IsFlying);

        // 有自动寻路 把MiniMapData中的路径类 给画出来
        if (GameManager.gameManager.AutoSearch.IsAutoSearching)
        {
            // Redraws a path that is still running, so the path shows again when the panel reopens
            // during auto search.
            DrawPathPoint(m_miniMapData.m_currentPathVectorPoint);
        }
        else
        {
            // 其它地方可能打开了自动寻路路径并没关闭
            m_miniMapData.m_currentPathVectorPoint.Clear();
        }

        // 实例化队员点位置组件
        m_arrTeamerPoint = new TeamerPoint[3];
        // Each slot needs a child named TeamerPoint_0 to TeamerPoint_2 under the teammate
        // container. Find returns null when one is missing, and .gameObject then throws.
        for (int i = 0; i < 3; i++)
        {
            m_arrTeamerPoint[i] = this.CheckAndAddComp<TeamerPoint>(m_teamerPointContainer.transform.Find("TeamerPoint_" + i).gameObject);
        }
        // All teammate markers start hidden until a position reply places them.
        HideAllTeamerPoints();
        // Asks the server for teammate positions every 0.5 s. The answer comes back through the
        // RetTeamerPosits event. This runs on every show, so the timer of an earlier run is
        // replaced rather than added a second time under the same name.
        RemoveTimer("CyclingRequestTeamerPosit");
        CreateAndAddTimer(0, REQUEST_TEAMER_POSIT_INTERVAL, -1, false, "CyclingRequestTeamerPosit", CyclingRequestTeamerPosit, null, null, null);
    }


    /// <summary>
    /// Shows the second circle object 0.4 seconds after the coroutine starts.
    /// </summary>
    IEnumerator DelayToShowNextCircle2()
    {
        yield return new WaitForSeconds(0.4f);
        m_circle2.SetActive(true);
    }

    // 获取小地图数据
    private void SetMapData()
    {
        // Loads the scene's table row again, stores its world size, and queues the background
        // texture load by its name under Texture/MiniMap/. The texture load is handed to the asset
        // loader, so it may complete after this method returns.
        m_currentSceneClassData = DataInstance<Tab_SceneClass>.Instance.GetDataById(m_nSceneId);
        m_sceneLogicWidth = m_currentSceneClassData.SceneMapLogicWidth;
        m_sceneLogicHeight = m_currentSceneClassData.SceneMapLogicWidth;
        GameManager.gameManager.ABManager.AddLoadTask(new TexutrueLoadTask().CreateOne("Texture/MiniMap/" + m_currentSceneClassData.SceneMapTexture, m_miniMapBgTexture));
        // LoadSceneData must fill m_lstMinimapData before DrawTransferPoints reads it.
        LoadSceneData();
        DrawTransferPoints();
    }

    // 加载小地图本场景数据到内存
    private void LoadSceneData()
    {
        // Cleared first so rows from an earlier call are not kept. The rows that follow come in
        // the table's enumeration order.
        m_lstMinimapData.Clear();

        foreach (var it in DataInstance<Tab_MiniMap>.Instance.GetData().Values)
        {
            if (it.Scene != m_nSceneId)
            {
                continue;
            }

            m_lstMinimapData.Add(it);
        }
    }


    /// <summary>
    /// 绘制Npc点
    /// </summary>
    private void DrawNpcPoints()
    {
        // Adds a marker for every NPC row (Type 0). It sits one depth above the path container so
        // path points do not cover it.
        foreach (var it in m_lstMinimapData)
        {
            if (it.Type != 0)
            {
                continue;
            }

            GameObject vGo = NGUITools.AddChild(m_npcPointContainer.gameObject, m_prfbNpcPoint);
            vGo.GetComponent<UIWidget>().depth = m_pathPointContainer.GetComponent<UIWidget>().depth + 1;
            vGo.transform.localPosition = WorldPositConvertToPanelLocalPosit(it.PosX, it.PosZ);
        }

    }


    /// <summary>
    /// Scales world X by texture width over scene width and world Z by texture height over scene
    /// height, then subtracts half the texture size so world (0, 0) lands on the texture's
    /// bottom-left corner. For example, with a 512 texture and a 256 scene, world (64, 128) gives
    /// 128 - 256 = -128 and 256 - 256 = 0. Every marker container is centred at local zero, so this
    /// result can be used in any of them.
    /// </summary>
    Vector3 WorldPositConvertToPanelLocalPosit(float worldX, float worldZ)
    {
        float targetPerecentX = m_miniMapBgTexture.width * worldX / m_sceneLogicWidth;
        float targetPerecentZ = m_miniMapBgTexture.height * worldZ / m_sceneLogicHeight;
        //可以写个函数专门从世界坐标转换成各个容器局部坐标
        return new Vector3(-m_miniMapBgTexture.width * 0.5f + targetPerecentX, -m_miniMapBgTexture.height * 0.5f + targetPerecentZ, 0);
    }


    /// <summary>
    /// 绘制传送门点
    /// </summary>
    private void DrawTransferPoints()
    {
        // Transfer rows (Type 2) get a marker with a Label child showing the row name. Both the
        // marker and the label use the path container's depth plus one.
        foreach (var it in m_lstMinimapData)
        {
            if (it.Type != 2)
            {
                continue;
            }

            GameObject vGo = NGUITools.AddChild(m_transferPointContainer.gameObject, m_prfbTransfer);

            UIWidget vWidget = vGo.GetComponent<UIWidget>();
            //容器的深度固定，容器内部子节点继承容器深度，容器的深度再由容器根据自己所处层级来定
            //不能直接设置地图上点的深度，只能先根据stack上下文计算出最终深度再反过来求局部深度
            vWidget.depth = m_pathPointContainer.GetComponent<UIWidget>().depth + 1;
            UILabel vLabel = vGo.transform.Find("Label").GetComponent<UILabel>();
            if (vLabel)
            {
                vLabel.depth = m_pathPointContainer.GetComponent<UIWidget>().depth + 1;
                vLabel.text = it.Name;
            }
            vGo.transform.localPosition = WorldPositConvertToPanelLocalPosit(it.PosX, it.PosZ);
        }
    }

    /// <summary>
    /// 绘制地图上的怪物点
    /// </summary>
    private void DrawMonsterPoints()
    {
        // All monster markers share one depth, one above the path container, and
        // m_monsterPointList is rebuilt to hold only this call's markers.
        GameObject vGo;
        int nNewDepth = m_pathPointContainer.GetComponent<UIWidget>().depth + 1;
        m_monsterPointList.Clear();
        MonsterPoint monsterPoint;
        foreach (var it in m_lstMinimapData)
        {
            if (it.Type != (int)ePointType.PT_MONSTER)
            {
                continue;
            }

            if ((int)ePointType.PT_MONSTER == it.Type)
            {
                // The marker is named after the table Id so FindMonsterPointById can find it by
                // name later.
                vGo = NGUITools.AddChild(m_monsterPointContainer.gameObject,m_prfbChiefMonsterPoint);
                vGo.name = it.Id.ToString();
                vGo.GetComponent<UIWidget>().depth = nNewDepth;
                monsterPoint = CheckAndAddComp<MonsterPoint>(vGo);
                monsterPoint.m_data = it;
                m_monsterPointList.Add(monsterPoint);
                // Quality picks the name color from MiniMapData.arrColor with an offset of one, so
                // Quality 1 uses arrColor[0].
                UIManager.SetLabelColor(monsterPoint.m_nameLabel, MiniMapData.arrColor[it.Quality - 1]);
                monsterPoint.m_redPointSprite.depth = nNewDepth + 1;
                monsterPoint.m_redPointSprite.gameObject.SetActive(false);
                // ShowType 0 shows only the point sprite. 1 clears the sprite and shows the row
                // name instead. Any other value clears both and shows the effect instead.
                if (it.ShowType == 0)
                {
                    monsterPoint.m_nameLabel.gameObject.SetActive(false);
                }
                else if (it.ShowType == 1)
                {
                    vGo.GetComponent<UISprite>().spriteName = "";
                    monsterPoint.m_nameLabel.gameObject.SetActive(true);
                    monsterPoint.m_nameLabel.depth = nNewDepth;
                    monsterPoint.m_nameLabel.text = it.Name;
                }
                else
                {
                    vGo.GetComponent<UISprite>().spriteName = "";
                    monsterPoint.m_nameLabel.gameObject.SetActive(false);
                    NGUITools.DestroyChildren(monsterPoint.m_effect.transform);
                    // The effect is only created while the server time is before the boss
                    // lifetime. myUpdate adds or removes it later as that changes.
                    if (ServerTimeHelper.CurServerTime < BossData.TuTengLifeTime)
                        EffectManager.Instance.CreateEffect("UIEffect/" + EFFECT_NAME_TUTENG, monsterPoint.m_effect, 0, EFFECT_NAME_TUTENG, -1, null);

                }
                vGo.transform.localPosition = WorldPositConvertToPanelLocalPosit(it.PosX, it.PosZ);
            }


        }

    }

    /// <summary>
    /// Driven by the timer created in Awake. For each effect-type monster marker it removes the
    /// effect once the server time is past the boss lifetime, and creates it again when the time is
    /// earlier and the holder has no child. When the two times are equal, neither branch changes
    /// anything.
    /// </summary>
    public void myUpdate(object o)
    {
        // monsterPointList 挂掉了? 赤鸡地图已关，但是locallvMinimapStatus却没有变化报错。
        if (m_monsterPointList == null)
        {
            return;
        }
        //迷你地图上的BOSS时间 需要实时更新
        foreach (var item in m_monsterPointList)
        {
            if (item.m_data == null)
            {
                continue;
            }
            if (item.m_data.ShowType != (int)eShowType.ST_TUTENG_EFFECT)
            {
                continue;
            }
            if (ServerTimeHelper.CurServerTime > BossData.TuTengLifeTime)
            {
                NGUITools.DestroyChildren(item.m_effect.transform);
            }
                
            else
            {
                if (item.m_effect.transform.childCount <= 0)
                {
                    EffectManager.Instance.CreateEffect("UIEffect/" + EFFECT_NAME_TUTENG, item.m_effect, 0, EFFECT_NAME_TUTENG, -1, null);
                }
                    
            }

        }
    }

    /// <summary>
    /// Each read fetches the world boss data from the player data pool, so the lifetime compared in
    /// myUpdate is the current one.
    /// </summary>
    private WorldBossData BossData
    {
        get
        {
            return GameManager.gameManager.PlayerDataPool.WorldBossData;
        }
    }
    //根据角色所在场景的长宽设置地图相关容器的长宽都一样
    private void SetContainerSize()
    {
        // Gives the monster, NPC, path and teammate containers the background sprite's size and
        // places them at local zero. That way a local position from
        // WorldPositConvertToPanelLocalPosit means the same point in each of them, and the click
        // collider covers the whole background.
        m_mapBgLogicSprite = m_zoneMapBg.GetComponent<UISprite>();

        BoxCollider boxCollider = m_zoneMapBg.GetComponent<BoxCollider>();
        boxCollider.size = new Vector3(m_mapBgLogicSprite.width, m_mapBgLogicSprite.height, 1);
        boxCollider.transform.localPosition = m_zoneMapBg.transform.localPosition;//之前boxCollider的位置跟MapBg的一样

        UISprite koKillInMapPoint = m_monsterPointContainer.GetComponent<UISprite>();
        koKillInMapPoint.width = m_mapBgLogicSprite.width;
        koKillInMapPoint.height = m_mapBgLogicSprite.height;
        koKillInMapPoint.transform.localPosition = Vector3.zero;//容器相对于zone位置都是一样的

        UISprite npcInMapPoint = m_npcPointContainer.GetComponent<UISprite>();
        npcInMapPoint.width = m_mapBgLogicSprite.width;
        npcInMapPoint.height = m_mapBgLogicSprite.height;
        npcInMapPoint.transform.localPosition = Vector3.zero;

        UISprite pathPointContainer = m_pathPointContainer.GetComponent<UISprite>();
        pathPointContainer.width = m_mapBgLogicSprite.width;
        pathPointContainer.height = m_mapBgLogicSprite.height;
        pathPointContainer.transform.localPosition = Vector3.zero;

        UISprite teamerPointContainer = m_teamerPointContainer.GetComponent<UISprite>();
        teamerPointContainer.width = m_mapBgLogicSprite.width;
        teamerPointContainer.height = m_mapBgLogicSprite.height;
        teamerPointContainer.transform.localPosition = Vector3.zero;

        // The widget width is an int, so the halving is integer division before the result becomes
        // a float: a width of 401 gives 200.
        m_fHalfMapBgLogicWidth = m_mapBgLogicSprite.width / 2;
        m_fHalfMapBgLogicHeight = m_mapBgLogicSprite.height / 2;
    }

    //清除容器中的地图标记点
    void ClearContainerPoints(GameObject container)
    {
        // Removes every marker under the container. Callers use this before redrawing so the
        // markers do not pile up.
        NGUITools.DestroyChildren(container.transform);
    }

    public void EmptyClick()
    {
        MessageTipManager.ShowTips(11207);
    }
    
    /// <summary>
    /// 世界地图上单击任意大地图点
    /// </summary>
    void LittleMapPanelOnClick(GameObject go)
    {
        //直接取得鼠标点击的位置，相对于小地图那个框来说 除以小地图框的宽得到的百分比
        Vector2 localPos = GetTouchPoint(m_miniMapBgTexture);

        // Reverses WorldPositConvertToPanelLocalPosit. With a 512 texture and a 256 scene, a click
        // at local (128, 256) gives world (64, 128). The clamp keeps clicks outside the texture
        // inside the scene bounds.
        var logicX = m_sceneLogicWidth * localPos.x / m_miniMapBgTexture.width;
        var logicY = m_sceneLogicHeight * localPos.y / m_miniMapBgTexture.height;
        logicX = Mathf.Clamp(logicX, 0, m_sceneLogicWidth);
        logicY = Mathf.Clamp(logicY, 0, m_sceneLogicHeight);

        // The clicked Y becomes world Z and the height is passed as 0. No target type and no NPC
        // id are set, so no selection callback is attached.
        PlayerMoveTo(logicX, 0, logicY, MiniMapData.eZoneTargetType.ZIT_NONE, -1);
    }


    //返回局部点击位置 相对于Left-Bottom的值  即归一到第一象限
    Vector2 GetTouchPoint(UIWidget vWidget)
    {
        // Maps the last raycast hit into the widget's local space, then adds half the widget size
        // so the bottom-left corner becomes (0, 0) and both values are positive inside the widget.
        Vector3 localPos = vWidget.transform.worldToLocalMatrix.MultiplyPoint(UICamera.lastHit.point);
        return new Vector2(localPos.x + vWidget.width / 2f, localPos.y + vWidget.height / 2f);
    }


    //拖拽开始
    public void OnDragStart()
    {
        
    }

    //拖拽中
    public void OnDragMove()
    {
        
    }

    //拖拽完成
    public void OnDragEnd()
    {
        
    }

    /// <summary>
    /// 单击小地图某个目标点 玩家直接飞到该目
    /// </summary>
    private void PlayerMoveTo(float targetX, float targetY, float targetZ, MiniMapData.eZoneTargetType targetType, int npcId)
    {
        // Stores the target type, stop distance and NPC id on the shared MiniMapData, where the
        // end-of-path callbacks read them.
        m_miniMapData.m_targetType = targetType;
        if (m_miniMapData.m_targetType == MiniMapData.eZoneTargetType.ZTT_NPC)
        {
            m_miniMapData.m_distOffset = DISTANCE_TO_NPC;
        }
        else
        {
            m_miniMapData.m_distOffset = 0;
        }
        m_miniMapData.m_selectedNpcId = npcId;
        AutoSearchPoint destination = new AutoSearchPoint(m_nSceneId, new Vector3(targetX, targetY, targetZ), -1);
        // Only NPC and monster targets get a callback for when the path ends; other targets get
        // none.
        AutoSearch.PathSearchDelegate del = null;
        if (m_miniMapData.m_targetType == MiniMapData.eZoneTargetType.ZTT_NPC)
        {
            del = new AutoSearch.PathSearchDelegate(m_miniMapData.AutoSelectNpcOnEnd);
        }
        else if (m_miniMapData.m_targetType == MiniMapData.eZoneTargetType.ZTT_MONSTER)
        {
            del = new AutoSearch.PathSearchDelegate(m_miniMapData.AutoSelectMonsterOnEnd);
        }

        // When a path is built, the list in m_currentPathVectorPoint is drawn. When it fails, any
        // path drawn earlier is removed, so the map never shows an old route.
        if (GameManager.gameManager.AutoSearch.BuildPath(destination, true, true, m_miniMapData.m_distOffset, del, new object[2]))
        {
            DrawPathPoint(m_miniMapData.m_currentPathVectorPoint);
        }
        else
        {
            ClearContainerPoints(m_pathPointContainer);
        }
    }

    public void AutoSelectTargetOnEnd(params object[] objects)
    {
        // Only acts for monster and NPC targets. It scans Tab_SceneNpc for the row whose Id equals
        // the stored NPC id and selects that row's DataID; with no match, nothing is selected.
        if (m_miniMapData.m_targetType == MiniMapData.eZoneTargetType.ZTT_MONSTER || m_miniMapData.m_targetType == MiniMapData.eZoneTargetType.ZTT_NPC)
        {
            foreach (var item in DataInstance<Tab_SceneNpc>.Instance.GetData().Values)
            {
                if (item.Id == m_miniMapData.m_selectedNpcId)
                {
                    Singleton<ObjManager>.GetInstance().MainPlayer.SelectNcp(item.DataID);
                    break;
                }
            }
        }
    }


    /// <summary>
    /// Adds one path marker facing along the path. The +90 is added to the angle to match the
    /// sprite's own orientation. The name holds the path index; the end marker gets 10000 plus the
    /// index, shows its EndSprite child and clears its arrow sprite. The 10000 offset keeps the end
    /// marker above every filled-in point when the single-point branch of DrawPathPoint creates it
    /// first, so walking over earlier points never hides it.
    /// </summary>
    GameObject MakePathPoint(Vector3 pos, float angle, bool isLast)
    {
        GameObject kPatchGObject = NGUITools.AddChild(m_pathPointContainer.gameObject, m_prfbTruePathPoint);
        kPatchGObject.GetComponent<UIWidget>().depth = m_pathPointContainer.GetComponent<UIWidget>().depth + 1;
        kPatchGObject.transform.localPosition = WorldPositConvertToPanelLocalPosit(pos.x, pos.z);
        kPatchGObject.transform.rotation = Quaternion.Euler(0, 0, angle + 90);
        if (isLast)
        {
            kPatchGObject.name = string.Concat(10000 + m_pathPointIndex);
            kPatchGObject.GetComponent<UISprite>().spriteName = "";
            kPatchGObject.transform.Find("EndSprite").gameObject.SetActive(true);
        }
        else
        {
            kPatchGObject.name = string.Concat(m_pathPointIndex);
        }

        m_pathPointIndex++;

        return kPatchGObject;
    }

    /// <summary>
    /// Takes MiniMapData from its Singleton instance, not from the player data pool, before drawing
    /// its current path.
    /// </summary>
    internal void DrawPathPoint()
    {
        m_miniMapData = Singleton<MiniMapData>.Instance;

        DrawPathPoint(m_miniMapData.m_currentPathVectorPoint);
    }

    /// <summary>
    /// 绘制到目的地的路径
    /// </summary>
    private void DrawPathPoint(List<Vector3> list)
    {
        // A null or empty list returns before the container is cleared, so any points drawn
        // earlier stay on screen.
        if (null == list || list.Count == 0)
        {
            return;
        }

        ClearContainerPoints(m_pathPointContainer);

        Vector3 kLastPoint = Vector3.zero;
        Vector3 kCurrentPoint = Vector3.zero;
        Vector3 kNextPoint = Vector3.zero;
        Vector3 kEndPoint = Vector3.zero;

        // Indices restart at 0 for every redraw, so names only compare within one drawn path.
        m_pathPointIndex = 0;

        // With several points, gaps to the player are filled first when the list is shorter than
        // m_intPathCount. Then each point is drawn facing the next one, with filled-in points up
        // to the next point, so names grow along the route.
        if (list.Count > 1)
        {
            //游戏中到下一点距离太远，需跳跃，补点
            if (list.Count < m_miniMapData.m_intPathCount)
            {
                //第一个点和主角进行补位
                PatchPoints(Singleton<ObjManager>.GetInstance().MainPlayer.ObjTransform.position, list[0], (list.Count == 1) ? true : false);
            }
            bool isLast;

            for (int i = 0; i < list.Count; i++)
            {
                kCurrentPoint = list[i];
                float x;
                float y;
                // Points before the last face the next point. The last point has no next one, so
                // it faces away from the previous point instead.
                if (i != (list.Count - 1))
                {
                    isLast = false;
                    kNextPoint = list[i + 1];
                    x = kNextPoint.x - kCurrentPoint.x;
                    y = kNextPoint.z - kCurrentPoint.z;
                }
                else
                {
                    //终点
                    isLast = true;
                    x = kCurrentPoint.x - kLastPoint.x;
                    y = kCurrentPoint.z - kLastPoint.z;
                }

                // Atan2 gives -180 to 180 degrees, and adding 360 before the modulo maps this to 0
                // to 360. For example, x = 0 and y = -1 gives -90, which becomes 270.
                float angle = (Mathf.Atan2(y, x) * Mathf.Rad2Deg + 360) % 360;
                MakePathPoint(kCurrentPoint, angle, isLast);

                if (i != (list.Count - 1))
                {
                    PatchPoints(kCurrentPoint, kNextPoint, ((i + 1) == (list.Count - 1)) ? true : false);
                }

                kLastPoint = kCurrentPoint;
            }
        }
        else
        {
            // A single point is the destination itself, so it faces away from the player, and the
            // gap from the player is filled afterwards.
            kNextPoint = list[0];
            float x = kNextPoint.x - MainPlayer.ObjTransform.position.x;
            float y = kNextPoint.z - MainPlayer.ObjTransform.position.z;
            float angle = (Mathf.Atan2(y, x) * Mathf.Rad2Deg + 360) % 360;
            MakePathPoint(kNextPoint, angle, true);

            //游戏中到下一点距离太远，需跳跃，补点
            PatchPoints(Singleton<ObjManager>.GetInstance().MainPlayer.ObjTransform.position, kNextPoint, true);
        }
    }

    /// <summary>
    /// 补点--根据当前点和下一个点计算位置
    /// </summary>
    /// <param name="currentPoint">当前点的位置</param>
    /// <param name="nextPoint">下一个点的位置</param>
    private void PatchPoints(Vector3 currentPoint, Vector3 nextPoint, bool isNextPointLastPoint)
    {
        Vector3 kPatchDir = Vector3.zero;
        // Counts points on the ground plane only, so a height difference does not add points.
        float fDistance = Shark.MyUtility.GetDistance2D(new Vector3(currentPoint.x, 0, currentPoint.z), new Vector3(nextPoint.x, 0, nextPoint.z));
        float fMod = (fDistance % PATH_POINT_SPACE);
        int nAddCount = 0;
        // Rounds distance over spacing to the nearest whole number. With spacing 10 and distance
        // 37, the remainder 7 is at least 5, so 3 + 1 = 4 points.
        if (fMod >= (PATH_POINT_SPACE * 0.5f))
        {
            nAddCount = 1;
        }
        int intCount = (int)(fDistance / PATH_POINT_SPACE) + nAddCount;
        kPatchDir = (nextPoint - currentPoint).normalized;
        Vector3 kTempPoint = Vector3.zero;
        Vector3 kPointer = currentPoint;
        float x = nextPoint.x - currentPoint.x;
        float y = nextPoint.z - currentPoint.z;
        float angle = (Mathf.Atan2(y, x) * Mathf.Rad2Deg + 360) % 360;
        // Loop positions before the last lie at spacing times i from the start, with i = 0 on the
        // start itself. The last loop position goes halfway between the previous filled-in point
        // and the next point. In the 37 example the points fall at 0, 10, 20 and 28.5; the last
        // one is 8.5 from the end, which is not under 3, so it is kept.
        for (int i = 0; i < intCount; i++)
        {
            // 自动寻路路径上的路径点
            if (i == intCount - 1)
            {
                kTempPoint = kPointer + kPatchDir * (Shark.MyUtility.GetDistance2D(kPointer, nextPoint) * 0.5f);
                // 补点和最终点太近则不补最后一个点
                if (Shark.MyUtility.GetDistance2D(kTempPoint, nextPoint) < MIN_DIST_BETWEEN_TOW_POINT)
                {
                    // Skips adding the point; this is the last loop pass anyway, so nothing else
                    // is affected.
                    continue;
                }
            }
            else
            {
                kTempPoint = currentPoint + kPatchDir * (PATH_POINT_SPACE * i);
            }
            // All filled-in points between two path points share one angle, the direction from the
            // start toward the end.
            MakePathPoint(kTempPoint,angle, false);
            kPointer = kTempPoint;
        }
    }
    
    /// <summary>
    /// ’前往‘按钮被点击时执行
    /// </summary>
    public void GoToBtnOnClick()
    {
        // Closes the tips panel before anything else, even when no entry is selected.
        GameManager.gameManager.SoundManager.PlaySoundEffect(22021, 1f);

        CloseMonsterTipsPanel();

        // With no entry selected, a tip is shown and no move is made.
        if (m_currentSelectTableItem == null)
        {
            MessageTipManager.ShowTips(11005);
            return;
        }
        // Moves to the selected row's table position. The entry's Type is used as the target type,
        // so NPC and monster entries get their end-of-path callbacks.
        PlayerMoveTo(m_currentSelectTableItem.m_miniMapData.PosX, m_currentSelectTableItem.m_miniMapData.PosY,
            m_currentSelectTableItem.m_miniMapData.PosZ, (MiniMapData.eZoneTargetType)m_currentSelectTableItem.Type,
            m_currentSelectTableItem.m_miniMapData.NpcID);
    }


    /// <summary>
    /// 设置怪物点 选中或者未选中
    /// </summary>
    /// <param name="vGo"> 怪物点 </param>
    /// <param name="bSelected"> 选中状态 </param>
    private void SetMonsterPointSelected(GameObject vGo, bool bSelected)
    {
        // Selection only switches the marker's Point child on or off.
        vGo.transform.Find("Point").gameObject.SetActive(bSelected);
    }

    /// <summary>
    /// 根据表格编号寻找地图上对应的怪物点 根据Id对应寻找,内部只算了一层find
    /// </summary>
    /// <param name="nId"></param>
    /// <returns></returns>
    private GameObject FindMonsterPointById(int nId)
    {
        // Checks only direct children of the monster container, by name against the table Id, and
        // returns the first match or null.
        int nChildCount = m_monsterPointContainer.transform.childCount;

        string vId = nId.ToString();
        for (int i = 0; i < nChildCount; ++i)
        {
            if (m_monsterPointContainer.transform.GetChild(i).gameObject.name == vId)
                return m_monsterPointContainer.transform.GetChild(i).gameObject;
        }
        return null;
    }

    public void TargetItemOnClick(GameObject targetItem)
    {
        // Moves the Selected flag from the previous entry to this one before the monster-specific
        // handling.
        TargetItemData targetData = targetItem.GetComponent<TargetItemData>();

        if (m_currentSelectTableItem != null)
        {
            m_currentSelectTableItem.Selected = false;
        }
        m_currentSelectTableItem = targetData;
        m_currentSelectTableItem.Selected = true;

        //点击了怪物条目 右下角的那个怪物的spriteName会被设置成地图上(点击条目)对应的那个怪物点 
        //需要取消右边怪物点的选中状态
        if (targetData.Type == (int)MiniMapData.eZoneTargetType.ZTT_MONSTER)
        {
            // Only one monster marker is highlighted at a time, so the previous one is switched
            // off first.
            if (m_currentMonsterPoint != null)
            {
                SetMonsterPointSelected(m_currentMonsterPoint, false);
            }
            //数据中的id对应的怪物点
            m_currentMonsterPoint = FindMonsterPointById(targetData.m_miniMapData.Id);
            SetMonsterPointSelected(m_currentMonsterPoint, true);

            // A row with OfflineRewardID -1, or an id with no Tab_OfflineReward row, has no tips
            // to show, so the panel is closed.
            if (m_currentSelectTableItem.m_miniMapData.OfflineRewardID == -1)
            {
                CloseMonsterTipsPanel();
                return;
            }

            Tab_OfflineReward vTabOffline = DataInstance<Tab_OfflineReward>.Instance.GetDataById(m_currentSelectTableItem.m_miniMapData.OfflineRewardID);

            if (vTabOffline == null)
            {
                CloseMonsterTipsPanel();
                return;
            }

            if (!m_monsterTipsPanel.activeSelf)
            {
                m_monsterTipsPanel.SetActive(true);
            }
            // SceneType 0 shows level and defence against the player's level and physical defence,
            // plus up to three info lines. Any other SceneType shows two attribute requirements
            // from RecAttrIdList and RecAttrValueList and no info lines.
            int nLineCount = 3;
            if (vTabOffline.SceneType == 0)
            {
                m_recommendLevelValueLabel.text = vTabOffline.RecMinLv.ToString();
                bool bEnough = m_playerData.MainPlayerBaseAttr.Level >= vTabOffline.RecMinLv;

                SetLabelColorByEnough(m_recommendLevelNameLabel, bEnough);
                SetLabelColorByEnough(m_recommendLevelValueLabel, bEnough);

                m_recommendDefenceValueLabel.text = vTabOffline.RecMinDef.ToString();
                bEnough = m_playerData.AttrData.PMDefence >= vTabOffline.RecMinDef;

                SetLabelColorByEnough(m_recommendDefenceNameLabel, bEnough);
                SetLabelColorByEnough(m_recommendDefenceValueLabel, bEnough);

                nLineCount = 3;
                bool bBlueEquip = false;
                if (vTabOffline.ViewDroplevelList[0] == -1 || vTabOffline.ViewDropNumList[0] == -1)
                {
                    --nLineCount;
                }
                if (vTabOffline.ViewDroplevelList[1] == -1 || vTabOffline.ViewDropNumList[1] == -1)
                {
                    --nLineCount;
                    bBlueEquip = true;
                }
                // Old lines are destroyed and new ones are named by index. SetMonsterTipsLine then
                // finds them with GetChild by index, so the line count above decides which indices
                // exist.
                NGUITools.DestroyChildren(m_monsterInfoGrid.transform);

                for (int i = 0; i < nLineCount; ++i)
                {
                    GameObject vGoLine = NGUITools.AddChild(m_monsterInfoGrid.gameObject, m_prfbInfoLine);
                    vGoLine.name = i.ToString();
                    vGoLine.SetActive(true);
                }
                m_monsterInfoGrid.Reposition();
                // The Exp line always uses the last index, after any equipment lines.
                SetMonsterTipsLine(EInfoLineType.Exp, nLineCount - 1, StrDictionary.GetClientDictionaryString("#{1667030}"), GetExpString(vTabOffline.StandardExp));
                if (nLineCount > 1 && nLineCount < 3)
                {
                    if (bBlueEquip)
                    {
                        SetMonsterTipsLine(EInfoLineType.BlueEquip, 0, GetDropEquipName(vTabOffline.ViewDroplevelList[0]), GetEquipUnitString(vTabOffline.ViewDropNumList[0]), vTabOffline.ViewDroplevelList[0]);

                    }
                    else
                    {
                        SetMonsterTipsLine(EInfoLineType.PurPleEquip, 0, GetDropEquipName(vTabOffline.ViewDroplevelList[1]), GetEquipUnitString(vTabOffline.ViewDropNumList[1]));
                    }
                }
                else if (nLineCount == 3)
                {
                    SetMonsterTipsLine(EInfoLineType.BlueEquip, 0, GetDropEquipName(vTabOffline.ViewDroplevelList[0]), GetEquipUnitString(vTabOffline.ViewDropNumList[0]), vTabOffline.ViewDroplevelList[0]);
                    SetMonsterTipsLine(EInfoLineType.PurPleEquip, 1, GetDropEquipName(vTabOffline.ViewDroplevelList[1]), GetEquipUnitString(vTabOffline.ViewDropNumList[1]));
                }
            }
            else
            {
                // Label text is built from two dictionary keys, the second made by wrapping the
                // attribute id in #{ }. The player's value comes from IsJieYuanPropertyEnough.
                m_recommendLevelValueLabel.text = vTabOffline.RecAttrValueList[0].ToString();
                m_recommendLevelNameLabel.text = StrDictionary.GetClientDictionaryString("#{11006}") + StrDictionary.GetClientDictionaryString("#{" + vTabOffline.RecAttrIdList[0] + "}") + "：";
                bool bEnough = IsJieYuanPropertyEnough(vTabOffline.RecAttrIdList[0], vTabOffline.RecAttrValueList[0]);

                SetLabelColorByEnough(m_recommendLevelNameLabel, bEnough);
                SetLabelColorByEnough(m_recommendLevelValueLabel, bEnough);

                m_recommendDefenceValueLabel.text = vTabOffline.RecAttrValueList[1].ToString();
                m_recommendDefenceNameLabel.text = StrDictionary.GetClientDictionaryString("#{11006}") + StrDictionary.GetClientDictionaryString("#{" + vTabOffline.RecAttrIdList[1] + "}") + "：";
                bEnough = IsJieYuanPropertyEnough(vTabOffline.RecAttrIdList[1], vTabOffline.RecAttrValueList[1]);

                SetLabelColorByEnough(m_recommendDefenceNameLabel, bEnough);
                SetLabelColorByEnough(m_recommendDefenceValueLabel, bEnough);

                // Zero lines picks the smallest background size in the switch below and hides the
                // sub background.
                nLineCount = 0;
            }

            // Each line count has a fixed pair of background heights. Any count other than 1, 2 or
            // 3 also hides the sub background.
            switch (nLineCount)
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
                default:
                    m_monsterTipsMainBg.height = 61;
                    m_monsterTipsSubBg.height = 0;
                    m_monsterTipsSubBg.gameObject.SetActive(false);
                    break;
            }

            // 相对于窗体坐标系中的位置
            Vector3 position = UIRoot.list[0].transform.InverseTransformPoint(m_currentMonsterPoint.transform.position);
            float x = m_monsterTipsMainBg.width * 0.5f;
            float y = 0;
            // Markers left of x = -150 put the tips on their right: x becomes -(width / 2) - 50.
            // Other markers put the tips on their left: x becomes width / 2 - 20. With a width of
            // 200, a marker at -200 puts the tips at -50, and a marker at 0 puts them at -80.
            if (position.x < -150)
            {
                x *= -1;
                x += -50;
            }
            else
            {
                x -= 20;
            }
            // Markers below y = -50 raise the tips by half the height less 40; others lower them
            // by half the height. For example, with a height of 138, a marker at -100 gives -100 +
            // 29 = -71.
            if (position.y < -50)
            {
                y = -(m_monsterTipsMainBg.height * 0.5f) + 40;
            }
            else
            {
                y = m_monsterTipsMainBg.height * 0.5f;
            }
            m_monsterTipsMainBg.transform.localPosition = new Vector3(position.x - x, position.y - y);
        }
    }

    /// <summary>
    /// Reads the player data pool on each access.
    /// </summary>
    PlayerData PlayerData { get { return GameManager.gameManager.PlayerDataPool; } }

    /// <summary>
    /// Covers six attack and defence property types and compares the player's current value with
    /// the requirement, where equal counts as enough. Any other id returns false.
    /// </summary>
    bool IsJieYuanPropertyEnough(int nId, int nRequireValue)
    {
        switch ((EPropertyType)nId)
        {
            case EPropertyType.ePT_XuanMingAttack:
                {
                    return PlayerData.AttrData.XuanMingAttack >= nRequireValue;
                }
            case EPropertyType.ePT_XuanMingDefence:
                {
                    return PlayerData.AttrData.XuanMingDefence >= nRequireValue;
                }
            case EPropertyType.ePT_ChunYangAttack:
                {
                    return PlayerData.AttrData.ChunYangAttack >= nRequireValue;
                }
            case EPropertyType.ePT_ChunYangDefence:
                {
                    return PlayerData.AttrData.ChunYangDefence >= nRequireValue;
                }
            case EPropertyType.ePT_WuJiAttack:
                {
                    return PlayerData.AttrData.WuJiAttack >= nRequireValue;
                }
            case EPropertyType.ePT_WuJiDefence:
                {
                    return PlayerData.AttrData.WuJiDefence >= nRequireValue;
                }
        }

        return false;
    }

    /// <summary>
    /// 以枚举,解耦具体项 
    /// </summary>
    private void SetMonsterTipsLine(EInfoLineType nType, int nChildIndex, string sName, string sValue, int nQuality = -1)
    {
        // The line at nChildIndex must already exist in the grid and have NameLabel and ValueLabel
        // children.
        UILabel nameLabel = m_monsterInfoGrid.transform.GetChild(nChildIndex).Find("NameLabel").GetComponent<UILabel>();
        UILabel valueLabel = m_monsterInfoGrid.transform.GetChild(nChildIndex).Find("ValueLabel").GetComponent<UILabel>();
        nameLabel.text = sName;
        valueLabel.text = sValue;
        switch (nType)
        {
            case EInfoLineType.BlueEquip:
                {
                    // The hundreds digit of the quality picks the color. 150 gives 1 and
                    // arrColor[0]; 250, or the default -1 (which divides to 0), gives arrColor[2].
                    if (nQuality / 100 == 1)
                        UIManager.SetLabelColor(nameLabel, MiniMapData.arrColor[0]);
                    else
                        UIManager.SetLabelColor(nameLabel, MiniMapData.arrColor[2]);
                    break;
                }
            case EInfoLineType.PurPleEquip:
                {
                    UIManager.SetLabelColor(nameLabel, MiniMapData.arrColor[3]);
                    break;
                }
            case EInfoLineType.Exp:
                {
                    UIManager.SetLabelColor(nameLabel, MiniMapData.arrColor[1]);
                    break;
                }
        }
    }

    /// <summary>
    /// The count followed by a unit word from the client dictionary; for example, 3 becomes "3"
    /// plus that word.
    /// </summary>
    string GetEquipUnitString(int nCount)
    {
        StringBuilder builder = new StringBuilder();
        builder.Append(nCount).Append(StrDictionary.GetClientDictionaryString("#{1667031}"));
        return builder.ToString();
    }

    /// <summary>
    /// The id is offset by 29000 into a dictionary key, so id 5 looks up #{29005}. A full-width
    /// colon is then added to the looked-up text.
    /// </summary>
    string GetDropEquipName(int nStrId)
    {
        StringBuilder builder = new StringBuilder();
        int strBeginId = 29000;
        builder.Append("#{").Append(strBeginId + nStrId).Append("}");
        string result = StrDictionary.GetClientDictionaryString(builder.ToString());
        builder.Remove(0, builder.Length);
        builder.Append(result).Append("：");
        return builder.ToString();
    }

    //返回经验数值如  200万经验
    string GetExpString(long nExp)
    {
        // Formats the amount with the shared HP-number formatter, then adds a suffix from the
        // client dictionary.
        StringBuilder builder = new StringBuilder();
        builder.Remove(0, builder.Length);
        builder.Append(ixlavo.hotfix.Utils.GetHpString(nExp, false));
        builder.Append(StrDictionary.GetClientDictionaryString("#{1667032}"));
        return builder.ToString();
    }


    /// <summary>
    /// A null label is ignored. Otherwise one of two dictionary color strings is chosen by nEnough
    /// and turned into a color by UIManager.
    /// </summary>
    public static void SetLabelColorByEnough(UILabel label, bool nEnough)
    {
        if (label == null)
        {
            return;
        }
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

    /// <summary>
    /// Only hides the tips panel; the highlighted monster marker stays on.
    /// </summary>
    private void CloseMonsterTipsPanel()
    {
        m_monsterTipsPanel.SetActive(false);
    }

    /// <summary>
    /// 吃点
    /// </summary>
    private void RemovePathPointByWalkPass()
    {
        // Hides path points the hero arrow has reached, together with every point whose name index
        // is lower. Points are hidden, not destroyed, so a redraw or a container clear removes
        // them later.
        if (null == m_pathPointContainer)
        {
            return;
        }

        ArrayList arr = new ArrayList();
        int nPatchIndex;

        // 英雄当前自动寻路 填入路径点集arr 
        for (int i = 0; i < m_pathPointContainer.transform.childCount; ++i)
        {
            GameObject kPatchGObject = m_pathPointContainer.transform.GetChild(i).gameObject;
            arr.Add(kPatchGObject);
        }

        // Each pass scans the remaining points. When hiding a near point also removes earlier
        // points, the positions in the list have shifted, so the scan starts over. For example,
        // with points 0 to 5 and the arrow near 3, point 3 is hidden, then 0 to 2, then the scan
        // restarts over 4 and 5.
        bool bRestart = true;
        while (bRestart)
        {
            bRestart = false;
            // 逐点进行判断 当前点和英雄的距离小于一定长度 则视为英雄经过该点 将改路径点从路径点集arr中移除
            for (int i = 0; i < arr.Count; ++i)
            {
                GameObject kPatchGObject = arr[i] as GameObject;
                if (Vector3.Distance(m_heroArrow.transform.localPosition, kPatchGObject.transform.localPosition) < EAT_POINT_RANGE)
                {
                    // Names are the integers set by MakePathPoint, so int.Parse here depends on
                    // that naming.
                    nPatchIndex = int.Parse(kPatchGObject.name);
                    kPatchGObject.SetActive(false);
                    arr.RemoveAt(i);
                    
                    if (RemovePassOverPoint(arr, nPatchIndex))
                    {
                        bRestart = true;
                        break;
                    }

                    // Steps back one position because RemoveAt moved the next point into this
                    // slot.
                    --i;
                }
            }
        }
        arr.Clear();
        arr = null;
    }

    /// <summary>
    /// 把小于当前路径点的点都删掉
    /// </summary>
    private bool RemovePassOverPoint(ArrayList arr, int currentIndex)
    {
        // Returns whether anything was removed, which tells the caller to restart its scan.
        if (null == arr || arr.Count == 0)
        {
            return false;
        }

        GameObject kPatchGObject;
        bool isRemove = false;
        for (int i = 0; i < arr.Count; ++i)
        {
            kPatchGObject = arr[i] as GameObject;
            // Path order is read from the name, not from the position in the list.
            if (int.Parse(kPatchGObject.name) < currentIndex)
            {
                isRemove = true;
                kPatchGObject.SetActive(false);
                arr.RemoveAt(i);
                --i;
            }
        }
        return isRemove;
    }
    
    /// <summary>
    /// 求方向角（单位：弧度）
    /// </summary>
    /// <param name="vect">目标方向的方向向量</param>
    /// <returns></returns>
    public static float GetDirFromVector(Vector3 vect)
    {
        // Heading in radians, measured from +Z toward +X, because x is the first argument. For
        // example, (1, 0, 0) gives π/2.
        return (Mathf.Atan2(vect.x, vect.z));
    }

    /// <summary>
    /// Zone Map <-> World Map 按钮被点击时 Tab页切换
    /// </summary>
    public void SwitchPageBtnOnClick()
    {
        // Toggles between the two content panels. The HidePageBtn event also calls this.
        if (m_eCurrentPanelIndex == ePanelIndex.ZoneTab)
        {
            SetActiveContentPanel(ePanelIndex.WorldTab);
        }
        else 
        {
            SetActiveContentPanel(ePanelIndex.ZoneTab);
        }
    }

    /// <summary>
    /// Core Tab页切换
    /// </summary>
    private void SetActiveContentPanel(ePanelIndex panelIndex)
    {
        // Every panel is hidden before the chosen one is shown, so exactly one of the two ends up
        // active.
        m_eCurrentPanelIndex = panelIndex;

        //将各个Tab 的MainPanel都设置为未激活，后面激活需要的Tab页
        for (ePanelIndex kTemp = ePanelIndex.ZoneTab; kTemp <= ePanelIndex.WorldTab; ++kTemp)
        {
            m_arrPanels[(int)kTemp].SetActive(false);
        }

        m_arrPanels[(int)panelIndex].SetActive(true);
    }

    //获得节日广播的scene及boss数
    public int GetFestivalBoss(int  sceneId)
    {
        // Returns the count of the first entry with bosses for the scene. A null list, or no
        // matching entry with a count above 0, gives -1.
        List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDSceneBossInfo> sceneBoss = GameManager.gameManager.PlayerDataPool. GetSceneBoss();
        if (sceneBoss!=null)
        {
            for (int i = 0; i < sceneBoss.Count; i++)
            {
                if (sceneBoss[i].BossNum > 0 && sceneBoss[i].SceneId == sceneId)
                {
                    return sceneBoss[i].BossNum;
                }
            }
        }
        return -1;
    }

    //初始化场景按钮
    void InitSceneBtns(bool isInit)
    {
    }


    IEnumerator RestoreClickState()
    {
        // Lifts the click lock that SceneEnterBtnOnClick sets, two seconds later.
        yield return new WaitForSeconds(2);
        m_isCanClick = true;
    }


    /// <summary>
    /// 场景传送按钮
    /// </summary>
    void SceneEnterBtnOnClick(GameObject go)
    {
        // The lock is set before the null checks, so even a click without a SceneEnterBtn blocks
        // further clicks for two seconds.
        if (!m_isCanClick)
        {
            return;
        }
        m_isCanClick = false;
        StartCoroutineManager.inst.ProcessFun(RestoreClickState());

        if (null == go)
        {
            return;
        }
        SceneEnterBtn scripts = go.GetComponent<SceneEnterBtn>();
        if (null == scripts)
        {
            return;
        }

        // 符合条件
        if (GameManager.gameManager.PlayerDataPool.MiniMapData.CheckChangeSceneCondition(scripts.m_sc, true))
        {
            // The scene change is only sent when MiniMapData's condition check for the button's
            // scene row passes.
            ChangeScene(scripts.m_sc);
        }

    }

    /// <summary>
    /// change scenes according to specified scene id
    /// </summary>
    /// <param name="vSceneId"> scene id </param>
    private void ChangeScene(Tab_SceneClass sc)
    {
        // Closes the zone map panel, then hands a world transfer request for the row's SceneID to
        // the main player.
        UIManager.CloseUI(UIInfo.ZoneMapPanel);

        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_WorldTrans aWorldTrans = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_WorldTrans();
        aWorldTrans.SceneId = sc.SceneID;

        // 发送传送请求
        Singleton<ObjManager>.Instance.MainPlayer.ChangeScene(aWorldTrans);
    }


    /// <summary>
    /// zone tab btn被点击
    /// </summary>
    public void ZoneBtnOnClick()
    {
        // Shows the zone panel no matter which one is showing now.
        SetActiveContentPanel(ePanelIndex.ZoneTab);
    }

    /// <summary>
    /// country tab btn 被点击
    /// </summary>
    public void CountryBtnOnClick()
    {
    }

    /// <summary>
    /// world tab btn 被点击
    /// </summary>
    public void WorldBtnOnClick()
    {
        // Shows the world panel no matter which one is showing now.
        SetActiveContentPanel(ePanelIndex.WorldTab);
    }
    

    /// <summary>
    /// according to specified type to find data of list
    /// </summary>
    /// <param name="type"> type to find </param>
    private List<Tab_MiniMap> GetTargetListByType(MiniMapData.eZoneTargetType type)
    {
        // Keeps the rows of the given type in their table order. Monsters with ShowType 2 are left
        // out, so effect-only monsters get no list entry.
        List<Tab_MiniMap> list = new List<Tab_MiniMap>();
        foreach (var item in m_lstMinimapData)
        {
            if (item.Type == (int)type) 
            {
                if (type == MiniMapData.eZoneTargetType.ZTT_MONSTER)
                {
                    //ShowType 为 2 的怪物不加入列表
                    if (item.ShowType != 2)
                    {
                        list.Add(item);
                    }
                }
                else
                {
                    list.Add(item);
                }

            }
        }
        return list;
    }

    // set target type
    private void SetZoneTargetType(MiniMapData.eZoneTargetType type)
    {
        /// type和上一个type是同一个,不再请求列表，直接return, 否则会造成切换目标类型的时候左边列表出错
        if (type == m_eCurrentZoneTargetType)
        {
            // Choosing the current type again does nothing, so its markers and list stay as they
            // are.
            return;
        }

        // Both the NPC and monster markers are removed before the markers for the new type are
        // drawn.
        ClearContainerPoints(m_npcPointContainer);
        ClearContainerPoints(m_monsterPointContainer);

        List<Tab_MiniMap> list = GetTargetListByType(type);
        if (list.Count > 0)
        {
            //(right bottom)按照类型拉取精英怪物的数据
            DrawMonsterPoints();
        }
        else
        {
            switch (type)
            {
                case MiniMapData.eZoneTargetType.ZTT_NPC:
                    DrawNpcPoints();
                    break;
            }
        }
        MiniMapData.GetPerfectGuaJiOffLineId();
        m_autoSelectItem = null;


        GameObject selectedTargetGo = null;

        // The type is recorded only after drawing, so a failure above leaves the old type in place
        // and the same type can be tried again.
        m_eCurrentZoneTargetType = type;
        StartCoroutineManager.inst.ProcessFun(DelayToSelect(selectedTargetGo));
    }

    IEnumerator DelayToSelect(GameObject vGo)
    {
        // Selection waits for the coroutine to resume first. A null object skips it; otherwise the
        // item is clicked and the list is centred when its index is 5 or more.
        yield return 5;
        if (vGo != null)
        {
            TargetItemOnClick(vGo);
            if ((m_autoSelectItem != null) && (m_currentSelectTableItem != null) && (m_currentSelectTableItem.Index >= 5))
            {
                m_autoSelectItem.MoveToCenter(-80);
            }
        }
    }

    /// <summary>
    /// npc button被点击时切换到对应目标类型
    /// </summary>
    public void NpcBtnOnClick()
    {
        SetZoneTargetType(MiniMapData.eZoneTargetType.ZTT_NPC);
    }

    /// <summary>
    /// monster button 被点击时切换到对应目标类型
    /// </summary>
    public void MonsterBtnOnClick()
    {
        SetZoneTargetType(MiniMapData.eZoneTargetType.ZTT_MONSTER);
    }

    /// <summary>
    /// transfer button 被点击时切换到对应目标类型
    /// </summary>
    public void TransferBtnOnClick()
    {
        SetZoneTargetType(MiniMapData.eZoneTargetType.ZTT_TRANSFER);
    }

    /// <summary>
    /// 关闭小地图
    /// </summary>
    public void CloseBtnOnClick()
    {
        // Clears the shown flag, effects, markers and teammate icons before closing, so the next
        // show draws everything again from empty containers.
        m_bOnShow = false;
        EffectManager.Instance.RemoveByGroupName("HeroArrowEffect");
        EffectManager.Instance.RemoveByGroupName("TargetPointEffect");

        ClearContainerPoints(m_pathPointContainer);

        //在关闭地图的时候把组队的黄点都隐藏
        HideAllTeamerPoints();

        ClearContainerPoints(m_transferPointContainer);
        ClearContainerPoints(m_monsterPointContainer);
        ClearContainerPoints(m_npcPointContainer);
        UIManager.CloseUI(UIInfo.ZoneMapPanel);
        GameManager.gameManager.SoundManager.PlaySoundEffect(22002, 1f);
    }


    /// <summary>
    /// 隐藏所有 队员点
    /// </summary>
    private void HideAllTeamerPoints()
    {
        // Needs m_arrTeamerPoint from InitUIData; before it has run the array is null.
        for (int i = 0; i < m_arrTeamerPoint.Length; ++i)
        {
            m_arrTeamerPoint[i].HideAllIcon();
        }
    }
    
    /// <summary>
    /// 计算地图板大小
    /// </summary>
    private void CalcMapBoardSize()
    {
        // Needs the background sprite from SetContainerSize.
        if (m_mapBgLogicSprite == null)
        {
            return;
        }

        var uiRoot = NGUITools.FindInParents<UIRoot>(UICamera.mainCamera.gameObject);

        float logicWidth = 0;
        float screenWidth = 0;
        // With both fit flags set, the wider design aspect (above 1.5) scales by width and any
        // other scales by height. For example, a 1280x720 design has an aspect of 1.78, so it uses
        // 1280 against Screen.width. With only one flag set, that flag's axis is used.
        if (uiRoot.fitWidth && uiRoot.fitHeight)
        {
            if (uiRoot.manualWidth / (float)uiRoot.manualHeight > 1.5f)
            {
                logicWidth = uiRoot.manualWidth;
                screenWidth = Screen.width;
            }
            else
            {
                logicWidth = uiRoot.manualHeight;
                screenWidth = Screen.height;
            }
        }
        else
        {
            if (uiRoot.fitWidth)
            {
                logicWidth = uiRoot.manualWidth;
                screenWidth = Screen.width;
            }

            if (uiRoot.fitHeight)
            {
                logicWidth = uiRoot.manualHeight;
                screenWidth = Screen.height;
            }
        }


        // One ratio serves both axes. With a sprite 400 wide, a screen 1920 wide and a logic width
        // of 1280, the sprite spans 400 * 1920 / 1280 = 600 pixels.
        m_fMapBgScreenPhysicWidth = m_mapBgLogicSprite.width * screenWidth / logicWidth;
        m_fMapBgScreenPhysicHeight = m_mapBgLogicSprite.height * screenWidth / logicWidth;

        m_fMapBgTxtureScreenPhysicWidth = m_miniMapBgTexture.width * screenWidth / logicWidth;
        m_fMapBgTxtureScreenPhysicHeight = m_miniMapBgTexture.height * screenWidth / logicWidth;
    }

    /// <summary>
    /// 设置面板标题
    /// </summary>
    private void SetPanelTitle(string title)
    {
        m_nameAndCoordinate.text = title;
    }

    public override void Update()
    {
        // Runs every frame, but only the zone tab with an active hero arrow does any work.
        Obj_MainPlayer mainPlayer = Singleton<ObjManager>.GetInstance().MainPlayer;
        if (mainPlayer == null)
        {
            return;
        }
        switch (m_eCurrentPanelIndex)
        {
            case ePanelIndex.ZoneTab:

                if (m_heroArrow != null && m_heroArrow.activeSelf)
                {
                    // The arrow is placed before the walked-over check, so path points are hidden
                    // against this frame's position.
                    m_heroArrow.transform.localPosition = WorldPositConvertToPanelLocalPosit(mainPlayer.Position.x, mainPlayer.Position.z);

                    RemovePathPointByWalkPass();

                    //计算主角在场景中的朝向角度
                    float angle = mainPlayer.rootTransform.rotation.eulerAngles.y;
                    //自动寻路 这个箭头的朝向角度
                    m_heroArrow.transform.rotation = Quaternion.Euler(0, 0, -angle);
                }
                break;
                
        }
    }

    /// <summary>
    /// 切换到界面 ZoneMap
    /// </summary>
    public void SwitchZoneTab()
    {
    }

    /// <summary>
    /// 切换到界面 WorldMap
    /// </summary>
    public void SwitchWorldTab()
    {
        // Goes on only when the active right tab is named ZoneTab or WorldTab. It then shows the
        // world panel whichever of the two it was.
        var tabName = RightTabAttributePage.curActivePage.gameObject.name;
        if (GetTabType(tabName) == TabType.InvalidTab)
        {
            Debug.LogError("MiniMapPanel : SwitchWorldTab () is error TabType .");
            return;
        }
        SetActiveContentPanel(ePanelIndex.WorldTab);
    }

   
    /// <summary>
    /// Shows the given content panel.
    /// </summary>
    private void SwitchTab(ePanelIndex type)
    {
        SetActiveContentPanel(type);
    }

    public void GoToZoneMap()
    {
        SwitchTab(ePanelIndex.ZoneTab);
    }

    /// <summary>
    /// Maps a tab object name to TabType by exact string match.
    /// </summary>
    private TabType GetTabType(string tab_Name)
    {
        switch (tab_Name)
        {
            case "ZoneTab":
                return TabType.ZoneTab;
            case "WorldTab":
                return TabType.WorldTab;
            default:
                return TabType.InvalidTab;
        }
    }

    /// <summary>
    /// 收到世界地图传送成功响应后解锁标志位
    /// </summary>
    private void WorldTransferRespond()
    {
        // Handled on the TransNPCSugessRet event; clears the flag that marks a world transfer
        // request as pending.
        GameManager.gameManager.PlayerDataPool.MiniMapData.m_isRequestWorldTrans = false;
    }
   
    /// <summary>
    /// 刷新队友位置
    /// </summary>
    /// <param name="posit"></param>
    private void UpdateTeamerPosits(Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_RetTeamerPosits vMsg)
    {
        // Without a team, every teammate marker is hidden and the reply is ignored.
        Obj_MainPlayer kMainPlayer = Singleton<ObjManager>.GetInstance().MainPlayer;
        if (kMainPlayer == null)
        {
            return;
        }

        // 根据判读小队成员位置点是否显示
        if (!kMainPlayer.IsInTeam())
        {
            HideAllTeamerPoints();
            return;
        }


        // convert point from real world to the point of minimap
        TeamerPoint kTeamerPoint;
        // Slot i shows entry i of the reply, so entries beyond the third are ignored and slots
        // with no entry are hidden. An entry in another scene, or for the main player, hides its
        // slot, but that entry still uses it up.
        for (int i = 0; i < m_arrTeamerPoint.Length; ++i)
        {
            kTeamerPoint = m_arrTeamerPoint[i];

            // according to data of teamer show or hide corres. teamer points
            if (i < vMsg.Data.Count)
            {
                var kTeamerPosit = vMsg.Data[i];
                
                // 队员所处场景与自己所处场景不一样
                if (kTeamerPosit.SceneId != GameManager.gameManager.RunningScene)
                {
                    kTeamerPoint.HideAllIcon();
                    continue;
                }

                
                // 跳过自己
                if(kTeamerPosit.UserGuid == kMainPlayer.GUID)
                {
                    kTeamerPoint.HideAllIcon();
                    continue;
                }

                // The marker is placed with the same world-to-panel conversion as every other
                // marker; the leader flag picks its icon.
                kTeamerPoint.rootTransform.localPosition = WorldPositConvertToPanelLocalPosit(kTeamerPosit.X, kTeamerPosit.Z);
                kTeamerPoint.ShowIcon(kTeamerPosit.IsLeader);
            }
            else
            {
                kTeamerPoint.HideAllIcon();
            }
        }
    }

    private void UpdateDrawPath()
    {
        // Handled on the DrawAstarPath event; redraws whatever path MiniMapData holds now.
        DrawPathPoint(m_miniMapData.m_currentPathVectorPoint);
    }

    /// <summary>
    /// Bound to the mask button at attribute index 45.
    /// </summary>
    public void MonsterTipsMaskOnClick()
    {
        CloseMonsterTipsPanel();
    }

    public void OnClickShowSceneMirror()
    {
        // Opens the scene mirror panel and plays its sound effect.
        UIManager.ShowUI(UIInfo.SceneMirrorPanel);
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
    }

    private void InitSuoQuanPanel()
    {
        // Reads the current and next circle rows by the ids stored in the player data pool.
        Tab_ChiJiBase nowQuandata = DataInstance<Tab_ChiJiBase>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.ChiJiNowQuanId);
        Tab_ChiJiBase nextQuandata = DataInstance<Tab_ChiJiBase>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.ChiJiNextQuanId);

        // A current circle is shown only when its row exists and its Id is not 0; otherwise both
        // the circle and the masked background are hidden.
        if (nowQuandata != null && nowQuandata.Id != 0)
        {

            // The circle graphic is scaled by the radius divided by 112.5, so a radius of 225
            // doubles it.
            m_Quan_1.transform.GetChild(0).localScale = Vector3.one * nowQuandata.Radii / 112.5f;

            // The row's PosY is passed as the world Z input of the conversion.
            m_Quan_1.transform.localPosition = WorldPositConvertToPanelLocalPosit(nowQuandata.PosX, nowQuandata.PosY);
            m_Quan_1.SetActive(true);
            // The background is hidden while its material values change and shown again after they
            // are set.
            m_Quan_1.transform.parent.Find("bg").gameObject.SetActive(false);
            //用shader代码控制以现在的点击为中心，当前范围之外的带自己范围的点进行遮罩
            int _Point_x = -8;
            // The X offset depends on how many digits the Id has: under 100 gives -8, 100 to 999
            // gives -6, 1000 to 9999 gives -4, and 10000 or more gives -2. For example, Id 250
            // gives -6.
            if (nowQuandata.Id / 10 > 0)
            {
                _Point_x = -8;
            }
            if (nowQuandata.Id / 100 > 0)
            {
                _Point_x = -6;
            }
            if (nowQuandata.Id / 1000 > 0)
            {
                _Point_x = -4;
            }
            if (nowQuandata.Id / 10000 > 0)
            {
                _Point_x = -2;
            }
            // The mask centre and radius go to the shader as table values divided by 512. For
            // example, PosX 256 with offset -6 gives 250 / 512, about 0.488.
            m_Quan_1.transform.parent.Find("bg").GetComponent<UITexture>().material.SetFloat("_Point_X_Pos", (nowQuandata.PosX + _Point_x) / (float)512);
            m_Quan_1.transform.parent.Find("bg").GetComponent<UITexture>().material.SetFloat("_Point_Y_Pos", nowQuandata.PosY / (float)512);
            m_Quan_1.transform.parent.Find("bg").GetComponent<UITexture>().material.SetFloat("_Radius", nowQuandata.Radii / (float)512);

            m_Quan_1.transform.parent.Find("bg").gameObject.SetActive(true);
        }
        else
        {
            m_Quan_1.transform.parent.Find("bg").gameObject.SetActive(false);
            m_Quan_1.SetActive(false);
        }

        // The next circle only needs its row to exist; it does not use the Id check or the
        // background mask.
        if (nextQuandata != null)
        {
            m_Quan_2.transform.GetChild(0).localScale = Vector3.one * nextQuandata.Radii / 112.5f;

            m_Quan_2.transform.localPosition = WorldPositConvertToPanelLocalPosit(nextQuandata.PosX, nextQuandata.PosY);
            m_Quan_2.SetActive(true);
        }
        else
        {
            m_Quan_2.SetActive(false);

        }
    }

	// export: 添加 小地图开启 关闭 事件监听函数
	public void HandleOnEnable(string vStr)
	{
		// Only acts when the event names this panel's object.
		if (!IsEqualObjName(vStr))
		{
			return;
		}

		// Each enable registers these handlers, and HandleOnDisable removes the same set.
		CEventManager.Instance.RegisterEvent(EEventType.TransNPCSugessRet, WorldTransferRespond);
		CEventManager.Instance.RegisterEvent<bool>(EEventType.SpecailMovePointStartAndStop, SetHeroArrowSign);
		CEventManager.Instance.RegisterEvent<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_RetTeamerPosits>(EEventType.RetTeamerPosits, UpdateTeamerPosits);
		CEventManager.Instance.RegisterEvent(EEventType.ClearTeamBlankDataSuc, HideAllTeamerPoints);

		CEventManager.Instance.RegisterEvent(EEventType.DrawAstarPath, UpdateDrawPath);
		CEventManager.Instance.RegisterEvent(EEventType.HidePageBtn, SwitchPageBtnOnClick);
		CEventManager.Instance.RegisterEvent(EEventType.MiniMap_updateChiJi, InitSuoQuanPanel);

		// Every enable rebuilds the UI state and circles from the current game data.
		InitUIData();
		InitSuoQuanPanel();
	}

	public void HandleOnDisable(string vStr)
	{
		// Only acts when the event names this panel's object.
		if (!IsEqualObjName(vStr))
		{
			return;
		}
		// Removes the handlers added by HandleOnEnable.
		CEventManager.Instance.UnRegisterEvent(EEventType.TransNPCSugessRet, WorldTransferRespond);
        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.SpecailMovePointStartAndStop, SetHeroArrowSign);
        CEventManager.Instance.UnRegisterEvent<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_RetTeamerPosits>(EEventType.RetTeamerPosits, UpdateTeamerPosits);
		CEventManager.Instance.UnRegisterEvent(EEventType.ClearTeamBlankDataSuc, HideAllTeamerPoints);
		CEventManager.Instance.UnRegisterEvent(EEventType.DrawAstarPath, UpdateDrawPath);
		CEventManager.Instance.UnRegisterEvent(EEventType.MiniMap_updateChiJi, InitSuoQuanPanel);
		CEventManager.Instance.UnRegisterEvent(EEventType.HidePageBtn, SwitchPageBtnOnClick);
        // Marks MiniMapData as having no scene and removes the effect group used by the monster
        // markers.
        GameManager.gameManager.PlayerDataPool.MiniMapData.SceneId = -1;
        EffectManager.Instance.RemoveByGroupName(EFFECT_NAME_TUTENG);
        // Stops the myUpdate timer that Awake created.
        RemoveTimer("myUpdate");
    }
}
