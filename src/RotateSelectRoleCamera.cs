/*
 * Drives the character-select camera: at startup it parents the main camera under a node of an
 * instantiated animation prefab, so camera clips and scripted moves share one rig. Finger drags
 * that begin on the role background either rotate the model through SelectLogic or orbit the
 * camera within clamped angles. Pinches glide the camera between two poses set by SetPinchPos.
 * SetAutoRotate eases the camera along a per-nMenPai curve to a target pose. Update runs drag,
 * auto-move and pinch in that order, and all three write the camera transform, so a later step
 * overrides an earlier one in the same frame.
 */
using System;
using UnityEngine;
using System.Linq;

// 斜坡动画数量要与门派数量对应，目前根据门派id定义数组为生成的动画配置
public class RotateSelectRoleCamera : ComponentBase
{
    public SelectRoleUILogic SelectLogic;
    public GameObject CameraAnimPrefab; //irr暂时的摄像机动画，写死
    public bool IsRotateCamera;
    public GameObject RoleBackground; //拖到的区域
    public AnimationCurve[] AnimaCurveList; // 动画模型移动的曲线

    public float MaxAngleX = 10.0f;//x轴旋转的最大角度
    public float MaxAngleY = 35.0f;//y轴旋转的最大角度
    public float Speed = 1;
    public Vector3 CenterPosition = Vector3.zero;
    public float Distance = 10;

    public float pinchTime = 0.5f;
    public float pinchDestance;
    public bool isPinch;
    public Vector3 pinchStartPos = Vector3.zero;
    public Vector3 pinchTargetPos = Vector3.zero;
    public Quaternion pinchStartRotate = Quaternion.identity;
    public Quaternion pinchTargetRotate = Quaternion.identity;
    public bool isDrag;
    public Vector3 touchDeltaPosition = Vector3.zero;
    /// <summary>
    /// Index of the finger that owns the current drag; -1 means no finger, and events from any
    /// other finger are ignored.
    /// </summary>
    int dragindex = -1;

    /// <summary>
    /// Centre angles for the drag clamp in RotateCameraMove; SetCameraRotation sets them and a
    /// finished auto-move updates them.
    /// </summary>
    private float AngleX;
    private float AngleY;

    private Vector3 OriginPosition = Vector3.zero;
    private Quaternion OriginRotation = Quaternion.identity;
    private Vector3 TargetPosition = Vector3.zero;
    private Quaternion TargetRotation = Quaternion.identity;

    /// <summary>
    /// Length of the auto-move in seconds, taken from the last key of the chosen curve; a start
    /// time of -1 means no move is running.
    /// </summary>
    private float AutoMoveDuration;
    private float AutoMoveStartTime;
    private Vector3 TargetAngle = Vector3.zero;
    private int AutoMoveMenPai = -1; // 做斜坡的门派

    Vector3 pinchMoveTarget = Vector3.zero;
    float pinchStartTime;

    Vector3 pinchNowPos = Vector3.zero;
    Quaternion pinchNowRotate = Quaternion.identity;

    Quaternion pinchMoveTargetRotate = Quaternion.identity;

    Camera ShowCamera;
    Transform Bind; //绑定摄像机骨骼节点
    Animation CameraAnim;

    public override void Awake()
    {
        // Must run before the Instantiate below, because it assigns CameraAnimPrefab from the
        // AttributeList.
        InitAttr();

        GameObject prefab = GameObject.Instantiate(CameraAnimPrefab);
        CameraAnim = prefab.GetComponent<Animation>();
        Bind = CameraAnim.transform.Find("cam_rot/Camera001/cam_guadian");
        ShowCamera = Camera.main;
        ShowCamera.fieldOfView = 60.0f;
        GameObject cameraObj = ShowCamera.gameObject;
        cameraObj.SetActive(false);
        // With the camera a child of the bind node at zero local offset, playing a clip on
        // CameraAnim moves the camera with that node.
        cameraObj.transform.parent = Bind;
        cameraObj.transform.localPosition = Vector3.zero;
        cameraObj.transform.localRotation = Quaternion.identity;
        cameraObj.transform.localScale = Vector3.one;
        cameraObj.SetActive(true);
    }

    public override void Dispose()
    {
        OnDestroy();
    }

