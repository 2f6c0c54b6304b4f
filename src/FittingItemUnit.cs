/*
 * One slot in the fitting list. Init binds a FittingNode, sets the timed, not-obtained, worn and
 * new-item markers from it and from AvatarData, and shows the fitting's item icon. SetSelect
 * writes the selection back onto the node; selecting also clears the new-item flag, fires the
 * avatar click event and hides the red dot.
 */
using Games.Item;
using Games.LogicObj;
using Shark;
using UnityEngine;

// 装扮单元
public class FittingItemUnit : ComponentBase
{
    public UIItemCtrl m_ItemCtrl;
    //已经获得的，显示限时标记；未获得的，显示未获得标记
    public GameObject m_WearIcon;
    public GameObject m_TimeIcon;
    public GameObject m_UnGetIcon;
    public GameObject m_RedPoint;

    FittingNode m_FittingNode;
    /// <summary>
    /// Returns -1 until Init binds a node.
    /// </summary>
    public int Id
    {
        get
        {
            if(m_FittingNode != null)
            {
                return m_FittingNode.Id;
            }
            return -1;
        }
    }

    public override void Awake()
    {
        InitAttr();
    }

    public override void Dispose()
    {
        m_ItemCtrl = null;
        m_WearIcon = null;
        m_TimeIcon = null;
        m_UnGetIcon = null;
        m_RedPoint = null;
    }

    void InitAttr()
    {
        m_ItemCtrl = this.CheckAndAddComp<UIItemCtrl>(rootObj);
        m_ItemCtrl.SetParam(false, true, true, true);
        m_ItemCtrl.ClearDoubleClick();
        m_WearIcon = rootTransform.Find("WearIcon").gameObject;
        m_TimeIcon = rootTransform.Find("TimeIcon").gameObject;
        m_UnGetIcon = rootTransform.Find("UnGetIcon").gameObject;
        m_RedPoint = rootTransform.Find("RedPoint").gameObject;
    }

    public FittingNode FittingNode
    {
        get
        {
            return m_FittingNode;
        }
    }
    AvatarData AvatarData
    {
        get
        {
            return GameManager.gameManager.PlayerDataPool.AvatarData;
        }
    }

    /// <summary>
    /// vNode must be non-null because every marker reads it directly.
    /// </summary>
    public void Init(FittingNode vNode)
    {
        m_FittingNode = vNode;

        // 已获得且限时（time不为-1）的显示限时标记，未获得的显示未获得标记
        m_TimeIcon.SetActive((!m_FittingNode.UnGet) && (m_FittingNode.Time != -1));
        m_UnGetIcon.SetActive(m_FittingNode.UnGet);

        m_WearIcon.SetActive(m_FittingNode.IsEquip);

        m_RedPoint.SetActive(AvatarData.IsGetNewAvatar(m_FittingNode.Id));

        // The icon comes from the fitting record's ItemID. Without a record, the control keeps its
        // previous item.
        Tab_FittingBase vRecord = DataInstance<Tab_FittingBase>.Instance.GetDataById(m_FittingNode.Id);
        if (vRecord != null)
        {
            CItem item = m_ItemCtrl.Item;
            if (item == null)
            {
                item = new CItem();
            }
            item.CleanUp();
            item.ItemId = vRecord.ItemID;
            m_ItemCtrl.ChangeItem(item);
        }
        // The selection mark comes from the node's own IsSelect, which SetSelect writes.
        m_ItemCtrl.SetSelect(m_FittingNode.IsSelect);
    }

    // 这个用来换选中
    public void SetSelect(bool bIsSelect)
    {
        // Does nothing before Init has bound a node.
        if (m_FittingNode != null)
        {
            m_FittingNode.IsSelect = bIsSelect;
            m_ItemCtrl.SetSelect(bIsSelect);

            if (bIsSelect)
            {
                // 选中后清除新获得标记并隐藏红点
                AvatarData.RemoveGetNewAvatar(m_FittingNode.Id);
                CEventManager.Instance.FireEvent(EEventType.OnClickBtn_GetAvatar);
                m_RedPoint.SetActive(false);
            }
        }
    }
}
