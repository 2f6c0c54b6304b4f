/*
 * Shows the minimap of a red-versus-blue guild battle scene and lets the player tap it to walk
 * there. Awake sets spacing constants and the scene id and binds widgets from the AttributeList.
 * InitSceneData and InitUIData then read the scene table, queue the map texture and place flag,
 * transfer and shujing markers by converting world x/z into texture-local positions. A tap is
 * converted back to world coordinates and handed to MiniMapData, whose path list DrawPathPoint
 * turns into numbered marker objects, with PatchPoints filling evenly spaced markers between
 * waypoints. Each Update moves the hero arrow and destroys markers the hero has reached, along
 * with every lower-numbered one.
 */
using UnityEngine;
using System.Collections;
using Shark;
using System.Linq;
using System.Collections.Generic;
using Games.LogicObj;
using System;

public class ShiLiZhanMapPanel : ComponentBase
{
    #region UI Compent
    private enum EInfoLineType
    {
        Level = 0,                       //等级
        Defence,                         //防御力
        BlueEquip,                       //蓝装个数
        PurPleEquip,                     //紫装个数
        Exp                              //经验
    }

    private enum TabType
    {
        InvalidTab = -1,
        ZoneTab,
        WorldTab
    }
    GameObject m_heroArrow = null;
    GameObject m_zoneMapBg = null;
    GameObject m_prfbTruePathPoint = null;
    GameObject m_flagPointContainer = null;
    GameObject m_transferPointContainer = null;
    GameObject m_shujingPointContainer = null;
    GameObject m_pathPointContainer = null;
    GameObject m_circle1 = null;
    GameObject m_circle2 = null;
    public enum ePointType
    {
        PT_NPC,
        PT_MONSTER,
        PT_TRANSFER
    }

    public enum eShowType
    {
        ST_POINT,
        ST_NAME
    }

    UILabel m_redCampNameLabel = null;
    UILabel m_blueCampNameLabel = null;

    UITexture m_miniMapBgTexture = null;
    /// <summary>
    /// Holds the minimap rows whose Scene equals m_nSceneId. It is created in Awake and refilled by
    /// LoadSceneData, so it stays null when Awake returns early.
    /// </summary>
    List<Shark.Tab_MiniMap> m_lstMinimapData = null;
    int m_nSceneId = 0;

    UISprite m_mapBgLogicSprite = null;
    Shark.Tab_SceneClass m_currentSceneClassData = null;
    float m_sceneLogicWidth = 0;         //本地场景的物理长度
    float m_sceneLogicHeight = 0;        //本地场景的物理宽度
    float m_fHalfMapBgLogicWidth = 0;    //地图逻辑宽度的一半
    float m_fHalfMapBgLogicHeight = 0;   //地图逻辑高度的一半

    /// <summary>
    /// The four sizes below are filled by CalcMapBoardSize: each is a widget size multiplied by the
    /// screen size over the UIRoot reference size.
    /// </summary>
    float m_fMapBgScreenPhysicWidth = 0;   //边框的物理宽度
    float m_fMapBgScreenPhysicHeight = 0;  //边框的物理高度
    float m_fMapBgTxtureScreenPhysicWidth = 0; //地图材质的物理宽度
    float m_fMapBgTxtureScreenPhysicHeight = 0; //地图材质的物理高度
    #endregion

    #region Members
    /// <summary>
    /// All four are set in Awake. PATH_POINT_SPACE is then replaced in InitSceneData by a value
    /// derived from the scene width.
    /// </summary>
    float EAT_POINT_RANGE;                //在此范围内自动削去场景中被英雄走过的点
    float PATH_POINT_SPACE;               //相邻路径点之间的间距
    float MIN_DIST_BETWEEN_TOW_POINT;     //两个路径点之间的最小距离
    float LAST_POINT_MOD_SCALE;           //最后一个修补点所取的剩余长度比例
    MiniMapData m_miniMapData;
    bool m_isCanClick = false;
    Vector2 m_mouseDownPos = Vector2.zero;    //鼠标按下的位置
    int DIFF_X_OF_ZOOM_PANEL = 0;      //弹出框和主背景的宽度在X轴上的差
    int DIFF_Y_OF_ZOOM_PANEL = 0;      //弹出框和主背景的宽度在Y轴上的差
    /// <summary>
    /// Running counter that names path markers in creation order. DrawPathPoint resets it to 0, and
    /// RemovePassOverPoint compares these names as integers that grow along the path.
    /// </summary>
    int m_pathPointIndex = 0;
    PlayerData m_playerData = null;
    string m_strMapPlaceName;
    #endregion
    #region UI logic

