/*
 * Runs the in-game tutorial overlay. It waits for a guide event carrying a guide type, a guide
 * step, a mission id and a parent UI object. It then locates the step's target control under that
 * parent and anchors four mask sprites around the target's collider so only the target is left
 * uncovered. It also shows an optional dialog with a character model, text and sound, plus an
 * optional arrow. Clicks reach it through the global UICamera.onClickAfter hook, and each click
 * either advances to the next step through GuideManager, starts a two-click skip, or ends the
 * guide. Update drives the retry polling, the lifetime and skip timers, and the per-frame check
 * that keeps the cut-out and arrow on a moving or resizing target.
 */
using Games;
using Games.GlobeDefine;
using Games.Item;
using Shark;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Awake must run before any guide can show, because it binds the scene objects and registers the
/// event handlers; every step after that arrives through InitGuide.
/// </summary>
public class GuideLogic : ComponentBase
{
    /// <summary>
    /// Arrow styles 0 to 3, indexed by the step's IsShowArrow. After Awake each entry holds a
    /// hidden clone parented under m_Effect, not the prefab taken from AttributeList.
    /// </summary>
    private List<GameObject> m_ArrowList;

    private GameObject m_BgSprite;
    private GameObject m_BgInfo;
    private GameObject m_Dialog;
    private GameObject m_DialogBg;
    private UILabel m_Label;
    private GameObject m_Node;
    private GameObject m_SkipGameObj;
    private GameObject m_MaskLeft;
    private GameObject m_MaskRight;
    private GameObject m_MaskTop;
    private GameObject m_MaskBottom;
    private GameObject m_MaskCenter;
    private GameObject m_MaskGroup;
    private GameObject m_Effect;
    private UISprite m_SelectIcon;
    private UIModel m_UIModel;
    private Shark.Tab_GuideBase m_GuideBase;
    private Shark.Tab_GuideType m_GuideType;
    private GameObject m_Arrow;

    /// <summary>
    /// Lifetime of the current step in milliseconds, copied from LiveTime; -1 means the step never
    /// times out on its own.
    /// </summary>
    private int m_nLiveTime;
#pragma warning disable 414
    /// <summary>
    /// Seconds counted toward m_nLiveTime. It starts at -1.0, so a LiveTime of 5000 ends the step
    /// after about 6 seconds of updates (-1 + 6 reaches 5000 / 1000 = 5).
    /// </summary>
    private float m_fLiveDelay;
#pragma warning restore 414
    
    /// <summary>
    /// Age of the visible skip prompt in seconds; -1 means no prompt is showing and Update leaves
    /// the timer alone.
    /// </summary>
    private float m_fSkipDelay = -1.0f;
    /// <summary>
    /// 0 until the first skip click of a step, 1 while the prompt is up. It goes back to 0 when the
    /// prompt times out or a new step starts.
    /// </summary>
    private int m_nSkipCount;
    /// <summary>
    /// The step's UIType. Value 2 makes Update advance as soon as the joystick is dragged, and it
    /// is set to -1 afterwards so that advance happens only once.
    /// </summary>
    private int m_UIType;
    private UITexture m_BgTexture;
    private BoxCollider m_BoxCollider;
    private UISprite m_MaskCenterSprite;
	/// <summary>
	/// When true, a step whose target is not found yet stays pending, and Update polls for it
	/// instead of disposing the guide.
	/// </summary>
	private bool m_bNeedRetry = true;
    private int m_nMissionId;
    /// <summary>
    /// Set once a click has requested the next step. It stops OnUIChangeNotify from ending the
    /// guide while the UI changes because of that same click.
    /// </summary>
    private bool m_bIsShowNext;

    /// <summary>
    /// True once InitGuide has shown a step. GenerateCloneBox sets it back to false when a
    /// retryable target is missing, which sends Update into its polling branch.
    /// </summary>
    private bool m_bInit;

    /// <summary>
    /// Parent object from the last guide event; InitGuide is replayed against it when retrying.
    /// </summary>
    private GameObject m_Go;
    private AttributeList m_attrlist;

