/*
 * Drives the on-screen joystick and keyboard controls from Jy_Update, which Awake installs as
 * Game.Hotfix.Joystick_Update. Each call checks a press, then a drag, then a release, and in the
 * editor also ProcessKey, which turns WASD into synthetic screen points fed through the same press
 * and drag code. A press on the joystick collider above any visible UI sets isOnDragMove and
 * places both sprites. Drags move the thumb sprite and turn its offset into a camera-relative
 * world direction, and FindForwardPosit picks a reachable point ahead for RequestMoveTo. Release
 * frees the stick and stops the player; shared state such as fingerId, m_nKeyStatus and the last
 * move target lives on the JoyStickLogic singleton.
 */
using UnityEngine;

using Games;
using Games.LogicObj;
using ixlavo.hotfix;
using ixlavo.main;

public class JoystickLogicHelper : ComponentBase
{
    public override void Awake()
    {
        Game.Hotfix.Joystick_Update = () => { Jy_Update(); };
    }

    private Obj_MainPlayer vMainPlayer { get { return ObjManager.Instance.MainPlayer; } }
    public void TestMouseDown()
    {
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
            // Only the first touch that began this frame is considered, and its fingerId becomes
            // the joystick's tracked finger when that press takes the stick.
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch touch = Input.GetTouch(i);

                if (touch.phase == TouchPhase.Began)
                {
                    // The finger is adopted only when this press is what started the drag, so a
                    // second finger landing during a drag does not take over the stick.
                    bool wasDragging = JoyStickLogic.Instance().isOnDragMove;
                    CommonMouseDown(touch.position);
                    if (!wasDragging && JoyStickLogic.Instance().isOnDragMove)
                        JoyStickLogic.Instance().fingerId = touch.fingerId;
                    return;
                }
            }
        }
    }

    void TestMouseDrag()
    {
        // There is nothing to steer unless a press has already taken the stick.
        if (JoyStickLogic.Instance().isOnDragMove == false)
            return;

        if (EnvHelper.instance.IsUnity_Editor() || EnvHelper.instance.IsUNITY_STANDALONE())
        {
            if (Input.GetMouseButton(0))
            {
                // While a WASD key is held, ProcessKey drives the stick, so mouse drags are
                // ignored.
                if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.W))
                    return;
                CommondMouseDrag(Input.mousePosition);
                return;
            }

        }
        else
        {
            Touch touch = new Touch();
            if (JoyStickLogic.Instance().GetTouchByFingerId(JoyStickLogic.Instance().fingerId, ref touch))
            {
                // Stationary touches of the tracked finger are passed on too, so holding the thumb
                // still keeps re-issuing moves in the same direction.
                if (touch.phase == TouchPhase.Moved || (touch.phase == TouchPhase.Stationary && JoyStickLogic.Instance().fingerId == touch.fingerId && JoyStickLogic.Instance().isOnDragMove))
                {
                    CommondMouseDrag(touch.position);
                }

            }
        }
    }

    private void CommondMouseDrag(Vector3 position)
    {
        // 设置当前的拖拽坐标
        JoyStickLogic.Instance().currentPos = position;
        JoyStickLogic.Instance().centerSprite.position = UICamera.mainCamera.ScreenToWorldPoint(JoyStickLogic.Instance().currentPos);

        // 计算玩家移动方向
        Vector3 d = Vector3.forward;
        {
            // c is the thumb's offset from the base in local space. Squared lengths are compared
            // with squared ranges, which avoids a square root.
            Vector3 c = JoyStickLogic.Instance().centerSprite.localPosition - JoyStickLogic.Instance().backSprite.localPosition;
            float localMagSqu = c.sqrMagnitude;

            // Inside minRange the stick is a dead zone and no move is issued.
            if (localMagSqu < JoyStickLogic.Instance().minRange * JoyStickLogic.Instance().minRange)
            {
                return;
            }
            d = c.normalized;

            // Beyond maxRange the base is pulled along behind the thumb. With maxRange 100 and c =
            // (150, 0), d is (1, 0) and the base is set to the thumb's position minus (100, 0), so
            // the offset becomes exactly 100.
            if (localMagSqu > JoyStickLogic.Instance().maxRange * JoyStickLogic.Instance().maxRange)
            {
                Vector3 vec = -d * JoyStickLogic.Instance().maxRange;
                vec += JoyStickLogic.Instance().centerSprite.localPosition;
                JoyStickLogic.Instance().backSprite.localPosition = vec;
            }
        }

        // Called on every drag that leaves the dead zone, before the flying and move-permission
        // checks.
        vMainPlayer.EnterTempManualModel();

        //飞行处理
        if (!vMainPlayer.IsFlying && (!vMainPlayer.IsCanOperate_Move() || !vMainPlayer.IsCanMoveByJoyStick()))
        {
            return;
        }
        else
        {
            if (vMainPlayer.IsFlying && vMainPlayer.IsCanFly())
            {
                if (vMainPlayer.IsCanFlyOperate)
                {
                    d = d.normalized;
                    // Flight steers by the stick's own direction, not the camera-relative one
                    // computed below. The branch returns whether or not IsCanFlyOperate lets the
                    // move happen.
                    float tmpAngle = JoyStickLogic.Instance().CalculaAngle(-d.y, d.x);

                    CameraLogicHelper.Instance.StopAutoPathingCamera();
                    vMainPlayer.FlyFowardMove(tmpAngle);
                }
                return;
            }
        }
        {
            {
                // 旋转 X
                float dAngle = JoyStickLogic.Instance().GetRatoteAngle(new Vector3(d.x, 0, d.y));

                Vector3 vec = Camera.main.transform.forward;
                vec.y = 0; // 去除 Y 影响，保证在 XZ 平面内
                vec = vec.normalized;

                // A camera looking straight down has a forward with no XZ part, so flattening
                // gives zero; its up vector, flattened, is used as the reference instead.
                if (vec.sqrMagnitude <= float.Epsilon)
                {
                    vec = Camera.main.transform.up;
                    vec.y = 0; // 去除 Y 影响，保证在 XZ 平面内
                    vec = vec.normalized;
                }

                // 等于将相机的前方向量 以 UP 为向量 进行 旋转 dAngle 角度，得到投射角度到 XY 平面方向上
                d = Quaternion.AngleAxis(dAngle, Vector3.up) * vec;

            }

            float tmpThumbMakeMotionAngle = JoyStickLogic.Instance().GetRatoteAngle(new Vector3(d.x, 0, d.z));

            bool bIsMoving = vMainPlayer.IsMoving;

            // Compares the new heading with the one stored at the last accepted move to decide
            // whether the player is still going the same way.
            bool bThumbMakeMotionAngleChangedClose = (Mathf.Abs(tmpThumbMakeMotionAngle - JoyStickLogic.Instance().lastThumbMakeMotionAngle) < JoyStickLogic.Instance().MIN_CHANGE_MOTION_ANGLE);

            bool bMoveCdOver = true;

            Vector3 curretPos = vMainPlayer.ObjTransform.position;


            // Requests are throttled only while the player already moves in nearly the same
            // heading. Both values are squared, so the test is gap² > last²/2. After a request 6
            // units away (36), no new request is sent while the player is more than about 4.24
            // units (18 squared) from that target.
            if (bIsMoving)
            {
                if (bThumbMakeMotionAngleChangedClose)
                {
                    if (JoyStickLogic.Instance().lastMoveDestance > (float)0)
                    {
                        Vector3 vectorDistance = curretPos - JoyStickLogic.Instance().lastMoveTarget;

                        if (vectorDistance.sqrMagnitude > JoyStickLogic.Instance().lastMoveDestance / 2)
                        {
                            bMoveCdOver = false;
                        }
                    }
                }
            }

            Vector3 trueTargetPosit;

            // When throttled, or when no reachable point is found, the previous move request stays
            // in force.
            if (bMoveCdOver && FindForwardPosit(curretPos, d, out trueTargetPosit)) // 有有效的移动点，进行移动
            {
                JoyStickLogic.Instance().lastThumbMakeMotionAngle = tmpThumbMakeMotionAngle;

                if (CameraLogicHelper.Instance.IsOnAutoPathingCamera())
                {
                    CameraLogicHelper.Instance.StopAutoPathingCamera();
                } // end 处于自动寻径

                // Stored squared to match the squared comparison above.
                JoyStickLogic.Instance().lastMoveDestance = (curretPos - trueTargetPosit).sqrMagnitude;
                JoyStickLogic.Instance().lastMoveTarget = trueTargetPosit;
                vMainPlayer.CurUseSkillId = -1;
                vMainPlayer.RequestMoveTo(trueTargetPosit, 0f, true, true, null);
            }

        }
    }

    /// <summary>
    /// Searches for a walkable point straight ahead, starting at
    /// EXPLORATION_DISTANCE_OF_MOVING_FORWARD and shortening by one unit per try down to 1. With a
    /// distance of 5 it tries 5, 4, 3, 2, 1; with 5.5 it tries 5.5 down to 1.5. Returns false for a
    /// flying player or when no distance works.
    /// </summary>
    public bool FindForwardPosit(Vector3 playerPos, Vector3 forward, out Vector3 trueTargetPosit)
    {
        float curDistanceOfMovingForward = JoyStickLogic.Instance().EXPLORATION_DISTANCE_OF_MOVING_FORWARD;
        float minNavSampleDistance = 1f;

        //	测试 玩家 移动
        RaycastHit rayHit = new RaycastHit();
        trueTargetPosit = Vector3.zero;
        if (Singleton<ObjManager>.GetInstance().MainPlayer.IsFlying)
        {
            return false;
        }

        UnityEngine.AI.NavMeshAgent agent = Singleton<ObjManager>.GetInstance().MainPlayer.NavAgent;
        UnityEngine.AI.NavMeshPath path = new UnityEngine.AI.NavMeshPath();

        for (; curDistanceOfMovingForward >= minNavSampleDistance; curDistanceOfMovingForward--)
        {
            // Casts down from 10 units above the probe point onto the Terrain layer only, so the
            // probe follows the ground height ahead.
            bool raycastRet = Physics.Raycast(forward * curDistanceOfMovingForward + playerPos + new Vector3(0, 10, 0), -Vector3.up, out rayHit, 200, LayerMask.GetMask("Terrain"));

            Vector3 targetPointSample = GameManager.gameManager.ActiveScene.GetNavSamplePosition(rayHit.point);
            if (raycastRet && agent.isOnNavMesh)
            {
                // The path goes to the raw terrain hit, but on success the navmesh-sampled point
                // is returned as the move target.
                agent.CalculatePath(rayHit.point, path);

                if (path.status == UnityEngine.AI.NavMeshPathStatus.PathComplete)
                {
                    float dis = 0;
                    float pathDistance = 0;
                    Vector3 beginPoint = playerPos;
                    // Path length is summed corner to corner starting at the player. A complete
                    // route that detours further than the exploration distance is still rejected,
                    // and a shorter probe is tried.
                    foreach (Vector3 corner in path.corners)
                    {
                        dis = Vector3.Distance(beginPoint, corner);
                        pathDistance += dis;
                        beginPoint = corner;
                    }

                    if (pathDistance <= JoyStickLogic.Instance().EXPLORATION_DISTANCE_OF_MOVING_FORWARD)
                    {
                        trueTargetPosit = targetPointSample;
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// In the editor, Space and F take priority over the mouse: they start or stop the auto-pathing
    /// camera and end the check for this frame, so a mouse release in that frame is not processed.
    /// </summary>
    void TestMouseUp()
    {
        if (EnvHelper.instance.IsUnity_Editor() || EnvHelper.instance.IsUNITY_STANDALONE())
        {
            if (Input.GetKey(KeyCode.Space))
            {
                CameraLogicHelper.Instance.StartAutoPathingCamera();
                return;
            }
            else if (Input.GetKey(KeyCode.F))
            {
                CameraLogicHelper.Instance.StopAutoPathingCamera();
                return;
            }
            else if (Input.GetMouseButtonUp(0))
            {
                // A release while WASD is held is ignored, so the keyboard-driven stick stays
                // pressed.
                if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.W))
                    return;
                CommonMouseUp();
                return;
            }
        }
        else
        {
            if (Input.touchCount > 0)
            {
                Touch touch = new Touch();
                // Only the finger adopted in TestMouseDown can release the stick.
                if (JoyStickLogic.Instance().GetTouchByFingerId(JoyStickLogic.Instance().fingerId, ref touch))
                {
                    if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                    {
                        CommonMouseUp();
                    }
                }
            }
        }
    }

    private void CommonMouseUp()
    {
        // Clearing the key bitmask here means any release also resets keyboard steering, so
        // ProcessKey starts from no keys held.
        JoyStickLogic.Instance().m_nKeyStatus = 0;

        if (JoyStickLogic.Instance().isOnDragMove)
        {
            // 拖动方式隐藏摇杆 点击方式一直显示
            if ((int)PlayerPreferenceData.JoyStickSet == (int)PlayerPreferenceData.JoyStickOper.JSO_DragBg)
            {
                JoyStickLogic.Instance().HideBgIcon();
            }

            JoyStickLogic.Instance().ReleaseJoyStick();

            Obj_MainPlayer vMainPlayer = ObjManager.Instance.MainPlayer;
            if (vMainPlayer != null)
            {
                // A flying player stops flying forward only when IsCanFlyOperate allows it; a
                // grounded player is asked to stop walking.
                if (vMainPlayer.IsFlying)
                {
                    if (vMainPlayer.IsCanFlyOperate)
                    {
                        vMainPlayer.StopFlyFoward();
                    }
                }
                else
                {
                    vMainPlayer.RequestStopMove();
                }
            }
        }
    }

    /// <summary>
    /// Keyboard emulation of the joystick and camera, run from Jy_Update in the editor only, after
    /// the mouse checks.
    /// </summary>
    public void ProcessKey()
    {
        if (LoadingWindow.IsLoading)
        {
            return;
        }

        // The old bitmask lets the code tell a release of the last key (non-zero to zero) apart
        // from frames with no key at all.
        int vOldStatus = JoyStickLogic.Instance().m_nKeyStatus;

        // Bits are A 0x01, W 0x02, D 0x04 and S 0x08. Presses are set before releases are cleared,
        // so a key pressed and released in the same frame ends cleared.
        if (Input.GetKeyDown(KeyCode.A))
            JoyStickLogic.Instance().m_nKeyStatus |= 0x01;
        if (Input.GetKeyDown(KeyCode.W))
            JoyStickLogic.Instance().m_nKeyStatus |= 0x02;
        if (Input.GetKeyDown(KeyCode.D))
            JoyStickLogic.Instance().m_nKeyStatus |= 0x04;
        if (Input.GetKeyDown(KeyCode.S))
            JoyStickLogic.Instance().m_nKeyStatus |= 0x08;

        if (Input.GetKeyUp(KeyCode.A))
            JoyStickLogic.Instance().m_nKeyStatus &= (~0x01);
        if (Input.GetKeyUp(KeyCode.W))
            JoyStickLogic.Instance().m_nKeyStatus &= (~0x02);
        if (Input.GetKeyUp(KeyCode.D))
            JoyStickLogic.Instance().m_nKeyStatus &= (~0x04);
        if (Input.GetKeyUp(KeyCode.S))
            JoyStickLogic.Instance().m_nKeyStatus &= (~0x08);

        if (JoyStickLogic.Instance().m_nKeyStatus != 0)
        {
            // Held directions add up: W and D give 0x06 and the point upPosit + rightPosit, a
            // diagonal. The sum is in the base sprite's local space and is converted to world,
            // then to a screen point through the UI camera, so it passes through the same press
            // and drag code as a finger.
            Vector3 vPosition =
                    ((JoyStickLogic.Instance().m_nKeyStatus & 0x01) != 0 ? JoyStickLogic.Instance().leftPosit : Vector3.zero) +
                    ((JoyStickLogic.Instance().m_nKeyStatus & 0x02) != 0 ? JoyStickLogic.Instance().upPosit : Vector3.zero) +
                    ((JoyStickLogic.Instance().m_nKeyStatus & 0x04) != 0 ? JoyStickLogic.Instance().rightPosit : Vector3.zero) +
                    ((JoyStickLogic.Instance().m_nKeyStatus & 0x08) != 0 ? JoyStickLogic.Instance().downPosit : Vector3.zero);

            vPosition = JoyStickLogic.Instance().backSprite.TransformPoint(vPosition);
            vPosition = UICamera.mainCamera.WorldToScreenPoint(vPosition);

            // The synthetic press takes the stick only if that screen point lands on the joystick
            // collider, as CommonMouseDown requires.
            if (JoyStickLogic.Instance().isOnDragMove == false)
            {
                CommonMouseDown(vPosition);
            }

            CommondMouseDrag(vPosition);
        }
        else
        {
            if (vOldStatus != 0)
            {
                CommonMouseUp();
            }
        }

        // Z and X share the m_nKeyCameDisTime accumulator. Each time it passes 0.3 s, the distance
        // changes by 3% of the MAX_DISTANCE to MIN_DISTANCE range; a range from 5 to 25 gives 0.6
        // per step, added for Z and subtracted for X.
        if (Input.GetKey(KeyCode.Z))
        {
            JoyStickLogic.Instance().m_nKeyCameDisTime += Time.deltaTime;
            if (JoyStickLogic.Instance().m_nKeyCameDisTime > 0.3)
            {
                JoyStickLogic.Instance().m_nKeyCameDisTime -= 0.3f;

                float nChangeDistance = (CameraLogicHelper.Instance.MAX_DISTANCE - CameraLogicHelper.Instance.MIN_DISTANCE) * 0.03f;
                CameraLogicHelper.Instance.updateDistanceByPinch(nChangeDistance);
            }
        }

        if (Input.GetKey(KeyCode.X))
        {
            JoyStickLogic.Instance().m_nKeyCameDisTime += Time.deltaTime;
            if (JoyStickLogic.Instance().m_nKeyCameDisTime > 0.3)
            {
                JoyStickLogic.Instance().m_nKeyCameDisTime -= 0.3f;

                float nChangeDistance = (CameraLogicHelper.Instance.MAX_DISTANCE - CameraLogicHelper.Instance.MIN_DISTANCE) * -0.03f;
                CameraLogicHelper.Instance.updateDistanceByPinch(nChangeDistance);
            }
        }

        if (Input.GetKey(KeyCode.Q))
        {
            CameraLogicHelper.Instance.NewSwipe(Vector2.right * JoyStickLogic.Instance().m_nRotateCameraXSpeed * Time.deltaTime);
        }
        if (Input.GetKey(KeyCode.E))
        {
            CameraLogicHelper.Instance.NewSwipe(Vector2.left * JoyStickLogic.Instance().m_nRotateCameraXSpeed * Time.deltaTime);
        }
        if (Input.GetKey(KeyCode.R))
        {
            CameraLogicHelper.Instance.NewSwipe(Vector2.down * JoyStickLogic.Instance().m_nRotateCameraYSpeed * Time.deltaTime);
        }
        // F also stops the auto-pathing camera in TestMouseUp, so in the editor one held key does
        // both.
        if (Input.GetKey(KeyCode.F))
        {
            CameraLogicHelper.Instance.NewSwipe(Vector2.up * JoyStickLogic.Instance().m_nRotateCameraYSpeed * Time.deltaTime);
        }
    }

    /// <summary>
    /// 摇杆 鼠标按下
    /// </summary>
    private void CommonMouseDown(Vector3 position)
    {
        RaycastHit hit = new RaycastHit();

        // The ray has no length limit. The loop compares the joystick collider's raycast depth
        // with the deepest visible UI hit.
        RaycastHit[] hits = Physics.RaycastAll(UICamera.mainCamera.ScreenPointToRay(position));
        /**
         *  优化，当点在ui上时，判断 hit.collider.gameObject.layer == 5， 点是否在ui下，应该以最后一个（层级最大的）ui 为准，而不是以第一个进行判断
         */
        int tUILayerDepth = -1;   // 存储层深度
        int tJoystickDepth = -1;  // 存储摇杆的深度
        for (int i = 0; i < hits.Length; ++i)
        {
            GameObject obj = hits[i].collider.gameObject;
            if (obj.layer == (int)Games.GlobeDefine.GamePublicStruct.LAYER_INDEX.UI)
            {
                if(UITool.IsHitVisibal(hits[i].point, obj))
                { 
                    int tDepth = NGUITools.CalculateRaycastDepth(obj);
                    if (tUILayerDepth < tDepth)
                    {
                        tUILayerDepth = tDepth;
                    }
                }
            }
            else if (obj.layer == (int)Games.GlobeDefine.GamePublicStruct.LAYER_INDEX.DLG ||
                obj.layer == (int)Games.GlobeDefine.GamePublicStruct.LAYER_INDEX.BLOCK_INPUT)
            {
                // A DLG or BLOCK_INPUT hit vetoes the press: both depths reset to -1, discarding
                // earlier hits, and the loop stops.
                tUILayerDepth = -1;
                tJoystickDepth = -1;
                break;
            }
            else if (obj.layer == (int)Games.GlobeDefine.GamePublicStruct.LAYER_INDEX.COLLIDER)
            {
                // If several COLLIDER hits occur, the last one in the hit array sets both the
                // depth and the hit point.
                tJoystickDepth = NGUITools.CalculateRaycastDepth(obj);
                hit = hits[i];
            }
        }

        // 点击到摇杆上
        if (tJoystickDepth >= 0 && tJoystickDepth > tUILayerDepth)
        {

            // 点击方式 显示
            if ((int)PlayerPreferenceData.JoyStickSet == (int)PlayerPreferenceData.JoyStickOper.JSO_DragBg)
            {
                JoyStickLogic.Instance().ShowBgIcon();
            }

            if (JoyStickLogic.Instance().isOnDragMove && JoyStickLogic.Instance().currentPos != position)   // 在进行其他触控，本次触控点不处理
            {
                return;
            }

            JoyStickLogic.Instance().MoveStyle = JoyStickLogic.eMoveStyle.MS_JOYSTICK;
            JoyStickLogic.Instance().currentPos = position;
            // Both sprites start at the hit point, so the first drag measures the thumb's offset
            // from where the press landed.
            JoyStickLogic.Instance().centerSprite.position = hit.point;
            JoyStickLogic.Instance().backSprite.position = hit.point;
            JoyStickLogic.Instance().isOnDragMove = true;
            // Reset so the heading throttle in CommondMouseDrag compares against
            // LAST_THUMB_DEFAULT_MOVE_ANGLE instead of the previous drag's angle.
            JoyStickLogic.Instance().lastThumbMakeMotionAngle = JoyStickLogic.Instance().LAST_THUMB_DEFAULT_MOVE_ANGLE;
        }

    }

    /// <summary>
    /// Nothing runs without a main player or a JoyStickLogic instance, or while the player is dead.
    /// vMainPlayer is read from ObjManager each time and is tested for null before IsDie is called.
    /// </summary>
    public void Jy_Update()
    {
        if (vMainPlayer == null)
        {
            return;
        }

        if (JoyStickLogic.Instance() == null)
            return;

        //玩家死亡时禁止摇杆
        if (vMainPlayer.IsDie())
        {
            return;
        }

        //  测试 玩家 点击鼠标左键按下
        TestMouseDown();
        // 玩家 拖拽 持续
        TestMouseDrag();
        // 鼠标左键抬起
        TestMouseUp();

        // Keyboard emulation runs only in the editor, although the mouse checks above also accept
        // standalone builds.
        if (EnvHelper.instance.IsUnity_Editor())
        {
            ProcessKey();
        }
    }


}
