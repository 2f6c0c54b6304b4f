/*
 * Builds the action buttons of an item popup for several item kinds: bag equipment, XingHun,
 * TeZhi, JieYuan, BenYuan and XingZhang items, and handles their clicks. Each Init method stores
 * the selected item in a field. It then fills the left slot and labels and wires m_RightBtn.
 * Left-side actions are cloned from m_ButtonItemObj into m_BtnGrid. The number of clones decides
 * whether m_LeftBtn is hidden, shows the single action through JustOneLeftBtn, or opens the rest
 * through MoreBtnonClick. Click handlers read the stored selection field, then send a network
 * request, call into PlayerDataPool, or open another window and fire an event from its open
 * callback.
 */
using System.Collections.Generic;
using Shark;
using UnityEngine;

public partial class ItemButtonLogic : ComponentBase {
	/// <summary>
	/// Fills the left slot for a bag equipment item (m_SelectItem). When any of the three warehouse
	/// indices is zero or more, the left button is hidden and no actions are built.
	/// </summary>
	void InitEquipLeftBtn() {
		if(m_GuildWarehouseIndex >= 0 || m_WarehouseIndex >= 0 || m_TreasureWarehouseIndex >= 0) {
			m_LeftBtn.SetActive(false);
			return;
		}
		else {
			// Clears buttons left from a previous selection, so the childCount checks below count
			// only what this call adds.
			NGUITools.DestroyChildren(m_BtnGrid.transform);
			if(IsEquiped(m_SelectItem.ItemGuid)) {
				// An equipped item with Component 10 gets m_LeftBtn wired straight to
				// UnDressBtnOnClick, with its second child hidden. The early return skips the grid
				// and the childCount logic entirely.
				if(m_SelectItem.GetEquipAttrTab.Component == 10) {
					m_LeftBtn.SetActive(true);
					m_LeftBtn.transform.GetChild(1).gameObject.SetActive(false);
					m_LeftBtn.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662137);
					UIEventListener.Get(m_LeftBtn).onClick = new UIEventListener.VoidDelegate(this.UnDressBtnOnClick);
					return;
				}
				else {
					// Each FunctionOpen bit that is set adds one action. Buttons appear in the
					// grid in check order: bits 31, 30, 32, then 27. Each addition overwrites
					// m_JustOne, so it ends up naming the last button added. When exactly one is
					// added, m_JustOne names that button.
					if(BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, 31)) {
						var qianHuaBtn = NGUITools.AddChild(m_BtnGrid.gameObject, m_ButtonItemObj, true);
						qianHuaBtn.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662152);
						UIEventListener.Get(qianHuaBtn).onClick = new UIEventListener.VoidDelegate(this.QianHuaBtnOnClick);
						m_JustOne = ItemButtonLogic.EItemLeftBtnType.Type_QianHua;
					}
					if(BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, 30)) {
						var xiangQianBtn = NGUITools.AddChild(m_BtnGrid.gameObject, m_ButtonItemObj, true);
						xiangQianBtn.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662153);
						UIEventListener.Get(xiangQianBtn).onClick = new UIEventListener.VoidDelegate(this.XiangQianBtnOnClick);
						m_JustOne = ItemButtonLogic.EItemLeftBtnType.Type_XiangQian;
					}
					if(BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, 32)) {
						var qiLingBtn = NGUITools.AddChild(m_BtnGrid.gameObject, m_ButtonItemObj, true);
						qiLingBtn.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662154);
						UIEventListener.Get(qiLingBtn).onClick = new UIEventListener.VoidDelegate(this.QiLingBtnOnClick);
						m_JustOne = ItemButtonLogic.EItemLeftBtnType.Type_QiLing;
					}
					if(BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, 27)) {
						var xiLianBtn = NGUITools.AddChild(m_BtnGrid.gameObject, m_ButtonItemObj, true);
						xiLianBtn.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662155);
						UIEventListener.Get(xiLianBtn).onClick = new UIEventListener.VoidDelegate(this.XiLianBtnOnClick);
						m_JustOne = ItemButtonLogic.EItemLeftBtnType.Type_XiLian;
					}
				}
			}
			else {
				// Actions for an item that is not equipped. Sell needs a positive SellPrice;
				// abandon needs CanThrow; auction needs IsCanAuction.
				if(m_SelectItem.GetCommonItemTab.SellPrice > 0) {
					var sellBtn = NGUITools.AddChild(m_BtnGrid.gameObject, m_ButtonItemObj, true);
					sellBtn.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662127);
					UIEventListener.Get(sellBtn).onClick = new UIEventListener.VoidDelegate(this.SellBtnOnClick);
					m_JustOne = ItemButtonLogic.EItemLeftBtnType.Type_Sell;
				}
				if(m_SelectItem.GetCommonItemTab.CanThrow) {
					var abandonBtn = NGUITools.AddChild(m_BtnGrid.gameObject, m_ButtonItemObj, true);
					abandonBtn.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662130);
					UIEventListener.Get(abandonBtn).onClick = new UIEventListener.VoidDelegate(this.AbandonBtnOnClick);
					m_JustOne = ItemButtonLogic.EItemLeftBtnType.Type_Abandon;
				}
				if(m_SelectItem.IsCanAuction()) {
					var auctionBtn = NGUITools.AddChild(m_BtnGrid.gameObject, m_ButtonItemObj, true);
					auctionBtn.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662129);
					UIEventListener.Get(auctionBtn).onClick = new UIEventListener.VoidDelegate(this.AuctionBtnOnClick);
					m_JustOne = ItemButtonLogic.EItemLeftBtnType.Type_Auction;
				}
				// All three conditions must hold. For example, JieLvl 9, quality 6 and
				// RMBAttribute -1 adds the split button, while the same item with RMBAttribute 0
				// does not.
				if(m_SelectItem.GetEquipAttrTab.JieLvl >= 9 && m_SelectItem.GetQuality() >= 6 && m_SelectItem.GetEquipAttrTab.RMBAttribute <= -1) {
					var splitBtn = NGUITools.AddChild(m_BtnGrid.gameObject, m_ButtonItemObj, true);
					splitBtn.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662138);
					UIEventListener.Get(splitBtn).onClick = new UIEventListener.VoidDelegate(this.EquipSplitBtnOnClick);
					m_JustOne = ItemButtonLogic.EItemLeftBtnType.Type_EquipSplit;
				}
			}
			// The label is fetched up front but only written in the branch for two or more
			// buttons.
			var leftBtnLabel = m_LeftBtn.transform.GetChild(0).GetComponent<UILabel>();
			// Zero actions hides m_LeftBtn. One action hides the scroll view and hands off to
			// JustOneLeftBtn. Two or more show the arrow and wire m_LeftBtn to MoreBtnonClick.
			// Unlike the JieYuan and BenYuan versions, this last branch leaves m_BtnScrollView's
			// active state unchanged.
			if(m_BtnGrid.transform.childCount == 0) {
				m_LeftBtn.SetActive(false);
				return;
			}
			else {
				if(m_BtnGrid.transform.childCount == 1) {
					m_LeftBtn.SetActive(true);
					m_BtnScrollView.gameObject.SetActive(false);
					JustOneLeftBtn();
				}
				else {
					m_LeftBtn.SetActive(true);
					m_Arrow.SetActive(true);
					leftBtnLabel.text = StrDictionary.GetSimpleString(1662126);
					UIEventListener.Get(m_LeftBtn).onClick = new UIEventListener.VoidDelegate(this.MoreBtnonClick);
				}
			}
		}
	}

	/// <summary>
	/// Sets up the XingHun view. Only m_RightBtn stays usable; the scroll view and the left button
	/// are both hidden.
	/// </summary>
	public void InitXingHunEquipBtn(Games.Item.CItem vItem) {
		m_SelectItem = vItem;
		m_BtnScrollView.gameObject.SetActive(false);
		m_LeftBtn.SetActive(false);
		m_RightBtn.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662149);
		UIEventListener.Get(m_RightBtn).onClick = new UIEventListener.VoidDelegate(this.XingHunZhanSHiBtnOnClick);
	}

	/// <summary>
	/// Fires LoadXingHunModel with the item's id and name, then closes every popup through
	/// UIManager before closing this one.
	/// </summary>
	public void XingHunZhanSHiBtnOnClick(GameObject vObj) {
		CEventManager.Instance.FireEvent<int, string>(EEventType.LoadXingHunModel, m_SelectItem.ItemId, m_SelectItem.GetName());
		UIManager.Instance().CloseAllPopUI();
		ClosePopUI();
	}

	/// <summary>
	/// Routes a TeZhi item by its Tab_XingHunItemBase row. A non-zero Component gets the equip
	/// layout; Component 0 gets the decompose-only layout. If the row is missing, nothing is
	/// changed, and buttons from an earlier setup stay as they were.
	/// </summary>
	public void InitTeZhiBtn(Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiItem vItem, bool bIsEquiped) {
		m_SelectTeZhiItem = vItem;
		Tab_XingHunItemBase teZhiItem = DataInstance<Tab_XingHunItemBase>.Instance.GetDataById(vItem.Id);
		if(teZhiItem != null) {
			if(teZhiItem.Component != 0) {
				InitTeZhiEquipBtn(bIsEquiped);
				return;
			}
			else {
				InitTeZhiItemBtn();
			}
		}
	}

	/// <summary>
	/// No grid is used here. When the item is not equipped, left goes to TeZhiFenJieBtnOnClick and
	/// right to TeZhiEnEquipBtnOnClick. When it is equipped, left goes to TeZhiQHBtnOnClick, with
	/// its red point set from CheckTeZhiQHRedPoint, and right goes to TeZhiUnEquipBtnOnClick.
	/// </summary>
	public void InitTeZhiEquipBtn(bool bIsEquiped) {
		m_BtnScrollView.gameObject.SetActive(false);
		m_Arrow.SetActive(false);
		if(!bIsEquiped) {
			m_LeftBtn.SetActive(true);
			m_LeftBtn.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662133);
			UIEventListener.Get(m_LeftBtn).onClick = new UIEventListener.VoidDelegate(this.TeZhiFenJieBtnOnClick);
			m_RightBtn.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662151);
			UIEventListener.Get(m_RightBtn).onClick = new UIEventListener.VoidDelegate(this.TeZhiEnEquipBtnOnClick);
		}
		else {
			m_LeftBtn.SetActive(true);
			m_LeftRedPoint.SetActive(CheckTeZhiQHRedPoint());
			m_LeftBtn.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662152);
			UIEventListener.Get(m_LeftBtn).onClick = new UIEventListener.VoidDelegate(this.TeZhiQHBtnOnClick);
			m_RightBtn.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662137);
			UIEventListener.Get(m_RightBtn).onClick = new UIEventListener.VoidDelegate(this.TeZhiUnEquipBtnOnClick);
		}
	}

	/// <summary>
	/// Looks up the selected TeZhi's row, then the player's strengthen data for that row's
	/// Component. A missing strengthen record counts as level 0. It returns false when either table
	/// lookup fails.
	/// </summary>
	bool CheckTeZhiQHRedPoint() {
		var teZhiXhItem = DataInstance<Tab_XingHunItemBase>.Instance.GetDataById(m_SelectTeZhiItem.Id);
		if(teZhiXhItem == null) {
			return false;
		}
		else {
			var level = 0;
			var mPlayerTeZhi = GameManager.gameManager.PlayerDataPool.XingHunData.GetTeZhiStrengthenDataByComponent(teZhiXhItem.Component);
			if(mPlayerTeZhi == null) {
				level = 0;
			}
			else {
				level = mPlayerTeZhi.Level;
			}
			// The level-up row key packs component and level together. For example, component 3 at
			// level 7 gives 3 * 1000 + 7 = 3007, and no strengthen record gives 3000. The packing
			// assumes a level below 1000.
			var teZhiUpItem = DataInstance<Tab_XingHunTeZhiLevelUp>.Instance.GetDataById(teZhiXhItem.Component * 1000 + level);
			if(teZhiUpItem == null) {
				return false;
			}
			else {
				if(level < teZhiXhItem.MaxLevel) {
					return false;
				}
				else {
					return false;
				}
			}
		}
	}

	/// <summary>
	/// Hides the left button and turns m_RightBtn into the decompose action, using the same string
	/// id and handler as the unequipped TeZhi left button.
	/// </summary>
	public void InitTeZhiItemBtn() {
		m_LeftBtn.SetActive(false);
		m_RightBtn.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662133);
		UIEventListener.Get(m_RightBtn).onClick = new UIEventListener.VoidDelegate(this.TeZhiFenJieBtnOnClick);
	}

	/// <summary>
	/// Closes the popup first, then asks XingHunData to equip the item by Guid. It does not check
	/// m_SelectTeZhiItem for null.
	/// </summary>
	public void TeZhiEnEquipBtnOnClick(GameObject vObj) {
		ClosePopUI();
		GameManager.gameManager.PlayerDataPool.XingHunData.EquipTeZhiItem(m_SelectTeZhiItem.Guid);
	}

	public void TeZhiUnEquipBtnOnClick(GameObject vObj) {
		ClosePopUI();
		GameManager.gameManager.PlayerDataPool.XingHunData.UnEquipTeZhiItem(m_SelectTeZhiItem.Guid);
	}

	/// <summary>
	/// Opens the decompose window with no open callback, so no item is passed to it from here.
	/// </summary>
	public void TeZhiFenJieBtnOnClick(GameObject vObj) {
		ClosePopUI();
		UIManager.ShowUI(EUIID.UI_XingHun_TeZhiFenJie, null);
	}

	/// <summary>
	/// The event is fired from the open callback, after UI_XingHun_TeZhiQH is shown. The lambda
	/// reads m_SelectTeZhiItem when it runs, not at click time, so it sends whatever the field
	/// holds then.
	/// </summary>
	public void TeZhiQHBtnOnClick(GameObject vObj) {
		ClosePopUI();
		UIManager.ShowUI(EUIID.UI_XingHun_TeZhiQH, new UIManager.OnOpenUIDelegate((bool bSync, object[] vParam) => {
			CEventManager.Instance.FireEvent<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDTeZhiItem>(EEventType.XingHunTeZhiQHSelectItem, m_SelectTeZhiItem);
		}), new object[]{});
	}

	/// <summary>
	/// m_SelectJieYuanItem must be assigned before the two helpers run, because both read it.
	/// </summary>
	public void InitJieYuanEquipBtn(Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit vItem, bool bIsEquiped) {
		m_SelectJieYuanItem = vItem;
		InitJieYuanLeftBtn(bIsEquiped);
		InitJieYuanRightBtn(bIsEquiped);
	}

	/// <summary>
	/// If Tab_JieYuanBase has no row for the id, the grid is left empty but m_LeftBtn's active
	/// state and handler are not touched.
	/// </summary>
	void InitJieYuanLeftBtn(bool bIsEquiped) {
		NGUITools.DestroyChildren(m_BtnGrid.transform);
		if(DataInstance<Tab_JieYuanBase>.Instance.GetDataById(m_SelectJieYuanItem.Id) == null) {
			return;
		}
		else {
			// An unequipped item always gets two buttons, decompose then auction, so it always
			// reaches the branch for two or more buttons. An equipped item gets only the QH
			// button, which reaches the single-button path.
			if(!bIsEquiped) {
				var fenJieBtn = NGUITools.AddChild(m_BtnGrid.gameObject, m_ButtonItemObj, true);
				fenJieBtn.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662133);
				UIEventListener.Get(fenJieBtn).onClick = new UIEventListener.VoidDelegate(this.JieYuanFenJieBtnOnClick);
				m_JustOne = ItemButtonLogic.EItemLeftBtnType.Type_JieYuanFenJie;
				var auctionBtn = NGUITools.AddChild(m_BtnGrid.gameObject, m_ButtonItemObj, true);
				auctionBtn.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662129);
				UIEventListener.Get(auctionBtn).onClick = new UIEventListener.VoidDelegate(this.JieYuanAuctionBtnOnClick);
				m_JustOne = ItemButtonLogic.EItemLeftBtnType.Type_JieYuanAuction;
			}
			else {
				var qhBtn = NGUITools.AddChild(m_BtnGrid.gameObject, m_ButtonItemObj, true);
				qhBtn.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662152);
				UIEventListener.Get(qhBtn).onClick = new UIEventListener.VoidDelegate(this.JieYuanQHBtnOnClick);
				m_JustOne = ItemButtonLogic.EItemLeftBtnType.Type_JieYuanQH;
			}
			var leftBtnLabel = m_LeftBtn.transform.GetChild(0).GetComponent<UILabel>();
			if(m_BtnGrid.transform.childCount == 0) {
				m_LeftBtn.SetActive(false);
				return;
			}
			else {
				if(m_BtnGrid.transform.childCount == 1) {
					m_LeftBtn.SetActive(true);
					m_BtnScrollView.gameObject.SetActive(false);
					JustOneLeftBtn();
				}
				else {
					m_BtnScrollView.gameObject.SetActive(false);
					m_LeftBtn.SetActive(true);
					m_Arrow.SetActive(true);
					leftBtnLabel.text = StrDictionary.GetSimpleString(1662126);
					UIEventListener.Get(m_LeftBtn).onClick = new UIEventListener.VoidDelegate(this.MoreBtnonClick);
				}
			}
		}
	}

	public void InitJieYuanRightBtn(bool bIsEquiped) {
		if(bIsEquiped) {
			m_RightBtn.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662137);
			UIEventListener.Get(m_RightBtn).onClick = new UIEventListener.VoidDelegate(this.JieYuanUnEquipBtnOnClick);
		}
		else {
			m_RightBtn.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662151);
			UIEventListener.Get(m_RightBtn).onClick = new UIEventListener.VoidDelegate(this.JieYuanEnEquipBtnOnClick);
		}
	}

	/// <summary>
	/// The request is sent and the popup closed only when a JieYuan item is selected. With none,
	/// the click does nothing and the popup stays open.
	/// </summary>
	void JieYuanEnEquipBtnOnClick(GameObject vObj) {
		if(m_SelectJieYuanItem != null) {
			Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_EquipJieYuan_Ask _cgAsk = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_EquipJieYuan_Ask();
			_cgAsk.Guid = m_SelectJieYuanItem.Guid;
			NetworkSystem.Instance.SendMessage(_cgAsk);
			ClosePopUI();
		}
	}

	void JieYuanUnEquipBtnOnClick(GameObject vObj) {
		if(m_SelectJieYuanItem != null) {
			Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_UnEquipJieYuan_Ask _cgAsk = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_UnEquipJieYuan_Ask();
			_cgAsk.Guid = m_SelectJieYuanItem.Guid;
			NetworkSystem.Instance.SendMessage(_cgAsk);
			ClosePopUI();
		}
	}

	/// <summary>
	/// The popup closes before the IsInOtherWorld check, so when that check returns true the click
	/// only closes the popup. Otherwise the auction window opens and, once it is shown, receives
	/// the item through AuctionSellItem tagged as JieYuan.
	/// </summary>
	void JieYuanAuctionBtnOnClick(GameObject vObj) {
		ClosePopUI();
		if(ixlavo.hotfix.Utils.IsInOtherWorld(true, 0)) {
			return;
		}
		else {
			UIManager.ShowUI(EUIID.UI_GC_Auction, new UIManager.OnOpenUIDelegate((bool bSync, object[] vParam) => {
				CEventManager.Instance.FireEvent<object, EAuctionItemType>(EEventType.AuctionSellItem, (object)m_SelectJieYuanItem, EAuctionItemType.JieYuan);
			}), new object[]{});
			return;
		}
	}

	void JieYuanQHBtnOnClick(GameObject vObj) {
		if(m_SelectJieYuanItem != null) {
			Tab_JieYuanBase data = DataInstance<Tab_JieYuanBase>.Instance.GetDataById(m_SelectJieYuanItem.Id);
			if(data != null) {
				// The callback captures the local data row, so LevelUpSelectComponent gets this
				// item's Component even if the selection field changes before UI_JYQH finishes
				// opening.
				UIManager.ShowUI(EUIID.UI_JYQH, new UIManager.OnOpenUIDelegate((bool bSuccess, object[] vParam) => {
					GameManager.gameManager.PlayerDataPool.JieYuanData.LevelUpSelectComponent = data.Component;
				}), new object[]{});
				ClosePopUI();
			}
		}
	}

	/// <summary>
	/// Decomposes at once when Component is 0, or when quality is below 4. For quality 4 or higher
	/// with a non-zero Component, it closes UI_JYClasisSuit and UI_JieYuan and asks for
	/// confirmation. SendJieYuanDecomposeMsg is then the OK callback.
	/// </summary>
	void JieYuanFenJieBtnOnClick(GameObject vObj) {
		if(m_SelectJieYuanItem != null) {
			Tab_JieYuanBase data = DataInstance<Tab_JieYuanBase>.Instance.GetDataById(m_SelectJieYuanItem.Id);
			if(data == null) {
				return;
			}
			else {
				if(data.Component == 0) {
					SendJieYuanDecomposeMsg();
				}
				else {
					if(data.Quality >= 4) {
						UIManager.CloseUI(EUIID.UI_JYClasisSuit, true, false, null);
						UIManager.CloseUI(EUIID.UI_JieYuan, true, false, null);
						string mItemName;
						var suitData = DataInstance<Tab_JieYuanSuitInfo>.Instance.GetDataById(data.SuitId);
						if(suitData == null) {
							// Builds the name from the quality colour prefix, then the suit name
							// if a suit row exists, then the item name, ending with NGUI's "[-]"
							// colour close. For example, quality 4 uses ItemQualityColor[4], and
							// an out-of-range quality would throw here.
							mItemName = string.Format("{0}{1}[-]", ColorManager.ItemQualityColor[data.Quality], data.Name);
						}
						else {
							mItemName = string.Format("{0}{1}[-]", ColorManager.ItemQualityColor[data.Quality], suitData.Name + data.Name);
						}
						MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{25500}", new object[]{mItemName}), "", SendJieYuanDecomposeMsg, null, NGUIText.Alignment.Left, -1, -1, null, null, null);
					}
					else {
						SendJieYuanDecomposeMsg();
					}
				}
			}
		}
	}

	/// <summary>
	/// The decompose request carries a list of Guids. Here it always holds the one selected item.
	/// The method checks the field for null itself, because it is also called later from the
	/// confirm box.
	/// </summary>
	void SendJieYuanDecomposeMsg() {
		if(m_SelectJieYuanItem != null) {
			List<long> lockedObj = new List<long>();
			lockedObj.Add(m_SelectJieYuanItem.Guid);
			Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_DecomposeJieYuan_Ask _cgAsk = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_DecomposeJieYuan_Ask();
			_cgAsk.List.AddRange(lockedObj);
			NetworkSystem.Instance.SendMessage(_cgAsk);
		}
	}

	/// <summary>
	/// m_SelectBenYuanItem must be set first, because both helpers read it.
	/// </summary>
	public void InitBenYuanEquipBtn(Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit vItem, bool bIsEquiped) {
		m_SelectBenYuanItem = vItem;
		InitBenYuanLeftBtn(bIsEquiped);
		InitBenYuanRightBtn(bIsEquiped);
	}

	/// <summary>
	/// Quality above 2 gets exactly one upgrade-type button: the SJ action at MaxLevel, otherwise
	/// QH. An unequipped item can also get auction, only when Level and Exp are both 0, and sell,
	/// only at quality exactly 2. Sell can therefore never appear next to SJ or QH.
	/// </summary>
	void InitBenYuanLeftBtn(bool bIsEquiped) {
		NGUITools.DestroyChildren(m_BtnGrid.transform);
		Tab_BenYuanItemBase BYData = DataInstance<Tab_BenYuanItemBase>.Instance.GetDataById(m_SelectBenYuanItem.Id);
		if(BYData == null) {
			return;
		}
		else {
			if(BYData.Quality > 2) {
				if(BYData.MaxLevel == m_SelectBenYuanItem.Level) {
					var sjBtn = NGUITools.AddChild(m_BtnGrid.gameObject, m_ButtonItemObj, true);
					sjBtn.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662156);
					UIEventListener.Get(sjBtn).onClick = new UIEventListener.VoidDelegate(this.BenYuanSJBtnOnClick);
					m_JustOne = ItemButtonLogic.EItemLeftBtnType.Type_BenYuanSJ;
				}
				else {
					var qhBtn = NGUITools.AddChild(m_BtnGrid.gameObject, m_ButtonItemObj, true);
					qhBtn.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662152);
					UIEventListener.Get(qhBtn).onClick = new UIEventListener.VoidDelegate(this.BenYuanQHBtnOnClick);
					m_JustOne = ItemButtonLogic.EItemLeftBtnType.Type_BenYuanQH;
				}
			}
			// Worked cases: an unequipped quality-2 item at level 0 with 0 exp gets auction and
			// sell, so the left button becomes the MoreBtnonClick entry. An equipped quality-1
			// item gets nothing, so the left button is hidden. An equipped quality-3 item at
			// MaxLevel gets only the SJ button.
			if(!bIsEquiped) {
				if(m_SelectBenYuanItem.Level == 0 && m_SelectBenYuanItem.Exp == 0) {
					var auctionBtn = NGUITools.AddChild(m_BtnGrid.gameObject, m_ButtonItemObj, true);
					auctionBtn.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662129);
					UIEventListener.Get(auctionBtn).onClick = new UIEventListener.VoidDelegate(this.BenYuanAuctionBtnOnClick);
					m_JustOne = ItemButtonLogic.EItemLeftBtnType.Type_BenYuanAuction;
				}
				if(BYData.Quality == 2) {
					var sellBtn = NGUITools.AddChild(m_BtnGrid.gameObject, m_ButtonItemObj, true);
					sellBtn.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662127);
					UIEventListener.Get(sellBtn).onClick = new UIEventListener.VoidDelegate(this.BenYuanSellBtnOnClick);
					m_JustOne = ItemButtonLogic.EItemLeftBtnType.Type_BenYuanSell;
				}
			}
			var leftBtnLabel = m_LeftBtn.transform.GetChild(0).GetComponent<UILabel>();
			if(m_BtnGrid.transform.childCount == 0) {
				m_LeftBtn.SetActive(false);
				return;
			}
			else {
				if(m_BtnGrid.transform.childCount == 1) {
					m_LeftBtn.SetActive(true);
					m_BtnScrollView.gameObject.SetActive(false);
					JustOneLeftBtn();
				}
				else {
					m_BtnScrollView.gameObject.SetActive(false);
					m_LeftBtn.SetActive(true);
					m_Arrow.SetActive(true);
					leftBtnLabel.text = StrDictionary.GetSimpleString(1662126);
					UIEventListener.Get(m_LeftBtn).onClick = new UIEventListener.VoidDelegate(this.MoreBtnonClick);
				}
			}
		}
	}

	/// <summary>
	/// Labels and wires m_RightBtn with the same string ids the JieYuan right button uses, choosing
	/// unequip or equip by bIsEquiped.
	/// </summary>
	void InitBenYuanRightBtn(bool bIsEquiped) {
		if(bIsEquiped) {
			m_RightBtn.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662137);
			UIEventListener.Get(m_RightBtn).onClick = new UIEventListener.VoidDelegate(this.BenYuanUnEquipBtnOnClick);
		}
		else {
			m_RightBtn.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662151);
			UIEventListener.Get(m_RightBtn).onClick = new UIEventListener.VoidDelegate(this.BenYuanEnEquipBtnOnClick);
		}
	}

	/// <summary>
	/// Unlike the JieYuan handlers, this reads m_SelectBenYuanItem.Guid without a null check. It
	/// sends CG_EquipBenYuan and closes the popup.
	/// </summary>
	public void BenYuanEnEquipBtnOnClick(GameObject vObj) {
		Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_EquipBenYuan _cgAsk = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_EquipBenYuan();
		_cgAsk.Guid = m_SelectBenYuanItem.Guid;
		NetworkSystem.Instance.SendMessage(_cgAsk);
		ClosePopUI();
	}

	public void BenYuanUnEquipBtnOnClick(GameObject vObj) {
		Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_UnEquipBenYuan _cgAsk = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_UnEquipBenYuan();
		_cgAsk.Guid = m_SelectBenYuanItem.Guid;
		NetworkSystem.Instance.SendMessage(_cgAsk);
		ClosePopUI();
	}

	/// <summary>
	/// Closes UI_BY_TaoZhaung and UI_BenYuan, then opens UI_BYSJ and fires BenYuanSJSelectItem from
	/// its open callback. The lambda reads m_SelectBenYuanItem when the callback runs.
	/// </summary>
	public void BenYuanSJBtnOnClick(GameObject vObj) {
		UIManager.CloseUI(EUIID.UI_BY_TaoZhaung, true, false, null);
		UIManager.CloseUI(EUIID.UI_BenYuan, true, false, null);
		UIManager.ShowUI(EUIID.UI_BYSJ, new UIManager.OnOpenUIDelegate((bool bSync, object[] vParam) => {
			CEventManager.Instance.FireEvent<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit>(EEventType.BenYuanSJSelectItem, m_SelectBenYuanItem);
		}), new object[]{});
		ClosePopUI();
	}

	/// <summary>
	/// Same flow as the SJ handler, but it opens UI_BY_QH and fires BenYuanQHSelectItem.
	/// </summary>
	public void BenYuanQHBtnOnClick(GameObject vObj) {
		UIManager.CloseUI(EUIID.UI_BY_TaoZhaung, true, false, null);
		UIManager.CloseUI(EUIID.UI_BenYuan, true, false, null);
		UIManager.ShowUI(EUIID.UI_BY_QH, new UIManager.OnOpenUIDelegate((bool bSync, object[] vParam) => {
			CEventManager.Instance.FireEvent<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit>(EEventType.BenYuanQHSelectItem, m_SelectBenYuanItem);
		}), new object[]{});
		ClosePopUI();
	}

	/// <summary>
	/// Mirrors the JieYuan auction handler. The popup closes first, the IsInOtherWorld check can
	/// end the click there, and otherwise the item reaches the auction window tagged as BenYuan.
	/// </summary>
	public void BenYuanAuctionBtnOnClick(GameObject vObj) {
		ClosePopUI();
		if(ixlavo.hotfix.Utils.IsInOtherWorld(true, 0)) {
			return;
		}
		else {
			UIManager.ShowUI(EUIID.UI_GC_Auction, new UIManager.OnOpenUIDelegate((bool bSync, object[] vParam) => {
				CEventManager.Instance.FireEvent<object, EAuctionItemType>(EEventType.AuctionSellItem, (object)m_SelectBenYuanItem, EAuctionItemType.BenYuan);
			}), new object[]{});
			return;
		}
	}

	/// <summary>
	/// The popup and both BenYuan windows close before the null check, so they close even when no
	/// item is selected. The sell request's SellList gets just the one Guid.
	/// </summary>
	public void BenYuanSellBtnOnClick(GameObject vObj) {
		ClosePopUI();
		UIManager.CloseUI(EUIID.UI_BY_TaoZhaung, true, false, null);
		UIManager.CloseUI(EUIID.UI_BenYuan, true, false, null);
		if(m_SelectBenYuanItem != null) {
			Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_BenYuanSell_Ask _cgAsk = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_BenYuanSell_Ask();
			_cgAsk.SellList.Add(m_SelectBenYuanItem.Guid);
			NetworkSystem.Instance.SendMessage(_cgAsk);
		}
	}

	/// <summary>
	/// A faved item hides the left button and shows only the un-fav action, and bIsEquiped is not
	/// used. Otherwise both sides are built from bIsEquiped. m_SelectXingZhangItem is set first so
	/// the helpers can read it.
	/// </summary>
	public void InitXingZhangEquipBtn(Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit vItem, bool bIsEquiped, bool bIsFaved) {
		m_SelectXingZhangItem = vItem;
		if(bIsFaved) {
			m_LeftBtn.SetActive(false);
			InitXingZhangUnFavBtn();
		}
		else {
			InitXingZhangLeftBtn(bIsEquiped);
			InitXingZhangRightBtn(bIsEquiped);
		}
	}
}
