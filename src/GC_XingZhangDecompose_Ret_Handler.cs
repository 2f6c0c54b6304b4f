/*
 * Execute has an empty body, so this result changes nothing.
 */
using Lidgren.Network;
using Shark;

/// <summary>
/// 星阵刻印分解结果
/// </summary>
class GC_XingZhangDecompose_Ret_Handler
{
    public static void Execute(object msg, NetConnection conn)
    {
    }
}
