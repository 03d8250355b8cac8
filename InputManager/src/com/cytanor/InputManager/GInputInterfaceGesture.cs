/*
 * Turns two tracked points from a source interface into gesture deltas. The deltas are midpoint
 * movement in y (pitch, axis 0) and x (yaw, axis 1), rotation in degrees of the line between the
 * points (roll, axis 2) and change of their distance (scale, axis 3). InputConfig stores mode,
 * axis and source and resolves the source interface. GetAxis returns the configured axis and Get4f
 * all four. Each reading is the change since the previous reading of that axis while both points
 * reported values; it is 0 on the first such call and again after a point drops out.
 */
using UnityEngine;

namespace com.cytanor.InputManager
{
	public class GInputInterfaceGesture : GInputInterfaceBase, GInputInterface
	{

		protected string configString = string.Empty;
		/// <summary>
		/// Axis read by GetAxis: 0 pitch, 1 yaw, 2 roll, 3 scale (default); any other value leaves
		/// gestureAxisValue unchanged while both points are present.
		/// </summary>
		protected int axis = 3;
		protected int mode = 0;
		protected string source = string.Empty;
		/// <summary>
		/// Result of the latest updateGesture call, shared by GetAxis and Get4f.
		/// </summary>
		protected float gestureAxisValue = 0;
		/// <summary>
		/// Each _isValid flag marks that the matching last value came from an earlier call with
		/// both points, so the next reading can be a difference; all four are cleared when a point
		/// drops out.
		/// </summary>
		protected bool lastGestureValue_pitch_isValid = false;
		protected bool lastGestureValue_yaw_isValid = false;
		protected bool lastGestureValue_roll_isValid = false;
		protected bool lastGestureValue_scale_isValid = false;
		protected float lastGestureValue_pitch = 0;
		protected float lastGestureValue_yaw = 0;
		protected float lastGestureValue_roll = 0;
		protected float lastGestureValue_scale = 0;
		/// <summary>
		/// Resolved from source in InputConfig and looked up again by updateGesture when it is
		/// asked to refresh.
		/// </summary>
		protected GInputInterface sourceDevice = null;
		
		// ######################################
		// ### Constructor
		// ######################################
		public GInputInterfaceGesture()
			: base()
		{
		}

        public bool implementsInputConfig(string inputName)
        {
            return true;
        }
        
        public string InputConfig(string inputName, string newConfigString)
        {
            if (newConfigString != null)
            {
				configString = newConfigString;

				mode = GInputHelper.configGetValueInt(newConfigString, "mode", mode);
				axis = GInputHelper.configGetValueInt(newConfigString, "axis", axis);
				source = GInputHelper.configGetValueString(newConfigString, "source", source);
				sourceDevice = GInput.getInterface(source);
            }

            // The stored config goes to configExtract with type and mode and is merged after the
            // rebuilt part; axis and source are not written into the rebuilt part.
            configString = GInputHelper.configExtract(configString, "type;mode");

            string newConfigStringPart1 = "type=gesture" + ";" + 
							"mode=" + mode;

            return GInputHelper.configMerge(newConfigStringPart1, configString);
		}

        public bool implementsGetButton(string inputName)
        {
            return true;
		}

		public bool GetButton(string inputName)
		{
			// True only while both points report a value of zero or more; false with no source
			// interface.
			return (sourceDevice != null && (sourceDevice.Geti(source, GInputInterfacePointer.FIRST_POINT)) >= 0 && !(sourceDevice.Geti(source, GInputInterfacePointer.SECOND_POINT) < 0));
		}

        public bool implementsGetAxis(string inputName)
        {
            return true;
		}

		public float GetAxis(string inputName)
		{
			// Refreshes the source lookup on every call before measuring.
			updateGesture(axis, true);
			return gestureAxisValue;
		}

        public bool implementsGet4f(string inputName, int attributeId)
        {
            return true;
		}

		public Vector4 Get4f(string inputName, int attributeId)
		{
			Vector4 value = new Vector4();

			// x holds yaw and y pitch, and only this first step refreshes the source lookup. Each
			// step advances that axis's stored value, so when GetAxis and Get4f run on the same
			// frame the later call measures only the movement since the earlier one.
			updateGesture(1, true);
			value.x = gestureAxisValue;
			updateGesture(0, false);
			value.y = gestureAxisValue;
			updateGesture(2, false);
			value.z = gestureAxisValue;
			updateGesture(3, false);
			value.w = gestureAxisValue;

			return value;
		}

