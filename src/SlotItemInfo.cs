/*
 * A component for one inlay slot. On Awake it binds its widgets from AttributeList slots chosen by
 * position. The TableItemType setter shows one container for each state: inlaid, empty or locked.
 * SetDiamondInfo fills the icon, the name and one property row per diamond attribute, and
 * SyncBreathing restarts the fade tweens on the visible parts.
 */
using Shark;
using UnityEngine;
using System.Text;

using Games.GlobeDefine;
using Games.Item;

public class SlotItemInfo : ComponentBase
{

	/// <summary>
	/// Each value maps to exactly one container that the TableItemType setter activates.
	/// </summary>
	public enum eTableItemType
	{
		DIAMOND_INLAYED = 0,
		CAN_INLAY = 1,
		LOCK	= 2,
	}

	//-------------
	//component data
	public GameObject m_inlayedContainer;
	public GameObject m_lockContainer;
	public GameObject m_emptyContainer;
	public UILabel m_nameLabel;
	public UIItemCtrl m_itemCtrl;
	public UIGrid m_propertyGrid;
	public UILabel m_lockTipsLabel;
	public UILabel m_emptyTipsLabel;
	public GameObject m_selectedFrame;
	public GameObject m_redPoint;

	public eDiamondSetType DiamondSetType { get; set;}
	public int SlotIndex { get; set;}
	
	private eTableItemType m_tableItemType;
	public CItem m_equipInfo;
	
	public override void Awake()
	{
		SetAttributes();
	}
	
	void SetAttributes()
	{
        AttributeList tAttributeList = rootObj.GetComponent<AttributeList>();
		m_inlayedContainer = tAttributeList.m_lstGameObj[0];
		m_lockContainer = tAttributeList.m_lstGameObj[1];
		m_emptyContainer = tAttributeList.m_lstGameObj[2];
		m_nameLabel = tAttributeList.m_lstGameObj[3].GetComponent<UILabel>();
		m_itemCtrl = this.CheckAndAddComp<UIItemCtrl>(tAttributeList.m_lstGameObj[4]) as UIItemCtrl;
		m_propertyGrid = tAttributeList.m_lstGameObj[5].GetComponent<UIGrid>();
		m_lockTipsLabel = tAttributeList.m_lstGameObj[6].GetComponent<UILabel>();
		m_emptyTipsLabel = tAttributeList.m_lstGameObj[7].GetComponent<UILabel>();
		m_selectedFrame = tAttributeList.m_lstGameObj[8];
		m_redPoint = tAttributeList.m_lstGameObj[9];
		m_itemCtrl.SetQualityEffect(tAttributeList.m_lstGameObj[10]);
    }

	public bool Selected
	{
		get {return m_selectedFrame.activeSelf;}
		set{m_selectedFrame.SetActive(value);}
	}

	public eTableItemType TableItemType
	{
		get {return m_tableItemType;}
		set 
		{ 
			// The value is stored first. A value outside the three cases is kept, but it leaves
			// the containers as they were.
			m_tableItemType = value;
			switch(m_tableItemType)
			{
			case eTableItemType.CAN_INLAY:
				m_emptyContainer.SetActive(true);
				m_inlayedContainer.SetActive(false);
				m_lockContainer.SetActive(false);
				break;
			case eTableItemType.DIAMOND_INLAYED:
				m_emptyContainer.SetActive(false);
				m_inlayedContainer.SetActive(true);
				m_lockContainer.SetActive(false);
				break;
			case eTableItemType.LOCK:
				m_emptyContainer.SetActive(false);
				m_inlayedContainer.SetActive(false);
				m_lockContainer.SetActive(true);
				break;
			default:
				break;
			}
		}
	}

	/// <summary>
	/// The icon is driven by a temporary CItem that carries only the ItemId. Attribute i fills
	/// child i of m_propertyGrid, so the grid needs at least as many children as AttributeValueList
	/// has entries. An attribute id of -1 hides that row instead.
	/// </summary>
	public void SetDiamondInfo(int nDiamondId)
	{//设置镶嵌属性
		Tab_CommonItem tabCommItem = DataInstance<Tab_CommonItem>.Instance.GetDataById(nDiamondId);
		Tab_DiamondBase tabDiamondBase = DataInstance<Tab_DiamondBase>.Instance.GetDataById(nDiamondId);

		StringBuilder sb = new StringBuilder();

		if(tabCommItem != null)
		{
			var _temp = new Games.Item.CItem();
			_temp.ItemId = tabCommItem.Id;
			m_itemCtrl.ChangeItem(_temp);
			m_itemCtrl.SetShowGetWay(false);

			m_nameLabel.text = tabCommItem.Name;

			//属性设置
			for(int i = 0; i < tabDiamondBase.AttributeValueList.Count; ++i)
			{
				if(tabDiamondBase.AttributeIDList[i] != -1)
				{
					GameManager.gameManager.PlayerDataPool.InlayData.InitOnePropertyLine(this.m_propertyGrid.transform.GetChild(i), tabDiamondBase.AttributeIDList[i], tabDiamondBase.AttributeValueList[i], false);
				}
				else
				{
					this.m_propertyGrid.transform.GetChild(i).gameObject.SetActive(false);
				}
			}
		}

	}

	public void ShowHint(bool bIsShow)
	{
		this.m_redPoint.SetActive(bIsShow);
	}

	/// <summary>
	/// Each visible tween restarts from its beginning on every call. Slots that call this together
	/// therefore pulse at the same phase.
	/// </summary>
	public void SyncBreathing()
	{
		if(m_selectedFrame.activeSelf)
		{
			TweenAlpha alpha = m_selectedFrame.GetComponent<TweenAlpha>();
			alpha.ResetToBeginning();
			alpha.PlayForward();
		}
		if(m_emptyContainer.activeSelf)
		{
			TweenAlpha alpha = m_emptyContainer.transform.Find("Sprite").GetComponent<TweenAlpha>();
			alpha.ResetToBeginning();
			alpha.PlayForward();
		}
	}
}
