/*
 * Builds and drives a shop panel whose rows come from the Tab_CopySceneShop table. Awake wires the
 * prefab references, shows either the recommended rows or the full list according to the stored
 * PlayerDataPool.IsSLbossRecomm flag, and then calls OnEnable and Start itself, which fills a
 * dropdown of level tags. The full list, the per-level list and the recommended list each destroy
 * the grid's children and rebuild them as shopInfo rows, filtered by the player's MenPai group
 * (the value divided by 10). Tag choices, item jumps and refresh requests arrive as CEventManager
 * events registered in OnEnable and removed in OnDisable, which Dispose calls before dropping its
 * references.
 */
using UnityEngine;
using System.Collections.Generic;
using Games.GlobeDefine;
using Shark;

public class CsShop : ComponentBase
{
    private UIGrid m_CopySceneShopGrid;
    private UIScrollView m_CopySceneShopScrollView;

    private GameObject m_CopySceneShopObj;
    private GameObject m_SelectJie;
    private GameObject m_SelectTag;
    private GameObject m_SelectTrue;
    private UIScrollView m_EquipJieList;
    private UIGrid m_EquipJieGrid;
    private UILabel m_SelectJieLabel;
    private UILabel m_MoneyNum;

    /// <summary>
    /// MaxJie is the number of level tags and the length of JieNum and Jie, which Init reads with
    /// the same index; MaxIndex caps the scroll offset that InitShopInfo jumps to.
    /// </summary>
    private int MaxJie;
    private int[] JieNum;
    private int MaxIndex;
    private string[] Jie;
    private int TotalCount;

    /// <summary>
    /// True while a non-recommended view is shown; SelectShopInfoBtn reads it to decide which view
    /// the next press shows.
    /// </summary>
    private bool IsShowAll = true;

    void InitVariables()
    {
        MaxJie = 11;

        // JieNum[i] is the level a tag selects: Init encodes it as 202 + JieNum[i] - 1, so 4
        // becomes 205, and SelectEquipJie turns 205 back into level 4.
        JieNum = new int[] { 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14 };

        MaxIndex = 1822;

        // Dictionary ids for the tag captions, wrapped as #{id} in Init; entry i pairs with
        // JieNum[i].
        Jie = new string[]
        {
            "1667067",
            "1667068",
            "1667069",
            "1667070",
            "1667071",
            "1667072",
            "1667073",
            "1667074",
            "1667075",
            "1667076",
            "1667077"
        };

        TotalCount = 3;
        IsShowAll = true;
        // -1 means no level has been chosen, so NoShowRecommendEquip falls back to the full list.
        nEquipJie = -1;
    }

    void InitInspector()
    {
        InitVariables();

        // The list indexes below are a fixed contract with the prefab's AttributeList; reordering
        // its entries breaks these assignments.
        AttributeList attributeList = rootTransform.GetComponent<AttributeList>();

        List<GameObject> objectList = attributeList.m_lstGameObj;
        m_CopySceneShopGrid = objectList[0].GetComponent<UIGrid>();
        m_CopySceneShopScrollView = objectList[1].GetComponent<UIScrollView>();
        m_CopySceneShopObj = objectList[2];
        m_SelectJie = objectList[3];
        m_SelectTag = objectList[4];
        m_SelectTrue = objectList[5];
        m_EquipJieList = objectList[6].GetComponent<UIScrollView>();
        m_EquipJieGrid = objectList[7].GetComponent<UIGrid>();

        List<UILabel> labelList = attributeList.m_lstLabel;
        m_SelectJieLabel = labelList[0];
        m_MoneyNum = labelList[1];

        List<UIButton> btnList = attributeList.m_lstUIButton;
        // Four handlers are added here, and Dispose removes the handlers of exactly the first four
        // buttons, so both counts must change together.
        btnList[0].onClick.Add(new EventDelegate(OnClickSelectJie));
        btnList[1].onClick.Add(new EventDelegate(SelectShopInfoBtn));
        btnList[2].onClick.Add(new EventDelegate(CloseBtn));
        btnList[3].onClick.Add(new EventDelegate(OnCloseSelect));
    }

