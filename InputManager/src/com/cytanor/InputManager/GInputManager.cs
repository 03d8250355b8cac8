/*
 * Keeps the static GInput interface registry in step with an inspector-editable array, runs a
 * frame-driven input scan that finds the first axis, button or key moved, and manages cursor
 * locking around the GInput menu. Start records the default scan delays and pushes the array into
 * the registry. Every registeredInterfacesRefreshRate seconds, Update pushes array edits with
 * WriteInterfaces and then rebuilds the array from the registry with ReadInterfaces. A scan is
 * armed by startInputScan, which sets the shared static scan fields, and is advanced by scanUpdate
 * on each Update while scanEnabled is true. Start should run before a scan starts, because
 * startInputScan copies the recorded default initial delay.
 */
using UnityEngine;
using System;
using System.Runtime.Remoting;

namespace com.cytanor.InputManager
{
	public class GInputManager : MonoBehaviour
	{
		/// <summary>
		/// One inspector row for an interface. interfaceConfigStringHidden holds the config string
		/// last synced with the registry, so WriteInterfaces can tell whether interfaceConfigString
		/// was edited.
		/// </summary>
		[System.Serializable]
		public class GInputManagerArrayElement
		{
			public GInputManagerTypeOfArrayElement interfaceType;
			public GInputInterface interfaceInstance;
			public string interfaceName = string.Empty;
			public string interfaceConfigString = string.Empty;
			[HideInInspector]
			public string interfaceConfigStringHidden = string.Empty;
		}
		
		/// <summary>
		/// Edited in the inspector, but ReadInterfaces replaces the whole array on every refresh
		/// pass with what the registry holds.
		/// </summary>
		public GInputManagerArrayElement[] registeredInterfaces;
		
		/// <summary>
		/// Maps to concrete interface classes in both directions through ReadInterfaceType and
		/// WriteInterfacesNewInstanceOfType. custom takes its class from the config key "type". The
		/// reservedN values have no case of their own, so they produce a GInputInterfaceBase.
		/// </summary>
		public enum GInputManagerTypeOfArrayElement
		{
			none = 0,
			custom = 1,
			button = 2,
			axis,
			pointerx,
			pointery,
			multitouchx,
			multitouchy,
			accelx,
			accely,
			gesture,
			reserved11,
			reserved12,
			reserved13,
			reserved14,
			reserved15,
			user0,
			user1,
			user2,
			user3,
			user4,
			user5,
			user6,
			user7,
			user8,
			user9,
			user10,
			user11,
			user12,
			user13,
			user14,
			user15
		}
		
		public bool debug;
		
		/// <summary>
		/// Seconds between sync passes in Update.
		/// </summary>
		public static float registeredInterfacesRefreshRate = 10.0f;
		
		public static bool scanEnabled = false;
		
		/// <summary>
		/// Seconds scanUpdate waits after a scan starts before it reads any input. The value
		/// present at Start becomes the default restored whenever a scan ends.
		/// </summary>
		public static float scanInitialDelay = 0.3f;
		private static float scanInitialDelayDefault;
		
		/// <summary>
		/// Seconds a detection must keep holding before the scan ends. It is reset to the default
		/// captured at Start.
		/// </summary>
		public static float scanDetectedDelay = 0.05f;
		private static float scanDetectedDelayDefault;
		
		/// <summary>
		/// Counts down only on frames where no list matched. A value of zero or less means the scan
		/// never times out.
		/// </summary>
		public static float scanTimeout;
		
		/// <summary>
		/// Target of auto-config. It is applied only when both the name and the property are
		/// non-empty.
		/// </summary>
		public static string scanAutoConfigInterfaceName = string.Empty;
		public static string scanAutoConfigInterfaceProperty = "source";
		/// <summary>
		/// Strict bound. A reading counts only when it is above scanThreshold or below
		/// -scanThreshold.
		/// </summary>
		public static float scanThreshold = 0.05f;
		/// <summary>
		/// True when the detected reading was negative. Auto-config then writes the source with a
		/// "-" before its name.
		/// </summary>
		public static bool scanResultInverted = false;
		
