/*
 * Packs one input event into an int: event code in bits 24–27, a device-level action in bits
 * 28–30, and a 24-bit value in the low bits. Also declares the contract for input back ends, where
 * each operation takes an input name and many also take an int attribute id.
 */
using UnityEngine;
namespace com.cytanor.InputManager
{
		public enum GInputEventEnum // Flagged enum
		{
				// Events - up to 16 possibles
				action_none 			= 0x00000000,
				/// <summary>
				/// These codes are numbers in a 4-bit field, not single-bit flags, so test with (e
				/// &amp; action_mask) == action_x rather than a bitwise AND with one member.
				/// Example: 0x1300002A decodes to deviceaction_action1, action_drag and value 42.
				/// </summary>
				action_tap 				= 0x01000000,
				action_doubletap		= 0x02000000,
				action_drag 			= 0x03000000,
				action_flick 			= 0x04000000,
				action_pinch 			= 0x05000000,
				action_spread 			= 0x06000000,
				action_longpress		= 0x07000000,
				action_pressandtap		= 0x08000000,
				action_rotateleft		= 0x09000000,
				action_rotateright		= 0x0A000000,
				
				// Binded Events
				action_device1			= 0x0B000000,
				action_device2			= 0x0C000000,
				action_device3			= 0x0D000000,
				action_device4			= 0x0E000000,
				action_device5			= 0x0F000000,
				
				// Mask for events
				action_mask				= 0x0F000000,
				
				// Device-level (internal, for example, to a touchscreen) actions
				deviceaction_action0	= 0x00000000,
				/// <summary>
				/// deviceaction_action0 equals zero, the same as action_none, so an event with no
				/// device bits reads as action0.
				/// </summary>
				deviceaction_action1	= 0x10000000,
				deviceaction_action2	= 0x20000000,
				deviceaction_action3	= 0x30000000,
				deviceaction_action4	= 0x40000000,
				deviceaction_action5	= 0x50000000,
				deviceaction_action6	= 0x60000000,
				deviceaction_action7	= 0x70000000,
				/// <summary>
				/// Covers bits 28–30 only; the top bit of the int belongs to no field.
				/// </summary>
				deviceaction_mask		= 0x70000000,
			
				// Values - up to 24 bits
				value_mask				= 0x00FFFFFF
		}

		/// <summary>
		/// Each operation has a matching implements* query taking the same input name and, where
		/// used, the attribute id. The letter after Get and Set fixes the type: b is bool, i is
		/// int, s is string, and 1f–4f is float, Vector2, Vector3 and Vector4. Setters report their
		/// outcome as a bool.
		/// </summary>
		public interface GInputInterface
		{
				float implementsInputUpdate(string inputName);
				bool implementsInputConfig(string inputName);
				bool implementsInputQueue(string inputName);
				bool implementsGetAxis(string inputName);
				bool implementsGetAxisRaw(string inputName);
				bool implementsGetButton(string inputName);
				bool implementsGetButtonDown(string inputName);
				bool implementsGetButtonUp(string inputName);
				bool implementsGetb(string inputName, int attributeId);
				bool implementsGeti(string inputName, int attributeId);
				bool implementsGets(string inputName, int attributeId);
				bool implementsGet1f(string inputName, int attributeId);
				bool implementsGet2f(string inputName, int attributeId);
				bool implementsGet3f(string inputName, int attributeId);
				bool implementsGet4f(string inputName, int attributeId);
				
				bool implementsSetb(string inputName, int attributeId);
				bool implementsSeti(string inputName, int attributeId);
				bool implementsSets(string inputName, int attributeId);
				bool implementsSet1f(string inputName, int attributeId);
				bool implementsSet2f(string inputName, int attributeId);
				bool implementsSet3f(string inputName, int attributeId);
				bool implementsSet4f(string inputName, int attributeId);
				
	
				
				void InputUpdate(string inputName);
				string InputConfig(string inputName, string newConfigString);
				/// <summary>
				/// Returns a packed GInputEventEnum value, to be split with its masks.
				/// </summary>
				GInputEventEnum InputQueue(string inputName);
				float GetAxis(string inputName);
				float GetAxisRaw(string inputName);
				bool GetButton(string inputName);
				bool GetButtonDown(string inputName);
				bool GetButtonUp(string inputName);
				bool Getb(string inputName, int attributeId);
				int Geti(string inputName, int attributeId);
				string Gets(string inputName, int attributeId);
				float Get1f(string inputName, int attributeId);
				Vector2 Get2f(string inputName, int attributeId);
				Vector3 Get3f(string inputName, int attributeId);
				Vector4 Get4f(string inputName, int attributeId);
				bool Setb(string inputName, int attributeId, bool value);
				bool Seti(string inputName, int attributeId, int value);
				bool Sets(string inputName, int attributeId, string value);
				bool Set1f(string inputName, int attributeId, float value);
				bool Set2f(string inputName, int attributeId, Vector2 value);
				bool Set3f(string inputName, int attributeId, Vector3 value);
				bool Set4f(string inputName, int attributeId, Vector4 value);
				bool RegisterInstance(string inputName);
				bool UnregisterInstance(string inputName);
		}
}
