/*
 * Static helpers for reading and editing input configuration strings, plus the text and axis
 * conversions those settings need. A config string is a ';'-separated list of pairs, each either a
 * bare "key" or "key=value". The getters split it, take the first matching key and convert its
 * value, falling back to a caller default. Setters, merge and extract rebuild the string. Source
 * strings may start with "ginput:", "unity:" or "key:", which map to source types 0, 1 and 2, and
 * may carry a sensitivity part that other helpers strip. The word lookup tables are static and
 * built on first use.
 */
using UnityEngine;
using System.Collections.Generic;

namespace com.cytanor.InputManager
{
	public class GInputHelper 
	{
		// lookup tables (lazily built)
		private static Dictionary<string, int> booleanValues;
		/// <summary>
		/// Maps sign words to codes (0 neutral, 1 positive, 2 negative); ToSign builds it on its
		/// first call and turns the codes into 0, 1 or -1.
		/// </summary>
		private static Dictionary<string, int> signValues;
		/// <summary>
		/// Maps "ginput", "unity" and "key" to 0, 1 and 2. sourceTypeFromString builds it and
		/// matches case-sensitively, so "Unity" is not found.
		/// </summary>
		private static Dictionary<string, int> sourceTypeValues;

		public static float parseFloat (string inputText, float defaultValue) {
			//suppress InvalidFormatException; a dot decimal reads the same in every locale
			float value;
			// If the invariant parse fails, the current-culture parse still accepts local forms
			// such as "1,5" on a comma-decimal machine. Null or "abc" fails both and returns
			// defaultValue.
			if (float.TryParse (inputText, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value) || float.TryParse (inputText, out value)) {
				return (value);
			} else {
				return(defaultValue);
			}
		}

		public static int parseInt (string inputText, int defaultValue) {
			//suppress InvalidFormatException
			int value;
			// Uses the current culture. Null, empty, non-numeric or out-of-range text such as
			// "3000000000" returns defaultValue.
			if (int.TryParse (inputText, out value)) {
				return (value);
			} else {
				return(defaultValue);
			}
		}

		//convert string to boolean
		public static bool ToBool(string value, bool defaultValue) {
			if (value == null) { return(defaultValue); }
			// Lowercasing makes the match case-insensitive, so "ON" and "True" are recognised.
			// Words not in the table, such as "yes", fall through to defaultValue.
			string valueLower = value.ToLower ();
			if (valueLower != null) {
				Dictionary<string, int> d;
				if (booleanValues == null)
				{
					d = new Dictionary<string, int>(7);
					d.Add("true", 0);
					d.Add("on", 0);
					d.Add("1", 0);
					// An empty string counts as true. configGetValueBool gets string.Empty for a
					// bare key such as "invert", so that key reads as true.
					d.Add(string.Empty, 0);
					d.Add("false", 1);
					d.Add("off", 1);
					d.Add("0", 1);
					booleanValues = d;
				}

				int num;
				if (booleanValues.TryGetValue(valueLower, out num))
				{
					switch (num)
					{
						case 0: 
						{
							return(true);
						}
						case 1: 
						{
							return(false);
						}
					}
				}
			}
			// default
			return(defaultValue);
		}

		//convert string to boolean (with default as false)
		public static bool ToBool(string value) {
			return(ToBool(value, false));
		}

		
		/// <summary>
		/// Converts the sign to integer. sign -> int
		/// </summary>
		public static int ToSign(string value, int defaultSign) {
			if (value == null) { return(defaultSign); }
			// Example: "Positive" becomes "positive", code 1, result 1. "-1" gives code 2 and
			// result -1. "" gives 0. "2" is not in the table and returns defaultSign.
			string valueLower = value.ToLower ();
			if (valueLower != null) {
				Dictionary<string, int> d;
				if (signValues == null)
				{
					d = new Dictionary<string, int>(12);
					d.Add(string.Empty, 0);
					d.Add("neutral", 0);
					d.Add("disabled", 0);
					d.Add("none", 0);
					d.Add("0", 0);
					d.Add("+", 1);
					d.Add("positive", 1);
					d.Add("+1", 1);
					d.Add("1", 1);
					d.Add("-", 2);
					d.Add("negative", 2);
					d.Add("-1", 2);
					signValues = d;
				}

				int num;
				if (signValues.TryGetValue(valueLower, out num))
				{
					switch (num)
					{
						case 0: 
						{
							return(0);
						}
						case 1: 
						{
							return(1);
						}
						case 2: 
						{
							return(-1);
						}
					}
				}
			}
			// default
			return(defaultSign);
		}
		
