/*
 * Sets up the right-hand action button of an item popup by choosing its label and the click
 * handler it assigns through UIEventListener. InitItemRightBtn first checks whether the item is
 * shown from a treasure warehouse, a guild warehouse or a personal warehouse, in that order. Each
 * of those paths hides the left button and returns. Otherwise it may fill in expiry and
 * consumption labels for timed items, then switches on m_CommonData.Id to bind either a use
 * handler or a tip handler. The click handlers at the end close the popup and either use the item
 * or open another UI with parameters from m_CommonData.UseParamList.
 */
using Games.Item;
using Games.LogicObj;
using Shark;
using System;
using ixlavo.hotfix;
using UnityEngine;


public partial class ItemButtonLogic : ComponentBase
{
	#region privateMethod

    /// <summary>
    /// A non-negative warehouse index means that context applies, and an earlier context wins over
    /// a later one. onClick is assigned rather than added, so only the last SetItemUsedBtn call in
    /// a run takes effect. Paths that assign nothing leave whatever handler the button already had.
    /// m_SelectItem, m_CommonData and the three indexes must be set before this runs.
    /// </summary>
    private void InitItemRightBtn()
	{
		// The button is shown up front; only use type 2 below hides it again.
		m_RightBtn.SetActive(true);

		// The child "Label" must exist; otherwise Find returns null and the GetComponent call on
		// it throws.
		UILabel btnLabel = (UILabel)m_RightBtn.transform.Find("Label").GetComponent<UILabel>();

		//item in treasure warehouse
		if (m_TreasureWarehouseIndex >= 0)
		{
			// Only index 1 gets a label and the take-out handler. Other non-negative indexes still
			// hide the left button and return with the label and handler unchanged.
			if (m_TreasureWarehouseIndex == 1)
			{
				UIManager.SetLabel(btnLabel, StrDictionary.GetSimpleString(1662134));
				UIEventListener.Get(m_RightBtn).onClick = GetOutItemBtnClick;
			}

			m_LeftBtn.gameObject.SetActive(false);
			
			return;
		}

		if (m_GuildWarehouseIndex >= 0)
		{
			Shark.Tab_CommonItem tabCommonItem;
			//repository
			if (m_GuildWarehouseIndex == 0 && GameManager.gameManager.PlayerDataPool.BackPack.ItemList.Contains(m_SelectItem))
			{
				// Index 0 offers donation only for an item that is still in the backpack. If the
				// table lookup returns null, neither the guild panel nor a handler is set.
				tabCommonItem = DataInstance<Tab_CommonItem>.Instance.GetDataById(m_SelectItem.ItemId);
				if (tabCommonItem != null)
				{
					m_GuildWarehouse.SetActive(true);
					// The point text is a dictionary prefix followed by the table's UseParam, the
					// same for donation and exchange.
					m_GuildWarehousePoint.text = StrDictionary.GetSimpleString(1662139) + tabCommonItem.UseParam;

					UIManager.SetLabel(btnLabel, StrDictionary.GetSimpleString(1662140));
					UIEventListener.Get(m_RightBtn).onClick = OnDonationBtnClick;
				}
			}
			else if (m_GuildWarehouseIndex == 1)
			{
				tabCommonItem = DataInstance<Tab_CommonItem>.Instance.GetDataById(m_SelectItem.ItemId);
				if (tabCommonItem != null)
				{
					m_GuildWarehouse.SetActive(true);
					m_GuildWarehousePoint.text = StrDictionary.GetSimpleString(1662139) + tabCommonItem.UseParam;

					UIManager.SetLabel(btnLabel, StrDictionary.GetSimpleString(1662141));
					UIEventListener.Get(m_RightBtn).onClick = OnExchangeBtnClick;
				}
			}

			// Every guild warehouse path, including ones that matched no branch, hides the left
			// button and stops here.
			m_LeftBtn.gameObject.SetActive(false);

			return;
		}
		
		if (m_WarehouseIndex >= 0)
		{
			// Backpack membership decides the direction. An item still in the backpack can be
			// stored; anything else is treated as already stored and offered for removal.
			if (GameManager.gameManager.PlayerDataPool.BackPack.ItemList.Contains(m_SelectItem))
			{
				UIManager.SetLabel(btnLabel, StrDictionary.GetSimpleString(1662142));
				// This activates the "In" or "Out" child; neither one is turned off anywhere in
				// this method.
				m_RightBtn.transform.Find("In").gameObject.SetActive(true);

				UIEventListener.Get(m_RightBtn).onClick = OnAddWarehouseBtnClick;
			}
			else
			{
				UIManager.SetLabel(btnLabel, StrDictionary.GetSimpleString(1662134));
				m_RightBtn.transform.Find("Out").gameObject.SetActive(true);

				UIEventListener.Get(m_RightBtn).onClick = OnRemoveWarehouseBtnClick;
			}
			m_LeftBtn.gameObject.SetActive(false);

			return;
		}

		//treasure item
		if (m_SelectItem.GetCommonItemTab.ExistTime != -1 && m_SelectItem.GetCommonItemTab.ExistTime < 0)
		{
			//date create
			DateTime createTime = new DateTime(ServerTimeHelper.CurServerTime * TimeSpan.TicksPerMillisecond - TimeSpan.TicksPerDay);
			//date expired
			int expiredTime = -m_SelectItem.GetCommonItemTab.ExistTime;
			// A negative ExistTime other than -1 encodes an expiry date. After negation,
			// expiredTime / 10000 plus 2000 gives the year, the hundreds pair gives the month and
			// the last two digits give the day. DateTime throws if the month or day digits are out
			// of range. createTime is the server time in milliseconds converted to ticks and moved
			// back one day.
			DateTime expiredTimeStamp = new DateTime(expiredTime / 10000 + 2000, (expiredTime / 100) % 100, expiredTime % 100);
			// This branch is taken when the encoded expiry falls before that shifted server time.
			if (expiredTimeStamp < createTime)
			{
				// A missing treasure row returns at once, which skips the default button label and
				// the whole use-type switch.
				Tab_BagTreasure tabBagTreasure = DataInstance<Tab_BagTreasure>.Instance.GetDataById(m_SelectItem.ItemId);
				if (tabBagTreasure == null)
					return;

				// When GetIsConsumption holds, the completed text is shown with an NGUI colour
				// prefix. Both counts show the required amount ParamList[0], for example 100/100.
				if (m_SelectItem.GetIsConsumption())
				{
					m_ExpireTime.text = "[00C200FF]" + StrDictionary.GetSimpleString(1662143);
					m_MoneyLabel.text = StrDictionary.GetSimpleString(1662144) + tabBagTreasure.ParamList[0] + "/" + tabBagTreasure.ParamList[0];

					m_ExpireTime.gameObject.SetActive(true);
					m_MoneyLabel.gameObject.SetActive(true);
				}
				else
				{
					// Without consumption, only the expiry text is shown and the money label stays
					// as it was.
					m_ExpireTime.text = StrDictionary.GetSimpleString(1662145);
					m_ExpireTime.gameObject.SetActive(true);
				}
			}
			else
			{
				Tab_BagTreasure tabBagTreasure = DataInstance<Tab_BagTreasure>.Instance.GetDataById(m_SelectItem.ItemId);
				if (tabBagTreasure == null)
					return;
				// Below the required amount, the remaining time and today's progress are shown.
				// Otherwise the same completed display as the expired branch is used.
				if (GameManager.gameManager.PlayerDataPool.TodayConsumption < tabBagTreasure.ParamList[0])
				{
					long todayConsumption = GameManager.gameManager.PlayerDataPool.TodayConsumption;
					TimeSpan span = expiredTimeStamp - createTime;
					// TimeSpan.Hours is only the hour component, 0 to 23, not TotalHours. When it
					// is 0, only minutes are shown.
					if (span.Hours > 0)
						m_ExpireTime.text = StrDictionary.GetSimpleString(1662146)
							                + span.Hours
							                + StrDictionary.GetSimpleString(1662056)
							                + span.Minutes
							                + StrDictionary.GetSimpleString(1662057);
					else
					{
						int minute = span.Minutes;
						// A zero minute component is raised to 1, so 40 seconds left reads as 1
						// minute instead of 0.
						if (span.Minutes == 0)
							minute = 1;
						m_ExpireTime.text = StrDictionary.GetSimpleString(1662146)
							                + minute
							                + StrDictionary.GetSimpleString(1662057);
					}
					
					// Progress reads as today's consumption over ParamList[0], for example 30/100.
					m_MoneyLabel.text = StrDictionary.GetClientDictionaryString("#{1669146}") + todayConsumption.ToString() + "/" + tabBagTreasure.ParamList[0];
				}
				else
				{
					m_ExpireTime.text = "[00C200FF]" + StrDictionary.GetSimpleString(1662143);
					m_MoneyLabel.text = StrDictionary.GetSimpleString(1662144) + tabBagTreasure.ParamList[0] + "/" + tabBagTreasure.ParamList[0];
				}
				// Both labels are shown on this branch whichever text was chosen.
				m_ExpireTime.gameObject.SetActive(true);
				m_MoneyLabel.gameObject.SetActive(true);
			}
		}

		// This is the default label for every use type below; none of the switch cases changes it.
		UIManager.SetLabel(btnLabel, StrDictionary.GetSimpleString(1662147));
		
		int nCurrentLevel = GameManager.gameManager.PlayerDataPool.AttrData.Level;

        int nAdvLevel = GameManager.gameManager.PlayerDataPool.RealmData.AdvancedData.ID;

        // m_CommonData.Id selects the use behaviour. An Id with no case leaves the button visible
        // with the default label and binds no new handler.
        switch (m_CommonData.Id)
		{
			case 1:
				// Level is tested before advancement, so when both fall short the level tip wins.
				// If the advancement row is missing, the break leaves no handler assigned in this
				// call.
				if (nCurrentLevel >= m_SelectItem.GetCommonItemTab.MinLevelRequire && nAdvLevel >= m_SelectItem.GetCommonItemTab.MinAdvRequire)
				{
					SetItemUsedBtn(UsedBtnOnClick);
					return;
				}
				else if (nCurrentLevel < m_SelectItem.GetCommonItemTab.MinLevelRequire)
				{
					// The tip id and message are stored on the instance together with binding
					// TipBtnOnClick.
					m_StrId = 37001;
					m_Message = Utils.GetLvlString(m_SelectItem.GetCommonItemTab.MinLevelRequire, true);
					SetItemUsedBtn(TipBtnOnClick);
					return;
				}
				else if (nAdvLevel < m_SelectItem.GetCommonItemTab.MinAdvRequire)
				{
					Tab_AdvancedBase tabAdvanced = DataInstance<Tab_AdvancedBase>.Instance.GetDataById(m_SelectItem.GetCommonItemTab.MinAdvRequire);
					if (tabAdvanced != null)
					{
						m_StrId = 37000;
						m_Message = tabAdvanced.Name;
						SetItemUsedBtn(TipBtnOnClick);
						return;
					}
				}
				break;

			case 2://NormalItem
				// Use type 2 has no use action, so the right button is hidden.
				m_RightBtn.SetActive(false);
				break;

			case 3://MicroSkill
				// Cases 3 to 14 follow m_SkillIndex = (Id - 3) / 3 and m_ShenTongIndex = (Id - 3)
				// % 3. For example, Id 10 gives 7 / 3 = 2 and 7 % 3 = 1, matching case 10.
				m_SkillIndex = 0;
				m_ShenTongIndex = 0;
				SetItemUsedBtn(SkillUsedBtnOnClick);
				break;

			case 4:
				m_SkillIndex = 0;
				m_ShenTongIndex = 1;
				SetItemUsedBtn(SkillUsedBtnOnClick);
				break;

			case 5:
				m_SkillIndex = 0;
				m_ShenTongIndex = 2;
				SetItemUsedBtn(SkillUsedBtnOnClick);
				break;

			case 6:
				m_SkillIndex = 1;
				m_ShenTongIndex = 0;
				SetItemUsedBtn(SkillUsedBtnOnClick);
				break;

			case 7:
				m_SkillIndex = 1;
				m_ShenTongIndex = 1;
				SetItemUsedBtn(SkillUsedBtnOnClick);
				break;

			case 8:
				m_SkillIndex = 1;
				m_ShenTongIndex = 2;
				SetItemUsedBtn(SkillUsedBtnOnClick);
				break;

			case 9:
				m_SkillIndex = 2;
				m_ShenTongIndex = 0;
				SetItemUsedBtn(SkillUsedBtnOnClick);
				break;

			case 10:
				m_SkillIndex = 2;
				m_ShenTongIndex = 1;
				SetItemUsedBtn(SkillUsedBtnOnClick);
				break;

			case 11:
				m_SkillIndex = 2;
				m_ShenTongIndex = 2;
				SetItemUsedBtn(SkillUsedBtnOnClick);
				break;

			case 12:
				m_SkillIndex = 3;
				m_ShenTongIndex = 0;
				SetItemUsedBtn(SkillUsedBtnOnClick);
				break;

			case 13:
				m_SkillIndex = 3;
				m_ShenTongIndex = 1;
				SetItemUsedBtn(SkillUsedBtnOnClick);
				break;

			case 14:
				m_SkillIndex = 3;
				m_ShenTongIndex = 2;
				SetItemUsedBtn(SkillUsedBtnOnClick);
				break;

			case 15://ShoutBox
				SetItemUsedBtn(ShoutBtnOnClick);
				break;

			case 16:
				// This uses the same gate and tip as cases 1000 to 1014.
				if (CheckUseLogic(m_RightBtn, EFunctionOpenID.MidasShenBing))
				{
					SetItemUsedBtn(ShenBingBtnOnClick);
				}
				else
				{
					m_StrId = 2459;
					m_Message = "";
					SetItemUsedBtn(TipBtnOnClick);
				}
				
				break;

			case 17:
				SetItemUsedBtn(XunZhangBtnOnClick);
				break;
			case 30:
				SetItemUsedBtn(LowRollBtnOnClick);
				break;
			case 31:
				SetItemUsedBtn(HighRollBtnOnClick);
				break;

			#region Other

			case 18:
				SetItemUsedBtn(ItemXiLianBtnOnClick);
				break;

			case 19:
				SetItemUsedBtn(ItemQiLingBtnOnClick);
				break;

			case 20:
				SetItemUsedBtn(ItemXiangQianBtnOnClick);
				break;

			case 21:
				// The gate reads the OwnerHead bit from the player's function-open flags.
				if (BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)EFunctionOpenID.OwnerHead))
				{
					SetItemUsedBtn(ItemShiZhuangBtnOnClick);
				}
				else
				{
					// Unlike the other tips, this one sets m_StrId to -1 and puts the text in
					// m_Message itself.
					m_StrId = -1;
					m_Message = StrDictionary.GetSimpleString(1662148);
					SetItemUsedBtn(TipBtnOnClick);
				}
				break;

