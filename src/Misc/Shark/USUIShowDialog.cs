using UnityEngine;

namespace Shark
{
    /// <summary>
    /// The cut-scene event that shows a dialog: StoryManager loads the dialog window under the
    /// affected object and hands it back here, and the dialog then plays the event's story row for
    /// the event's duration.
    /// </summary>
    public class USUIShowDialog : USEventBase
    {
        // the dialog's story row and its page time in seconds, as the sequence prefab saves them
        public int m_nStoryId = -1;
        public float m_fDuration = 0f;

        public void SetDialogGameObject(GameObject obj)
        {
        }

        public void OnDialogLoad(GameObject obj, object param1, object param2, object param3)
        {
            MissionDialogue dialogue = ComponetFactory.Inst.GetComponent<MissionDialogue>(obj);
            if (dialogue == null)
            {
                return;
            }
            dialogue.LoadDialogInfoByStory(m_nStoryId, m_fDuration, null);
        }
    }
}
