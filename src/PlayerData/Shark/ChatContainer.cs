using System.Collections.Generic;

namespace Shark
{
    /// <summary>
    /// An ordered list of chat messages, oldest first, holding at most MaxCount of them: adding
    /// past the limit drops the oldest. Used both as a channel's history and as a queue
    /// (Enqueue/Dequeue) of messages waiting to be shown.
    /// </summary>
    public class ChatContainer
    {
        /// <summary>
        /// Capacity of a container that SetMaxCount has not changed; the same as a chat list
        /// view's default row limit.
        /// </summary>
        public const int DefaultMaxCount = 100;

        private List<ChatInfo> m_ChatInfoList = new List<ChatInfo>();
        private int m_nMaxCount = DefaultMaxCount;

        public List<ChatInfo> ChatInfoList
        {
            get { return m_ChatInfoList; }
        }

        public int MaxCount
        {
            get { return m_nMaxCount; }
        }

        public void SetMaxCount(int nMaxCount)
        {
            m_nMaxCount = nMaxCount;
            TrimToMaxCount();
        }

        public void CleanUp()
        {
            m_ChatInfoList.Clear();
        }

        public int GetCount()
        {
            return m_ChatInfoList.Count;
        }

        public void AddChatInfo(ChatInfo vChatInfo)
        {
            if (vChatInfo == null)
            {
                return;
            }
            m_ChatInfoList.Add(vChatInfo);
            TrimToMaxCount();
        }

        /// <summary>
        /// Moves every message of another container to the end of this one, leaving it empty.
        /// </summary>
        public void AddChatInfo(ChatContainer vContainer)
        {
            if (vContainer == null || vContainer == this)
            {
                return;
            }
            m_ChatInfoList.AddRange(vContainer.ChatInfoList);
            vContainer.CleanUp();
            TrimToMaxCount();
        }

        public void RemoveChatInfo(int nIndex)
        {
            if (nIndex < 0 || nIndex >= m_ChatInfoList.Count)
            {
                return;
            }
            m_ChatInfoList.RemoveAt(nIndex);
        }

        public ChatInfo GetChatInfoByIndex(int nIndex)
        {
            if (nIndex < 0 || nIndex >= m_ChatInfoList.Count)
            {
                return null;
            }
            return m_ChatInfoList[nIndex];
        }

        public void Enqueue(ChatInfo vChatInfo)
        {
            AddChatInfo(vChatInfo);
        }

        /// <summary>
        /// Takes the oldest message out; null when the container is empty.
        /// </summary>
        public ChatInfo Dequeue()
        {
            if (m_ChatInfoList.Count == 0)
            {
                return null;
            }
            ChatInfo vChatInfo = m_ChatInfoList[0];
            m_ChatInfoList.RemoveAt(0);
            return vChatInfo;
        }

        private void TrimToMaxCount()
        {
            if (m_nMaxCount < 0)
            {
                return;
            }
            int nOver = m_ChatInfoList.Count - m_nMaxCount;
            if (nOver > 0)
            {
                m_ChatInfoList.RemoveRange(0, nOver);
            }
        }
    }
}
