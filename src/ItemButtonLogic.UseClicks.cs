/*
 * Handlers for the action buttons on the item popup, each bound to one kind of usable item. A
 * handler usually passes a gate first: CheckFunctionOpen, a bit in PlayerDataPool.FunctionOpen,
 * CheckUseLogic on m_RightBtn, or a level or job test. It then closes the popup and opens a target
 * UI through UIManager.ShowUI, or sends a network request instead. The callbacks handed to ShowUI
 * set PlayerDataPool fields, fire CEventManager events or pass a tab number to
 * UIManager.AddCacheUIInfo. All handlers read shared state: m_SelectItem,
 * m_CommonData.UseParamList, the skill indices, m_RightBtn, and m_StrId and m_Message.
 */
using Shark;
using UnityEngine;
using Games.Item;
using GameCmd;
using System.Collections.Generic;
using Lidgren.Network;
using Games.LogicObj;
using Games.Mission;
using Games.GlobeDefine;

public partial class ItemButtonLogic : ComponentBase
{
    /// <summary>
    /// Opens no UI. After the gate and closing the popup, it only fires a channel-change event
    /// asking for the world chat channel.
    /// </summary>
    private void ShoutBtnOnClick(GameObject go)
    {
        if (!CheckFunctionOpen())
            return;

        ClosePopUI();
        CEventManager.Instance.FireEvent(EEventType.EET_CHANGE_CHANNAL, EChannalType.ECHAT_CHANNEL_WORLD);
    }

    /// <summary>
    /// UseParamList[0] is the UI to open and UseParamList[1] is the extra argument that goes along
    /// with WorldBossUILogic.OnItemBtnClick, so the item's parameter list must hold at least two
    /// entries.
    /// </summary>
    private void WorldBossBtnClick(GameObject go)
    {
        if (!CheckFunctionOpen())
            return;

        ClosePopUI();

        UIManager.ShowUI(m_CommonData.UseParamList[0], WorldBossUILogic.OnItemBtnClick, m_CommonData.UseParamList[1]);
    }

    //打开天赋
    private void TianFuBtnClick(GameObject go)
    {
        if (!CheckFunctionOpen())
            return;

        ClosePopUI();

        // The callback ignores both of its arguments and only fires OnClickTalentItemButton.
        UIManager.ShowUI(UIInfo.TalentUI, delegate(bool bSucc , object[] obj)
        {
            CEventManager.Instance.FireEvent(EEventType.OnClickTalentItemButton);
        });
    }

    //自动寻路
    private void AutoFindWayBtnOnClick(GameObject go)
    {
        if (!CheckFunctionOpen())
            return;

        ClosePopUI();

        // The tip is shown before the path is built, so it appears even if no path can be found.
        MessageTipManager.ShowTips(11651);

        // Reads entries 0, 3 and 4, so UseParamList needs at least five entries. Entries 3 and 4
        // are stored in hundredths: 12550 becomes 125.5f. Entry 0 is cast to int for the first
        // constructor argument, and -1 fills the last one.
        AutoSearchPoint vPoint = new AutoSearchPoint((int)m_CommonData.UseParamList[0], m_CommonData.UseParamList[3] / 100.0f,
                                    m_CommonData.UseParamList[4] / 100.0f, -1);

        vPoint.ChangeSenceType = 2;

        // OnSelectNPC is registered as the completion callback, and UseParamList[1] is passed
        // alongside it.
        GameManager.gameManager.AutoSearch.BuildPath(vPoint, true, true, 2, OnSelectNPC, m_CommonData.UseParamList[1]);
    }

    private void OnSelectNPC(object[] vParams)
    {
        // vParams[0] must be a boxed int; any other type makes this unboxing cast throw.
        int vNpcId = (int)vParams[0];
        Obj_Character vNpc = Singleton<ObjManager>.Instance.FindObjCharacterInSceneByRoleBaseId(vNpcId, true);

        // When no character with that role base id is found in the scene, nothing is selected and
        // no message is shown.
        if (vNpc != null)
            Singleton<ObjManager>.Instance.MainPlayer.OnSelectTarget(vNpc, true);
    }

    //打开UI
    private void OpenUIBtnOnClick(GameObject go)
    {
        if (!CheckFunctionOpen())
            return;

        ClosePopUI();

        UIManager.ShowUI(m_CommonData.UseParamList[0]);
    }

    //转职按钮
    private void ChangJobBtnOnClick(GameObject vObj)
    {
        // Takes the last decimal digit of ChangeJobId. For example, ChangeJobId 23 with level 350
        // opens ChangeJobUI. Level 349 or a digit below 3, as in 22, shows tip 37020. In both of
        // these cases ClosePopUI runs afterwards.
        if (GameManager.gameManager.PlayerDataPool.ChangeJobId % 10 >= 3 
            && GameManager.gameManager.PlayerDataPool.AttrData.Level >= 350)
        {
            // A last digit of 4 or more, as in 24, shows tip 37021 and returns before ClosePopUI,
            // so the popup stays open.
            if (GameManager.gameManager.PlayerDataPool.ChangeJobId % 10 >= 4)
            {
                MessageTipManager.ShowTips(37021);
                return;
            }
            UIManager.ShowUI(UIInfo.ChangeJobUI);
        }
        else
        {
            MessageTipManager.ShowTips(37020);
        }

        ClosePopUI();
    }

