/*
 * Handles the action buttons of an item popup. Most handlers run the same steps: check that the
 * feature is open, close the popup with ClosePopUI, then open a target panel through
 * UIManager.ShowUI. The ShowUI callback either fires a CEventManager event or writes a selection
 * into shared player data, so the new panel opens on the right tab or entry. The handlers share
 * the popup's state: m_CommonData.UseParamList supplies ids, m_SelectItem is the item being acted
 * on, and m_RightBtn plus the warehouse indices choose the context. Selling and splitting go
 * through the PopBatchUsed quantity picker, which calls back into player.SellItem or
 * player.SplitItem. InitEquipRightBtn sets the right button's label and click handler from a fixed
 * priority of contexts.
 */
using Games.GlobeDefine;
using Games.Item;
using Games.LogicObj;
using Shark;
using System;
using ixlavo.hotfix;
using UnityEngine;

public partial class ItemButtonLogic : ComponentBase
{
    #region Copy
    /// <summary>
    /// Turns a dungeon-entry item into the dungeon selection board. The activity id comes from
    /// UseParamList, and the method looks up the limit row, then the activity row. A missing row or
    /// a failed join check returns early, which skips the ClosePopUI call at the end and leaves the
    /// popup open.
    /// </summary>
    void CopySceneBtnOnClick(GameObject vObg)
    {
        if (this.m_CommonData != null)
        {
            //功能开启检查
            if (!CheckFunctionOpen())
            {
                return;
            }
            // UseParamList needs at least one entry. Index 0 is both the key into
            // Tab_CopySceneLimit and the value the routing switch below tests.
            int vActivityId = this.m_CommonData.UseParamList[0];
            Tab_CopySceneLimit vActivityLimit = DataInstance<Tab_CopySceneLimit>.Instance.GetDataById(vActivityId);
            if (vActivityLimit == null)
            {
                return;
            }

            // The activity row is found through the limit row's ActivityID, not through the item
            // parameter directly. Its JoinLimitType and JoinLimit drive the entry check.
            Tab_ActivityBase vActivityData = DataInstance<Tab_ActivityBase>.Instance.GetDataById(vActivityLimit.ActivityID);
            if (vActivityData == null)
            {
                return;
            }

            //等级限制 转职限制
            switch (vActivityData.JoinLimitType)
            {
                // Type 0 compares the player's level with JoinLimit. For example, level 45 against
                // a JoinLimit of 50 shows a tip with the formatted level and stops.
                case 0:
                    {
                        if (GameManager.gameManager.PlayerDataPool.AttrData.Level < vActivityData.JoinLimit)
                        {
                            //等级不满足要求
                            MessageTipManager.ShowTips(14700, ixlavo.hotfix.Utils.GetLvlString(vActivityData.JoinLimit, true));
                            return;
                        }
                        break;
                    }
                // Type 2 compares only the last decimal digit of ChangeJobId with JoinLimit. For
                // example, ChangeJobId 23 gives 3, so a JoinLimit of 4 blocks entry, and no tip is
                // shown in this branch.
                case 2:
                    {
                        if (GameManager.gameManager.PlayerDataPool.ChangeJobId % 10 < vActivityData.JoinLimit)
                        {
                            return;
                        }
                        break;
                    }
                // Any other limit type performs no check and lets the click through.
                default:
                    break;
            }


            // Every listed id opens RichCopySceneSelectBoard and, in the ShowUI callback, fires
            // ECopyScene_BtnFlush_CurSelectIndex with an enter type and the activity row. This
            // lets the board select the matching entry. An unlisted id opens nothing, but the
            // popup is still closed below.
            switch (vActivityId)
            {
                case 702:
                    // The event is fired from the ShowUI callback, so it is raised only after the
                    // board has been asked to open. A listener on the board can then handle it.
                    UIManager.ShowUI((int)UIInfo.RichCopySceneSelectBoard, (sync, param) =>
                    {
                        CEventManager.Instance.FireEvent(EEventType.ECopyScene_BtnFlush_CurSelectIndex, ECopySceneEnterType.ECopySceneEnterType_RebornCoin, vActivityData);
                    });
                    break;

                case 703:
                    UIManager.ShowUI((int)UIInfo.RichCopySceneSelectBoard, (sync, param) =>
                    {
                        CEventManager.Instance.FireEvent(EEventType.ECopyScene_BtnFlush_CurSelectIndex, ECopySceneEnterType.ECopySceneEnterType_VipHall, vActivityData);
                    });
                    break;
                //代币
                case 300:
                    // For this id the destination depends on live state. If the FuLiDaTing
                    // activity of the block type is running, the click goes to the time-activity
                    // centre and selects tab 56 there. Otherwise it uses the usual selection
                    // board.
                    if (GameManager.gameManager.PlayerDataPool.FuLiDaTing.IsFuLiDaTingActivity((int)Shark.EFulidatingType.EFUlidating_Block))
                    {
                        UIManager.ShowUI((int)UIInfo.CustomsTimeActivityCenter, (bSucc, param) =>
                        {
                            CEventManager.Instance.FireEvent(EEventType.CustomsTimeActivityCenter_SelectTab, 56);
                        });
                    }
                    else
                    {
                        //代币
                        UIManager.ShowUI((int)UIInfo.RichCopySceneSelectBoard, (sync, param) =>
                        {
                            CEventManager.Instance.FireEvent(EEventType.ECopyScene_BtnFlush_CurSelectIndex, ECopySceneEnterType.ECopySceneEnterType_RepairCoin, vActivityData);
                        });
                    }
                    break;
                case 301:
                    //水晶矿脉
                    UIManager.ShowUI((int)UIInfo.RichCopySceneSelectBoard, (bSucc, param) =>
                    {
                        CEventManager.Instance.FireEvent(EEventType.ECopyScene_BtnFlush_CurSelectIndex, ECopySceneEnterType.ECopySceneEnterType_CrystalMine, vActivityData);
                    });
                    break;
                case 959:
                    //远征
                    UIManager.ShowUI((int)UIInfo.RichCopySceneSelectBoard, (sync, param) =>
                    {
                        CEventManager.Instance.FireEvent(EEventType.ECopyScene_BtnFlush_CurSelectIndex, ECopySceneEnterType.ECopySceneEnterType_ShenYong, vActivityData);
                    });
                    break;
                case 940:
                    //武道
                    UIManager.ShowUI((int)UIInfo.RichCopySceneSelectBoard, (sync, param) =>
                    {
                        CEventManager.Instance.FireEvent(EEventType.ECopyScene_BtnFlush_CurSelectIndex, ECopySceneEnterType.ECopySceneEnterType_WuDao, vActivityData);
                    });
                    break;
                //经验
                case 1201:
                    UIManager.ShowUI((int)UIInfo.RichCopySceneSelectBoard, (sync, param) =>
                    {
                        CEventManager.Instance.FireEvent(EEventType.ECopyScene_BtnFlush_CurSelectIndex, ECopySceneEnterType.ECopySceneEnterType_EXP, vActivityData);
                    });
                    break;
                case 1210:
                    //角色等级
                    UIManager.ShowUI((int)UIInfo.RichCopySceneSelectBoard, (sync, param) =>
                    {
                        CEventManager.Instance.FireEvent(EEventType.ECopyScene_BtnFlush_CurSelectIndex, ECopySceneEnterType.ECopySceneEnterType_Level, vActivityData);
                    });
                    break;

                default:
                    break;
            }

        }
        // Reached when m_CommonData is null and after a routed click. It is not reached after any
        // of the early returns above.
        ClosePopUI();
    }
    #endregion

