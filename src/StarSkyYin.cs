/*
 * Drives a star-sky passive-skill screen with three parts: a list of skill entries filled from the
 * Tab_StarSkyPassiveSkill table, a grid of skill-bag slots, and a right-hand panel that details
 * one selected skill. Awake binds the widgets, paints everything once, and then listens for three
 * events that each repaint part of the screen. Dispose removes those same handlers and unhooks the
 * buttons. SelectID is the shared state: InitRightPanel, OnSkillClick and SkillLevelUp write it,
 * and UpdateRightPanel and GetDescString read it. UpdateSkill must run first, because it renames
 * each list child to its table key and the others parse those names back.
 */
using System.Collections.Generic;
using UnityEngine;
using Shark;
using Games.Item;

/// <summary>
/// 星空录界面
/// </summary>
public class StarSkyYin : ComponentBase
{
    GameObject m_SkillList;
    UIItemCtrl m_CostItem;
    UIScrollView m_SkillBagView;
    UIGrid m_SkillBagGrid;
    GameObject m_SkillSelect;
    GameObject m_Lock;
    GameObject m_Skill;

    UILabel m_UnLockLevel;
    UILabel m_UnLockCostItem;
    UILabel m_UnLockCost;
    UILabel m_NowDec;
    UILabel m_NextDec;
    UILabel m_Tips;

    /// <summary>
    /// Table key of the skill shown on the right panel. UpdateRightPanel and GetDescString quietly
    /// do nothing when no row has this key.
    /// </summary>
    int SelectID = 0;
    GameObject m_Btn;

    /// <summary>
    /// The data is read through the game manager on every access, so later calls see the current
    /// pool rather than a copy.
    /// </summary>
    private StarSkyData StarSkyData { get { return GameManager.gameManager.PlayerDataPool.StarSkyData; } }

    public override void Awake()
    {
        Init();
        // Runs the full refresh once at startup, using the root object's own name as the event
        // payload.
        HandleOnEnabel(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ET_UpdateStarSkyShow, HandleOnEnabel);
        CEventManager.Instance.RegisterEvent<int, int>(EEventType.ET_StarSkySkillLevelUp, SkillLevelUp);
        CEventManager.Instance.RegisterEvent<int, int>(EEventType.ET_StarSkyResearchSkillLevelUp, SetSkillBag);
    }

    /// <summary>
    /// Removes the three handlers Awake registered, using the same method delegates. It then clears
    /// the two buttons and the cost-item button wired in Init, so these indices must stay in step
    /// with Init.
    /// </summary>
    public override void Dispose()
    {
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_UpdateStarSkyShow, HandleOnEnabel);
        CEventManager.Instance.UnRegisterEvent<int, int>(EEventType.ET_StarSkySkillLevelUp, SkillLevelUp);
        CEventManager.Instance.UnRegisterEvent<int, int>(EEventType.ET_StarSkyResearchSkillLevelUp, SetSkillBag);

        AttributeList attr = rootTransform.GetComponent<AttributeList>();
        for (int i = 0; i < 2; i++)
        {
            ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(attr.m_lstUIButton[i]);
        }

        ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(attr.m_lstGameObj[1].GetComponent<UIButton>());
        m_SkillList = null;
        m_CostItem = null;
        m_SkillBagView = null;
        m_SkillBagGrid = null;
        m_Lock = null;
        m_Skill = null;

        m_UnLockLevel = null;
        m_UnLockCostItem = null;
        m_UnLockCost = null;
        m_NowDec = null;
        m_NextDec = null;
        m_Tips = null;

