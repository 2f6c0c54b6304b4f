/*
 * A gem-socket slot widget that, on Awake, takes its child objects by position from the
 * AttributeList on its root: the first becomes an item control with a click handler, the second
 * and third are the add and lock faces, and the fourth is the quality effect. Setting
 * TableItemType then shows one of add face, item, or lock face and hides the other two. The setter
 * uses the fields filled in Awake, so it only works after Awake has run.
 */
using UnityEngine;

public class HorzSlotItem : ComponentBase {
    
    public UIItemCtrl m_itemCtrl;
    public GameObject m_addFace;
    public GameObject m_lockFace;
    public int DiamondId;                   // 当已镶嵌时，宝石数据ID

    public enum eTableItemType
    {
        DIAMOND_INLAYED = 0,
        CAN_INLAY = 1,
        LOCK = 2,
    }
    private eTableItemType m_tableItemType;

    public override void Awake()
    {
        SetAttributes();
    }

    private void SetAttributes()
    {
        var atts = rootObj.GetComponent<AttributeList>();
        // The list must hold at least four entries in this order, or indexing throws.
        m_itemCtrl = CheckAndAddComp<UIItemCtrl>(atts.m_lstGameObj[0].gameObject);
        m_itemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(
            new EventDelegate(m_itemCtrl.NoneBtnOnClick));
        m_addFace = atts.m_lstGameObj[1];
        m_lockFace = atts.m_lstGameObj[2];
        m_itemCtrl.SetQualityEffect(atts.m_lstGameObj[3]);
    }

    int SlotIndex { get; set; }
    //插槽状态：包括已镶嵌，未镶嵌，未开启
    public eTableItemType TableItemType
    {
        get
        {
            return m_tableItemType;
        }
        set
        {
            m_tableItemType = value;

            // A value outside the three named states is still stored, but leaves every face's
            // visibility unchanged.
            switch (value)
            {
                case eTableItemType.CAN_INLAY:
                    m_addFace.SetActive(true);
                    m_itemCtrl.rootObj.SetActive(false);
                    m_lockFace.gameObject.SetActive(false); 
                    break;
                case eTableItemType.DIAMOND_INLAYED:
                    m_addFace.SetActive(false);
                    m_itemCtrl.rootObj.SetActive(true);
                    m_lockFace.gameObject.SetActive(false); 
                    break;
                case eTableItemType.LOCK:
                    m_addFace.SetActive(false);
                    m_itemCtrl.rootObj.SetActive(false);
                    m_lockFace.gameObject.SetActive(true); 
                    break;
                default:
                    break;
            }
        }
    }
}
