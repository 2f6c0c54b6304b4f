/*
 * Binds one ladder mission entry to a list-row widget and lets the player claim its reward. Awake
 * resolves the row's child widgets and hooks up the claim button. InitItem must then be called
 * with the server's mission unit and its position, which it stores for the click handler. InitItem
 * looks up the mission's table row, picks the reward tier whose target matches, and shows one of
 * three state buttons. Claiming sends a ladder request carrying the stored position.
 */
using Games.Item;
using System.Collections.Generic;
using UnityEngine;
using Shark;
using ixlavo.hotfix;

public class LadderMissionItem : ComponentBase
{
    private UIItemCtrl m_MssionCtrl;

    private UILabel m_MissionType;

    private UILabel m_MissionLimit;

    private UIProgressBar m_Bar;

    private UILabel m_BarLabel;

    private GameObject m_DoneBtn;

    private GameObject m_GetBtn;

    private GameObject m_NoOpenBtn;

    /// <summary>
    /// Set by InitItem; GetBtnOnClick reads IsAward from it when the claim button is pressed.
    /// </summary>
    private GC_DispatchEventList.GC_SearchFriend_Ret.SMDLadderMissionUnit m_Data;

    private int m_Index;
    public override void Awake()
    {
        this.InitInspector();
    }
    public override void Dispose()
    {
        // The listener is cleared before the fields are nulled, because m_GetBtn is needed to
        // reach the button.
        this.m_GetBtn.GetComponent<UIButton>().onClick.Clear();
        this.m_MssionCtrl = null;
        this.m_MissionType = null;
        this.m_MissionLimit = null;
        this.m_Bar = null;
        this.m_BarLabel = null;
        this.m_DoneBtn = null;
        this.m_GetBtn = null;
        this.m_NoOpenBtn = null;
    }
    private void InitInspector()
    {
        // Slots are read by position, so the prefab's AttributeList order (0 for the item slot
        // through 7 for the locked button) must match these indices.
        List<GameObject> lstGameObj = this.rootObj.GetComponent<AttributeList>().m_lstGameObj;
        this.m_MssionCtrl = this.CheckAndAddComp<UIItemCtrl>(lstGameObj[0], true, null);
        this.m_MissionType = lstGameObj[1].GetComponent<UILabel>();
        this.m_MissionLimit = lstGameObj[2].GetComponent<UILabel>();
        this.m_Bar = lstGameObj[3].GetComponent<UIProgressBar>();
        this.m_BarLabel = lstGameObj[4].GetComponent<UILabel>();
        this.m_DoneBtn = lstGameObj[5];
        this.m_GetBtn = lstGameObj[6];
        this.m_GetBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(this.GetBtnOnClick)));
        this.m_NoOpenBtn = lstGameObj[7];
    }
    public void InitItem(GC_DispatchEventList.GC_SearchFriend_Ret.SMDLadderMissionUnit vData, int nIdx)
    {
        this.m_Data = vData;
        this.m_Index = nIdx;
        // Table rows are keyed by mission type plus one, so type 0 reads row 1.
        Tab_LadderMission dataById = DataInstance<Tab_LadderMission>.Instance.GetDataById(this.m_Data.MissionType + 1);
        if (dataById != null)
        {
            int index = 0;
            // The last TargetList entry equal to the mission target wins, and with no match the
            // tier stays 0. For TargetList 5, 10, 20 and a target of 10, tier 1 is chosen, which
            // gives HonorList[1] as the reward count and string 1662284 as the title.
            for (int i = 0; i < dataById.TargetList.Count; i++)
            {
                if (dataById.TargetList[i] == this.m_Data.MissionTarget)
                {
                    index = i;
                }
            }
            CItem cItem = new CItem();
            cItem.ItemId = dataById.ShowId;
            cItem.ItemCount = dataById.HonorList[index];
            this.m_MssionCtrl.ChangeItem(cItem);
            switch (index)
            {
                case 0:
                    this.m_MissionType.text = StrDictionary.GetSimpleString(1662283, new object[0]);
                    break;
                case 1:
                    this.m_MissionType.text = StrDictionary.GetSimpleString(1662284, new object[0]);
                    break;
                case 2:
                    this.m_MissionType.text = StrDictionary.GetSimpleString(1662285, new object[0]);
                    break;
            }
            // IdStrDic names a dictionary entry, which is wrapped as #{...} and formatted with the
            // target as its argument.
            this.m_MissionLimit.text = StrDictionary.GetClientDictionaryString("#{" + dataById.IdStrDic + "}", new object[]
            {
                this.m_Data.MissionTarget
            });
            // For progress 7 of target 10, the bar reads 0.7 and the label reads 7/10.
            float value = (float)this.m_Data.CurProgress / (float)this.m_Data.MissionTarget;
            this.m_Bar.value = value;
            this.m_BarLabel.text = this.m_Data.CurProgress + "/" + this.m_Data.MissionTarget;
            // All three buttons are hidden first so that only one shows after the choice below:
            // claimed; claimable once progress reaches the target; otherwise locked.
            this.m_DoneBtn.SetActive(false);
            this.m_GetBtn.SetActive(false);
            this.m_NoOpenBtn.SetActive(false);
            if (this.m_Data.IsAward)
            {
                this.m_DoneBtn.SetActive(true);
            }
            else
            {
                if (value >= 1f)
                {
                    this.m_GetBtn.SetActive(true);
                }
                else
                {
                    this.m_NoOpenBtn.SetActive(true);
                }
            }
        }
    }
    public void GetBtnOnClick()
    {
        // The sound plays even when the other-world check below stops the claim.
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
		if (Utils.IsInOtherWorld(true, 0))
		{
			return;
		}
        if (!this.m_Data.IsAward)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.CG_LadderData cG_LadderData = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_LadderData();
            cG_LadderData.LadderType = 4;
            // The position given to InitItem, not the table id, identifies the mission in the
            // request.
            cG_LadderData.MissionId = this.m_Index;
            NetworkSystem.Instance.SendMessage(cG_LadderData);
        }
    }
}
