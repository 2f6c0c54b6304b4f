/*
 * Drives the small map widget on the main HUD. It binds UI references from an attribute list,
 * tracks the running scene's table data and converts world X/Z coordinates into positions on the
 * map texture. Awake wires the widgets and subscribes to component enable/disable broadcasts,
 * which in turn register the game events for teammate positions, point removal, city entry and the
 * artifact red dot; Dispose undoes both layers. Init runs on city entry, refreshes scene data and
 * starts two repeating timers only once: one refreshes the clock and coordinate labels, the other
 * polls the server for teammate positions. Update moves the player arrow and scrolls the map
 * background within camera bounds while the radar panel is active.
 */
using Games.LogicObj;
using Shark;
using GC_SearchFriend_Ret = Shark.GC_DispatchEventList.GC_SearchFriend_Ret;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Holds the widget references and the scene-derived map state shared by the drawing, update and
/// timer methods; the public widget fields are filled by SetAttrbuteList.
/// </summary>
public class MiniMapLogic : ComponentBase
{
    public GameObject m_btnEnterMiniMapPanel;

    /// <summary>
    /// Copy of the last text written to m_mapPlaceLabel.
    /// </summary>
    private string m_strMapPlaceName;

    public UILabel m_timeLabel;

    public UILabel m_mapPlaceLabel;

    public UILabel m_coordinateLabel;

    public UIScrollView m_scrollView;

    public UITexture m_miniMapBgTexture;

    public GameObject m_heroArrow;

    public GameObject m_prfbNpcPoint;

    public GameObject m_prfbChiefMonsterPoint;

    public GameObject m_prfbTransfer;

    public GameObject m_monsterPointContainer;

    public GameObject m_npcPointContainer;
    
    public GameObject m_teamerPointContainer;

    public GameObject m_transferPointContainer;

    public GameObject m_radarPanel;

    public GameObject m_ArtifactRedPoint;

    /// <summary>
    /// Guards timer creation so that repeated Init calls, one per EnterCity event, do not add
    /// duplicate timers or reassign the radar click handler.
    /// </summary>
    private bool m_bInit;

    private int m_intSceneId;

    private Tab_SceneClass m_sceneClassData;

    private List<Tab_MiniMap> m_lstMinimapData;

    /// <summary>
    /// Logical scene size used as the divisor in WorldPositConvertToPanelLocalPosit; a zero value
    /// would make the float division yield infinite or NaN positions.
    /// </summary>
    private float m_sceneLogicWidth;

    private float m_sceneLogicHeight;

    private int m_camAnchorX;

    private int m_camAnchorY;

    /// <summary>
    /// Offset applied to the map background so the hero arrow stays near the view centre; it is the
    /// negated arrow position, clamped in Update.
    /// </summary>
    private int m_camX;

    private int m_camY;

    private int m_viewPortWidth;

    private int m_viewPortHeight;

    private int m_viewHalfWidth;

    private int m_viewHalfHeight;

    /// <summary>
    /// Bounds that Update clamps m_camX and m_camY against.
    /// </summary>
    private int m_minCamX;

    private int m_maxCamX;

    private int m_minCamY;

    private int m_maxCamY;

    /// <summary>
    /// One TeamerPoint per slot; slot i is driven by entry i of the teammate position message.
    /// </summary>
    private TeamerPoint[] m_arrTeamerPoint;

    private int timerCount;
    #region ClickEvent

