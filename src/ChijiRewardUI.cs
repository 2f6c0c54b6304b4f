/*
 * Shows the battle's reward tiers from the reward table and highlights the tier that matches the
 * player's rank. Awake allocates fixed-size arrays, binds them to attribute-list entries by fixed
 * index offsets, then fills the content. Every table row fills the item slots and the two labels
 * for its Type. The rank from the pool's ChiJiData then selects one Type, whose highlight and
 * effect are turned on. Four tiers, Types 0 to 3, are supported, and rows with other Types are
 * skipped.
 */
using System.Collections.Generic;
using Games.Item;
using UnityEngine;
using Shark;
using Games.LogicObj;

public class ChijiRewardUI : ComponentBase
{
    /// <summary>
    /// One highlight object per tier, indexed by reward Type.
    /// </summary>
    GameObject[] m_HighlightGos;
    GameObject[] m_Lines;
    UIItemCtrl[] m_RewardList0;
    UIItemCtrl[] m_RewardList1;
    UIItemCtrl[] m_RewardList2;
    UIItemCtrl[] m_RewardList3;
    GameObject[] m_EffectRoot;
    private GameObject m_EffectPref;
    private UILabel[] m_InfoLabel;
    UILabel[] m_LevelLabel;
    UILabel m_TipLabal;
    private GameObject m_Effect;

    /// <summary>
    /// Maps tier Type 0 to 3 to its four item slots; SetRewardItem bounds Type by this map's count.
    /// </summary>
    private Dictionary<int, UIItemCtrl[]> m_RewardDic;

    private ChiJiData ChiJiData { get { return GameManager.gameManager.PlayerDataPool.ChiJiData; } }


    /// <summary>
    /// These array sizes set the loop counts in InitInspector, so this must run first or the loops
    /// hit null arrays.
    /// </summary>
    void InitAttr()
    {
        m_HighlightGos = new GameObject[4];
        m_Lines = new GameObject[3];
        m_RewardList0 = new UIItemCtrl[4];
        m_RewardList1 = new UIItemCtrl[4];
        m_RewardList2 = new UIItemCtrl[4];
        m_RewardList3 = new UIItemCtrl[4];
        m_EffectRoot = new GameObject[4];
        m_InfoLabel = new UILabel[4];
        m_LevelLabel = new UILabel[4];
        m_RewardDic = new Dictionary<int, UIItemCtrl[]>();
    }

