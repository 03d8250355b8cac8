/*
 * Abstract Unity component base for GUI controls: subclasses supply the click, mouse-over,
 * mouse-out, resize and init handlers, and this class calls them from Unity mouse callbacks and
 * its own trigger methods. Update runs two one-shot steps. The first captures the raw control
 * name, calls handleInit, registers with a GUIScreen and cross-links the linked controllers before
 * asking the screen to resize. The second expands the name and marks the control ready. The nested
 * style class resolves colours, textures and target sizes through a bounded chain of screen
 * default styles. triggerConditions shows or hides the object from stored values at most once per
 * lapse, and clicks either fire an expanded event name or bubble to the nearest parent control.
 */
using UnityEngine;

public abstract class GUIBaseController : MonoBehaviour {

	/// <summary>
	/// Expanded form of the name, rebuilt from _controlName by handleScreenChange, setControlName
	/// and the second Update step.
	/// </summary>
	public string controlName = string.Empty;
	/// <summary>
	/// Raw, unexpanded source of controlName; keeping it lets later expansions start again from the
	/// original text instead of an already substituted one.
	/// </summary>
	protected string _controlName = string.Empty;

	// custom styles
	[System.Serializable]
	public class GUIControllerStyles {
		/// <summary>
		/// Each getter returns this object's own value when its flag (or non-zero size) is set.
		/// Otherwise, when useScreenSharedStyles is on, it asks the defaultStyles of
		/// useScreenSharedStylesOf, or else of the passed screen, with maxdeep - 1. MAX_DEEP bounds
		/// that chain: a screen's own defaultStyles with no flag set and no useScreenSharedStylesOf
		/// calls itself with 39, 38, … down to 0 and then returns the caller's original value.
		/// </summary>
		public const int MAX_DEEP				= 39;
		public Color onMouseOverTextColor		= Color.white;
		public Color onMouseOverTextureColor	= Color.white;
		/// <summary>
		/// When true, the three onMouseOver values are returned directly and no screen is
		/// consulted.
		/// </summary>
		public bool onMouseOverStyles			= false;
		public Texture onMouseOverTexture;
		public Color onMouseOutTextColor		= Color.white;
		public Color onMouseOutTextureColor		= Color.white;
		public bool onMouseOutStyles			= false;
		public Texture onMouseOutTexture;
		/// <summary>
		/// Zero means unset and makes the getter fall through to shared styles; any non-zero value,
		/// negative included, is returned as is.
		/// </summary>
		public int targetScreenWidth			= 0;
		public int targetScreenHeight			= 0;

		public bool useScreenSharedStyles		= true;
		/// <summary>
		/// Takes precedence over the screen passed to a getter; when null, the passed screen's
		/// defaultStyles are used instead.
		/// </summary>
		public GUIScreen useScreenSharedStylesOf= null;

