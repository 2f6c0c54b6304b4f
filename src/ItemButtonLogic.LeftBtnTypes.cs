/*
 * Part of ItemButtonLogic that turns a list of extra item actions into labelled, clickable buttons
 * and holds the click handlers behind them. CommSetBtnEvent writes one action's label and handler
 * onto a button. JustOneLeftBtn and JustTwoLeftBtn decide which of m_LeftBtn and m_RightBtn gets
 * which action when there are one or two, and MoreBtnonClick shows or hides the scroll list used
 * for longer sets. The handlers read the shared m_SelectItem. Several begin by calling ClosePopUI,
 * then send a network request, open a UI or fire an event.
 */
using System;
using System.Collections.Generic;
using Games.Item;
using Games.LogicObj;
using Shark;
using UnityEngine;

public partial class ItemButtonLogic : ComponentBase
{
	/// <summary>
	/// Actions that CommSetBtnEvent can bind to a button; members take implicit values from 0, so
	/// Type_QianHua is 0 and Type_XingZhangFJ is 28. Some types share a label or a handler:
	/// Type_JuHunCompose, Type_JuHunProCompose and Type_JuHunShengLingCompose all call
	/// OnComposeJuHunBtnClick.
	/// </summary>
	private enum EItemLeftBtnType
	{
		Type_QianHua,
		Type_XiangQian,
		Type_QiLing,
		Type_XiLian,
		Type_Sell,
		Type_Abandon,
		Type_Auction,
		Type_BatchUsed,
		Type_ItemXiangQian,
		Type_Split,
		Type_EquipSplit,
		Type_JuHunDecompose,
		Type_JuHunCompose,
		Type_JuHunProCompose,
		Type_JuHunUnEquip,
		Type_JuHunSplit,
		Type_BenYuanQH,
		Type_BenYuanAuction,
		Type_BenYuanSJ,
		Type_JieYuanAuction,
		Type_JieYuanFenJie,
		Type_JieYuanQH,
		Type_QiPaoFenJie,
		Type_JuHunShengLingCompose,
		Type_BenYuanSell,
		Type_XingZhangQH,
		Type_XingZhangSJ,
		Type_XingZhangFav,
		Type_XingZhangFJ
	}

