/*
 * A 2D player script that reports level events to GUIScreen, which it registers itself with as the
 * GUIGameInterface; those callbacks here only log and return true. Trigger contacts count stars,
 * fail the level, or finish it. On finish it keeps the per-level best star count, recomputes the
 * total and marks the level completed before raising the GUI event.
 */
using UnityEngine;

public class BasicGameControllerTest : MonoBehaviour, GUIGameInterface
{
	public int stars;
	public GameObject banner;
	public bool intersticial;
	
	/* GUIGameInterface stuff */
	public bool gameEnableInput() {
		UnityEngine.Debug.Log("BasicGameControllerTest.gameEnableInput");
		return true;
	}
	public bool gameDisableInput() {
		UnityEngine.Debug.Log("BasicGameControllerTest.gameDisableInput");
		return true;
	}
	
	public bool gamePause() {
		UnityEngine.Debug.Log("BasicGameControllerTest.gamePause");
		return true;
	}
	public bool gameResume() {
		UnityEngine.Debug.Log("BasicGameControllerTest.gameResume");
		return true;
	}
	public bool gameRestart() {
		UnityEngine.Debug.Log("BasicGameControllerTest.gameRestart");
		return true;
	}
	
	
	// Use this for initialization
	void Start () {
		GUIScreen.gameInterface = this;
		
		EasyGoogleMobileAds.GetInterstitialManager().PrepareInterstitial("YOUR_AD_UNIT_ID");
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	void OnTriggerEnter2D (Collider2D other) {
		if (other.gameObject.tag == "star") {
			stars++;
		}
		if (other.gameObject.tag == "deadly") {
			GUIScreen.sharedTriggerEvent("levelFailed");
			// Making the body kinematic stops physics from moving the player once the level has
			// failed.
			GetComponent<Rigidbody2D>().isKinematic = true;
			banner.SetActive(true);
		}
		if (other.gameObject.tag == "finish") {
			if(intersticial){
				EasyGoogleMobileAds.GetInterstitialManager().ShowInterstitial();
			}
			int last_world = GUIScreen.getint("lastworld", 0);
			int last_level = GUIScreen.getint("lastlevel", 0);
			// Previous best for this level: with lastworld 2 and lastlevel 3 the key is
			// "stars_world2_level3", defaulting to 0.
			int s = GUIScreen.getint("stars_world"+last_world+"_level"+last_level, 0);
			// Only a strictly better run is saved, so the total is rebuilt only when a level's
			// best rises.
			if(stars > s) {
				GUIScreen.setint("stars_world"+last_world+"_level"+last_level, stars);
				UnityEngine.Debug.Log("set stars_world"+last_world+"_level"+last_level+" as "+stars);
				int total_stars= 0;
				// Sums 5 worlds times 10 levels, 50 keys in all; levels outside these ranges never
				// reach the total.
				for(int w = 1; w <= 5; w++){
					for(int l = 1; l <= 10; l++){
						int st = GUIScreen.getint("stars_world"+w+"_level"+l, 0);
						total_stars += st;
					}
				}
				GUIScreen.setint("stars", total_stars);
				UnityEngine.Debug.Log("set stars as "+total_stars);
			}
			
			GUIScreen.@set("completed_world"+last_world+"_level"+last_level, "true");
			UnityEngine.Debug.Log("set completed_world"+last_world+"_level"+last_level+" as true");
			// With 3 stars the event is "levelCompletedWith3Stars"; with 0 stars it is
			// "levelCompleted".
			if(stars > 0) {
				GUIScreen.sharedTriggerEvent("levelCompletedWith"+stars+"Stars");
			} else {
				GUIScreen.sharedTriggerEvent("levelCompleted");
			}
			
			GetComponent<Rigidbody2D>().isKinematic = true;
		}
	}
}
