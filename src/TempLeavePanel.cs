/*
 * Counts down while shown. On confirm, or when the count reaches zero, it paths the main player to
 * the target returned by MiniMapData.GetPerfectGuaJiMiniMapData. On arrival, the search callback
 * starts auto combat. Awake resets the timer, wires buttons from AttributeList slots and
 * subscribes to the generic enable and disable events. Those events add or remove the
 * OpenTempLeavePanel listener, but only when they name this panel. Each OpenTempLeavePanel event
 * refills the texts through InitTip, while Update lowers the timer every frame and rewrites the
 * confirm label.
 */
using System.Collections.Generic;
using UnityEngine;
using ixlavo.hotfix;

/// <summary>
///     临时性离开
/// </summary>
public class TempLeavePanel : ComponentBase
{
    #region 属性
    private GameObject m_CloseBtn;
    private UILabel m_labelText;
    private GameObject m_OKButton;
    private GameObject m_CancelButton;
    private UILabel m_OKLabel;
    private GameObject m_Option;
    private GameObject m_OptionIcon;
    private UILabel m_OptionLabel;

    /// <summary>
    /// m_fCountDown copies m_fCountDonwTime every frame and is the value the label shows. Both
    /// start at 30 seconds and are set back to 30 in Dispose.
    /// </summary>
    private float m_fCountDown;
    private int m_nCountDownDicID;
    private float m_fCountDonwTime;
    /// <summary>
    /// A value of -1 means no depth offset; InitLayer shifts panel depths only when Layer holds
    /// some other value.
    /// </summary>
    private int Layer;
    private bool m_OptionEnable;

    public float CountDown
    {
        get { return m_fCountDown; }
        set { m_fCountDown = value; }
    }
    #endregion



    #region 生命周期


