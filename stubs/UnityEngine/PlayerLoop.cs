// Stands in for the Unity engine's player loop: the host program calls PlayerLoop.RunFrame() once a
// frame; it advances Time by a fixed step, plays the input script, and runs the scripts' Start,
// Update, coroutines, LateUpdate, end-of-frame coroutines and the destroys that are due.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        // game seconds per frame
        internal const float FrameStep = 1f / 30f;

        private static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        private static readonly HashSet<MonoBehaviour> s_Registered = new HashSet<MonoBehaviour>();
        private static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        private static readonly List<KeyValuePair<Object, float>> s_Destroys = new List<KeyValuePair<Object, float>>();
        private static readonly List<Func<bool>> s_FrameStart = new List<Func<bool>>();
        private static readonly Stopwatch s_Clock = new Stopwatch();
        private static bool s_QuitRequested;
        private static bool s_Quit;

        // keeps frames at FrameStep of real time (so network waits and game time agree); off runs frames back to back
        public static bool Paced { get; set; } = true;

        internal static bool InEndOfFrame { get; private set; }

        // runs one frame; false once the run has ended
        public static bool RunFrame()
        {
            if (s_Quit)
            {
                return false;
            }
            Pace();
            // game time always moves by FrameStep, however long the frame took in real time,
            // whereas in Unity Time.deltaTime is the measured length of the frame
            Time.Advance(FrameStep);
            foreach (Func<bool> work in s_FrameStart.ToArray())
            {
                if (work())
                {
                    s_FrameStart.Remove(work);
                }
            }
            InputScript.BeginFrame();

            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (!mb.m_Started && mb.m_Awoken && !mb.m_Destroyed && mb.isActiveAndEnabled)
                {
                    mb.m_Started = true;
                    Lifecycle.Call(mb, "Start");
                }
            }
            // only Start, Update and LateUpdate are called during a frame, with OnApplicationQuit
            // at the end of the run; Unity's FixedUpdate and physics step never run here
            RunCallback("Update");
            AI.NavMeshAgent.MoveAll();
            RunCoroutines(false);
            RunCallback("LateUpdate");
            InEndOfFrame = true;
            RunCoroutines(true);
            InEndOfFrame = false;
            // due destroys run after the end-of-frame coroutines, so those coroutines still see
            // objects destroyed this frame; Unity carries out destroys after the update loop and
            // before rendering, so before its end-of-frame coroutines
            RunDestroys();
            InputScript.EndFrame();

            s_Behaviours.RemoveAll(mb => mb.m_Destroyed);
            s_Coroutines.RemoveAll(c => c.m_Done);
            if (s_QuitRequested)
            {
                foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                {
                    if (mb.m_Awoken && !mb.m_Destroyed)
                    {
                        Lifecycle.Call(mb, "OnApplicationQuit");
                    }
                }
                s_Quit = true;
            }
            return !s_Quit;
        }

        // engine work checked at the start of each frame until it says it is done
        internal static void AtFrameStart(Func<bool> work)
        {
            s_FrameStart.Add(work);
        }

        internal static void RequestQuit()
        {
            s_QuitRequested = true;
        }

        private static void Pace()
        {
            if (!Paced)
            {
                return;
            }
            if (s_Clock.IsRunning)
            {
                double wait = FrameStep * 1000.0 - s_Clock.Elapsed.TotalMilliseconds;
                if (wait > 0)
                {
                    Thread.Sleep(TimeSpan.FromMilliseconds(wait));
                }
            }
            s_Clock.Restart();
        }

        private static void RunCallback(string name)
        {
            bool late = name == "LateUpdate";
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                Action call = late ? mb.m_LateUpdate : mb.m_Update;
                if (call != null && mb.m_Started && !mb.m_Destroyed && mb.isActiveAndEnabled)
                {
                    Guard(call);
                }
            }
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in s_Coroutines.ToArray())
            {
                if (c.m_Owner.m_Destroyed)
                {
                    c.Stop();
                    continue;
                }
                if (c.Ready(endOfFrame))
                {
                    c.Step();
                }
            }
        }

        private static void RunDestroys()
        {
            if (s_Destroys.Count == 0)
            {
                return;
            }
            List<KeyValuePair<Object, float>> due = s_Destroys.FindAll(d => d.Value <= Time.time);
            s_Destroys.RemoveAll(d => d.Value <= Time.time);
            foreach (KeyValuePair<Object, float> d in due)
            {
                DestroyNow(d.Key);
            }
        }

        internal static void Register(MonoBehaviour mb)
        {
            if (s_Registered.Add(mb))
            {
                mb.m_Update = Lifecycle.Bind(mb, "Update");
                mb.m_LateUpdate = Lifecycle.Bind(mb, "LateUpdate");
                s_Behaviours.Add(mb);
            }
        }

        internal static void Unregister(MonoBehaviour mb)
        {
            s_Registered.Remove(mb);
        }

        internal static void AddCoroutine(Coroutine c)
        {
            s_Coroutines.Add(c);
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            s_Destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + Math.Max(0f, delay)));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed)
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go != null)
            {
                Lifecycle.DestroyGameObject(go);
                return;
            }
            if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not allowed.");
                return;
            }
            Component c = obj as Component;
            if (c != null)
            {
                Lifecycle.DestroyComponent(c);
                return;
            }
            obj.m_Destroyed = true;
        }

        // runs a script callback; an exception is logged and the frame goes on, as in the engine
        internal static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Report(e);
            }
        }

        internal static void Report(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null)
            {
                e = e.InnerException;
            }
            Debug.Write(LogType.Exception, e);
        }
    }
}