    /// <summary>
    /// Pulls the prefab (entry 2) and four curves from the root's AttributeList and resets drag,
    /// pinch and auto-move state. It also registers OnMyDrag and OnPinch as delegates on an added
    /// RecognizerCallBack, and points both recognizers at rootObj using those same message names.
    /// </summary>
    void InitAttr()
    {
        AttributeList attr = rootObj.GetComponent<AttributeList>();
        MaxAngleX = 10.0f;
        MaxAngleY = 35.0f;
        Speed = 1.0f;
        Distance = 10;
        CameraAnimPrefab = attr.m_lstGameObj[2];
        IsRotateCamera = false;

        RoleBackground = rootTransform.Find("RoleBg").gameObject;
        AnimaCurveList = new AnimationCurve[4];
        AnimaCurveList[0] = attr.m_lstAnimCurve[0];
        AnimaCurveList[1] = attr.m_lstAnimCurve[1];
        AnimaCurveList[2] = attr.m_lstAnimCurve[2];
        AnimaCurveList[3] = attr.m_lstAnimCurve[3];
        pinchDestance = 0;
        pinchTime = 0.5f;
        isPinch = false;
        isDrag = false;
        dragindex = -1;

        AngleX = 0;
        AngleY = 0;

        AutoMoveMenPai = -1;

        pinchStartTime = 0;

        RecognizerCallBack callback = rootObj.AddComponent<RecognizerCallBack>();
        callback.DragDel = OnMyDrag;
        callback.PinchDel = OnPinch;

        PinchRecognizer pinch = rootTransform.Find("FingerGestures").GetComponent<PinchRecognizer>();
        pinch.EventMessageName = "OnPinch";
        pinch.EventMessageTarget = rootObj;

        DragRecognizer drag = rootTransform.Find("FingerGestures").GetComponent<DragRecognizer>();
        drag.EventMessageName = "OnMyDrag";
        drag.EventMessageTarget = rootObj;
        

    }

    public override void Update()
    {
        UpdateMove();
        UpdateAutoMove();
        UpdatePinch();
    }

    void OnDestroy()
    {
        if (ShowCamera == null)
        {
            return;
        }
        GameObject cameraObj = ShowCamera.gameObject;
        cameraObj.SetActive(false);
        // The camera is detached before the animation instance is destroyed; as a child it would
        // be destroyed along with it.
        cameraObj.transform.parent = null;
        if (CameraAnim != null)
        {
            GameObject.Destroy(CameraAnim.gameObject);
        }
        cameraObj.SetActive(true);
    }

    public void SetCaneraFOV(float fov)
    {
        ShowCamera.fieldOfView = fov;
    }

    /// <summary>
    /// Casts the camera's view ray onto the z = 0 plane to find the orbit centre. The formula
    /// reduces to -pos.z / forward.z: a camera at z = -10 looking along +z gives distance 10, a
    /// centre on z = 0, and Distance 10.
    /// </summary>
    public void UpdatePos()
    {
        if (ShowCamera == null)
        {
            return;
        }
        Transform cameraTransform = ShowCamera.transform;
        float distance = -Vector3.Dot(Vector3.back, cameraTransform.position) / Vector3.Dot(Vector3.back, cameraTransform.forward);
        CenterPosition = cameraTransform.position + distance * cameraTransform.forward;
        Distance = Vector3.Distance(cameraTransform.position, CenterPosition);
    }

    public void SetPinchPos(Vector3 oriPos, Vector3 tarPos, Quaternion oriRot, Quaternion tarRot)
    {
        pinchStartPos = oriPos;
        pinchTargetPos = tarPos;
        pinchStartRotate = oriRot;
        pinchTargetRotate = tarRot;
    }

    public void PlayCameraAnimation(string strAnimaName)
    {
        if (ShowCamera != null)
        {
            // Zeroes the local offset so the clip starts exactly on the bind node, undoing any
            // drag, pinch or auto-move offset.
            ShowCamera.transform.localPosition = Vector3.zero;
            ShowCamera.transform.localRotation = Quaternion.identity;
        }
        if (CameraAnim != null)
        {
            CameraAnim.Play(strAnimaName); //play
        }
    }

    public void SetCameraPostion(Vector3 position, Quaternion rotation)
    {
        if (CameraAnim != null)
        {
            // Stops the clip so the animated bind node stops moving the camera away from the pose
            // set here.
            CameraAnim.Stop();
        }
        if (ShowCamera != null)
        {
            ShowCamera.transform.position = position;
            ShowCamera.transform.rotation = rotation;
        }
    }

