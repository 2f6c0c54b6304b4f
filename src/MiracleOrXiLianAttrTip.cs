/*
 * Fills a tooltip block of up to four attribute rows for several equipment sources: fixed
 * attributes, previews of attributes an item can roll, or refining attributes (InitXiLianAttr).
 * Awake must run first, because InitAttr creates the row list that InitInspector then fills. Each
 * Init call clears both combat-power totals, resets the height to 40 and passes every row to
 * SetAttr. SetAttr shows or hides the row and adds 25 per shown row. On the normal path the call
 * then moves the divider line to minus that height, so three shown rows put it at y = -115.
 */
using System.Collections.Generic;
using Games.Item;
using Shark;
using ixlavo.hotfix;
using UnityEngine;

public class MiracleOrXiLianAttrTip : ComponentBase
{
	private UILabel m_TitleLabel;

	private UILabel m_RandomTitle;

	/// <summary>
	/// The four attribute row labels, taken from attribute-list labels 2 to 5; every row loop runs
	/// over this count.
	/// </summary>
	private List<UILabel> m_AttrList;

	/// <summary>
	/// Divider under the shown rows; each Init that finishes sets its y to minus the final height.
	/// </summary>
	private GameObject m_Line;

	/// <summary>
	/// Hex colour strings for qualities 1 to 5, read only by SetXiLianColor.
	/// </summary>
	private string AttrQuality_1;

	private string AttrQuality_2;

	private string AttrQuality_3;

	private string AttrQuality_4;

	private string AttrQuality_5;

	/// <summary>
	/// Height of the fixed-attribute layout: each non-refining Init resets it to 40, and SetAttr
	/// raises it by 25 for every row it shows.
	/// </summary>
	public int MiracleAttrHeight { get; set; }

	/// <summary>
	/// Same measure for the refining layout, reset only by InitXiLianAttr.
	/// </summary>
	public int XiLianAttrHeight { get; set; }

	/// <summary>
	/// Sum of CalcCombatPowerByAdd over the shown attributes of the fixed-attribute inits; the
	/// random previews leave it at 0.
	/// </summary>
	public float BaseCombatPower { get; set; }

	/// <summary>
	/// Refining total filled by InitXiLianAttr; every Init clears both totals first.
	/// </summary>
	public float AddCombatPower { get; set; }

	private void InitAttr()
	{
		// Must run before InitInspector, which adds the row labels to this list.
		m_AttrList = new List<UILabel>();
		AttrQuality_1 = "00C200";
		AttrQuality_2 = "399FF6";
		AttrQuality_3 = "C042DC";
		AttrQuality_4 = "FFBD00";
		AttrQuality_5 = "FF0A0A";
	}

	private void InitInspector()
	{
		AttributeList attrList = GetAttrList();
		List<GameObject> lstGameObj = attrList.m_lstGameObj;
		List<UILabel> lstLabel = attrList.m_lstLabel;
		m_TitleLabel = lstLabel[0];
		m_RandomTitle = lstLabel[1];
		// Labels 0 and 1 are the two titles, so the rows start at index 2 and the attribute list
		// needs at least six labels.
		for (int i = 0; i < 4; i++)
		{
			m_AttrList.Add(lstLabel[2 + i]);
		}
		m_Line = lstGameObj[0];
	}

	public override void Awake()
	{
		InitAttr();
		InitInspector();
	}

	/// <summary>
	/// Most callers pack an attribute as value * 100 + id and hand that whole number to SetAttr as
	/// its value. Here 123405 splits into id 5 and value 1234 for the combat power. Rows below
	/// StarCount turn purple and the rest blue.
	/// </summary>
	public void InitMiracleAttr(GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem vEquipItem)
	{
		AddCombatPower = 0f;
		BaseCombatPower = 0f;
		m_TitleLabel.text = StrDictionary.GetSimpleString(1662199);
		MiracleAttrHeight = 40;
		Tab_ShenShouEquipBase dataById = DataInstance<Tab_ShenShouEquipBase>.Instance.GetDataById(vEquipItem.Id);
		// Returning here skips the rows and the line move, so both keep what an earlier call left.
		if (dataById == null)
		{
			return;
		}
		for (int i = 0; i < m_AttrList.Count; i++)
		{
			if (i < vEquipItem.AttrAndValue.Count)
			{
				SetAttr(m_AttrList[i], vEquipItem.AttrAndValue[i] % 100, vEquipItem.AttrAndValue[i], true);
				if (i < vEquipItem.StarCount)
				{
					m_AttrList[i].color = Utils.GetColorByString("c042dc");
				}
				else
				{
					m_AttrList[i].color = Utils.GetColorByString("399ff6");
				}
				BaseCombatPower += MyUtility.CalcCombatPowerByAdd(vEquipItem.AttrAndValue[i] / 100, vEquipItem.AttrAndValue[i] % 100);
			}
			else
			{
				SetAttr(m_AttrList[i], -1, -1, true);
			}
		}
		m_Line.transform.localPosition = new Vector3(0f, -MiracleAttrHeight);
	}

