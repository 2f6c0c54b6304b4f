/*
 * Plays a short pop-up on the Bg sprite each time the root is enabled, replaying its alpha and
 * scale tweens, then closes UI 257 after 1.2 seconds. Awake calls HandleOnEnable directly, because
 * the first enable happens before the event subscription exists.
 */
using UnityEngine;
using System.Collections;
public class BloodTips : ComponentBase
{
    public UISprite m_Bg;
    
    public override void Awake()
    {
        m_Bg = rootTransform.Find("Bg").GetComponent<UISprite>();
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.eEvent_OnEnableObject, HandleOnEnable);
    }
    public void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
            return;

        AddAndProcessCoroutine(CloseUI());
    }
    public override void Dispose()
    {
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.eEvent_OnEnableObject, HandleOnEnable);
    }
    public IEnumerator CloseUI()
    {
        TweenAlpha mAlpha = m_Bg.GetComponent<TweenAlpha>();
        // The tween is reset first so each showing replays it from the start instead of staying at
        // its end state.
        mAlpha.ResetToBeginning();
        mAlpha.enabled = true;

        TweenScale mScale = m_Bg.GetComponent<TweenScale>();
        mScale.ResetToBeginning();
        mScale.enabled = true;

        yield return new WaitForSeconds(1.2f);

        UIManager.CloseUI(257,true);
    }
  
}
