/*
 * Component that holds one public flag, rotatePlacedObject, which is false by default.
 */
using UnityEngine;

public class GuildGroupDragSurface : ComponentBase
{
    public bool rotatePlacedObject = false;
}
