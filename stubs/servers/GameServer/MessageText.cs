// Stands in for the game server: writes a message as one log line (opcode, type, then each
// protobuf member as name=value in tag order) and does its protobuf-net (de)serialization.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using ProtoBuf;

namespace GameServer
{
    public static class MessageText
    {
        public static byte[] Serialize(object msg)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                Serializer.NonGeneric.Serialize(stream, msg);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// A received frame: its opcode, the type the opcode names and the fields it decodes to.
        /// </summary>
        public static string Describe(ushort opcode, Type type, byte[] body)
        {
            if (type == null)
            {
                return "opcode=" + opcode + " type=? bytes=" + body.Length;
            }
            object msg;
            try
            {
                using (MemoryStream stream = new MemoryStream(body))
                {
                    msg = Serializer.NonGeneric.Deserialize(type, stream);
                }
            }
            catch (Exception e)
            {
                return "opcode=" + opcode + " type=" + TypeName(type) + " bytes=" + body.Length + " error=" + Quote(e.Message);
            }
            return Describe(opcode, msg);
        }

        public static string Describe(ushort opcode, object msg)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("opcode=").Append(opcode).Append(" type=").Append(TypeName(msg.GetType()));
            string fields = Fields(msg);
            if (fields.Length > 0)
            {
                sb.Append(' ').Append(fields);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Shark.GC_DispatchEventList.GC_AddFriend for a nested class (the form scripts use).
        /// </summary>
        public static string TypeName(Type type)
        {
            return type.FullName.Replace('+', '.');
        }

        /// <summary>
        /// The protobuf members of a message, in tag order.
        /// </summary>
        private static List<MemberInfo> Members(Type type)
        {
            return type.GetMembers(BindingFlags.Public | BindingFlags.Instance)
                .Where(m => (m is FieldInfo || m is PropertyInfo) && m.GetCustomAttribute<ProtoMemberAttribute>() != null)
                .OrderBy(m => m.GetCustomAttribute<ProtoMemberAttribute>().Tag)
                .ToList();
        }

        private static string Fields(object msg)
        {
            List<string> parts = new List<string>();
            foreach (MemberInfo m in Members(msg.GetType()))
            {
                object value = m is FieldInfo ? ((FieldInfo)m).GetValue(msg) : ((PropertyInfo)m).GetValue(msg);
                parts.Add(m.Name + "=" + Value(value));
            }
            return string.Join(" ", parts);
        }

        private static string Value(object value)
        {
            if (value == null)
            {
                return "null";
            }
            if (value is string)
            {
                return Quote((string)value);
            }
            if (value is bool)
            {
                return (bool)value ? "true" : "false";
            }
            if (value is byte[])
            {
                return Convert.ToBase64String((byte[])value);
            }
            if (value is Enum)
            {
                return value.ToString();
            }
            if (value is IFormattable)
            {
                return ((IFormattable)value).ToString(null, CultureInfo.InvariantCulture);
            }
            if (value is IEnumerable)
            {
                List<string> items = new List<string>();
                foreach (object item in (IEnumerable)value)
                {
                    items.Add(Value(item));
                }
                return "[" + string.Join(", ", items) + "]";
            }
            return "{" + Fields(value) + "}";
        }

        private static string Quote(string s)
        {
            return "\"" + s.Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\n", "\\n") + "\"";
        }
    }
}