    /// <summary>
    /// Indices are fixed to the prefab's attribute list: GameObjects 0 and 2 to 16 and buttons 0 to
    /// 3 must keep this order, or the wrong widget or a null lands in a field. Index 1 is not read.
    /// Buttons 0 and 1 both open the map.
    /// </summary>
    private void SetAttrbuteList()
    {
        AttributeList attrList = GetAttrList();
        List<GameObject> lstGo = attrList.m_lstGameObj;
        CheckAndAddComp<FuncPerUILogic>(lstGo[0], true);
        m_timeLabel = lstGo[2].GetComponent<UILabel>();
        m_mapPlaceLabel = lstGo[3].GetComponent<UILabel>();
        m_coordinateLabel = lstGo[4].GetComponent<UILabel>();
        m_scrollView = lstGo[5].GetComponent<UIScrollView>();
        m_miniMapBgTexture = lstGo[6].GetComponent<UITexture>();
        m_heroArrow = lstGo[7];
        m_prfbNpcPoint = lstGo[8];
        m_prfbChiefMonsterPoint = lstGo[9];
        m_prfbTransfer = lstGo[10];
        m_monsterPointContainer = lstGo[11];
        m_npcPointContainer = lstGo[12];
        m_teamerPointContainer = lstGo[13];
        m_transferPointContainer = lstGo[14];
        m_radarPanel = lstGo[15];
        m_ArtifactRedPoint = lstGo[16];
        EventDelegate.Add(attrList.m_lstUIButton[0].onClick, new EventDelegate.Callback(this.EnterMiniMapPanelBtnOnClick));
        EventDelegate.Add(attrList.m_lstUIButton[1].onClick, new EventDelegate.Callback(this.EnterMiniMapPanelBtnOnClick));
        EventDelegate.Add(attrList.m_lstUIButton[2].onClick, new EventDelegate.Callback(this.GMBtnOnClick));
        EventDelegate.Add(attrList.m_lstUIButton[3].onClick, new EventDelegate.Callback(this.OnArtifactBtnClick));
    }

    /// <summary>
    /// Runs on each EnterCity event. The scene refresh, card panel check and PvP button events run
    /// on every call; everything after the m_bInit check runs once.
    /// </summary>
    public void Init()
    {
        OnEndLoadingScene();
        if (GameManager.gameManager.PlayerDataPool.CardGameData.ShouldOpenPanel)
        {
            UIManager.ShowUI(UIInfo.CardProgressPanel);
        }
        // Scene type 2 shows the PvP match button; any other type shows the PvP entry button only
        // when the contest data asks for it.
        if (this.m_sceneClassData != null)
        {
            if (this.m_sceneClassData.Type == 2)
            {
                CEventManager.Instance.FireEvent(EEventType.ShowPvPMatchBtn);
            }
            else if (GameManager.gameManager.PlayerDataPool.PvPContestData.IsShowPvpEntryBtn)
            {
                CEventManager.Instance.FireEvent(EEventType.ShowPVPEntryBtn);
            }
        }
        if (this.m_bInit)
        {
            return;
        }
		
		this.m_bInit = true;
        // myUpdate first runs after 1 second and then every 0.2 seconds; the teammate poll starts
        // immediately at the panel's request interval.
        CreateAndAddTimer(1f, 0.2f, -1, false, "myUpdate",myUpdate);
        CreateAndAddTimer(0f, MiniMapPanel.REQUEST_TEAMER_POSIT_INTERVAL, -1, false, "CyclingRequestTeamerPosit",CyclingRequestTeamerPosit);
        UIEventListener.Get(this.m_radarPanel.gameObject).onClick = new UIEventListener.VoidDelegate(RadarPanelOnClick);
        GameManager.gameManager.PlayerDataPool.MiniMapData.InitShiLiMapData();
    }
    
    public bool IsInited
    {
        get { return this.m_bInit; }
    }
    /// <summary>
    /// Pulls the running scene id, looks up its table row and caches its name and logical size. The
    /// radar panel is hidden on each call, so Update and the point and teammate methods return
    /// early until it is activated.
    /// </summary>
    public void OnEndLoadingScene()
    {
        this.m_intSceneId = GameManager.gameManager.RunningScene;
        this.m_sceneClassData = DataInstance<Tab_SceneClass>.Instance.GetDataById(this.m_intSceneId);
        SetEnterButtonMapPlaceName(this.m_sceneClassData.Name);
        this.m_sceneLogicWidth = this.m_sceneClassData.SceneMapLogicWidth;
        this.m_sceneLogicHeight = this.m_sceneClassData.SceneMapLogicWidth;
        this.m_radarPanel.SetActive(false);
    }

