/*
 * Drives a Unity camera that orbits a look-target point placed at an offset above the followed
 * transform, keeping most of its state (angles, distances, target, camera, auto-rotation sums and
 * increments) on the shared CameraLogic.Instance so other code reads the same values. Each
 * LateUpdate moves the look target, picks a distance that is pulled in when scene geometry blocks
 * the view, orients and places the camera, then steps the auto-rotation state machine toward
 * targets set by StartAutoPathingCamera, ResetCameraPos or SetCameraPos. Swipe and pinch input
 * change angles and desired distance for later frames. A timed shake adds decaying offsets to the
 * camera. Init has to run after Awake, because it creates the look target and near-plane sizes the
 * other methods use.
 */
using Games.LogicObj;
using System;
using UnityEngine;

public class CameraLogicHelper : ComponentBase
{	
	/// <summary>
	/// Assigned in Awake; Set3DMode reaches ResetCameraPos through it.
	/// </summary>
	public static CameraLogicHelper Instance;
	
	/// <summary>
	/// Degrees per second: CheckAutoPathingCamera multiplies it by m_RotateSpeedRatio and
	/// Time.deltaTime, so at 60 fps and ratio 1 each frame turns 1.5 degrees.
	/// </summary>
	public const float AUTO_PATHING_ROTATE_ANGLE_FRAME_SPEED = 90.0f; // 自动回转的速度
	/// <summary>
	/// Units per second used to step the distance toward m_fDisSum during auto-rotation.
	/// </summary>
	public const float AUTO_REFIX_CAMERA_MOVE_SPEED = 2.0f; // 镜头矫正速度
	
	private ECameraState CurCameraState
	{
		get{ return CameraLogic.Instance.CurCameraState; }
        set { CameraLogic.Instance.CurCameraState = value; } 
	}

	/// <summary>
	/// Created as a new GameObject in Init; the camera orbits and looks at this point, not the
	/// target itself.
	/// </summary>
	Transform mLookTarget;
	
	/// <summary>
	/// While true, LateUpdate skips the second collision pass and the auto-rotation state machine.
	/// </summary>
	bool isOnDragCamera = false;
	
	private bool m_bIsShaking = false;						//相机震动
	private int m_nIdShake = -1;							//震动ID
	
	/// <summary>
	/// Setting the flag also clears m_IsJumpLateUpdate, so LateUpdateJumping snaps the camera once
	/// after each assignment.
	/// </summary>
	public bool IsJumping {
		get {
			return CameraLogic.Instance.m_IsJumping;
		}
		set {
			CameraLogic.Instance.m_IsJumping = value;
			m_IsJumpLateUpdate = false;
		}
	}
	private Vector3 desiredPosition;
	/// <summary>
	/// Distance from the previous pass; it is the starting value for SmoothDamp so the distance
	/// eases instead of jumping.
	/// </summary>
	private float m_fLastDistance = 0.0f;
	/// <summary>
	/// Smoothed yaw and pitch chase the raw CameraLogic angles through SmoothDamp in GetInput and
	/// NewSwipe; GetDesiredPosition builds its orbit point from these smoothed values.
	/// </summary>
	private float m_fYAngleSmooth = 0.0f;
	private float m_fYAngleVel = 0.0f;
	private float m_fXAngleSmooth = 0.0f;
	private float m_fXAngleVel = 0.0f;
	private float distanceVel = 0.0f;
	/// <summary>
	/// Set by a downward linecast from the camera in GetInput.
	/// </summary>
	private bool camBottom;
	/// <summary>
	/// True when the clip check shortened the distance in the current pass; only then may the
	/// distance drop at once instead of being smoothed.
	/// </summary>
	private bool constraint = false;
	/// <summary>
	/// Bounds come from the 3D or 2D pair on CameraLogic depending on Is3DMode.
	/// </summary>
	public float MIN_DISTANCE
	{
		get{ 
			return Is3DMode ? CameraLogic.Instance.MIN_3D_DISTANCE : CameraLogic.Instance.MIN_2D_DISTANCE; 
		}
	}
	public float MAX_DISTANCE
	{
		get{ 
			return Is3DMode ? CameraLogic.Instance.MAX_3D_DISTANCE : CameraLogic.Instance.MAX_2D_DISTANCE; 
		}
	}
	/// <summary>
	/// Computed once in Init from Camera.main; they size the padded near-plane rectangle used by
	/// every clip check.
	/// </summary>
	private static float halfFieldOfView;
	private static float planeAspect;
	private static float halfPlaneHeight;
	private static float halfPlaneWidth;
	private Vector3 savedTargetForward;//自动回转时，要保存的开始点朝向
	public float m_CustomXAngle {
		get {
				return CameraLogic.Instance.m_CustomXAngle;
		}
	}
	public float m_CustomDis {
		get {
				return CameraLogic.Instance.m_CustomDis;
		}
	}
	private Vector3 m_MoveVelocity;

	private int m_nShakeCount = 0;				//抖动总次数
	private int m_nLeftCount = 0;				//剩余抖动次数
	private float m_fShakeStartTime = 0.0f;		//抖动开始时间
	private float m_fShakeInterval = 0.0f;		//每次抖动的时间间隔
	private float m_fShakTotolTime = 0.0f; 		//本次抖动总时长
	private float m_fShakPerStartTime = 0.0f;	//每次抖动的开始时间
	private float m_fShakeIntensity = 0;		//抖动强度
	
	private CameraLogic.CameraShakeMode m_eShakeMode;		//抖动方式
	
	private Vector2 m_ShakeStartPos = new Vector2(0,0);				//每次抖动开始时的位置
	private Vector2 m_ShakeNextPos = new Vector2(0, 0);				//每次抖动结束后的位置
	/// <summary>
	/// Decay base of the shake: each swing's amplitude is intensity times this rate raised to the
	/// number of swings done.
	/// </summary>
	private float m_fRate = 0.3f;
	
	private bool m_bShakeUpLeft;										//抖动方向为左/上
	private float m_fXAngleMin = -89.5f;
	private float m_fXAngleMax = 90f;
	
	/// <summary>
	/// Eased toward CameraLogic.FitDownValue in LateUpdate and added to the look target's height.
	/// </summary>
	private float CurrentFitDownValue = 0;

	/// <summary>
	/// Absolute Time.time; before it, swipes are ignored and LateUpdate stops after the shake step.
	/// </summary>
	private float m_fUnlockTime;
	private float m_fCurY;

	public bool Is3DMode
	{
		get{ return CameraLogic.Instance.m_b3DMode; }
		set { CameraLogic.Instance.m_b3DMode = value; }
	}

	public float FieldOfView
	{
		get{ return mCamera.fieldOfView; }
		set { mCamera.fieldOfView = value; }
	}

	private Camera mCamera
	{
		get{ return CameraLogic.Instance.mCamera; }
		set { CameraLogic.Instance.mCamera = value; }
	}
	
	public void SetUnlockTime( float fTime )
	{
		m_fUnlockTime = fTime;
	}
	
	/// <summary>
	/// Marks CameraLogic as not initialised until Init finishes.
	/// </summary>
	public override void Awake()
	{
		Instance = this;
		CameraLogic.Instance.m_bInited  = false;
	}
	
	public void SetLastDistance(float value)
	{
		m_fLastDistance = value;
	}
	
