/*
 * Shows one festival carnival reward row: its item icon, a description filled with progress and
 * limit, and one of three state markers (in progress, claimable, claimed) chosen from a mission
 * data value. The owner calls InitInfo with a table row, which wires the prefab references and
 * stores the row in vReward; both buttons then act on that row. The claim button sends a request
 * to the server. The go button routes by ActivityId and LogicId to a welfare tab, an equipment
 * tab, a boss UI or the row's own UI, and each route first checks the row's function-open bit.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Games.Item;
using Shark;

public class FescarnicalItem : ComponentBase
    {

        private UIItemCtrl m_ItemIcon = null;
        private GameObject m_Lingqu = null;
        private GameObject m_YiLingqu = null;
        private GameObject m_NoLingQu = null;
        private UILabel m_DicInfo = null;
        /// <summary>
        /// Holds the row passed to InitInfo and stays null until then; the go button does nothing
        /// while it is null.
        /// </summary>
        private Tab_FestivalCarnivalReward vReward = null; 

        void InitInspector()
        {
            AttributeList vInspectorCache = rootTransform.GetComponent<AttributeList>();

            List<GameObject> vGameObj = vInspectorCache.m_lstGameObj;

            // Indices 0 to 5 of the GameObject list must exist. Index 0 is the item icon, 1 to 3
            // are the three state markers, and 4 and 5 are the icon's quality effect and title.
            m_ItemIcon = this.CheckAndAddComp<UIItemCtrl>(vGameObj[0]);
            m_ItemIcon.SetQualityEffect(vGameObj[4]);
            m_ItemIcon.SetItemTitle(vGameObj[5]);
            // The icon button's list is cleared first, so only the icon's own click handler
            // remains however many times InitInfo runs.
            m_ItemIcon.rootObj.GetComponent<UIButton>().onClick.Clear();
            m_ItemIcon.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_ItemIcon.BtnOnClick));
            m_Lingqu = vGameObj[1];
            m_YiLingqu = vGameObj[2];
            m_NoLingQu = vGameObj[3];

            List<UILabel> vLables = vInspectorCache.m_lstLabel;
            m_DicInfo = vLables[0];

            List<UIButton> vButton = vInspectorCache.m_lstUIButton;
            // These click lists are cleared before adding, so calling InitInspector again from
            // InitInfo leaves only one handler on each button.
            vButton[0].onClick.Clear();
            vButton[0].onClick.Add(new EventDelegate(OnClickLingQuBtn));
            vButton[1].onClick.Clear();
            vButton[1].onClick.Add(new EventDelegate(OnClickGotoBtn));
            

        }

        void OnEnable()
        {
        }


        /// <summary>
        /// 改变状态
        /// </summary>
        public void UpdateShopInfo()
        {

        }

        public  void InitInfo(Tab_FestivalCarnivalReward vInfo)
        {
            InitInspector();
            
            vReward = vInfo;
            // A fresh CItem carries only the id and count, and get-path display is turned off on
            // both the item and the control.
            CItem vItem = new CItem();
            vItem.ItemShowGetPath = false;
            vItem.ItemCount = vInfo.AwardCount;
            vItem.ItemId = vInfo.ShowItemId;
            m_ItemIcon.ChangeItem(vItem);
            m_ItemIcon.m_ShowGetPath = false;

            // The row's MDId picks which mission data value holds this reward's progress.
            int currValue = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)vInfo.MDId);

            // Progress is capped at CountLimit, so a value of 5 against a limit of 3 is treated as
            // 3 and shows the claimable marker.
            if(currValue >= vInfo.CountLimit)
            {
                currValue = vInfo.CountLimit;
            }

            // Below the limit the row is either claimed or still in progress. Example with limit
            // 3: value 2 shows the in-progress marker, and value -1 the claimed one.
            if(currValue < vInfo.CountLimit)
            {
                //超过等于-1代表已经领取
                if(currValue == -1)
                {
                    m_NoLingQu.SetActive(false);
                    m_Lingqu.SetActive(false);
                    m_YiLingqu.SetActive(true);
                }
                else
                {
                    m_NoLingQu.SetActive(true);
                    m_Lingqu.SetActive(false);
                    m_YiLingqu.SetActive(false);
                }
            }
            else
            {
                m_NoLingQu.SetActive(false);
                m_Lingqu.SetActive(true);
                m_YiLingqu.SetActive(false);
            }

            //描述替换参数
            if(currValue == -1)
            {
                currValue = vInfo.CountLimit;
            }

            // The row's DicId is wrapped as a #{id} key and filled with the progress and the
            // limit.
            m_DicInfo.text = ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex("#{"+vInfo.DicId.ToString()+"}", currValue,vInfo.CountLimit);
        }
            

        /// <summary>
        /// 领取感恩回馈
        /// </summary>
        public void OnClickLingQuBtn()
        {
            // Asks the server to claim this reward, using the row's LogicId as the selected index.
            // In this class only InitInfo sets the markers, so they change only when the row is
            // refreshed through it again.
            GC_DispatchEventList.GC_SearchFriend_Ret.CG_TimeLimitActivity_Ask vCG_Result = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_TimeLimitActivity_Ask();
            vCG_Result.TimeLimitActivityId = (int)GameCmd.enumTouchPropActivityType.FestivalCarnival;
            vCG_Result.ReqType = (int)GameCmd.EnumFestivalCarnivalGetRewardType.RewardReward;
            vCG_Result.SelectIndex = vReward.LogicId;
            NetworkSystem.Instance.SendMessage(vCG_Result);
        }
        /// <summary>
        /// 活动开启检测
        /// </summary>
        /// <returns></returns>
        public bool ActivityLimit(Tab_ActivityBase vData)
        {
            // JoinLimitType 0 compares the player's level with JoinLimit, 1 the realm advanced id,
            // and 2 the job-change level; any other type passes. On failure a tip naming the
            // requirement is shown and false is returned.
            int m_iJoinLimitType = vData.JoinLimitType;

            switch (m_iJoinLimitType)
            {
                case 0:
                    bool canJoin = GameManager.gameManager.PlayerDataPool.AttrData.Level >= vData.JoinLimit;
                    if (!canJoin)
                    {
                        MessageTipManager.ShowTips(vData.JoinLimit + StrDictionary.GetClientDictionaryString("#{1671023}"));
                        return false;
                    }
                    break;
                case 1:
                    bool canJoin2 = GameManager.gameManager.PlayerDataPool.RealmData.AdvancedData.ID >= vData.JoinLimit;
                    // For type 1, the tip uses the Name of the advanced table row whose id is
                    // JoinLimit.
                    Tab_AdvancedBase vAdvanced = DataInstance<Tab_AdvancedBase>.Instance.GetDataById(vData.JoinLimit);
                    if (!canJoin2)
                    { 
                        MessageTipManager.ShowTips(vAdvanced.Name + StrDictionary.GetClientDictionaryString("#{1671025}"));
                        return false;
                    }
                    break;
                case 2:
                    bool canJoin1 = GameManager.gameManager.PlayerDataPool.ProcessingChangeJobLevel >= vData.JoinLimit;
                    if (!canJoin1)
                    {
                        MessageTipManager.ShowTips(vData.JoinLimit + StrDictionary.GetClientDictionaryString("#{1671024}"));
                        return false;
                    }
                    break;
                default: break;
            }

            return true;
        }

        /// <summary>
        /// 前往活动按钮
        /// </summary>
        public void OnClickGotoBtn()
        {
            // Rows with ActivityId above zero go to the welfare UI; all others are routed by
            // LogicId in the switch below.
            if(vReward != null)
            {
                if(vReward.ActivityId > 0)
                {
                    if (!CheckFunctionOpen())
                        return;
                    // Stops when the activity has no row in the activity table.
                    if (DataInstance<Tab_ActivityBase>.Instance.GetDataById(vReward.ActivityId) == null)
                    {
                        return;
                    }
                    // Activities in the FuLiDaTing list open the welfare UI on its activity center
                    // tab rather than on their own tab.
                    if (GameManager.gameManager.PlayerDataPool.FuLiDaTing.IsFuLiDaTingActivity(vReward.ActivityId))
                    {
                        UIManager.ShowUI(EUIID.WelfareUI, delegate(bool bSync, object[] vParam)
                        {
                            CEventManager.Instance.FireEvent(EEventType.FullDaTingOpenTab, (int)EWelfareSubType.ActivityCenter);
                        });
                        return;
                    }
                    // For the RiChangShiLian logic id, the activity UI is closed and the UI cache
                    // cleared before opening, and the cache is cleared again inside the callback
                    // after the tab event.
                    if (vReward.LogicId == (int)ETargetLogidID.ID_RiChangShiLian)
                    {
                        UIManager.CloseUI(EUIID.UI_NewActivityUI, true);
                        UIManager.ClearAllCacheUI();
                    }
                    UIManager.ShowUI(EUIID.WelfareUI, delegate(bool bSync, object[] vParam)
                    {
                        // The tab event carries the ActivityId and selects that activity's tab
                        // once the welfare UI has been shown.
                        CEventManager.Instance.FireEvent(EEventType.FullDaTingOpenTab, vReward.ActivityId);
                        //这1个patch可以随时移走
                        if (vReward.LogicId == (int)ETargetLogidID.ID_RiChangShiLian)
                        {
                            UIManager.ClearAllCacheUI();
                        }
                    });

                    return;
                }

                // Only strengthen, the two boss kinds and the three UI-opening ids act here; any
                // other LogicId does nothing.
                switch (vReward.LogicId)
                {
                    case (int)ETargetLogidID.ID_QiangHua:
                        QianHuaBtnOnClick();
                        break;
                    case (int)ETargetLogidID.ID_PersonalBoss:
                        WorldBossBtnClick((int)EWorldBossType.ePersonal);
                        break;
                    case (int)ETargetLogidID.ID_WorldBoss:
                        WorldBossBtnClick((int)EWorldBossType.Destory);
                        break;
                    case (int)ETargetLogidID.ID_Wish:
                    case (int)ETargetLogidID.ID_ItemXunBao:
                    case (int)ETargetLogidID.ID_ShenWenXunBao:
                        {
                            OpenUIOnClick();
                            break;
                        }
                    default:
                        break;
                }
            }
        }

        public void OpenFireWork()
        {
            ServerConfig vServerConfig = GameManager.gameManager.ServerCfg;
            DateTime vTime = new DateTime(ServerTimeHelper.CurServerTime * 10000);
            // The window is half-open: at the start time the event fires, and at the end time tip
            // 8521 is shown.
            if (vTime >= vServerConfig.ActivityFireWorksStart && vTime < vServerConfig.ActivityFireWorksEnd)
            {
                CEventManager.Instance.FireEvent(EEventType.GoToFireWorksUI);
            }
            else
            {
                MessageTipManager.ShowTips(8521);
            }
        }

        //元宝商店充值
        public void YuanBaoShopBtnClick()
        {
            // Both shop buttons require the YuanBao store class row. Once the mall UI has been
            // shown, an event picks the store and its recharge or bound page.
            if (DataInstance<Tab_ShopClass>.Instance.GetDataById((int)ConstStore.StoreID_YuanBao) == null)
            {
                return;
            }
            UIManager.ShowUI( EUIID.UI_Mall, delegate(bool bSucc, object[] param)
            {
                CEventManager.Instance.FireEvent(EEventType.SendOpenStoreMessage, ConstStore.StoreID_YuanBao, ConstStore.Store_YuanBao_Recharge);
            });

        }

        //元宝商店绑定元宝
        public void BindYuanBaoShopBtnClick()
        {
            if (DataInstance<Tab_ShopClass>.Instance.GetDataById((int)ConstStore.StoreID_YuanBao) == null)
            {
                return;
            }
            UIManager.ShowUI( EUIID.UI_Mall, delegate(bool bSucc, object[] param)
            {
                CEventManager.Instance.FireEvent(EEventType.SendOpenStoreMessage, ConstStore.StoreID_YuanBao, ConstStore.Store_YuanBao_BindYuanBao);
            });
        }


        private bool CheckFunctionOpen()
        {
            // A FuntionOpenID of -1 means the row is not gated. Any other value is a bit in the
            // player's open-function flags, and a clear bit shows the locked tip from the function
            // table when that row exists.
            if(vReward.FuntionOpenID != -1)
            {
                bool bSucess = BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, vReward.FuntionOpenID);
                if (!bSucess)
                {
                    Tab_FunctionBase vMtable = DataInstance<Tab_FunctionBase>.Instance.GetDataById(vReward.FuntionOpenID);
                    if (vMtable != null)
                    {
                        MessageTipManager.ShowTips(vMtable.LockedTipsID);
                    }
                }
                return bSucess;
            }
            else
            {
                return true;
            }
        }
        //跳转到异界入侵
        private void WorldBossBtnClick(int Type)
        {
            if (!CheckFunctionOpen())
                return;
            // The activity UI is closed and the cache cleared before the row's UIID is opened.
            // Type goes to ShowUI together with WorldBossUILogic.OnItemBtnClick.
            UIManager.CloseUI(EUIID.UI_NewActivityUI, true);
            UIManager.ClearAllCacheUI();
            UIManager.ShowUI(vReward.UIID, WorldBossUILogic.OnItemBtnClick,Type);
        }
        //跳转到神龙帮活动
        private void GuildMoneyBtnOnClick()
        {
            if (!CheckFunctionOpen())
                return;
            // A GuildId of 1 or more is required; otherwise tip 1671026 is shown instead of the
            // UI.
            if (GameManager.gameManager.PlayerDataPool.GuildId >= 1)
            {
                UIManager.ShowUI(vReward.UIID);
            }
            else
            {
                MessageTipManager.ShowTips(1671026);
            }
        }
        //前往强化界面
        private void QianHuaBtnOnClick()
        {
            if (!CheckFunctionOpen())
                return;
            UIManager.ShowUI(EUIID.UI_EquipTongBaoMain, delegate (bool bSync, object[] vParam) {
                // The tab index is cached inside the show callback, after the equipment UI has
                // been shown.
                UIManager.AddCacheUIInfo((int)EEquipTongBaoMainTab.equipSrengthen);
            }); 
        }

        private void SelectTattooTag(bool bSuccess, object[] param)
        {
            // param[0] must hold a boxed int, since casting an object to int needs exactly that;
            // the value is cached as the tab index.
            UIManager.AddCacheUIInfo((int)param[0]);
        }
        //前往充值界面
        private void RechargeBtnOnClick()
        {
            if (!CheckFunctionOpen())
                return;
            // The welfare UI is closed first, then the large recharge UI is shown and told to
            // select its SuperReward type.
            UIManager.CloseUI(EUIID.WelfareUI);
            UIManager.ShowUI(EUIID.LargeRecharge,delegate(bool bSync, object[] vParam) {
                CEventManager.Instance.FireEvent(EEventType.LargeRecharge, (int)ELargeRechargeType.SuperReward);
            });
        }

        private void OpenUIOnClick()
        {
            if (!CheckFunctionOpen())
                return;
           
            // For the exchange UI, LogicId 14, which equals ID_ItemXunBao, opens it as is, while
            // any other LogicId caches the BlessingExchange tab. Any other UIID is opened
            // directly.
            if (vReward.UIID == EUIID.UI_UniversalExchange) //跳转到兑换
            {
                if(vReward.LogicId == 14)
                {
                    UIManager.ShowUI(EUIID.UI_UniversalExchange);
                }
                else
                {
                    UIManager.ShowUI(EUIID.UI_UniversalExchange, delegate (bool bSync, object[] vParam)
                    {
                        UIManager.AddCacheUIInfo((int)EUniversalExchangeTab.BlessingExchange);
                    });
                }  
            }
            else
            {
                UIManager.ShowUI(vReward.UIID);
            }
        }
        //跳转到神龙帮战
        private void OpenGuildBattleBtnOnClick()
        {
            if (!CheckFunctionOpen())
                return;
            if (GameManager.gameManager.PlayerDataPool.GuildId >= 1)
            {
                UIManager.CloseUI(EUIID.WelfareUI);
                UIManager.ShowUI(EUIID.GuildBattle, delegate(bool bSync, object[] vParam)
                {
                    UIManager.AddCacheUIInfo((int)EGuildBattleTab.GuildBattle);
                });
            }
            else
            {
                MessageTipManager.ShowTips(1671026);
            }
        }
        //跳转到神龙帮BOSS
        private void OpenGuildBossBtnOnClick()
        {
            if (!CheckFunctionOpen())
                return;
            if (GameManager.gameManager.PlayerDataPool.GuildId >= 1)
            {
                UIManager.CloseUI(EUIID.WelfareUI);
                // Instead of opening a UI, this sends a guild boss data request to the server.
                GC_DispatchEventList.CG_GetGuildBossData msg = new GC_DispatchEventList.CG_GetGuildBossData();
                NetworkSystem.Instance.SendMessage(msg);
            }
            else
            {
                MessageTipManager.ShowTips(1671026);
            }
        }
        //跳转到洗练界面
        private void OpenXiLianBtnOnClick()
        {
            if (!CheckFunctionOpen())
                return;
            UIManager.CloseUI(EUIID.WelfareUI);
            UIManager.ShowUI(EUIID.UI_EquipTongBaoMain, delegate(bool bSync, object[] vParam)
            {
                // The refine tab index is cached once the equipment UI has been shown, after the
                // welfare UI has been closed.
                UIManager.AddCacheUIInfo((int)EEquipTongBaoMainTab.equipRefine);
            });
        }

        /// <summary>
        /// Values are matched against the table's LogicId; only 1 and 10 to 15 are acted on in this
        /// class.
        /// </summary>
        private enum ETargetLogidID
        {
            ID_RiChangShiLian = 1,
            ID_ExpCopyScene = 2,
            ID_TaiGuJiTan = 3,
            ID_ShiLianBoss = 4,
            ID_XueShiBaoKu = 5,
            ID_LiTianHuanJing = 6,
            ID_JuHunCopyScene = 7,
            ID_TianFuJie = 8,
            ID_TianDao = 9,
            ID_QiangHua = 10,
            ID_PersonalBoss = 11,
            ID_Wish = 12,
            ID_WorldBoss = 13,
            ID_ItemXunBao = 14,
            ID_ShenWenXunBao = 15,
    }
}