		//convert string to sign (with default as neutral)
		public static int ToSign(string value) {
			return(ToSign(value, 0));
		}

		/// <summary>
		/// Converts the integer to a sign. int -> sign
		/// </summary>
		public static string signToString(int value) {
			// Only the sign is kept, so 5 gives "+". Zero gives the empty string, which ToSign
			// reads back as 0.
			if (value > 0) { return("+"); }
			else if (value < 0) { return("-"); }
			else { return(string.Empty); }
		}
		
		// splitter for configuration string (values)
		private static char[] configSplitPairs = new char[1] { ';' };
		// splitter between keys and values
		private static char[] configSplitKeyValue = new char[1] { '=' };

		/// <summary>
		/// Config getter for values.
		/// </summary>
		public static string[] configGetPairs(string configString) {
			if (configString == null) { return(null); }
			// Empty entries are kept: "a;;b" gives ["a", "", "b"], and "" gives [""].
			return(configString.Split(configSplitPairs));
		}

		public static string[] configGetKeyValue(string configPair) {
			if (configPair == null) { return(null); }
			// Splits on every '=', so "a=b=c" gives three parts. Callers use only the first two,
			// so "c" is lost.
			return(configPair.Split(configSplitKeyValue));
		}

		/// <summary>
		/// Two passes over the same pairs: the first sizes the array, the second fills it. Both
		/// must apply the same filter, or the fill overruns or leaves nulls. With checkValues, keys
		/// whose value ToBool reads as false ("off", "0", "false") are dropped. Bare keys and
		/// unrecognised values such as "2" are kept because the default is true. Example:
		/// "a;b=off;c=2" gives ["a", "c"] with the check and ["a", "b", "c"] without it.
		/// </summary>
		public static string[] configGetKeys(string configString, bool checkValues) {
			if (configString == null) { return(new string[0]); }
			string[] pairs = configGetPairs(configString);
			string[] keyValue;
			int count = pairs.Length;
			
			if (checkValues) {
				count = 0;
				for (int i = 0; i < pairs.Length; i++) {
					keyValue = configGetKeyValue(pairs[i]);
					if (keyValue.Length > 1) {
						// test the value
						if (GInputHelper.ToBool(keyValue[1], true)) {
							count++;
						}
					} else {
						count++;
					}
				}
			}
			
			string[] result = new string[count];
			count = 0;
			for (int i = 0; i < pairs.Length; i++) {
				keyValue = configGetKeyValue(pairs[i]);
				if (checkValues) {
					if (keyValue.Length > 1) {
						if (GInputHelper.ToBool(keyValue[1], true)) {
							// add the value !
							result[count] = keyValue[0];
							count++;
						}
					} else {
						// add the value !
						result[count] = keyValue[0];
						count++;
					}
				} else {
					// add the value !
					result[count] = keyValue[0];
					count++;
				}
			}
			
			return(result);
		}

		public static bool configHasValue(string configString, string valueName) {
			if (configString == null) { return(false); }
			// The match on the key part is exact and case-sensitive. The value is ignored, so
			// "b=off" still counts as present.
			foreach (string item in configGetPairs(configString)) {
				var keyValue = configGetKeyValue(item);
				if (keyValue.Length >= 1 && keyValue[0].Equals(valueName)) {
					// item found !
					return(true);
				}
			}
			return(false);
		}

		public static bool configHasSubValue(string valueString, string subValueName, char separator) {
			if (valueString == null) { return(false); }
			char[] separator_ = new char[1] { separator };
			// Each piece is trimmed before comparing, so "x, y" split on ',' finds "y".
			// subValueName itself is not trimmed.
			foreach (string item in valueString.Split(separator_)) {
				if (item.Trim().Equals(subValueName)) {
					// item found !
					return(true);
				}
			}
			return(false);
		}
		
		public static string configGetValueString(string configString, string valueName, string defaultValue) {
			if (configString == null) { return(defaultValue); }
			foreach (string item in configGetPairs(configString)) {
				var keyValue = configGetKeyValue(item);
				// The first matching key wins. A bare key returns string.Empty while an absent key
				// returns defaultValue, so passing null as the default lets callers tell the two
				// apart.
				if (keyValue.Length >= 1 && keyValue[0].Equals(valueName)) {
					// item found !
					if (keyValue.Length > 1 ) {
						// has value
						return(keyValue[1]);
					} else {
						// value not specified
						return(string.Empty);
					}
				}
			}
			return(defaultValue);
		}
		