    #region Utility
    /// <summary>
    /// Binds slots 0 to 12 by fixed index and wires the close button, so the prefab's slot order
    /// must match these indices.
    /// </summary>
    private void SetAttributes()
    {
        AttributeList al = rootObj.GetComponent<AttributeList>();

        m_heroArrow = al.m_lstGameObj[0];
        m_zoneMapBg = al.m_lstGameObj[1];
        m_prfbTruePathPoint = al.m_lstGameObj[2];
        m_flagPointContainer = al.m_lstGameObj[3];
        m_transferPointContainer = al.m_lstGameObj[4];
        m_shujingPointContainer = al.m_lstGameObj[5];
        m_pathPointContainer = al.m_lstGameObj[6];
        m_circle1 = al.m_lstGameObj[7];
        m_circle2 = al.m_lstGameObj[8];

        m_redCampNameLabel = al.m_lstGameObj[9].GetComponent<UILabel>();
        m_blueCampNameLabel = al.m_lstGameObj[10].GetComponent<UILabel>();

        m_miniMapBgTexture = al.m_lstGameObj[11].GetComponent<UITexture>();

        UIButton closeBtn = al.m_lstGameObj[12].GetComponent<UIButton>();
        closeBtn.onClick.Add(new EventDelegate(this.CloseBtnOnClick));
    }

	/// <summary>
	/// Can be null. Awake, Update, DrawPathPoint and AutoSelectTargetOnEnd check for that before
	/// touching the player.
	/// </summary>
	Games.LogicObj.Obj_MainPlayer MainPlayer
	{
		get
		{
			return Singleton<ObjManager>.GetInstance().MainPlayer;
		}
	}

    private void SetHeroArrowSign(bool isFlying)
    {
    }

    /// <summary>
    /// 初始化场景数据
    /// </summary>
    public void InitSceneData(int nSceneId)
    {
        // Needs SetAttributes to have run, because it moves m_zoneMapBg and sizes the containers.
        // The offset is added to the current position, so each call shifts the background again.
        m_playerData = GameManager.gameManager.PlayerDataPool;
        m_isCanClick = true;

        m_miniMapData = GameManager.gameManager.PlayerDataPool.MiniMapData;

        m_nSceneId = nSceneId;
        m_currentSceneClassData = DataInstance<Tab_SceneClass>.Instance.GetDataById(m_nSceneId);

		// Marker spacing scales with the scene width: a width of 512 gives 512 / 256 * 5 = 10
		// units, replacing the 8 set in Awake.
		PATH_POINT_SPACE = (m_currentSceneClassData.Width / 256f)*5;

        m_strMapPlaceName = m_currentSceneClassData.Name;

        this.m_zoneMapBg.transform.localPosition += new Vector3(m_currentSceneClassData.MiniMapXOffset, m_currentSceneClassData.MiniMapYOffset);

        UIEventListener.Get(m_zoneMapBg).onClick = LittleMapPanelOnClick;
        this.SetContainerSize();
    }

    GuildManager GuildManager
    {
        get
        {
            return GameManager.gameManager.GuildManager;
        }
    }

    /// <summary>
    /// Must follow InitSceneData: CalcMapBoardSize needs m_mapBgLogicSprite, and marker placement
    /// needs the scene sizes that SetMapData fills before the flags are placed.
    /// </summary>
    private void InitUIData()
    {
        // The two dictionary strings swap between the red and blue labels depending on whether the
        // player's guild is the red guild.
        if (GameManager.gameManager.PlayerDataPool.GuildId == GuildManager.GuildBattle.RedGuildGuid)
        {
            m_redCampNameLabel.text = StrDictionary.GetClientDictionaryString("#{1667033}");
            m_blueCampNameLabel.text = StrDictionary.GetClientDictionaryString("#{1667034}");
        }
        else
        {
            m_redCampNameLabel.text = StrDictionary.GetClientDictionaryString("#{1667034}"); 
            m_blueCampNameLabel.text =StrDictionary.GetClientDictionaryString("#{1667033}");
        }

        // The hero arrow shows only when the panel displays the scene the player is in, and
        // circle1 is switched on with it.
        if (GameManager.gameManager.RunningScene != m_nSceneId)
		{
			m_heroArrow.SetActive(false);
		}
		else
		{
			m_heroArrow.SetActive(true);
		}

        if (m_heroArrow.activeSelf)
        {
            m_circle1.SetActive(true);
        }

        CalcMapBoardSize();
        
		SetMapData();

        // Half the size difference between the texture and the background sprite; 600 against 500
        // gives 50. Integer division drops an odd remainder.
        DIFF_X_OF_ZOOM_PANEL = (m_miniMapBgTexture.width - m_mapBgLogicSprite.width) / 2;
        DIFF_Y_OF_ZOOM_PANEL = (m_miniMapBgTexture.height - m_mapBgLogicSprite.height) / 2;

        if (MainPlayer != null)
        {
            this.SetHeroArrowSign(MainPlayer.IsFlying);
        }

		// During auto-search the stored path is redrawn; otherwise the path list is emptied, so
		// later redraw events draw nothing.
		if (GameManager.gameManager.AutoSearch.IsAutoSearching)
		{
            this.DrawPathPoint(m_miniMapData.m_currentPathVectorPoint);//绘制寻路点
		}
        else
        {
            m_miniMapData.m_currentPathVectorPoint.Clear();
        }

        this.InitFlags();

		this.InitTransferPoints();

        this.InitShuJingPoints();
    }

