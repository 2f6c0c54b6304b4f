/*
 * Plays NGUI open and close tweens on UI windows. AddPopUIAnimation picks a preset by type,
 * reusing or adding TweenAlpha plus TweenPosition or TweenScale on the window, and then activates
 * it. CommonCloseUI reverses whichever of those tweens the window has and runs the caller's
 * callback when the alpha tween finishes. The open presets clear the alpha tween's onFinished, so
 * a close callback left over from an earlier close does not fire again when the window reopens.
 */
using UnityEngine;

public partial class UIAnimationUtil {

    /// <summary>
    /// 界面弹出动画
    /// </summary>
    /// <param name="nType">1 顶层弹窗，2 顶层弹窗上在弹 3任务tips</param>
    /// <param name="vCurWindow">界面gameobject</param>
    public static void AddPopUIAnimation(int nType, GameObject vCurWindow)
    {      
        switch(nType)
        {
            case 0: Aniatiom_0(vCurWindow); break;
            case 1: Aniatiom_1(vCurWindow); break;
            case 2: Aniatiom_2(vCurWindow); break;
            case 3: break;
        }
        vCurWindow.SetActive(true);
    }


    /// <summary>
    /// 透明度+最底下移入
    /// </summary>
    /// <param name="vCurWindow"></param>
    private static void Aniatiom_0(GameObject vCurWindow)
    {
        TweenAlpha vTweenAlpha = vCurWindow.GetComponent<TweenAlpha>();
        if (vTweenAlpha == null)
            vTweenAlpha = vCurWindow.AddComponent<TweenAlpha>();
        vTweenAlpha.from = 0;
        vTweenAlpha.to = 1;
        vTweenAlpha.style = UITweener.Style.Once;
        vTweenAlpha.duration = 0.2f;
        vTweenAlpha.delay = 0;
        vTweenAlpha.ignoreTimeScale = true;
        // The keyframes go from 0 to 1 with an end tangent of 2, which makes the motion speed up
        // toward the end.
        vTweenAlpha.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 0f), new Keyframe(1f, 1f, 2f, 2f));
        // Clears any callback left by CommonCloseUI, which attaches its callback to this same
        // component.
        vTweenAlpha.onFinished.Clear();

        TweenPosition vTweenPosition = vCurWindow.GetComponent<TweenPosition>();
        if (vTweenPosition == null)
            vTweenPosition = vCurWindow.AddComponent<TweenPosition>();
        vTweenPosition.from = new Vector3(0, -30, 0);
        vTweenPosition.to = new Vector3(0, 0, 0);
        vTweenPosition.style = UITweener.Style.Once;
        vTweenPosition.duration = 0.2f;
        vTweenPosition.delay = 0;
        vTweenPosition.ignoreTimeScale = true;
        vTweenPosition.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 0f), new Keyframe(1f, 1f, 2f, 2f));

        vTweenAlpha.PlayForward();
        // Calling ResetToBeginning after PlayForward rewinds the tween to its start in the forward
        // direction, so a window that was closed by reversing plays again from the from values.
        vTweenAlpha.ResetToBeginning();
        vTweenPosition.PlayForward();
        vTweenPosition.ResetToBeginning();
    }


    /// <summary>
    /// Same fade and rise as Aniatiom_0, but starting only 20 units below the local origin.
    /// </summary>
    private static void Aniatiom_1(GameObject vCurWindow)
    {
        TweenAlpha vTweenAlpha = vCurWindow.GetComponent<TweenAlpha>();
        if (vTweenAlpha == null)
            vTweenAlpha = vCurWindow.AddComponent<TweenAlpha>();
        vTweenAlpha.from = 0;
        vTweenAlpha.to = 1;
        vTweenAlpha.style = UITweener.Style.Once;
        vTweenAlpha.duration = 0.2f;
        vTweenAlpha.delay = 0;
        vTweenAlpha.ignoreTimeScale = true;
        vTweenAlpha.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 0f), new Keyframe(1f, 1f, 2f, 2f));
        vTweenAlpha.onFinished.Clear();

        TweenPosition vTweenPosition = vCurWindow.GetComponent<TweenPosition>();
        if (vTweenPosition == null)
            vTweenPosition = vCurWindow.AddComponent<TweenPosition>();
        vTweenPosition.from = new Vector3(0, -20, 0);
        vTweenPosition.to = new Vector3(0, 0, 0);
        vTweenPosition.style = UITweener.Style.Once;
        vTweenPosition.duration = 0.2f;
        vTweenPosition.delay = 0;
        vTweenPosition.ignoreTimeScale = true;
        vTweenPosition.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 0f), new Keyframe(1f, 1f, 2f, 2f));

        vTweenAlpha.PlayForward();
        vTweenAlpha.ResetToBeginning();
        vTweenPosition.PlayForward();
        vTweenPosition.ResetToBeginning();
    }

    /// <summary>
    /// Fades in over 0.15 s while scaling from 0.7 to 1; any position tween the window already has
    /// is left unchanged.
    /// </summary>
    private static void Aniatiom_2(GameObject vCurWindow)
    {
        TweenAlpha vTweenAlpha = vCurWindow.GetComponent<TweenAlpha>();
        if (vTweenAlpha == null)
            vTweenAlpha = vCurWindow.AddComponent<TweenAlpha>();
        vTweenAlpha.from = 0;
        vTweenAlpha.to = 1;
        vTweenAlpha.style = UITweener.Style.Once;
        vTweenAlpha.duration = 0.15f;
        vTweenAlpha.delay = 0;
        vTweenAlpha.ignoreTimeScale = true;
        vTweenAlpha.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 0f), new Keyframe(1f, 1f, 2f, 2f));
        vTweenAlpha.onFinished.Clear();

        TweenScale vTweenScale = vCurWindow.GetComponent<TweenScale>();
        if (vTweenScale == null)
            vTweenScale = vCurWindow.AddComponent<TweenScale>();
        vTweenScale.from = new Vector3(0.7f, 0.7f, 0.7f);
        vTweenScale.to = new Vector3(1, 1, 1);
        vTweenScale.style = UITweener.Style.Once;
        vTweenScale.duration = 0.15f;
        vTweenScale.delay = 0;
        vTweenScale.ignoreTimeScale = true;
        // The middle key sets the factor to 1.1 at 80% of the time, so the scale overshoots to 0.7
        // + 1.1*0.3 = 1.03 before settling at 1.
        vTweenScale.animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 1.314349f, 1.314349f), new Keyframe(0.8f, 1.1f, 1.393598f, -0.4771188f), new Keyframe(1f, 1f, -0.4581113f, -0.4581113f));

        vTweenAlpha.PlayForward();
        vTweenAlpha.ResetToBeginning();
        vTweenScale.PlayForward();
        vTweenScale.ResetToBeginning();
    }

    /// <summary>
    /// 公共动画关闭
    /// </summary>
    /// <param name="vCurWindow">界面gameobject</param>
    public static void CommonCloseUI(GameObject vCurWindow, EventDelegate.Callback callback)
	{
        TweenAlpha vTweenAlpha = vCurWindow.GetComponent<TweenAlpha>();
        if (vTweenAlpha != null)
        {
            vTweenAlpha.PlayReverse();
            vTweenAlpha.ResetToBeginning();
            vTweenAlpha.SetOnFinished(callback);
        }
        else if (callback != null)
        {
            callback();
        }

        TweenPosition vTweenPosition = vCurWindow.GetComponent<TweenPosition>();
        if (vTweenPosition != null)
        {
            // Position and scale tweens are reversed on their own schedule, and their end does not
            // trigger the callback.
            vTweenPosition.PlayReverse();
            vTweenPosition.ResetToBeginning();
        }

        TweenScale vTweenScale = vCurWindow.GetComponent<TweenScale>();
        if (vTweenScale != null)
        {
            vTweenScale.PlayReverse();
            vTweenScale.ResetToBeginning();
        }
	}


}
