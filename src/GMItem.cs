/*
 * Wraps the UILabel of a child named Label, found in Awake: InitItem writes its text and GMName
 * reads it back.
 */
using UnityEngine;

public class GMItem : MonoBehaviour
{
	public UILabel m_NameLabel;

	public string GMName => m_NameLabel.text;

	public void Awake()
	{
		m_NameLabel = base.transform.Find("Label").GetComponent<UILabel>();
	}

	public void InitItem(string vName)
	{
		m_NameLabel.text = vName;
	}
}
