/*
 * Fills a tooltip block listing the base attributes of one star-soul level. Up to three attribute
 * rows are shown from that level's AttrIdList and AttrValueList, and each shown row adds to a
 * running panel height and a combat-power total. The divider line is then placed below the last
 * row. InitXingHunAttr resets both totals before calling SetAttr, so calling SetAttr alone adds
 * onto the earlier totals.
 */
using System.Collections.Generic;
using Shark;
using UnityEngine;

public class NewStarSoulBaseAttrTip : ComponentBase
{
	private List<GameObject> m_AttrList;

	private GameObject m_Line;

	public int BaseAttrHeight { get; set; }

	public float BaseCombatPower { get; set; }

	private void InitInspector()
	{
		// When the AttributeList is missing, only an error is logged and the fields stay null,
		// although the other methods rely on them being set.
		AttributeList attributeList = this.rootTransform.GetComponent<AttributeList>();
		if (attributeList == null)
		{
			Debug.LogError(this.rootObj.name + "缺失 AttributeList");
			return;
		}
		this.m_AttrList = new List<GameObject>();
		this.m_AttrList.Add(attributeList.m_lstGameObj[0]);
		this.m_AttrList.Add(attributeList.m_lstGameObj[1]);
		this.m_AttrList.Add(attributeList.m_lstGameObj[2]);
		this.m_Line = attributeList.m_lstGameObj[3];
	}

	public override void Awake()
	{
		this.InitInspector();
	}

	public override void Dispose()
	{
		this.m_AttrList = null;
		this.m_Line = null;
	}

	public void InitXingHunAttr(Tab_XingHunUnitBase vData, Tab_XingHunLevelUp vLevelData)
	{
		this.BaseCombatPower = 0f;
		// Height starts at 40 and grows by 25 per shown row, so three rows put the line at y =
		// -115.
		this.BaseAttrHeight = 40;
		this.SetAttr(vData, vLevelData);
		this.m_Line.transform.localPosition = new Vector3(0f, -this.BaseAttrHeight, 0f);
	}

	public void SetAttr(Tab_XingHunUnitBase vData, Tab_XingHunLevelUp vLevelData)
	{
		GameManager.gameManager.PlayerDataPool.XingHunData.GetXingHunAllAttr(vData, vLevelData);
		int levelId = vLevelData.ID;
		// Rows come from the level table entry fetched again by vLevelData.ID, and AttrValueList
		// must be at least as long as AttrIdList.
		Tab_XingHunLevelUp levelUp = DataInstance<Tab_XingHunLevelUp>.Instance.GetDataById(levelId);
		for (int i = 0; i < this.m_AttrList.Count; i++)
		{
			GameObject attrObj = this.m_AttrList[i];
			// Row slots beyond the level's attribute count are hidden, and attribute IDs past the
			// third have no slot.
			if (i < levelUp.AttrIdList.Count)
			{
				attrObj.SetActive(true);
				this.BaseAttrHeight += 25;
				int attrId = levelUp.AttrIdList[i];
				int attrValue = levelUp.AttrValueList[i];
				UILabel nameLabel = attrObj.transform.Find("AttrName").GetComponent<UILabel>();
				UILabel valueLabel = attrObj.transform.Find("AttrValue").GetComponent<UILabel>();
				// The attribute ID serves as a client dictionary key and as the EPropertyType used
				// for value formatting and the combat-power sum.
				nameLabel.text = StrDictionary.GetClientDictionaryString("#{" + attrId + "}", new object[0]) + ":";
				valueLabel.text = "[10FF00FF]+" + UIManager.GetAttrValueTxt(attrValue, (EPropertyType)attrId, 0);
				this.BaseCombatPower += MyUtility.CalcCombatPowerByAdd(attrValue, attrId);
			}
			else
			{
				attrObj.SetActive(false);
			}
		}
	}

	public void CloseLine()
	{
		this.m_Line.SetActive(false);
	}
}
