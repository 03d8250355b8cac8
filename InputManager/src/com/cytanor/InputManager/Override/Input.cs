using UnityEngine;
using com.cytanor.InputManager;

namespace com.cytanor.InputManager.Override
{
	/// <summary>
	/// Input class that redirects the original Unity Input to GInput.
	/// </summary>
	public class Input : GInput
	{
	}
}
