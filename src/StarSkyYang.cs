/*
 * Shows the Yang skill list with its lock state and unlock level, plus a detail panel for one
 * selected skill with its description, unlock level and cost item. SelectID is the state shared
 * between the list and the panel. It is set to the first unlocked row when the page opens, changed
 * by clicks on a row's Icon or Lock, and read when the unlock request is sent. Rows are renamed to
 * their table Id so that clicks and the STAR_SKY_SKILL_UNLOCK event can find a row by name. An
 * unlock click only sends a packet, and the row is updated when the event returns.
 */
using Games.Item;
using Shark;
using UnityEngine;
using ixlavo.hotfix;

public class StarSkyYang : ComponentBase
{
    private StarSkyData StarSkyData { get { return GameManager.gameManager.PlayerDataPool.StarSkyData; } }
    private GameObject m_SkillList;
    private GameObject m_Fangan;
    private UIItemCtrl m_CostItem;
    private UILabel m_SkillDes;
    private UILabel m_LockLevel;
    private UILabel m_LockCost;
    private UILabel m_Tips;
    private UILabel m_LockLimit;
    private GameObject m_UnLock;
    private int SelectID;
    private GameObject m_Btn;
    public override void Awake()
    {
        Init();
        HandleOnEnable(rootObj.name);

        CEventManager.Instance.RegisterEvent<string>(EEventType.ON_SUITABLEOBJ_ENABLE, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<int>(EEventType.STAR_SKY_SKILL_UNLOCK, SkillUnLock);
    }

    /// <summary>
    /// The events, the cost item's button handler and the unlock button handler are removed before
    /// the cached references are cleared.
    /// </summary>
    public override void Dispose()
    {
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ON_SUITABLEOBJ_ENABLE, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.STAR_SKY_SKILL_UNLOCK, SkillUnLock);

        var att = rootTransform.GetComponent<AttributeList>();

        Utils.RemoveButtonOnClickEnvent(att.m_lstGameObj[2].GetComponent<UIButton>());
        Utils.RemoveButtonOnClickEnvent(att.m_lstUIButton[0]);

        m_SkillList = null;
        m_Fangan = null;
        m_CostItem = null;
        m_SkillDes = null;
        m_LockLevel = null;
        m_LockCost = null;
        m_Tips = null;
        m_LockLimit = null;
        m_UnLock = null;
        m_Btn = null;
    }

