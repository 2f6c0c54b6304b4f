/*
 * Watches the main player's distance from this component's object and moves the client into and
 * out of a statue area. A flag turns the 15-unit proximity test into one enter call and one exit
 * call per visit. Entering closes the showcase, hides the right menu, forces the 3D camera and
 * targets the nearest king statue; leaving undoes the menu and camera changes. Enable and disable
 * events matching this object's name add or remove a subscription that re-targets the nearest
 * statue after each map change.
 */
using UnityEngine;
using Games.LogicObj;
using Shark;
using Games.GlobeDefine;

public class CheckDistanceKingMoBai : ComponentBase
{
    private bool m_bIsOpMoBaiPanel = false; // 确保只打开一次

    public override void Awake()
    {
        // Runs the enable handler with its own root name at startup, so if IsEqualObjName accepts
        // that name the map-change subscription exists before any enable event arrives.
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnMapKingObjEnable, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnMapKingObjDisable, HandleOnDisable);
    }

    void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str)) { return; }
        CEventManager.Instance.RegisterEvent(EEventType.OnChangeMapComplete, SelectNpc);
    }

    void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str)) { return; }
        CEventManager.Instance.UnRegisterEvent(EEventType.OnChangeMapComplete, SelectNpc);
    }

    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnMapKingObjEnable, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnMapKingObjDisable, HandleOnDisable);
    }

    public override void Update()
    {
        FixedUpdate();
    }

    /// <summary>
    /// Called from Update each frame. Example: the player walks on foot to 14 units away, the flag
    /// flips to true and OnEnterKingArea runs once; staying inside does nothing more; moving to 16
    /// units or taking off flips it back and OnExitKingArea runs once. With no main player the flag
    /// is left as it is.
    /// </summary>
    private void FixedUpdate()
    {
        Obj_MainPlayer mainPlayer = ObjManager.Instance.MainPlayer;
        if (mainPlayer != null)
        {
            if (Vector3.Distance(rootTransform.position, ObjManager.Instance.MainPlayer.rootTransform.position) <= 15f && mainPlayer.IsFlying == false)
            {
                // 打开帝王膜拜ui面板
                if (m_bIsOpMoBaiPanel == false)
                {
                    m_bIsOpMoBaiPanel = true;
                    OnEnterKingArea();
                }
            }
            else
            {
                if (m_bIsOpMoBaiPanel == true)
                {
                    m_bIsOpMoBaiPanel = false;
                    OnExitKingArea();
                }
            }
        }
    }

    void OnEnterKingArea()
    {
        CEventManager.Instance.FireEvent(EEventType.OnCloseShowCase);
        CEventManager.Instance.FireEvent(EEventType.OnEnableRightMenu, false);

        if (CameraLogicHelper.Instance.Is3DMode == false)
        {
            CameraLogicHelper.Instance.Set3DMode(true);
            CEventManager.Instance.FireEvent(EEventType.OnRefresDevicePitchAngle);
        }
        else
        {
            CameraLogicHelper.Instance.ResetCameraPos();
        }

        SelectNpc();
    }
    void OnExitKingArea()
    {
        CEventManager.Instance.FireEvent(EEventType.OnCloseKingMoBaiPanel);
        CEventManager.Instance.FireEvent(EEventType.OnEnableRightMenu, true);

        Obj_MainPlayer mainPlayer = ObjManager.Instance.MainPlayer;
        // Restores the camera only when the saved preference differs from the current mode and the
        // player is on foot, since entering may have forced 3D.
        if (mainPlayer != null && PlayerPreferenceData.IsSet3DView != CameraLogicHelper.Instance.Is3DMode && !mainPlayer.IsFlying)
        {
            CameraLogicHelper.Instance.Set3DMode(PlayerPreferenceData.IsSet3DView);
            CEventManager.Instance.FireEvent(EEventType.OnRefresDevicePitchAngle);
        }
    }

    void SelectNpc()
    {
        // 如果有帝王膜拜雕像,自动选择距离最近的雕像
        Obj_MainPlayer mainPlayer = ObjManager.Instance.MainPlayer;
        if (mainPlayer == null)
        {
            return;
        }

        var npcs = ObjManager.Instance.FindNpcLstByType(NPCType.KingStatue);
        if (npcs.Count > 0)
        {
            // Uses 2D distance, unlike the 3D area check, and skips null entries; if every entry
            // is null the index stays -1 and nothing is selected.
            int nMinDistanceIndex = -1;
            float fMinDistance = float.MaxValue;

            for (int i = 0; i < npcs.Count; i++)
            {
                var npc = npcs[i];
                if (npc == null)
                {
                    continue;
                }

                float fDistance = MyUtility.GetDistance2D(mainPlayer.Position, npc.Position);
                if (fDistance < fMinDistance)
                {
                    fMinDistance = fDistance;
                    nMinDistanceIndex = i;
                }
            }

            if (nMinDistanceIndex >= 0 && nMinDistanceIndex < npcs.Count)
            {
                var statue = npcs[nMinDistanceIndex];
                if (statue != null)
                {
                    mainPlayer.OnSelectTarget(statue);
                }
            }
        }
    }
}
