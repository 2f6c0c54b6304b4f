/*
 * A tab button for one fitting type. It toggles between its highlighted and normal child objects
 * and shows a red dot when avatar data reports something new for its type. Awake finds the
 * children and registers for onAvatarRedPointChange, and Dispose unregisters; Init sets the type
 * and refreshes the dot.
 */
using UnityEngine;
using Shark;

public class FittingTypeItem : ComponentBase
{
    GameObject m_Select;
    GameObject m_unSelect;
    GameObject m_RedPoint;
    EFittingType m_eFittingType;

    public EFittingType FittingType
    {
        get { return m_eFittingType; }
    }

    public override void Awake()
    {
        m_Select = rootTransform.Find("HeightLight").gameObject;
        m_unSelect = rootTransform.Find("Normal").gameObject;
        m_RedPoint = rootTransform.Find("RedPoint").gameObject;
		// This refresh runs before Init sets a type, so the first check uses the enum's default
		// value.
		OnEnable();
    }

    public override void Dispose()
    {
		OnDisable();
        m_Select = null;
        m_unSelect = null;
        m_RedPoint = null;
    }

    public void Init(EFittingType eType)
    {
        m_eFittingType = eType;
        UpdateRedPint();
    }

	public void OnEnable()
	{
		UpdateRedPint();
		CEventManager.Instance.RegisterEvent (EEventType.onAvatarRedPointChange, UpdateRedPint);
	}

	public void OnDisable()
	{
		CEventManager.Instance.UnRegisterEvent (EEventType.onAvatarRedPointChange, UpdateRedPint);
	}
	
    public void SetItemSelect(bool bSelect)
    {
        m_Select.SetActive(bSelect);
        m_unSelect.SetActive(!bSelect);
    }

	private void UpdateRedPint()
	{
		m_RedPoint.SetActive (GameManager.gameManager.PlayerDataPool.AvatarData.CanShowGetNewAvatarRedPoint ((int)m_eFittingType));
	}
}
