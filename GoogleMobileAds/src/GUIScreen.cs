using UnityEngine;

public class GUIScreen : MonoBehaviour, GUIExclusiveInterface {
	public const int MAX_DEEP = 39; // max depth of linkage within screens
	public const string playerPrefsPrefixDefault = "{default}";
	public const int MAX_GUI_CONTROLLER_LIST_SIZE = 100;
	public const int MAX_GUI_FILTER_LIST_SIZE = 100;
	public const int MAX_GUI_SCREEN_LIST_SIZE = 100;

	// ready stuff
	private bool isReady = false;
	private int isReadyAction = 0;

	// game interface
	public static GUIGameInterface gameInterface = null;

	// incdec overflow over 2147483647
	public static bool cmd_incdec_overflow = false;
	public static int cmd_incdec_overflow_value = 0;


	public string playerPrefsPrefix = playerPrefsPrefixDefault;
	// GUI stuff
	public bool isVisible = true;
	public string screenName = "";
	private string originalScreenName = "";
	public string enterEventName = "";
	public string exitEventName = "";

	// real screen size processing stuff
	// target size to compute relative positions of controllers
	public GUIBaseController.GUIControllerStyles defaultStyles = null;
	// event listeners
	public static TEventListener sharedEventListener = null;
	public TEventListener eventListener = null; // to replace sharedEventListener
	// controller list
	[HideInInspector]
	public GUIBaseController[] guiControllerList = null; // permits static initializer
	[HideInInspector]
	public int guiControllerListSize = 0; // zero is a valid size

	// filter list
	[HideInInspector]
	public GUIFilterInterface[] guiFilterList = null; // permits static initializer
	[HideInInspector]
	public int guiFilterListSize = 0; // zero is a valid size
	// screen list
	[HideInInspector]
	public static GUIScreen[] guiScreenList = null; // permits static initializer
	[HideInInspector]
	public static int guiScreenListSize = 0; // zero is a valid size

	// expand variables
	private bool pickedOriginalScreenName = false;
	
	// last target screen or controller (can be null)
	public static GUIScreen last_targetscreen = null;
	public static GUIBaseController last_targetcontroller = null;

	// screen refresh procedures
	public float screenRefreshLapse = 0.1f; // max time interval without screen updating on DOUBLE CLICK OF A SLIDER, ALONE SCROLLBAR IS BAD FOR PERFORMANCE, SO CAN BE USED 0.0f WITH SLIDERS ONLY. SCROLLBAR NEEDS AT LEAST SOME DISTANCE. (zero significates do update for every change)

	// private debug stuff
	private static bool DEBUG_IF = false;
	private static bool DEBUG_IF_GETS = false;
	private static bool DEBUG_PICK = false;
	private static bool DEBUG_GET = false;
	private static bool DEBUG_DISABLE = false;
	private static bool DEBUG_VERBOSE = false;
	private static string DEBUG_GET_KEY = "";

	// private working variables
	private bool already_in_reprocessScreenName = false;
	private bool pendingResizeScreen = false;
	private int originalScreenWidth = -1;
	private int originalScreenHeight = -1;
	private int lastScreenWidth = -1;
	private int lastScreenHeight = -1;
	private float lastResizeScreen = -999999f;

	// command variables
	public static string sharedPlayerPrefsPrefix = "";
	private const int SHARED_KEY_STATUS_LENGTH = 256;
	private static bool[] sharedKeyStatus = null;

	// --- commands ---
	public static int cmd_inc_saturation = int.MaxValue;
	public static int cmd_dec_saturation = int.MinValue;

	// shared screen name
	public static string currentScreen = "";

	// --- implementation ---
	// GUIGameInterface methods
	public static bool gameEnableInput()
	{
		if(GUIScreen.gameInterface != null)
		{
			return GUIScreen.gameInterface.gameEnableInput();
		}
		return false;
	}
	
	public static bool gameDisableInput()
	{
		if(GUIScreen.gameInterface != null)
		{
			return GUIScreen.gameInterface.gameDisableInput();
		}
		return false;
	}
	
	public static bool gamePause()
	{
		if(GUIScreen.gameInterface != null)
		{
			return GUIScreen.gameInterface.gamePause();
		}
		return false;
	}
	
	public static bool gameResume()
	{
		if(GUIScreen.gameInterface != null)
		{
			return GUIScreen.gameInterface.gameResume();
		}
		return false;
	}
	
	public static bool gameRestart()
	{
		if(GUIScreen.gameInterface != null)
		{
			return GUIScreen.gameInterface.gameRestart();
		}
		return false;
	}

	// GUIExclusiveInterface methods
	public void onGUIExclusiveLoad()
	{
	}
	
	public void onGUIExclusiveUnload()
	{
	}

	// syntax parse methods
	// {command=value}remaining text
	public static bool split3Parts(ref string original, out string middle, out string tail, string beginSeparator, string endSeparator)
	{
		// return true if begin and end separator was found
		if(original != null && beginSeparator != null && endSeparator != null)
		{
			int beginIndex = -1; // positive means to be removed [inclusive]
			int endIndex = -1; // positive means to be removed [exclusive]
			
			if((beginIndex = original.IndexOf(beginSeparator)) >= 0)
				if((endIndex = original.IndexOf(endSeparator, beginIndex)) >= 0)
			{
				// The end separator is searched from the begin index, so for "x{a}y" middle is
				// "a", tail is "y" and original becomes "x"; braces are not nested, the first "}"
				// after the first "{" closes the command.
				middle = original.Substring(beginIndex + beginSeparator.Length, endIndex - beginIndex - beginSeparator.Length);
				tail = original.Substring(endIndex + endSeparator.Length);
				original = original.Substring(0, beginIndex);
				return true;
			}
		}
		// otherwise returns in out parameters the removed value as is
		middle = "";
		tail = "";
		return false;
	}
	
	// {command=value}remaining text
	public static bool split3Parts(ref string original, out string middle, out string tail)
	{
		return split3Parts(ref original, out middle, out tail, "{", "}");
	}
	
	// {command=value}remaining text
	public static bool split2Parts(ref string original, out string tail, string separator)
	{
		if(original != null && separator != null)
		{
			int beginIndex = -1; // positive means to be removed [inclusive]
			
			// Splits at the first occurrence only, so "a=b=c" gives original "a" and tail "b=c";
			// commands that take several fields rely on this to split again.
			if((beginIndex = original.IndexOf(separator)) >= 0)
			{
				tail = original.Substring(beginIndex + separator.Length);
				original = original.Substring(0, beginIndex);
				return true;
			}
		}
		// otherwise returns in out parameters the removed value as is
		tail = "";
		return false;
	}
	
