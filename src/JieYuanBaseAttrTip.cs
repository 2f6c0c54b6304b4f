/*
 * Fills a tooltip section with up to ten attribute rows for a JieYuan item and reports the
 * section's height and its base attributes' combat power. Awake takes the first ten attribute-list
 * objects as rows and the eleventh as a divider line, so that list needs at least eleven entries.
 * InitJieYuanBaseAttr resets BaseCombatPower to 0 and BaseAttrHeight to 40. SetBaseAttr then adds
 * 25 per shown row, and the line moves to minus the final height.
 */
using System.Collections.Generic;
using System.Linq;
using Shark;
using UnityEngine;

public class JieYuanBaseAttrTip : ComponentBase
{
	private List<GameObject> m_AttrList;

	private GameObject m_Line;

	public int BaseAttrHeight
	{
		get;
		set;
	}

	public float BaseCombatPower
	{
		get;
		set;
	}

	public override void Awake()
	{
		InitAttr();
		InitInspector();
	}

	private void InitAttr()
	{
		m_AttrList = new List<GameObject>();
	}

	private void InitInspector()
	{
		List<GameObject> lstGameObj = GetAttrList().m_lstGameObj;
		for (int i = 0; i < 10; i++)
		{
			m_AttrList.Add(lstGameObj[i]);
		}
		m_Line = lstGameObj[10];
	}

	public void InitJieYuanBaseAttr(Tab_JieYuanBase vData, GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit vEquip, bool bIsCompare = false)
	{
		BaseCombatPower = 0f;
		BaseAttrHeight = 40;
		SetBaseAttr(vData, vEquip, bIsCompare);
		m_Line.transform.localPosition = new Vector3(0f, -BaseAttrHeight);
	}

	public void SetBaseAttr(Tab_JieYuanBase vData, GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit vEquip, bool bIsCompare)
	{
		int strengthenLevel = 0;
		if (vEquip != null)
		{
			strengthenLevel = GameManager.gameManager.PlayerDataPool.JieYuanData.GetJieYuanStrengthenLevel(vData.Component);
		}
		if (bIsCompare)
		{
			strengthenLevel = 0;
		}
		// The key is Component * 1000 + strengthenLevel, so component 7 at level 3 reads row 7003.
		// The level is 0 when vEquip is null or bIsCompare is set. If no row is found, the rows
		// keep their previous state and the height stays 40.
		Tab_JieYuanLevelUp dataById = DataInstance<Tab_JieYuanLevelUp>.Instance.GetDataById(vData.Component * 1000 + strengthenLevel);
		if (dataById != null)
		{
			List<int> attrIds = new List<int>();
			List<int> attrValues = new List<int>();
			int baseAttrCount = 0;
			// An ID of -1 marks an empty slot. Base attributes come first and baseAttrCount counts them, so
			// index k < baseAttrCount tells base rows apart from special ones.
			for (int i = 0; i < vData.BaseAttrIdList.Count; i++)
			{
				if (vData.BaseAttrIdList[i] != -1)
				{
					attrIds.Add(vData.BaseAttrIdList[i]);
					attrValues.Add(vData.BaseAttrValueList[i]);
					baseAttrCount++;
				}
			}
			for (int j = 0; j < vData.SpecialAttrIdList.Count; j++)
			{
				if (vData.SpecialAttrIdList[j] != -1)
				{
					attrIds.Add(vData.SpecialAttrIdList[j]);
					attrValues.Add(vData.SpecialAttrValueList[j]);
				}
			}
			// Rows past the attribute count are hidden, and attributes past the tenth get no row.
			// Example: three base and one special attribute show four rows, giving height 40 + 4 ×
			// 25 = 140, and only the three base ones add combat power.
			for (int k = 0; k < m_AttrList.Count; k++)
			{
				GameObject attrObj = m_AttrList[k];
				attrObj.SetActive(true);
				if (k < attrIds.Count)
				{
					BaseAttrHeight += 25;
					UILabel attrNameLabel = attrObj.transform.Find("AttrName").GetComponent<UILabel>();
					UILabel addValueLabel = attrObj.transform.Find("AddValue").GetComponent<UILabel>();
					int attrId = attrIds[k];
					int myValue = attrValues[k];
					if (k < baseAttrCount)
					{
						int levelUpAttrId = dataById.AttrIdList[k];
						int levelUpAttrValue = dataById.AttrValueList[k];
						attrNameLabel.text = StrDictionary.GetClientDictionaryString("#{" + attrId + "}") + "[10FF00FF]+" + UIManager.GetAttrValueTxt(myValue, (EPropertyType)attrId);
						BaseCombatPower += MyUtility.CalcCombatPowerByAdd(myValue, attrId);
						addValueLabel.text = string.Empty;
						// The bonus text is added only when the level-up row's attribute at the
						// same index k matches this one and the level is above 0.
						if (attrId == levelUpAttrId && strengthenLevel > 0)
						{
							addValueLabel.text = StrDictionary.GetSimpleString(1662179) + UIManager.GetAttrValueTxt(levelUpAttrValue, (EPropertyType)levelUpAttrId) + ")";
						}
					}
					else
					{
						attrNameLabel.text = StrDictionary.GetClientDictionaryString("#{" + attrId + "}") + "[10FF00FF]+" + UIManager.GetAttrValueTxt(myValue, (EPropertyType)attrId);
						addValueLabel.text = string.Empty;
					}
				}
				else
				{
					attrObj.SetActive(false);
				}
			}
		}
	}
}
