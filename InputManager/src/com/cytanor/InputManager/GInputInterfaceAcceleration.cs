using UnityEngine;
using System;

namespace com.cytanor.InputManager
{
	/// <summary>
	/// This static input interface reads accelerometer related axis: accelx, accely and accelz.
	/// </summary>
	public class GInputInterfaceAcceleration : GInputInterfaceBase, GInputInterface
	{
		protected int mode;		//0 adaptive band; 1 filter; 2 fixed band
		protected float center = 0.0f;
		protected string configString = String.Empty;
		protected float span = 0.25f;
		protected float threshold = 0.1f;
		protected float filter = 0.0025f;
		protected float deadzone = 0.01f;

		/// <summary>
		/// The sample and its timer are static, so the X, Y and Z instances share one reading per
		/// lapse. center, span and the other settings are per instance, so each axis tracks its own
		/// center.
		/// </summary>
		protected static Vector3 acceleration = Vector3.zero;
		protected static float readSensorsLapse = 1.0f/60.0f;
		protected static float readSensorsLastTime = 0.0f;
		
		protected void InputConfig_Acceleration_Shared(string inputName, string newConfigString)
		{
			if(newConfigString != null) {
				configString = newConfigString;
				mode = GInputHelper.configGetValueInt(newConfigString, "mode", mode);
				center = GInputHelper.configGetValueFloat(newConfigString, "center", center);
				span = GInputHelper.configGetValueFloat(newConfigString, "span", span);
				threshold = GInputHelper.configGetValueFloat(newConfigString, "threshold", threshold);
				filter = GInputHelper.configGetValueFloat(newConfigString, "filter", filter);
				deadzone = GInputHelper.configGetValueFloat(newConfigString, "deadzone", deadzone);
				// "dead" is read after "deadzone", so when both keys are given "dead" wins.
				deadzone = GInputHelper.configGetValueFloat(newConfigString, "dead", deadzone);
			}
		}
		protected void InputConfig_AccelerationX_Shared(string inputName, string newConfigString)
		{
			if(newConfigString != null) {
			}
		}
		protected void InputConfig_AccelerationY_Shared(string inputName, string newConfigString)
		{
			if(newConfigString != null) {
			}
		}

		protected void InputConfig_AccelerationZ_Shared(string inputName, string newConfigString)
		{
			if(newConfigString != null) {
			}
		}

		/// <summary>
		/// Converts a raw accelerometer reading to an axis value in [-1;1] according to the mode,
		/// setting to zero the values inside the dead zone.
		/// </summary>
		/// <returns>The axis value.</returns>
		/// <param name="value">Raw reading.</param>
		protected float GetAxis_Clamp_Shared(float value)
		{
			switch(mode) {
			case 1:	//filter: the center slowly follows the readings
				// The center moves a fraction filter toward the reading on every call, so calling
				// GetAxis more often per frame moves it faster. Example: center 0, reading 0.5
				// gives center 0.00125 and output 1.995, clamped to 1.
				center = center * (1.0f- filter) + value * filter;
				value = ((value - center) / (span));
				if(value > 1.0f) {	//feedback step high
					return 1.0f;
				}
				if(value < -1.0f){	//feedback step low
					return -1.0f;
				}
				break;
				
			case 2:	//fixed band around the center
				value = ((value - center) / (span));
				if(value > 1.0f) {	//feedback step high
					return 1.0f;
				}
				if(value < -1.0f){	//feedback step low
					return -1.0f;
				}
				break;

			case 0:
			default:	//adaptive band: the center moves when the reading leaves the band
				// Example with center 0, span 0.25, threshold 0.1: a reading of 0.5 passes 0.35,
				// so center becomes 0.25 and the output is (0.5 - 0.25) / 0.25 = 1. A reading of
				// 0.3 leaves center alone and gives 1.2, which is clamped to 1.
				if(value > center + span + threshold) {	//step high
					center = value - (span);
				}
				if(value < center - span - threshold) {	//step low
					center = value + (span);
				}
				value = ((value - center) / (span));
				if(value > 1.0f) {	//feedback step high
					return 1.0f;
				}
				if(value < -1.0f){	//feedback step low
					return -1.0f;
				}
				break;
			}
			// The dead zone applies to the normalized value, not the raw reading, and never to a
			// clamped result.
			if(value < deadzone && value > -deadzone) {
				value = 0.0f;
			}
			return value;
		}

		protected void readSensors()
		{
			// Time.time is scaled, so with timeScale at 0 the sample stops updating.
			if(Time.time - readSensorsLastTime > readSensorsLapse) {
				readSensorsLastTime = Time.time;
				acceleration = Input.acceleration;
			}
		}
	}
	/// <summary>
	/// This static input interface reads accelerometer X axis.
	/// </summary>
	public class GInputInterfaceAccelerationX : GInputInterfaceAcceleration, GInputInterface
	{
		public bool implementsInputConfig(string inputName)
		{
			return true;
		}

		public string InputConfig(string inputName, string newConfigString)
		{
			if(newConfigString != null) {
				InputConfig_Acceleration_Shared(inputName, newConfigString);
				InputConfig_AccelerationX_Shared(inputName, newConfigString);
			}
			configString = GInputHelper.configExtract(configString, "type;mode");
			// The type names the axis and the mode is the one in effect after any update.
			string defaultString = "type=accelx;mode=" + mode;
			return GInputHelper.configMerge(defaultString, configString);
		}
		
		public bool implementsGetAxis(string inputName)
		{
			return true;
		}
		
		public float GetAxis(string inputName)
		{
			this.readSensors();
			return GetAxis_Clamp_Shared(GInputInterfaceAcceleration.acceleration.x);
		}
	}
	/// <summary>
	/// This static input interface reads accelerometer Y axis.
	/// </summary>
	public class GInputInterfaceAccelerationY : GInputInterfaceAcceleration, GInputInterface
	{
		public bool implementsInputConfig(string inputName)
		{
			return true;
		}
		
		public string InputConfig(string inputName, string newConfigString)
		{
			if(newConfigString != null) {
				InputConfig_Acceleration_Shared(inputName, newConfigString);
				InputConfig_AccelerationY_Shared(inputName, newConfigString);
			}
			configString = GInputHelper.configExtract(configString, "type;mode");
			string defaultString = "type=accely;mode=" + mode;
			return GInputHelper.configMerge(defaultString, configString);
		}
		
		public bool implementsGetAxis(string inputName)
		{
			return true;
		}
		
		public float GetAxis(string inputName)
		{
			this.readSensors();
			return GetAxis_Clamp_Shared(GInputInterfaceAcceleration.acceleration.y);
		}
	}
	/// <summary>
	/// This static input interface reads accelerometer Z axis.
	/// </summary>
	public class GInputInterfaceAccelerationZ : GInputInterfaceAcceleration, GInputInterface
	{
		public bool implementsInputConfig(string inputName)
		{
			return true;
		}
		
		public string InputConfig(string inputName, string newConfigString)
		{
			if(newConfigString != null) {
				InputConfig_Acceleration_Shared(inputName, newConfigString);
				InputConfig_AccelerationZ_Shared(inputName, newConfigString);
			}
			configString = GInputHelper.configExtract(configString, "type;mode");
			string defaultString = "type=accelz;mode=" + mode;
			return GInputHelper.configMerge(defaultString, configString);
		}
		
		public bool implementsGetAxis(string inputName)
		{
			return true;
		}
		
		public float GetAxis(string inputName)
		{
			this.readSensors();
			return GetAxis_Clamp_Shared(GInputInterfaceAcceleration.acceleration.z);
		}
	}
}