		public static string configGetValueString(string configString, string valueName) {
			return(configGetValueString(configString, valueName, null));
		}
		
		public static float configGetValueFloat(string configString, string valueName, float defaultValue) {
			// basic tests
			if (configString == null) { return(defaultValue); }
			// deep tests
			string s = configGetValueString(configString, valueName, null);
			// Null here means the key is absent. A bare key gives "", which parseFloat rejects, so
			// it also returns the default. Example: "speed=2.5" gives 2.5f.
			if (s == null) { return(defaultValue); }
			// convert
			return(parseFloat(s, defaultValue));
		}
		
		public static float configGetValueFloat(string configString, string valueName) {
			return(configGetValueFloat(configString, valueName, 0f));
		}

		public static int configGetValueInt(string configString, string valueName, int defaultValue) {
			if (configString == null) { return(defaultValue); }
			// Same as the float getter: an absent key or a bare key both end in defaultValue
			// through the null check or parseInt.
			string s = configGetValueString(configString, valueName, null);
			if (s == null) { return(defaultValue); }
			return(parseInt(s, defaultValue));
		}
		
		public static int configGetValueInt(string configString, string valueName) {
			return(configGetValueInt(configString, valueName, 0));
		}

		public static bool configGetValueBool(string configString, string valueName, bool defaultValue) {
			if (configString == null) { return(defaultValue); }
			string s = configGetValueString(configString, valueName, null);
			// No null check is needed because ToBool returns defaultValue for null. An absent key
			// therefore gives the default, and a bare key gives true.
			return(ToBool(s, defaultValue));
		}
		
		public static bool configGetValueBool(string configString, string valueName) {
			return(configGetValueBool(configString, valueName, false));
		}

		public static string configSetValueString(string configString, string valueName, string valueValue) {
			string[] pairs = configGetPairs(configString);
			string[] keyValue;
			bool match = false;
			// Every pair with the key is rewritten, not only the first, and the order is kept. An
			// empty valueValue writes a bare key. Example: setting "b" to "2" in "a;b=1" gives
			// "a;b=2".
			for (int i = 0; i < pairs.Length; i++) {
				keyValue = configGetKeyValue(pairs[i]);
				if (keyValue.Length >= 1 && keyValue[0].Equals(valueName)) {
					match = true;
					if (valueValue.Length > 0) {
						pairs[i] = valueName + GInputHelper.configSplitKeyValue[0] + valueValue;
					} else {
						pairs[i] = valueName;
					}
				}
			}
			if (match) {
				// join
				string result = string.Empty;
				// The separator goes only between elements, so the rebuilt string has the same
				// number of pairs as before.
				for (int i = 0; i < pairs.Length; i++) {
					if (i > 0) {
						result = result + GInputHelper.configSplitPairs[0] + pairs[i];
					} else {
						result = result + pairs[i];
					}
				}
				return(result);
			} else {
				// concat
				if (valueValue.Length > 0) {
					// If no key matched, the pair is appended after a ';'. Example: setting "b" to
					// "2" in "a" gives "a;b=2".
					return(configString + GInputHelper.configSplitPairs[0] + valueName + GInputHelper.configSplitKeyValue[0] + valueValue);
				} else {
					return(configString + GInputHelper.configSplitPairs[0] + valueName);
				}
			}
		}

		/// <summary>
		/// Keys in prioritary win. Pairs from secondary whose key is missing from prioritary are
		/// appended in their order, and pairs with an empty key are skipped. Example: merging
		/// "a=1;b=2" with "b=5;c=3" gives "a=1;b=2;c=3". Secondary is only checked against
		/// prioritary, so "c=1;c=2" there appends both.
		/// </summary>
		public static string configMerge(string prioritary, string secondary) {
			if (prioritary == null && secondary == null) { return(null); }
			if (prioritary == null) { return(secondary); }
			if (secondary == null) { return(prioritary); }
			
			string[] source1 = prioritary.Split(GInputHelper.configSplitPairs);
			string[] keyValue1;
			string[] source2 = secondary.Split(GInputHelper.configSplitPairs);
			string[] keyValue2;
			string val = string.Empty;
			
			for (int i = 0; i < source2.Length; i++) {
				keyValue2 = configGetKeyValue(source2[i]);
				if (keyValue2.Length >= 1 && keyValue2[0].Length > 0) {
					bool insert = true; // put it at end
					for (int s1 = 0; s1 < source1.Length; s1++) {
						keyValue1 = configGetKeyValue(source1[s1]);
						if (keyValue2.Length >= 1 && keyValue2[0].Equals(keyValue1[0])) {
							insert = false;
						}
					}
					if (insert) {
						val = val + GInputHelper.configSplitPairs[0] + source2[i];
					}
				}
			}
			
			return(prioritary + val);
		}
		
