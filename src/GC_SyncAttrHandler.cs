/*
 * Copies each optional player attribute that the server marked as specified into the shared player
 * data pool, and fires the event or chat message tied to it. Fields are handled independently, so
 * one message may update any mix of them, and unspecified fields keep their previous values.
 */
using Lidgren.Network;

public class GC_SyncAttrHandler
{
    public static void Execute( object msg, NetConnection conn )
    {
        Shark.GC_SyncAttr syncAttr = msg as Shark.GC_SyncAttr;

        if (syncAttr == null)
        {
            return;
        }

        if (syncAttr.ApSpecified)
        {
            GameManager.gameManager.PlayerDataPool.AttrData.CurAp = syncAttr.Ap;
            CEventManager.Instance.FireEvent(EEventType.ET_UpdateAndroidSpirit);
        }
        if (syncAttr.WarpathSpecified)
        {
            GameManager.gameManager.PlayerDataPool.AttrData.Warpath = syncAttr.Warpath;
        }
        // The killer name is both announced in chat and stored; the victim name and PK value below
        // are only announced.
        if (syncAttr.KillerNameSpecified)
        {
            GameManager.gameManager.ChatManager.AddPersonMessage(Shark.ESystemMessageType.Message4, syncAttr.KillerName, null, null);
            GameManager.gameManager.PlayerDataPool.KillerName = syncAttr.KillerName;
        }
        if (syncAttr.VictimNameSpecified)
        {
            GameManager.gameManager.ChatManager.AddPersonMessage(Shark.ESystemMessageType.Message6, syncAttr.VictimName, null, null);
        }
        if (syncAttr.PkValueSpecified)
        {
            GameManager.gameManager.ChatManager.AddPersonMessage(Shark.ESystemMessageType.Message7, syncAttr.PkValue, null, null);

        }
        if (syncAttr.ServerLevelSpecified)
        {
            GameManager.gameManager.PlayerDataPool.ServerLevel = syncAttr.ServerLevel;
            CEventManager.Instance.FireEvent(EEventType.ET_AddServerLevelTips);
        }
        if (syncAttr.LastDeathTimeSpecified)
        {
            GameManager.gameManager.PlayerDataPool.LastDeathTime = syncAttr.LastDeathTime;
        }
        if (syncAttr.SilenceTimeSpecified)
        {
            GameManager.gameManager.PlayerDataPool.SilenceTime = syncAttr.SilenceTime;
        }

        if (syncAttr.WingIdSpecified)
        {
            GameManager.gameManager.PlayerDataPool.WingData.WingId = syncAttr.WingId;

            // The wing id is also copied onto the main player's base attributes when a main player
            // exists, so both copies hold the same value.
            if (Singleton<ObjManager>.Instance.MainPlayer != null)
            {
                Singleton<ObjManager>.Instance.MainPlayer.BaseAttr.WingId = syncAttr.WingId;
            }

        }

        if (syncAttr.ScenePointSpecified)
        {
            GameManager.gameManager.PlayerDataPool.ScenePoint = syncAttr.ScenePoint;
            CEventManager.Instance.FireEvent(EEventType.ET_ChallengeDataRefreash);

            // ET_ChallengeReward carries true once ScenePoint reaches 100; for example, 99 sends
            // false and 100 sends true.
            CEventManager.Instance.FireEvent<bool>(EEventType.ET_ChallengeReward, syncAttr.ScenePoint >= 100);
        }

        // The scene time is passed on as it arrives and is not stored.
        if (syncAttr.LevenSceneTimeSpecified)
        {
            CEventManager.Instance.FireEvent<long>(EEventType.ET_ShowChallengeBossTime, (syncAttr.LevenSceneTime));
        } 
    }

}
