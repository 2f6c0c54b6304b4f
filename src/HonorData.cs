/*
 * Holds the client's achievement and title state and reacts to server replies about them. Reply
 * handlers such as AchieveInit, GetAchvReward, TitleInit and ChangeTitle replace or patch the
 * shared AchievementData, TitleList and CurrentTitleId, then fire CEventManager events so
 * listeners can refresh; the request methods only send messages. Newly earned achievements enter
 * through HandleOneNewAchv, either directly or replayed from the before-login queue, and land in
 * the on-playing queue that drives the new-achievement popup. The head-info helpers rebuild the
 * main player's title, guild and partner lines from PlayerDataPool. CleanUp has to run before any
 * queue or dictionary use, because those fields start null.
 */
using System;
using UnityEngine;
using System.Collections;
using Games.GlobeDefine;
using System.Collections.Generic;
using Shark;
using System.Linq;

/// <summary>
/// Several methods reach the instance through GameManager.gameManager.PlayerDataPool.HonorData
/// rather than this, so they act on this object only when it is the one PlayerDataPool holds.
/// </summary>
public class HonorData
{
    public const int MAX_WARE_TITLE_PROP_COUNT = 4;
    /// <summary>
    /// Target length of the list built by GetAchvedListButNotDrawFirst. Drawn achievements only
    /// fill the slots that unclaimed ones leave, so the list can be longer when five or more are
    /// unclaimed.
    /// </summary>
    public const int RECENT_SHOW_COUNT = 5;

    /// <summary>
    /// Tab that the MainProperUI is showing. ChangeTitle and HandleOneNewAchv read it to decide
    /// whether to re-request a list.
    /// </summary>
    public GameDefine_Globe.MainProperUITabType MainProperUICurTabIndex;


    /// <summary>
    /// Ids earned in play that are waiting for the popup. This class only adds to the list, and
    /// IsShouldNotifyNewAchv reports whether it is non-empty.
    /// </summary>
    public System.Collections.Generic.List<int> m_qeueNewAchvOnPlaying;
    /// <summary>
    /// Ids held back until PopAllNewAchvsAfterLogin replays them through HandleOneNewAchv.
    /// </summary>
    public System.Collections.Generic.List<int> m_qeueNewAchvBeforeLogin;
    /// <summary>
    /// Maps a title id to its read flag. A false value counts as an unread title for IsHasNewTitle.
    /// </summary>
    public System.Collections.Generic.Dictionary<int, bool> m_titleReadFlagDict;
    

    public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDAchievementUnitData> AchievementData { get; set; }
    public int CurrentTitleId { get; set; }
    public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDTitleUnitData> TitleList { get; set; }

    public bool IsGetNewAchievement { get; set; }
    public bool IsCombatPowerOnShow { get; set; }
    public bool IsRequestedAchvListOnLogin { get; set; }
    public Int32 ToShowAchvId { get; set; }
    /// <summary>
    /// When false, PushNewAchvOnPlaying opens the popup UI; when true, it only fires the push
    /// event. This class sets it only in CleanUp.
    /// </summary>
    public Boolean IsOnNotifying { get; set; } 
    public Boolean IsFirstTimeRequest { get; set; }
    public bool IsSkipThisAchievement { get; set; }

    public enum eChatChnType 
    {
        WORLD = 0, // 世界
        CURRENT = 1, // 当前
        GUILD = 2, // 帮派
        TEAM = 3, // 队伍
    }

    /// <summary>
    /// The values are ordered, and the list builders compare Status with &gt; and &gt;=. Inserting
    /// a state between these values would change which achievements those filters pick.
    /// </summary>
    public enum eAchvState
    {
        UN_ACHIEVED = 0,
        ACHIEVED_BUT_NOT_DRAW = 1,
        ACHIEVED_AND_DRAWN = 2,
    }

    
    
