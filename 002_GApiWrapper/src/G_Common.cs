using System;

namespace GApiWrapper
{
    public class G_Common
    {
        /// <summary>
        /// The native return code goes to the shared error handler, which checks for failure.
        /// </summary>
        public static void InitInterface(UInt32 portHandle)
        {
            UInt32 apiRetVal = Module1.G_Common_InitInterface(portHandle);
            Module1.GApiWrapper_Internal_ErrorHandler(portHandle, apiRetVal);
            return;
        }
    }
}
