using System;

/// <summary>
/// Marks a class as a script of the hot-update layer.
/// </summary>
[AttributeUsage(AttributeTargets.Class)]
public sealed class ScriptAttribute : Attribute
{
}
