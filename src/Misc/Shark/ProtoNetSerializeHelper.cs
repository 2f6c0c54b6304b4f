using System;
using System.Collections.Generic;

namespace Shark
{
    /// <summary>
    /// The catalogue of message codes and the types carried under them, filled by Serialize.Init.
    /// A code or a type is paired once: a second pairing of either is refused.
    /// </summary>
    public static class ProtoNetSerializeHelper
    {
        private static Dictionary<int, Type> s_IdToType = new Dictionary<int, Type>();
        private static Dictionary<Type, int> s_TypeToId = new Dictionary<Type, int>();

        public static bool RegisterIDName(int id, Type msgtype)
        {
            if (msgtype == null || s_IdToType.ContainsKey(id) || s_TypeToId.ContainsKey(msgtype))
            {
                return false;
            }
            s_IdToType.Add(id, msgtype);
            s_TypeToId.Add(msgtype, id);
            return true;
        }
    }
}
