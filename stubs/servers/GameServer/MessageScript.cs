// Stands in for the game server: the script of messages it sends to each connection.
// One line a step; blank lines and lines starting with '#' are skipped.
//   wait TYPE                      wait until the client has sent a message of TYPE
//   TYPE field=value field=value   send a TYPE with these fields set (the others keep their defaults)
// TYPE is a message class by its name (GC_LOGIN_RET), or by its outer classes where the name alone
// is not unique (GC_DispatchEventList.GC_AddFriend, Shark.GC_DispatchEventList.GC_AddFriend).
// A field is a protobuf member of the message; a path reaches into members and lists
// (FriendUnit.Member.Name=Li, CharLst[0].CharGuid=5); a list of numbers or strings takes
// comma-separated values (ItemId=1,2,3). A value with spaces is written in double quotes
// (Name="Li Lei"; \" and \\ inside). Enums take a name or a number. A message member takes {}
// for a message with no field set (PetData={}).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using ixlavo.hotfix;

namespace GameServer
{
    public class MessageScript
    {
        public class Step
        {
            /// <summary>
            /// Set on a wait line: the type the client must send before the script goes on.
            /// </summary>
            public Type WaitFor;
            public Type Send;
            public List<KeyValuePair<string, string>> Fields = new List<KeyValuePair<string, string>>();

            /// <summary>
            /// A fresh message of the line's type with its fields set.
            /// </summary>
            public object Build()
            {
                object msg = Activator.CreateInstance(Send);
                foreach (KeyValuePair<string, string> field in Fields)
                {
                    SetPath(msg, field.Key, field.Value);
                }
                return msg;
            }
        }

        public readonly List<Step> Steps = new List<Step>();