    /// <summary>
    /// Follows the same digit rule as ChangJobBtnOnClick one step higher. It needs a digit of at
    /// least 4 and level 480. A digit of 5 or more shows tip 98211 instead of opening ChangeJobUI.
    /// </summary>
    private void ChangeJob5BtnOnClick(GameObject vObj)
    {
        if (GameManager.gameManager.PlayerDataPool.ChangeJobId % 10 >= 4
            && GameManager.gameManager.PlayerDataPool.AttrData.Level >= 480)
        {
            if (GameManager.gameManager.PlayerDataPool.ChangeJobId % 10 >= 5)
            {
                MessageTipManager.ShowTips(98211);
                return;
            }
            UIManager.ShowUI(UIInfo.ChangeJobUI);
        }
        else
        {
            MessageTipManager.ShowTips(37020);
        }
    }

    //礼包
    private void GiftsOnClick(GameObject vObj)
    {
        // Only items that have a Tab_BagTreasure row react. Without a row the click does nothing,
        // and the popup is left as it is.
        Tab_BagTreasure TreasureData = DataInstance<Tab_BagTreasure>.Instance.GetDataById(m_SelectItem.ItemId);
        if (TreasureData != null)
        {
            // The item's MinLevelRequire is compared with the player's level. A requirement of 60
            // for a level 59 player shows tip 11618 and stops before any UI is closed.
            if (m_SelectItem.GetCommonItemTab.MinLevelRequire > GameManager.gameManager.PlayerDataPool.AttrData.Level)
            {
                MessageTipManager.ShowTips(11618);
                return;
            }
            UIManager.CloseUI(UIInfo.ShenBingEnchanceUI, true);
            UIManager.CloseUI(UIInfo.ItemTooltipsUI, true);

            // Safe, random and shop packs send a request carrying the item id to the server.
            // Select and buy packs open their panels, and the panels' callbacks announce the item
            // id. Any other BagType falls through after the two UIs have already been closed.
            switch (TreasureData.BagType)
            {
                case (int)BagTreasureType.BAGTREASURE_TYPE_SAFE:           // 安全包
                case (int)BagTreasureType.BAGTREASURE_TYPE_RANDOM:         // 幸运宝箱包
                case (int)BagTreasureType.BAGTREASURE_TYPE_SHOP:           // 商务包
                    {
                        GC_DispatchEventList.GC_SearchFriend_Ret.CG_BagTreasure_Ask info = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_BagTreasure_Ask();
                        info.ItemId = m_SelectItem.ItemId;
                        NetworkSystem.Instance.SendMessage(info);
                        break;
                    }
                case (int)BagTreasureType.BAGTREASURE_TYPE_SELECT:         // 自选包
                    {
                        UIManager.ShowUI(UIInfo.SelectsOnlyGiftUI, InitSelectGiftPanel);
                        break;
                    }
                case (int)BagTreasureType.BAGTREASURE_TYPE_BUY:            // 商城包
                    {
                        UIManager.ShowUI(UIInfo.BuyOnlyGiftUI, InitBuyGiftPanel);
                        break;
                    }
            }
        }
    }

    /// <summary>
    /// m_SelectItem is read when the callback runs, not when the click happened. The item id sent
    /// is therefore whatever is selected at that moment.
    /// </summary>
    private void InitBuyGiftPanel(bool bSuccess, object[] param)
    {
        CEventManager.Instance.FireEvent(EEventType.BUYONLYGIFT_PANEL_INIT, m_SelectItem.ItemId);
    }

    private void InitSelectGiftPanel(bool bSuccess, object[] param)
    {
        CEventManager.Instance.FireEvent(EEventType.SELECTONLYGIFT_PANEL_INIT, m_SelectItem.ItemId);
    }

    //筋脉
    private void SkillUsedBtnOnClick(GameObject vObj)
    {
        // Compares the tens part of the two menpai values. For example, a requirement of 21 and a
        // player value of 23 both give 2 and pass, while 31 against 23 shows the 11663 text. This
        // check runs before the function-open gate.
        if (m_SelectItem.GetCommonItemTab.MenPaiRequire / 10 != GameManager.gameManager.PlayerDataPool.AttrData.MenPai / 10)
        {
            MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{11663}"));
            return;
        }

        if (!CheckFunctionOpen())
            return;

        // The two indices are written to PlayerDataPool before TalentUI is shown, alongside the
        // tag value computed below.
        GameManager.gameManager.PlayerDataPool.CurSkillIndex = m_SkillIndex;
        GameManager.gameManager.PlayerDataPool.CurShenTongIndex = m_ShenTongIndex;

        // The tag is 1000 + (skill index + 2) * 100 + shentong index + 1. Skill index 0 with
        // shentong index 2 gives 1000 + 200 + 3 = 1203. SelectTattooTag casts param[0] to int, so
        // this extra argument must stay an int.
        UIManager.ShowUI(UIInfo.TalentUI, SelectTattooTag, 1000 + (m_SkillIndex + 2) * 100 + m_ShenTongIndex + 1);

        ClosePopUI();
    }