	// {command=value}remaining text
	public static bool split2Parts(ref string original, out string tail)
	{
		return split2Parts(ref original, out tail, "=");
	}

	// refresh filters
	public static void refresh()
	{
		if(last_targetcontroller != null)
		{
			if(last_targetcontroller.guiScreen != null)
			{
				last_targetcontroller.guiScreen.refreshFilters();
			}
		}
		else if(last_targetscreen != null)
		{
			last_targetscreen.refreshFilters();
		}
		else
		{
			// otherwise do nothing!
		}
	}
	
	// PlayerPrefs substitutes
	public static bool has(string key)
	{
		if(key != null)
		{
			// adjust for shared player prefs prefix
			if(GUIScreen.sharedPlayerPrefsPrefix.Length > 0)
			{
				key = GUIScreen.sharedPlayerPrefsPrefix+"_"+key;
			}
			if(DEBUG_VERBOSE)
			{
				Debug.Log("GUIScreen.has: PlayerPrefs.HasKey(\""+key+"\") => "+(PlayerPrefs.HasKey(key) ? "Yes" : "No")+"");
			}
			return PlayerPrefs.HasKey(key);
		}
		return false;
	}
	
	public static void set(string key, string newValue)
	{
		if(key != null)
		{
			// PERMITS {set=@variable;value_tail}, which sets the contents of variable, stored in variable, without any expansion
			if(key.Length > 0 && key.Substring(0, 1).Equals("@"))
			{
				key = key.Substring(1); // deletes first '@'
				key = get(key, key); // reevaluate to get the value of that variable inside variable
			}
			// adjust for shared player prefs prefix
			if(GUIScreen.sharedPlayerPrefsPrefix.Length > 0)
			{
				key = GUIScreen.sharedPlayerPrefsPrefix+"_"+key;
			}
			if(DEBUG_VERBOSE)
			{
				Debug.Log("GUIScreen.set: PlayerPrefs.SetString(\""+key+"\", \""+newValue+"\")");
			}
			PlayerPrefs.SetString(key, newValue);
		}
	}
	
	// stub to adjust all sufffix + treat PlayerPrefs.GetString bug
	private static string get_if_had(string key)
	{
		if(key != null)
		{
			// adjust for shared player prefs prefix
			if(GUIScreen.sharedPlayerPrefsPrefix.Length > 0)
			{
				key = GUIScreen.sharedPlayerPrefsPrefix+"_"+key;
			}
			if(DEBUG_VERBOSE)
			{
				Debug.Log("GUIScreen.get_if_had: PlayerPrefs.GetString(\""+key+"\") => \""+PlayerPrefs.GetString(key)+"\"");
			}
			// traps PlayerPrefs.GetString bug
			string result = PlayerPrefs.GetString(key);
			if(DEBUG_GET)
			{
				Debug.Log("get_if_had("+key+") found, returns "+result+"");
			}
			return result;
		}
		return null;
	}
	
	public static string get(string key, string defaultValue)
	{
		if(key != null)
		{
			// PERMITS {get=@variable;default_value}, which gets the contents of variable, stored in variable, without any expansion
			if(key.Length > 0 && key.Substring(0, 1).Equals("@"))
			{
				key = key.Substring(1); // deletes first '@'
				key = get(key, key); // reevaluate to get the value of that variable inside variable
			}
			// adjust for shared player prefs prefix
			if(GUIScreen.sharedPlayerPrefsPrefix.Length > 0)
			{
				key = GUIScreen.sharedPlayerPrefsPrefix+"_"+key;
			}
			
			if(DEBUG_GET)
			{
				Debug.Log("get("+key+") searching...");
			}
			DEBUG_GET_KEY = key;
			if(DEBUG_VERBOSE)
			{
				Debug.Log("GUIScreen.get: PlayerPrefs.HasKey(\""+key+"\") => "+(PlayerPrefs.HasKey(key) ? "Yes" : "No")+"");
			}
			if(PlayerPrefs.HasKey(key))
			{
				if(DEBUG_VERBOSE)
				{
					Debug.Log("GUIScreen.get: PlayerPrefs.GetString(\""+key+"\") => \""+PlayerPrefs.GetString(key)+"\"");
				}
				// traps PlayerPrefs.GetString bug
				string result = PlayerPrefs.GetString(key);
				if(DEBUG_GET)
				{
					Debug.Log("get("+key+") found, returns "+result+"");
				}
				return result;
			}
			if(DEBUG_GET)
			{
				Debug.Log("get("+key+") not found, returns "+defaultValue+"");
			}
			return defaultValue;
		}
		if(DEBUG_GET)
		{
			Debug.Log("get(NULL) cannot be searched, returns "+defaultValue+"");
		}
		return defaultValue;
	}
	
	public static string get(string key)
	{
		return get(key, null);
	}
	
	public static void setint(string key, int newValue)
	{
		// check for strings
		set(key, ""+newValue+"");
	}
	
	public static int getint(string key, int defaultValue)
	{
		if(has(key))
		{
			try
			{
				// An unparsable stored value returns the default, the same as a missing key.
				return System.Int32.Parse(get_if_had(key));
			}
			catch // no need to store the exception on a meaningless variable
			{
				return defaultValue;
			}
		}
		return defaultValue;
	}

	// load level stub
	public static bool loadLevel(string levelString)
	{
		try
		{
			// A string that parses as an int loads by index; anything else is passed on as a level
			// name.
			int levelIndex = System.Int32.Parse(levelString);
			GUIExclusive.LoadLevel(levelIndex);
			return true;
		}
		catch // no need to store the exception on a meaningless variable
		{
			GUIExclusive.LoadLevel(levelString);
			return true;
		}
	}
	
	public static bool loadLevel(int levelIndex)
	{
		GUIExclusive.LoadLevel(levelIndex);
		return true;
	}

