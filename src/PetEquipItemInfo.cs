/*
 * One slot in the pet equipment compound panel, shown as Empty, Lock or Item. SetSate switches
 * which of the empty, lock, item and take-off objects are visible. It also records the item placed
 * in the slot. The take-off button returns the slot to Empty and then asks the parent panel to
 * recompute its rate and resync the breathing animations. SyncBreathing restarts the empty slot's
 * alpha tween so slots restarted together stay in phase.
 */
using Games.Item;
using UnityEngine;

public class PetEquipItemInfo : ComponentBase
{
    public enum EState
    {
        Empty,
        Lock,
        Item,
    }
    
    public ShenShouItemCtrl m_itemCtrl;
    public GameObject m_emptyItem;
    public GameObject m_lockObj;
    public GameObject m_takeOffBtn;
    /// <summary>
    /// Last state passed to SetSate; read by GetState and SyncBreathing.
    /// </summary>
    private EState m_state;

    /// <summary>
    /// The item currently in the slot. It is overwritten on every SetSate call, so a call without
    /// an item clears it.
    /// </summary>
    public Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem m_CItem;

    /// <summary>
    /// Must be assigned before the take-off button is clicked; TakeOffBtnOnClick calls it without a
    /// null check.
    /// </summary>
    public PetEquipCompoundPanel m_parentPanel;
    
    public override void Awake()
    {
        SetAttributes();
    }
    public override void Dispose()
    {
        m_itemCtrl = null;
        m_emptyItem = null;
        m_lockObj = null;
        m_takeOffBtn = null;
    }
    private void SetAttributes()
    {
        AttributeList attrList = GetAttrList();
        // Slots 0 to 4 are the item control, empty object, lock object, take-off button and
        // quality effect, in that order.
        m_itemCtrl = CheckAndAddComp<ShenShouItemCtrl>(attrList.m_lstGameObj[0]);
        m_itemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_itemCtrl.OnBtnClick));
        m_emptyItem = attrList.m_lstGameObj[1];
        m_lockObj = attrList.m_lstGameObj[2];
        m_takeOffBtn = attrList.m_lstGameObj[3];
        m_itemCtrl.SetQualityEffect(attrList.m_lstGameObj[4]);
        m_takeOffBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(TakeOffBtnOnClick));
    }
    /// <summary>
    /// The parent is notified only after the slot has become Empty, so UpdateRate sees the item
    /// removed.
    /// </summary>
    public void TakeOffBtnOnClick()
    {
        m_itemCtrl.rootObj.SetActive(false);
        m_emptyItem.SetActive(true);
        SetSate(EState.Empty);
        m_parentPanel.UpdateRate();
        m_parentPanel.SyncAllBreathing();
    }
    /// <summary>
    /// The Item case does not touch the take-off button. The button is shown only when vCItem is
    /// non-null, which also pushes the item into m_itemCtrl.
    /// </summary>
    public void SetSate(EState eState, Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem vCItem = null)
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
            case EState.Item:
                m_emptyItem.SetActive(false);
                m_lockObj.SetActive(false);
                m_itemCtrl.rootObj.SetActive(true);
                break;
        }

        m_CItem = vCItem;
        if (vCItem != null)
        {
            m_itemCtrl.SetItem(vCItem);
            m_takeOffBtn.SetActive(true);
        }
    }
    public EState GetState()
    {
        return m_state;
    }

    /// <summary>
    /// Only an empty slot shows the breathing effect, so other states return at once.
    /// </summary>
    public void SyncBreathing()
    {
        if (GetState() != EState.Empty)
        {
            return;
        }
        // Requires a child named "Sprite" carrying a TweenAlpha under the empty object.
        // ResetToBeginning before PlayForward restarts the tween from its first frame.
        TweenAlpha tweenAlpha = m_emptyItem.transform.Find("Sprite").GetComponent<TweenAlpha>();
        tweenAlpha.ResetToBeginning();
        tweenAlpha.PlayForward();
    }
}
