/// <summary>
/// Passes a realm promotion reply whole to RealmData.Promote, ignoring messages of any other type.
/// </summary>
public class GC_RealmPromote_RetHandler
{
    static public void Execute(object msg, Lidgren.Network.NetConnection conn)
    {
        Shark.GC_DispatchEventList.GC_RealmPromote_Ret rec = msg as Shark.GC_DispatchEventList.GC_RealmPromote_Ret;

        if (rec == null)
            return;

        GameManager.gameManager.PlayerDataPool.RealmData.Promote(rec);
    }
}
