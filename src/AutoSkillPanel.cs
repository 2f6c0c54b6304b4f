/*
 * Builds a panel that lists the main player's skills as tags cloned into a grid, and shows the
 * details of one selected skill. Awake binds widgets by position and ties the OnRefreshSkillInfo
 * subscription to window focus, so the list is rebuilt each time this window gains focus. Init
 * fills the grid first from the occupation row's skill list and then from the blood-possessed
 * row's skill list, numbering the tags with one running index, and then selects index 0.
 * UpdateSkillInfo is reached directly or through the event; it highlights one grid child and fills
 * the icon, lock, name and formatted description.
 */
using Shark;
using UnityEngine;
internal class AutoSkillPanel : ComponentBase
{
    public UIScrollView m_ScrollView;
    public UIGrid m_Grid;
    public UILabel m_SkillName;
    public UILabel m_SkillDes;
    public GameObject m_SkillIcon;
    public GameObject m_AutoSkillTag;
    Tab_BloodPossessedModel vBooldSkill;
    Tab_OccupationBase vMenPaiSkill;
    //
    //initialization
    //
    public override void Awake()
    {
        // Widgets are taken by fixed position, so the attribute list must hold at least six game
        // objects in this order.
        System.Collections.Generic.List<GameObject> vList = GetAttrList().m_lstGameObj;
        m_ScrollView = vList[0].GetComponent<UIScrollView>();
        m_Grid = vList[1].GetComponent<UIGrid>();
        m_SkillName = vList[2].GetComponent<UILabel>();
        m_SkillDes = vList[3].GetComponent<UILabel>();
        m_SkillIcon = vList[4];
        m_AutoSkillTag = vList[5];
        // Calls the focus handler once with the window's own name, so the panel is filled on
        // creation without waiting for a focus event.
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnWindowFocus, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.LostFocus, HandleOnDisable);
    }

    public void HandleOnEnable(string vStr)
    {
        if(!IsEqualObjName(vStr))
            return;
        // This registration is paired with the unregister in HandleOnDisable, so the handler is
        // attached only while the window has focus.
        CEventManager.Instance.RegisterEvent<int, int>(EEventType.OnRefreshSkillInfo, UpdateSkillInfo);
        Init();

    }
	public override void Dispose()
	{
		// Passing its own name drops the refresh subscription even if no LostFocus event arrived
		// before disposal.
		HandleOnDisable(rootObj.name);
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnWindowFocus, HandleOnEnable);
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.LostFocus, HandleOnDisable);
    }
	public void HandleOnDisable(string vStr)
	{
		if(!IsEqualObjName(vStr))
			return;
        CEventManager.Instance.UnRegisterEvent<int, int>(EEventType.OnRefreshSkillInfo, UpdateSkillInfo);
    }

    public void Init()
    {
        // The blood table is keyed by MenPai divided by 10 with integer truncation, e.g. 23 gives
        // 2, while the occupation table uses MenPai itself.
        vBooldSkill = DataInstance<Tab_BloodPossessedModel>.Instance.GetDataById(Singleton<ObjManager>.GetInstance().MainPlayer.MenPai / 10);
        vMenPaiSkill = DataInstance<Tab_OccupationBase>.Instance.GetDataById(Singleton<ObjManager>.GetInstance().MainPlayer.MenPai);
        // Removes the tags from any earlier call, so focusing the window again does not stack
        // duplicates.
        NGUITools.DestroyChildren(m_Grid.transform);
        if (null != vMenPaiSkill && null != vBooldSkill)
        {
            int nCount;
            int nSkillId;
            for (nCount = 0; nCount < vMenPaiSkill.SkillList.Count; ++nCount)
            {
                nSkillId = vMenPaiSkill.SkillList[nCount];
				// Only the first occupation skill is shifted: when ChangeJobId has a nonzero last
				// digit (e.g. 31 % 10 = 1) its id is raised by 2, and the same shift is used when
				// Init selects the default skill.
				if(nCount == 0 && (GameManager.gameManager.PlayerDataPool.ChangeJobId % 10) >= 1)
					nSkillId += 2;

                // A missing skill row leaves Init at this point, so no later tags are added, the
                // grid is not repositioned and no skill is selected.
                if (DataInstance<Tab_SkillEx>.Instance.GetDataById(nSkillId) == null)
                    return;

                GameObject skillObj = NGUITools.AddChild(m_Grid.gameObject, m_AutoSkillTag, true);
                CheckAndAddComp<AutoSkillTag>(skillObj).Init(nSkillId, nCount);
            }
            // Starts at 1 and stops before the last entry, so the first and last ids of
            // SkillIDList get no tag. nCount carries on from the first loop, e.g. after 4
            // occupation skills these tags are numbered 4, 5 and so on.
            for (int i = 1; i < vBooldSkill.SkillIDList.Count - 1; i++)
            {
                if (DataInstance<Tab_SkillEx>.Instance.GetDataById(vBooldSkill.SkillIDList[i]) == null)
                {
                    return;
                }
                GameObject skillObj = NGUITools.AddChild(m_Grid.gameObject, m_AutoSkillTag, true);
                CheckAndAddComp<AutoSkillTag>(skillObj).Init(vBooldSkill.SkillIDList[i], nCount++);
            }
        }
        m_Grid.Reposition();
        // The default selection needs both table rows.
        if (null == vMenPaiSkill || null == vBooldSkill)
            return;

        if((GameManager.gameManager.PlayerDataPool.ChangeJobId % 10) >= 1)
			UpdateSkillInfo(0, vMenPaiSkill.SkillList[0] + 2);
		else
			UpdateSkillInfo(0, vMenPaiSkill.SkillList[0]); 
    }

    /// <summary>
    /// SkillIndex picks the grid child to highlight, while SkillId picks the table row whose
    /// details are shown. SkillIndex must be a valid child index of the grid.
    /// </summary>
    public void UpdateSkillInfo(int SkillIndex, int SkillId)
    {
		// Clears every highlight first, so only the selected tag stays active.
		for (int i = 0; i < m_Grid.transform.childCount; i++)
		{
			CheckAndAddComp<AutoSkillTag>(m_Grid.transform.GetChild(i).gameObject).SetUnActive();
		}
        CheckAndAddComp<AutoSkillTag>(m_Grid.transform.GetChild(SkillIndex).gameObject).SetActive();
        Tab_SkillEx vSkill = DataInstance<Tab_SkillEx>.Instance.GetDataById(SkillId);
        if (vSkill == null)
            return;
        // The Lock child is shown when HaveLockIcon returns false for this index.
        m_SkillIcon.transform.Find("Lock").gameObject.SetActive(!HaveLockIcon(SkillIndex));
        m_SkillIcon.transform.Find("Icon").GetComponent<UISprite>().spriteName = vSkill.Icon;
        // The description takes its values from the first three ids of TheurgyReplaceIDList, so
        // that list must hold at least three entries.
        Tab_SkillCalculate tabSkillValue = DataInstance<Tab_SkillCalculate>.Instance.GetDataById(vSkill.TheurgyReplaceIDList[0]);
        Tab_SkillCalculate tabSkillValue1 = DataInstance<Tab_SkillCalculate>.Instance.GetDataById(vSkill.TheurgyReplaceIDList[1]);
        Tab_SkillCalculate tabSkillValue2 = DataInstance<Tab_SkillCalculate>.Instance.GetDataById(vSkill.TheurgyReplaceIDList[2]);
        if (tabSkillValue == null)
        {
            return;
        }
        string skillString = "";
        // The number of format arguments depends on which leading rows exist: the first row alone
        // fills {0}, the first two fill {0} and {1}, and all three fill {0} to {2}.
        if (tabSkillValue1 == null)
        {
            skillString = System.String.Format(vSkill.TheurgyDesc, tabSkillValue.BaseValue);
        }
        else if (tabSkillValue2 == null)
        {
            skillString = System.String.Format(vSkill.TheurgyDesc, tabSkillValue.BaseValue, tabSkillValue1.BaseValue);
        }
        else
        {
            skillString = System.String.Format(vSkill.TheurgyDesc, tabSkillValue.BaseValue, tabSkillValue1.BaseValue, tabSkillValue2.BaseValue);
        }
        m_SkillDes.text =skillString;
        m_SkillName.text = vSkill.Name;
    }
    /// <summary>
    /// Reads a bit of the FunctionOpen byte array for grid indices 1 to 5. Index 0, and any other
    /// index, keeps true, so no lock is shown for it.
    /// </summary>
    bool HaveLockIcon(int i)
    {
        byte[] arrFunctionIds = GameManager.gameManager.PlayerDataPool.FunctionOpen;
        bool bIsLocked = true;
        switch (i)
        {
            case 1:
                bIsLocked = BitOperator.GetBitFlag(arrFunctionIds, 140);
                break;
            case 2:
                bIsLocked = BitOperator.GetBitFlag(arrFunctionIds, 42);
                break;
            case 3:
                bIsLocked = BitOperator.GetBitFlag(arrFunctionIds, 43);
                break;
            case 4:
                bIsLocked = BitOperator.GetBitFlag(arrFunctionIds, 64);
                break;
            case 5:
                bIsLocked = BitOperator.GetBitFlag(arrFunctionIds, 44);
                break;
        }
        return bIsLocked;
    }
}