    #region Sell
    /// <summary>
    /// Closes the popup before anything else, so it is gone even if the main player is missing.
    /// Rare items get a confirmation first. The actual sale then happens in PerSell, which the OK
    /// button calls.
    /// </summary>
    void SellBtnOnClick(GameObject vObj)
    {
        // 取消当前悬浮二级窗体
        ClosePopUI();

        Obj_MainPlayer player = Singleton<ObjManager>.Instance.MainPlayer;
        if (player == null)
        {
            return;
        }

        // 珍品X0009 出售珍品物品二次提醒
        if (m_SelectItem.IsRareItem())
        {
            // The message is the quality colour string for the item's quality, followed by the
            // dictionary text with the item name filled in. GetQuality must be a valid key into
            // ItemQualityColor.
            string sellRareItemTips = ColorManager.ItemQualityColor[m_SelectItem.GetQuality()]
                + StrDictionary.GetClientDictionaryString("#{11657}", m_SelectItem.GetName());

            GameManager.gameManager.SoundManager.PlaySoundEffect((int)ESoundEffectID.EID_SellItem);
            // The OK/Cancel box does the selling only through PerSell. Cancel sells nothing.
            MessageBoxLogic.OpenOKCancelBox(sellRareItemTips, "", PerSell);
        }
        else
        {
            //可以批量出售
            if (m_SelectItem.GetCommonItemTab.MaxStackSize > 1)
            {
                PopBatchUsed.OpenPopBatchUsedUI(m_SelectItem, player.SellItem, PopBatchUsed.BatchTipType.Sell);
            }
            else
            {
                player.SellItem(m_SelectItem, 1);
            }
        }

        GameManager.gameManager.SoundManager.PlaySoundEffect((int)ESoundEffectID.EID_SellItem);
    }

    /// <summary>
    /// Confirmation callback for rare items. It fetches the main player again because the player
    /// may be gone by the time the box is confirmed. It repeats the stackable/single branch without
    /// the rare check, so confirming does not reopen the box.
    /// </summary>
    void PerSell()
    {
        Obj_MainPlayer player = Singleton<ObjManager>.Instance.MainPlayer;
        if (player == null)
        {
            return;
        }

        //可以批量出售
        if (m_SelectItem.GetCommonItemTab.MaxStackSize > 1)
        {
            PopBatchUsed.OpenPopBatchUsedUI(m_SelectItem, player.SellItem, PopBatchUsed.BatchTipType.Sell);
        }
        else
        {
            player.SellItem(m_SelectItem, 1);
        }
    }
    #endregion

