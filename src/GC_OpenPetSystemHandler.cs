/*
 * When the pet system opening message arrives, this calls PetData.Init; no event is fired here.
 */
using System;
using Lidgren.Network;
using Shark;
using static Shark.GC_DispatchEventList;


internal class GC_OpenPetSystemHandler
{
    public static void Execute(System.Object msg, NetConnection conn)
    {
        GC_OpenPetSystem vMsg = msg as GC_OpenPetSystem;
        if (vMsg== null)
        {
            return;
        }
        
        GameManager.gameManager.PlayerDataPool.PetData.Init();
    }

}