		/// <summary>
		/// Every exit that cannot resolve a value (depth used up, sharing off, no screen, or no
		/// defaultStyles) returns originalColor unchanged.
		/// </summary>
		public Color get_onMouseOverTextColor(GUIScreen guiScreen, Color originalColor, int maxdeep) {
			if(maxdeep <= 0) {
				return originalColor;
			} else if(onMouseOverStyles) {
				return onMouseOverTextColor;
			} else if(useScreenSharedStyles) {
				if(useScreenSharedStylesOf != null) {
					if(useScreenSharedStylesOf.defaultStyles != null) {
						return useScreenSharedStylesOf.defaultStyles.get_onMouseOverTextColor(useScreenSharedStylesOf, originalColor, maxdeep - 1);
					} else {
						return originalColor;
					}
				} else if(guiScreen != null) {
					if(guiScreen.defaultStyles != null) {
						return guiScreen.defaultStyles.get_onMouseOverTextColor(guiScreen, originalColor, maxdeep - 1);
					} else {
						return originalColor;
					}
				} else {
					return originalColor;
				}
			} else {
				return originalColor;
			}
		}
		/// <summary>
		/// Entry point that starts the lookup with the full MAX_DEEP budget; the other
		/// single-overload getters below do the same.
		/// </summary>
		public Color get_onMouseOverTextColor(GUIScreen guiScreen, Color originalColor) {
			return get_onMouseOverTextColor(guiScreen, originalColor, MAX_DEEP);
		}
		public Color get_onMouseOverTextureColor(GUIScreen guiScreen, Color originalColor, int maxdeep) {
			if(maxdeep <= 0) {
				return originalColor;
			} else if(onMouseOverStyles) {
				return onMouseOverTextureColor;
			} else if(useScreenSharedStyles) {
				if(useScreenSharedStylesOf != null) {
					if(useScreenSharedStylesOf.defaultStyles != null) {
						return useScreenSharedStylesOf.defaultStyles.get_onMouseOverTextureColor(useScreenSharedStylesOf, originalColor, maxdeep - 1);
					} else {
						return originalColor;
					}
				} else if(guiScreen != null) {
					if(guiScreen.defaultStyles != null) {
						return guiScreen.defaultStyles.get_onMouseOverTextureColor(guiScreen, originalColor, maxdeep - 1);
					} else {
						return originalColor;
					}
				} else {
					return originalColor;
				}
			} else {
				return originalColor;
			}
		}
		public Color get_onMouseOverTextureColor(GUIScreen guiScreen, Color originalColor) {
			return get_onMouseOverTextureColor(guiScreen, originalColor, MAX_DEEP);
		}
		/// <summary>
		/// Same chain as the colour getters, but the result of a shared lookup is also checked for
		/// null.
		/// </summary>
		public Texture get_onMouseOverTexture(GUIScreen guiScreen, Texture originalTexture, int maxdeep) {
			if(maxdeep <= 0) {
				return originalTexture;
			} else if(onMouseOverStyles) {
				return onMouseOverTexture;
			} else if(useScreenSharedStyles) {
				Texture newTexture = (
					useScreenSharedStylesOf != null
					?
					(
						useScreenSharedStylesOf.defaultStyles != null
						?
						useScreenSharedStylesOf.defaultStyles.get_onMouseOverTexture(useScreenSharedStylesOf, originalTexture, maxdeep - 1)
						:
						originalTexture
					)
					:
					(
						guiScreen != null
						?
						(
							guiScreen.defaultStyles != null
							?
							guiScreen.defaultStyles.get_onMouseOverTexture(guiScreen, originalTexture, maxdeep - 1)
							:
							originalTexture
						)
						:
						originalTexture
					)
				);
				// A deeper level whose own onMouseOverStyles is set may hand back an unassigned
				// texture; that null is replaced by originalTexture here.
				if(newTexture != null) {
					return newTexture;
				} else {
					return originalTexture;
				}
			} else {
				return originalTexture;
			}
		}
		public Texture get_onMouseOverTexture(GUIScreen guiScreen, Texture originalTexture) {
			return get_onMouseOverTexture(guiScreen, originalTexture, MAX_DEEP);
		}
		/// <summary>
		/// Mirrors the mouse-over lookup, using onMouseOutStyles as the flag that stops the chain.
		/// </summary>
		public Color get_onMouseOutTextColor(GUIScreen guiScreen, Color originalColor, int maxdeep) {
			if(maxdeep <= 0) {
				return originalColor;
			} else if(onMouseOutStyles) {
				return onMouseOutTextColor;
			} else if(useScreenSharedStyles) {
				if(useScreenSharedStylesOf != null) {
					if(useScreenSharedStylesOf.defaultStyles != null) {
						return useScreenSharedStylesOf.defaultStyles.get_onMouseOutTextColor(useScreenSharedStylesOf, originalColor, maxdeep - 1);
					} else {
						return originalColor;
					}
				} else if(guiScreen != null) {
					if(guiScreen.defaultStyles != null) {
						return guiScreen.defaultStyles.get_onMouseOutTextColor(guiScreen, originalColor, maxdeep - 1);
					} else {
						return originalColor;
					}
				} else {
					return originalColor;
				}
			} else {
				return originalColor;
			}
		}
		public Color get_onMouseOutTextColor(GUIScreen guiScreen, Color originalColor) {
			return get_onMouseOutTextColor(guiScreen, originalColor, MAX_DEEP);
		}
		public Color get_onMouseOutTextureColor(GUIScreen guiScreen, Color originalColor, int maxdeep) {
			if(maxdeep <= 0) {
				return originalColor;
			} else if(onMouseOutStyles) {
				return onMouseOutTextureColor;
			} else if(useScreenSharedStyles) {
				if(useScreenSharedStylesOf != null) {
					if(useScreenSharedStylesOf.defaultStyles != null) {
						return useScreenSharedStylesOf.defaultStyles.get_onMouseOutTextureColor(useScreenSharedStylesOf, originalColor, maxdeep - 1);
					} else {
						return originalColor;
					}
				} else if(guiScreen != null) {
					if(guiScreen.defaultStyles != null) {
						return guiScreen.defaultStyles.get_onMouseOutTextureColor(guiScreen, originalColor, maxdeep - 1);
					} else {
						return originalColor;
					}
				} else {
					return originalColor;
				}
			} else {
				return originalColor;
			}
		}
		public Color get_onMouseOutTextureColor(GUIScreen guiScreen, Color originalColor) {
			return get_onMouseOutTextureColor(guiScreen, originalColor, MAX_DEEP);
		}
		public Texture get_onMouseOutTexture(GUIScreen guiScreen, Texture originalTexture, int maxdeep) {
			if(maxdeep <= 0) {
				return originalTexture;
			} else if(onMouseOutStyles) {
				return onMouseOutTexture;
			} else if(useScreenSharedStyles) {
				Texture newTexture = (
					useScreenSharedStylesOf != null
					?
					(
						useScreenSharedStylesOf.defaultStyles != null
						?
						useScreenSharedStylesOf.defaultStyles.get_onMouseOutTexture(useScreenSharedStylesOf, originalTexture, maxdeep - 1)
						:
						originalTexture
					)
					:
					(
						guiScreen != null
						?
						(
							guiScreen.defaultStyles != null
							?
							guiScreen.defaultStyles.get_onMouseOutTexture(guiScreen, originalTexture, maxdeep - 1)
							:
							originalTexture
						)
						:
						originalTexture
					)
				);
				// Same null-to-original fallback as in get_onMouseOverTexture.
				if(newTexture != null) {
					return newTexture;
				} else {
					return originalTexture;
				}
			} else {
				return originalTexture;
			}
		}
		public Texture get_onMouseOutTexture(GUIScreen guiScreen, Texture originalTexture) {
			return get_onMouseOutTexture(guiScreen, originalTexture, MAX_DEEP);
		}
		/// <summary>
		/// Zero, rather than a flag, marks width as unset; e.g. targetScreenWidth 800 returns 800,
		/// while 0 defers to the shared screen styles.
		/// </summary>
		public int get_targetScreenWidth(GUIScreen guiScreen, int originalWidth, int maxdeep) {
			if(maxdeep <= 0) {
				return originalWidth;
			} else if(targetScreenWidth != 0) {
				return targetScreenWidth;
			} else if(useScreenSharedStyles) {
				if(useScreenSharedStylesOf != null) {
					if(useScreenSharedStylesOf.defaultStyles != null) {
						return useScreenSharedStylesOf.defaultStyles.get_targetScreenWidth(useScreenSharedStylesOf, originalWidth, maxdeep - 1);
					} else {
						return originalWidth;
					}
				} else if(guiScreen != null) {
					if(guiScreen.defaultStyles != null) {
						return guiScreen.defaultStyles.get_targetScreenWidth(guiScreen, originalWidth, maxdeep - 1);
					} else {
						return originalWidth;
					}
				} else {
					return originalWidth;
				}
			} else {
				return originalWidth;
			}
		}
		public int get_targetScreenWidth(GUIScreen guiScreen, int originalWidth) {
			return get_targetScreenWidth(guiScreen, originalWidth, MAX_DEEP);
		}
		/// <summary>
		/// Same rule as get_targetScreenWidth, with zero meaning unset height.
		/// </summary>
		public int get_targetScreenHeight(GUIScreen guiScreen, int originalHeight, int maxdeep) {
			if(maxdeep <= 0) {
				return originalHeight;
			} else if(targetScreenHeight != 0) {
				return targetScreenHeight;
			} else if(useScreenSharedStyles) {
				if(useScreenSharedStylesOf != null) {
					if(useScreenSharedStylesOf.defaultStyles != null) {
						return useScreenSharedStylesOf.defaultStyles.get_targetScreenHeight(useScreenSharedStylesOf, originalHeight, maxdeep - 1);
					} else {
						return originalHeight;
					}
				} else if(guiScreen != null) {
					if(guiScreen.defaultStyles != null) {
						return guiScreen.defaultStyles.get_targetScreenHeight(guiScreen, originalHeight, maxdeep - 1);
					} else {
						return originalHeight;
					}
				} else {
					return originalHeight;
				}
			} else {
				return originalHeight;
			}
		}
		public int get_targetScreenHeight(GUIScreen guiScreen, int originalHeight) {
			return get_targetScreenHeight(guiScreen, originalHeight, MAX_DEEP);
		}
	}
	/// <summary>
	/// Not read anywhere in this base class.
	/// </summary>
	public GUIControllerStyles styles;