        public static MessageScript Load(string file, MessageInit messages)
        {
            Dictionary<string, List<Type>> names = MessageNames(messages);
            MessageScript script = new MessageScript();
            string[] lines = File.ReadAllLines(file);
            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i].Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }
                try
                {
                    List<string> tokens = Tokens(line);
                    Step step = new Step();
                    if (tokens[0] == "wait")
                    {
                        if (tokens.Count != 2)
                        {
                            throw new FormatException("wait takes one message type");
                        }
                        step.WaitFor = FindType(names, tokens[1]);
                    }
                    else
                    {
                        step.Send = FindType(names, tokens[0]);
                        for (int t = 1; t < tokens.Count; t++)
                        {
                            int eq = tokens[t].IndexOf('=');
                            if (eq <= 0)
                            {
                                throw new FormatException("'" + tokens[t] + "' is not field=value");
                            }
                            step.Fields.Add(new KeyValuePair<string, string>(tokens[t].Substring(0, eq), tokens[t].Substring(eq + 1)));
                        }
                        // Built once here so that a wrong field or value stops the server at start.
                        step.Build();
                    }
                    script.Steps.Add(step);
                }
                catch (Exception e)
                {
                    throw new FormatException(file + ":" + (i + 1) + ": " + (e.InnerException ?? e).Message);
                }
            }
            return script;
        }

        /// <summary>
        /// Every message type (one with an opcode) under each name a script may give it.
        /// </summary>
        private static Dictionary<string, List<Type>> MessageNames(MessageInit messages)
        {
            Dictionary<string, List<Type>> names = new Dictionary<string, List<Type>>();
            foreach (Type type in typeof(MessageInit).Assembly.GetTypes())
            {
                if (messages.GetOpcode(type) == 0)
                {
                    continue;
                }
                // Shark.A.B.C is known as C, B.C, A.B.C and Shark.A.B.C.
                string[] parts = MessageText.TypeName(type).Split('.');
                for (int i = parts.Length - 1; i >= 0; i--)
                {
                    string name = string.Join(".", parts, i, parts.Length - i);
                    List<Type> list;
                    if (!names.TryGetValue(name, out list))
                    {
                        list = new List<Type>();
                        names.Add(name, list);
                    }
                    list.Add(type);
                }
            }
            return names;
        }

        private static Type FindType(Dictionary<string, List<Type>> names, string name)
        {
            List<Type> list;
            if (!names.TryGetValue(name, out list))
            {
                throw new FormatException("no message type " + name);
            }
            if (list.Count > 1)
            {
                throw new FormatException(name + " names several message types: " + string.Join(", ", list.Select(MessageText.TypeName)));
            }
            return list[0];
        }

        private static List<string> Tokens(string line)
        {
            List<string> tokens = new List<string>();
            StringBuilder sb = new StringBuilder();
            bool quoted = false;
            bool inToken = false;
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                if (quoted)
                {
                    if (c == '\\' && i + 1 < line.Length)
                    {
                        char n = line[++i];
                        sb.Append(n == 'n' ? '\n' : n);
                    }
                    else if (c == '"')
                    {
                        quoted = false;
                    }
                    else
                    {
                        sb.Append(c);
                    }
                }
                else if (c == '"')
                {
                    quoted = true;
                    inToken = true;
                }
                else if (char.IsWhiteSpace(c))
                {
                    if (inToken)
                    {
                        tokens.Add(sb.ToString());
                        sb.Clear();
                        inToken = false;
                    }
                }
                else
                {
                    sb.Append(c);
                    inToken = true;
                }
            }
            if (quoted)
            {
                throw new FormatException("unclosed quote");
            }
            if (inToken)
            {
                tokens.Add(sb.ToString());
            }
            return tokens;
        }

        /// <summary>
        /// Sets the member that path names under msg (a.b[2].c), making the messages and list
        /// entries on the way.
        /// </summary>
        private static void SetPath(object msg, string path, string text)
        {
            string[] parts = path.Split('.');
            object target = msg;
            for (int i = 0; i < parts.Length; i++)
            {
                string part = parts[i];
                int index = -1;
                int bracket = part.IndexOf('[');
                if (bracket >= 0)
                {
                    if (!part.EndsWith("]") || !int.TryParse(part.Substring(bracket + 1, part.Length - bracket - 2), out index) || index < 0)
                    {
                        throw new FormatException("bad index in " + path);
                    }
                    part = part.Substring(0, bracket);
                }
                MemberInfo member = target.GetType().GetMember(part, BindingFlags.Public | BindingFlags.Instance)
                    .FirstOrDefault(m => m is FieldInfo || (m is PropertyInfo && ((PropertyInfo)m).CanWrite));
                if (member == null)
                {
                    throw new FormatException(MessageText.TypeName(target.GetType()) + " has no field " + part);
                }
                Type memberType = member is FieldInfo ? ((FieldInfo)member).FieldType : ((PropertyInfo)member).PropertyType;
                bool last = i == parts.Length - 1;
                if (index < 0)
                {
                    if (last)
                    {
                        SetMember(target, member, Parse(memberType, text));
                        return;
                    }
                    target = GetOrMake(target, member, memberType);
                    continue;
                }
                IList list = (IList)GetOrMake(target, member, memberType);
                Type elementType = memberType.IsArray ? memberType.GetElementType() : memberType.GetGenericArguments()[0];
                while (list.Count <= index)
                {
                    list.Add(IsPlain(elementType) ? Default(elementType) : Activator.CreateInstance(elementType));
                }
                if (last)
                {
                    list[index] = Parse(elementType, text);
                    return;
                }
                target = list[index];
            }
        }

        private static object GetOrMake(object target, MemberInfo member, Type memberType)
        {
            object value = member is FieldInfo ? ((FieldInfo)member).GetValue(target) : ((PropertyInfo)member).GetValue(target);
            if (value == null)
            {
                value = Activator.CreateInstance(memberType);
                SetMember(target, member, value);
            }
            return value;
        }

        private static void SetMember(object target, MemberInfo member, object value)
        {
            if (member is FieldInfo)
            {
                ((FieldInfo)member).SetValue(target, value);
            }
            else
            {
                ((PropertyInfo)member).SetValue(target, value);
            }
        }

        private static bool IsPlain(Type type)
        {
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal);
        }

        private static object Default(Type type)
        {
            return type.IsValueType ? Activator.CreateInstance(type) : null;
        }

        private static object Parse(Type type, string text)
        {
            Type inner = Nullable.GetUnderlyingType(type);
            if (inner != null)
            {
                return text == "null" ? null : Parse(inner, text);
            }
            if (type == typeof(string))
            {
                return text;
            }
            if (type.IsEnum)
            {
                return Enum.Parse(type, text);
            }
            if (type == typeof(bool))
            {
                return text == "1" || bool.Parse(text == "0" ? "false" : text);
            }
            if (type.IsPrimitive || type == typeof(decimal))
            {
                return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
            }
            if (type == typeof(byte[]))
            {
                return Convert.FromBase64String(text);
            }
            if (text == "{}" && !typeof(IList).IsAssignableFrom(type))
            {
                return Activator.CreateInstance(type);
            }
            if (typeof(IList).IsAssignableFrom(type) && type.IsGenericType && IsPlain(type.GetGenericArguments()[0]))
            {
                IList list = (IList)Activator.CreateInstance(type);
                foreach (string item in text.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    list.Add(Parse(type.GetGenericArguments()[0], item.Trim()));
                }
                return list;
            }
            throw new FormatException("cannot set a " + type.Name + " from '" + text + "'; name its members instead");
        }
    }
}
