/*
 * Holds one floor entry in a tower list. The entry has three alternative name displays
 * (unselected, locked and selected), each with a name label and a floor-name label. Awake binds
 * them by index from the attribute list. Locked and Selected switch which display is active. The
 * text setters write the same value into all three displays, so whichever one is visible shows it.
 */
using UnityEngine;
using Shark;

public class TowerGateTableItem : ComponentBase
{
    public Tab_CopySceneTower m_cst;

    // 闯天塔层左侧
    public GameObject m_leftUnSelectedNameObj;
    public GameObject m_leftLockNameObj;
    public GameObject m_leftSelectedNameObj;

    public UILabel m_leftUnSelectedNameLabel;
    public UILabel m_leftUnSelectedFloorNameLabel;
    public UILabel m_leftLockNameLabel;
    public UILabel m_leftLockFloorNameLabel;
    public UILabel m_leftSelectedNameLabel;
    public UILabel m_leftSelectedFloorNameLabel;

    private bool m_bIsLeftLock;
    private int m_nIndex;

    public bool IsCurrent
    {
        get;
        set;
    }

    //闯天塔奖励
    public enum ERewardBoxState
    {
        Invalid = 0,
        WeiLing = 1,
        YiLing = 2,
        BuNengLing = 3,
    }
    public override void Awake()
    {
        m_bIsLeftLock = false;

        AttributeList attrList = GetAttrList();
        m_leftUnSelectedNameObj = attrList.m_lstGameObj[0];
        m_leftLockNameObj = attrList.m_lstGameObj[1];
        m_leftSelectedNameObj = attrList.m_lstGameObj[2];

        m_leftUnSelectedNameLabel = attrList.m_lstLabel[0];
        m_leftUnSelectedFloorNameLabel = attrList.m_lstLabel[1];
        m_leftLockNameLabel = attrList.m_lstLabel[2];
        m_leftLockFloorNameLabel = attrList.m_lstLabel[3];
        m_leftSelectedNameLabel = attrList.m_lstLabel[4];
        m_leftSelectedFloorNameLabel = attrList.m_lstLabel[5];

    }

    /// <summary>
    /// Both properties read and write m_nIndex, so setting FloorIndex also changes GridIndex.
    /// </summary>
    public int GridIndex { get { return m_nIndex; } set { m_nIndex = value; } }
    public int FloorIndex { get { return m_nIndex; } set { m_nIndex = value; } }
    public int DataState { get; set; }


    public bool Locked
    {
        get { return m_bIsLeftLock; }

        // Locking shows the lock display and hides the other two. Unlocking hides the lock display
        // and shows the unselected one, but leaves the selected display as it was.
        set
        {
            m_bIsLeftLock = value;

            m_leftLockNameObj.SetActive(value);

            m_leftUnSelectedNameObj.SetActive(!value);

            if (value == true)
                m_leftSelectedNameObj.SetActive(false);
        }
    }

    // 是否可以领取奖励
    public ERewardBoxState RewardBoxState 
    { 
        get; 
        set; 
    }

    public bool Selected
    {
        // This is read from the selected object's active state, not from a field.
        get
        { 
            return m_leftSelectedNameObj.activeSelf;
        }
        // Setting this does not touch the lock display, so selecting a locked entry shows the
        // selected display alongside the lock display.
        set 
        {
            m_leftSelectedNameObj.SetActive(value);

            m_leftUnSelectedNameObj.SetActive(!value);
        }
    }

    public void SetNameLabelTxt( string sName )
    {
        m_leftSelectedNameLabel.text = sName;
        m_leftLockNameLabel.text = sName;
        m_leftUnSelectedNameLabel.text = sName;
    }

    public void SetFloorName(string sName)
    {
        m_leftSelectedFloorNameLabel.text = sName;
        m_leftLockFloorNameLabel.text = sName;
        m_leftUnSelectedFloorNameLabel.text = sName;
    }

    public string GetFloorName()
    {
        // Reading from the selected labels works for every display, because the setters always
        // write all three labels alike.
        return m_leftSelectedFloorNameLabel.text;
    }

    public string GetNameLabelTxt()
    {
        return m_leftSelectedNameLabel.text;
    }
}
