/*
 * Fills an end-of-instance result panel from a GC_XiLianFuBenEnd message: the elapsed time, one
 * grid slot per entry in vItemList showing the message's experience amount, then a request to the
 * parent to start its countdown. CountDownEnd and a click on the mask take the same path. That
 * path sends CG_OptOnCSEnd with a choice that depends on whether the main player leads the team,
 * cancels the player's movement and closes through the parent.
 */
using UnityEngine;
using System.Collections.Generic;
using Games.LogicObj;
using Games.GlobeDefine;
using Games.Mission;
using Games.Events;
using Games.Item;

public class XiLianFuBenLosePanel : CopyEndBasePanel
{
    public UILabel ExitLabel;
    public UILabel m_TimeLabel;
    public UIGrid m_Grid;
    public GameObject m_ItemCtrl;

    List<int> vItemList = new List<int>();
    const int ExpItemId = 150000003;                // 经验itemId

    Obj_MainPlayer vMainPlayer
    {
        get
        {
            return Singleton<ObjManager>.Instance.MainPlayer;
        }
    }

    public override void UpdateReturnBtnCountDownTxt(int counter)
    {
        UIManager.SetLabel(ExitLabel, StrDictionary.GetClientDictionaryString("#{50403}", counter));
    }

    public override void Init(PveCopyEndUI vParent, object vObjMsg)
    {
        m_parent = vParent;
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_XiLianFuBenEnd  vData = vObjMsg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_XiLianFuBenEnd;
        // Any other message type leaves the panel unfilled and starts no countdown, though the
        // parent is already stored.
        if (vData == null) return;

        UIManager.SetLabel(m_TimeLabel, UITool.GetTimeFromSecond(vData.Time));

        // Clearing the grid first keeps earlier slots from piling up when the panel is filled
        // again.
        NGUITools.DestroyChildren(m_Grid.transform);
        vItemList.Add(ExpItemId);

        for (int i = 0; i < vItemList.Count; i++)
        {
            CItem mItem = new CItem();
            GameObject mGo = NGUITools.AddChild(m_Grid.gameObject, m_ItemCtrl, true);              
            mGo.SetActive(true);
            mItem.ItemId = vItemList[i];
            // Every slot shows lExp as its count, narrowed to int.
            mItem.ItemCount = (int)vData.lExp;
            mGo.name = i.ToString();
            this.CheckAndAddComp<UIItemCtrl>(mGo, true, null).ChangeItem(mItem);
        }

        if (m_parent != null) m_parent.StartCountDown();
    }

    public override void CountDownEnd()
    {
        MaskOnClck();
    }

    public override void MaskOnClck()
    {
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_OptOnCSEnd vQst = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_OptOnCSEnd();
        // A team leader sends request 3 and anyone else sends 0, so only the leader's click asks
        // to go again.
        if (vMainPlayer.IsTeamLeader())
        {
            vQst.OptRequest = 3;//3：再来一次
            Shark.NetworkSystem.Instance.SendMessage(vQst);
        }
        else
        {
            vQst.OptRequest = 0;//离开副本
            Shark.NetworkSystem.Instance.SendMessage(vQst);
        }
        vMainPlayer.CancelAllMoveOpt(false, false);

        if (m_parent != null) m_parent.ClosePanel();
    }
}
