/*
 * Casts the incoming object to Msg_Lua and does nothing else with it.
 */
namespace Shark
{
    using static Shark.GC_DispatchEventList.GC_SearchFriend_Ret;
    using Lidgren.Network;

    public class Msg_LuaHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
            Msg_Lua msgData = msg as Msg_Lua;
        }
    }
}
