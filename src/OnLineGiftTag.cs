/*
 * Drives one row of an online-time gift list. It shows the reward icons for a table row, counts
 * today's online seconds, and switches between hidden buttons, a live countdown and a claim
 * button. PreInit fills the widget fields from the attribute list, and Awake wires the claim click
 * and the item template through HandleOnEnable. InitItem must run before StartCountDown, because
 * the countdown reads m_Data and nOnlineAllTime. CountDown runs on a repeating timer named
 * CountDown until the remaining seconds reach zero, then reveals the claim button and fires
 * refresh events. SetDone, SetDoneBtnTrue and IsDone share m_DoneIcon as the claimed flag.
 */
using System.Collections.Generic;
using UnityEngine;
using Shark;

public class OnLineGiftTag : ComponentBase
{
    public UIScrollView m_CommonScrollView;
    public UIGrid m_CommonGrid;
    public GameObject m_CommonGiftObj;
    public GameObject m_DoneIcon;

    public GameObject m_TimeBtn;
    public GameObject m_ActivityBtn;

    public UILabel m_OnLineTime;
    public UILabel m_AllTime;
    public UILabel m_TimeLabel;

    public GameObject m_Effect;
    int m_CommonId = 0;

    /// <summary>
    /// Seconds left in the countdown; StartCountDown sets it and each CountDown tick lowers it by
    /// one.
    /// </summary>
    long m_FixedTime = 0;

    public int Index { get; set; }
    public Tab_OperationActivityGift m_Data = null;
    /// <summary>
    /// Runs HandleOnEnable once with this object's own name, so the name check passes. It then
    /// registers the same handler for UI_SET_FIXED, so the setup reruns whenever that event names
    /// this object. Dispose removes the registration.
    /// </summary>
    public override void Awake()
    {
        HandleOnEnable(rootTransform.name);
        EffectManager.Instance.CreateEffect("UIEffect/BG_UI_lingqu_huodong_pop_01", m_ActivityBtn, 0, "BG_FirstEffect");
        CEventManager.Instance.RegisterEvent<string>(EEventType.UI_SET_FIXED, HandleOnEnable);
    }
    public void PreInit()
    {
        // Fields are read by fixed position in the attribute list, so the prefab's list order must
        // match these indices. With no list, every field keeps its inspector value.
        AttributeList vAttrList = GetAttrList();
        if (vAttrList == null) return;

        m_CommonScrollView = vAttrList.m_lstGameObj[0].GetComponent<UIScrollView>();
        m_CommonGrid = vAttrList.m_lstGameObj[1].GetComponent<UIGrid>();
        m_CommonGiftObj = vAttrList.m_lstGameObj[2];
        m_DoneIcon = vAttrList.m_lstGameObj[3];

        m_TimeBtn = vAttrList.m_lstGameObj[4];
        m_ActivityBtn = vAttrList.m_lstGameObj[5];

        m_OnLineTime = vAttrList.m_lstLabel[0];
        m_AllTime = vAttrList.m_lstLabel[1];
        m_TimeLabel = vAttrList.m_lstLabel[2];

    }

    public void HandleOnEnable(string str)
    {
        // The event carries an object name, and only the row whose name matches reacts.
        if (!IsEqualObjName(str)) return;

        // The click is wired on the child named Bg, not on the button object itself.
        GameObject ActivityBtnCompleteSprite = m_ActivityBtn.transform.Find("Bg").gameObject;
        UIEventListener.Get(ActivityBtnCompleteSprite).onClick = OnLineBtnOnClick;

        // Prepares the template item that UpdateCommonGiftList clones; every child path used below
        // must exist under the template.
        SignGiftItem vMazeGiftInfo1 = CheckAndAddComp<SignGiftItem>(m_CommonGiftObj);
        vMazeGiftInfo1.m_Effect = CheckAndAddComp<CommonEffect>(m_CommonGiftObj.transform.Find("Select/CommonEffect").gameObject, true);
        vMazeGiftInfo1.m_ItemCtrl = CheckAndAddComp<UIItemCtrl>(m_CommonGiftObj, true);
        vMazeGiftInfo1.m_Count = m_CommonGiftObj.transform.Find("Label").GetComponent<UILabel>();
        vMazeGiftInfo1.m_Select = m_CommonGiftObj.transform.Find("Select").gameObject;
        vMazeGiftInfo1.m_Done = m_CommonGiftObj.transform.Find("Done").gameObject;
        vMazeGiftInfo1.m_Shadow = m_CommonGiftObj.transform.Find("Shadow").gameObject;
        vMazeGiftInfo1.m_SmallDrgeScrollView = m_CommonGiftObj.GetComponent<UIDragScrollView>();
        vMazeGiftInfo1.m_BigDrgeScrollView = m_CommonGiftObj.GetComponent<UIDragScrollView>();
        vMazeGiftInfo1.m_Star = m_CommonGiftObj.transform.Find("Star").gameObject;
        vMazeGiftInfo1.m_Effect1 = m_Effect;
        vMazeGiftInfo1.ProcessInit();
    }


