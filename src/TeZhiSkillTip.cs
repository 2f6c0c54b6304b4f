/*
 * Lists the passive skills unlocked at a given total level across the fixed children of a skill
 * root. Awake attaches a TeZhiSkillItem to each child. InitTiZhiSkill filters and sorts the table
 * rows, fills the children in order and hides any that are left over.
 */
using Shark;
using System;
using System.Collections.Generic;
using UnityEngine;

public class TeZhiSkillTip : ComponentBase
{
    GameObject m_SkillRoot;

    private void InitInspector()
    {
        AttributeList list = rootTransform.GetComponent<AttributeList>();
        if (list == null)
        {
            Debug.LogError(rootObj.name + "缺失 AttributeList");
            return;
        }
        m_SkillRoot = list.m_lstGameObj[0];
        InitTransform();
    }
    public override void Awake()
    {
        InitInspector();
    }
    public override void Dispose()
    {
        m_SkillRoot = null;
    }
    private void InitTransform()
    {
        if (null != m_SkillRoot)
        {
            for (int i = 0; i < m_SkillRoot.transform.childCount; i++)
            {
                CheckAndAddComp<TeZhiSkillItem>(m_SkillRoot.transform.GetChild(i).gameObject);
            }
        }
    }

    /// <summary>
    /// Keeps rows with UnLockLevel at or below the total, sorted ascending. For a total of 15 with
    /// unlock levels 20, 5 and 10, the first two children show 5 and 10 and the third is hidden.
    /// Skills beyond the child count are not shown.
    /// </summary>
    public void InitTiZhiSkill(int nTotalLvl)
    {
        List<Tab_XingHunTeZhiPassiveSkill> lstSkill = new List<Tab_XingHunTeZhiPassiveSkill>();
        foreach (var item in DataInstance<Tab_XingHunTeZhiPassiveSkill>.Instance.GetData())
        {
            Tab_XingHunTeZhiPassiveSkill data = item.Value;
            if (data.UnLockLevel <= nTotalLvl)
            {
                lstSkill.Add(data);
            }
        }
        lstSkill.Sort(
            delegate (Tab_XingHunTeZhiPassiveSkill left, Tab_XingHunTeZhiPassiveSkill right)
            {
                return left.UnLockLevel - right.UnLockLevel;
            }
        );
        for (int i = 0; i < m_SkillRoot.transform.childCount; i++)
        {
            GameObject sonGo = m_SkillRoot.transform.GetChild(i).gameObject;
            if (i < lstSkill.Count)
            {
                sonGo.SetActive(true);
                TeZhiSkillItem item = CheckAndAddComp<TeZhiSkillItem>(sonGo);
                item.InitItem(lstSkill[i]);
            }
            else
            {
                sonGo.SetActive(false);
            }
        }
    }
}