	public void InitShenQiAttr(int nShenQiId, int nShenQiLvl)
	{
		AddCombatPower = 0f;
		BaseCombatPower = 0f;
		m_TitleLabel.text = StrDictionary.GetSimpleString(1662200);
		MiracleAttrHeight = 40;
		// The table key is the artifact id times 1000 plus its level, so artifact 12 at level 7
		// reads row 12007.
		int id = nShenQiId * 1000 + nShenQiLvl;
		Tab_ArtifactBaseLevelUp dataById = DataInstance<Tab_ArtifactBaseLevelUp>.Instance.GetDataById(id);
		if (dataById != null)
		{
			// Only entries 3 and 4 of the table lists are shown, in rows 0 and 1; rows 2 and 3 are
			// always hidden.
			for (int i = 0; i < m_AttrList.Count; i++)
			{
				if (i == 0)
				{
					if (dataById.AttrIdList[3] >= 0)
					{
						// Id and value are packed into value * 100 + id so SetAttr gets the same
						// form as the item-based callers.
						SetAttr(m_AttrList[i], dataById.AttrIdList[3], dataById.AttrValueList[3] * 100 + dataById.AttrIdList[3], true);
						m_AttrList[i].color = Utils.GetColorByString("c042dc");
						BaseCombatPower += MyUtility.CalcCombatPowerByAdd(dataById.AttrValueList[3], dataById.AttrIdList[3]);
					}
					else
					{
						SetAttr(m_AttrList[i], -1, -1, true);
					}
				}
				else if (i == 1)
				{
					if (dataById.AttrIdList[4] >= 0)
					{
						SetAttr(m_AttrList[i], dataById.AttrIdList[4], dataById.AttrValueList[4] * 100 + dataById.AttrIdList[4], true);
						m_AttrList[i].color = Utils.GetColorByString("c042dc");
						BaseCombatPower += MyUtility.CalcCombatPowerByAdd(dataById.AttrValueList[4], dataById.AttrIdList[4]);
					}
					else
					{
						SetAttr(m_AttrList[i], -1, -1, true);
					}
				}
				else
				{
					SetAttr(m_AttrList[i], -1, -1, true);
				}
			}
		}
		// Runs even when the table row is missing, leaving the line at -40 with the rows
		// unchanged.
		m_Line.transform.localPosition = new Vector3(0f, -MiracleAttrHeight);
	}

	public void InitMiracleAttr(GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit vEquipItem)
	{
		AddCombatPower = 0f;
		BaseCombatPower = 0f;
		m_TitleLabel.text = StrDictionary.GetSimpleString(1662199);
		MiracleAttrHeight = 40;
		Tab_BenYuanItemBase dataById = DataInstance<Tab_BenYuanItemBase>.Instance.GetDataById(vEquipItem.Id);
		if (dataById == null)
		{
			return;
		}
		if (vEquipItem != null && vEquipItem.AttrAndValue != null)
		{
			int count = vEquipItem.AttrAndValue.Count;
			for (int i = 0; i < m_AttrList.Count; i++)
			{
				if (i < count)
				{
					SetAttr(m_AttrList[i], vEquipItem.AttrAndValue[i] % 100, vEquipItem.AttrAndValue[i], true);
					// Row colours come from the colour manager, keyed by table quality, item star
					// count and row index.
					UIManager.SetLabelColor(m_AttrList[i], GameManager.Instance.ColorManager.GetAttrColor(dataById.Quality, vEquipItem.StarCount, i));
					BaseCombatPower += MyUtility.CalcCombatPowerByAdd(vEquipItem.AttrAndValue[i] / 100, vEquipItem.AttrAndValue[i] % 100);
				}
				else
				{
					SetAttr(m_AttrList[i], -1, -1, true);
				}
			}
		}
		m_Line.transform.localPosition = new Vector3(0f, -MiracleAttrHeight);
	}

