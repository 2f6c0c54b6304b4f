/*
 * Declares a ComponentBase subclass that defines no fields or methods.
 */
using UnityEngine;

public class WorldCupLastRoundUI : ComponentBase
{
}
