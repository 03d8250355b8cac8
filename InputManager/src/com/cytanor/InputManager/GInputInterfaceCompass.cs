/*
 * Declares a compass interface type that adds nothing beyond a constructor calling
 * GInputInterfaceBase.
 */
using UnityEngine;

namespace com.cytanor.InputManager
{
    public class GInputInterfaceCompass : GInputInterfaceBase, GInputInterface
    {

        // ######################################
        // ### Constructor
        // ######################################
        public GInputInterfaceCompass()
            : base()
        {
        }

    }

}