	// screen name processing
	public static string expandCommand(string command, string value, GUIScreen targetscreen, GUIBaseController targetcontroller, string prefix, string suffix)
	{
		// Stored statically so a later refresh knows which screen's filters to re-run; a
		// controller target takes priority there.
		last_targetscreen = targetscreen;
		last_targetcontroller = targetcontroller;

		if(command != null)
		{
			string command_lower = command.ToLower();
			if(command_lower.Equals("disabled") || command_lower.Equals("disable"))
			{
				if(targetcontroller != null)
				{
					// The ignore time is set to a negative value before hiding and to a positive
					// one after, around the hide call.
					targetcontroller.setIgnoreTime(-0.3f);
					targetcontroller.hide();
					targetcontroller.setIgnoreTime(0.3f);
					if(DEBUG_DISABLE)
					{
						Debug.Log("{disable control "+targetcontroller.gameObject.name+"}");
					}
				}
				else if(targetscreen != null)
				{
					targetscreen.hideScreen();
					if(DEBUG_DISABLE)
					{
						Debug.Log("{disable screen "+targetscreen.gameObject.name+"}");
					}
				}
				else
				{
					if(DEBUG_DISABLE)
					{
						Debug.Log("{disable cannot determine which to disable}");
					}
				}
				return (prefix+""+suffix);
			}
			else if(command_lower.Equals("disabledparent") || command_lower.Equals("disableparent"))
			{
				if(targetcontroller != null)
				{
					Transform targetcontroller_parent_transform = targetcontroller.gameObject.transform.parent;
				
					// A controller at the root of the hierarchy has no parent to disable.
					GUIBaseController parentcontroller = targetcontroller_parent_transform != null ? targetcontroller_parent_transform.gameObject.GetComponent<GUIBaseController>() : null;
				
					if(parentcontroller != null)
					{
						parentcontroller.setIgnoreTime(-0.3f);
						parentcontroller.hide();
						parentcontroller.setIgnoreTime(0.3f);
						if(DEBUG_DISABLE)
						{
							Debug.Log("{disableparent control "+targetcontroller.gameObject.name+", parentcontrol "+parentcontroller.gameObject.name+"}");
						}
					}
					else
					{
						if(DEBUG_DISABLE)
						{
							Debug.Log("{disableparent control "+targetcontroller.gameObject.name+", CANNOT FIND PARENT}");
						}
					}
				}
				else if(targetscreen != null)
				{
					targetscreen.hideScreen();
					if(DEBUG_DISABLE)
					{
						Debug.Log("{disableparent screen "+targetscreen.gameObject.name+"}");
					}
				}
				else
				{
					if(DEBUG_DISABLE)
					{
						Debug.Log("{disableparent cannot determine which to disable}");
					}
				}
				return (prefix+""+suffix);
			}
			else if(command_lower.Equals("default"))
			{
				if(targetscreen != null)
				{
					targetscreen.showOnlyScreen();
				}
				// Showing the screen also runs its filters, because showOnlyScreen refreshes them
				// first.
				return (prefix+""+suffix); // "hide current screen" acts also like a refreshFilter, but without returning its core value
			}
			// commands can be either "pick" or "pick=key_string"
			else if(command_lower.Equals("pick"))
			{
				string newValue;
				if(split2Parts(ref value, out newValue))
				{
					if(DEBUG_PICK)
					{
						Debug.Log("{pick w/split "+value+" as "+prefix+"}");
					}
					// set pickresult as the variable name to store the value inside "picked" variable
					set(value, prefix);
				}
				else
				{
					if(DEBUG_PICK)
					{
						Debug.Log("{pick w/o/split, set "+value+" as "+prefix+"}");
					}
					// set pickresult as the variable name to store the value inside "picked" variable
					set(value, prefix);
				}
				// hides contents from display (can be used to store it without showing it or making changes to GUI)
				return ""+suffix;
			}
			else if(command_lower.Equals("ln") || command_lower.Equals("br") || command_lower.Equals("n"))
			{
				// adds new line
				return (prefix+"\n"+suffix);
			}
			else if(command_lower.Equals("set"))
			{
				string newValue;
				if(split2Parts(ref value, out newValue))
				{
					set(value, newValue); // "set=id_control=a_string_here" => PlayerPrefs.SetString("id_control", "a_string_here", 
				}
				// useful for testing, but hides contents from display (can be used to store it without showing it or making changes to GUI)
				return (prefix+""+suffix);
			}
			else if(command_lower.Equals("get"))
			{
				string defaultValue;
				if(split2Parts(ref value, out defaultValue))
				{
					return (prefix+""+get(value, defaultValue)+""+suffix); // "get=id_control" => PlayerPrefs.GetString("id_control")
				}
				else
				{
					return (prefix+""+get(value, "")+""+suffix); // "get=id_control" => PlayerPrefs.GetString("id_control")
				}
			}
			else if(command_lower.Equals("if") || command_lower.Equals("ifnot"))
			{
				bool result = false;

				// Starts at the numeric-equality case; it is only used when an operator was found,
				// so the start value is overwritten on every valid path.
				int comparison = 5;
				bool oldDebugGet = DEBUG_GET;
				// Get logging is switched to the if-specific flag for the lookups below and
				// restored afterwards, so the two debug switches do not mix.
				DEBUG_GET = DEBUG_IF_GETS;
				bool valid_comparison = false;

				string newValue;

				// Operators are tried longest first so ">=" and "<=" are not taken as ">" or "<",
				// and "==" is not taken as "="; changing the order changes how "a>=b" parses.
				if(valid_comparison = split2Parts(ref value, out newValue, ">="))
				{
					comparison = 1;
				}
				else if(valid_comparison = split2Parts(ref value, out newValue, "<="))
				{
					comparison = 2;
				}
				else if(valid_comparison = split2Parts(ref value, out newValue, ">"))
				{
					comparison = 3;
				}
				else if(valid_comparison = split2Parts(ref value, out newValue, "<"))
				{
					comparison = 4;
				}
				else if(valid_comparison = split2Parts(ref value, out newValue, "=="))
				{
					comparison = 5;
				}
				else if(valid_comparison = split2Parts(ref value, out newValue, "="))
				{
					comparison = 0;
				}
				if(valid_comparison)
				{
					// Each side is looked up as a saved key and falls back to its own text, so
					// "{if=score>=10}" compares the stored score with the literal 10.
					string value1 = get(value, value);
					string value2 = get(newValue, newValue);
					switch(comparison)
					{
					// Plain "=" compares the strings exactly, while "==" parses both sides as
					// floats, so "1.0=1" is false but "1.0==1" is true.
					case 0: // IF EQUALS
						if(value1 != null && value1.Equals(value2))
						{
							result = true;
						}
						break;
					case 1: // IF GREATER THAN OR EQUALS
					case 2: // IF LOWER THAN OR EQUALS
					case 3: // IF GREATER THAN
					case 4: // IF LOWER THAN
					case 5: // IF EQUALS
						// compares float values
						float value1_float = 0.0f; // if not valid string, undefined float becomes zero
						try
						{
							value1_float = float.Parse(value1, System.Globalization.CultureInfo.InvariantCulture);
						}
						catch
						{
						}
						float value2_float = 0.0f; // if not valid string, undefined float becomes zero
						try
						{
							value2_float = float.Parse(value2, System.Globalization.CultureInfo.InvariantCulture);
						}
						catch
						{
						}
						switch(comparison)
						{
						case 1:	result = value1_float >= value2_float; break;
						case 2:	result = value1_float <= value2_float; break;
						case 3:	result = value1_float > value2_float; break;
						case 4:	result = value1_float < value2_float; break;
						case 5:	result = value1_float == value2_float; break;
						}
						break;
					}
				}
				else
				{
					// With no operator the key itself is tested: missing, empty, "0" or any casing
					// of "false" count as false, anything else as true.
					string variableValue = get(value);
					if(variableValue != null)
					{
						result = true;
						if(variableValue.Equals("0")) // also means false
						{
							result = false;
						}
						else if(variableValue.Equals("")) // empty or null
						{
							result = false;
						}
						else if(variableValue.ToLower().Equals("false"))
						{
							// false comparison worked
							result = false;
						}
					}
				}

				if(DEBUG_IF)
				{
					if(command_lower.Equals("ifnot"))
					{
						Debug.Log("{ifnot "+value+"("+DEBUG_GET_KEY+") is "+(result ? "false" : "true")+"}");
					}
					else
					{
						Debug.Log("{if "+value+"("+DEBUG_GET_KEY+") is "+(result ? "true" : "false")+"}");
					}
				}

				DEBUG_GET = oldDebugGet;

				// test "ifnot" negation
				if(command_lower.Equals("ifnot"))
				{
					result = !result;
				}

				// process result
				if(result)
				{
					// within if/ifnot block, pass prefix and suffix as is
					return (prefix+""+suffix);
				}
				else
				{
					// within if/ifnot block, remove prefix and look for "endif" on the suffix for a skip
					if(suffix != null)
					{
						// The first "{endif}" is taken, so a nested if/endif ends the outer block
						// early.
						int endIfBlock = suffix.IndexOf("{endif}");
						if(endIfBlock >= 0)
						{
							return (prefix+""+suffix.Substring(endIfBlock)); // this effectively crop prefix to keep suffix after end if
						}
						else
						{
							return (prefix+""); // otherwise use syntax error: if/ifnot does not have endif
						}
					}
					else
					{
						return (prefix+""); // otherwise use syntax error: suffix is internally invalid
					}
				}
			}
			else if(command_lower.Equals("endif"))
			{
				return (prefix+""+suffix);
			}
			else if(command_lower.Equals("switch"))
			{
				// attention, all switches tries to read full if exists
				string newValue;
				if(split2Parts(ref value, out newValue))
				{
					// variable switch
					if(has(value))
					{
						string key = get_if_had(value);
						int deep = 0;
						try // parse key string as valid deep values
						{
							deep = System.Int32.Parse(key);
							// Caps the selector at MAX_DEEP so the loop runs at most 40 times
							// whatever is stored.
							if(deep > MAX_DEEP) { deep = MAX_DEEP; } // limit max deep value in MAX_DEEP
							if(deep >= 0)
							{
								string forkPart = newValue;
								for(; deep >= 0; deep--)
								{
									// split2Parts rewrites both its arguments, so forkPart is
									// reloaded with the remaining fields before each split and
									// ends holding the selected field.
									forkPart = newValue; // newValue will change inside split2Parts
									if(!split2Parts(ref forkPart, out newValue))
									{
										if(deep == 0)
										{
											return (prefix+""+forkPart+""+suffix);
										}
										else
										{
											return (prefix+""+""+suffix);
										}
									}
								}
								return (prefix+""+forkPart+""+suffix);
							}
						}
						catch // if is not valid string, fallback to default
						{
							return (prefix+""+""+suffix);
						}
					}
					else
					{
						return (prefix+""+""+suffix);
					}
				}
				else
				{
					return (prefix+""+""+suffix);
				}
			}
			else if(command_lower.Equals("pad"))
			{
				string defaultValue;
				string padstr;
				// pad=variable;[padding_characters]
				// pad=[numeric_value;padding_characters]
				if(split2Parts(ref value, out padstr))
				{
					if(has(value))
					{
						defaultValue = get_if_had(value);
					}
					else if(value.IndexOf("[") == 0 && value.IndexOf("]") == value.Length - 1)
					{
						value = value.Substring(1, value.Length - 2);
						if(has(value))
						{
							value = get_if_had(value);
							if(has(value))
							{
								defaultValue = get_if_had(value);
							}
							else
							{
								return (prefix+""+""+suffix);
							}
						}
						else
						{
							return (prefix+""+""+suffix);
						}
					}
					else
					{
						return (prefix+""+""+suffix);
					}
				}
				else
				{
					if(has(value))
					{
						defaultValue = get_if_had(value);
					}
					else if(value.IndexOf("[") == 0 && value.IndexOf("]") == value.Length - 1)
					{
						value = value.Substring(1, value.Length - 2);
						if(has(value))
						{
							value = get_if_had(value);
							if(has(value))
							{
								defaultValue = get_if_had(value);
							}
							else
							{
								return (prefix+""+""+suffix);
							}
						}
						else
						{
							return (prefix+""+""+suffix);
						}
					}
					else
					{
						return (prefix+""+""+suffix);
					}
					padstr = " ";
				}
				// The stored count must parse as an int; a count of zero or below gives no
				// padding, and "{pad=n=ab}" with n holding 3 gives "ababab".
				int numberChars = 0;
				try
				{
					numberChars = System.Int32.Parse(defaultValue);
				}
				catch
				{
					return (prefix+""+""+suffix);
				}
				string padArray = "";
				for(int i = 0; i < numberChars; i++)
				{
					padArray += padstr;
				}
				return (prefix+""+padArray+""+suffix);
			}
			else if(command_lower.Equals("inc"))
			{
				Debug.Log("EXPAND @"+(targetcontroller != null ? "control "+targetcontroller : targetscreen != null ? "screen "+targetscreen : "unknown")+": command INC; value = "+value);
				long defaultValue = 0; // a long, so the sum cannot wrap before the limit checks
				int incValue = 1;
				string incstr;
				// inc=variable
				// inc=variable=inc_value
				if(split2Parts(ref value, out incstr))
				{
					if(has(value))
					{
						string defaultstr = get_if_had(value);
						try
						{
							if(defaultstr != null)
							{
								defaultValue = System.Int32.Parse(defaultstr);
							}
						}
						catch
						{
						}
					}
					try
					{
						incValue = System.Int32.Parse(incstr);
					}
					catch
					{
					}
				}
				else if(has(value))
				{
					string defaultstr = get_if_had(value);
					try
					{
						if(defaultstr != null)
						{
							defaultValue = System.Int32.Parse(defaultstr);
						}
					}
					catch
					{
					}
				}
				defaultValue += incValue;
				// With overflow mode on, crossing either limit resets the value to the overflow
				// value; otherwise it is clamped to the crossed limit. With a maximum of 10 and
				// overflow value 0, incrementing 10 stores 0 in overflow mode and 10 otherwise.
				if(cmd_incdec_overflow)
				{
					if(defaultValue > cmd_inc_saturation) { defaultValue = cmd_incdec_overflow_value; } // saturation limits
					if(defaultValue < cmd_dec_saturation) { defaultValue = cmd_incdec_overflow_value; }
				}
				else
				{
					if(defaultValue > cmd_inc_saturation) { defaultValue = cmd_inc_saturation; } // saturation limits
					if(defaultValue < cmd_dec_saturation) { defaultValue = cmd_dec_saturation; }
				}
				incstr = ""+defaultValue+"";
				set(value, incstr);
				return (prefix+""+""+suffix);
			}
			else if(command_lower.Equals("dec"))
			{
				Debug.Log("EXPAND @"+(targetcontroller != null ? "control "+targetcontroller : targetscreen != null ? "screen "+targetscreen : "unknown")+": command DEC; value = "+value);
				long defaultValue = 0; // a long, so the difference cannot wrap before the limit checks
				int decValue = 1;
				string decstr;
				// dec=variable
				// dec=variable=dec_value
				if(split2Parts(ref value, out decstr))
				{
					if(has(value))
					{
						string defaultstr = get_if_had(value);
						try
						{
							if(defaultstr != null)
							{
								defaultValue = System.Int32.Parse(defaultstr);
							}
						}
						catch
						{
						}
					}
					try
					{
						decValue = System.Int32.Parse(decstr);
					}
					catch
					{
					}
				}
				else if(has(value))
				{
					string defaultstr = get_if_had(value);
					try
					{
						if(defaultstr != null)
						{
							defaultValue = System.Int32.Parse(defaultstr);
						}
					}
					catch
					{
					}
				}
				defaultValue -= decValue;
				if(cmd_incdec_overflow)
				{
					if(defaultValue > cmd_inc_saturation) { defaultValue = cmd_incdec_overflow_value; } // saturation limits
					if(defaultValue < cmd_dec_saturation) { defaultValue = cmd_incdec_overflow_value; }
				}
				else
				{
					if(defaultValue > cmd_inc_saturation) { defaultValue = cmd_inc_saturation; } // saturation limits
					if(defaultValue < cmd_dec_saturation) { defaultValue = cmd_dec_saturation; }
				}
				decstr = ""+defaultValue+"";
				set(value, decstr);
				return (prefix+""+""+suffix);
			}
			else if(command_lower.Equals("max") || command_lower.Equals("incmax") || command_lower.Equals("decmin"))
			{
				// An unparsable value resets the upper limit to int.MaxValue; the limits are
				// static and shared by all screens until changed again.
				int cmd_max_saturation = int.MaxValue;
				try
				{
					cmd_max_saturation = System.Int32.Parse(value);
				}
				catch
				{
				}
				cmd_inc_saturation = cmd_max_saturation; // saturation limits
				return (prefix+""+""+suffix);
			}
			else if(command_lower.Equals("min") || command_lower.Equals("decmax") || command_lower.Equals("incmin"))
				{
					// An unparsable value resets the lower limit to int.MinValue; the limits are
					// static and shared by all screens until changed again.
					int cmd_min_staturation = int.MinValue;
				try
				{
					cmd_min_staturation = System.Int32.Parse(value);
				}
				catch
				{
				}
				cmd_dec_saturation = cmd_min_staturation; // saturation limits
				return (prefix+""+""+suffix);
			}
			else if(command_lower.Equals("overflow"))
			{
				// A parsable number enables overflow mode with that reset value; anything else
				// turns overflow mode off and clears the value.
				try
				{
					cmd_incdec_overflow_value = System.Int32.Parse(value);
					cmd_incdec_overflow = true; // defines overflow limits
				}
				catch
				{
					cmd_incdec_overflow_value = 0;
					cmd_incdec_overflow = false; // undefines overflow limits, turning them into saturation limits
				}
				return (prefix+""+""+suffix);
			}
			else if(command_lower.Equals("event"))
			{
				// send sender event or error if there is no sender
				// important: checking of data being sent is write know responsability, no checking is made here
				if(targetscreen != null)
				{
					targetscreen.triggerEvent(value);
				}
				else
				{
					sharedTriggerEvent(value);
				}
				return (prefix+""+suffix);
			}
			else if(command_lower.Equals("sound"))
			{
				SoundBankControl.spawnSound(value);
				return (prefix+""+suffix);
			}
			else if(command_lower.Equals("name"))
			{
				if(targetcontroller != null)
				{
					return (prefix+targetcontroller.gameObject.name+suffix); // name = remove current name and put control name
				}
				else if(targetscreen != null)
				{
					return (prefix+targetscreen.gameObject.name+suffix); // name = remove current name and put screen name
				}
			}
			else if(command_lower.Equals("screen"))
			{
				GUIScreen.showOnlyScreen(value);
			}
			else if(command_lower.Equals("refresh"))
			{
				GUIScreen.refresh();
				return (prefix+""+suffix);
			}
			else if(command_lower.Equals("load"))
			{
				GUIScreen.loadLevel(value);
			}
			else if(command_lower.Equals("quit"))
			{
				Application.Quit();
			}
			else if(command_lower.Equals("hidemenu"))
			{
				GUIScreen.hideScreens(); // all screen, not only the current
			}
			// default value, if valid string
			else if(value != null && value.Length > 0 )
			{
				// Any unknown command is treated as a key name, with the value as its default:
				// "{lives=3}" shows the stored lives or "3".
				return (prefix+""+GUIScreen.get(command, value)+""+suffix); // "name" => return "name's value" or "default" if there is no "name" string
			}
			// last default value
			else
			{
				return (prefix+""+GUIScreen.get(command, "")+""+suffix); // "name" => return "name's value" or empty if there is no "name" string
			}
		}
		// Reached for a null command, and by name, screen, load, quit and hidemenu after they act.
		return (prefix+""+suffix); // command simply disappears
	}
	
