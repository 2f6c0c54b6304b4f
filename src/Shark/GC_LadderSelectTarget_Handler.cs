/*
 * Sets the main player's selected target to the in-scene character whose ObjId the server names.
 * If no such character is found in the scene, the message is ignored and the current target stays.
 */
namespace Shark
{
    using Games.LogicObj;
    using static Shark.GC_DispatchEventList.GC_SearchFriend_Ret;
    using Lidgren.Network;

    public class GC_LadderSelectTarget_Handler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_LadderSelectTarget recv_msg = msg as GC_LadderSelectTarget;
            if (recv_msg == null)
            {
                return;
            }

            Obj_Character selectTarget = ObjManager.Instance.FindObjCharacterInScene(recv_msg.ObjId);

            if (selectTarget == null)
                return;

            ObjManager.Instance.MainPlayer.SelectTarget = selectTarget;
        }
    }
}
