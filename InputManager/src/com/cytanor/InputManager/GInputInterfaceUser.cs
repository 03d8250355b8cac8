/*
 * Sixteen empty subclasses of GInputInterfaceBase that list GInputInterface again but add no
 * members, so each acts exactly as the base: it holds a config string and gives neutral answers,
 * leaving GInput to read its name from Unity's Input.
 */
using UnityEngine;

namespace com.cytanor.InputManager
{
	// User slots: plain interfaces with nothing of their own, told apart by their class.
	public class GInputInterfaceUser0 : GInputInterfaceBase, GInputInterface
	{
	}

	/// <summary>
	/// Each instance keeps its own config, so separate instances of one slot class registered under
	/// different names are configured apart.
	/// </summary>
	public class GInputInterfaceUser1 : GInputInterfaceBase, GInputInterface
	{
	}

	public class GInputInterfaceUser2 : GInputInterfaceBase, GInputInterface
	{
	}

	public class GInputInterfaceUser3 : GInputInterfaceBase, GInputInterface
	{
	}

	public class GInputInterfaceUser4 : GInputInterfaceBase, GInputInterface
	{
	}

	public class GInputInterfaceUser5 : GInputInterfaceBase, GInputInterface
	{
	}

	public class GInputInterfaceUser6 : GInputInterfaceBase, GInputInterface
	{
	}

	public class GInputInterfaceUser7 : GInputInterfaceBase, GInputInterface
	{
	}

	public class GInputInterfaceUser8 : GInputInterfaceBase, GInputInterface
	{
	}

	public class GInputInterfaceUser9 : GInputInterfaceBase, GInputInterface
	{
	}

	public class GInputInterfaceUser10 : GInputInterfaceBase, GInputInterface
	{
	}

	public class GInputInterfaceUser11 : GInputInterfaceBase, GInputInterface
	{
	}

	public class GInputInterfaceUser12 : GInputInterfaceBase, GInputInterface
	{
	}

	public class GInputInterfaceUser13 : GInputInterfaceBase, GInputInterface
	{
	}

	public class GInputInterfaceUser14 : GInputInterfaceBase, GInputInterface
	{
	}

	public class GInputInterfaceUser15 : GInputInterfaceBase, GInputInterface
	{
	}
}
