/*
 * Combines up to three input sources into one button state. InputConfig parses a config string
 * into a primary source and optional source2 and source3. Each source has a type: 0 for a GInput
 * name, 1 for a Unity button, 2 for a Unity key and 3 for a pointer or touch interface.
 * InputConfig also collects flags from referenced GInput interfaces and returns a rebuilt config
 * string. GetButton then ORs the sources using the stored names and types, and an optional
 * ifpointer/iftouch interface can force the result to false while it reports inactive. Until
 * InputConfig receives a non-null string, GetButton reads the GInput button Fire1.
 */
using System;

namespace com.cytanor.InputManager
{

    public class GInputInterfaceButton : GInputInterfaceBase, GInputInterface
    {

		/// <summary>
		/// Source kind used by GetButton: 1 Unity button, 2 Unity key, 3 interface checked by
		/// isTouchActive; 0 and any other value fall to the GInput case.
		/// </summary>
		private int sourceType = 0;

		/// <summary>
		/// Optional second source; null means GetButton skips it and the rebuilt config leaves it
		/// out.
		/// </summary>
		private string source2 = null;
		private int source2Type = 0;

		private string source3 = null;
		private int source3Type = 0;

		/// <summary>
		/// Name of an interface that gates the output: when set and reported inactive, GetButton
		/// returns false.
		/// </summary>
		private string ifTouch = null;

        /// <summary>
        /// Last non-null config string, kept so a call with a null config can still return the full
        /// config.
        /// </summary>
        private string configString = string.Empty;

        private string source = "Fire1";
		/// <summary>
		/// When false, every GetButton call starts from false; when true, a pressed result stays
		/// latched in lastButtonValue across calls.
		/// </summary>
		private bool outputHold = false;
		bool lastButtonValue = false;

        /// <summary>
        /// Comma-joined flags gathered from the configs of type-0 sources, cleared and rebuilt on
        /// each non-null config.
        /// </summary>
        string flags = string.Empty;

        public GInputInterfaceButton()
            : base()
        {
        }

        public bool implementsInputConfig(string inputName)
        {
            return true;
        }

