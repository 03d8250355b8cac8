/*
 * Turns a scene object into a touch input device registered with GInputManager. On Start it works
 * out a screen area in 0–1 fractions, taken in order from the Renderer bounds seen through a
 * camera, then the GUITexture screen rect, then manualAreaRect if manualArea is set. It pads that
 * area and can clip it to expandBoundsRect. It then maps deviceMode and deviceType to interface
 * kinds and "key=value;..." config strings. It may also point a GInputGuiTexture in the object's
 * hierarchy at the new axes. The static hideAll and showAll deactivate and reactivate every
 * GInputGuiSetup object together through one shared array.
 */
using UnityEngine;

namespace com.cytanor.InputManager
{
		public class GInputGuiSetup : MonoBehaviour
		{
				/// <summary>
				/// Prefix for every interface registered in Start: "X" and "Y" axes, "Gestures",
				/// and the bare name for the button, e.g. "VJoystick1X".
				/// </summary>
				public string deviceName = "VJoystick1";
				public DeviceType deviceType;
				public DeviceMode deviceMode;
				public float deadZone;
				/// <summary>
				/// Each sensitivity is sent as the "mult" key of its axis, and each range pair as
				/// that axis's "outputmin" and "outputmax".
				/// </summary>
				public float horizontalSensivity = 21.0f;
				public float verticalSensivity = 21.0f;
				public float horizontalRangeMin = -1.0f;
				public float horizontalRangeMax = 1.0f;
				public float verticalRangeMin = -1.0f;
				public float verticalRangeMax = 1.0f;
				/// <summary>
				/// Sent as the "priority" key of both axis configs.
				/// </summary>
				public int depth = 1;
				public bool autoAssignChildren = true;
				public Camera useCamera = null;
				public bool createButton = false;
				public bool manualArea = false;
				/// <summary>
				/// In screen fractions; when manualArea is true it replaces the area measured from
				/// the Renderer or GUITexture.
				/// </summary>
				public Rect manualAreaRect = new Rect(0.0f,0.0f,1.0f,1.0f);
				/// <summary>
				/// Added on both sides of the area, so the width grows by twice this value; the
				/// same holds for expandVertical and the height.
				/// </summary>
				public float expandHorizontal = 0.1f;
				public float expandVertical = 0.1f;
				public bool expandBounds = true;
				/// <summary>
				/// Clipping rectangle in screen fractions, applied after padding only when
				/// expandBounds is true.
				/// </summary>
				public Rect expandBoundsRect = new Rect(0.0f,0.0f,1.0f,1.0f);
				
				/// <summary>
				/// Shared by all instances: hideAll fills it and showAll reads it. It holds at most
				/// ALL_GINPUT_GUI_SETUP_COUNT entries, so any setups beyond the first 100 found are
				/// neither hidden nor later shown.
				/// </summary>
				private static GInputGuiSetup[] allGInputGuiSetup;
				private const int ALL_GINPUT_GUI_SETUP_COUNT = 100;
				/// <summary>
				/// True means shown. It starts true, so showAll does nothing and returns false
				/// until hideAll has run once.
				/// </summary>
				private static bool allGInputGuiSetup_lastStatus = true;
				
				/// <summary>
				/// Returns true only when the state switches from hidden to shown. It reactivates
				/// just the objects hideAll recorded, skipping empty slots.
				/// </summary>
				public static bool showAll()
				{
						if(allGInputGuiSetup_lastStatus == true)
								return false;
						allGInputGuiSetup_lastStatus = true;
						if(allGInputGuiSetup != null)
						{
								for(int i = 0;i<ALL_GINPUT_GUI_SETUP_COUNT;i++)
								{
										if(allGInputGuiSetup[i] != null)
										{
												allGInputGuiSetup[i].gameObject.SetActive(true);
										}
								}
								return true;
						}
						return false;
				}
				
