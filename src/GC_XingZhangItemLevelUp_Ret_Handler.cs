/*
 * Execute has an empty body, so this result changes nothing.
 */
using Lidgren.Network;
using Shark;

/// <summary>
/// 星阵刻印升级结果
/// </summary>
class GC_XingZhangItemLevelUp_Ret_Handler
{
    public static void Execute(object msg, NetConnection conn)
    {
    }
}
