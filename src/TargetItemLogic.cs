/*
 * Drives one row of a target list built from a Tab_EternalTreasure entry. InitItem binds the
 * widgets, shows score, name and progress text, and picks between a go-to button and a completed
 * marker by comparing mission data with Info.Parm. Clicking go-to runs OnClickGotoBtn. When
 * ActivityId is positive it opens the activity through UI 142; otherwise it dispatches on the
 * row's ID to one of the open-UI helpers. Most helpers first pass CheckFunctionOpen, which tests a
 * bit in the player's FunctionOpen flags, and the guild helpers also require a guild. vInfo holds
 * the bound row and is shared by all of these handlers.
 */
using Shark;
using System;
using System.Collections.Generic;
using UnityEngine;

public class TargetItemLogic : ComponentBase
{
    private UILabel m_Dic;

    private UILabel m_Cost;

    private UILabel m_ActivityName;

    private GameObject m_GotoBtn;

    private UIItemCtrl m_ShowItem;

    private GameObject m_YiLingQuBtn;

    /// <summary>
    /// Row bound by the last InitItem that got past the m_Cost check. OnClickGotoBtn does nothing
    /// while this is null.
    /// </summary>
    public Tab_EternalTreasure vInfo;

    /// <summary>
    /// Reads widgets by position from the AttributeList: objects 0 to 4 and labels 0 to 2. The
    /// prefab's list order must match these assignments.
    /// </summary>
    private void InitInspector()
    {
        AttributeList attrList = this.rootTransform.GetComponent<AttributeList>();
        List<GameObject> lstGameObj = attrList.m_lstGameObj;
        this.m_ShowItem = base.CheckAndAddComp<UIItemCtrl>(lstGameObj[1], true, null);
        this.m_ShowItem.SetQualityEffect(lstGameObj[3]);
        this.m_ShowItem.SetItemTitle(lstGameObj[4]);
        // Clearing before adding keeps a single BtnOnClick handler on the item even when InitItem
        // runs many times.
        this.m_ShowItem.rootObj.GetComponent<UIButton>().onClick.Clear();
        this.m_ShowItem.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(this.m_ShowItem.BtnOnClick)));
        this.m_GotoBtn = lstGameObj[0];
        this.m_ShowItem = base.CheckAndAddComp<UIItemCtrl>(lstGameObj[1], true, null);
        this.m_YiLingQuBtn = lstGameObj[2];
        List<UILabel> lstLabel = attrList.m_lstLabel;
        this.m_Dic = lstLabel[0];
        this.m_Cost = lstLabel[1];
        this.m_ActivityName = lstLabel[2];
        // This listener is cleared first, so each call to InitItem (which runs InitInspector)
        // leaves exactly one OnClickGotoBtn handler on button 0.
        ixlavo.hotfix.Utils.RegistButtonOnClickEnvent(attrList.m_lstUIButton[0], this.OnClickGotoBtn);
    }

    /// <summary>
    /// Calls RemoveButtonOnClickEnvent on button 0, the button InitInspector registers, then drops
    /// the widget references.
    /// </summary>
    public override void Dispose()
    {
        AttributeList attrList = this.rootObj.GetComponent<AttributeList>();
        for (int i = 0; i < 1; i++)
        {
            ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(attrList.m_lstUIButton[i]);
        }
        this.m_ShowItem = null;
        this.m_GotoBtn = null;
        this.m_ShowItem = null;
        this.m_YiLingQuBtn = null;
        this.m_Dic = null;
        this.m_Cost = null;
        this.m_ActivityName = null;
    }

    /// <summary>
    /// InitInspector runs on every call. If m_Cost is still null afterwards, the method returns
    /// before vInfo is set, so the previous row stays bound.
    /// </summary>
    public void InitItem(Tab_EternalTreasure Info)
    {
        this.InitInspector();
        if (this.m_Cost == null)
        {
            return;
        }
        this.vInfo = Info;
        this.m_Cost.text = Info.Score.ToString();
        this.m_ActivityName.text = Info.Name;
        int missionDataById = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)Info.MDID);
        // The dictionary id is wrapped as #{DicId}, and the current progress and the target Parm
        // are passed as the two format arguments.
        this.m_Dic.text = ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex("#{" + Info.DicId.ToString() + "}", new object[]
        {
            missionDataById,
            Info.Parm
        });
        // Progress below the target shows the go-to button, and reaching it shows the completed
        // marker instead. Example: with Parm 5, progress 3 shows go-to, and progress 5 or more
        // shows the marker.
        if (missionDataById < Info.Parm)
        {
            this.m_GotoBtn.SetActive(true);
            this.m_YiLingQuBtn.SetActive(false);
        }
        else
        {
            this.m_GotoBtn.SetActive(false);
            this.m_YiLingQuBtn.SetActive(true);
        }
        // The displayed item is built from ShowItemId alone, with no count set, and the get-path
        // hint is turned off on both the item and the control.
        Games.Item.CItem cItem = new Games.Item.CItem();
        cItem.ItemShowGetPath = false;
        cItem.ItemId = this.vInfo.ShowItemId;
        this.m_ShowItem.ChangeItem(cItem);
        this.m_ShowItem.m_ShowGetPath = false;
    }

    /// <summary>
    /// Returns whether the player meets an activity's join limit, showing a tip when not.
    /// JoinLimitType 0 compares Level, 1 compares the realm AdvancedData.ID and names the required
    /// realm, and 2 compares ProcessingChangeJobLevel; any other type passes. Example: type 0 with
    /// JoinLimit 30 and Level 25 fails, with a tip that starts with "30".
    /// </summary>
    public bool ActivityLimit(Tab_ActivityBase vData)
    {
        int joinLimitType = vData.JoinLimitType;
        if (joinLimitType != 0)
        {
            if (joinLimitType != 1)
            {
                if (joinLimitType == 2)
                {
                    if (GameManager.gameManager.PlayerDataPool.ProcessingChangeJobLevel < vData.JoinLimit)
                    {
                        MessageTipManager.ShowTips(vData.JoinLimit + StrDictionary.GetClientDictionaryString("#{1671024}", new object[0]));
                        return false;
                    }
                }
            }
            else
            {
                bool realmReached = GameManager.gameManager.PlayerDataPool.RealmData.AdvancedData.ID >= vData.JoinLimit;
                // The realm row is looked up even when the check passes, but its Name is used only
                // in the failure tip.
                Tab_AdvancedBase dataById = DataInstance<Tab_AdvancedBase>.Instance.GetDataById(vData.JoinLimit);
                if (!realmReached)
                {
                    MessageTipManager.ShowTips(dataById.Name + StrDictionary.GetClientDictionaryString("#{1671025}", new object[0]));
                    return false;
                }
            }
        }
        else if (GameManager.gameManager.PlayerDataPool.AttrData.Level < vData.JoinLimit)
        {
            MessageTipManager.ShowTips(vData.JoinLimit + StrDictionary.GetClientDictionaryString("#{1671023}", new object[0]));
            return false;
        }
        return true;
    }

    public void OnClickGotoBtn()
    {
        if (this.vInfo == null)
        {
            return;
        }
        // Rows with a positive ActivityId go through the activity panel; all others are routed by
        // the row's own ID below.
        if (this.vInfo.ActivityId > 0)
        {
            if (!this.CheckFunctionOpen())
            {
                return;
            }
            Tab_ActivityBase dataById = DataInstance<Tab_ActivityBase>.Instance.GetDataById(this.vInfo.ActivityId);
            if (dataById == null)
            {
                return;
            }
            // After UI 142 opens, CLOSE_MAINCITY_UI is fired with 56 for FuLiDaTing activities and
            // with the activity id otherwise.
            UIManager.ShowUI(142, delegate (bool bSync, object[] vParam)
            {
                if (GameManager.gameManager.PlayerDataPool.FuLiDaTing.IsFuLiDaTingActivity(this.vInfo.ActivityId))
                {
                    CEventManager.Instance.FireEvent<int>(EEventType.CLOSE_MAINCITY_UI, 56);
                    return;
                }
                CEventManager.Instance.FireEvent<int>(EEventType.CLOSE_MAINCITY_UI, this.vInfo.ActivityId);
            }, new object[0]);
        }
        else
        {
            // IDs line up with ETargetLogidID. 5 and 19 to 21 call WorldBossBtnClick with types 1
            // to 4, and 7, 8, 9, 12, 16 and 24 open their own panels. 22, 23 and 25 use
            // OpenUIOnClick, 26 and 27 open the shops, and 28 and 30 open recharge. IDs 6, 10, 11,
            // 13 to 15, 17, 18 and 29, and any unlisted value including 1 to 4, do nothing.
            switch (this.vInfo.ID)
            {
                case 5:
                    this.WorldBossBtnClick(1);
                    return;
                case 6:
                case 10:
                case 11:
                case 13:
                case 14:
                case 15:
                case 17:
                case 18:
                case 29:
                    break;
                case 7:
                    this.OpenGuildBattleBtnOnClick();
                    return;
                case 8:
                    this.GuildMoneyBtnOnClick();
                    return;
                case 9:
                    this.MenPiaoBtnClick();
                    return;
                // Values not matched by the outer switch fall into this second switch, which
                // returns for the IDs it handles and breaks for the rest.
                default:
                    switch (this.vInfo.ID)
                    {
                        case 12:
                            this.OpenXiLianBtnOnClick();
                            return;
                        case 16:
                            this.OpenGuildBossBtnOnClick();
                            return;
                        case 19:
                            this.WorldBossBtnClick(2);
                            return;
                        case 20:
                            this.WorldBossBtnClick(3);
                            return;
                        case 21:
                            this.WorldBossBtnClick(4);
                            return;
                        case 22:
                        case 23:
                        case 25:
                            this.OpenUIOnClick();
                            return;
                        case 24:
                            this.OpenStarSoulBtnOnClick();
                            return;
                        case 26:
                            this.YuanBaoShopBtnClick();
                            return;
                        case 27:
                            this.BindYuanBaoShopBtnClick();
                            return;
                        case 28:
                        case 30:
                            this.RechargeBtnOnClick();
                            return;
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Requires shop class 1 to exist, then opens UI 18 and fires RECV_SHOPITEMS_DATA_FOR_CLASS
    /// with 1 and 2. BindYuanBaoShopBtnClick differs only in passing 4. Neither calls
    /// CheckFunctionOpen.
    /// </summary>
    public void YuanBaoShopBtnClick()
    {
        if (DataInstance<Tab_ShopClass>.Instance.GetDataById(1) == null)
        {
            return;
        }
        UIManager.ShowUI(18, delegate (bool bSucc, object[] param)
        {
            CEventManager.Instance.FireEvent<int, int>(EEventType.RECV_SHOPITEMS_DATA_FOR_CLASS, 1, 2);
        }, new object[0]);
    }

    /// <summary>
    /// Opens UI 211 without CheckFunctionOpen. The open callback stores a fixed item id in
    /// InlayData.CurrentItemId and then fires ITEM_QUICK_USE with 0.
    /// </summary>
    public void MenPiaoBtnClick()
    {
        UIManager.ShowUI(211, delegate (bool bSync, object[] vParam)
        {
            GameManager.gameManager.PlayerDataPool.InlayData.CurrentItemId = 103000120;
            CEventManager.Instance.FireEvent<int>(EEventType.ITEM_QUICK_USE, 0);
        }, new object[0]);
    }

    public void BindYuanBaoShopBtnClick()
    {
        if (DataInstance<Tab_ShopClass>.Instance.GetDataById(1) == null)
        {
            return;
        }
        UIManager.ShowUI(18, delegate (bool bSucc, object[] param)
        {
            CEventManager.Instance.FireEvent<int, int>(EEventType.RECV_SHOPITEMS_DATA_FOR_CLASS, 1, 4);
        }, new object[0]);
    }

    /// <summary>
    /// A FuntionOpenID of -1 means the row has no gate. Otherwise the result is the matching bit of
    /// the player's FunctionOpen flags. When that bit is off, the function row's LockedTipsID tip
    /// is shown, provided the row exists.
    /// </summary>
    private bool CheckFunctionOpen()
    {
        if (this.vInfo.FuntionOpenID == -1)
        {
            return true;
        }
        bool bitFlag = BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, this.vInfo.FuntionOpenID);
        if (!bitFlag)
        {
            Tab_FunctionBase dataById = DataInstance<Tab_FunctionBase>.Instance.GetDataById(this.vInfo.FuntionOpenID);
            if (dataById != null)
            {
                MessageTipManager.ShowTips(dataById.LockedTipsID, new object[0]);
            }
        }
        return bitFlag;
    }

    /// <summary>
    /// Opens the row's UIID with WorldBossUILogic.OnItemBtnClick as the open callback and Type as
    /// its only parameter.
    /// </summary>
    private void WorldBossBtnClick(int Type)
    {
        if (!this.CheckFunctionOpen())
        {
            return;
        }
        UIManager.ShowUI(this.vInfo.UIID, new UIManager.OnOpenUIDelegate(WorldBossUILogic.OnItemBtnClick), new object[]
        {
            Type
        });
    }

    private void GuildMoneyBtnOnClick()
    {
        if (!this.CheckFunctionOpen())
        {
            return;
        }
        // A GuildId of 1 or more counts as being in a guild. Otherwise tip 1671026 is shown, the
        // same as in the other guild handlers.
        if (GameManager.gameManager.PlayerDataPool.GuildId >= 1L)
        {
            UIManager.ShowUI(this.vInfo.UIID, null, new object[0]);
            return;
        }
        MessageTipManager.ShowTips(1671026, new object[0]);
    }

    private void RechargeBtnOnClick()
    {
        if (!this.CheckFunctionOpen())
        {
            return;
        }
        // Opens UI 309 and, once it is open, fires TAB_SWITCH with 3.
        UIManager.ShowUI(309, delegate (bool bSync, object[] vParam)
        {
            CEventManager.Instance.FireEvent<int>(EEventType.TAB_SWITCH, 3);
        }, new object[0]);
    }

    private void OpenUIOnClick()
    {
        if (!this.CheckFunctionOpen())
        {
            return;
        }
        UIManager.ShowUI(this.vInfo.UIID, null, new object[0]);
    }

    private void OpenGuildBattleBtnOnClick()
    {
        if (!this.CheckFunctionOpen())
        {
            return;
        }
        if (GameManager.gameManager.PlayerDataPool.GuildId >= 1L)
        {
            UIManager.ShowUI(100, delegate (bool bSync, object[] vParam)
            {
                UIManager.AddCacheUIInfo(3);
            }, new object[0]);
            return;
        }
        MessageTipManager.ShowTips(1671026, new object[0]);
    }

    private void OpenGuildBossBtnOnClick()
    {
        if (!this.CheckFunctionOpen())
        {
            return;
        }
        if (GameManager.gameManager.PlayerDataPool.GuildId >= 1L)
        {
            // Instead of opening a UI, this sends a guild-boss data request through NetworkSystem.
            GC_DispatchEventList.CG_GetGuildBossData message = new GC_DispatchEventList.CG_GetGuildBossData();
            NetworkSystem.Instance.SendMessage(message);
            return;
        }
        MessageTipManager.ShowTips(1671026, new object[0]);
    }

    private void OpenXiLianBtnOnClick()
    {
        if (!this.CheckFunctionOpen())
        {
            return;
        }
        UIManager.ShowUI(49, delegate (bool bSync, object[] vParam)
        {
            UIManager.AddCacheUIInfo(4);
        }, new object[0]);
    }

    private void OpenStarSoulBtnOnClick()
    {
        if (!this.CheckFunctionOpen())
        {
            return;
        }
        UIManager.ShowUI(86, delegate (bool bSync, object[] vParam)
        {
            UIManager.AddCacheUIInfo(2);
        }, new object[0]);
    }

    /// <summary>
    /// Names for the row IDs that OnClickGotoBtn matches as plain numbers. The values run from 1 to
    /// 30 in declaration order, so ID_WorldBoss is 5 and ID_ShenBingBox is 30.
    /// </summary>
    private enum ETargetLogidID
    {
        ID_RiChangShiLian = 1,
        ID_ExpCopyScene,
        ID_TaiGuJiTan,
        ID_ShiLianBoss,
        ID_WorldBoss,
        ID_Pvp,
        ID_GuildBattle,
        ID_GuildMoney,
        ID_ExpTicket,
        ID_JuHunCopyScene,
        ID_YinYan,
        ID_XiLian,
        ID_KuangYeZhanTai,
        ID_CardCopyScene,
        ID_KillMonster,
        ID_GuildBoss,
        ID_GuildDinner,
        ID_ShenJueLu,
        ID_MiJingTiaoZhan,
        ID_PersonalBoss,
        ID_MoXiangYa,
        ID_XunBao,
        ID_Wish,
        ID_StarSoul,
        ID_PetCost,
        ID_YuanBaoCost,
        ID_BindYuanBaoCost,
        ID_ReCharge,
        ID_YuanBaoEncourage,
        ID_ShenBingBox
    }
}
