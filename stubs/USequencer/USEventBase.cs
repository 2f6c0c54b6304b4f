// Stands in for uSequencer's event base (the cut-scene sequencer of the Unity asset store, written
// from its callers in src/): an event of a sequence's timeline, on the object it affects. The game's
// own events (src/Misc/Story/) derive from it.
using UnityEngine;

public class USEventBase : MonoBehaviour
{
    // the object of the timeline that the event acts on, as the sequence prefab saves it
    [SerializeField]
    private GameObject m_AffectedObject;

    public GameObject AffectedObject
    {
        get { return m_AffectedObject; }
    }
}
