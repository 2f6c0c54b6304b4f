/*
 * Runs the loss flow for this scene. Init starts the parent's countdown, and each tick writes the
 * seconds into the exit label. A mask click or the end of the countdown sends the end-of-scene
 * request and closes the parent.
 */
using Games.LogicObj;
using Shark;
using UnityEngine;

/// <summary>
/// 摩诺多兽残局
/// </summary>
public class ModuodoushouLosePanel : CopyEndBasePanel
{
    public UILabel ExitLabel;

    public override void Awake()
    {
        InitInspector();
    }

    Obj_MainPlayer vMainPlayer { get { return Singleton<ObjManager>.Instance.MainPlayer; } }

    /// <summary>
    /// Takes the exit label from the first label in the root AttributeList, replacing any inspector
    /// value.
    /// </summary>
    private void InitInspector()
    {
        var attr = rootTransform.GetComponent<AttributeList>();

        ExitLabel = attr.m_lstLabel[0];
    }

    public void SetLeftEffect()
    {
     

    }

    public override void UpdateReturnBtnCountDownTxt(int counter)
    {
        UIManager.SetLabel(ExitLabel, StrDictionary.GetClientDictionaryString("#{50403}", counter));
    }

    public override void Init(PveCopyEndUI vParent, object vObjMsg)
    {
        m_parent = vParent;
        SetLeftEffect();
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
        // Team leaders send request value 3 and others send 0. Movement is cancelled either way
        // before the parent closes.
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
