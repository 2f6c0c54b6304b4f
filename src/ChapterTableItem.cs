/*
 * A chapter entry in a list: Awake binds its icon, red point, name, order name, lock icon and
 * level-limit widgets from the attribute list by index, and callers then fill it through setters.
 * SetName and SetProgress store values and write them to labels, Id and IsUnLock only hold state,
 * and SetGray and SetNormal forward to the icon sprite.
 */
using UnityEngine;

public class ChapterTableItem : ComponentBase
{
	public override void Awake()
	{
		SetAttributes();
	}
	
	private void SetAttributes()
	{
		AttributeList attrList = GetAttrList();
		
		// Indices are fixed: 0 icon, 1 red point, 2 name, 3 order name, 4 lock icon, 5 level
		// limit; the prefab's list must keep this order for the casts to succeed.
		m_iconSprite = attrList.m_lstGameObj[0].GetComponent<GrayUISprite>();
		
		m_redPoint = attrList.m_lstGameObj[1];
		
		m_nameLabel = attrList.m_lstGameObj[2].GetComponent<UILabel>();
		
        m_charpterOrderNameLabel = attrList.m_lstGameObj[3].GetComponent<UILabel>();

        m_lockIcon = attrList.m_lstGameObj[4];

        m_levelLimit = attrList.m_lstGameObj[5].GetComponent<UILabel>();
	}
	
	
	public int Id
	{
		get
		{
			return m_Id;
		}
		set
		{
			m_Id = value;
		}
	}
	
	public void SetName(int index, string sName)
	{
		m_spriteIndex = index;
		m_name = sName;
		
		m_nameLabel.text = sName;
		// m_ss has to be assigned before SetName is called, since its OrderName fills the second
		// label.
		m_charpterOrderNameLabel.text = m_ss.OrderName;
	}
	
	public int GetSpriteIndex()
	{
		return m_spriteIndex;
	}
	
	public string GetName()
	{
		return m_name;
	}
	
	public void SetProgress(int lightenedNum, int maxNum)
	{
		m_lightenedNum = lightenedNum;
		m_maxNum = maxNum;
		
		// The count label is looked up by child name on every call; with 3 and 6 it shows "3/6".
		Transform child = rootTransform.Find("NumLabel");
		UILabel label = child.GetComponent<UILabel>();
		label.text = lightenedNum + "/" + maxNum;
	}
	
	public bool IsUnLock
	{
		get
		{
			return m_bUnLock;
		}
		set
		{
			m_bUnLock = value;
		}
	}
	
	public void SetLevelLimit(int nLevel)
	{
		if(m_levelLimit.gameObject.activeSelf != true)
		{
			m_levelLimit.gameObject.SetActive(true);
		}
		
		// The level number comes first, directly followed by the dictionary text.
		m_levelLimit.text = new System.Text.StringBuilder().Append(nLevel).Append(StrDictionary.GetClientDictionaryString("#{1667005}")).ToString();
	}
	
	public void SetGray()
	{
		m_iconSprite.SetGray();
	}
	
	public void SetNormal()
	{
		m_iconSprite.SetNormal();
	}
	
	public override void Dispose()
	{
		m_iconSprite = null;
		m_redPoint = null;
		m_nameLabel = null;
		m_charpterOrderNameLabel = null;
        m_lockIcon = null;
        m_levelLimit = null;
	}
	
	public GrayUISprite m_iconSprite;
	public GameObject m_redPoint;
	public UILabel m_nameLabel;
	public UILabel m_charpterOrderNameLabel;
    public GameObject m_lockIcon;
    public UILabel m_levelLimit;

    public Shark.Tab_StarmapSection m_ss;
	private bool m_bUnLock;
	
	private int m_Id;
	private string m_name;
	private int m_spriteIndex;
	private int m_lightenedNum;
	private int m_maxNum;
}
