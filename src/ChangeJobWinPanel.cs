/*
 * Shows the job-change copy win screen. It shows the time taken and counts up a fixed experience
 * amount chosen by the job-change level currently in progress. Init looks up its labels, starts
 * the parent's countdown and starts the count-up. Update then advances the count-up every frame.
 * When the countdown ends, or the mask is clicked, the panel sends the end-of-copy request and
 * closes the parent.
 */
using UnityEngine;

using Shark;
using System.Text;
using Games.LogicObj;
using ixlavo.hotfix;

/// <summary>
/// 副本结算界面
/// </summary>
public class ChangeJobWinPanel : CopyEndBasePanel
{

    //经验信息控件
    public UILabel m_currentTimeConsumeLabel;
    //离开游戏界面
    public UILabel ExitLabel;
    //技能信息控件
    public UILabel m_SkillLabel;

    public UILabel m_ExpLabel;

    public GameObject m_ShowExp;

    int SkillCount = 7;

    //转职副本经验值
    int Exp1 = 20056621;
    int Exp2 = 563018452;
    /// <summary>
    /// This value is above the int range, so it is declared long, while the first two fit in int.
    /// </summary>
    long Exp3 = 4647596096;


    //飞经验用
    long m_vExp;
    long m_nExp;
    long m_fExp;
    /// <summary>
    /// This flag is true while Update is still counting m_fExp up toward m_nExp.
    /// </summary>
    bool m_IsShowExp;

    Obj_MainPlayer vMainPlayer
    {
        get { return ObjManager.Instance.MainPlayer; }
    }


    public override void Init(PveCopyEndUI parent, object vObjMsg)
    {
        // The labels are fetched from the first four game objects on every Init, before the
        // message type is checked.
        AttributeList Lists = GetAttrList();
        m_currentTimeConsumeLabel = Lists.m_lstGameObj[0].GetComponent<UILabel>();
        ExitLabel = Lists.m_lstGameObj[1].GetComponent<UILabel>();
        m_SkillLabel = Lists.m_lstGameObj[2].GetComponent<UILabel>();
        m_ExpLabel = Lists.m_lstGameObj[3].GetComponent<UILabel>();
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_ChangeJobCopyEnd vMsg = vObjMsg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_ChangeJobCopyEnd;
        // Any other message type stops Init here, so no countdown and no count-up start.
        if (vMsg == null)
            return;
        m_parent = parent;
        if (m_parent != null)
        {
            m_parent.StartCountDown();
        }
        StringBuilder s = new StringBuilder();
        // The time label is the message's Time value followed by the Chinese character for
        // "seconds".
        s.Append(vMsg.Time).Append("秒");
        m_currentTimeConsumeLabel.text = s.ToString();

        ////转职Lv1 
        if (GameManager.gameManager.PlayerDataPool.ProcessingChangeJobLevel == 1)
        {
            m_vExp = Exp1;
        }
        else if(GameManager.gameManager.PlayerDataPool.ProcessingChangeJobLevel == 2)
        {
            m_vExp = Exp2;
        }
        else{
            // Any level other than 1 or 2 falls through to the largest amount.
            m_vExp = Exp3;
        }

        StarShowExp(m_vExp);
    }

    public override void Update()
    {
        if (m_IsShowExp)
        {
            if (m_fExp < m_nExp)
            {
                // Each frame adds 3% of the total, or at least 1. For example, a total of 200
                // steps by 6.
                m_fExp += System.Math.Max(1L, (long)(m_nExp * 0.03f));
                m_ExpLabel.text = m_fExp.GetExpString();
            }
            else
            {
                // The final frame writes the exact total, in case the last step went past it.
                m_ExpLabel.text = m_nExp.GetExpString();
                m_IsShowExp = false;
            }
        }
    }

    private void StarShowExp(long num)
    {
        m_nExp = num;
        m_fExp = 0;
        m_IsShowExp = true;
    }

    public override void UpdateReturnBtnCountDownTxt(int counter)
    {
        UIManager.SetLabel(ExitLabel, StrDictionary.GetClientDictionaryString("#{50403}", counter));
    }

    #region 回调方法

    public override void CountDownEnd()
    {
        MaskOnClck();
    }
   /// <summary>
   /// 点击关闭按钮
   /// </summary>
    public override void MaskOnClck()
    {

        GC_DispatchEventList.GC_SearchFriend_Ret.CG_OptOnCSEnd nti = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_OptOnCSEnd();
        // With no main player, the method returns before sending anything or closing the panel.
        if (vMainPlayer == null)
        {
            return;
        }
        // The team leader sends request 3 and everyone else sends 0.
        if (vMainPlayer.IsTeamLeader())
        {
            nti.OptRequest = 3;
            NetworkSystem.Instance.SendMessage(nti);

        }
        else
        {
            nti.OptRequest = 0;
            NetworkSystem.Instance.SendMessage(nti);
        }
        vMainPlayer.CancelAllMoveOpt(false, false);
        
        if (m_parent != null)
        {
            m_parent.ClosePanel();
            return;
        }
    }
    #endregion
}
