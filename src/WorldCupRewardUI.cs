/*
 * Declares a ComponentBase subclass; no fields or methods are defined here.
 */
using UnityEngine;

public class WorldCupRewardUI : ComponentBase
{
}
