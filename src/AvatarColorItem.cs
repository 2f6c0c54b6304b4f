/*
 * Drives one colour swatch cell: a tinted sprite, a selection marker, a label and an optional lock
 * icon, all found by child name. Colours are set and read either as Color or as packed ints
 * through FittingTool.
 */
using UnityEngine;

public class AvatarColorItem : ComponentBase
{
	private UISprite m_ColorItem;
	private UISprite m_Select;
	private UILabel m_Label;
	private GameObject m_Lock;

    private int m_Id = -1;
    public int Id
    {
        get { return m_Id; }
        set { m_Id = value; }
    }
	
	public override void Awake()
	{
		InitAttr();
	}

	public override void Dispose()
	{
		m_ColorItem = null;
		m_Select = null;
		m_Label = null;
        m_Lock = null;
	}

	void InitAttr()
	{
		// The Sprite, Select and Label children must exist because their components are fetched
		// unchecked; Lock is optional, and SetLock does nothing when it is absent.
		m_ColorItem = rootTransform.Find("Sprite").GetComponent<UISprite>();
		m_Select = rootTransform.Find("Select").GetComponent<UISprite>();
		m_Label = rootTransform.Find("Label").GetComponent<UILabel>();

        Transform tsLock = rootTransform.Find("Lock");
        if (tsLock != null)
        {
            m_Lock = tsLock.gameObject;
        }
	}

	public void SetColor(int nColor)
	{
		m_ColorItem.color = FittingTool.ConvetIntToColor(nColor);
	}

	public void HideLabel()
	{
		if (m_Label && m_Label.gameObject.activeSelf)
			m_Label.gameObject.SetActive(false);
	}

	public void SetLock(bool bLock)
	{
		if (m_Lock)
		{
			m_Lock.SetActive(bLock);
		}
	}

    public void SetColor(Color vColor)
    {
        m_ColorItem.color = vColor;
    }

    public int GetColor()
    {
        return FittingTool.ConvertColorToInt(m_ColorItem.color);
    }

	/// <summary>
	/// An empty cell shows its label and has a white tint.
	/// </summary>
	public void SetEmpty()
	{
		if (m_Label)
			m_Label.gameObject.SetActive(true);
		m_ColorItem.color = Color.white;
	}

	public void SetSelect(bool bSelect)
	{
		if(m_Select)
			m_Select.gameObject.SetActive(bSelect);
	}

}
