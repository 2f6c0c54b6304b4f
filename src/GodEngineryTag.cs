/*
 * Shows one selectable entry in a list of god engineries, identified by a zero-based id. Awake
 * binds the widgets, and Init fills in the name, icon, level text and red point from the base
 * table and the player's level array. SetActive and SetUnActive swap the selected and unselected
 * visuals and rewrite the level text. Clicking the unselected visual broadcasts a list-switch
 * event carrying the id.
 */
using Shark;
using UnityEngine;

public class GodEngineryTag : ComponentBase
{
	public UILabel m_ItemName;

	public UILabel m_Level;

	public UISprite m_Icon;

	public GameObject IsActive;

	public GameObject IsUnActive;

	public GameObject m_RedPoint;

	/// <summary>
	/// Zero-based index into the player's GodEngineryLvl and GodEngineryExp arrays. Table lookups
	/// use this value plus one.
	/// </summary>
	private int nGodEnineryTagId;

	public override void Awake()
	{
		this.SetAttributes();
	}

	/// <summary>
	/// The six attribute-list slots must stay in this exact order.
	/// </summary>
	private void SetAttributes()
	{
		AttributeList attrList = this.GetAttrList();
		this.m_ItemName = attrList.m_lstGameObj[0].GetComponent<UILabel>();
		this.m_Level = attrList.m_lstGameObj[1].GetComponent<UILabel>();
		this.m_Icon = attrList.m_lstGameObj[2].GetComponent<UISprite>();
		this.IsActive = attrList.m_lstGameObj[3];
		this.IsUnActive = attrList.m_lstGameObj[4];
		this.m_RedPoint = attrList.m_lstGameObj[5];
		// Only the unselected visual gets a click handler, so clicking a tag that is already
		// selected does nothing.
		this.IsUnActive.GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(this.OnClickTag)));
	}

	public void Init(int GodEngineryTagId)
	{
		this.nGodEnineryTagId = GodEngineryTagId;
		// Table rows are one-based, so id 0 reads row 1. If the row is missing, the labels and red
		// point are left as they were.
		Tab_GodWeaponBase dataById = DataInstance<Tab_GodWeaponBase>.Instance.GetDataById(GodEngineryTagId + 1);
		if (dataById == null)
		{
			return;
		}
		this.m_ItemName.text = dataById.Name;
		this.m_Icon.spriteName = dataById.Icon;
		// Level 0 shows one dictionary string in one color tag. Any other level shows the number
		// followed by a suffix string in another color tag.
		if (GameManager.gameManager.PlayerDataPool.GodEngineryLvl[this.nGodEnineryTagId] == 0)
		{
			this.m_Level.text = "[FF0A0AFF]" + StrDictionary.GetClientDictionaryString("#{1669174}", new object[0]);
		}
		else
		{
			this.m_Level.text = "[FFBD00FF]" + GameManager.gameManager.PlayerDataPool.GodEngineryLvl[this.nGodEnineryTagId] + StrDictionary.GetClientDictionaryString("#{1669144}", new object[0]);
		}
		this.UpdateGodEngineryRedPoint();
	}

	public void OnClickTag()
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
		// The false argument is passed along with the id to the event's listeners.
		CEventManager.Instance.FireEvent<int, bool>(EEventType.ON_GODENGINERY_LEFT_LIST_SWITCH, this.nGodEnineryTagId, false);
		CEventManager.Instance.FireEvent(EEventType.CLOSE_GODENGINERY_SKILL_TIPS);
	}

	/// <summary>
	/// Repeats Init's level-text logic so the label stays current whenever the selection changes.
	/// </summary>
	public void SetActive()
	{
		this.IsActive.SetActive(true);
		this.IsUnActive.SetActive(false);
		if (GameManager.gameManager.PlayerDataPool.GodEngineryLvl[this.nGodEnineryTagId] == 0)
		{
			this.m_Level.text = "[FF0A0AFF]" + StrDictionary.GetClientDictionaryString("#{1669174}", new object[0]);
		}
		else
		{
			this.m_Level.text = "[FFBD00FF]" + GameManager.gameManager.PlayerDataPool.GodEngineryLvl[this.nGodEnineryTagId] + StrDictionary.GetClientDictionaryString("#{1669144}", new object[0]);
		}
	}

	public void SetUnActive()
	{
		this.IsActive.SetActive(false);
		this.IsUnActive.SetActive(true);
		if (GameManager.gameManager.PlayerDataPool.GodEngineryLvl[this.nGodEnineryTagId] == 0)
		{
			this.m_Level.text = "[FF0A0AFF]" + StrDictionary.GetClientDictionaryString("#{1669174}", new object[0]);
		}
		else
		{
			this.m_Level.text = "[FFBD00FF]" + GameManager.gameManager.PlayerDataPool.GodEngineryLvl[this.nGodEnineryTagId] + StrDictionary.GetClientDictionaryString("#{1669144}", new object[0]);
		}
	}

	/// <summary>
	/// The red point is shown if any listed item is held 10 or more times, or if stored experience
	/// meets the requirement for the current level. It is always hidden at level 600 or higher.
	/// </summary>
	public void UpdateGodEngineryRedPoint()
	{
		bool flag = false;
		Tab_GodWeaponBase dataById = DataInstance<Tab_GodWeaponBase>.Instance.GetDataById(this.nGodEnineryTagId + 1);
		if (dataById == null)
		{
			return;
		}
		if (GameManager.gameManager.PlayerDataPool.GodEngineryLvl[this.nGodEnineryTagId] >= 600)
		{
			this.m_RedPoint.SetActive(flag);
			return;
		}
		for (int i = 0; i < dataById.ItemIDList.Count; i++)
		{
			if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(dataById.ItemIDList[i]) >= 10)
			{
				flag = true;
			}
		}
		// The level-row id packs the one-based id and the current level together. For example, id
		// 2 at level 35 gives 3 * 10000 + 35 = 30035. The arrays here are indexed by the row's ID
		// minus one.
		int id = (this.nGodEnineryTagId + 1) * 10000 + GameManager.gameManager.PlayerDataPool.GodEngineryLvl[dataById.ID - 1];
		Tab_GodWeaponLevel dataById2 = DataInstance<Tab_GodWeaponLevel>.Instance.GetDataById(id);
		if (dataById2 != null && dataById2.Exp <= GameManager.gameManager.PlayerDataPool.GodEngineryExp[dataById.ID - 1])
		{
			flag = true;
		}
		this.m_RedPoint.SetActive(flag);
	}
}
