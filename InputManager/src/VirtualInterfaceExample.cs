using UnityEngine;
using com.cytanor.InputManager;

/**
 * This is a virtual device for testing purposes. Its values can be watched with
 * an instance of VirtualInterfaceExampleLogger.
 */

public class VirtualInterfaceExample : GInputInterfaceBase, GInputInterface {
	private string configString = "user1=value1;user2=2";
	private string uservariable1 = "value1";
	private int uservariable2 = 2;

	public bool implementsInputConfig(string inputName) {
		return true; // implements virtual device configuration using method InputConfig 
	}
	public string InputConfig(string inputName,string newConfigString) {
		// A null config only reads back the current string. Keys missing from a new string keep
		// their previous values.
		if (newConfigString!=null) {
			// Dummy method is used to implement device configuration. We use GInputHelper to break
			// the input parameters into its different parts using a format <parameter_name>=<value>
			// parameters are separated by ';' semicolon character.
			uservariable1 = GInputHelper.configGetValueString(newConfigString, "user1", uservariable1);
			uservariable2 = GInputHelper.configGetValueInt(newConfigString, "user2", uservariable2);
			configString = newConfigString; // we return this configString
		}
		return configString;
	}
	public bool implementsGetAxis(string inputName) {
		return true;
	}
	public float GetAxis(string inputName) {
		// just a function that returns 1.0 or 0.0 as GetAxis value. Every 2.5 secs changes.
		float axisValue;
		// The cycle lasts 5 s: the output is 1 for the first half and 0 after. Example: Time.time
		// 7 gives t 1.4 and fraction 0.4, so the result is 1. A fraction of exactly 0.5 still
		// gives 1.
		float t=Time.time/5;
		if (t-Mathf.Floor(t)>0.5f) {
			axisValue = 0f; 
		} else {
			axisValue = 1.0f;
		}
		return axisValue;
	}
}
