/*
 * Copies the current stage, experience, monster count and battle flag from the sync message into
 * JuHunCSData. It then fires FightingJuHunCopySceneBool with the battle flag, followed by
 * SyncJuHunCopySceneData. All four fields are written before either event fires, so handlers of
 * both events read the complete new state rather than a partly updated one.
 */
using Lidgren.Network;
using Shark;
public class GC_SyncJuHunCopySceneDate_Ask_Handler
{
    public static void Execute(object msg, NetConnection conn)
    {
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_SyncJuHunCopySceneDate_Ask gC_SyncJuHunCopySceneDate_Ask;
        if ((gC_SyncJuHunCopySceneDate_Ask = (msg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_SyncJuHunCopySceneDate_Ask)) != null)
        {
            GameManager.gameManager.PlayerDataPool.JuHunCSData.Stage = gC_SyncJuHunCopySceneDate_Ask.CurStage;
            GameManager.gameManager.PlayerDataPool.JuHunCSData.Exp = gC_SyncJuHunCopySceneDate_Ask.Exp;
            GameManager.gameManager.PlayerDataPool.JuHunCSData.MonNum = gC_SyncJuHunCopySceneDate_Ask.MonNum;
            GameManager.gameManager.PlayerDataPool.JuHunCSData.IsBattle = gC_SyncJuHunCopySceneDate_Ask.IsBattle;
            CEventManager.Instance.FireEvent(EEventType.FightingJuHunCopySceneBool, gC_SyncJuHunCopySceneDate_Ask.IsBattle);
            CEventManager.Instance.FireEvent(EEventType.SyncJuHunCopySceneData);
        }
    }
}
