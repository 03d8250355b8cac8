// Plain stand-in of the engine's components (see Object.cs): they hold their state and do no
// rendering, audio or physics simulation.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }
	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			Debug.Log("AudioSource.PlayOneShot " + (clip ? clip.name : "(no clip)"));
		}
	}

	public class Animator : Component
	{
		private Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { bool value; return bools.TryGetValue(name, out value) && value; }
	}

	public class GUIText : Component
	{
		public string text = string.Empty;
		public Color color = Color.white;
		public int fontSize;
		public bool enabled = true;
	}

	public class GUITexture : Component
	{
		public Rect pixelInset;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Texture texture;
		public bool enabled = true;

		// Pixels: the object's viewport position on the screen plus the pixel inset.
		public Rect GetScreenRect()
		{
			return new Rect(transform.position.x * Screen.width + pixelInset.x, transform.position.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Bounds bounds;
	}

	public class Camera : Component
	{
		// Plain orthographic projection: 5 world units from the centre to the top of the screen.
		private const float halfHeightInUnits = 5f;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in EngineHost.scene)
					if (go.active && go.tag == "MainCamera" && go.GetComponent<Camera>() != null) return go.GetComponent<Camera>();
				return null;
			}
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			float pixelsPerUnit = Screen.height / (2f * halfHeightInUnits);
			Vector3 offset = position - transform.position;
			return new Vector3(Screen.width * 0.5f + offset.x * pixelsPerUnit, Screen.height * 0.5f + offset.y * pixelsPerUnit, offset.z);
		}
	}

	// AddForce changes the velocity as one physics step of 0.02 s on a body of mass 1 would.
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		public void AddForce(Vector3 force) { velocity = velocity + force * 0.02f; }
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public bool isKinematic;
		public void AddForce(Vector2 force) { velocity = velocity + force * 0.02f; }
	}

	// The collider's box is the object's position, sized by its local scale.
	public class Collider2D : Component { }

	public class Collision2D
	{
		public GameObject gameObject;
	}

	public static class Physics2D
	{
		// True when the segment crosses the box of an active object that carries a Collider2D.
		public static bool Linecast(Vector2 start, Vector2 end)
		{
			foreach (GameObject go in EngineHost.scene)
			{
				if (!go.active || go.GetComponent<Collider2D>() == null) continue;
				Vector3 c = go.transform.position, s = go.transform.localScale;
				float t0 = 0f, t1 = 1f;
				if (Clip(start.x, end.x, c.x - Math.Abs(s.x) / 2f, c.x + Math.Abs(s.x) / 2f, ref t0, ref t1)
					&& Clip(start.y, end.y, c.y - Math.Abs(s.y) / 2f, c.y + Math.Abs(s.y) / 2f, ref t0, ref t1)) return true;
			}
			return false;
		}

		private static bool Clip(float from, float to, float min, float max, ref float t0, ref float t1)
		{
			float d = to - from;
			if (Math.Abs(d) < 1e-9f) return from >= min && from <= max;
			float a = (min - from) / d, b = (max - from) / d;
			t0 = Math.Max(t0, Math.Min(a, b));
			t1 = Math.Min(t1, Math.Max(a, b));
			return t0 <= t1;
		}
	}
}