    /// <summary>
    /// 在地图上放置旗帜点
    /// </summary>
    private void InitFlags()
    {
        // Flag child i reads two client config rows, beginId + 2i and beginId + 2i + 1, as its x
        // and z; child 1 uses rows 2011 and 2012. The sprite list keeps child order for
        // UpdateFlag.
        int flagCnt = this.m_flagPointContainer.transform.childCount;

        m_lstFlagSprite = new List<UISprite>();

        GameObject flagObj = null;
        int beginId  = 2009;
        Tab_ClientConfig cfg0 = null;
        Tab_ClientConfig cfg1 = null;
        for (int i = 0; i < flagCnt; ++i)
        {
            cfg0 = DataInstance<Tab_ClientConfig>.Instance.GetDataById(beginId + i * 2);
            cfg1 = DataInstance<Tab_ClientConfig>.Instance.GetDataById(beginId + i * 2 +1);

            flagObj = this.m_flagPointContainer.transform.GetChild(i).gameObject;
            m_lstFlagSprite.Add(flagObj.GetComponent<UISprite>());

            // A flag is moved only when its first row exists; otherwise it stays where the prefab
            // put it.
            if (cfg0 != null)
            {
                flagObj.transform.localPosition = WorldPositConvertToPanelLocalPosit(cfg0.Param, cfg1.Param);
            }
        }

        UpdateFlag();
    }

    /// <summary>
    /// Coroutine that turns on the second circle 0.4 seconds after it is started.
    /// </summary>
    private IEnumerator DelayToShowNextCircle2()
    {
        yield return new WaitForSeconds(0.4f);
        m_circle2.SetActive(true);
    }

    private void SetMapData()
    {
        m_currentSceneClassData = DataInstance<Tab_SceneClass>.Instance.GetDataById(m_nSceneId);

        m_sceneLogicWidth = m_currentSceneClassData.SceneMapLogicWidth;
        m_sceneLogicHeight = m_currentSceneClassData.SceneMapLogicWidth;

        // The texture is queued under Texture/MiniMap/ by the scene's texture name. Coordinate
        // conversion uses the widget's width and height, not the image's.
        GameManager.gameManager.ABManager.AddLoadTask(new TexutrueLoadTask().CreateOne("Texture/MiniMap/" + m_currentSceneClassData.SceneMapTexture, m_miniMapBgTexture, null));

        LoadSceneData();
    }

    /// <summary>
    /// 加载场景数据
    /// </summary>
    private void LoadSceneData()
    {
        // Rebuilds the list from scratch, keeping every minimap row whose Scene equals m_nSceneId.
        m_lstMinimapData.Clear();

        foreach (var item in Shark.DataInstance<Shark.Tab_MiniMap>.Instance.GetData().Values)
        {
            if (item.Scene == m_nSceneId)
            {
                m_lstMinimapData.Add(item);
            }
        }
    }

    private void DrawNpcPoints()
    {
    }

    /// <summary>
    /// 把传入的世界坐标(x,y,z)转换为本地显示坐标框坐标
    /// </summary>
    private Vector3 WorldPositConvertToPanelLocalPosit(float worldX, float worldZ)
    {
        // Scales world x and z by texture size over scene size, then shifts by half the texture so
        // the scene origin lands at the texture's bottom-left. With a 512-wide texture, scene
        // width 256 and x 128, the scaled value is 256 and the local x is -256 + 256 = 0, the
        // centre.
        float pointScreenLocalPositX = ((float)m_miniMapBgTexture.width / m_sceneLogicWidth) * worldX;
        float pointScreenLocalPositY = ((float)m_miniMapBgTexture.height / m_sceneLogicHeight) * worldZ;

        return new Vector3(
                            -(m_miniMapBgTexture.width * 0.5f) + pointScreenLocalPositX,
                            -(m_miniMapBgTexture.height * 0.5f) + pointScreenLocalPositY,
                            0);
    }

	/// <summary>
	/// 在地图上绘制传送点
	/// </summary>
	private void InitTransferPoints()
	{
		// Children take, in order, red 1, red 2, blue 1 and blue 2. A child past the fourth
		// matches no case and reuses the value left in tmpTransferPoint. The Vector2's y is passed
		// as world z.
		int transferPointCount = this.m_transferPointContainer.transform.childCount;
       
        Vector2 tmpTransferPoint = Vector2.zero;

		for (int i = 0; i < transferPointCount; i++)
		{
			switch (i)
            {
                case 0:
                    tmpTransferPoint = m_miniMapData.m_redTransPos_1;
					break;
                case 1:
                    tmpTransferPoint = m_miniMapData.m_redTransPos_2;
					break;
                case 2:
                    tmpTransferPoint = m_miniMapData.m_blueTransPos_1;
					break;
                case 3:
                    tmpTransferPoint = m_miniMapData.m_blueTransPos_2;
					break;
			}

            GameObject ob = this.m_transferPointContainer.transform.GetChild(i).gameObject;
            ob.transform.localPosition = WorldPositConvertToPanelLocalPosit(tmpTransferPoint.x, tmpTransferPoint.y);
		}
	}