        public string InputConfig(string inputName, string newConfigString)
        {
			string sourceDataPrefix = "source";
			// canUseUnityKey chooses how types are written back: as unity:, key: or touch: name
			// prefixes when true, or as separate useunity/usekey options when false.
			bool canUseUnityKey = true;
			bool canUsePointerTouch = true;

            if (newConfigString != null)
            {
				flags = string.Empty;

				// source is read first and source1 second, so source1 wins when both are given.
				source = GInputHelper.configGetValueString(newConfigString, "source", source);
				// Each read passes the current type as its default. usekey is applied after
				// useunity and wins if both are true. Example: a type 3 left from an earlier
				// config reads both options as false and becomes 0, so only a touch: or pointer:
				// prefix sets 3 again.
				if (GInputHelper.configGetValueBool(newConfigString, sourceDataPrefix+"useunity", sourceType == 1))
					sourceType = 1;
				else
					sourceType = (sourceType == 2 ? sourceType : 0);
				if (GInputHelper.configGetValueBool(newConfigString, sourceDataPrefix+"usekey", sourceType == 2))
					sourceType = 2;
				else
					sourceType = (sourceType == 1 ? sourceType : 0);

				source = GInputHelper.configGetValueString(newConfigString, "source1", source);
				if (GInputHelper.configGetValueBool(newConfigString, sourceDataPrefix+"1useunity", sourceType == 1))
					sourceType = 1;
				else
					sourceType = (sourceType == 2 ? sourceType : 0);
				if (GInputHelper.configGetValueBool(newConfigString, sourceDataPrefix+"1usekey", sourceType == 2))
					sourceType = 2;
				else
					sourceType = (sourceType == 1 ? sourceType : 0);

				// Read with a null default, so a config without source2 drops an earlier second
				// source, while source2Type still carries over as the default of its options.
				source2 = GInputHelper.configGetValueString(newConfigString, "source2", null);
				if (GInputHelper.configGetValueBool(newConfigString, sourceDataPrefix+"2useunity", source2Type == 1))
					source2Type = 1;
				else
					source2Type = (source2Type == 2 ? source2Type : 0);
				if (GInputHelper.configGetValueBool(newConfigString, sourceDataPrefix+"2usekey", source2Type == 2))
					source2Type = 2;
				else
					source2Type = (source2Type == 1 ? source2Type : 0);

				source3 = GInputHelper.configGetValueString(newConfigString, "source3", null);
				if (GInputHelper.configGetValueBool(newConfigString, sourceDataPrefix+"3useunity", source3Type == 1))
					source3Type = 1;
				else
					source3Type = (source3Type == 2 ? source3Type : 0);
				if (GInputHelper.configGetValueBool(newConfigString, sourceDataPrefix+"3usekey", source3Type == 2))
					source3Type = 2;
				else
					source3Type = (source3Type == 1 ? source3Type : 0);

				ifTouch = GInputHelper.configGetValueString(newConfigString, "ifpointer", null);
				// iftouch is read with the ifpointer value as default, so iftouch wins when both
				// are set.
				ifTouch = GInputHelper.configGetValueString(newConfigString, "iftouch", ifTouch);

				// The prefix decides the type and is stripped from the name. A name with no known
				// prefix keeps the type of the useunity and usekey options (type 0, a GInput name,
				// without them).
				if (source.IndexOf("ginput:") == 0)
				{
					source = source.Substring("ginput:".Length);
					sourceType = 0;
				}
				else
				if (source.IndexOf("pointer:") == 0)
				{
					source = source.Substring("pointer:".Length);
					sourceType = 3;
				}
				else
				if (source.IndexOf("touch:") == 0)
				{
					source = source.Substring("touch:".Length);
					sourceType = 3;
				}
				else
				if (source.IndexOf("unity:") == 0)
				{
					source = source.Substring("unity:".Length);
					sourceType = 1;
				}
				else
				if (source.IndexOf("key:") == 0)
				{
					source = source.Substring("key:".Length);
					sourceType = 2;
				}
				// Type-0 names refer to other GInput interfaces, whose own flags option is
				// appended here. Example: flags "a" on source and "b" on source2 give "a,b". The
				// lookup uses the name before sourceWithoutSensivity runs below.
				if (sourceType == 0)
				{
					string sourceConfig = GInputManager.configInterface(source);
					if (sourceConfig != null)
					{
						string sourceFlags = GInputHelper.configGetValueString(sourceConfig, "flags", string.Empty);
						if (sourceFlags != null && sourceFlags.Length > 0)
						{
							if (flags.Length > 0)
								flags = flags+","+sourceFlags;
							else
								flags = flags+sourceFlags;
						}
					}
				}

				// source2 and source3 go through the same prefix and flag steps as the primary
				// source, each keeping its own type.
				if (source2 != null)
				{
					if (source2.IndexOf("ginput:") == 0)
					{
						source2 = source2.Substring("ginput:".Length);
						source2Type = 0;
					}
					else
					if (source2.IndexOf("pointer:") == 0)
					{
						source2 = source2.Substring("pointer:".Length);
						source2Type = 3;
					}
					else
					if (source2.IndexOf("touch:") == 0)
					{
						source2 = source2.Substring("touch:".Length);
						source2Type = 3;
					}
					else
					if (source2.IndexOf("unity:") == 0)
					{
						source2 = source2.Substring("unity:".Length);
						source2Type = 1;
					}
					else
					if (source2.IndexOf("key:") == 0)
					{
						source2 = source2.Substring("key:".Length);
						source2Type = 2;
					}
					if (source2Type == 0)
					{
						string source2Config = GInputManager.configInterface(source2);
						if (source2Config != null)
						{
							string source2Flags = GInputHelper.configGetValueString(source2Config, "flags", string.Empty);
							if (source2Flags != null && source2Flags.Length > 0)
							{
								if (flags.Length > 0)
									flags = flags+","+source2Flags;
								else
									flags = flags+source2Flags;
							}
						}
					}
				}

				if (source3 != null)
				{
					if (source3.IndexOf("ginput:") == 0)
					{
						source3 = source3.Substring("ginput:".Length);
						source3Type = 0;
					}
					else
					if (source3.IndexOf("pointer:") == 0)
					{
						source3 = source3.Substring("pointer:".Length);
						source3Type = 3;
					}
					else
					if (source3.IndexOf("touch:") == 0)
					{
						source3 = source3.Substring("touch:".Length);
						source3Type = 3;
					}
					else
					if (source3.IndexOf("unity:") == 0)
					{
						source3 = source3.Substring("unity:".Length);
						source3Type = 1;
					}
					else
					if (source3.IndexOf("key:") == 0)
					{
						source3 = source3.Substring("key:".Length);
						source3Type = 2;
					}
					if (source3Type == 0)
					{
						string source3Config = GInputManager.configInterface(source3);
						if (source3Config != null)
						{
							string source3Flags = GInputHelper.configGetValueString(source3Config, "flags", string.Empty);
							if (source3Flags != null && source3Flags.Length > 0)
							{
								if (flags.Length > 0)
									flags = flags+","+source3Flags;
								else
									flags = flags+source3Flags;
							}
						}
					}
				}

				configString = newConfigString;

				source = GInputHelper.sourceWithoutSensivity(source);
				source2 = GInputHelper.sourceWithoutSensivity(source2);
				source3 = GInputHelper.sourceWithoutSensivity(source3);
            }

            // Runs on every call, also with a null config: the stored config and the list of flags
            // and source option names go to configExtract, and its result is merged with the
            // rebuilt string at the end.
            configString = GInputHelper.configExtract(configString, "flags;" + 
            													sourceDataPrefix + ";" + 
            													sourceDataPrefix + "useunity;" + 
            													sourceDataPrefix + "usekey;" + 
            													sourceDataPrefix + "1;" + 
																sourceDataPrefix + "1useunity;" + 
																sourceDataPrefix + "1usekey;" + 
																sourceDataPrefix + "2;" + 
																sourceDataPrefix + "2useunity;" + 
																sourceDataPrefix + "2usekey;" + 
																sourceDataPrefix + "3;" + 
																sourceDataPrefix + "3useunity;" + 
																sourceDataPrefix + "3usekey"
			);

            string out_configString;
			if (canUsePointerTouch == false && source2 == null && source3 == null)
            {
				if (canUseUnityKey)
					out_configString = "type=" + "button" + ";" + 
													sourceDataPrefix + "=" + (sourceType == 0 ? "" : (sourceType == 1 ? ";" + sourceDataPrefix + "unity:" : (sourceType == 2 ? ";" + sourceDataPrefix + "key:" : (sourceType == 3 ? ";" + sourceDataPrefix + "touch:" : "")))) + source + "";
				else
					out_configString = "type=" + "button" + ";" + 
													sourceDataPrefix + "=" + source + (sourceType == 0 ? "" : (sourceType == 1 ? ";" + sourceDataPrefix + "useunity=true" : (sourceType == 2 ? ";" + sourceDataPrefix + "usekey=true" : ""))) + "";
			}
            else
			{
				if (canUseUnityKey)
				{
					// Example: sourceType 2 and source "space" give
					// "type=button;source1=key:space"; type 0 writes the bare name.
					out_configString = "type=" + "button" + ";" + 
													sourceDataPrefix + "1=" + (sourceType == 0 ? "" : (sourceType == 1 ? "unity:" : (sourceType == 2 ? "key:" : (sourceType == 3 ? "touch:" : "")))) + source + "";
					if (source2 != null)
						out_configString = out_configString + ";" + 
													sourceDataPrefix + "2=" + (source2Type == 0 ? "" : (source2Type == 1 ? "unity:" : (source2Type == 2 ? "key:" : (source2Type == 3 ? "touch:" : "")))) + source2;
					if (source3 != null)
						out_configString = out_configString + ";" + 
													sourceDataPrefix + "3=" + (source3Type == 0 ? "" : (source3Type == 1 ? "unity:" : (source3Type == 2 ? "key:" : (source3Type == 3 ? "touch:" : "")))) + source3;
				}
				else
				{
					// Types 1 and 2 become source1useunity=true or source1usekey=true; type 3 gets
					// no marker in this form.
					out_configString = "type=" + "button" + ";" + 
													sourceDataPrefix + "1=" + source + (sourceType == 0 ? "" : (sourceType == 1 ? ";" + sourceDataPrefix + "1useunity=true" : (sourceType == 2 ? ";" + sourceDataPrefix + "1usekey=true" : ""))) + "";
					if (source2 != null)
						out_configString = out_configString + ";" + 
													sourceDataPrefix + "2=" + source2 + (source2Type == 0 ? "" : (source2Type == 1 ? ";" + sourceDataPrefix + "2useunity=true" : (source2Type == 2 ? ";" + sourceDataPrefix + "2usekey=true" : "")));
					if (source3 != null)
						out_configString = out_configString + ";" + 
													sourceDataPrefix + "3=" + source3 + (source3Type == 0 ? "" : (source3Type == 1 ? ";" + sourceDataPrefix + "3useunity=true" : (source3Type == 2 ? ";" + sourceDataPrefix + "3usekey=true" : "")));
				}
			}
			// Flags collected above are written back, so they survive into the merged result.
			if (flags.Length > 0)
				out_configString = out_configString + ";flags=" + flags;

            return GInputHelper.configMerge(out_configString, configString);
        }

