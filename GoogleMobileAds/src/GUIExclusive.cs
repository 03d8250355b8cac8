/*
 * Keeps at most one live GUIExclusive per ElementType through eight static slots: on Start a new
 * element unloads and destroys the current holder of its slot, takes the slot, then runs its own
 * load notification. Loading and unloading call every GUIExclusiveInterface component on
 * notifyGameObjects and raise "onLoad" or "onUnload" through GUIScreen.
 */
using UnityEngine;

// Interface to be implemented by any scripts connected to a GUIExclusive
public interface GUIExclusiveInterface {
	void onGUIExclusiveLoad();
	void onGUIExclusiveUnload();
}

public class GUIExclusive : MonoBehaviour {
	public enum ElementType {Menu, Game, Type3, Type4, Type5, Type6, Type7, Type8}	// list of element types in the menu system

	public ElementType type;	// type of element
	public GameObject[] notifyGameObjects;	// gameobjects that supports the GUIExclusiveInterface

	public static GUIExclusive element_menu = null;	// references to objects of type Menu, Game, etc
	public static GUIExclusive element_game = null;
	public static GUIExclusive element_type3 = null;
	public static GUIExclusive element_type4 = null;
	public static GUIExclusive element_type5 = null;
	public static GUIExclusive element_type6 = null;
	public static GUIExclusive element_type7 = null;
	public static GUIExclusive element_type8 = null;

	/// <summary>
	/// Adds the scene's objects to those already present instead of replacing them; always returns
	/// true.
	/// </summary>
	public static bool LoadLevel (int index)	// load another level returning true if ok
	{
		Application.LoadLevelAdditive(index);
		return true;
	}

	public static bool LoadLevel (string name)	// load another level returning true if ok
	{
		Application.LoadLevelAdditive(name);
		return true;
	}

	/// <summary>
	/// Raises "onLoad" once per notified component and once more after the loop, so two components
	/// give three events.
	/// </summary>
	public void onGUILoad () {	// call all gameobjects with interface GUIExclusive
		Debug.Log ("onGUILoad");
		if (notifyGameObjects != null) {
			for (int i = 0; i < notifyGameObjects.Length; i++) {
				if (notifyGameObjects[i] != null) {
					Component[] comps = notifyGameObjects[i].GetComponents(typeof(GUIExclusiveInterface));
					if (comps != null) {
						for (int j = 0; j < comps.Length; j++) {
							if (comps[j] != null) {
								GUIExclusiveInterface gui = (GUIExclusiveInterface)comps[j];
								gui.onGUIExclusiveLoad();
								// GUIExample2 clears its pending onLoadEvent on the first
								// "onLoad", so the repeats raise nothing further there.
								GUIScreen.sharedTriggerEvent("onLoad");
								Debug.Log ("onLoad done");
							}
						}
					}
				}
			}
		}
        GUIScreen.sharedTriggerEvent("onLoad");
	}

	/// <summary>
	/// Mirrors onGUILoad with "onUnload", then destroys this element's game object.
	/// </summary>
	public void onGUIUnload () {	// call all gameobjects with interface GUIExclusive
		Debug.Log ("onGUIUnload");
		if (notifyGameObjects != null) {
			for (int i = 0; i < notifyGameObjects.Length; i++) {
				if (notifyGameObjects[i] != null) {
					Component[] comps = notifyGameObjects[i].GetComponents(typeof(GUIExclusiveInterface));
					if (comps != null) {
						for (int j = 0; j < comps.Length; j++) {
							if (comps[j] != null) {
								GUIExclusiveInterface gui = (GUIExclusiveInterface)comps[j];
								gui.onGUIExclusiveUnload();
								GUIScreen.sharedTriggerEvent("onUnload");
								Debug.Log ("onUnload done");
							}
						}
					}
				}
			}
		}
		GUIScreen.sharedTriggerEvent("onUnload");
		// Destroys immediately, within this call, rather than at the end of the frame.
		DestroyImmediate(this.gameObject);
	}

	void Start () {	// register itself on shared lists and call onGUILoad
		// The previous holder is unloaded before its slot is overwritten, so both are never
		// registered at once.
		switch (type) {
			case ElementType.Menu:
				if (element_menu != null) {
					element_menu.onGUIUnload();
				}
				element_menu = this;
				break;
			case ElementType.Game:
				if (element_game != null) {
					element_game.onGUIUnload();
				}
				element_game = this;
				break;
			case ElementType.Type3:
				if (element_type3 != null) {
					element_type3.onGUIUnload();
				}
				element_type3 = this;
				break;
			case ElementType.Type4:
				if (element_type4 != null) {
					element_type4.onGUIUnload();
				}
				element_type4 = this;
				break;
			case ElementType.Type5:
				if (element_type5 != null) {
					element_type5.onGUIUnload();
				}
				element_type5 = this;
				break;
			case ElementType.Type6:
				if (element_type6 != null) {
					element_type6.onGUIUnload();
				}
				element_type6 = this;
				break;
			case ElementType.Type7:
				if (element_type7 != null) {
					element_type7.onGUIUnload();
				}
				element_type7 = this;
				break;
			case ElementType.Type8:
				if (element_type8 != null) {
					element_type8.onGUIUnload();
				}
				element_type8 = this;
				break;
		}
        // Runs only after this element holds its slot.
        onGUILoad ();
	}
}