	/// <summary>
	/// 在地图上绘制水晶点
	/// </summary>
	private void InitShuJingPoints()
	{
		// Child 0 gets the red position and every later child gets the blue one, again with the
		// Vector2's y used as world z.
		int shujingPointCount = this.m_shujingPointContainer.transform.childCount;

        Vector2 tmpTransferPoint = Vector2.zero;

        for (int i = 0; i < shujingPointCount; i++)
        {
            if (i == 0)
            {
                tmpTransferPoint = m_miniMapData.m_redShuiJingPos;
            }
            else
            {
                tmpTransferPoint = m_miniMapData.m_blueShuiJingPos;
            }
            GameObject ob = this.m_shujingPointContainer.transform.GetChild(i).gameObject;
            ob.transform.localPosition = WorldPositConvertToPanelLocalPosit(tmpTransferPoint.x, tmpTransferPoint.y);
		}
	}

    /// <summary>
    /// 设置各个容器的尺寸
    /// </summary>
    private void SetContainerSize()
    {
        // Gives the collider, the transfer container and the path container the background
        // sprite's size, so taps and markers share one frame. The half sizes divide integers
        // before the cast, so a width of 301 gives 150.
        this.m_mapBgLogicSprite = m_zoneMapBg.GetComponent<UISprite>();
        BoxCollider collider = m_zoneMapBg.GetComponent<BoxCollider>();
        collider.size = new Vector3(this.m_mapBgLogicSprite.width, this.m_mapBgLogicSprite.height, 1);
        collider.transform.localPosition = m_zoneMapBg.transform.localPosition;

        UISprite transferPointContainerSprite = this.m_transferPointContainer.GetComponent<UISprite>();
        transferPointContainerSprite.width = this.m_mapBgLogicSprite.width;
        transferPointContainerSprite.height = this.m_mapBgLogicSprite.height;
        transferPointContainerSprite.transform.localPosition = Vector3.zero;

        UISprite pathPointContainerSprite = this.m_pathPointContainer.GetComponent<UISprite>();
        pathPointContainerSprite.width = this.m_mapBgLogicSprite.width;
        pathPointContainerSprite.height = this.m_mapBgLogicSprite.height;
        pathPointContainerSprite.transform.localPosition = Vector3.zero;

        this.m_fHalfMapBgLogicWidth = (float)(this.m_mapBgLogicSprite.width / 2);
        this.m_fHalfMapBgLogicHeight = (float)(this.m_mapBgLogicSprite.height / 2);
    }

    /// <summary>
    /// 清空window的某一个子容器中所有的绘制点
    /// </summary>
    /// <param name="container">要清空的容器</param>
    private void ClearContainerPoints(GameObject container)
    {
        NGUITools.DestroyChildren(container.transform);
    }

    /// <summary>
    /// 点击空地提示的内容
    /// </summary>
    public void EmptyClick()
    {
        MessageTipManager.ShowTips(11207);
    }

    /// <summary>
    /// 点击小地图上的某个位置，使英雄迁移到该位置
    /// </summary>
    /// <param name="go"></param>
    private void LittleMapPanelOnClick(GameObject go)
    {
        // Reverses WorldPositConvertToPanelLocalPosit. With a 512-wide texture, scene width 256
        // and a touch at x 384, world x is 256 * 384 / 512 = 192. Results are clamped into the
        // scene before the move is requested.
        Vector2 touchPointPos = GetTouchPoint(this.m_miniMapBgTexture);
        float touchWorldX = m_sceneLogicWidth * touchPointPos.x / m_miniMapBgTexture.width;
        float touchWorldZ = m_sceneLogicHeight * touchPointPos.y / m_miniMapBgTexture.height;

        touchWorldX = Mathf.Clamp(touchWorldX, 0, m_sceneLogicWidth);
        touchWorldZ = Mathf.Clamp(touchWorldZ, 0, m_sceneLogicHeight);

        PlayerMoveTo(touchWorldX, touchWorldZ);
    }

    /// <summary>
    /// Path markers are drawn only when MiniMapData accepts the move.
    /// </summary>
    private void PlayerMoveTo(float fTargetX, float fTargetZ)
    {
        if (m_miniMapData.StartShiLiMoveTo(fTargetX, fTargetZ))
        {
            DrawPathPoint(m_miniMapData.m_currentPathVectorPoint);
        }
    }

    /// <summary>
    /// 获取点击在指定窗口内的实际位置,以左下角为原点坐标
    /// </summary>
    private Vector2 GetTouchPoint(UIWidget vWidget)
    {
        // Takes the last NGUI raycast hit in the widget's local space and adds half the size,
        // moving the origin from the centre of a centre-pivoted widget to its bottom-left corner.
        Vector3 vec = vWidget.transform.worldToLocalMatrix.MultiplyPoint(UICamera.lastHit.point);
        return new Vector2(vec.x + vWidget.width / 2f, vec.y + vWidget.height / 2f);
    }

    /// <summary>
    /// 窗口拖动开始
    /// </summary>
    public void OnDragStart() { }

