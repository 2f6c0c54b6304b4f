/*
 * Declares a ComponentBase subclass with an empty body, adding nothing inherited.
 */
using UnityEngine;

public class WorldCupRewardUnit : ComponentBase
{
}
