/*
 * Routes life-skill learn and make replies to LifeSkillData.Learn and LifeSkillData.Make, passing
 * the full reply and dropping any other message type.
 */
using Shark;
using Lidgren.Network;
using UnityEngine;

class GC_LifeSkillLearn_RetHandler
{
    static public void Execute(object msg, NetConnection conn)
    {
        Shark.GC_DispatchEventList.GC_LifeSkillLearn_Ret rec = msg as Shark.GC_DispatchEventList.GC_LifeSkillLearn_Ret;

        if (rec == null)
            return;

        GameManager.gameManager.PlayerDataPool.LifeSkillData.Learn(rec);
    }
}

/// <summary>
/// Has the same shape as the learn handler; only the message type and the target method differ.
/// </summary>
class GC_LifeSkillMake_RetHandler
{
    static public void Execute(object msg, NetConnection conn)
    {
        Shark.GC_DispatchEventList.GC_LifeSkillMake_Ret rec = msg as Shark.GC_DispatchEventList.GC_LifeSkillMake_Ret;

        if (rec == null)
            return;

        GameManager.gameManager.PlayerDataPool.LifeSkillData.Make(rec);
    }
}