    /// <summary>
    /// Base online seconds passed to InitItem; this row's target is this value plus m_Data.Param.
    /// </summary>
    int nOnlineAllTime = 0;
    public void InitItem(Tab_OperationActivityGift vData, int nIndex , int AllTime)
    {
        this.nOnlineAllTime = AllTime;
        this.Index  = nIndex;
        this.m_Data = vData;

        // Index is zero-based, so the row label shows Index + 1.
        m_OnLineTime.text = StrDictionary.GetClientDictionaryString("#{1663089}") + (this.Index + 1) + StrDictionary.GetClientDictionaryString("#{1669250}");

        // Integer division turns seconds into whole minutes: 600 + 300 = 900 gives 15, and 959
        // would also give 15.
        int nAllTime = (nOnlineAllTime + vData.Param) / 60;
        m_AllTime.text = StrDictionary.GetClientDictionaryString("#{1663092}") + nAllTime + StrDictionary.GetClientDictionaryString("#{1663131}");

        UpdateCommonGiftList(vData);        
    }
    public void StartCountDown()
    {
        // Today's online seconds are the stored mission counter plus the time since login. The
        // server-time difference is in milliseconds, so it is divided by 1000.
        int CurrUseTime = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.eMDChar_OnlineTimeByToday) + (int)((ServerTimeHelper.CurServerTime - GameManager.gameManager.PlayerDataPool.LoginTime) / 1000);
        if (m_Data == null) return;
        // This comparison reduces to nOnlineAllTime > CurrUseTime, so both buttons stay hidden
        // until the base time is reached. Example: base 600, Param 300 and used 500 give 300 <
        // 400, so the row is hidden. Used 700 gives 300 < 200, which is false, so the row goes on
        // to the countdown.
        if (m_Data.Param < (m_Data.Param + nOnlineAllTime - CurrUseTime))
        {
            m_ActivityBtn.SetActive(false);
            m_TimeBtn.SetActive(false);
            return;
        }

