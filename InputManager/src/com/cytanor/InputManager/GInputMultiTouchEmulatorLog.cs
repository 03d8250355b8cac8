/*
 * Each frame, builds a text report of the current touches and writes it to a GUIText on the same
 * object. The touches come from GInputMultiTouchEmulator when useEmulator is set, otherwise from
 * Unity's Input. Start makes sure the GUIText exists before Update writes to it.
 */
using UnityEngine;
using com.cytanor.InputManager;

	/// This script shows contact points found on mobile device or emulator
	
	// Attach this script texture to a transform in your scene
namespace com.cytanor.InputManager
{
	public class GInputMultiTouchEmulatorLog : MonoBehaviour
	{
	    /// <summary>
	    /// Read in every Update, so changing it at runtime switches the touch source from the next
	    /// frame.
	    /// </summary>
	    public bool useEmulator = true;
	    public bool placeAtLeftTopCorner = true;
	
	    // Use this for initialization
	    void Start ()
	    {
	        // Adds the GUIText only when none is attached, so Update's GetComponent<GUIText> below
	        // finds one.
	        if (!gameObject.GetComponent ("GUIText"))
	            gameObject.AddComponent<GUIText> ();
	    }
	
	    // Update is called once per frame
	    void Update ()
	    {
	        // IF USEEMULATOR 
	
	        string text;
	        if (useEmulator)
	        {
	            text = string.Empty;
	            text += "Multi-Touch Enabled: " + GInputMultiTouchEmulator.multiTouchEnabled + ", Touch Count: " 
					+ GInputMultiTouchEmulator.touchCount + "\n";
	
	            // With zero touches the loop body never runs, so this line is the only touch
	            // output.
	            if (GInputMultiTouchEmulator.touchCount == 0)
	                text += "(no touches in list)\n";
	
	            for (int i = 0; i < GInputMultiTouchEmulator.touchCount; i++)
	            {
	                GInputMultiTouchEmulatorTouch touch = GInputMultiTouchEmulator.GetTouch (i);
	                // The phase is printed by its TouchPhase enum name rather than its number.
	                text += "Touch #" + i + ": id: " + touch.fingerId +
	                    ", phase: " + System.Enum.GetName (typeof (TouchPhase), touch.phase) +
	                    ", position: " + touch.position +
	                    ", tapCount: " + touch.tapCount +
	                    ", deltaPosition: " + touch.deltaPosition +
	                    ", deltaTime: " + touch.deltaTime + "\n";
	            }
	            text += "\n";
	
	        }
	        else
	        {
	            // REAL DEVICE 
	
	            text = string.Empty;
	            text += "Multi-Touch Enabled: " + Input.multiTouchEnabled + ", Touch Count: " + Input.touchCount + "\n";
	
	            if (Input.touchCount == 0)
	                text += "(no touches in list)\n";
	
	            for (int i = 0; i < Input.touchCount; i++)
	            {
	                Touch touch = Input.GetTouch (i);
	                text += "Touch #" + i + ": id: " + touch.fingerId +
	                    ", phase: " + System.Enum.GetName (typeof (TouchPhase), touch.phase) +
	                    ", position: " + touch.position +
	                    ", tapCount: " + touch.tapCount +
	                    ", deltaPosition: " + touch.deltaPosition +
	                    ", deltaTime: " + touch.deltaTime + "\n";
	            }
	            text += "\n";
	        }
	
	        // The new report replaces the previous frame's text rather than appending to it.
	        gameObject.GetComponent<GUIText> ().text = text;
	
	        // Reapplied every frame, so any move of the transform is undone while this flag is
	        // set.
	        if (placeAtLeftTopCorner)
	            gameObject.transform.position = new Vector3 (0, 1, 0);
	    }
		
	    // END UPDATE() 
	}

}
