/*
 * Keeps a queue of idle objects whose type knows its pool. Init pre-creates objects, Alloc
 * dequeues one or creates a new one when the queue is empty, and Recycle puts an object back
 * through Downcast.
 */
using System.Collections;
using System.Collections.Generic;

namespace ixlavo.hotfix
{
    public interface IPoolAllocatedObject<T>
        where T : IPoolAllocatedObject<T>, new()
    {
        void InitPool(ObjectPool<T> pool);
        T Downcast();
    }

    public class ObjectPool<T>
        where T : IPoolAllocatedObject<T>, new()
    {
        public void Init(int initPoolSize)
        {
            for (int i = 0; i < initPoolSize; i++)
            {
                T t = new T();
                t.InitPool(this);
                m_UnusedObjects.Enqueue(t);
            }
        }

        public T Alloc()
        {
            T t;
            if (m_UnusedObjects.Count == 0)
            {
                t = new T();
                t.InitPool(this);
            }
            else
            {
                t = m_UnusedObjects.Dequeue();
            }
            return t;
        }

        /// <summary>
        /// Null is ignored. An object recycled twice is queued twice and can be handed out twice by
        /// Alloc. Count reports only idle objects.
        /// </summary>
        public void Recycle(IPoolAllocatedObject<T> t)
        {
            if (t == null)
                return;
            m_UnusedObjects.Enqueue(t.Downcast());
        }


        public int Count
        {
            get { return m_UnusedObjects.Count; }
        }

        private Queue<T> m_UnusedObjects = new Queue<T>();
    }
}
