/*
 * Five game-control calls, each returning a bool to the caller.
 */
using UnityEngine;


public interface GUIGameInterface
{
	bool gameEnableInput();
	bool gameDisableInput();
	
	bool gamePause();
	bool gameResume();
	bool gameRestart();
}
