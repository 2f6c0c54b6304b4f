/*
 * Updates the blessing store experience, current experience and level from optional fields,
 * writing each one only when its Specified flag is set. Level is applied only inside the Exp
 * branch. The final two refresh events fire for every message of this type.
 */
using Shark;


public class GC_LevelSealExp_Handler
{
    public static void Execute(object msg, Lidgren.Network.NetConnection conn)
    {
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_LevelSealExp gC_LevelSealExp;
        if ((gC_LevelSealExp = (msg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_LevelSealExp)) == null)
            return;

        // Read before any write, so ZufuChange reports the level held before this message.
        int oldLevel = GameManager.gameManager.PlayerDataPool.BlessingLevel;
        bool shengji = false;

        if (gC_LevelSealExp.StoreExpSpecified)
        {
            GameManager.gameManager.PlayerDataPool.BlessingExp = gC_LevelSealExp.StoreExp;
        }

        if (gC_LevelSealExp.ExpSpecified)
        {
            if (gC_LevelSealExp.LevelSpecified)
            {
                // The flag is set only on a strict increase. Stored 5 and received 6 gives true,
                // while 6 to 6 or 7 to 6 gives false, although the level is still written.
                if (GameManager.gameManager.PlayerDataPool.BlessingLevel < gC_LevelSealExp.Level)
                {
                    shengji = true;
                }
                GameManager.gameManager.PlayerDataPool.BlessingLevel = gC_LevelSealExp.Level;
            }
            GameManager.gameManager.PlayerDataPool.curBlessingExp = gC_LevelSealExp.Exp;
            CEventManager.Instance.FireEvent(EEventType.ZufuChange, gC_LevelSealExp.Exp, shengji, oldLevel);
            CEventManager.Instance.FireEvent(EEventType.UpdateZhufuxiaoguo);

            CEventManager.Instance.FireEvent(EEventType.UpdateZufu);
        }

        CEventManager.Instance.FireEvent(EEventType.UpdateZufuSHuben);
        CEventManager.Instance.FireEvent(EEventType.RefreshZufuRedPoint);
    }
}
