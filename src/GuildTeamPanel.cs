/*
 * Component with no fields or logic, only empty region markers.
 */
using Shark;
using UnityEngine;

public class GuildTeamPanel : ComponentBase
{
	#region Variable declaration
	#endregion

	#region Mono
    #endregion
}
