/*
 * Shows one festival task row from a Tab_SpringFestivalMission entry. InitItem binds widgets and
 * writes the activity name and goal text. It shows progress from the row's mission data slot,
 * capped at CountLimit, with either a go-to button or a completed marker. The go-to button runs
 * OnClickGotoBtn. A positive ActivityId passes the function unlock check and opens UI 142 with an
 * event naming the activity; otherwise LogicId picks OpenUIOnClick. Most navigation helpers first
 * call CheckFunctionOpen, which tests the player's function-open bit flags and shows the locked
 * tip when the bit is unset.
 */
using System;
using System.Collections.Generic;

using Games.LogicObj;
using Games.GlobeDefine;
using Games.Item;
using Games.Chat;
using Shark;
using ixlavo.hotfix;
using UnityEngine;


public class RedPacketMissionItem : ComponentBase{
    private UILabel m_Dic = null;
    private UILabel m_Cost = null;
    private UILabel m_ActivityName = null;

    private GameObject m_GotoBtn = null;
    private UIItemCtrl m_ShowItem = null;
    private GameObject m_YiLingQuBtn = null;

    public Tab_SpringFestivalMission vInfo = null;

    private void InitInspector()
    {
        // Widgets are found by enum index into the AttributeList lists, so prefab order must match
        // the RedMissionItem enums.
        AttributeList vAttrList = this.rootTransform.GetComponent<AttributeList>();
        List<GameObject> vObjList = vAttrList.m_lstGameObj;
        m_ShowItem = this.CheckAndAddComp<UIItemCtrl>(vObjList[(int)RedMissionItemObject.Icon]);
        m_ShowItem.SetQualityEffect(vObjList[(int)RedMissionItemObject.Effect1]);
        m_ShowItem.SetItemTitle(vObjList[(int)RedMissionItemObject.Effect2]);
        m_ShowItem.rootObj.GetComponent<UIButton>().onClick.Clear();
        m_ShowItem.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_ShowItem.BtnOnClick));

        m_GotoBtn = vObjList[(int)RedMissionItemObject.BtnGoto];
        m_YiLingQuBtn = vObjList[(int)RedMissionItemObject.YiLingQu];

        List<UILabel> vUILabelList = vAttrList.m_lstLabel;
        m_Dic = vUILabelList[(int)RedMissionItemLabel.Dic];
        m_Cost = vUILabelList[(int)RedMissionItemLabel.Cost];
        m_ActivityName = vUILabelList[(int)RedMissionItemLabel.ActivityName];

        List<UIButton> vUIButtonList = vAttrList.m_lstUIButton;

        // The handler is appended, and InitItem runs this binding on every call.
        vUIButtonList[(int)EDocumentButton.BtnClick].onClick.Add(new EventDelegate(OnClickGotoBtn));
    }

    public void InitItem(Tab_SpringFestivalMission Info)
    {
        vInfo = Info;
        InitInspector();
        m_ActivityName.text = Info.ActivityName;

        // Progress comes from mission data slot MDId. For example, 7 with CountLimit 5 is shown as
        // 5/5 with the completed marker.
        int HongbaoCount = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)Info.MDId);

        // Goal text is dictionary entry DicId formatted with the row's Score.
        m_Dic.text = Utils.GetClientDictionaryString_WithNameSex("#{" + Info.DicId.ToString() + "}", Info.Score);
        if (HongbaoCount >= Info.CountLimit)
        {
            HongbaoCount = Info.CountLimit;
        }
        m_Cost.text = HongbaoCount.ToString() + "/" + Info.CountLimit.ToString();
        if (HongbaoCount < Info.CountLimit)
        {
            m_GotoBtn.SetActive(true);
            m_YiLingQuBtn.SetActive(false);
        }
        else
        {
            m_GotoBtn.SetActive(false);
            m_YiLingQuBtn.SetActive(true);
        }

        CItem citem = new CItem();
        citem.ItemShowGetPath = false;
        citem.ItemId = vInfo.ShowItemId;
        m_ShowItem.ChangeItem(citem);
        m_ShowItem.m_ShowGetPath = false;

    }

        /// <summary>
        /// Checks a Tab_ActivityBase join rule and shows a tip on failure. Level, advanced id or
        /// job-change level must reach JoinLimit, and any other limit type passes.
        /// </summary>
        public bool ActivityLimit(Tab_ActivityBase vData)
        {

            switch (vData.JoinLimitType)
            {
                case (int)EActivityJoinLimitsType.acJoinLimit_Level:
                    if (GameManager.gameManager.PlayerDataPool.AttrData.Level < vData.JoinLimit)
                    {
                        MessageTipManager.ShowTips(vData.JoinLimit + StrDictionary.GetClientDictionaryString("#{1671023}"));
                        return false;
                    }
                    break;
                case (int)EActivityJoinLimitsType.acJoinLimit_Advanced:
                    {
                        bool bIs = GameManager.gameManager.PlayerDataPool.RealmData.AdvancedData.ID >= vData.JoinLimit;
                        // The Tab_AdvancedBase row is looked up by JoinLimit only to name it in
                        // the tip.
                        Tab_AdvancedBase data = DataInstance<Tab_AdvancedBase>.Instance.GetDataById(vData.JoinLimit);
                        if (bIs == false)
                        {
                            MessageTipManager.ShowTips(data.Name + StrDictionary.GetClientDictionaryString("#{1671025}"));
                            return false;
                        }
                    }
                    break;
                case (int)EActivityJoinLimitsType.acJoinLimit_AdvancedLevel:
                    if (GameManager.gameManager.PlayerDataPool.ProcessingChangeJobLevel < vData.JoinLimit)
                    {
                        MessageTipManager.ShowTips(vData.JoinLimit + StrDictionary.GetClientDictionaryString("#{1671024}"));
                        return false;
                    }
                    break;
            }

            return true;
        }


    public void OnClickGotoBtn()
    {
        if (null == vInfo)
        {
            return;
        }

            // For a positive ActivityId, an activity that FuLiDaTing claims is opened through the
            // fixed id ID_AER_9 rather than its own id.
            if (vInfo.ActivityId > 0)
            {

                if (!CheckFunctionOpen())
                {
                    return;
                }

                // A missing activity row makes the click do nothing.
                Tab_ActivityBase vActData = DataInstance<Tab_ActivityBase>.Instance.GetDataById(vInfo.ActivityId);

                if (null != vActData)
                {
                    if (GameManager.gameManager.PlayerDataPool.FuLiDaTing.IsFuLiDaTingActivity(vInfo.ActivityId))
                    {
                        UIManager.ShowUI(142, delegate(bool bSync, object[] vParam) 
                        { 
                            CEventManager.Instance.FireEvent(EEventType.OpenReActivity_Bookkeeping, (int)EXianYuActivity.ID_AER_9);
                        });
                        return;
                    }

                    UIManager.ShowUI(142, delegate(bool bSync, object[] vParam) 
                    { 
                        CEventManager.Instance.FireEvent(EEventType.OpenReActivity_Bookkeeping, vInfo.ActivityId);
                    });
                    return;
                }
            }
            else
            {
                // Without an activity, only the three ETargetLogidID values are handled; any other
                // LogicId does nothing.
                switch (vInfo.LogicId)
                {
                    case (int)ETargetLogidID.ID_ItemXunBao:
                    case (int)ETargetLogidID.ID_FuWenXunBao:
                    case (int)ETargetLogidID.ID_Wish:
                        OpenUIOnClick();
                        break;
                    
                }
            }


    }

    #region 活动时间特殊处理


    public void OpenFireWork()
    {
        ServerConfig vConfig = GameManager.gameManager.ServerCfg;

        // Server time is turned into ticks as in the other files and compared with the configured
        // window, start inclusive and end exclusive.
        DateTime vNow = new System.DateTime(ServerTimeHelper.CurServerTime * 10000);
        if (vNow >= vConfig.ActivityFireWorksStart && vNow < vConfig.ActivityFireWorksEnd)
        {
            CEventManager.Instance.FireEvent(EEventType.OpenActivityFuLiDaTing_Fireworks);
        }
        else
        {
            MessageTipManager.ShowTips(8521);
        }
    }

    public void YuanBaoShopBtnClick()
    {
        // Opens UI 18 only when shop class 1 exists, then scrolls to page 1 with value 2; the
        // bound variant below passes 4.
        Tab_ShopClass vTable = DataInstance<Tab_ShopClass>.Instance.GetDataById(1);
        if (vTable == null) return;

        UIManager.ShowUI(18, delegate(bool bSucc, System.Object[] param)
        {
            CEventManager.Instance.FireEvent(EEventType.ScrollShopMallToTypePage, 1, 2);
        });
    }

    public void BindYuanBaoShopBtnClick()
    {
        Tab_ShopClass vTable = DataInstance<Tab_ShopClass>.Instance.GetDataById(1);
        if (vTable == null) return;

        UIManager.ShowUI(18, delegate(bool bSucc, System.Object[] param)
        {
            CEventManager.Instance.FireEvent(EEventType.ScrollShopMallToTypePage, 1, 4);
        });
    }

    /// <summary>
    /// These values are the LogicId numbers that OnClickGotoBtn and OpenUIOnClick compare against.
    /// </summary>
    private enum ETargetLogidID
    {
        ID_Wish			= 5,
        ID_ItemXunBao	= 7,
        ID_FuWenXunBao	= 6,
    }

    #endregion


    #region 功能开启检查
    private bool CheckFunctionOpen()
    {
        // FuntionOpenID -1 means no unlock is needed. Otherwise the bit with that id decides, and
        // the locked tip shows only if the function row exists.
        if (vInfo.FuntionOpenID != -1)
        {
            bool bOpen = Shark.BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, vInfo.FuntionOpenID);
            if (!bOpen)
            {
                Tab_FunctionBase data = DataInstance<Tab_FunctionBase>.Instance.GetDataById(vInfo.FuntionOpenID);
                if (null != data)
                {
                    MessageTipManager.ShowTips(data.LockedTipsID);
                }
            }
            return bOpen;
        }

        return true;
    }



    private void WorldBossBtnClick(int Type)
    {
        if (!CheckFunctionOpen())
        {
            return;
        }

        // Type goes to ShowUI together with WorldBossUILogic.OnItemBtnClick for the opened UI to
        // use.
        UIManager.ShowUI(vInfo.UIID, WorldBossUILogic.OnItemBtnClick, Type);
    }

    private void GuildMoneyBtnOnClick()
    {
        if (!CheckFunctionOpen())
        {
            return;
        }

        // A GuildId below 1 shows tip 1671026 instead of opening the UI.
        if (GameManager.gameManager.PlayerDataPool.GuildId >= 1)
        {
            UIManager.ShowUI(vInfo.UIID);
        }
        else
        {
            MessageTipManager.ShowTips(1671026);
        }
    }

    private void RechargeBtnOnClick()
    {
        if (!CheckFunctionOpen())
        {
            return;
        }

        // UI 142 is closed before 309 opens; its callback fires ChargeShopIndex with 3.
        UIManager.CloseUI(142);
        UIManager.ShowUI(309, delegate(bool bSync, object[] vParam) { CEventManager.Instance.FireEvent(EEventType.ChargeShopIndex, 3); });
    }

    private void OpenUIOnClick()
    {
        if (!CheckFunctionOpen())
        {
            return;
        }

        // UI 250 is shared: ID_ItemXunBao opens it plainly, while any other LogicId reaching here
        // adds the E_FUWEN cache entry once it opens.
        if (vInfo.UIID == 250)
        {
            if (vInfo.LogicId == (int)ETargetLogidID.ID_ItemXunBao)
            {
                UIManager.ShowUI(250);
            }
            else
            {
                UIManager.ShowUI(250, delegate(bool bSync, object[] vParam) { UIManager.AddCacheUIInfo((int)VIPTYPE.E_FUWEN); });
            }
        }
        else
        {
            UIManager.ShowUI(vInfo.UIID);
        }
    }

    private void OpenGuildBattleBtnOnClick()
    {
        if (!CheckFunctionOpen())
        {
            return;
        }

        if (GameManager.gameManager.PlayerDataPool.GuildId >= 1)
        {
            // Closes UI 142, then opens UI 100 with the E_TONGMENG cache entry added in its
            // callback.
            UIManager.CloseUI(142);
            UIManager.ShowUI(100, delegate(bool bSync, object[] vParam) { UIManager.AddCacheUIInfo((int)VIPTYPE.E_TONGMENG); });
        }
        else
        {
            MessageTipManager.ShowTips(1671026);
        }
    }

    private void OpenGuildBossBtnOnClick()
    {
        if (!CheckFunctionOpen())
        {
            return;
        }

        if (GameManager.gameManager.PlayerDataPool.GuildId >= 1)
        {
            UIManager.CloseUI(142);
            // Sends a CG_GetGuildBossData request instead of opening a UI here.
            GC_DispatchEventList.CG_GetGuildBossData Ask = new GC_DispatchEventList.CG_GetGuildBossData();
            NetworkSystem.Instance.SendMessage(Ask);
        }
        else
        {
            MessageTipManager.ShowTips(1671026);
        }
    }

    private void OpenXiLianBtnOnClick()
    {
        if (!CheckFunctionOpen())
        {
            return;
        }

        // Closes UI 142, then opens UI 49 with the E_FUWEN cache entry added in its callback.
        UIManager.CloseUI(142);
        UIManager.ShowUI(49, delegate(bool bSync, object[] vParam) { UIManager.AddCacheUIInfo((int)VIPTYPE.E_FUWEN); });
    }
    #endregion

}
