/*
 * Declares a ComponentBase subclass that contributes no members of its own.
 */
using UnityEngine;

public class WorldCupShopItem : ComponentBase
{
}
