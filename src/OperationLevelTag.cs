/*
 * Renders one level-reward row. It lists the row's gift items, turns on exactly one of four state
 * objects, and shows how many claims remain. The state follows a fixed priority: claimed if bit
 * nIndex of the eMDChar_EquLvBonus mission value is set, then out of claims if a limit exists and
 * is used up, then locked if the player's level is below Param, otherwise claimable. Awake wires
 * the item template and the claim click, and Init stores the row data and draws it. SetDone reruns
 * the same state choice later and adjusts the local claim count when a claim has just completed.
 */
using System.Collections.Generic;
using UnityEngine;
using Shark;
public class OperationLevelTag : ComponentBase
{
    public GameObject m_CanOpen = null;
    public GameObject m_NoNum = null;
    public GameObject m_NoOpen = null;
    public GameObject m_Opened = null;
    public UILabel m_LabelLevel;

    public UIGrid m_CommonGrid;
    public UIScrollView m_CommonScrollView;
    public GameObject m_CommonGiftObj;
    public UILabel m_LabelLimlit;
    /// <summary>
    /// Table ID of this row, 100 + Index, which the click handler uses to reload the row.
    /// </summary>
    int m_CommonId;
    int nIndex;
    Tab_OperationActivityGift vData;
    /// <summary>
    /// Claims already used against NumLimit; SetDone raises it locally after a claim succeeds.
    /// </summary>
    int nLimitNum;
    public GameObject m_Effect;

    /// <summary>
    /// Only drops the references; the scene objects are not destroyed here.
    /// </summary>
    public override void Dispose()
    {
        this.m_CanOpen = null;
        this.m_NoNum = null;
        this.m_NoOpen = null;
        this.m_Opened = null;
        this.m_LabelLevel = null;

        this.m_CommonGrid = null;
        this.m_CommonScrollView = null;
        this.m_CommonGiftObj = null;
        this.m_LabelLimlit = null;
    }

    /// <summary>
    /// Uses m_CommonGiftObj and m_CanOpen directly, so both must be assigned before Awake runs. The
    /// template is set up once here, and UpdateCommonGiftList clones it for each item.
    /// </summary>
    public override void Awake()
    {
  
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
        UIEventListener.Get(m_CanOpen).onClick = LevelUpBtnOnClick;
    }
    public void Init(Tab_OperationActivityGift Data, int Index ,int LimitNum)
    {
        this.nLimitNum = LimitNum;
        this.vData = Data;
        this.nIndex = Index;
        // The required level, Param, is shown as the row's level text.
        this.m_LabelLevel.text = vData.Param.ToString();
        // For example, Index 3 gives table ID 103.
        m_CommonId = 100 + Index;

        int CurLevel = GameManager.gameManager.PlayerDataPool.AttrData.Level;
        // The claimed state has the highest priority: if bit nIndex of the bonus mission value is
        // set, the row counts as taken whatever the level or limit.
        if (BitOperator.GetBitFlag(GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.eMDChar_EquLvBonus), nIndex))
        {
            m_CanOpen   .SetActive(false);
            m_NoOpen    .SetActive(false);
            m_NoNum     .SetActive(false);
            m_Opened    .SetActive(true);
        }
        else
        {
            // NumLimit -1 means unlimited. Otherwise LimitNum at or above the limit, e.g. 5 used
            // of 5, shows the out-of-claims object.
            if ((vData.NumLimit != -1) && (LimitNum >= vData.NumLimit))
            {
                m_CanOpen   .SetActive(false);
                m_NoOpen    .SetActive(false);
                m_NoNum     .SetActive(true);
                m_Opened    .SetActive(false);
            }
            else
            {
                // Param is the required level: level 39 against Param 40 shows locked, while level
                // 40 is claimable.
                if (vData.Param > CurLevel)
                {
                    m_CanOpen   .SetActive(false);
                    m_NoOpen    .SetActive(true);
                    m_NoNum     .SetActive(false);
                    m_Opened    .SetActive(false);
                }
                else
                {
                    m_CanOpen   .SetActive(true);
                    m_NoOpen    .SetActive(false);
                    m_NoNum     .SetActive(false);
                    m_Opened    .SetActive(false);
                }
            }
        }
        // The first color tag is used while claims remain; a count of zero switches to the second
        // tag.
        string LabelColor = "[00C200FF]";
        if (vData.NumLimit == -1)
        {
            m_LabelLimlit.gameObject.SetActive(false);
        }
        else
        {
            // Remaining claims are clamped so overuse shows 0: a limit of 5 with 7 used gives 0,
            // not -2.
            int Numbers = vData.NumLimit - LimitNum;
            if (Numbers < 0)
            {
                Numbers = 0;
            }
            if (Numbers == 0)
            {
                LabelColor = "[FF0A0AFF]";
            }
            m_LabelLimlit.text = LabelColor + StrDictionary.GetClientDictionaryString("#{1671037}") + ( Numbers ).ToString() + StrDictionary.GetClientDictionaryString("#{1669253}");

        }




