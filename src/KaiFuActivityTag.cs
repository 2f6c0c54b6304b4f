/*
 * Builds one reward row of a ranking activity list and lets the player claim it. Init fills a grid
 * with item icons cloned from a template and shows at most one status object for the given stage.
 * It also stores the row ID, which OnClickOpen later uses to read the same table row again.
 * OnClickOpen checks free bag slots, swaps the claim button for the claimed marker, sends the
 * claim request and fires a guide event.
 */
using Shark;
using UnityEngine;
using System.Collections.Generic;
using static Shark.GC_DispatchEventList.GC_SearchFriend_Ret;
public class KaiFuActivityTag : ComponentBase
{

    /// <summary>
    /// Stage numbers passed to Init. Only CanOpen, dacheng, NodaCheng and Opened have a status
    /// object, so stages 0, 1 and 6 leave all four hidden.
    /// </summary>
    private enum EKaiFuPaiHang_Stage
    {
        EType_NoOpen = 0,
        EType_Opening = 1,
        EType_CanOpen = 2,
        EType_dacheng = 3,
        EType_NodaCheng = 4,
        EType_Opened = 5,
        EType_NoOpening = 6,
    }

    public UILabel m_Label;

    public UIScrollView m_ScrollView;

    public UIGrid m_Grid;

    public GameObject m_Item;

    public GameObject m_CanOpen;

    public GameObject m_DaCheng;

    public GameObject m_Opened;

    public GameObject m_NoDaCheng;

    /// <summary>
    /// Row ID from Init. It stays -1 until Init runs, and OnClickOpen looks up the table with it.
    /// </summary>
    private int nIndex = -1;

