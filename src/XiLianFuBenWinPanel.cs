/*
 * Fills an end-of-instance result panel from a GC_XiLianFuBenEnd message: the elapsed time, one
 * grid slot per item the message lists, and an experience figure that counts up to lExp. Init
 * records the target through StartShowJingHuaCount, and each Update call then raises the shown
 * value until it reaches that target. As in the failure panel, CountDownEnd and a mask click both
 * send CG_OptOnCSEnd, with the choice set by team leadership, then close through the parent.
 */
using UnityEngine;
using System.Collections.Generic;
using Games.LogicObj;
using Games.GlobeDefine;
using Games.Mission;
using Games.Events;
using Games.Item;

public class XiLianFuBenWinPanel : CopyEndBasePanel
{
    public UILabel m_TimeLabel;
    public UIGrid m_Grid;
    public UILabel m_ExitTime;
    public GameObject m_ItemCtrl;
    public UILabel m_ExpNum;

    List<int> vItemList = new List<int>();
    const int ExpItemId = 150000003;                // 经验itemId
    const int MustItemId = 103000101;               //经验符（必掉）

    long m_jingHuaSum = 0;
    bool m_bIsOnShowJingHuaCount = false;
    long m_jingHuaCouter = 0;

    Obj_MainPlayer vMainPlayer
    {
        get
        {
            return Singleton<ObjManager>.Instance.MainPlayer;
        }
    }

    public override void Init(PveCopyEndUI parent, object vObjMsg)
    {
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_XiLianFuBenEnd vData = vObjMsg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_XiLianFuBenEnd;
        // This returns before the parent is stored, so MaskOnClck later skips ClosePanel.
        if (vData == null) return;
        m_parent = parent;

        UIManager.SetLabel(m_TimeLabel, UITool.GetTimeStringBySec(vData.Time));

        NGUITools.DestroyChildren(m_Grid.transform);

        StartShowJingHuaCount(vData.lExp);

        // ItemId and ItemCount are read at the same index, so ItemCount needs at least as many
        // entries.
        for (int i = 0; i < vData.ItemId.Count; i++)
        {
            CItem mItem = new CItem();
            mItem.ItemId = vData.ItemId[i];
            GameObject mGo = NGUITools.AddChild(m_Grid.gameObject, m_ItemCtrl, true);
            this.CheckAndAddComp<UIItemCtrl>(mGo, true, null).ChangeItem(mItem);
            mGo.SetActive(true);
            // The item template must have a child named NumLabel carrying a UILabel.
            mGo.transform.Find("NumLabel").GetComponent<UILabel>().text = vData.ItemCount[i].ToString();
        }

        m_Grid.Reposition();

        if (m_parent != null) m_parent.StartCountDown();
    }

    public override void MaskOnClck()
    {
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_OptOnCSEnd vQst = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_OptOnCSEnd();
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
                // A total of 20 gives 0.6, which truncates to 0, so the value climbs by 1 per call
                // and reaches 20 after 20 calls; the clamp below stops the last step from passing
                // the total.
                long step = (long)(m_jingHuaSum * 0.03f);  //每次累加num的3%  
                m_jingHuaCouter += step > 0 ? step : 1;
                if (m_jingHuaCouter > m_jingHuaSum) m_jingHuaCouter = m_jingHuaSum;
                m_ExpNum.text = ixlavo.hotfix.Utils.GetExpString(m_jingHuaCouter);
            }
            else
            {
                // A total of 0 or less lands here at once and shows 0.
                m_ExpNum.text = ixlavo.hotfix.Utils.GetExpString(m_jingHuaCouter);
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