    private void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
            return;
        UpdateSkill();
        InitRightPanel();
    }

    private void Init()
    {
        var att = GetAttrList();
        m_SkillList = att.m_lstGameObj[0];
        m_Fangan = att.m_lstGameObj[1];
        // The cost item also gets its own click handler, bound through that item's root UIButton.
        m_CostItem = CheckAndAddComp<UIItemCtrl>(att.m_lstGameObj[2], true);
        m_CostItem.SetQualityEffect(att.m_lstGameObj[3]);
        m_CostItem.rootTransform.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_CostItem.BtnOnClick));
        att.m_lstUIButton[0].onClick.Add(new EventDelegate(OnLockBtnClick));
        m_SkillDes = att.m_lstLabel[0];
        m_LockLevel = att.m_lstLabel[1];
        m_LockCost = att.m_lstLabel[2];
        m_Tips = att.m_lstLabel[3];
        m_LockLimit = att.m_lstLabel[4];
        // Each scheme child's name must parse as an int, because OnFanganClick reads the scheme id
        // from it.
        for (int i = 0; i < m_Fangan.transform.childCount; i++)
        {
            UIEventListener.Get(m_Fangan.transform.GetChild(i).gameObject).onClick = OnFanganClick;
        }
        m_UnLock = att.m_lstGameObj[4];
        m_Btn = att.m_lstUIButton[0].gameObject;
    }

    private void InitRightPanel()
    {
        for (int i = 0; i < m_SkillList.transform.childCount; i++)
        {
            // Transform.Find tests for the child's existence and ignores whether it is active, so
            // the Lock child's active state is checked. The first row whose Lock is inactive sets
            // SelectID.
            if (m_SkillList.transform.GetChild(i).Find("Lock").gameObject.activeSelf)
                continue;
            SelectID = int.Parse(m_SkillList.transform.GetChild(i).name);
            break;
        }
        // If every row is locked, SelectID keeps its previous value, which is 0 on the first open.
        // UpdateRightPanel returns early when no table row has that id.
        UpdateRightPanel();
    }

    private void UpdateSkill()
    {
        int index = 0;
        // There is no cap and no cloning here, so the list must already have at least as many
        // children as the table has rows.
        foreach (var data in DataInstance<Tab_StarSkySkillBase>.Instance.GetData())
        {
            GameObject skill = null;

            if (index < m_SkillList.transform.childCount)
            {
                skill = m_SkillList.transform.GetChild(index).gameObject;
            }
            else
            {
                Debug.LogError("数目不够");
            }

            var skillinfo = DataInstance<Tab_SkillEx>.Instance.GetDataById(data.Value.SkllExId);

            if (skillinfo == null)
            {
                // A missing skill entry stops the whole refresh, so the rows after it are not
                // updated.
                return;
            }

            // Rows are named by the table Id, which OnSkillClick and SkillUnLock later rely on to
            // find the selected row.
            skill.name = data.Value.Id.ToString();

            UIManager.SetSprite(skill.transform.Find("Icon").GetComponent<UISprite>(), skillinfo.Icon);

            for (int j = 0; j < GameManager.gameManager.PlayerDataPool.OwnSkillInfo.Length; j ++)
            {
                if (GameManager.gameManager.PlayerDataPool.OwnSkillInfo[j].SkillId == data.Value.SkllExId)
                {
                    skill.transform.Find("Lock").gameObject.SetActive(false);
                    skill.transform.Find("Line/Sprite").gameObject.SetActive(true);
                    break;
                }
                skill.transform.Find("Lock").gameObject.SetActive(true);
                // Red is only touched for non-matching entries, so an owned skill's red dot keeps
                // whatever state it already had.
                skill.transform.Find("Red").gameObject.SetActive(StarSkyData.CanUnLockYang(data.Key));
            }

            // Both the icon and the lock overlay open the detail panel. The handler reads the id
            // from their shared parent row.
            UIEventListener.Get(skill.transform.Find("Icon").gameObject).onClick = OnSkillClick;
            UIEventListener.Get(skill.transform.Find("Lock").gameObject).onClick = OnSkillClick;

            skill.transform.Find("name").GetComponent<UILabel>().text =  skillinfo.Name;
            skill.transform.Find("Level").GetComponent<UILabel>().text = data.Value.UnLockLevel.ToString();
            // The level text turns green once the Yang level reaches the requirement. For example,
            // level 5 against an unlock level of 5 is green.
            if (StarSkyData.YangLevel >= data.Value.UnLockLevel)
            {
                skill.transform.Find("Level").GetComponent<UILabel>().color = Color.green;
            }
            else
            {
                skill.transform.Find("Level").GetComponent<UILabel>().color = Color.red;
            }
            index++;
        }

    }

    private void UpdateRightPanel()
    {
        var skill = DataInstance<Tab_StarSkySkillBase>.Instance.GetDataById(SelectID);

        if (skill == null)
            return;

        var skillinfo = DataInstance<Tab_SkillEx>.Instance.GetDataById(skill.SkllExId);

        if (skillinfo == null)
            return;
        // 技能描述
        m_SkillDes.text = skillinfo.TheurgyDesc;
        // 技能解锁等级
        m_LockLevel.text = skill.UnLockLevel.ToString();
        // 消耗物品
        CItem item = new CItem();
        item.ItemId = skill.ItemId;
        // The item shows the count the player owns in the backpack, not the amount the unlock
        // requires.
        item.ItemCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(skill.ItemId);
        m_CostItem.ChangeItem(item);
        // 物品名字
        m_LockCost.text = item.GetName();
        bool flag = false;
        flag = StarSkyData.CanUnLockYang(SelectID);
        m_Btn.transform.Find("Red").gameObject.SetActive(flag);
    }

    private void OnFanganClick(GameObject go)
    {
        int id = 0;
        if (!int.TryParse(go.name, out id))
            return;
        // The scheme id is sent to whichever listener handles STAR_SHAN_FANGAN, and then this
        // page's parent is hidden.
        CEventManager.Instance.FireEvent(EEventType.STAR_SHAN_FANGAN, id);
        rootTransform.parent.gameObject.SetActive(false);
        
    }

    private void OnSkillClick(GameObject go)
    {
        // A row whose name does not parse leaves SelectID unchanged and skips the redraw.
        if (!int.TryParse(go.transform.parent.gameObject.name, out SelectID))
            return;
        UpdateRightPanel();
    }

    // 解锁
    private void OnLockBtnClick()
    {
        // Type 1 marks the Yang side, matching the 1 = Yang indexing used by StarSkyWu. Nothing is
        // checked locally, and the list changes only when SkillUnLock receives the event.
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_StarSkyUnLockSkill_Ask packet = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_StarSkyUnLockSkill_Ask();
        packet.Type = 1;
        packet.SkillId = SelectID;
        NetworkSystem.Instance.SendMessage(packet);
    }

    private void SkillUnLock(int i)
    {
        // The unlocked skill becomes the selection. Its row is then marked owned directly, in the
        // same way UpdateSkill marks a matched skill, without redrawing the whole list.
        SelectID = i;
        UpdateRightPanel();
        var skill = m_SkillList.transform.Find(SelectID.ToString());
        if (skill == null)
            return;
        skill.Find("Red").gameObject.SetActive(false);
        skill.Find("Lock").gameObject.SetActive(false);
        skill.Find("Line/Sprite").gameObject.SetActive(true);
    }
}