	public static bool expandName(ref string name, GUIScreen targetscreen, GUIBaseController targetcontroller)
	{
		string middle;
		string tail;
		if(split3Parts(ref name, out middle, out tail, "{", "}"))
		{
			string value;
			// When the braces hold no "=", value is left empty and middle keeps the whole command
			// word.
			split2Parts(ref middle, out value);

			// The original string becomes the prefix (text before "{"), the command is the part
			// before the first "=" inside the braces and value is everything after it, so
			// "{set=a=b}" gives command "set" and value "a=b".
			name = expandCommand(middle, value, targetscreen, targetcontroller, name, tail);

			return true;
		}
		return false;
	}
	
	public string expandScreenName(string screenName)
	{
		// Expands at most one brace command per pass, leftmost first, so text produced by a
		// command is re-scanned on the next pass; the loop stops when no "{...}" is left or after
		// about 20 passes, which bounds self-reproducing commands such as one whose stored value
		// contains another brace command.
		for(int deep = 19; GUIScreen.expandName(ref screenName, this, null) && deep > 0; deep--);
		return screenName;
	}

	public static GUIScreen findScreen(GameObject gameObject, int maxdeep)
	{
		// test GUIScreen
		if(gameObject == null || maxdeep <= 0)
		{
			return null;
		}
		GUIScreen screen;
		if((screen = gameObject.GetComponent<GUIScreen>()) != null)
		{
			return screen;
		}
		// else, go on one further level...
		if(gameObject.transform.parent != null)
		{
			return findScreen(gameObject.transform.parent.gameObject, maxdeep-1);
		}
		return null;
	}

