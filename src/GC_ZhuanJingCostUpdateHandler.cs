/// <summary>
/// Ignores msg entirely and, on every call, fires ZhuanJingCostUpdate and then CheckZhuanjing.
/// </summary>
public class GC_ZhuanJingCostUpdateHandler
{
    public static void Execute(object msg, Lidgren.Network.NetConnection conn)
    {
        CEventManager.Instance.FireEvent(EEventType.ZhuanJingCostUpdate); //通知角色界面转精武魂 天赋石之光 资源不足情况
        CEventManager.Instance.FireEvent(EEventType.CheckZhuanjing);
    }
}
