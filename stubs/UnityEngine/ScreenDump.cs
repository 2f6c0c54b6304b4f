// Stands in for the Unity engine's renderer: the visible screen written as text, each active object
// by its hierarchy path with the public 'text' and 'spriteName' of its components (and whether one
// has an 'onClick' to call), to the file named by GAME_SCREEN_DUMP (appended) or to standard output.
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Builds the whole dump in one buffer, framed by a header with the frame count and the time
    /// (two decimals, invariant culture), before writing it out at once. Each member is read by
    /// reflection, a public non-indexed property first and else a public field; a getter that
    /// throws drops that member. Values are escaped so that quotes, backslashes and newlines stay
    /// on one line. Children are buffered first, so a blank object and its subtree are left out
    /// together.
    /// </summary>
    internal static class ScreenDump
    {
        private static readonly string[] s_Shown = { "text", "spriteName" };

        internal static void Write()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("--- screen (frame " + Time.frameCount + ", time " + Time.time.ToString("F2", System.Globalization.CultureInfo.InvariantCulture) + ") ---");
            foreach (Transform root in SceneRoots.Roots())
            {
                Write(root, sb);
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

        // an active object and its active children, one a line; a blank child that a placeholder made
        // on demand is left out when nothing in it shows a text or a sprite
        private static bool Write(Transform t, StringBuilder sb)
        {
            GameObject go = t.gameObject;
            if (go.m_Destroyed || !go.m_ActiveSelf)
            {
                return false;
            }
            StringBuilder line = new StringBuilder(SceneRoots.PathOf(t));
            bool shows = false;
            bool clickable = false;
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
                    if (Read(c, member, out value) && !string.IsNullOrEmpty(Escape(value)))
                    {
                        line.Append("  ").Append(member).Append("=\"").Append(Escape(value)).Append('"');
                        shows = true;
                    }
                }
                object click;
                if (!clickable && Read(c, "onClick", out click) && click != null && !(click is ICollection && ((ICollection)click).Count == 0))
                {
                    clickable = true;
                }
            }
            if (clickable)
            {
                line.Append("  (clickable)");
                shows = true;
            }
            StringBuilder children = new StringBuilder();
            foreach (Transform child in t.m_Children.ToArray())
            {
                shows |= Write(child, children);
            }
            if (shows || !go.m_Blank)
            {
                sb.Append(line).AppendLine().Append(children);
            }
            return shows || !go.m_Blank;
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