	// custom conditions
	public enum GUIControllerConditionType {
		/// <summary>
		/// Matches no case of the comparison switch in triggerConditions, so such a condition never
		/// makes the result false, though its value is still parsed.
		/// </summary>
		none			=	0,
		equal			=	1,
		different		=	2,
		greater			=	3,
		less			=	4,
		greaterOrEqual	=	5,
		lessOrEqual		=	6,
		textEqual		=	7,
		textDifferent	=	8
	}
	[System.Serializable]
	public class GUIControllerConditions {
		/// <summary>
		/// Comparison applied between the stored value named below and playerPrefVariableValue;
		/// ordering types put the stored value on the left, so greater means stored &gt; reference.
		/// </summary>
		public GUIControllerConditionType condition = GUIControllerConditionType.none;
		/// <summary>
		/// Passed through expandVariableName on every check before lookup via GUIScreen.has and
		/// GUIScreen.get.
		/// </summary>
		public string playerPrefVariableName = string.Empty;
		public string playerPrefVariableValue = string.Empty;
	}
	/// <summary>
	/// All entries must pass for triggerConditions to return true; null entries and entries with an
	/// empty name or value are skipped.
	/// </summary>
	public GUIControllerConditions[] conditions;

	/// <summary>
	/// Far in the past so the first triggerConditions call passes the lapse test at once.
	/// </summary>
	private float conditionsCheckLastTime = -999999.0f;
	/// <summary>
	/// Starts true, meaning visible is assumed; a first result of true therefore calls no
	/// setVisible.
	/// </summary>
	private bool conditionsCheckLastValue = true;
	/// <summary>
	/// Seconds of Time.time between condition checks.
	/// </summary>
	public float conditionsCheckLapse = 1.0f;

