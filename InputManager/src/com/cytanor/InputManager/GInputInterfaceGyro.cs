/*
 * Declares a gyro interface type and four subclasses for the W, X, Y and Z components. Each class
 * defines only a constructor that calls its base. No reading or configuration code is declared
 * here, so the subclasses differ from one another by their type alone, and whatever they do comes
 * from GInputInterfaceBase.
 */
using UnityEngine;

namespace com.cytanor.InputManager
{
	public class GInputInterfaceGyro : GInputInterfaceBase, GInputInterface
	{

		// ######################################
		// ### Constructor
		// ######################################
		public GInputInterfaceGyro()
			: base()
		{
		}

    }

	/// <summary>
	/// Adds no members beyond its constructor.
	/// </summary>
	public class GInputInterfaceGyroW : GInputInterfaceGyro, GInputInterface
	{
		
		// ######################################
		// ### Constructor
		// ######################################
		public GInputInterfaceGyroW()
			: base()
		{
		}

	}

	public class GInputInterfaceGyroX : GInputInterfaceGyro, GInputInterface
	{
		
		// ######################################
		// ### Constructor
		// ######################################
		public GInputInterfaceGyroX()
			: base()
		{
		}

	}


	public class GInputInterfaceGyroY : GInputInterfaceGyro, GInputInterface
	{
		
		// ######################################
		// ### Constructor
		// ######################################
		public GInputInterfaceGyroY()
			: base()
		{
		}

    }


	public class GInputInterfaceGyroZ : GInputInterfaceGyro, GInputInterface
	{
		
		// ######################################
		// ### Constructor
		// ######################################
		public GInputInterfaceGyroZ()
			: base()
		{
		}

	}

}
