/*
 * Shows the victory screen after a one-on-one PvP match. Awake binds eleven attribute-list slots.
 * Init reads a PvP battle result and writes experience, score and a description whose form depends
 * on the winning streak, then spawns two UI effects keyed by name. The mask closes the panel and
 * removes the effects. The button does the same after playing a sound, and also takes the main
 * player out of the copy scene.
 */
using Shark;
using UnityEngine;
using Games.Item;
using Games.GlobeDefine;
using Games.LogicObj;

public class PvPWinPanel : CopyEndBasePanel
{
    #region Inspector
    public UILabel m_expLabel;
    public UILabel m_succScoreLabel;
    public UIGrid m_grid;
    public GameObject m_prfbRewardTableItem;
    public UILabel m_noRewardLabel;

    public UILabel m_ExpLabel;
    public UILabel m_ScoreLabel;
    public UILabel m_DescLabel;

    public GameObject m_WinEffect1;
    public GameObject m_WinEffect2;
    #endregion

    #region Logic Data
    private string winEffect1;
    private string winEffect2;
    /// <summary>
    /// Both names must be set before Init and the close paths use them, which is why Awake runs
    /// this first.
    /// </summary>
    void InitVariables()
    {
        winEffect1 = "BG_ui_1v1_shengli_01";
        winEffect2 = "BG_ui_1v1_shengli_02";
    }
    #endregion

    public override void Awake()
    {
        InitVariables();
        SetAttributes();
    }

    private void SetAttributes()
    {
        // Slots 0 to 4 hold the grid, reward template and no-reward label, none of which Init
        // writes. Slots 5 to 7 are the labels Init fills, 8 and 9 anchor the effects, and 10 is
        // the close button.
        AttributeList attrList = GetAttrList();
        m_expLabel = attrList.m_lstGameObj[0].GetComponent<UILabel>();
        m_succScoreLabel = attrList.m_lstGameObj[1].GetComponent<UILabel>();
        m_grid = attrList.m_lstGameObj[2].GetComponent<UIGrid>();
        m_prfbRewardTableItem = attrList.m_lstGameObj[3];
        m_noRewardLabel = attrList.m_lstGameObj[4].GetComponent<UILabel>();

        m_ExpLabel = attrList.m_lstGameObj[5].GetComponent<UILabel>();
        m_ScoreLabel = attrList.m_lstGameObj[6].GetComponent<UILabel>();
        m_DescLabel = attrList.m_lstGameObj[7].GetComponent<UILabel>();

        m_WinEffect1 = attrList.m_lstGameObj[8];
        m_WinEffect2 = attrList.m_lstGameObj[9];

        attrList.m_lstGameObj[10].GetComponent<UIButton>().onClick.Add(new EventDelegate(OnClickBtn));
    }

    public override void Init(PveCopyEndUI parent, object vObjMsg)
    {
        GC_DispatchEventList.GC_PvpBattleResult msg = vObjMsg as GC_DispatchEventList.GC_PvpBattleResult;
        // A message of another type returns before m_parent is set, so a later close will not call
        // ClosePanel.
        if (msg == null) return;

        m_parent = parent;

        int winningStreak = msg.WinningStreak; //连胜场次
        string baseExp = ixlavo.hotfix.Utils.GetExpStringNoDot(msg.Exp);

        // Below three straight wins only the base values appear, with a fixed description.
        if (winningStreak < 3)
        {
            m_DescLabel.text = StrDictionary.GetClientDictionaryString("#{1667059}");
            m_ExpLabel.text = baseExp;
            m_ScoreLabel.text = msg.Score.ToString();
        }
        else
        {
            // From three wins on, the description carries the streak and a percentage of twice the
            // streak, so a streak of 4 shows 8%. Experience and score then gain the extra amounts
            // in brackets, for example "1200(+300)".
            m_DescLabel.text = StrDictionary.GetClientDictionaryString("#{1667060}") + winningStreak + StrDictionary.GetClientDictionaryString("#{1667061}") + winningStreak * 2 + "%";
            string extraExp = ixlavo.hotfix.Utils.GetExpStringNoDot(msg.ExtraExp);
            m_ExpLabel.text = baseExp + "(+" + extraExp + ")";
            m_ScoreLabel.text = msg.Score + "(+" + msg.ExtraScore + ")";
        }

        // The effect name is also passed as the group name, which is what MaskOnClck and
        // OnClickBtn use to remove it.
        EffectManager.Instance.CreateEffect("UIEffect/" + winEffect1, m_WinEffect1, 0, winEffect1, -1, null);
        EffectManager.Instance.CreateEffect("UIEffect/" + winEffect2, m_WinEffect2, 0, winEffect2, -1, null);
    }

    public override void MaskOnClck()
    {
        if (m_parent != null)
        {
            m_parent.ClosePanel();
        }
        EffectManager.Instance.RemoveByGroupName(winEffect1);
        EffectManager.Instance.RemoveByGroupName(winEffect2);
    }

    public void OnClickBtn()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22021, 1f);
        if (m_parent != null)
        {
            m_parent.ClosePanel();
        }
        EffectManager.Instance.RemoveByGroupName(winEffect1);
        EffectManager.Instance.RemoveByGroupName(winEffect2);

        Singleton<ObjManager>.Instance.MainPlayer.QuitCopyScene();
    }
}