	// expanded controllers
	private bool isReady = false;
	/// <summary>
	/// Step counter for Update: 0 runs initialisation, 1 expands the name and sets isReady, after
	/// which Update does nothing.
	/// </summary>
	private int isReadyAction = 0;
	/// <summary>
	/// Resolved lazily with GUIScreen.findScreen when null, in Update and in triggerClick.
	/// </summary>
	public GUIScreen guiScreen = null;
	/// <summary>
	/// Inspector list; Update mirrors each entry into both this and the other controller's complete
	/// list.
	/// </summary>
	public GUIBaseController[] linkedControllers = null;
	/// <summary>
	/// Capacity of the complete list; links beyond 100 are dropped and addToLinkedControllers
	/// returns false.
	/// </summary>
	protected const int MAX_LINKED_CONTROLLERS_COMPLETE_LIST_SIZE	= 100;
	/// <summary>
	/// Limit on parent hops for findControl, so a lookup checks at most 39 objects up the
	/// hierarchy.
	/// </summary>
	public const int MAX_DEEP								= 39;
	protected GUIBaseController[] linkedControllersCompleteList		= null;
	/// <summary>
	/// Number of filled slots in linkedControllersCompleteList; slots at or above it stay null.
	/// </summary>
	protected int linkedControllersCompleteListCount				= 0;

	// Event names
	public string eventName			= string.Empty;
	public string focusEventName	= string.Empty;
	public string blurEventName		= string.Empty;

	// handle events
	public abstract bool handleMouseClick();
	/// <summary>
	/// triggerMouseOver and triggerMouseOut return the inverse of these results, while triggerClick
	/// treats true from handleMouseClick as handled.
	/// </summary>
	public abstract bool handleMouseOver();
	public abstract bool handleMouseOut();
	/// <summary>
	/// Called by OnScreenResize, which discards the returned value.
	/// </summary>
	public abstract bool handleResize(float scale);

	// handle initializations
	public abstract bool handleInit();

	// handle screen changes
	public bool handleScreenChange() {
		// Re-expands from the raw name so substitutions reflect current values; always returns
		// false.
		controlName = expandControlName(_controlName);
		return false;
	}

	// change controlName
	public bool setControlName(string controlName) {
		// Stores the raw name first, then expands it, so later handleScreenChange calls start from
		// the unexpanded text.
		this.controlName = expandControlName(this._controlName = controlName);
		return true;
	}