    public override void Dispose()
    {
        // Unregisters the event handlers first, so no CEventManager callback reaches this
        // component after its references are set to null below.
        OnDisable();

        AttributeList attributeList = rootObj.GetComponent<AttributeList>();
        for (int i = 0; i < 4; ++i)
        {
            ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(attributeList.m_lstUIButton[i]);
        }

        // Callbacks that still arrive after this return early, because they test
        // m_CopySceneShopGrid for null.
        m_CopySceneShopGrid = null;
        m_CopySceneShopScrollView = null;

        m_CopySceneShopObj = null;
        m_SelectJie = null;
        m_SelectTag = null;
        m_SelectTrue = null;
        m_EquipJieList = null;
        m_EquipJieGrid = null;
        m_SelectJieLabel = null;
        m_MoneyNum = null;
    }

    public override void Awake()
    {
        InitInspector();

        // Shows the count of a fixed backpack item on the money label; OnEnable, Start and each
        // list rebuild repeat the same read so the label stays current.
        int ItemNum = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(105500000);
        m_MoneyNum.text = ItemNum.ToString();
        // The stored recommend flag picks the opening view: the recommended rows with the tick
        // shown, or the full list.
        if (GameManager.gameManager.PlayerDataPool.IsSLbossRecomm)
        {
            m_SelectTrue.SetActive(true);
            ShowRecommendEquip();
            IsShowAll = false;
        }
        else
        {
            InitShopInfo();
        }

        OnEnable();
        Start();
    }

	void start()
	{
		int ItemNum = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(105500000);
		m_MoneyNum.text = ItemNum.ToString();
	}

    void OnEnable()
    {
        // UpdateShopMenu refreshes rows in place, SelectEquipJie arrives from a level tag with its
        // encoded value and caption, and ShopItem asks the list to scroll to an item's level.
        CEventManager.Instance.RegisterEvent(EEventType.UpdateShopMenu, UpdateShopInfo);
        CEventManager.Instance.RegisterEvent<int, string>(EEventType.SelectEquipJie, SelectEquipJie);
        CEventManager.Instance.RegisterEvent<int>(EEventType.ShopItem, SelectItem);

        int ItemNum = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(105500000);
        m_MoneyNum.text = ItemNum.ToString();
    }

