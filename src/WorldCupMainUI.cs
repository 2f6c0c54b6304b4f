using UnityEngine;
using Engine.Utility;
using Protocol;

/// <summary>
/// Football event main screen; holds no members yet.
/// </summary>
public class WorldCupMainUI : ComponentBase
{
}