        m_SkillSelect = null;
        m_Btn = null;
    }


    private void HandleOnEnabel(string str)
    {
        // Every ET_UpdateStarSkyShow payload reaches this handler; only one that IsEqualObjName
        // accepts causes a repaint.
        if (!IsEqualObjName(str)) return;
        // The order matters: UpdateSkill names the list children before InitRightPanel parses a
        // name into SelectID.
        UpdateSkill();
        UpdateSkillBag();
        InitRightPanel();
    }

    private void Init()
    {
        // The AttributeList slot indices are fixed by the prefab: objects 0 to 7, labels 0 to 5
        // and buttons 0 to 1.
        AttributeList attr = GetAttrList();
        m_SkillList = attr.m_lstGameObj[0];
        m_CostItem = CheckAndAddComp<UIItemCtrl>(attr.m_lstGameObj[1]);
        m_CostItem.SetQualityEffect(attr.m_lstGameObj[7]);
        m_CostItem.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_CostItem.BtnOnClick));
        m_SkillBagView = attr.m_lstGameObj[2].GetComponent<UIScrollView>();
        m_SkillBagGrid = attr.m_lstGameObj[3].GetComponent<UIGrid>();
        m_SkillSelect = attr.m_lstGameObj[4];
        // The component is added here so that OnSkillBagClick can later fetch it and call Init on
        // it.
        CheckAndAddComp<SelectSkillListPanel>(m_SkillSelect);
        m_Lock = attr.m_lstGameObj[5];
        m_Skill = attr.m_lstGameObj[6];

        m_UnLockLevel = attr.m_lstLabel[0];
        m_UnLockCostItem = attr.m_lstLabel[1];
        m_UnLockCost = attr.m_lstLabel[2];
        m_NowDec = attr.m_lstLabel[3];
        m_NextDec = attr.m_lstLabel[4];
        m_Tips = attr.m_lstLabel[5];


        attr.m_lstUIButton[0].onClick.Add(new EventDelegate(OnLevelUpBtnClick));
        attr.m_lstUIButton[1].onClick.Add(new EventDelegate(OnLevelAttrBtnClick));
        // Button 0 is kept because UpdateRightPanel toggles its children "0", "1" and "Red".
        m_Btn = attr.m_lstUIButton[0].gameObject;
    }

    private void InitRightPanel()
    {
        // Only the first child is examined. If it has a "Lock" child, SelectID keeps its value;
        // otherwise SelectID becomes that child's name parsed as an int.
        for (int i = 0; i < m_SkillList.transform.childCount; i++)
        {
            if (m_SkillList.transform.GetChild(i).Find("Lock"))
            {
                break;
            }
            SelectID = int.Parse(m_SkillList.transform.GetChild(i).name);
            break;
        }

        UpdateRightPanel();
    }

    private void UpdateRightPanel()
    {
        // If the selected row or its passive-skill entry is missing, the method returns and the
        // panel keeps whatever it showed before.
        Tab_StarSkyPassiveSkill tabStarSkyPassiveSkill = DataInstance<Tab_StarSkyPassiveSkill>.Instance.GetDataById(SelectID);
        if (tabStarSkyPassiveSkill == null) return;
        Tab_PassiveSkillBase tabPassiveSkillBase = DataInstance<Tab_PassiveSkillBase>.Instance.GetDataById(tabStarSkyPassiveSkill.PassiveSkillId);
        if (tabPassiveSkillBase == null) return;


        m_UnLockLevel.text = tabStarSkyPassiveSkill.UnLockLevel.ToString();
        m_UnLockCost.text = tabStarSkyPassiveSkill.ItemCount.ToString();
        UIManager.SetSprite(m_Skill.transform.Find("Icon").GetComponent<UISprite>(), tabPassiveSkillBase.Icon);
        m_Skill.transform.Find("Name").GetComponent<UILabel>().text = tabPassiveSkillBase.Name;
        int level = 0;
        string nextstr = "";
        // The scan stops at the first owned entry whose SkillId matches, and that entry sets the
        // level and the "level/max" text. Non-matching entries seen before it apply the locked
        // state, which the match then overrides. If OwnSkillInfo is empty, no toggles run and
        // nextstr stays "".
        for (int i = 0; i < GameManager.gameManager.PlayerDataPool.OwnSkillInfo.Length; i++)
        {
            if (GameManager.gameManager.PlayerDataPool.OwnSkillInfo[i].SkillId == tabStarSkyPassiveSkill.PassiveSkillId)
            {
                m_Lock.SetActive(false);
                level = GameManager.gameManager.PlayerDataPool.OwnSkillInfo[i].SkillLevel;
                nextstr = string.Concat(GameManager.gameManager.PlayerDataPool.OwnSkillInfo[i].SkillLevel, '/', tabStarSkyPassiveSkill.MaxLevel);
                m_NextDec.gameObject.SetActive(true);
                m_Btn.transform.Find("1").gameObject.SetActive(true);
                m_Btn.transform.Find("0").gameObject.SetActive(false);
                break;
            }
            else
            {
                m_Lock.SetActive(true);
                m_NextDec.gameObject.SetActive(false);
                nextstr = string.Concat("0/", tabStarSkyPassiveSkill.MaxLevel);
                m_Btn.transform.Find("1").gameObject.SetActive(false);
                m_Btn.transform.Find("0").gameObject.SetActive(true);
            }

        }

        // Only positive DescParamList values become per-level multipliers, so zeros drop out and
        // later values shift down: [2, 0, 3] becomes [2, 3].
        List<float> changelist = new List<float>();
        for (int i = 0; i < tabStarSkyPassiveSkill.DescParamList.Count; i++)
        {
            if (tabStarSkyPassiveSkill.DescParamList[i] > 0)
            {
                changelist.Add(tabStarSkyPassiveSkill.DescParamList[i]);
            }
        }

        // At the cap there is no next level to preview. For example, level 5 with MaxLevel 5 hides
        // the next text and the lock.
        if (level >= tabStarSkyPassiveSkill.MaxLevel)
        {
            m_NextDec.gameObject.SetActive(false);
            m_Lock.SetActive(false);
        }

        m_NowDec.text = GetDescString(level, tabPassiveSkillBase.SkillDescId, changelist);
        // activeSelf reflects the toggles above, so the next-level text is built only for an owned
        // skill that is below its cap.
        if (m_NextDec.gameObject.activeSelf)
        {
            m_NextDec.text = GetDescString(level + 1, tabPassiveSkillBase.SkillDescId, changelist);
        }
        m_Skill.transform.Find("Level").GetComponent<UILabel>().text = nextstr;

        // A temporary CItem carries the cost item id and the count held in the backpack for the
        // cost widget; the required count goes to m_UnLockCost.
        CItem item = new CItem();
        item.ItemId = tabStarSkyPassiveSkill.ItemId;
        item.ItemCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(tabStarSkyPassiveSkill.ItemId);
        m_CostItem.ChangeItem(item);

        m_UnLockCostItem.text = item.GetName();
        // The red dot shows if either check passes; the | operator evaluates both calls.
        m_Btn.transform.Find("Red").gameObject.SetActive(StarSkyData.CanUnLockYin(SelectID) | StarSkyData.CanLevelUpYin(SelectID));

    }

    private void UpdateSkill()
    {
        // Table rows are paired by position with m_SkillList children: the nth row paints the nth
        // child and renames it to the row key.
        var enumerator = DataInstance<Tab_StarSkyPassiveSkill>.Instance.GetData().GetEnumerator();
        int index = 0;
        while (enumerator.MoveNext())
        {
            GameObject go = null;
            if (index < m_SkillList.transform.childCount)
            {
                go = m_SkillList.transform.GetChild(index).gameObject;
            }
            else
            {
                Debug.LogError("数目不够");
            }
            Tab_PassiveSkillBase tabPassiveSkillBase = DataInstance<Tab_PassiveSkillBase>.Instance.GetDataById(enumerator.Current.Value.PassiveSkillId);
            // This is a return, not a continue, so a row without a Tab_PassiveSkillBase entry
            // leaves it and every later child unpainted.
            if (tabPassiveSkillBase == null) return;

            go.name = enumerator.Current.Value.Id.ToString();
            UIManager.SetSprite(go.transform.Find("Icon").GetComponent<UISprite>(), tabPassiveSkillBase.Icon);
            for (int i = 0; i < GameManager.gameManager.PlayerDataPool.OwnSkillInfo.Length; i++)
            {
                if (GameManager.gameManager.PlayerDataPool.OwnSkillInfo[i].SkillId == enumerator.Current.Value.PassiveSkillId)
                {
                    go.transform.Find("SkillLevel").GetComponent<UILabel>().text = GameManager.gameManager.PlayerDataPool.OwnSkillInfo[i].SkillLevel.ToString();
                    go.transform.Find("Lock").gameObject.SetActive(false);
                    go.transform.Find("Line/Sprite").gameObject.SetActive(true);
                    // The red-dot checks take the table key, not the passive skill id.
                    go.transform.Find("Red").gameObject.SetActive(StarSkyData.CanLevelUpYin(enumerator.Current.Key));
                    break;

                }
                else
                {
                    go.transform.Find("Lock").gameObject.SetActive(true);
                    go.transform.Find("Red").gameObject.SetActive(StarSkyData.CanUnLockYang(enumerator.Current.Key));
                }
            }
            // The icon and the lock overlay both call OnSkillClick, which parses the name of the
            // clicked object's parent. They must therefore stay direct children of the renamed
            // entry.
            UIEventListener.Get(go.transform.Find("Icon").gameObject).onClick = OnSkillClick;
            UIEventListener.Get(go.transform.Find("Lock").gameObject).onClick = OnSkillClick;
            go.transform.Find("name").GetComponent<UILabel>().text = tabPassiveSkillBase.Name;
            go.transform.Find("level").GetComponent<UILabel>().text = enumerator.Current.Value.UnLockLevel.ToString();
            // Green means the requirement is met: YangLevel 30 against UnLockLevel 30 is green,
            // and against 31 it is red.
            if (StarSkyData.YangLevel >= enumerator.Current.Value.UnLockLevel)
                go.transform.Find("level").GetComponent<UILabel>().color = Color.green;
            else
                go.transform.Find("level").GetComponent<UILabel>().color = Color.red;
            index++;
        }

        enumerator.Dispose();
    }

    private void UpdateSkillBag()
    {
        for (int i = 0; i < m_SkillBagGrid.transform.childCount; i++)
        {
            // The grid child's position i is the slot index passed to SkillBagIsUnLock; a locked
            // slot shows both the Unlock and Limit overlays.
            bool unlock = StarSkyData.SkillBagIsUnLock(i);
            Transform trans = m_SkillBagGrid.transform.GetChild(i);
            if (unlock)
            {
                trans.Find("Unlock").gameObject.SetActive(false);
                trans.Find("Limit").gameObject.SetActive(false);
            }
            else
            {
                trans.Find("Unlock").gameObject.SetActive(true);
                trans.Find("Limit").gameObject.SetActive(true);
            }
            // UIEventListener.onClick is assigned rather than added to, so repeated refreshes
            // replace the handler instead of stacking it.
            UIEventListener.Get(trans.Find("Add").gameObject).onClick = OnSkillBagClick;
            UIEventListener.Get(trans.Find("Icon").gameObject).onClick = OnSkillBagClick;
        }
    }

    private void OnSkillClick(GameObject go)
    {
        // TryParse assigns 0 to SelectID when it fails, so a non-numeric parent name resets the
        // selection and skips the repaint.
        if (!int.TryParse(go.transform.parent.gameObject.name, out SelectID))
        {
            return;
        }

        UpdateRightPanel();
    }

    private void OnLevelUpBtnClick()
    {
        // Only SelectID and a fixed Type go out; nothing local changes here, and repainting is
        // left to the event handlers registered in Awake.
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_StarSkyUnLockSkill_Ask req = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_StarSkyUnLockSkill_Ask();
        req.Type = 2;
        req.SkillId = SelectID;
        NetworkSystem.Instance.SendMessage(req);
    }



    private void OnSkillBagClick(GameObject go)
    {
        GameObject father = go.transform.parent.gameObject;
        m_SkillSelect.SetActive(true);
        // The bag slot index is the parent's name parsed with int.Parse, which throws if that name
        // is not an integer.
        CheckAndAddComp<SelectSkillListPanel>(m_SkillSelect).Init(int.Parse(father.name));
    }


    private void OnLevelAttrBtnClick()
    {
        UIManager.ShowUI(UIInfo.StarSkyResearchPanel);
    }

    /// <summary>
    /// Looks up the row through SelectID rather than a parameter, so it describes whichever skill
    /// is currently selected.
    /// </summary>
    private string GetDescString(int nLevel, int nStrId, List<float> list)
    {
        Tab_StarSkyPassiveSkill tstr = DataInstance<Tab_StarSkyPassiveSkill>.Instance.GetDataById(SelectID);
        if (tstr == null) return "";

        List<int> initlist = new List<int>();
        // DescInitList is filtered to its positive entries in the same way as the parameters, and
        // only the second survivor feeds the formula below.
        for (int i = 0; i < tstr.DescInitList.Count; i++)
        {
            if (tstr.DescInitList[i] > 0)
            {
                initlist.Add(tstr.DescInitList[i]);
            }
        }
        string[] args = null;
        if (list != null && list.Count > 0)
        {
            args = new string[list.Count];
            for (int i = 0; i < list.Count; ++i)
            {

                // Each value is param × level + the second positive init entry, or 0 when there is
                // none. For example, 1.5 × 4 + 10 gives "16".
                args[i] = ((list[i] * nLevel) + (initlist.Count > 1 ? initlist[1] : 0)).ToString();
            }
        }
        // With no positive parameters, the dictionary string is fetched without format arguments.
        if (args == null)
        {
            return StrDictionary.GetClientDictionaryString("#{" + nStrId + "}");
        }
        else
        {
            return StrDictionary.GetClientDictionaryString("#{" + nStrId + "}", args);
        }
    }

    private void SkillLevelUp(int id, int level)
    {
        // Maps the passive skill id back to a table key by scanning the whole table. If several
        // rows match, the last one wins; if none match, SelectID is unchanged.
        var enumerator = DataInstance<Tab_StarSkyPassiveSkill>.Instance.GetData().GetEnumerator();
        while (enumerator.MoveNext())
        {
            if (enumerator.Current.Value.PassiveSkillId == id)
            {
                SelectID = enumerator.Current.Key;
            }
        }
        enumerator.Dispose();

        UpdateRightPanel();

        // The lookup relies on UpdateSkill having named each entry after its key. Only this one
        // entry is patched, and its red dot is cleared without a recheck.
        Transform trans = m_SkillList.transform.Find(SelectID.ToString());
        if (trans == null)
            return;
        trans.Find("Red").gameObject.SetActive(false);
        trans.Find("Lock").gameObject.SetActive(false);
        trans.Find("Line/Sprite").gameObject.SetActive(true);
        trans.Find("SkillLevel").GetComponent<UILabel>().text = level.ToString();
    }

    private void SetSkillBag(int bagindex, int id)
    {
        // Bag slots are found by child name, so the slot named bagindex must exist or nothing
        // changes.
        Transform trans = m_SkillBagGrid.transform.Find(bagindex.ToString());
        if (trans == null)
            return;
        UILabel label = trans.Find("Limit/Label").GetComponent<UILabel>();
        // The Limit label is fixed by slot index: 1 shows "0", 2 shows "1", and every other index
        // shows "3".
        switch (bagindex)
        {
            case 1:
                label.text = "0";
                break;
            case 2:
                label.text = "1";
                break;
            default:
                label.text = "3";
                break;
        }

        UISprite icon = trans.Find("Icon").GetComponent<UISprite>();
        UISprite add = trans.Find("Add").GetComponent<UISprite>();
        // An id of zero or less shows the add button and hides the icon. A missing table row
        // returns before either toggle, leaving both as they were.
        if (id <= 0)
        {
            icon.gameObject.SetActive(false);
            add.gameObject.SetActive(true);
            return;
        }
        Tab_StarSkyPassiveSkill tabStarSkyPassiveSkill = DataInstance<Tab_StarSkyPassiveSkill>.Instance.GetDataById(id);
        if (tabStarSkyPassiveSkill == null) return;
        Tab_PassiveSkillBase tabPassiveSkillBase = DataInstance<Tab_PassiveSkillBase>.Instance.GetDataById(tabStarSkyPassiveSkill.PassiveSkillId);
        if (tabPassiveSkillBase == null) return;
        add.gameObject.SetActive(false);
        icon.gameObject.SetActive(true);
        UIManager.SetSprite(icon, tabPassiveSkillBase.Icon);
    }
}