	public static GUIScreen findScreen(GameObject gameObject)
	{
		return findScreen(gameObject, GUIScreen.MAX_DEEP);
	}
	
	// find 'this' sender capacities
	public static bool sharedTriggerEvent(string eventName)
	{
		if(sharedEventListener != null)
		{
			return sharedEventListener(eventName);
		}
		return false;
	}
	
	/// <summary>
	/// A screen's own listener replaces the shared one; the shared listener is only used when none
	/// is set.
	/// </summary>
	public bool triggerEvent(string eventName)
	{
		if(eventListener != null)
		{
			return eventListener(eventName);
		}
		return sharedTriggerEvent(eventName);
	}

	// event listener
	public delegate bool TEventListener(string eventName);
	public static bool registerSharedEventListener(TEventListener eventListener)
	{
		// in "static" mode, it can only listen new sender events
		sharedEventListener = eventListener;
		// remove in "register" mode, it returns a result of its own
		return true;
	}

	public bool registerEventListener(TEventListener eventListener)
	{
		// no matter what, it overrides any previous listener
		this.eventListener = eventListener;
		
		return true;
	}

	public static bool registerEventListener(GUIScreen screen, TEventListener eventListener)
	{
		if(screen != null)
		{
			return screen.registerEventListener(eventListener);
		}
		return false;
	}
	
