/*
 * Shows the defeat screen after a one-on-one PvP match. Awake binds the widgets from the attribute
 * list. Init fills in experience and score from a PvP battle result and spawns two UI effects.
 * Closing through the mask or the button removes those effects again, and only the button also
 * takes the main player out of the copy scene.
 */
using Shark;
using UnityEngine;
using Games.Item;
using Games.GlobeDefine;

public class PvPLosePanel : CopyEndBasePanel
{
    #region Inspector
    public UILabel m_failedScoreLabel;
    public UILabel m_ExpLabel;
    public UILabel m_ScoreLabel;
    public GameObject m_LoseEffect1;
    public GameObject m_LoseEffect2;
    #endregion

    #region Logic Data
    private string loseEffect1;
    private string loseEffect2;
    /// <summary>
    /// Each effect name is also the group name used to create and remove its effect, so these must
    /// be set before Init or either close path runs.
    /// </summary>
    void InitVariables()
    {
        loseEffect1 = "BG_ui_1v1_shibai_01";
        loseEffect2 = "BG_ui_1v1_shibai_02";
    }
    #endregion
    public override void Awake()
    {
        InitVariables();
        SetAttributes();
    }

    private void SetAttributes()
    {
        // Slot order in the attribute list is fixed: 0 to 2 are the failed-score, experience and
        // score labels, 3 and 4 anchor the effects, and 5 is the close button.
        AttributeList attrList = GetAttrList();
        m_failedScoreLabel = attrList.m_lstGameObj[0].GetComponent<UILabel>();
        m_ExpLabel = attrList.m_lstGameObj[1].GetComponent<UILabel>();
        m_ScoreLabel = attrList.m_lstGameObj[2].GetComponent<UILabel>();

        m_LoseEffect1 = attrList.m_lstGameObj[3];
        m_LoseEffect2 = attrList.m_lstGameObj[4];

        attrList.m_lstGameObj[5].GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClickBtn));

    }

    public override void Init(PveCopyEndUI parent, object vObjMsg)
    {
        GC_DispatchEventList.GC_PvpBattleResult msg = vObjMsg as GC_DispatchEventList.GC_PvpBattleResult;
        // Any other message type leaves the labels unfilled and m_parent unset, so a later close
        // skips ClosePanel.
        if (msg == null) return;

        m_parent = parent;
        m_ExpLabel.text = ixlavo.hotfix.Utils.GetExpStringNoDot(msg.Exp);
        m_ScoreLabel.text = msg.Score.ToString();

        // The effect name goes in as the fourth argument, which is the string the close paths
        // later pass to RemoveByGroupName.
        EffectManager.Instance.CreateEffect("UIEffect/" + loseEffect1, m_LoseEffect1, 0, loseEffect1, -1, null);
        EffectManager.Instance.CreateEffect("UIEffect/" + loseEffect2, m_LoseEffect2, 0, loseEffect2, -1, null);
    }

    public override void MaskOnClck()
    {
        if (m_parent != null)
        {
            m_parent.ClosePanel();
        }
        EffectManager.Instance.RemoveByGroupName(loseEffect1);
        EffectManager.Instance.RemoveByGroupName(loseEffect2);
    }

    public void OnClickBtn()
    {
        if (m_parent != null)
        {
            m_parent.ClosePanel();
        }
        EffectManager.Instance.RemoveByGroupName(loseEffect1);
        EffectManager.Instance.RemoveByGroupName(loseEffect2);

        // Unlike MaskOnClck, the button also leaves the copy scene after the panel closes.
        Singleton<ObjManager>.Instance.MainPlayer.QuitCopyScene();
    }

}
