/*
 * Shows a defeat screen that ignores its message and only counts down to closing. Awake binds the
 * exit label, and Init stores the parent and starts its countdown. Whether the countdown ends or
 * the mask is clicked, MaskOnClck sends an end-of-copy option to the server, stops the main
 * player's movement and closes the parent.
 */
using System.Collections.Generic;
using Shark;
using UnityEngine;
using Games.Item;
using Games.GlobeDefine;

public class ShangJingLosePanel : CopyEndBasePanel
{
    #region 属性

    UILabel ExitLabel;

    #endregion

    #region Unity内置事件函数

    public override void Awake()
    {
        InitInspector();
    }

    #endregion

    #region 公共方法
    void InitInspector()
    {
        AttributeList attributeList = GetAttrList();

        List<GameObject> listGameObj = attributeList.m_lstGameObj;
        List<UISprite> listUISprite = attributeList.m_lstSprite;
        List<UILabel> listUILabel = attributeList.m_lstLabel;
        List<UIButton> listUIButtons = attributeList.m_lstUIButton;

        // Only label slot 0 is used, as the countdown text.
        ExitLabel = listUILabel[0];
    }

    private Games.LogicObj.Obj_MainPlayer vMainPlayer { get { return Singleton<ObjManager>.Instance.MainPlayer; } }
    public void SetLeftEffect()
    {
    }


    public override void UpdateReturnBtnCountDownTxt(int counter)
    {
        // Formats the remaining counter into the exit label.
        ExitLabel.SetLabel(StrDictionary.GetClientDictionaryString("#{50403}", counter));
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

    public override void CountDownEnd()
    {
        MaskOnClck();
    }

    public override void MaskOnClck()
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_OptOnCSEnd optmeg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_OptOnCSEnd();
        // Team leaders send OptRequest 3 and everyone else sends 0; the message is otherwise the
        // same.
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
        // Movement orders are cancelled before the panel closes.
        vMainPlayer.CancelAllMoveOpt(false, false);
        if (m_parent != null)
        {
            m_parent.ClosePanel();
        }
    }

    #endregion
}