		/// <summary>
		/// Entry lists checked by scanUpdate in this priority order: higher, abort, axes, buttons,
		/// keys, lower. Entries are split by GInputHelper.configGetPairs and may carry a
		/// source-type prefix.
		/// </summary>
		public static string scanHigherPriorityList = string.Empty;
		public static string scanAxesList = "unity:Horizontal;unity:Vertical;unity:Mouse X;unity:Mouse Y;unity:Mouse ScrollWheel";
		public static string scanButtonsList = "unity:Fire1;unity:Fire2;unity:Fire3;unity:Jump";
		public static string scanKeysList = "a;b;c;d;e;f;g;h;i;j;k;l;m;n;o;p;q;r;s;t;u;v;w;x;y;z;1;2;3;4;5;6;7;8;9;0;up;down;left;right;[1];[2];[3];[4];[5];[6];[7];[8];[9];[0];[/];[*];[-];[+];right shift;left shift;right ctrl;left ctrl;right alt;left alt;right cmd;left cmd;mouse 0;mouse 1;mouse 2;mouse 3;mouse 4;mouse 5;mouse 6;joystick 1 button 0;joystick 1 button 1;joystick 1 button 2;joystick 1 button 3;joystick 1 button 4;joystick 1 button 5;joystick 1 button 6;joystick 1 button 7;joystick 1 button 8;joystick 1 button 9;joystick 2 button 0;joystick 2 button 1;joystick 2 button 2;joystick 2 button 3;joystick 2 button 4;joystick 2 button 5;joystick 2 button 6;joystick 2 button 7;joystick 2 button 8;joystick 2 button 9;joystick button 0;joystick button 1;joystick button 2;joystick button 3;joystick button 4;joystick button 5;joystick button 6;joystick button 7;joystick button 8;joystick button 9;backspace;tab;return;space;delete;enter;insert;home;end;page up;page down;f1;f2;f3;f4;f5;f6;f7;f8;f9;f10;f11;f12";
		public static string scanLowerPriorityList = string.Empty;
		public static string scanAbortList = "key:escape";
		/// <summary>
		/// Last detected source, including its prefix. It is emptied when a scan is aborted or
		/// times out.
		/// </summary>
		public static string scanResult = string.Empty;
		/// <summary>
		/// Whether the previous scanUpdate call matched any list. This drives the hold delay.
		/// </summary>
		private static bool scanUpdateDetectedInput = false;
		
		/// <summary>
		/// Forwards to GInput.reentryLimit and keeps no storage of its own.
		/// </summary>
		public static int reentryLimit
		{
			get
			{
				return GInput.reentryLimit;
			}
			set
			{
				GInput.reentryLimit = value;
			}
		}
		
		/// <summary>
		/// Arms a scan and clears the previous result. A null or empty interfaceProperty disables
		/// auto-config, so the overloads that take only a name still scan but write nothing.
		/// maxTime 0 means no timeout. scanDetectedDelay is left as it is.
		/// </summary>
		public static bool startInputScan(string interfaceName, string interfaceProperty, float maxTime)
		{
			scanAutoConfigInterfaceName = interfaceName;
			scanAutoConfigInterfaceProperty = interfaceProperty;
			scanTimeout = maxTime;
			scanResult = string.Empty;
			scanResultInverted = false;
			scanInitialDelay = scanInitialDelayDefault;
			scanEnabled = true;
			return true;
		}
		public static bool startInputScan(string interfaceName, float maxTime)
		{
			return GInputManager.startInputScan(interfaceName, null, maxTime);
		}
		public static bool startInputScan(string interfaceName, string interfaceProperty)
		{
			return GInputManager.startInputScan(interfaceName, interfaceProperty, 0f);
		}
		public static bool startInputScan(string interfaceName)
		{
			return GInputManager.startInputScan(interfaceName, null, 0f);
		}
		public static bool startInputScan(float maxTime)
		{
			return GInputManager.startInputScan(null, null, maxTime);
		}
		public static bool startInputScan()
		{
			return GInputManager.startInputScan(null, null, 0f);
		}
		/// <summary>
		/// Returns the first entry whose reading passes the threshold, with its source prefix, and
		/// also stores it in scanResult and scanResultInverted. Returns null when nothing passes.
		/// For example, "unity:Mouse X" at -0.3 with threshold 0.05 matches with inverted set to
		/// true.
		/// </summary>
		public static string scanElements(string list, string defaulttype, bool useaxis)
		{
			string[] tmplist = GInputHelper.configGetPairs(list);
			int defaulttypeint = GInputHelper.sourceTypeFromString(defaulttype);
			int tmpsourcetype;
			for (int i = 0; i < tmplist.Length; i++)
			{
				// Strips any prefix and reports the source type. Entries without a prefix take
				// defaulttype.
				tmplist[i] = GInputHelper.sourceWithoutSourceTypeAndSourceType(tmplist[i], defaulttypeint, out tmpsourcetype);
				
				float tmpval = 0f;
				// Empty entries keep tmpval at 0, so they can never match.
				if (tmplist[i].Length > 0)
				{
					// Type 1 reads Unity Input axes or buttons, and type 2 reads raw keys. Type 0
					// and any other type go through GInput. Buttons and keys give 1 or 0, while
					// axes give a signed value.
					switch(tmpsourcetype)
					{default:
							tmpval = ((useaxis) ? (GInput.GetAxis(tmplist[i])) : ((GInput.GetButton(tmplist[i])) ? (1f) : (0f)));
							break;
						case 0:
							tmpval = ((useaxis) ? (GInput.GetAxis(tmplist[i])) : ((GInput.GetButton(tmplist[i])) ? (1f) : (0f)));
							break;
						case 1:
							tmpval = ((useaxis) ? (Input.GetAxis(tmplist[i])) : ((Input.GetButton(tmplist[i])) ? (1f) : (0f)));
							break;
						case 2:
							// Keys always read as 0 or 1, so they can never produce an inverted
							// result, even when useaxis is true.
							tmpval = ((Input.GetKey(tmplist[i])) ? (1f) : (0f));
							break;
					}
				}
				
				// Rebuilds the prefix so the stored result keeps its source type even when that
				// type came from defaulttype.
				string tmpprefix = GInputHelper.sourceTypeToStringPrefix(tmpsourcetype, 0);
				
				if (tmpval > scanThreshold)
				{
					scanResult = tmpprefix + tmplist[i];
					scanResultInverted = false;
					return scanResult;
				}
				if (tmpval < -scanThreshold)
				{
					scanResult = tmpprefix + tmplist[i];
					scanResultInverted = true;
					return scanResult;
				}
			}
			return null;
		}
		
