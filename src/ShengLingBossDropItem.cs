/*
 * Shows one drop slot of the boss-challenge screen. An item id fills a UIItemCtrl slot with the
 * get-path display turned off, while -1 empties the slot and shows the lock object instead.
 * InitItem builds the controls itself if Awake has not run yet.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShengLingBossDropItem : ComponentBase
{
	UIItemCtrl m_ItemCtrl = null;
	GameObject m_LockObj = null;
	
	void InitInspector()
	{
		List<GameObject> objList = GetAttrList().m_lstGameObj;

		m_ItemCtrl = CheckAndAddComp<UIItemCtrl>(objList[0]);
		m_ItemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_ItemCtrl.BtnOnClick));
		
		m_LockObj = objList[1];
		
		m_ItemCtrl.SetQualityEffect(objList[2]);
	}

	//初始化,通用函数
	public override void Awake()
	{
		InitInspector();
	}

	//初始化
	public void InitItem(int nItemId)
	{
		if(m_ItemCtrl == null)
			InitInspector();
		
		if(nItemId == -1)
		{
			m_ItemCtrl.ChangeItem(null);
			
			m_LockObj.SetActive(true);
		}
		else
		{
			m_LockObj.SetActive(false);
			
			Games.Item.CItem newItem = new Games.Item.CItem();
			newItem.ItemId = nItemId;
			newItem.ItemShowGetPath = false;
			
			m_ItemCtrl.ChangeItem(newItem);
			m_ItemCtrl.m_ShowGetPath = false;
			m_ItemCtrl.SetShowGetWay(false);
		}
	}
}