	/// <summary>
	/// Order matters: the target and look target must exist before UpdateLookTarget, the near-plane
	/// sizes before LateUpdate's clip checks, and m_bInited is set last. Example with a 60 degree
	/// field of view and near plane 0.3: halfFieldOfView is 30 degrees, halfPlaneHeight is
	/// 0.3*tan(30)+0.15, about 0.323, and at 16:9 halfPlaneWidth is 0.323*1.778+0.15, about 0.724.
	/// </summary>
	public void Init()
	{
		Is3DMode = GameManager.gameManager.PlayerDataPool.FlyData.IsFlying || PlayerPreferenceData.IsSet3DView;
		// For MenPai 40 only the Y of both look-target offsets is replaced; X and Z keep their
		// values.
		if(GameManager.gameManager.PlayerDataPool.AttrData.MenPai==40)
		{
			CameraLogic.Instance.lktLandOffset = new Vector3(CameraLogic.Instance.lktLandOffset.x, 1.5f, CameraLogic.Instance.lktLandOffset.z);
			CameraLogic.Instance.lktSkyOffset = new Vector3(CameraLogic.Instance.lktSkyOffset.x, 1.9f, CameraLogic.Instance.lktSkyOffset.z);
		}
		GameObject go = new GameObject("LookTarget");
		mTarget = ObjManager.GetInstance().MainPlayer.ObjTransform;
		mLookTarget = go.transform;
		mCamera = Camera.main;
		isOnDragCamera = false;
		// In running scene 55 the starting yaw is 25 degrees less than the target's heading.
		if (GameManager.gameManager.RunningScene == 55)
		{
			CameraLogic.Instance.m_fCurYAngle = mTarget.eulerAngles.y-25;
		}
		else
		{
			CameraLogic.Instance.m_fCurYAngle = mTarget.eulerAngles.y;
		}
		CameraLogic.Instance.m_fCurXAngle = m_CustomXAngle;
		CameraLogic.Instance.m_fDesiredDistance = m_CustomDis;
		// Distance starts at the minimum while the desired distance is the custom one, so
		// GetDesiredPosition eases the camera outward over the first frames.
		CameraLogic.Instance.m_fDistance = MIN_DISTANCE;
		m_fLastDistance = CameraLogic.Instance.m_fDistance;
		halfFieldOfView = Camera.main.fieldOfView / 2.0f * Mathf.Deg2Rad;
		planeAspect = Camera.main.aspect;
		float fExtend = 0.15f;
		halfPlaneHeight = Camera.main.nearClipPlane * Mathf.Tan(halfFieldOfView) + fExtend;
		halfPlaneWidth = halfPlaneHeight * planeAspect + fExtend;
		
		UpdateLookTarget();
		// Setting the rotation directly lets the Slerp in UpdateCameraPosition start from the
		// intended angles instead of the camera's previous rotation.
		mCamera.transform.rotation = Quaternion.Euler(CameraLogic.Instance.m_fCurXAngle, CameraLogic.Instance.m_fCurYAngle, 0);
		// One immediate pass places the camera before the first frame.
		LateUpdate();
		CameraLogic.Instance.m_bInited = true;
	}
	
	public void SetTarget(Transform target)
	{
		mTarget = target;
	}
	
	 public Vector3 GetTargetPos()
    {
        return mTarget.position;
    }
    
    Transform mTarget
    {
        get{ return CameraLogic.Instance.mTarget; }
        set { CameraLogic.Instance.mTarget = value; }
    }
    //2d切换到3d
	public void Set3DMode(bool b3D)
	{
		// Changing the mode swaps the distance bounds, so the camera is sent home at the custom
		// distance.
		Is3DMode  = b3D;	
		
		if(Instance != null)
		{
			Instance.ResetCameraPos();
		}
	}


	public void UpdateLookTarget()
	{
		// Flying or riding a mount uses the sky offset; otherwise the land offset.
		mLookTarget.position = mTarget.position + (IsInSky() || IsMount() ? CameraLogic.Instance.lktSkyOffset : CameraLogic.Instance.lktLandOffset);
	}

	
	public bool IsOnDragCamera
	{
		get{ return isOnDragCamera; }
		set { isOnDragCamera = value; }
	}

	
	/// <summary>
	/// Prepares an auto-rotation that turns the camera behind the target: yaw sum is the signed
	/// angle between the camera's horizontal direction and the target's forward, pitch sum brings
	/// the pitch back to the custom angle, distance is left alone. Does nothing while going home,
	/// without a camera or when IsLockCamera is set.
	/// </summary>
	public void StartAutoPathingCamera()
	{
		if ( CurCameraState == ECameraState.RETURHOME)
		{
			return;
		}

		if (mCamera == null)
		{
			return;
		}
		if (IsLockCamera)
		{
			return;
		}
		Vector3 leftRight = CameraLogic.Instance.GetToward();
		float yAngle = Shark.Geometry.GetRotateAngle(leftRight.x, leftRight.z,
			mTarget.forward.x, mTarget.forward.z) * Mathf.Rad2Deg; //转换为角度
		// Pitch is first pulled into the land limits, so the pitch sum below is measured from a
		// valid angle.
		if(CameraLogic.Instance.m_fCurXAngle > CameraLogic.Instance.OnLandMaxXAngle)
		{
			CameraLogic.Instance.m_fCurXAngle = CameraLogic.Instance.OnLandMaxXAngle;
		}
		if(CameraLogic.Instance.m_fCurXAngle < CameraLogic.Instance.OnLandMinXAngle)
		{
			CameraLogic.Instance.m_fCurXAngle = CameraLogic.Instance.OnLandMinXAngle;
		}
		
		// C# % keeps the sign, so 370 becomes 10 and -370 becomes -10.
		CameraLogic.Instance.m_fCurYAngle %= 360f;
		
		CurCameraState = ECameraState.AUTO_IN_PATH;
		// CheckAutoPathingCamera compares against this; if the target turns, the rotation is
		// planned again.
		savedTargetForward = mTarget.forward;//记录下要转到的地点朝向
		
		
		m_fXAngleInc = 0;
		m_fXAngleSum = m_CustomXAngle - CameraLogic.Instance.m_fCurXAngle;
		m_fYAngleInc = 0;
		// Auto pathing never changes the distance, so the distance sum and increment are zeroed.
		m_fDisInc = 0;   //缩放的距离
		
		m_fDisSum = 0;
		m_fYAngleSum = -yAngle;
		
		//checkYAngle
		if (m_fYAngleSum > 180 )
		{
			m_fYAngleSum -= 360;
		}
		else if( m_fYAngleSum < -180 )
		{
			m_fYAngleSum += 360;
		}
		// Small differences (under 25 degrees yaw and 15 degrees pitch) skip the turn and only
		// watch for further target turns.
		if (Mathf.Abs(m_fYAngleSum) < 25f && Mathf.Abs(m_fXAngleSum) < 15f)
		{
			CurCameraState = ECameraState.AUTO_NEED_NOT_MOVE;
		}
	}
	
	
	/// <summary>
	/// StartAutoPathingCamera plans the turn, then the state is forced to RETURHOME, which ignores
	/// later target turns and ends in AUTO_MANUAL_END. If StartAutoPathingCamera returns early, the
	/// sums keep their previous values.
	/// </summary>
	public void ResetCameraPos()
	{
		CameraLogic.Instance.m_fDesiredDistance = m_CustomDis;
		StartAutoPathingCamera();
		CurCameraState = ECameraState.RETURHOME;
	}
	
