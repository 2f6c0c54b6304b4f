/*
 * Shows a defeat screen that ignores its message. Init starts the parent's countdown. When it ends
 * or the mask is clicked, the panel sends an end-of-copy option, 3 for a team leader and 0
 * otherwise, cancels the main player's movement and closes the parent.
 */
using Shark;
using UnityEngine;
using Games.Item;
using Games.GlobeDefine;

public class TianDaoShengYuanLosePanel : CopyEndBasePanel
{
    #region 属性

    /// <summary>
    /// Nothing in this class assigns this label, so it must be set from outside before the
    /// countdown writes to it.
    /// </summary>
    public UILabel ExitLabel;

    #endregion

    #region Unity内置事件函数

    private Games.LogicObj.Obj_MainPlayer vMainPlayer { get { return Singleton<ObjManager>.Instance.MainPlayer; } }

    public override void UpdateReturnBtnCountDownTxt(int counter)
    {
        ExitLabel.SetLabel(StrDictionary.GetClientDictionaryString("#{50403}", counter));
    }

    #endregion

    #region 公共方法

    public override void Init(PveCopyEndUI vParent, object vObjMsg)
    {
        m_parent = vParent;
        if (m_parent != null)
        {
            m_parent.StartCountDown();
        }
    }

    public override void CountDownEnd()
    {
        MaskOnClck();
    }

    public override void MaskOnClck()
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_OptOnCSEnd optmeg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_OptOnCSEnd();
        if (vMainPlayer.IsTeamLeader())
        {
            optmeg.OptRequest = 3;
            NetworkSystem.Instance.SendMessage(optmeg);
        }
        else
        {
            optmeg.OptRequest = 0;
            NetworkSystem.Instance.SendMessage(optmeg);
        }
        // Movement is cancelled after the message is sent and before the parent closes.
        vMainPlayer.CancelAllMoveOpt(false, false);
        if (m_parent != null)
        {
            m_parent.ClosePanel();
        }

    }

    #endregion
}
