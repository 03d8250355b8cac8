/*
 * A single callback contract: implementers provide onGUIFilter, which takes no arguments and
 * returns nothing.
 */
using UnityEngine;


public interface GUIFilterInterface
{
	void onGUIFilter();
}
