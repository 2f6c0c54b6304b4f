/*
 * Applies a buff attribute update to every entry in PlayerDataPool.ClientImpactInfo whose ImpactId
 * matches the message, overwriting its Attrs, StartTime and Duration; when no entry matches,
 * nothing changes.
 */
namespace Shark
{

    using static Shark.GC_DispatchEventList.GC_SearchFriend_Ret;
    using Lidgren.Network;

    public class GC_Buff_UpdateAttr_Handler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_Buff_UpdateAttr msgData = msg as GC_Buff_UpdateAttr;
            if (msgData == null)
            {
                return;
            }
            //update global PlayerImpactsInfo 
            for (int i = 0; i < GameManager.gameManager.PlayerDataPool.ClientImpactInfo.Count; i++)
            {
                if (GameManager.gameManager.PlayerDataPool.ClientImpactInfo[i].ImpactId != msgData.ImpactId)
                {
                    continue;
                }
                var info = GameManager.gameManager.PlayerDataPool.ClientImpactInfo[i];
                info.Attrs = msgData.Attrs;
                info.StartTime = msgData.StartTime;
                info.Duration = msgData.Duration;
                // Writing the modified copy back to index i keeps the change whether the element
                // type is a class or a struct.
                GameManager.gameManager.PlayerDataPool.ClientImpactInfo[i] = info;
            }
        }
    }
}