        // Once the target is reached, e.g. used 900 against 600 + 300, the claim button shows at
        // once.
        if (CurrUseTime >= m_Data.Param + nOnlineAllTime)
        {
            m_ActivityBtn.SetActive(true);
        }
        else
        {
            // An active time button marks a running timer, so repeated calls neither start a
            // second timer nor reset the remaining seconds. With used 700 and target 900, the
            // countdown starts at 200.
            if (!m_TimeBtn.activeSelf)
            {
                m_FixedTime = m_Data.Param + nOnlineAllTime - CurrUseTime;
                m_ActivityBtn.SetActive(false);
                m_TimeBtn.SetActive(true);
                m_TimeBtn.SetActive(true);
                CreateAndAddTimer(0, 1, -1, false, "CountDown", CountDown);
            }
        }

    }

    void CountDown(System.Object obj)
    {
        // At zero the claim button appears and the timer is removed; the label below is still
        // formatted for this tick before the decrement.
        if (m_FixedTime == 0)
        {
            m_ActivityBtn.SetActive(true);
            m_TimeBtn.SetActive(false);
            RemoveTimer("CountDown");
            m_FixedTime = 0;

            //更新邮件和领取按钮
            CEventManager.Instance.FireEvent(EEventType.UPDATE_MASSGE);
            CEventManager.Instance.FireEvent(EEventType.UI_SET_CARD_OPERATION);
            //全民福利脱皮效果更新
            CEventManager.Instance.FireEvent(EEventType.UI_SET_EDGE_OPERATION);
        }

        string Label = "";
        // Formats m_FixedTime as two-digit minutes and seconds: 125 becomes 02:05 and 60 becomes
        // 01:00. Minutes are not capped, so 6000 shows 100:00.
        if ((m_FixedTime / 60) > 0)
        {
            if ((m_FixedTime / 60) < 10)
            {
                Label += "0";
            }
            Label = Label + (m_FixedTime / 60) + ":";
        }
        else
        {
            Label += "00:";
        }
        if ((m_FixedTime % 60) > 0)
        {

            if ((m_FixedTime % 60) < 10)
            {
                Label += "0";
            }
            Label = Label + (m_FixedTime % 60);
        }
        else
        {
            Label += "00";
        }

        m_TimeLabel.text = Label;
        m_FixedTime--;
    }
 
    /// <summary>
    /// This can only turn the done icon on; once the icon is active, bFlage has no effect. While
    /// the done icon shows, the claim button is hidden.
    /// </summary>
    public void SetDone(bool bFlage, bool IsUpdateCompleteSprite = false)
    {
        if (m_DoneIcon.activeSelf == false)
        {
            m_DoneIcon.SetActive(bFlage);
        }
        if (m_DoneIcon.activeSelf)
        {
            m_ActivityBtn.SetActive(false);
        }
    }
    /// <summary>
    /// Reverses SetDone: shows the claim button again and clears the done icon.
    /// </summary>
    public void SetDoneBtnTrue()
    {
        m_ActivityBtn.SetActive(true);

        if (m_DoneIcon.activeSelf)
        {
            m_DoneIcon.SetActive(false);
        }
     
    }
    public void OnLineBtnOnClick(GameObject vObj)
    {
        // Sends the claim as reward type 2 with this row's zero-based Index; no button state
        // changes here.
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_RewardType pack = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_RewardType();
        pack.Type = 2;
        pack.nParam1 = this.Index;
        NetworkSystem.Instance.SendMessage(pack);
    }

    void UpdateCommonGiftList(Tab_OperationActivityGift vData)
    {
        // Old items are destroyed first, so calling InitItem again does not stack clones.
        NGUITools.DestroyChildren(this.m_CommonGrid.transform);

        List<int> MissionGiftLst = vData.GiftIDList;
        List<int> numLst = vData.GiftNumList;

        // 支持职业指定赠送
        if (vData.GiftJobIDList[GameManager.gameManager.PlayerDataPool.AttrData.MenPai / 10 - 1] != -1)
        {
            // The job gift is read from GiftJobIDList at MenPai / 10 - 1, so MenPai 20 reads index
            // 1; -1 there means no job gift. When present, it is added first with count
            // GiftJobNum.
            GameObject go = NGUITools.AddChild(this.m_CommonGrid.gameObject, this.m_CommonGiftObj, true);
            go.SetActive(true);
            SignGiftItem info = CheckAndAddComp<SignGiftItem>(go);
            info.m_Effect = CheckAndAddComp<CommonEffect>(go.transform.Find("Select/CommonEffect").gameObject, true);
            info.m_ItemCtrl = CheckAndAddComp<UIItemCtrl>(go, true);
            info.m_Count = go.transform.Find("Label").GetComponent<UILabel>();
            info.m_Select = go.transform.Find("Select").gameObject;
            info.m_Done = go.transform.Find("Done").gameObject;
            info.m_Shadow = go.transform.Find("Shadow").gameObject;
            info.m_SmallDrgeScrollView = go.GetComponent<UIDragScrollView>();
            info.m_BigDrgeScrollView = go.GetComponent<UIDragScrollView>();
            info.m_Star = go.transform.Find("Star").gameObject;
            info.m_Effect1 = m_Effect;
            info.InitItem_Common(vData.GiftJobIDList[GameManager.gameManager.PlayerDataPool.AttrData.MenPai / 10 - 1], vData.GiftJobNum, true);
            info.ProcessInit();
        }

        // Each gift ID other than -1 becomes an item, paired with GiftNumList at the same index,
        // so GiftNumList must be at least as long as GiftIDList.
        for (int i = 0; i < MissionGiftLst.Count; i++)
        {
            if (MissionGiftLst[i] != -1)
            {
                GameObject go = NGUITools.AddChild(this.m_CommonGrid.gameObject, this.m_CommonGiftObj, true);
                go.SetActive(true);
                SignGiftItem info = CheckAndAddComp<SignGiftItem>(go);
                info.m_Effect = CheckAndAddComp<CommonEffect>(go.transform.Find("Select/CommonEffect").gameObject, true);
                info.m_ItemCtrl = CheckAndAddComp<UIItemCtrl>(go, true);
                info.m_Count = go.transform.Find("Label").GetComponent<UILabel>();
                info.m_Select = go.transform.Find("Select").gameObject;
                info.m_Done = go.transform.Find("Done").gameObject;
                info.m_Shadow = go.transform.Find("Shadow").gameObject;
                info.m_SmallDrgeScrollView = go.GetComponent<UIDragScrollView>();
                info.m_BigDrgeScrollView = go.GetComponent<UIDragScrollView>();
                info.m_Star = go.transform.Find("Star").gameObject;
                info.m_Effect1 = m_Effect;
                info.InitItem_Common(MissionGiftLst[i], numLst[i], true);
                info.ProcessInit();
            }
        }

        // Lays out all the new children once they have been added.
        m_CommonGrid.Reposition();
    }

    /// <summary>
    /// The done icon's own active flag is this row's claimed state.
    /// </summary>
    public bool IsDone()
    {
        return m_DoneIcon.activeSelf;
    }

    public override void Dispose()
    {
        // Removes the UI_SET_FIXED handler registered in Awake, so a disposed row stops reacting.
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UI_SET_FIXED, HandleOnEnable);
    }

}
