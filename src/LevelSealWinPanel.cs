/*
 * Shows the result of a timed scene from its own end message: time used, experience in scaled
 * units, and one cloned item slot per reward. It then starts the parent's countdown. Awake must
 * run first, because it caches the child objects Init writes into. A mask click and the end of the
 * countdown both send the end-of-scene request, stop the player's movement and close the parent.
 */
using Games.Item;
using Shark;
using UnityEngine;

public class LevelSealWinPanel : CopyEndBasePanel
{
    private GameObject m_Item;
    private UILabel m_TimeLabel;
    private UILabel m_Exp;
    private UIGrid m_Grid;
    private UILabel m_ExitTime;

    public override void Awake()
    {
        HandleOnEnable();
    }

    /// <summary>
    /// Finds children by fixed path names, so renaming them in the prefab breaks this lookup. The
    /// four grade icons under Evalue are scaled to zero, and nothing in this class scales them
    /// back.
    /// </summary>
    private void HandleOnEnable()
    {
        this.m_Item = rootTransform.Find("ItemCtrl").gameObject;
        this.m_TimeLabel = rootTransform.Find("Time/TimeLabel").GetComponent<UILabel>();
        this.m_Exp = rootTransform.Find("Exp/TimeLabel").GetComponent<UILabel>();
        this.m_Grid = rootTransform.Find("Grid").GetComponent<UIGrid>();
        this.m_ExitTime = rootTransform.Find("ExitDesc").GetComponent<UILabel>();

        for (int i = 0; i < 4; i++)
        {
            rootTransform.Find("Evalue/" + i.ToString()).localScale = Vector3.zero;
        }
    }
    public override void Init(PveCopyEndUI vParent, object vObjMsg)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_HuanTianShenDianEnd vMsg = vObjMsg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_HuanTianShenDianEnd; //huanti shendian
        if (vMsg == null)
        {
            return;
        }
        m_parent = vParent;

        UIManager.SetLabel(m_TimeLabel, UITool.GetTimeStringBySec(vMsg.Time));

        // Removes slots left from an earlier Init before cloning new ones.
        NGUITools.DestroyChildren(m_Grid.transform);

        ShowExp(vMsg.Exp);

        for (int i = 0; i < vMsg.ItemIdList.Count; i++)
        {
            CItem mItemData = new CItem();
            mItemData.ItemId = vMsg.ItemIdList[i];
            GameObject go = NGUITools.AddChild(m_Grid.gameObject, m_Item, true);
            UIItemCtrl mItemCtrl = this.CheckAndAddComp<UIItemCtrl>(go);
            mItemCtrl.ChangeItem(mItemData);
            go.SetActive(true);

            // ItemNumList is read at the same index as ItemIdList, so it needs at least as many
            // entries.
            go.transform.Find("NumLabel").GetComponent<UILabel>().text = vMsg.ItemNumList[i].ToString();
        }
        // The grid is laid out once, after all slots are added. The countdown starts only when the
        // message was accepted.
        m_Grid.Reposition();
        if (m_parent!=null)
        {
            m_parent.StartCountDown();
        }
    }

    /// <summary>
    /// Formats large numbers with two truncated decimals in units of 10^4, 10^8 and 10^12. For
    /// example, 123456 becomes 12.34 with the 10^4 unit. The fraction is zero-padded, so 10500
    /// shows as 1.05.
    /// </summary>
    private void ShowExp(long Exp)
    {
        int wan = 10000;
        int yi = 100000000;
        // Computed as long because 10^12 does not fit in an int. Values below 10^4 are shown as
        // the raw number.
        long zhao = (long)wan * wan * wan;
        if (Exp < wan)
        {
            m_Exp.text = Exp.ToString();
            return;
        }
        else if (Exp < yi)
        {
            m_Exp.text = Exp / wan + "." + ((Exp % wan) / (wan / 100)).ToString("D2") + StrDictionary.GetClientDictionaryString("#{1669005}");
        }
        else if (Exp < zhao)
        {
            m_Exp.text = Exp / yi + "." + ((Exp % yi) / (yi / 100)).ToString("D2") + StrDictionary.GetClientDictionaryString("#{1669006}");
        }
        else
        {
            m_Exp.text = Exp / zhao + "." + ((Exp % zhao) / (zhao / 100)).ToString("D2") + StrDictionary.GetClientDictionaryString("#{1669007}");
        }
    }

    public override void MaskOnClck()
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_OptOnCSEnd Msg
            = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_OptOnCSEnd();

        Msg.OptRequest = 0;
        NetworkSystem.Instance.SendMessage(Msg);
        Singleton<ObjManager>.Instance.MainPlayer.CancelAllMoveOpt(false, false);
        if (m_parent != null)
        {
            m_parent.ClosePanel();
        }
    }

    /// <summary>
    /// 倒计时结束
    /// </summary>
    public override void CountDownEnd()
    {
        MaskOnClck();
    }
}
