/*
 * Stores learned life-skill Ids by skill type and the selected index, and passes life-skill
 * results to listeners through CEventManager. CleanUp must run before InitData, since m_skillIds
 * stays null until CleanUp creates it. Learn replaces an Id only at an existing index.
 */
using System;
using System.Collections.Generic;
using Shark;
using UnityEngine;

public class LifeSkillData 
{
    #region member
    public List<int> m_skillIds
    {
        get;
        set;
    }

    public int CurrentSelectIndex
    {
        get;
        set;
    }
    #endregion

    #region method
    public void CleanUp()
    {
        m_skillIds = new List<int>();
        // -1 means no skill is selected.
        CurrentSelectIndex = -1;
    }

    public void InitData(List<int> skillIds, int vitality)
    {
        if (null != skillIds)
        {
            m_skillIds.AddRange(skillIds);
        }

        // The vitality event always fires, even when skillIds is null. The max value is read from
        // the player's money data at the time of the call.
        CEventManager.Instance.FireEvent(EEventType.VitalityChange, vitality, GameManager.gameManager.PlayerDataPool.Money.GetMoney_MaxVitality());
    }

    public void OnItemChange()
    {
        CEventManager.Instance.FireEvent(EEventType.LifeSkillItemChange);
    }

    public void Learn(GC_DispatchEventList.GC_LifeSkillLearn_Ret vMsg)
    {
        // An out-of-range skillType is dropped without firing an event, so the list never grows
        // here.
        if (vMsg.skillType < 0 || vMsg.skillType >= m_skillIds.Count)
        {
            return;
        }
        m_skillIds[vMsg.skillType] = vMsg.skillId;

        CEventManager.Instance.FireEvent(EEventType.LifeSkillLearn, vMsg);
    }

    public void Make(GC_DispatchEventList.GC_LifeSkillMake_Ret vMsg)
    {
        CEventManager.Instance.FireEvent(EEventType.LifeSkillMake, vMsg);
        // LifeSkillMake fires before VitalityChange, so listeners get the make result before the
        // vitality from the same message.
        CEventManager.Instance.FireEvent(EEventType.VitalityChange, vMsg.vitality, GameManager.gameManager.PlayerDataPool.Money.GetMoney_MaxVitality());
    }
    #endregion
}
