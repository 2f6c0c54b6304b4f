/*
 * Holds small handlers for this mode's server messages. Each one casts the message, ignores other
 * types, and writes to PlayerDataPool or fires an event. They cover the zone ids and time, the
 * game stage, the player list, the start countdown, an effect flag, a RuMo update notice and the
 * fly toggle. The player list handler rebuilds ChiJiPlayerList from scratch, and
 * GC_ChiJiPlayerDie_Handler then edits that list in place.
 */
using Lidgren.Network;
using static Shark.GC_DispatchEventList.GC_SearchFriend_Ret;

namespace Shark
{
    public class GC_UpdateChiJiSuoQuan_Handler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_UpdateChiJiSuoQuan msgData = msg as GC_UpdateChiJiSuoQuan;
            if (msgData == null)
            {
                return;
            }
            // All three values are stored before ShowChiJiSceneEffect and the event run, so both
            // read this message's ids and time.
            GameManager.gameManager.PlayerDataPool.ChiJiNowQuanId = msgData.NowQuanId;
            GameManager.gameManager.PlayerDataPool.ChiJiNextQuanId = msgData.NextQuanId;
            GameManager.gameManager.PlayerDataPool.ChiJiQuanTime = msgData.ServerTime;  
            GameManager.gameManager.ShowChiJiSceneEffect();
            CEventManager.Instance.FireEvent(EEventType.Event_UpdateSuoQuan);
        }
    }


    public class GC_UpdateChiJiGameStage_Handler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_UpdateChiJiGameStage msgData = msg as GC_UpdateChiJiGameStage;
            if (msgData == null)
            {
                return;
            }


            // Stage time and id are stored before the event, which also carries the time as its
            // argument.
            GameManager.gameManager.PlayerDataPool.ChiJiStageTime = msgData.Time;
            GameManager.gameManager.PlayerDataPool.ChiJiStageId = msgData.Stage;
            CEventManager.Instance.FireEvent(EEventType.Event_UpdateChiJiGameStage, msgData.Time);
        }
    }

    public class GC_InitChiJiPlayerList_Handler
    {//显示吃鸡杀敌排行榜 
        public static void Execute(object msg, NetConnection conn)
        {
            GC_InitChiJiPlayerList msgData = msg as GC_InitChiJiPlayerList;
            if (msgData == null)
            {
                return;
            }

            // The list is cleared and rebuilt, so any deaths or kills recorded earlier by the
            // death handler are replaced by this message's values.
            GameManager.gameManager.PlayerDataPool.ChiJiPlayerList.Clear();
            // The message holds parallel lists read at the same index i. PlayerGuid's count sets
            // the loop, so every other list must have at least that many entries. For example, two
            // guids build two entries, pairing PlayerName[0] with PlayerGuid[0] and so on.
            for (int i = 0; i < msgData.PlayerGuid.Count; i++)
            {
                ChiJiPlayerInfo info = new ChiJiPlayerInfo();
                info.PlayerGuid = msgData.PlayerGuid[i];
                info.PlayerName = msgData.PlayerName[i];
                info.KillNum = msgData.PlayerKillNum[i];
                info.IsDie = msgData.PlayerIsDie[i];
                info.IsRuMo = msgData.PlayerIsRuMo[i];
                info.WorldName = msgData.PlayerWorldName[i];
                info.CombatPower = msgData.PlayerCombatPower[i];
                GameManager.gameManager.PlayerDataPool.ChiJiPlayerList.Add(info);
            }
            CEventManager.Instance.FireEvent(EEventType.Event_RefreshLiveData);       
        }
    }

    public class GC_ChiJiStartCountDown_Handler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_ChiJiStartcountDown msgData = msg as GC_ChiJiStartcountDown;
            if (msgData == null)
            {
                return;
            }

            CEventManager.Instance.FireEvent(EEventType.Event_ChiJiStartCountDown, msgData.Time);
        }
    }

    public class GC_AddChiJiEffect_Handler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_AddChiJiEffect msgData = msg as GC_AddChiJiEffect;
            if (msgData == null)
            {
                return;
            }
            // Only the flag is stored and no event is fired, so anything that shows it must read
            // IsChiJiZhongDu itself.
            GameManager.gameManager.PlayerDataPool.IsChiJiZhongDu = msgData.bFlag;

        }
    }

    public class GC_UpdateRuMoInfo_Handler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_UpdateRuMoInfo msgData = msg as GC_UpdateRuMoInfo;
            if (msgData == null)
            {
                return;
            }
            // No field of the message is read; it only triggers the event.
            CEventManager.Instance.FireEvent(EEventType.Event_UpdateRuMoInfo);
        }
    }

    public class GC_ChiJiFly_Handler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            GC_ChiJiFly msgDatat = msg as GC_ChiJiFly;

            if (msgDatat == null)
                return;

            // True sets IsCanFly, switches the main player's model when a main player exists, and
            // fires a refresh event. False only clears IsCanFly and fires nothing.
            if (msgDatat.bFly == true)
            {
                GameManager.gameManager.PlayerDataPool.IsCanFly = true;
                Games.LogicObj.Obj_MainPlayer mMainPlayer = ObjManager.GetInstance().MainPlayer;
                if (mMainPlayer)
                {
                    mMainPlayer.ChangeFlyModelClick();
                }
                CEventManager.Instance.FireEvent(EEventType.Event_Chiji_Fly_Refresh);
            }
            else
            {
                GameManager.gameManager.PlayerDataPool.IsCanFly = false;
            }
        }
    }
}