        // Gift items are rebuilt on every Init call.
        UpdateCommonGiftList(vData);
        // The highlight effect is attached to the claimable button whether or not that button is
        // currently shown.
        EffectManager.Instance.CreateEffect("UIEffect/BG_UI_lingqu_huodong_pop_01", m_CanOpen, 0, "BG_FirstEffect");
    }

    void LevelUpBtnOnClick(GameObject vObj)
    {
        // Reloads the row by m_CommonId instead of using the stored vData; if no row has that ID,
        // the click does nothing.
        Tab_OperationActivityGift vGiftData = DataInstance<Tab_OperationActivityGift>.Instance.GetDataById(this.m_CommonId);
        if (vGiftData == null)
        {
            return;
        }
        // Sends reward type 3 with the row index only when the level meets Param. Otherwise tip
        // 8703 is shown and nothing is sent.
        if (GameManager.gameManager.PlayerDataPool.AttrData.Level >= vGiftData.Param)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.CG_RewardType pack = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_RewardType();
            pack.Type = 3;
            pack.nParam1 = nIndex;
            NetworkSystem.Instance.SendMessage(pack);
            return;
        }
        MessageTipManager.ShowTips(8703);
    }

    public void SetDone(bool bFlage, bool IsUpdateCompleteSprite = false)
    {
        // Records whether the row was claimable before re-evaluation, so a switch from claimable
        // to claimed can be detected below.
        bool bLevelIn = false;

        if (m_CanOpen.activeSelf == true)
        {
            bLevelIn = true;
        }
        
        // Same priority as Init, but using the stored nLimitNum and the player's current level.
        if (BitOperator.GetBitFlag(GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.eMDChar_EquLvBonus), nIndex))
        {
            m_CanOpen.SetActive(false);
            m_NoOpen.SetActive(false);
            m_NoNum.SetActive(false);
            m_Opened.SetActive(true);
        }
        else
        {
            if ((vData.NumLimit != -1) && (nLimitNum >= vData.NumLimit))
            {
                m_CanOpen.SetActive(false);
                m_NoOpen.SetActive(false);
                m_NoNum.SetActive(true);
                m_Opened.SetActive(false);
            }
            else
            {
                if (vData.Param > GameManager.gameManager.PlayerDataPool.AttrData.Level)
                {
                    m_CanOpen.SetActive(false);
                    m_NoOpen.SetActive(true);
                    m_NoNum.SetActive(false);
                    m_Opened.SetActive(false);
                }
                else
                {
                    m_CanOpen.SetActive(true);
                    m_NoOpen.SetActive(false);
                    m_NoNum.SetActive(false);
                    m_Opened.SetActive(false);
                }
            }
        }
        //更新剩余次数label
        if (vData.NumLimit == -1)
        {
            // Unlimited rows hide the count and skip the claim adjustment.
            m_LabelLimlit.gameObject.SetActive(false);
            return;
        }
        // Before any adjustment, this is NumLimit minus the claims already used.
        int Numbers = vData.NumLimit - nLimitNum;
        if (bLevelIn && m_Opened.activeSelf)   //领取完毕刷新数量
        {
            // A row that was claimable before and is claimed now has just been claimed, so the
            // count drops by one. nLimitNum also rises so later calls stay in step: a limit of 10
            // with 4 used shows 6, and after the claim it shows 5 with nLimitNum at 5.
            Numbers -= 1;
            nLimitNum += 1;
        }
        // Clamped so the label never shows a negative count.
        if (Numbers < 0)
        {
            Numbers = 0;
        }
        m_LabelLimlit.text = StrDictionary.GetClientDictionaryString("#{1671037}") + (Numbers).ToString() + StrDictionary.GetClientDictionaryString("#{1669253}");


    }
    void UpdateCommonGiftList(Tab_OperationActivityGift vData)
    {
        // Uses the same build order as the clone loop elsewhere: old children are removed, and the
        // job gift at MenPai / 10 - 1 comes first, with -1 meaning none. Each other gift ID that
        // is not -1 is then paired with GiftNumList by index.
        NGUITools.DestroyChildren(this.m_CommonGrid.transform);
        List<int> MissionGiftLst = vData.GiftIDList;
        List<int> numLst = vData.GiftNumList;

        // 支持职业指定赠送
        if (vData.GiftJobIDList[GameManager.gameManager.PlayerDataPool.AttrData.MenPai / 10 - 1] != -1)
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
            info.InitItem_Common(vData.GiftJobIDList[GameManager.gameManager.PlayerDataPool.AttrData.MenPai / 10 - 1], vData.GiftJobNum, true);
            info.m_Effect1 = m_Effect;
            info.ProcessInit();
        }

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
                info.InitItem_Common(MissionGiftLst[i], numLst[i], true);
                info.m_Effect1 = m_Effect;
                info.ProcessInit();
            }
        }
        // Lays out the rebuilt items after the last one is added.
        m_CommonGrid.Reposition();
    }
}
