/*
 * Shows one list of soul stone rows, drawn from the Tab_PetSoulStone table and filtered by the
 * type passed to ShowPanel. Each row shows its item, the owned count, a level bar, attribute
 * bonuses, lock text and a level-up button. ShowPanel stores the type and target id, builds the
 * rows through InitList, then scrolls to the row whose name equals the id. Rows are named by table
 * key, and OnUserBtnClick and InitBtn find a row's stone only through that name. InitList runs
 * again on the soul stone skill and illusion panel update events, reusing the existing rows.
 */
using UnityEngine;
using System;
using Shark;
using Games.LogicObj;
using Games.Item;
using ixlavo.hotfix;
using CG_AddPetSoulStone_Ask = Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_AddPetSoulStone_Ask;


public class PetSoulStoneUILogic : ComponentBase
{
    /// <summary>
    /// Template row that InitList clones when the grid has fewer children than there are matching
    /// table rows.
    /// </summary>
    GameObject PetSoulStoneUnit;
    UIGrid PetSoulStoneList;
    UIScrollView ScrollView;
    /// <summary>
    /// Cloned at most once under each row's EffectRoot node, which marks the tip of the level bar.
    /// </summary>
    GameObject EffectPrefab;

    AttributeList m_attrlist;

    /// <summary>
    /// Non-negative target id from ShowPanel. OnEnable folds it into the cached UI value.
    /// </summary>
    int Id;

    /// <summary>
    /// Stays -1 until ShowPanel runs, so the OnEnable call made from Awake caches nothing.
    /// </summary>
    private int TypeId = -1;

    /// <summary>
    /// Read from the player data pool on every access, so each refresh sees current levels and
    /// unlock state.
    /// </summary>
    private PetSoulStoneData PetSoulStoneData
    {
        get { return GameManager.gameManager.PlayerDataPool.PetSoulStoneData; }
    }

    /// <summary>
    /// Calls OnEnable directly, so binding and event registration happen once, when the component
    /// wakes.
    /// </summary>
    public override void Awake()
    {
        PetSoulStoneUnit = null;
        PetSoulStoneList = null;
        ScrollView = null;
        EffectPrefab = null;
        OnEnable();
    }

    /// <summary>
    /// Must run while PetSoulStoneList and m_attrlist are still set, because it walks the grid
    /// children before nulling the fields.
    /// </summary>
    public override void Dispose()
    {
        // 按钮
        Utils.RemoveButtonOnClickEnvent(m_attrlist.m_lstUIButton[0]);
        // Clears the Item button on every row, including rows that InitList has hidden.
        for (int i = 0; i < PetSoulStoneList.transform.childCount; i++)
        {
            Transform tb = PetSoulStoneList.transform.GetChild(i);
            Utils.RemoveButtonOnClickEnvent(tb.Find("Item").GetComponent<UIButton>());
        }
        Utils.RemoveButtonOnClickEnvent(m_attrlist.m_lstUIButton[0]);
        // Unregisters the InitList handlers before the fields they touch are nulled.
        OnDisable();
        PetSoulStoneUnit = null;
        PetSoulStoneList = null;
        ScrollView = null;
        EffectPrefab = null;
        m_attrlist = null;
    }

    void OnEnable()
    {
        this.InitBind();
        CEventManager.Instance.RegisterEvent(EEventType.OnSoulStoneSkillUpdate, new MyEventHandler(InitList));
        CEventManager.Instance.RegisterEvent(EEventType.OnIllusionPanelUpdate, new MyEventHandler(InitList));
        // Example: Id 23 caches 10000 + 230 + 1 = 10231. PetTabCtrlLogic.SwitchTab keeps only the
        // last digit, 1, which selects the train tab.
        if (TypeId == 1)
        {
            UIManager.AddCacheUIInfo(10000 + Id * 10 + 1);
        }
        else if (TypeId == 2)
        {
            UIManager.AddCacheUIInfo(10000 + Id * 10 + 1);
        }
    }

    void OnDisable()
    {
        CEventManager.Instance.UnRegisterEvent(EEventType.OnSoulStoneSkillUpdate, new MyEventHandler(InitList));
        CEventManager.Instance.UnRegisterEvent(EEventType.OnIllusionPanelUpdate, new MyEventHandler(InitList));
    }

