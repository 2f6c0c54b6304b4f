/*
 * Declares a ComponentBase subclass whose body is empty, inheriting everything.
 */
using UnityEngine;

public class WorldCupMainUI : ComponentBase
{
}
