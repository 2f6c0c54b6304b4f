/*
 * Declares the per-player record kept in PlayerDataPool.ChiJiPlayerList and two handlers for this
 * mode's messages. The end-panel handler forwards the message's stage, rank, kill count, start
 * time and flag straight through an event. The death handler updates the list in place: it marks
 * the dead player, adds a kill to the killer, and counts the main player's kills and the players
 * still alive. It then fires Event_RefreshLiveData so views redraw from the list.
 */
using System;
using Lidgren.Network;
using static Shark.GC_DispatchEventList.GC_SearchFriend_Ret;

namespace Shark
{
    /// <summary>
    /// This is a reference type, so changes made through a list index, as the death handler makes
    /// them, update the stored entry directly.
    /// </summary>
    public class ChiJiPlayerInfo
    {
        public long PlayerGuid;
        public int KillNum;
        public bool IsDie;
        public string WorldName;
        public string PlayerName;
        public bool IsRuMo;
        public Int64 CombatPower;
    }

    public class GC_ShowChiJiEndPanel_Handler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_ShowChiJiEndPanel msgData = msg as GC_ShowChiJiEndPanel;
            if (msgData == null)
            {
                return;
            }


            CEventManager.Instance.FireEvent(EEventType.Event_ShowChiJiEnd, msgData.Stage, msgData.Rank, msgData.KillNum, msgData.StartTime, msgData.bFlag);
        }
    }

    public class GC_ChiJiPlayerDie_Handler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_ChiJiPlayerDie msgData = msg as GC_ChiJiPlayerDie;
            if (msgData == null)
            {
                return;
            }
            int liveNum = 0;
            int ShootNum = 0;
            int LiveNumServer = 0; ;
            // One pass runs all checks on each entry in order. The main player's ShootNum is
            // therefore read after a kill was added in the same iteration, and a player marked
            // dead just before is not counted in liveNum. Example: with three living players, one
            // killed by the main player who had 2 kills, ShootNum is 3 and liveNum is 2.
            for (int i = 0; i < GameManager.gameManager.PlayerDataPool.ChiJiPlayerList.Count; i++)
            {
                if (GameManager.gameManager.PlayerDataPool.ChiJiPlayerList[i].PlayerGuid == msgData.DiePlayerGuild)
                {
                    GameManager.gameManager.PlayerDataPool.ChiJiPlayerList[i].IsDie = true;
                }
                if (GameManager.gameManager.PlayerDataPool.ChiJiPlayerList[i].PlayerGuid == msgData.KillPlayerGuid)
                {
                    GameManager.gameManager.PlayerDataPool.ChiJiPlayerList[i].KillNum++;
                }
                if (GameManager.gameManager.PlayerDataPool.ChiJiPlayerList[i].PlayerGuid == ObjManager.Instance.MainPlayer.GUID)
                {
                    ShootNum = GameManager.gameManager.PlayerDataPool.ChiJiPlayerList[i].KillNum;
                }
                if (!GameManager.gameManager.PlayerDataPool.ChiJiPlayerList[i].IsDie)
                {
                    liveNum++;
                }
            }
            int  nValue = 0;
            if (LiveNumServer == 0)
            {
                nValue = BitOperator.SetBitFlag(nValue, 1, true);
            }
            if (ObjManager.Instance.MainPlayer.GUID == msgData.FirstKillGuid)
            {
                nValue = BitOperator.SetBitFlag(nValue, 4, true);
            }
            if (ShootNum >= 15)
            {
                nValue = BitOperator.SetBitFlag(nValue, 2, true);
            }
            if (ShootNum == 0 && (ServerTimeHelper.CurServerTime - msgData.StartTime) >= 240000L)
            {
                nValue = BitOperator.SetBitFlag(nValue, 3, true);
            }
            if (liveNum == 1)
            {
                nValue = BitOperator.SetBitFlag(nValue, 0, true);
            }
            CEventManager.Instance.FireEvent(EEventType.Event_RefreshLiveData);  
        }
    }

}
