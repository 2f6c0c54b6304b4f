using System.Collections.Generic;

namespace Shark
{
    /// <summary>
    /// A one-to-one map that can be read from either side. MessageInit keeps opcode/type pairs in
    /// it: the network layer looks up the type of a received opcode and the opcode of a message it
    /// sends.
    /// </summary>
    public class DoubleMap<K, V>
    {
        private readonly Dictionary<K, V> m_KeyToValue = new Dictionary<K, V>();
        private readonly Dictionary<V, K> m_ValueToKey = new Dictionary<V, K>();

        /// <summary>
        /// The first pair given for a key or a value stands; a later pair that repeats either side
        /// is not taken, so the two directions always agree.
        /// </summary>
        public void Add(K key, V value)
        {
            if (key == null || value == null)
            {
                return;
            }
            if (m_KeyToValue.ContainsKey(key) || m_ValueToKey.ContainsKey(value))
            {
                return;
            }
            m_KeyToValue.Add(key, value);
            m_ValueToKey.Add(value, key);
        }

        public V GetValueByKey(K key)
        {
            V value;
            m_KeyToValue.TryGetValue(key, out value);
            return value;
        }

        public K GetKeyByValue(V value)
        {
            K key;
            m_ValueToKey.TryGetValue(value, out key);
            return key;
        }
    }
}
