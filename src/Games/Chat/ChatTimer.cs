/*
 * Enforces a cooldown per chat channel. ChatTimer keeps one ClientTimer for each Tab_ChatLimit
 * row, keyed by the row id, which callers reach by casting an EChannalType. The table limits are
 * in milliseconds and are divided by 1000, so the timers count in the same seconds-based float
 * time the caller passes in. A caller asks CanChatByTime before sending and calls ResetTimer after
 * sending.
 */
using System;
using System.Collections.Generic;
using Shark;
using UnityEngine;
using Games.Chat;
using Games.Fellow;

namespace Games.Chat
{
  	public class ClientTimer
    {
        public float Duration { get { return m_Duration; } }

        public ClientTimer(float nStartTime, float nDuration)
        {
            CleanUp(nStartTime, nDuration);
        }

        public ClientTimer()
        {
            CleanUp(0.0f, 0.0f);
        }

        /// <summary>
        /// The start is moved back by a full duration, so the timer counts as already elapsed. For
        /// example, CleanUp(10, 5) stores a start of 5, and at time 10.1 the elapsed 5.1 exceeds 5.
        /// </summary>
        public void CleanUp(float nStartTime, float nDuration)
        {
            m_StartTime = nStartTime - nDuration;
            m_Duration = nDuration;
        }

        /// <summary>
        /// The default of -1 restarts the timer and keeps the current duration.
        /// </summary>
        public void ResetTime(float nStartTime, float nDuration = -1.0f)
        {
            m_StartTime = nStartTime;
            if (nDuration >= 0)
            {
                m_Duration = nDuration;
            }
        }

        /// <summary>
        /// Uses a strict comparison, so a time exactly equal to start plus duration does not yet
        /// count as elapsed.
        /// </summary>
        public bool BiggerThanDuration(float nNowTime)
        {
            bool isBigger = false;
            if ((nNowTime - m_StartTime) > m_Duration)
            {
                isBigger = true;
            }

            return isBigger;
        }

        /// <summary>
        /// Returns -1 once elapsed. Otherwise it returns the remaining time: after ResetTime(10)
        /// with a duration of 5, time 12 gives 3.
        /// </summary>
        public float GetLeftTime(float nNowTime)
        {
            float leftTime = -1;
            if (!BiggerThanDuration(nNowTime))
            {
                leftTime = m_Duration - (nNowTime - m_StartTime);
            }

            return leftTime;
        }

        private float m_StartTime;
        private float m_Duration;

    }

    public class ChatTimer
    {
        public ChatTimer(float nNowTime, Int32 nOldVipLevel, Int32 nVIPLevel)
        {
            m_ChatTimerDic = new Dictionary<Int32, ClientTimer>();
            CleanUpTimer(nNowTime, nOldVipLevel, nVIPLevel);
        }

        /// <summary>
        /// Channels not seen before get a timer that is ready at once, with the VIP limit if the
        /// current VIP level meets the row's threshold. Existing channels change only when the VIP
        /// level rises from below the threshold to at or above it. They then switch to the VIP
        /// limit and become ready again. Drops in VIP level never change an existing timer.
        /// </summary>
        public void CleanUpTimer(float nNowTime, Int32 nOldVipLevel, Int32 nVIPLevel)
        {
            foreach(KeyValuePair<Int32, Tab_ChatLimit> kvp in DataInstance<Tab_ChatLimit>.Instance.GetData())
            {
                if (!m_ChatTimerDic.ContainsKey(kvp.Key))
                {
                    float nDuration = kvp.Value.TimeLimit / 1000.0f;
                    if (nVIPLevel >= kvp.Value.VIPLevel)
                    {
                        nDuration = kvp.Value.VIPTimeLimit / 1000.0f;
                    }

                    m_ChatTimerDic.Add(kvp.Key, new ClientTimer(nNowTime, nDuration));
                }
                else
                {
                    if (nOldVipLevel < kvp.Value.VIPLevel)
                    {
                        if (nVIPLevel >= kvp.Value.VIPLevel)
                        {
                            m_ChatTimerDic[kvp.Key].CleanUp(nNowTime, kvp.Value.VIPTimeLimit / 1000.0f);
                        }
                    }
                }
            }
        }

        public void ResetTimer(Shark.EChannalType nType, float nNowTime)
        {
            Int32 nKey = (Int32)nType;
            if (m_ChatTimerDic.ContainsKey(nKey))
            {
                m_ChatTimerDic[nKey].ResetTime(nNowTime);
            }
        }

        /// <summary>
        /// Channels without a table row are never limited.
        /// </summary>
        public bool CanChatByTime(float nNowTime, Shark.EChannalType nType)
        {
            bool bCan = true;
            Int32 nKey = (Int32)nType;
            if (m_ChatTimerDic.ContainsKey(nKey))
            {
                bCan = m_ChatTimerDic[nKey].BiggerThanDuration(nNowTime);
            }

            return bCan;
        }

        /// <summary>
        /// Returns -1 both for channels without a row and for channels that are ready.
        /// </summary>
        public float GetLeftTime(float nNowTime, Shark.EChannalType nChannal)
        {
            float fTime = -1;
            Int32 nKey = (Int32)nChannal;
            if (m_ChatTimerDic.ContainsKey(nKey))
            {
                fTime = m_ChatTimerDic[nKey].GetLeftTime(nNowTime);
            }

            return fTime;
        }

        Dictionary<Int32, ClientTimer> m_ChatTimerDic;
    }
}