    /// <summary>
    /// 窗口拖动中
    /// </summary>
    public void OnDragMove() { }

    /// <summary>
    /// 窗口拖动完毕
    /// </summary>
    public void OnDragEnd() { }

    /// <summary>
    /// 自动寻找目标结束后的回调
    /// </summary>
    public void AutoSelectTargetOnEnd(params object[] objects)
    {
        // For the two monster target types, this finds the SceneNpc row whose Id equals
        // m_selectedNpcId and selects its DataID, stopping at the first match. Other target types
        // do nothing.
        if (MainPlayer == null)
        {
            return;
        }

        if (m_miniMapData.m_targetType == MiniMapData.eZoneTargetType.ZTT_MONSTER
               || m_miniMapData.m_targetType == MiniMapData.eZoneTargetType.ZTT_MONSTER_MAP)
        {
            foreach (var manager in Shark.DataInstance<Shark.Tab_SceneNpc>.Instance.GetData())
            {
                Shark.Tab_SceneNpc sNpc = manager.Value as Shark.Tab_SceneNpc;
                if (sNpc.Id == m_miniMapData.m_selectedNpcId)
                {
                    MainPlayer.SelectNcp(sNpc.DataID);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// 生成地上的点
    /// </summary>
    /// <param name="pos">该点的坐标</param>
    /// <param name="angle">该点的角度</param>
    /// <param name="isLast">是否最后一个路径点</param>
    private GameObject MakePathPoint(Vector3 pos, float angle, bool isLast)
    {
        // Spawns a marker one depth above the path container at the converted position, rotated
        // angle + 90 degrees about z. The end marker is named 10000 plus the index and shows
        // EndSprite instead of its plain sprite, so with fewer than 10000 markers it compares
        // higher than every other marker in RemovePassOverPoint.
        GameObject go = NGUITools.AddChild(this.m_pathPointContainer.gameObject, this.m_prfbTruePathPoint);
        CheckAndAddComp<TruePathPointData>(go);

        go.GetComponent<UIWidget>().depth = this.m_pathPointContainer.GetComponent<UIWidget>().depth + 1;
        go.transform.localPosition = WorldPositConvertToPanelLocalPosit(pos.x,pos.z);
        go.transform.rotation = Quaternion.Euler(0, 0, (angle + 90));
        if (isLast)
        {
            go.name = (10000 + m_pathPointIndex).ToString();
            UISprite sp = go.GetComponent<UISprite>();
            sp.spriteName = "";
            go.transform.Find("EndSprite").gameObject.SetActive(true);
        }
        else
        {
            go.name = (m_pathPointIndex).ToString();
        }

        m_pathPointIndex++;

        return go;
    }

    /// <summary>
    /// 绘制自动寻路点
    /// </summary>
    /// <param name="list">寻路点列表</param>
    private void DrawPathPoint(List<Vector3> list)
    {
        // Clears old markers and redraws the path. Each waypoint gets a marker facing the next
        // one, the last faces away from the one before it, and PatchPoints fills the gaps between
        // neighbours.
        if (list == null || list.Count == 0)
        {
            return;
        }

        if (MainPlayer == null)
        {
            return;
        }

        ClearContainerPoints(this.m_pathPointContainer);

        Vector3 current = Vector3.zero;
        Vector3 next = Vector3.zero;
        Vector3 dir = Vector3.zero;
        Vector3 lastActuallyPoint = Vector3.zero;
        
        m_pathPointIndex = 0;

        float dirX;
        float dirY;
        float angle;
        if (list.Count > 1)
        {
            //画第一个点
			if(list.Count < m_miniMapData.m_intPathCount)
			{
                // The stretch from the player to the first waypoint is patched only when the list
                // is shorter than m_intPathCount. The last-point flag is always false here,
                // because Count is above 1.
                this.PatchPoints(MainPlayer.ObjTransform.position, list[0], (list.Count == 1) ? true : false);
			}

            for (int i = 0; i < list.Count; i++)
            {
                current = list[i];

                bool isLastPoint;

                if (i != list.Count - 1)
                {
                    isLastPoint = false;
                    next = list[i + 1];
                    dirX = next.x - current.x; 
                    dirY = next.z - current.z;
                }
                else
                {
                    isLastPoint = true;
                    dirX = current.x - lastActuallyPoint.x;
                    dirY = current.z - lastActuallyPoint.z;
                }

                // Atan2 gives -180 to 180 degrees, and adding 360 then taking modulo 360 maps that
                // to 0 to 360; a direction of (0, -1) gives -90 and becomes 270.
                angle = ((Mathf.Atan2(dirY, dirX) * 180 / Mathf.PI) + 360) % 360;
                MakePathPoint(current, angle, isLastPoint);

                if (i != list.Count - 1) //修补
                {
                    // Patch markers are added between this waypoint and the next, after the
                    // waypoint's own marker.
                    PatchPoints(current, next, (i + 1) == (list.Count - 1) ? true : false);
                }

                lastActuallyPoint = current;
            }
            return;
        }

        // With one waypoint, the only waypoint marker is the end marker, facing away from the
        // player, and the gap from the player is patched.
        next = list[0];
        dirX = next.x - MainPlayer.ObjTransform.position.x; dirY = next.z - MainPlayer.ObjTransform.position.z;
        angle = ((Mathf.Atan2(dirY, dirX) * 180 / Mathf.PI) + 360) % 360;
        MakePathPoint(next, angle, true);
        PatchPoints(MainPlayer.ObjTransform.position, next, true);
    }

    /// <summary>
    /// 寻路点的修补
    /// </summary>
    /// <param name="currentPoint">当前要处理的路径点</param>
    /// <param name="nextPoint">下一个和当前顶点相连的路径点</param>
    /// <param name="isNextPointLastPoint">下一个顶点是否是最后一个顶点</param>
    private void PatchPoints(Vector3 currentPoint, Vector3 nextPoint, bool isNextPointLastPoint)
    {
        // Places markers every PATH_POINT_SPACE along the segment, starting at currentPoint, then
        // a final one partway to the end.
        Vector3 dirVect = Vector3.zero;

        float dist = MyUtility.GetDistance2D(new Vector3(currentPoint.x, 0, currentPoint.z), new Vector3(nextPoint.x, 0, nextPoint.z));

        // The count is the number of whole spacings, plus one when the remainder is at least half
        // a spacing. With dist 27 and spacing 10: 2 + 1 = 3 markers, at 0 and 10, then the last at
        // 10 + 17 * 0.5 = 18.5.
        float lastLength = dist%PATH_POINT_SPACE;
        int bDiv = 0;
        if(lastLength >= PATH_POINT_SPACE*0.5f)
        {
            bDiv = 1;
        }

		// A segment shorter than half a spacing gets no markers at all.
		int patchPointCount = (int)(dist/PATH_POINT_SPACE) + bDiv;
        //求出单位方向向量并乘以长度
        dirVect = (nextPoint - currentPoint).normalized;

        Vector3 nextSmallPoint = Vector3.zero;
        Vector3 i_currentPoint = currentPoint;//将传入的参数复制一份，以免修改传入的参数

        float dirX = nextPoint.x - currentPoint.x; 
        float dirY = nextPoint.z - currentPoint.z;
        float angle = ((Mathf.Atan2(dirY, dirX) * 180 / Mathf.PI) + 360) % 360; //将路径点的朝向计算出来
        
        for (int i = 0; i < patchPointCount; i++)
        {
            if (i == patchPointCount - 1) //如果是最后一个点
            {
                nextSmallPoint = i_currentPoint + dirVect * (MyUtility.GetDistance2D(i_currentPoint, nextPoint) * LAST_POINT_MOD_SCALE);
                // A last marker nearer than MIN_DIST_BETWEEN_TOW_POINT to the end is skipped. With
                // 3 and a scale of 0.5, a remaining gap under 6 drops it.
                if (MyUtility.GetDistance2D(nextSmallPoint, nextPoint) < MIN_DIST_BETWEEN_TOW_POINT)
                {
                    continue;
                }
            }
            else
            {
                //加上单位方向向量
                nextSmallPoint = currentPoint + dirVect * PATH_POINT_SPACE * (i);
            }
            
			MakePathPoint(nextSmallPoint, angle, false);
            
            i_currentPoint = nextSmallPoint;
        }
    }

    /// <summary>
    /// 设置怪物点是否被选中
    /// </summary>
    /// <param name="vGo">被选中的game object</param>
    private void SetMonsterPointSelected(GameObject vGo, bool bSelected)
    {
        // vGo needs a child named Point.
        GameObject selectTarget = vGo.transform.Find("Point").gameObject;
        selectTarget.SetActive(bSelected);
    }

    /// <summary>
    /// 设置名字颜色
    /// </summary>
    public static void SetLabelColorByEnough(UILabel label, bool nEnough)
    {
        // Picks one of two dictionary colour strings by the flag and converts it through
        // UIManager; a null label is ignored.
        if (label == null)
        {
            return;
        }

        string colorStr = "";
        if (nEnough)
        {
            colorStr = StrDictionary.GetClientDictionaryString("#{3737}");
            label.color = UIManager.Instance().getColorByString(colorStr);
        }
        else
        {
            colorStr = StrDictionary.GetClientDictionaryString("#{3717}");
            label.color = UIManager.Instance().getColorByString(colorStr);
        }
    }

    /// <summary>
    /// 根据英雄的行走路线，自动去掉地图上自动寻路的路径点
    /// </summary>
    private void RemovePathPointByWalkPass()
    {
        // Each frame, destroys every marker within EAT_POINT_RANGE of the hero arrow in panel
        // space, plus all markers with lower numeric names, that is, earlier on the path. Names
        // must stay integers, since int.Parse throws otherwise.
        if (m_pathPointContainer == null)
        {
            return;
        }

        GameObject tmpPointObj = null;

        ArrayList lstChildPoint = new ArrayList();

        int childCount = m_pathPointContainer.transform.childCount;
        for (int i = 0; i < childCount; ++i)
        {
            tmpPointObj = m_pathPointContainer.transform.GetChild(i).gameObject;
            lstChildPoint.Add(tmpPointObj);
        }

        // After a sweep that removed earlier markers, the list indices have shifted, so the scan
        // restarts. The loop ends when a full pass triggers no sweep.
        while (true)
        {
            bool isRestart = false;
            for (int i = 0; i < lstChildPoint.Count; ++i)
            {
                tmpPointObj = lstChildPoint[i] as GameObject;
                if (Vector3.Distance(this.m_heroArrow.transform.localPosition, tmpPointObj.transform.localPosition) < EAT_POINT_RANGE)
                {
                    int pointCntId = int.Parse(tmpPointObj.name);

                    Destroy(tmpPointObj);
                    lstChildPoint.RemoveAt(i);

                    if (RemovePassOverPoint(lstChildPoint, pointCntId))
                    {
                        isRestart = true;
                        break;
                    }
                    else
                    {
                        i--;
                        continue;
                    }
                }
            }
            if (isRestart)
            {
                continue;
            }
            break;
        }

        lstChildPoint.Clear();
        lstChildPoint = null;
    }

    /// <summary>
    /// Destroys and drops every entry named below currentIndex, stepping i back after each removal
    /// so no element is skipped. Returns whether anything went, and false for a null or empty list;
    /// eating the end marker clears all others.
    /// </summary>
    private bool RemovePassOverPoint(ArrayList arr, int currentIndex)
    {
        if (arr == null || arr.Count == 0)
        {
            return false;
        }

        GameObject tmp = null;

        bool isRemove = false;
        for (int i = 0; i < arr.Count; ++i)
        {
            tmp = arr[i] as GameObject;
            if (int.Parse(tmp.name) < currentIndex)
            {
                isRemove = true;
                Destroy(tmp);
                arr.RemoveAt(i);
                i--;
            }
        }

        return isRemove;
    }

    /// <summary>
    /// 根据传入的三维向量，求射线方向
    /// </summary>
    /// <param name="vect">输入的三维向量</param>
    /// <returns></returns>
    public static float GetDirFromVector(Vector3 vect)
    {
        // Atan2 of x over z gives the heading in radians, measured from +z toward +x, so (1, 0, 0)
        // gives π/2.
        return (float)Mathf.Atan2(vect.x, vect.z);
    }

    /// <summary>
    /// 两秒后恢复点击状态
    /// </summary>
    private IEnumerator RestoreClickState()
    {
        yield return new WaitForSeconds(2f);
        m_isCanClick = true;
    }

    /// <summary>
    /// 根据地图点的类型获取目标列表
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    private List<Shark.Tab_MiniMap> GetTargetListByType(MiniMapData.eZoneTargetType type)
    {
        // Filters the rows already loaded for this scene by comparing Type with the enum's integer
        // value. It returns a new list, which is empty when nothing matches.
        List<Shark.Tab_MiniMap> tmpLst = new List<Shark.Tab_MiniMap>();
        foreach (Shark.Tab_MiniMap tmpPointData in m_lstMinimapData)
        {
            if (tmpPointData.Type == (int)type)
            {
                tmpLst.Add(tmpPointData);
            }
        }

        return tmpLst;
    }

    /// <summary>
    /// Removes both effect groups and destroys the path and transfer markers before asking
    /// UIManager to close the panel by its id.
    /// </summary>
    public void CloseBtnOnClick()
    {
        EffectManager.Instance.RemoveByGroupName("HeroArrowEffect");
		EffectManager.Instance.RemoveByGroupName("TargetPointEffect");
		ClearContainerPoints(m_pathPointContainer);
        ClearContainerPoints(m_transferPointContainer);
        UIManager.CloseUI(306);
    }
    #endregion

    /// <summary>
    /// Converts widget sizes to screen pixels using screen size over reference size. With both fits
    /// on, a reference aspect above 1.5 uses widths, otherwise heights; manual 1280x720 on a
    /// 1920-wide screen gives 1.5, so a 400-wide sprite measures 600. Heights use the same ratio.
    /// </summary>
    private void CalcMapBoardSize()
    {
        if (m_mapBgLogicSprite == null)
        {
            return;
        }

        UIRoot uiRoot = NGUITools.FindInParents<UIRoot>(UICamera.mainCamera.gameObject);
        float refWidth = 0.0f;
        float screenWidth = 0.0f;

        if(uiRoot.fitWidth && uiRoot.fitHeight)
        {
            if ((float)uiRoot.manualWidth / uiRoot.manualHeight > 1.5f)
            {
                refWidth = uiRoot.manualWidth;
                screenWidth = Screen.width;
            }
            else
            {
                refWidth = uiRoot.manualHeight;
                screenWidth = Screen.height;

            }
        }
        else if (uiRoot.fitWidth)
        {
			refWidth = uiRoot.manualWidth;
			screenWidth = Screen.width;
		}      
        else if (uiRoot.fitHeight)
        {
			refWidth = uiRoot.manualHeight;
			screenWidth = Screen.height;
		}

		m_fMapBgScreenPhysicWidth = m_mapBgLogicSprite.width * (screenWidth / refWidth);
		m_fMapBgScreenPhysicHeight = m_mapBgLogicSprite.height * (screenWidth / refWidth);
        m_fMapBgTxtureScreenPhysicWidth = m_miniMapBgTexture.width * (screenWidth / refWidth);
        m_fMapBgTxtureScreenPhysicHeight = m_miniMapBgTexture.height * (screenWidth / refWidth);
    }

    /// <summary>
    /// While the arrow is active, each frame moves it to the player's converted position, eats
    /// passed markers, and rotates it by the negated y heading so world turns show in the same
    /// sense on the map.
    /// </summary>
    public override void Update()
    {
        if (MainPlayer == null)
        {
            return;
        }

        if (m_heroArrow != null && m_heroArrow.activeSelf == true)
        {
            m_heroArrow.transform.localPosition = WorldPositConvertToPanelLocalPosit(MainPlayer.Position.x, MainPlayer.Position.z);

            RemovePathPointByWalkPass();

            float fDir = MainPlayer.rootTransform.rotation.eulerAngles.y;
            m_heroArrow.transform.rotation = Quaternion.Euler(0.0f, 0.0f, -fDir);
        }
    }

    #endregion
    #region event process
    /// <summary>
    /// Handler for the DrawPathPoint event, redrawing from MiniMapData's current path.
    /// </summary>
    void UpdateDrawPath()
    {
        this.DrawPathPoint(m_miniMapData.m_currentPathVectorPoint);
    }
    /// <summary>
    /// Flag sprites in child order, filled by InitFlags.
    /// </summary>
    List<UISprite> m_lstFlagSprite;
    /// <summary>
    /// Each FlagCamp entry maps by position to a flag child, and its value 0, 1 or 2 picks the
    /// white, red or blue sprite.
    /// </summary>
    void UpdateFlag()
    {
        var lstFlag = GuildManager.GuildBattle.FlagCamp;
        int len = lstFlag.Count;

        string[] flagSpriteName = new string[]{ 
            "gb_mpflag_white",
            "gb_mpflag_red",
            "gb_mpflag_blue",
        };

        for (int i = 0; i < len; ++i)
        {
            m_lstFlagSprite[i].spriteName = flagSpriteName[lstFlag[i]];
        }
    }

    void ClearPathPoints()
    {
        ClearContainerPoints(this.m_pathPointContainer);
    }

     /// <summary>
     /// Acts only when the event names this panel's root object. OnDisable unregisters the same
     /// four handlers.
     /// </summary>
     void OnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.RegisterEvent<bool>(EEventType.HeroFlyStateChanged, SetHeroArrowSign);
        CEventManager.Instance.RegisterEvent(EEventType.DrawPathPoint, UpdateDrawPath);
        CEventManager.Instance.RegisterEvent(EEventType.GuildFlagStatus, UpdateFlag);
        CEventManager.Instance.RegisterEvent(EEventType.ClearPathPoint, ClearPathPoints);
    }

     void OnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }       

        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.HeroFlyStateChanged, SetHeroArrowSign);
        CEventManager.Instance.UnRegisterEvent(EEventType.DrawPathPoint, UpdateDrawPath);
        CEventManager.Instance.UnRegisterEvent(EEventType.GuildFlagStatus, UpdateFlag);
        CEventManager.Instance.UnRegisterEvent(EEventType.ClearPathPoint, ClearPathPoints);

        // Resets the requested scene, so the next Awake falls back to the running scene.
        GameManager.gameManager.PlayerDataPool.MiniMapData.SceneId = -1;
    }

