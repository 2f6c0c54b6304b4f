// Stands in for the Unity engine: coroutines and what they may yield (null, WaitForSeconds,
// WaitForEndOfFrame, a nested IEnumerator or Coroutine, WWW and other operations that finish later).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    /// <summary>
    /// Unlike Unity's CustomYieldInstruction, this one does not implement IEnumerator, so it cannot
    /// be iterated or handed to StartCoroutine; Hold tests it before IEnumerator, so yielding one
    /// still waits until keepWaiting turns false.
    /// </summary>
    public abstract class CustomYieldInstruction
    {
        public abstract bool keepWaiting { get; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        private enum Wait
        {
            None,
            NextFrame,
            Seconds,
            EndOfFrame,
            Routine,
            Operation,
            Custom,
        }

        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Root;
        internal bool m_Done;
        private readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        private Wait m_Wait;
        private int m_ResumeFrame;
        private float m_ResumeTime;
        private Coroutine m_WaitRoutine;
        private AsyncOperation m_WaitOperation;
        private CustomYieldInstruction m_WaitCustom;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_Owner = owner;
            m_Root = routine;
            m_Stack.Push(routine);
            PlayerLoop.AddCoroutine(this);
        }

        internal void Stop()
        {
            m_Done = true;
            m_Stack.Clear();
            m_Owner.m_Coroutines.Remove(this);
        }

        // whether the coroutine may go on now; endOfFrame is true in the end-of-frame pass
        internal bool Ready(bool endOfFrame)
        {
            if (m_Done)
            {
                return false;
            }
            switch (m_Wait)
            {
                case Wait.EndOfFrame:
                    return endOfFrame && Time.frameCount >= m_ResumeFrame;
                case Wait.NextFrame:
                    return !endOfFrame && Time.frameCount >= m_ResumeFrame;
                case Wait.Seconds:
                    return !endOfFrame && Time.time >= m_ResumeTime;
                case Wait.Routine:
                    return !endOfFrame && m_WaitRoutine.m_Done;
                case Wait.Operation:
                    return !endOfFrame && m_WaitOperation.isDone;
                case Wait.Custom:
                    return !endOfFrame && !m_WaitCustom.keepWaiting;
                default:
                    return !endOfFrame;
            }
        }

        // runs the coroutine up to its next yield
        internal void Step()
        {
            while (!m_Done)
            {
                if (m_Stack.Count == 0)
                {
                    Stop();
                    return;
                }
                IEnumerator top = m_Stack.Peek();
                bool moved = false;
                Exception error = null;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    error = e;
                }
                if (error != null)
                {
                    PlayerLoop.Report(error);
                    Stop();
                    return;
                }
                if (m_Done)
                {
                    return;
                }
                if (!moved)
                {
                    m_Stack.Pop();
                    continue;
                }
                if (Hold(top.Current))
                {
                    return;
                }
            }
        }

        // sets what the coroutine waits for; false when it goes on at once (a nested routine)
        private bool Hold(object y)
        {
            m_Wait = Wait.NextFrame;
            m_ResumeFrame = Time.frameCount + 1;
            if (y == null)
            {
                return true;
            }
            if (y is WaitForSeconds)
            {
                m_Wait = Wait.Seconds;
                m_ResumeTime = Time.time + ((WaitForSeconds)y).m_Seconds;
            }
            else if (y is WaitForEndOfFrame)
            {
                m_Wait = Wait.EndOfFrame;
                m_ResumeFrame = PlayerLoop.InEndOfFrame ? Time.frameCount + 1 : Time.frameCount;
            }
            else if (y is Coroutine)
            {
                m_Wait = Wait.Routine;
                m_WaitRoutine = (Coroutine)y;
            }
            else if (y is AsyncOperation)
            {
                m_Wait = Wait.Operation;
                m_WaitOperation = (AsyncOperation)y;
            }
            else if (y is CustomYieldInstruction)
            {
                m_Wait = Wait.Custom;
                m_WaitCustom = (CustomYieldInstruction)y;
            }
            else if (y is IEnumerator)
            {
                m_Stack.Push((IEnumerator)y);
                return false;
            }
            return true;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal Func<bool> m_IsDone;
        internal Func<float> m_Progress;

        public bool isDone { get { return m_IsDone == null || m_IsDone(); } }
        public float progress { get { return m_Progress != null ? m_Progress() : isDone ? 1f : 0f; } }
        /// <summary>
        /// The value is only stored here: setting it to false does not hold the operation at 0.9
        /// progress, as it does in Unity.
        /// </summary>
        public bool allowSceneActivation { get; set; } = true;
    }
}
