/*
 * Drives the loading screen: fade tweens, a progress label, a 3D effect, and a camera fly-in to
 * the main player once loading ends. FaceIn and FaceOut play the tween groups and store callbacks,
 * which run when the first and second TweenAlpha under the root finish. Loading_Close hides the
 * label, sets the camera behind and above the player, and fades out with CameraIn as the callback.
 * That coroutine moves the camera into gameplay position, unlocks it and fires Loading_CameraEnd.
 */
using Games.Events;
using Games.LogicObj;
using UnityEngine;
using System.Collections;

//加载特效表现
public class LoadingEffectLogic : ComponentBase
{
    public UILabel m_ProgressLabel;
    public GameObject m_Effect;

    /// <summary>
    /// True only after the fade-out tween has finished; the close handler unlocks the camera itself
    /// when this is still false.
    /// </summary>
    bool m_IsEndCallBack = false;   // 动画结束回调

    EventDelegate.Callback m_BeginCallBack;
    EventDelegate.Callback m_EndCallBack;

    /// <summary>
    /// The first entry must be the fade-in tween and the second the fade-out tween, based on the
    /// order GetComponentsInChildren returns.
    /// </summary>
    TweenAlpha[] talist;

    public override void Awake()
    {
        AttributeList vAttrList = GetAttrList();
        m_ProgressLabel = vAttrList.m_lstGameObj[0].GetComponent<UILabel>();
        m_Effect = vAttrList.m_lstGameObj[1];

        //3d特效显示特果不正确，重新实例化一份
        m_Effect = NGUITools.AddChild(rootObj, m_Effect, true);
        m_Effect.SetActive(false);

        m_ProgressLabel.gameObject.SetActive(false);

        HandleOnEnable(rootObj.name);

        talist = rootTransform.GetChild(0).GetChild(0).GetComponentsInChildren<TweenAlpha>();

        talist[0].onFinished.Add(new EventDelegate(OnFadeInTweenEnd));
        talist[1].onFinished.Add(new EventDelegate(OnFadeOutTweenEnd));

        CEventManager.Instance.RegisterEvent<string>(EEventType.UIEvent_UIOpen, new MyEventHandler<string>(HandleOnEnable));
        CEventManager.Instance.RegisterEvent<string>(EEventType.UIEvent_UIClose, new MyEventHandler<string>(HandleOnDisable));
    }

    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);

        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UIEvent_UIOpen, new MyEventHandler<string>(HandleOnEnable));
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UIEvent_UIClose, new MyEventHandler<string>(HandleOnDisable));
    }

    void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
            return;

        // 解除拖拽状态
        GuestureHandler.instance.Dragging = false;

        // Resetting here means a callback left from the last loading cannot run at the end of this
        // one.
        m_IsEndCallBack = false;
        m_EndCallBack = null;

        CEventManager.Instance.RegisterEvent<EventDelegate.Callback>(EEventType.Loading_FaceIn, FaceIn);
        CEventManager.Instance.RegisterEvent<EventDelegate.Callback>(EEventType.Loading_FaceOut, FaceOut);
        CEventManager.Instance.RegisterEvent(EEventType.Loading_Begin, LoadingBegin);
        CEventManager.Instance.RegisterEvent(EEventType.Loading_Close, LoadingEnd);
        CEventManager.Instance.RegisterEvent<int>(EEventType.Loading_Update, SetLoadingProgress);
    }

    void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
            return;

        CEventManager.Instance.UnRegisterEvent<EventDelegate.Callback>(EEventType.Loading_FaceIn, FaceIn);
        CEventManager.Instance.UnRegisterEvent<EventDelegate.Callback>(EEventType.Loading_FaceOut, FaceOut);
        CEventManager.Instance.UnRegisterEvent(EEventType.Loading_Begin, LoadingBegin);
        CEventManager.Instance.UnRegisterEvent(EEventType.Loading_Close, LoadingEnd);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.Loading_Update, SetLoadingProgress);

        // Unlocks the camera when the window closes before the fade-out finished, so the camera is
        // not left locked.
        if (!m_IsEndCallBack)
        {
            CameraLogic.Instance.m_bIsLock = false;
        }

        Obj_MainPlayer vMainPlayer = ObjManager.Instance.MainPlayer;
        if (vMainPlayer != null)
        {
            // A dead player gets UI 75; the main UI closes in that window's callback, and all tip
            // windows close at once.
            if (vMainPlayer.IsDie())
            {
                //如果主角死亡则关闭所有界面，显示复活界面
                UIManager.ShowUI(75, (vSync, vArgs) =>
                {
                    UIManager.CloseMainUI();
                }, null);
                UIManager.CloseAllTipUI();
                return;
            }
        }
    }

    public void OnFadeInTweenEnd()
    {
        if (m_BeginCallBack != null)
        {
            m_BeginCallBack();
        }
    }

    public void OnFadeOutTweenEnd()
    {
        if (m_EndCallBack != null)
        {
            m_EndCallBack();
        }
        // The flag is set even when no callback was stored.
        m_IsEndCallBack = true;
    }

    void LoadingBegin()
    {
        m_ProgressLabel.gameObject.SetActive(true);
    }

    void LoadingEnd()
    {
        m_ProgressLabel.gameObject.SetActive(false);
        OnLoadingEnd();
    }

    void OnLoadingEnd()
    {
        if (ObjManager.Instance.MainPlayer != null)
        {
            Transform vPlayerTransform = ObjManager.Instance.MainPlayer.rootTransform;
            // Places the camera 15 units behind and 25 above the player; a player at the origin
            // facing +z puts the camera at (0, 25, -15).
            Camera.main.transform.position = vPlayerTransform.position - vPlayerTransform.forward * 15 + Vector3.up * 25;
            Camera.main.transform.LookAt(vPlayerTransform.position);
        }
        GameManager.gameManager.CameraEffectManager.Show(2);
        // CameraIn runs only after the fade-out tween finishes, so the fly-in starts once the
        // screen is clear.
        FaceOut(CameraIn);
    }

    void SetLoadingProgress(int nProgress)
    {
        int vProgress = nProgress;
        m_ProgressLabel.text = string.Format("{0}%", vProgress);
    }

    void FaceIn(EventDelegate.Callback vCallback)
    {
        // Group 1 holds the fade-in tweens and group 0 the fade-out tweens.
        FaceCombineCall(1);
        m_BeginCallBack = vCallback;

        if (m_Effect != null)
        {
            m_Effect.SetActive(true);
        }
    }

    void FaceOut(EventDelegate.Callback vCallback)
    {
        FaceCombineCall(0);
        m_EndCallBack = vCallback;
        m_IsEndCallBack = false;
    }

    void CameraIn()
    {
        AddAndProcessCoroutine(CameraInIEnumerator());
    }

    //人过来
    IEnumerator CameraInIEnumerator()
    {
        Obj_MainPlayer vMainPlayer = ObjManager.Instance.MainPlayer;
        // Without a player it still does the same cleanup and fires Loading_CameraEnd, so
        // listeners are not left waiting.
        if (vMainPlayer == null)
        {
            CameraLogic.Instance.m_bIsLock = false;
            m_Effect.SetActive(false);
            GameManager.gameManager.CameraEffectManager.Hide(2);
            CEventManager.Instance.FireEvent(EEventType.Loading_CameraEnd);
            yield break;
        }
        Transform vPlayerTransform = vMainPlayer.rootTransform;
        Camera.main.transform.position = vPlayerTransform.position - vPlayerTransform.forward * 15 + Vector3.up * 25;
        Camera.main.transform.LookAt(vPlayerTransform.position);

        Vector3 vDestPosition = CameraLogicHelper.Instance.GetCameraPosition(CameraLogicHelper.Instance.m_CustomXAngle, vPlayerTransform.eulerAngles.y, 5f);
        Quaternion vDestQuaternion = Quaternion.Euler(CameraLogicHelper.Instance.m_CustomXAngle, vPlayerTransform.eulerAngles.y, 0);

        float fDelay = 0;
        Vector3 vStartPos = Camera.main.transform.position;
        Quaternion vStartQuaternion = Camera.main.transform.rotation;
        // fDelay grows by 1.5 per second and Lerp clamps it at 1, so the move takes about 0.67
        // seconds; the loop keeps going only while both the distance test and the rotation test
        // hold.
        while (Vector3.Distance(Camera.main.transform.position, vDestPosition) > 0.5f && Mathf.Abs(Camera.main.transform.rotation.x - CameraLogicHelper.Instance.m_CustomXAngle) > 0.2f)
        {
            fDelay += 1.5f * Time.deltaTime;
            Camera.main.transform.position = Vector3.Lerp(vStartPos, vDestPosition, fDelay);
            Camera.main.transform.rotation = Quaternion.Slerp(vStartQuaternion, vDestQuaternion, fDelay);
            yield return new WaitForEndOfFrame();
        }
        // Snapping to the target makes the final pose exact, whichever test ended the loop.
        Camera.main.transform.position = vDestPosition;
        Camera.main.transform.rotation = vDestQuaternion;

        CameraLogic.Instance.m_fDesiredDistance = CameraLogicHelper.Instance.m_CustomDis;
        CameraLogic.Instance.m_fCurXAngle = CameraLogicHelper.Instance.m_CustomXAngle;
        if (vPlayerTransform)
        {
            CameraLogic.Instance.m_fCurYAngle = vPlayerTransform.eulerAngles.y;
        }
        // Hands the camera state over to CameraLogic so its normal follow starts from this pose
        // instead of jumping.
        CameraLogic.Instance.m_fDistance = CameraLogicHelper.Instance.MIN_DISTANCE + 4;
        CameraLogicHelper.Instance.SetLastDistance(CameraLogic.Instance.m_fDistance);

        CameraLogic.Instance.m_bIsLock = false;
        m_Effect.SetActive(false);

        GameManager.gameManager.CameraEffectManager.Hide(2);
        CEventManager.Instance.FireEvent(EEventType.Loading_CameraEnd);
    }

    void FaceCombineCall(int nGroupId)
    {
        int vCount = 0;
        // Plays forward every tweener in the chosen group; tweens in the other group are left as
        // they are.
        foreach (UITweener vTweener in rootTransform.GetComponentsInChildren<UITweener>())
        {
            if (vTweener.tweenGroup == nGroupId)
            {
                vTweener.PlayForward();
                vCount++;
            }
        }
    }
}