        public bool implementsGetButton(string inputName)
        {
            return true;
        }

		/// <summary>
		/// Asks the named interface whether it is active, trying the multi-touch X, multi-touch Y,
		/// pointer X and pointer Y types in that order. A cast to a non-matching type throws and is
		/// caught, so that type is skipped, and a throwing getIsActive also leaves the value as it
		/// was. When more than one type matches, the last one to answer wins. Returns defaultValue
		/// when no interface has that name or no cast succeeds.
		/// </summary>
		protected bool isTouchActive(string touchName, bool defaultValue)
		{
			bool touchValue = defaultValue;

			GInputInterface touchInterface = GInputManager.getInterface(touchName);
			if (touchInterface != null)
			{
				try
				{
					GInputInterfaceMultiTouchX touchInterfaceMultiXAxis = (GInputInterfaceMultiTouchX)touchInterface;
					if (touchInterfaceMultiXAxis != null)
						touchValue = touchInterfaceMultiXAxis.getIsActive(touchName);
				}
				catch
				{
				}
				try
				{
					GInputInterfaceMultiTouchY touchInterfaceMultiYAxis = (GInputInterfaceMultiTouchY)touchInterface;
					if (touchInterfaceMultiYAxis != null)
						touchValue = touchInterfaceMultiYAxis.getIsActive(touchName);
				}
				catch
				{
				}
				try
				{
					GInputInterfacePointerX touchInterfaceXAxis = (GInputInterfacePointerX)touchInterface;
					if (touchInterfaceXAxis != null)
						touchValue = touchInterfaceXAxis.getIsActive(touchName);
				}
				catch
				{
				}
				try
				{
					GInputInterfacePointerY touchInterfaceYAxis = (GInputInterfacePointerY)touchInterface;
					if (touchInterfaceYAxis != null)
						touchValue = touchInterfaceYAxis.getIsActive(touchName);
				}
				catch
				{
				}
			}

			return touchValue;
		}
		