	public void InitMiracleAttr(GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit vEquipItem)
	{
		AddCombatPower = 0f;
		BaseCombatPower = 0f;
		MiracleAttrHeight = 40;
		m_TitleLabel.text = StrDictionary.GetSimpleString(1663372);
		// Reads the item, season and legend tables and stops if any row is missing.
		Tab_XingZhangItemBase dataById = DataInstance<Tab_XingZhangItemBase>.Instance.GetDataById(vEquipItem.Id);
		if (dataById == null)
		{
			return;
		}
		int seasonId = vEquipItem.SeasonId;
		Tab_XingZhangSeasonBase seasonTab = DataInstance<Tab_XingZhangSeasonBase>.Instance.GetDataById(seasonId);
		if (seasonTab == null)
		{
			return;
		}
		Tab_XingZhangLegendBase legendTab = DataInstance<Tab_XingZhangLegendBase>.Instance.GetDataById(vEquipItem.Id);
		if (legendTab == null)
		{
			return;
		}
		int count = dataById.SpecialAttrIdList.Count;
		// Season ids index the legend lists from 1, so season 1 reads entry 0.
		int legendAttrId = legendTab.LegendAttrIdList[seasonId - 1];
		int legendAttrValue = legendTab.LegendAttrValueList[seasonId - 1];
		// Without a legend attribute the special attributes fill the rows directly. With one, the
		// legend takes row 0 and the specials shift down a row, so at most three of them appear.
		if (legendAttrId < 0)
		{
			for (int i = 0; i < m_AttrList.Count; i++)
			{
				if (i < count)
				{
					SetAttr(m_AttrList[i], dataById.SpecialAttrIdList[i], dataById.SpecialAttrValueList[i], true);
					// Like the packed callers, this passes the value first and the id second.
					BaseCombatPower += MyUtility.CalcCombatPowerByAdd(dataById.SpecialAttrValueList[i] / 100, dataById.SpecialAttrIdList[i]);
				}
				else
				{
					SetAttr(m_AttrList[i], -1, -1, true);
				}
			}
		}
		else
		{
			// The legend attribute is shown but not added to BaseCombatPower.
			SetAttr(m_AttrList[0], legendAttrId, legendAttrValue, true);
			for (int j = 0; j < m_AttrList.Count - 1; j++)
			{
				if (j < count)
				{
					SetAttr(m_AttrList[j + 1], dataById.SpecialAttrIdList[j], dataById.SpecialAttrValueList[j], true);
					BaseCombatPower += MyUtility.CalcCombatPowerByAdd(dataById.SpecialAttrValueList[j] / 100, dataById.SpecialAttrIdList[j]);
				}
				else
				{
					SetAttr(m_AttrList[j + 1], -1, -1, true);
				}
			}
		}
		m_Line.transform.localPosition = new Vector3(0f, -MiracleAttrHeight);
	}

	/// <summary>
	/// Owned-item variant: same packed layout from ArtifactAttrList, each row coloured by UIManager
	/// from the item and the row index.
	/// </summary>
	public void InitMiracleAttr(CItem vEquipItem)
	{
		AddCombatPower = 0f;
		BaseCombatPower = 0f;
		m_TitleLabel.text = StrDictionary.GetSimpleString(1662199);
		MiracleAttrHeight = 40;
		if (vEquipItem != null && vEquipItem.ArtifactAttrList != null)
		{
			int count = vEquipItem.ArtifactAttrList.Count;
			for (int i = 0; i < m_AttrList.Count; i++)
			{
				if (i < count)
				{
					SetAttr(m_AttrList[i], vEquipItem.ArtifactAttrList[i] % 100, vEquipItem.ArtifactAttrList[i], true);
					UIManager.SetEquipExAttrColorByQuality(m_AttrList[i], vEquipItem, i);
					BaseCombatPower += MyUtility.CalcCombatPowerByAdd(vEquipItem.ArtifactAttrList[i] / 100, vEquipItem.ArtifactAttrList[i] % 100);
				}
				else
				{
					SetAttr(m_AttrList[i], -1, -1, true);
				}
			}
		}
		m_Line.transform.localPosition = new Vector3(0f, -MiracleAttrHeight);
	}