	/// <summary>
	/// Sums are raw differences with no wrap: from yaw 10 to 350 the sum is 340, so yaw steps up by
	/// 340 degrees. Distance is reached through the desired distance, not m_fDisSum.
	/// </summary>
	public void SetCameraPos(float fXAngle, float fYAngel, float fDis)
	{
		m_fYAngleSum = fYAngel - CameraLogic.Instance.m_fCurYAngle;
		m_fXAngleSum = fXAngle - CameraLogic.Instance.m_fCurXAngle;
		CameraLogic.Instance.m_fDesiredDistance = fDis;
		m_fXAngleInc = 0;
		m_fYAngleInc = 0;
		CurCameraState = ECameraState.RETURHOME;
	}
	
	public void SetCameraAutoRoate(float fXAngle,float fYAngel,float fDis)
	{
		CameraLogic.Instance.SetCameraAutoRoate(fXAngle,fYAngel,fDis);
	}
	
	/// <summary>
	/// Snaps pitch, yaw and distance at once, with no auto-rotation; the default yaw is 90.
	/// </summary>
	public void FastRecoverCamera(float fYAngle = 90.0f)
	{
		CameraLogic.Instance.m_fCurXAngle = m_CustomXAngle;
		CameraLogic.Instance.m_fCurYAngle = fYAngle;
		CameraLogic.Instance.m_fDistance = m_CustomDis;
	}
	

	public void RecoverCamera()
	{
		CameraLogic.Instance.RecoverCamera();
	}
	
	/// <summary>
	/// Only an active path turn is cancelled; going home and the other states carry on.
	/// </summary>
	public void StopAutoPathingCamera()
	{
		if (CurCameraState == ECameraState.AUTO_IN_PATH)
		{
			CurCameraState = ECameraState.OPERATION;
		}
	}
	
	public bool IsPauseAutoPathingCamera()
	{
		return CurCameraState == ECameraState.AUTO_WAITING;
	}
	
	public void PauseAutoPathingCamera()
	{
		CurCameraState = ECameraState.AUTO_WAITING;
	}
	
	/// <summary>
	/// Every state other than OPERATION counts, including AUTO_WAITING and AUTO_NEED_NOT_MOVE.
	/// </summary>
	public bool IsOnAutoPathingCamera()
	{
		
		 return (CurCameraState != ECameraState.OPERATION);
	}
	
	/// <summary>
	/// Per-frame auto-rotation: for distance, pitch and yaw, the increment collects what has been
	/// applied; when it passes the sum, the excess is taken back from the live value and the sum
	/// zeroed, so the net change equals the sum. Example: yaw sum 10 at 1.5 per frame reaches 10.5
	/// after seven frames, yaw is pulled back 0.5 and the sum becomes 0.
	/// </summary>
	private void CheckAutoPathingCamera()
	{
		switch(CurCameraState)
		{
			case ECameraState.AUTO_IN_PATH:
			case ECameraState.RETURHOME:	
				if(GameManager.gameManager.m_RunningScene == (int)eGameScene.XinshouScene)
				{
					// In the novice scene the scene's state time is refreshed while the camera
					// turns automatically.
					NoviceScene.StateTime = Time.time;	
				}
				
					if(m_fDisSum >0)
					{
						if(m_fDisInc < m_fDisSum)
						{
							m_fDisInc += (AUTO_REFIX_CAMERA_MOVE_SPEED * Time.deltaTime);
							CameraLogic.Instance.m_fDistance += (AUTO_REFIX_CAMERA_MOVE_SPEED * Time.deltaTime);
						}
						
						if (m_fDisInc > m_fDisSum)
						{
							CameraLogic.Instance.m_fDistance -= (m_fDisInc - m_fDisSum);
							m_fDisSum = 0;
						}
					}
					
					if(m_fDisSum < 0)
					{
						if(m_fDisInc > m_fDisSum)
						{
							m_fDisInc -= (AUTO_REFIX_CAMERA_MOVE_SPEED * Time.deltaTime);
							CameraLogic.Instance.m_fDistance -= (AUTO_REFIX_CAMERA_MOVE_SPEED * Time.deltaTime);
						}
						if(m_fDisInc < m_fDisSum)
						{
							CameraLogic.Instance.m_fDistance  -= (m_fDisInc - m_fDisSum);
							m_fDisSum = 0;
						}
					}
					
				//修正镜头旋转幅度
				if(m_fXAngleSum < 0f)
				{
					if(m_fXAngleInc > m_fXAngleSum)
					{
						CameraLogic.Instance.m_fCurXAngle -= AUTO_PATHING_ROTATE_ANGLE_FRAME_SPEED*CameraLogic.Instance.m_RotateSpeedRatio * Time.deltaTime;
						m_fXAngleInc -= AUTO_PATHING_ROTATE_ANGLE_FRAME_SPEED*CameraLogic.Instance.m_RotateSpeedRatio * Time.deltaTime;
					}
					
					if(m_fXAngleInc < m_fXAngleSum)
					{
						CameraLogic.Instance.m_fCurXAngle += (m_fXAngleSum - m_fXAngleInc);
						m_fXAngleSum = 0;
					}
				}
				
				if(m_fXAngleSum > 0f)
				{
					if(m_fXAngleInc < m_fXAngleSum)
					{
						CameraLogic.Instance.m_fCurXAngle += AUTO_PATHING_ROTATE_ANGLE_FRAME_SPEED*CameraLogic.Instance.m_RotateSpeedRatio * Time.deltaTime;
						m_fXAngleInc += AUTO_PATHING_ROTATE_ANGLE_FRAME_SPEED*CameraLogic.Instance.m_RotateSpeedRatio * Time.deltaTime;
					}
					
					if(m_fXAngleInc > m_fXAngleSum)
					{
						CameraLogic.Instance.m_fCurXAngle -= (m_fXAngleInc - m_fXAngleSum);
						m_fXAngleSum = 0;
					}
				}
				
				// If the target turned during a path turn, the plan is rebuilt and this frame's
				// yaw step is skipped; the pitch step already applied is absorbed because the new
				// pitch sum is measured from the current angle.
				if(CurCameraState == ECameraState.AUTO_IN_PATH && !IsSavedForwardEqualCurrentForward())
				{
					StartAutoPathingCamera();
					return;					
				}
				
				if(m_fYAngleSum > 0f)
				{
					if(m_fYAngleInc < m_fYAngleSum)
					{
						 m_fYAngleInc += AUTO_PATHING_ROTATE_ANGLE_FRAME_SPEED * CameraLogic.Instance.m_RotateSpeedRatio * Time.deltaTime;
						 CameraLogic.Instance.m_fCurYAngle += AUTO_PATHING_ROTATE_ANGLE_FRAME_SPEED*CameraLogic.Instance.m_RotateSpeedRatio * Time.deltaTime;
					}
					
					if(m_fYAngleInc > m_fYAngleSum)
					{
						CameraLogic.Instance.m_fCurYAngle -= (m_fYAngleInc - m_fYAngleSum);
						m_fYAngleSum = 0;
					}
				}
				
				if (m_fYAngleSum < 0f)
				{
					if ( m_fYAngleInc > m_fYAngleSum )
					{
						m_fYAngleInc -= AUTO_PATHING_ROTATE_ANGLE_FRAME_SPEED*CameraLogic.Instance.m_RotateSpeedRatio * Time.deltaTime;
						CameraLogic.Instance.m_fCurYAngle -= AUTO_PATHING_ROTATE_ANGLE_FRAME_SPEED*CameraLogic.Instance.m_RotateSpeedRatio * Time.deltaTime;
					}
					
					if (m_fYAngleInc < m_fYAngleSum)
					{
						CameraLogic.Instance.m_fCurYAngle -= (m_fYAngleInc - m_fYAngleSum);
						m_fYAngleSum = 0;
					}
				}
				
				// Requires all three sums to be zero; a path turn then waits in
				// AUTO_NEED_NOT_MOVE, a home turn goes to AUTO_MANUAL_END, and the speed ratio
				// returns to 1.
				if (Mathf.Abs(m_fYAngleSum) - Mathf.Abs(m_fYAngleInc) < CameraLogic.Instance.m_RotateOutValue && m_fXAngleSum == 0f && m_fDisSum == 0f && m_fYAngleSum == 0f)
				{
					CurCameraState = (CurCameraState == ECameraState.AUTO_IN_PATH) ? ECameraState.AUTO_NEED_NOT_MOVE : ECameraState.AUTO_MANUAL_END;
					CameraLogic.Instance.m_RotateSpeedRatio = 1.0f;
				}
				CameraLogic.Instance.m_fCurYAngle %= 360f;
				break;
			// Once the player stops moving the auto mode ends; while moving, a turn of the target
			// starts a new rotation.
			case ECameraState.AUTO_NEED_NOT_MOVE:
				if (Singleton<ObjManager>.GetInstance().MainPlayer.IsMoving == false)
				{
					CurCameraState = ECameraState.AUTO_MANUAL_END;
					break;
				}
				if (!IsSavedForwardEqualCurrentForward())
				{
					StartAutoPathingCamera();
				}
				break;
			case ECameraState.AUTO_MANUAL_END:
				// AUTO_MANUAL_END lasts one call before control goes back to manual operation.
				CurCameraState = ECameraState.OPERATION;
				break;
		}
	}
	
