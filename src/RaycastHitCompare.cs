/*
 * Orders raycast hits by distance, nearest first: the gap is scaled by 1000 and truncated, so 2.5
 * against 1.0 gives 1500.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class RaycastHitCompare : IComparer<RaycastHit>
{
    public int Compare(RaycastHit left, RaycastHit right)
    {
        return (int)((left.distance - right.distance) * 1000);
    }
}
