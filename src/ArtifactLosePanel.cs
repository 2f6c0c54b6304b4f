/*
 * Runs the lose screen at the end of a copy. Init starts the parent's countdown, and each tick
 * rewrites the exit label with the remaining count. When the countdown ends, or the mask is
 * clicked, the panel sends the end-of-copy request and closes the parent.
 */
using Games.LogicObj;
using Shark;
using UnityEngine;
public class ArtifactLosePanel : CopyEndBasePanel
{
    public UILabel ExitLabel;
    private Obj_MainPlayer vMainPlayer { get { return ObjManager.Instance.MainPlayer; } }
    public override void Awake()
    {
        ExitLabel = rootTransform.Find("ExitDesc").GetComponent<UILabel>();
    }

    public override void UpdateReturnBtnCountDownTxt(int counter)
    {
        UIManager.SetLabel(ExitLabel, StrDictionary.GetClientDictionaryString("#{50403}", counter));
    }

    /// <summary>
    /// Stores the parent before starting its countdown, so later ticks and the close step can reach
    /// it; with a null parent no countdown starts.
    /// </summary>
    public override void Init(PveCopyEndUI vParent, object vObjMsg)
    {
        m_parent = vParent;
        if (m_parent != null)
            m_parent.StartCountDown();
    }

    public override void CountDownEnd()
    {
        MaskOnClck();
    }

    public override void MaskOnClck()
    {
        // Team leaders send OptRequest 3 and other players send 0. The request goes out before
        // movement is cancelled and the parent panel closes.
        var sender = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_OptOnCSEnd();
        if (vMainPlayer.IsTeamLeader())
        {
            sender.OptRequest = 3;
            NetworkSystem.Instance.SendMessage(sender);
        }
        else
        {
            sender.OptRequest = 0;
            NetworkSystem.Instance.SendMessage(sender);
        }

        vMainPlayer.CancelAllMoveOpt(false, false);
        if (m_parent != null)
            m_parent.ClosePanel();
    }
}