		/// <summary>
		/// Angle of v in degrees: within (-90, 90) for x &gt; 0, within (90, 270) for x &lt; 0, and
		/// 90 or -90 on the y axis, with the zero vector giving -90. Example: (-1, 1) gives 180 -
		/// 45 = 135.
		/// </summary>
		protected float getAngle(Vector2 v)
		{
			if (v.x > 0)
				return (Mathf.Atan(v.y / v.x) * 180/Mathf.PI);
			if (v.x < 0)
				return (Mathf.PI + Mathf.Atan(v.y / v.x)) * 180/Mathf.PI;
			if (v.y > 0)
				return 90;

			return -90;
		}

		/// <summary>
		/// Shifts angle by whole turns into [reference - 180, reference + 180] so roll deltas stay
		/// small across the wrap. Example: angle 170 with reference -170 becomes -190, a delta of
		/// -20 rather than 340.
		/// </summary>
		protected float closestAngle(float angle, float reference)
		{

			while (angle > reference + 180)
				angle -= 360;
			while (angle < reference - 180)
				angle += 360;

			return angle;
		}

		/// <summary>
		/// Computes one axis reading into gestureAxisValue. With an empty source nothing is
		/// changed, so the earlier value is returned again.
		/// </summary>
		protected void updateGesture(int axis, bool updateDevice)
		{
			if (source != null && source.Length > 0)
			{
				if (updateDevice == true)
					sourceDevice = GInput.getInterface(source);
				if (sourceDevice != null)
				{
					if (sourceDevice.Geti(source, GInputInterfacePointer.FIRST_POINT) >= 0 &&
						sourceDevice.Geti(source, GInputInterfacePointer.SECOND_POINT) >= 0)
					{
						Vector2 v0 = sourceDevice.Get2f(source, GInputInterfacePointer.FIRST_POINT);
						Vector2 v1 = sourceDevice.Get2f(source, GInputInterfacePointer.SECOND_POINT);

						switch (axis)
						{
							case 3:
							{
								// Example: points 100 apart, then 110 apart on the next call, give
								// a scale reading of 10.
								float lastGestureValue = (v0 - v1).magnitude;

								if (lastGestureValue_scale_isValid == true)
									gestureAxisValue = lastGestureValue - lastGestureValue_scale;
								else
									gestureAxisValue = 0;

								lastGestureValue_scale = lastGestureValue;
								lastGestureValue_scale_isValid = true;

								break;
							}
							case 2:
							{
								// The stored roll keeps the shifted angle and is not brought back
								// into a fixed range, so over many turns it can move past 270 or
								// below -90.
								float lastGestureValue = closestAngle(getAngle(v0 - v1), lastGestureValue_roll);

								if (lastGestureValue_roll_isValid == true)
									gestureAxisValue = lastGestureValue - lastGestureValue_roll;
								else
									gestureAxisValue = 0;

								lastGestureValue_roll = lastGestureValue;
								lastGestureValue_roll_isValid = true;

								break;
							}
							case 1:
							{
								float lastGestureValue = (v0.x + v1.x) / 2;

								if (lastGestureValue_yaw_isValid == true)
									gestureAxisValue = lastGestureValue - lastGestureValue_yaw;
								else
									gestureAxisValue = 0;

								lastGestureValue_yaw = lastGestureValue;
								lastGestureValue_yaw_isValid = true;

								break;
							}
							case 0:
							{
								float lastGestureValue = (v0.y + v1.y) / 2;

								if (lastGestureValue_pitch_isValid == true)
									gestureAxisValue = lastGestureValue - lastGestureValue_pitch;
								else
									gestureAxisValue = 0;

								lastGestureValue_pitch = lastGestureValue;
								lastGestureValue_pitch_isValid = true;

								break;
							}
						}
					}
					else
					{
						// Losing either point clears every axis, so the next two-point call reads
						// 0 instead of jumping from an old position.
						lastGestureValue_pitch_isValid = false;
						lastGestureValue_yaw_isValid = false;
						lastGestureValue_roll_isValid = false;
						lastGestureValue_scale_isValid = false;
						gestureAxisValue = 0;
					}
				}
				else
				{
					// With no source interface the reading is 0, but the stored last values keep
					// their valid flags.
					gestureAxisValue = 0;
				}
			}
		}

	}
}
