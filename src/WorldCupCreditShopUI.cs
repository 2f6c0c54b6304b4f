/*
 * Declares a ComponentBase subclass that adds no fields or methods.
 */
using UnityEngine;

public class WorldCupCreditShopUI : ComponentBase
{
}
