// Stands in for the Unity engine's renderer: the visible screen written as text, each active object
// by its hierarchy path with the public 'text' and 'spriteName' of its components, to the file named
// by GAME_SCREEN_DUMP (appended) or to standard output.
using System;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    internal static class ScreenDump
    {
        private static readonly string[] s_Shown = { "text", "spriteName" };

        internal static void Write()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("--- screen (frame " + Time.frameCount + ", time " + Time.time.ToString("F2", System.Globalization.CultureInfo.InvariantCulture) + ") ---");
            foreach (GameObject go in SceneRoots.AllActiveObjects())
            {
                sb.Append(SceneRoots.PathOf(go.transform));
                foreach (Component c in go.m_Components.ToArray())
                {
                    Behaviour b = c as Behaviour;
                    if (c is Transform || c.m_Destroyed || (b != null && !b.m_Enabled))
                    {
                        continue;
                    }
                    foreach (string member in s_Shown)
                    {
                        object value;
                        if (Read(c, member, out value))
                        {
                            sb.Append("  ").Append(member).Append("=\"").Append(Escape(value)).Append('"');
                        }
                    }
                }
                sb.AppendLine();
            }
            sb.AppendLine("--- end of screen ---");
            string file = Environment.GetEnvironmentVariable("GAME_SCREEN_DUMP");
            if (string.IsNullOrEmpty(file))
            {
                Console.Out.Write(sb.ToString());
                Console.Out.Flush();
            }
            else
            {
                File.AppendAllText(file, sb.ToString());
            }
        }

        private static bool Read(Component c, string member, out object value)
        {
            value = null;
            Type t = c.GetType();
            PropertyInfo p = t.GetProperty(member, BindingFlags.Instance | BindingFlags.Public);
            if (p != null && p.CanRead && p.GetIndexParameters().Length == 0)
            {
                try
                {
                    value = p.GetValue(c, null);
                }
                catch (Exception)
                {
                    return false;
                }
                return true;
            }
            FieldInfo f = t.GetField(member, BindingFlags.Instance | BindingFlags.Public);
            if (f != null)
            {
                value = f.GetValue(c);
                return true;
            }
            return false;
        }

        private static string Escape(object value)
        {
            if (value == null)
            {
                return "";
            }
            return value.ToString().Replace("\\", "\\\\").Replace("\"", "\\\"").Replace("\n", "\\n").Replace("\r", "");
        }
    }
}
