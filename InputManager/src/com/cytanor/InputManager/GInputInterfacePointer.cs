using UnityEngine;
using System.Collections.Generic;

namespace com.cytanor.InputManager
{
	/// <summary>
	/// Shared base of the pointer and multitouch axes. A press taken in the area minx..maxx by
	/// miny..maxy (screen fractions, origin bottom left) is followed until it ends and read as a
	/// virtual stick (mode 0 centred where the press started, mode 2 centred in the area) or as a
	/// touch area (mode 1). The X classes read x and the Y classes y.
	/// </summary>
	public class GInputInterfacePointer : GInputInterfaceBase, GInputInterface
	{
		/// <summary>
		/// Id given to the mouse, which has no finger id of its own.
		/// </summary>
		protected const int MOUSE_ID = 1000;
		public const int FIRST_POINT = 555;
		public const int SECOND_POINT = 556;

		protected string typeName;
		protected int axis;
		protected bool multiTouch;
		protected string configString = string.Empty;
		protected int mode = 0;
		protected float deadzone = 0f;
		protected string trigger = "0";
		protected float mult = 1f;
		protected int priority = 0;
		protected float minx = 0f, maxx = 1f, miny = 0f, maxy = 1f;
		protected float outputmin = -1f, outputmax = 1f;
		protected bool gestures = false;
		protected string pair = string.Empty;

		/// <summary>
		/// Ids and pixel positions of the points held; the first drives the axis, and with gestures
		/// the second is taken too.
		/// </summary>
		protected int[] pointId = new int[2] { -1, -1 };
		protected Vector2[] pointPosition = new Vector2[2];
		protected Vector2 pointStart;

		/// <summary>
		/// Registered instances compete for each new press; ids seen on the last read are not new.
		/// </summary>
		protected static List<GInputInterfacePointer> instances = new List<GInputInterfacePointer>();
		protected static List<int> lastPressIds = new List<int>();

		protected GInputInterfacePointer(string typeName, int axis, bool multiTouch)
			: base()
		{
			this.typeName = typeName;
			this.axis = axis;
			this.multiTouch = multiTouch;
		}

		public bool RegisterInstance(string inputName)
		{
			if (!instances.Contains(this))
				instances.Add(this);
			return true;
		}

		public bool UnregisterInstance(string inputName)
		{
			instances.Remove(this);
			return true;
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
				deadzone = GInputHelper.configGetValueFloat(newConfigString, "deadzone", deadzone);
				trigger = GInputHelper.configGetValueString(newConfigString, "trigger", trigger);
				mult = GInputHelper.configGetValueFloat(newConfigString, "mult", mult);
				priority = GInputHelper.configGetValueInt(newConfigString, "priority", priority);
				minx = GInputHelper.configGetValueFloat(newConfigString, "minx", minx);
				maxx = GInputHelper.configGetValueFloat(newConfigString, "maxx", maxx);
				miny = GInputHelper.configGetValueFloat(newConfigString, "miny", miny);
				maxy = GInputHelper.configGetValueFloat(newConfigString, "maxy", maxy);
				outputmin = GInputHelper.configGetValueFloat(newConfigString, "outputmin", outputmin);
				outputmax = GInputHelper.configGetValueFloat(newConfigString, "outputmax", outputmax);
				gestures = GInputHelper.configGetValueBool(newConfigString, "gestures", gestures);
				pair = GInputHelper.configGetValueString(newConfigString, "pair", pair);
			}
			configString = GInputHelper.configExtract(configString, "type;mode;deadzone;trigger;mult;priority;minx;maxx;miny;maxy;outputmin;outputmax" + (multiTouch ? ";gestures;pair" : string.Empty));
			string defaultString = "type=" + typeName + ";mode=" + mode + ";deadzone=" + deadzone + ";trigger=" + trigger + ";mult=" + mult + ";priority=" + priority
				+ ";minx=" + minx + ";maxx=" + maxx + ";miny=" + miny + ";maxy=" + maxy + ";outputmin=" + outputmin + ";outputmax=" + outputmax;
			if (multiTouch)
				defaultString += ";gestures=" + (gestures ? "1" : "0") + ";pair=" + pair;
			return GInputHelper.configMerge(defaultString, configString);
		}

