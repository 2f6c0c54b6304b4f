/*
 * Shows the win summary from a GC_HuanTianShenDianEnd message: elapsed time, a grid rebuilt with
 * one child per reward item and its count, and an experience total counted up over successive
 * Update calls. After the grid is filled the parent's countdown starts. Both the click and the end
 * of the countdown send CG_OptOnCSEnd, with code 3 for a team leader and 0 otherwise, then cancel
 * the player's movement and close the parent.
 */
using Games.Item;
using Games.LogicObj;
using Shark;
using ixlavo.hotfix;
using UnityEngine;

public class HuanTianShenDianWinPanel : CopyEndBasePanel
{
    public UILabel m_TimeLabel;
    public UIGrid m_Grid;
    public UILabel m_ExitTime;
    public GameObject m_ItemCtrl;
    public UILabel m_ExpNum;

    /// <summary>
    /// Count-up state: the total to reach, the value shown so far, and whether Update is still
    /// advancing it.
    /// </summary>
    long m_jingHuaSum;
    bool m_bIsOnShowJingHuaCount;
    long m_jingHuaCouter;

    Obj_MainPlayer vMainPlayer { get { return ObjManager.Instance.MainPlayer; } }
    const int ExpItemId = 150000003;

    public override void Init(PveCopyEndUI parent, object vObjMsg)
    {
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_HuanTianShenDianEnd rMsg = vObjMsg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_HuanTianShenDianEnd;
        if (rMsg == null) return;
        m_parent = parent;
        UIManager.SetLabel(m_TimeLabel, UITool.GetTimeStringBySec(rMsg.Time));
        // Removes children from any earlier call so the grid holds only this message's items.
        NGUITools.DestroyChildren(m_Grid.transform);

        StartShowJingHuaCount(rMsg.Exp);
        for (int i = 0; i < rMsg.ItemIdList.Count; i++)
        {
            CItem item = new CItem();
            item.ItemId = rMsg.ItemIdList[i];

            GameObject grid = NGUITools.AddChild(m_Grid.gameObject, m_ItemCtrl, true);
            CheckAndAddComp<UIItemCtrl>(grid).ChangeItem(item);
            grid.SetActive(true);
            // ItemNumList must line up with ItemIdList by index, and each clone must contain a
            // NumLabel child with a UILabel.
            grid.transform.Find("NumLabel").GetComponent<UILabel>().text = rMsg.ItemNumList[i].ToString();
        }
        m_Grid.Reposition();
        if (m_parent != null) m_parent.StartCountDown();
    }

    public override void MaskOnClck()
    {

        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_OptOnCSEnd opt = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_OptOnCSEnd();
        // Leadership picks the request code: 3 for a team leader and 0 for any other player.
        if (vMainPlayer.IsTeamLeader())
        {
            opt.OptRequest = 3;
            NetworkSystem.Instance.SendMessage(opt);
        }
        else
        {
            opt.OptRequest = 0;
            NetworkSystem.Instance.SendMessage(opt);
        }

        vMainPlayer.CancelAllMoveOpt();
        if (m_parent != null) m_parent.ClosePanel();
    }

    public override void UpdateReturnBtnCountDownTxt(int counter)
    {
    
        UIManager.SetLabel(m_ExitTime, StrDictionary.GetClientDictionaryString("#{50403}", counter));
    }
    public override void CountDownEnd()
    {
        MaskOnClck();
    }


    void Update()
    {
        if (m_bIsOnShowJingHuaCount)
        {
            if (m_jingHuaCouter < m_jingHuaSum)
            {
                // Each call adds 3% of the total, never less than 1, and clamps at the total. A
                // total of 50 steps by 1 and takes 50 calls; 1000 steps by 30 and takes 34. The
                // call after reaching the total stops the count.
                long step = (long)(m_jingHuaSum * 0.03f);
                if (step < 1) step = 1;
                m_jingHuaCouter += step;
                if (m_jingHuaCouter > m_jingHuaSum) m_jingHuaCouter = m_jingHuaSum;
                m_ExpNum.text = Utils.GetExpString(m_jingHuaCouter);
            }
            else
            {
                m_ExpNum.text = Utils.GetExpString(m_jingHuaCouter);
                m_bIsOnShowJingHuaCount = false;
            }
        }
    }

    void StartShowJingHuaCount(long nSum)
    {
        m_jingHuaSum = nSum;
        m_jingHuaCouter = 0;
        m_bIsOnShowJingHuaCount = true;
    }
}
