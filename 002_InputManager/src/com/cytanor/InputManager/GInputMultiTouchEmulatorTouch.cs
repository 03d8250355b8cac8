using UnityEngine;

namespace com.cytanor.InputManager
{
	/// <summary>
	/// Mirrors the fields of Unity's Touch so both sources print alike.
	/// </summary>
	public class GInputMultiTouchEmulatorTouch : Object
	{
		public int fingerId;
	    public Vector2 position;
	    public Vector2 deltaPosition;
	    public float deltaTime;
	    public int tapCount;
	    public TouchPhase phase;
	}
}
