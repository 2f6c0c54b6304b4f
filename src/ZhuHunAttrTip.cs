/*
 * Fills a two-row ZhuHun attribute block for an equipment item and reports its height for the
 * enclosing tip layout. InitZhuHunAttr resets the counters and calls SetAttr, which picks the rows
 * to show from the item's ShenBing and BaoShi levels. Each filled row adds 25 to BaseAttrHeight,
 * and the separator line is then placed under the rows.
 */
using System.Collections.Generic;
using Games.Item;
using Shark;
using UnityEngine;

public class ZhuHunAttrTip : ComponentBase
{
	private List<GameObject> m_AttrList;

	private GameObject m_Line;

	public int BaseAttrHeight { get; set; }

	public float BaseCombatPower { get; set; }

	public float AddCombatPower { get; set; }

	private void InitAttr()
	{
		m_AttrList = new List<GameObject>();
	}

	private void InitInspector()
	{
		AttributeList attrList = GetAttrList();
		var m_lstGameObj = attrList.m_lstGameObj;
		_ = attrList.m_lstSprite;
		_ = attrList.m_lstLabel;
		_ = attrList.m_lstUIButton;
		m_AttrList.Add(m_lstGameObj[0]);
		m_AttrList.Add(m_lstGameObj[1]);
		m_Line = m_lstGameObj[2];
	}

	public override void Awake()
	{
		// InitAttr must run first, because InitInspector adds to the list it creates.
		InitAttr();
		InitInspector();
	}

	public void InitZhuHunAttr(CItem vEquipItem)
	{
		BaseCombatPower = 0f;
		AddCombatPower = 0f;
		// 40 is the base height. With both levels above zero, two rows add 25 each for a total of
		// 90, and the line moves to -90.
		BaseAttrHeight = 40;
		SetAttr(vEquipItem);
		m_Line.transform.localPosition = new Vector3(0f, -BaseAttrHeight, 0f);
	}

	private void SetAttr(CItem vEquipItem)
	{
		// With neither level above zero, no row text is set and both rows stay active. With only
		// BaoShi, row 0 shows the index-1 attribute and row 1 is hidden.
		if (vEquipItem.ShenBingLevel > 0 && vEquipItem.BaoShiLevel > 0)
		{
			for (int i = 0; i < m_AttrList.Count; i++)
			{
				UILabel componentInChildren = m_AttrList[i].transform.GetChild(0).GetComponent<UILabel>();
				SetValue(componentInChildren, vEquipItem, i);
			}
		}
		else if (vEquipItem.ShenBingLevel > 0)
		{
			UILabel componentInChildren2 = m_AttrList[0].transform.GetChild(0).GetComponent<UILabel>();
			SetValue(componentInChildren2, vEquipItem, 0);
			m_AttrList[1].SetActive(false);
		}
		else if (vEquipItem.BaoShiLevel > 0)
		{
			UILabel componentInChildren3 = m_AttrList[0].transform.GetChild(0).GetComponent<UILabel>();
			SetValue(componentInChildren3, vEquipItem, 1);
			m_AttrList[1].SetActive(false);
		}
	}

	public void SetValue(UILabel vLabel, CItem vEquipItem, int nIndex)
	{
		// The height grows even when the type falls to the default case and no text is written.
		BaseAttrHeight += 25;
		int nKey = -1;
		Tab_EquipZhuHun tab_EquipZhuHun = null;
		int zhuHunType = ItemTool.GetZhuHunType(vEquipItem, nIndex);
		switch (zhuHunType)
		{
		case 1:
			// Rows are keyed type * 1000 + level, using ShenBingLevel for types 1 and 2 and
			// BaoShiLevel for types 3 and 4. AttrValue is divided by 100 and shown with one
			// decimal, so 1250 displays as 12.5%.
			nKey = zhuHunType * 1000 + vEquipItem.ShenBingLevel;
			tab_EquipZhuHun = DataInstance<Tab_EquipZhuHun>.Instance.GetDataById(nKey);
			vLabel.text = StrDictionary.GetSimpleString(1662212) + (tab_EquipZhuHun.AttrValue / 100f).ToString("f1") + "%";
			break;
		case 2:
			nKey = zhuHunType * 1000 + vEquipItem.ShenBingLevel;
			tab_EquipZhuHun = DataInstance<Tab_EquipZhuHun>.Instance.GetDataById(nKey);
			vLabel.text = StrDictionary.GetSimpleString(1662213) + (tab_EquipZhuHun.AttrValue / 100f).ToString("f1") + "%";
			break;
		case 3:
			nKey = zhuHunType * 1000 + vEquipItem.BaoShiLevel;
			tab_EquipZhuHun = DataInstance<Tab_EquipZhuHun>.Instance.GetDataById(nKey);
			vLabel.text = StrDictionary.GetSimpleString(1662214) + (tab_EquipZhuHun.AttrValue / 100f).ToString("f1") + "%";
			break;
		case 4:
			nKey = zhuHunType * 1000 + vEquipItem.BaoShiLevel;
			tab_EquipZhuHun = DataInstance<Tab_EquipZhuHun>.Instance.GetDataById(nKey);
			vLabel.text = StrDictionary.GetSimpleString(1662215) + (tab_EquipZhuHun.AttrValue / 100f).ToString("f1") + "%";
			break;
		default:
			return;
		}
	}

	public void CloseLine()
	{
		m_Line.SetActive(false);
	}
}