		public bool GetButton(string inputName)
		{
            try
            {
				if (!outputHold)
					lastButtonValue = false;

				// Sources are ORed in; because || short-circuits, once the value is true the later
				// sources are not queried on that call.
				switch (sourceType)
				{
				case 1:
		            lastButtonValue = lastButtonValue || UnityEngine.Input.GetButton(source);
					break;
				case 2:
		            lastButtonValue = lastButtonValue || UnityEngine.Input.GetKey(source);
					break;
				case 3:
					lastButtonValue = lastButtonValue || isTouchActive(source, false);
					break;
				default:
		            lastButtonValue = lastButtonValue || GInput.GetButton(source);
					break;
				}

				if (source2 != null)
				{
					switch (source2Type)
					{
					case 1:
			            lastButtonValue = lastButtonValue || UnityEngine.Input.GetButton(source2);
						break;
					case 2:
			            lastButtonValue = lastButtonValue || UnityEngine.Input.GetKey(source2);
						break;
					case 3:
						lastButtonValue = lastButtonValue || isTouchActive(source2, false);
						break;
					default:
			            lastButtonValue = lastButtonValue || GInput.GetButton(source2);
						break;
					}
				}

				if (source3 != null)
				{
					switch (source3Type)
					{
					case 1:
			            lastButtonValue = lastButtonValue || UnityEngine.Input.GetButton(source3);
						break;
					case 2:
			            lastButtonValue = lastButtonValue || UnityEngine.Input.GetKey(source3);
						break;
					case 3:
						lastButtonValue = lastButtonValue || isTouchActive(source3, false);
						break;
					default:
			            lastButtonValue = lastButtonValue || GInput.GetButton(source3);
						break;
					}
				}

				// The gate is read with a default of true, so a gate name that matches no
				// interface or no known type does not block the button.
				if (ifTouch != null)
				{
					if(isTouchActive(ifTouch, true) == false)
						lastButtonValue = false;
				}

				return lastButtonValue;
            }
            catch
            {
                // Any exception, such as Unity rejecting a button or key name it does not know,
                // makes this call return false.
                return false;
            }
		}

        /// <summary>
        /// Returns 0, and InputUpdate does nothing; the sources are read on demand in GetButton.
        /// </summary>
        public float implementsInputUpdate(string inputName)
        {
            return 0;
        }

        public void InputUpdate(string inputName)
        {
        }

    }

}