		/// <summary>
		/// Returns the pairs of from whose key does not appear in what; values in what are ignored.
		/// Example: from "a=1;b=2;c=3" and what "b=x" gives "a=1;c=3". If every key is removed, the
		/// result is "".
		/// </summary>
		public static string configExtract(string from, string what) {
			string[] source1 = from.Split(GInputHelper.configSplitPairs);
			string[] keyValue1;
			string[] source2 = what.Split(GInputHelper.configSplitPairs);
			string[] keyValue2;
			string val = string.Empty;
			
			for (int i = 0; i < source1.Length; i++) {
				keyValue1 = configGetKeyValue(source1[i]);
				if (keyValue1.Length >= 1) {
					bool insert = true; // put it at end
					for (int s2 = 0; s2 < source2.Length; s2++) {
						keyValue2 = configGetKeyValue(source2[s2]);
						if (keyValue2.Length >= 1 && keyValue1[0].Equals(keyValue2[0])) {
							insert = false;
							break;
						}
					}
					if (insert) {
						if (val.Length > 0) {
							val = val + GInputHelper.configSplitPairs[0] + source1[i];
						} else {
							val = source1[i];
						}
					}
				}
			}
			
			return(val);
		}

		//constants for source type conversions
		public static string sourceTypeToString(int sourceType) {
			switch (sourceType) {
			case 0: return("ginput");
			case 1: return("unity");
			case 2: return("key");
			}
			// Any code other than 0, 1 or 2 is named "ginput".
			return("ginput"); // default
		}
		
		public static string sourceTypeToStringPrefix(int sourceType, int defaultWithoutPrefix) {
			switch (sourceType) {
			// A type equal to defaultWithoutPrefix gets no prefix, so sources of the default type
			// are written bare. Example: (1, 0) gives "unity:" and (1, 1) gives "".
			case 0: return(defaultWithoutPrefix == 0 ? string.Empty : "ginput:");
			case 1: return(defaultWithoutPrefix == 1 ? string.Empty : "unity:");
			case 2: return(defaultWithoutPrefix == 2 ? string.Empty : "key:");
			}
			// An unknown type still gets no prefix when it equals the default. Example: (7, 7)
			// gives "", while (7, 0) gives "ginput:".
			if (sourceType == defaultWithoutPrefix) {
				return(string.Empty);
			}
			return("ginput:"); // default
		}

		public static int sourceTypeFromString(string sourceTypeString, int defaultSourceType) {
			// Unlike ToBool and ToSign, this lookup does not lowercase its input.
			string valueLower = sourceTypeString;
			if (valueLower != null) {
				Dictionary<string, int> d;
				if (sourceTypeValues == null)
				{
					d = new Dictionary<string, int>(3);
					d.Add("ginput", 0);
					d.Add("unity", 1);
					d.Add("key", 2);
					sourceTypeValues = d;
				}
				
				int num;
				if (sourceTypeValues.TryGetValue(valueLower, out num))
				{
					switch (num)
					{
					case 0: 
					{
						return(0);
					}
					case 1: 
					{
						return(1);
					}
					case 2: 
					{
						return(2);
					}
					}
				}
			}
			// default
			return(defaultSourceType);
		}
		
		public static int sourceTypeFromString(string sourceTypeString) {
			return(sourceTypeFromString(sourceTypeString, 0));
		}
		
		public static int sourceTypeFromSource(string sourceString, int defaultSourceType) {
			// check if source type is already defined
			switch (defaultSourceType) {
			case 0:
				// nothing to do (it's already a ginput -> value)
				defaultSourceType = 0;
				break;
			case 1:
				// nothing to do (it's already a unity -> value)
				defaultSourceType = 1;
				break;
			case 2:
				// nothing to do (it's already a key -> value)
				defaultSourceType = 2;
				break;
			default: 
				defaultSourceType = 0;
				break;
			}

			// test for do not evaluate method
			if (sourceString == null) { return(defaultSourceType); }

			// test source type
			if (sourceString.IndexOf("ginput:") == 0) {
				return(0);
			} else if (sourceString.IndexOf("unity:") == 0) {
				return(1);
			} else if (sourceString.IndexOf("key:") == 0) {
				return(2);
			}
			// default
			return(defaultSourceType);
		}
		