	public static bool registerEventListener(string screenName, TEventListener eventListener)
	{
		if(guiScreenList != null)
		{
			for(int i = 0; i < guiScreenListSize && i < guiScreenList.Length; i++)
				if(guiScreenList[i] != null && guiScreenList[i].screenName == screenName)
			{
				return registerEventListener(guiScreenList[i], eventListener);
			}
		}
		return false;
	}
	
	// control manager
	private bool registerGUIController_internal(GUIBaseController controller)
	{
		if(guiControllerList != null)
		{
			// First, look in the list for the same address
			for(int i = 0; i < guiControllerListSize && i < guiControllerList.Length; i++)
			{
				if(guiControllerList[i] != null && guiControllerList[i] == controller)
				{
					return false; // reject since its already in the list
				}
			}
			// Now, look in the list for an empty spot
			if(guiControllerListSize < MAX_GUI_CONTROLLER_LIST_SIZE)
			{
				guiControllerList[guiControllerListSize++] = controller;
				
				return true;
			}
		}
		return false;
	}
	
	public bool registerGUIController(GUIBaseController controller)
	{
		if(guiControllerList == null)
		{
			guiControllerList = new GUIBaseController[MAX_GUI_CONTROLLER_LIST_SIZE];
			guiControllerListSize = 0;
		}
		else if(guiControllerList.Length < MAX_GUI_CONTROLLER_LIST_SIZE)
		{
			// This is a workaround about variable matrix size
			GUIBaseController[] temporaryResizeArray = guiControllerList;
			guiControllerList = new GUIBaseController[MAX_GUI_CONTROLLER_LIST_SIZE];
			guiControllerListSize = 0;
			for(int i = 0; i < temporaryResizeArray.Length; i++)
			{
				if(temporaryResizeArray[i] != null)
				{
					registerGUIController_internal(temporaryResizeArray[i]);
				}
			}
		}
		return registerGUIController_internal(controller);
	}
	
	// filter manager
	private bool registerGUIFilter_internal(GUIFilterInterface filter)
	{
		if(guiFilterList != null)
		{
			// First, look in the list for the same address
			for(int i = 0; i < guiFilterListSize && i < guiFilterList.Length; i++)
			{
				if(guiFilterList[i] != null && guiFilterList[i] == filter)
				{
					return false; // reject since its already in the list
				}
			}
			// Now, look in the list for an empty spot
			if(guiFilterListSize < MAX_GUI_FILTER_LIST_SIZE)
			{
				guiFilterList[guiFilterListSize++] = filter;
				
				return true;
			}
		}
		return false;
	}
	
	public bool registerGUIFilter(GUIFilterInterface filter)
	{
		if(guiFilterList == null)
		{
			guiFilterList = new GUIFilterInterface[MAX_GUI_FILTER_LIST_SIZE];
			guiFilterListSize = 0;
		}
		else if(guiFilterList.Length < MAX_GUI_FILTER_LIST_SIZE)
		{
			// This is a workaround about variable matrix size
			GUIFilterInterface[] temporaryResizeArray = guiFilterList;
			guiFilterList = new GUIFilterInterface[MAX_GUI_FILTER_LIST_SIZE];
			guiFilterListSize = 0;
			for(int i = 0; i < temporaryResizeArray.Length; i++)
			{
				if(temporaryResizeArray[i] != null)
				{
					registerGUIFilter_internal(temporaryResizeArray[i]);
				}
			}
		}
		return registerGUIFilter_internal(filter);
	}
	