		/// <summary>
		/// Returns true only when a scan ends through abort or through a completed detection. It
		/// returns false while delaying, holding, still searching or on timeout. An abort returns
		/// true with an empty scanResult, so callers tell the two apart by the result.
		/// </summary>
		public static bool scanUpdate(float deltaTime)
		{
			// The initial delay stops input that is already held when the scan starts from being
			// picked up at once.
			if (scanInitialDelay > 0f)
			{
				scanInitialDelay -= deltaTime;
				if (scanInitialDelay < 0f)
					scanInitialDelay = 0f;
				return false;
			}
			string tmppressed;
			// Detection is judged against the previous call, so the hold countdown only starts on
			// the frame after the first match.
			bool hadInput = scanUpdateDetectedInput;
			scanUpdateDetectedInput = false;
			
			// Only the first list that matches is used on each frame, so a higher-priority entry
			// shadows the others, and the abort list is checked ahead of the normal axes.
			if ((tmppressed = scanElements(scanHigherPriorityList, "ginput", true)) != null)
			{
				scanResult = tmppressed;
				scanUpdateDetectedInput = true;
			}
			else if ((tmppressed = scanElements(scanAbortList, "ginput", false)) != null)
			{
				// An abort ends the scan without auto-config and restores the initial delay for
				// the next scan.
				scanResult = string.Empty;
				scanEnabled = false;
				scanInitialDelay = scanInitialDelayDefault;
				scanUpdateDetectedInput = true;
				return true;
			}
			else if ((tmppressed = scanElements(scanAxesList, "ginput", true)) != null)
			{
				scanResult = tmppressed;
				scanUpdateDetectedInput = true;
			}
			else if ((tmppressed = scanElements(scanButtonsList, "ginput", false)) != null)
			{
				scanResult = tmppressed;
				scanUpdateDetectedInput = true;
			}
			else if ((tmppressed = scanElements(scanKeysList, "key", false)) != null)
			{
				scanResult = tmppressed;
				scanUpdateDetectedInput = true;
			}
			else if ((tmppressed = scanElements(scanLowerPriorityList, "ginput", true)) != null)
			{
				scanResult = tmppressed;
				scanUpdateDetectedInput = true;
			}
			else if (scanTimeout > 0f)
			{
				// Reaching zero ends the scan with an empty result and returns false, which
				// callers cannot tell apart from a scan still running.
				scanTimeout -= deltaTime;
				if (scanTimeout <= 0f)
				{
					scanResult = string.Empty;
					scanEnabled = false;
					scanInitialDelay = scanInitialDelayDefault;
					return false;
				}
			}
			
			// Any frame that follows a frame with no match restarts the hold countdown. Trace with
			// a 0.05 delay and 0.02-second frames, matching from frame 1: frame 2 leaves 0.03,
			// frame 3 leaves 0.01, frame 4 clamps to 0, and frame 5 ends the scan.
			if (!hadInput)
			{
				scanDetectedDelay = scanDetectedDelayDefault;
			}
			else
			{
				if (scanDetectedDelay > 0f)
				{
					scanDetectedDelay -= deltaTime;
					if (scanDetectedDelay < 0f)
						scanDetectedDelay = 0f;
					return false;
				}
				// All three scan timers return to their defaults, so the next startInputScan
				// begins from a known state.
				scanEnabled = false;
				scanInitialDelay = scanInitialDelayDefault;
				scanDetectedDelay = scanDetectedDelayDefault;
				
				if (scanAutoConfigInterfaceName != null && scanAutoConfigInterfaceName.Length > 0 && scanAutoConfigInterfaceProperty != null && scanAutoConfigInterfaceProperty.Length > 0)
				{
					int tmpsourcetype;
					// Separates scanResult into its type and bare name again so a sign can be
					// placed between the prefix and the name.
					string tmptrimmed = GInputHelper.sourceWithoutSourceTypeAndSourceType(scanResult, 0, out tmpsourcetype);
					string tmptrimmedpref =	GInputHelper.sourceTypeToStringPrefix(tmpsourcetype, 0);
					string tmpnewsource;
					// Builds "property=prefix+name", or with "-" after the prefix when the reading
					// was negative.
					if (!scanResultInverted)
						tmpnewsource = scanAutoConfigInterfaceProperty + "=" + tmptrimmedpref + tmptrimmed;
					else
						tmpnewsource = scanAutoConfigInterfaceProperty + "=" + tmptrimmedpref + "-" + tmptrimmed;
					
					// Reads the interface's current config, merges the new pair into it and writes
					// the result back, so the other properties are kept.
					GInputManager.configInterface(scanAutoConfigInterfaceName, GInputHelper.configMerge(tmpnewsource, GInputManager.configInterface(scanAutoConfigInterfaceName)));
				}
				return true;
			}
			return false;
		}
		/// <summary>
		/// Splits an optional "assembly:" part at the last colon, expands the built-in short names
		/// to full class names and creates the class by reflection. When assembly is null,
		/// Activator searches the executing assembly. Logs an error and returns null if the type
		/// cannot be created or does not implement GInputInterface.
		/// </summary>
		public static GInputInterface createInterfaceFromType(string type)
		{
			string assembly = null;
			int assemblyId;
			if ((assemblyId = type.LastIndexOf(":")) >= 0)
			{
				assembly = type.Substring(0, assemblyId);
				type = type.Substring(assemblyId+1);
			}
			if (type != null)
				if (type.Equals("button"))
					type = "com.cytanor.InputManager.GInputInterfaceButton";
				else if (type.Equals("axis"))
					type = "com.cytanor.InputManager.GInputInterfaceAxis";
				else if (type.Equals("pointerx"))
					type = "com.cytanor.InputManager.GInputInterfacePointerX";
				else if (type.Equals("pointery"))
					type = "com.cytanor.InputManager.GInputInterfacePointerY";
				else if (type.Equals("multitouchx"))
					type = "com.cytanor.InputManager.GInputInterfaceMultiTouchX";
				else if (type.Equals("multitouchy"))
					type = "com.cytanor.InputManager.GInputInterfaceMultiTouchY";
				else if (type.Equals("accelx"))
					type = "com.cytanor.InputManager.GInputInterfaceAccelerationX";
				else if (type.Equals("accely"))
					type = "com.cytanor.InputManager.GInputInterfaceAccelerationY";
				else if (type.Equals("gesture"))
					type = "com.cytanor.InputManager.GInputInterfaceGesture";
				else if (type.Equals("gestures"))
					type = "com.cytanor.InputManager.GInputInterfaceGesture";
			
			ObjectHandle objhandle;
			try
			{
				// Creation failure covers a type or assembly that is not found, and any error from
				// its constructor.
				objhandle = Activator.CreateInstance(assembly, type);
			}
			catch
			{
				Debug.LogError("GInputManager: " + ((assembly != null) ? (assembly+"/") : (string.Empty)) + type + " cannot be loaded.");
				return null;
			}
			try
			{
				// Unwrap yields the object, and a cast failure means the class does not implement
				// GInputInterface.
				return (GInputInterface)objhandle.Unwrap();
			}
			catch
			{
				Debug.LogError("GInputManager: " + ((assembly != null) ? (assembly+"/") : (string.Empty)) + type + " does not implement GInputInterface.");
				return null;
			}
		}
		public static bool registerInterface(string interfaceName, GInputInterface interfaceInstance, string newConfigString)
		{
			return GInput.registerInterface(interfaceName, interfaceInstance, newConfigString);
		}
		public static bool registerInterface(string interfaceName, GInputInterface interfaceInstance)
		{
			return GInput.registerInterface(interfaceName, interfaceInstance, null);
		}
		/// <summary>
		/// Returns false without touching the registry when the type string cannot be turned into
		/// an instance.
		/// </summary>
		public static bool registerInterface(string interfaceName, string interfaceType, string newConfigString)
		{
			GInputInterface interfaceInstance = GInputManager.createInterfaceFromType(interfaceType);
			if (interfaceInstance == null)
				return false;
			return GInput.registerInterface(interfaceName, interfaceInstance, newConfigString);
		}
		public static bool registerInterface(string interfaceName, string interfaceType)
		{
			GInputInterface interfaceInstance = GInputManager.createInterfaceFromType(interfaceType);
			if (interfaceInstance == null)
				return false;
			return GInput.registerInterface(interfaceName, interfaceInstance, null);
		}
		public static bool unregisterInterface(string interfaceName)
		{
			return GInput.unregisterInterface(interfaceName);
		}
		/// <summary>
		/// Called with null to read the current config, as scanUpdate and ReadInterfaces do.
		/// </summary>
		public static string configInterface(string interfaceName, string newConfigString)
		{
			return GInput.configInterface(interfaceName, newConfigString);
		}
		public static string configInterface(string interfaceName)
		{
			return GInput.configInterface(interfaceName, null);
		}
		public static GInputInterface getInterface(string interfaceName)
		{
			return GInput.getInterface(interfaceName);
		}
		/// <summary>
		/// Looks up the "flags" value in the interface's config and checks whether flagName is one
		/// of its comma-separated items.
		/// </summary>
		public static bool hasFlag(string interfaceName, string flagName)
		{
			return (GInputHelper.configHasSubValue(GInputHelper.configGetValueString(GInputManager.configInterface(interfaceName), "flags", null), flagName, ','));
		}
		public static bool hasInterface(string interfaceName)
		{
			return GInput.hasInterface(interfaceName);
		}
		/// <summary>
		/// GInput keeps the iteration position. Call firstInterfaceName to restart before walking
		/// the list with nextInterfaceName, as ReadInterfaces does.
		/// </summary>
		public static string firstInterfaceName(string requireConfigProperties)
		{
			return GInput.firstInterfaceName(requireConfigProperties);
		}
		public static string firstInterfaceName()
		{
			return GInput.firstInterfaceName(null);
		}
		public static string nextInterfaceName(string requireConfigProperties)
		{
			return GInput.nextInterfaceName(requireConfigProperties);
		}
		public static string nextInterfaceName()
		{
			return GInput.nextInterfaceName(null);
		}
		public static GInputInterface getInterfaceInstance(string interfaceName)
		{
			return GInput.getInterfaceInstance(interfaceName);
		}
		
