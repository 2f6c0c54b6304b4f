/*
 * Drives one selectable cell in a star-soul list. Awake binds its widgets. InitItem fills the icon
 * and quality border from a Tab_XingHunUnitBase row, then refreshes the battle, lock and red-dot
 * markers from the player's XingHunData. Clicking the cell fires SelectNewStarSoulItem with the
 * unit ID and shows the cell's own selection frame.
 */
using System.Collections.Generic;
using Shark;
using UnityEngine;

public class IllusionItem : ComponentBase
{
	private GameObject m_Select;

	private GameObject m_Lock;

	private GameObject m_Battle;

	private GameObject m_Red;

	private UISprite m_Icon;

	private UISprite m_Q;

	public Tab_XingHunUnitBase vBase;

	private void InitInspector()
	{
		// Widgets are read by fixed position in the AttributeList: game objects 0–3 are the
		// select, lock, battle and red-dot markers, and sprites 0–1 are the icon and quality
		// border; shorter lists throw an out-of-range exception here.
		AttributeList component = this.rootTransform.GetComponent<AttributeList>();
		List<GameObject> lstGameObj = component.m_lstGameObj;
		this.m_Select = lstGameObj[0];
		this.m_Lock = lstGameObj[1];
		this.m_Battle = lstGameObj[2];
		this.m_Red = lstGameObj[3];
		List<UISprite> lstSprite = component.m_lstSprite;
		this.m_Icon = lstSprite[0];
		this.m_Q = lstSprite[1];
		List<UIButton> lstUIButton = component.m_lstUIButton;
		lstUIButton[0].onClick.Add(new EventDelegate(new EventDelegate.Callback(this.OnClickItem)));
	}

	public override void Awake()
	{
		this.InitInspector();
	}

	public int GetSelectId()
	{
		return GameManager.gameManager.PlayerDataPool.XingHunData.XingHunSelectId;
	}

	public int GetStarSoulLevel()
	{
		return GameManager.gameManager.PlayerDataPool.XingHunData.XingHunLvl;
	}

	public void InitItem(Tab_XingHunUnitBase vUnit)
	{
		this.vBase = vUnit;
		this.m_Icon.spriteName = this.vBase.NameIcon;
		Tab_CommonItem dataById = DataInstance<Tab_CommonItem>.Instance.GetDataById(vUnit.ItemId);
		if (dataById != null)
		{
			// The border sprite name is built from the item quality, so Quality 3 gives
			// common_border_3; when no item row is found the previous border stays.
			this.m_Q.spriteName = "common_border_" + dataById.Quality;
		}
		// These refreshes all read vBase, so it must be assigned before they run.
		this.SetBattle();
		this.SetAct();
		this.SetRed();
	}

	public void SetBattle()
	{
		// The battle marker shows only on the unit whose ID matches the player's current XingHun
		// selection.
		if (this.vBase.ID != this.GetSelectId())
		{
			this.m_Battle.SetActive(false);
		}
		else
		{
			this.m_Battle.SetActive(true);
		}
	}

	public void SetRed()
	{
		XingHunData xingHunData = GameManager.gameManager.PlayerDataPool.XingHunData;
		// The dot is hidden first so that every early return below leaves it off.
		this.m_Red.SetActive(false);
		if (!xingHunData.IsActivityStarSoul(this.vBase.ID))
		{
			Tab_XingHunUnitBase vUnit = this.vBase;
			// Integer division compares MenPai by tens, so 21 and 25 both give 2 and match, while
			// 21 and 31 do not.
			if (GameManager.gameManager.PlayerDataPool.AttrData.MenPai / 10 != vUnit.MenPai / 10)
			{
				return;
			}
			if (vUnit != null)
			{
				// Each unlock type is read with the parameter at the same index: type 1 needs the
				// star-soul level to be at least the parameter, and type 2 needs the ZhuanJing
				// unit to exist. Negative or unlisted types pass.
				bool flag = true;
				for (int i = 0; i < vUnit.UnLockTypeList.Count; i++)
				{
					int num = vUnit.UnLockTypeList[i];
					if (num >= 0)
					{
						switch (num)
						{
						case 1:
							if (this.GetStarSoulLevel() < vUnit.UnLockParamList[i])
							{
								flag = false;
							}
							break;
						case 2:
							if (GameManager.gameManager.PlayerDataPool.XingHunData.GetZhuanJingUnit(vUnit.UnLockParamList[i]) == null)
							{
								flag = false;
							}
							break;
						case 3:
							if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(vUnit.UnLockParamList[0]) < vUnit.UnLockParamList[1])
							{
								flag = false;
							}
							break;
						}
						// The first failed condition returns with the dot still hidden.
						if (!flag)
						{
							return;
						}
					}
				}
				this.m_Red.SetActive(flag);
			}
		}
	}

	public void SetAct()
	{
		XingHunData xingHunData = GameManager.gameManager.PlayerDataPool.XingHunData;
		// The lock overlay is the inverse of the activation state.
		this.m_Lock.SetActive(!xingHunData.IsActivityStarSoul(this.vBase.ID));
	}

	public void setSelect(bool Select)
	{
		this.m_Select.SetActive(Select);
	}

	public void OnClickItem()
	{
		// The unit ID is sent as a one-element array before the local select frame is shown.
		CEventManager.Instance.FireEvent<int[]>(EEventType.SelectNewStarSoulItem, new int[1]
		{
			this.vBase.ID
		});
		this.setSelect(true);
	}
}
