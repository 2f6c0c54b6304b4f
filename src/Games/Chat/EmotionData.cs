/*
 * Tracks the emotion classes the player has unlocked. An emotion id counts as active when its
 * Tab_EmotionBase row exists and its class is in that list.
 */
using System.Collections.Generic;
using Shark;
using Games.Chat;

namespace Games.Chat
{
	public class EmotionData
	{
		public int UnlockEmotionClass
		{
			get { return m_UnlockEmotionClass; }
			set { m_UnlockEmotionClass = value; }
		}
		
		public void Init(Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDEmotionData data)
		{
			// A null record leaves the current list untouched instead of clearing it.
			if (data == null)
			{
				return;
			}
			
			m_EmotionList.Clear();
			m_EmotionList.AddRange(data.EmotionList);
		}

		/// <summary>
		/// Duplicate classes are ignored.
		/// </summary>
		public void AddEmotinoClass(int nClass)
		{
			if (!m_EmotionList.Contains(nClass))
			{
				m_EmotionList.Add(nClass);
			}
		}

		public bool IsEmotionActive(int nId)
		{
			Tab_EmotionBase TabEmotionBase = DataInstance<Tab_EmotionBase>.Instance.GetDataById(nId);
			if (TabEmotionBase == null)
			{
				return false;
			}

			return IsEmotionClassActive(TabEmotionBase.Class);
		}

		public bool IsEmotionClassActive(int nClass)
		{
			return m_EmotionList.Contains(nClass);
		}
		
		List<int> m_EmotionList = new List<int>();
		
		int m_UnlockEmotionClass = -1;
	}
}
