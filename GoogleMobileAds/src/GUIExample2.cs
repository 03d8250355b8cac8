/*
 * Drives a menu-and-level flow from one event handler that Start registers as
 * GUIScreen.sharedEventListener, dispatching on event names for key presses, screen loads,
 * per-frame updates, level loading, skill spending, pausing and level results. Follow-up work is
 * chained through three one-shot string fields: onLoadEvent is raised on the next "onLoad",
 * onUpdateEvent on the next "onUpdate", and onDelayedEvent on the first "onUpdate" after
 * onDelayedEvent_time. Loading a level takes three steps in that order: show the "loading" screen,
 * call GUIScreen.loadLevel on the next update, then restore input and hide screens on the next
 * load. Star objects spawned for a completed level are recorded in a fixed array and destroyed
 * whenever the handler sees GUIScreen.currentScreen change, or when cancelUpdatesAndClean runs.
 */
using UnityEngine;
using System;

//
// More complex GUI example with menus and events.
//

public class GUIExample2 : MonoBehaviour, GUIMenuInterface {

    /// <summary>
    /// Seconds between star awards, counted from the previous award; with three stars they fire on
    /// the first "onUpdate" after roughly 0.75, 1.5 and 2.25 seconds.
    /// </summary>
    public const float TIME_TO_WAIT_FOR_NEXT_STAR = 0.75f;
    /// <summary>
    /// Instantiated once per awarded star; when unset, only the star sound is played.
    /// </summary>
    public GameObject starPrefab;

    /// <summary>
    /// Starts empty, so the first event whose current screen is anything other than the empty
    /// string, null included, counts as a screen change.
    /// </summary>
    string lastScreen = System.String.Empty;

    /// <summary>
    /// Each pending event below is cleared before it is raised, so it fires at most once per
    /// assignment.
    /// </summary>
    private string onLoadEvent = null;
    private string onUpdateEvent = null;
    private string onDelayedEvent = null;
    private float onDelayedEvent_time = 0;

    private int lastSelectedWorld = 0;
    private int lastSelectedLevel = 0;
    /// <summary>
    /// Stars still to award in the current star1/star2/star3 chain; decremented by star1 and star2.
    /// </summary>
    private int lastLevelStars = 0;
    private string lastLevelString = null;

    /// <summary>
    /// Fixed capacity: once all 1000 slots hold objects, pushToDelete records no more and those
    /// objects are not destroyed by deleteBecauseScreenChanged.
    /// </summary>
    private const int TO_DELETE_IF_SCREEN_CHANGED_SIZE = 1000;
    private GameObject[] toDeleteIfScreenChanged = null;
    /// <summary>
    /// Allocates the array on first use, then stores the object in the first empty slot, so slots
    /// emptied by deleteBecauseScreenChanged are reused.
    /// </summary>
    private void pushToDelete (GameObject gameObject) {
        if (toDeleteIfScreenChanged == null) {
            toDeleteIfScreenChanged = new GameObject[TO_DELETE_IF_SCREEN_CHANGED_SIZE];
            for (int i = 0; i < TO_DELETE_IF_SCREEN_CHANGED_SIZE; i++) {
                toDeleteIfScreenChanged[i] = null;
            }
        }
        if (toDeleteIfScreenChanged != null) {
            for (int i = 0; i < TO_DELETE_IF_SCREEN_CHANGED_SIZE; i++) {
                if (toDeleteIfScreenChanged[i] == null) {
                    toDeleteIfScreenChanged[i] = gameObject;
                    break;
                }
            }
        }
    }
    /// <summary>
    /// Destroys every recorded object and empties its slot, keeping the array itself for later
    /// pushes.
    /// </summary>
    private void deleteBecauseScreenChanged () {
        if (toDeleteIfScreenChanged != null) {
            for (int i = 0; i < TO_DELETE_IF_SCREEN_CHANGED_SIZE; i++) {
                if (toDeleteIfScreenChanged[i] != null) {
                    Destroy (toDeleteIfScreenChanged[i]);
                    toDeleteIfScreenChanged[i] = null;
                }
            }
        }
    }