	/// <summary>
	/// 是否当前方向与之前方向一致，用于判断何时结束自动镜头回正
	/// </summary>
	/// <returns></returns>
	private bool IsSavedForwardEqualCurrentForward()
	{
		// Both vectors are unit forwards, so the dot product is the cosine of the angle between
		// them; 0.9999 allows roughly 0.8 degrees.
		float cosIncludeRad = Vector3.Dot(mTarget.forward, savedTargetForward);
		return cosIncludeRad >= 0.9999f;
	}
	
	
	/// <summary>
	/// The downward linecast runs only when the distance is above 0.1 and is drawn in the editor;
	/// the angles are then smoothed with cameraSmoothingFactor as the smoothing time.
	/// </summary>
	private void GetInput()
	{
		if(CameraLogic.Instance.m_fDistance > 0.1)
		{	
			Debug.DrawLine( mCamera.transform.position
				, mCamera.transform.position - Vector3.up * CameraLogic.Instance.camBottomDistance
				, Color.green);
			
			camBottom = Physics.Linecast(mCamera.transform.position
				, mCamera.transform.position - Vector3.up * CameraLogic.Instance.camBottomDistance);
		}
		
		m_fYAngleSmooth   = Mathf.SmoothDamp(m_fYAngleSmooth, CameraLogic.Instance.m_fCurYAngle, ref m_fYAngleVel, CameraLogic.Instance.cameraSmoothingFactor);
		m_fXAngleSmooth   = Mathf.SmoothDamp(m_fXAngleSmooth, CameraLogic.Instance.m_fCurXAngle, ref m_fXAngleVel, CameraLogic.Instance.cameraSmoothingFactor);
	}
	
	/// <summary>
	/// Starts from the desired distance and pulls it in to the clip hit if blocked. Moving outward,
	/// or when not blocked, the distance is smoothed from last frame; moving inward because of a
	/// block it snaps. Example: last 8, hit at 3 gives 3 at once; later a hit at 5 with last 3 is
	/// eased from 3 toward 5.
	/// </summary>
	private void  GetDesiredPosition()
	{	
		CameraLogic.Instance.m_fDistance = CameraLogic.Instance.m_fDesiredDistance;
		desiredPosition = GetCameraPosition(m_fXAngleSmooth, m_fYAngleSmooth, CameraLogic.Instance.m_fDistance);
		constraint = false;
		float fit = CheckCameraClipPlane(mLookTarget.position, desiredPosition);
		if(fit != -1.0f)
		{
			CameraLogic.Instance.m_fDistance = fit;
			desiredPosition = GetCameraPosition(m_fXAngleSmooth, m_fYAngleSmooth, CameraLogic.Instance.m_fDistance);
			constraint = true;
		}
			
		if(m_fLastDistance < CameraLogic.Instance.m_fDistance || !constraint)
		{
			CameraLogic.Instance.m_fDistance = Mathf.SmoothDamp(m_fLastDistance, CameraLogic.Instance.m_fDistance, ref distanceVel, CameraLogic.Instance.camDistanceSpeed	* CameraLogic.Instance.m_DistanceSpeedRatio);
			if(Mathf.Abs(CameraLogic.Instance.m_fDistance-m_fLastDistance)<0.01f)
			{
				// Once the smoothing has nearly settled (within 0.01), any temporary speed ratio
				// is reset.
				CameraLogic.Instance.m_DistanceSpeedRatio = 1.0f;
			}
		}
			
			
		
		if(CameraLogic.Instance.m_fDistance < MIN_DISTANCE)
		{
			CameraLogic.Instance.m_fDistance = MIN_DISTANCE;
		}
		m_fLastDistance = CameraLogic.Instance.m_fDistance;
		desiredPosition = GetCameraPosition(m_fXAngleSmooth, m_fYAngleSmooth, CameraLogic.Instance.m_fDistance);
	}
		
	//计算distance长的相机摆放点
	public Vector3 GetCameraPosition(float xAxis, float yAxis, float distance)
	{
		if (mLookTarget == null)
		{
			return Vector3.zero;
		}
		Vector3 distVector = new Vector3(0.0f, 0.0f, -distance);
		Quaternion camRotation = Quaternion.Euler(xAxis, yAxis, 0);
		return (mLookTarget.position + camRotation * distVector);
	}