    /// <summary>
    /// Runs the disable step for this panel, then drops the two enable and disable subscriptions
    /// made in Awake.
    /// </summary>
    public override void Dispose()
    {
        OnDisable(this.rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnMonoEnable, OnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnMonoDisable, OnDisable);
    }

    #endregion
/// <summary>
/// Returns before any setup when there is no main player, leaving widgets unbound and lists null.
/// </summary>
public override void Awake()
	{
		if (MainPlayer == null)
		{
			return;
		}

        m_lstMinimapData = new List<Shark.Tab_MiniMap>();

        EAT_POINT_RANGE = 15.0f;
		PATH_POINT_SPACE = 8.0f;
        MIN_DIST_BETWEEN_TOW_POINT = 3.0f;
        LAST_POINT_MOD_SCALE = 0.5f;

        int sceneId = GameManager.gameManager.PlayerDataPool.MiniMapData.SceneId;

		/* 如果sceneId == -1，则无需跨场景直接请求 */
        if (sceneId == -1)
        {
            sceneId = GameManager.gameManager.RunningScene;
        }

		// Order matters: InitSceneData moves and sizes the widgets bound here, and InitUIData
		// needs both steps done.
		SetAttributes();

		InitSceneData(sceneId);
		
		InitUIData();

        this.OnEnable(this.rootObj.name);

        CEventManager.Instance.RegisterEvent<string>(EEventType.OnMonoEnable, OnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnMonoDisable, OnDisable);
	}
}
