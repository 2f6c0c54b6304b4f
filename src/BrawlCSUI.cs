/*
 * Fills the entry panel for an activity. Time text, open-type text and up to three reward slots
 * come from activity row 9. Level, description and remaining attempts come from copy-scene limit
 * row 60. The panel shows either the enabled or the disabled enter button, and later clicks check
 * which one is visible. The reward button sends CG_GetBrawlReward. The close button closes UI 297.
 * The enter button checks attempts, team membership and the current scene before sending
 * CG_EnterBrawlCS. RefreshRewardState shows a reward effect from mission data. HandleOnEnable and
 * HandleOnDisable subscribe it to the timer event and drop its effects by group name.
 */
using System.Collections.Generic;
using Shark;
using UnityEngine;

public class BrawlCSUI : ComponentBase
{
    public UILabel m_TimeLabel;
    public UILabel m_CountLabel;
    public UILabel m_TypeLabel;
    public UILabel m_LevelLabel;
    public UILabel m_DescLabel;
    public UIItemCtrl m_itemCtrl1;
    public UIItemCtrl m_itemCtrl2;
    public UIItemCtrl m_itemCtrl3;
    public GameObject m_BtnEnable;
    public GameObject m_BtnDisable;
    public GameObject m_RewardEffect;
    string RewardEffectName = "BG_ui_1v1_jiangli_01";       
    private int m_Reward;

    public override void Awake()
    {
        AttributeList mainRootAttr = GetAttrList();
        // Indexes 0 to 2 are the reward slots, and indexes 6 and 7 hold the quality effect and
        // title that all three slots share.
        List<GameObject> lisGameObj = rootTransform.GetComponent<AttributeList>().m_lstGameObj;
        m_TimeLabel = mainRootAttr.m_lstLabel[0];
        m_CountLabel = mainRootAttr.m_lstLabel[1];
        m_TypeLabel = mainRootAttr.m_lstLabel[2];
        m_LevelLabel = mainRootAttr.m_lstLabel[3];
        m_DescLabel = mainRootAttr.m_lstLabel[4];
        // The enter-button pair and the reward effect sit at indexes 3, 4 and 5 of the same object
        // list.
        m_BtnEnable = mainRootAttr.m_lstGameObj[3];
        m_BtnDisable = mainRootAttr.m_lstGameObj[4];
        m_RewardEffect = mainRootAttr.m_lstGameObj[5];

        List<UIButton> lisUIButton = rootTransform.GetComponent<AttributeList>().m_lstUIButton;
        // Button order in the list is reward, close, then enter.
        lisUIButton[0].onClick.Add(new EventDelegate(new EventDelegate.Callback(RewardBtnOnClick)));
        lisUIButton[1].onClick.Add(new EventDelegate(new EventDelegate.Callback(CloseBtnOnClick)));
        lisUIButton[2].onClick.Add(new EventDelegate(new EventDelegate.Callback(EnterBtnOnClick)));

        Tab_ActivityBase acttab = DataInstance<Tab_ActivityBase>.Instance.GetDataById(9);
        if (acttab != null)
        {
            m_TimeLabel.text = acttab.TxtTips;
            // OpenTimeType 0 picks the first string, and any other value picks the second.
            m_TypeLabel.text = (acttab.OpenTimeType == 0 ? StrDictionary.GetClientDictionaryString("#{1667046}") : StrDictionary.GetClientDictionaryString("#{1667047}"));
            // RewardIDList needs at least three entries. A missing item row leaves that slot's
            // control unset and its object untouched.
            Tab_CommonItem rewardItem1 = DataInstance<Tab_CommonItem>.Instance.GetDataById(acttab.RewardIDList[0]);
            if (rewardItem1 != null)
            {
                m_itemCtrl1 = CheckAndAddComp<UIItemCtrl>(lisGameObj[0]);
                m_itemCtrl1.SetQualityEffect(lisGameObj[6]);
                m_itemCtrl1.SetItemTitle(lisGameObj[7]);
                // Clearing first leaves BtnOnClick as the only click handler, even if the control
                // already had handlers.
                m_itemCtrl1.rootObj.GetComponent<UIButton>().onClick.Clear();
                m_itemCtrl1.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(m_itemCtrl1.BtnOnClick)));
                Games.Item.CItem citem1 = new Games.Item.CItem();
                citem1.ItemId = rewardItem1.Id;
                // The get-path display is turned off on both the item and the control.
                citem1.ItemShowGetPath = false;
                m_itemCtrl1.ChangeItem(citem1);
                m_itemCtrl1.m_ShowGetPath = false;
            }

