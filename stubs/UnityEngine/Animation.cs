// Stands in for the Unity engine's animation: curves evaluate for real (tweens use them); no clips
// or controllers ship with the project, so the players have nothing to play.
using System;
using System.Collections;

namespace UnityEngine
{
    public struct Keyframe
    {
        public float time;
        public float value;
        public float inTangent;
        public float outTangent;

        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time;
            this.value = value;
            this.inTangent = inTangent;
            this.outTangent = outTangent;
        }
    }

    [Serializable]
    public class AnimationCurve
    {
        [SerializeField]
        private Keyframe[] m_Keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            m_Keys = keys != null ? (Keyframe[])keys.Clone() : new Keyframe[0];
            Array.Sort(m_Keys, (a, b) => a.time.CompareTo(b.time));
        }

        // a blank curve, as the engine makes for a saved field
        internal AnimationCurve() : this(new Keyframe[0])
        {
        }

        public Keyframe[] keys
        {
            get { return (Keyframe[])m_Keys.Clone(); }
        }

        // cubic Hermite between the keys around time, with their tangents; clamped outside
        public float Evaluate(float time)
        {
            if (m_Keys.Length == 0)
            {
                return 0f;
            }
            if (time <= m_Keys[0].time)
            {
                return m_Keys[0].value;
            }
            Keyframe last = m_Keys[m_Keys.Length - 1];
            if (time >= last.time)
            {
                return last.value;
            }
            int i = 1;
            while (m_Keys[i].time < time)
            {
                i++;
            }
            Keyframe k0 = m_Keys[i - 1];
            Keyframe k1 = m_Keys[i];
            float dt = k1.time - k0.time;
            if (dt <= 0f)
            {
                return k1.value;
            }
            float t = (time - k0.time) / dt;
            float t2 = t * t;
            float t3 = t2 * t;
            float h00 = 2f * t3 - 3f * t2 + 1f;
            float h10 = t3 - 2f * t2 + t;
            float h01 = -2f * t3 + 3f * t2;
            float h11 = t3 - t2;
            if (float.IsInfinity(k0.outTangent) || float.IsInfinity(k1.inTangent))
            {
                return k0.value;
            }
            return h00 * k0.value + h10 * dt * k0.outTangent + h01 * k1.value + h11 * dt * k1.inTangent;
        }
    }

    public sealed class AnimationState
    {
        public string name { get; set; }
    }

    // the legacy animation player: no clips ship with the project, so it has none to play
    public sealed class Animation : Behaviour, IEnumerable
    {
        public bool isPlaying { get { return false; } }

        public bool Play(string animation)
        {
            Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
            return false;
        }

        public void Stop()
        {
        }

        public void RemoveClip(string clipName)
        {
        }

        public int GetClipCount()
        {
            return 0;
        }

        public IEnumerator GetEnumerator()
        {
            return new AnimationState[0].GetEnumerator();
        }
    }

    // the state machine player: no controller ships with the project, so nothing changes
    public sealed class Animator : Behaviour
    {
        public void Play(string stateName, int layer, float normalizedTime)
        {
        }

        public void Update(float deltaTime)
        {
        }

        public void SetTrigger(string name)
        {
        }

        public void SetBool(string name, bool value)
        {
        }

        public void SetInteger(string name, int value)
        {
        }
    }

    public sealed class ParticleSystem : Component
    {
        public void Play()
        {
        }

        public void Stop()
        {
        }
    }

    public sealed class Projector : Behaviour
    {
        public Material material { get; set; }
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 10f;
    }
}