	// find GUIController from gameObject
	public static GUIBaseController findControl(GameObject gameObject, int maxdeep) {
		// Returns null once the depth budget is spent, which caps the walk even on very deep
		// hierarchies.
		if(gameObject == null || maxdeep <= 0) {
			return null;
		}
		GUIBaseController control;
		// The object itself is checked before its parents, so an object carrying a controller
		// returns its own.
		if((control = gameObject.GetComponent<GUIBaseController>()) != null) {
			return control;
		} else if(gameObject.transform.parent != null) {
			return findControl(gameObject.transform.parent.gameObject, maxdeep - 1);
		} else {
			return null;
		}
	}
	public static GUIBaseController findControl(GameObject gameObject) {
		return findControl(gameObject, MAX_DEEP);
	}
	/// <summary>
	/// Starts at the parent, which skips the object's own controller; triggerClick uses this to
	/// bubble unhandled clicks upward.
	/// </summary>
	public static GUIBaseController findParentControl(GameObject gameObject) {
		if(gameObject != null) {
			Transform parent = gameObject.transform.parent;
			if(parent != null) {
				return findControl(parent.gameObject, MAX_DEEP);
			}
		}
		return null;
	}
	/// <summary>
	/// Returns true only when the controller was newly added; a controller already in the list or a
	/// full list gives false.
	/// </summary>
	public bool addToLinkedControllers(GUIBaseController guiController) {
		// The 100-slot array is allocated on first use, so controllers that are never linked carry
		// no list.
		if(this.linkedControllersCompleteList == null) {
			this.linkedControllersCompleteList			= new GUIBaseController[MAX_LINKED_CONTROLLERS_COMPLETE_LIST_SIZE];
			this.linkedControllersCompleteListCount		= 0;
		}
		if(this.linkedControllersCompleteList != null) {
			// The duplicate scan stops at the fill count; null slots past it are never compared.
			for(int i = 0; i < linkedControllersCompleteListCount && i < linkedControllersCompleteList.Length; i++) {
				if(linkedControllersCompleteList[i] == guiController) {
					return false;
				}
			}
			if(linkedControllersCompleteListCount < MAX_LINKED_CONTROLLERS_COMPLETE_LIST_SIZE) {
				linkedControllersCompleteList[linkedControllersCompleteListCount++] = guiController;
				return true;
			}
		}
		return false;
	}

	// ignore updates on controllers by time
	private float ignoreUntil = 0;
	/// <summary>
	/// Blocks setVisible until Time.time passes now + time; e.g. called at Time.time 10 with 2,
	/// every setVisible before 12 returns false and changes nothing.
	/// </summary>
	public bool setIgnoreTime(float time) {
		this.ignoreUntil = Time.time + time;
		return true;
	}

	// Visibility
	public bool setVisible(bool visible) {
		if(ignoreUntil > Time.time) {
			return false;
		}
		// Enables or disables the first of Renderer, GUIText or GUITexture found. With none, the
		// whole GameObject is activated or deactivated, and an inactive GameObject stops receiving
		// Update and mouse callbacks.
		if(this.gameObject.GetComponent<Renderer>() != null) {
			this.gameObject.GetComponent<Renderer>().enabled = visible;
		} else if(this.gameObject.GetComponent<GUIText>() != null) {
			this.gameObject.GetComponent<GUIText>().enabled = visible;
		} else if(this.gameObject.GetComponent<GUITexture>() != null) {
			this.gameObject.GetComponent<GUITexture>().enabled = visible;
		} else {
			Debug.LogWarning("Could not find any known renderer for " + gameObject.name + string.Empty);
			this.gameObject.SetActive(visible);
		}
		return true;
	}
	public bool show() {
		return setVisible(true);
	}
	public bool hide() {
		return setVisible(false);
	}

	// Comfortable check for float equality
	public static bool nearlyEqual(float a, float b, float epsilon) {
		// Relative comparison: e.g. 1 and 1.0001 with epsilon 0.001 give a ratio of about 0.0001 /
		// 2.0001 ≈ 0.00005, which is below 0.001, so they count as equal.
		float absA	= Mathf.Abs(a);
		float absB	= Mathf.Abs(b);
		float diff	= Mathf.Abs(a-b);

		if(a == b) { // shortcut, handles infinities
			return true;
		} else if(a == 0 || b == 0 || diff < float.Epsilon) {
			// a or b is zero or both are extremely close to it
			// relative error is less meaningful here
			return diff < (epsilon * float.Epsilon);
		} else { // use relative error
			return (diff / (absA + absB)) < epsilon;
		}
	}
	/// <summary>
	/// float.Epsilon is the smallest positive float, so both thresholds are far tighter than the
	/// gap between neighbouring floats. For example, 1 and 1.0000001 give a ratio near 6e-8, well
	/// above it, and compare unequal; equal and different conditions depend on this overload.
	/// </summary>
	public static bool nearlyEqual(float a, float b) {
		float absA	= Mathf.Abs(a);
		float absB	= Mathf.Abs(b);
		float diff	= Mathf.Abs(a-b);

		if(a == b) { // shortcut, handles infinities
			return true;
		} else if(a == 0 || b == 0 || diff < float.Epsilon) {
			// a or b is zero or both are extremely close to it
			// relative error is less meaningful here
			return diff < float.Epsilon;
		} else { // use relative error
			return (diff / (absA + absB)) < float.Epsilon;
		}
	}