    /// <summary>
    /// AttributeList slots: game objects 0 to 3 are arrow prefabs, 4 to 19 are the fixed widgets
    /// bound below, and UI button 0 is the second-stage skip button.
    /// </summary>
    public override void Awake()
    {
        m_attrlist = rootTransform.GetComponent<AttributeList>();

        m_ArrowList = new List<GameObject>();
        for (int i = 0; i < 4; i++)
        {
            m_ArrowList.Add( m_attrlist.m_lstGameObj[i] );
        }

        m_BgSprite = m_attrlist.m_lstGameObj[4];
        m_BgInfo = m_attrlist.m_lstGameObj[5];
        m_Dialog = m_attrlist.m_lstGameObj[6];
        m_DialogBg = m_attrlist.m_lstGameObj[7];
        m_Label = m_attrlist.m_lstGameObj[8].GetComponent<UILabel>();
        m_Node = m_attrlist.m_lstGameObj[9];
        m_SkipGameObj = m_attrlist.m_lstGameObj[10];
        m_MaskLeft = m_attrlist.m_lstGameObj[11];
        m_MaskRight = m_attrlist.m_lstGameObj[12];
        m_MaskTop = m_attrlist.m_lstGameObj[13];
        m_MaskBottom = m_attrlist.m_lstGameObj[14];
        m_MaskCenter = m_attrlist.m_lstGameObj[15];
        m_MaskGroup = m_attrlist.m_lstGameObj[16];
        m_Effect = m_attrlist.m_lstGameObj[17];
        m_SelectIcon = m_attrlist.m_lstGameObj[18].GetComponent<UISprite>();

        m_UIModel = this.CheckAndAddComp<UIModel>(m_attrlist.m_lstGameObj[19], true);

        // The second skip click goes through this button; the first click comes through
        // OnGuideInput.
        m_attrlist.m_lstUIButton[0].onClick.Add(new EventDelegate(OnSkipSecondClick));

        for (int i = 0; i < m_ArrowList.Count; i++)
        {
            // Each prefab is replaced in the list by its clone, so Dispose destroys the clones and
            // never the prefabs.
            GameObject arrow = NGUITools.AddChild(m_Effect, m_ArrowList[i], true);
            m_ArrowList[i] = arrow;
            if (arrow)
            {
                arrow.SetActive(false);
            }
        }
        // Called by hand so the event registrations and the click hook exist as soon as the
        // component is built.
        OnEnable();
    }

    public override void Dispose()
    {
        // Unregisters events and clears the global click hook before the references are dropped,
        // so no handler runs on a disposed object.
        OnDisable();
        ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(m_attrlist.m_lstUIButton[0]);

        for (int i = 0; i < m_ArrowList.Count; i++)
        {
            UnityEngine.Object.Destroy( m_ArrowList[i] );
        }
        m_ArrowList = null;

        m_BgSprite = null;
        m_BgInfo = null;
        m_Dialog = null;
        m_DialogBg = null;
        m_Label = null;
        m_Node = null;
        m_SkipGameObj = null;
        m_MaskLeft = null;
        m_MaskRight = null;
        m_MaskTop = null;
        m_MaskBottom = null;
        m_MaskCenter = null;
        m_MaskGroup = null;
        m_Effect = null;
        m_SelectIcon = null;
        m_UIModel = null;
        m_GuideBase = null;
        m_GuideType = null;
        m_Arrow = null;
        m_BgTexture = null;
        m_BoxCollider = null;
        m_MaskCenterSprite = null;
        m_Go = null;
        m_attrlist = null;
    }

    /// <summary>
    /// Handler for ET_GuideBeautyVisible; shows or hides the background, the dialog and the
    /// character model together.
    /// </summary>
    private void SetGuideBeautyVisible(bool bShow)
    {
        m_BgSprite.gameObject.SetActive(bShow);
        m_Dialog.gameObject.SetActive(bShow);
        m_UIModel.rootObj.SetActive(bShow);
    }

    void OnEnable()
    {
        CEventManager.Instance.RegisterEvent<Shark.Tab_GuideType, Shark.Tab_GuideBase, int, GameObject>(EEventType.ET_GuideEvent, InitGuide);
        CEventManager.Instance.RegisterEvent(EEventType.ET_UIChangeNotify, OnUIChangeNotify);
        CEventManager.Instance.RegisterEvent<bool>(EEventType.ET_GuideBeautyVisible, SetGuideBeautyVisible);

        // A flag left on by InitGuide (guide step 440 of type 30) hides the background, dialog and
        // model once on the next enable, then clears itself.
        if (GameManager.gameManager.PlayerDataPool.IsOnTowerGuide)
        {
            SetGuideBeautyVisible(false);
            GameManager.gameManager.PlayerDataPool.IsOnTowerGuide = false;
        }
        // UICamera calls this after every click, so the guide sees all input. Only one handler can
        // be held, and it replaces whatever was assigned before.
        UICamera.onClickAfter = OnGuideInput;

    }

    void OnDisable()
    {
        CEventManager.Instance.UnRegisterEvent<Shark.Tab_GuideType, Shark.Tab_GuideBase, int, GameObject>(EEventType.ET_GuideEvent, InitGuide);
        CEventManager.Instance.UnRegisterEvent(EEventType.ET_UIChangeNotify, OnUIChangeNotify);
        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.ET_GuideBeautyVisible, SetGuideBeautyVisible);

        // Sets the hook to null instead of restoring an earlier value.
        UICamera.onClickAfter = null;
    }

#pragma warning disable 414
    /// <summary>
    /// Accumulates time between retry checks while no step is shown.
    /// </summary>
    private float m_Delay;
    /// <summary>
    /// Accumulates time between animation pauses for guide type 33.
    /// </summary>
    private float m_Interval;
