/*
 * Declares MenuUILogic, an empty ComponentBase subclass with no members.
 */
using UnityEngine;
using Shark;
public class MenuUILogic : ComponentBase
{
}
