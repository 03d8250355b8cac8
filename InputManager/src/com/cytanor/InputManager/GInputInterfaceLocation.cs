/*
 * Declares a location interface type and three subclasses: GInputInterfaceLocationAltitude,
 * GInputInterfaceLocationLatitude and GInputInterfaceLongitude. Each defines only a constructor
 * that calls its base. Any behavior therefore comes from GInputInterfaceBase.
 */
using UnityEngine;

namespace com.cytanor.InputManager
{
	public class GInputInterfaceLocation : GInputInterfaceBase, GInputInterface
	{

		// ######################################
		// ### Constructor
		// ######################################
		public GInputInterfaceLocation()
			: base()
		{
		}

	}

	/// <summary>
	/// Like its siblings, adds no members beyond its constructor.
	/// </summary>
	public class GInputInterfaceLocationAltitude : GInputInterfaceLocation, GInputInterface
	{
		// ######################################
		// ### Constructor
		// ######################################
		public GInputInterfaceLocationAltitude()
			: base()
		{
		}

	}


	public class GInputInterfaceLocationLatitude : GInputInterfaceLocation, GInputInterface
	{
		// ######################################
		// ### Constructor
		// ######################################
		public GInputInterfaceLocationLatitude()
			: base()
		{
		}
	}


	public class GInputInterfaceLongitude : GInputInterfaceLocation, GInputInterface
	{
		// ######################################
		// ### Constructor
		// ######################################
		public GInputInterfaceLongitude()
			: base()
		{
		}
	}

}
