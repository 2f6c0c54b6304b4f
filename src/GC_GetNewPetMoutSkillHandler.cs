/*
 * Passes the new skill list from the reply to PetData.AddNewPetSkill; no event fires and no red
 * point check runs here.
 */
using System;
using Lidgren.Network;
using Shark;
using static Shark.GC_DispatchEventList;

public class GC_GetNewPetMoutSkillHandler
{
    public static void Execute(System.Object msg, NetConnection conn)
    {
        GC_GetNewPetMoutSkill vMsg = msg as GC_GetNewPetMoutSkill;
        if (vMsg == null)
        {
            return;
        }

        GameManager.gameManager.PlayerDataPool.PetData.AddNewPetSkill(vMsg.SkillList);
    }

}
