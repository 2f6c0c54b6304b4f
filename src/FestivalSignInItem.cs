/*
 * Drives one row of the festival sign-in reward list. The parent list calls InitReward, which
 * binds the prefab references, stores the row's table entry and position, and fills a grid with
 * one cloned item icon per bonus item. It then calls SetLingQu to pick one of three display
 * states. That state comes from two mission data values: a login count that limits which rows are
 * reachable, and a bitmask in which a set bit marks a row as taken. The claim button sends a
 * request tagged with the stored position, and later refreshes re-enter through SetLingQu.
 */
using System;
using System.Collections.Generic;
using Shark;
using UnityEngine;
using Games.Item;

public class FestivalSignInItem : ComponentBase
{
    /// <summary>
    /// Row position set by InitReward; it stays -1 until then, and OnClickEchange sends whatever
    /// value it holds.
    /// </summary>
    private int Index = -1;

    private UIGrid m_RewardGrid;
    private GameObject m_RewardObj;
    private GameObject m_LingQuBtn;
    private GameObject m_YiLingQu;
    private GameObject m_NoLingQu;
    private GameObject m_LingQuEff;
    private UIItemCtrl m_RewardIcon;
    private UILabel m_Dic;

    //数据
    public Tab_XianYuShengHuiAward vInfo = null;

    private void InitVariables()
    {
        Index = -1;
        vInfo = null;
    }

    public override void Awake()
    {
        InitVariables();
    }

