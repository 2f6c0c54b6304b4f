/*
 * Declares a ComponentBase subclass that adds no state or behavior.
 */
using UnityEngine;

public class WorldCupRankUnit : ComponentBase
{
}