    /// <summary>
    /// Clears pending update and delayed events but leaves onLoadEvent, so a level load already
    /// under way still completes on its next "onLoad".
    /// </summary>
    private void cancelUpdatesAndClean () {
        deleteBecauseScreenChanged();
        onUpdateEvent = null;
        onDelayedEvent = null;
    }

    /// <summary>
    /// Stores free stars, stars minus the five skill costs clamped at zero, under "freestars" and
    /// returns true only when costs exceed stars; e.g. 10 stars with costs 6 and 5 gives -1, stores
    /// 0 and returns true.
    /// </summary>
    private bool allStarsSpent() {
        int skill_velocity_cost = GUIScreen.getint("skill_velocity_cost", 0);
        int skill_obey_cost = GUIScreen.getint("skill_obey_cost", 0);
        int skill_vision_cost = GUIScreen.getint("skill_vision_cost", 0);
        int skill_silent_cost = GUIScreen.getint("skill_silent_cost", 0);
        int skill_grip_cost = GUIScreen.getint("skill_grip_cost", 0);
        int stars = GUIScreen.getint("stars", 0);

        int freestars = stars - (skill_velocity_cost + skill_obey_cost + skill_vision_cost + skill_silent_cost + skill_grip_cost);
        GUIScreen.setint("freestars", freestars>0?freestars:0);
        return (freestars < 0);
    }

    /// <summary>
    /// Equals 6*level-5: level 1 costs 1 star, level 2 costs 7, level 3 costs 13.
    /// </summary>
    private int getStarsCost(int level) {
        return (level + (level-1)*5);
    }