    /// <summary>
    /// AttributeList slots are fixed: 0 is the row template, 1 the grid, 2 the scroll view, 3 the
    /// effect prefab, 4 a quality effect, and 5 a separate item control whose click goes to its own
    /// BtnOnClick.
    /// </summary>
    void InitBind()
    {
        m_attrlist = rootTransform.GetComponent<AttributeList>();
        PetSoulStoneUnit = m_attrlist.m_lstGameObj[0];
        PetSoulStoneList = m_attrlist.m_lstGameObj[1].GetComponent<UIGrid>();
        ScrollView = m_attrlist.m_lstGameObj[2].GetComponent<UIScrollView>();
        UIItemCtrl itemCtrl = CheckAndAddComp<UIItemCtrl>(m_attrlist.m_lstGameObj[5]);
        itemCtrl.rootTransform.GetComponent<UIButton>().onClick.Add(new EventDelegate(itemCtrl.BtnOnClick));
        itemCtrl.SetQualityEffect(m_attrlist.m_lstGameObj[4]);
        EffectPrefab = m_attrlist.m_lstGameObj[3];
        m_attrlist.m_lstUIButton[0].onClick.Add(new EventDelegate(ClosePanel));
    }

    /// <param name="nTypeId">类型id</param>
    /// <param name="nId">滚动到匹配id</param>
    public void ShowPanel(int nTypeId, int nId = -1)
    {
        TypeId = nTypeId;
        // A default or negative id is stored as 0. The scroll search below still compares against
        // the raw nId.
        Id = (nId > 0 ? nId : 0);
        UIAnimationUtil.AddPopUIAnimation(OpenType.CenterClose, rootObj);
        // Rows must exist before Reposition lays them out, and ResetPosition must come before the
        // offset so the offset counts from the top.
        InitList();
        PetSoulStoneList.Reposition();
        ScrollView.ResetPosition();
        for (int i = 0; i < PetSoulStoneList.transform.childCount; i++)
        {
            int id = -1;
            if (int.TryParse(PetSoulStoneList.transform.GetChild(i).name, out id))
            {
                if (id == nId)
                {
                    // The offset grows by 94 per row index, so the third row (i = 2) gives 188.
                    // RestrictWithinBounds then pulls the view back if that passes the end of the
                    // list.
                    UIManager.SetScrollViewOffset(ScrollView, i * 94);
                    ScrollView.RestrictWithinBounds(true);
                    break;
                }
            }
        }
        // Particle clipping runs after the scroll settles, so effects outside the view area are
        // clipped at their final position.
        UIParticleClip[] arrayClip = ScrollView.transform.GetComponentsInChildren<UIParticleClip>();
        foreach (var v in arrayClip)
        {
            v.Clip();
        }
    }

