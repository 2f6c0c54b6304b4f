using System;
using UnityEngine;

namespace Shark
{
    /// <summary>
    /// Put on an object with a trigger collider: hands the engine's OnTriggerEnter message to the
    /// registered handlers, which the hot-update layer cannot receive as messages itself.
    /// </summary>
    public class ColliderEventHandle : MonoBehaviour
    {
        private Action<Collider> m_OnTriggerEnter;

        public void RegistOnTriggerEnterEvent(Action<Collider> onTriggerEnter)
        {
            m_OnTriggerEnter += onTriggerEnter;
        }

        void OnTriggerEnter(Collider other)
        {
            if (m_OnTriggerEnter != null)
            {
                m_OnTriggerEnter(other);
            }
        }
    }
}