	void Start ()
    {
        GUIScreen.sharedEventListener = delegate(string eventName)
        {
            // Runs before dispatch so objects from the previous screen go away whatever the event
            // is.
            if (!String.Equals(lastScreen, GUIScreen.currentScreen)) {
                // if screen CHANGED, delete all marked objetcs
                deleteBecauseScreenChanged();
                lastScreen = GUIScreen.currentScreen;
            }

            if (eventName != null) {
                if (!eventName.Equals("onUpdate")) {
                    Debug.Log ("event: " + eventName);
                }

                if (eventName.Substring(0,3) == "key") {
                    // KEY
                    if (GUIScreen.currentScreen != null) {
                        // Escape quits from "inicio" and resumes the game from "ingame"; other
                        // keys and screens are only logged.
                        if (GUIScreen.currentScreen.Equals("inicio")) {
                            // Main menu screen
                            if (eventName.Equals("keyEscape")) {
                                Debug.Log("[closing application]");
                                Application.Quit();
                            } else {
                                Debug.Log("[" + eventName + " pressed but screen " + GUIScreen.currentScreen + " does not handle it]");
                            }
                        } else
                            if (GUIScreen.currentScreen.Equals("ingame")) {
                                // In-game pause screen
                                if (eventName.Equals("keyEscape")) {
                                    GUIScreen.sharedTriggerEvent("resumeGame");
                                } else {
                                    Debug.Log("[" + eventName + " pressed but screen " + GUIScreen.currentScreen + " does not handle it]");
                                }
                            } else {
                                Debug.Log("[" + eventName + " pressed but screen " + GUIScreen.currentScreen + " does not handle it]");
                            }
                    } else {
                        Debug.Log("[" + eventName + " pressed but screen cannot be determined]");
                    }
                } else
                if (eventName.Equals("onLoad")) {
                    // ANY SCREEN HAS BEEN LOADED
                    Debug.Log ("[onLoad selector]");
                    // Cleared before raising so a handler that sets a new onLoadEvent, as
                    // sharedLoadLevel.onUpdate does, keeps it.
                    if (onLoadEvent != null) {
                        string loadEvent = onLoadEvent;
                        onLoadEvent = null;
                        GUIScreen.sharedTriggerEvent(loadEvent);
                    }

                } else
                if (eventName.Equals("onUpdate")) {
                    // update handler
                    if (onUpdateEvent != null) {
                        string updateEvent = onUpdateEvent;
                        onUpdateEvent = null;
                        GUIScreen.sharedTriggerEvent(updateEvent);
                    }
                    // Strict comparison: the delayed event waits for the first update after its
                    // time has passed.
                    if (onDelayedEvent != null && Time.time > onDelayedEvent_time) {
                        string updateEvent = onDelayedEvent;
                        onDelayedEvent = null;
                        GUIScreen.sharedTriggerEvent(updateEvent);
                    }
                } else

                if (eventName.Equals("sharedLoadLevel")) {
                    // SHARED LOAD LEVEL UPDATE
                     lastLevelString = null;
                     // Maps world and level to a scene id as (world-1)*10 + level; world 2 level 3
                     // gives "13", world 1 level 10 gives "10".
                     lastLevelString = "" + ((lastSelectedWorld-1)*10+(lastSelectedLevel-1)+1);
                    GUIScreen.setint("lastworld", lastSelectedWorld);
                    GUIScreen.setint("lastlevel", lastSelectedLevel);
                    Debug.Log("[sharedLoadLevel world " + lastSelectedWorld + " level " + lastSelectedLevel + " scene file/id " + lastLevelString +"]");
                    if (lastLevelString != null) {
                        GUIScreen.showOnlyScreen("loading");

                        // The actual load is deferred to the next "onUpdate", after the loading
                        // screen has been requested.
                        onUpdateEvent = "sharedLoadLevel.onUpdate";
                    }
                } else
                    if (eventName.Equals("sharedLoadLevel.onUpdate")) {
                        Debug.Log("[shared load level file " + lastLevelString +" onUpdate*]");
                        // onLoadEvent is set here so that the "onLoad" following this load
                        // finishes the sequence in sharedLoadLevel.onLoad.
                        GUIScreen.loadLevel(lastLevelString);

                        onLoadEvent = "sharedLoadLevel.onLoad";
                } else
                    if (eventName.Equals("sharedLoadLevel.onLoad")) {
                        // Reverses the pause done by menuShow, levelFailed and the levelCompleted
                        // events.
                        GUIScreen.gameEnableInput();
                        GUIScreen.gameResume();
                        GUIScreen.hideScreens();

                        Debug.Log("[shared load level file " + lastLevelString +" onLoad completed]");
                } else


                // SKILLS

                if (eventName.Equals("skillsScreen")) {
                    Debug.Log("[skills screen]");
                } else
                if (eventName.Equals("velocity")) {
                    // Recomputes this skill's cost from its stored level; if total costs then
                    // exceed the stars, the skill and its cost are reset to 0. E.g. 10 stars,
                    // other skills costing 4, velocity raised to 2: cost 7 makes 11, so velocity
                    // drops to 0.
                    int skill = GUIScreen.getint("skill_velocity", 0);
                    if (skill >= 1) {
                        GUIScreen.setint("skill_velocity_cost", getStarsCost(skill));
                    } else {
                        GUIScreen.setint("skill_velocity_cost", 0);
                    }
                    if (allStarsSpent()) {
                        GUIScreen.setint("skill_velocity", (skill=0));
                        GUIScreen.setint("skill_velocity_cost", 0);
                    }
                    // Second call refreshes "freestars" after a reset, since the first call stored
                    // 0 for the overspent total; in the example above it becomes 6.
                    allStarsSpent();
                    Debug.Log("[velocity " + skill + "]");
                    GUIScreen.refresh();
                } else
                if (eventName.Equals("obey")) {
                    // Same cost-and-reset rule as velocity, for the obey skill.
                    int skill = GUIScreen.getint("skill_obey", 0);
                    if (skill >= 1) {
                        GUIScreen.setint("skill_obey_cost", getStarsCost(skill));
                    } else {
                        GUIScreen.setint("skill_obey_cost", 0);
                    }
                    if (allStarsSpent()) {
                        GUIScreen.setint("skill_obey", (skill=0));
                        GUIScreen.setint("skill_obey_cost", 0);
                    }
                    allStarsSpent();
                    Debug.Log("[obey " + skill + "]");
                    GUIScreen.refresh();
                } else
                if (eventName.Equals("vision")) {
                    // Same cost-and-reset rule as velocity, for the vision skill.
                    int skill = GUIScreen.getint("skill_vision", 0);
                    if (skill >= 1) {
                        GUIScreen.setint("skill_vision_cost", getStarsCost(skill));
                    } else {
                        GUIScreen.setint("skill_vision_cost", 0);
                    }
                    if (allStarsSpent()) {
                        GUIScreen.setint("skill_vision", (skill=0));
                        GUIScreen.setint("skill_vision_cost", 0);
                    }
                    allStarsSpent();
                    Debug.Log("[vision " + skill + "]");
                    GUIScreen.refresh();
                } else
                if (eventName.Equals("silent")) {
                    // Same cost-and-reset rule as velocity, for the silent skill.
                    int skill = GUIScreen.getint("skill_silent", 0);
                    if (skill >= 1) {
                        GUIScreen.setint("skill_silent_cost", getStarsCost(skill));
                    } else {
                        GUIScreen.setint("skill_silent_cost", 0);
                    }
                    if (allStarsSpent()) {
                        GUIScreen.setint("skill_silent", (skill=0));
                        GUIScreen.setint("skill_silent_cost", 0);
                    }
                    allStarsSpent();
                    Debug.Log("[silent " + skill + "]");
                    GUIScreen.refresh();
                } else
                if (eventName.Equals("grip")) {
                    // Same cost-and-reset rule as velocity, for the grip skill.
                    int skill = GUIScreen.getint("skill_grip", 0);
                    if (skill >= 1) {
                        GUIScreen.setint("skill_grip_cost", getStarsCost(skill));
                    } else {
                        GUIScreen.setint("skill_grip_cost", 0);
                    }
                    if (allStarsSpent()) {
                        GUIScreen.setint("skill_grip", (skill=0));
                        GUIScreen.setint("skill_grip_cost", 0);
                    }
                    allStarsSpent();
                    Debug.Log("[grip " + skill + "]");
                    GUIScreen.refresh();
                } else



                // Goto anywhere
                if (eventName.Equals("goBackLevelSelect")) {
                    // Drops pending updates and star objects, returns to the main menu screen and
                    // loads scene index 0.
                    cancelUpdatesAndClean();
                    GUIScreen.showOnlyScreen("inicio");
                    GUIScreen.loadLevel(0);
                } else
                if (eventName.Equals("loadLevel")) {
                    // get last XMLSTORE
                    lastSelectedWorld = GUIScreen.getint("lastworld", 0);
                    lastSelectedLevel = GUIScreen.getint("lastlevel", 0);
                    GUIScreen.sharedTriggerEvent("sharedLoadLevel");
                } else
                    if (eventName.Equals("restartLevel")) {
                        // Reloads using the world and level already held in the fields, unchanged.
                        cancelUpdatesAndClean();
                        GUIScreen.sharedTriggerEvent("sharedLoadLevel");
                } else
                if (eventName.Equals("nextLevel")) {
                    cancelUpdatesAndClean();
                    // get last XMLSTORE
                    lastSelectedWorld = GUIScreen.getint("lastworld", 1);
                    lastSelectedLevel = GUIScreen.getint("lastlevel", 1);
                    // increment level number to load
                    lastSelectedLevel++;
                    if (lastSelectedWorld < 1) {
                        if (lastSelectedLevel>10) {
                            lastSelectedWorld++;
                            lastSelectedLevel = 1;
                        }
                    } else {
                        if (lastSelectedLevel>10) {
                            lastSelectedLevel = 10;
                        }
                    }
                    GUIScreen.sharedTriggerEvent("sharedLoadLevel");
                } else


                // IN-GAME BUTTONS
                if (eventName.Equals("menuShow")) {
                    // Pauses the game and disables its input before showing the pause screen;
                    // resumeGame undoes all three.
                    GUIScreen.gameDisableInput();
                    GUIScreen.gamePause();
                    GUIScreen.showOnlyScreen("ingame");
                } else
                if (eventName.Equals("resumeGame")) {
                    Debug.Log("[resume game]");
                    GUIScreen.gameEnableInput();
                    GUIScreen.gameResume();
                    GUIScreen.hideScreens();
                } else


                // LEVEL FAILED/COMPLETED
                if (eventName.Equals("levelFailed")) {
                    GUIScreen.gameDisableInput();
                    GUIScreen.gamePause();
                    GUIScreen.showOnlyScreen("levelfailed");
                } else

                if (eventName.Equals("levelCompleted")) {
                    GUIScreen.gameDisableInput();
                    GUIScreen.gamePause();
                    GUIScreen.showOnlyScreen("levelcompleted");

                    // No stars to award, so no delayed star event is scheduled.
                    lastLevelStars = 0;
                } else if (eventName.Equals("levelCompletedWith1Stars")) {
                    GUIScreen.gameDisableInput();
                    GUIScreen.gamePause();
                    GUIScreen.showOnlyScreen("levelcompleted");

                    lastLevelStars = 1;
                    // Starts the star chain; star1 then schedules star2 and star3 while
                    // lastLevelStars stays above zero.
                    onDelayedEvent = "star1";
                    onDelayedEvent_time = Time.time + TIME_TO_WAIT_FOR_NEXT_STAR;
                } else if (eventName.Equals("levelCompletedWith2Stars")) {
                    GUIScreen.gameDisableInput();
                    GUIScreen.gamePause();
                    GUIScreen.showOnlyScreen("levelcompleted");

                    lastLevelStars = 2;
                    onDelayedEvent = "star1";
                    onDelayedEvent_time = Time.time + TIME_TO_WAIT_FOR_NEXT_STAR;
                } else if (eventName.Equals("levelCompletedWith3Stars")) {
                    GUIScreen.gameDisableInput();
                    GUIScreen.gamePause();
                    GUIScreen.showOnlyScreen("levelcompleted");

                    lastLevelStars = 3;
                    onDelayedEvent = "star1";
                    onDelayedEvent_time = Time.time + TIME_TO_WAIT_FOR_NEXT_STAR;
                } else if (eventName.Equals("star1")) {
                    Debug.Log("[STAR 1]");
                    if (starPrefab != null) {
                        GameObject insObj;
                        // Places the star 5 units ahead of the camera and 1 unit up, shifted 1
                        // unit left, facing along the camera's forward; star2 sits centred and
                        // star3 1 unit right.
                        insObj = Instantiate(starPrefab, Camera.main.transform.position + Camera.main.transform.forward * 5f + Camera.main.transform.right * -1f +  Camera.main.transform.up * 1f, Quaternion.LookRotation(Camera.main.transform.forward)) as GameObject;
                        pushToDelete (insObj);
                    }
                    SoundBankControl.spawnSound("star");

                    // decrement
                    lastLevelStars--;
                    if (lastLevelStars>0) {
                        onDelayedEvent = "star2";
                        onDelayedEvent_time = Time.time + TIME_TO_WAIT_FOR_NEXT_STAR;
                    }
                } else if (eventName.Equals("star2")) {
                    Debug.Log("[STAR 2]");
                    if (starPrefab != null) {
                        GameObject insObj;
                        insObj = Instantiate(starPrefab, Camera.main.transform.position + Camera.main.transform.forward * 5f + Camera.main.transform.right * 0f +  Camera.main.transform.up * 1f, Quaternion.LookRotation(Camera.main.transform.forward)) as GameObject;
                        pushToDelete (insObj);
                    }
                    SoundBankControl.spawnSound("star");

                    // decrement
                    lastLevelStars--;
                    if (lastLevelStars>0) {
                        onDelayedEvent = "star3";
                        onDelayedEvent_time = Time.time + TIME_TO_WAIT_FOR_NEXT_STAR;
                    }
                } else if (eventName.Equals("star3")) {
                    Debug.Log("[STAR 3]");
                    if (starPrefab != null) {
                        GameObject insObj;
                        insObj = Instantiate(starPrefab, Camera.main.transform.position + Camera.main.transform.forward * 5f + Camera.main.transform.right * 1f +  Camera.main.transform.up * 1f, Quaternion.LookRotation(Camera.main.transform.forward)) as GameObject;
                        pushToDelete (insObj);
                    }
                    // Last star of the chain, so no count is decremented and nothing is scheduled.
                    SoundBankControl.spawnSound("star");
                } else {
                    Debug.Log ("[unknown event: '" + eventName + "']");
                }
            }
            // Every event, known or not, reports true to GUIScreen.
            return true;
        };
    }
}
