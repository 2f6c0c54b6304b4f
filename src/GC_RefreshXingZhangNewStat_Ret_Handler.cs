/*
 * Execute has an empty body, so this message changes nothing.
 */
using Shark;
using Lidgren.Network;

/// <summary>
/// 刷新新属性结果
/// </summary>
class GC_RefreshXingZhangNewStat_Ret_Handler
{
    public static void Execute(object msg, NetConnection conn)
    {
    }
}
