/*
 * Declares a ComponentBase subclass with no members of its own.
 */
using UnityEngine;

public class WorldCupHotGameUI : ComponentBase
{
}
