using System;
using System.Text;

namespace GApiWrapper
{
    public class G_Common
    {
        /// <summary>
        /// The native return code goes to the shared error handler, which checks for failure.
        /// </summary>
        public static void InitInterface(UInt32 portHandle)
        {
            UInt32 apiRetVal = NativeMethods.G_Common_InitInterface(portHandle);
            NativeMethods.GApiWrapper_Internal_ErrorHandler(portHandle, apiRetVal);
        }

        /// <summary>
        /// Line based: version, build date, build time, feature code, then further lines.
        /// </summary>
        public static void GetFirmwareVersion(UInt32 portHandle, out String version)
        {
            StringBuilder text = new StringBuilder(1024);
            UInt32 apiRetVal = NativeMethods.G_Common_GetFirmwareVersion(portHandle, text, (UInt32)text.Capacity);
            NativeMethods.GApiWrapper_Internal_ErrorHandler(portHandle, apiRetVal);
            version = text.ToString();
        }

        /// <summary>
        /// In degree Celsius; a device without a sensor reports 0.
        /// </summary>
        public static void GetTemperature(UInt32 portHandle, out float coreTemperature, out float coreTemperatureMax, out float coreTemperatureMin, out float boardTemperature)
        {
            UInt32 apiRetVal = NativeMethods.G_Common_GetTemperature(portHandle, out coreTemperature, out coreTemperatureMax, out coreTemperatureMin, out boardTemperature);
            NativeMethods.GApiWrapper_Internal_ErrorHandler(portHandle, apiRetVal);
        }

        /// <summary>
        /// The address is in network byte order, first octet in the lowest byte.
        /// </summary>
        public static void Ethernet_IpAddress_Set(UInt32 portHandle, UInt32 ipAddress)
        {
            UInt32 apiRetVal = NativeMethods.G_Common_Ethernet_IpAddress_Set(portHandle, ipAddress);
            NativeMethods.GApiWrapper_Internal_ErrorHandler(portHandle, apiRetVal);
        }

        public static void Ethernet_SubNetMask_Set(UInt32 portHandle, UInt32 subNetMask)
        {
            UInt32 apiRetVal = NativeMethods.G_Common_Ethernet_SubNetMask_Set(portHandle, subNetMask);
            NativeMethods.GApiWrapper_Internal_ErrorHandler(portHandle, apiRetVal);
        }

        public static void Ethernet_DefaultGateway_Set(UInt32 portHandle, UInt32 defaultGateway)
        {
            UInt32 apiRetVal = NativeMethods.G_Common_Ethernet_DefaultGateway_Set(portHandle, defaultGateway);
            NativeMethods.GApiWrapper_Internal_ErrorHandler(portHandle, apiRetVal);
        }

        /// <summary>
        /// The device checks the new code against its licence and refuses a code it does not
        /// accept.
        /// </summary>
        public static void FeatureCode_Set(UInt32 portHandle, String featureCode)
        {
            UInt32 apiRetVal = NativeMethods.G_Common_FeatureCode_Set(portHandle, featureCode);
            NativeMethods.GApiWrapper_Internal_ErrorHandler(portHandle, apiRetVal);
        }
    }
}