    void InitInspector()
    {
        // Expected layout: game objects 0–3 highlights, 4–6 lines, 7–22 four groups of four reward
        // slots, 23–26 effect roots, 27 effect prefab, 28 the quality effect shared by every slot;
        // labels 0–3 titles, 4–7 levels, 8 tip. Shorter lists throw.
        AttributeList obj = GetAttrList();
        List<GameObject> extGameObjs = obj.m_lstGameObj;
        List<UILabel> extLabels = obj.m_lstLabel;
        List<UISprite> extSprites = obj.m_lstSprite;
        List<UITexture> extTextures = obj.m_lstTexture;
        List<UIButton> extButtons = obj.m_lstUIButton;

        for (int i = 0; i < m_HighlightGos.Length; ++i)
            m_HighlightGos[i] = extGameObjs[i];

        for (int i = 0; i < m_Lines.Length; ++i)
            m_Lines[i] = extGameObjs[4 + i];

        for (int i = 0; i < m_RewardList0.Length; ++i)
        {
            m_RewardList0[i] = CheckAndAddComp<UIItemCtrl>(extGameObjs[7 + i]);
            m_RewardList0[i].SetQualityEffect(extGameObjs[28]);
            // Clearing the button's click list before adding the slot's own BtnOnClick leaves
            // exactly one handler even if binding is repeated.
            m_RewardList0[i].rootObj.GetComponent<UIButton>().onClick.Clear();
			m_RewardList0[i].rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_RewardList0[i].BtnOnClick));
        }
        for (int i = 0; i < m_RewardList1.Length; ++i)
        {
            m_RewardList1[i] = CheckAndAddComp<UIItemCtrl>(extGameObjs[11 + i]);
            m_RewardList1[i].SetQualityEffect(extGameObjs[28]);
            m_RewardList1[i].rootObj.GetComponent<UIButton>().onClick.Clear();
			m_RewardList1[i].rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_RewardList1[i].BtnOnClick));
        }

        for (int i = 0; i < m_RewardList2.Length; ++i)
        {
            m_RewardList2[i] = CheckAndAddComp<UIItemCtrl>(extGameObjs[15 + i]);
            m_RewardList2[i].SetQualityEffect(extGameObjs[28]);
            m_RewardList2[i].rootObj.GetComponent<UIButton>().onClick.Clear();
			m_RewardList2[i].rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_RewardList2[i].BtnOnClick));
        }

        for (int i = 0; i < m_RewardList3.Length; ++i)
        {
            m_RewardList3[i] = CheckAndAddComp<UIItemCtrl>(extGameObjs[19 + i]);
            m_RewardList3[i].SetQualityEffect(extGameObjs[28]);
            m_RewardList3[i].rootObj.GetComponent<UIButton>().onClick.Clear();
			m_RewardList3[i].rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_RewardList3[i].BtnOnClick));
        }

        for (int i = 0; i < m_EffectRoot.Length; ++i)
            m_EffectRoot[i] = extGameObjs[23 + i];

        m_EffectPref = extGameObjs[27];

        m_RewardDic.Add(0, m_RewardList0);
        m_RewardDic.Add(1, m_RewardList1);
        m_RewardDic.Add(2, m_RewardList2);
        m_RewardDic.Add(3, m_RewardList3);

        for (int i = 0; i < m_InfoLabel.Length; ++i)
            m_InfoLabel[i] = extLabels[i];

        for (int i = 0; i < m_LevelLabel.Length; ++i)
            m_LevelLabel[i] = extLabels[4 + i];
        m_TipLabal = extLabels[8];
    }

    public override void Awake()
    {
        InitAttr();
        InitInspector();
        // Start is called directly so the content is filled during Awake.
        Start();
    }



    void Start()
    {
        InitContent();
    }

    void InitContent()
    {
        m_TipLabal.text = StrDictionary.GetSimpleString(1663198);

        // Highlights are cleared before any tier is known, so when no tier matches the rank
        // nothing stays highlighted.
        SetAllHighlightFalse();
        InitItem();
        int nType = GetRewardType();
        if (nType != -1)
        {
            SwitchReward(nType);
            SetEffect(nType);            
        }
    }

    void InitItem()
    {
        foreach (var e in DataInstance<Tab_ChiJiRewardBase>.Instance.GetData())
        {
            Tab_ChiJiRewardBase data = e.Value;
            SetRewardItem(data.Type, data);
            SetLabel(data.Type, data);
        }
    }

    void SetRewardItem(int nType, Tab_ChiJiRewardBase nData)
    {
        // Types outside the map are ignored, and so are table rows for tiers the layout has no
        // slots for.
        if (nType < 0 || nType >= m_RewardDic.Count)
            return;
        UIItemCtrl[] nControl = m_RewardDic[nType];
        if (nControl == null)
            return;
        // Every slot is hidden first, so slots without an entry stay hidden: a row with two IDs
        // shows only slots 0 and 1.
        for (int i = 0; i < nControl.Length; ++i)
            nControl[i].rootObj.SetActive(false);
        for (int i = 0; i < nData.RewardIDList.Count; ++i)
        {
            // Entries past the fourth slot are dropped; RewardCountList is read at the same index,
            // so it must be at least as long as RewardIDList.
            if (i < nControl.Length)
            {
                int itemId = nData.RewardIDList[i];
                int itemNum = nData.RewardCountList[i];
                // A negative item ID leaves its slot hidden.
                if (itemId >= 0)
                {
                    UIItemCtrl nItem = nControl[i];
                    if (nItem != null)
                    {
                        nItem.rootObj.SetActive(true);
                        CItem item = new CItem();
                        item.ItemId = itemId;
                        item.ItemCount = itemNum;
                        nItem.ChangeItem(item);
                        nItem.SetShowGetWay(false);
						nItem.m_Combat.gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    void SetLabel(int nType, Tab_ChiJiRewardBase nData)
    {
        if (nType < 0 || nType >= m_InfoLabel.Length)
            return;
        m_InfoLabel[nType].text = StrDictionary.GetSimpleString(nData.Title);
        m_LevelLabel[nType].text = StrDictionary.GetSimpleString(nData.Level);
    }
    void SetEffect(int nType)
    {
        if (nType >= 0 && nType < m_EffectRoot.Length)
        {
            if (m_Effect != null)
                Destroy(m_Effect);
            // The effect is parented to the chosen tier's effect root, so it shows over that tier.
            EffectManager.Instance.CreateEffect("UIEffect/BG_UI_chiji_01", m_EffectRoot[nType], 0, "firstEffect");
        }
    }

    int GetRewardType()
    {
        // The first row in the table's enumeration order whose inclusive range holds the rank
        // wins. For example, with rank 5 and rows 1–3 and 4–10, the second row's Type is returned.
        // No match gives -1.
        int nRank = ChiJiData.Rank;
        foreach (var e in DataInstance<Tab_ChiJiRewardBase>.Instance.GetData())
        {
            Tab_ChiJiRewardBase data = e.Value;
            if (nRank >= data.MinRank && nRank <= data.MaxRank)
                return data.Type;
        }
        return -1;
    }

    void SwitchReward(int nType)
    {
        // Connecting lines stay hidden, and at most one tier highlight is on.
        SetAllHighlightFalse();
        if (nType >= 0 && nType < m_HighlightGos.Length)
            m_HighlightGos[nType].SetActive(true);
    }

    void SetAllHighlightFalse()
    {
        for (int i = 0; i < m_HighlightGos.Length; ++i)
            m_HighlightGos[i].SetActive(false);
        for (int i = 0; i < m_Lines.Length; ++i)
            m_Lines[i].SetActive(false);
    }
}
