// Stand-in for the type table of the hot-update runtime's protobuf layer. In the game the message
// classes live in a hot-update assembly that the runtime cannot reflect by itself, so MessageInit
// hands every [ProtoContract] type to PType.RegisterType under its name. Here the classes are
// ordinary .NET types that protobuf-net reads directly; the table only keeps the entries it is given.
using System;
using System.Collections.Generic;

namespace ProtoBuf
{
    public static class PType
    {
        private static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

        /// <summary>
        /// Keeps name -> type; a name given again points at the type given last.
        /// </summary>
        public static void RegisterType(string name, Type type)
        {
            lock (s_Types)
            {
                s_Types[name] = type;
            }
        }
    }
}
