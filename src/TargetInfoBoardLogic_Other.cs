/*
 * Fills a board describing another character: name, level, HP bar and text, head icon, an extra
 * point label and a head decoration. Awake caches widgets by fixed list index and joins the
 * enable/disable broadcasts; while enabled it handles set-info, level-up and HP-change events.
 * SetUpInfo stores the target's server id, guid and player flag, and later level and HP events are
 * compared against that id. Clicking a player target sends a request with the guid, records the
 * head icon position in UI root space and plays a sound.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Shark;
using ixlavo.hotfix;
using Games.LogicObj;
using Games.GlobeDefine;
using ixlavo;

public class TargetInfoBoardLogic_Other : ComponentBase
{
	/// <summary>
	/// Sentinels until SetUpInfo runs: a guid of -1 makes OnClick return early.
	/// </summary>
	void InitAttr()
	{
		m_OtherPlayerId = -1;
		m_OtherPlayerLevel = -1;
		m_OtherPlayerName = "";
		m_Guid = -1;
	}
	
	/// <summary>
	/// Widgets are taken by position, so slots 0 to 9 and button 0 must match the attribute list's
	/// order; slot 4 gets an OtherPlayerImpactUILogic through CheckAndAddComp.
	/// </summary>
	void InitInspector()
	{
		AttributeList tAttrList = GetAttrList();
		List<GameObject> lstGameObj = tAttrList.m_lstGameObj;
		
		m_booldProgressBar = lstGameObj[0].GetComponent<UISprite>();
		m_nameLabel = lstGameObj[1].GetComponent<UILabel>();
		m_LevelLabel = lstGameObj[2].GetComponent<UILabel>();
		m_HeadIcon = lstGameObj[3].GetComponent<UISprite>();

        m_ImpactUI = this.CheckAndAddComp<OtherPlayerImpactUILogic>(lstGameObj[4]);
		
		m_HpAnimation = lstGameObj[5].GetComponent<UnityEngine.Animation>();
		m_HpLabel = lstGameObj[6].GetComponent<UILabel>();

        m_ScenePoint = lstGameObj[7].GetComponent<UILabel>();
        m_DianFengLvl = lstGameObj[8];
        m_HeadpeiShi = lstGameObj[9].GetComponent<UISprite>();
		
		EventDelegate.Add(tAttrList.m_lstUIButton[0].onClick, OnClick);
	}
	
	public override void Awake ()		// 在 OnEnable 之前执行
	{
		InitAttr();
		InitInspector();

        // Widgets and sentinels are ready before the first subscription, so an early event finds
        // its targets cached.
        HandleOnEnable(rootObj.name);
		CEventManager.Instance.RegisterEvent<string>(EEventType.OnEnable_Start, HandleOnEnable);
		CEventManager.Instance.RegisterEvent<string>(EEventType.OnDisable_Start, HandleOnDisable);
	}
	
	void HandleOnEnable(string str)
	{
		if( !IsEqualObjName(str) )return;

		// The same generic signatures are used in HandleOnDisable, so unregistering matches these
		// handlers.
		CEventManager.Instance.RegisterEvent<Obj_Character, long, long, long, bool, int>(EEventType.OnUI_SetOtherPlayerInfo, SetUpInfo);
		CEventManager.Instance.RegisterEvent<int, int>(EEventType.OnMinimap_OtherPlayerLevelUp, UpdateLevelLabel);
		CEventManager.Instance.RegisterEvent<int, long, long>(EEventType.OnPlayerHpChange, UpdateHp);
	}

	void HandleOnDisable(string str)
	{
		if( !IsEqualObjName(str) )return;

		CEventManager.Instance.UnRegisterEvent<Obj_Character, long, long, long, bool, int>(EEventType.OnUI_SetOtherPlayerInfo, SetUpInfo);
		CEventManager.Instance.UnRegisterEvent<int, int>(EEventType.OnMinimap_OtherPlayerLevelUp, UpdateLevelLabel);
		CEventManager.Instance.UnRegisterEvent<int, long, long>(EEventType.OnPlayerHpChange, UpdateHp);
	}
	
	public override void Dispose()
	{
		HandleOnDisable(rootObj.name);

		CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnEnable_Start, HandleOnEnable);
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnDisable_Start, HandleOnDisable);
	}

    void SetUpInfo(Obj_Character vObj, long lCurHp, long lHpMax, long lGuid, bool bIsPlayer, int nHeadId)
	{
		// Fetches the widgets again from the attribute list before filling them.
		InitInspector();

		m_bIsPlayer = bIsPlayer;

		m_OtherPlayerId = vObj.ServerID;
		m_OtherPlayerLevel = vObj.BaseAttr.Level;
		m_OtherPlayerName = vObj.BaseAttr.RoleName;

		m_Guid = lGuid;
		
		// Current over max as floats, for example 3000/12000 gives a fill of 0.25.
		m_booldProgressBar.fillAmount = (float)lCurHp/(float)lHpMax;
		m_HpLabel.text = Utils.GetHpString(lCurHp) + "/" + Utils.GetHpString(lHpMax);
		
		m_nameLabel.text = m_OtherPlayerName;

        if (m_bIsPlayer == true)
        {
            // A player at level 385 shows "15" with m_DianFengLvl active; at 370 or below the raw
            // level shows and it is hidden. Non-players always show the raw level.
            int nLowestDianFengLvl = 370;
            if (m_OtherPlayerLevel > nLowestDianFengLvl)
            {
                m_LevelLabel.text = (m_OtherPlayerLevel - nLowestDianFengLvl).ToString();
                m_DianFengLvl.SetActive(true);
            }
            else
            {
                m_LevelLabel.text = m_OtherPlayerLevel.ToString();
                m_DianFengLvl.SetActive(false);
            }
        }
        else
        {
            m_LevelLabel.text = m_OtherPlayerLevel.ToString();
            m_DianFengLvl.SetActive(false);
        }
		// Reads m_OtherPlayerId and m_bIsPlayer, so it must run after they are set above.
		SetOHeadIcon();

        if (m_HeadpeiShi != null)
        {
            PeiShiDatacs.SetPeiShi_Head(m_HeadpeiShi, nHeadId);
        }
	}

    /// <summary>
    /// Finds the character in the scene by server id. Players take HeadPic from the CharModel
    /// linked through RoleBaseAttr; if that row is missing or CharModelID is -1 the previous icon
    /// stays. Non-players get "npc_01" for friendly reputation, otherwise "moster_01". Both
    /// branches use position (-124, -47) and size 45.
    /// </summary>
    void SetOHeadIcon()
    {
        // Hidden first so it stays hidden for players and for records whose ScenePoint is not
        // positive.
        m_ScenePoint.gameObject.SetActive(false);
        Obj_Character oc = ObjManager.GetInstance().FindObjCharacterInScene(m_OtherPlayerId);

        if (m_bIsPlayer == true)
        {
            Tab_RoleBaseAttr roleBaseAttr = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(oc.BaseAttr.RoleBaseID);
            if (roleBaseAttr != null && roleBaseAttr.CharModelID != -1)
            {
                Tab_CharModel charModel = DataInstance<Tab_CharModel>.Instance.GetDataById(roleBaseAttr.CharModelID);
                m_HeadIcon.spriteName = charModel.HeadPic;
                m_HeadIcon.transform.localPosition = new Vector3(-124, -47, 0);
                m_HeadIcon.height = 45;
                m_HeadIcon.width = 45;
            }
        }
        else
        {
            if (Reputation.GetObjReputionType(oc) == CharacterDefine.REPUTATION_TYPE.REPUTATION_FRIEND)
            {
                m_HeadIcon.spriteName = "npc_01";
            }
            else
            {
                m_HeadIcon.spriteName = "moster_01";
            }
            m_HeadIcon.transform.localPosition = new Vector3(-124, -47, 0);
            m_HeadIcon.height = 45;
            m_HeadIcon.width = 45;

            Tab_RoleBaseAttr recod = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(oc.BaseAttr.RoleBaseID);
            if (recod != null)
            {
                if(recod.ScenePoint > 0)
                {
                     m_ScenePoint.gameObject.SetActive(true);
                        UIManager.SetLabel(m_ScenePoint, recod.ScenePoint.ToString());
                }
            }
        }
    }
	
	/// <summary>
	/// Changes the label only when the id matches the current target, with the same 370 threshold
	/// as SetUpInfo.
	/// </summary>
	void UpdateLevelLabel(int nObjId, int level)
	{
		m_OtherPlayerLevel = level;
		
		if(nObjId == m_OtherPlayerId)
		{
            if (m_bIsPlayer == true)
            {
                int nLowestDianFengLvl = 370;
                if (level > nLowestDianFengLvl)
                {
                    m_LevelLabel.text = (m_OtherPlayerLevel - nLowestDianFengLvl).ToString();
                    m_DianFengLvl.SetActive(true);
                }
                else
                {
                    m_LevelLabel.text = m_OtherPlayerLevel.ToString();
                    m_DianFengLvl.SetActive(false);
                }
            }
            else
            {
                m_LevelLabel.text = m_OtherPlayerLevel.ToString();
                m_DianFengLvl.SetActive(false);
            }
		}
	}
	
	void UpdateHp(int nObjId, long lCurHp, long lHpMax)
	{
		// Events for other characters are ignored.
		if( m_OtherPlayerId != nObjId )return;
		
		m_HpLabel.text = Utils.GetHpString(lCurHp) + "/" + Utils.GetHpString(lHpMax);
		m_booldProgressBar.fillAmount = (float)lCurHp/(float)lHpMax;
	}

	void AddImpact(int nObjId, GC_DispatchEventList.GC_SearchFriend_Ret.SMDImpactData data)
	{
		// Forwards to the impact widget only for the current target.
		if( m_OtherPlayerId != nObjId )return;
		
		m_ImpactUI.AddImpact(data);
	}
	
	void DeleteImpact(int nObjId, int nImpactId)
	{
		if( m_OtherPlayerId != nObjId )return;
		
		m_ImpactUI.DeleteImpact(nImpactId);
	}
	
	public void OnClick()
	{
		// A negative guid means SetUpInfo has not supplied one, so the click does nothing.
		if( m_Guid < 0 )return;
		
		int nSceneRuleType = GameManager.gameManager.PlayerDataPool.CurSceneClassId;
		
		// Clicks are also ignored in scene class 600 and in scenes that
		// Utils.IsInKuaFuActivityScene accepts.
		if(nSceneRuleType == 600)return;
		if(Utils.IsInKuaFuActivityScene(nSceneRuleType))return;

        if (m_bIsPlayer == true)
        {
            CG_CheckOtherPlayerInfo cg = new CG_CheckOtherPlayerInfo();
            cg.Guid = m_Guid;
            NetworkSystem.Instance.SendMessage(cg);


			// Converts the head icon's world origin into the local space of the first UIRoot and
			// stores it in ChatUrlPosition.
			Vector3 pos_FriendIcon = UIRoot.list[0].transform.InverseTransformPoint(m_HeadIcon.cachedTransform.TransformPoint(Vector3.zero));
			GameManager.gameManager.PlayerDataPool.ChatUrlPosition = pos_FriendIcon;
	
			GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);
		}
	}
	
	UISprite m_booldProgressBar;
	UILabel m_nameLabel;
	UILabel m_LevelLabel;
	UISprite m_HeadIcon;
	
	OtherPlayerImpactUILogic m_ImpactUI;
	int m_OtherPlayerId;									// 对方ID
	int m_OtherPlayerLevel;									// 对方等级
	string m_OtherPlayerName;								// 对方Name
	long m_Guid;											// 关系中的Guid
	
	UnityEngine.Animation m_HpAnimation;					// 血量动作（关系Update中处理）
	UILabel m_HpLabel;										// 血量
	UILabel m_ScenePoint; // 助战等级

    GameObject m_DianFengLvl;                               // 巅峰玩家等级（显示差值）
	UISprite m_HeadpeiShi;
	
    /// <summary>
    /// Chooses the level display rule, the head icon source and whether a click sends a request.
    /// </summary>
    bool m_bIsPlayer;
    
}