	/// <summary>
	/// Repeats while GUIScreen.expandName returns true, for at most 20 calls, because i counts 19
	/// down to 0 and the call is made before i is tested.
	/// </summary>
	public string expandEventName(string eventName) {
		int i = 19;
		while(GUIScreen.expandName(ref eventName, null, this) && i > 0) { i--; }
		return eventName;
	}
	/// <summary>
	/// Same bounded repetition as expandEventName, used for condition variable names.
	/// </summary>
	public string expandVariableName(string variableName) {
		int i = 19;
		while(GUIScreen.expandName(ref variableName, null, this) && i > 0) { i--; }
		return variableName;
	}
	/// <summary>
	/// Same bounded repetition, used by the name-changing methods and by Update.
	/// </summary>
	public string expandControlName(string controlName) {
		int i = 19;
		while(GUIScreen.expandName(ref controlName, null, this) && i > 0) { i--; }
		return controlName;
	}

	// calculated conditions
	// return true if all conditions are met
	public bool triggerConditions() {
		// Starts true, so no conditions, or only skipped ones, yield true. Calls inside the lapse
		// skip all work and also return true, leaving visibility as last set.
		bool c = true;
		// Throttle: with a lapse of 1 and the last check at 5.0, the next check runs only once
		// Time.time exceeds 6.0.
		if(Time.time > conditionsCheckLastTime + conditionsCheckLapse) {
			conditionsCheckLastTime = Time.time;
			if(conditions != null) {
				for(int i = 0; i < conditions.Length; i++) {
					if(			conditions[i]										!= null
							&&	conditions[i].playerPrefVariableName				!= null
							&&	conditions[i].playerPrefVariableValue				!= null
							&&	conditions[i].playerPrefVariableName.Length			> 0
							&&	conditions[i].playerPrefVariableValue.Length		> 0) {
						// Expanded on every check, so the looked-up name can change as substituted
						// values change.
						string playerPrefVariableName			= expandVariableName(conditions[i].playerPrefVariableName);
						// A name that GUIScreen.has does not report only logs a warning; it
						// neither passes nor fails the result.
						if(GUIScreen.has(playerPrefVariableName)) {
							string playerPrefValue				= GUIScreen.get(playerPrefVariableName, string.Empty);
							float playerPrefNumValue			;
							// Text comparisons skip parsing. Every other type parses with the
							// invariant culture, so "3.5" reads as 3.5 whatever the device locale,
							// and unparsable text becomes 0.
							switch(conditions[i].condition) {
								case GUIControllerConditionType.textEqual:
								case GUIControllerConditionType.textDifferent:
									playerPrefNumValue			= 0; // not needed
									break;
								default:
									// numeric comparision by default
									try							{ playerPrefNumValue = float.Parse(playerPrefValue, System.Globalization.CultureInfo.InvariantCulture); }
									catch						{ playerPrefNumValue = 0;}
									break;
							}
							// decide if show or not
							switch(conditions[i].condition) {
								// The reference value uses the same parse and zero fallback, so a
								// non-numeric reference acts as 0.
								case GUIControllerConditionType.equal:
									{
										float referenceNumValue		;
										try							{ referenceNumValue = float.Parse(conditions[i].playerPrefVariableValue, System.Globalization.CultureInfo.InvariantCulture); }
										catch						{ referenceNumValue = 0; }
										if(!nearlyEqual(playerPrefNumValue, referenceNumValue)) { c = false; }
									}
									break;
								case GUIControllerConditionType.different:
									{
										float referenceNumValue		;
										try							{ referenceNumValue = float.Parse(conditions[i].playerPrefVariableValue, System.Globalization.CultureInfo.InvariantCulture); }
										catch						{ referenceNumValue = 0; }
										if( nearlyEqual(playerPrefNumValue, referenceNumValue)) { c = false; }
									}
									break;
								// Passes only when stored > reference; e.g. reference "10" passes
								// with stored "12" and fails with "10".
								case GUIControllerConditionType.greater:
									{
										float referenceNumValue		;
										try							{ referenceNumValue = float.Parse(conditions[i].playerPrefVariableValue, System.Globalization.CultureInfo.InvariantCulture); }
										catch						{ referenceNumValue = 0; }
										if(referenceNumValue >= playerPrefNumValue) { c = false; }
									}
									break;
								// Passes only when stored < reference.
								case GUIControllerConditionType.less:
									{
										float referenceNumValue		;
										try							{ referenceNumValue = float.Parse(conditions[i].playerPrefVariableValue, System.Globalization.CultureInfo.InvariantCulture); }
										catch						{ referenceNumValue = 0; }
										if(referenceNumValue <= playerPrefNumValue) { c = false; }
									}
									break;
								// Passes when stored ≥ reference; fails only when the reference is
								// larger.
								case GUIControllerConditionType.greaterOrEqual:
									{
										float referenceNumValue		;
										try							{ referenceNumValue = float.Parse(conditions[i].playerPrefVariableValue, System.Globalization.CultureInfo.InvariantCulture); }
										catch						{ referenceNumValue = 0; }
										if(referenceNumValue > playerPrefNumValue) { c = false; }
									}
									break;
								// Passes when stored ≤ reference; fails only when the reference is
								// smaller.
								case GUIControllerConditionType.lessOrEqual:
									{
										float referenceNumValue		;
										try							{ referenceNumValue = float.Parse(conditions[i].playerPrefVariableValue, System.Globalization.CultureInfo.InvariantCulture); }
										catch						{ referenceNumValue = 0; }
										if(referenceNumValue < playerPrefNumValue) { c = false; }
									}
									break;

								// string.Equals(string) is an ordinal, case-sensitive comparison,
								// so "Yes" does not match "yes".
								case GUIControllerConditionType.textEqual:
									if(!conditions[i].playerPrefVariableValue.Equals(playerPrefValue))	{ c = false; }
									break;
								case GUIControllerConditionType.textDifferent:
									if(conditions[i].playerPrefVariableValue.Equals(playerPrefValue))	{ c = false; }
									break;
							}
						} else {
							Debug.LogWarning(gameObject.name + ": GUIBaseController.triggerConditions: playerPrefVariableName[" + i + "] '" + playerPrefVariableName + "' does not exist in PlayerPrefs object.");
						}
					}
				}
			}
			// change visibility
			if(c != conditionsCheckLastValue) {
				// Kept only once setVisible takes it, so a change refused during an ignore window
				// is applied on a later check.
				if(setVisible(c)) {
					this.conditionsCheckLastValue = c;
				}
			}
		}

		// Returns the freshly computed result even when setVisible refused to apply it.
		return c;
	}