	/// <summary>
	/// IDs grouped in blocks that each start at an explicit value, and members without a value take
	/// the previous one plus one. So ID_LuckyRollHignItem is 31, ID_OpenUIUsed_3 is 203 and
	/// ID_StarSoulFeiSheng is 1112. Inserting or removing a member inside a block shifts every
	/// implicit value after it in that block.
	/// </summary>
	private enum EItemBtnLogidID
	{
		ID_CommonUsed = 1,
		ID_NoUsed,
		ID_Skill_1_ShenTong_1,
		ID_Skill_1_ShenTong_2,
		ID_Skill_1_ShenTong_3,
		ID_Skill_2_ShenTong_1,
		ID_Skill_2_ShenTong_2,
		ID_Skill_2_ShenTong_3,
		ID_Skill_3_ShenTong_1,
		ID_Skill_3_ShenTong_2,
		ID_Skill_3_ShenTong_3,
		ID_Skill_4_ShenTong_1,
		ID_Skill_4_ShenTong_2,
		ID_Skill_4_ShenTong_3,
		ID_ShoutUsed,
		ID_ShenBingUsed,
		ID_XunZhangUsed,
		ID_XiLian,
		ID_QiLing,
		ID_XiangQian,
		ID_ShiZhuang,
		ID_HuanYi,
		ID_Friend,
		ID_CollectItem,
		ID_GuildBoss,
		ID_TianFu,
		ID_ZongZi,
		ID_ZhuHun,
		ID_RandShopItem,
		ID_LuckyRollLowItem,
		ID_LuckyRollHignItem,
		ID_AutoFindWayUsed_0 = 100,
		ID_OpenUIUsed_0 = 200,
		ID_OpenUIUsed_1,
		ID_OpenUIUsed_2,
		ID_OpenUIUsed_3,
		ID_OpenUIUsedMax = 299,
		ID_CopySceneUsed_0 = 300,
		ID_CopySceneUsed_1,
		ID_CopySceneUsed_2,
		ID_CopySceneUsed_3,
		ID_CopySceneUsed_4,
		ID_CopySceneUsed_5,
		ID_CopySceneUsed_6,
		ID_CopySceneUsed_7,
		ID_CopySceneUsed_8,
		ID_CopySceneUsed_9,
		ID_CopySceneUsed_10,
		ID_CopySceneUsed_11,
		ID_CopySceneUsed_12,
		ID_CopySceneUsed_13,
		ID_HeCheng_0 = 400,
		ID_HeCheng_1,
		ID_HeCheng_2,
		ID_HeCheng_3,
		ID_StartSoulUsed_0 = 500,
		ID_StartSoulUsed_1,
		ID_StartSoulUsed_2,
		ID_StartSoulUsed_3,
		ID_StartSoulUsed_4,
		ID_StartSoulUsed_5,
		ID_StartSoulUsed_6,
		ID_StartSoulUsed_7,
		ID_StartSoulUsed_8,
		ID_StartSoulUsed_9,
		ID_StartSoulUsed_10,
		ID_PetUsed_0 = 600,
		ID_PetUsed_1,
		ID_PetUsed_2,
		ID_PetUsed_3,
		ID_PetUsed_4,
		ID_BloodUsed_0 = 700,
		ID_BloodUsed_1,
		ID_BloodUsed_2,
		ID_BloodUsed_3,
		ID_BloodUsed_4,
		ID_BloodUsed_5,
		ID_BloodUsed_6,
		ID_BloodUsed_7,
		ID_BloodUsed_8,
		ID_BloodUsed_9,
		ID_BloodUsed_10,
		ID_BloodUsed_11,
		ID_WorldBossUserd_1 = 800,
		ID_WorldBossUserd_2,
		ID_WorldBossUserd_3,
		ID_WorldServer_1,
		ID_XunBao_0 = 900,
		ID_XunBao_1,
		ID_ShenBing_0 = 1000,
		ID_ShenBing_1,
		ID_ShenBing_2,
		ID_ShenBing_3,
		ID_ShenBing_4,
		ID_ShenBing_5,
		ID_ShenBing_6,
		ID_ShenBing_7,
		ID_ShenBing_8,
		ID_ShenBing_9,
		ID_ShenBing_10,
		ID_ShenBing_11,
		ID_ShenBing_12,
		ID_ShenBing_13,
		ID_ShenBing_14,
		ID_SuiCong_0 = 1101,
		ID_SuiCong_1,
		ID_SuiCong_2,
		ID_SuiCong_3,
		ID_Vip,
		ID_Gifts,
		ID_ChangeMenPai,
		ID_ShenShouAddSelectCount,
		ID_ChangeName,
		ID_ArtifactLevelUp,
		ID_Artifact,
		ID_StarSoulFeiSheng,
		ID_SiZhuan = 1200,
		ID_WuZhuan,
		ID_BenYuanHeCheng = 1300,
		ID_BenYuanStepUp,
		ID_LingBaoDecompose = 1400,
		ID_LingBaoItemSelect,
		ID_LingBaoQiLingItemSelect,
		ID_Firework = 1500,
		ID_ShengLing_0 = 1600,
		ID_ShengLing_1,
		ID_ShengLing_2,
		ID_ShengLing_3,
		ID_ShengLing_4,
		ID_ShengLing_5,
		ID_ShengLing_6,
		ID_ShengLing_7,
		ID_ShengLing_8,
		ID_ShengLing_9,
		ID_ShengLing_10,
		ID_ShengLing_11,
		ID_PeiShi_00 = 1700,
		ID_JieSoul_0 = 1810,
		ID_JieSoul_1,
		ID_JieSoul_2,
		ID_JieSoul_3,
		ID_JieSoul_4,
		ID_JieSoul_5,
		/// <summary>
		/// These values are explicit, so _0 is 1851 and _1 is 1850, and ID_JieYuanCompound_3
		/// follows _2 as 1853.
		/// </summary>
		ID_JieYuanCompound_0 = 1851,
		ID_JieYuanCompound_1 = 1850,
		ID_JieYuanCompound_2 = 1852,
		ID_JieYuanCompound_3,
		ID_Blessing = 1900,
		ID_StarSoulLevelUpItem = 2000,
		ID_StarSoulZhuanJingItem,
		ID_StarSoulZhuanJingResetItem,
		ID_DiamondCuiLian = 2100,
		ID_DiamondStrengthen,
		ID_ShenShiKuangMai
	}

