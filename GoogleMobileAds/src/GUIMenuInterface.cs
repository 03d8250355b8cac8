using UnityEngine;


/// <summary>
/// Marks a script that drives the menu system; it has no methods of its own.
/// </summary>
public interface GUIMenuInterface
{
}