		public static string sourceWithoutSourceType(string sourceString) {
			// test for do not evaluate method
			if (sourceString == null) { return(null); }
			// test source type
			if (sourceString.IndexOf("ginput:") == 0) {
				return(sourceString.Substring("ginput:".Length));
			} else if (sourceString.IndexOf("unity:") == 0) {
				return(sourceString.Substring("unity:".Length));
			} else if (sourceString.IndexOf("key:") == 0) {
				return(sourceString.Substring("key:".Length));
			} else {
				// else keep it unchanged
				return(sourceString);
			}
		}
		
		/// <summary>
		/// Extracts the source from a string that can have a source type prefix.
		/// </summary>
		public static string sourceWithoutSourceTypeAndSourceType(string sourceString, int defaultSourceType, out int sourceType) {
			// test for do not evaluate method
			if (sourceString == null) {
				// On this path and the unprefixed one, defaultSourceType is passed through as
				// given, without the 0..2 limit that sourceTypeFromSource applies.
				sourceType = defaultSourceType;
				return(null);
			}
			// test source type
			if (sourceString.IndexOf("ginput:") == 0) {
				sourceType = 0;
				return(sourceString.Substring("ginput:".Length));
			} else if (sourceString.IndexOf("unity:") == 0) {
				sourceType = 1;
				return(sourceString.Substring("unity:".Length));
			} else if (sourceString.IndexOf("key:") == 0) {
				sourceType = 2;
				return(sourceString.Substring("key:".Length));
			} else {
				// else keep it unchanged (default source type)
				sourceType = defaultSourceType;
				return(sourceString);
			}
		}
		
		/// <summary>
		/// Removes the sensivity part of the source string.
		/// </summary>
		public static string sourceWithoutSensivity(string sourceString) {
			// test for do not evaluate method
			if (sourceString == null) { return(null); }
			// find the sensitivity string
			if (sourceString.IndexOf("*") >= 0) {
				return(sourceString.Substring(sourceString.IndexOf("*") + "*".Length));
			} else if (sourceString.IndexOf("-") == 0) {
				return(sourceString.Substring("-".Length));
			} else {
				// else keep it unchanged
				return(sourceString);
			}
		}
		
		/// <summary>
		/// Sources with dead zone.
		/// </summary>
		public static float sourceWithDeadZone(float value, float min, float max, float deadzone) {
			// A zero deadzone or an empty range returns value unchanged. The deadzone is halved to
			// a fraction of each half-range; values inside it snap to the middle. Values outside
			// are stretched linearly so that the zone edge maps to the middle and min and max stay
			// put. Example: min -1, max 1, deadzone 0.2 gives 0.1 per side. Then 0.55 becomes
			// (0.55-0.1)/0.9 = 0.5 and stays 0.5. The result is not clamped, so 1.9 becomes 2.
			if (deadzone != 0f && max - min > 0) {
				deadzone = Mathf.Abs(deadzone / 2f);
				float middle = (min + max) * 0.5f;
				if (value < middle - (middle - min) * deadzone) {
					middle = middle - (middle - min) * deadzone;
					value = (value - min) / (middle - min);
					value = value * (max - min) * .5f + min;
				} else if (value > middle + (max - middle) * deadzone) {
					middle = middle + (max - middle) * deadzone;
					value = (value - middle) / (max - middle);
					value = value * (max - min) * .5f + (min + max) * .5f;
				} else {
					value = middle;
				}
			}
			return(value);
		}
		
		public static Vector2 source2fWithDeadZone(Vector2 value, float max, float deadzone) {
			// The same idea applied radially. Magnitudes below half the deadzone give zero, and
			// magnitudes between that and max are rescaled along the original direction. Example:
			// max 1, deadzone 0.2, length 0.55 gives a vector of length 0.5. Above max, the unit
			// direction with magnitude 1 is returned.
			float length = value.magnitude;
			value = value.normalized;
			deadzone = Mathf.Abs(deadzone / 2f);
			if (length < deadzone) { return(Vector2.zero); } // inside dead zone
			if (length > max) { return(value); } // maximum
			return(((length - deadzone) / (max - deadzone)) * value);
		}
	}
}