		public bool implementsGetAxis(string inputName)
		{
			return true;
		}

		public float GetAxis(string inputName)
		{
			updatePresses();
			if (pointId[0] < 0)
				return 0f;
			float position = (axis == 0) ? pointPosition[0].x / Screen.width : pointPosition[0].y / Screen.height;
			float start = (axis == 0) ? pointStart.x / Screen.width : pointStart.y / Screen.height;
			float min = (axis == 0) ? minx : miny;
			float max = (axis == 0) ? maxx : maxy;
			float value;
			switch (mode)
			{
				case 1:
					value = (max > min) ? outputmin + (position - min) / (max - min) * (outputmax - outputmin) : 0f;
					break;
				case 2:
					value = (position - (min + max) * 0.5f) * mult;
					break;
				default:
					value = (position - start) * mult;
					break;
			}
			if (value < outputmin)
				value = outputmin;
			if (value > outputmax)
				value = outputmax;
			return GInputHelper.sourceWithDeadZone(value, outputmin, outputmax, deadzone);
		}

		/// <summary>
		/// True while this interface holds a press.
		/// </summary>
		public bool getIsActive(string inputName)
		{
			updatePresses();
			return pointId[0] >= 0;
		}

		public bool implementsGeti(string inputName, int attributeId)
		{
			return attributeId == FIRST_POINT || attributeId == SECOND_POINT;
		}

		/// <summary>
		/// 555 and 556 give the finger of the first and second point, or -1 when it is not down.
		/// </summary>
		public int Geti(string inputName, int attributeId)
		{
			updatePresses();
			if (attributeId == FIRST_POINT)
				return pointId[0];
			if (attributeId == SECOND_POINT)
				return pointId[1];
			return 0;
		}

		public bool implementsGet2f(string inputName, int attributeId)
		{
			return attributeId == FIRST_POINT || attributeId == SECOND_POINT;
		}

		/// <summary>
		/// 555 and 556 give the position in pixels of the first and second point.
		/// </summary>
		public Vector2 Get2f(string inputName, int attributeId)
		{
			updatePresses();
			if (attributeId == FIRST_POINT)
				return pointPosition[0];
			if (attributeId == SECOND_POINT)
				return pointPosition[1];
			return Vector2.zero;
		}