			case 27:
				SetItemUsedBtn(ItemZongZiBtnOnClick);
				break;

			case 28:
				SetItemUsedBtn(ZhuHunBtnOnClick);
				break;

			case 29:
				SetItemUsedBtn(ItemRandShopItemBtnOnClick);
				break;

			case 22:
				SetItemUsedBtn(ItemHuanYiBtnOnClick);
				break;

			case 23:
				SetItemUsedBtn(ItemFriendBtnOnClick);
				break;

			case 24:
				SetItemUsedBtn(ItemCollectBtnOnClick);
				break;

			case 100:
				SetItemUsedBtn(AutoFindWayBtnOnClick);
				break;

			case 201:
			case 202:
			case 203:
			case 299:
			case 200:
				// For these Ids, UseParamList[0] names the target UI. bOpen becomes true only when
				// that UI needs no gate or its function-open bit is set, and only then is the
				// generic open handler bound.
				bool bOpen = false;
				switch (m_CommonData.UseParamList[0])
				{
					case (int)EUIID.UI_Activity:
						// The activity UI is gated on the OwnerHead bit.
						if (BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)EFunctionOpenID.OwnerHead))
						{
							bOpen = true;
						}
						else
						{
							m_StrId = 37002;
							m_Message = string.Empty;
							SetItemUsedBtn(TipBtnOnClick);
						}
						break;
					case (int)EUIID.UI_AbilityRank:
						bOpen = true;
						break;
					case (int)EUIID.UI_Vitality:
						if (BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)EFunctionOpenID.Vitality))
						{
							bOpen = true;
						}
						else
						{
							m_StrId = 37003;
							m_Message = string.Empty;
							SetItemUsedBtn(TipBtnOnClick);
						}
						break;
					case (int)EUIID.UI_ShenBing:
						if (BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)EFunctionOpenID.PetTab))
						{
							bOpen = true;
						}
						else
						{
							m_StrId = 37009;
							m_Message = string.Empty;
							SetItemUsedBtn(TipBtnOnClick);
						}
						break;
					case (int)EUIID.UI_JingDian:
						if (BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)EFunctionOpenID.ClassicPlot))
						{
							bOpen = true;
						}
						else
						{
							m_StrId = 37004;
							m_Message = string.Empty;
							SetItemUsedBtn(TipBtnOnClick);
						}
						break;
					case (int)EUIID.UI_Market:
						bOpen = true;
						break;
					case (int)EUIID.UI_JumpActivity:
						// The jump-activity UI binds its own handler and leaves bOpen false. A UI
						// id not listed in this switch binds nothing.
						SetItemUsedBtn(JumpActivityUIBtnOnClick);
						break;

				}
				if (bOpen)
				{
					SetItemUsedBtn(OpenUIBtnOnClick);
				}
				
				break;

			#endregion
			#region CopyScene
			case 300:
			case 301:
			case 302:
			case 303:
			case 304:
			case 305:
			case 306:
			case 307:
			case 308:
			case 309:
			case 310:
			case 311:
			case 312:
				SetItemUsedBtn(CopySceneBtnOnClick);
				break;
			#endregion
			#region HeCheng
			case 400:
				SetItemUsedBtn(HeChengBtnOnClick);
				break;

			#endregion
			case 401:
				SetItemUsedBtn(EquipHeChengBtnOnClick);
				break;
			case 402:
				SetItemUsedBtn(TouXiangKuangBtnOnClick);
				break;
			case 403:
				SetItemUsedBtn(DuiHuaPaoBtnOnClick);
				break;

			#region starsoul
			case 500:
			case 501:
			case 502:
			case 503:
			case 504:
			case 505:
			case 506:
			case 507:
			case 508:
			case 509:
			case 510:
				// UseParamList[1] picks soul family 1 to 4; the four tests compare one value, so
				// at most one matches. Family 2 has no tip fallback, so when it is locked, or for
				// any other value, nothing is bound.
				if (m_CommonData.UseParamList[1] == 1)
				{
					if (CheckUseLogic(m_RightBtn, EFunctionOpenID.StarSoulGreen))
					{
						SetItemUsedBtn(StarSoulBtnOnClick);
					}
					else
					{
						m_StrId = 37007;
						m_Message = string.Empty;
						SetItemUsedBtn(TipBtnOnClick);
					}
				}
				if (m_CommonData.UseParamList[1] == 2)
				{
					//golden soul open
					if (CheckUseLogic(m_RightBtn, EFunctionOpenID.StarSoulGold))
					{
						SetItemUsedBtn(StarSoulBtnOnClick);
					}
				}
				if (m_CommonData.UseParamList[1] == 3)
				{
					//crystal soul
					if (CheckUseLogic(m_RightBtn, EFunctionOpenID.CrystalGreen))
					{
						SetItemUsedBtn(StarSoulBtnOnClick);
					}
					else
					{
						m_StrId = 37005;
						m_Message = string.Empty;
						SetItemUsedBtn(TipBtnOnClick);
					}
				}
				if (m_CommonData.UseParamList[1] == 4)
				{
					//dragon crystal soul
						if (CheckUseLogic(m_RightBtn, EFunctionOpenID.DragonCrystalGreen))
						{
							SetItemUsedBtn(StarSoulBtnOnClick);
						}
						else
						{
							m_StrId = 37006;
							m_Message = string.Empty;
							SetItemUsedBtn(TipBtnOnClick);
						}
				}
				break;
			#endregion
			#region pet
			case 600:
			case 601:
			case 602:
				if (CheckUseLogic(m_RightBtn, EFunctionOpenID.PetTab))
				{
					SetItemUsedBtn(PetBtnOnClick);
				}
				else
				{
					m_StrId = 37009;
					m_Message = string.Empty;
					SetItemUsedBtn(TipBtnOnClick);
				}
				break;
			#endregion

			#region Zuoji
			case 603:
				if (CheckUseLogic(m_RightBtn, EFunctionOpenID.PetTab))
				{
					SetItemUsedBtn(ZuoJiShouHunBtnOnClick);
				}
				else
				{
					m_StrId = 37009;
					m_Message = string.Empty;
					SetItemUsedBtn(TipBtnOnClick);
				}
				break;
			case 604:
				if (CheckUseLogic(m_RightBtn, EFunctionOpenID.PetTab))
				{
					SetItemUsedBtn(ZuoJiJiNengBtnOnClick);
				}
				else
				{
					m_StrId = 37009;
					m_Message = string.Empty;
					SetItemUsedBtn(TipBtnOnClick);
				}
				break;
			#endregion

			#region bloodMix
			case 700:
				if (CheckUseLogic(m_RightBtn, EFunctionOpenID.BloodUpgrade))
				{
					SetItemUsedBtn(BloodLevelUpBtnOnClick);
				}
				else
				{
					m_StrId = 37010;
					m_Message = string.Empty;
					SetItemUsedBtn(TipBtnOnClick);
				}
				break;
			case 701:
				if (CheckUseLogic(m_RightBtn, EFunctionOpenID.BloodUpgrade))
				{
					SetItemUsedBtn(BloodMixBtnOnClick);
				}
				else
				{
					m_StrId = 37010;
					m_Message = string.Empty;
					SetItemUsedBtn(TipBtnOnClick);
				}
				break;
			#endregion

			case 800:
			case 801:
            case 802:
				// Cases 800 to 802 are gated on the BahamutBoss bit and show tip 37010 when it is
				// closed.
				if (CheckUseLogic(m_RightBtn, EFunctionOpenID.BahamutBoss))
				{
					SetItemUsedBtn(WorldBossBtnClick);
				}
				else
				{
					m_StrId = 37010;
					m_Message = string.Empty;
					SetItemUsedBtn(TipBtnOnClick);
				}
				break;
			case 803:
				SetItemUsedBtn(OnYiLuoZhanJingBtnClick);
				break;
			case 900:
				SetItemUsedBtn(XunBaoBtnOnClick);
				break;
			case 901:
				SetItemUsedBtn(RuneXunbaoBtnOnClick);
				break;
			case 1000:
			case 1001:
			case 1002:
			case 1003:
			case 1004:
			case 1005:
			case 1006:
			case 1007:
			case 1008:
			case 1009:
			case 1010:
			case 1011:
            case 1012:
            case 1013:
            case 1014:
                // This uses the same gate and tip as case 16.
                if (CheckUseLogic(m_RightBtn, EFunctionOpenID.MidasShenBing))
				{
					SetItemUsedBtn(ShenBingBtnOnClick);
				}
				else
				{
					m_StrId = 2459;
					m_Message = "";
					SetItemUsedBtn(TipBtnOnClick);
				}
				break;
			#region NewVersion
			case 1101:
				// Case 1101 checks StarSoulGreen, while 1102 and 1103 check MagicSoul; all three
				// show tip 37007 when locked.
				if (CheckUseLogic(m_RightBtn, EFunctionOpenID.StarSoulGreen))
				{
					SetItemUsedBtn(SuiCongJingPoBtnOnClick);
				}
				else
				{
					m_StrId = 37007;
					m_Message = string.Empty;
					SetItemUsedBtn(TipBtnOnClick);
				}
				break;
			case 1102:
				if (CheckUseLogic(m_RightBtn, EFunctionOpenID.MagicSoul))
				{
					SetItemUsedBtn(SuiCongShenHunBtnOnClick);
				}
				else
				{
					m_StrId = 37007;
					m_Message = string.Empty;
					SetItemUsedBtn(TipBtnOnClick);
				}
				break;
			case 1103:
				if (CheckUseLogic(m_RightBtn, EFunctionOpenID.MagicSoul))
				{
					SetItemUsedBtn(SuiCongJingYanDanBtnOnClick);
				}
				else
				{
					m_StrId = 37007;
					m_Message = string.Empty;
					SetItemUsedBtn(TipBtnOnClick);
				}
				break;
			case 1104:
				SetItemUsedBtn(SuiCongShuiPianBtnOnClick);
				break;
			case 1105:
				SetItemUsedBtn(VipProbationOnClick);
				break;
			case 1106:
				SetItemUsedBtn(GiftsOnClick);
				break;
			case 25:
				SetItemUsedBtn(GuildBossItemBtnOnClick);
				break;
			
			case 26:
				SetItemUsedBtn(TianFuBtnClick);
				break;
			case 1200:
				SetItemUsedBtn(ChangJobBtnOnClick);
				break;
			case 1201: 
				SetItemUsedBtn(ChangeJob5BtnOnClick);
				break;
			case 1107:
				SetItemUsedBtn(ShowChangeMenPaiUI);
				break;
			case 1108:
				SetItemUsedBtn(ShowShenShouAddSelectCountPanel);
				break;
			case 1109:
				SetItemUsedBtn(ShowChangeNameUI);
				break;
			case 1110:
				SetItemUsedBtn(ShowArtifactLevelUpUI);
				break;
			case 1111:
				SetItemUsedBtn(ShowArtifactUI);
				break;
            case 1300:
                SetItemUsedBtn(BenYuanHeChengBtnOnClick);
                break;
            case 1301:
                SetItemUsedBtn(BenYuanStepUpBtnOnClick);
                break;
            case 1400:
                SetItemUsedBtn(LingBaoItemDecompose);
                break;
			case 1401:
				SetItemUsedBtn(LingBaoItemSelect);
				break;
			case 1402:
				SetItemUsedBtn(LingBaoQiLingItemSelect);
				break;
			case 1500:
				SetItemUsedBtn(FlowerBtnOnClick);
				break;
			case 1600:
				SetItemUsedBtn(QiLingQHBtnOnClick);
				break;
			case 1601:
				SetItemUsedBtn(SanShengQHBtnOnClick);
				break;
			case 1602:
				SetItemUsedBtn(ShengLingJieBtnOnClick_0);
				break;
			case 1603:
				SetItemUsedBtn(ShengLingJieBtnOnClick_1);
				break;
			case 1604:
				SetItemUsedBtn(ShengLingJieBtnOnClick_2);
				break;
			case 1605:
				SetItemUsedBtn(ShengLingJieBtnOnClick_3);
				break;
			case 1606:
				SetItemUsedBtn(ShengLingJieBtnOnClick_4);
				break;
			case 1607:
				SetItemUsedBtn(ShengLingJieBtnOnClick_5);
				break;
			case 1608:
				SetItemUsedBtn(ShengLingJieBtnOnClick_6);
				break;
			case 1609:
				SetItemUsedBtn(ShengLingJieBtnOnClick_7);
				break;
			case 1610:
				SetItemUsedBtn(ShengLingJieBtnOnClick_8);
				break;
			case 1611:
				SetItemUsedBtn(ShengLingJieBtnOnClick_9);
				break;
			case 1810:
				SetItemUsedBtn(JieSoulBtnOnClick_0);
				break;
			case 1811:
				SetItemUsedBtn(JieSoulBtnOnClick_1);
				break;
			case 1812:
				SetItemUsedBtn(JieSoulBtnOnClick_2);
				break;
			case 1813:
				SetItemUsedBtn(JieSoulBtnOnClick_3);
				break;
			case 1814:
				SetItemUsedBtn(JieSoulBtnOnClick_4);
				break;
			case 1815:
				SetItemUsedBtn(JieSoulBtnOnClick_5);
				break;
			case 1700:
				SetItemUsedBtn(PeiShiUsedBtnOnClick);
				break;
			case 1900:
				SetItemUsedBtn(BlessingBtnOnClick);
				break;
            case 1851:
                SetItemUsedBtn(JieYuanCompoundBtnOnClick_0);
                break;
            // Case 1850 binds _1 and case 1851 binds _0, so the handler suffix follows the value,
            // not the order in which the cases are written.
            case 1850:
                SetItemUsedBtn(JieYuanCompoundBtnOnClick_1);
                break;
            case 1852:
                SetItemUsedBtn(JieYuanCompoundBtnOnClick_2);
                break;
            case 1853:
                SetItemUsedBtn(JieYuanCompoundBtnOnClick_3);
                break;
            case 2000:
                SetItemUsedBtn(XingHunLevelUpBtnOnClick);
                break;
            case 2001:
                SetItemUsedBtn(ItemZhuanJingBtnOnClick);
                break;
            case 2002:
                SetItemUsedBtn(ItemZhuanJingResetBtnOnClick);
                break;
            case 1112:
                SetItemUsedBtn(StarSoulFeiShengBtnOnClick);
                break;
			case 2100:
				SetItemUsedBtn(DiamondCuiLian);
				break;
			case 2101:
				SetItemUsedBtn(DiamondStrengthen);
				break;
            case 2102:
				SetItemUsedBtn(OnShenShiKuangMaiBtnClick);
				break;
			#endregion

		}
	}

	/// <summary>
	/// This replaces the button's onClick, so it discards any handler bound earlier, including one
	/// from a previous popup.
	/// </summary>
	private void SetItemUsedBtn(UIEventListener.VoidDelegate OnClick)
	{
		UIEventListener.Get(m_RightBtn).onClick = OnClick;
	}

	//@use item
	private void UsedBtnOnClick(GameObject go)
	{
		Obj_MainPlayer Player = Singleton<ObjManager>.GetInstance().MainPlayer;

		if (Player != null)
		{
			// Batch use applies only to stacks above one whose table row allows it; otherwise
			// exactly one item is used.
			if (m_SelectItem.ItemCount > 1 && m_SelectItem.GetCommonItemTab.IsCanBatchUse)
			{
				BatchUsedBtnOnClick(go);
			}
			else
			{
				Player.UseItem(m_SelectItem, 1, false);
			}
		}

		// The popup is closed even when there is no main player.
		ClosePopUI();
	}

	//@use batch item
	private void BatchUsedBtnOnClick(GameObject go)
	{
		Obj_MainPlayer Player = Singleton<ObjManager>.GetInstance().MainPlayer;

		if (Player != null)
		{
			// The item tips UI is closed before the batch popup opens. Player.UseItem is handed to
			// PopBatchUsed as the callback for the chosen count.
			UIManager.CloseUI((int)EUIID.UI_ItemTips);

            PopBatchUsed.OpenPopBatchUsedUI(m_SelectItem,
                                            Player.UseItem,
                                            PopBatchUsed.BatchTipType.Use);
		}

		ClosePopUI();

		// The sound plays even when there is no main player.
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);
    }

	//@open star soul UI
	private void StarSoulBtnOnClick(GameObject go)
	{
		// When CheckFunctionOpen fails, the popup stays open and nothing else happens.
		if (!CheckFunctionOpen())
			return;

		ClosePopUI();
		
		// UseParamList must hold at least three entries: [0] is the UI id, and [1] and [2] are
		// forwarded with StarSoulUILogic.ItemButtonOnClick.
		UIManager.ShowUI(m_CommonData.UseParamList[0], StarSoulUILogic.ItemButtonOnClick, m_CommonData.UseParamList[1], m_CommonData.UseParamList[2]);
	}

	/// <summary>
	/// This handler only checks the function gate and closes the popup; it opens no UI.
	/// </summary>
	private void BloodBtnOnClick(GameObject go)
	{
		if (!CheckFunctionOpen())
			return;

		ClosePopUI();
	}

	private void PetBtnOnClick(GameObject go)
	{
		if (!CheckFunctionOpen())
			return;

		ClosePopUI();

		// This follows the star soul pattern, but the callback is
		// PetTabCtrlLogic.ItemButtonOnClick; it also needs three UseParamList entries.
		UIManager.ShowUI(m_CommonData.UseParamList[0], PetTabCtrlLogic.ItemButtonOnClick, m_CommonData.UseParamList[1], m_CommonData.UseParamList[2]);
	}

	#endregion

}
