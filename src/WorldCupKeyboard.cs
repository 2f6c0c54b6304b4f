/*
 * Declares a ComponentBase subclass; its body adds nothing to ComponentBase.
 */
using UnityEngine;

public class WorldCupKeyboard : ComponentBase
{
}
