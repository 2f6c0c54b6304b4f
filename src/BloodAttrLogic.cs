/*
 * Puts one given string into the first label of the root's AttributeList, looking that label up
 * again on every InitInfo call.
 */
using System.Collections.Generic;
using UnityEngine;

public class BloodAttrLogic : ComponentBase
{
	UILabel m_Att;
	
	private void InitInspector()
	{
		List<UILabel> labels= rootTransform.GetComponent<AttributeList>().m_lstLabel;
		m_Att = labels[0];

	}


	public void InitInfo(string Str)
	{
		InitInspector();
		m_Att.text = Str;
	}

	public override void Dispose()
	{
		m_Att = null;
	}



}
