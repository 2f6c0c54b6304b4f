/*
 * Awake caches the UILabel from the first GameObject in the attribute list as the name label.
 */
using UnityEngine;


public class EffectTableItem : ComponentBase
{
	public UILabel m_nameLabel = null;
	
	public Shark.Tab_PhotoEffect m_pe;
	
	public override void Awake()
	{
		SetAttributes();
	}
	
	void SetAttributes()
	{
		AttributeList attrs = GetAttrList();
		m_nameLabel = attrs.m_lstGameObj[0].GetComponent<UILabel>();
	}
	
}