	/// <summary>
	/// Shows the random title and prefixes each row with an extra dictionary string via bIsRandom.
	/// Only the first three table values are shown, all green, and no combat power is added.
	/// </summary>
	public void InitRandomMiracleAttr(Tab_BenYuanItemBase vBenYuanData)
	{
		AddCombatPower = 0f;
		BaseCombatPower = 0f;
		m_RandomTitle.gameObject.SetActive(true);
		m_TitleLabel.text = StrDictionary.GetSimpleString(1662199);
		MiracleAttrHeight = 40;
		// Component 3, Step 4 and Quality 5 give key 23045.
		int id = (20 + vBenYuanData.Component) * 1000 + vBenYuanData.Step * 10 + vBenYuanData.Quality;
		Tab_EquipTips dataById = DataInstance<Tab_EquipTips>.Instance.GetDataById(id);
		if (dataById != null)
		{
			// Only qualities 5 and 6 set the random title, both to the same string; other
			// qualities keep whatever text the label had.
			switch (vBenYuanData.Quality)
			{
			case 5:
				m_RandomTitle.text = StrDictionary.GetSimpleString(1662201);
				break;
			case 6:
				m_RandomTitle.text = StrDictionary.GetSimpleString(1662201);
				break;
			}
			// Quality 6 differs only by swapping one dictionary string for another inside each
			// row's text. Qualities outside 1 to 6 leave the rows untouched but still move the
			// line.
			switch (vBenYuanData.Quality)
			{
			case 1:
			case 2:
			case 3:
			case 4:
			case 5:
			{
				for (int j = 0; j < m_AttrList.Count; j++)
				{
					if (j < 3)
					{
						SetAttr(m_AttrList[j], dataById.AttrValueList[j] % 100, dataById.AttrValueList[j], true, true);
						UIManager.SetLabelColor(m_AttrList[j], "[00c200ff]");
					}
					else
					{
						SetAttr(m_AttrList[j], -1, -1, true, true);
					}
				}
				break;
			}
			case 6:
			{
				for (int i = 0; i < m_AttrList.Count; i++)
				{
					if (i < 3)
					{
						SetAttr(m_AttrList[i], dataById.AttrValueList[i] % 100, dataById.AttrValueList[i], true, true);
						UIManager.SetLabelColor(m_AttrList[i], "[00c200ff]");
						m_AttrList[i].text = m_AttrList[i].text.Replace(StrDictionary.GetSimpleString(1662202), StrDictionary.GetSimpleString(1662203));
					}
					else
					{
						SetAttr(m_AttrList[i], -1, -1, true, true);
					}
				}
				break;
			}
			}
		}
		m_Line.transform.localPosition = new Vector3(0f, -MiracleAttrHeight);
	}

	public void InitRandomMiracleAttr(Tab_XingZhangItemBase vXingZhangData)
	{
		AddCombatPower = 0f;
		BaseCombatPower = 0f;
		m_RandomTitle.gameObject.SetActive(true);
		m_TitleLabel.text = StrDictionary.GetSimpleString(1662199);
		MiracleAttrHeight = 40;
		// Same key formula and layout as the BenYuan preview, read from the XingZhang table row.
		int id = (20 + vXingZhangData.Component) * 1000 + vXingZhangData.Step * 10 + vXingZhangData.Quality;
		Tab_EquipTips dataById = DataInstance<Tab_EquipTips>.Instance.GetDataById(id);
		if (dataById != null)
		{
			switch (vXingZhangData.Quality)
			{
			case 5:
				m_RandomTitle.text = StrDictionary.GetSimpleString(1662201);
				break;
			case 6:
				m_RandomTitle.text = StrDictionary.GetSimpleString(1662201);
				break;
			}
			switch (vXingZhangData.Quality)
			{
			case 1:
			case 2:
			case 3:
			case 4:
			case 5:
			{
				for (int j = 0; j < m_AttrList.Count; j++)
				{
					if (j < 3)
					{
						SetAttr(m_AttrList[j], dataById.AttrValueList[j] % 100, dataById.AttrValueList[j], true, true);
						UIManager.SetLabelColor(m_AttrList[j], "[00c200ff]");
					}
					else
					{
						SetAttr(m_AttrList[j], -1, -1, true, true);
					}
				}
				break;
			}
			case 6:
			{
				for (int i = 0; i < m_AttrList.Count; i++)
				{
					if (i < 3)
					{
						SetAttr(m_AttrList[i], dataById.AttrValueList[i] % 100, dataById.AttrValueList[i], true, true);
						UIManager.SetLabelColor(m_AttrList[i], "[00c200ff]");
						m_AttrList[i].text = m_AttrList[i].text.Replace(StrDictionary.GetSimpleString(1662202), StrDictionary.GetSimpleString(1662203));
					}
					else
					{
						SetAttr(m_AttrList[i], -1, -1, true, true);
					}
				}
				break;
			}
			}
		}
		m_Line.transform.localPosition = new Vector3(0f, -MiracleAttrHeight);
	}