		/// <summary>
		/// Presses of the source: for the pointer the first touch, else the mouse while button 0
		/// is held; for multitouch the emulator's touches while it has any, else every touch, of
		/// those that have not ended.
		/// </summary>
		protected static List<KeyValuePair<int, Vector2>> readPresses(bool multiTouch)
		{
			List<KeyValuePair<int, Vector2>> presses = new List<KeyValuePair<int, Vector2>>();
			if (multiTouch && GInputMultiTouchEmulator.touchCount > 0)
			{
				for (int i = 0; i < GInputMultiTouchEmulator.touchCount; i++)
				{
					GInputMultiTouchEmulatorTouch touch = GInputMultiTouchEmulator.GetTouch(i);
					if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled)
						presses.Add(new KeyValuePair<int, Vector2>(touch.fingerId, touch.position));
				}
				return presses;
			}
			foreach (Touch touch in Input.touches)
			{
				if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled)
				{
					presses.Add(new KeyValuePair<int, Vector2>(touch.fingerId, touch.position));
					if (!multiTouch)
						return presses;
				}
			}
			if (!multiTouch && Input.GetKey(KeyCode.Mouse0))
				presses.Add(new KeyValuePair<int, Vector2>(MOUSE_ID, Input.mousePosition));
			return presses;
		}

		protected static bool hasPress(List<KeyValuePair<int, Vector2>> presses, int id)
		{
			return presses.Exists(p => p.Key == id);
		}

		/// <summary>
		/// Follows the points held, dropping those that ended, then hands each new press to the
		/// free interfaces whose area holds it; of those, the highest priority takes it.
		/// </summary>
		protected static void updatePresses()
		{
			List<KeyValuePair<int, Vector2>> pointerPresses = readPresses(false);
			List<KeyValuePair<int, Vector2>> touchPresses = readPresses(true);
			foreach (GInputInterfacePointer instance in instances)
				instance.followPoints(instance.multiTouch ? touchPresses : pointerPresses);
			List<int> seenIds = new List<int>();
			List<KeyValuePair<int, Vector2>> allPresses = new List<KeyValuePair<int, Vector2>>(pointerPresses);
			allPresses.AddRange(touchPresses);
			foreach (KeyValuePair<int, Vector2> press in allPresses)
			{
				if (seenIds.Contains(press.Key))
					continue;
				seenIds.Add(press.Key);
				if (lastPressIds.Contains(press.Key))
					continue;
				List<GInputInterfacePointer> candidates = instances.FindAll(instance =>
					hasPress(instance.multiTouch ? touchPresses : pointerPresses, press.Key) && instance.hasFreePoint() && instance.containsPosition(press.Value));
				int best = int.MinValue;
				foreach (GInputInterfacePointer instance in candidates)
					if (instance.priority > best)
						best = instance.priority;
				foreach (GInputInterfacePointer instance in candidates)
					if (instance.priority == best)
						instance.takePoint(press.Key, press.Value);
			}
			lastPressIds = seenIds;
		}

		protected void followPoints(List<KeyValuePair<int, Vector2>> presses)
		{
			for (int i = 0; i < pointId.Length; i++)
			{
				if (pointId[i] < 0)
					continue;
				int found = presses.FindIndex(p => p.Key == pointId[i]);
				if (found >= 0)
					pointPosition[i] = presses[found].Value;
				else
					pointId[i] = -1;
			}
		}

		protected bool hasFreePoint()
		{
			return pointId[0] < 0 || (multiTouch && gestures && pointId[1] < 0);
		}

		protected bool containsPosition(Vector2 position)
		{
			float x = position.x / Screen.width;
			float y = position.y / Screen.height;
			return x >= minx && x <= maxx && y >= miny && y <= maxy;
		}

		protected void takePoint(int id, Vector2 position)
		{
			int i = (pointId[0] < 0) ? 0 : 1;
			pointId[i] = id;
			pointPosition[i] = position;
			if (i == 0)
				pointStart = position;
		}
	}

	/// <summary>
	/// x of the pointer (the mouse or the first touch) as a virtual stick or touch area.
	/// </summary>
	public class GInputInterfacePointerX : GInputInterfacePointer, GInputInterface
	{
		public GInputInterfacePointerX()
			: base("pointerx", 0, false)
		{
		}
	}

	/// <summary>
	/// y of the pointer (the mouse or the first touch) as a virtual stick or touch area.
	/// </summary>
	public class GInputInterfacePointerY : GInputInterfacePointer, GInputInterface
	{
		public GInputInterfacePointerY()
			: base("pointery", 1, false)
		{
		}
	}

	/// <summary>
	/// x of a touch as a virtual stick or touch area; with gestures it holds two points.
	/// </summary>
	public class GInputInterfaceMultiTouchX : GInputInterfacePointer, GInputInterface
	{
		public GInputInterfaceMultiTouchX()
			: base("multitouchx", 0, true)
		{
		}
	}

	/// <summary>
	/// y of a touch as a virtual stick or touch area; with gestures it holds two points.
	/// </summary>
	public class GInputInterfaceMultiTouchY : GInputInterfacePointer, GInputInterface
	{
		public GInputInterfaceMultiTouchY()
			: base("multitouchy", 1, true)
		{
		}
	}
}
