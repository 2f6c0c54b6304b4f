using UnityEngine;

namespace Shark
{
    /// <summary>
    /// The cut-scene event that shows a chat bubble over the affected object: StoryManager loads the
    /// bubble and hands it back here, and it shows the event's text for the event's life time.
    /// </summary>
    public class USChatBubble : USEventBase
    {
        // the bubble's text, its height over the object and its life time in seconds, as the
        // sequence prefab saves them
        public string m_Text = "";
        public Vector3 m_Offset = Vector3.zero;
        public float m_fLifeTime = 0f;

        public void OnBubbleLoad(GameObject obj, object param1, object param2, object param3)
        {
            StroryChatBubble bubble = ComponetFactory.Inst.GetComponent<StroryChatBubble>(obj);
            if (bubble == null)
            {
                return;
            }
            bubble.InitChatBubble(m_Text, Camera.main, AffectedObject, m_Offset);
            bubble.SetLifeTime(m_fLifeTime);
        }
    }
}