	/// <summary>
	/// When asked, linked controllers are clicked first with alsoOnLinked false so the click does
	/// not ripple further; the loop covers all 100 slots and skips empty ones and this controller.
	/// </summary>
	public bool triggerClick(bool alsoOnLinked) {
		if(alsoOnLinked && linkedControllersCompleteList != null) {
			for(int i = 0; i < linkedControllersCompleteList.Length; i++) {
				if(linkedControllersCompleteList[i] != null && linkedControllersCompleteList[i] != this) {
					linkedControllersCompleteList[i].triggerClick(false);
				}
			}
		}
		// A false result from the subclass means unhandled: the screen is resolved, then the event
		// is fired or the click bubbles.
		if(!handleMouseClick()) {
			if(this.guiScreen == null) {
				// set guiScreen...
				this.guiScreen = GUIScreen.findScreen(this.gameObject);
				// and register controller, when a screen holds it
				if(this.guiScreen != null) {
					this.guiScreen.registerGUIController(this);
				}
			}
			// With no eventName the click bubbles to the nearest controller above this object,
			// passing alsoOnLinked on.
			if(eventName != null && eventName.Length > 0) {
				string eventNameExpanded = expandEventName(eventName);
				if(eventNameExpanded != null && eventNameExpanded.Length > 0) {
					if(guiScreen != null) {
						// A screen-specific event is preferred; without a screen the shared
						// GUIScreen.sharedTriggerEvent is used.
						return guiScreen.triggerEvent(eventNameExpanded);
					} else {
						return GUIScreen.sharedTriggerEvent(eventNameExpanded);
					}
				} else {
					// An event name that expands to nothing counts as handled, and no event is
					// fired.
					return true;
				}
			} else {
				GUIBaseController parentControl = findParentControl(this.gameObject);
				if(parentControl != null) {
					return parentControl.triggerClick(alsoOnLinked);
				} else {
					return false;
				}
			}
		} else {
			return true;
		}
	}
	/// <summary>
	/// Clicks from OnMouseUpAsButton use this overload, so they do not reach linked controllers,
	/// unlike mouse over and out.
	/// </summary>
	public bool triggerClick() {
		return triggerClick(false);
	}
	public bool triggerMouseOver(bool alsoOnLinked) {
		if(alsoOnLinked && linkedControllersCompleteList != null) {
			for(int i = 0; i < linkedControllersCompleteList.Length; i++) {
				if(linkedControllersCompleteList[i] != null && linkedControllersCompleteList[i] != this) {
					linkedControllersCompleteList[i].triggerMouseOver(false);
				}
			}
		}
		// Returns true when the subclass reports false; the result of the linked calls is ignored.
		if(!handleMouseOver()) {
			return true;
		} else {
			return false;
		}
	}
	/// <summary>
	/// Defaults to propagating to linked controllers, so hover effects stay in sync across them.
	/// </summary>
	public bool triggerMouseOver() {
		return triggerMouseOver(true);
	}
	public bool triggerMouseOut(bool alsoOnLinked) {
		if(alsoOnLinked && linkedControllersCompleteList != null) {
			for(int i = 0; i < linkedControllersCompleteList.Length; i++) {
				if(linkedControllersCompleteList[i] != null && linkedControllersCompleteList[i] != this) {
					linkedControllersCompleteList[i].triggerMouseOut(false);
				}
			}
		}
		if(!handleMouseOut()) {
			return true;
		} else {
			return false;
		}
	}
	public bool triggerMouseOut() {
		return triggerMouseOut(true);
	}

