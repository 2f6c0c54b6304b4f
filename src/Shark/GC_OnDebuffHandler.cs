/*
 * Applies root and silence states from the server to the main player, changing each only when its
 * flag marks it present. It halts movement when the player ends up rooted while moving.
 */
namespace Shark
{
    using Games.LogicObj;
    using static Shark.GC_DispatchEventList.GC_SearchFriend_Ret;
    using Lidgren.Network;

    public class GC_OnDebuffHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_OnDebuff msgData = msg as GC_OnDebuff;
            if (msgData == null)
            {
                return;
            }

            Obj_MainPlayer mainPlayer = ObjManager.Instance.MainPlayer;
            if (mainPlayer == null)
            {
                return;
            }
            if (msgData.IsRootsSpecified == true)
            {
                mainPlayer.IsRoots = msgData.IsRoots;
            }
            if (msgData.IsSilenceSpecified == true)
            {
                mainPlayer.IsSilence = msgData.IsSilence;
            }
            // Checks the player's resulting IsRoots, not the message, so a message that only sets
            // silence still stops a player who is already rooted and moving.
            if (mainPlayer.IsRoots == true && mainPlayer.IsMoving == true)
            {
                mainPlayer.StopMove(false);
            }
        }
    }
}
