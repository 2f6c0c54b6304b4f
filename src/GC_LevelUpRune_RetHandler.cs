/*
 * Applies a rune level-up by setting the level of the rune at Index. It then fires the level-up
 * event with that index, the general rune update and a red-point recheck.
 */
using System;
using Shark;
using DataCenter;

public class GC_LevelUpRune_RetHandler
{
    public static void Execute(object msg, Lidgren.Network.NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_LevelUpRune_Ret domainMsg = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_LevelUpRune_Ret;
        if (domainMsg == null)
        {
            return;
        }

        GameManager.gameManager.PlayerDataPool.RuneData.SetRuneUnitLevel(domainMsg.Index, domainMsg.Level);
        CEventManager.Instance.FireEvent<int>(EEventType.ET_RuneOperateSucceed_LevelUp, domainMsg.Index);
        CEventManager.Instance.FireEvent(EEventType.ET_Rune_DataUpdata);

        GameManager.gameManager.UpAndRedPointManager.CheckUpAndRedPointData();
    }
}