				/// <summary>
				/// Returns false if already hidden. Otherwise it allocates the shared array on
				/// first use, clears it, and scans the scene. Each object that has a GInputGuiSetup
				/// is recorded and deactivated, so showAll can later find it again.
				/// </summary>
				public static bool hideAll()
				{
						if(allGInputGuiSetup_lastStatus == false)
								return false;
						allGInputGuiSetup_lastStatus = false;
						if(allGInputGuiSetup == null)
						{
								allGInputGuiSetup = new GInputGuiSetup[ALL_GINPUT_GUI_SETUP_COUNT];
								for(int i = 0;i<ALL_GINPUT_GUI_SETUP_COUNT;i++)
								{
										allGInputGuiSetup[i] = null;
								}
						}
						if(allGInputGuiSetup != null)
						{
								for(int i = 0;i<ALL_GINPUT_GUI_SETUP_COUNT;i++)
								{
										allGInputGuiSetup[i] = null;
								}
								GameObject[] allObjects;
								// Unity's FindObjectsOfType returns only active objects, so the
								// scene is rescanned on every hide rather than reusing the
								// previous list.
								allObjects = GameObject.FindObjectsOfType(typeof(GameObject)) as GameObject[];
								if(allObjects != null)
								{
										int j = 0;
										for(int i = 0;i<allObjects.Length;i++)
										{
												if(allObjects[i] != null)
												{
														if(allObjects[i].GetComponent<GInputGuiSetup>() != null)
														{
																if(j < ALL_GINPUT_GUI_SETUP_COUNT)
																{
																		allGInputGuiSetup[j] = allObjects[i].GetComponent<GInputGuiSetup>();
																		allGInputGuiSetup[j].gameObject.SetActive(false);
																		j++;
																}
														}
												}
								
										}
								}
								
								return true;
						}
						return false;
				}
				
				/// <summary>
				/// Projects the eight corners of a world-space box and returns their enclosing
				/// rectangle as fractions of the screen. The z value is dropped when each point becomes a
				/// Vector2. Requires useCamera to be set.
				/// </summary>
				private Rect boundsToRect(Bounds bounds)
				{
						Vector3 v3Center = bounds.center;
						Vector3 v3Extents = bounds.extents;

						Vector2[] pts = new Vector2[8]
						{
								useCamera.WorldToScreenPoint(new Vector3(v3Center.x-v3Extents.x, v3Center.y-v3Extents.y, v3Center.z-v3Extents.z)),  // Front top left corner
								useCamera.WorldToScreenPoint(new Vector3(v3Center.x+v3Extents.x, v3Center.y-v3Extents.y, v3Center.z-v3Extents.z)),  // Front top right corner
								useCamera.WorldToScreenPoint(new Vector3(v3Center.x-v3Extents.x, v3Center.y-v3Extents.y, v3Center.z+v3Extents.z)),  // Front bottom left corner
								useCamera.WorldToScreenPoint(new Vector3(v3Center.x+v3Extents.x, v3Center.y-v3Extents.y, v3Center.z+v3Extents.z)),  // Front bottom right corner
								useCamera.WorldToScreenPoint(new Vector3(v3Center.x-v3Extents.x, v3Center.y+v3Extents.y, v3Center.z-v3Extents.z)),  // Back top left corner
								useCamera.WorldToScreenPoint(new Vector3(v3Center.x+v3Extents.x, v3Center.y+v3Extents.y, v3Center.z-v3Extents.z)),  // Back top right corner
								useCamera.WorldToScreenPoint(new Vector3(v3Center.x-v3Extents.x, v3Center.y+v3Extents.y, v3Center.z+v3Extents.z)),  // Back bottom left corner
								useCamera.WorldToScreenPoint(new Vector3(v3Center.x+v3Extents.x, v3Center.y+v3Extents.y, v3Center.z+v3Extents.z))   // Back bottom right corner
						};

						Vector2 v2Min = pts[0];
						Vector2 v2Max = pts[0];
						foreach (Vector2 v2 in pts)
						{
								v2Min = Vector2.Min(v2Min, v2);
								v2Max = Vector2.Max(v2Max, v2);
						}
						// Example: corners spanning pixels (100,50) to (300,250) on a 1000x500
						// screen give Rect(0.1, 0.1, 0.2, 0.4).
						return new Rect(v2Min.x / Screen.width, v2Min.y / Screen.height, (v2Max.x - v2Min.x) / Screen.width, (v2Max.y - v2Min.y) / Screen.height);
				}
				
				public enum DeviceType
				{
						monotouch,
						multitouch
				}
				
				public enum DeviceMode
				{
						default_mode = 0,
						vjoystick_relative_center = 1,
						touch_area = 2,
						vjoystick_absolute_center = 3,
						vjoystick_relative_center_with_gestures = 4,
						touch_area_with_gestures = 5,
						vjoystick_absolute_center_with_gestures = 6
				}
				
				/// <summary>
				/// Depth-first search that checks the object itself before its children, in child
				/// index order, and returns the first GInputGuiTexture found. Each recursion lowers
				/// maxdeep by one; at 0 only the object itself is checked.
				/// </summary>
				private GInputGuiTexture findChild(GameObject gameObject, int maxdeep)
				{
						if(gameObject != null)
						{
								GInputGuiTexture guiTexture;
								if( (guiTexture = gameObject.GetComponent<GInputGuiTexture>()) != null)
								{
										return guiTexture;
								}
								if(maxdeep <= 0)
								{
										return null;
								}
								for(int i = 0;i < gameObject.transform.childCount;i++)
								{
										Transform transform;
										if((transform = gameObject.transform.GetChild(i)) != null)
										{
												if( (guiTexture = findChild(transform.gameObject,maxdeep - 1)) != null)
												{
														return guiTexture;
												}
										}
								}
						}
						return null;
				}
				
