/*
 * Shows the current scene's name as a fading tip when MapNameTip_Enter fires, but only for the two
 * city scene types, appending a further string when the default PK mode is not peace. The alpha
 * tween is rewound and replayed on each event, and OnTweenEnd hides the tip when it finishes.
 */
using UnityEngine;
using Shark;
using GlobeDefine = Games.GlobeDefine;

public class MiniMapTip : ComponentBase
{
    public TweenAlpha m_TweenAlpha = null;
    public UILabel m_SceneName = null;

    public override void Awake()
    {
        InitAttr();
        CEventManager.Instance.RegisterEvent(EEventType.MapNameTip_Enter,InitMiniMapTip);
    }

    public override void Dispose()
    {
        CEventManager.Instance.UnRegisterEvent(EEventType.MapNameTip_Enter, InitMiniMapTip);
        m_TweenAlpha = null;
        m_SceneName = null;
    }

    void InitAttr()
    {
        // Assumes a BgIcon child holding the TweenAlpha and a BgIcon/Label child holding the
        // label.
        m_TweenAlpha = rootTransform.Find("BgIcon").GetComponent<TweenAlpha>();
        m_SceneName = rootTransform.Find("BgIcon/Label").GetComponent<UILabel>();
        // Clearing first keeps a single finish handler even if InitAttr runs again.
        m_TweenAlpha.onFinished.Clear();
        m_TweenAlpha.AddOnFinished(OnTweenEnd);
    }

    void InitMiniMapTip()
    {
        int runSceneId = GameManager.gameManager.RunningScene;
        Tab_SceneClass theData = DataInstance<Tab_SceneClass>.Instance.GetDataById(runSceneId);
        if (theData != null)
        {
            string name = "[FFE281FF]";
            if (theData.Type == (int)GlobeDefine.SceneClassType.EType_InitiativeCity || theData.Type == (int)GlobeDefine.SceneClassType.EType_NormalCity)
            {
                name += theData.Name;
                if (theData.PkDefault != (int)GlobeDefine.EPlayerPkType.Peace)
                {
                    name += StrDictionary.GetSimpleString(1662304);
                }
                m_SceneName.text = name;
                m_TweenAlpha.gameObject.SetActive(true);
                m_TweenAlpha.ResetToBeginning();
                m_TweenAlpha.PlayForward();
            }
        }
    }

    public void OnTweenEnd()
    {
        m_TweenAlpha.gameObject.SetActive(false);
    }
}
