/*
 * Plays a level-up effect under an effect root when an EE_LEVEL_UP event arrives, then clears it
 * and closes the LevelUp UI three seconds later. The component only listens for EE_LEVEL_UP while
 * its root object is enabled. Awake subscribes at once and then follows EE_OnEnable and
 * EE_OnDisable broadcasts, which are filtered by object name. OnShowUI is the entry point that
 * fires the event with its first parameter.
 */
using System.Collections;
using UnityEngine;

public class LevelUpLabelLogic : ComponentBase
{
    public GameObject m_EffectRoot;
    public GameObject m_Effect;
    public GameObject m_DianFengEffect;
    public GameObject m_AvatarEffect;
    private bool m_IsPlay = false;

    public override void Awake()
    {
        var atrrlist = GetAttrList();
        
        m_EffectRoot = atrrlist.m_lstGameObj[0];
        m_Effect = atrrlist.m_lstGameObj[1];
        m_DianFengEffect = atrrlist.m_lstGameObj[2];
        m_AvatarEffect = atrrlist.m_lstGameObj[3];

        // Called directly with its own name, so the level-up subscription exists before any enable
        // broadcast arrives.
        HandleOnEnable(this.rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.EE_OnEnable, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.EE_OnDisable, HandleOnDisable);
    }

    public override void Dispose()
    {
        // Drops the level-up subscription before removing the enable and disable listeners
        // themselves.
        HandleOnDisable(this.rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.EE_OnEnable, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.EE_OnDisable, HandleOnDisable);
    }

    private void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }

        CEventManager.Instance.RegisterEvent<bool>(EEventType.EE_LEVEL_UP, Init);
    }

    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }

        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.EE_LEVEL_UP, Init);
    }

    public static void OnShowUI(bool bSucc, object[] param)
    {
        // param[0] must be a boxed bool; any other value makes the cast throw.
        CEventManager.Instance.FireEvent<bool>(EEventType.EE_LEVEL_UP, (bool)param[0]);
    }

    private void Init(bool isAvatar)
    {
        m_IsPlay = true;
        if (isAvatar)
        {
            var avatar = NGUITools.AddChild(m_EffectRoot, m_AvatarEffect);
            avatar.transform.localPosition = new Vector3(0, 150, 0);
        }
        else 
        {
            // Above level 370 a different effect plays and, when table row 60000 exists, the
            // camera shakes with that row's settings.
            if (GameManager.gameManager.PlayerDataPool.AttrData.Level > 370)
            {                
                var effectInst = NGUITools.AddChild(m_EffectRoot, m_DianFengEffect);
                effectInst.transform.localPosition = new Vector3(0, 150, 0);

                var needShakeCamera = Shark.DataInstance<Shark.Tab_ShakeCamera>.Instance.GetDataById(60000);
                if (needShakeCamera != null)
                {
                    CameraLogicHelper.Instance.BeginShakeCamera(needShakeCamera.ShakeCount, needShakeCamera.ShakeInterval, needShakeCamera.ShakePower,
                    (CameraLogic.CameraShakeMode)needShakeCamera.ShakeMode, needShakeCamera.ReduceFactor, needShakeCamera.Delay, 60000);
                }
            }
            else
            {
                var effectInst = NGUITools.AddChild(m_EffectRoot, m_Effect);
                effectInst.transform.localPosition = new Vector3(0, 150, 0);
            }
        }
        GameManager.gameManager.SoundManager.PlaySoundEffect(31046, 1.0f);
        // Effects added by repeated events pile up under the root until this coroutine destroys
        // all of them.
        AddAndProcessCoroutine(UpdateLevelUpLabel());
    }

    IEnumerator UpdateLevelUpLabel()
    {
        yield return new WaitForSeconds(3);
        NGUITools.DestroyChildren(m_EffectRoot.transform);
        UIManager.CloseUI(UIInfo.LevelUp);
    }
}