	//检查距离选定的点要被物体阻隔的距离
	private float CheckCameraClipPlane( Vector3 from,  Vector3 to)
	{
		if (!(bool)mCamera) {
			return 0;
		}
		
		float fitDis = -1.0f;
		RaycastHit hitInfo;
		ClipPlaneVertexes clipVer = GetClipPlaneAt(to);
		Transform camTrans = mCamera.transform;
		Vector3 fromUpLeft = from - camTrans.right * halfPlaneWidth + camTrans.up * halfPlaneHeight;
		Vector3 fromUpRgt = from + camTrans.right * halfPlaneWidth + camTrans.up * halfPlaneHeight;
		Vector3 fromDwnLft = from - camTrans.right * halfPlaneWidth - camTrans.up * halfPlaneHeight;
		Vector3 fromDwnRgt = from + camTrans.right * halfPlaneWidth - camTrans.up * halfPlaneHeight;
		
		if (Physics.Linecast(from, to, out hitInfo, GetSceneColliderLayerMask())) {
			fitDis = hitInfo.distance;
		}
		if (Physics.Linecast(fromUpLeft, clipVer.UpperLeft, out hitInfo, GetSceneColliderLayerMask())) {
			if (hitInfo.distance < fitDis || fitDis == -1.0f)
				fitDis = Vector3.Distance(hitInfo.point + camTrans.right * halfPlaneWidth - camTrans.up * halfPlaneHeight, from);
		}
		if (Physics.Linecast(fromUpRgt, clipVer.UpperRight, out hitInfo, GetSceneColliderLayerMask())) {
			if (hitInfo.distance < fitDis || fitDis == -1.0f)
				fitDis = Vector3.Distance(hitInfo.point - camTrans.right * halfPlaneWidth - camTrans.up * halfPlaneHeight, from);
		}
		if (Physics.Linecast(fromDwnLft, clipVer.LowerLeft, out hitInfo, GetSceneColliderLayerMask())) {
			if (hitInfo.distance < fitDis || fitDis == -1.0f)
				fitDis = Vector3.Distance(hitInfo.point + camTrans.right * halfPlaneWidth + camTrans.up * halfPlaneHeight, from);
		}
		if (Physics.Linecast(fromDwnRgt, clipVer.LowerRight, out hitInfo, GetSceneColliderLayerMask())) {
			if (hitInfo.distance < fitDis || fitDis == -1.0f)
				fitDis = Vector3.Distance(hitInfo.point - camTrans.right * halfPlaneWidth + camTrans.up * halfPlaneHeight, from);
		}
		
		return fitDis;
	}

	//获取场景物理层
	private int GetSceneColliderLayerMask()
	{
		// Layer bit mask that decides which colliders every linecast in CheckCameraClipPlane can
		// hit.
		return 0x3E38200;
	}
	//构造类型
	public struct ClipPlaneVertexes {
        public Vector3 UpperLeft;		//左上
        public Vector3 UpperRight;		//右上
        public Vector3 LowerLeft;		//左下
        public Vector3 LowerRight;		//右下
    }
	//矫正角度
	private float ClampAngle(float angle, float min, float max)
	{
		while ((angle < -360) || (angle > 360)) {
			if (angle < -360) {
				angle += 360;
			}
			if (angle > 360) {
				angle -= 360;
			}
		}
		return Mathf.Clamp(angle, min, max);
	}
	//根据摆放点获取视野平面
	public ClipPlaneVertexes GetClipPlaneAt(Vector3 pos)
    {
		ClipPlaneVertexes clipPlane;
		clipPlane = new ClipPlaneVertexes();
		if (mCamera == null)
		{
			return clipPlane;
		}
        Transform camTrans = mCamera.transform;
        float camNearClip = mCamera.nearClipPlane;

        clipPlane.UpperLeft = pos  - camTrans.right * halfPlaneWidth;
        clipPlane.UpperLeft += camTrans.up * halfPlaneHeight;
        clipPlane.UpperLeft += camTrans.forward * camNearClip;
         
        clipPlane.UpperRight = pos + camTrans.right * halfPlaneWidth;
        clipPlane.UpperRight += camTrans.up * halfPlaneHeight;
        clipPlane.UpperRight += camTrans.forward * camNearClip;
        
        clipPlane.LowerLeft = pos - camTrans.right * halfPlaneWidth;
        clipPlane.LowerLeft -= camTrans.up * halfPlaneHeight;
        clipPlane.LowerLeft += camTrans.forward * camNearClip;
        
        clipPlane.LowerRight = pos + camTrans.right * halfPlaneWidth;
        clipPlane.LowerRight -= camTrans.up * halfPlaneHeight;
        clipPlane.LowerRight += camTrans.forward * camNearClip;
        
        return clipPlane;
	}
	
	/// <summary>
	/// 更新视角位置
	/// </summary>
	private void UpdateCameraPosition()
	{
		if ( mCamera != null )
		{
			//根据状态矫正仰视角度
			ClampXAngle();
			Vector3 eurl = mCamera.transform.rotation.eulerAngles;
			CameraLogic.Instance.m_fCurXAngle = Is3DMode ? CameraLogic.Instance.m_fCurXAngle : m_CustomXAngle;
			mCamera.transform.rotation = Quaternion.Slerp(Quaternion.Euler(eurl.x, eurl.y, 0), Quaternion.Euler(CameraLogic.Instance.m_fCurXAngle, CameraLogic.Instance.m_fCurYAngle, 0), Time.deltaTime * 4);
			Vector3 camPos = mLookTarget.position - mCamera.transform.forward.normalized * CameraLogic.Instance.m_fDistance;
			mCamera.transform.position = camPos;
		}
	}

	/// <summary>
	/// Order: lock and jump checks, look target, distance, camera placement, smoothing, shake,
	/// unlock gate, second collision pass, auto-rotation. The shake runs after placement so its
	/// offset is added to this frame's position.
	/// </summary>
	public void LateUpdate()
	{
		if(CameraLogic.Instance.m_bIsLock){
			return;
		}
		if (IsJumping) {
			LateUpdateJumping();
			return;
		}

		if (null == mTarget)
		{
			return;
		}
		if (mLookTarget == null)
		{
			Debug.Log("Error: No mLookTarget found! Please read the manual for further instructions.");
			return;
		}
		
		Vector3 new_position = mTarget.position + (IsInSky() || IsMount() ? CameraLogic.Instance.lktSkyOffset : CameraLogic.Instance.lktLandOffset);
		// Eases about 5*deltaTime of the remaining gap per frame: at 60 fps and a gap of 1, about
		// 0.083 is closed.
		CurrentFitDownValue = Mathf.Lerp(CurrentFitDownValue,CameraLogic.Instance.FitDownValue,Time.deltaTime*5);
		mLookTarget.position =new Vector3(new_position.x, new_position.y+CurrentFitDownValue, new_position.z) ;
		GetDesiredPosition();
        UpdateCameraPosition();
        GetInput();
        if(m_bIsShaking)
		{
			UpdateShake();
		}
        
		if(Time.time < m_fUnlockTime)
		{	
			return;
		}
		
		// This pass uses the raw angles, not the smoothed ones. isCollided stays true after a hit
		// and is cleared only by NewSwipe when a re-check finds no block.
		if(!IsOnDragCamera)
		{
			desiredPosition = GetCameraPosition(CameraLogic.Instance.m_fCurXAngle,CameraLogic.Instance.m_fCurYAngle, CameraLogic.Instance.m_fDistance);
			float fit = CheckCameraClipPlane(mLookTarget.position,desiredPosition);
			if(fit != -1.0f)
			{
				isCollided=true;
			}
			if(isCollided)
			{
				CameraLogic.Instance.m_fDistance = CameraLogic.Instance.m_fDesiredDistance;
				desiredPosition = GetCameraPosition(CameraLogic.Instance.m_fCurXAngle,CameraLogic.Instance.m_fCurYAngle,CameraLogic.Instance.m_fDistance);
				constraint = false;
				fit = CheckCameraClipPlane(mLookTarget.position,desiredPosition);
				if(fit != -1.0f)
				{
					CameraLogic.Instance.m_fDistance = fit;
					desiredPosition = GetCameraPosition(CameraLogic.Instance.m_fCurXAngle,CameraLogic.Instance.m_fCurYAngle,CameraLogic.Instance.m_fDistance);
					constraint = true;
				}
				// Backs off by the near clip distance so the camera stops short of the hit.
				CameraLogic.Instance.m_fDistance -= mCamera.nearClipPlane;
				if(m_fLastDistance < CameraLogic.Instance.m_fDistance || !constraint)
				{
					CameraLogic.Instance.m_fDistance = Mathf.SmoothDamp(m_fLastDistance, CameraLogic.Instance.m_fDistance, ref distanceVel, CameraLogic.Instance.camDistanceSpeed);
				}
				if(CameraLogic.Instance.m_fDistance < MIN_DISTANCE)
				{
					CameraLogic.Instance.m_fDistance = MIN_DISTANCE;
				}
				desiredPosition = GetCameraPosition(CameraLogic.Instance.m_fCurXAngle,CameraLogic.Instance.m_fCurYAngle,CameraLogic.Instance.m_fDistance);
			}
			CheckAutoPathingCamera();		
		}
		// Not reached before the unlock time, but GetDesiredPosition has already stored the
		// distance then.
		m_fLastDistance = CameraLogic.Instance.m_fDistance;
	}
	
