/*
 * Holds one server entry's name, address string and index for display. The name setter also writes
 * the label found under the child "Label", so Awake must run before ServerName is set.
 */
using UnityEngine;
using Shark;
using Games.GlobeDefine;
using Games;

public class SelectedServerInfo : ComponentBase 
{
	private string	m_serverIpAddress = "127.0.0.1:9080";
	
	public UILabel	m_nameLabel;
	public UISprite	m_stateIcon;
	
	private string	m_serverName;
	
	private int		m_index;
	
	private bool	m_Selected = false;
	
	public Tab_ServerList	m_ServerList = null;
	
	public override void Awake ()
	{
		m_nameLabel		=	rootTransform.Find ("Label").GetComponent<UILabel>();
		m_stateIcon		=	rootTransform.Find ("StateIcon").GetComponent<UISprite>();
	}
	
	public string	ServerName
	{
		get
		{
			return m_serverName;
		}
		set
		{
			m_serverName	=	value;
			m_nameLabel.text = value;
		}
	}
	
	public string	ServerIP
	{
		get
		{
			return m_serverIpAddress;
		}
		set
		{
			m_serverIpAddress	=	value;
		}
	}
	
	public int		IndexNumber
	{
		get
		{
			return m_index;
		}
		set
		{
			m_index	=	value;
		}
	}
	
}
