/*
 * Shows a tip for the passive skill named by a Tab_XingHunTeZhiPassiveSkill entry. While the panel
 * is enabled it listens for the click event, and each event fills the icon, name, description and
 * an unlock line, then sizes the background to the text and positions the tip. The subscription
 * follows the global enable and disable events, filtered by this object's name, and Awake
 * subscribes at once for the current state. Every frame, Update checks touches and closes the tip
 * through ClosePopItemUI when a fresh touch misses the background.
 */
using Games.Item;
using Shark;
using UnityEngine;

public class TipTeZhiSkillItem : ComponentBase
{
    private UISprite m_SkillIcon;
    private UILabel m_SkillName;
    private UIWidget m_AnchorWidget;

    private UISprite m_BgIcon;
    private UILabel m_SkillDesc;
    private UILabel m_LimitLabel;

    /// <summary>
    /// Plays the same opening tween as the item tip: it sets the side pivot, shifts the children by
    /// half the width, then scales in from zero over 0.25 s, reusing or adding the TweenScale.
    /// </summary>
    private void ScaleEffect(bool bIsRight)
    {
        if (m_AnchorWidget != null)
        {
            if (bIsRight)
            {
                m_AnchorWidget.pivot = UIWidget.Pivot.TopLeft;
                for (int i = 0; i < m_AnchorWidget.transform.childCount; i++)
                {
                    m_AnchorWidget.transform.GetChild(i).localPosition = new Vector3(m_AnchorWidget.width / 2, 0f, 0f);
                }
            }
            else
            {
                m_AnchorWidget.pivot = UIWidget.Pivot.TopRight;
                for (int i = 0; i < m_AnchorWidget.transform.childCount; i++)
                {
                    m_AnchorWidget.transform.GetChild(i).localPosition = new Vector3(-m_AnchorWidget.width / 2, 0f, 0f);
                }
            }
            TweenScale tweenScale = m_AnchorWidget.gameObject.GetComponent<TweenScale>();
            if (tweenScale == null)
            {
                tweenScale = m_AnchorWidget.gameObject.AddComponent<TweenScale>();
            }
            tweenScale.from = Vector3.zero;
            tweenScale.to = new Vector3(1f, 1f, 1f);
            tweenScale.style = UITweener.Style.Once;
            tweenScale.duration = 0.25f;
            tweenScale.delay = 0f;
            tweenScale.ignoreTimeScale = true;
            tweenScale.animationCurve = new AnimationCurve(new Keyframe[]
            { new Keyframe (0f, 0.001708984f, 2.513753f, 2.513753f), 
              new Keyframe (0.25f, 0.65f, 2.32096f, 1.031073f), 
              new Keyframe (1f, 1f, 0.09053117f, 0.09053117f) });
        }
    }

    /// <summary>
    /// Returns early once m_SkillIcon is bound, so the event handler can call it again without
    /// rebinding. Slots are positional: sprites 0 and 1, game object 0, and labels 0 to 2.
    /// </summary>
    private void InitInspector()
    {
        if (m_SkillIcon != null)
        {
            return;
        }

        var atts = rootTransform.GetComponent<AttributeList>();
        m_SkillIcon = atts.m_lstSprite[0];
        m_BgIcon = atts.m_lstSprite[1];
        m_AnchorWidget = atts.m_lstGameObj[0].GetComponent<UIWidget>();

        var labelList = atts.m_lstLabel;
        m_SkillName = labelList[0];
        m_SkillDesc = labelList[1];
        m_LimitLabel = labelList[2];
    }

    /// <summary>
    /// Binding must come before the first HandleOnEnable. That call passes the object's own name,
    /// so the click handler is subscribed without waiting for an enable event.
    /// </summary>
    public override void Awake()
    {
        InitInspector();
        HandleOnEnable(rootObj.name);

        CEventManager.Instance.RegisterEvent<string>(EEventType.UIEvent_OnEnable, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UIEvent_OnDisable, HandleOnDisable);
    }

    public override void Update()
    {
        CheckToClose();
    }