		/// <summary>
		/// Probes the instance class by class: each probe casts and calls implementsInputConfig,
		/// and any exception moves on to the next probe. The first probe that succeeds wins, so
		/// this order decides the result for an instance that passes several. Returns none for null
		/// and custom when nothing matches.
		/// </summary>
		private GInputManagerTypeOfArrayElement ReadInterfaceType(GInputInterface instance)
		{
			if (instance == null)
				return GInputManagerTypeOfArrayElement.none;
			try{GInputInterfaceUser15 test = (GInputInterfaceUser15)instance;test.implementsInputConfig(string.Empty);return GInputManagerTypeOfArrayElement.user15;}catch{}
			try{GInputInterfaceUser14 test = (GInputInterfaceUser14)instance;test.implementsInputConfig(string.Empty);return GInputManagerTypeOfArrayElement.user14;}catch{}
			try{GInputInterfaceUser13 test = (GInputInterfaceUser13)instance;test.implementsInputConfig(string.Empty);return GInputManagerTypeOfArrayElement.user13;}catch{}
			try{GInputInterfaceUser12 test = (GInputInterfaceUser12)instance;test.implementsInputConfig(string.Empty);return GInputManagerTypeOfArrayElement.user12;}catch{}
			try{GInputInterfaceUser11 test = (GInputInterfaceUser11)instance;test.implementsInputConfig(string.Empty);return GInputManagerTypeOfArrayElement.user11;}catch{}
			try{GInputInterfaceUser10 test = (GInputInterfaceUser10)instance;test.implementsInputConfig(string.Empty);return GInputManagerTypeOfArrayElement.user10;}catch{}
			try{GInputInterfaceUser9 test = (GInputInterfaceUser9)instance;test.implementsInputConfig(string.Empty);return GInputManagerTypeOfArrayElement.user9;}catch{}
			try{GInputInterfaceUser8 test = (GInputInterfaceUser8)instance;test.implementsInputConfig(string.Empty);return GInputManagerTypeOfArrayElement.user8;}catch{}
			try{GInputInterfaceUser7 test = (GInputInterfaceUser7)instance;test.implementsInputConfig(string.Empty);return GInputManagerTypeOfArrayElement.user7;}catch{}
			try{GInputInterfaceUser6 test = (GInputInterfaceUser6)instance;test.implementsInputConfig(string.Empty);return GInputManagerTypeOfArrayElement.user6;}catch{}
			try{GInputInterfaceUser5 test = (GInputInterfaceUser5)instance;test.implementsInputConfig(string.Empty);return GInputManagerTypeOfArrayElement.user5;}catch{}
			try{GInputInterfaceUser4 test = (GInputInterfaceUser4)instance;test.implementsInputConfig(string.Empty);return GInputManagerTypeOfArrayElement.user4;}catch{}
			try{GInputInterfaceUser3 test = (GInputInterfaceUser3)instance;test.implementsInputConfig(string.Empty);return GInputManagerTypeOfArrayElement.user3;}catch{}
			try{GInputInterfaceUser2 test = (GInputInterfaceUser2)instance;test.implementsInputConfig(string.Empty);return GInputManagerTypeOfArrayElement.user2;}catch{}
			try{GInputInterfaceUser1 test = (GInputInterfaceUser1)instance;test.implementsInputConfig(string.Empty);return GInputManagerTypeOfArrayElement.user1;}catch{}
			try{GInputInterfaceUser0 test = (GInputInterfaceUser0)instance;test.implementsInputConfig(string.Empty);return GInputManagerTypeOfArrayElement.user0;}catch{}
			try{GInputInterfaceAccelerationY test = (GInputInterfaceAccelerationY)instance;test.implementsInputConfig(string.Empty);return GInputManagerTypeOfArrayElement.accely;}catch{}
			try{GInputInterfaceAccelerationX test = (GInputInterfaceAccelerationX)instance;test.implementsInputConfig(string.Empty);return GInputManagerTypeOfArrayElement.accelx;}catch{}
			try{GInputInterfaceMultiTouchY test = (GInputInterfaceMultiTouchY)instance;test.implementsInputConfig(string.Empty);return GInputManagerTypeOfArrayElement.multitouchy;}catch{}
			try{GInputInterfaceMultiTouchX test = (GInputInterfaceMultiTouchX)instance;test.implementsInputConfig(string.Empty);return GInputManagerTypeOfArrayElement.multitouchx;}catch{}
			try{GInputInterfaceGesture test = (GInputInterfaceGesture)instance;test.implementsInputConfig(string.Empty);return GInputManagerTypeOfArrayElement.gesture;}catch{}
			try{GInputInterfacePointerY test = (GInputInterfacePointerY)instance;test.implementsInputConfig(string.Empty);return GInputManagerTypeOfArrayElement.pointery;}catch{}
			try{GInputInterfacePointerX test = (GInputInterfacePointerX)instance;test.implementsInputConfig(string.Empty);return GInputManagerTypeOfArrayElement.pointerx;}catch{}
			try{GInputInterfaceButton test = (GInputInterfaceButton)instance;test.implementsInputConfig(string.Empty);return GInputManagerTypeOfArrayElement.button;}catch{}
			try{GInputInterfaceAxis test = (GInputInterfaceAxis)instance;test.implementsInputConfig(string.Empty);return GInputManagerTypeOfArrayElement.axis;}catch{}
			return GInputManagerTypeOfArrayElement.custom;
		}
		/// <summary>
		/// For custom, a non-empty "type" key in the config picks the class through
		/// createInterfaceFromType. Otherwise custom and the reserved values fall to
		/// GInputInterfaceBase. none yields null.
		/// </summary>
		private GInputInterface WriteInterfacesNewInstanceOfType(GInputManagerTypeOfArrayElement instanceType, string newConfigString)
		{
			string configType;
			if (instanceType == GInputManagerTypeOfArrayElement.custom)
			{
				configType = GInputHelper.configGetValueString(newConfigString, "type", string.Empty);
				if (configType != null && configType.Length > 0)
				{
					return GInputManager.createInterfaceFromType(configType);
				}
			}
			switch (instanceType)
			{default:
					return new GInputInterfaceBase();
				case GInputManagerTypeOfArrayElement.none:
					return null;
				case GInputManagerTypeOfArrayElement.button:
					return new GInputInterfaceButton();
				case GInputManagerTypeOfArrayElement.axis:
					return new GInputInterfaceAxis();
				case GInputManagerTypeOfArrayElement.pointerx:
					return new GInputInterfacePointerX();
				case GInputManagerTypeOfArrayElement.pointery:
					return new GInputInterfacePointerY();
				case GInputManagerTypeOfArrayElement.multitouchx:
					return new GInputInterfaceMultiTouchX();
				case GInputManagerTypeOfArrayElement.multitouchy:
					return new GInputInterfaceMultiTouchY();
				case GInputManagerTypeOfArrayElement.gesture:
					return new GInputInterfaceGesture();
				case GInputManagerTypeOfArrayElement.accelx:
					return new GInputInterfaceAccelerationX();
				case GInputManagerTypeOfArrayElement.accely:
					return new GInputInterfaceAccelerationY();
				case GInputManagerTypeOfArrayElement.user0:
					return new GInputInterfaceUser0();
				case GInputManagerTypeOfArrayElement.user1:
					return new GInputInterfaceUser1();
				case GInputManagerTypeOfArrayElement.user2:
					return new GInputInterfaceUser2();
				case GInputManagerTypeOfArrayElement.user3:
					return new GInputInterfaceUser3();
				case GInputManagerTypeOfArrayElement.user4:
					return new GInputInterfaceUser4();
				case GInputManagerTypeOfArrayElement.user5:
					return new GInputInterfaceUser5();
				case GInputManagerTypeOfArrayElement.user6:
					return new GInputInterfaceUser6();
				case GInputManagerTypeOfArrayElement.user7:
					return new GInputInterfaceUser7();
				case GInputManagerTypeOfArrayElement.user8:
					return new GInputInterfaceUser8();
				case GInputManagerTypeOfArrayElement.user9:
					return new GInputInterfaceUser9();
				case GInputManagerTypeOfArrayElement.user10:
					return new GInputInterfaceUser10();
				case GInputManagerTypeOfArrayElement.user11:
					return new GInputInterfaceUser11();
				case GInputManagerTypeOfArrayElement.user12:
					return new GInputInterfaceUser12();
				case GInputManagerTypeOfArrayElement.user13:
					return new GInputInterfaceUser13();
				case GInputManagerTypeOfArrayElement.user14:
					return new GInputInterfaceUser14();
				case GInputManagerTypeOfArrayElement.user15:
					return new GInputInterfaceUser15();
			}
		}
		/// <summary>
		/// Pushes each array row into the registry. A row whose name is not registered gets its own
		/// instance, or a new one, followed by its config. A registered row whose type differs from
		/// that of the live instance is re-created. A changed config string is pushed and recorded
		/// in the hidden copy.
		/// </summary>
		private bool WriteInterfaces()
		{
			GInputInterface tmpinstance;
			for (int i = 0; i < registeredInterfaces.Length; i++)
			{
				
				if (!GInputManager.hasInterface(registeredInterfaces[i].interfaceName))
				{
					if (registeredInterfaces[i].interfaceInstance != null)
					{
						GInputManager.registerInterface(registeredInterfaces[i].interfaceName, registeredInterfaces[i].interfaceInstance);
					}
					else
					{
						registeredInterfaces[i].interfaceInstance = tmpinstance = WriteInterfacesNewInstanceOfType(registeredInterfaces[i].interfaceType, registeredInterfaces[i].interfaceConfigString);
						if (tmpinstance != null)
							GInputManager.registerInterface(registeredInterfaces[i].interfaceName, tmpinstance);
					}
					GInputManager.configInterface(registeredInterfaces[i].interfaceName, registeredInterfaces[i].interfaceConfigString);
				}
				else
				{
					// Comparing against the live instance lets a type change in the inspector take
					// effect on the next refresh.
					if (registeredInterfaces[i].interfaceType != ReadInterfaceType(GInputManager.getInterfaceInstance(registeredInterfaces[i].interfaceName)))
					{
						GInputManager.unregisterInterface(registeredInterfaces[i].interfaceName);
						registeredInterfaces[i].interfaceInstance = tmpinstance = WriteInterfacesNewInstanceOfType(registeredInterfaces[i].interfaceType, registeredInterfaces[i].interfaceConfigString);
						if (tmpinstance != null)
							GInputManager.registerInterface(registeredInterfaces[i].interfaceName, tmpinstance);
					}
					// Equal strings mean nothing changed since the last sync, so the interface is
					// not reconfigured on every pass.
					if (registeredInterfaces[i].interfaceConfigString != null && !registeredInterfaces[i].interfaceConfigString.Equals(registeredInterfaces[i].interfaceConfigStringHidden))
						GInputManager.configInterface(registeredInterfaces[i].interfaceName, registeredInterfaces[i].interfaceConfigStringHidden = registeredInterfaces[i].interfaceConfigString);
				}
			}
			return true;
		}
		/// <summary>
		/// Walks the registry twice, first to count and then to fill a new array, so interfaces
		/// registered from code also appear in the inspector.
		/// </summary>
		private bool ReadInterfaces()
		{
			string interfacename = GInputManager.firstInterfaceName();
			int tmpj = 0;
			while (interfacename != null)
			{
				tmpj++;
				interfacename = GInputManager.nextInterfaceName();
			}
			registeredInterfaces = new GInputManagerArrayElement[tmpj];
			interfacename = GInputManager.firstInterfaceName();
			tmpj = 0;
			while (interfacename != null)
			{
				registeredInterfaces[tmpj] = new GInputManagerArrayElement();
				registeredInterfaces[tmpj].interfaceName = interfacename;
				GInputInterface instance = GInputManager.getInterfaceInstance(interfacename);
				// The visible and hidden config strings start equal, so the next WriteInterfaces
				// does not push them back.
				registeredInterfaces[tmpj].interfaceConfigStringHidden = GInputManager.configInterface(interfacename);
				registeredInterfaces[tmpj].interfaceConfigString = registeredInterfaces[tmpj].interfaceConfigStringHidden;
				registeredInterfaces[tmpj].interfaceType = ReadInterfaceType(instance);
				registeredInterfaces[tmpj].interfaceInstance = instance;
				tmpj++;
				interfacename = GInputManager.nextInterfaceName();
			}
			return true;
		}
		/// <summary>
		/// Defaults are recorded here, before any scan can change the live delay values.
		/// </summary>
		private void Start()
		{
			scanInitialDelayDefault = scanInitialDelay;
			scanDetectedDelayDefault = scanDetectedDelay;
			GInput.debug = debug;
			WriteInterfaces();
		}
		/// <summary>
		/// Starts at zero, so the first Update also performs a sync pass.
		/// </summary>
		private float registeredInterfacesRefreshRate_ReadInterfaces;
		private void Update()
		{
			registeredInterfacesRefreshRate_ReadInterfaces -= Time.deltaTime;
			if (registeredInterfacesRefreshRate_ReadInterfaces <= 0f)
			{
				registeredInterfacesRefreshRate_ReadInterfaces = registeredInterfacesRefreshRate;
				// Writing first pushes inspector edits into the registry before ReadInterfaces
				// overwrites the array with registry data.
				WriteInterfaces();
				ReadInterfaces();
			}
			if (scanEnabled)
				GInputManager.scanUpdate(Time.deltaTime);
		}
		
