/*
 * One entry in a list of ways to get an item. InitItem fills its label and icon from a
 * Tab_GetPathBase row, and the button wired in Awake calls ItemBtnOnClick. That handler first
 * checks the row's function-open gate. It then dispatches on the row's type to open a UI, start
 * auto pathing to a point, jump to an activity tab, or fire card or inlay events. Opening a UI
 * goes through OnOpenUI, which dispatches again on ParamList[0], and most paths end by closing or
 * moving a fixed set of other panels. IsCanYuanBaoInvest and GetYuanBaoInvest read mission data
 * flags to decide whether an investment slot is still open.
 */
using System;
using Games.LogicObj;
using Shark;
using UnityEngine;

public class GetPathItem : ComponentBase
{
	private enum EGetPathType
	{
		Type_OpenUI = 0,
		Type_AutoFindWay = 1,
		Type_Activity = 2,
		Type_CardHeCheng = 3,
		Type_PeiShiHeCheng = 4
	}

	private UILabel m_ItemName;

	private UISprite m_ItemIcon;

	private Tab_GetPathBase m_Data;

	private int m_ItemId;

	private int m_Index;

	public override void Awake()
	{
		// The attribute list must hold at least one label, one sprite and one button, because
		// index 0 of each is used.
		AttributeList attrList = GetAttrList();
		_ = attrList.m_lstGameObj;
		var m_lstSprite = attrList.m_lstSprite;
		var m_lstLabel = attrList.m_lstLabel;
		var m_lstUIButton = attrList.m_lstUIButton;
		m_ItemName = m_lstLabel[0];
		m_ItemIcon = m_lstSprite[0];
		m_lstUIButton[0].onClick.Add(new EventDelegate(ItemBtnOnClick));
	}

	public void InitItem(Tab_GetPathBase vData, int nItemId, int nIndex)
	{
		// Must run before the button is clicked: ItemBtnOnClick and OnOpenUI read the m_Data,
		// m_ItemId and m_Index stored here.
		m_Index = nIndex;
		m_Data = vData;
		m_ItemId = nItemId;
		m_ItemName.text = m_Data.Name;
		m_ItemIcon.spriteName = m_Data.Icon;
	}

