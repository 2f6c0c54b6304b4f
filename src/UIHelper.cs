/*
 * Destroys every child of a container GameObject.
 */
using Shark;
using UnityEngine;

public class UIHelper
{
    public static void ClearContainerChildren(GameObject container)
    {
        // Destroy is deferred to the end of the frame, so childCount and the indexes stay stable
        // through the loop.
        for (int i = 0; i < container.transform.childCount; i++)
        {
            GameObject.Destroy(container.transform.GetChild(i).gameObject);
        }
    }
}
