/*
 * Shows the job-change copy failure screen. It has only an exit countdown label. Init ignores the
 * message and starts the parent's countdown. When the countdown ends, or the mask is clicked, the
 * panel sends the end-of-copy request, cancels movement and closes the parent.
 */
using UnityEngine;

using Shark;
using System.Xml.Serialization;
using Games.GlobeDefine;
using Games.LogicObj;
using ixlavo.hotfix;
/// <summary>
/// 副本结算界面
/// </summary>
public class ChangeJobLosePanel : CopyEndBasePanel
{

    //离开游戏界面
    public UILabel ExitLabel;

    Obj_MainPlayer vMainPlayer
    {
        get { return ObjManager.Instance.MainPlayer; }
    }
    /// <summary>
    /// The parent calls this with the seconds remaining, and the value is formatted through the
    /// dictionary string.
    /// </summary>
    public override void UpdateReturnBtnCountDownTxt(int counter)
    {
        UIManager.SetLabel(ExitLabel, StrDictionary.GetClientDictionaryString("#{50403}", counter));
    }

    /// <summary>
    /// Nothing is read from the message, so any message type is accepted.
    /// </summary>
    public override void Init(PveCopyEndUI vParent, object vObjMsg)
    {
        m_parent = vParent;

        if (m_parent != null)
        {
            m_parent.StartCountDown();
        }
    }

    #region 回调方法
    public override void CountDownEnd()
    {
        // Timer expiry takes the same leave path as a click.
        MaskOnClck();
    }
    /// <summary>
    /// 点击关闭按钮
    /// </summary>
    public override void MaskOnClck()
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_OptOnCSEnd nti = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_OptOnCSEnd();
        // A team leader sends request 3 and every other player sends 0.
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
        // Movement is cancelled after the request is sent and before the panel closes.
        vMainPlayer.CancelAllMoveOpt(false, false);
        if (m_parent != null)
        {

            m_parent.ClosePanel();
            return;

        }
    }
    #endregion
}