    #region Split
    /// <summary>
    /// Splitting needs at least one free backpack slot, as reported by GetCanContainerSize. With
    /// zero free slots it shows tip 11659 and returns before ClosePopUI, so the popup stays open.
    /// </summary>
    void SplitBtnOnClick(GameObject vObj)
    {
        Obj_MainPlayer player = Singleton<ObjManager>.Instance.MainPlayer;
        if (player == null)
        {
            return;
        }

        int backSize = GameManager.gameManager.PlayerDataPool.BackPack.GetCanContainerSize();
        if (backSize <= 0)
        {
            MessageTipManager.ShowTips(11659);
            return;
        }


        // Runs only after the player and space checks pass.
        ClosePopUI();

        // The picker hands the chosen amount to player.SplitItem. The quantity itself is chosen in
        // PopBatchUsed, not here.
        PopBatchUsed.OpenPopBatchUsedUI(m_SelectItem, player.SplitItem, PopBatchUsed.BatchTipType.Split);

        GameManager.gameManager.SoundManager.PlaySoundEffect((int)ESoundEffectID.EID_SellItem);
    }
    #endregion
    #region 气血提升
    /// <summary>
    /// Opens ResUpgradeUI on the ELevelType tab, which is queued through AddCacheUIInfo inside the
    /// callback. Every item except the one hard-coded id also fires HeroAttrTypeChoose with its own
    /// ItemId, so the panel preselects that item's entry.
    /// </summary>
    private void ItemQiLingBtnOnClick(GameObject vObj)
    {
        //功能开启检查
        if (!CheckFunctionOpen())
        {
            return;
        }
        ClosePopUI();

        // The item with this id opens the tab without the preselect event.
        if (this.m_SelectItem.ItemId == 103200101)
        {
            UIManager.ShowUI((int)UIInfo.ResUpgradeUI, (bSync, vParam) =>
            {
                UIManager.AddCacheUIInfo((int)EResUpgradeType.ELevelType);
            });
        }
        else
        {
            UIManager.ShowUI((int)UIInfo.ResUpgradeUI, (bSync, vParam) =>
            {
                UIManager.AddCacheUIInfo((int)EResUpgradeType.ELevelType);
                CEventManager.Instance.FireEvent(EEventType.ResUp_ResPoolUis_HeroAttrTypeChoose, m_SelectItem.ItemId);
            });
        }
    }
    #endregion