	public void InitRandomMiracleAttr(Tab_ShenShouEquipBase vShenShouData)
	{
		AddCombatPower = 0f;
		BaseCombatPower = 0f;
		m_RandomTitle.gameObject.SetActive(true);
		m_TitleLabel.text = StrDictionary.GetSimpleString(1662199);
		MiracleAttrHeight = 40;
		// A null row returns after the title is shown and the height reset, without moving the
		// line.
		if (vShenShouData == null)
		{
			return;
		}
		// Component 2 and Quality 6 give key 1206.
		int id = (10 + vShenShouData.Component) * 100 + vShenShouData.Quality;
		Tab_EquipTips dataById = DataInstance<Tab_EquipTips>.Instance.GetDataById(id);
		if (dataById != null)
		{
			switch (vShenShouData.Quality)
			{
			case 5:
				m_RandomTitle.text = StrDictionary.GetSimpleString(1662201);
				break;
			case 6:
				m_RandomTitle.text = StrDictionary.GetSimpleString(1662201);
				break;
			}
			switch (vShenShouData.Quality)
			{
			case 1:
			case 2:
			case 3:
			case 4:
			case 5:
			{
				for (int j = 0; j < m_AttrList.Count; j++)
				{
					if (j < 3)
					{
						SetAttr(m_AttrList[j], dataById.AttrValueList[j] % 100, dataById.AttrValueList[j], true, true);
						UIManager.SetLabelColor(m_AttrList[j], "[00c200ff]");
					}
					else
					{
						SetAttr(m_AttrList[j], -1, -1, true, true);
					}
				}
				break;
			}
			case 6:
			{
				for (int i = 0; i < m_AttrList.Count; i++)
				{
					if (i < 3)
					{
						SetAttr(m_AttrList[i], dataById.AttrValueList[i] % 100, dataById.AttrValueList[i], true, true);
						UIManager.SetLabelColor(m_AttrList[i], "[00c200ff]");
						m_AttrList[i].text = m_AttrList[i].text.Replace(StrDictionary.GetSimpleString(1662202), StrDictionary.GetSimpleString(1662203));
					}
					else
					{
						SetAttr(m_AttrList[i], -1, -1, true, true);
					}
				}
				break;
			}
			}
		}
		m_Line.transform.localPosition = new Vector3(0f, -MiracleAttrHeight);
	}

