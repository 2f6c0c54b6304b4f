/*
 * Shows a loss panel that ignores the end message and only runs the parent's countdown, writing
 * each tick into the exit label. On countdown end or a mask click, a team leader sends request
 * value 3 and anyone else sends 0. Movement is then cancelled and the parent closed.
 */
using Games.LogicObj;
using Shark;
using UnityEngine;

public class MoNengFeiXuLosePanel : CopyEndBasePanel
{
    /// <summary>
    /// Set in the inspector, since this class never looks it up.
    /// </summary>
    public UILabel ExitLabel;

    Obj_MainPlayer vMainPlayer { get { return Singleton<ObjManager>.Instance.MainPlayer; } }

    public override void UpdateReturnBtnCountDownTxt(int counter)
    {
        UIManager.SetLabel(ExitLabel, StrDictionary.GetClientDictionaryString("#{50403}", counter));
    }

    public override void Init(PveCopyEndUI vParent, object vObjMsg)
    {
        m_parent = vParent;

        if (m_parent != null)
        {
            m_parent.StartCountDown();
        }
    }

    /// <summary>
    /// 倒计时结束
    /// </summary>
    public override void CountDownEnd()
    {
        MaskOnClck();
    }

    public override void MaskOnClck()
    {
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_OptOnCSEnd vMsg = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_OptOnCSEnd();
        if (vMainPlayer.IsTeamLeader())
        {
            vMsg.OptRequest = 3;
            Shark.NetworkSystem.Instance.SendMessage(vMsg);
        }
        else
        {
            vMsg.OptRequest = 0;
            Shark.NetworkSystem.Instance.SendMessage(vMsg);
        }


        vMainPlayer.CancelAllMoveOpt(false, false);

        if (m_parent != null)
        {
            m_parent.ClosePanel();
        }
    }
}
