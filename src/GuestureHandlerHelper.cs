/*
 * Routes player input into camera and movement control. Awake installs drag, pinch and game-event
 * handlers on Game.Hotfix and registers the component with TimerManager.Inst. Update checks the
 * press (TestMouseDown) and then the release (TestMouseUp). In the editor or standalone builds
 * that input is the left mouse button; on touch devices it is the tracked finger. A press over
 * visible UI or the COLLIDER layer sets GuestureHandler.instance.m_isClickOnUILayer, and the next
 * release clears that flag instead of moving. Otherwise a release that hits TERRAIN asks the main
 * player to walk there, unless a camera drag, pinch, flight or other blocking state is active.
 */
using UnityEngine;
using Games;
using Games.LogicObj;
using ixlavo.hotfix;
using ixlavo.main;

public class GuestureHandlerHelper : ComponentBase
{
    public override void Awake()
    {
        Game.Hotfix.OnDragGesture = (g) => { OnMyDrag(g); }; // 无法直接 = OnMyDrag,在Execute 无法成功赋值,错误：The delegate is not of type System.Action<DragGesture>
        Game.Hotfix.OnPinchGesture = (g) => { OnPinch(g); };
        Game.Hotfix.ProcessEvent = (g) => { _ProcessEvent(g); };

        TimerManager.Inst.AddComponentBase(this);
    }

    public override void Update()
    {

        // Every path below reads GuestureHandler.instance fields, so nothing runs until that
        // handler exists.
        if (GuestureHandler.instance == null)
            return;

        // The press is checked before the release, so a press over UI in this frame sets
        // m_isClickOnUILayer before the release check in the same frame reads it.
        TestMouseDown();
        TestMouseUp();
    }


