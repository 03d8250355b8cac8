// Plain stand-in of the engine (UnityEngine), not a rebuild of it: only the members that the
// project's scripts use, doing just enough work for the scripts to run under EngineHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name = string.Empty;
		internal bool destroyed;

		// A destroyed object compares equal to null and reads as false, as the scripts expect.
		public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = !a, bNull = !b;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return other is Object o ? this == o : (other == null && !this); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		public static Object Instantiate(Object original)
		{
			GameObject source = original is Component c ? c.gameObject : (GameObject)original;
			return Instantiate(original, source.transform.position, source.transform.rotation);
		}

		// Copies the object and its components' fields; Awake runs on the copy's components.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original is Component c ? c.gameObject : (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.tag = source.tag;
			copy.active = source.active;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.transform.localScale = source.transform.localScale;
			Object result = copy;
			// Fields are copied as they are, so references to the source's own components still
			// point at the source; Unity repoints them to the copy and also copies child objects,
			// which this stub does not.
			foreach (Component component in source.components.ToArray())
			{
				if (component is Transform) continue;
				Component clone = (Component)Activator.CreateInstance(component.GetType());
				for (Type t = component.GetType(); t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						field.SetValue(clone, field.GetValue(component));
				copy.Attach(clone);
				if (ReferenceEquals(component, original)) result = clone;
			}
			return result;
		}

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		/// <summary>
		/// A delay of zero or less destroys at once in this stub, unlike Unity, which waits until
		/// the end of the frame.
		/// </summary>
		public static void Destroy(Object obj, float t)
		{
			if (!obj) return;
			if (t > 0f) EngineHost.destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
			else DestroyImmediate(obj);
		}
		public static void DestroyImmediate(Object obj)
		{
			if (!obj) return;
			obj.destroyed = true;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyImmediate(child.gameObject);
				foreach (Component component in go.components) component.destroyed = true;
				go.transform.parent = null;
				EngineHost.scene.Remove(go);
			}
			else if (obj is Component component)
			{
				component.gameObject.components.Remove(component);
			}
		}

		// Active scene objects of the asked type, in an array of that type.
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in EngineHost.scene)
			{
				if (!go.active) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component component in go.components)
					if (type.IsInstanceOfType(component)) found.Add(component);
			}
			Array result = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
			return (Object[])result;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool active = true;
		internal List<Component> components = new List<Component>();
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			EngineHost.scene.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public void SetActive(bool value) { active = value; }

		internal void Attach(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			EngineHost.Call(component, "Awake", null);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			Attach(component);
			return component;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component component in components)
				if (component is T found) return found;
			return null;
		}

		public Component GetComponent(string type)
		{
			foreach (Component component in components)
				if (component.GetType().Name == type) return component;
			return null;
		}

		public Component[] GetComponents(Type type)
		{
			return components.FindAll(type.IsInstanceOfType).ToArray();
		}

		// Calls the method of that name on every script of the object, with the argument when it
		// takes one.
		public void SendMessage(string methodName, object value)
		{
			foreach (Component component in components.ToArray())
				if (component is MonoBehaviour) EngineHost.Call(component, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		// Runs the routine up to its first yield now; EngineHost resumes it in later frames.
		public void StartCoroutine(IEnumerator routine)
		{
			EngineHost.Coroutine coroutine = new EngineHost.Coroutine { owner = this, routine = routine };
			EngineHost.coroutines.Add(coroutine);
			coroutine.Step();
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion localRotation = Quaternion.identity;
		// World rotation: the parent's rotation times the local one.
		public Quaternion rotation
		{
			get { return parentTransform != null ? Quaternion.Multiply(parentTransform.rotation, localRotation) : localRotation; }
			set
			{
				Quaternion p = parentTransform != null ? parentTransform.rotation : Quaternion.identity;
				localRotation = Quaternion.Multiply(new Quaternion(-p.x, -p.y, -p.z, p.w), value);
			}
		}
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		internal List<Transform> children = new List<Transform>();
		private Transform parentTransform;

		public Transform parent
		{
			get { return parentTransform; }
			// This stub keeps the local rotation when the parent changes, so the world rotation
			// moves with the new parent; Unity keeps the world rotation.
			set
			{
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
			}
		}
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public Vector3 forward { get { return rotation * new Vector3(0f, 0f, 1f); } }
		public Vector3 right { get { return rotation * new Vector3(1f, 0f, 0f); } }
		public Vector3 up { get { return rotation * new Vector3(0f, 1f, 0f); } }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
