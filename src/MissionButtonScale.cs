/*
 * Scales a button's tween target on hover and press, and moves the button's root down while it is
 * pressed. Awake sets default hover and press factors and takes the first sprite in the attribute
 * list as the target. Start records the root's local position and the target's base scale once,
 * guarded by mStarted. OnPress and OnHover call Start if it has not run yet, then begin a
 * TweenScale toward a multiple of that base scale. OnDisable and Dispose put the tween back at the
 * base scale and turn it off.
 */
using UnityEngine;
using System;


public class MissionButtonScale : ComponentBase
{
    public Transform tweenTarget;
    public Vector3 hover;
    public Vector3 pressed;
    public float duration;
    public Vector3 localPos;
    Vector3 mScale;
    bool mStarted;

    public override void Awake()
    {
        hover = new Vector3(1, 1, 1);
        pressed = new Vector3(0.9f, 0.9f, 0.9f);
        tweenTarget = GetAttrList().m_lstSprite[0].transform;
        // Awake runs before Start has set mStarted, so this call passes the name check and then
        // does nothing.
        OnEnable(this.rootObj.name);
    }
    
	void Start ()
    {
        localPos = rootTransform.localPosition;
        // With a duration of zero, NGUI's TweenScale.Begin applies the end scale at once, so every
        // press and hover change jumps instead of animating.
        duration = 0f;
        if (!mStarted)
	    {
	        mStarted = true;
	        if (tweenTarget == null) tweenTarget = rootTransform;
	        mScale = tweenTarget.localScale;
	    }
	}
	
	void OnEnable(System.String str) {
        if (!IsEqualObjName(str))
        {
            return;
        }

	    // Gives the button the right hover look on re-enable, since highlight changes made while
	    // it was disabled were never handled.
	    if (mStarted) OnHover(UICamera.IsHighlighted(rootObj));
	}

	void OnDisable(System.String str) 
    {
        if (!IsEqualObjName(str))
        {
            return;
        }

	    if (mStarted && tweenTarget != null) 
        {
		    TweenScale ts = tweenTarget.GetComponent<TweenScale>();
		    if (ts != null) 
            {
			    // Writing the stored base scale before disabling the tween leaves the target at
			    // its normal size, not frozen partway through.
			    ts.value = mScale;
			    ts.enabled = false;
		    }
	    }
	}

    public override void Dispose()
    {
        OnDisable(this.rootObj.name);
        CEventManager.Instance.UnRegisterEvent<System.String>(EEventType.Event_ClickButtonDown, OnEnable);
        CEventManager.Instance.UnRegisterEvent<System.String>(EEventType.Event_ClickButtonUp, OnDisable);
    }
                  

	void OnPress (bool isPressed)
    {
        if (rootObj.activeSelf)
        {
            if (!mStarted)
            {
                Start();

            }
		    // Pressed takes priority over hover: pressed scales to 0.9 of the base, a highlighted
		    // but unpressed button uses the hover factor, and anything else goes back to the base
		    // scale.
		    TweenScale.Begin(tweenTarget.gameObject, duration, isPressed ? Vector3.Scale(mScale, pressed) :
			    (UICamera.IsHighlighted(rootObj) ? Vector3.Scale(mScale, hover) : mScale)).method = UITweener.Method.EaseInOut;

		    if (isPressed)
		    {
			    // Lowers the root by half the height lost between the hover and pressed factors.
			    // For example, a widget 100 high gives (1 - 0.9) * 100 / 2 = 5, so y becomes
			    // localPos.y - 5.
			    float bottomSub = localPos.y - ((hover.y - pressed.y) * rootObj.GetComponent<UIWidget>().height) / 2;
			    rootTransform.localPosition = new Vector3(rootTransform.localPosition.x, bottomSub, rootTransform.localPosition.z);
		    }
		    else
                rootTransform.localPosition = new Vector3(0, localPos.y, localPos.z);
            
        }
    }

	void OnHover (bool isOver)
    {
        if (rootObj.activeSelf)
        {
            if (!mStarted)
            {
                Start();
            }
		    TweenScale.Begin(tweenTarget.gameObject, duration, isOver ? Vector3.Scale(mScale, hover) : mScale).method = UITweener.Method.EaseInOut;
		    if (isOver)
                rootTransform.localPosition = new Vector3(0, localPos.y, localPos.z);
		    else if (rootTransform.localScale != Vector3.one)
		    {
			    float bottomSub = localPos.y - ((hover.y - pressed.y) * rootTransform.GetComponent<UIWidget>().height) / 2;
			    rootTransform.localPosition = new Vector3(rootTransform.localPosition.x, bottomSub, rootTransform.localPosition.z);
		    }
        }
    }

	void OnSelect (bool isSelected)
    {
        if (rootObj.activeSelf)
        {
            // Losing selection always removes the hover look. Gaining selection adds it only under
            // the controller scheme.
            if (!isSelected || UICamera.currentScheme == UICamera.ControlScheme.Controller)
			    OnHover(isSelected);
        }
	}
}
