/*
 * List entry for the notice board that holds one notice's data in placardInfo and switches between
 * selected and unselected visuals. Awake creates an empty placardInfo and binds three
 * AttributeList objects by position.
 */
using UnityEngine;

public class PlacardLeftTableItem : ComponentBase
{ 
	public class placardInfo
	{
		public int id;	
		public string Desc;
		public string Name;
		public string RightTitle;
		public string Content;
		public string SignatureName;
		public string SignatureDate;
		public bool SignatureVisible;
	};
	
	public GameObject m_selected;
	public GameObject m_unSelected;
	public UILabel m_nameLabel;
	public placardInfo m_placardInfo;
	
	
	public override void Awake ()
	{
		m_placardInfo = new placardInfo();
		SetAttributes ();
	}
		
	private void	SetAttributes()
	{
		AttributeList attrList = GetAttrList ();
		m_selected = attrList.m_lstGameObj[0];
		m_unSelected = attrList.m_lstGameObj[1];
		m_nameLabel = attrList.m_lstGameObj[2].GetComponent<UILabel>();
	}

	public override void	Dispose ()
	{
		m_selected = null;
		m_unSelected = null;
		m_nameLabel = null;
	}

	public bool	Selected
	{
		// After a set, exactly one of the two objects is active, and the getter reads the selected
		// object's own active flag.
		set
		{
			m_selected.SetActive( value );
			m_unSelected.SetActive( !value );
		}
		get
		{
			return m_selected.activeSelf;
		}
	}
}