	public void InitRandomMiracleAttr(CItem vEquipItem)
	{
		AddCombatPower = 0f;
		BaseCombatPower = 0f;
		m_RandomTitle.gameObject.SetActive(true);
		m_TitleLabel.text = StrDictionary.GetSimpleString(1662199);
		MiracleAttrHeight = 40;
		int id = -1;
		if (vEquipItem.GetQuality() == 6)
		{
			// Quality 6 keys on quality, JieLvl and component, so JieLvl 3 and component 5 give
			// 60305. Other qualities use quality * 100 + component, giving 405 for quality 4 and
			// component 5.
			id = vEquipItem.GetQuality() * 10000 + vEquipItem.GetEquipAttrTab.JieLvl * 100 + vEquipItem.GetEquipAttrTab.Component;
		}
		else
		{
			id = vEquipItem.GetQuality() * 100 + vEquipItem.GetEquipAttrTab.Component;
		}
		Tab_EquipTips dataById = DataInstance<Tab_EquipTips>.Instance.GetDataById(id);
		if (dataById != null)
		{
			// The key uses GetQuality(), while the title and the layout switch on the common item
			// table's Quality.
			switch (vEquipItem.GetCommonItemTab.Quality)
			{
			case 3:
				m_RandomTitle.text = StrDictionary.GetSimpleString(1662204);
				break;
			case 4:
				m_RandomTitle.text = StrDictionary.GetSimpleString(1662205);
				break;
			case 5:
				m_RandomTitle.text = StrDictionary.GetSimpleString(1662201);
				break;
			case 6:
				m_RandomTitle.text = StrDictionary.GetSimpleString(1662207);
				break;
			}
			switch (vEquipItem.GetCommonItemTab.Quality)
			{
			case 3:
			case 4:
			case 5:
			{
				// With three or more stars the three rows turn purple and get the string swap. The
				// break inside this if leaves the switch, so the green loop below runs only under
				// three stars.
				if (vEquipItem.GetEquipAttrTab.StarCount >= 3)
				{
					for (int j = 0; j < m_AttrList.Count; j++)
					{
						if (j < 3)
						{
							SetAttr(m_AttrList[j], dataById.AttrValueList[j] % 100, dataById.AttrValueList[j], true, true);
							UIManager.SetLabelColor(m_AttrList[j], "[c042dcff]");
							if (vEquipItem.GetEquipAttrTab.StarCount >= 3)
							{
								m_AttrList[j].text = m_AttrList[j].text.Replace(StrDictionary.GetSimpleString(1662202), StrDictionary.GetSimpleString(1662203));
							}
						}
						else
						{
							SetAttr(m_AttrList[j], -1, -1, true, true);
						}
					}
					break;
				}
				for (int k = 0; k < m_AttrList.Count; k++)
				{
					if (k < 3)
					{
						SetAttr(m_AttrList[k], dataById.AttrValueList[k] % 100, dataById.AttrValueList[k], true, true);
						UIManager.SetLabelColor(m_AttrList[k], "[00c200ff]");
						if (vEquipItem.GetEquipAttrTab.StarCount >= 3)
						{
							m_AttrList[k].text = m_AttrList[k].text.Replace(StrDictionary.GetSimpleString(1662202), StrDictionary.GetSimpleString(1662203));
						}
					}
					else
					{
						SetAttr(m_AttrList[k], -1, -1, true, true);
					}
				}
				break;
			}
			case 6:
			{
				// Quality 6 puts table entry 3 in row 0 in gold and shifts entries 0 to 2 into
				// rows 1 to 3: purple with three or more stars, green otherwise.
				if (vEquipItem.GetEquipAttrTab.StarCount >= 3)
				{
					SetAttr(m_AttrList[0], dataById.AttrValueList[3] % 100, dataById.AttrValueList[3], true, true);
					UIManager.SetLabelColor(m_AttrList[0], "[ffbd00ff]");
					m_AttrList[0].text = m_AttrList[0].text.Replace(StrDictionary.GetSimpleString(1662202), StrDictionary.GetSimpleString(1662203));
					for (int l = 1; l < m_AttrList.Count; l++)
					{
						if (l < 4)
						{
							SetAttr(m_AttrList[l], dataById.AttrValueList[l - 1] % 100, dataById.AttrValueList[l - 1], true, true);
							UIManager.SetLabelColor(m_AttrList[l], "[c042dcff]");
							m_AttrList[l].text = m_AttrList[l].text.Replace(StrDictionary.GetSimpleString(1662202), StrDictionary.GetSimpleString(1662203));
						}
						else
						{
							SetAttr(m_AttrList[l], -1, -1, true, true);
						}
					}
					break;
				}
				SetAttr(m_AttrList[0], dataById.AttrValueList[3] % 100, dataById.AttrValueList[3], true, true);
				UIManager.SetLabelColor(m_AttrList[0], "[ffbd00ff]");
				m_AttrList[0].text = m_AttrList[0].text.Replace(StrDictionary.GetSimpleString(1662202), StrDictionary.GetSimpleString(1662203));
				for (int m = 1; m < m_AttrList.Count; m++)
				{
					if (m < 4)
					{
						SetAttr(m_AttrList[m], dataById.AttrValueList[m - 1] % 100, dataById.AttrValueList[m - 1], true, true);
						UIManager.SetLabelColor(m_AttrList[m], "[00c200ff]");
						m_AttrList[m].text = m_AttrList[m].text.Replace(StrDictionary.GetSimpleString(1662202), StrDictionary.GetSimpleString(1662203));
					}
					else
					{
						SetAttr(m_AttrList[m], -1, -1, true, true);
					}
				}
				break;
			}
			}
		}
		m_Line.transform.localPosition = new Vector3(0f, -MiracleAttrHeight);
	}

