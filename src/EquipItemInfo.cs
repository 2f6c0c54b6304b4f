/*
 * Represents one slot in the equipment compound panel, which is empty, locked or holding an item.
 * SetSate switches which child objects are visible; when it is given an item, it also loads that
 * item into the item control and shows the take-off button. Taking the item off empties the slot
 * and asks the parent panel to recompute its rate and resync the breathing animation that
 * SyncBreathing restarts on each empty slot.
 */
using UnityEngine;

public class EquipItemInfo : ComponentBase
{
    public UIItemCtrl m_itemCtrl;
    public GameObject m_emptyItem;
    public GameObject m_lockObj;
    public GameObject m_takeOffBtn;
    private EState m_state;
    public Games.Item.CItem m_CItem;
    /// <summary>
    /// Must be assigned before the take-off button can be clicked, since TakeOffBtnOnClick calls
    /// into it.
    /// </summary>
    public EquipCompoundPanel m_parentPanel;

    public override void Awake()
    {
        SetAttributes();
    }

    private void SetAttributes()
    {
        AttributeList attrList = rootObj.GetComponent<AttributeList>();
        m_itemCtrl = this.CheckAndAddComp<UIItemCtrl>(attrList.m_lstGameObj[0].gameObject, true, (GameObject)null);
        m_itemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(m_itemCtrl.NoneBtnOnClick)));
        m_emptyItem = attrList.m_lstGameObj[1];
        m_lockObj = attrList.m_lstGameObj[2];
        m_takeOffBtn = attrList.m_lstGameObj[3];
        m_itemCtrl.SetQualityEffect(attrList.m_lstGameObj[4]);
        m_itemCtrl.SetItemTitle(attrList.m_lstGameObj[5]);
        m_takeOffBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(TakeOffBtnOnClick)));
    }

    public void TakeOffBtnOnClick()
    {
        m_itemCtrl.rootObj.SetActive(false);
        m_emptyItem.SetActive(true);
        // Called without an item, so m_CItem is cleared as well.
        SetSate(EState.Empty);
        m_parentPanel.UpdateRate();
        // Runs after the state becomes Empty so this slot joins the synchronised breathing.
        m_parentPanel.SyncAllBreathing();
    }

    /// <summary>
    /// m_CItem is replaced on every call and becomes null whenever no item is passed.
    /// </summary>
    public void SetSate(EState eState, Games.Item.CItem vCItem = null)
    {
        m_state = eState;
        switch (eState)
        {
        case EState.Empty:
            m_emptyItem.SetActive(true);
            m_lockObj.SetActive(false);
            m_itemCtrl.rootObj.SetActive(false);
            m_takeOffBtn.SetActive(false);
            break;
        case EState.Lock:
            m_emptyItem.SetActive(false);
            m_lockObj.SetActive(true);
            m_itemCtrl.rootObj.SetActive(false);
            m_takeOffBtn.SetActive(false);
            break;
        // Leaves the take-off button unchanged; only a non-null item below makes it visible.
        case EState.Item:
            m_emptyItem.SetActive(false);
            m_lockObj.SetActive(false);
            m_itemCtrl.rootObj.SetActive(true);
            break;
        }
        m_CItem = vCItem;
        if (vCItem != null)
        {
            m_itemCtrl.ChangeItem(vCItem);
            m_itemCtrl.SetShowGetWay(false);
            m_takeOffBtn.SetActive(true);
        }
    }

    public EState GetState()
    {
        return m_state;
    }

    public void SyncBreathing()
    {
        if (GetState() == EState.Empty)
        {
            // Restarts the fade from its beginning so that all empty slots pulse in step when the
            // parent calls this on each of them.
            TweenAlpha tweenAlpha = ((Component)m_emptyItem.transform.Find("Sprite")).GetComponent<TweenAlpha>();
            tweenAlpha.ResetToBeginning();
            tweenAlpha.PlayForward();
        }
    }

    public override void Dispose()
    {
    }

    public enum EState
    {
        Empty,
        Lock,
        Item
    }
}
