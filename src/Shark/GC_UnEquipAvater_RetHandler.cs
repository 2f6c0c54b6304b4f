/*
 * Execute has an empty body, so this message causes no change.
 */
using Games.GlobeDefine;
using Games.LogicObj;
using Games.Scene;
using Games.Item;
using Lidgren.Network;
namespace Shark
{ 
    public class GC_UnEquipAvater_RetHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {
        }
    }
}