	#region 震动相机
	/// <summary>
	/// 相机震动
	/// </summary>
	public void BeginShakeCamera()
	{
		BeginShakeCamera( CameraLogic.Instance.m_nShakeCountConfig,
			CameraLogic.Instance.m_fShakeIntervalConfig,
			CameraLogic.Instance.m_fShakePowerConfig,
			CameraLogic.Instance.m_eShakeModeConfig,
			CameraLogic.Instance.m_fRateConfig,
			CameraLogic.Instance.m_fDelayConfig);
	}

	//相机抖动
	public void BeginShakeCamera(int nCount, float fShakeInterval, float fPower, CameraLogic.CameraShakeMode eMode, float fRate, float fDelay,int nIdShake = -1)
	{
		if(PlayerPreferenceData.CombatShakeCamera >= 1)
			return;
		
		if(nCount < 1)
			return;
		
		m_fRate = fRate;
		m_bIsShaking = true;
		m_nShakeCount = nCount;
		m_nLeftCount = nCount;
		
		m_fShakTotolTime = fShakeInterval * nCount; 
		m_fShakeInterval = fShakeInterval;
		m_fShakeIntensity = fPower;
		m_eShakeMode = eMode;
		m_nIdShake = nIdShake;
		
		m_fShakeStartTime = Time.time + fDelay;
		m_fShakPerStartTime = Time.time + fDelay - fShakeInterval * 0.5f;
		m_bShakeUpLeft = true;
		
		switch( eMode )
		{
		case CameraLogic.CameraShakeMode.HORIZONTAL:
			m_ShakeStartPos = new Vector2(-1.0f * fPower, 0);
			m_ShakeNextPos = new Vector2(1.0f * fPower, 0);
			break;
		case CameraLogic.CameraShakeMode.VERTICAL:	
			m_ShakeStartPos = new Vector2(0, fPower);
			m_ShakeNextPos = new Vector2(0, -1.0f * fPower);
			break;
		case CameraLogic.CameraShakeMode.RANDOM:
			// Each component is either 0 or power, so random offsets are never negative.
			m_ShakeStartPos =  new Vector2(UnityEngine.Random.Range(-1f, 1f)>0f?1:0 , UnityEngine.Random.Range(-1f, 1f)>0f?1:0) * fPower;
			m_ShakeNextPos =  new Vector2(UnityEngine.Random.Range(-1f, 1f)>0f?1:0 , UnityEngine.Random.Range(-1f, 1f)>0f?1:0) * fPower;
			break;
		}
	}
	

	public void EndShakeCamera()
	{
		m_bIsShaking = false;
		m_nIdShake = -1;
	}
	
	/// <summary>
	/// Stops the shake only if the id matches; shakes started without an id use -1.
	/// </summary>
	public void CancleShakeCamera(int nIdShake)
	{
		if (m_bIsShaking && m_nIdShake == nIdShake)
		{
			EndShakeCamera();
		}
	}

	/// <summary>
	/// At each swing boundary the old target becomes the start and a new target is chosen with
	/// decaying amplitude; between boundaries the offset is interpolated. Example with power 1,
	/// rate 0.3 and count 4: the targets shrink to 0.3, 0.09 and 0.027, alternating sides. Offsets
	/// are added onto the position UpdateCameraPosition set this frame.
	/// </summary>
	private void UpdateShake()
	{
		//未开始震动
		if(m_fShakeStartTime > Time.time)
		{
			return ;
		}
		
		//震动时间结束
		if(Time.time - m_fShakeStartTime > m_fShakTotolTime)
		{
			EndShakeCamera();
			return ;
		}
			
		if(Time.time - m_fShakPerStartTime  > m_fShakeInterval)
		{
			m_ShakeStartPos = m_ShakeNextPos;
			
			// In the last half interval the target becomes zero and the interval is halved so the
			// camera settles back.
			if( Time.time - m_fShakeStartTime > m_fShakTotolTime - m_fShakeInterval * 0.5f)
			{
				m_ShakeNextPos = Vector2.zero;
				m_fShakeInterval *= 0.5f;
			}
			else 
			{
				m_nLeftCount--;
				float fCurVal = Mathf.Pow(m_fRate, m_nShakeCount - m_nLeftCount) * m_fShakeIntensity; 
				
				switch( m_eShakeMode )
				{
				case CameraLogic.CameraShakeMode.HORIZONTAL:
					if (m_bShakeUpLeft)
					{
						m_ShakeNextPos = new Vector2(-1.0f * fCurVal, 0);		
					}
					else 
					{
						m_ShakeNextPos = new Vector2(fCurVal, 0);
					}
					break;
				case CameraLogic.CameraShakeMode.VERTICAL:
					if (m_bShakeUpLeft)
					{
						m_ShakeNextPos = new Vector2(0, fCurVal);
					}
					else 
					{
						m_ShakeNextPos = new Vector2(0, -1.0f * fCurVal);
					}
					break;
				case CameraLogic.CameraShakeMode.RANDOM:
					m_ShakeNextPos =  new Vector2(UnityEngine.Random.Range(-1f, 1f)>0f?1:0 , UnityEngine.Random.Range(-1f, 1f)>0f?1:0) * m_fShakeIntensity;
				
				break;
				}
				
				m_bShakeUpLeft = !m_bShakeUpLeft;
			}
			
			m_fShakPerStartTime = Time.time;
			mCamera.transform.localPosition += new Vector3(m_ShakeStartPos.x, m_ShakeStartPos.y, 0);
		}
		else 
		{
			float fRatio = (Time.time - m_fShakPerStartTime )/ m_fShakeInterval;
			Vector2 tmpPos = Vector2.Lerp(m_ShakeStartPos, m_ShakeNextPos, fRatio);
			mCamera.transform.localPosition += new Vector3(tmpPos.x, tmpPos.y, 0);
		}
	}
	#endregion 
	

	public bool IsCanCheckAutoSkipCollission
	{
		get{ return isCanCheckAutoSkipCollission; }
		set { isCanCheckAutoSkipCollission = value; }
	}
		
	public float GetDistance()
    {
        return CameraLogic.Instance.m_fDistance;
    }

