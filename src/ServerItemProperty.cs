/*
 * Server entry in the login server list. Awake binds fourteen AttributeList objects by position
 * and routes the root's UIEventTrigger press and release to the Selected property, so the entry is
 * highlighted only while held. ServerName writes the same text to both the selected and unselected
 * labels, and SetOpenTime switches the entry to show an open time.
 */
using UnityEngine;
using Shark;
using Games;

public class ServerItemProperty : ComponentBase
{
	public GameObject m_selectedBg;
	public GameObject m_unSelectedBg;
	public UILabel m_selectedNameLabel;
	public UILabel m_unSelectedNameLabel;
    public GameObject m_roleInfoContainer;
    public UILabel m_roleNameLabel;
    public UILabel m_roleLevelLabel;
    public UISprite m_dianFengIcon;
    public GameObject m_faceContainer;
	public UISprite m_faceIconSprite;
    public UILabel m_openTimeLabel;
    public UISprite m_flag;
    public GameObject m_TuijianSprite;
    public GameObject m_NewSignSprite;
	
	private string m_serverIpAddress = "127.0.0.1:9080";
	private string m_serverName;
	private int m_index;
	private bool m_Selected = false;
    public bool IsOwnedAccountPage { get; set; }
    public LoginUI.OwnedAccountData m_ownedAccountData = null;
	
	public Tab_ServerList m_ServerList = null;
	
	public override void Awake ()
	{
        SetAttributes();
    }
    void SetAttributes()
    {
        AttributeList attrList = GetAttrList();
        m_selectedBg = attrList.m_lstGameObj[0];
        m_unSelectedBg = attrList.m_lstGameObj[1];
        m_selectedNameLabel = attrList.m_lstGameObj[2].GetComponent<UILabel>();
        m_unSelectedNameLabel = attrList.m_lstGameObj[3].GetComponent<UILabel>();
        m_roleInfoContainer = attrList.m_lstGameObj[4];
        m_roleNameLabel = attrList.m_lstGameObj[5].GetComponent<UILabel>();
        m_roleLevelLabel = attrList.m_lstGameObj[6].GetComponent<UILabel>();
        m_dianFengIcon = attrList.m_lstGameObj[7].GetComponent<UISprite>();
        m_faceContainer = attrList.m_lstGameObj[8];
        m_faceIconSprite = attrList.m_lstGameObj[9].GetComponent<UISprite>();
        m_openTimeLabel = attrList.m_lstGameObj[10].GetComponent<UILabel>();
        m_flag = attrList.m_lstGameObj[11].GetComponent<UISprite>();
        m_TuijianSprite = attrList.m_lstGameObj[12];
        m_NewSignSprite = attrList.m_lstGameObj[13];
		
		UIEventTrigger eventTrigger	=	rootObj.GetComponent<UIEventTrigger> ();
		// Both lists are cleared before adding, so running SetAttributes again leaves one handler
		// of each instead of stacking them.
		eventTrigger.onPress.Clear ();
        eventTrigger.onRelease.Clear();
		eventTrigger.onPress.Add(new EventDelegate (OnServerItemPropertyPress));
		eventTrigger.onRelease.Add(new EventDelegate (OnServerItemPropertyRelease));
    }

    public string ServerName
    {
        get
        {
            return m_serverName;
        }
        set
        {
            m_serverName = value;
            // Both labels carry the name so it shows in either background state.
            m_selectedNameLabel.text = value;
            m_unSelectedNameLabel.text = value;
        }
    }

    public void SetServerNameOffset(int nYOffset)
    {
        // Offsets add to the current position, so two calls with 5 move both labels 10 units.
        m_selectedNameLabel.gameObject.transform.localPosition += new Vector3(0, nYOffset);
        m_unSelectedNameLabel.gameObject.transform.localPosition += new Vector3(0, nYOffset);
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
	
	public int IndexNumber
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
	
	public bool Selected
	{
		get
		{
			return m_Selected;
		}
		set
		{
			// m_Selected is stored alongside the visuals, and after a set exactly one of the two
			// backgrounds is active.
			m_Selected	=	value;
			m_selectedBg.SetActive( value );
			m_unSelectedBg.SetActive( !value );
		}
	}
    public int count = 100;

	public void OnServerItemPropertyPress()
	{
		Selected	=	true;
	}
	
	public void OnServerItemPropertyRelease()
	{
		Selected	=	false;
	}
	
	public void SetOpenTime( string openTime )
	{
        // The label text is the open time followed by a client dictionary string, and the flag
        // sprite is switched to "4_status".
        m_openTimeLabel.text = openTime + StrDictionary.GetClientDictionaryString("#{1667013}");
        m_openTimeLabel.gameObject.SetActive(true);
        m_flag.spriteName = "4_status";
	}
}