    /// <summary>
    /// Starts an eased move from the camera's current pose to pos/rot, timed by the curve for
    /// nMenPai. Integer division picks the curve: nMenPai 20 gives index 1. Only values 10 to 49
    /// map into the four curves; anything lower or higher throws an index exception.
    /// </summary>
    public void SetAutoRotate(int nMenPai, Vector3 pos, Vector3 rot)
    {
        TargetAngle = rot;
        OriginPosition = ShowCamera.transform.position;
        OriginRotation = ShowCamera.transform.rotation;

        TargetPosition = pos;
        TargetRotation = Quaternion.Euler(rot.x, rot.y, rot.z);

        AutoMoveMenPai = nMenPai; // 锁定角色做斜坡动画
        AutoMoveDuration = AnimaCurveList[nMenPai / 10 - 1].keys.Last().time;
        AutoMoveStartTime = Time.time;

        if (CameraAnim != null)
        {
            CameraAnim.Stop();
        }
    }

    public void SetCameraRotation(float fAngleX, float fAngleY)
    {
        AngleX = fAngleX;
        AngleY = fAngleY;
    }

    public bool IsAutoMoving()
    {
        // AutoMoveStartTime starts at 0 and StopAutoMove or completion set it to -1, so this is
        // true only after SetAutoRotate and before the move ends.
        return AutoMoveStartTime > 0;
    }

    public void StopAutoMove()
    {
        AutoMoveStartTime = -1;
        AutoMoveDuration = -1;
        AutoMoveMenPai = -1;
    }

    void UpdateMove()
    {
        if (!isDrag)
        {
            return;
        }
        if (IsRotateCamera)
        {
            RotateCameraMove();
            return;
        }
        //角色随手指转动，叫拖拽才有意义，现在这个相当于转macamera

        SelectLogic.RotateModelMove(touchDeltaPosition);
    }

    /// <summary>
    /// Converts drag delta into yaw and pitch scaled by frame time, then places the camera Distance
    /// back from CenterPosition along its forward axis, orbiting that point. Does nothing while a
    /// clip plays.
    /// </summary>
    void RotateCameraMove()
    {
        if (null != CameraAnim && CameraAnim.isPlaying)
        {
            return;
        }
        float fSpeed = Speed * Time.deltaTime;
        float sx = touchDeltaPosition.x * fSpeed;
        float sy = touchDeltaPosition.y * fSpeed;
        Vector3 euler = ShowCamera.transform.rotation.eulerAngles;
        // Euler angles come back in 0..360; shifting them to -180..180 lets the clamp compare them
        // with AngleX/AngleY. Otherwise 350 degrees would read as far from 0 instead of -10.
        if (euler.y > 180)
        {
            euler.y -= 360;
        }
        if (euler.x > 180)
        {
            euler.x -= 360;
        }

        euler = euler + new Vector3(-sy, sx, 0);
        //纵向转动范围
        if ((euler.x - AngleX) > (MaxAngleX / 2))
        {
            euler.x = AngleX + (MaxAngleX / 2);
        }
        if ((euler.x - AngleX) < (-MaxAngleX / 2))
        {
            euler.x = AngleX - (MaxAngleX / 2);
        }
        //横向转动范围
        if ((euler.y - AngleY) > (MaxAngleY / 2))
        {
            euler.y = AngleY + (MaxAngleY / 2);
        }
        if ((euler.y - AngleY) < (-MaxAngleY / 2))
        {
            euler.y = AngleY - (MaxAngleY / 2);
        }
        ShowCamera.transform.rotation = Quaternion.Euler(euler);
        ShowCamera.transform.position = -ShowCamera.transform.forward * Distance + CenterPosition;
    }

    void UpdateAutoMove()
    {
        if (AutoMoveStartTime < 0)
        {
            return;
        }

        if (AutoMoveMenPai < 0) // 没有斜坡动画的门派
        {
            return;
        }

        // When time is up, the camera snaps to the exact target pose. The target's angles become
        // the new drag-clamp centre.
        if (Time.time - AutoMoveStartTime >= AutoMoveDuration)
        {
            ShowCamera.transform.position = TargetPosition;
            ShowCamera.transform.rotation = TargetRotation;

            AutoMoveStartTime = -1;
            AutoMoveMenPai = -1;
            SetCameraRotation(TargetAngle.x, TargetAngle.y);
        }
        else
        {
            // The curve maps elapsed seconds to a blend factor, which sets the easing. Lerp and
            // Slerp clamp the factor to 0..1.
            float fTime = AnimaCurveList[AutoMoveMenPai / 10 - 1].Evaluate(Time.time - AutoMoveStartTime);

            Vector3 m_targetPos = Vector3.Lerp(OriginPosition, TargetPosition, fTime);
            Quaternion q = Quaternion.Slerp(OriginRotation, TargetRotation, fTime);

            ShowCamera.transform.position = m_targetPos;
            ShowCamera.transform.rotation = q;
        }
    }

