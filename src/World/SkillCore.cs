/*
 * Tracks which skill a character is using, from UseSkill until its start motion ends. UseSkill
 * looks up the skill's ex and base rows, turns the owner to the target, plays the start motion and
 * keeps that motion's id. OnAnimationFinish clears the skill when that same id finishes, while
 * SkillFinish and BreakCurSkill clear it at once. Update also clears it whenever the owner has no
 * animation to play it. IsUsingSkill is true while an ex row is held.
 */
using UnityEngine;
using Shark;
using Games.GlobeDefine;
using Games.LogicObj;

/// <summary>
/// A character's skill in use: the server tells which skill it uses (UseSkill); the start motion
/// plays, and the skill counts as in use until that motion ends or it is broken off.
/// </summary>
public class SkillCore
{
    private Obj_Character m_Owner = null;

    private Tab_SkillEx m_UsingSkillExInfo = null;
    public Tab_SkillEx UsingSkillExInfo
    {
        get { return m_UsingSkillExInfo; }
    }

    private Tab_SkillBase m_UsingSkillBaseInfo = null;
    public Tab_SkillBase UsingSkillBaseInfo
    {
        get { return m_UsingSkillBaseInfo; }
    }

    public bool IsUsingSkill
    {
        get { return null != m_UsingSkillExInfo; }
    }

    //下一个要使用的技能 -1 没有
    public int NextSkillId { get; set; }

    //当前技能可否被打断自动重复
    public bool CanBreakAutoRepeatSkill
    {
        // True when no skill is in use; otherwise it uses the same bit test as IsInPugong, so
        // SkillClass 5 (bit value 4 set) passes and 3 fails.
        get { return null == m_UsingSkillBaseInfo || (m_UsingSkillBaseInfo.SkillClass & 4) != 0; }
    }

    //正在使用的技能自身可否打断自己的自动重复
    public bool IsCanBreakAutoRepeatSkillBySelf
    {
        get { return null == m_UsingSkillBaseInfo || m_UsingSkillBaseInfo.IsMoveBreak != 0; }
    }

    private int m_nMotionId = -1;

    public SkillCore(Obj_Character owner)
    {
        m_Owner = owner;
        NextSkillId = -1;
    }

    /// <summary>
    /// The user turns to the target and plays the skill's start motion.
    /// </summary>
    public void UseSkill(int nSkillExId, int nSenderId, int nTargetId, string strSkillName = null)
    {
        Tab_SkillEx skillEx = DataInstance<Tab_SkillEx>.Instance.GetDataById(nSkillExId);
        if (null == skillEx)
        {
            return;
        }
        // The rows are stored before the owner check, so with no owner the skill still counts as
        // in use until the next Update clears it.
        m_UsingSkillExInfo = skillEx;
        m_UsingSkillBaseInfo = DataInstance<Tab_SkillBase>.Instance.GetDataById(skillEx.BaseId);
        if (null == m_Owner)
        {
            return;
        }
        Obj_Character target = Singleton<ObjManager>.Instance.FindObjCharacterInScene(nTargetId);
        if (null != target && target != m_Owner)
        {
            m_Owner.FaceTo(target.Position);
        }
        m_nMotionId = skillEx.SatrtMotionId;
        if (m_nMotionId >= 0)
        {
            m_Owner.SetObjAnimState(GameDefine_Globe.OBJ_ANIMSTATE.OBJ_ANIMAL_SKILL, m_nMotionId, true);
        }
        else
        {
            // A negative start motion id means no animation will finish to end the skill, so it is
            // cleared here instead of staying in use.
            BreakCurSkill();
        }
    }

    //服务器通知技能结束
    public void SkillFinish()
    {
        BreakCurSkill();
    }

    public void BreakCurSkill()
    {
        m_UsingSkillExInfo = null;
        m_UsingSkillBaseInfo = null;
        m_nMotionId = -1;
    }

    //普通攻击(技能类型第3位)
    public bool IsInPugong()
    {
        return null != m_UsingSkillBaseInfo && (m_UsingSkillBaseInfo.SkillClass & 4) != 0;
    }

    public void OnAnimationFinish(int nAnimId)
    {
        // Only the start motion's id ends the skill; other animations that finish meanwhile leave
        // it in use.
        if (IsUsingSkill && nAnimId == m_nMotionId)
        {
            BreakCurSkill();
        }
    }

    public void Update()
    {
        //没有动作表现的技能(模型未加载)立即结束
        if (IsUsingSkill && (null == m_Owner || null == m_Owner.AnimLogic || null == m_Owner.AnimLogic.Animation))
        {
            BreakCurSkill();
        }
    }
}