    public void ClosePanel()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        // The close animation calls ClosePetStonePanel when it finishes, and that only deactivates
        // the root.
        UIAnimationUtil.CommonCloseUI(rootObj, ClosePetStonePanel);
        if (TypeId == 1)
        {
            // A cached value of 1 reduces to the train tab in PetTabCtrlLogic.SwitchTab.
            UIManager.AddCacheUIInfo(1);
        }
        else if (TypeId == 2)
        {
            UIManager.AddCacheUIInfo(1);
        }
    }

    void ClosePetStonePanel()
    {
        rootObj.SetActive(false);
    }

    /// <summary>
    /// The clicked object is a row's UseBtn, so its parent is the row, named by its table key.
    /// Nothing is sent if the name is not numeric or the stone cannot level up.
    /// </summary>
    public void OnUserBtnClick(GameObject go)
    {
        int id = -1;
        if (!int.TryParse(go.transform.parent.gameObject.name, out id))
        {
            return;
        }
        if (!this.PetSoulStoneData.CanLevelUp(id))
        {
            return;
        }

        CG_AddPetSoulStone_Ask ask = new CG_AddPetSoulStone_Ask();
        ask.Id = id;
        NetworkSystem.Instance.SendMessage(ask);
    }

    /// <summary>
    /// Rebuilds the rows for TypeId in table order and reuses existing children by index. Children
    /// beyond the count for the current type are hidden here.
    /// </summary>
    void InitList()
    {
        // Counts the matching rows so far, and is also the grid child index reused for the next
        // match.
        int nIndex = 0;
        foreach (var v in DataInstance<Tab_PetSoulStone>.Instance.GetData())
        {
            if (v.Value.Type == TypeId)
            {
                GameObject uiItem = null;
                if (nIndex < PetSoulStoneList.transform.childCount)
                {
                    uiItem = PetSoulStoneList.GetChild(nIndex).gameObject;
                    uiItem.SetActive(true);
                }
                if (uiItem == null)
                {
                    uiItem = GameObject.Instantiate(PetSoulStoneUnit) as GameObject;
                    uiItem.transform.parent = PetSoulStoneList.transform;
                    uiItem.transform.localPosition = Vector3.zero;
                    uiItem.transform.localRotation = Quaternion.identity;
                    uiItem.transform.localScale = Vector3.one;
                }
                // The key written here is what OnUserBtnClick and InitBtn parse back to identify
                // the stone.
                uiItem.name = v.Key.ToString();
                UIEventListener.Get(uiItem.transform.Find("UseBtn").gameObject).onClick = OnUserBtnClick;
                nIndex++;
                int nLevel = this.PetSoulStoneData.GetPetSoulStoneLevel(v.Key);
                Transform node = null;
                bool isLock = !this.PetSoulStoneData.IsUnLock(v.Key);
                node = uiItem.transform.Find("Item");
                if (node != null)
                {
                    UIItemCtrl itemCtrl = this.CheckAndAddComp<UIItemCtrl>(node.gameObject);
                    if (itemCtrl != null)
                    {
                        CItem item = itemCtrl.Item;
                        if (item == null)
                        {
                            item = new CItem();
                        }

                        // The row's CItem is reused when present, so CleanUp clears the previous
                        // stone before the new item id is set.
                        item.CleanUp();

                        item.ItemId = v.Value.ItemID;
                        item.ItemCount = 0;
                        itemCtrl.ChangeItem(item);

                        int numItem = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(v.Value.ItemID);
                        // The label reads as owned count over 1. For example, 3 owned gives "3/1",
                        // while 0 owned gives "0" in quality color 5 followed by "/1".
                        string labelText = (numItem > 0 ? numItem.ToString() : ChatTool.SetTextColor(ColorManager.ItemQualityColor[5], numItem.ToString())) + "/1";
                        itemCtrl.SetCountLabel(labelText);
                        itemCtrl.SetShowGetWay(true);
                    }
                }
                UIEventListener.Get(uiItem.transform.Find("UseBtn").gameObject).onClick = OnUserBtnClick;
                //经验条
                node = uiItem.transform.Find("ExpBg");
                if (node != null)
                {
                    // Current level over max level. Level 3 of 10 fills the bar to 0.3.
                    float percent = (float)nLevel / (float)v.Value.Level;
                    UIProgressBar bar = node.GetComponent<UIProgressBar>();
                    if (bar != null)
                    {
                        bar.Set(percent);
                    }
                    Transform labelNode = node.Find("Level");
                    if (labelNode != null)
                    {
                        UILabel label = labelNode.GetComponent<UILabel>();
                        if (label != null)
                        {
                            UIManager.SetLabel(label, nLevel + "/" + v.Value.Level);
                        }
                    }
                    Transform timeNode = node.Find("Exp");
                    if (timeNode != null)
                    {
                        UISprite sprite = timeNode.GetComponent<UISprite>();
                        if (sprite != null)
                        {
                            labelNode = timeNode.Find("EffectRoot");
                            if (labelNode != null)
                            {
                                // The effect shows only while the stone is partly levelled, hidden
                                // at 0 and at max.
                                labelNode.gameObject.SetActive((nLevel > 0 && nLevel < v.Value.Level));
                                // The effect rides the bar tip. With minWidth 20, width 220 and
                                // percent 0.3, it sits at 20 + 200 * 0.3 = 80.
                                labelNode.localPosition = new Vector3(sprite.minWidth + (sprite.width - sprite.minWidth) * percent, 0.0f, 0.0f);
                                if (labelNode.childCount <= 0)
                                {
                                    GameObject.Instantiate(EffectPrefab, labelNode);
                                }
                            }
                        }
                    }
                }
                //====经验条

                //========属性==========
                int nAttrCount = 0;
                // Attribute slot i maps to a child node named by its index. Negative ids are
                // skipped and not counted.
                for (int i = 0; i < v.Value.AttrIDList.Count; i++)
                {
                    if (v.Value.AttrIDList[i] >= 0)
                    {
                        node = uiItem.transform.Find(i.ToString());
                        if (node != null)
                        {
                            if (isLock)
                            {
                                node.gameObject.SetActive(false);
                            }
                            else
                            {
                                node.gameObject.SetActive(true);
                                string text = ChatTool.SetTextColor(ColorManager.UITextColor[0], StrDictionary.GetClientDictionaryString("#{" + v.Value.AttrIDList[i] + "}"));
                                // The bonus scales with level. An attribute value of 15 at level 3
                                // is formatted from 45 by GetAttrValueTxt.
                                text += ChatTool.SetTextColor(ColorManager.UITextColor[1], "+" + UIManager.GetAttrValueTxt(v.Value.AttrList[i] * nLevel, (EPropertyType)v.Value.AttrIDList[i]));

                                UIManager.SetLabel(node.GetComponent<UILabel>(), text);
                            }
                        }
                        nAttrCount++;
                    }
                }

                // Hides nodes from the count of valid ids onward. For ids [5, 7, -1, -1] the count
                // is 2, so nodes 2 and 3 are hidden.
                for (int i = nAttrCount; i < v.Value.AttrIDList.Count; i++)
                {
                    node = uiItem.transform.Find(i.ToString());
                    if (node != null)
                    {
                        node.gameObject.SetActive(false);
                    }
                }
                //====属性
                node = uiItem.transform.Find("MaxLevel");
                if (node != null)
                {
                    // Shown once the level reaches or exceeds the table maximum.
                    node.gameObject.SetActive((this.PetSoulStoneData.GetPetSoulStoneLevel(v.Key) >= v.Value.Level));
                }
                node = uiItem.transform.Find("Unlock");
                if (node != null)
                {
                    node.gameObject.SetActive(isLock);
                    if (isLock)
                    {
                        // The unlock text depends on the stone type. Type 1 names a pet step and
                        // type 2 names a star soul unit, both looked up through UnlockLimit.
                        if (v.Value.Type == 1)
                        {
                            Tab_PetBase tagPetInfo = DataInstance<Tab_PetBase>.Instance.GetDataById(v.Value.UnlockLimit);
                            if (tagPetInfo != null)
                            {
                                UIManager.SetLabel(node.GetComponent<UILabel>(), StrDictionary.GetClientDictionaryString("#{2551}", tagPetInfo.Step));
                            }
                        }
                        else if (v.Value.Type == 2)
                        {
                            Tab_StarSoulUnitBase tagStarInfo = DataInstance<Tab_StarSoulUnitBase>.Instance.GetDataById(v.Value.UnlockLimit);
                            if (tagStarInfo != null)
                            {
                                UIManager.SetLabel(node.GetComponent<UILabel>(), StrDictionary.GetClientDictionaryString("#{11809}", tagStarInfo.Name));
                            }
                        }
                    }
                }
            }
        }
        // Rows left over from a longer previous list are hidden, not destroyed, so they can be
        // reused later.
        for (int i = nIndex; i < PetSoulStoneList.transform.childCount; i++)
        {
            PetSoulStoneList.transform.GetChild(i).gameObject.SetActive(false);
        }
        // Runs after every row has been renamed, because InitBtn identifies rows only by name.
        InitBtn();
    }

    /// <summary>
    /// Walks every grid child, hidden leftovers included, which still carry their old key names.
    /// </summary>
    void InitBtn()
    {
        for (int i = 0; i < PetSoulStoneList.transform.childCount; i++)
        {
            Transform tb = PetSoulStoneList.GetChild(i);
            int id = -1;
            if (int.TryParse(tb.name, out id))
            {
                Tab_PetSoulStone tabSoulStone = DataInstance<Tab_PetSoulStone>.Instance.GetDataById(id);
                if (tabSoulStone != null)
                {
                    Transform node = tb.Find("UseBtn");
                    if (node != null)
                    {
                        bool isCanLevelUp = this.PetSoulStoneData.CanLevelUp(id);
                        // The button stays visible until the stone reaches max level. It is
                        // clickable, with its red point shown, only while CanLevelUp holds.
                        node.gameObject.SetActive((this.PetSoulStoneData.GetPetSoulStoneLevel(id) < tabSoulStone.Level));
                        UIButton button = node.GetComponent<UIButton>();
                        if (button != null)
                        {
                            button.isEnabled = isCanLevelUp;
                        }
                        Transform tr = node.Find("RedPoint");
                        if (tr != null)
                        {
                            tr.gameObject.SetActive(isCanLevelUp);
                        }
                    }
                }
            }
        }
    }
}
