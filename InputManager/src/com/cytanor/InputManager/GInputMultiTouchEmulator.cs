/*
 * GInputMultiTouchEmulator - a virtual multitouch device able to detect multitouch on the desktop platforms
 * methods regarding this class are intended to be "Input.touches"-like in their naming convention and behaviour.
 * Designed for a future reference implementation of a plug-in to use the official multitouch events of Unity.
 * can be configured inspector-side in order to set up the template object. This template object is used for
 * setting the proper bounds to the multitouch device. Also, you must set a GUITexture type as start object so as
 * the bounds apply correctly.
 */

using UnityEngine;

namespace com.cytanor.InputManager {
  /// <summary>
  /// Mirrors the fields of Unity's Touch. A fingerId of -1 means unassigned.
  /// </summary>
  public class GInputMultiTouchEmulatorTouch { // replacement for Unity "Touch"
    public int               fingerId = -1;
    public Vector2           deltaPosition;
    public float             deltaTime;
    public int               tapCount;
    public TouchPhase        phase;
    public Vector2           position;
  }
}

// The following object implements the virtual multitouch device and make use of Unity original events
// that are emulated when desktop or standalone platforms are being used.
namespace com.cytanor.InputManager {
  public class GInputMultiTouchEmulator : MonoBehaviour {

    public static bool           multiTouchEnabled = true; // enables multitouch event emulation
    public   bool                touchEnabled; // enables single touch event emulation
    public   int                 touchArea = 64; // area in pixels where touch is computed
    public static int            touchCount = 0; // number of active touches, per frame
    /// <summary>
    /// Rebuilt by ProcessTouches. After each pass its length equals touchCount and entries are
    /// ordered by fingerId.
    /// </summary>
    public static GInputMultiTouchEmulatorTouch[] touches = new GInputMultiTouchEmulatorTouch[0]; // periodic array with touch information

    // internal use
    private static   int         maxTouches = 32;
    /// <summary>
    /// Registry of emulator instances. Only slots 0..lastTouch are filled.
    /// </summary>
    private static   GInputMultiTouchEmulator[] touchesInstances = null;
    private static   int         lastTouch = -1;
    
    private          int         touchId = -1;
    private          TouchPhase  phase = TouchPhase.Canceled;
    private          Vector2     position = Vector2.zero;
    private          int         xmin=0,xmax=0,ymin=0,ymax=0;
    /// <summary>
    /// The clock is static, so all instances share one processing pass at most every 1/30 s.
    /// </summary>
    private static   float       eventProcessLapse = 1f/30f; // internal clock to process touches (to improve handling some touch actions)
    private static   float       eventProcessTime = 0f; // internal clock to process touches (to improve handling some touch actions)
    private static   int         touchDragActive = -1; // dragging a touch ID elswhere
    private static   bool        touchDragActiveTemporal = false; // when dragging a inactive touch it creates a temporal touch that will be disabled later
    private static   bool        ProcessTouches_smb = false; // processes RMB actions in PC platform
    private static   float       last_RegisterTouch_time = 0f;
    private static   float       last_RegisterTouch_maxdeltatime = 1f;

    
    // FUNCTIONS

    private static int RegisterTouch(GInputMultiTouchEmulator touch) {
      // Registrations more than 1 s of real time apart start a new registry, and instances
      // registered earlier drop out.
      if (Time.realtimeSinceStartup > last_RegisterTouch_time + last_RegisterTouch_maxdeltatime) {
        ResetTouches();
      }
      last_RegisterTouch_time = Time.realtimeSinceStartup;
      if (touchesInstances==null) touchesInstances = new GInputMultiTouchEmulator[maxTouches];
      // Slots run from 0 to maxTouches - 1. A later registration gets -1 and is never processed.
      if (lastTouch<touchesInstances.Length-1) { // do not register more than maxTouches instances
        touchesInstances[++lastTouch] = touch;
        return lastTouch;
      }
      return -1;
    }
    private static bool ResetTouches() {
      touchesInstances = null;
      lastTouch = -1;
      return true;
    }