	/// <summary>
	/// A stack of more than one opens the batch popup in delete mode with mainPlayer.DeleteItem as
	/// its callback, so the amount is chosen there. A count of one or less is deleted in full at
	/// once. Nothing happens without a main player.
	/// </summary>
	private void AbandonItem()
	{
		Obj_MainPlayer mainPlayer = Singleton<ObjManager>.Instance.MainPlayer;
		if (mainPlayer != null)
		{
			if (m_SelectItem.ItemCount > 1)
			{
				PopBatchUsed.OpenPopBatchUsedUI(m_SelectItem, mainPlayer.DeleteItem, PopBatchUsed.BatchTipType.Delete);
			}
			else
			{
				mainPlayer.DeleteItem(m_SelectItem, m_SelectItem.ItemCount, false);
			}
		}
	}

	/// <summary>
	/// Toggles the list of extra action buttons, with m_IsOpen holding the state. The grid is
	/// repositioned each time it opens, and the arrow is at 0 degrees when open and 180 when
	/// closed. The click sound plays either way.
	/// </summary>
	private void MoreBtnonClick(GameObject go)
	{
		if (m_IsOpen)
		{
			m_BtnScrollView.gameObject.SetActive(false);
			m_IsOpen = false;
			m_Arrow.transform.localRotation = Quaternion.Euler(0f, 0f, 180f);
		}
		else
		{
			m_BtnScrollView.gameObject.SetActive(true);
			m_BtnGrid.Reposition();
			m_IsOpen = true;
			m_Arrow.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
		}

		GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
	}

