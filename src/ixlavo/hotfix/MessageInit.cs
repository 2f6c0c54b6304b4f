/*
 * Builds a two-way map between message opcodes and hotfix types marked with MessageAttribute, and
 * registers each ProtoContract type with the protobuf type registry. GetOpcode and GetType then
 * look the map up in either direction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ProtoBuf;
using Shark;
using ixlavo;
using ixlavo.main;

namespace ixlavo.hotfix
{
    public class MessageInit: ComponentBase
    {

        /// <summary>
        /// A DoubleMap allows lookup both by opcode and by type.
        /// </summary>
        private readonly DoubleMap<ushort, Type> opcodeTypes = new DoubleMap<ushort, Type>();

        public override void Awake()
        {
            List<Type> types = Game.Hotfix.GetHotfixTypes();

            foreach (Type type in types)
            {
                // Inherited attributes are ignored, and only the first MessageAttribute found is
                // used.
                object[] attrs = type.GetCustomAttributes(typeof(MessageAttribute), false);
                if (attrs.Length == 0)
                {
                    continue;
                }

                MessageAttribute messageAttribute = attrs[0] as MessageAttribute;
                if (messageAttribute == null)
                {
                    continue;
                }

                opcodeTypes.Add(messageAttribute.Opcode, type);
            }

            foreach (Type type in types)
            {
                if (type.GetCustomAttributes(typeof(ProtoContractAttribute), false).Length == 0)
                {
                    continue;
                }

                string name = type.FullName;
                // Names without '/' are registered as "Shark." plus the short name, so a type
                // named Foo becomes Shark.Foo whatever its namespace.
                if (!type.Name.Contains("/"))
                {
                    name = "Shark." + type.Name;
                }
                ProtoBuf.PType.RegisterType(name, type);
            }
           
        }

        public ushort GetOpcode(Type type)
        {
            return this.opcodeTypes.GetKeyByValue(type);
        }

        public Type GetType(ushort opcode)
        {
            return this.opcodeTypes.GetValueByKey(opcode);
        }
        
    }
}