    /// <summary>
    /// Ignored while a pinch glide is running or in camera-rotate mode. A negated delta above 0.1
    /// cm heads for pinchStartPos, below -0.1 cm for pinchTargetPos, and anything smaller does
    /// nothing. The gesture is also dropped if the camera already sits within 0.1 units of the
    /// chosen end.
    /// </summary>
    void OnPinch(System.Object vGesture)
    {
        PinchGesture gesture = vGesture as PinchGesture;
        if (isPinch)
        {
            return;
        }
        if (IsRotateCamera)
        {
            return;
        }
        float fDelta = -gesture.Delta.Centimeters();
        if (fDelta > 0.1f)
        {
            //放大
            if (Vector3.Distance(ShowCamera.transform.position, pinchStartPos) < 0.1f)
            {
                return;
            }
        }
        else if (fDelta < -0.1f)
        {
            //缩小
            if (Vector3.Distance(ShowCamera.transform.position, pinchTargetPos) < 0.1f)
            {
                return;
            }
        }
        else
        {
            return;
        }

        StartPinch(fDelta > 0 ? pinchStartPos : pinchTargetPos, fDelta > 0 ? pinchStartRotate : pinchTargetRotate);

    }

    /// <summary>
    /// Records the current pose as the glide's start, so UpdatePinch interpolates from where the
    /// camera is, not from the fixed pinch endpoint.
    /// </summary>
    void StartPinch(Vector3 target, Quaternion quater)
    {
        pinchMoveTarget = target;
        pinchMoveTargetRotate = quater;
        isPinch = true;
        pinchStartTime = Time.time;

        pinchNowPos = ShowCamera.transform.position;
        pinchNowRotate = ShowCamera.transform.rotation;
    }

    void UpdatePinch()
    {
        if (!isPinch)
        {
            return;
        }
        // Fraction of pinchTime elapsed; 0.25 s into a 0.5 s glide gives 0.5. Values past 1 are
        // clamped by Lerp and end the glide.
        float fTime = (Time.time - pinchStartTime) / pinchTime;
        ShowCamera.transform.position = Vector3.Lerp(pinchNowPos, pinchMoveTarget, fTime);
        ShowCamera.transform.rotation = Quaternion.Slerp(pinchNowRotate, pinchMoveTargetRotate, fTime);
        if (fTime >= 1)
        {
            isPinch = false;
        }
    }

    void OnMyDrag(System.Object vGesture)
    {
        DragGesture gesture = vGesture as DragGesture;
        FingerGestures.Finger finger = gesture.Fingers[0];
        if (gesture.Phase == ContinuousGesturePhase.Started)
        {
            //一提交，就判定是否选中了摄像机目标(selectrolelogic里的)
            Vector3 BeginPos = Input.mousePosition;
            // Among all colliders under the pointer, only the one with the highest NGUI raycast
            // depth counts. A drag starts only when that topmost hit is RoleBackground, so widgets
            // drawn above it block the drag.
            RaycastHit[] hits = Physics.RaycastAll(UICamera.mainCamera.ScreenPointToRay(BeginPos));
            //关于hito到底是三维碰撞还是二维碰撞在NGUI是能改变的，doc里有(3是3d,0是2d)
            int nNowDepth = -1;
            RaycastHit hit = new RaycastHit();
            for (int i = 0; i < hits.Length; i++)
            {
                int nTempDepth = NGUITools.CalculateRaycastDepth(hits[i].collider.gameObject);
                if (nTempDepth > nNowDepth)
                {
                    nNowDepth = nTempDepth;
                    hit = hits[i];
                }
            }
            if (hit.collider != null && hit.collider.gameObject == RoleBackground)
            {
                isDrag = true;
                dragindex = finger.Index;
                // Recomputes the orbit centre and distance from the camera's current pose before
                // any rotation is applied.
                UpdatePos();
            }
        }
        else
        {
            if (isDrag && finger.Index == dragindex)
            {
                if (gesture.Phase == ContinuousGesturePhase.Updated)
                {
                    // Only the latest delta is stored; UpdateMove applies it on each frame while
                    // isDrag stays true.
                    touchDeltaPosition = gesture.DeltaMove;
                    //IsRotateCamera的判定在updatte里做
                }
                else
                {
                    // Any phase other than Started or Updated from the owning finger ends the
                    // drag.
                    isDrag = false;
                    dragindex = -1;
                }
            }
        }
        
    }
}
