/*
 * Declares an empty ComponentBase subclass with no members.
 */
using UnityEngine;

public class GuildManagerUI : ComponentBase
{
}