    /// <summary>
    /// Returns true when bit Index of the MD_FestivalSignin value is clear. Example: with value 6
    /// (binary 110), Index 2 gives false and Index 3 gives true. C# uses only the low five bits of
    /// an int shift count, so Index 33 tests the same bit as 1.
    /// </summary>
    public bool GetTreasureRecord(int Index)
    {
        if ((GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)EMissionDataId.MD_FestivalSignin) & ((int)1 << Index)) == 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Slot layout: game objects 0 grid, 1 item template (also bound directly as m_RewardIcon), 2
    /// button, 3 and 4 state markers, 5 effect holder, 6 and 7 quality effect and title handed to
    /// every item; label 0 is the text and button 0 is claim.
    /// </summary>
    private void InitInspector()
    {
        AttributeList vAttributes = rootTransform.GetComponent<AttributeList>();
        var vGameObjectList = vAttributes.m_lstGameObj;
        m_RewardIcon = CheckAndAddComp<UIItemCtrl>(vGameObjectList[1]);
        m_RewardIcon.SetQualityEffect(vGameObjectList[6]);
        m_RewardIcon.SetItemTitle(vGameObjectList[7]);
        // Clearing first leaves the item's own click handler as the only one on that button.
        m_RewardIcon.rootObj.GetComponent<UIButton>().onClick.Clear();
        m_RewardIcon.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_RewardIcon.BtnOnClick));

        m_RewardGrid = vGameObjectList[0].GetComponent<UIGrid>();
        m_RewardObj = vGameObjectList[1];
        m_LingQuBtn = vGameObjectList[2];
        m_YiLingQu = vGameObjectList[3];
        m_NoLingQu = vGameObjectList[4];
        m_LingQuEff = vGameObjectList[5];

        var vSpriteList = vAttributes.m_lstSprite;

        var vLabelList = vAttributes.m_lstLabel;
        m_Dic = vLabelList[0];

        var uiBtnList = vAttributes.m_lstUIButton;
        uiBtnList[0].onClick.Add(new EventDelegate(OnClickEchange));
    }

    public override void Dispose()
    {
        // Only button 0, the one InitInspector hooks, has its handlers removed.
        AttributeList vAttributes = rootObj.GetComponent<AttributeList>();
        for (int i = 0; i < 1; ++i)
        {
            ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(vAttributes.m_lstUIButton[i]);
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
        // Activity id 5 matches the Tab_XianYuShengHuiBase row the parent list reads, and
        // SelectIndex names the row being claimed.
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_TimeLimitActivity_Ask vMsgObj = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_TimeLimitActivity_Ask();
        vMsgObj.TimeLimitActivityId = 5;
        vMsgObj.SelectIndex = Index;
        NetworkSystem.Instance.SendMessage(vMsgObj);
    }

    public void SetLingQu()
    {
        // The order of checks matters. Rows beyond the login count show the unavailable marker,
        // rows whose bit is set show the taken marker, and the rest show the button. Example: with
        // login count 3 and bit 2 set, row 4 is unavailable, row 2 is taken, and rows 1 and 3 are
        // claimable.
        int recordNum = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)(int)EMissionDataId.MD_NewLoginNum);
        if (Index > recordNum)
        {
            m_LingQuBtn.SetActive(false);
            m_NoLingQu.SetActive(true);
            m_YiLingQu.SetActive(false);
            NGUITools.DestroyChildren(m_LingQuEff.transform);
        }
        else if (!GetTreasureRecord(Index))
        {
            m_YiLingQu.SetActive(true);
            m_LingQuBtn.SetActive(false);
            m_NoLingQu.SetActive(false);
            NGUITools.DestroyChildren(m_LingQuEff.transform);
        }
        else
        {
            m_LingQuBtn.SetActive(true);
            // The childCount check keeps repeated refreshes from stacking duplicate effects.
            if (m_LingQuEff.transform.childCount == 0)
            {
                EffectManager.Instance.CreateEffect("UIEffect/BG_UI_lingqu_huodong_pop_01", m_LingQuEff, 0, "BG_FirstEffect", -1);
            }
            m_YiLingQu.SetActive(false);
            m_NoLingQu.SetActive(false);
        }
    }

    public void InitReward(Tab_XianYuShengHuiAward vReward,int AwardIndex)
    {
        // Binding runs before the null check; with a null reward, Index stays -1 and no state is
        // shown.
        InitInspector();
        if (vReward == null)
        {
            return;
        }

        vInfo = vReward;
        Index = AwardIndex;

        m_Dic.text = StrDictionary.GetClientDictionaryString("#{" + vReward.DicId.ToString() + "}");

        //奖励显示
        int vMissionId = vReward.AwardIdex;
        // AwardIdex selects the Tab_BonusByStage row whose ItemIDList and ItemNumList are read
        // pairwise by index.
        var vBonus = DataInstance<Tab_BonusByStage>.Instance.GetDataById(vMissionId);
        if (vBonus == null)
        {
            return;
        }
        for (int i = 0; i < vBonus.ItemIDList.Count; i++)
        {
            // Ids of zero or below are skipped, so they leave no empty slot in the grid.
            if (vBonus.ItemIDList[i] > 0)
            {
                GameObject rewardObj = NGUITools.AddChild(m_RewardGrid.gameObject, m_RewardObj);
                UIItemCtrl vitem = CheckAndAddComp<UIItemCtrl>(rewardObj);
            
                var vGameObjectList = rootTransform.GetComponent<AttributeList>().m_lstGameObj;
                vitem.SetQualityEffect(vGameObjectList[6]);
                vitem.SetItemTitle(vGameObjectList[7]);
                vitem.rootObj.GetComponent<UIButton>().onClick.Clear();
                vitem.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(vitem.BtnOnClick));

                CItem pItemBase = new CItem();
                pItemBase.ItemShowGetPath = false;
                pItemBase.ItemId = vBonus.ItemIDList[i];
                pItemBase.BindFlag = true;
                pItemBase.ItemCount = vBonus.ItemNumList[i];
                vitem.ChangeItem(pItemBase);
                vitem.m_ShowGetPath = false;
            }
            // Reposition runs on every loop pass, including passes that add nothing.
            m_RewardGrid.Reposition();
        }

        SetLingQu();
    }

    /// <summary>
    /// Copies every Tab_XianYuShengHuiAward row into a new list, in the table's enumeration order.
    /// </summary>
    private List<Tab_XianYuShengHuiAward> GetAwardList()
    {
        List<Tab_XianYuShengHuiAward> vLingquList = new List<Tab_XianYuShengHuiAward>();
        foreach (KeyValuePair<int, Tab_XianYuShengHuiAward> kvPragma in DataInstance<Tab_XianYuShengHuiAward>.Instance.GetData())
        {
            Tab_XianYuShengHuiAward vLingqu = (Tab_XianYuShengHuiAward)kvPragma.Value;
            vLingquList.Add(vLingqu);
        }
        return vLingquList;
    }
}
