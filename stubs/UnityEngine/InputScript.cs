// Stands in for the Unity engine's input: the file named by GAME_INPUT_SCRIPT is played by the frame
// loop, one command a line: 'click PATH', 'type PATH TEXT', 'wait N' (seconds of game time), 'dump'
// (writes the screen) and 'quit' (ends the run). With no script there is no input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    internal static class InputScript
    {
        private static Queue<string> s_Lines;
        private static float s_WaitUntil = -1f;
        // a 'type' in progress: the object, its text, and how far it has gone
        private static GameObject s_Typing;
        private static string s_TypedText;
        private static int s_TypeStage;

        private static void Load()
        {
            s_Lines = new Queue<string>();
            string file = Environment.GetEnvironmentVariable("GAME_INPUT_SCRIPT");
            if (string.IsNullOrEmpty(file))
            {
                return;
            }
            if (!File.Exists(file))
            {
                Debug.LogError("[Input] no input script at " + file);
                return;
            }
            foreach (string line in File.ReadAllLines(file))
            {
                string l = line.Trim();
                if (l.Length > 0 && !l.StartsWith("#", StringComparison.Ordinal))
                {
                    s_Lines.Enqueue(l);
                }
            }
        }

        // plays commands at the start of a frame: at most one click or typing step a frame
        internal static void BeginFrame()
        {
            if (s_Lines == null)
            {
                Load();
            }
            if (s_Typing != null)
            {
                ContinueTyping();
                return;
            }
            if (s_WaitUntil >= 0f)
            {
                if (Time.time < s_WaitUntil)
                {
                    return;
                }
                s_WaitUntil = -1f;
            }
            while (s_Lines.Count > 0)
            {
                string line = s_Lines.Dequeue();
                int space = line.IndexOf(' ');
                string command = space < 0 ? line : line.Substring(0, space);
                string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
                switch (command)
                {
                    case "click":
                        Click(rest);
                        return;
                    case "type":
                        StartTyping(rest);
                        return;
                    case "wait":
                        float seconds;
                        if (!float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                        {
                            Debug.LogError("[Input] bad wait: " + line);
                            continue;
                        }
                        s_WaitUntil = Time.time + seconds;
                        return;
                    case "dump":
                        ScreenDump.Write();
                        continue;
                    case "quit":
                        Console.Out.WriteLine("[Input] quit");
                        PlayerLoop.RequestQuit();
                        s_Lines.Clear();
                        return;
                    default:
                        Debug.LogError("[Input] unknown command: " + line);
                        continue;
                }
            }
        }

        // typed text lasts one frame
        internal static void EndFrame()
        {
            if (s_TypeStage == 2)
            {
                Input.inputString = "";
            }
        }

        private static GameObject Target(string path)
        {
            Transform t = SceneRoots.FindByPath("/" + path.Trim('/'));
            return t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
        }

        private static void Click(string path)
        {
            GameObject go = Target(path);
            if (go == null)
            {
                Debug.LogError("[Input] click " + path + ": no active object there");
                return;
            }
            Console.Out.WriteLine("[Input] click " + path);
            Messages.Send(go, "OnPress", true, true);
            Messages.Send(go, "OnPress", false, true);
            Messages.Send(go, "OnClick", null, true);
        }

        // 'type PATH TEXT': the longest start of the words that names an active object is PATH
        private static void StartTyping(string rest)
        {
            string[] words = rest.Split(' ');
            for (int n = words.Length; n >= 1; n--)
            {
                string path = string.Join(" ", words, 0, n);
                GameObject go = Target(path);
                if (go == null)
                {
                    continue;
                }
                Console.Out.WriteLine("[Input] type " + path);
                s_Typing = go;
                s_TypedText = n < words.Length ? string.Join(" ", words, n, words.Length - n) : "";
                s_TypeStage = 1;
                Messages.Send(go, "OnSelect", true, true);
                return;
            }
            Debug.LogError("[Input] type " + rest + ": no active object there");
        }

        // the frame after OnSelect(true) holds the text; the one after that sends OnSelect(false)
        private static void ContinueTyping()
        {
            if (s_TypeStage == 1)
            {
                s_TypeStage = 2;
                Input.inputString = s_TypedText;
                return;
            }
            GameObject go = s_Typing;
            s_Typing = null;
            s_TypedText = null;
            s_TypeStage = 0;
            Messages.Send(go, "OnSelect", false, true);
        }
    }
}