	// screen manager
	private static bool registerGUIScreen_internal(GUIScreen guiScreen)
	{
		if(guiScreenList != null)
		{
			// First, look in the list for the same address
			int emptySpot = -1;
			for(int i = 0; i < guiScreenListSize && i < guiScreenList.Length; i++)
			{
				if(guiScreenList[i] != null && guiScreenList[i] == guiScreen)
				{
					return false; // reject since its already in the list
				}
				if(guiScreenList[i] == null && emptySpot < 0)
				{
					emptySpot = i; // the spot of a screen destroyed with its level
				}
			}
			// Now, look in the list for an empty spot
			if(emptySpot >= 0)
			{
				guiScreenList[emptySpot] = guiScreen;
				
				return true;
			}
			if(guiScreenListSize < MAX_GUI_SCREEN_LIST_SIZE)
			{
				guiScreenList[guiScreenListSize++] = guiScreen;
				
				return true;
			}
		}
		return false;
	}
	
	public static bool registerGUIScreen(GUIScreen guiScreen)
	{
		if(guiScreenList == null)
		{
			guiScreenList = new GUIScreen[MAX_GUI_SCREEN_LIST_SIZE];
			guiScreenListSize = 0;
		}
		else if(guiScreenList.Length < MAX_GUI_SCREEN_LIST_SIZE)
		{
			// This is a workaround about variable matrix size
			GUIScreen[] temporaryResizeArray = guiScreenList;
			guiScreenList = new GUIScreen[MAX_GUI_SCREEN_LIST_SIZE];
			guiScreenListSize = 0;
			for(int i = 0; i < temporaryResizeArray.Length; i++)
			{
				if(temporaryResizeArray[i] != null)
				{
					registerGUIScreen_internal(temporaryResizeArray[i]);
				}
			}
		}
		return registerGUIScreen_internal(guiScreen);
	}
	
	public static GUIScreen getScreenByName(string screenName)
	{
		if(guiScreenList != null)
		{
			for(int i = 0; i < guiScreenListSize && i < guiScreenList.Length; i++)
			if(guiScreenList[i] != null && guiScreenList[i].screenName == screenName)
			{
				return guiScreenList[i];
			}
		}
		return null;
	}
	
	public static bool hideScreens()
	{
		bool result = false;
		if(guiScreenList != null)
		{
			for(int i = 0; i < guiScreenListSize && i < guiScreenList.Length; i++)
			{
				// Spots of destroyed screens are skipped, as in the other loops over this list.
				if(guiScreenList[i] != null)
				{
					guiScreenList[i].setVisible(false);
				}
				result = true;
			}
		}
		return result;
	}
	
	public static bool showOnlyScreen(GUIScreen guiScreen)
	{
		if(guiScreenList != null)
		{
			for(int i = 0; i < guiScreenListSize && i < guiScreenList.Length; i++)
			if(guiScreenList[i] != null && guiScreenList[i] != guiScreen)
			{
				guiScreenList[i].setVisible(false);
			}
		}
		if(guiScreen != null)
		{
			// Filters run before the screen becomes visible, so controls see updated names and
			// values when shown.
			guiScreen.refreshFilters(); // open screen, open an universum of possibilities
			return guiScreen.setVisible(true);
		}
		return false;
	}
	
	public static bool showOnlyScreen(string screenName)
	{
		return showOnlyScreen(getScreenByName(screenName));
	}
	
	public bool showOnlyScreen()
	{
		return showOnlyScreen(this);
	}
	
	public bool setVisible(bool visible)
	{
		// A screen with no controllers registered cannot change visibility and returns false,
		// leaving isVisible unchanged.
		if(guiControllerList != null)
		{
			for(int i = 0; i < guiControllerListSize && i < guiControllerList.Length; i++)
			{
				if(guiControllerList[i] != null)
				{
					guiControllerList[i].setVisible(visible);
					if(visible == true)
					{
						guiControllerList[i].handleMouseOut();
					}
					guiControllerList[i].handleScreenChange();
				}
			}
			// Recorded on both show and hide, so hiding a screen also makes it the current one.
			currentScreen = screenName; // saves current screen name for "type=keep" event
			isVisible = visible;
			return true;
		}
		return false;
	}
	
	public static bool setVisible(GUIScreen guiScreen, bool visible)
	{
		return guiScreen != null ? guiScreen.setVisible(visible) : false;
	}
	
	public static bool setVisible(string screenName, bool visible)
	{
		return setVisible(getScreenByName(screenName), visible);
	}
	
	public void reprocessScreenName()
	{
		if(pickedOriginalScreenName == false)
		{
			// The unexpanded name is captured once, on the first call, so each refresh re-expands
			// the template instead of an already expanded name.
			originalScreenName = screenName;
			pickedOriginalScreenName = true;
		}
		// Guards against re-entry, since expanding a name can run commands that refresh this same
		// screen's filters.
		if(already_in_reprocessScreenName == true)
		{
			return;
		}
		already_in_reprocessScreenName = true;
		string previousScreenName = screenName;
		try
		{
			screenName = expandScreenName(originalScreenName);
		}
		catch
		{
		}
		// Keeps the current-screen record pointing at this screen after its name is re-expanded.
		if(currentScreen.Equals(previousScreenName))
		{
			currentScreen = screenName; // saves current screen name for "type=keep" event
		}
		already_in_reprocessScreenName = false;
	}
	
	public bool refreshFilters()
	{
		reprocessScreenName();
		if(guiFilterList != null)
		{
			for(int i = 0; i < guiFilterListSize && i < guiFilterList.Length; i++)
			{
				if(guiFilterList[i] != null)
				{
					guiFilterList[i].onGUIFilter();
				}
			}
			return true;
		}
		return false;
	}

	public static bool refreshFilters(GUIScreen guiScreen)
	{
		return guiScreen != null ? guiScreen.refreshFilters() : false;
	}

	public static bool refreshFilters(string screenName)
	{
		return refreshFilters(getScreenByName(screenName));
	}
	
	public bool showScreen()
	{
		this.refreshFilters();
		return this.setVisible(true);
	}
	