    public static GInputMultiTouchEmulatorTouch GetTouch(int index) {
      if (touches==null) return null;
      if (index>=touchCount) return null;
      return touches[index];
    }
    private static void ProcessTouches() {
      // Processing happens only while bit 0 of GInput.globalStatus is set.
      if ((GInput.globalStatus&1u)==0u) return;
      // processes existing touches in order to compute event status "began","moved", "stationary" and "ended"
      // applies only to the desktop platform
      float tapDeltaTime;
      // tapDeltaTime is the time since the previous pass, shared by every touch reported in this
      // pass.
      if ((tapDeltaTime=(Time.time-eventProcessTime))>eventProcessLapse) {
        eventProcessTime = Time.time;
        // THESE FOLLOWING ACTIONS APPLY ONLY TO DESKTOP AND PC PLATFORMS:
        float xMouse = Input.mousePosition.x;
        float yMouse = Input.mousePosition.y;
        bool  forceOn = false;
        // forceOn is true only on the pass where a right or middle press is first seen, so holding
        // the button toggles just once.
        if (ProcessTouches_smb) { // was right-button pressed on last comparison?
          if (!(Input.GetKey(KeyCode.Mouse1) || Input.GetKey(KeyCode.Mouse2))) { // right-button is not pressed currently?
            ProcessTouches_smb = false; // button released
          }
        } else { // no, it was not pressed
          if (Input.GetKey(KeyCode.Mouse1) || Input.GetKey(KeyCode.Mouse2)) { // if now right-button is pressed		  
            ProcessTouches_smb = true;
            forceOn = true; // consider the click done on first press forever
          }
        }
        
        // Now we update touch detection based on mouse position and button pressing
        if (touchDragActive>=0) { // we have one multitouch being dragged
          if (Input.GetKey(KeyCode.Mouse0)) { // dragging left button
            // while dragging, move the multitouch in the screen
            touchesInstances[touchDragActive].gameObject.transform.position = new Vector3(xMouse/Screen.width,yMouse/Screen.height,touchesInstances[touchDragActive].gameObject.transform.position.z);
            touchesInstances[touchDragActive].phase = TouchPhase.Stationary; // reported as "moved" when it shifted
          } else { // finish dragging
            // A touch created by clicking empty space is disabled on release. A dragged existing
            // touch keeps its enabled state.
            if (touchDragActiveTemporal==true) { // we dragged a deactivated control and generated a temporal touch. So delete
              touchDragActiveTemporal = false; // temporal touch disappears
              touchesInstances[touchDragActive].touchEnabled = false;
              touchesInstances[touchDragActive].phase = TouchPhase.Ended; // reported once more as "ended"
            }
            touchesInstances[touchDragActive].ChangeAspect(touchesInstances[touchDragActive].touchEnabled,touchDragActiveTemporal); // deselect
            touchDragActive = -1; // drop touch
          }
        } else { // no touch being dragged? search for some click on any touch
          // Here touchCount counts instances under the cursor. It is recounted below as enabled
          // touches.
          touchCount = 0;
          for (int i=0;i<=lastTouch;i++) {
            if (xMouse>=touchesInstances[i].xmin && xMouse<=touchesInstances[i].xmax
              && yMouse>=touchesInstances[i].ymin && yMouse<=touchesInstances[i].ymax) {
              touchCount++; // a touch was clicked!
              // A held left button drags the first hit in registry order and ends the scan.
              if (Input.GetKey(KeyCode.Mouse0)) { // dragging left button
                touchDragActive = i; // start dragging this touch (assign its number)
                // change aspect of the control
                touchesInstances[touchDragActive].ChangeAspect(touchesInstances[touchDragActive].touchEnabled,true);
                break; // done!
              } else if (forceOn) { // clicking left button
                // invert status
                touchesInstances[i].touchEnabled = !touchesInstances[i].touchEnabled;
                // change aspect of the control
                touchesInstances[i].ChangeAspect(touchesInstances[i].touchEnabled,false);
                touchDragActive = -1; // do nothing on the next frame
                // if activated, then assume multi-touch phase "Began"
                if (touchesInstances[i].touchEnabled) {
                  touchesInstances[i].phase = TouchPhase.Began;
                } else {
                  touchesInstances[i].phase = TouchPhase.Ended; // reported once more as "ended"
                }
                break; // done!
              } else {
                // if touch is moving or stationary, reflect that, but don't do changes
                if (touchesInstances[i].touchEnabled) {
                  touchesInstances[i].phase = TouchPhase.Stationary;
                }
              }
            }
          }
          // when no touch exists, and mouse button is clicked, create a touch at mouse position
          if ((touchCount==0)&&(Input.GetKey(KeyCode.Mouse0))) {
            for (int i=0;i<=lastTouch;i++) {
              if (!touchesInstances[i].touchEnabled) {
                // create 
                touchesInstances[i].touchEnabled = true;
                touchesInstances[i].phase = TouchPhase.Began;
                touchDragActive = i; // and start dragging it!
                // move the multitouch in the screen
                touchesInstances[touchDragActive].gameObject.transform.position = new Vector3(xMouse/Screen.width,yMouse/Screen.height,touchesInstances[touchDragActive].gameObject.transform.position.z);
                // change aspect of the control as dragged
                touchesInstances[touchDragActive].ChangeAspect(touchesInstances[touchDragActive].touchEnabled,true);
                touchDragActiveTemporal = true; // it must be deleted upon release
                break;
              }
            }
          }
        }
        
        // count active touches, and those ending in this pass
        touchCount = 0;
        for (int i=0;i<=lastTouch;i++) {
          if (touchesInstances[i].touchEnabled || touchesInstances[i].phase==TouchPhase.Ended) {
            touchCount++;
            // Gives the lowest fingerId from 0..lastTouch not held by another enabled instance, so
            // ids are reused as fingers lift. Ids already assigned are kept.
            if (touchesInstances[i].touchId<0) { // compute the lowest free number for a new touch
              bool was_id_assigned=false;
              for (int j=0;j<=lastTouch;j++) { // search for a valid fingerId
                was_id_assigned = false;
                for (int k=0;k<=lastTouch;k++) {
                  if ((touchesInstances[k].touchEnabled)&&(touchesInstances[k].touchId==j)) { // if fingerId is assigned, skip to next
                    was_id_assigned = true;
                    break;
                  }
                }
                if (!was_id_assigned) { // fingerId not assigned!!! assign to the one that has no touch
                  touchesInstances[i].touchId = j;
                  break; // done!!!
                }
              }
            }
          } else {
            // A disabled instance frees its fingerId for reuse.
            touchesInstances[i].touchId = -1; // not a valid fingerId
          }
        }
        
        // "Touch" style input. Not using real events, so YOU have define what you want
        // to do on every touch. Simple approach is the default here
        if (touches==null) touches = new GInputMultiTouchEmulatorTouch[touchCount];
        // The array is replaced only when the count changes, but its entries are new objects on
        // every pass.
        if (touches.Length!=touchCount) touches = new GInputMultiTouchEmulatorTouch[touchCount];
        touchCount=0;
        // The outer loop walks fingerIds in order, so the output is sorted by fingerId.
        for (int c=0;c<=lastTouch;c++) { // this trick is to ensure sorting by fingerId
          for (int i=0;i<=lastTouch;i++) {
            if ((touchesInstances[i].touchEnabled || touchesInstances[i].phase==TouchPhase.Ended)&&(touchesInstances[i].touchId==c)) {
              touches[touchCount] = new GInputMultiTouchEmulatorTouch();
              touches[touchCount].fingerId = touchesInstances[i].touchId;
              // Viewport position converted to whole pixels. Example: x 0.25 on a 1024-wide screen
              // gives 256.
              Vector2 position = new Vector2(Mathf.RoundToInt(touchesInstances[i].transform.position.x*Screen.width),Mathf.RoundToInt(touchesInstances[i].transform.position.y*Screen.height));
              // The delta is measured from the position stored at the last report. For a first
              // report that is (0,0), or wherever the touch was last enabled.
              touches[touchCount].deltaPosition = position - touchesInstances[i].position;
              touches[touchCount].position = touchesInstances[i].position = position;
              touches[touchCount].deltaTime = tapDeltaTime; // a smoothed version of deltaTime
              touches[touchCount].tapCount = 0; // cannot detect multiple taps per finger
              touches[touchCount].phase = touchesInstances[i].phase;
              // Stationary becomes Moved once the shift exceeds 0.001 px. Other phases pass
              // through unchanged.
              if ((touches[touchCount].phase==TouchPhase.Stationary)
                 &&(touches[touchCount].deltaPosition.magnitude>0.001f)) touches[touchCount].phase = TouchPhase.Moved;
              // An ended touch is reported once; the next pass frees its fingerId.
              if (touchesInstances[i].phase==TouchPhase.Ended) touchesInstances[i].phase = TouchPhase.Canceled;
              touchCount++;
            }
          }
        }
      }
    }
    /// <summary>
    /// Requires a GUITexture on this object.
    /// </summary>
    private void ChangeAspect(bool enabled,bool dragged) {
      // here you attach the control status to any property of this object or any of this children.
      // variations can be detected or tested in order to implement program-side control
      // in this example, it will change size if activated and if selected
      if (enabled) {
        if (dragged) {
          gameObject.GetComponent<GUITexture>().pixelInset = new Rect(-32,-32,64,64); // larger
        } else {
          gameObject.GetComponent<GUITexture>().pixelInset = new Rect(-32,-32,64,64); // large
        }
      } else {
        gameObject.GetComponent<GUITexture>().pixelInset = new Rect(-8,-8,16,16); // small
      }
    }
    // Following function is intended to detect when multitouch device zones are clicked
    private void UpdateBounds() {
      // A touchArea-pixel square centred on the object's viewport position. Example: x 0.5 on an
      // 800-wide screen with touchArea 64 gives xmin 368 and xmax 432.
      xmin = Mathf.RoundToInt(gameObject.transform.position.x*Screen.width-(touchArea/2f));
      xmax = Mathf.RoundToInt(gameObject.transform.position.x*Screen.width+(touchArea/2f));
      ymin = Mathf.RoundToInt(gameObject.transform.position.y*Screen.height-(touchArea/2f));
      ymax = Mathf.RoundToInt(gameObject.transform.position.y*Screen.height+(touchArea/2f));
    }
    private void Start() { // on scene load
      // Outside the editor the template is deactivated, so emulation runs only in the editor.
      if (!Application.isEditor) {
        gameObject.SetActive(false); // template disabled
        return;
      }
      UpdateBounds(); // compute bounds
      RegisterTouch(this); // make this touch known by the processor
      if (touchEnabled) phase = TouchPhase.Began; // a touch enabled from the start begins now
      ChangeAspect(touchEnabled,false); // change aspect of this control
      ProcessTouches(); // update initial data in multitouch-like events
    }
    private void Update() { // on frame update
      // Recomputed every frame because dragging moves the object and the screen size can change.
      UpdateBounds(); // recompute bounds
      // register multitouches!
      ProcessTouches();
    }    
  }
}
