// Stands in for uSequencer, the cut-scene sequencer of the Unity asset store (written from its callers
// in src/): a sequence is a component on the cut-scene prefab that Play starts and Stop ends. No
// sequence ships with the project (its timelines are art), so this player has no timeline to run and
// fires no events.
using UnityEngine;

public class USSequencer : MonoBehaviour
{
    public void Play()
    {
    }

    public void Stop()
    {
    }
}
