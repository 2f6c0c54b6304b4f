/*
 * Displays one reward row of a progress-based activity and lets the player claim it. InitReward
 * binds the inspector references, fills the description label, adds one copy of the reward item
 * template for each positive item ID in the linked bonus table row, and then sets the claim state.
 * SetLingQu picks one of three states. It compares the row's threshold with a mission counter and
 * tests this row's bit in a claim bitmask, which GetTreasureRecord reads. The claim button sends a
 * request carrying Index, so InitReward must bind a row before the button or SetLingQu is used.
 */
using UnityEngine;
using Games.Item;
using System.Collections.Generic;
using Shark;
using ixlavo.hotfix;

public class RollMissionItem: ComponentBase
{
    /// <summary>
    /// Row position, used both as the bit number in the claim bitmask and as the SelectIndex sent
    /// on claim. It stays -1 until InitReward receives a non-null row.
    /// </summary>
    int Index = -1;
    private UIGrid m_RewardGrid;
    private GameObject m_RewardObj;
    private GameObject m_LingQuBtn;
    private GameObject m_YiLingQu;
    private GameObject m_NoLingQu;
    private GameObject m_LingQuEff;
    private UIItemCtrl m_RewardIcon;
    private UILabel m_Dic;

    /// <summary>
    /// Table row currently shown. SetLingQu reads its Parm as the threshold, so it must be non-null
    /// before that call.
    /// </summary>
    public Tab_XianYuShengHuiAward vInfo;

    /// <summary>
    /// Puts the row back to its unbound state, the same values the fields start with.
    /// </summary>
    private void InitVariables()
    {
        Index = -1;
        vInfo = null;
    }

