using UnityEngine;
using System.Collections.Generic;

namespace com.cytanor.InputManager
{
	/// <summary>
	/// Registry of input interfaces by name, in registration order, and the Input-like calls that
	/// read them. A name that no interface answers is read from Unity's Input.
	/// </summary>
	public class GInput
	{
		public static bool debug = false;
		/// <summary>
		/// Flags; bit 0 lets GInputMultiTouchEmulator process touches.
		/// </summary>
		public static uint globalStatus = 1u;
		/// <summary>
		/// How many times GetAxis and GetButton may enter one interface again while it is being
		/// read; past that Unity's Input answers, so interfaces that name themselves or each
		/// other end.
		/// </summary>
		public static int reentryLimit = 1;
		private static Dictionary<string, int> reentryCount = new Dictionary<string, int>();

		private static List<string> interfaceNames = new List<string>();
		private static Dictionary<string, GInputInterface> interfaceInstances = new Dictionary<string, GInputInterface>();
		private static int interfaceCursor = 0;

		public static bool registerInterface(string interfaceName, GInputInterface interfaceInstance, string newConfigString)
		{
			if (interfaceName == null || interfaceInstance == null)
				return false;
			GInputInterface oldInstance;
			if (interfaceInstances.TryGetValue(interfaceName, out oldInstance))
				oldInstance.UnregisterInstance(interfaceName);
			else
				interfaceNames.Add(interfaceName);
			interfaceInstances[interfaceName] = interfaceInstance;
			interfaceInstance.RegisterInstance(interfaceName);
			if (debug)
				Debug.Log("GInput: registered " + interfaceName);
			if (newConfigString != null)
				configInterface(interfaceName, newConfigString);
			return true;
		}

		public static bool unregisterInterface(string interfaceName)
		{
			GInputInterface instance = getInterface(interfaceName);
			if (instance == null)
				return false;
			instance.UnregisterInstance(interfaceName);
			interfaceInstances.Remove(interfaceName);
			interfaceNames.Remove(interfaceName);
			if (debug)
				Debug.Log("GInput: unregistered " + interfaceName);
			return true;
		}

		public static bool hasInterface(string interfaceName)
		{
			return interfaceName != null && interfaceInstances.ContainsKey(interfaceName);
		}

		public static GInputInterface getInterface(string interfaceName)
		{
			GInputInterface instance;
			if (interfaceName != null && interfaceInstances.TryGetValue(interfaceName, out instance))
				return instance;
			return null;
		}

		public static GInputInterface getInterfaceInstance(string interfaceName)
		{
			return getInterface(interfaceName);
		}

		/// <summary>
		/// Null for a name not registered. A null config reads the current config back.
		/// </summary>
		public static string configInterface(string interfaceName, string newConfigString)
		{
			GInputInterface instance = getInterface(interfaceName);
			if (instance == null)
				return null;
			string result = instance.InputConfig(interfaceName, newConfigString);
			if (debug && newConfigString != null)
				Debug.Log("GInput: configured " + interfaceName + " with " + newConfigString + " => " + result);
			return result;
		}

		/// <summary>
		/// Walks the names with one shared cursor. With requireConfigProperties set, only names
		/// whose config has each of its keys set true are given, e.g. "showinmenu".
		/// </summary>
		public static string firstInterfaceName(string requireConfigProperties)
		{
			interfaceCursor = 0;
			return nextInterfaceName(requireConfigProperties);
		}

		public static string nextInterfaceName(string requireConfigProperties)
		{
			while (interfaceCursor < interfaceNames.Count)
			{
				string interfaceName = interfaceNames[interfaceCursor++];
				if (hasConfigProperties(interfaceName, requireConfigProperties))
					return interfaceName;
			}
			return null;
		}

		private static bool hasConfigProperties(string interfaceName, string requireConfigProperties)
		{
			if (requireConfigProperties == null)
				return true;
			string config = configInterface(interfaceName, null);
			foreach (string key in GInputHelper.configGetKeys(requireConfigProperties, false))
				if (key.Length > 0 && !GInputHelper.configGetValueBool(config, key, false))
					return false;
			return true;
		}

		public static float GetAxis(string inputName)
		{
			GInputInterface instance = getInterface(inputName);
			int depth;
			reentryCount.TryGetValue(inputName, out depth);
			if (instance == null || depth >= reentryLimit)
				return Input.GetAxis(inputName);
			reentryCount[inputName] = depth + 1;
			try
			{
				if (instance.implementsGetAxis(inputName))
					return instance.GetAxis(inputName);
				if (instance.implementsGetButton(inputName))
					return instance.GetButton(inputName) ? 1f : 0f;
				return Input.GetAxis(inputName);
			}
			finally
			{
				reentryCount[inputName] = depth;
			}
		}

		public static bool GetButton(string inputName)
		{
			GInputInterface instance = getInterface(inputName);
			int depth;
			reentryCount.TryGetValue(inputName, out depth);
			if (instance == null || depth >= reentryLimit)
				return Input.GetButton(inputName);
			reentryCount[inputName] = depth + 1;
			try
			{
				if (instance.implementsGetButton(inputName))
					return instance.GetButton(inputName);
				if (instance.implementsGetAxis(inputName))
					return instance.GetAxis(inputName) != 0f;
				return Input.GetButton(inputName);
			}
			finally
			{
				reentryCount[inputName] = depth;
			}
		}

		public static bool GetKeyDown(string name)
		{
			return Input.GetKeyDown(name);
		}
	}
}