	public static bool showScreen(GUIScreen guiScreen)
	{
		return guiScreen != null ? guiScreen.showScreen() : false;
	}

	public static bool showScreen(string screenName)
	{
		return showScreen(getScreenByName(screenName));
	}
	
	public bool hideScreen()
	{
		return this.setVisible(false);
	}
	
	public static bool hideScreen(GUIScreen guiScreen)
	{
		return guiScreen != null ? guiScreen.hideScreen() : false;
	}

	public static bool hideScreen(string screenName)
	{
		return hideScreen(getScreenByName(screenName));
	}
	
	// screen resizing manager
	public bool resizeScreen(int width, int height)
	{
		if(guiControllerList != null)
		{
			// supplied resizing (original screen size to new screen size)
			float screenRatio = width * 1.0f / height;
			for(int i = 0; i < guiControllerListSize && i < guiControllerList.Length; i++)
			{
				if(guiControllerList[i] != null)
				{
					// Without styles the target size falls back to the screen size seen on the
					// first Update, so scaling is relative to the starting resolution.
					int targetScreenWidth = guiControllerList[i].styles != null ? guiControllerList[i].styles.get_targetScreenWidth(this, originalScreenWidth) : originalScreenWidth;
					int targetScreenHeight = guiControllerList[i].styles != null ? guiControllerList[i].styles.get_targetScreenHeight(this, originalScreenHeight) : originalScreenHeight;
					float targetScreenRatio = targetScreenWidth * 1.0f / targetScreenHeight;

					float scaleModifier = 1.0f;
					if(screenRatio > targetScreenRatio)
					{
						// scale to height
						scaleModifier = height * 1.0f / targetScreenHeight;
					}
					else
					{
						// scale to width
						scaleModifier = width * 1.0f / targetScreenWidth;
					}

					guiControllerList[i].OnScreenResize(scaleModifier);
				}
			}
			
			return true;
		}
		return false;
	}

	// screen resizing manager
	public bool resizeScreen(bool forceit)
	{
		// check if screen has changed
		if(UnityEngine.Screen.width != lastScreenWidth || UnityEngine.Screen.height != lastScreenHeight)
		{
			// Changes arriving faster than screenRefreshLapse are deferred; the pending flag makes
			// a later call apply them once the size stops changing.
			if(Time.time - lastResizeScreen > screenRefreshLapse)
			{
				lastResizeScreen = Time.time;
				pendingResizeScreen = false;
				lastScreenWidth = UnityEngine.Screen.width;
				lastScreenHeight = UnityEngine.Screen.height;
				return resizeScreen(lastScreenWidth, lastScreenHeight);
			}
			pendingResizeScreen = true;
			return false;
		}
		if(pendingResizeScreen || forceit)
		{
			lastResizeScreen = Time.time;
			pendingResizeScreen = false;
			lastScreenWidth = UnityEngine.Screen.width;
			lastScreenHeight = UnityEngine.Screen.height;
			return resizeScreen(lastScreenWidth, lastScreenHeight);
		}
		return false;
	}
	
	public bool resizeScreen()
	{
		return resizeScreen(false);
	}
	
	// update manager
	public bool triggerUpdates()
	{
		if(guiControllerList != null)
		{
			for(int i = 0; i < guiControllerListSize && i < guiControllerList.Length; i++)
			{
				if(guiControllerList[i] != null)
				{
					guiControllerList[i].triggerUpdate();
				}
			}
			return true;
		}
		return false;
	}
	
	// Unity events
	// shared key down event (pressed key stub)
	private static void sharedKeyInitProcess()
	{
		sharedKeyStatus = new bool[SHARED_KEY_STATUS_LENGTH];
		for(int i = 0; i < SHARED_KEY_STATUS_LENGTH; i++)
		{
			sharedKeyStatus[i] = false;
		}
	}
	
	// shared key down event
	private static void sharedKeyDownProcess(KeyCode keyCode)
	{
		if(sharedKeyStatus == null)
		{
			sharedKeyInitProcess();
		}
		int keyIndex = (int)keyCode;
		// Key codes outside the 256-entry table are ignored, so no events are sent for them.
		if(keyIndex >= 0 && keyIndex < SHARED_KEY_STATUS_LENGTH)
		{
			sharedKeyStatus[keyIndex] = true;
		}
	}
	
	// shared key up event (released key stub)
	private static void sharedKeyUpProcess(KeyCode keyCode)
	{
		if(sharedKeyStatus == null)
		{
			sharedKeyInitProcess();
		}
		int keyIndex = (int)keyCode;
		if(keyIndex >= 0 && keyIndex < SHARED_KEY_STATUS_LENGTH)
		{
			// sends key events
			if(sharedKeyStatus[keyIndex]) // first, check if the key is down here
			{
				sharedTriggerEvent("key"+keyCode.ToString());
			}
			sharedKeyStatus[keyIndex] = false;
		}
	}
	
	void OnGUI() // Called when a render frame is needed, and supports GUIScreen functions!
	{
		if(isVisible)
		{
			// implement event threat detection from external input devices
			// only if screen is open
			if(Event.current.isKey)
			{
				if(Event.current.type == EventType.KeyDown)
				{
					sharedKeyDownProcess(Event.current.keyCode);
				}
				else if(Event.current.type == EventType.KeyUp)
				{
					sharedKeyUpProcess(Event.current.keyCode);
				}
			}
		}
	}

	void Update() // Called once per frame
	{
		// Any screen with a non-default prefix sets the shared prefix for all screens each frame;
		// with several such screens the last to update wins.
		if(playerPrefsPrefix != null && !playerPrefsPrefix.Equals(playerPrefsPrefixDefault))
		{
			sharedPlayerPrefsPrefix = playerPrefsPrefix;
		}

		if(isReady == false)
		{
			// message responses, call by order
			switch(isReadyAction++)
			{
			case 0: // register this screen
				// register this screen
				GUIScreen.registerGUIScreen(this);
				// The size at registration is the reference size for later resizing.
				originalScreenWidth = UnityEngine.Screen.width;
				originalScreenHeight = UnityEngine.Screen.height;
				break;
			case 1:
				// intrinsic screen name
				reprocessScreenName();
				isReady = true;
				break;
			}
		}

		// resize screen (if necessary)
		resizeScreen();

		// trigger controllers
		triggerUpdates();

		// shared trigger
		sharedTriggerEvent("onUpdate");
	}
}