    /// <summary>
    /// Also the NetReconnectionEnd handler; it does nothing while the radar panel is hidden.
    /// </summary>
    private void HideAllTeamerPoints()
    {
        if (!this.m_radarPanel.activeSelf)
        {
            return;
        }
        for (int i = 0; i < this.m_arrTeamerPoint.Length; i++)
        {
            TeamerPoint teamerPoint = this.m_arrTeamerPoint[i];
            teamerPoint.HideAllIcon();
        }
    }

    /// <summary>
    /// Matches slot i to Data[i]. Slots past the message count, teammates in another scene and the
    /// local player are hidden. Example: 4 slots, 2 entries, entry 0 is the local player, so slot 0
    /// is hidden, slot 1 is shown if it is in this scene, and slots 2 and 3 are hidden.
    /// </summary>
    private void UpdateTeamerPosits(GC_SearchFriend_Ret.GC_RetTeamerPosits vMsg)
    {
        Obj_MainPlayer mainPlayer = ObjManager.GetInstance().MainPlayer;
        if (mainPlayer == null)
        {
            return;
        }
        if (!this.m_radarPanel.activeSelf)
        {
            return;
        }
        if (!mainPlayer.IsInTeam())
        {
            this.HideAllTeamerPoints();
            return;
        }
        for (int i = 0; i < this.m_arrTeamerPoint.Length; i++)
        {
            TeamerPoint teamerPoint = this.m_arrTeamerPoint[i];
            if (i < vMsg.Data.Count)
            {
                GC_SearchFriend_Ret.TeamerPosits teamerPosits = vMsg.Data[i];
                if (teamerPosits.SceneId != GameManager.gameManager.RunningScene)
                {
                    teamerPoint.HideAllIcon();
                }
                else if (teamerPosits.UserGuid == mainPlayer.GUID)
                {
                    teamerPoint.HideAllIcon();
                }
                else
                {
                    // IsLeader is passed through so the point can show a leader icon instead of a
                    // member icon.
                    teamerPoint.rootTransform.localPosition = this.WorldPositConvertToPanelLocalPosit(teamerPosits.X, teamerPosits.Z);
                    teamerPoint.ShowIcon(teamerPosits.IsLeader);
                }
            }
            else
            {
                teamerPoint.HideAllIcon();
            }
        }
    }

	/// <summary>
	/// The child is named after the table Id so that Find can locate it later, and it is drawn one
	/// depth above its container.
	/// </summary>
	private void AddOneNpcPoint(Tab_MiniMap tData)
	{
		GameObject npcPoint = NGUITools.AddChild(this.m_npcPointContainer.gameObject, this.m_prfbNpcPoint);
		npcPoint.name = tData.Id.ToString();
		npcPoint.GetComponent<UIWidget>().depth = this.m_npcPointContainer.GetComponent<UIWidget>().depth + 1;
		npcPoint.transform.localPosition = this.WorldPositConvertToPanelLocalPosit(tData.PosX, tData.PosZ);
	}

