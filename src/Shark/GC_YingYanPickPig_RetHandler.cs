/*
 * Execute has an empty body, so receiving this message changes nothing.
 */
using Games.GlobeDefine;
using Games.LogicObj;
using Games.Scene;
using Games.Item;
using Lidgren.Network;
namespace Shark
{ 
    public class GC_YingYanPickPig_RetHandler
    {
        public static void Execute(object msg, NetConnection conn)
        {

        }
    }
}
