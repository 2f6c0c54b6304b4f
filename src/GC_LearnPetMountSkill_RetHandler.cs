/*
 * Sets the learned pet skill's level in PetData, fires OnLearnPetMountSkill with the skill id and
 * then ViewPerpertyChanged, and refreshes red points. The data is updated first so every listener
 * reads the new level.
 */
using System;
using Lidgren.Network;
using Shark;
using static Shark.GC_DispatchEventList;

public class GC_LearnPetMountSkill_RetHandler
{
    public static void Execute(System.Object msg, NetConnection conn)
    {
        GC_LearnPetMountSkill_Ret vMsg = msg as GC_LearnPetMountSkill_Ret;
        if (vMsg == null)
        {
            return;
        }

        GameManager.gameManager.PlayerDataPool.PetData.PetSkillLevelUp(vMsg.SkillId, vMsg.Level);
        CEventManager.Instance.FireEvent(EEventType.OnLearnPetMountSkill, vMsg.SkillId);
        CEventManager.Instance.FireEvent(EEventType.ViewPerpertyChanged);
        GameManager.gameManager.UpAndRedPointManager.CheckUpAndRedPointData();
    }
}
