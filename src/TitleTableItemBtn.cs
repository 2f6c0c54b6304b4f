/*
 * Holds a name label reference; its Start and Update methods are empty.
 */
using UnityEngine;
using Shark;

public class TitleTableItemBtn : MonoBehaviour 
{
    public UILabel m_nameLabel;

	void Start () 
    {
	}

	void Update () 
    {
	}
}
