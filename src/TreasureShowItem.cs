/*
 * Fills one reveal slot with an item's icon, count, name and optional effect. Items of class 16
 * get a rune border and no quality effect. TreasureShowPanel creates one of these for each
 * revealed item and calls Init on it.
 */
using Games.Item;
using UnityEngine;
using Shark;

public class TreasureShowItem : ComponentBase
{
	public UIItemCtrl m_ItemCtrl;
	public UILabel m_ItemNum;
	public UILabel m_ItemName;
	public GameObject m_PlayEffect;
	public GameObject m_StarList;
	public UILabel m_TreasureMoney;
	public UILabel m_RuneMoney;

	public override void Dispose()
	{
		m_ItemCtrl = null;
		m_ItemNum = null;
		m_ItemName = null;
		m_PlayEffect = null;
		m_StarList = null;
		m_TreasureMoney = null;
		m_RuneMoney = null;
	}

	public override void Awake()
	{
		AttributeList vAttr = GetAttrList();
		m_ItemCtrl = CheckAndAddComp<UIItemCtrl>(vAttr.m_lstGameObj[0]);
		m_ItemNum = vAttr.m_lstGameObj[1].GetComponent<UILabel>();
		m_ItemName = vAttr.m_lstGameObj[2].GetComponent<UILabel>();
		m_PlayEffect = vAttr.m_lstGameObj[3];
		m_StarList = vAttr.m_lstGameObj[4];
	}

	public void Init(CItem vItem, int starNum)
	{
		vItem.ItemShowGetPath = false;
		m_ItemCtrl.ChangeItem(vItem);
		m_ItemCtrl.m_ShowGetPath = false;
		if (vItem.GetCommonItemTab.ClassID == 16)
		{
			m_ItemCtrl.rootTransform.Find("QualityIcon").GetComponent<UISprite>().spriteName = "rune_border";
		}

		// The count label appears only for stacks above one.
		if (vItem.ItemCount > 1)
		{
			m_ItemNum.gameObject.SetActive(true);
			m_ItemNum.text = vItem.ItemCount.ToString();
		}
		Tab_CommonItem vItemTab = DataInstance<Tab_CommonItem>.Instance.GetDataById(vItem.ItemId);
		// Without a common item row Init stops here, so the effect and the hiding of QualityEffect
		// below are both skipped.
		if (null == vItemTab)
		{
			return;
		}
		m_ItemName.text = vItemTab.Name;

		// The effect plays only for star values 1 and 2.
		if (starNum == 2 || starNum == 1)
		{
			PlayEffect();
		}

		if (vItem.GetCommonItemTab.ClassID == 16)
		{
			m_ItemCtrl.rootTransform.Find("QualityEffect").gameObject.SetActive(false);
		}
	}

	public void PlayEffect()
	{
		EffectManager.Instance.CreateEffect("UIEffect/UI_xunbao_02", m_PlayEffect, 0, "BG_FirstEffect", -1);
	}
}
