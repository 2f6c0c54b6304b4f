/*
 * Shows the card copy failure screen. It has only an exit label with a countdown, and leaving
 * sends the end-of-copy request and closes the parent. Init ignores the message and starts the
 * parent's countdown at once. When the countdown ends, or the mask is clicked, the same leave path
 * runs.
 */
using System.Collections.Generic;
using UnityEngine;

using Shark;
using System.Xml.Serialization;
using Games.GlobeDefine;
using Games.LogicObj;
using ixlavo.hotfix;
/// <summary>
/// 副本结算界面
/// 失败界面显示
/// 失败界面只关闭结算界面
/// </summary>
public class CardCopySceneLosePanel : CopyEndBasePanel
{

    //离开游戏界面
    UILabel ExitLabel;

    #region 初始化方法
    public override void Awake()
    {
        InitInspector();
    }
    /// <summary>
    /// 字段初始化
    /// </summary>
    private void InitInspector()
    {
        // Only the first label is used, so the prefab's label list needs at least one entry.
        AttributeList Lists = GetAttrList();
        List<GameObject> gameObjectLst = Lists.m_lstGameObj;
        List<UISprite> spriteLst = Lists.m_lstSprite;
        List<UILabel> labelList = Lists.m_lstLabel;
        ExitLabel = labelList[0];
        List<UIButton> btnlist = Lists.m_lstUIButton;
  
    }
    private Obj_MainPlayer vMainPlayer
    {
        get { return ObjManager.Instance.MainPlayer; }
    }
    public void SetLeftEffect()
    {
    }
    public override void UpdateReturnBtnCountDownTxt(int counter)
    {
        UIManager.SetLabel(ExitLabel, StrDictionary.GetClientDictionaryString("#{50403}", counter));
    }
    #endregion
    /// <summary>
    /// The message argument is not read, so any object, including null, is accepted.
    /// </summary>
    public override void Init(PveCopyEndUI vParent, object vObjMsg)
    {
        m_parent = vParent;
        SetLeftEffect();
        // The countdown starts immediately, because this panel has no rewards to wait for.
        if (m_parent != null)
        {
            m_parent.StartCountDown();
        }
    }
    #region 回调方法
    public override void CountDownEnd()
    {
        // When the timer runs out, the panel leaves the same way as a click.
        MaskOnClck();
    }

    public override void MaskOnClck()
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_OptOnCSEnd nti = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_OptOnCSEnd();

        // A team leader sends request value 3 and every other player sends 0.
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
        
        //回城
        vMainPlayer.CancelAllMoveOpt(false, false);

        // The panel closes only through the parent; with no parent it stays open after the request
        // is sent.
        if (m_parent != null)
        {
            m_parent.ClosePanel();
            return;
        }
    }
    #endregion
}
