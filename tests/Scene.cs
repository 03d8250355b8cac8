/*
 * Gives each test a clean start: the constructor resets the engine host, turns off its echo, and
 * returns every writable static field of the game and plugin assemblies to the value the first
 * test saw. The helpers create tagged objects, run frames and search the host's log.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Base of every test: a fresh engine stand-in, and the game's static state (and the plugin
// replacements') put back as it was when the program started.
public abstract class Scene
{
	private static List<KeyValuePair<FieldInfo, object>> initialStatics;

	protected Scene()
	{
		EngineHost.Reset();
		EngineHost.echo = false;
		// The snapshot is taken once, by the first test constructed, and all later tests reuse it.
		if (initialStatics == null)
		{
			initialStatics = new List<KeyValuePair<FieldInfo, object>>();
			foreach (Assembly assembly in new[] { typeof(GUIScreen).Assembly, typeof(NotificationCenter).Assembly })
				foreach (Type type in assembly.GetTypes())
				{
					if (type.IsGenericTypeDefinition || type.IsDefined(typeof(CompilerGeneratedAttribute), false)) continue;
					// The static constructor runs first, so the snapshot holds initialized values
					// rather than defaults.
					RuntimeHelpers.RunClassConstructor(type.TypeHandle);
					foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (!field.IsLiteral && !field.IsInitOnly)
							initialStatics.Add(new KeyValuePair<FieldInfo, object>(field, field.GetValue(null)));
				}
		}
		foreach (KeyValuePair<FieldInfo, object> initial in initialStatics)
		{
			initial.Key.SetValue(null, initial.Value);
			// Restoring a reference brings back the same collection object that earlier tests may
			// have filled, so it is emptied here; arrays are fixed size and keep their contents.
			if (initial.Value is IList list && !list.IsFixedSize) list.Clear();
			if (initial.Value is IDictionary dictionary) dictionary.Clear();
		}
	}

	protected static GameObject Make(string name, string tag = "Untagged", Transform parent = null)
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.transform.parent = parent;
		return go;
	}

	protected static void Frames(int count) { EngineHost.Frames(count); }

	protected static bool Logged(string text) { return EngineHost.log.Exists(line => line.Contains(text)); }
}
