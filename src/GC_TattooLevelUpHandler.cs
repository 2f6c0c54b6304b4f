/// <summary>
/// Stores the new tattoo level in PlayerDataPool and fires TattooLevelChange with it. If an
/// UpAndRedPointManager exists, it then re-checks equipment red points, in that order.
/// </summary>
public class GC_TattooLevelUpHandler
{
    static public void Execute(object msg, Lidgren.Network.NetConnection conn)
    {
        Shark.GC_DispatchEventList.GC_TattooLeveUp rec = msg as Shark.GC_DispatchEventList.GC_TattooLeveUp;

        if (rec == null)
            return;
        GameManager.gameManager.PlayerDataPool.TattoolLvl = rec.TattooLevel;
        CEventManager.Instance.FireEvent<int>(EEventType.TattooLevelChange, rec.TattooLevel);
        if (GameManager.gameManager.UpAndRedPointManager != null)
        {
            GameManager.gameManager.UpAndRedPointManager.CheckEquipRedPoint();
        }
    }
}
