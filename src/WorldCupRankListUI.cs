/*
 * Declares a ComponentBase subclass with no members beyond those inherited.
 */
using UnityEngine;

public class WorldCupRankListUI : ComponentBase
{
}