    public override void Awake()
    {
        m_fCountDown = 30;
        m_nCountDownDicID = -1;
        m_fCountDonwTime = 30;
        Layer = -1;
        InitAttrList();
        // Called directly with this panel's own name, so the OpenTempLeavePanel listener exists
        // from creation without waiting for an OnEnable event.
        HandlerOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnEnable, HandlerOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnDisable, HandlerOnDisable);
    }

    public override void Update()
    {
        FixedUpdate();
    }

    /// <summary>
    /// Despite its name, this runs from Update once per frame, so the countdown follows frame time:
    /// at 60 frames per second each call subtracts about 0.0167. When the timer reaches zero,
    /// OnGoToBtnClick runs as if confirm had been pressed.
    /// </summary>
    private void FixedUpdate()
    {
        m_fCountDonwTime -= Time.deltaTime;
        m_fCountDown = m_fCountDonwTime;
        SetOKLabelTxt();
        if (m_fCountDonwTime <= 0)
        {
            OnGoToBtnClick();
        }
    }

    private void HandlerOnEnable(string str)
    {
        // OnEnable and OnDisable are broadcast with an object name. IsEqualObjName filters them,
        // so only events for this panel toggle the OpenTempLeavePanel subscription.
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.RegisterEvent(EEventType.OpenTempLeavePanel, InitTip);
    }

    private void HandlerOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent(EEventType.OpenTempLeavePanel, InitTip);
    }

    #endregion


    /// <summary>
    /// Runs on each OpenTempLeavePanel event. Calling SetOKLabelTxt last shows the current
    /// countdown at once rather than on the next frame.
    /// </summary>
    public void InitTip()
    {
        InitLayer();
        InitLabel();
        m_CloseBtn.SetActive(true);
        InitOption();
        SetOKLabelTxt();
    }

    public void InitAttrList()
    {
        // Slots 0 to 7 must be, in order: close, OK, cancel, option root, option icon, message
        // label, OK label and option label. The option button is found by hierarchy path instead,
        // so renaming that path breaks both this method and Dispose.
        List<GameObject> childs = this.rootObj.GetComponent<AttributeList>().m_lstGameObj;
        m_CloseBtn = childs[0];
        m_OKButton = childs[1];
        m_CancelButton = childs[2];
        m_Option = childs[3];
        m_OptionIcon = childs[4];
        m_labelText = childs[5].GetComponent<UILabel>();
        m_OKLabel = childs[6].GetComponent<UILabel>();
        m_OptionLabel = childs[7].GetComponent<UILabel>();
        m_CloseBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(CloseUIBtnOnClick));
        m_OKButton.GetComponent<UIButton>().onClick.Add(new EventDelegate(OnGoToBtnClick));
        m_CancelButton.GetComponent<UIButton>().onClick.Add(new EventDelegate(CancelBtnOnClick));

        rootTransform.Find("Option/OptionLabel/OptionBtn").GetComponent<UIButton>().onClick.Add(
            new EventDelegate(OnMessageBoxOptionClick));
    }

    private void InitOption()
    {
        m_Option.gameObject.SetActive(true);
        // The icon reflects m_OptionEnable, which persists between openings until Dispose clears
        // it.
        m_OptionIcon.gameObject.SetActive(m_OptionEnable);
    }

    private void InitLabel()
    {
        // The message gets three arguments: the PMDefence value, the target scene's name and the
        // target minimap entry's name. The last two fall back to an empty string when their table
        // row is missing.
        var attack = GameManager.gameManager.PlayerDataPool.AttrData.PMDefence.ToString();
        var sceneData = Shark.DataInstance<Shark.Tab_SceneClass>.Instance.GetDataById(MiniMapData.GetPerfectGuaJiSceneId());
        var scene = sceneData != null ? sceneData.Name : string.Empty;
        var miniMap = MiniMapData.GetPerfectGuaJiMiniMapData();

        m_OptionLabel.text = Utils.GetClientDictionaryString_WithNameSex("#{11415}");
        m_labelText.text = StrDictionary.GetClientDictionaryString("#{1660000}", attack, scene,
                                                                   miniMap != null ? miniMap.Name : string.Empty);
        m_OKButton.SetActive(true);
        m_CancelButton.SetActive(true);
    }

    private void InitLayer()
    {
        // Shifts every UIPanel under this root by the gap between Layer and the layer stored in
        // UIPathData for this UI. For example, with Layer 200 and a stored layer of 150, a panel
        // at depth 152 moves to 202. Nothing changes while Layer is -1 or no path data exists.
        if (Layer != -1)
        {
            List<UIPanel> panels = new List<UIPanel>();
            var rootPanel = rootObj.GetComponent<UIPanel>();
            if (rootPanel != null)
            {
                panels.Add(rootPanel);
            }
            Utils.GetComponentInChilds(rootTransform, panels);
            var data = UIPathData.GetUIPathData(rootObj.name);
            if (data != null)
            {
                var defaultLayer = data.nLayer;

                for (var i = 0; i < panels.Count; i++)
                {
                    var panel = panels[i];
                    panel.depth = Layer + panel.depth - defaultLayer;
                }
            }
        }
    }


    private void SetOKLabelTxt()
    {
        string txt = Utils.GetClientDictionaryString_WithNameSex("#{1668000}");
        // The cast truncates, so 29.8 seconds shows as 29 and the last fraction of a second shows
        // 0.
        m_OKLabel.text = string.Format("{0}({1})", txt, (int) CountDown);
    }


    /// <summary>
    /// Toggles whether arrival should start auto combat. The value reaches GoToAutoCombatSwitch
    /// only on confirm or cancel.
    /// </summary>
    public void OnMessageBoxOptionClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);

        m_OptionEnable = !m_OptionEnable;
        m_OptionIcon.SetActive(m_OptionEnable);
    }


    public void OnGoToBtnClick()
    {
        var perfectGuaJiMiniMapData = MiniMapData.GetPerfectGuaJiMiniMapData();
        var panel = MiniMapPanel.Instance;
        var player = ObjManager.Instance.MainPlayer;

        // With no target data, the method returns before setting GoToAutoCombatSwitch or closing
        // the panel.
        if (perfectGuaJiMiniMapData == null)
        {
            return;
        }

        // A target Scene of -1 keeps the minimap on the currently running scene.
        if (perfectGuaJiMiniMapData.Scene == -1)
        {
            GameManager.gameManager.PlayerDataPool.MiniMapData.SceneId = GameManager.gameManager.RunningScene;
        }
        else
        {
            GameManager.gameManager.PlayerDataPool.MiniMapData.SceneId = perfectGuaJiMiniMapData.Scene;
        }

        var point = new AutoSearchPoint(MiniMapData.GetPerfectGuaJiSceneId(),
                                        new Vector3(
                                            perfectGuaJiMiniMapData.PosX,
                                            perfectGuaJiMiniMapData.PosY,
                                            perfectGuaJiMiniMapData.PosZ), -1);

        GameManager.gameManager.GoToAutoCombatSwitch = m_OptionEnable;
        // The minimap draws path points only if BuildPath succeeds, but the panel closes either
        // way.
        if (GameManager.gameManager.AutoSearch.BuildPath(point, true, true, 0,
                                                         OnAutoSearchEnd_GuaJi, new object[2]))
        {
            panel.DrawPathPoint();
        }
        UIManager.CloseUI(428);
    }

    private void OnAutoSearchEnd_GuaJi(params object[] objects)
    {
        ObjManager.Instance.MainPlayer.EnterAutoCombat();
    }


    public void CancelBtnOnClick()
    {
        GameManager.gameManager.GoToAutoCombatSwitch = m_OptionEnable;
        CloseUIBtnOnClick();
    }




    public void CloseUIBtnOnClick()
    {
        UIManager.CloseUI(428);
    }


    #region 销毁

    /// <summary>
    /// Reverses Awake: it drops the OpenTempLeavePanel listener, both generic subscriptions and
    /// every button delegate. It then restores the initial timer values and turns the option off,
    /// so a reused instance starts from its Awake state.
    /// </summary>
    public override void Dispose()
    {
        HandlerOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnEnable, HandlerOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnDisable, HandlerOnDisable);
        m_CloseBtn.GetComponent<UIButton>().onClick.Clear();
        m_OKButton.GetComponent<UIButton>().onClick.Clear();
        m_CancelButton.GetComponent<UIButton>().onClick.Clear();
        rootTransform.Find("Option/OptionLabel/OptionBtn").GetComponent<UIButton>().onClick.Clear();


        m_CloseBtn = null;
        m_labelText = null;
        m_OKButton = null;
        m_CancelButton = null;
        m_OKLabel = null;
        m_Option = null;
        m_OptionIcon = null;
        m_OptionLabel = null;

        m_fCountDown = 30;
        m_nCountDownDicID = -1;
        m_fCountDonwTime = 30;
        this.Layer = -1;
        m_OptionEnable = false;
    }

    #endregion
}