	/// <summary>
	/// False when there is no main player.
	/// </summary>
	bool IsInSky() {
		Obj_MainPlayer mainPlayer = ObjManager.GetInstance().MainPlayer;
		return (mainPlayer != null) && mainPlayer.IsFlying;
	}

	bool IsMount()
	{
		Obj_MainPlayer mainPlayer = ObjManager.GetInstance().MainPlayer;
		return (mainPlayer != null) && mainPlayer.IsOnMount();
	}

	/// <summary>
	/// 获取水平与垂直方向的偏移量
	/// </summary>
	public void NewSwipe(Vector2 dir)
	{
		if (IsLockCamera)
		{
			return;
		}

		if (Time.time < m_fUnlockTime)
		{
			return;
		}
		if (GameManager.gameManager.m_RunningScene == (int)eGameScene.XinshouScene)
		{
			dir.y = 0;
			NoviceScene.StateTime = Time.time;
		}
		
		if(GuestureHandler.instance.Pinching)
		{
			return ;
		}
		CameraLogic.Instance.m_fCurXAngle += -180 * dir.y / Screen.height;
		CameraLogic.Instance.m_fCurYAngle += 380 * dir.x / Screen.width;
		CameraLogic.Instance.m_fCurYAngle %= 360f;
		if(IsInSky())
		{
			//角度限制
			if(CameraLogic.Instance.m_fCurXAngle > CameraLogic.Instance.InSkyMaxXAngle)
			{
				CameraLogic.Instance.m_fCurXAngle = CameraLogic.Instance.InSkyMaxXAngle;
			}
			if(CameraLogic.Instance.m_fCurXAngle < CameraLogic.Instance.InSkyMinXAngle)
			{
				CameraLogic.Instance.m_fCurXAngle = CameraLogic.Instance.InSkyMinXAngle;
			}
		}
		else
		{
			//角度限制
			if(CameraLogic.Instance.m_fCurXAngle > CameraLogic.Instance.OnLandMaxXAngle)
			{
				CameraLogic.Instance.m_fCurXAngle = CameraLogic.Instance.OnLandMaxXAngle;
			}
			if(CameraLogic.Instance.m_fCurXAngle < CameraLogic.Instance.OnLandMinXAngle)
			{
				CameraLogic.Instance.m_fCurXAngle = CameraLogic.Instance.OnLandMinXAngle;
			}
		}
		
		if(IsOnAutoPathingCamera())
		{
			StartAutoPathingCamera();
		}
		//手动滑动时的镜头遮挡处理
		if(isCanCheckAutoSkipCollission)
		{
			UpdateCameraPosition();
			desiredPosition = GetCameraPosition(CameraLogic.Instance.m_fCurXAngle,CameraLogic.Instance.m_fCurYAngle, CameraLogic.Instance.m_fDistance);
			float fit = CheckCameraClipPlane(mLookTarget.position,desiredPosition);
			if(fit != -1.0f)
			{
				CameraLogic.Instance.m_fDistance = fit;
			}
			else
			{
				if(CameraLogic.Instance.m_fDistance < CameraLogic.Instance.m_fDesiredDistance)
				{
					CameraLogic.Instance.m_fDistance += (CameraLogic.Instance.m_fAutoRegulationSpeed * Time.deltaTime);
					if(CameraLogic.Instance.m_fDistance > CameraLogic.Instance.m_fDesiredDistance)
					{
						CameraLogic.Instance.m_fDistance = CameraLogic.Instance.m_fDesiredDistance;
					}
				}
				else if(CameraLogic.Instance.m_fDistance > CameraLogic.Instance.m_fDesiredDistance)
				{
					CameraLogic.Instance.m_fDistance -= (CameraLogic.Instance.m_fAutoRegulationSpeed * Time.deltaTime);
					if(CameraLogic.Instance.m_fDistance < CameraLogic.Instance.m_fDesiredDistance)
					{
						CameraLogic.Instance.m_fDistance = CameraLogic.Instance.m_fDesiredDistance;
					}
				}
				
				UpdateCameraPosition();
				desiredPosition = GetCameraPosition(CameraLogic.Instance.m_fCurXAngle,CameraLogic.Instance.m_fCurYAngle, CameraLogic.Instance.m_fDistance);
				fit = CheckCameraClipPlane(mLookTarget.position,desiredPosition);
				if(fit != -1.0f)
				{
					CameraLogic.Instance.m_fDistance = fit;
				}
				else
				{
					isCollided = false;
				}
			}
			if(CameraLogic.Instance.m_fDistance < MIN_DISTANCE)
			{
				CameraLogic.Instance.m_fDistance = MIN_DISTANCE;
			}
			if(CameraLogic.Instance.m_fDistance > MAX_DISTANCE)
			{
				CameraLogic.Instance.m_fDistance = MAX_DISTANCE;
			}
		}
		
		m_fYAngleSmooth = Mathf.SmoothDamp(m_fYAngleSmooth, CameraLogic.Instance.m_fCurYAngle, ref m_fYAngleVel, CameraLogic.Instance.cameraSmoothingFactor);
		m_fXAngleSmooth = Mathf.SmoothDamp(m_fXAngleSmooth, CameraLogic.Instance.m_fCurXAngle, ref m_fXAngleVel, CameraLogic.Instance.cameraSmoothingFactor);
		desiredPosition = GetCameraPosition(m_fXAngleSmooth,m_fYAngleSmooth, CameraLogic.Instance.m_fDistance);
	}
	
	/// <summary>
	/// Adds the pinch delta to the desired distance, pulls it in to any block, then clamps to the
	/// bounds; LateUpdate eases the real distance toward it. Ignored when locked, in the novice
	/// scene or while the joystick is dragged.
	/// </summary>
	public void updateDistanceByPinch(float detaDist)
	{
		if (IsLockCamera)
		{
			return;
		}

		//新手副本中不可以滑动
		if (GameManager.gameManager.m_RunningScene == (int)eGameScene.XinshouScene)
		{
			return;
		}
			
		if(JoyStickLogic.Instance().IsOnDragMove)
		{
			return ;
		}
		
		if( mLookTarget==null )
		{
			Debug.LogError("updateDistanceByPinch mLookTarget==null");
			return ;	
		}
		
		//期望距离
		CameraLogic.Instance.m_fDesiredDistance += detaDist;
		desiredPosition = GetCameraPosition(CameraLogic.Instance.m_fCurXAngle,CameraLogic.Instance.m_fCurYAngle,CameraLogic.Instance.m_fDesiredDistance);
		
		//量算距离是否被遮挡
		float fit = CheckCameraClipPlane(mLookTarget.position,desiredPosition);
		if(fit != -1.0f)
		{
			CameraLogic.Instance.m_fDesiredDistance = fit;
		}
		
		if(CameraLogic.Instance.m_fDesiredDistance <= MIN_DISTANCE)
		{
			CameraLogic.Instance.m_fDesiredDistance = MIN_DISTANCE;
		}
		
		if(CameraLogic.Instance.m_fDesiredDistance >= MAX_DISTANCE)
		{
			CameraLogic.Instance.m_fDesiredDistance = MAX_DISTANCE;
		}
	}

