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

	/// <summary>
	/// Expects at least 11 objects: ten attribute rows, then the divider line at index 10.
	/// </summary>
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
		// The height starts at 40 and grows by 25 for each row shown, e.g. three attributes give
		// 115, which sets where the divider line goes.
		BaseAttrHeight = 40;
		SetBaseAttr(vData, vEquip, bIsCompare);
		m_Line.transform.localPosition = new Vector3(0f, -BaseAttrHeight);
	}

	public void SetBaseAttr(Tab_JieYuanBase vData, GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit vEquip, bool bIsCompare)
	{
		int num = 0;
		if (vEquip != null)
		{
			// The strengthen level is read only for an equipped item. In compare mode it is forced
			// to 0, so no bonus text shows.
			num = GameManager.gameManager.PlayerDataPool.JieYuanData.GetJieYuanStrengthenLevel(vData.Component);
		}
		if (bIsCompare)
		{
			num = 0;
		}
		// The level-up row ID is Component * 1000 + level, e.g. component 3 at level 5 gives 3005.
		// With no row, nothing is redrawn.
		Tab_JieYuanLevelUp dataById = DataInstance<Tab_JieYuanLevelUp>.Instance.GetDataById(vData.Component * 1000 + num);
		if (!(dataById == null))
		{
			List<int> list = new List<int>();
			List<int> list2 = new List<int>();
			int num2 = 0;
			// An ID of -1 marks an empty slot. Base attributes come first and num2 counts them, so
			// index k < num2 tells base rows apart from special ones.
			for (int i = 0; i < vData.BaseAttrIdList.Count; i++)
			{
				if (vData.BaseAttrIdList[i] != -1)
				{
					list.Add(vData.BaseAttrIdList[i]);
					list2.Add(vData.BaseAttrValueList[i]);
					num2++;
				}
			}
			for (int j = 0; j < vData.SpecialAttrIdList.Count; j++)
			{
				if (vData.SpecialAttrIdList[j] != -1)
				{
					list.Add(vData.SpecialAttrIdList[j]);
					list2.Add(vData.SpecialAttrValueList[j]);
				}
			}
			for (int k = 0; k < m_AttrList.Count; k++)
			{
				GameObject gameObject = m_AttrList[k];
				gameObject.SetActive(true);
				if (k < list.Count)
				{
					BaseAttrHeight += 25;
					UILabel component = gameObject.transform.Find("AttrName").GetComponent<UILabel>();
					UILabel component2 = gameObject.transform.Find("AddValue").GetComponent<UILabel>();
					int num3 = list[k];
					int myValue = list2[k];
					// Only base attributes add to BaseCombatPower and may show a strengthen bonus,
					// and only when the level-up row has the same attribute at that index.
					if (k < num2)
					{
						int num4 = dataById.AttrIdList[k];
						int num5 = dataById.AttrValueList[k];
						component.text = StrDictionary.GetClientDictionaryString("#{" + num3 + "}") + "[10FF00FF]+" + UIManager.GetAttrValueTxt(myValue, (EPropertyType)num3);
						BaseCombatPower += MyUtility.CalcCombatPowerByAdd(myValue, num3);
						component2.text = string.Empty;
						if (num3 == num4 && num > 0)
						{
							component2.text = StrDictionary.GetSimpleString(1662179) + UIManager.GetAttrValueTxt(num5, (EPropertyType)num4) + ")";
						}
					}
					else
					{
						component.text = StrDictionary.GetClientDictionaryString("#{" + num3 + "}") + "[10FF00FF]+" + UIManager.GetAttrValueTxt(myValue, (EPropertyType)num3);
						component2.text = string.Empty;
					}
				}
				else
				{
					gameObject.SetActive(false);
				}
			}
		}
	}
}