    private int nStage;
    public void Init(Tab_KaiFuPaiHangType vTab,int Stage)
    {
        //自动获取组件
        List<GameObject> ComList = GetAttrList().m_lstGameObj;

        // Components are taken from the attribute list by fixed position. Entry 1 is skipped and
        // the scroll view is left null, so the list needs at least eight entries in this order.
        m_Label = ComList[0].GetComponent<UILabel>();
        m_ScrollView = null;
        m_Grid = ComList[2].GetComponent<UIGrid>();
        m_Item = ComList[3];
        m_CanOpen = ComList[4];
        m_DaCheng = ComList[5];
        m_Opened = ComList[6];
        m_NoDaCheng = ComList[7];
        UIEventListener.Get(m_CanOpen).onClick = OnClickOpen;

        nIndex = vTab.ID;
        nStage = Stage;
        // The job reward is picked by MenPai / 10 - 1. For example, MenPai 23 gives 23 / 10 - 1 =
        // 1, the second entry. A value of 0 or less means no job item is shown.
        int nZhiYe = vTab.RewardByJobList[GameManager.gameManager.PlayerDataPool.AttrData.MenPai / 10 - 1];
        // Clearing the grid first keeps repeated Init calls from stacking icons.
        NGUITools.DestroyChildren(m_Grid.transform);
        if (nZhiYe > 0)
        {
            GameObject go = NGUITools.AddChild(m_Grid.gameObject, m_Item);
            Games.Item.CItem vItem = new Games.Item.CItem();

            vItem.BindFlag = vTab.IsBind;
            vItem.ItemId = nZhiYe;
            UIItemCtrl vCtrl = this.CheckAndAddComp<UIItemCtrl>(go);
            vCtrl.ChangeItem(vItem);
            vCtrl.SetShowGetWay(true);
            vCtrl.m_ShowGetPath = true;
             go.GetComponent<UIButton>().onClick.Clear();
            go.GetComponent<UIButton>().onClick.Add(new EventDelegate(vCtrl.BtnOnClick));           
            go.SetActive(true);           
            go.transform.Find("ItemNum").gameObject.SetActive(false);
            var star = DataInstance<Tab_EquipAttr>.Instance.GetDataById(nZhiYe);
            if (star != null)
            {
                // Turns on the children Star/1 through Star/StarCount, so StarCount 3 enables
                // three stars. The template must hold those children.
                for (int i = 1; i <= star.StarCount; i++)
                {
                    go.transform.Find("Star/" + i.ToString()).gameObject.SetActive(true);
                }
            }
        }
        for (int i = 0; i < vTab.RewardList.Count; i++)
        {
            // Entries below zero are skipped. Zero still gets an icon here, while OnClickOpen
            // counts only entries above zero.
            if (vTab.RewardList[i] >= 0)
            {
                GameObject go = NGUITools.AddChild(m_Grid.gameObject, m_Item);
                go.SetActive(true);
                Games.Item.CItem vItem = new Games.Item.CItem();

                vItem.BindFlag = vTab.IsBind;
                vItem.ItemId = vTab.RewardList[i];
                UIItemCtrl vCtrl = this.CheckAndAddComp<UIItemCtrl>(go);
                vCtrl.ChangeItem(vItem);
                vCtrl.SetShowGetWay(true);
                vCtrl.m_ShowGetPath = true;
                go.GetComponent<UIButton>().onClick.Clear();
                go.GetComponent<UIButton>().onClick.Add(new EventDelegate(vCtrl.BtnOnClick));
                go.SetActive(true);
                // RewardNumList is read at the same index, so it needs at least as many entries as
                // RewardList. The count label is shown only above one.
                if (vTab.RewardNumList[i] > 1)
                {

                    UILabel vLabel = go.transform.Find("ItemNum").GetComponent<UILabel>();
                    vLabel.text = vTab.RewardNumList[i] + "";
                    go.transform.Find("ItemNum").gameObject.SetActive(true);
                }
                else
                {
                    go.transform.Find("ItemNum").gameObject.SetActive(false);
                }

                var star = DataInstance<Tab_EquipAttr>.Instance.GetDataById(vTab.RewardList[i]);
                if (star != null)
                {
                    for (int j = 1; j <= star.StarCount; j++)
                    {
                        go.transform.Find("Star/" + j.ToString()).gameObject.SetActive(true);
                    }
                }
            }
        }

        m_Label.text = vTab.Label;
        // All four status objects are hidden first, so only the one matching the stage ends up
        // visible.
        m_CanOpen.SetActive(false);
        m_DaCheng.SetActive(false);
        m_NoDaCheng.SetActive(false);
        m_Opened.SetActive(false);
        switch (nStage)
        {
            case (int)EKaiFuPaiHang_Stage.EType_CanOpen:
                m_CanOpen.SetActive(true);
                break;
            case (int)EKaiFuPaiHang_Stage.EType_dacheng:
                m_DaCheng.SetActive(true);
                break;
            case (int)EKaiFuPaiHang_Stage.EType_NodaCheng:
                m_NoDaCheng.SetActive(true);
                break;
            case (int)EKaiFuPaiHang_Stage.EType_Opened:
                m_Opened.SetActive(true);
                break;      
        }

        m_Grid.Reposition();
    }
    public void OnClickOpen(GameObject m_go)
    {
        // Reads the row again by the stored ID. Nothing happens if that ID is not found.
        Tab_KaiFuPaiHangType vData = DataInstance<Tab_KaiFuPaiHangType>.Instance.GetDataById(nIndex);
        if (vData == null)
        {
            return;
        }
        //判断背包剩余容量
        int nNeedSize = 0;
        for (int i = 0; i < vData.RewardList.Count; i++)
        {
            if (vData.RewardList[i] > 0)
                nNeedSize++;
        }
        // The class item is the one in the player's job slot, the same slot Init shows.
        if (vData.RewardByJobList[GameManager.gameManager.PlayerDataPool.AttrData.MenPai / 10 - 1] > 0)
            nNeedSize++;
        // Free slots are total bag size minus items held. For example, 40 - 38 = 2 free slots with
        // 3 needed shows the tip and stops before anything is sent.
        if (GameManager.gameManager.PlayerDataPool.TotalBagSize - GameManager.gameManager.PlayerDataPool.BackPack.GetItemCount() < nNeedSize)
        {
            MessageTipManager.ShowTips(11325);
            return;
        }
        // The buttons switch as soon as the request is sent, without waiting for a reply.
        m_CanOpen.SetActive(false);
        m_Opened.SetActive(true);

        CG_GetKaiFuPaiHangReward_Ask vCmd = new CG_GetKaiFuPaiHangReward_Ask();
        vCmd.Index = nIndex;
        //发送领取开服排行奖励消息
        NetworkSystem.Instance.SendMessage(vCmd);
        // The guide event receives the ID divided by 100, so 305 gives 3.
        CEventManager.Instance.FireEvent((EEventType)EEvents.EEvent_SystemGuide, nIndex / 100);
    }

}