	/// <summary>
	/// Type 0 uses the NPC container and prefab; any other type uses the monster ones. An existing
	/// child with the same id makes this a no-op, so each container holds at most one point per id.
	/// Monster points hide their "Label" child.
	/// </summary>
	private void AddObjPoint(int type, int id, float x, float z)
	{if (!this.m_radarPanel.activeSelf)
		{
			return;
		}
		GameObject container = null;
		GameObject original = null;
		if (type == 0)
		{container =this.m_npcPointContainer;
			original = this.m_prfbNpcPoint;
		}
		else
		{container = this.m_monsterPointContainer;
			original = this.m_prfbChiefMonsterPoint;
		}
		Transform existingPoint = container.transform.Find(id.ToString());
		if (existingPoint != null)
		{
			return;
		}
		GameObject point = NGUITools.AddChild(container.gameObject, original);
		point.name = id.ToString();
		point.GetComponent<UIWidget>().depth = container.GetComponent<UIWidget>().depth + 1;
		point.transform.localPosition = this.WorldPositConvertToPanelLocalPosit(x, z);
		if (type == 1)
		{
			point.transform.Find("Label").gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Handler for the RemoveObjPoint event, taking a (type, id) pair with the same type mapping as
	/// AddObjPoint; an id with no matching child is ignored.
	/// </summary>
	private void RemoveObjPoint(int type, int id)
	{
		if (this.m_radarPanel == null || !this.m_radarPanel.activeSelf)
		{
			return;
		}
		GameObject container = (type != 0) ? this.m_monsterPointContainer : this.m_npcPointContainer;
		Transform existingPoint = container.transform.Find(id.ToString());
		if (existingPoint != null)
		{
			UnityEngine.Object.Destroy(existingPoint.gameObject);
		}
	}

	/// <summary>
	/// Draws table entries of Type 1. When ShowType is 0, only the icon shows and the name label is
	/// disabled; otherwise the name label is enabled at one depth above the container.
	/// </summary>
	private void DrawMonsterPoints()
	{
		foreach (Tab_MiniMap mapPoint in this.m_lstMinimapData)
		{
			if (mapPoint.Type == 1)
			{
				GameObject point = NGUITools.AddChild(this.m_monsterPointContainer.gameObject, this.m_prfbChiefMonsterPoint);
				point.GetComponent<UIWidget>().depth = this.m_monsterPointContainer.GetComponent<UIWidget>().depth + 1;
				UILabel nameLabel = point.transform.Find("Label").GetComponent<UILabel>();
				if (mapPoint.ShowType == 0)
				{
					if (nameLabel)
					{
						nameLabel.enabled = false;
					}
				}
				else if (nameLabel)
				{
					point.GetComponent<UISprite>().spriteName = "";
					nameLabel.enabled = true;
					nameLabel.depth = this.m_monsterPointContainer.GetComponent<UIWidget>().depth + 1;
					nameLabel.text = mapPoint.Name;
				}
				point.transform.localPosition = this.WorldPositConvertToPanelLocalPosit(mapPoint.PosX, mapPoint.PosZ);
			}
		}
	}

    /// <summary>
    /// Draws table entries of Type 2 into the transfer container, labelling each with its table
    /// name.
    /// </summary>
    private void DrawTransferPoints()
    {
        foreach (Tab_MiniMap mapPoint in this.m_lstMinimapData)
        {
            if (mapPoint.Type == 2)
            {
                GameObject point = NGUITools.AddChild(this.m_transferPointContainer.gameObject, this.m_prfbTransfer);
                point.GetComponent<UIWidget>();
                point.GetComponent<UIWidget>().depth = this.m_transferPointContainer.GetComponent<UIWidget>().depth + 1;
                UILabel nameLabel = point.transform.Find("Label").GetComponent<UILabel>();
                if (nameLabel)
                {
                    nameLabel.depth = this.m_transferPointContainer.GetComponent<UIWidget>().depth + 1;
                    nameLabel.text = mapPoint.Name;
                }
                point.transform.localPosition = this.WorldPositConvertToPanelLocalPosit(mapPoint.PosX, mapPoint.PosZ);
            }
        }
    }

    /// <summary>
    /// Each frame, while the radar panel is visible, places the arrow at the player's map position
    /// and scrolls the background by the opposite amount. Example for Y: the arrow is at y=-340, so
    /// camY=340; with minCamY=100 and maxCamY=300 it is clamped to 300. The X checks compare
    /// absolute values but substitute the signed bound.
    /// </summary>
    public override void Update()
    {
        if (!m_radarPanel.activeSelf)
        {
            return;
        }
        Obj_MainPlayer mainPlayer = ObjManager.GetInstance().MainPlayer;
        if (mainPlayer == null)
        {
            return;
        }
        if (this.m_heroArrow != null)
        {
            this.m_heroArrow.transform.localPosition = this.WorldPositConvertToPanelLocalPosit(mainPlayer.Position.x, mainPlayer.Position.z);
            // The player's yaw around world Y becomes a rotation around the UI's Z axis. It is
            // negated because yaw turns clockwise seen from above, while a positive Z rotation
            // turns counterclockwise on screen.
            float y = mainPlayer.rootTransform.rotation.eulerAngles.y;
            this.m_heroArrow.transform.rotation = Quaternion.Euler(0f, 0f, -y);
            this.m_camX = -(int)this.m_heroArrow.transform.localPosition.x;
            this.m_camY = -(int)this.m_heroArrow.transform.localPosition.y;
            this.m_camX = ((Math.Abs(this.m_camX) >= Math.Abs(this.m_minCamX)) ? this.m_camX : this.m_minCamX);
            this.m_camY = ((this.m_camY >= this.m_minCamY) ? this.m_camY : this.m_minCamY);
            this.m_camX = ((Math.Abs(this.m_camX) <= Math.Abs(this.m_maxCamX)) ? this.m_camX : this.m_maxCamX);
            this.m_camY = ((this.m_camY <= this.m_maxCamY) ? this.m_camY : this.m_maxCamY);
            this.m_miniMapBgTexture.transform.localPosition = new Vector3((float)this.m_camX, (float)this.m_camY, 0f);
        }
        this.UpdatePointsPosit();
    }

    private void UpdatePointsPosit()
    {
    }
    
    /// <summary>
    /// Uses the same container choice and id naming as AddObjPoint, so it finds only points created
    /// with a server id as their name.
    /// </summary>
    private Transform FindPointTransById(bool isNpc, int serverId)
    {
        GameObject container = null;
        if (isNpc)
        {
            container = m_npcPointContainer;
        }
        else
        {
            container = m_monsterPointContainer;
        }
        return container.transform.Find(serverId.ToString());
    }

    /// <summary>
    /// Checks run in order: scene type 4 opens the world boss map; scene id 600 opens the map
    /// panel; an open tower panel blocks everything else; a type 2 scene shows tip 11003; any other
    /// scene opens the map panel.
    /// </summary>
    public void EnterMiniMapPanelBtnOnClick()
    {
        if (this.m_sceneClassData.Type == 4)
        {
            UIManager.ShowUI(UIInfo.WorldBossMapBorder);
        }
        else if (this.m_sceneClassData.SceneID == 600)
        {
            UIManager.ShowUI(UIInfo.MapPanel);
        }
        else if (!(UIManager.GetUIByUIInfo(UIInfo.TowerPanel) != null))
        {
            if (this.m_sceneClassData != null)
            {
                if (this.m_sceneClassData.Type == 2)
                {
                    MessageTipManager.ShowTips(11003);
                }
                else
                {
                    UIManager.ShowUI(UIInfo.MapPanel);
                }
            }
        }
    }

    public void SetTime(string strTime)
    {
        this.m_timeLabel.text = strTime;
    }

    /// <summary>
    /// Zero-pads hour and minute to two digits, so 9:05 becomes "09:05". Hour and minute come from
    /// separate reads of DateTime.Now.
    /// </summary>
    private string getStrTime()
    {
        StringBuilder timeBuilder = new StringBuilder();
        timeBuilder.Append(DateTime.Now.Hour);
        if (DateTime.Now.Hour < 10)
        {
            timeBuilder.Insert(0, "0");
        }
        StringBuilder minuteBuilder = new StringBuilder();
        minuteBuilder.Append(DateTime.Now.Minute);
        if (DateTime.Now.Minute < 10)
        {
            minuteBuilder.Insert(0, "0");
        }
        timeBuilder.Append(":");
        timeBuilder.Append(minuteBuilder);
        minuteBuilder = null;
        return timeBuilder.ToString();
    }

    /// <summary>
    /// Formats the coordinates as "x.z", for example (12, 305) becomes "12.305".
    /// </summary>
    public void SetEnterBtnCoordinate(int x, int z)
    {
        StringBuilder stringBuilder = new StringBuilder();
        stringBuilder.Append(x);
        stringBuilder.Append(".");
        stringBuilder.Append(z);
        this.m_coordinateLabel.text = stringBuilder.ToString();
        stringBuilder = null;
    }

    /// <summary>
    /// The list is created before anything can read it. HandleOnEnable is called with this root's
    /// name so the game events are registered at once; later enable and disable broadcasts toggle
    /// them.
    /// </summary>
    public override void Awake()
    {
        this.m_lstMinimapData = new List<Tab_MiniMap>();
        this.SetAttrbuteList();

        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.TempComponentEnabled, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.TempComponentDisabled, HandleOnDisable);
    }

    public void SetEnterButtonMapPlaceName(string placeName)
    {
        m_mapPlaceLabel.text = placeName;
        m_strMapPlaceName = placeName;
    }

    //轮询请求队员位置信息
    private void CyclingRequestTeamerPosit(object o)
    {
        // Sends a request only when a main player exists, the radar is visible and the player is
        // in a team; the reply arrives through the GC_UpdateTeamerPosits event and is handled by
        // UpdateTeamerPosits.
        if (ObjManager.GetInstance().MainPlayer == null)
        {
            return;
        }
        if (!m_radarPanel.activeSelf)
        {
            return;
        }
        if (ObjManager.GetInstance().MainPlayer.IsInTeam())
        {
            GC_SearchFriend_Ret.CG_RequestTeamerPosits request = new GC_SearchFriend_Ret.CG_RequestTeamerPosits();
            NetworkSystem.Instance.SendMessage(request);
        }
    }
    /// <summary>
    /// The red dot mirrors the result of the manager's artifact check each time this runs.
    /// </summary>
    private void UpdateArtifactRedPoint()
    {
        m_ArtifactRedPoint.SetActive(GameManager.gameManager.UpAndRedPointManager.CheckShenQiQiangHua());
    }

    private void OnLevelUp(int nId)
    {
        UpdateArtifactRedPoint();
    }

    /// <summary>
    /// The broadcast carries an object name, and only a match with this component proceeds. Every
    /// registration here must have a matching unregistration in HandleOnDisable, or handlers stay
    /// attached to a disabled component.
    /// </summary>
    private void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        UpdateArtifactRedPoint();
        CEventManager.Instance.RegisterEvent(EEventType.NetReconnectionEnd, HideAllTeamerPoints);
        CEventManager.Instance.RegisterEvent<GC_SearchFriend_Ret.GC_RetTeamerPosits>(EEventType.GC_UpdateTeamerPosits, UpdateTeamerPosits);
        CEventManager.Instance.RegisterEvent<int, int>(EEventType.RemoveObjPoint, RemoveObjPoint);
        CEventManager.Instance.RegisterEvent(EEventType.EnterCity, Init);
        CEventManager.Instance.RegisterEvent(EEventType.UpdateArtifactRedPoint, UpdateArtifactRedPoint);
        CEventManager.Instance.RegisterEvent<int>(EEventType.LevelUpArtifact, OnLevelUp);
    }

    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
       