#pragma warning restore 414

    public override void Update()
    {
        // No step is shown. If retrying is enabled and a parent exists, the step is checked about
        // every 0.5 s and either shown or given up; otherwise nothing happens this frame.
        if (!m_bInit)
        {
            if (m_bNeedRetry)
            {
                if (m_Go)
                {
                    m_Delay += Time.deltaTime;
                    if (m_Delay > 0.5f)
                    {
                        var dic = UIManager.Instance().GetAcitiveUILayer();
                        if (dic != null)
                        {
                            // A target UI that is open now means the target may exist; InitGuide
                            // runs GenerateCloneBox again and sets m_bInit to false if the target
                            // is still missing.
                            if (dic.ContainsKey(m_GuideBase.UIName))
                            {
                                InitGuide(m_GuideType, m_GuideBase, m_nMissionId, m_Go);
                                m_Delay = 0;
                                return;
                            }
                            else
                            {
                                // The step's UI is not among the active layers, so the pending
                                // guide is dropped rather than polled forever.
                                GameManager.gameManager.GuideManager.DisposeCurrentGuide();
                            }
                        }
                    }
                }
            }
            return;
        }

        // The guide ends whenever the network layer cannot process messages.
        if (!NetworkSystem.Instance.CanProcessMsg)
        {
            FinishGuide();
        }
       
        // For guide type 33, all object animations are paused again every 0.2 s while the step is
        // shown.
        if (m_GuideType != null && m_GuideType.Id == 33)
        {
            m_Interval += Time.deltaTime;
            if (m_Interval > 0.2)
            {
                Singleton<ObjManager>.Instance.PauseAllObjAnim(true, true);
                m_Interval = 0;
            }
        }

        // LiveTime is in milliseconds, so it is divided by 1000 before being compared with the
        // seconds counter.
        if (m_nLiveTime != -1)
        {
            m_fLiveDelay += Time.deltaTime;
            if (m_fLiveDelay >= m_nLiveTime / 1000.0f)
            {
                FinishGuide();
            }
        }

        // A skip prompt left without a second click hides after 3 seconds and the skip count
        // resets, so the next Guide-tagged click shows the prompt again.
        if (m_fSkipDelay != -1.0f)
        {
            m_fSkipDelay += Time.deltaTime;
            if (m_fSkipDelay > 3.0f)
            {
                m_SkipGameObj.SetActive(false);
                m_fSkipDelay = -1.0f;
                m_nSkipCount = 0;
            }
        }
        
        // 左下角新手指引强制关闭
        {
            // Any joystick drag advances this step type, so the step does not block movement.
            if (m_UIType == 2)
            {
                if (JoyStickLogic.Instance().IsOnDragMove)
                {
                    m_UIType = -1;
                    GameManager.gameManager.GuideManager.NextGuide(m_GuideType, m_GuideBase, m_nMissionId);
                }
            }
        }
        
        // Runs at the end of Update so the mask and arrow follow the target in the same frame.
        LateUpdate();

    }

    /// <summary>
    /// Handler for every click. Info steps advance on any click. Otherwise, a click on an object
    /// tagged "Guide" only starts the skip prompt, and a click anywhere else clears the mask and
    /// advances.
    /// </summary>
    private void OnGuideInput(GameObject go)
    {
		if (m_GuideBase == null) 
		{
			return;
		}

        // Info steps have no target to click, so any click moves on.
        if (m_GuideBase.IsInfoGuide)
        {
            ClearMask();
            AddAndProcessCoroutine( StartGuideOnNextFrame() );
        }
        else
        {
            // Repeat Guide-tagged clicks while the prompt is up do nothing; the skip itself needs
            // the button wired in Awake.
            if (go.tag.Equals("Guide"))
            {
                if (m_nSkipCount == 0)
                {
                    OnSkipFirstClick();
                }
            }
            else
            {
                ClearMask();
                AddAndProcessCoroutine( StartGuideOnNextFrame() );
            }
        }
    }

    /// <summary>
    /// Requests the next step. The flag is set first, so an ET_UIChangeNotify raised before or
    /// during the wait does not call FinishGuide.
    /// </summary>
    private IEnumerator StartGuideOnNextFrame()
    {
        m_bIsShowNext = true;
        // Defers NextGuide until the end of the current frame instead of running it inside the
        // click callback.
        yield return new WaitForEndOfFrame();
        GameManager.gameManager.GuideManager.NextGuide(m_GuideType, m_GuideBase, m_nMissionId);
    }

    /// <summary>
    /// Recomputes the cut-out and moves the arrow only when the center sprite's world position,
    /// width or height differs from the values cached at the last refresh.
    /// </summary>
    private void LateUpdate()
    {
        if (m_MaskCenterSprite != null)
        {
            if (m_CachedPos != m_MaskCenterSprite.transform.position
                || m_MaskCenterSprite.width != m_CachedWidth
                || m_MaskCenterSprite.height != m_CachedHeight)
            {
                MaskCenterOnChange();
                m_CachedPos = m_MaskCenterSprite.transform.position;
                m_CachedWidth = m_MaskCenterSprite.width;
                m_CachedHeight = m_MaskCenterSprite.height;

                if (m_MaskCenterSprite != null)
                {
                    if (m_Arrow)
                    {
                        m_Arrow.transform.position = m_MaskCenterSprite.transform.position;
                        // The arrow is first snapped onto the center sprite in world space, then
                        // moved by the step's ArrowPosX and ArrowPosY in local units.
                        m_Arrow.transform.localPosition += new Vector3(m_GuideBase.ArrowPosX, m_GuideBase.ArrowPosY, 0);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Last observed state of m_MaskCenterSprite, used by LateUpdate to detect a change.
    /// </summary>
    private Vector3 m_CachedPos;
    private int m_CachedWidth;
    private int m_CachedHeight;

    /// <summary>
    /// 初始化当前指引
    /// </summary>
    private void InitGuide(Shark.Tab_GuideType vGuideType, Shark.Tab_GuideBase vGuideBase, int nMissionId, GameObject vParentGo)
    {
        // Set first. GenerateCloneBox may reset it to false, and the check right after that call
        // stops the rest of the setup while a retry is pending.
        m_bInit = true;

        // A new step clears the flag, so UI changes from now on can end the guide again until the
        // next click.
        m_bIsShowNext = false;
        m_nMissionId = nMissionId;
        m_Go = vParentGo;

        rootObj.GetComponent<UIPanel>().alpha = 1;

        m_GuideType = vGuideType;
        // The sound of the previous step, if it had one, is stopped before the new step replaces
        // m_GuideBase.
        if (m_GuideBase != null)
        {
            // 如果为声音提示，需要停止当前提示的声音
            if (m_GuideBase.SoundID != -1)
            {
                GameManager.gameManager.SoundManager.StopSoundEffect(m_GuideBase.SoundID);
            }
        }

        m_GuideBase = vGuideBase;
        // A null step still leaves m_bInit true and m_Go set, so Update skips the retry branch.
        if (m_GuideBase == null)
            return;

        m_bNeedRetry = vGuideBase.NeedRetry;

        // Locates the target and anchors the masks, or leaves the step pending or disposed.
        GenerateCloneBox(vGuideBase, vParentGo);
        if (!m_bInit) return;

        // Guide type 33 also cancels the main player's pending movement; Update pauses animations
        // for the same type.
        if (vGuideType.Id == 33)
        {
            Singleton<ObjManager>.Instance.MainPlayer.CancelAllMoveOpt(false, false);
        }

        if (vGuideBase.Id == 440 && vGuideType.Id == 30)
        {
            GameManager.gameManager.PlayerDataPool.IsOnTowerGuide = true;
        }
        m_SkipGameObj.SetActive(false);

        // Restarts the lifetime countdown for this step.
        m_nLiveTime = vGuideBase.LiveTime;
        m_fLiveDelay = -1.0f;

        // Info steps turn on a nearly transparent BgInfo sprite (alpha 0.01); other steps hide it.
        if (m_GuideBase.IsInfoGuide)
        {
            m_BgInfo.SetActive(true);
            m_BgInfo.GetComponent<UISprite>().alpha = 0.01f;
        }
        else
        {
            m_BgInfo.SetActive(false);
        }

        m_MaskGroup.SetActive(true);
        m_BgSprite.SetActive(true);
     
        m_BgTexture = m_BgSprite.GetComponent<UITexture>();

        // BgAlpha is a percentage, for example 60 gives alpha 0.6. A value of 0 or less drops the
        // texture reference, so MaskCenterOnChange and ClearMask leave the clip alone for this
        // step.
        m_BgTexture.alpha = m_GuideBase.BgAlpha / 100.0f;

        if (m_BgTexture.alpha <= 0.0f)
        {
            m_BgTexture = null;
        }

        m_Dialog.SetActive(vGuideBase.IsShowDialog);
        if (vGuideBase.IsShowDialog)
        {
            // 显示伙伴
            int nOwnerObjectId = vGuideBase.FakeObjectID;
            // FakeObjectID -1 hides the model. Otherwise the model comes from client config row
            // 18, whose Param selects the Tab_CharModel row and is passed along with the id.
            if (nOwnerObjectId != -1)
            {
                m_UIModel.rootObj.SetActive(true);
                Tab_ClientConfig clientConfig = Shark.DataInstance<Tab_ClientConfig>.Instance.GetDataById(18);
                if (clientConfig != null)
                {
                    var tModelInfo = Shark.DataInstance<Tab_CharModel>.Instance.GetDataById(clientConfig.Param);
                    if (tModelInfo != null)
                    {
                        string resPath = tModelInfo.ResPath;
                        m_UIModel.ShowUIModel("Prefab/Model/" + resPath, nOwnerObjectId, clientConfig.Param);
                    }
                    if (vGuideBase.FakeMirror)
                    {
                        // Flipping X to -1 mirrors the model horizontally; the scale is reset to 1
                        // otherwise, because the model object is reused across steps.
                        m_UIModel.rootTransform.localScale = new Vector3(-1, 1, 1);
                    }
                    else
                    {
                        m_UIModel.rootTransform.localScale = new Vector3(1, 1, 1);
                    }

                    m_UIModel.rootTransform.localPosition = new Vector3(vGuideBase.FakePosX, vGuideBase.FakePosY, 0);
                }

            }
            else
            {
                m_UIModel.rootObj.SetActive(false);
            }
            // 对话框
            string sTextInput = string.Format("#{{{0}}}", vGuideBase.TextID);

            m_Label.text = ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex(sTextInput);
            // The label is placed at Z -200, unlike the other widgets placed at Z 0.
            m_Label.transform.localPosition = new Vector3(vGuideBase.DialogPosX, vGuideBase.DialogPosY, -200);

            if (vGuideBase.DialogMirror)
            {
                m_DialogBg.transform.localScale = new Vector3(-1, 1, 1);
            }
            else
            {
                m_DialogBg.transform.localScale = new Vector3(1, 1, 1);
            }


            // Only steps that show the dialog play their sound; the next InitGuide stops it again.
            if (vGuideBase.SoundID != -1)
            {
                GameManager.gameManager.SoundManager.PlaySoundEffect(vGuideBase.SoundID, 1.0f);
            }
        }

        // LateUpdate and MaskCenterOnChange rely on this being set; it stays null until the first
        // step is set up.
        m_MaskCenterSprite = m_MaskCenter.GetComponent<UISprite>();

        // All arrows are hidden first, so at most one is visible after this block.
        if (m_ArrowList != null)
        {
            for (int i = 0; i < m_ArrowList.Count; i++)
            {
                m_ArrowList[i].SetActive(false);
            }
        }

        // 箭头
        if (vGuideBase.IsShowArrow == -1)
        {
            m_Arrow = null;
        }
        else
        {
            if (m_ArrowList != null)
            {
                // An index at or past the number of arrows shows no arrow.
                if (vGuideBase.IsShowArrow < m_ArrowList.Count)
                {
                    m_Arrow = m_ArrowList[vGuideBase.IsShowArrow];
                    m_Arrow.SetActive(true);

                    if (vGuideBase.ArrowMirror)
                    {
                        m_Arrow.transform.localScale = new Vector3(-1, 1, 1);
                    }
                    else
                    {
                        m_Arrow.transform.localScale = new Vector3(1, 1, 1);
                    }

                    // ArrowRotate is in degrees around the screen's Z axis.
                    m_Arrow.transform.localRotation = Quaternion.AngleAxis(vGuideBase.ArrowRotate, Vector3.forward);
                }
            }
        }

        // Each step starts with the skip prompt state cleared.
        m_nSkipCount = 0;
        m_fSkipDelay = -1;

        // A trigger guide is recorded as completed as soon as its first step is shown, not when it
        // finishes.
        if (GameManager.gameManager.GuideManager.IsTriggerGuide(vGuideType))
            GameManager.gameManager.GuideManager.SetGuideCompleted(vGuideType.Id);
    }

    /// <summary>
    /// 实例化一个指引面板
    /// </summary>
    private void GenerateCloneBox(Shark.Tab_GuideBase vGuideBase, GameObject vParentGo)
    {
        // Picks a finder by UIType; an unlisted UIType leaves goClone null and takes the not-found
        // path. After that it either anchors the masks around the target's collider or handles the
        // missing target.
        GameObject goClone = null;
        m_UIType = vGuideBase.UIType;

        switch ((GameDefine_Globe.EGuidBtnLogicType)vGuideBase.UIType)
        {
            // ST_FindNameOnly and ST_FindNameContentName both resolve ParamList[0] as a child
            // path.
            case GameDefine_Globe.EGuidBtnLogicType.ST_FindNameOnly:
                {
                    goClone = FindGameObjectByPath(vGuideBase, vParentGo);
                    break;
                }
            case GameDefine_Globe.EGuidBtnLogicType.ST_FindNameContentItemId:
                {
                    goClone = FindGameObjectByItemId(vGuideBase, vParentGo);
                    break;
                }
            case GameDefine_Globe.EGuidBtnLogicType.ST_FindNameContentName:
                {
                    goClone = FindGameObjectByPath(vGuideBase, vParentGo);
                    break;
                }
            case GameDefine_Globe.EGuidBtnLogicType.ST_FindNameContentMissionId:
                {
                    goClone = FindGameObjectByMissionId(vGuideBase, vParentGo);
                    break;
                }
            case GameDefine_Globe.EGuidBtnLogicType.ST_ActiveId:
                {
                    goClone = FindGameObjectByActiveId(vGuideBase, vParentGo);
                    break;
                }
            case GameDefine_Globe.EGuidBtnLogicType.ST_ActiveType:
                {
                    goClone = FindGameObjectByActiveType(vGuideBase, vParentGo);
                    break;
                }
            case GameDefine_Globe.EGuidBtnLogicType.ST_FindGameMenuId:
                {
                    goClone = FindGameObjectByTopRightId(vGuideBase, vParentGo);
                    break;
                }
            case GameDefine_Globe.EGuidBtnLogicType.ST_FindNameContentScriptId:
                {
                    goClone = FindGameObjectByScriptId(vGuideBase, vParentGo);
                    break;
                }
        }

        // A target that exists but is inactive in the hierarchy counts as not found.
        if (goClone && goClone.activeInHierarchy)
        {
            m_BoxCollider = GetBoxCollider(vGuideBase, goClone);
            if (m_BoxCollider != null)
            {
                // A target without a UIWidget gets one sized to its collider's absolute X and Y,
                // for example a size of (-120, 40) gives 120 by 40, which gives the anchors below
                // a widget to follow.
                if (!m_BoxCollider.gameObject.GetComponent<UIWidget>())
                {
                    UIWidget widget = m_BoxCollider.gameObject.AddComponent<UIWidget>();
                    widget.width = (int)Mathf.Abs(m_BoxCollider.size.x);
                    widget.height = (int)Mathf.Abs(m_BoxCollider.size.y);
                }

                // Anchor Set takes the target, a relative position (0 = left or bottom edge, 1 =
                // right or top edge) and a pixel offset. The left mask ends at the target's left
                // edge and spans its height.
                m_MaskLeft.GetComponent<UISprite>().rightAnchor.Set(m_BoxCollider.transform, 0, 0);
                m_MaskLeft.GetComponent<UISprite>().topAnchor.Set(m_BoxCollider.transform, 1, 0);
                m_MaskLeft.GetComponent<UISprite>().bottomAnchor.Set(m_BoxCollider.transform, 0, 0);
                m_MaskLeft.GetComponent<UISprite>().ResetAndUpdateAnchors();

                // The right mask starts at the target's right edge and spans its height.
                m_MaskRight.GetComponent<UISprite>().leftAnchor.Set(m_BoxCollider.transform, 1, 0);
                m_MaskRight.GetComponent<UISprite>().topAnchor.Set(m_BoxCollider.transform, 1, 0);
                m_MaskRight.GetComponent<UISprite>().bottomAnchor.Set(m_BoxCollider.transform, 0, 0);
                m_MaskRight.GetComponent<UISprite>().ResetAndUpdateAnchors();

                // The top and bottom masks meet the target's top and bottom edges, which leaves a
                // hole exactly over the target.
                m_MaskTop.GetComponent<UISprite>().bottomAnchor.Set(m_BoxCollider.transform, 1, 0);
                m_MaskTop.GetComponent<UISprite>().ResetAndUpdateAnchors();

                m_MaskBottom.GetComponent<UISprite>().topAnchor.Set(m_BoxCollider.transform, 0, 0);
                m_MaskBottom.GetComponent<UISprite>().ResetAndUpdateAnchors();
            }
            else
            {
                // A found target without a matching collider cannot be masked, so the guide is
                // marked completed and closed rather than retried.
                GameManager.gameManager.GuideManager.SetGuideCompleted(m_GuideType.Id);
                GameManager.gameManager.GuideManager.DisposeCurrentGuide();
                Debug.LogError("Not Find Box Collider,id is" + vGuideBase.Id);
            }
        }
        else
        {
			// Retryable steps stay pending for Update; other steps are disposed and the path is
			// logged.
			if (m_bNeedRetry) 
			{
				m_bInit = false;
			}
			else
            {
			    GameManager.gameManager.GuideManager.DisposeCurrentGuide();
			    Debug.LogWarning("Not Find Path,id is" + vGuideBase.Id + ",Path is" + vGuideBase.ParamList[0]);
            }
            
            // A trigger guide whose mission flag is not yet set is queued as waiting so it can
            // fire later.
            if (m_GuideType != null)
            {
                if (GameManager.gameManager.GuideManager.IsTriggerGuide(m_GuideType) && 
                    !GameManager.gameManager.MissionManager.Missions.GetMissionFlagById((Shark.EMissionFlagId)m_GuideType.Id))
                {
                    GameManager.gameManager.GuideManager.AddWaitGuide(m_GuideType.Id);
                }
            }
        }
    }

    /// <summary>
    /// Script-id steps use ParamList[1] as a number, so they always take the first BoxCollider in
    /// the children. For the others, ParamList[1] is either "Nil", meaning the first child
    /// collider, or a child path whose own collider is used.
    /// </summary>
    private BoxCollider GetBoxCollider(Shark.Tab_GuideBase vGuideBase, GameObject vParent)
    {
        BoxCollider retBoxCollider = null;
        if (vGuideBase.UIType == (int)GameDefine_Globe.EGuidBtnLogicType.ST_FindNameContentScriptId)
        {
            retBoxCollider = vParent.GetComponentInChildren<BoxCollider>();
        }
        else
        {
            if (vGuideBase.ParamList[1].Equals("Nil"))
            {
                retBoxCollider = vParent.GetComponentInChildren<BoxCollider>();
            }
            else
            {
                // A missing child path returns null, and GenerateCloneBox then closes the guide.
                Transform transform = vParent.transform.Find(vGuideBase.ParamList[1]);
                if (transform)
                {
                    retBoxCollider = transform.GetComponent<BoxCollider>();
                }
            }
        }
        return retBoxCollider;
    }

    /// <summary>
    /// ParamList[0] may name the parent itself or a child path under it; the first match wins.
    /// </summary>
    private GameObject FindGameObjectByPath(Shark.Tab_GuideBase vGuideBase, GameObject vParentGo)
    {
        if (vParentGo.name.Equals(vGuideBase.ParamList[0]))
        {
            return vParentGo;
        }

        Transform transform = vParentGo.transform.Find(vGuideBase.ParamList[0]);
        if (transform)
        {
            return transform.gameObject;
        }
        return null;
    }

    /// <summary>
    /// Under the child at ParamList[0], returns the first shortcut item whose mission id equals
    /// ParamList[2].
    /// </summary>
    private GameObject FindGameObjectByMissionId(Shark.Tab_GuideBase vGuideBase, GameObject vParentGo)
    {
        Transform transform = vParentGo.transform.Find(vGuideBase.ParamList[0]);
        if (transform)
        {
            GameObject go = transform.gameObject;
            MissionShortCutItem[] items = ComponetFactory.Inst.GetComponentsInChildren<MissionShortCutItem>(go);
            if (items != null && items.Length > 0)
            {
                for (int i = 0; i < items.Length; i++)
                {
                    AddComp2Comp(items[i]);
                    var mi = items[i].MissionUnit;
                    if (mi != null)
                    {
                        // Convert.ToInt32 throws on non-numeric text, and the parameter is parsed
                        // again for each item checked.
                        if (mi.MissionId == Convert.ToInt32(vGuideBase.ParamList[2]))
                        {
                            return items[i].rootObj;
                        }
                    }
                }
            }

        }
        return null;
    }

    /// <summary>
    /// Same search as the mission finder, but it matches ActivityItem.Id against ParamList[2].
    /// </summary>
    private GameObject FindGameObjectByActiveId(Shark.Tab_GuideBase vGuideBase, GameObject vParentGo)
    {
        Transform transform = vParentGo.transform.Find(vGuideBase.ParamList[0]);
        if (transform)
        {
            GameObject go = transform.gameObject;
            ActivityItem[] items = ComponetFactory.Inst.GetComponentsInChildren<ActivityItem>(go);
            if (items != null && items.Length > 0)
            {
                for (int i = 0; i < items.Length; i++)
                {
                    ActivityItem ai = items[i];
                    if (ai != null)
                    {
                        if (ai.Id == Convert.ToInt32(vGuideBase.ParamList[2]))
                        {
                            return ai.rootObj;
                        }
                    }
                }
            }

        }
        return null;
    }
    
    /// <summary>
    /// Matches ActivityTypeItem.Id against ParamList[2] under the child at ParamList[0].
    /// </summary>
    private GameObject FindGameObjectByActiveType(Shark.Tab_GuideBase vGuideBase, GameObject vParentGo)
    {
        Transform transform = vParentGo.transform.Find(vGuideBase.ParamList[0]);
        if (transform)
        {
            GameObject go = transform.gameObject;
            ActivityTypeItem[] items = ComponetFactory.Inst.GetComponentsInChildren<ActivityTypeItem>(go);
            if (items != null && items.Length > 0)
            {
                for (int i = 0; i < items.Length; i++)
                {
                    ActivityTypeItem ai = items[i];
                    if (ai != null)
                    {
                        if (ai.Id == Convert.ToInt32(vGuideBase.ParamList[2]))
                        {
                            return ai.rootObj;
                        }
                    }
                }
            }

        }
        return null;
    }
    
    /// <summary>
    /// An item matches only when both its script id equals ParamList[1] and its index equals
    /// ParamList[2].
    /// </summary>
    private GameObject FindGameObjectByScriptId(Shark.Tab_GuideBase vGuideBase, GameObject vParentGo)
    {
        Transform transform = vParentGo.transform.Find(vGuideBase.ParamList[0]);
        if (transform)
        {
            GameObject go = transform.gameObject;
            NpcSectionItem[] items = ComponetFactory.Inst.GetComponentsInChildren<NpcSectionItem>(go);
            if (items != null && items.Length > 0)
            {
                for (int i = 0; i < items.Length; i++)
                {
                    NpcSectionItem ai = items[i];
                    if (ai != null)
                    {
                        // int.Parse throws on non-numeric or null text, so these parameters must
                        // be numeric for this step type.
                        if (ai.SectionItem.scriptId == int.Parse(vGuideBase.ParamList[1]) &&
                            ai.SectionItem.index == int.Parse(vGuideBase.ParamList[2]))
                        {
                            return ai.rootObj;
                        }
                    }
                }
            }

        }
        return null;
    }
    
    /// <summary>
    /// Matches GameMenuItem.Id against ParamList[2] under the child at ParamList[0].
    /// </summary>
    private GameObject FindGameObjectByTopRightId(Shark.Tab_GuideBase vGuideBase, GameObject vParentGo)
    {
        Transform transform = vParentGo.transform.Find(vGuideBase.ParamList[0]);
        if (transform)
        {
            GameObject go = transform.gameObject;
            GameMenuItem[] items = ComponetFactory.Inst.GetComponentsInChildren<GameMenuItem>(go);
            if (items != null && items.Length > 0)
            {
                for (int i = 0; i < items.Length; i++)
                {
                    GameMenuItem gmi = items[i];
                    if (gmi != null)
                    {
                        if (gmi.Id == Convert.ToInt32(vGuideBase.ParamList[2]))
                        {
                            return gmi.rootObj;
                        }
                    }
                }
            }

        }
        return null;
    }

    /// <summary>
    /// Matches the held item's ItemId against ParamList[2]; controls with no item are skipped.
    /// </summary>
    private GameObject FindGameObjectByItemId(Shark.Tab_GuideBase vGuideBase, GameObject vParentGo)
    {
        Transform transform = vParentGo.transform.Find(vGuideBase.ParamList[0]);
        if (transform)
        {
            GameObject go = transform.gameObject;
            var items = ComponetFactory.Inst.GetComponentsInChildren<UIItemCtrl>(go);
            if (items != null)
            {
                for (int i = 0, max = items.Length; i < max; i++)
                {
                    var gmi = items[i];
                    if (gmi != null && gmi.Item != null)
                    {
                        if (gmi.Item.ItemId == int.Parse(vGuideBase.ParamList[2]))
                        {
                            return gmi.rootObj;
                        }
                    }
                }
            }

        }
        return null;
    }

    public void OnGuideClick()
    {

    }

    /// <summary>
    /// Starts the two-click skip: shows the prompt and starts the 3 second timer counted in Update.
    /// It does nothing if the prompt is already up or the step forbids skipping.
    /// </summary>
    public void OnSkipFirstClick()
    {
        if (m_nSkipCount != 0)
            return;

        if (!m_GuideBase.CanSkip)
            return;

        m_nSkipCount++;
        m_SkipGameObj.SetActive(true);
        m_fSkipDelay = 0;
    }

    /// <summary>
    /// The guide ends only when the step allows skipping; the prompt closes either way inside that
    /// check.
    /// </summary>
    public void OnSkipSecondClick()
    {
        if (!m_GuideBase.CanSkip)
            return;

        m_SkipGameObj.SetActive(false);
        m_fSkipDelay = -1.0f;
        FinishGuide();
    }

    /// <summary>
    /// Both branches close the current guide, but only FinishOnSkip steps are also recorded as
    /// completed. Timeouts, network loss and UI changes come through here as well.
    /// </summary>
    private void FinishGuide()
    {
        if (m_GuideBase.FinishOnSkip)
        {
            if (m_GuideType != null)
            {
                GameManager.gameManager.GuideManager.SetGuideCompleted(m_GuideType.Id);
            }
            GameManager.gameManager.GuideManager.DisposeCurrentGuide();
        }
        else
        {
            GameManager.gameManager.GuideManager.DisposeCurrentGuide();
        }

    }

    /// <summary>
    /// Any UI change ends the guide unless it came after a click that already asked for the next
    /// step.
    /// </summary>
    private void OnUIChangeNotify()
    {
        if (!m_bIsShowNext)
        {
            FinishGuide();
        }
           
    }

    /// <summary>
    /// Resets the clip to (1, 1, 1, 1) and drops the texture and collider references, so
    /// MaskCenterOnChange returns early until InitGuide sets the texture again.
    /// </summary>
    private void ClearMask()
    {
        if (m_BgTexture != null)
        {
            m_BgTexture.gameObject.SetActive(false);
            m_fClipX = 1.0f;
            m_fClipY = 1.0f;
            m_fClipWidth = 1.0f;
            m_fClipHeight = 1.0f;
            m_BgTexture.material.SetVector("_ClipRange0", new Vector4(1.0f, 1.0f, 1.0f, 1.0f));
            m_BgTexture.gameObject.SetActive(true);
            m_BgTexture = null;
            m_BoxCollider = null;
        }
    }

    /// <summary>
    /// Last clip values sent to the background material as _ClipRange0.
    /// </summary>
    private float m_fClipX;
    private float m_fClipY;
    private float m_fClipWidth;
    private float m_fClipHeight;
    private bool m_bNeedRefeshMask;

    /// <summary>
    /// Turns the center sprite's rectangle into the background's clip vector. The vector holds the
    /// negated center offset and the reciprocal, each divided by the half-size, and the select
    /// frame is resized to the same rectangle.
    /// </summary>
    private void MaskCenterOnChange()
    {
        if (m_BgTexture == null) { return; }

        if (m_BoxCollider != null && m_MaskCenterSprite != null)
        {
            // Half-extents including the step's extra size. For example, a width of 100 with
            // MaskOffWidth 20 gives 60.
            float width = (m_MaskCenterSprite.width + m_GuideBase.MaskOffWidth) / 2.0f;
            float height = (m_MaskCenterSprite.height + m_GuideBase.MaskOffHeight) / 2.0f;
            // A zero or negative half-size would divide by zero or flip the clip, so the update is
            // skipped.
            if (width <= 0 || height <= 0) return;
            Vector3 localPos = m_BgTexture.transform.InverseTransformPoint(m_MaskCenter.transform.position);
            // With the center at local x 30, MaskOffX 0 and half-width 60, clip X is -0.5 and clip
            // width is 1/60.
            m_fClipX = -(localPos.x + m_GuideBase.MaskOffX) / width;
            m_fClipY = -(localPos.y + m_GuideBase.MaskOffY) / height;
            m_fClipWidth = 1f / width;
            m_fClipHeight = 1f / height;
            m_SelectIcon.transform.localPosition = new Vector3(m_GuideBase.MaskOffX, m_GuideBase.MaskOffY, 0);
            // The frame is 20 units larger than the cut-out, 10 units on each side.
            m_SelectIcon.width = m_MaskCenterSprite.width + m_GuideBase.MaskOffWidth + 20;
            m_SelectIcon.height = m_MaskCenterSprite.height + m_GuideBase.MaskOffHeight + 20;

            m_BgTexture.gameObject.SetActive(false);
            // The material vector is written while the texture object is turned off, and the
            // object is turned back on right after.
            m_BgTexture.material.SetVector("_ClipRange0", new Vector4(m_fClipX, m_fClipY, m_fClipWidth, m_fClipHeight));
            m_BgTexture.gameObject.SetActive(true);
        }
    }
}
