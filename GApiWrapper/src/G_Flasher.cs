using System;
using System.Runtime.InteropServices;


namespace GApiWrapper
{
    public class G_Flasher
    {
        #region Prototypes

        public delegate void ProgressCallback(byte percentage, string message);

        #endregion


        public enum ResetController_Mode : int
        {
            START_BOOTLOADER = 0x00,
            SOFTWARE_RESET = 0x01,
            Soft = SOFTWARE_RESET
        }

        /// <summary>
        /// Mode is narrowed to a byte, and checkForSuccess is passed as 1 or 0. The return code
        /// goes to the shared error handler.
        /// </summary>
        public static void ResetController(UInt32 portHandle, ResetController_Mode mode, [MarshalAs(UnmanagedType.U1)]bool checkForSuccess)
        {
            UInt32 apiRetVal = NativeMethods.G_Flasher_ResetController(portHandle, (byte)mode, checkForSuccess ? (byte)1 : (byte)0);
            NativeMethods.GApiWrapper_Internal_ErrorHandler(portHandle, apiRetVal);
        }

        /// <summary>
        /// Sends the update file to the device, reporting progress through the callback. The
        /// device refuses a file made for another device type.
        /// </summary>
        public static void FlashFirmware(UInt32 portHandle, string fileName, ProgressCallback progress)
        {
            UInt32 apiRetVal = NativeMethods.G_Flasher_FlashFirmware(portHandle, fileName, progress);
            NativeMethods.GApiWrapper_Internal_ErrorHandler(portHandle, apiRetVal);
        }
    }
}