    /// <summary>
    /// Mirrors Awake: it drops the click subscription first, then removes the enable and disable
    /// listeners.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);

        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UIEvent_OnEnable, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UIEvent_OnDisable, HandleOnDisable);

        m_SkillIcon = null;
        m_BgIcon = null;
        m_AnchorWidget = null;
        m_SkillName = null;
        m_SkillDesc = null;
        m_LimitLabel = null;
    }

    private void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.RegisterEvent<Tab_XingHunTeZhiPassiveSkill, Vector3>(EEventType.UIEvent_OnBtnTeZhiClick, InitTeZhiSkillTip);
    }

    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent<Tab_XingHunTeZhiPassiveSkill, Vector3>(EEventType.UIEvent_OnBtnTeZhiClick, InitTeZhiSkillTip);
    }

    /// <summary>
    /// The tip always opens to the left. A missing passive skill row returns after the tween has
    /// started, so the tip keeps its previous text and position. The unlock line compares the
    /// entry's UnLockLevel with the player's total strength level. When the level falls short, the
    /// current level gets an extra leading color tag; otherwise the same text is built without it.
    /// Sizing runs last because it reads the description label's height.
    /// </summary>
    private void InitTeZhiSkillTip(Tab_XingHunTeZhiPassiveSkill vData, Vector3 pos)
    {
        InitInspector();
        ScaleEffect(false);

        Tab_PassiveSkillBase SpecialSkillBase = DataInstance<Tab_PassiveSkillBase>.Instance.GetDataById(vData.PassiveSkillId);
        if (SpecialSkillBase == null)
        {
            return;
        }
        m_SkillIcon.spriteName = SpecialSkillBase.Icon;
        m_SkillName.text = SpecialSkillBase.Name;

        m_SkillDesc.text = StrDictionary.GetSimpleString(SpecialSkillBase.SkillDescId);

        int teZhiStrengthLv = GameManager.gameManager.PlayerDataPool.XingHunData.GetAllTeZhiStrengthLvl();

        string str = string.Empty;
        if (vData.UnLockLevel > teZhiStrengthLv)
        {
            str = StrDictionary.GetClientDictionaryString("#{1662485}", "[ff0a0a]" + teZhiStrengthLv + "[00c200]", vData.UnLockLevel);
        }
        else
        {
            str = StrDictionary.GetClientDictionaryString("#{1662485}", teZhiStrengthLv + "[00c200]", vData.UnLockLevel);
        }

        m_LimitLabel.text = str;

        UpdateSize(pos, false);
    }

    /// <summary>
    /// Builds the layout from a fixed 185-unit header, plus the description height, plus a 15-unit
    /// gap, and places the limit line's parent there. It then adds 40 for the background height.
    /// Example: a description 60 high puts the limit line at y -260 and makes the background 300
    /// high. x shifts left by half the background width, and y is clamped as in the item tip so the
    /// background stays above the bottom edge. The right-edge clamp runs only when bIsRight is
    /// true, and the one call here passes false.
    /// </summary>
    public void UpdateSize(Vector3 pos, bool bIsRight)
    {
        int nWidth = m_BgIcon.width;
        int nHeight = 185;

        nHeight += m_SkillDesc.height;
        nHeight += 15;
        m_LimitLabel.transform.parent.localPosition = new Vector3(0, -nHeight, 0);

        nHeight += 40;
        pos.x -= nWidth / 2;
        m_BgIcon.height = nHeight;

        UIRoot rFNibble = UIRoot.list[0];
        if (rFNibble == null)
        {
            Debug.LogError("UIRoot is null !");
        }

        float fScreenHeight = rFNibble.manualHeight / 2;
        if ((pos.y + fScreenHeight) < m_BgIcon.height)
        {
            pos.y = (m_BgIcon.height - fScreenHeight);
        }

        float fScreenwidth = rFNibble.manualWidth / 2;
        float fLen = pos.x + nWidth / 2;
        if (bIsRight && fLen > fScreenwidth)
        {
            pos.x = fScreenwidth - nWidth / 2;
        }

        rootTransform.localPosition = pos;
    }

    //---------------------
    public void CheckToClose()
    {
        // Uses the same close rule as the item tip, but only the background sprite's object counts
        // as inside.
        if (Input.touchCount > 0)
        {
            bool bIsClose = true;

            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch t = Input.GetTouch(i);
                if (t.phase == TouchPhase.Moved || t.phase == TouchPhase.Ended || t.phase == TouchPhase.Stationary)
                {
                    bIsClose = false;
                    break;
                }

                Ray mRay = UICamera.mainCamera.ScreenPointToRay(t.position);
                //射线检测返回结果为 碰撞体信息的 数组
                RaycastHit[] hitInfo = Physics.RaycastAll(mRay);
                for (int j = 0; j < hitInfo.Length; ++j)
                {
                    if (hitInfo[j].collider.gameObject == m_BgIcon.gameObject)
                    {
                        bIsClose = false;
                        break;
                    }
                }

                if (!bIsClose)
                {
                    break;
                }
            }

            if (bIsClose)
            {
                ClosePopItemUI();
            }
        }
    }

    // 关闭弹出界面
    public void ClosePopItemUI()
    {
        UIManager.CloseUI(435);
    }
    //----------------------

} // Class_end
