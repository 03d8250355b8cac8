using UnityEngine;


/// <summary>
/// Methods called when a GUI gains or loses exclusive display.
/// </summary>
public interface GUIExclusiveInterface
{
	void onGUIExclusiveLoad();
	void onGUIExclusiveUnload();
}