    /// <summary>
    /// Resets all state to empty lists, title 0 and default flags. This is the only place the
    /// queues and the read-flag dictionary are created, so it must run before
    /// PushNewAchvBeforeLogin, PushNewAchvOnPlaying or IsHasNewTitle.
    /// </summary>
    public void CleanUp()
    {
        m_qeueNewAchvOnPlaying = new System.Collections.Generic.List<int>();
        m_qeueNewAchvBeforeLogin = new System.Collections.Generic.List<int>();

        IsOnNotifying = false;

        AchievementData = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDAchievementUnitData>();
        CurrentTitleId = 0;
        TitleList = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDTitleUnitData>();

        IsCombatPowerOnShow = false;
        IsRequestedAchvListOnLogin = false;
        ToShowAchvId = -1;
        IsFirstTimeRequest = true;

        m_titleReadFlagDict = new System.Collections.Generic.Dictionary<int, bool>();
        IsSkipThisAchievement = false;
    }

    /// <summary>
    /// Replaces the whole achievement list with the server's data, then fires the init event. If
    /// any reward is waiting to be claimed, it fires the three show events and returns. Otherwise
    /// only the arrow tween is switched off; the first-get and icon events are not fired with
    /// false.
    /// </summary>
    public void AchieveInit(GC_DispatchEventList.GC_SearchFriend_Ret.GC_RetAchievement vMsg)
    {
        AchievementData = vMsg.Data;

        CEventManager.Instance.FireEvent(EEventType.ET_ON_ACHV_INIT);
       
        List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDAchievementUnitData> listAchived = GetAchvedButNotDrawList();
        if (null != listAchived && listAchived.Count > 0)
        {
            CEventManager.Instance.FireEvent<bool>(EEventType.ET_ON_ACHIEVEMENT_GET_FIRST, true);
            CEventManager.Instance.FireEvent<bool>(EEventType.ET_MAINCITY_ON_SHOW_ACHIEVEMENT_ICON, true);
            CEventManager.Instance.FireEvent<bool, bool>(EEventType.ET_TWEEN_ON_ACHIEVEMENT_ARROW, true, true);
            return;
        }

      
        CEventManager.Instance.FireEvent<bool, bool>(EEventType.ET_TWEEN_ON_ACHIEVEMENT_ARROW, false, true);

    }