				private GInputGuiTexture findChild(GameObject gameObject)
				{
						// Searches up to 39 levels below the given object.
						return findChild(gameObject,39);
				}
				
				// Use this for initialization
				void Start ()
				{
						// Whole screen in fractions; it stays this way when there is neither a
						// Renderer with a usable camera nor a GUITexture.
						Rect inputBounds = new Rect(0.0f,0.0f,1.0f,1.0f);
						int gesturemode = 0;
						int gesturetrigger = 0;
						int gestures = 0;
						Renderer renderer = gameObject.GetComponent<Renderer>();
						if(renderer != null)
						{
								if(useCamera == null)
								{
										// Camera.main is stored back into useCamera, so later
										// calls reuse it.
										useCamera = Camera.main;
								}
								if(useCamera != null)
								{
										inputBounds = boundsToRect(renderer.bounds);
								}
						}
						GUITexture guiTexture = gameObject.GetComponent<GUITexture>();
						if(guiTexture != null)
						{
								// A GUITexture overrides the Renderer result; GetScreenRect is in
								// pixels, so each part is divided by the screen size.
								inputBounds = guiTexture.GetScreenRect();
								inputBounds.x = inputBounds.x / Screen.width;
								inputBounds.y = inputBounds.y / Screen.height;
								inputBounds.width  = inputBounds.width / Screen.width;
								inputBounds.height = inputBounds.height / Screen.height;
						}
						
						if(manualArea)
						{
								inputBounds = manualAreaRect;
						}
						
						// Example: area (0.05, 0.2, 0.3, 0.3) with both expansions 0.1 becomes
						// (-0.05, 0.1, 0.5, 0.5).
						inputBounds.x -= expandHorizontal;
						inputBounds.width += 2*expandHorizontal;
						inputBounds.y -= expandVertical;
						inputBounds.height += 2*expandVertical;
								
						// Continuing the example with clip rect (0,0,1,1): x is below 0, so the
						// width shrinks by 0.05 to 0.45 and x becomes 0. The right edge 0.45 and
						// the top 0.6 are inside, giving (0, 0.1, 0.45, 0.5).
						if(expandBounds)
						{
								if(inputBounds.x < expandBoundsRect.x)
								{
										inputBounds.width -= ( expandBoundsRect.x - inputBounds.x );
										inputBounds.x = expandBoundsRect.x;
								}
								
								if(inputBounds.y < expandBoundsRect.y)
								{
										inputBounds.height -= ( expandBoundsRect.y - inputBounds.y );
										inputBounds.y = expandBoundsRect.y;
								}
								
								// Right and top overflow shrink only the size, since x and y
								// already sit inside the clip rect.
								if( (inputBounds.x + inputBounds.width) > (expandBoundsRect.x + expandBoundsRect.width))
								{
										inputBounds.width -= (inputBounds.x + inputBounds.width) - (expandBoundsRect.x + expandBoundsRect.width);
								}
								
								if( (inputBounds.y + inputBounds.height) > (expandBoundsRect.y + expandBoundsRect.height))
								{
										inputBounds.height -= (inputBounds.y + inputBounds.height) - (expandBoundsRect.y + expandBoundsRect.height);
								}
						}
						
						Debug.Log( gameObject.name + " bounds: (" + inputBounds.x + ", " + inputBounds.y + " - " + (inputBounds.x + inputBounds.width) + ", " + (inputBounds.y + inputBounds.height) + ")");
						
						
						// gesturemode is 0 for relative-center joystick and default, 1 for touch
						// area, and 2 for absolute-center joystick. gestures is 1 only for the
						// "_with_gestures" modes, and the trigger is always 0. Only the multitouch
						// branch sends the gestures key or registers a gesture interface.
						switch(deviceMode)
						{
								case(DeviceMode.default_mode):
								case DeviceMode.vjoystick_relative_center:
										gesturemode = 0;
										gestures = 0;
										gesturetrigger = 0;
										break;
								case DeviceMode.touch_area:
										gesturemode = 1;
										gestures = 0;
										gesturetrigger = 0;
										break;
								case DeviceMode.vjoystick_absolute_center:
										gesturemode = 2;
										gestures = 0;
										gesturetrigger = 0;
										break;
								case DeviceMode.vjoystick_relative_center_with_gestures:
										gesturemode = 0;
										gestures = 1;
										gesturetrigger = 0;
										break;
								case DeviceMode.touch_area_with_gestures:
										gesturemode = 1;
										gestures = 1;
										gesturetrigger = 0;
										break;
								case DeviceMode.vjoystick_absolute_center_with_gestures:
										gesturemode = 2;
										gestures = 1;
										gesturetrigger = 0;
										break;
								}

						switch(deviceType)
						{
								case(DeviceType.monotouch):
								
										// Monotouch sends the same area and mode keys to both
										// axes, with no gestures or pair keys.
										GInputManager.registerInterface(deviceName + "X", "pointerx");
										GInputManager.configInterface(deviceName + "X", "mode=" + gesturemode + ";deadzone=" + deadZone + ";trigger=" + gesturetrigger + ";mult=" + horizontalSensivity + ";priority=" + depth + ";minx=" + inputBounds.x + ";maxx=" + (inputBounds.x + inputBounds.width) + ";miny=" + inputBounds.y + ";maxy=" + (inputBounds.y + inputBounds.height) + ";outputmin=" + horizontalRangeMin + ";outputmax=" + horizontalRangeMax + "" );
										
										GInputManager.registerInterface(deviceName + "Y", "pointery");
										GInputManager.configInterface(deviceName + "Y", "mode=" + gesturemode + ";deadzone=" + deadZone + ";trigger=" + gesturetrigger + ";mult=" + verticalSensivity + ";priority=" + depth + ";minx=" + inputBounds.x + ";maxx=" + (inputBounds.x + inputBounds.width) + ";miny=" + inputBounds.y + ";maxy=" + (inputBounds.y + inputBounds.height) + ";outputmin=" + verticalRangeMin + ";outputmax=" + verticalRangeMax + "" );
										
										if(createButton)
										{
												// The optional button takes its source from the X
												// axis as "touch:<name>X".
												GInputManager.registerInterface(deviceName + "", "button");
												GInputManager.configInterface(deviceName + "", "source=touch:" + deviceName + "X");
										}
										break;
								case(DeviceType.multitouch):
								
										GInputManager.registerInterface(deviceName + "X", "multitouchx");
										// Each multitouch axis names the other through "pair", so
										// X and Y are registered as a linked pair.
										GInputManager.configInterface(deviceName + "X", "mode=" + gesturemode + ";gestures=" + gestures + ";deadzone=" + deadZone + ";trigger=" + gesturetrigger + ";mult=" + horizontalSensivity + ";priority=" + depth + ";minx=" + inputBounds.x + ";maxx=" + (inputBounds.x + inputBounds.width) + ";miny=" + inputBounds.y + ";maxy=" + (inputBounds.y + inputBounds.height) + ";outputmin=" + horizontalRangeMin + ";outputmax=" + horizontalRangeMax + ";pair=" + deviceName + "Y" );
										
										GInputManager.registerInterface(deviceName + "Y", "multitouchy");
										GInputManager.configInterface(deviceName + "Y", "mode=" + gesturemode + ";gestures=" + gestures + ";deadzone=" + deadZone + ";trigger=" + gesturetrigger + ";mult=" + verticalSensivity + ";priority=" + depth + ";minx=" + inputBounds.x + ";maxx=" + (inputBounds.x + inputBounds.width) + ";miny=" + inputBounds.y + ";maxy=" + (inputBounds.y + inputBounds.height) + ";outputmin=" + verticalRangeMin + ";outputmax=" + verticalRangeMax + ";pair=" + deviceName + "X"  );

										if(gestures > 0)
										{
												// Registered only for the gesture modes, with the X
												// axis as its source.
												GInputManager.registerInterface(deviceName + "Gestures", "gesture");
												GInputManager.configInterface(deviceName + "Gestures", "source=" + deviceName + "X"  );
										}
										if(createButton)
										{
												GInputManager.registerInterface(deviceName + "", "button");
												GInputManager.configInterface(deviceName + "", "source=touch:" + deviceName + "X");
										}
										break;
						}
						
						if(autoAssignChildren) // Search for a GInputGuiTexture behaviour attached either on that GameObject or on one of its childs
						{
								GInputGuiTexture axisTransform;
								if((axisTransform = findChild(gameObject)) != null)
								{
										// Overwrites the texture's axis names, so it follows this
										// device's axes instead of its own defaults.
										axisTransform.axisXName = deviceName + "X";
										axisTransform.axisYName = deviceName + "Y";
								}
						}
						
				}
				
		}
}
