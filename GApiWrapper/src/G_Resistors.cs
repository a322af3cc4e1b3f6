/*
 * Reads the resistor count for a port, taking the native call's return value directly as the
 * count.
 */
using System;

namespace GApiWrapper
{
    public class G_Resistors
    {
        #region Functions
        public static void GetNumberOfResistors(UInt32 portHandle, out UInt32 numberOfResistors)
        {
            numberOfResistors = NativeMethods.G_Resistors_GetNumberOfResistors(portHandle);
        }
        #endregion Functions
    }
}
