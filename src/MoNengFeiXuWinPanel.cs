/*
 * Fills an end-of-run result panel from a finish message. It shows the elapsed time, builds one
 * reward slot per reward item and starts the parent's countdown. Reward ids are kept in order so
 * that a clicked slot, whose name is its index, can be turned back into a tooltip item. Closing,
 * by mask click or when the countdown ends, sends a request that depends on team leadership, stops
 * the player's movement and closes the parent.
 */
using System.Collections.Generic;
using UnityEngine;
using Games.LogicObj;
using Shark;




public class MoNengFeiXuWinPanel : CopyEndBasePanel
{
    /// <summary>
    /// Reward ids in slot order; OnClickItem looks them up by the slot's name.
    /// </summary>
    private List<int> vItemList = new List<int> ();
    private Obj_MainPlayer vMainPlayer {
        get { return ObjManager.Instance.MainPlayer; }
    }

    public UILabel m_TimeLabel;
    public UIGrid m_Grid;
    public UILabel m_ExitTime;
    public GameObject m_ItemCtrl;


    public override void Init(PveCopyEndUI parent, object vObjMsg)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_MoNengFeiXuEnd vMsg = vObjMsg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_MoNengFeiXuEnd;

        // On any other message type the panel stays unfilled and no countdown starts.
        if (vMsg == null)
        {
            return;
        }
        m_parent = parent;
        UIManager.SetLabel(m_TimeLabel, UITool.GetTimeFromSecond(vMsg.Time));
        NGUITools.DestroyChildren(m_Grid.transform);

        vItemList.AddRange(vMsg.RewardItemId);

        // RewardItemCount is read at the same index, so it needs at least as many entries as
        // RewardItemId.
        for (int i = 0; i < vMsg.RewardItemId.Count; i++)
        {
            Games.Item.CItem item = new Games.Item.CItem();

            GameObject go = NGUITools.AddChild(m_Grid.gameObject, m_ItemCtrl, true);
            go.SetActive(true);
            item.ItemId = vMsg.RewardItemId[i];
            item.ItemCount = vMsg.RewardItemCount[i];
            // The index as the name is what OnClickItem parses to find the reward id.
            go.name = i.ToString();
            CheckAndAddComp<UIItemCtrl>(go).ChangeItem(item);
        }
        m_Grid.Reposition();
        if (m_parent !=null)
        {
            m_parent.StartCountDown();
        }
    }

    public void OnClickItem(GameObject go,GameObject Sprite)
    {
        Games.Item.CItem item = new Games.Item.CItem();
        item.ItemId = vItemList[int.Parse(go.name)];

        // Shifts the point by half the sprite size, less 40 vertically; an 80x60 sprite gives +40
        // x and -10 y.
        Vector3 pos = UIRoot.list[0].transform.InverseTransformPoint(Sprite.transform.position);
        pos.x += Sprite.GetComponent<UISprite>().width/2;
        pos.y += Sprite.GetComponent<UISprite>().height / 2 - 40;
     
        PopTip.Instance.ToPopItemTips(item, null, pos, false, false, true);
        
    }
    
    public override void MaskOnClck()
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_OptOnCSEnd vMsg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_OptOnCSEnd();
        // The team leader asks for the result UI to close; other players send IDLE.
        if (vMainPlayer.IsTeamLeader())
        {
            vMsg.OptRequest = (int)GC_DispatchEventList.GC_SearchFriend_Ret.OptRequestType.CloseResuleUI;
            NetworkSystem.Instance.SendMessage(vMsg);
        }
        else
        {
            vMsg.OptRequest = (int)GC_DispatchEventList.GC_SearchFriend_Ret.OptRequestType.IDLE;
            NetworkSystem.Instance.SendMessage(vMsg);
        }
        vMainPlayer.CancelAllMoveOpt();
        if (m_parent != null)
        {
            m_parent.ClosePanel();
        }
    }

    public override void UpdateReturnBtnCountDownTxt(int counter)
    {
        UIManager.SetLabel(m_ExitTime, StrDictionary.GetClientDictionaryString("#{50403}", counter));
    }

    /// <summary>
    /// When the countdown runs out, it behaves like a mask click.
    /// </summary>
    public override void CountDownEnd()
    {
        MaskOnClck();
    }
}