	//设置镜头距离
	public void SetCameraDistance(float fDestance=-1)
	{
		if (IsLockCamera)
		{
			return;
		}
		if (!(bool)mLookTarget)
		{
			return;
		}

		if(fDestance < 0)
		{
			fDestance = m_CustomDis;
		}
		//期望距离
		CameraLogic.Instance.m_fDesiredDistance = fDestance;
		desiredPosition = GetCameraPosition(CameraLogic.Instance.m_fCurXAngle,CameraLogic.Instance.m_fCurYAngle,CameraLogic.Instance.m_fDesiredDistance);
		
		//量算距离是否被遮挡
		float fit = CheckCameraClipPlane(mLookTarget.position,desiredPosition);
		if(fit != -1.0f)
		{
			CameraLogic.Instance.m_fDesiredDistance = fit;
		}
		
		if(CameraLogic.Instance.m_fDesiredDistance <= MIN_DISTANCE)
		{
			CameraLogic.Instance.m_fDesiredDistance = MIN_DISTANCE;
		}
		
		if(CameraLogic.Instance.m_fDesiredDistance >= MAX_DISTANCE)
		{
			CameraLogic.Instance.m_fDesiredDistance = MAX_DISTANCE;
		}
	}
	
	/// <summary>
	/// Snaps the rotation and stores the angles; the smoothed angles still ease from their old
	/// values.
	/// </summary>
	public void SetImmediateAngle(float fAngleX, float fAngleY)
	{
		mCamera.transform.rotation = Quaternion.Euler(fAngleX, fAngleY, 0);
		CameraLogic.Instance.m_fCurXAngle = fAngleX;
		CameraLogic.Instance.m_fCurYAngle = fAngleY;
	}

	/// <summary>
	/// Clamps pitch to the sky or land limits and, when it clamps, zeroes the pitch sum and
	/// increment so auto-rotation stops pushing past the limit.
	/// </summary>
	void ClampXAngle()
	{
		if(IsInSky())
		{
			if(CameraLogic.Instance.m_fCurXAngle > CameraLogic.Instance.InSkyMaxXAngle)
			{
				CameraLogic.Instance.m_fCurXAngle = CameraLogic.Instance.InSkyMaxXAngle;
				m_fXAngleInc = 0;
				m_fXAngleSum = 0;
			}
			if(CameraLogic.Instance.m_fCurXAngle < CameraLogic.Instance.InSkyMinXAngle)
			{
				CameraLogic.Instance.m_fCurXAngle = CameraLogic.Instance.InSkyMinXAngle;
				m_fXAngleInc = 0;
				m_fXAngleSum = 0;
			}
				
		}
		else
		{
			if(CameraLogic.Instance.m_fCurXAngle > CameraLogic.Instance.OnLandMaxXAngle)
			{
				CameraLogic.Instance.m_fCurXAngle = CameraLogic.Instance.OnLandMaxXAngle;
				m_fXAngleInc = 0;
				m_fXAngleSum = 0;
			}
			if(CameraLogic.Instance.m_fCurXAngle < CameraLogic.Instance.OnLandMinXAngle)
			{
				CameraLogic.Instance.m_fCurXAngle = CameraLogic.Instance.OnLandMinXAngle;
				m_fXAngleInc = 0;
				m_fXAngleSum = 0;
			}
		}
	}
	
	//手势视角XY轴移动数据
	private float m_fXAngleInc
	{
		get{ return CameraLogic.Instance.m_fXAngleInc; }
		set { CameraLogic.Instance.m_fXAngleInc = value; }
	}
	
	
	private float m_fYAngleSum
	{
		get{ return CameraLogic.Instance.m_fYAngleSum; }
		set { CameraLogic.Instance.m_fYAngleSum = value; }
	}
	private float m_fXAngleSum
	{
		get{ return CameraLogic.Instance.m_fXAngleSum; }
		set { CameraLogic.Instance.m_fXAngleSum = value; }
	}
	private float m_fDisSum
	{
		get{ return CameraLogic.Instance.m_fDisSum; }
		set { CameraLogic.Instance.m_fDisSum = value; }
	}
	
	private float m_fDisInc
	{
		get{ return CameraLogic.Instance.m_fDisInc; }
		set { CameraLogic.Instance.m_fDisInc = value; }
	}
	
	private float m_fYAngleInc
	{
		get{ return CameraLogic.Instance.m_fYAngleInc; }
		set { CameraLogic.Instance.m_fYAngleInc = value; }
	}
	
	
	//强制朝向回镜头标志
	private bool isCanCheckAutoSkipCollission = true;
	/// <summary>
	/// Set by LateUpdate on any block and cleared only in NewSwipe.
	/// </summary>
	bool isCollided  = false;
	
	//记录Boss出场前的相机鱼距离，用于血管全出后进行还原
	float BloodActiveLastDestance = -1;
	public void MarkDistance()
	{ 
		BloodActiveLastDestance = CameraLogic.Instance.m_fDesiredDistance;
	}
	public void ResetBloodDistance()
	{
		SetCameraDistance(BloodActiveLastDestance);
	}
	
	//摄像机计算 Jumping状态下逻辑
	private void LateUpdateJumping()
	{
		if (m_IsJumpLateUpdate)
		{
			return;
		}
		CameraLogic.Instance.m_fDistance = m_CustomDis;
		// The yaw comes from the target's rotation, so the view starts behind the player.
		Vector3 eurl = mTarget.rotation.eulerAngles;
		CameraLogic.Instance.m_fCurYAngle = eurl.y;
		CameraLogic.Instance.m_fCurXAngle = m_CustomXAngle;
		ClampXAngle();
		mCamera.transform.rotation = Quaternion.Euler(CameraLogic.Instance.m_fCurXAngle, CameraLogic.Instance.m_fCurYAngle, 0);
		Vector3 camPos = mLookTarget.position - mCamera.transform.forward.normalized * CameraLogic.Instance.m_fDistance;
		mCamera.transform.position = camPos;
		m_IsJumpLateUpdate = true;
	}
	
	/// <summary>
	/// Moves the look target to pos plus the offset and turns the camera toward it from where it
	/// stands; the distance and angles are read back from that pose. Smoothed angles are set to
	/// match so SmoothDamp does not swing from old values.
	/// </summary>
	public void ResetCameraPosition(Vector3 pos)
	{
		mLookTarget.position = pos + (IsInSky() || IsMount() ? CameraLogic.Instance.lktSkyOffset : CameraLogic.Instance.lktLandOffset);
        mCamera.transform.up = Vector3.up;
        Vector3 newForward = (mLookTarget.position - mCamera.transform.position).normalized;
        mCamera.transform.forward = newForward;
        float newDistance = Vector3.Distance(mCamera.transform.position, mLookTarget.position);
        CameraLogic.Instance.m_fDesiredDistance = newDistance;
        
        Vector3 eurl = mCamera.transform.rotation.eulerAngles;
        CameraLogic.Instance.m_fCurYAngle = eurl.y;
        m_fYAngleSmooth = CameraLogic.Instance.m_fCurYAngle;
        CameraLogic.Instance.m_fCurXAngle = eurl.x;
        m_fXAngleSmooth = CameraLogic.Instance.m_fCurXAngle;
        GetDesiredPosition();
	}

 

	/// <summary>
	/// Set after LateUpdateJumping has snapped the camera, so it runs once per jump.
	/// </summary>
	bool m_IsJumpLateUpdate = false;
	/// <summary>
	/// Blocks auto-rotation starts, swipes, pinches and SetCameraDistance; LateUpdate still runs.
	/// </summary>
	public bool IsLockCamera = false;
}
