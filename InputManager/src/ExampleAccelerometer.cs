/*
 * Each frame, shows the x and y values of three accelerometer axis pairs read through GInput,
 * rounded to two decimals, in the GUIText on the same object along with explanatory text. It quits
 * the application when escape is pressed.
 */
using UnityEngine;
using com.cytanor.InputManager;

public class ExampleAccelerometer : MonoBehaviour {
	protected string TwoDecimals(float val) { // used to show two-decimals with small texts
		// Rounds to the nearest hundredth: 0.4567 becomes 45.67, then 46, then 0.46. ToString
		// drops trailing zeros, so 0.5 prints as "0.5".
		return (Mathf.Round(val*100f)/100f).ToString();
	}
	void Update () {
		// Without a GUIText the display is skipped, but the escape check below still runs.
		if (gameObject.GetComponent<GUIText>() != null) {
			gameObject.GetComponent<GUIText>().text = "ACCELEROMETER INPUT TEST\n\n" +
													  "Accelerometer interface 1, with mode = 0,\n" +
													  "when axis exits from clamp, clamp follows:\n" +
													  "("+TwoDecimals(GInput.GetAxis("AccelX1"))+", "+
														  TwoDecimals(GInput.GetAxis("AccelY1"))+")\n\n" +
													  "Accelerometer interface 2, with mode = 1,\n" +
													  "center follows clamp with lowpass filter:\n"+
													  "("+TwoDecimals(GInput.GetAxis("AccelX2"))+", "+
														  TwoDecimals(GInput.GetAxis("AccelY2"))+")\n\n" +
													  "Accelerometer interface 3, with mode = 2,\n" +
													  "center is fixed and does not follow clamp:\n"+
													  "("+TwoDecimals(GInput.GetAxis("AccelX3"))+", "+
														  TwoDecimals(GInput.GetAxis("AccelY3"))+")\n\n" +
													  "This test shows 3 different types of\n"+
													      "accelerometer handling. You MUST run\n" +
														  "THIS EXAMPLE on a device WITH\n" +
														  "ACCELEROMETER support. Each\n" +
														  "one of the axes is linked to a interface\n" +
														  "\n" +
														  "Interface 1 is the first diagram,\n" +
														  "on the left, interface 2 is the 2nd,\n" +
														  "and interface 3 is the one on the right.\n"+
														  "Each one with a different kind of filter."+
														  "\n" +
														  "Watch each one separately to check\n" +
														  "what kind of filtering suits to more to you!";
		}
		// Application.Quit has no effect when running inside the editor.
		if ((GInput.GetKeyDown("escape"))) Application.Quit();
	}
}