	/// <summary>
	/// Unity calls this when the mouse is released over the same collider it was pressed on.
	/// </summary>
	void OnMouseUpAsButton() {
		triggerClick();
	}
	void OnMouseEnter() {
		triggerMouseOver();
	}
	void OnMouseExit() {
		triggerMouseOut();
	}

	/// <summary>
	/// Public so callers can pass a scale factor through to the subclass.
	/// </summary>
	public void OnScreenResize(float scale) {
		this.handleResize(scale);
	}

	/// <summary>
	/// Runs the throttled condition check and always returns true, whatever the conditions give.
	/// </summary>
	public bool triggerUpdate() {
		triggerConditions();
		return true;
	}

	/// <summary>
	/// Steps run on consecutive frames, one per call, because isReadyAction is incremented as the
	/// switch reads it.
	/// </summary>
	void Update() {
		if(!isReady) {
			switch(this.isReadyAction++) {
				case 0:
					// The inspector value becomes the raw source before anything can re-expand it.
					this._controlName = controlName;
					// If handleInit returns true, registration, linking and resize are skipped,
					// and the step is not retried because the counter has already advanced.
					if(!handleInit()) {
						// A screen set in the inspector is registered directly, while a screen
						// found by lookup is registered only if one exists.
						if(this.guiScreen == null) {
							// set guiScreen...
							this.guiScreen = GUIScreen.findScreen(this.gameObject);
							// and register controller, when a screen holds it
							if(this.guiScreen != null) {
								this.guiScreen.registerGUIController(this);
							}
						} else {
							// and register controller
							this.guiScreen.registerGUIController(this);
						}

						// expand linked controllers
						if(linkedControllers != null) {
							for(int i = 0; i < linkedControllers.Length; i++) {
								if(linkedControllers[i] != null) {
									// Links are added in both directions so either controller's
									// trigger methods with alsoOnLinked reach the other.
									linkedControllers[i].addToLinkedControllers(this);
									addToLinkedControllers(linkedControllers[i]);
								}
							}
						}

						// after all controllers are registered and expanded, trigger resizeScreen...
						if(this.guiScreen != null) {
							// Passes true to resizeScreen only after this controller is registered
							// and linked.
							this.guiScreen.resizeScreen(true);
						}
					}
					break;
				case 1:
					// Expands the raw source taken on the first frame, so edits made before
					// startup are kept.
					this.controlName = expandControlName(this._controlName);
					// Once set, Update skips the switch on every later frame.
					isReady = true;
					break;
			}
		}
	}

}
