/*
 * Drives one row of the month card list: Init(Tab_YueKa) stores the table row and draws the name,
 * amount, description and item icon, while the parameterless Init redraws from the stored row.
 * GetStage repeats YueKaPanel.GetStage, comparing the whole days since the card start day with the
 * card ID and the opened-bit mask. Its result turns exactly one of four state objects on. Clicking
 * the claimable state sends a claim request with the card ID, and clicking the not-yet state shows
 * either a days-remaining tip or the expired tip.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Games.Item;
using Shark;

/// <summary>
/// 月卡分值资料
/// </summary>
public class YueKaTag : ComponentBase
{
    /// <summary>
    /// This icon is the same for every row and is set in Init(Tab_YueKa).
    /// </summary>
    private const int BindYuanBaoItemId = 160000030;//绑元宝
    // 状态
    enum EStageType : int
    {
        /// <summary>
        /// Must keep the same values as YueKaPanel.EStageType, whose GetStage decides which group
        /// this row is placed in.
        /// </summary>
        Type_Opened = 1,    // 开
        Type_CanOpen = 2,    // 可开
        Type_NoOpen = 3,    // 不可开
        Type_Miss = 4,      //漏掉
    }
    public GameObject m_Opened;
    public GameObject m_CanOpen;
    public GameObject m_NoOpen;
    public GameObject m_Miss;

    public UIItemCtrl m_ItemCtrl;
    public UILabel m_MoneyNum;
    public UILabel m_Label;
    /// <summary>
    /// Set only by Init(Tab_YueKa); the parameterless Init, GetStage and both click handlers read
    /// it, so that call must come first.
    /// </summary>
    public Tab_YueKa vCurTab;
    public UILabel m_Des;

    // 初始化界面
    public override void Awake()
    {
		// Precondition: the AttributeList holds eight objects in this order; slots 1 and 2 are
		// also the click targets for claiming and for the not-yet tip.
		List<GameObject> ObjArray = rootObj.GetComponent<AttributeList>().m_lstGameObj;
        m_Opened = ObjArray[ 0 ];
        m_CanOpen = ObjArray[ 1 ];
        m_NoOpen = ObjArray[ 2 ];
        m_Miss = ObjArray[ 3 ];
		m_ItemCtrl = CheckAndAddComp<UIItemCtrl>(ObjArray[ 4 ]);
        m_MoneyNum = ObjArray[ 5 ].GetComponent<UILabel>();
        m_Label = ObjArray[ 6 ].GetComponent<UILabel>();
        m_Des = ObjArray[ 7 ].GetComponent<UILabel>();
        UIEventListener.Get(m_CanOpen).onClick = this.OnClickOpen;
        UIEventListener.Get(m_NoOpen).onClick = this.OnClickNoOpen;
    }
    /// <summary>
    /// Redraws the text and state from the stored vCurTab without touching the item icon;
    /// YueKaPanel.UpdatePanel calls it to refresh existing rows.
    /// </summary>
    public void Init()
    {
        m_Label.text = vCurTab.Name;
        m_MoneyNum.text = vCurTab.MoneyNum.ToString();
       
        int stage = GetStage();
        // StrId -1 means the row has no description and hides the label; otherwise the text is
        // looked up in the client dictionary by that ID.
        if (vCurTab.StrId == -1)
        {
            m_Des.gameObject.SetActive(false);
        }
        else
        {
            m_Des.text = StrDictionary.GetClientDictionaryString("#{" + vCurTab.StrId + "}");
        }

        // Exactly one of the four state objects stays active, and GetStage returns only these four
        // values.
        switch (stage)
        {
            case (int)EStageType.Type_CanOpen:
                m_CanOpen.SetActive(true);
                m_Opened.SetActive(false);
                m_NoOpen.SetActive(false);
                m_Miss.SetActive(false);
                break;
			case (int)EStageType.Type_Miss:
				m_CanOpen.SetActive(false);
				m_Opened.SetActive(false);
				m_NoOpen.SetActive(false);
				m_Miss.SetActive(true);
				break;
            case (int)EStageType.Type_NoOpen:
                m_CanOpen.SetActive(false);
                m_Opened.SetActive(false);
                m_NoOpen.SetActive(true);
                m_Miss.SetActive(false);
                break;
            case (int)EStageType.Type_Opened:
                m_CanOpen.SetActive(false);
                m_Opened.SetActive(true);
                m_NoOpen.SetActive(false);
                m_Miss.SetActive(false);
                break;
        }
    }

    // 初始化界面
    public void Init(Tab_YueKa vTab)
    {
        vCurTab = vTab;
        m_Label.text = vCurTab.Name;
        m_MoneyNum.text = vCurTab.MoneyNum.ToString();

        int stage = GetStage();
        if (vCurTab.StrId == -1)
        {
            m_Des.gameObject.SetActive(false);
        }
        else
        {
            m_Des.text = StrDictionary.GetClientDictionaryString("#{" + vCurTab.StrId + "}");
        }

        switch (stage)
        {
            case (int)EStageType.Type_CanOpen:
                m_CanOpen.SetActive(true);
                m_Opened.SetActive(false);
                m_NoOpen.SetActive(false);
                m_Miss.SetActive(false);
                break;
			case (int)EStageType.Type_Miss:
				m_CanOpen.SetActive(false);
				m_Opened.SetActive(false);
				m_NoOpen.SetActive(false);
				m_Miss.SetActive(true);
				break;
            case (int)EStageType.Type_NoOpen:
                m_CanOpen.SetActive(false);
                m_Opened.SetActive(false);
                m_NoOpen.SetActive(true);
                m_Miss.SetActive(false);
                break;
            case (int)EStageType.Type_Opened:
                m_CanOpen.SetActive(false);
                m_Opened.SetActive(true);
                m_NoOpen.SetActive(false);
                m_Miss.SetActive(false);
                break;
        }
        // 显示物品图标
        CItem tItem = new CItem();
        // The icon is set only in this overload because it does not change between refreshes.
        tItem.ItemId = BindYuanBaoItemId;
        m_ItemCtrl.ChangeItem(tItem);
        m_ItemCtrl.m_ShowGetPath = false;

    }

    /// <summary>
    /// 获得月卡状态
    /// </summary>
    /// <returns></returns>
    public int GetStage()
    {
        // Must stay in step with YueKaPanel.GetStage: the panel groups rows by its copy while the
        // row displays by this one, so any difference would show a row in the wrong group.
        int dateNum = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_YUEKA_CREATE_TIME);
        System.DateTime startTime =
            new System.DateTime(ServerTimeHelper.CurServerTime * 10000L);

        float tDateNum = startTime.Year % 100 * 10000 + startTime.Month * 100 + startTime.Day;
        //本月总共多少天
        float tMonthNum = System.DateTime.DaysInMonth((int) (tDateNum / 10000) + 2000,
            (int) (tDateNum / 100 % 100));
        //月卡开始时间
        System.DateTime estartTime = new System.DateTime(1, 1, 1);
        if (dateNum != 0)
        {
            estartTime = new System.DateTime(dateNum / 10000 + 2000, dateNum / 100 % 100, dateNum % 100);
        }
        //是否过期
        TimeSpan span = startTime - estartTime;
        // More than 30 whole days since the start, or no start day at all, gives NoOpen.
        if ((int) span.TotalDays <= 30)
        {
            if (BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.YueKaStage, vCurTab.ID))
            {
				return (int)EStageType.Type_Opened;
            }
            else if ((int) (startTime - estartTime).TotalDays >= vCurTab.ID - 1)
            {
                if ((int) (startTime - estartTime).TotalDays <= 30)
                {
                    if (vCurTab.ID == 0 && !BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.YueKaStage, vCurTab.ID) )
                    {
						return (int)EStageType.Type_CanOpen;
                    }
                    else if (vCurTab.ID != 0 && 
                             !BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.YueKaStage, vCurTab.ID))
                    {
                        // With 4 whole days elapsed, an unflagged ID 5 is CanOpen, while unflagged
                        // IDs 1 to 4 fall through to Miss.
                        if ((int) (startTime - estartTime).TotalDays == vCurTab.ID - 1)
                        {
							return (int)EStageType.Type_CanOpen;
                        }
                    }
                    UnityEngine.Debug.LogError((int) (startTime - estartTime).TotalDays);

                    return (int)EStageType.Type_Miss;
                }
            }
            else
            {
                return (int)EStageType.Type_NoOpen;
            }
        }
        else
        {
            return (int)EStageType.Type_NoOpen; //已经过期啦
        }
        return (int)EStageType.Type_NoOpen;
    }
     
    // 点击开始领取月卡
    public void OnClickOpen(GameObject vObj)
    {
        // The stage is checked again at click time, so a row drawn as claimable earlier sends
        // nothing once its day has passed.
        if (GetStage() == (int)EStageType.Type_CanOpen)
        {
            GameManager.gameManager.SoundManager.PlaySoundEffect(22021);

            // 开始领取
            Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_YueKa_Ask msg = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_YueKa_Ask();
            msg.AskType = 2;
            // nTimes carries the card ID, the same number GetStage uses as the bit index in
            // YueKaStage.
            msg.nTimes = vCurTab.ID;
            Shark.NetworkSystem.Instance.SendMessage(msg);
        }
    }

    // 点击前的状态
    public void OnClickNoOpen(GameObject vObj)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22021);

        {
            // Repeats the day span from GetStage to choose which tip to show.
            int dateNum = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_YUEKA_CREATE_TIME);
            System.DateTime startTime =
                new System.DateTime(ServerTimeHelper.CurServerTime * 10000L);

            float tDateNum = startTime.Year % 100 * 10000 + startTime.Month * 100 + startTime.Day;
            //本月总共多少天
            float tMonthNum = System.DateTime.DaysInMonth((int) (tDateNum / 10000) + 2000,
                (int) (tDateNum / 100 % 100));
            //月卡开始时间
            System.DateTime estartTime = new System.DateTime(1, 1, 1);
            if (dateNum != 0)
            {
                estartTime = new System.DateTime(dateNum / 10000 + 2000, dateNum / 100 % 100, dateNum % 100);
            }
            //是否过期
            TimeSpan span = startTime - estartTime;
            if ((int) span.TotalDays > 30)
            {
                MessageTipManager.ShowTips(38105);
            }
            else
            {
                // Shows the days left until claimable: a card opens on day ID - 1, so with 2 whole
                // days elapsed, ID 6 shows 6 - 2 - 1 = 3.
                MessageTipManager.ShowTips(38106, vCurTab.ID - (int) (startTime - estartTime).TotalDays - 1);
            }

        }
    }

    public override void Dispose()
    {

    }
}