    /// <summary>
    /// Linear search by id. Returns null if the list is unset or has no match, and returns the
    /// first match if an id repeats.
    /// </summary>
    public GC_DispatchEventList.GC_SearchFriend_Ret.SMDAchievementUnitData GetAchvSMDDataById(int achvId)
    {
        if (null==AchievementData)
        {
            return null;
        }

        for (int i = 0; i < AchievementData.Count; i++ )
        {
            if (AchievementData[i].Id == achvId)
            {
                return AchievementData[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Returns true when no achievement passes the filter that GetAchvedButNotDrawList uses: a
    /// table row exists, shown at client, ClassID not -1, status 1 (achieved but not drawn) and a
    /// first bonus id other than -1. It stops at the first match, and AchievementData must be
    /// non-null.
    /// </summary>
    public bool IsNoMoreAchvReward()
    {
        Tab_AchievementBase oTabAchvData = null;

        for (int i = 0; i < AchievementData.Count; i++)
        {
            oTabAchvData = DataInstance<Tab_AchievementBase>.Instance.GetDataById(AchievementData[i].Id);
            if (
                oTabAchvData != null 
                && oTabAchvData.ShowAtClient 
                && oTabAchvData.ClassID != -1 
                && AchievementData[i].Status == 1
                && oTabAchvData.BonusIDList[0] != -1
                )
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Handles the claim reply. Result 1 is success; any other value shows a failure tip.
    /// </summary>
    public void GetAchvReward(GC_DispatchEventList.GC_SearchFriend_Ret.GC_RetAchievementAward vMsg)
    {
        if (1 == vMsg.Result)
        { 
            GameManager.gameManager.SoundManager.PlaySoundEffect(21035, 1f);
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDAchievementUnitData oData = GetAchvSMDDataById(vMsg.Id);
            if (null != oData)
            {
                // The local status changes before IsNoMoreAchvReward runs below, so the
                // just-claimed achievement no longer counts as waiting.
                oData.Status = (int)HonorData.eAchvState.ACHIEVED_AND_DRAWN;
            }

            
            Tab_AchievementBase oTabAchvData = DataInstance<Tab_AchievementBase>.Instance.GetDataById(vMsg.Id);
            if (null != oTabAchvData)
            {
                ShowHonorTips(oTabAchvData);
            }

            CEventManager.Instance.FireEvent<Int32>(EEventType.ET_ON_ACHIEVEMENT_AWARD_RESULT, vMsg.Id);
            

            //检查是否全部领取完了
            if (IsNoMoreAchvReward())
            {
                // When nothing is left to claim, the indicators are switched off. The flag is set
                // on the PlayerDataPool's instance.
                GameManager.gameManager.PlayerDataPool.HonorData.IsGetNewAchievement = false;
                CEventManager.Instance.FireEvent<bool>(EEventType.ET_ON_ACHIEVEMENT_GET_FIRST, false);
                CEventManager.Instance.FireEvent<bool>(EEventType.ET_MAINCITY_ON_SHOW_ACHIEVEMENT_ICON, false);
                CEventManager.Instance.FireEvent<bool, bool>(EEventType.ET_TWEEN_ON_ACHIEVEMENT_ARROW, false, true);
            }
        }
        else
        {
            MessageTipManager.ShowTips(7007);
        }
    }

    /// <summary>
    /// Shows a tip for each title or pose reward of the achievement. Other reward classes are
    /// skipped.
    /// </summary>
    private void ShowHonorTips(Tab_AchievementBase vAchievementBase)
    {
        if (null == vAchievementBase)
        {
            return;
        }

        int nCount = vAchievementBase.BonusIDList.Count;
        EItemClass eItemClass;
        Tab_TitleBase oTitleBase;
        Tab_PoseBase oPoseBase;

        for (int i = 0; i < nCount; i++)
        {
            // The item class is the bonus id divided by 10000000 with integer division, so
            // 120000005 gives 12 and the lower digits are dropped.
            eItemClass = (EItemClass)(vAchievementBase.BonusIDList[i] / 10000000);
            switch (eItemClass)
            {
                case EItemClass.ItemClass_Title:
                    oTitleBase = DataInstance<Tab_TitleBase>.Instance.GetDataById(vAchievementBase.BonusIDList[i]);
                    if (null != oTitleBase)
                    {
                        MessageTipManager.ShowTips(7010, new object[] { oTitleBase.Name});                        
                    }
                    break;
                case EItemClass.ItemClass_Pose:
                    oPoseBase = DataInstance<Tab_PoseBase>.Instance.GetDataById(vAchievementBase.BonusIDList[i]);
                    if (null != oPoseBase)
                    {
                        MessageTipManager.ShowTips(7011, new object[] { oPoseBase.Name });
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Linear search of TitleList by id, returning null when absent. TitleList must be non-null;
    /// CleanUp ensures this until TitleInit replaces it with the message's list.
    /// </summary>
    public GC_DispatchEventList.GC_SearchFriend_Ret.SMDTitleUnitData GetTitleSMDData(int titleId)
    {
        for (int i = 0; i < TitleList.Count; i++)
        {
            if (TitleList[i].Id == titleId)
            {
                return TitleList[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Replaces the titles and the worn title from the server. The head info is refreshed before
    /// the events fire, so listeners already see the new CurrentTitleId.
    /// </summary>
    public void TitleInit(GC_DispatchEventList.GC_SearchFriend_Ret.GC_RetTitle vMsg)
    {
        TitleList = vMsg.Data;
        CurrentTitleId = vMsg.CurTitle;

        ChangeHeadInfoTitle(CurrentTitleId);

        CEventManager.Instance.FireEvent(EEventType.ET_ON_TITLE_INIT);
        CEventManager.Instance.FireEvent(EEventType.ET_ON_TITLE_QUALITY_INIT);
        CEventManager.Instance.FireEvent(EEventType.ET_ON_WEAR_TITLE_QUALITY);
    }

    /// <summary>
    /// Builds a title's display name and pushes it, with the guild and partner lines, to the main
    /// player's head info. It returns the name so ChangeTitle can show it. For id 0 or a null
    /// PlayerDataPool, the name stays empty, the table row stays null and the frame color stays 1.
    /// </summary>
    private string ChangeHeadInfoTitle(int titleId)
    {
        string szTitleName = "";
        Tab_TitleBase tabTitle = null;
		int nTitleFrameColor = 1;
        if (GameManager.gameManager.PlayerDataPool != null && titleId != 0)
        {
            // This one title id takes its frame color from the table but its name from the guild
            // via MakeGuildTitleName. With no guild name, the name stays empty.
            if (130000001 == titleId)
            {
                tabTitle = DataInstance<Tab_TitleBase>.Instance.GetDataById(130000001);
                if (null != tabTitle)
                {
                    nTitleFrameColor = tabTitle.Quality;
                }
                int nPos = GameManager.gameManager.PlayerDataPool.GuildPosition;
                if (!string.IsNullOrEmpty(GameManager.gameManager.PlayerDataPool.GuildName))
                {
                    szTitleName = GameManager.gameManager.PlayerDataPool.HonorData.MakeGuildTitleName(GameManager.gameManager.PlayerDataPool.GuildName, nPos);
                }	

            }
            else
            {
                tabTitle = DataInstance<Tab_TitleBase>.Instance.GetDataById(titleId);
                if (null != tabTitle)
                {
                    szTitleName = tabTitle.Name;
					nTitleFrameColor = tabTitle.Quality;
                }
            }
        }

		// The head info is only touched when the main player and its head info exist; otherwise
		// only the name is returned.
		if (Singleton<ObjManager>.GetInstance().MainPlayer != null
			&& Singleton<ObjManager>.GetInstance ().MainPlayer.m_playerHeadInfo != null) {
            PlayerData pData = GameManager.gameManager.PlayerDataPool;
			Singleton<ObjManager> .GetInstance ().MainPlayer.m_playerHeadInfo.UpdateTitle (tabTitle,szTitleName,nTitleFrameColor);
            // UpdateGuildName reports which side the partner line goes on, so it must run before
            // UpdatePartner.
            bool isPartnerPositionLeft = Singleton<ObjManager>.GetInstance().MainPlayer.m_playerHeadInfo.UpdateGuildName(pData.GuildName, pData.GuildPosition, pData.MainPlayerBaseAttr.ServerName, pData.MainPlayerBaseAttr.IsInOtherWorld);
            if (GameManager.gameManager.PlayerDataPool.PartnerGuid > 0)
            {
                string szPartnerName = "";
                Tab_RoleBaseAttr tabRoleBaseAttr = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.RoleBaseID);
                // Without the role row, the partner line is cleared and the method returns early,
                // still returning the title name.
                if (null == tabRoleBaseAttr)
                {
                    Singleton<ObjManager>.GetInstance().MainPlayer.m_playerHeadInfo.ClearPartner();
                    return szTitleName;
                }
                // The suffix appended to the partner name depends on the role's Sex: 0 picks the
                // first dictionary key, and any other value picks the second.
                if (tabRoleBaseAttr.Sex == 0)
                {
                    szPartnerName = GameManager.gameManager.PlayerDataPool.PartnerName + StrDictionary.GetClientDictionaryString("#{1669021}");
                }
                else
                {
                    szPartnerName = GameManager.gameManager.PlayerDataPool.PartnerName + StrDictionary.GetClientDictionaryString("#{1669022}");
                }
                Singleton<ObjManager>.GetInstance().MainPlayer.m_playerHeadInfo.UpdatePartner(szPartnerName, isPartnerPositionLeft);
            }
            else
            {
                Singleton<ObjManager>.GetInstance().MainPlayer.m_playerHeadInfo.ClearPartner();
            }


		}

        return szTitleName;
    }

    /// <summary>
    /// Handles the title-change reply, where Result 1 is success. A new id of 0 means no title is
    /// worn and shows its own tip. A non-zero id shows a tip only if a name was built, so a guild
    /// title with no guild name shows none.
    /// </summary>
    public void ChangeTitle(GC_DispatchEventList.GC_SearchFriend_Ret.GC_RetChangeTitle vMsg)
    {
        if (1 == vMsg.Result)
        { 
            CurrentTitleId = vMsg.Id;

            string szTitleName = ChangeHeadInfoTitle(CurrentTitleId);

            if (0 == vMsg.Id)
            {
                MessageTipManager.ShowTips(7012);
            }
            else if (!string.IsNullOrEmpty(szTitleName))
            {
                MessageTipManager.ShowTips(7005, new object[] { szTitleName });
            }

            //发消息，通知标题已经变化
            CEventManager.Instance.FireEvent(EEventType.ET_ON_TITLE_CHANGED);
			CEventManager.Instance.FireEvent(EEventType.ET_ON_WEAR_TITLE_CHANGED);
            //若是标题UI在显示，且是在显示称号页签，则重新请求称号列表，以刷新UI的列表
            if (0 == vMsg.Id && null != UIManager.GetUIByUIInfo((int)UIInfo.MainProperUI) && this.MainProperUICurTabIndex == GameDefine_Globe.MainProperUITabType.MAIN_PROPER_UI_TYPE_TITLE)
            {
			    RequestTitleList();
            }
        }
        else
        {
            MessageTipManager.ShowTips(7008);
        }
    }

    /// <summary>
    /// Sends an achievement request with Type 0 and returns at once; nothing here waits for a
    /// reply.
    /// </summary>
    public void RequestAchievementList()
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestAchievement msg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestAchievement();

        msg.Type = 0;
        NetworkSystem.Instance.SendMessage(msg);
    }

    /// <summary>
    /// Returns the achievements that can be claimed now: shown, with a class, status
    /// achieved-but-not-drawn and a real first bonus. They are sorted newest AchieveTime first,
    /// with ties broken by the higher Id.
    /// </summary>
    public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDAchievementUnitData> GetAchvedButNotDrawList()
    {
        List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDAchievementUnitData> ret = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDAchievementUnitData>();

        GC_DispatchEventList.GC_SearchFriend_Ret.SMDAchievementUnitData oData;
        Tab_AchievementBase tData = null;

        for (int i = 0; i < this.AchievementData.Count; ++i)
        {
            oData = this.AchievementData[i];
            tData = DataInstance<Tab_AchievementBase>.Instance.GetDataById(oData.Id);

            if (tData != null
                && tData.ShowAtClient
                && tData.ClassID != -1
                && oData.Status == (int)HonorData.eAchvState.ACHIEVED_BUT_NOT_DRAW 
                && tData.BonusIDList[0] != -1
                )
            {
                ret.Add(oData);
            }
        }

        ret = (ret.OrderByDescending(item => item.AchieveTime).ThenByDescending(item => item.Id)).ToList();
        

        return ret;
    }

    /// <summary>
    /// Builds the recent list: unclaimed achievements first, newest first, then the most recent
    /// drawn ones filling up to RECENT_SHOW_COUNT. Unlike GetAchvedButNotDrawList, the unclaimed
    /// part does not check BonusIDList.
    /// </summary>
    public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDAchievementUnitData> GetAchvedListButNotDrawFirst()
    {
        List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDAchievementUnitData> ret = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDAchievementUnitData>();

        GC_DispatchEventList.GC_SearchFriend_Ret.SMDAchievementUnitData oData;
        Tab_AchievementBase tData = null;

        for (int i = 0; i < this.AchievementData.Count; ++i)
        {
            oData = this.AchievementData[i];
            tData = DataInstance<Tab_AchievementBase>.Instance.GetDataById(oData.Id);

            if (tData != null
                && tData.ShowAtClient
                && tData.ClassID != -1
                && oData.Status == (int)HonorData.eAchvState.ACHIEVED_BUT_NOT_DRAW
                )
            {
                ret.Add(oData);
            }
        }

        // Counts the free slots for drawn entries. With 2 unclaimed, 5 - 2 = 3 drawn ones are
        // appended. With 7 unclaimed it is -2, so no drawn entry is added and all 7 unclaimed
        // stay.
        int nCount = RECENT_SHOW_COUNT - ret.Count;
        List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDAchievementUnitData> listReturn = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDAchievementUnitData>();
        List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDAchievementUnitData> listTemp = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDAchievementUnitData>();

        int nSave = 0;
        for (int i = 0; i < this.AchievementData.Count; ++i)
        {
            oData = this.AchievementData[i];
            tData = DataInstance<Tab_AchievementBase>.Instance.GetDataById(oData.Id);

            // Status above achieved-but-not-drawn, which means drawn.
            if (tData != null
                && tData.ShowAtClient
                && tData.ClassID != -1
                && oData.Status > (int)HonorData.eAchvState.ACHIEVED_BUT_NOT_DRAW
                )
            {
                listTemp.Add(oData);
            }
        }

        listTemp = (listTemp.OrderByDescending(item => item.AchieveTime).ThenByDescending(item => item.Id)).ToList();

        for (int i = 0; i < listTemp.Count; ++i)
        {
            // nSave counts every item, so only the first nCount entries of the sorted drawn list
            // are kept.
            if (nSave++ < nCount)
            {
                listReturn.Add(listTemp[i]);
            }
        }

        // The unclaimed part is sorted here, and the drawn part is appended after it, so drawn
        // entries always follow unclaimed ones.
        ret = (ret.OrderByDescending(item => item.AchieveTime).ThenByDescending(item => item.Id)).ToList();
        ret.AddRange(listReturn);

        listTemp = null;
        listReturn = null;

        return ret;
    }

    /// <summary>
    /// Returns all achieved entries, drawn or not, sorted newest first. Status 0 is left out by the
    /// &gt;= test.
    /// </summary>
    public List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDAchievementUnitData> GetAchvedList()
    {
        List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDAchievementUnitData> ret = new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDAchievementUnitData>();

        GC_DispatchEventList.GC_SearchFriend_Ret.SMDAchievementUnitData oData;
        Tab_AchievementBase tData = null;

        for (int i = 0; i < this.AchievementData.Count; ++i)
        {
            oData = this.AchievementData[i];
            tData = DataInstance<Tab_AchievementBase>.Instance.GetDataById(oData.Id);

            if (tData != null
                && tData.ShowAtClient
                && tData.ClassID != -1
                && oData.Status >= (int)HonorData.eAchvState.ACHIEVED_BUT_NOT_DRAW
                )
            {
                ret.Add(oData);
            }
        }

        ret = (ret.OrderByDescending(item => item.AchieveTime).ThenByDescending(item => item.Id)).ToList();

        return ret;
    }

    #region 称号相关逻辑
    /// <summary>
    /// Sends a title request with Type 0. ChangeTitle calls it to refresh an open title tab after a
    /// title is removed.
    /// </summary>
    public void RequestTitleList()
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestTitle msg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestTitle();

        msg.Type = 0;
        NetworkSystem.Instance.SendMessage(msg);
    }

    /// <summary>
    /// Joins the guild name, a dot separator and the permission row's name for the position. An
    /// unknown position gets a fixed placeholder string instead.
    /// </summary>
    public string MakeGuildTitleName(string guilName, int position)
    {
        string szString = guilName + "•";

        Tab_GuildPermission tabGuildPermission = DataInstance<Tab_GuildPermission>.Instance.GetDataById(position);
        if (null!= tabGuildPermission)
        {
            szString += tabGuildPermission.Name;
        }
        else
        {
            szString += "无";
        }

        return szString;
    }

    /// <summary>
    /// Refreshes only the guild and partner lines of the head info, using the same partner logic as
    /// ChangeHeadInfoTitle; the title line is left as it is.
    /// </summary>
    public void UpdateGuildTile()
    {
        string guildName = GameManager.gameManager.PlayerDataPool.GuildName;
        int position = GameManager.gameManager.PlayerDataPool.GuildPosition;
        if (Singleton<ObjManager>.GetInstance().MainPlayer != null
            && Singleton<ObjManager>.GetInstance().MainPlayer.m_playerHeadInfo != null)
        {
            BaseAttr ms = GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr;
            bool isPartnerPositionLeft = Singleton<ObjManager>.GetInstance().MainPlayer.m_playerHeadInfo.UpdateGuildName(guildName, position,
                ms.ServerName, ms.IsInOtherWorld);
            if(GameManager.gameManager.PlayerDataPool.PartnerGuid > 0)
            {
                string szPartnerName = "";
                Tab_RoleBaseAttr tabRoleBaseAttr = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.RoleBaseID);
                if(null == tabRoleBaseAttr)
                {
                    Singleton<ObjManager>.GetInstance().MainPlayer.m_playerHeadInfo.ClearPartner();
                    return;
                }
                if(tabRoleBaseAttr.Sex == 0)
                {
                     szPartnerName = GameManager.gameManager.PlayerDataPool.PartnerName + StrDictionary.GetClientDictionaryString("#{1669021}");
                }
                else
                {
                    szPartnerName = GameManager.gameManager.PlayerDataPool.PartnerName + StrDictionary.GetClientDictionaryString("#{1669022}");
                }
                Singleton<ObjManager>.GetInstance().MainPlayer.m_playerHeadInfo.UpdatePartner(szPartnerName, isPartnerPositionLeft);
            }
            else
            {
                
                Singleton<ObjManager>.GetInstance().MainPlayer.m_playerHeadInfo.ClearPartner();
                
            }
        }
    }

    /// <summary>
    /// Processes one newly earned achievement id. Ids missing from the table or not shown at client
    /// are dropped before any sound or queueing. The rest play a sound and are queued for the popup
    /// even when they carry no reward.
    /// </summary>
    public void HandleOneNewAchv(int nNewAchvId)
    {
        Tab_AchievementBase oTabAchvData = DataInstance<Tab_AchievementBase>.Instance.GetDataById(nNewAchvId);

        if (null == oTabAchvData)
        {
            return;
        }

        //是否是前端显示的成就
        if (!oTabAchvData.ShowAtClient)
        {
            return;
        }
        GameManager.gameManager.SoundManager.PlaySoundEffect(21036, 1f);
        //加入队列
        if (GameManager.gameManager.PlayerDataPool != null)
        {
            GameManager.gameManager.PlayerDataPool.HonorData.PushNewAchvOnPlaying(nNewAchvId);
        }
         

        // Only achievements with a class and a real first bonus light up the claim indicators. The
        // null and ShowAtClient tests repeat what the early returns already ensured.
        if (
                oTabAchvData != null
                && oTabAchvData.ShowAtClient
                && oTabAchvData.ClassID != -1
                && oTabAchvData.BonusIDList[0] != -1
            )
        {
            CEventManager.Instance.FireEvent<bool>(EEventType.ET_ON_ACHIEVEMENT_GET_FIRST, true);
            CEventManager.Instance.FireEvent<bool>(EEventType.ET_MAINCITY_ON_SHOW_ACHIEVEMENT_ICON, true);
            CEventManager.Instance.FireEvent<bool, bool>(EEventType.ET_TWEEN_ON_ACHIEVEMENT_ARROW, true, true);
        }

        CEventManager.Instance.FireEvent(EEventType.ET_ON_NEW_ACHV);

        // When the honor tab is open, a new achievement of the TRAINING sub-class triggers a fresh
        // list request.
        if (null != UIManager.GetUIByUIInfo((int)UIInfo.MainProperUI) && GameManager.gameManager != null &&
            GameManager.gameManager.PlayerDataPool != null &&
            GameManager.gameManager.PlayerDataPool.HonorData.MainProperUICurTabIndex == GameDefine_Globe.MainProperUITabType.MAIN_PROPER_UI_TYPE_HONOR)
        {
            Tab_AchievementBase oTabAchievementData = DataInstance<Tab_AchievementBase>.Instance.GetDataById(nNewAchvId);

            if (null != oTabAchievementData && oTabAchievementData.SubClassID == (int)Tab_AchievementBase.eSubClassId.TRAINING)
            {
                GameManager.gameManager.PlayerDataPool.HonorData.RequestAchievementList();
            }
        }
 
    }

    public void PushNewAchvBeforeLogin(int nAchvId)
    {
        m_qeueNewAchvBeforeLogin.Add(nAchvId);
    }

    /// <summary>
    /// Replays the queued ids in arrival order, then empties the queue.
    /// </summary>
    public void PopAllNewAchvsAfterLogin()
    {
        int nCount = m_qeueNewAchvBeforeLogin.Count;
        if (0 == nCount)
        {
            return;
        }

       
        // The count is taken before the loop. HandleOneNewAchv adds to the on-playing queue, not
        // to this one.
        for (int i = 0; i < nCount; ++i )
        {
            HandleOneNewAchv(m_qeueNewAchvBeforeLogin[i]);
        }

        m_qeueNewAchvBeforeLogin.Clear();
    }

    /// <summary>
    /// Queues the id, then either opens the popup or, if a notification is under way, only fires
    /// the push event for the popup already showing.
    /// </summary>
    public void PushNewAchvOnPlaying(int achvId)
    {
        m_qeueNewAchvOnPlaying.Add(achvId);
        if(!IsOnNotifying)
        {
            // The push event is fired from a coroutine started in the UI's show callback, so it
            // follows the popup's creation; delayCall adds a further 0.1 second wait.
            UIManager.ShowUI((int)UIInfo.NewAchievementUI, delegate (bool bSync, object[] vParams) {
                StartCoroutineManager.inst.StartCoroutine(delayCall());
            }, null);
        }
        else
        {
            CEventManager.Instance.FireEvent(EEventType.ET_ON_PUSH_NEW_ACHIEVEMENT);
        }
    }
    /// <summary>
    /// Waits 0.1 seconds of scaled game time, then fires the push event.
    /// </summary>
    private IEnumerator delayCall()
    {
        yield return new WaitForSeconds(0.1f);
        CEventManager.Instance.FireEvent(EEventType.ET_ON_PUSH_NEW_ACHIEVEMENT);
    }

    public bool IsShouldNotifyNewAchv()
    {
        return (0 != m_qeueNewAchvOnPlaying.Count);
    }


    /// <summary>
    /// Returns true as soon as any title is flagged unread. An empty dictionary gives false.
    /// </summary>
    public bool IsHasNewTitle()
    {
        Dictionary<int, bool>.Enumerator itor = m_titleReadFlagDict.GetEnumerator();

        while (itor.MoveNext())
        {
            if (!itor.Current.Value)
            {
                return true;
            }
        }

        return false;
    }
    #endregion
}