    private void OnMyDrag(DragGesture gesture)
    {
        // A null gesture marks the end of a drag and clears IsOnDragCamera, which lets
        // CommonMouseUp accept taps again. A non-null gesture keeps the flag set and turns
        // DeltaMove into a camera swipe.
        if (gesture == null)
        {
            if (CameraLogicHelper.Instance != null)
            {
                CameraLogicHelper.Instance.IsOnDragCamera = false;
            }
        }
        else
        {
            if (CameraLogicHelper.Instance != null)
            {
                CameraLogicHelper.Instance.IsOnDragCamera = true;
                CameraLogicHelper.Instance.NewSwipe(gesture.DeltaMove);
            }
        }
    }
    private void OnPinch(PinchGesture gesture)
    {
        // While the camera is jumping every pinch phase is dropped, including the end phase, so
        // IsCanCheckAutoSkipCollission and Pinching keep whatever values they had.
        if (CameraLogicHelper.Instance != null && CameraLogicHelper.Instance.IsJumping)
            return;

        if (gesture.Phase == ContinuousGesturePhase.Started)
        {
            // A pinch that starts while the joystick is dragged never sets Pinching. Its Updated
            // phases then change nothing and its end phase does not start delayPinchOver.
            if (JoyStickLogic.Instance().IsOnDragMove)
                return;

            GuestureHandler.instance.Pinching = true;
            if (CameraLogicHelper.Instance != null)
            {
                CameraLogicHelper.Instance.IsCanCheckAutoSkipCollission = false;
            }
        }
        else if (gesture.Phase == ContinuousGesturePhase.Updated)
        {
            if (GuestureHandler.instance.Pinching == true)
            {
                // The value is negated, so spreading fingers (positive Delta) passes a negative
                // value to updateDistanceByPinch. For example, a Delta worth 2 cm with
                // pinchScaleFactor 0.5 gives -1.
                float scale = -FingerGesturesExtensions.Centimeters(gesture.Delta) * GuestureHandler.instance.pinchScaleFactor;

                if (CameraLogicHelper.Instance != null)
                {
                    CameraLogicHelper.Instance.updateDistanceByPinch(scale);
                }
            }
        }
        else
        {
            // Any phase other than Started or Updated is treated as the end of the pinch.
            if (CameraLogicHelper.Instance != null)
            {
                CameraLogicHelper.Instance.IsCanCheckAutoSkipCollission = true;
            }
            if(GuestureHandler.instance.Pinching == true)
            {
                // Pinching is left true by this method and the delayed end is handed to the
                // delayPinchOver coroutine; while Pinching stays true, CommonMouseUp ignores
                // releases.
                StartCoroutineManager.inst.ProcessFun(GuestureHandler.instance.delayPinchOver());
            }
        }
    }
    private Obj_MainPlayer MainPlayer { get { return ObjManager.Instance.MainPlayer; } }
    /// <summary>
    /// Records the start of a press: in the editor or standalone builds the left mouse button,
    /// elsewhere the first touch that began this frame. Presses made while the player is dead are
    /// ignored entirely.
    /// </summary>
    void TestMouseDown()
    {
        if (MainPlayer != null)
        {
            //玩家死亡时禁止移动
            if (MainPlayer.IsDie())
            {
                return;
            }
        }
        //  测试 玩家 移动（编辑器、WINDOWS 下 测试）
        if (EnvHelper.instance.IsUnity_Editor() || EnvHelper.instance.IsUNITY_STANDALONE())
        {
            if (Input.GetMouseButtonDown(0))
            {
                CommonMouseDown(Input.mousePosition);
                return;
            }
        }
        else
        {
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch touch = Input.GetTouch(i);

                if (touch.phase == TouchPhase.Began)
                {
                    // The finger is remembered so TestMouseUp reacts only to the release of this
                    // same finger, not to other touches.
                    GuestureHandler.instance.fingerId = touch.fingerId;
                    OutLog.Log(OutLogType.TouchEvent, "TestMouseDown #3 fingerId=" + GuestureHandler.instance.fingerId);
                    CommonMouseDown(touch.position);
                    return;
                }
            }
        }
    }

    private void CommonMouseDown(Vector3 position)
    {
        if (GuestureHandler.instance == null)
            return;

        {
            // Casts through the UI camera up to 100 units. The loop stops at the first hit that
            // qualifies, since one is enough to mark the press as belonging to the interface.
            RaycastHit[] hits = Physics.RaycastAll(UICamera.mainCamera.ScreenPointToRay(position), 100.0f);
            for (int i = 0; i < hits.Length; i++)
            {
                RaycastHit hit = hits[i];
                if (hit.collider.gameObject.layer == (int)(Games.GlobeDefine.GamePublicStruct.LAYER_INDEX.UI)
                    || (hit.collider.gameObject.layer == (int)Games.GlobeDefine.GamePublicStruct.LAYER_INDEX.DLG))
                {
                    UIWidget wget = hit.collider.gameObject.GetComponent<UIWidget>();
                    // A UI or DLG collider counts only where UITool.IsHitVisibal accepts the hit
                    // point; otherwise the loop goes on to later hits.
                    if (UITool.IsHitVisibal(hit.point, hit.collider.gameObject))
                    {
                        if (!GuestureHandler.instance)
                            break;

                        GuestureHandler.instance.m_isClickOnUILayer = true;
                        break;
                    }
                }
                else if (hit.collider.gameObject.layer == (int)Games.GlobeDefine.GamePublicStruct.LAYER_INDEX.COLLIDER)
                {
                    if (!GuestureHandler.instance)
                        break;

                    GuestureHandler.instance.m_isClickOnUILayer = true;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Turns a release into a walk order. The checks run in order and any one of them can end the
    /// method.
    /// </summary>
    private void CommonMouseUp(Vector3 position)
    {
        Obj_MainPlayer vMainPlayer = ObjManager.Instance.MainPlayer;

        if (vMainPlayer == null)
            return;
        // The flag is consumed here, so one press on the interface swallows exactly the next
        // release and later taps move the player again.
        if (GuestureHandler.instance.m_isClickOnUILayer)
        {
            GuestureHandler.instance.m_isClickOnUILayer = false;
            return;
        }
        if (UIManager.IsFilterInput())
            return;

        {
            if (CameraLogicHelper.Instance.IsOnDragCamera)
                return;
        }

        if (GuestureHandler.instance.Pinching)
            return;

        if (vMainPlayer.IsFlying)
        {
            return;
        }

        //相机为空
        if (Camera.main == null)
            return;

        //玩家在组队飞行中，不让点地设置行走目标点
        if (vMainPlayer.IsInTeamShipCanNotMove())
        {
            return;
        }

        if (vMainPlayer.NavAgent == null || vMainPlayer.NavAgent.enabled == false)
        {
            return;
        }

        RaycastHit hit;
        // -(1 << 11) - (1 << 2) - 1 is -2048 - 4 - 1 = -2053, which equals ~2052, so the ray tests
        // every layer except 2 and 11. Only a TERRAIN hit then leads to movement.
        if (Physics.Raycast(Camera.main.ScreenPointToRay(position), out hit, 100.0f, -(1 << 11) - (1 << 2) - 1))
        {
            if (hit.collider.gameObject.layer != (int)Games.GlobeDefine.GamePublicStruct.LAYER_INDEX.TERRAIN)
                return;

            //鼠标点击地面，按照一定规则播放特效
            GameManager.gameManager.SoundManager.PlaySoundEffect(22021);

            //玩家主角移动逻辑
            Vector3 dest = GameManager.gameManager.ActiveScene.GetNavSamplePosition(hit.point);
            UnityEngine.AI.NavMeshAgent agent = vMainPlayer.NavAgent;
            UnityEngine.AI.NavMeshPath path = new UnityEngine.AI.NavMeshPath();
            // The path runs from the agent to the navmesh-sampled point, and the walk goes ahead
            // only when the path is PathComplete; partial or invalid paths leave the player where
            // it is.
            agent.CalculatePath(dest, path);
            if (path.status == UnityEngine.AI.NavMeshPathStatus.PathComplete)
            {
                // During auto search or auto combat, the first tap only shows a tip and raises
                // TempManualClickCount to 1. The second tap reaches 2, calls EnterTempManualModel
                // and falls through to the move. Once IsTempManualModel is true the counter is
                // skipped.
                if (GameManager.gameManager.AutoSearch.IsAutoSearching || GameManager.gameManager.IsAutoCombat)
                {
                    if (vMainPlayer.IsTempManualModel == false)
                    {
                        vMainPlayer.TempManualClickCount++;
                        if (vMainPlayer.TempManualClickCount >= 2)
                        {
                            vMainPlayer.EnterTempManualModel();
                        }
                        else
                        {
                            MessageTipManager.ShowTips(ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex("#{3803}"));
                            return;
                        }
                    }
                }
                if (vMainPlayer.IsCanOperate_Move())
                {
                    vMainPlayer.CurUseSkillId = -1;
                    // If the move request is refused, the player is stopped instead.
                    if (!vMainPlayer.RequestMoveTo(dest, 0, true))
                    {
                        vMainPlayer.RequestStopMove();
                    }

                    // 出发点位置特效                    
                    if (GuestureHandler.instance.clickEffect_last != null)
                    {
                        // Deactivating before repositioning and then reactivating makes the
                        // marker's OnEnable run again at the new destination, even if it was
                        // already showing.
                        GuestureHandler.instance.clickEffect_last.SetActive(false);
                        GuestureHandler.instance.clickEffect_last.transform.position = dest;
                        GuestureHandler.instance.clickEffect_last.SetActive(true);
                    }

                    vMainPlayer.CurUseSkillId = -1;
                    vMainPlayer.MoveTarget = null;

                    UIManager.Instance().CloseOrOpenAutoFindWayUI(false);
                }
                else
                {
                    // When the player can't act now, the destination is kept as NextBehav MOVE
                    // with NextDest instead of being dropped.
                    vMainPlayer.NextBehav = Games.LogicObj.NextBehavior.MOVE;
                    vMainPlayer.NextDest = dest;
                }
            }
        }
    }


    /// <summary>
    /// 测试 鼠标抬起 
    /// </summary>
    void TestMouseUp()
    {
        if (MainPlayer != null)
        {
            //玩家死亡时禁止移动
            if (MainPlayer.IsDie())
            {
                return;
            }
        }

        if (JoyStickLogic.Instance() == null)
            return;

        // While the joystick is being dragged, releases belong to the joystick and never become
        // tap-to-move.
        if (JoyStickLogic.Instance().IsOnDragMove == true)
            return;

        if (EnvHelper.instance.IsUnity_Editor() || EnvHelper.instance.IsUNITY_STANDALONE())
        {
            if (Input.GetMouseButtonUp(0))
            {
                CommonMouseUp(Input.mousePosition);
                return;
            }
        }
        else
        {
            Touch touch = new Touch();
            // Only the finger saved in TestMouseDown is looked up, and its Ended or Canceled phase
            // counts as the release.
            if (Input.touchCount > 0 && GuestureHandler.instance.GetTouchByFingerId(GuestureHandler.instance.fingerId, ref touch))
            {
                if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                {
                    CommonMouseUp(touch.position);
                }
            }
        }
    }





    /// <summary>
    /// Invoked through Game.Hotfix.ProcessEvent, which Awake assigns; dispatches on EventID.
    /// </summary>
    public void _ProcessEvent(Games.Events.GameEvent _event)
    {
        switch (_event.EventID)
        {
            case Games.GlobeDefine.GameDefine_Globe.EVENT_DEFINE.EVENT_BEGIN_CHANGE_SCENE:
                {
                    int nMapId = _event.GetIntParam(0);
                }
                break;
            case Games.GlobeDefine.GameDefine_Globe.EVENT_DEFINE.EVENT_END_CHANGE_SCENE:
                {
                    int nMapId = _event.GetIntParam(0);
                    // OnPlayerLeaveScene is called only when a main player exists at the end of
                    // the scene change.
                    if (ObjManager.Instance.MainPlayer != null)
                        ObjManager.Instance.MainPlayer.OnPlayerLeaveScene();

                }
                break;
            case Games.GlobeDefine.GameDefine_Globe.EVENT_DEFINE.EVENT_MISSION_COLLECTITEM:
                GameManager.gameManager.MissionManager.OnItemChange();
                break;
            case Games.GlobeDefine.GameDefine_Globe.EVENT_DEFINE.EVENT_ATTACK_MONSTER:
                {
                    int target_guid = _event.GetIntParam(0);
                    int place = _event.GetIntParam(1);
                    int pos = _event.GetIntParam(2);
                }
                break;
            case Games.GlobeDefine.GameDefine_Globe.EVENT_DEFINE.EVENT_MAIL_ADD_ATTACH:
                {
                    int target_guid = _event.GetIntParam(2);

                    Obj obj = ObjManager.Instance.FindObjInScene(target_guid);
                    if (obj != null && obj.rootObj)
                    {
                        if (obj.ObjType == Games.GlobeDefine.GameDefine_Globe.OBJ_TYPE.OBJ_ITEM ||
                            obj.ObjType == Games.GlobeDefine.GameDefine_Globe.OBJ_TYPE.OBJ_NPC)
                        {

                        }
                    }
                }
                break;
            case Games.GlobeDefine.GameDefine_Globe.EVENT_DEFINE.EVENT_ATTACH_DROPED:
            case Games.GlobeDefine.GameDefine_Globe.EVENT_DEFINE.EVENT_ADD_GUILDMEMBER:
            case Games.GlobeDefine.GameDefine_Globe.EVENT_DEFINE.EVENT_DEL_GUILDMEMBER:
                {
                    int guid = _event.GetIntParam(0);
                }
                break;
        }
    }
}