		/// <summary>
		/// The lock state this class last set, compared before changing Screen.lockCursor again.
		/// </summary>
		private static bool cursorLocked = false;
		/// <summary>
		/// Meant to be called repeatedly. It releases the cursor while the GInput menu is open and
		/// locks it when the menu is closed and locking is allowed. After a menu is closed by key,
		/// a press on mouse button 0, 1 or 2 clears that flag and locks the cursor again. Returns
		/// the resulting lock state.
		/// </summary>
		public static bool lockCursorManager(bool lockCursor)
		{
			if (GInputMenu.menuOpened)
			{
				if (cursorLocked)
				{
					Debug.Log("lockCursorManager: menu visible, releasing cursor...");
					Screen.lockCursor = cursorLocked = false;
				}
			}
			else
			{
				if (GInputMenu.allowLockMouse && !cursorLocked)
				{
					Debug.Log("lockCursorManager: menu not visible and lock available, locking cursor...");
					Screen.lockCursor = cursorLocked = true;
				}
			}
			if (GInputMenu.menuClosedByKey)
			{
				if (!GInputMenu.menuOpened)
				{
					if (GInputMenu.allowLockMouse)
					{
						if (Input.GetKey("mouse 0") || Input.GetKey("mouse 1") || Input.GetKey("mouse 2"))
						{
							Debug.Log("lockCursorManager: relocking cursor...");
							GInputMenu.menuClosedByKey = false;
							Screen.lockCursor = cursorLocked = true;
						}
					}
				}
			}
			
			return cursorLocked;
		}
	}
}
