using UnityEngine;
using Engine;
using Protocol;
using Engine.Utility;

/// <summary>
/// Football event keyboard component; holds no members yet.
/// </summary>
public class WorldCupKeyboard : ComponentBase
{
}