            Tab_CommonItem rewardItem2 = DataInstance<Tab_CommonItem>.Instance.GetDataById(acttab.RewardIDList[1]);
            if (rewardItem2 != null)
            {
                m_itemCtrl2 = CheckAndAddComp<UIItemCtrl>(lisGameObj[1]);
                m_itemCtrl2.SetQualityEffect(lisGameObj[6]);
                m_itemCtrl2.SetItemTitle(lisGameObj[7]);
                m_itemCtrl2.rootObj.GetComponent<UIButton>().onClick.Clear();
                m_itemCtrl2.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(m_itemCtrl2.BtnOnClick)));
                Games.Item.CItem citem2 = new Games.Item.CItem();
                citem2.ItemId = rewardItem2.Id;
                citem2.ItemShowGetPath = false;
                m_itemCtrl2.ChangeItem(citem2);
                m_itemCtrl2.m_ShowGetPath = false;
            }

            Tab_CommonItem rewardItem3 = DataInstance<Tab_CommonItem>.Instance.GetDataById(acttab.RewardIDList[2]);
            if (rewardItem3 != null)
            {
                m_itemCtrl3 = CheckAndAddComp<UIItemCtrl>(lisGameObj[2]);
                m_itemCtrl3.SetQualityEffect(lisGameObj[6]);
                m_itemCtrl3.SetItemTitle(lisGameObj[7]);
                m_itemCtrl3.rootObj.GetComponent<UIButton>().onClick.Clear();
                m_itemCtrl3.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(m_itemCtrl3.BtnOnClick)));
                Games.Item.CItem citem3 = new Games.Item.CItem();
                citem3.ItemId = rewardItem3.Id;
                citem3.ItemShowGetPath = false;
                m_itemCtrl3.ChangeItem(citem3);
                m_itemCtrl3.m_ShowGetPath = false;
            }
        }

        Tab_CopySceneLimit copyslimit = DataInstance<Tab_CopySceneLimit>.Instance.GetDataById(60);
        if (copyslimit != null)
        {
            m_LevelLabel.text = copyslimit.MinLvl.ToString();
            m_DescLabel.text = StrDictionary.GetClientDictionaryString("#{" + copyslimit.IntroduceId + "}");
            // Both buttons are hidden first, then exactly one is shown below, so the enter handler
            // can read the button state.
            m_BtnEnable.SetActive(false);
            m_BtnDisable.SetActive(false);
            // The stored value packs a day stamp above two count digits. For example, 1234502
            // gives a count of 2 for day 12345. If the refresh check returns a different day, the
            // count is reset to 0.
            int times = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)copyslimit.MDId);
            int count = times % 100;
            int daytime = TimeCheckHelp.CheckRefreshTime(times / 100, ERefreshType.daily);
            if (times / 100 != daytime)
                count = 0;

            // The panel reads remaining over total. With AttendTimes 3 and count 1 it shows a blue
            // "2/3" and enables entry. At count 3 or more the remaining value turns red and can
            // reach 0 or below.
            if (count >= copyslimit.AttendTimes)
            {
                m_CountLabel.text = "[FF0A0A]" + (copyslimit.AttendTimes - count) + "[-]" + "[399FF6]/" + copyslimit.AttendTimes + "[-]";
                m_BtnDisable.SetActive(true);
            }
            else
            {
                m_CountLabel.text = "[399FF6]" + (copyslimit.AttendTimes - count) + "/" + copyslimit.AttendTimes + "[-]";
                m_BtnEnable.SetActive(true);
            }


            RefreshRewardState(false);
        }

    }

    public void RewardBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22021, 1f);
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_GetBrawlReward packet = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_GetBrawlReward();
        Shark.NetworkSystem.Instance.SendMessage(packet);
    }
    public void CloseBtnOnClick()
    {
        UIManager.CloseUI(297, true);
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
    }
    public void EnterBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
        // The disabled button being visible means the attempts are used up; Awake sets this state.
        if (m_BtnDisable.activeSelf == true)
        {
            MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{42004}"));
        }
        else
        {
            // A player in a team is first asked to leave it instead of entering directly.
            if (GameManager.gameManager.TeamManager.TeamId > 0)
            {
                MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{1062}"), "", GameManager.gameManager.TeamManager.RequestQuitTeam, null, 54);
            }
            else
            {
                // Entry is refused with a tip while the running scene is already 54.
                if (GameManager.gameManager.RunningScene == 54)
                    MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{24021}"));

                else
                {
                    Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_EnterBrawlCS packet = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_EnterBrawlCS();
                    Shark.NetworkSystem.Instance.SendMessage(packet);
                }
            }
        }
    }

    public void RefreshRewardState(bool force)//重新数据刷新接口
    {

        // A true force value hides the effect without reading the mission data.
        if (force == true)
        {
            m_RewardEffect.SetActive(false);
        }
        else
        {
            // The effect is created only when the mission value is exactly 1. It is created in the
            // RewardEffectName group, so HandleOnDisable can remove it by group.
            if (GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.eMDI_BrawlCS) == 1)
            {
                EffectManager.Instance.CreateEffect("UIEffect/" + RewardEffectName, m_RewardEffect, 0, RewardEffectName);
                m_RewardEffect.SetActive(true);
            }
            else
            {
                m_RewardEffect.SetActive(false);
            }
        }
    }
    private void HandleOnEnable(string str)
    {

        if (!IsEqualObjName(str))
            return;
        // While the panel is enabled, each timer event re-runs the refresh with the event's bool
        // as force.
        CEventManager.Instance.RegisterEvent<bool>(EEventType.eEvent_BT_Timer, RefreshRewardState);
    }
    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
            return;
        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.eEvent_BT_Timer, RefreshRewardState);
        // Removes every effect created in the reward group, not only the latest one.
        EffectManager.Instance.RemoveByGroupName(RewardEffectName);
    }

}
