/*
 * Switches into an automatic mission mode after ten seconds without player input, and leaves it on
 * the next touch or key. Each frame outside the editor it runs the exit check, then the idle
 * check, then the NPC dialog step. Entering the mode marks the first main mission dirty when it is
 * not level-limited; otherwise it calls SetRichangDirty. OnUIChange separately arms two one-shot
 * actions that UpdateNpcDialog carries out. One opens a cached NPC's dialog after one second. The
 * other path-searches the first main mission when the UI comes back from a filtered-input state.
 */
using UnityEngine;
using System.Collections.Generic;
using Shark;
using static Shark.GC_DispatchEventList.GC_SearchFriend_Ret;
using Games.LogicObj;
using Games.GlobeDefine;

public class MissionRobot : ComponentBase
{
    bool m_bIsAutoSelectMission;
    bool m_bIsAnyInput;
    float m_fStartTime;
    /// <summary>
    /// Seconds of idle time needed before EnterAutoSelectMission runs.
    /// </summary>
    float m_fDuration = 10;

    /// <summary>
    /// Start is called by hand here. It sets m_NpcDialogTime to -1, overriding the field's initial
    /// 0, so no dialog countdown runs until OnUIChange starts one.
    /// </summary>
    public override void Awake()
    {
        Start();
        TimerManager.Inst.AddComponentBase(this);
    }

    private void Start()
    {
        m_bIsAutoSelectMission = false;
        m_fStartTime = Time.time;
        m_NpcDialogTime = -1f;
    }
	public override void Update () 
    {
        FixedUpdate();
	}

    // Update is called once per frame
    private void FixedUpdate()
    {
        // All automatic behavior, the NPC dialog timer included, is off in the editor.
        if (EnvHelper.instance.IsUnity_Editor())
            return;
        UpdateMainUnSelect();
        UpdateMainSelect();
        UpdateNpcDialog();
    }

    public void UpdateMainUnSelect()
    {
        if (!m_bIsAutoSelectMission)
            return;

        m_bIsAnyInput = false;
        if ((EnvHelper.instance.IsUNITY_IOS() || EnvHelper.instance.IsUNITY_ANDROID()) && !EnvHelper.instance.IsUnity_Editor())
        {
            if (Input.touchCount > 0)
            {
                m_bIsAnyInput = true;
            }
        }
        else
        {
            if (Input.anyKeyDown || Input.anyKey)
            {
                m_bIsAnyInput = true;
            }
        }

        if (m_bIsAnyInput)
        {
            ExitAutoSelectMission();
        }
    }


    public void UpdateMainSelect()
    {
        if (m_bIsAutoSelectMission)
            return;

        m_bIsAnyInput = false;
        if ((EnvHelper.instance.IsUNITY_IOS() || EnvHelper.instance.IsUNITY_ANDROID()) && !EnvHelper.instance.IsUnity_Editor())
        {
            if (Input.touchCount > 0)
            {
                m_bIsAnyInput = true;
            }
        }
        else
        {
            if (Input.anyKeyDown || Input.anyKey)
            {
                m_bIsAnyInput = true;
            }
        }

        // Input, an active auto search, a network that cannot process messages, or auto combat
        // each restart the idle clock, so ten seconds must pass with none of them.
        if (m_bIsAnyInput || GameManager.gameManager.AutoSearch .IsAutoSearching|| !NetworkSystem.Instance .CanProcessMsg || GameManager.gameManager.IsAutoCombat)
        {
            m_fStartTime = Time.time;
        }

        // Fires once per idle period; the early return above blocks this check until
        // ExitAutoSelectMission clears the flag.
        if (Time.time - m_fStartTime >= m_fDuration)
        {
            EnterAutoSelectMission();
        }
    }

    private void EnterAutoSelectMission()
    {
        m_bIsAutoSelectMission = true;

        List<MissionUnit> list = GameManager.gameManager.MissionManager.GetMissionsByType(EMission_Type.eMT_MainMission);
        // Only the first main mission is checked; with an empty list SetRichangDirty is called
        // instead.
        if (list.Count > 0 && !GameManager.gameManager.MissionManager.IsLevelLimitMainMission(list[0]))
        {
            GameManager.gameManager.MissionManager.SetMainMissionDirty();
        }
        else
        {
            GameManager.gameManager.MissionManager.SetRichangDirty();
        }
    }

    private void ExitAutoSelectMission()
    {
        m_bIsAutoSelectMission = false;
    }

    /// <summary>
    /// -1 means no countdown; any other value counts seconds since OnUIChange saw a cached NPC.
    /// </summary>
    float m_NpcDialogTime = 0f;
        
    Obj_NPC m_CachedNpc = null;
    public void AddNpcDialogCache(Obj_NPC vObjNpc) {
        m_CachedNpc = vObjNpc;
    }