	/// <summary>
	/// The popup closes before either check, so a refused click still dismisses it. The other world
	/// stops here, and a clear function-open bit 36 shows a tip instead. The item reaches the
	/// auction view through an event fired in the ShowUI callback, and the lambda reads
	/// m_SelectItem when it runs, not at click time.
	/// </summary>
	private void AuctionBtnOnClick(GameObject go)
	{
		ClosePopUI();
		if (ixlavo.hotfix.Utils.IsInOtherWorld())
		{
			return;
		}

		if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, 36))
		{
			MessageTipManager.ShowTips(StrDictionary.GetSimpleString(1662159));
			return;
		}

		UIManager.ShowUI(107, delegate
		{
			CEventManager.Instance.FireEvent<object, EAuctionItemType>(EEventType.ET_ShowAuctionSellWithItem, m_SelectItem, EAuctionItemType.Item);
		});
	}

	/// <summary>
	/// Places the single action m_JustOne on one fixed button. If the right button is active, the
	/// action goes on the left button and the list and arrow are hidden. Otherwise the left button
	/// is hidden and the right one is shown and used, with the arrow left as it was.
	/// </summary>
	private void JustOneLeftBtn()
	{
		GameObject gameObject;
		if (m_RightBtn.activeSelf)
		{
			m_LeftBtn.SetActive(true);
			m_BtnScrollView.gameObject.SetActive(false);
			m_Arrow.SetActive(false);
			gameObject = m_LeftBtn;
		}
		else
		{
			m_LeftBtn.SetActive(false);
			m_RightBtn.SetActive(true);
			m_BtnScrollView.gameObject.SetActive(false);
			gameObject = m_RightBtn;
		}
		CommSetBtnEvent(m_JustOne, gameObject);
	}

	/// <summary>
	/// The label on the button's first child gets the type's string, and onClick is assigned with
	/// =, which replaces any earlier handler, so a button can be rebound without handlers stacking.
	/// Type_BenYuanSJ also shows the RedPoint child when BenYuanData reports m_SelectBenYuanItem at
	/// max level, and hides it otherwise; a button without that child skips this.
	/// </summary>
	private void CommSetBtnEvent(EItemLeftBtnType tType, GameObject m_BtnObj)
	{
		switch (tType)
		{
		case EItemLeftBtnType.Type_QianHua:
			m_BtnObj.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662152);
			UIEventListener.Get(m_BtnObj).onClick = QianHuaBtnOnClick;
			break;
		case EItemLeftBtnType.Type_XiangQian:
			m_BtnObj.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662153);
			UIEventListener.Get(m_BtnObj).onClick = XiangQianBtnOnClick;
			break;
		case EItemLeftBtnType.Type_QiLing:
			m_BtnObj.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662154);
			UIEventListener.Get(m_BtnObj).onClick = QiLingBtnOnClick;
			break;
		case EItemLeftBtnType.Type_XiLian:
			m_BtnObj.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662155);
			UIEventListener.Get(m_BtnObj).onClick = XiLianBtnOnClick;
			break;
		case EItemLeftBtnType.Type_Sell:
			m_BtnObj.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662127);
			UIEventListener.Get(m_BtnObj).onClick = SellBtnOnClick;
			break;
		case EItemLeftBtnType.Type_Abandon:
			m_BtnObj.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662130);
			UIEventListener.Get(m_BtnObj).onClick = AbandonBtnOnClick;
			break;
		case EItemLeftBtnType.Type_Auction:
			m_BtnObj.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662129);
			UIEventListener.Get(m_BtnObj).onClick = AuctionBtnOnClick;
			break;
		case EItemLeftBtnType.Type_BatchUsed:
			m_BtnObj.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662131);
			UIEventListener.Get(m_BtnObj).onClick = BatchUsedBtnOnClick;
			break;
		case EItemLeftBtnType.Type_ItemXiangQian:
			m_BtnObj.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662153);
			UIEventListener.Get(m_BtnObj).onClick = ItemXiangQianBtnOnClick;
			break;
		case EItemLeftBtnType.Type_Split:
			m_BtnObj.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662128);
			UIEventListener.Get(m_BtnObj).onClick = SplitBtnOnClick;
			break;
		case EItemLeftBtnType.Type_JuHunDecompose:
			m_BtnObj.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662133);
			UIEventListener.Get(m_BtnObj).onClick = OnDecomposeJuHunBtnClick;
			break;
		case EItemLeftBtnType.Type_JuHunCompose:
			m_BtnObj.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1672029}");
			UIEventListener.Get(m_BtnObj).onClick = OnComposeJuHunBtnClick;
			break;
		case EItemLeftBtnType.Type_JuHunProCompose:
			m_BtnObj.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662135);
			UIEventListener.Get(m_BtnObj).onClick = OnComposeJuHunBtnClick;
			break;
		case EItemLeftBtnType.Type_JuHunUnEquip:
			m_BtnObj.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662137);
			UIEventListener.Get(m_BtnObj).onClick = OnUnEquipJuHunBtnClick;
			break;
		case EItemLeftBtnType.Type_JuHunSplit:
			m_BtnObj.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662138);
			UIEventListener.Get(m_BtnObj).onClick = OnSplitJuHunBtnClick;
			break;
		case EItemLeftBtnType.Type_BenYuanQH:
			m_BtnObj.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662152);
			UIEventListener.Get(m_BtnObj).onClick = BenYuanQHBtnOnClick;
			break;
		case EItemLeftBtnType.Type_BenYuanAuction:
			m_BtnObj.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662129);
			UIEventListener.Get(m_BtnObj).onClick = BenYuanAuctionBtnOnClick;
			break;
		case EItemLeftBtnType.Type_BenYuanSJ:
			{
				m_BtnObj.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662156);
				UIEventListener.Get(m_BtnObj).onClick = BenYuanSJBtnOnClick;
				Transform transform = m_BtnObj.transform.Find("RedPoint");
				if (transform == null)
				{
					break;
				}
				if (GameManager.gameManager.PlayerDataPool.BenYuanData.IsItemMaxLevel(m_SelectBenYuanItem))
				{
					transform.gameObject.SetActive(true);
				}
				else
				{
					transform.gameObject.SetActive(false);
				}
				break;
			}
		case EItemLeftBtnType.Type_JieYuanAuction:
			break;
		case EItemLeftBtnType.Type_JieYuanFenJie:
			break;
		case EItemLeftBtnType.Type_JieYuanQH:
			m_BtnObj.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662152);
			UIEventListener.Get(m_BtnObj).onClick = JieYuanQHBtnOnClick;
			break;
		case EItemLeftBtnType.Type_JuHunShengLingCompose:
			m_BtnObj.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1672082);
			UIEventListener.Get(m_BtnObj).onClick = OnComposeJuHunBtnClick;
			break;
		case EItemLeftBtnType.Type_BenYuanSell:
			m_BtnObj.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662127);
			UIEventListener.Get(m_BtnObj).onClick = BenYuanSellBtnOnClick;
			break;
		case EItemLeftBtnType.Type_XingZhangQH:
			m_BtnObj.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662152);
			UIEventListener.Get(m_BtnObj).onClick = XingZhangQHBtnOnClick;
			break;
		case EItemLeftBtnType.Type_XingZhangSJ:
			m_BtnObj.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662156);
			UIEventListener.Get(m_BtnObj).onClick = XingZhangSJBtnOnClick;
			break;
		case EItemLeftBtnType.Type_XingZhangFav:
			m_BtnObj.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1663373);
			UIEventListener.Get(m_BtnObj).onClick = XingZhangFavBtnOnClick;
			break;
		case EItemLeftBtnType.Type_XingZhangFJ:
			m_BtnObj.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1663375);
			UIEventListener.Get(m_BtnObj).onClick = XingZHangFJBtnOnClick;
			break;
		}
	}

	/// <summary>
	/// Shows both fixed buttons and hides the list and arrow; without Abandon, m_CurLeftBtnList
	/// needs at least two entries. Abandon always goes left: it is removed from the shared list,
	/// and the remaining action at index 0 goes right. Example: [Sell, Abandon] gives Abandon left
	/// and Sell right, while [Sell, Auction] gives Sell left and Auction right.
	/// </summary>
	private void JustTwoLeftBtn()
	{
		m_BtnScrollView.gameObject.SetActive(false);
		m_LeftBtn.SetActive(true);
		m_RightBtn.SetActive(true);
		m_Arrow.SetActive(false);
		if (m_CurLeftBtnList.Contains(EItemLeftBtnType.Type_Abandon))
		{
			m_CurLeftBtnList.Remove(EItemLeftBtnType.Type_Abandon);
			CommSetBtnEvent(m_CurLeftBtnList[0], m_RightBtn);
			CommSetBtnEvent(EItemLeftBtnType.Type_Abandon, m_LeftBtn);
		}
		else
		{
			CommSetBtnEvent(m_CurLeftBtnList[0], m_LeftBtn);
			CommSetBtnEvent(m_CurLeftBtnList[1], m_RightBtn);
		}
	}

	/// <summary>
	/// Requests the item out of the treasure warehouse by GUID with Type 1, then closes UIs 78 and
	/// 235 without waiting for a reply.
	/// </summary>
	private void GetOutItemBtnClick(GameObject go)
	{
		GC_DispatchEventList.GC_SearchFriend_Ret.CG_OutTreasureWarehouse_Ask cG_OutTreasureWarehouse_Ask = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_OutTreasureWarehouse_Ask();
		cG_OutTreasureWarehouse_Ask.Type = 1;
		cG_OutTreasureWarehouse_Ask.GuidId = m_SelectItem.ItemGuid;
		NetworkSystem.Instance.SendMessage(cG_OutTreasureWarehouse_Ask);
		UIManager.CloseUI(78, true);
		UIManager.CloseUI(235, true);
	}

	/// <summary>
	/// Sends a guild warehouse donation request for the item's GUID and closes the same two UIs
	/// without awaiting the result.
	/// </summary>
	private void OnDonationBtnClick(GameObject go)
	{
		GC_DispatchEventList.GC_SearchFriend_Ret.CG_DonationToGuildWarehouse_Ask cG_DonationToGuildWarehouse_Ask = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_DonationToGuildWarehouse_Ask();
		cG_DonationToGuildWarehouse_Ask.ItemGuid = m_SelectItem.ItemGuid;
		NetworkSystem.Instance.SendMessage(cG_DonationToGuildWarehouse_Ask);
		UIManager.CloseUI(78, true);
		UIManager.CloseUI(235, true);
	}

	/// <summary>
	/// Item 103000096 opens UI 233 instead of sending a request; any other item is requested by
	/// GUID, carried in EquipItemId. UIs 78, 235 and 236 close in both cases.
	/// </summary>
	private void OnExchangeBtnClick(GameObject go)
	{
		if (m_SelectItem.ItemId == 103000096)
		{
			UIManager.ShowUI(233);
		}
		else
		{
			GC_DispatchEventList.GC_SearchFriend_Ret.CG_ExchangeItemFromGuildWarehouse_Ask cG_ExchangeItemFromGuildWarehouse_Ask = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_ExchangeItemFromGuildWarehouse_Ask();
			cG_ExchangeItemFromGuildWarehouse_Ask.EquipItemId = m_SelectItem.ItemGuid;
			NetworkSystem.Instance.SendMessage(cG_ExchangeItemFromGuildWarehouse_Ask);
		}

		UIManager.CloseUI(78, true);
		UIManager.CloseUI(235, true);
		UIManager.CloseUI(236, true);
	}

	/// <summary>
	/// Skips the move when the warehouse container is null; the popup closes either way.
	/// </summary>
	private void OnAddWarehouseBtnClick(GameObject go)
	{
		CItemContainer warehouseList = GameManager.gameManager.PlayerDataPool.WarehouseData.WarehouseList;
		if (warehouseList != null)
		{
			WarehouseUILogic.AddOrRemoveWarehouseItem(warehouseList, m_SelectItem, true);
		}
		ClosePopUI();
	}

	/// <summary>
	/// Uses the same helper as OnAddWarehouseBtnClick, with the backpack container and the flag
	/// false.
	/// </summary>
	private void OnRemoveWarehouseBtnClick(GameObject go)
	{
		WarehouseUILogic.AddOrRemoveWarehouseItem(GameManager.gameManager.PlayerDataPool.BackPack, m_SelectItem, false);
		ClosePopUI();
	}

	/// <summary>
	/// An expired item shows tip 11666. Otherwise the scan stops at the first Tab_CreatePlayer row
	/// whose ChangeMenPaiItemId equals the item ID and whose MenPai equals the main player's, and
	/// such a match shows tip 48010. With no match, UI 77 closes and UI 348 opens with the item
	/// GUID.
	/// </summary>
	private void ShowChangeMenPaiUI(GameObject go)
	{
		ClosePopUI();
		if (m_SelectItem.IsTimeOut())
		{
			MessageTipManager.ShowTips(11666);
		}
		else
		{
			var dataELe = DataInstance<Tab_CreatePlayer>.Instance.GetData().GetEnumerator();
			bool flag = true;
			while (dataELe.MoveNext())
			{
				if (dataELe.Current.Value.ChangeMenPaiItemId == m_SelectItem.ItemId && Singleton<ObjManager>.Instance.MainPlayer.MenPai == dataELe.Current.Value.MenPai)
				{
					flag = false;
					break;
				}
			}
			// Disposed by hand because the loop calls MoveNext directly instead of using foreach.
			dataELe.Dispose();
			if (!flag)
			{
				MessageTipManager.ShowTips(48010);
			}
			else
			{
				UIManager.CloseUI(77, true);
				UIManager.ShowUI(348, ChangeMenPaiUILogic.OnShowUI, m_SelectItem.ItemGuid);
			}
		}
	}

	/// <summary>
	/// The callback fires ET_ShowShenShouShai whatever bSucc reports.
	/// </summary>
	private void ShowShenShouAddSelectCountPanel(GameObject go)
	{
		ClosePopUI();
		UIManager.ShowUI(341, delegate(bool bSucc, object[] param)
		{
			CEventManager.Instance.FireEvent(EEventType.ET_ShowShenShouShai);
		});
	}

	private void ShowChangeNameUI(GameObject go)
	{
		ClosePopUI();
		UIManager.ShowUI(351);
	}

	/// <summary>
	/// Passes the item's UseParamSec to ArtifactUILogic.ShowLevelUpPanel; an item with no
	/// Tab_CommonItem row opens nothing.
	/// </summary>
	private void ShowArtifactLevelUpUI(GameObject go)
	{
		ClosePopUI();
		Tab_CommonItem dataById = DataInstance<Tab_CommonItem>.Instance.GetDataById(m_SelectItem.ItemId);
		if (dataById != null)
		{
			UIManager.ShowUI(230, ArtifactUILogic.ShowLevelUpPanel, dataById.UseParamSec);
		}
	}

	/// <summary>
	/// Opens UI 230 with no panel callback, only when the item has a Tab_CommonItem row.
	/// </summary>
	private void ShowArtifactUI(GameObject go)
	{
		ClosePopUI();
		if (DataInstance<Tab_CommonItem>.Instance.GetDataById(m_SelectItem.ItemId) != null)
		{
			UIManager.ShowUI(230);
		}
	}
}
