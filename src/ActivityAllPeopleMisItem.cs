/*
 * Renders one mission row of the activity panel and routes its go button to the screen where that
 * mission can be advanced. InitItem stores the table row, binds widgets, shows progress capped at
 * the row's limit and swaps the go button for a done marker once the limit is reached.
 * OnClickGotoBtn first checks the row's function-open gate. Rows with an ActivityId open UI 142
 * and fire an event naming the activity; other rows are dispatched on their ID to the fireworks,
 * generic UI or boss-window helpers. Helpers that need a guild show a tip instead when GuildId is
 * below 1.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Games.LogicObj;
using Shark;
using Games.Item;

public class ActivityAllPeopleMisItem : ComponentBase
{
    /// <summary>
    /// Values are matched against the row's ID in OnClickGotoBtn when the row has no positive
    /// ActivityId; IDs without a case there make the button do nothing.
    /// </summary>
    enum ETargetLogidID
    {
        ID_FireWorks = 1,
        ID_ItemXunBao = 2,
        ID_FuWenXunBao = 3,
        ID_Wish = 4,
        ID_PersonalBoss = 5,
        ID_MoXiangYa = 6,
        ID_MiJingTiaoZhan = 7,
        ID_RiChangShiLian = 8,
        ID_GuildDinner = 9,
        ID_ShiLianBoss = 10,
        ID_YinYan = 11,
        ID_WorldBoss = 12,
        ID_ExpCopyScene = 13,
        ID_TaiGuJiTan = 14,
        ID_JuHunCopyScene = 15,
        ID_LiTianHuanJing = 16,
        ID_XueShiBaoKu = 17,
    }

    UILabel m_Dic;
    UILabel m_Cost;
    UILabel m_ActivityName;
    GameObject m_GotoBtn;
    UIItemCtrl m_ShowItem;
    GameObject m_YiLingQuBtn;

    /// <summary>
    /// Table row set by InitItem; every click handler reads it, so they depend on InitItem having
    /// run first.
    /// </summary>
    public Tab_XianYuMission vInfo;

    void InitInspector()
    {
        var inspector = rootTransform.GetComponent<AttributeList>();
        List<GameObject> liGo = inspector.m_lstGameObj;
        List<UILabel> liLabel = inspector.m_lstLabel;
        List<UIButton> liButton = inspector.m_lstUIButton;

        // Slots are positional: game objects 0 to 4 are go button, item icon, done marker, quality
        // effect and title; labels 0 to 2 are description, progress and activity name; button 0 is
        // the go button.
        m_ShowItem = this.CheckAndAddComp<UIItemCtrl>(liGo[1]);
        m_ShowItem.SetQualityEffect(liGo[3]);
        m_ShowItem.SetItemTitle(liGo[4]);
        // The icon button's click list is cleared before adding BtnOnClick, so it holds only that
        // handler.
        m_ShowItem.rootObj.GetComponent<UIButton>().onClick.Clear();
        m_ShowItem.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_ShowItem.BtnOnClick));

        m_GotoBtn = liGo[0];
        m_YiLingQuBtn = liGo[2];

        m_Dic = liLabel[0];
        m_Cost = liLabel[1];
        m_ActivityName = liLabel[2];

        liButton[0].onClick.Add(new EventDelegate(OnClickGotoBtn));
    }

    public void InitItem(Tab_XianYuMission Info)
    {
        vInfo = Info;
        InitInspector();
        m_ActivityName.text = Info.ActivityName;
        int count = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((Shark.EMissionDataId)Info.MDId);
        // The description string receives the raw counter, while the progress label uses the
        // counter capped at CountLimit; e.g. count 7 with limit 5 passes 7 to the string but shows
        // "5/5".
        m_Dic.text = ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex("#{"+ Info.DicId + "}", count, Info.CountLimit);
        if (count >= Info.CountLimit)
        {
            count = Info.CountLimit;
        }
        m_Cost.text = count.ToString() + "/" + Info.CountLimit.ToString();

        // Since count is capped, this matches a test on the raw counter: below the limit shows the
        // go button, otherwise the done marker.
        if (count < Info.CountLimit)
        {
            m_GotoBtn.SetActive(true);
            m_YiLingQuBtn.SetActive(false);
        }
        else
        {
            m_GotoBtn.SetActive(false);
            m_YiLingQuBtn.SetActive(true);
        }

        // Get-path display is switched off both on the item handed over and on the control itself.
        CItem cItem = new CItem();
        cItem.ItemShowGetPath = false;
        cItem.ItemId = vInfo.ShowItemId;
        m_ShowItem.ChangeItem(cItem);
        m_ShowItem.m_ShowGetPath = false;
    }

    /// <summary>
    /// Checks one join rule chosen by JoinLimitType: 0 compares player level, 1 compares the realm
    /// advance ID, 2 compares change-job level, each against JoinLimit. A failed check shows a tip
    /// and returns false; any other type passes.
    /// </summary>
    public bool ActivityLimit(Tab_ActivityBase vData)
    {
        int tiaojian = vData.JoinLimitType;
        switch (tiaojian)
        {
            case 0:
                if (GameManager.gameManager.PlayerDataPool.AttrData.Level < vData.JoinLimit)
                {
                    MessageTipManager.ShowTips(vData.JoinLimit + StrDictionary.GetClientDictionaryString("#{1671023}"));
                    return false;
                }
                break;
            case 1:
                bool HasLimitRealm = GameManager.gameManager.PlayerDataPool.RealmData.AdvancedData.ID >= vData.JoinLimit;
                // The realm row is looked up by JoinLimit so its Name can lead the tip text.
                Tab_AdvancedBase realmInfo = DataInstance<Tab_AdvancedBase>.Instance.GetDataById(vData.JoinLimit);
                if (!HasLimitRealm)
                {
                    MessageTipManager.ShowTips(realmInfo.Name + StrDictionary.GetClientDictionaryString("#{1671025}"));
                    return false;
                }
                break;
            case 2:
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
        if (vInfo != null)
        {
            // A positive ActivityId takes the activity path; zero or negative falls through to the
            // ID switch.
            if (vInfo.ActivityId > 0)
            {
                if (!CheckFunctionOpen())
                {
                    return;
                }
                // Nothing opens unless the activity table has a row for this id. The event fires
                // from the show callback, after UI 142 is shown; activities that FuLiDaTing claims
                // send 56 instead of their own id.
                if (DataInstance<Tab_ActivityBase>.Instance.GetDataById(vInfo.ActivityId) != null)
                {
                    if (GameManager.gameManager.PlayerDataPool.FuLiDaTing.IsFuLiDaTingActivity(vInfo.ActivityId))
                    {
                        UIManager.ShowUI(142, (bSync, vParam) =>
                        {
                            CEventManager.Instance.FireEvent(EEventType.Activity_ShowFuLiDaTing, 56);
                        });
                    }
                    else
                    {
                        UIManager.ShowUI(142, (bSync, vParam) =>
                        {
                            CEventManager.Instance.FireEvent(EEventType.Activity_ShowFuLiDaTing, vInfo.ActivityId);
                        });
                    }
                }
            }
            else
            {
                switch (vInfo.ID)
                {
                    case (int)ETargetLogidID.ID_FireWorks:
                        OpenFireWork();
                        break;
                    case (int)ETargetLogidID.ID_ItemXunBao:
                    case (int)ETargetLogidID.ID_FuWenXunBao:
                    case (int)ETargetLogidID.ID_Wish:
                        OpenUIOnClick();
                        break;
                    case (int)ETargetLogidID.ID_PersonalBoss:
                        WorldBossBtnClick((int)WorldBossType.Personal);
                        break;
                    case (int)ETargetLogidID.ID_WorldBoss:
                        WorldBossBtnClick((int)WorldBossType.World);
                        break;
                    case (int)ETargetLogidID.ID_MoXiangYa:
                        WorldBossBtnClick((int)WorldBossType.Forest);
                        break;
                    case (int)ETargetLogidID.ID_MiJingTiaoZhan:
                        WorldBossBtnClick((int)WorldBossType.Arena);
                        break;
                }
            }
        }
    }

    public void OpenFireWork()
    {
        ServerConfig pInfo = GameManager.gameManager.ServerCfg;
        // Same millisecond-to-tick conversion and half-open window as the panel's activity check,
        // here against the fireworks start and end; outside it tip 8521 is shown.
        DateTime pTime = new DateTime(ServerTimeHelper.CurServerTime * TimeSpan.TicksPerMillisecond);
        if (pTime >= pInfo.ActivityFireWorksStart && pTime < pInfo.ActivityFireWorksEnd)
        {
            CEventManager.Instance.FireEvent(EEventType.FuWen_EggBtn);
        }
        else
        {
            MessageTipManager.ShowTips(8521);
        }
    }

    public void YuanBaoShopBtnClick()   //打开元宝商店
    {
        // Both shop helpers require shop class row 1 to exist, open UI 18 and fire
        // OperActivity_Ms3; they differ only in the tab type passed.
        Tab_ShopClass data = DataInstance<Tab_ShopClass>.Instance.GetDataById(1);
        if (data == null)
        {
            return;
        }

        UIManager.ShowUI(18, (bSucc, param) =>
        {
            CEventManager.Instance.FireEvent(EEventType.OperActivity_Ms3, 1, (int)EShopTabType.EShopTabType_Activity);
        });
    }

    public void BindYuanBaoShopBtnClick()   //打开绑定元宝商店
    {
        Tab_ShopClass data = DataInstance<Tab_ShopClass>.Instance.GetDataById(1);
        if (data == null)
        {
            return;
        }

        UIManager.ShowUI(18, (bSucc, param) =>
        {
            CEventManager.Instance.FireEvent(EEventType.OperActivity_Ms3, 1, (int)EShopTabType.EShopTabType_Recharge);
        });
    }

    bool CheckFunctionOpen()
    {
        // A FuntionOpenID of -1 means no gate. Otherwise the bit with that id in the player's
        // function-open flags decides; when it is clear, the locked tip from the function table is
        // shown if that row exists, and false is returned.
        if (vInfo.FuntionOpenID != -1)
        {
            bool state = BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, vInfo.FuntionOpenID);
            if (!state)
            {
                var data = DataInstance<Tab_FunctionBase>.Instance.GetDataById(vInfo.FuntionOpenID);
                if (data != null)
                    MessageTipManager.ShowTips(data.LockedTipsID);
            }
            return state;
        }
        return true;
    }

    void WorldBossBtnClick(int Type)
    {
        if (!CheckFunctionOpen()) { return; }
        // Opens the row's UIID, passing WorldBossUILogic.OnItemBtnClick as the callback and the
        // boss type as its parameter.
        UIManager.ShowUI(vInfo.UIID, WorldBossUILogic.OnItemBtnClick, Type);
    }

    void GuildMoneyBtnOnClick()
    {
        if (!CheckFunctionOpen()) { return; }
        // A GuildId of 1 or more counts as belonging to a guild.
        if (GameManager.gameManager.PlayerDataPool.GuildId >= 1)
        {
            UIManager.ShowUI(vInfo.UIID);
        }
        else
        {
            MessageTipManager.ShowTips(1671026);
        }

    }

    void RechargeBtnOnClick()
    {
        if (!CheckFunctionOpen()) { return; }
        // UI 142 is closed before UI 309 is shown, and the recharge tab is chosen by an event
        // fired from the show callback.
        UIManager.CloseUI(142, false, false);
        UIManager.ShowUI(309, (bSync, vParam) =>
        {
            CEventManager.Instance.FireEvent(EEventType.Activity_SelectShouChong, (int)RechargeTabType.ShouChong_Common);
        });
    }

    void OpenUIOnClick()
    {
        if (!CheckFunctionOpen()) { return; }
        // UIID 250 is special-cased: row ID 2 opens it plainly, any other row also queues cached
        // UI info 4 in the show callback. Other UIIDs open with no callback.
        if (vInfo.UIID == 250)
        {
            if (vInfo.ID == 2)
            {
                UIManager.ShowUI(250);
            }
            else
            {
                UIManager.ShowUI(250, (bSync, vParam) =>
                {
                    UIManager.AddCacheUIInfo(4);
                });
            }

        }
        else
        {
            UIManager.ShowUI(vInfo.UIID);
        }
    }

    void OpenGuildBattleBtnOnClick()
    {
        if (!CheckFunctionOpen()) { return; }
        if (GameManager.gameManager.PlayerDataPool.GuildId >= 1)
        {
            UIManager.CloseUI(142, false, false);
            UIManager.ShowUI(100, (bSync, vParam) =>
            {
                UIManager.AddCacheUIInfo(3);
            });
        }
        else
        {
            MessageTipManager.ShowTips(1671026);
        }
    }

    void OpenGuildBossBtnOnClick()
    {
        if (!CheckFunctionOpen()) { return; }
        if (GameManager.gameManager.PlayerDataPool.GuildId >= 1)
        {
            UIManager.CloseUI(142, false, false);
            // Rather than opening a window, this sends a guild boss data request to the server
            // after closing UI 142.
            GC_DispatchEventList.CG_GetGuildBossData msg = new GC_DispatchEventList.CG_GetGuildBossData();
            NetworkSystem.Instance.SendMessage(msg);
        }
        else
        {
            MessageTipManager.ShowTips(1671026);
        }
    }

    void OpenXiLianBtnOnClick()
    {
        if (!CheckFunctionOpen()) { return; }
        UIManager.CloseUI(142, false, false);
        UIManager.ShowUI(49, (bSync, vparam) =>
        {
            UIManager.AddCacheUIInfo(4);
        });
    }
}