    void OnDisable()
    {
        CEventManager.Instance.UnRegisterEvent(EEventType.UpdateShopMenu, UpdateShopInfo);
        CEventManager.Instance.UnRegisterEvent<int, string>(EEventType.SelectEquipJie, SelectEquipJie);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.ShopItem, SelectItem);
    }

    void Start()
    {
        Init();

        int ItemNum = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(105500000);
        m_MoneyNum.text = ItemNum.ToString();
    }

    /// <summary>
    /// Scrolls the item list so the first row whose JieLvl equals ItemId % 100 is at the top; for
    /// example, ItemId 305 targets level 5.
    /// </summary>
    public void SelectItem(int ItemId)
    {
        if (m_CopySceneShopGrid == null)
        {
            return;
        }

        int SelectIndex = ItemId % 100;

        GameObject ShopItem = null;
        shopInfo SI = null;

        // m_Index counts the shopInfo rows before the match. With no match it ends as the count of
        // all such rows, and children without shopInfo are not counted.
        int m_Index = 0;

        for (int i = 0; i < m_CopySceneShopGrid.transform.childCount; ++i)
        {
            ShopItem = m_CopySceneShopGrid.transform.GetChild(i).gameObject;

            SI = ComponetFactory.Inst.GetComponent<shopInfo>(ShopItem);
            if (SI != null)
            {
                if (SI.ShopInfo.JieLvl == SelectIndex)
                {
                    break;
                }
                else
                {
                    ++m_Index;
                }
            }
        }


        // Each preceding row moves the view by 94 units, so a match at m_Index 3 gives a clip
        // offset of -282 and a position of 282; offset and position are set with opposite signs,
        // the same pairing used in Init and InitShopInfo.
        m_CopySceneShopScrollView.GetComponent<UIPanel>().clipOffset = new Vector2(0, -m_Index * 94);
        m_CopySceneShopScrollView.gameObject.transform.localPosition = new Vector3(0, m_Index * 94);
    }

    public void CloseBtn()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1);
		CEventManager.Instance.FireEvent<bool>(EEventType.SwithEquipOrFusion, true);
        UIManager.CloseUI(UIInfo.FusionBaseUI);
    }

    private int nEquipJie = -1;
    /// <summary>
    /// Decodes a tag value after % 100. A result of 0 (tag 200) rebuilds the full list with the
    /// first caption. Any other result is one more than the level, so 205 gives nEquipJie 4, and
    /// 201 gives 0, which InitShopInfoSelectJie treats as every level. Either way the recommend
    /// tick is cleared and IsShowAll is set.
    /// </summary>
    public void SelectEquipJie(int nJie, string nTagName)
    {
        if (m_CopySceneShopGrid == null)
        {
            return;
        }
		
        nJie %= 100;
        nEquipJie = nJie;
        IsShowAll = true;
        m_SelectTrue.SetActive(false);
        if (nJie == 0)
        {
            nEquipJie = 0;
            m_SelectJieLabel.text = "[1c2832]" + StrDictionary.GetClientDictionaryString("#{1671029}");
            InitShopInfo();
        }
        else
        {
            nEquipJie--;
            m_SelectJieLabel.text = nTagName;
            InitShopInfoSelectJie();
        }

        // Closes the dropdown after any choice.
        m_SelectJie.SetActive(false);
    }

    public void OnClickSelectJie()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1);

        if (m_SelectJie.activeSelf)
        {
            m_SelectJie.SetActive(false);
        }
        else
        {
            m_SelectJie.SetActive(true);
        }
    }

    public void OnCloseSelect()
    {
        m_SelectJie.SetActive(false);
    }

    /// <summary>
    /// Rebuilds the grid with rows whose award item exists, whose JieLvl equals nEquipJie (or any
    /// level when nEquipJie is 0 or less), and whose MenPaiRequire is in the player's MenPai group
    /// of ten; for example, 23 and 21 both give 2.
    /// </summary>
    public void InitShopInfoSelectJie()
    {
        NGUITools.DestroyChildren(m_CopySceneShopGrid.transform);
        Dictionary<int, Tab_CopySceneShop> data = DataInstance<Tab_CopySceneShop>.Instance.GetData();
        if (data == null || data.Count <= 0)
            return;

        Dictionary<int, Tab_CopySceneShop>.Enumerator begin = data.GetEnumerator();

        Tab_CopySceneShop item = null;
        Tab_CommonItem data_Item = null;

        GameObject obj = null;

        while (begin.MoveNext())
        {
            item = begin.Current.Value;
            data_Item = DataInstance<Tab_CommonItem>.Instance.GetDataById(item.AwardItemId);
            if (data_Item != null)
            {
                if ((item.JieLvl == nEquipJie) || nEquipJie <= 0)
                {
                    if ((GameManager.gameManager.PlayerDataPool.AttrData.MenPai / 10) == (data_Item.MenPaiRequire / 10))
                    {
                        obj = NGUITools.AddChild(m_CopySceneShopGrid.gameObject, m_CopySceneShopObj);
                        this.CheckAndAddComp<shopInfo>(obj).InitItem(item);
                    }
                }
            }
        }

        // Lays out the new rows and returns the view to its start; unlike InitShopInfo, no jump
        // offset is applied.
        m_CopySceneShopGrid.Reposition();
        m_CopySceneShopScrollView.ResetPosition();
    }

    /// <summary>
    /// Restores the non-recommended view: a chosen level above 0 shows that level, while -1 or 0
    /// shows the full list with its jump to the first notable row.
    /// </summary>
    public void NoShowRecommendEquip()
    {
        if (nEquipJie > 0)
        {
            InitShopInfoSelectJie();
        }
        else
        {
            InitShopInfo();
        }
    }

    /// <summary>
    /// Toggles between the recommended view and the other view, and stores the choice in
    /// PlayerDataPool.IsSLbossRecomm, which Awake reads to reopen in the same mode.
    /// </summary>
    public void SelectShopInfoBtn()
    {
        if (IsShowAll)
        {
            m_SelectTrue.SetActive(true);
            ShowRecommendEquip();
            GameManager.gameManager.PlayerDataPool.IsSLbossRecomm = true;
            IsShowAll = false;
        }
        else
        {
            m_SelectTrue.SetActive(false);
            NoShowRecommendEquip();
            GameManager.gameManager.PlayerDataPool.IsSLbossRecomm = false;
            IsShowAll = true;
        }
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1);
    }

    /// <summary>
    /// Rebuilds the level dropdown from scratch: one tag per level from JieNum's last entry down to
    /// its first, then the tag valued 201, then the tag valued 200 last.
    /// </summary>
    void Init()
    {
        NGUITools.DestroyChildren(m_EquipJieGrid.transform);
        m_EquipJieGrid.Reposition();
        m_EquipJieList.ResetPosition();

        GameObject obj;
        // Counting i downward adds the highest level first. The value 202 + JieNum[i] - 1 stays
        // one above the level after % 100, which SelectEquipJie subtracts back.
        for (int i = MaxJie - 1; i >= 0; --i)
        {
            obj = NGUITools.AddChild(m_EquipJieGrid.gameObject, m_SelectTag);
            this.CheckAndAddComp<CopysceneShopTag>(obj).Init(StrDictionary.GetClientDictionaryString("#{" + Jie[i] + "}"), (202 + JieNum[i] - 1));
        }
        
        obj = NGUITools.AddChild(m_EquipJieGrid.gameObject, m_SelectTag);
        this.CheckAndAddComp<CopysceneShopTag>(obj).Init("[1c2832]" + StrDictionary.GetClientDictionaryString("#{1671029}"), 201);//全部装备

        obj = NGUITools.AddChild(m_EquipJieGrid.gameObject, m_SelectTag);
        this.CheckAndAddComp<CopysceneShopTag>(obj).Init("[1c2832]" + StrDictionary.GetClientDictionaryString("#{1671030}"), 200);//当前界别推荐

        // Starts the dropdown scrolled by (MaxJie - 2) * 45, which is 405 with the field MaxJie at
        // 11.
        m_EquipJieList.GetComponent<UIPanel>().clipOffset = new Vector2(0, -(MaxJie - 2) * 45);
        m_EquipJieList.gameObject.transform.localPosition = new Vector3(0, (MaxJie - 2) * 45);
    }

    /// <summary>
    /// Rebuilds the full list for the player's MenPai group and scrolls to the first notable row:
    /// one recommended at the highest level GetRecommendMaxJie finds, or one whose Score beats the
    /// item equipped in its slot.
    /// </summary>
    public void InitShopInfo()
    {
        int ItemNum = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(105500000);
        m_MoneyNum.text = ItemNum.ToString();

        NGUITools.DestroyChildren(m_CopySceneShopGrid.transform);

        Dictionary<int, Tab_CopySceneShop> Data = DataInstance<Tab_CopySceneShop>.Instance.GetData();
        if (Data == null || Data.Count <= 0)
            return;


        // This local hides the field MaxJie; it holds the highest recommended level and stays -1
        // when no row qualifies.
        int MaxJie = -1;
        int Index = 0;
        bool b_First = true;

        Dictionary<int, Tab_CopySceneShop>.Enumerator begin1 = Data.GetEnumerator();

        GetRecommendMaxJie(ref MaxJie);

        // Lays out the emptied grid before the rows are added; the same two calls run again after
        // the loop.
        m_CopySceneShopGrid.Reposition();
        m_CopySceneShopScrollView.ResetPosition();

        Tab_CopySceneShop item1 = null;
        Tab_CommonItem data_Item = null;

        GameObject obj;

        while (begin1.MoveNext())
        {
            item1 = begin1.Current.Value;

            data_Item = DataInstance<Tab_CommonItem>.Instance.GetDataById(item1.AwardItemId);

            if (data_Item != null)
            {
                if ((GameManager.gameManager.PlayerDataPool.AttrData.MenPai / 10) == (data_Item.MenPaiRequire / 10))
                {
                    // b_First only ever goes from true to false. A row above the recommended level
                    // ends the count without being counted, as does the first recommended or
                    // upgrade row; until then each listed row adds one to Index. With MaxJie at
                    // -1, any row of level 0 or more stops the count at 0.
                    if (item1.JieLvl > MaxJie)
                    {
                        b_First = false;
                    }

                    if ((IsRecommendEquip(MaxJie, item1) && b_First) || (IsEquipTiSheng(item1) && b_First))
                    {
                        b_First = false;
                    }
                    else
                    {
                        if (b_First)
                        {
                            ++Index;
                        }
                    }

                    // Every matching row is added whatever b_First is; the flag only decides the
                    // scroll target.
                    obj = NGUITools.AddChild(m_CopySceneShopGrid.gameObject, m_CopySceneShopObj);
                    this.CheckAndAddComp<shopInfo>(obj).InitItem(item1);
                }
            }
        }

        m_CopySceneShopGrid.Reposition();
        m_CopySceneShopScrollView.ResetPosition();

        // Index 5 scrolls by 470 units; Index 20 would give 1880, so the offset is capped at
        // MaxIndex, 1822.
        if (Index * 94 >= MaxIndex)
        {
            m_CopySceneShopScrollView.GetComponent<UIPanel>().clipOffset = new Vector2(0, -MaxIndex);
            m_CopySceneShopScrollView.gameObject.transform.localPosition = new Vector3(0, MaxIndex);
        }
        else
        {
            m_CopySceneShopScrollView.GetComponent<UIPanel>().clipOffset = new Vector2(0, -Index * 94);
            m_CopySceneShopScrollView.gameObject.transform.localPosition = new Vector3(0, Index * 94);
        }
    }

    /// <summary>
    /// True when the row's Score exceeds the combat value of the item equipped in the slot named by
    /// the award item's Tab_EquipAttr Component. An empty slot counts as 0, so any positive Score
    /// qualifies, and rows without CommonItem or EquipAttr data never do.
    /// </summary>
    public bool IsEquipTiSheng(Tab_CopySceneShop vShop)
    {
        Tab_CommonItem ecmData = DataInstance<Tab_CommonItem>.Instance.GetDataById(vShop.AwardItemId);
        if (ecmData == null) return false;

        Tab_EquipAttr ecData = DataInstance<Tab_EquipAttr>.Instance.GetDataById(vShop.AwardItemId);
        if (ecData == null) return false;

        int Component = ecData.Component;

        Games.Item.CItem equip = GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipedItemByComponent(Component);

        long equipValue = 0;
        long equipNewValue = vShop.Score;
        if (equip != null)
        {
            equipValue = equip.GetCombatValue();
        }

        if (equipValue < equipNewValue)
            return true;

        return false;
    }

    /// <summary>
    /// Refreshes the money label and lets each existing row update itself through OnEChangeSuccess,
    /// without rebuilding the grid.
    /// </summary>
    public void UpdateShopInfo()
    {
        if (m_CopySceneShopGrid == null)
        {
            return;
        }

        int ItemNum = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(105500000);
        m_MoneyNum.text = ItemNum.ToString();

        for (int i = 0; i < m_CopySceneShopGrid.GetChildList().Count; ++i)
        {
          shopInfo sI = ComponetFactory.Inst.GetComponent<shopInfo>(m_CopySceneShopGrid.GetChildList()[i].gameObject);
            if (sI != null)
            {
                sI.OnEChangeSuccess();
            }
        }
    }

    /// <summary>
    /// Raises MaxJie to the highest JieLvl among rows the player can use now: MenPaiRequire above
    /// 0, ChangeJobId at least that requirement and in the same group of ten, and Level at least
    /// LevelLimit. The caller's value is left as is when nothing qualifies. The scan stops at the
    /// first row whose award item has no CommonItem data, keeping the maximum found up to then.
    /// </summary>
    public void GetRecommendMaxJie(ref int MaxJie)
    {
        Dictionary<int, Tab_CopySceneShop> Data = DataInstance<Tab_CopySceneShop>.Instance.GetData();
        if (Data == null || Data.Count <= 0)
            return;

        Dictionary<int, Tab_CopySceneShop>.Enumerator begin = Data.GetEnumerator();
        Tab_CopySceneShop item = null;
        Tab_CommonItem data_Item = null;

        while (begin.MoveNext())
        {
            item = begin.Current.Value;

            data_Item = DataInstance<Tab_CommonItem>.Instance.GetDataById(item.AwardItemId);
            if (data_Item == null)
            {
                return;
            }

            int nSelfLevel = GameManager.gameManager.PlayerDataPool.AttrData.Level;
            int nSelfMenPai = GameManager.gameManager.PlayerDataPool.ChangeJobId;
            // These tests use ChangeJobId, while the list builders compare AttrData.MenPai.
            if ((data_Item.MenPaiRequire > 0) && nSelfMenPai >= data_Item.MenPaiRequire
                && (nSelfMenPai / 10) == (data_Item.MenPaiRequire / 10)
                && nSelfLevel >= item.LevelLimit)
            {
                if (item.JieLvl > MaxJie)
                {
                    MaxJie = item.JieLvl;
                }
            }
        }
    }

    /// <summary>
    /// Applies the same usability tests as GetRecommendMaxJie and also requires the row's JieLvl to
    /// equal MaxJie, so passing the found maximum admits only usable rows at the top level.
    /// </summary>
    public bool IsRecommendEquip(int MaxJie, Tab_CopySceneShop vData)
    {
        Tab_CommonItem data_Item = DataInstance<Tab_CommonItem>.Instance.GetDataById(vData.AwardItemId);
        if (data_Item == null)
        {
            return false;
        }

        int nSelfLevel = GameManager.gameManager.PlayerDataPool.AttrData.Level;
        int nSelfMenPai = GameManager.gameManager.PlayerDataPool.ChangeJobId;
        if ((data_Item.MenPaiRequire > 0) && nSelfMenPai >= data_Item.MenPaiRequire
            && (nSelfMenPai / 10) == (data_Item.MenPaiRequire / 10))
        {
        }
        else
        {
            return false;
        }

        if (nSelfLevel < vData.LevelLimit)
        {
            return false;
        }

        if (vData.JieLvl != MaxJie)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Fills the grid with only the recommended rows; when no row qualifies, MaxJie stays -1 and
    /// the grid is left empty but still laid out.
    /// </summary>
    public void ShowRecommendEquip()
    {
        int ItemNum = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(105500000);
        m_MoneyNum.text = ItemNum.ToString();

        NGUITools.DestroyChildren(m_CopySceneShopGrid.transform);
        int MaxJie = -1;

        GetRecommendMaxJie(ref MaxJie);
        Dictionary<int, Tab_CopySceneShop> Data = DataInstance<Tab_CopySceneShop>.Instance.GetData();
        if (Data == null || Data.Count <= 0)
            return;

        Dictionary<int, Tab_CopySceneShop>.Enumerator begin = Data.GetEnumerator();

        if (MaxJie != -1)
        {
            begin = Data.GetEnumerator();
            while (begin.MoveNext())
            {
                Tab_CopySceneShop item = begin.Current.Value;
                if (IsRecommendEquip(MaxJie, item))
                {
                    GameObject obj = NGUITools.AddChild(m_CopySceneShopGrid.gameObject, m_CopySceneShopObj);
                    this.CheckAndAddComp<shopInfo>(obj).InitItem(item);
                }
            }
        }
        m_CopySceneShopGrid.Reposition();
        m_CopySceneShopScrollView.ResetPosition();
    }
}