    //神兵
    private void ShenBingBtnOnClick(GameObject vObj)
    {
        if (!CheckFunctionOpen())
            return;

        // UseParamList[0] and [1] are copied into PlayerDataPool as the current id and quality
        // before the property panel opens on the GodEnergy tab.
        GameManager.gameManager.PlayerDataPool.CurGodEngineryId = m_CommonData.UseParamList[0];
        GameManager.gameManager.PlayerDataPool.CurGodEngineryItemQuality = m_CommonData.UseParamList[1];
        UIManager.ShowUI(UIInfo.MainPlayerPropertyPanel, SelectTattooTag, (int)GodEngineryType.EngineryType_GodEnergy);

        ClosePopUI();
    }

    //装备强化
    private void QianHuaBtnOnClick(GameObject vObj)
    {
        // Gates on a specific function id rather than the default one that CheckFunctionOpen()
        // uses elsewhere.
        if (!CheckFunctionOpen((int)EFunctionOpenID.EFO_XiLian))
            return;

        // Looks up the equipment slot index from the item's guid. QianHua and XiLian both store it
        // in CurXiLianStrengthenEquip and open the same EquipEnchanceUI, differing only in the tab
        // argument.
        int index = GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipComponetByGuId(m_SelectItem.ItemGuid);
        GameManager.gameManager.PlayerDataPool.CurXiLianStrengthenEquip = index;
        UIManager.ShowUI(UIInfo.EquipEnchanceUI, SelectTattooTag, (int)EquipXiLianTab.EquipQianHua);
        ClosePopUI();
    }

    //装备洗炼                                                                                                 
    private void XiLianBtnOnClick(GameObject vObj)
    {
        if (!CheckFunctionOpen((int)EFunctionOpenID.EFO_XiLianXiangQian))
            return;

        int index = GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipComponetByGuId(m_SelectItem.ItemGuid);
        GameManager.gameManager.PlayerDataPool.CurXiLianStrengthenEquip = index;
        UIManager.ShowUI(UIInfo.EquipEnchanceUI, SelectTattooTag, (int)EquipXiLianTab.EquipXiLianXiangQian);
        ClosePopUI();
    }

    /// <summary>
    /// This is the shared ShowUI callback that forwards the first extra argument as the tab to
    /// cache. It throws if param is empty or if param[0] is not a boxed int.
    /// </summary>
    private void SelectTattooTag(bool bSuccess, object[] param)
    {
        UIManager.AddCacheUIInfo((int)param[0]);
    }

    /// <summary>
    /// Opens the XiLian/XiangQian tab without writing CurXiLianStrengthenEquip, so any index stored
    /// by an earlier click is left in place.
    /// </summary>
    private void ItemXiLianBtnOnClick(GameObject vObj)
    {
        if (!CheckFunctionOpen())
            return;

        UIManager.ShowUI(UIInfo.EquipEnchanceUI, SelectTattooTag, (int)EquipXiLianTab.EquipXiLianXiangQian);
        ClosePopUI();
    }

    //进入寻宝界面
    private void XunBaoBtnOnClick(GameObject vObj)
    {
        if (!CheckFunctionOpen())
            return;

        UIManager.ShowUI(UIInfo.MainExploreUI);

        ClosePopUI();
    }

