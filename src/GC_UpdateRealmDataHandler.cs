/// <summary>
/// Overwrites realm data from the sync message, casting the raw level ints to eBigLevel and
/// eSmallLevel and passing false first. Then, when a main player exists, it refreshes the player's
/// team info and runs its realm-level change hook.
/// </summary>
public class GC_UpdateRealmDataHandler
{
    static public void Execute(object msg, Lidgren.Network.NetConnection conn)
    {
        Shark.GC_DispatchEventList.GC_UpdateRealmData rec = msg as Shark.GC_DispatchEventList.GC_UpdateRealmData;

        if (rec == null)
            return;

        GameManager.gameManager.PlayerDataPool.RealmData.UpdateData(false,
            (Shark.eBigLevel)rec.bigLevel, (Shark.eSmallLevel)rec.smallLevel, rec.exp, rec.addExp);
        if (Singleton<ObjManager>.Instance.MainPlayer != null)
        {
            Singleton<ObjManager>.Instance.MainPlayer.UpdatePlayerTeamInfo();

            Singleton<ObjManager>.Instance.MainPlayer.OnRealmLevelChange();
        }
    }
}
