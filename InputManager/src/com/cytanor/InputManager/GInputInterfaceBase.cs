/*
 * Gives an empty answer to every query. Each implements check is false, each getter returns 0,
 * false, null or a zero vector, and each setter reports false, so GInput reads a name registered
 * to a bare instance straight from Unity's Input. The only state is the config string, which
 * InputConfig stores when given one and returns either way. The registration hooks only report
 * success.
 */
using UnityEngine;

namespace com.cytanor.InputManager
{
	/// <summary>
	/// Implements every member of GInputInterface with a neutral answer, except InputConfig, which
	/// keeps the config string it is given. Interfaces derive from it and replace what they
	/// implement. Its fields are private, since derived classes declare fields of the same names.
	/// </summary>
	public class GInputInterfaceBase : GInputInterface
	{
		/// <summary>
		/// Starts empty, so reading the config before any write returns an empty string, not null.
		/// </summary>
		private string configString = string.Empty;

		public GInputInterfaceBase()
		{
		}

		/// <summary>
		/// This is the only implements query that returns a float; 0 here.
		/// </summary>
		public float implementsInputUpdate(string inputName)
		{
			return 0f;
		}

		public bool implementsInputConfig(string inputName)
		{
			return false;
		}

		public bool implementsInputQueue(string inputName)
		{
			return false;
		}

		/// <summary>
		/// With this and implementsGetButton false, GInput.GetAxis and GetButton skip the instance
		/// and answer from Input.
		/// </summary>
		public bool implementsGetAxis(string inputName)
		{
			return false;
		}

		public bool implementsGetAxisRaw(string inputName)
		{
			return false;
		}

		public bool implementsGetButton(string inputName)
		{
			return false;
		}

		public bool implementsGetButtonDown(string inputName)
		{
			return false;
		}

		public bool implementsGetButtonUp(string inputName)
		{
			return false;
		}

		public bool implementsGetb(string inputName, int attributeId)
		{
			return false;
		}

		public bool implementsGeti(string inputName, int attributeId)
		{
			return false;
		}

		public bool implementsGets(string inputName, int attributeId)
		{
			return false;
		}

		public bool implementsGet1f(string inputName, int attributeId)
		{
			return false;
		}

		public bool implementsGet2f(string inputName, int attributeId)
		{
			return false;
		}

		public bool implementsGet3f(string inputName, int attributeId)
		{
			return false;
		}

		public bool implementsGet4f(string inputName, int attributeId)
		{
			return false;
		}

		public bool implementsSetb(string inputName, int attributeId)
		{
			return false;
		}

		public bool implementsSeti(string inputName, int attributeId)
		{
			return false;
		}

		public bool implementsSets(string inputName, int attributeId)
		{
			return false;
		}

		public bool implementsSet1f(string inputName, int attributeId)
		{
			return false;
		}

		public bool implementsSet2f(string inputName, int attributeId)
		{
			return false;
		}

		public bool implementsSet3f(string inputName, int attributeId)
		{
			return false;
		}

		public bool implementsSet4f(string inputName, int attributeId)
		{
			return false;
		}

		public void InputUpdate(string inputName)
		{
		}

		/// <summary>
		/// Ignores inputName, so one instance registered under two names shares a single config. A
		/// null string, which GInput.configInterface passes to read back, leaves the config
		/// unchanged.
		/// </summary>
		public string InputConfig(string inputName, string newConfigString)
		{
			if (newConfigString != null)
				configString = newConfigString;
			return configString;
		}

		public GInputEventEnum InputQueue(string inputName)
		{
			return GInputEventEnum.action_none;
		}

		public float GetAxis(string inputName)
		{
			return 0f;
		}

		public float GetAxisRaw(string inputName)
		{
			return 0f;
		}

		public bool GetButton(string inputName)
		{
			return false;
		}

		public bool GetButtonDown(string inputName)
		{
			return false;
		}

		public bool GetButtonUp(string inputName)
		{
			return false;
		}

		public bool Getb(string inputName, int attributeId)
		{
			return false;
		}

		public int Geti(string inputName, int attributeId)
		{
			return 0;
		}

		public string Gets(string inputName, int attributeId)
		{
			// Returns null rather than an empty string for any string attribute.
			return null;
		}

		public float Get1f(string inputName, int attributeId)
		{
			return 0f;
		}

		public Vector2 Get2f(string inputName, int attributeId)
		{
			return Vector2.zero;
		}

		public Vector3 Get3f(string inputName, int attributeId)
		{
			return Vector3.zero;
		}

		public Vector4 Get4f(string inputName, int attributeId)
		{
			// The default Vector4, with all four components zero.
			return new Vector4();
		}

		public bool Setb(string inputName, int attributeId, bool value)
		{
			return false;
		}

		public bool Seti(string inputName, int attributeId, int value)
		{
			return false;
		}

		public bool Sets(string inputName, int attributeId, string value)
		{
			return false;
		}

		public bool Set1f(string inputName, int attributeId, float value)
		{
			return false;
		}

		public bool Set2f(string inputName, int attributeId, Vector2 value)
		{
			return false;
		}

		public bool Set3f(string inputName, int attributeId, Vector3 value)
		{
			return false;
		}

		public bool Set4f(string inputName, int attributeId, Vector4 value)
		{
			return false;
		}

		/// <summary>
		/// GInput.registerInterface calls this after storing the instance and ignores the result,
		/// so returning false here would not stop registration.
		/// </summary>
		public bool RegisterInstance(string inputName)
		{
			return true;
		}

		/// <summary>
		/// GInput also calls this when another instance is registered under the same name, not only
		/// from unregisterInterface.
		/// </summary>
		public bool UnregisterInstance(string inputName)
		{
			return true;
		}
	}
}