	public void ItemBtnOnClick()
	{
		// With no row set, the switch is skipped, but the CloseUI calls at the end still run.
		if (m_Data != null)
		{
			// A FuncBaseID of -1 means the path has no function gate; otherwise bit FuncBaseID of
			// FunctionOpen must be set. A locked function shows its name plus a dictionary string
			// and returns before any panel is closed.
			if (m_Data.FuncBaseID != -1 && !BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, m_Data.FuncBaseID))
			{
				Tab_FunctionBase dataById = DataInstance<Tab_FunctionBase>.Instance.GetDataById(m_Data.FuncBaseID);
				if (dataById != null)
				{
					MessageTipManager.ShowTips(dataById.FunctionName + StrDictionary.GetSimpleString(1662124));
				}
				return;
			}
			switch (m_Data.type)
			{
			// OnOpenUI is given m_Data itself, so inside it vData and m_Data are the same row.
			case 0:
				UIManager.CloseUI(329);
				UIManager.CloseUI(436);
				OnOpenUI(m_Data, m_ItemId);
				break;
			case 1:
			{
				// ParamList entries 0, 2 and 3 build the search point, and entry 1 goes to
				// BuildPath along with OnSelectNPC as its callback, so the row needs at least four
				// params.
				AutoSearchPoint searchparam = new AutoSearchPoint(m_Data.ParamList[0], m_Data.ParamList[2], m_Data.ParamList[3], -1);
				searchparam.ChangeSenceType = 2;
				GameManager.gameManager.AutoSearch.BuildPath(searchparam, true, true, 2f, OnSelectNPC, m_Data.ParamList[1]);
				UIManager.CloseAllTipUI();
				// After the path starts, the last cached UI id is popped and closed if there is
				// one, and then the current UI is closed unless it is -1.
				if (UIManager.Instance().m_CacheLastUIIds.Count > 0)
				{
					UIManager.CloseUI(UIManager.Instance().m_CacheLastUIIds.Pop(), false);
				}
				if (UIManager.Instance().m_CurUIId != -1)
				{
					UIManager.CloseUI(UIManager.Instance().m_CurUIId, false);
				}
				break;
			}
			case 2:
				UIManager.CloseUI(360);
				// The callback reads m_Data when it runs, not when it is created. An activity id
				// that IsFuLiDaTingActivity accepts is sent as tag 56 instead of its own id.
				UIManager.ShowUI(142, delegate
				{
					if (GameManager.gameManager.PlayerDataPool.FuLiDaTing.IsFuLiDaTingActivity(m_Data.ParamList[0]))
					{
						CEventManager.Instance.FireEvent(EEventType.SelectActiveTag, 56);
					}
					else
					{
						CEventManager.Instance.FireEvent(EEventType.SelectActiveTag, m_Data.ParamList[0]);
					}
				});
				// Panel 270 is not closed; it is moved to local position 5000,5000 and stays open.
				if (UIManager.GetUIByUIInfo(270) != null)
				{
					UIManager.GetUIByUIInfo(270).transform.localPosition = new Vector3(5000f, 5000f, 0f);
				}
				break;
			case 3:
			{
				int id = m_Data.ParamList[0];
				Tab_CardBase dataById2 = DataInstance<Tab_CardBase>.Instance.GetDataById(id);
				if (dataById2 == null)
				{
					// A card id with no table row returns here, so the CloseUI calls at the end
					// are skipped too.
					return;
				}
				CardGamePanel.GetCurrentTab();
				CEventManager.Instance.FireEvent(EEventType.CloseAllChildPanel);
				CEventManager.Instance.FireEvent(EEventType.OpenCardHeCheng, dataById2.ID);
				break;
			}
			case 4:
				UIManager.ShowUI(211, delegate
				{
					// ParamList[0] becomes the inlay item id once panel 211 has opened.
					GameManager.gameManager.PlayerDataPool.InlayData.CurrentItemId = m_Data.ParamList[0];
					UIManager.AddCacheUIInfo(6);
				});
				if (UIManager.GetUIByUIInfo(427) != null)
				{
					UIManager.GetUIByUIInfo(427).transform.localPosition = new Vector3(5000f, 5000f, 0f);
				}
				break;
			}
		}
		// Reached for every handled type and for a null row, but not after the gate return or the
		// missing-card return.
		UIManager.CloseUI(78);
		UIManager.CloseUI(283);
		UIManager.CloseUI(157);
		UIManager.CloseUI(213);
		UIManager.CloseUI(235);
		UIManager.CloseUI(373);
		UIManager.CloseUI(314);
		UIManager.CloseUI(351);
		UIManager.CloseUI(372);
		UIManager.CloseUI(380);
		UIManager.CloseUI(296);
		UIManager.CloseUI(384);
		UIManager.CloseUI(415);
	}

	private void OnOpenUI(Tab_GetPathBase vData, int nItemId)
	{
		// ParamList[0] is the UI id to open. A value of -1 returns before any panel is shown,
		// moved or closed.
		if (vData.ParamList[0] == -1)
		{
			return;
		}
		switch (vData.ParamList[0])
		{
		case 18:
			// m_Index is passed to the shop helper, and CloseSopThreePanel runs as its callback.
			ShopHelper.OpenShopBuyItemById(nItemId, CloseSopThreePanel, m_Index);
			break;
		case 107:
			// nItemId is passed as the ShowUI parameter and comes back as param[0] in
			// OpenUIOnCall_Auction.
			UIManager.ShowUI(107, OpenUIOnCall_Auction, nItemId);
			if (UIManager.Instance().HaveSopThreeTipPanel)
			{
				UIManager.Instance().CloseOrOpenTipUI(false);
			}
			break;
		case 142:
			UIManager.ShowUI(142, delegate
			{
				CEventManager.Instance.FireEvent(EEventType.SelectDailyTag, 1);
			});
			break;
		case 250:
			// A ParamList[1] of -1 opens the panel with no extra step. Any other value requires
			// the current mission index to be at least 101; otherwise a tip is shown and nothing
			// opens.
			if (vData.ParamList[1] == -1)
			{
				UIManager.ShowUI(250);
			}
			else if (GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_CurrentMissionIndex) >= 101)
			{
				UIManager.ShowUI(250, delegate
				{
					UIManager.AddCacheUIInfo(4);
				});
			}
			else
			{
				MessageTipManager.ShowTips(1662125);
			}
			break;
		case 211:
			UIManager.ShowUI(211, delegate
			{
				GameManager.gameManager.PlayerDataPool.InlayData.CurrentItemId = nItemId;
				CEventManager.Instance.FireEvent(EEventType.SelectDiamondEquipTab, 0);
			});
			break;
		case 231:
			UIManager.ShowUI(231, WorldBossUILogic.OnItemBtnClick, vData.ParamList[1]);
			break;
		case 16:
			// Only ParamList[1] values 1 and 4 open panel 16. Any other value opens nothing, but
			// the cleanup below still runs.
			if (m_Data.ParamList[1] == 1)
			{
				UIManager.ShowUI(16, delegate(bool bSuccess, object[] objs)
				{
					CEventManager.Instance.FireEvent(EEventType.SelectEquipstone, -1);
				});
			}
			else if (m_Data.ParamList[1] == 4)
			{
				UIManager.ShowUI(16, delegate
				{
					UIManager.AddCacheUIInfo(4);
				});
			}
			break;
		case 309:
			if (m_Data.ParamList[1] == 4)
			{
				// For tag 4, the level must be at least 100, and above 350 an investment slot must
				// remain. For example, level 360 with every slot bit set shows tip 8521 and
				// returns, which skips the cleanup below.
				if (GameManager.gameManager.PlayerDataPool.AttrData.Level < 100)
				{
					MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{14516}"));
					return;
				}
				if (GameManager.gameManager.PlayerDataPool.AttrData.Level > 350 && !IsCanYuanBaoInvest())
				{
					MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{8521}"));
					return;
				}
				UIManager.ShowUI(309, delegate
				{
					CEventManager.Instance.FireEvent(EEventType.SelectBenefitTag, m_Data.ParamList[1]);
				});
			}
			else
			{
				UIManager.ShowUI(309, delegate
				{
					CEventManager.Instance.FireEvent(EEventType.SelectBenefitTag, m_Data.ParamList[1]);
				});
			}
			break;
		case 286:
			// Only a ParamList[1] of 3 opens panel 286.
			if (m_Data.ParamList[1] == 3)
			{
				UIManager.ShowUI(286, delegate
				{
					CEventManager.Instance.FireEvent(EEventType.OpenYWLFHuiPanle);
				});
			}
			break;
		case 256:
			UIManager.ShowUI(256, delegate
			{
				UIManager.AddCacheUIInfo(m_Data.ParamList[1]);
			});
			break;
		case 45:
			// If panel 45 is not open, it is opened. Otherwise the current card tab is recorded as
			// the origin before switching to sub tab 2. A star picture origin also stores m_ItemId
			// and flags a panel to open for it.
			if (UIManager.GetUIByUIInfo(45) == null)
			{
				UIManager.ShowUI(45, delegate
				{
					UIManager.AddCacheUIInfo(0);
				});
			}
			else
			{
				CardGamePanel.TabType currentTab = CardGamePanel.GetCurrentTab();
				CEventManager.Instance.FireEvent(EEventType.CloseAllChildPanel);
				CEventManager.Instance.FireEvent(EEventType.OnShowStarPictureRightPanel);
				if (currentTab == CardGamePanel.TabType.CardTab)
				{
					GameManager.gameManager.PlayerDataPool.CardGameData.GoToCardShopType = CardGameData.eGoToCardShopType.FromCardTab;
				}
				else if (currentTab == CardGamePanel.TabType.StarPictureTab)
				{
					GameManager.gameManager.PlayerDataPool.CardGameData.GoToCardShopType = CardGameData.eGoToCardShopType.FromStarPictureTab;
					GameManager.gameManager.PlayerDataPool.CardGameData.ShouldOpenPanel = true;
					GameManager.gameManager.PlayerDataPool.CardGameData.OpenPanelForStarPictureId = m_ItemId;
				}
				else
				{
					Debug.LogError("undefined tab=" + currentTab);
				}
				CEventManager.Instance.FireEvent(EEventType.SelectCardSubTab, 2);
			}
			break;
		case 385:
			UIManager.ShowUI(385, delegate
			{
				CEventManager.Instance.FireEvent(EEventType.SelectYunBiaoTag, vData.ParamList[1]);
			});
			break;
		default:
			// Any other id is opened directly, with no callback.
			UIManager.ShowUI(m_Data.ParamList[0]);
			break;
		}
		// These panels are moved to 5000,5000 and stay open, unlike the ones closed just below.
		if (UIManager.GetUIByUIInfo(167) != null)
		{
			UIManager.GetUIByUIInfo(167).transform.localPosition = new Vector3(5000f, 5000f, 0f);
		}
		UIManager.CloseUI(78);
		UIManager.CloseUI(283);
		UIManager.CloseUI(157);
		UIManager.CloseUI(213);
		UIManager.CloseUI(352);
		UIManager.CloseUI(296);
		UIManager.CloseUI(360);
		if (UIManager.GetUIByUIInfo(314) != null)
		{
			UIManager.GetUIByUIInfo(314).transform.localPosition = new Vector3(5000f, 5000f, 0f);
		}
		if (UIManager.GetUIByUIInfo(225) != null)
		{
			UIManager.GetUIByUIInfo(225).transform.localPosition = new Vector3(5000f, 5000f, 0f);
		}
		if (UIManager.GetUIByUIInfo(331) != null)
		{
			UIManager.GetUIByUIInfo(331).transform.localPosition = new Vector3(5000f, 5000f, 0f);
		}
		if (UIManager.GetUIByUIInfo(326) != null)
		{
			UIManager.GetUIByUIInfo(326).transform.localPosition = new Vector3(5000f, 5000f, 0f);
		}
		if (UIManager.GetUIByUIInfo(399) != null)
		{
			UIManager.GetUIByUIInfo(399).transform.localPosition = new Vector3(5000f, 5000f, 0f);
		}
	}

	/// <summary>
	/// Returns true when bit Index of the flag value is clear. C# masks an int shift count to its
	/// low five bits, so an Index of 32 or more tests bit Index % 32.
	/// </summary>
	public bool GetYuanBaoInvest(int Index)
	{
		int missionDataById = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_YuanBaoInvestQirovFlag);
		if ((missionDataById & (1 << Index)) == 0)
		{
			return true;
		}
		return false;
	}

	public bool IsCanYuanBaoInvest()
	{
		// The current investment level comes from mission data and must have a
		// Tab_YuanBaoInvestType row; otherwise the method returns false.
		int missionDataById = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_LevelsofYuanbao);
		Tab_YuanBaoInvestType dataById = DataInstance<Tab_YuanBaoInvestType>.Instance.GetDataById(missionDataById);
		if (dataById == null)
		{
			return false;
		}
		foreach (Tab_YuanBaoInvest value in DataInstance<Tab_YuanBaoInvest>.Instance.GetData().Values)
		{
			// An invest row belongs to level ID / 100 and checks flag bit ID % 100. For example,
			// ID 305 belongs to level 3 and checks bit 5. The first row of the current level whose
			// bit is clear returns true.
			if (value.ID / 100 != missionDataById)
			{
				continue;
			}
			_ = GameManager.gameManager.PlayerDataPool.AttrData.Level;
			if (GetYuanBaoInvest(value.ID % 100))
			{
				return true;
			}
		}
		return false;
	}

	private void CloseSopThreePanel()
	{
		if (UIManager.Instance().HaveSopThreeTipPanel)
		{
			UIManager.Instance().CloseOrOpenTipUI(false);
		}
	}

	private void OpenUIOnCall_Auction(bool bSucc, object[] param)
	{
		// param[0] is the nItemId given to ShowUI in OnOpenUI; Convert.ToInt32 turns it back into
		// an int for the OpenBidWindow event.
		int nAuctionId = Convert.ToInt32(param[0]);
		CEventManager.Instance.FireEvent(EEventType.OpenBidWindow, nAuctionId);
	}

	private void OnSelectNPC(object[] vParams)
	{
		// vParams[0] must be a boxed int role base id. The main player targets the matching
		// character only if it is found in the scene.
		int iCharID = (int)vParams[0];
		Obj_Character obj_Character = Singleton<ObjManager>.Instance.FindObjCharacterInSceneByRoleBaseId(iCharID);
		if (obj_Character != null)
		{
			Singleton<ObjManager>.Instance.MainPlayer.OnSelectTarget(obj_Character);
		}
	}
}