    public override void Awake()
    {

    }
    //奖励宝箱领取记录 （Index 第几次 从0开始）
    public bool GetTreasureRecord(int Index)
    {
        // Bit n of record is set once reward n has been claimed, so a zero bit returns true.
        // Example: record 5 (binary 101) gives true for Index 1 and false for Index 0 and 2. C#
        // takes the shift count modulo 32, so Index must stay within 0..31 to map to its own bit.
        int record = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.MAD_RewardRecord7014);
        if ((record & (1 << Index)) == 0)
        {
            return true;
        }
        return false;
    }
    private void InitInspector()
    {
        AttributeList comp = rootTransform.GetComponent<AttributeList>();
        List<GameObject> lstObj = comp.m_lstGameObj;

        // The template object lstObj[1] gets its item control wired here. InitReward wires each
        // copy the same way, with slots 6 and 7.
        m_RewardIcon = CheckAndAddComp<UIItemCtrl>(lstObj[1], true, null);
        m_RewardIcon.SetQualityEffect(lstObj[6]);
        m_RewardIcon.SetItemTitle(lstObj[7]);
        m_RewardIcon.rootObj.GetComponent<UIButton>().onClick.Clear();
        m_RewardIcon.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_RewardIcon.BtnOnClick));

        m_RewardGrid = lstObj[0].GetComponent<UIGrid>();
        m_RewardObj = lstObj[1];
        m_LingQuBtn = lstObj[2];
        m_YiLingQu = lstObj[3];
        m_NoLingQu = lstObj[4];
        m_LingQuEff = lstObj[5];

        List<UISprite> lstSprite = comp.m_lstSprite;

        List<UILabel> lstLabel = comp.m_lstLabel;
        m_Dic = lstLabel[0];


        List<UIButton> lstButton = comp.m_lstUIButton;
        // Button 0 triggers the claim request. Dispose removes this button's handlers.
        lstButton[0].onClick.Add(new EventDelegate(OnClickEchange));

    }

    public override void Dispose()
    {

        AttributeList list = (this.rootObj).GetComponent<AttributeList>();
        // Only the first button, the claim button wired in InitInspector, has its handlers
        // removed. After that, every cached reference is dropped.
        for (int i = 0; i < 1; i++)
        {
            Utils.RemoveButtonOnClickEnvent(list.m_lstUIButton[i]);
        }

        m_RewardIcon = null;
        m_RewardGrid = null;
        m_RewardObj = null;
        m_LingQuBtn = null;
        m_YiLingQu = null;
        m_NoLingQu = null;
        m_LingQuEff = null;
        m_Dic = null;
    }



    public void OnClickEchange()
    {

        // Activity ID 26 and ReqType 1 are fixed. SelectIndex carries this row's Index, which is
        // -1 if no row was bound.
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_TimeLimitActivity_Ask kMsg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_TimeLimitActivity_Ask();
        kMsg.TimeLimitActivityId = 26;
        kMsg.ReqType = 1;
        kMsg.SelectIndex = Index;
        NetworkSystem.Instance.SendMessage(kMsg);
    }


    public void SetLingQu()
    {
        // All three state objects are hidden first, so exactly one ends up visible.
        m_LingQuBtn.SetActive(false);
        m_NoLingQu.SetActive(false);
        m_YiLingQu.SetActive(false);

        int grow = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.MAD_LastAcc);

        // Threshold not reached. Example: Parm 500 with a counter of 300 lands here; with a
        // counter of 500 or more, the claim bit decides.
        if (vInfo.Parm > grow)
        {
            m_NoLingQu.SetActive(true);
            NGUITools.DestroyChildren(m_LingQuEff.transform);
        }
        else if (!GetTreasureRecord(Index))
        {
            // Bit already set, so the claimed marker shows and the effect is removed.
            m_YiLingQu.SetActive(true);
            NGUITools.DestroyChildren(m_LingQuEff.transform);
        }
        else
        {
            m_LingQuBtn.SetActive(true);
            // The effect is created only when the holder is empty, so repeated refreshes of a
            // claimable row do not stack effects.
            if (m_LingQuEff.transform.childCount == 0)
            {
                EffectManager.Instance.CreateEffect("UIEffect/BG_UI_lingqu_huodong_pop_01", m_LingQuEff, 0, "BG_FirstEffect");
            }
        }


    }

    public void InitReward(Tab_XianYuShengHuiAward vReward,int AwardIndex)
    {
        // InitInspector runs before the null check. When vReward is null, references are still
        // bound, while Index and vInfo keep their previous values.
        InitInspector();
        if (vReward == null)
        {
            return;
        }
        vInfo = vReward;
            Index = AwardIndex;
        // The key is built as #{DicId}; for example, DicId 1201 gives "#{1201}".
        m_Dic.text = StrDictionary.GetClientDictionaryString("#{" + vReward.DicId+"}");



        // AwardIdex links the row to a Tab_BonusByStage entry. A missing entry leaves the grid
        // empty and skips SetLingQu.
        int ID = vReward.AwardIdex;
        Tab_BonusByStage BonusData = DataInstance<Tab_BonusByStage>.Instance.GetDataById(ID);
        if(BonusData==null)
            return;

        for (int i = 0; i < BonusData.ItemIDList.Count; i++)
        {
            // Non-positive IDs are skipped. ItemNumList is read at the same index, so it must be
            // at least as long as ItemIDList. Example: IDs {3001, 0, 3002} add two copies.
            if (BonusData.ItemIDList[i] > 0)
            {
                GameObject item = NGUITools.AddChild(m_RewardGrid.gameObject, m_RewardObj);
                UIItemCtrl itemCtrl = CheckAndAddComp<UIItemCtrl>(item, true, null);

                AttributeList list = rootTransform.GetComponent<AttributeList>();
                itemCtrl.SetQualityEffect(list.m_lstGameObj[6]);
                itemCtrl.SetItemTitle(list.m_lstGameObj[7]);
                itemCtrl.rootObj.GetComponent<UIButton>().onClick.Clear();
                itemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(itemCtrl.BtnOnClick));

                CItem cItem = new CItem();

                cItem.ItemShowGetPath = false;
                cItem.ItemId = BonusData.ItemIDList[i];
                cItem.BindFlag = true;
                cItem.ItemCount = BonusData.ItemNumList[i];


                itemCtrl.ChangeItem(cItem);

                itemCtrl.m_ShowGetPath = false;
            }


            m_RewardGrid.Reposition();

        }
        SetLingQu();


    }

    List<Tab_XianYuShengHuiAward> GetAwardList()
    {
        List<Tab_XianYuShengHuiAward> l = new List<Tab_XianYuShengHuiAward>();
        // Collects every award table row in the dictionary's enumeration order.
        Dictionary<int,Tab_XianYuShengHuiAward>.Enumerator _enum = DataInstance<Tab_XianYuShengHuiAward>.Instance.GetData().GetEnumerator();
        while (_enum.MoveNext())
        {
           Tab_XianYuShengHuiAward bs= _enum.Current.Value;
            l.Add(bs);
        }
        return l;
    }

}