	/// <summary>
	/// Refining rows are bright green, measured in XiLianAttrHeight and totalled into
	/// AddCombatPower instead of BaseCombatPower.
	/// </summary>
	public void InitXiLianAttr(List<int> vAttrList)
	{
		m_TitleLabel.text = StrDictionary.GetSimpleString(1662208);
		XiLianAttrHeight = 40;
		AddCombatPower = 0f;
		BaseCombatPower = 0f;
		for (int i = 0; i < m_AttrList.Count; i++)
		{
			if (i < vAttrList.Count)
			{
				// 123455 gives id 45 and value 12345, and 12345 / 100 = 123 goes into the combat
				// power.
				int attrId = vAttrList[i] % 1000 / 10;
				// Dropping the lowest digit leaves the same value * 100 + id layout that SetAttr
				// gets from the other callers.
				int attrValue = vAttrList[i] / 10;
				m_AttrList[i].color = Utils.GetColorByString("10FF00");
				SetAttr(m_AttrList[i], attrId, attrValue, false);
				AddCombatPower += MyUtility.CalcCombatPowerByAdd(attrValue / 100, attrId);
			}
			else
			{
				SetAttr(m_AttrList[i], -1, -1, false);
			}
		}
		m_Line.transform.localPosition = new Vector3(0f, -XiLianAttrHeight);
	}

	/// <summary>
	/// Maps qualities 1 to 5 to the AttrQuality colours; any other quality leaves the label colour
	/// as it was.
	/// </summary>
	private void SetXiLianColor(UILabel vLabel, int nQuality)
	{
		switch (nQuality)
		{
		case 1:
			vLabel.color = Utils.GetColorByString(AttrQuality_1);
			break;
		case 2:
			vLabel.color = Utils.GetColorByString(AttrQuality_2);
			break;
		case 3:
			vLabel.color = Utils.GetColorByString(AttrQuality_3);
			break;
		case 4:
			vLabel.color = Utils.GetColorByString(AttrQuality_4);
			break;
		case 5:
			vLabel.color = Utils.GetColorByString(AttrQuality_5);
			break;
		}
	}

	/// <summary>
	/// A negative id hides the label and adds no height. Any other id shows the label again, so
	/// rows hidden earlier come back on reuse.
	/// </summary>
	private void SetAttr(UILabel vLabel, int nAttrId, int nAttrValue, bool bIsMiracle, bool bIsRandom = false)
	{
		if (nAttrId < 0)
		{
			vLabel.gameObject.SetActive(false);
			return;
		}
		vLabel.gameObject.SetActive(true);
		// bIsMiracle decides which height grows, so refining rows never change MiracleAttrHeight.
		if (bIsMiracle)
		{
			MiracleAttrHeight += 25;
		}
		else
		{
			XiLianAttrHeight += 25;
		}
		// The attribute name comes from the client dictionary under a key such as "#{12}" for id
		// 12.
		string dictKey = "#{" + nAttrId + "}";
		string attrText = "";
		if (bIsRandom)
		{
			// Random previews put an extra dictionary string before the attribute name.
			attrText += StrDictionary.GetSimpleString(1662209);
		}
		attrText += StrDictionary.GetClientDictionaryString(dictKey);
		// Attribute 55 is shown with a minus sign, every other attribute with a plus.
		if (nAttrId == 55)
		{
			attrText = attrText + "-" + UIManager.GetAttrValueTxtByAttrAndValue(nAttrValue);
		}
		else
		{
			attrText = attrText + "+" + UIManager.GetAttrValueTxtByAttrAndValue(nAttrValue);
		}
		vLabel.text = attrText;
	}

	public void CloseLine()
	{
		// Nothing in this class turns the line back on, so it stays hidden through later Init
		// calls.
		m_Line.SetActive(false);
	}
}
