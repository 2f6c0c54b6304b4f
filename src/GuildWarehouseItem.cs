/*
 * Fills one warehouse item slot from the five objects in its attribute list: item control,
 * selection sprite, star holder, wrong-school mark and comparison border. One Init builds a bare
 * CItem from an id and guid. The other takes a full item, lights a star per StartCount and marks
 * items for another school. For items the player's school can use, it sets a border against the
 * equipped piece.
 */
using UnityEngine;
using Games.Item;

public class GuildWarehouseItem : ComponentBase
{
	public UIItemCtrl m_ItemCtrl;
	public GameObject m_SelectSprite;
	public GameObject m_Star;
	public GameObject m_IsMyMenPaiSprite;
	public UISprite m_Comparison;
	
	public CItem vItem ;
	
	private int nItemId;
	private long lItemGuid;
	
	private int nNeedMoney = 1000;
	
	public int nIndex;
	
	/// <summary>
	/// Stores id and guid and shows the item without star or comparison marks.
	/// </summary>
	public void Init(int ItemId, long EquipGuid, int Index)
	{
		nNeedMoney = 1000;

		AttributeList list = GetAttrList();
		
		m_ItemCtrl = CheckAndAddComp<UIItemCtrl>(list.m_lstGameObj[0]);
		m_SelectSprite = list.m_lstGameObj[1];
		m_Star = list.m_lstGameObj[2];
		m_IsMyMenPaiSprite = list.m_lstGameObj[3];
		m_Comparison = list.m_lstGameObj[4].GetComponent<UISprite>();
		
		m_IsMyMenPaiSprite.SetActive(false);
		
		nNeedMoney = 1000;
		
		CItem Item = new CItem();
		
		Item.ItemId = ItemId;
		Item.ItemGuid = EquipGuid;
		
		nItemId = ItemId;
		lItemGuid = EquipGuid;
		
		vItem = Item;
		
		m_ItemCtrl.ChangeItem(Item);
		
		nIndex = Index;
		
		m_Comparison.gameObject.SetActive(false);
	}
	
	public void Init(CItem Item, int Index)
	{
		AttributeList list = GetAttrList();
		
		m_ItemCtrl = CheckAndAddComp<UIItemCtrl>(list.m_lstGameObj[0]);
		m_SelectSprite = list.m_lstGameObj[1];
		m_Star = list.m_lstGameObj[2];
		m_IsMyMenPaiSprite = list.m_lstGameObj[3];
		m_Comparison = list.m_lstGameObj[4].GetComponent<UISprite>();
		
		m_IsMyMenPaiSprite.SetActive(false);
		
		nNeedMoney = 1000;
		
		vItem = Item;
		
		m_ItemCtrl.ChangeItem(Item);
		
		nIndex = Index;

		// Star children are named "1", "2" and so on; stars beyond StartCount keep their current
		// state.
		for (int i = 1; i <= vItem.StartCount; i++)
		{
			m_Star.transform.Find(i.ToString()).gameObject.SetActive(true);
		}
		
		// Schools are compared by tens digit, e.g. requirement 21 and player 23 both give 2; a
		// requirement of -1 never marks the item.
		if(vItem.GetCommonItemTab.MenPaiRequire / 10 != GameManager.gameManager.PlayerDataPool.AttrData.MenPai / 10  && vItem.GetCommonItemTab.MenPaiRequire != -1)
		{
			m_IsMyMenPaiSprite.SetActive(true);
			m_Comparison.gameObject.SetActive(false);
		}
		else
		{
			// An empty slot or higher combat value shows border 8, lower shows border 9, and equal
			// leaves the border as it was.
			if(GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipedItemByComponent(vItem.GetEquipAttrTab.Component) == null)
			{
				m_Comparison.gameObject.SetActive(true);
				UIManager.SetSprite(m_Comparison,"common_border_8");
			}
			else
			{
				if(vItem.GetCombatValue() > GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipedItemByComponent(vItem.GetEquipAttrTab.Component).GetCombatValue())
				{
					m_Comparison.gameObject.SetActive(true);
					UIManager.SetSprite(m_Comparison,"common_border_8");
				}
				if(vItem.GetCombatValue() < GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipedItemByComponent(vItem.GetEquipAttrTab.Component).GetCombatValue())
				{
					m_Comparison.gameObject.SetActive(true);
					UIManager.SetSprite(m_Comparison,"common_border_9");
				}
				
			}
		}
		
	}
}