    /// <summary>
    /// Closes the popup before checking the function-open bit, so a refused click still closes it.
    /// When the bit is set, the fitting UI opens with -1 and fires the select event once shown.
    /// </summary>
    private void ItemShiZhuangBtnOnClick(GameObject vObj)
    {
        //功能开启检查
        if (!CheckFunctionOpen())
        {
            return;
        }
        ClosePopUI();

        // The bit index is the function-open enum value minus one, so these ids are treated as
        // 1-based. An enum value of 5 reads bit 4 of FunctionOpen.
        if (!Shark.BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)Shark.EFunctionOpenID.EFunction_New_Clothes - 1))
        {
            MessageTipManager.ShowTips(1669151);
        }
        else
        {
            Singleton<FittingManager>.Instance.ShowFittingUI(-1, (bSync, vParam) =>
            {
                CEventManager.Instance.FireEvent(EEventType.Time_Limit_Shi_Zhang_Ui_SelectByTempId);
            });
        }
    }
    #region 中秋
    /// <summary>
    /// Returns true whatever the game state, so any caller treats this festival as open.
    /// </summary>
    public bool IsOpenFestical()
    {
        return true;
    }

    public void ZhuHunBtnOnClick(GameObject vObj)
    {
        //功能开启检查
        if (!CheckFunctionOpen())
        {
            return;
        }
        ClosePopUI();
        // Opens the resource upgrade panel, with the ELeQuanCeType tab queued through the cached
        // UI info in the callback.
        UIManager.ShowUI((int)UIInfo.ResUpgradeUI, (bSync, vParam) =>
        {
            UIManager.AddCacheUIInfo((int)EResUpgradeType.ELeQuanCeType);
        });
    }
    #endregion

    #region 礼包道具

    /// <summary>
    /// Opens the festival panel only inside the festival shop window. Outside it, the method shows
    /// tip 37017. The popup is closed in both cases.
    /// </summary>
    public void ItemZongZiBtnOnClick(GameObject vObj)
    {
        //功能开启检查
        if (!CheckFunctionOpen())
        {
            return;
        }

        ServerConfig vServConfig = GameManager.gameManager.ServerCfg;
        // The server time in milliseconds is multiplied into ticks, and DateTime counts ticks from
        // 0001-01-01. So CurServerTime must be in milliseconds on that same base for the
        // comparison with the configured DateTimes to hold. For example, 1000 ms becomes
        // 10,000,000 ticks, which is one second.
        DateTime vCurDateTime = new DateTime(ServerTimeHelper.CurServerTime * TimeSpan.TicksPerMillisecond);
        // The window is half-open: the start moment counts as inside and the end moment as
        // outside.
        if (vCurDateTime >= vServConfig.FestivalShopStart && vCurDateTime < vServConfig.FestivalShopEnd)
        {
            UIManager.ShowUI((int)UIInfo.FestivalSummerUI, (bSync, param) =>
            {
                CEventManager.Instance.FireEvent(EEventType.Festical_Summer_DuanWuRongZhi_SetView);
            });
        }
        else
        {
            MessageTipManager.ShowTips(37017);
        }
        ClosePopUI();
        return;
    }
    #endregion

    #region 随机商店

    /// <summary>
    /// 随机商店
    /// </summary>
    public void ItemRandShopItemBtnOnClick(GameObject vObj)
    {
        // Same gate and flow as the festival shop handler, but the window comes from the carnival
        // start and end times. The event refreshes the random shop view.
        if (!CheckFunctionOpen())
        {
            return;
        }

        ServerConfig vServConfig = GameManager.gameManager.ServerCfg;
        DateTime vCurDateTime = new DateTime(ServerTimeHelper.CurServerTime * TimeSpan.TicksPerMillisecond);
        if (vCurDateTime >= vServConfig.FesCarnivalStartTime && vCurDateTime < vServConfig.FesCarnivalEndTime)
        {
            UIManager.ShowUI((int)UIInfo.FestivalSummerUI, (bSync, param) =>
            {
                CEventManager.Instance.FireEvent(EEventType.RandShopUI_FlushUIView);
            });
        }
        else
        {
            MessageTipManager.ShowTips(37017);
        }
        ClosePopUI();
        return;
    }
    #endregion

    #region 盗宝猛夺

    /// <summary>
    /// Reports whether the collect activity is running. An end value of 0 or below means no
    /// activity and returns false at once.
    /// </summary>
    public bool IsOpenCollect()
    {
        long vEndTime = GameManager.gameManager.PlayerDataPool.CollectActivityEnd;
        if (vEndTime > 0)
        {
            DateTime vCurDateTime = new DateTime(ServerTimeHelper.CurServerTime * TimeSpan.TicksPerMillisecond);
            // The stored end value is used directly as ticks. The current time, by contrast, is
            // converted from milliseconds, so CollectActivityEnd must already be in ticks.
            DateTime vEndDateTime = new DateTime(vEndTime);
            // The end moment itself still counts as open, because the test is <= rather than <.
            if (vCurDateTime <= vEndDateTime)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 集字活动
    /// </summary>
    private void ItemCollectBtnOnClick(GameObject vObj)
    {
        // The only gate here is IsOpenCollect. This handler does not call CheckFunctionOpen.
        if (IsOpenCollect())
        {
            UIManager.ShowUI((int)UIInfo.CollectUI, (bSync, vParams) =>
            {
                CEventManager.Instance.FireEvent(EEventType.Collect_Init);
            });
        }
        else
        {
            MessageTipManager.ShowTips(37017);
        }
        ClosePopUI();
    }
    #endregion

    private void ItemFriendBtnOnClick(GameObject vObj)
    {
        ClosePopUI();

        // Sends a friend-sync request to the server before opening the friend UI, so the refresh
        // is requested as the panel opens. ShowUI gets no callback.
        Shark.GC_DispatchEventList.CG_SyncFriends vMsg = new Shark.GC_DispatchEventList.CG_SyncFriends();
        Shark.NetworkSystem.Instance.SendMessage(vMsg);

        UIManager.ShowUI((int)UIInfo.FriendFunc, null);
    }
    /// <summary>
    /// 转职重置
    /// </summary>
    /// <param name="go"></param>
    private void ItemZhuanJingResetBtnOnClick(GameObject go)
    {
        // Gated by CheckUseLogic with the right button and the ZhuanJing function id, not by
        // CheckFunctionOpen. The popup closes whether or not the check passes.
        if (CheckUseLogic(m_RightBtn, Shark.EFunctionOpenID.EFunction_ZhuanJing))
        {
            UIManager.ShowUI((int)UIInfo.DaShenMask, OnItemZhuanJingResetClick, (int)2);
        }
        ClosePopUI();
    }
    /// <summary>
    /// The cast of param[0] to int requires the shown UI to pass a boxed int as its first
    /// parameter. Any other value throws an invalid-cast exception, and a null array or element
    /// throws a null-reference exception. The callback then fires the skill-set and tips-refresh
    /// events.
    /// </summary>
    private void OnItemZhuanJingResetClick(bool bSuccess, object[] param)
    {
        CEventManager.Instance.FireEvent(EEventType.ZhuanJing_MySkill_SetUI, (int)param[0]);
        CEventManager.Instance.FireEvent(EEventType.ZhuanJing_TipsPanel_UpdateUIView);
    }

    /// <summary>
    /// 转职修炼
    /// </summary>
    /// <param name="go"></param>
    private void ItemZhuanJingBtnOnClick(GameObject go)
    {
        if (CheckUseLogic(m_RightBtn, Shark.EFunctionOpenID.EFunction_ZhuanJing))
        {
            // Opens the mask with the same callback pattern as the reset handler. It then also
            // shows the pyramid popup, which only displays information.
            UIManager.ShowUI((int)UIInfo.DaShenMask, OnItemZhuanJingClick, (int)2);
            //只显示
            UIManager.ShowUI((int)UIInfo.DaShenPyramidPopUI);
        }
        ClosePopUI();
    }
    void OnItemZhuanJingClick(bool bSuccess, object[] param)
    {
        // Same unboxing rule as the reset callback, but it fires only the skill-set event.
        CEventManager.Instance.FireEvent(EEventType.ZhuanJing_MySkill_SetUI, (int)param[0]);
    }

    /// <summary>
    /// 气灵洗魂
    /// </summary>
    /// <param name="go"></param>
    public void QiLingQHBtnOnClick(GameObject go)
    {
        //功能开启检查
        if (!CheckFunctionOpen())
        {
            return;
        }
        ClosePopUI();
        // The soul-washing handlers all open ZhenQiTabUI with EZQType_Xh_Sel queued as the tab,
        // and differ only in the selection event fired after the panel opens.
        UIManager.ShowUI((int)UIInfo.ZhenQiTabUI, (bSync, vParam) =>
        {
            UIManager.AddCacheUIInfo((int)EZhenQiType.EZQType_Xh_Sel);
            CEventManager.Instance.FireEvent(EEventType.ZhenQi_Sel_QiLingType);
        });
    }
    /// <summary>
    /// 三生洗魂
    /// </summary>
    /// <param name="go"></param>
    public void SanShengQHBtnOnClick(GameObject go)
    {
        //功能开启检查
        if (!CheckFunctionOpen())
        {
            return;
        }
        ClosePopUI();
        UIManager.ShowUI((int)UIInfo.ZhenQiTabUI, (bSync, vParam) =>
        {
            UIManager.AddCacheUIInfo((int)EZhenQiType.EZQType_Xh_Sel);
            CEventManager.Instance.FireEvent(EEventType.ZhenQi_Sel_SanShengType);
        });
    }

    /// <summary>
    /// 魂器洗魂 武器
    /// </summary>
    public void ShengLingJieBtnOnClick_0(GameObject go)
    {
        //功能开启检查

        if (!CheckFunctionOpen())
        {
            return;
        }
        ClosePopUI();
        // The ShengLingJie handlers _0 to _9 each fire ZhenQi_Sel_SzType with one EHunQiTypeId. In
        // order they are weapon, armour, hardware, accessory, crown, wing, radiance, vehicle,
        // SheShang and XiaLu.
        UIManager.ShowUI((int)UIInfo.ZhenQiTabUI, (bSync, vParam) =>
        {
            UIManager.AddCacheUIInfo((int)EZhenQiType.EZQType_Xh_Sel);
            CEventManager.Instance.FireEvent(EEventType.ZhenQi_Sel_SzType, (int)EHunQiTypeId.TypeSz_Weapon);
        });

    }
    /// <summary>
    /// 魂器洗魂 铠甲
    /// </summary>
    public void ShengLingJieBtnOnClick_1(GameObject go)
    {
        //功能开启检查

        if (!CheckFunctionOpen())
        {
            return;
        }
        ClosePopUI();
        UIManager.ShowUI((int)UIInfo.ZhenQiTabUI, (bSync, vParam) =>
        {
            UIManager.AddCacheUIInfo((int)EZhenQiType.EZQType_Xh_Sel);
            CEventManager.Instance.FireEvent(EEventType.ZhenQi_Sel_SzType, (int)EHunQiTypeId.TypeSz_Armour);
        });
    }
    /// <summary>
    /// 魂器洗魂 硬件
    /// </summary>
    public void ShengLingJieBtnOnClick_2(GameObject go)
    {
        //功能开启检查

        if (!CheckFunctionOpen())
        {
            return;
        }
        ClosePopUI();
        UIManager.ShowUI((int)UIInfo.ZhenQiTabUI, (bSync, vParam) =>
        {
            UIManager.AddCacheUIInfo((int)EZhenQiType.EZQType_Xh_Sel);
            CEventManager.Instance.FireEvent(EEventType.ZhenQi_Sel_SzType, (int)EHunQiTypeId.TypeSz_Hardware);
        });
    }
    /// <summary>
    /// 魂器洗魂 饰品
    /// </summary>
    public void ShengLingJieBtnOnClick_3(GameObject go)
    {
        //功能开启检查

        if (!CheckFunctionOpen())
        {
            return;
        }
        ClosePopUI();
        UIManager.ShowUI((int)UIInfo.ZhenQiTabUI, (bSync, vParam) =>
        {
            UIManager.AddCacheUIInfo((int)EZhenQiType.EZQType_Xh_Sel);
            CEventManager.Instance.FireEvent(EEventType.ZhenQi_Sel_SzType, (int)EHunQiTypeId.TypeSz_Acc);
        });
    }
    /// <summary>
    /// 魂器洗魂 皇冠
    /// </summary>
    public void ShengLingJieBtnOnClick_4(GameObject go)
    {
        //功能开启检查

        if (!CheckFunctionOpen())
        {
            return;
        }
        ClosePopUI();
        UIManager.ShowUI((int)UIInfo.ZhenQiTabUI, (bSync, vParam) =>
        {
            UIManager.AddCacheUIInfo((int)EZhenQiType.EZQType_Xh_Sel);
            CEventManager.Instance.FireEvent(EEventType.ZhenQi_Sel_SzType, (int)EHunQiTypeId.TypeSz_Crown);
        });
    }
    /// <summary>
    /// 魂器洗魂 翅膀
    /// </summary>
    public void ShengLingJieBtnOnClick_5(GameObject go)
    {
        //功能开启检查

        if (!CheckFunctionOpen())
        {
            return;
        }
        ClosePopUI();
        UIManager.ShowUI((int)UIInfo.ZhenQiTabUI, (bSync, vParam) =>
        {
            UIManager.AddCacheUIInfo((int)EZhenQiType.EZQType_Xh_Sel);
            CEventManager.Instance.FireEvent(EEventType.ZhenQi_Sel_SzType, (int)EHunQiTypeId.TypeSz_Wing);
        });
    }
    /// <summary>
    /// 魂器洗魂 光环
    /// </summary>
    public void ShengLingJieBtnOnClick_6(GameObject go)
    {
        //功能开启检查

        if (!CheckFunctionOpen())
        {
            return;
        }
        ClosePopUI();
        UIManager.ShowUI((int)UIInfo.ZhenQiTabUI, (bSync, vParam) =>
        {
            UIManager.AddCacheUIInfo((int)EZhenQiType.EZQType_Xh_Sel);
            CEventManager.Instance.FireEvent(EEventType.ZhenQi_Sel_SzType, (int)EHunQiTypeId.TypeSz_Radiance);
        });
    }
    /// <summary>
    /// 魂器洗魂 交通工具
    /// </summary>
    public void ShengLingJieBtnOnClick_7(GameObject go)
    {
        //功能开启检查

        if (!CheckFunctionOpen())
        {
            return;
        }
        ClosePopUI();
        UIManager.ShowUI((int)UIInfo.ZhenQiTabUI, (bSync, vParam) =>
        {
            UIManager.AddCacheUIInfo((int)EZhenQiType.EZQType_Xh_Sel);
            CEventManager.Instance.FireEvent(EEventType.ZhenQi_Sel_SzType, (int)EHunQiTypeId.TypeSz_Vehicle);
        });
    }
    /// <summary>
    /// 魂器洗魂 圣痕
    /// </summary>
    public void ShengLingJieBtnOnClick_8(GameObject go)
    {
        //功能开启检查

        if (!CheckFunctionOpen())
        {
            return;
        }
        ClosePopUI();
        UIManager.ShowUI((int)UIInfo.ZhenQiTabUI, (bSync, vParam) =>
        {
            UIManager.AddCacheUIInfo((int)EZhenQiType.EZQType_Xh_Sel);
            CEventManager.Instance.FireEvent(EEventType.ZhenQi_Sel_SzType, (int)EHunQiTypeId.TypeSz_SheShang);
        });
    }
    /// <summary>
    /// 魂器洗魂 坐骑
    /// </summary>
    public void ShengLingJieBtnOnClick_9(GameObject go)
    {
        //功能开启检查
        if (!CheckFunctionOpen())
        {
            return;
        }
        ClosePopUI();
        UIManager.ShowUI((int)UIInfo.ZhenQiTabUI, (bSync, vParam) =>
        {
            UIManager.AddCacheUIInfo((int)EZhenQiType.EZQType_Xh_Sel);
            CEventManager.Instance.FireEvent(EEventType.ZhenQi_Sel_SzType, (int)EHunQiTypeId.TypeSz_XiaLu);
        });
    }

    /// <summary>
    /// 解魂/ 武器德元进阶
    /// </summary>
    public void JieSoulBtnOnClick_0(GameObject go)
    {
        //功能开启检查
        if (!CheckFunctionOpen())
        {
            return;
        }

        ClosePopUI();

        // Opens the main panel first, then the upgrade sub-panel. The selection is written into
        // the shared JieSoulStoneData.JieSoulSelectIndex in the sub-panel's callback, so the panel
        // reads it from player data rather than from an event.
        UIManager.ShowUI((int)UIInfo.JieSoulMainUI, null);
        //设置索引到UI中
        UIManager.ShowUI((int)UIInfo.JieSoulStaUIUpgrade, (bSuccess, vPrarm) =>
        {
            (GameManager.gameManager.PlayerDataPool.JieSoulStoneData).JieSoulSelectIndex = 0;
        });

    }
    /// <summary>
    /// 解魂/ 铠甲德元进阶
    /// </summary>
    public void JieSoulBtnOnClick_1(GameObject go)
    {
        //功能开启检查
        if (!CheckFunctionOpen())
        {
            return;
        }
        ClosePopUI();

        UIManager.ShowUI((int)UIInfo.JieSoulMainUI, null);

        //设置索引到UI中
        UIManager.ShowUI((int)UIInfo.JieSoulStaUIUpgrade, (bSuccess, vPrarm) =>
        {
            (GameManager.gameManager.PlayerDataPool.JieSoulStoneData).JieSoulSelectIndex = 1;
        });
    }
    /// <summary>
    /// 解魂/ 硬件德元进阶
    /// </summary>
    public void JieSoulBtnOnClick_2(GameObject go)
    {
        //功能开启检查
        if (!CheckFunctionOpen())
        {
            return;
        }
        ClosePopUI();

        UIManager.ShowUI((int)UIInfo.JieSoulMainUI, null);

        //设置索引到UI中
        UIManager.ShowUI((int)UIInfo.JieSoulStaUIUpgrade, (bSuccess, vPrarm) =>
        {
            (GameManager.gameManager.PlayerDataPool.JieSoulStoneData).JieSoulSelectIndex = 2;
        });

    }
    /// <summary>
    /// 解魂/ 饰品德元进阶
    /// </summary>
    public void JieSoulBtnOnClick_3(GameObject go)
    {
        //功能开启检查
        if (!CheckFunctionOpen())
        {
            return;
        }
        ClosePopUI();

        UIManager.ShowUI((int)UIInfo.JieSoulMainUI, null);

        UIManager.ShowUI((int)UIInfo.JieSoulStaUIUpgrade, (bSuccess, vPrarm) =>
        {
            (GameManager.gameManager.PlayerDataPool.JieSoulStoneData).JieSoulSelectIndex = 3;
        });
    }
    /// <summary>
    /// 解魂/ 皇冠德元进阶
    /// </summary>
    public void JieSoulBtnOnClick_4(GameObject go)
    {
        //功能开启检查
        if (!CheckFunctionOpen())
        {
            return;
        }
        ClosePopUI();

        UIManager.ShowUI((int)UIInfo.JieSoulMainUI, null);

        //设置索引到UI中
        UIManager.ShowUI((int)UIInfo.JieSoulStaUIUpgrade, (bSuccess, vPrarm) =>
        {
            (GameManager.gameManager.PlayerDataPool.JieSoulStoneData).JieSoulSelectIndex = 4;
        });


    }

    /// <summary>
    /// 解魂/ 翅膀德元进阶
    /// </summary>
    public void JieSoulBtnOnClick_5(GameObject go)
    {
        //功能开启检查
        if (!CheckFunctionOpen())
        {
            return;
        }
        // Opens the same two panels as the other JieSoul handlers and writes index 5.
        UIManager.ShowUI((int)UIInfo.JieSoulMainUI, null);

        //设置索引到UI中
        UIManager.ShowUI((int)UIInfo.JieSoulStaUIUpgrade, (bSuccess, vPrarm) =>
        {
            (GameManager.gameManager.PlayerDataPool.JieSoulStoneData).JieSoulSelectIndex = 5;
        });
    }
    /// <summary>
    /// 元素合成
    /// </summary>
    public void JieYuanCompoundBtnOnClick_0(GameObject go)
    {
        //功能开启检查
        if (!CheckFunctionOpen())
        {
            return;
        }

        ClosePopUI();

        // 开启  强化合成  界面
        UIManager.ShowUI((int)UIInfo.JieYuanAttrEnhanceAndMerge, (bSync, vPavam) =>
        {
            (GameManager.gameManager.PlayerDataPool.JieYuanData).CurrentItemId = 0;
            // CurrentItemId is set before the event is fired, so any listener that reads
            // JieYuanData sees the new selection. The suffixes 0 to 3 of these handlers map
            // directly onto CurrentItemId 0 to 3, and each fires the same event argument 7.
            CEventManager.Instance.FireEvent(EEventType.JieYuanProUpDate, 7);
        });
    }
    public void JieYuanCompoundBtnOnClick_1(GameObject go)
    {
        //功能开启检查
        if (!CheckFunctionOpen())
        {
            return;
        }
        ClosePopUI();

        // 开启  强化合成  界面
        UIManager.ShowUI((int)UIInfo.JieYuanAttrEnhanceAndMerge, (bSync, vPavam) =>
        {
            (GameManager.gameManager.PlayerDataPool.JieYuanData).CurrentItemId = 1;
            CEventManager.Instance.FireEvent(EEventType.JieYuanProUpDate, 7);
        });
    }
    public void JieYuanCompoundBtnOnClick_2(GameObject go)
    {
        //功能开启检查
        if (!CheckFunctionOpen())
        {
            return;
        }
        ClosePopUI();

        // 开启  强化合成  界面
        UIManager.ShowUI((int)UIInfo.JieYuanAttrEnhanceAndMerge, (bSync, vPavam) =>
        {
            (GameManager.gameManager.PlayerDataPool.JieYuanData).CurrentItemId = 2;
            CEventManager.Instance.FireEvent(EEventType.JieYuanProUpDate, 7);
        });
    }
    public void JieYuanCompoundBtnOnClick_3(GameObject go)
    {
        //功能开启检查
        if (!CheckFunctionOpen())
        {
            return;
        }
        ClosePopUI();

        // 开启  强化合成  界面
        UIManager.ShowUI((int)UIInfo.JieYuanAttrEnhanceAndMerge, (bSync, vPavam) =>
        {
            (GameManager.gameManager.PlayerDataPool.JieYuanData).CurrentItemId = 3;
            CEventManager.Instance.FireEvent(EEventType.JieYuanProUpDate, 7);
        });
    }
    public void OnShenShiKuangMaiBtnClick(GameObject go)
    {
        if (!CheckFunctionOpen())
        {
            return;
        }
        // The target UI id comes from UseParamList[0], and UseParamList[1] is passed to it as an
        // extra parameter, so the item needs at least two parameters. The callback unboxes
        // param[0] as an int to choose the title.
        UIManager.ShowUI(m_CommonData.UseParamList[0], (bSucc, param) =>
        {
            CEventManager.Instance.FireEvent(EEventType.New_Ui_Choose_Title, (int)param[0]);
        }, m_CommonData.UseParamList[1]);
        ClosePopUI();
    }
    public void OnYiLuoZhanJingBtnClick(GameObject go)
    {
        if (!CheckFunctionOpen())
        {
            return;
        }
        // Same flow as the ShenShiKuangMai handler. Only the item's parameters decide which UI
        // opens.
        UIManager.ShowUI(m_CommonData.UseParamList[0], (bSucc, param) =>
        {
            CEventManager.Instance.FireEvent(EEventType.New_Ui_Choose_Title, (int)param[0]);
        }, m_CommonData.UseParamList[1]);
        ClosePopUI();
    }

    /// <summary>
    /// Configures the right button from the first matching context, in this order: equipped,
    /// treasure warehouse, guild warehouse, personal warehouse, expired, then ordinary. A warehouse
    /// index below zero means that context is not active. All warehouse branches hide the left
    /// button.
    /// </summary>
    private void InitEquipRightBtn()
    {
        // The warehouse branches set text through this named "Label" child. The equipped, expired
        // and dress branches write to the button's first child instead.
        UILabel label = m_RightBtn.transform.Find("Label").GetComponent<UILabel>();

        if (IsEquiped(m_SelectItem.ItemGuid))
        {
            m_RightBtn.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662149);
            // An equipped item takes priority over every warehouse context.
            UIEventListener.Get(m_RightBtn).onClick = DisplayOnClick;
        }
        else if (m_TreasureWarehouseIndex >= 0)
        {
            // 离开仓库
            if (m_TreasureWarehouseIndex == 1)
            {
                UIManager.SetLabel(label, StrDictionary.GetSimpleString(1662134));
                UIEventListener.Get(m_RightBtn).onClick = GetOutItemBtnClick;
            }
            m_LeftBtn.gameObject.SetActive(false);
        }
        else if (m_GuildWarehouseIndex >= 0)
        {
            // Index 0 offers donation only when the item is in the backpack. Both guild branches
            // show the point value from the item's UseParam. If the table row is missing, the
            // button is left unconfigured.
            if (m_GuildWarehouseIndex == 0 && GameManager.gameManager.PlayerDataPool.BackPack.ItemList.Contains(m_SelectItem))
            {
                Tab_CommonItem vCommonItem = DataInstance<Tab_CommonItem>.Instance.GetDataById(m_SelectItem.ItemId);
                if (vCommonItem != null)
                {
                    m_GuildWarehouse.SetActive(true);
                    m_GuildWarehousePoint.text = StrDictionary.GetSimpleString(1662139) + vCommonItem.UseParam.ToString();
                    UIManager.SetLabel(label, StrDictionary.GetSimpleString(1662140));
                    UIEventListener.Get(m_RightBtn).onClick = OnDonationBtnClick;
                }
            }
            else if (m_GuildWarehouseIndex == 1)
            {
                Tab_CommonItem vCommonItem = DataInstance<Tab_CommonItem>.Instance.GetDataById(m_SelectItem.ItemId);
                if (vCommonItem != null)
                {
                    m_GuildWarehouse.SetActive(true);
                    m_GuildWarehousePoint.text = StrDictionary.GetSimpleString(1662139) + vCommonItem.UseParam.ToString();
                    UIManager.SetLabel(label, StrDictionary.GetSimpleString(1662141));
                    UIEventListener.Get(m_RightBtn).onClick = OnExchangeBtnClick;
                }
            }
            m_LeftBtn.gameObject.SetActive(false);
        }
        else if (m_WarehouseIndex >= 0)
        {
            // An item in the backpack gets a deposit action with the "In" marker. Otherwise the
            // item is taken to be in the warehouse and gets a withdraw action with the "Out"
            // marker.
            if (GameManager.gameManager.PlayerDataPool.BackPack.ItemList.Contains(m_SelectItem))
            {
                UIManager.SetLabel(label, StrDictionary.GetSimpleString(1662142));
                m_RightBtn.transform.Find("In").gameObject.SetActive(true);
                UIEventListener.Get(m_RightBtn).onClick = OnAddWarehouseBtnClick;
            }
            else
            {
                UIManager.SetLabel(label, StrDictionary.GetSimpleString(1662134));
                m_RightBtn.transform.Find("Out").gameObject.SetActive(true);
                UIEventListener.Get(m_RightBtn).onClick = OnRemoveWarehouseBtnClick;
            }
            m_LeftBtn.gameObject.SetActive(false);
        }
        else if (m_SelectItem.ActiveTime != -1 && m_SelectItem.ActiveTime < ServerTimeHelper.CurServerTime)
        {
            m_RightBtn.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662150);
            UIEventListener.Get(m_RightBtn).onClick = RenewBtnOnClick;
        }
        else
        {
            // This is the fallback for an unequipped, unexpired item outside every warehouse
            // context: the button offers to put the item on.
            m_RightBtn.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662151);
            UIEventListener.Get(m_RightBtn).onClick = DressBtnOnClick;
        }
    }
}
