/*
 * Drives a mission-info popup opened from chat. Awake binds three labels by child path and makes a
 * click on the mask hide the popup. ShowChatMissionPanel looks up the mission by id, shows the
 * root object and fills in the name, the follow text from MissionManager and a description.
 * GetMissionDesc builds that description from round data when the mission has a sub id, and
 * otherwise returns the table's own text.
 */
using System;
using Shark;
using UnityEngine;

public class ChatMissionTipUILogic : ComponentBase
{
    public UILabel MissionName;//任务名字
    public UILabel MissionTarget;//任务目标
    public UILabel MissionDesc;//任务描述

    public override void Awake()
    {
        // These child paths must exist under rootTransform.
        MissionName = rootTransform.Find("UnSelectedBg/NameLabel").GetComponent<UILabel>();
        MissionTarget = rootTransform.Find("UnSelectedBg/MissionTarget").GetComponent<UILabel>();
        MissionDesc = rootTransform.Find("UnSelectedBg/MissionDesc").GetComponent<UILabel>();

        EventDelegate.Add(rootTransform.Find("mask").GetComponent<UIButton>().onClick, OnCloseBtnClick);
    }

    public override void Dispose()
    {
        MissionName = null;
        MissionTarget = null;
        MissionDesc = null;
    }

    /// <summary>
    /// 聊天任务信息面板
    /// </summary>
    public void ShowChatMissionPanel(int nMissionId)
    {
        // An unknown id leaves the popup as it was, neither shown nor hidden.
        Tab_MissionDictionary missionDictionary = DataInstance<Tab_MissionDictionary>.Instance.GetDataById(nMissionId);
        if (missionDictionary == null)
        {
            return;
        }
        rootObj.SetActive(true);

        UIManager.SetLabel(MissionName, missionDictionary.MissionName);
        UIManager.SetLabel(MissionTarget, GameManager.gameManager.MissionManager.GetChatMissionFollowFormatTxt(nMissionId)); ;
        // Name and sex placeholders are resolved first, then every [1c2832] NGUI color tag is
        // removed from the text.
        UIManager.SetLabel(MissionDesc, ixlavo.hotfix.Utils.GetClientString_WithNameSex(GetMissionDesc(missionDictionary)).Replace("[1c2832]", ""));
    }

    public void OnCloseBtnClick()
    {
        rootObj.SetActive(false);
    }

    private string GetMissionDesc(Tab_MissionDictionary vMissionDictionary)
    {
        int nMissionId = vMissionDictionary.Id;
        Tab_MissionBase missionBase = DataInstance<Tab_MissionBase>.Instance.GetDataById(nMissionId);

        // A SubId of -1 means the mission has no round configuration; the description is then the
        // dictionary's MissionDesc unchanged.
        if (missionBase.SubId != -1)
        {
            Tab_MissionRoundConfig missionRoundConfig = DataInstance<Tab_MissionRoundConfig>.Instance.GetDataById(missionBase.SubId);
            if (missionRoundConfig == null)
            {
                return string.Empty;
            }

            // MissionType indexes this color-tag table; values outside 0 to 4 fall back to
            // [FFFFFF].
            string[] missionColorArr = { "[FFC918]", "[3DD3FD]", "[FF8338]", "[FFFFFF]", "[F551FF]" };
            string missionColor = "[FFFFFF]";
            if (missionBase.MissionType >= 0 && missionBase.MissionType < missionColorArr.Length)
            {
                missionColor = missionColorArr[missionBase.MissionType];
            }

            string missionLevelLow = string.Empty;

            Tab_MissionLimit missionLimit = DataInstance<Tab_MissionLimit>.Instance.GetDataById(nMissionId);
            if (missionLimit != null)
            {
                // The level requirement text is added only when a positive minimum level is set.
                if (missionLimit.LowLevel > 0)
                {
                    missionLevelLow = ixlavo.hotfix.Utils.GetClientDictionaryString_WithNameSex("#{11429}", ixlavo.hotfix.Utils.GetLvlString(missionLimit.LowLevel));//等级要求！
                }
            }

            // The manager's round within the section is zero-based, so 1 is added for display.
            int nRoundInSection = MissionRoundManager.Instance.GetRoundInSection(missionRoundConfig.Id) + 1;
            int nSection = MissionRoundManager.Instance.GetSection(missionRoundConfig.Id);
            int nRoundInCDTime = MissionRoundManager.Instance.GetRoundInCDTime(missionRoundConfig.Id);
            // A section of 0, or one beyond the configured Sessions, is shown as section 1.
            if (nSection == 0 || nSection > missionRoundConfig.Sessions)
            {
                nSection = 1;
            }
            

            // The doubled braces escape to literal ones, so a RoundTitle of 123 yields the key
            // #{123}; the six values fill that entry's placeholders in this order.
            string strRound = StrDictionary.GetClientDictionaryString(string.Format("#{{{0}}}", missionRoundConfig.RoundTitle),
                                                                  nRoundInSection, missionRoundConfig.Rounds, nSection, missionRoundConfig.Sessions,
                                                                  nRoundInCDTime, missionRoundConfig.DoubleExp);
            // [-] closes the previous color before the round text gets its own color tag.
            string missionDesc = vMissionDictionary.MissionName + "[-][1C8CE9]" + strRound;
           
            // The final text is the type color, then the optional level text, then the name and
            // round text.
            return missionColor + missionLevelLow + missionDesc;
        }

        return vMissionDictionary.MissionDesc;
    }
}