    /// <summary>
    /// Starts true, so no path search is armed until a filtered-input state has been seen once.
    /// </summary>
    private bool previousMain = true;
    public void OnUIChange(UIPathData vPathData)
    {
        if(GameManager.gameManager.PlayerDataPool.MiniMapData.m_isRequestWorldTrans)
            return;
        if(UIManager.Instance ().DicWaitLoad.Count != 0)
            return;
        GameObject obj = UIManager.GetUIByUIInfo(GameDefine_Globe.UIID_NUM.UIID_MAINPLAYER_WORLDMAP);
        if (obj && obj.activeInHierarchy)
        {
            return;
        }

        // While input is filtered, a pending search is cancelled and previousMain is cleared,
        // arming a search for the next UI change that passes.
        if (UIManager.IsFilterInput())
        {
            previousMain = false;
            bNeedSearch = false;
        }
        else
        {
            if ((Obj)m_CachedNpc)
            {
                m_NpcDialogTime = 0f;               
            }
            else if (GameManager.gameManager.MissionManager.IsCanAutoMissionGJ())
            {
                // A search is armed only on return from a filtered state to a UI not in this list.
                // Setting previousMain then blocks further searches until input is filtered again.
                if (!previousMain && vPathData.id != (int)GameDefine_Globe.UIID_NUM.UIID_MAINPLAYER_MOVE &&
                    vPathData.id !=(int)GameDefine_Globe.UIID_NUM.UIID_INPUT_MESSAGEBOX &&
                    vPathData.id != (int)GameDefine_Globe.UIID_NUM.UIID_MAINPLAYER_MIS_MAINPANEL &&
                    vPathData.id != (int)GameDefine_Globe.UIID_NUM.UIID_MAINPLAYER_STORYDIALOG &&
                    vPathData.id != (int)GameDefine_Globe.UIID_NUM.UIID_MAINPLAYER_MIS_MINIMAPPANEL &&
                    vPathData.id != (int)GameDefine_Globe.UIID_NUM.UIID_MAINPLAYER_DUEL_REQUIRE &&
                    vPathData.id !=(int)GameDefine_Globe.UIID_NUM.UIID_MESSAGEBOX &&
                    vPathData.id !=(int)GameDefine_Globe.UIID_NUM.UIID_MAINPLAYER_DATA &&
                    vPathData.id !=(int)GameDefine_Globe.UIID_NUM.UIID_MAINPLAYER_PHOTO &&
                    vPathData.id !=(int)GameDefine_Globe.UIID_NUM.UIID_MAINPLAYER_ASSOCIATION_CREATE &&
                    vPathData.id !=(int)GameDefine_Globe.UIID_NUM.UIID_SYSTEM &&
                    vPathData.id !=(int)GameDefine_Globe.UIID_NUM.UIID_MAINPLAYER_SKILL &&
                    vPathData.id != (int)GameDefine_Globe.UIID_NUM.UIID_MAINPLAYER_BAIBIAN)
                {
                    bNeedSearch = true;
                    previousMain = true;                    
                }
            }
        }
    }

    bool bNeedSearch = false;
    void UpdateNpcDialog()
    {
        if (GameManager.gameManager.PlayerDataPool.MiniMapData.m_isRequestWorldTrans)
            return;
        Obj_MainPlayer main = ObjManager.Instance.MainPlayer;
        if (main == null)
            return;
        if (main.GetCurrentSceneType() == GameDefine_Globe.SCENE_TYPE.SCENE_TYPE_PVP) {
            bNeedSearch = false;
            return;
        }
        if (!NetworkSystem.Instance.CanProcessMsg)
        {
            bNeedSearch = false;
            return;
        }
        if (m_NpcDialogTime != -1)
        {
            m_NpcDialogTime += Time.deltaTime;

            // Example: OnUIChange sets 0, and after frames summing to one second the dialog opens
            // once. The cache is cleared first, so one NPC yields one dialog.
            if (m_NpcDialogTime >= 1f && ((Obj)m_CachedNpc))
            {
                Obj_NPC cache_npc = m_CachedNpc;
                m_CachedNpc = null;
                DialogCore.Instance.ShowNpcDialog(cache_npc);
                m_NpcDialogTime = -1;
            }	
        }

        if (bNeedSearch)
        {
            // The flag is consumed before the checks, so a request that fails them is not retried.
            bNeedSearch = false;
            if (!GameManager.gameManager.AutoSearch.IsAutoSearching && GameManager.gameManager.MissionManager.IsCanAutoMissionGJ())
            {
                List<MissionUnit> list = GameManager.gameManager.MissionManager.GetMissionsByType(EMission_Type.eMT_MainMission);
                if (list.Count > 0 && list[0] != null)
                {
                    MissionUnit missionUnit = list[0];
                    if(!GameManager.gameManager.MissionManager.IsLevelLimitMainMission(missionUnit))
                    {
                        GameManager.gameManager.MissionManager.OnMissionPathSearch(list[0], false);
                    }
                }
            }
        }
    }
}