        CEventManager.Instance.UnRegisterEvent(EEventType.NetReconnectionEnd, HideAllTeamerPoints);

        CEventManager.Instance.UnRegisterEvent<GC_SearchFriend_Ret.GC_RetTeamerPosits>(EEventType.GC_UpdateTeamerPosits, UpdateTeamerPosits);

        CEventManager.Instance.UnRegisterEvent<int, int>(EEventType.RemoveObjPoint, RemoveObjPoint);
        CEventManager.Instance.UnRegisterEvent(EEventType.EnterCity, Init);
        CEventManager.Instance.UnRegisterEvent(EEventType.UpdateArtifactRedPoint, UpdateArtifactRedPoint);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.LevelUpArtifact, OnLevelUp);
    }

    /// <summary>
    /// First drops the game events through HandleOnDisable, then the enable/disable listeners that
    /// Awake added.
    /// </summary>
    public override void Dispose()
    {

        HandleOnDisable(rootObj.name);

        CEventManager.Instance.UnRegisterEvent<string>(EEventType.TempComponentEnabled, HandleOnEnable);

        CEventManager.Instance.UnRegisterEvent<string>(EEventType.TempComponentDisabled, HandleOnDisable);
    }

	/// <summary>
	/// Scales world X/Z by texture size over logical size, with the texture's top edge as Y=0 and Y
	/// running down. Example: a 512x512 texture, a 256x256 scene and world (64, 192) give mapX=128
	/// and mapY=384, which returns (128, -128, 0).
	/// </summary>
	private Vector3 WorldPositConvertToPanelLocalPosit(float worldX, float worldZ)
	{
		float mapX = (float)this.m_miniMapBgTexture.width * worldX / this.m_sceneLogicWidth;
		float mapY = (float)this.m_miniMapBgTexture.height * worldZ / this.m_sceneLogicHeight;
		return new Vector3(mapX, -((float)this.m_miniMapBgTexture.height) + mapY, 0f);
	}

    /// <summary>
    /// Timer callback; it skips when there is no main player and truncates the player position to
    /// whole units for the coordinate label.
    /// </summary>
    private void myUpdate(object o)
    {
        if ((Obj)ObjManager.GetInstance().MainPlayer)
        {
            this.SetTime(this.getStrTime());
            this.SetEnterBtnCoordinate((int)ObjManager.GetInstance().MainPlayer.rootTransform.position.x, (int)ObjManager.GetInstance().MainPlayer.rootTransform.position.z);
        }
    }

    public void FuLiBtnOnClick()
    {
        UIManager.ShowUI(UIInfo.VipPanel);
    }

    public void ActivityBtnOnClick()
    {
        UIManager.ShowUI(UIInfo.DailyPanel, delegate(bool bSync, object[] vParam)
        {
            CEventManager.Instance.FireEvent<int>(EEventType.FireDailyActivityPageEvt, 1);
        });
    }

    public void ShopBtnOnClick()
    {
        UIManager.ShowUI(UIInfo.ShopPanel);
    }

    public void ShopJiFenBtnOnClick()
    {
        UIManager.ShowUI(UIInfo.IntegrationShopPanel);
    }

    public void LuaOnClick(GameObject go)
    {
        UIManager.ShowUI(UIInfo.SendFlowerPanel);
    }

    public void PvPBtnOnClick()
    {
    }

    public void RadarPanelOnClick(GameObject go)
    {
        UIManager.ShowUI(UIInfo.MapPanel);
    }

    /// <summary>
    /// Stops auto search, and leaves auto combat and team follow while hiding the auto combat
    /// effect, before opening the free camera panel.
    /// </summary>
    public void ShowFreeCameraUI()
    {
        if (GameManager.gameManager.AutoSearch != null && GameManager.gameManager.AutoSearch.IsAutoSearching)
        {
            GameManager.gameManager.AutoSearch.Stop();
        }
		if (GameManager.gameManager.IsAutoCombat)
		{
			ObjManager.Instance.MainPlayer.LeaveAutoCombat();
            ObjManager.Instance.MainPlayer.LeaveTeamFollow(true);
			SkillBarLogic.Instance().AutoCombatEffect.SetActive(false);
        }
        UIManager.ShowUI(UIInfo.FreeCameraPanel);
    }

    public void AuctionBtnonClick()
    {
        UIManager.ShowUI(UIInfo.AuctionPanel);
    }

    public void RankBtnOnClick()
    {
        UIManager.ShowUI(UIInfo.RankPanel);
    }

    /// <summary>
    /// Clears the NGUI debug output before opening the GM panel.
    /// </summary>
    public void GMBtnOnClick()
    {
        NGUIDebug.Clear();
        UIManager.ShowUI(UIInfo.GMPanel);
    }

    /// <summary>
    /// Opens the artifact panel and plays sound effect 22019.
    /// </summary>
    public void OnArtifactBtnClick()
    {
        UIManager.ShowUI(UIInfo.ShenQiHouse);
        GameManager.gameManager.SoundManager.PlaySoundEffect(22019);
    }

#endregion

}
