/*
 * Acts on Ret_Type. A value of 1 shows tip 3241, then fires ArtifactEndSearch and
 * DailyRedPointRefresh. A value of 2 sets both artifact ids to 15 before closing UI 286 and
 * opening UI 247, so the opened UI can already read them. Any other value does nothing.
 */
using Shark;

public class GC_OpenShenWangShiLian_Handler
{
    public static void Execute(object msg, Lidgren.Network.NetConnection conn)
    {
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_OpenShenWangShiLian gC_OpenShenWangShiLian;
        if ((gC_OpenShenWangShiLian = (msg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_OpenShenWangShiLian)) != null)
        {
            switch (gC_OpenShenWangShiLian.Ret_Type)
            {
                case 1:
                    MessageTipManager.ShowTips(3241);

                    CEventManager.Instance.FireEvent(EEventType.ArtifactEndSearch);

                    CEventManager.Instance.FireEvent(EEventType.DailyRedPointRefresh);
                    break;

                case 2:
                    GameManager.gameManager.PlayerDataPool.ArtifactData.GetNewArtifactId = 15;
                    GameManager.gameManager.PlayerDataPool.ArtifactData.ShowArtifactId = 15;

                    UIManager.CloseUI(286, true, false, null);

                    UIManager.ShowUI(247);
                    break;

                default:
                    break;
            }
        }
    }
}