    //进入符文寻宝
    private void RuneXunbaoBtnOnClick(GameObject vObj)
    {
        if (!CheckFunctionOpen())
            return;

        //符文寻宝权限判断
        if (GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMD_RuneExploreOpened) >= 101)
        {
            // The callback caches tab 4 once MainExploreUI has been shown through ShowUI.
            UIManager.ShowUI(UIInfo.MainExploreUI, delegate(bool bSync, object[] vParam) {
                UIManager.AddCacheUIInfo(4);
            });
        }
        else
        {
            //未开启
            MessageTipManager.ShowTips(StrDictionary.GetSimpleString(1662125));
        }
        // The popup is closed in both branches, so it closes even when only the locked tip was
        // shown.
        ClosePopUI();
    }

    private void VipProbationOnClick(GameObject vObj)
    {
        if (!CheckFunctionOpen())
            return;

        UIManager.ShowUI(UIInfo.VipTrialUI);
    }

    //锤炼
    private void DiamondStrengthen(GameObject vObj)
    {
        if (!CheckFunctionOpen())
            return;

        ClosePopUI();

        // The popup is closed before DiamondSmeltUI is requested, and BackPackUI is closed after
        // the request. The callback caches tab 10, while DiamondCuiLian opens the same UI with tab
        // 8.
        UIManager.ShowUI(UIInfo.DiamondSmeltUI, delegate(bool bSync, object[] vParam) {
            UIManager.AddCacheUIInfo(10);
        });
        UIManager.CloseUI(UIInfo.BackPackUI, true);
    }

    //寻珍
    private void XunZhangBtnOnClick(GameObject vObj)
    {
        if (!CheckFunctionOpen())
            return;

        // An empty callback is passed, so nothing runs after XunBaoActivityUI is shown.
        UIManager.ShowUI(UIInfo.XunBaoActivityUI, delegate(bool bSyncc, object[] vParams) { });
        ClosePopUI();
    }

    private void LowRollBtnOnClick(GameObject vObj)
    {
        Debug.LogError("低级转盘跳转");
        ClosePopUI();
    }

    private void HighRollBtnOnClick(GameObject vObj)
    {
        Debug.LogError("高级转盘跳转");
        ClosePopUI();
    }

    //进入星魂培养界面
    private void XingHunLevelUpBtnOnClick(GameObject vObj)
    {
        if (!CheckFunctionOpen())
            return;

        UIManager.ShowUI(UIInfo.StarSoulKungFuMainUI, delegate(bool bSyncc, object[] vParams) { });

        ClosePopUI();
    }

    //赠送鲜花
    private void FlowerBtnOnClick(GameObject vObj)
    {
        if (!CheckFunctionOpen())
            return;

        // The popup and the backpack are closed first, then OtherPlayerFrameUI is requested.
        ClosePopUI();
        UIManager.CloseUI(UIInfo.BackPackUI, true);
        UIManager.ShowUI(UIInfo.OtherPlayerFrameUI, delegate (bool bSync, object[] vParam) {
            // The explicit casts fix the argument types as string, long and int. A bare null would
            // carry no type of its own, and these casts keep the event arguments consistent.
            CEventManager.Instance.FireEvent(EEventType.ItemUsedToFlower, (string)null, (long)0, (int)m_SelectItem.ItemId);
        });
    }

    //使用祝福道具
    private void BlessingBtnOnClick(GameObject vObj)
    {
        if (!CheckFunctionOpen())
            return;

        ClosePopUI();
        UIManager.ShowUI(UIInfo.MainPlayerPropertyPanel, delegate (bool bSync, object[] vParam) {
            // The callback looks the panel up again and calls Init before
            // ShowExpBlessingBtnOnClick, so the blessing view is opened on an initialised panel.
            GameObject vBlessing = UIManager.GetUIByUIInfo(UIInfo.MainPlayerPropertyPanel);
            vBlessing.GetComponent<MainPlayerPropertyPanel>().Init();
            vBlessing.GetComponent<MainPlayerPropertyPanel>().ShowExpBlessingBtnOnClick();
        });

        UIManager.CloseUI(UIInfo.BackPackUI, true);
    }

    //星魂升级道具
    private void StarSoulFeiShengBtnOnClick(GameObject vObj)
    {
        if (!CheckFunctionOpen())
            return;

        ClosePopUI();

        UIManager.ShowUI(UIInfo.StarSoulUI, delegate (bool bSync, object[] vParam) {
            // The StarSoulUI callback fires OpenStarSoulUI with the int value 3 through the
            // generic overload.
            CEventManager.Instance.FireEvent<int>(EEventType.OpenStarSoulUI, 3);
        });

        UIManager.CloseUI(UIInfo.BackPackUI, true);
    }

    //打孔
    private void DiamondCuiLian(GameObject vObj)
    {
        if (!CheckFunctionOpen())
            return;
        ClosePopUI();

        UIManager.ShowUI(UIInfo.DiamondSmeltUI, delegate (bool bSync, object[] vParam) {
            UIManager.AddCacheUIInfo(8);
        });

        UIManager.CloseUI(UIInfo.BackPackUI, true);
    }

    //配饰
    private void PeiShiUsedBtnOnClick(GameObject vObj)
    {
        if (!CheckFunctionOpen())
            return;

        ClosePopUI();

        // If the item id is already in PeiShiData, a confirm box is shown with
        // ShowFittingDecomposePanel as its second handler. Otherwise the item is registered by
        // both its id and its guid.
        if (GameManager.gameManager.PlayerDataPool.PeiShiData.IsContains(m_SelectItem.ItemId))
        {
            MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{1586}"),
                                            null,
                                            Singleton<FittingManager>.Instance.ShowFittingDecomposePanel);
        }
        else
        {
            GameManager.gameManager.PlayerDataPool.PeiShiData.AddNewPeiShiUnit(m_SelectItem.ItemId, m_SelectItem.ItemGuid);
        }
    }

    //气泡分解
    private void QiPaoFenJieBtnOnClick(GameObject vObj)
    {
        // Tests the QiPao bit directly instead of calling CheckFunctionOpen. When the bit is
        // locked, the tip comes from the function's LockedTipsID, and no tip is shown if the
        // Tab_FunctionBase row is missing.
        if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)EFunctionOpenID.EFO_QiPao))
        {
            Tab_FunctionBase vData = DataInstance<Tab_FunctionBase>.Instance.GetDataById((int)EFunctionOpenID.EFO_QiPao);
            if (vData != null)
                MessageTipManager.ShowTips(vData.LockedTipsID);
        }
        else
        {
            Singleton<FittingManager>.Instance.ShowFittingDecomposePanel();
        }

        // Runs on both paths, so the popup closes even when the function is locked.
        ClosePopUI();
    }

	private void TouXiangKuangBtnOnClick(GameObject vObj)
	{
		if (!CheckFunctionOpen())
			return;

		ClosePopUI();

		// The callback stores the item id in InlayData before caching tab 6. DuiHuaPaoBtnOnClick
		// below does exactly the same.
		UIManager.ShowUI(UIInfo.UI_Inlay, delegate(bool bSync , object[] vParam){
			GameManager.gameManager.PlayerDataPool.InlayData.CurrentItemId = m_SelectItem.ItemId;
			UIManager.AddCacheUIInfo(6);
		});		
	}

	private void DuiHuaPaoBtnOnClick(GameObject vObj)
	{
		if (!CheckFunctionOpen())
			return;
		
		ClosePopUI();
		
		// Identical to TouXiangKuangBtnOnClick: it sets InlayData.CurrentItemId and then caches
		// tab 6.
		UIManager.ShowUI(UIInfo.UI_Inlay, delegate(bool bSync , object[] vParam){
			GameManager.gameManager.PlayerDataPool.InlayData.CurrentItemId = m_SelectItem.ItemId;
			UIManager.AddCacheUIInfo(6);
		});		
	}


    //装备合成材料工作台 装备拆分
    private void EquipSplitBtnOnClick(GameObject vObj)
    {
        // Has no function gate. The whole selected item object, not just its id, is sent with the
        // event.
        ClosePopUI();
        CEventManager.Instance.FireEvent(EEventType.EquipChaiFenExChange, m_SelectItem);
    }

    //装备合成材料工作台 跳转到合成
    private void EquipHeChengBtnOnClick(GameObject vObj)
    {
        if (!CheckFunctionOpen())
            return;

        ClosePopUI();

        // The compose handlers share one pattern. They write CurrentItemId first, then fire
        // DiamondHeCheng with the tab number, so the item is in place when that event fires. This
        // one uses EQUIP_COMPOSE.
        UIManager.ShowUI(UIInfo.UI_Inlay, delegate(bool bSync, object[] vParam) {
            GameManager.gameManager.PlayerDataPool.InlayData.CurrentItemId = m_SelectItem.ItemId;
            CEventManager.Instance.FireEvent(EEventType.DiamondHeCheng, (int)EInlayTab.EQUIP_COMPOSE);
        });
    }

    private void HeChengBtnOnClick(GameObject vObj)
    {
        if (!CheckFunctionOpen())
            return;

        ClosePopUI();

        // Uses a named callback instead of a lambda. The callback follows the same write-then-fire
        // order with the DIAMOND_COMPOUND tab.
        UIManager.ShowUI(UIInfo.UI_Inlay, OnShowDiamondCompoundUI);
    }

    void OnShowDiamondCompoundUI(bool bSucc, object[] param)
    {
        GameManager.gameManager.PlayerDataPool.InlayData.CurrentItemId = m_SelectItem.ItemId;
        CEventManager.Instance.FireEvent(EEventType.DiamondHeCheng, (int)EInlayTab.DIAMOND_COMPOUND);
    }

    private void BaoSheHeChengBtnOnClick(GameObject vObj)
    {
        if (!CheckFunctionOpen())
            return;

        ClosePopUI();

        // Same pattern with the BAOSHIHECHENG tab.
        UIManager.ShowUI(UIInfo.UI_Inlay, delegate(bool bSync, object[] vPavam) {
            GameManager.gameManager.PlayerDataPool.InlayData.CurrentItemId = m_SelectItem.ItemId;
            CEventManager.Instance.FireEvent(EEventType.DiamondHeCheng, (int)EInlayTab.BAOSHIHECHENG);
        });
    }

    private void XiangQianBtnOnClick(GameObject vObj)
    {
        // Gates on the UpdateBagCell bit and shows tip 1644 with the popup left open when that bit
        // is clear.
        if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)EFunctionOpenID.EFO_UpdateBagCell))
        {
            MessageTipManager.ShowTips(1644);
            return;
        }

        ClosePopUI();

        // The EquipCopy bit chooses the target UI. When it is clear, EquipEnchanceUI opens; when
        // it is set, DiamondSmeltUI opens. Both go through OnOpenQian.
        if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)EFunctionOpenID.EFO_EquipCopy))
        {
            UIManager.ShowUI(UIInfo.EquipEnchanceUI, OnOpenQian);
        }
        else
        {
            UIManager.ShowUI(UIInfo.DiamondSmeltUI, OnOpenQian);
        }
    }

    /// <summary>
    /// Fires DIAMONDINSET_INIT with the whole selected item, then caches tab 3.
    /// </summary>
    private void OnOpenQian(bool bSync, object[] vParam)
    {
        CEventManager.Instance.FireEvent(EEventType.DIAMONDINSET_INIT, m_SelectItem);
        UIManager.AddCacheUIInfo(3);

    }

    /// <summary>
    /// Uses the same gate and UI choice as XiangQianBtnOnClick but only caches tab 3, without
    /// firing the init event.
    /// </summary>
    private void ItemXiangQianBtnOnClick(GameObject vObj)
    {
        if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)EFunctionOpenID.EFO_UpdateBagCell))
        {
            MessageTipManager.ShowTips(1644);
            return;
        }

        ClosePopUI();

        if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)EFunctionOpenID.EFO_EquipCopy))
        {
            UIManager.ShowUI(UIInfo.EquipEnchanceUI, delegate (bool bSync, object[] vParam) {
                UIManager.AddCacheUIInfo(3);
            });
        }
        else
        {
            UIManager.ShowUI(UIInfo.DiamondSmeltUI, delegate (bool bSync, object[] vParam) {
                UIManager.AddCacheUIInfo(3);
            });
        }
    }

    /// <summary>
    /// Scans every Tab_WingTransmog row in a linear pass and returns the ID of the first row whose
    /// UnLockItemId matches, in dictionary enumeration order. It returns -1 when no row matches.
    /// The struct enumerator is kept in a local variable so that MoveNext advances that same copy.
    /// </summary>
    private int GetUnLockWingIdByItemId(int nItemId)
    {
        Dictionary<int, Tab_WingTransmog>.Enumerator vEnd = DataInstance<Tab_WingTransmog>.Instance.GetData().GetEnumerator();

        while (vEnd.MoveNext())
        {
            if (vEnd.Current.Value.UnLockItemId == nItemId)
                return vEnd.Current.Value.ID;
        }

        return -1;
    }

    private void ItemHuanYiBtnOnClick(GameObject vObj)
    {
        // When the Wing bit is clear, tip 1432 is shown and the popup stays open.
        if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)EFunctionOpenID.EFO_Wing))
        {
            MessageTipManager.ShowTips(1432);
            return;
        }

        ClosePopUI();

        int nWingId = GetUnLockWingIdByItemId(m_SelectItem.ItemId);
        // If the item unlocks a wing the player already owns, the decompose prompt is shown
        // instead of the wing panel.
        if (nWingId != -1 && GameManager.gameManager.PlayerDataPool.WingData.GetWingUnit(nWingId) != null)
        {
            Singleton<FittingManager>.Instance.ShowGoToFittindDecomposeUI();
            return;
        }

        // nWingId is captured by the callback and can still be -1 when no table row matched. In
        // that case SelectedWingId is set to -1.
        UIManager.ShowUI(UIInfo.WingPanelUI, delegate (bool bSync, object[] vParams) {
            GameManager.gameManager.PlayerDataPool.WingData.SelectedWingId = nWingId;
            UIManager.AddCacheUIInfo(1);
        });
    }

    private void BenYuanHeChengBtnOnClick(GameObject vObj)
    {
        if (!CheckFunctionOpen())
            return;

        ClosePopUI();

        // Same compose pattern as above, except the item id is written to BenYuanData rather than
        // InlayData, with the BENYUAN_HECHENG tab.
        UIManager.ShowUI(UIInfo.UI_Inlay, delegate(bool bSync, object[] vPavam) {
            GameManager.gameManager.PlayerDataPool.BenYuanData.CurrentItemId = m_SelectItem.ItemId;
            CEventManager.Instance.FireEvent(EEventType.DiamondHeCheng, (int)EInlayTab.BENYUAN_HECHENG);
        });
    }

    private void BenYuanStepUpBtnOnClick(GameObject vObj)
    {
        if (!CheckFunctionOpen())
            return;

        ClosePopUI();

        UIManager.ShowUI(UIInfo.ManMuSerenadeUI);
    }

    private void LingBaoItemDecompose(GameObject vObj)
    {
        if (!CheckFunctionOpen())
            return;

        ClosePopUI();

        // Caches tab 5 and then requests ArtifactGuideWindow from inside the callback, so the
        // guide window is asked for only after the property panel has been requested.
        UIManager.ShowUI(UIInfo.MainPlayerPropertyPanel, delegate (bool bSync, object[] vParam) {
            UIManager.AddCacheUIInfo(5);
            UIManager.ShowUI(UIInfo.ArtifactGuideWindow);
        });
    }

    private void LingBaoItemSelect(GameObject vObj)
    {
        if (!CheckFunctionOpen())
            return;

        ClosePopUI();

        // Caches tab 5 and records the selected item id in LingBaoData.ItemSelectId.
        UIManager.ShowUI(UIInfo.MainPlayerPropertyPanel, delegate(bool bSync, object[] vParam) {
            UIManager.AddCacheUIInfo(5);
            GameManager.gameManager.PlayerDataPool.LingBaoData.ItemSelectId = m_SelectItem.ItemId;
        });
    }

    private void LingBaoQiLingItemSelect(GameObject vObj)
    {
        if (!CheckFunctionOpen())
            return;

        ClosePopUI();

        // Caches only tab 5; it writes no item data, unlike LingBaoItemSelect.
        UIManager.ShowUI(UIInfo.MainPlayerPropertyPanel, delegate(bool bSync, object[] vParam) {
            UIManager.AddCacheUIInfo(5);
        });
    }

    private void JumpActivityUIBtnOnClick(GameObject vObj)
    {
        if (!CheckFunctionOpen())
            return;

        ClosePopUI();

        // The callback fires ON_ACTIVITY_UI_OPENED with the value 1.
        UIManager.ShowUI(UIInfo.BroadcastUI, delegate(bool bSync, object[] vParam) {
            CEventManager.Instance.FireEvent(EEventType.ON_ACTIVITY_UI_OPENED, 1);
        });
    }

    private void GuildBossItemBtnOnClick(GameObject vObj)
    {
        if (!CheckFunctionOpen())
            return;

        ClosePopUI();

        // A GuildId above 0 sends a request for guild boss data. Otherwise m_StrId is set to -1
        // and m_Message is filled before SetItemUsedBtn(TipBtnOnClick) is called. The SuiCong,
        // ZuoJi and Blood handlers below use the same fallback.
        if (GameManager.gameManager.PlayerDataPool.GuildId > 0)
        {
            GC_DispatchEventList.CG_GetGuildBossData info = new GC_DispatchEventList.CG_GetGuildBossData();
            NetworkSystem.Instance.SendMessage(info);
        }
        else
        {
            m_StrId = -1;
            m_Message = StrDictionary.GetClientDictionaryString("#{1669147}");
            SetItemUsedBtn(TipBtnOnClick);
        }
    }

    private void SuiCongJingPoBtnOnClick(GameObject vObj)
    {
        // The popup is closed before CheckUseLogic runs, so it closes whichever branch is taken.
        ClosePopUI();

        if (CheckUseLogic(m_RightBtn, EFunctionOpenID.EFO_Lingpo))
        {
            // Opens StarSoulUI with StarSoulUILogic.ItemButtonOnClick and the extra arguments 2
            // and 0.
            UIManager.ShowUI(UIInfo.StarSoulUI, StarSoulUILogic.ItemButtonOnClick, 2, 0);
        }
        else
        {
            m_StrId = -1;
            m_Message = StrDictionary.GetClientDictionaryString("#{1669148}");
            SetItemUsedBtn(TipBtnOnClick);
        }
    }

    private void SuiCongShenHunBtnOnClick(GameObject vObj)
    {
        ClosePopUI();

        if (CheckUseLogic(m_RightBtn, EFunctionOpenID.EFO_Lingpo))
        {
            // The UI is opened only when the item has a common-item row, and that row's UseParam
            // is passed along. With no row the popup is closed and nothing else happens.
            if (m_SelectItem.GetCommonItemTab != null)
                UIManager.ShowUI(UIInfo.StarSoulUI, StarSoulUILogic.ShowPetSoulPanel, m_SelectItem.GetCommonItemTab.UseParam);
        }
        else
        {
            m_StrId = -1;
            m_Message = StrDictionary.GetClientDictionaryString("#{1669148}");
            SetItemUsedBtn(TipBtnOnClick);
        }
    }

    private void SuiCongShuiPianBtnOnClick(GameObject vObj)
    {
        // Returns before ClosePopUI if the item has no Tab_CommonItem row, so the popup stays open
        // in that case.
        Tab_CommonItem vTab = DataInstance<Tab_CommonItem>.Instance.GetDataById(m_SelectItem.ItemId);
        if (vTab == null)
            return;

        ClosePopUI();

        if (CheckUseLogic(m_RightBtn, EFunctionOpenID.EFO_Lingpo))
        {
            // UseParamSec is passed as the second extra argument, where SuiCongJingPoBtnOnClick
            // passes 0.
            UIManager.ShowUI(UIInfo.StarSoulUI, StarSoulUILogic.ItemButtonOnClick, 2, vTab.UseParamSec);
        }
        else
        {
            // When the check fails, no tip is shown. Instead an unlock request is sent with
            // UseParamSec as the unit id.
            GC_DispatchEventList.CG_UnLockStarSoulUnit vCmd = new GC_DispatchEventList.CG_UnLockStarSoulUnit();
            vCmd.Id = vTab.UseParamSec;
            NetworkSystem.Instance.SendMessage(vCmd);

            // The backpack is closed only if it is currently open, using false here where other
            // handlers pass true.
            if (UIManager.GetUIByUIInfo(UIInfo.BackPackUI) != null)
                UIManager.CloseUI(UIInfo.BackPackUI, false);
        }
    }

    private void SuiCongJingYanDanBtnOnClick(GameObject vObj)
    {
        ClosePopUI();

        if (CheckUseLogic(m_RightBtn, EFunctionOpenID.EFO_Lingpo))
        {
            // The callback opens StarSoulResolveUI as a second UI once StarSoulUI has been
            // requested.
            UIManager.ShowUI(UIInfo.StarSoulUI, delegate (bool bSync, object[] vParam) {
                UIManager.ShowUI(UIInfo.StarSoulResolveUI);
            });
        }
        else
        {
            m_StrId = -1;
            m_Message = StrDictionary.GetClientDictionaryString("#{1669148}");
            SetItemUsedBtn(TipBtnOnClick);
        }
    }

    private void ZuoJiShouHunBtnOnClick(GameObject vObj)
    {
        ClosePopUI();

        if (CheckUseLogic(m_RightBtn, EFunctionOpenID.EFO_Mount))
        {
            // UseParam is passed as the extra argument. The callback casts vParam[0] to int for
            // ON_ZUOJI_CHECK_SATATE, so it throws if vParam[0] is not a boxed int.
            if (m_SelectItem.GetCommonItemTab != null)
                UIManager.ShowUI(UIInfo.ZuoJiUI, delegate (bool bSync, object[] vParam) {
                    CEventManager.Instance.FireEvent(EEventType.ON_ZUOJI_CHECK_SATATE, (int)vParam[0]);
                }, m_SelectItem.GetCommonItemTab.UseParam);
        }
        else
        {
            m_StrId = -1;
            m_Message = StrDictionary.GetClientDictionaryString("#{1669149}");
            SetItemUsedBtn(TipBtnOnClick);
        }
    }

    public void BloodLevelUpBtnOnClick(GameObject vObj)
    {
        ClosePopUI();

        if (CheckUseLogic(m_RightBtn, EFunctionOpenID.EFO_BloodPractice))
        {
            // The callback fires OpenBloodLevelUpUI once BloodUI has been requested.
            UIManager.ShowUI(UIInfo.BloodUI, delegate (bool bSync, object[] vParam) {
                CEventManager.Instance.FireEvent(EEventType.OpenBloodLevelUpUI);
            });
        }
        else
        {
            m_StrId = -1;
            m_Message = StrDictionary.GetClientDictionaryString("#{1669150}");
            SetItemUsedBtn(TipBtnOnClick);
        }
    }

    public void BloodMixBtnOnClick(GameObject vObj)
    {
        ClosePopUI();

        if (CheckUseLogic(m_RightBtn, EFunctionOpenID.EFO_BloodPractice))
        {
            // Needs both a Tab_CommonItem row for the item and a Tab_BloodMix row keyed by its
            // UseParam. If either is missing, the popup is closed and nothing else happens.
            Tab_CommonItem vItem = DataInstance<Tab_CommonItem>.Instance.GetDataById(m_SelectItem.ItemId);
            if (vItem != null)
            {
                Tab_BloodMix vBlood = DataInstance<Tab_BloodMix>.Instance.GetDataById(vItem.UseParam);
                if (vBlood != null)
                    UIManager.ShowUI(UIInfo.BloodUI, delegate (bool bSync, object[] vParam) {
                        // The captured vItem.UseParam, the same key used for the Tab_BloodMix
                        // lookup, is sent with the event.
                        CEventManager.Instance.FireEvent(EEventType.ON_ITEM_BLOOD_CLICK, vItem.UseParam);
                    });
            }
        }
        else
        {
            m_StrId = -1;
            m_Message = StrDictionary.GetClientDictionaryString("#{1669150}");
            SetItemUsedBtn(TipBtnOnClick);
        }
    }

    private void ZuoJiJiNengBtnOnClick(GameObject vObj)
    {
        if (!CheckFunctionOpen())
            return;

        ClosePopUI();

        // The ZuoJiUI callback fires ON_ZUOJI_SKILL_OPENED with no argument.
        UIManager.ShowUI(UIInfo.ZuoJiUI, delegate (bool bSync, object[] vParam) {
            CEventManager.Instance.FireEvent(EEventType.ON_ZUOJI_SKILL_OPENED);
        });
    }

    private void CopySceneBtnOnClick_NoActivity(GameObject vObj)
    {
        // Does nothing when m_CommonData is null.
        if (m_CommonData != null)
        {
            if (!CheckFunctionOpen())
                return;

            // UseParamList[0] is the copy scene id used to look up its Tab_CopySceneLimit row.
            int nCopySceneID = m_CommonData.UseParamList[0];
            Tab_CopySceneLimit vCopySceneData = DataInstance<Tab_CopySceneLimit>.Instance.GetDataById(nCopySceneID);
        }
    }
}
