/*
 * When a GC_FunctionPerpare_Ret arrives, ignores its contents and has the function-prepare manager
 * run CheckFuncPerpare again.
 */
using Shark;
using Lidgren.Network;
using Games;
using Games.GlobeDefine;
using Games.LogicObj;
public class GC_FunctionPerpare_Ret_Handler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_FunctionPerpare_Ret data = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_FunctionPerpare_Ret;
        if (data == null)
            return;
        GameManager.gameManager.FuncPerManager.CheckFuncPerpare();
    }
}
