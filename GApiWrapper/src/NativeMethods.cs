/*
 * Maps the native G_Api library into managed code. Two explicit-layout structs mirror native
 * records byte by byte, and NativeMethods declares the extern entry points, grouped by area:
 * interface handling, common device calls, resistors, flasher and LVDS. A caller opens a port with
 * G_OpenInterface, passes the returned handle to the per-device calls and ends with
 * G_CloseInterface. Status codes from those calls go to GApiWrapper_Internal_ErrorHandler, which
 * turns any nonzero code into a GApiErrorException carrying the text G_GetErrorText reports for
 * the same port.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace GApiWrapper
{
    /// <summary>
    /// One 40-byte native interface record, laid out as Interface_TranslateInterfaceData reads it.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 40)]
    internal struct G_InterfaceData_t
    {
        [FieldOffset(0)] public byte InterfaceType;
        /// <summary>
        /// Bytes 8 to 39 have no managed field, yet Size = 40 keeps the record at 40 bytes, so a
        /// pointer or array of these records steps through native memory 40 bytes at a time.
        /// </summary>
        [FieldOffset(4)] public Int32 HostInterfaceType;
    }

    /// <summary>
    /// The native interface info that Interface_TranslateInterfaceInfo_Managed2Native writes: the
    /// common part up to offset 8, then at most 12 bytes that depend on the layout.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 20)]
    internal struct G_InterfaceInfo_t
    {
        /// <summary>
        /// The bytes from offset 8 to 19 have no managed field, so setting only these two fields
        /// leaves them as they were, which is zero for a freshly created struct.
        /// </summary>
        [FieldOffset(0)] public Int32 HostInterfaceType;
        [FieldOffset(6)] public UInt16 Flags;
    }

    /// <summary>
    /// P/Invoke layer to the native library G_Api: one extern a native function. Every function
    /// but the few that return a value directly returns 0 on success or an error code.
    /// </summary>
    internal static class NativeMethods
    {
        /// <summary>
        /// The name is given without an extension; the runtime's library probing adds the
        /// platform's file name decoration when it loads the library.
        /// </summary>
        private const string Lib = "G_Api";

        /// <summary>
        /// No CharSet is set on any import here, so every StringBuilder and string parameter is
        /// marshalled with the default ANSI conversion; size tells the native side how many
        /// characters the buffer can take.
        /// </summary>
        [DllImport(Lib)] internal static extern UInt32 G_GetErrorText(UInt32 portHandle, UInt32 errorCode, StringBuilder text, UInt32 size);
        [DllImport(Lib)] internal static extern UInt32 G_CloseInterface(UInt32 portHandle);
        /// <summary>
        /// interfaceInfo is a raw pointer, so the caller needs an unsafe context and a
        /// G_InterfaceInfo_t that stays in place for the call, such as a local or a fixed one.
        /// </summary>
        [DllImport(Lib)] internal static extern unsafe UInt32 G_OpenInterface(UInt32 flags, G_InterfaceInfo_t* interfaceInfo, out UInt32 portHandle);
        /// <summary>
        /// The list calls write into the caller's block of 40-byte records and return a count
        /// through number.
        /// </summary>
        [DllImport(Lib)] internal static extern unsafe UInt32 G_Interface_GetInterfaceList_PciPxi(G_InterfaceData_t* interfaceData, UInt32 maxNumber, out UInt32 number);
        [DllImport(Lib)] internal static extern unsafe UInt32 G_Interface_GetInterfaceList_Usb(G_InterfaceData_t* interfaceData, UInt32 maxNumber, out UInt32 number);
        [DllImport(Lib)] internal static extern unsafe UInt32 G_Interface_GetInterfaceList_Ethernet(G_InterfaceData_t* interfaceData, UInt32 maxNumber, out UInt32 number);
        /// <summary>
        /// comPorts is a blittable array, so the marshaller pins it and passes a pointer to its
        /// first element.
        /// </summary>
        [DllImport(Lib)] internal static extern unsafe UInt32 G_Interface_GetInterfaceList_Serial(byte[] comPorts, UInt32 numberOfComPorts, G_InterfaceData_t* interfaceData, UInt32 maxNumber, out UInt32 number);
        [DllImport(Lib)] internal static extern UInt32 G_Interface_GetSerialNumber(UInt32 portHandle, out UInt32 serialNumber);
        [DllImport(Lib)] internal static extern UInt32 G_InterfaceConfig_GetInstallDir(StringBuilder path, UInt32 size);
        [DllImport(Lib)] internal static extern UInt32 G_InterfaceConfig_GetConfigFilePath(StringBuilder path, UInt32 size);
        [DllImport(Lib)] internal static extern UInt32 G_GetFirmwarePackageVersion_Tested(out UInt32 major, out UInt32 minor, out UInt32 build);
        [DllImport(Lib)] internal static extern UInt32 G_GetFirmwarePackageVersion_Installed(out UInt32 major, out UInt32 minor, out UInt32 build);
        /// <summary>
        /// Both UInt32 arrays are blittable and pinned for the call, so values the native side
        /// writes into them appear in the managed arrays.
        /// </summary>
        [DllImport(Lib)] internal static extern UInt32 G_Ethernet_GetNetworkAdapterInfo(UInt32[] ipAddresses, UInt32[] subNetMasks, UInt32 maxNumber, out UInt32 number);
        [DllImport(Lib)] internal static extern UInt32 G_Serial_GetComPorts(byte[] comPorts, UInt32 maxNumber, out UInt32 number);
        [DllImport(Lib)] internal static extern UInt32 G_PcieDma_GetBusData(UInt32 portHandle, out byte linkCapabilitySpeed, out byte linkCapabilityLanes, out byte linkStatusSpeed, out byte linkStatusLanes);
        [DllImport(Lib)] internal static extern UInt32 G_Fpga_ReadVhdlDesignVersion(UInt32 portHandle, out UInt32 version);

        [DllImport(Lib)] internal static extern UInt32 G_Common_InitInterface(UInt32 portHandle);
        [DllImport(Lib)] internal static extern UInt32 G_Common_GetFirmwareVersion(UInt32 portHandle, StringBuilder version, UInt32 size);
        [DllImport(Lib)] internal static extern UInt32 G_Common_GetTemperature(UInt32 portHandle, out float coreTemperature, out float coreTemperatureMax, out float coreTemperatureMin, out float boardTemperature);
        [DllImport(Lib)] internal static extern UInt32 G_Common_Ethernet_IpAddress_Set(UInt32 portHandle, UInt32 ipAddress);
        [DllImport(Lib)] internal static extern UInt32 G_Common_Ethernet_SubNetMask_Set(UInt32 portHandle, UInt32 subNetMask);
        [DllImport(Lib)] internal static extern UInt32 G_Common_Ethernet_DefaultGateway_Set(UInt32 portHandle, UInt32 defaultGateway);
        [DllImport(Lib)] internal static extern UInt32 G_Common_FeatureCode_Set(UInt32 portHandle, string featureCode);

        /// <summary>
        /// Returns the count itself instead of a status code, so passing its result to
        /// GApiWrapper_Internal_ErrorHandler would treat any count above zero, such as 16, as error
        /// code 16 and throw.
        /// </summary>
        [DllImport(Lib)] internal static extern UInt32 G_Resistors_GetNumberOfResistors(UInt32 portHandle);

        [DllImport(Lib)] internal static extern UInt32 G_Flasher_ResetController(UInt32 portHandle, byte mode, byte checkForSuccess);
        /// <summary>
        /// progress is marshalled to a native function pointer; the delegate must stay reachable
        /// for as long as the native side may still call it.
        /// </summary>
        [DllImport(Lib)] internal static extern UInt32 G_Flasher_FlashFirmware(UInt32 portHandle, string fileName, G_Flasher.ProgressCallback progress);

        [DllImport(Lib)] internal static extern byte G_Lvds_IsGrabber(UInt32 portHandle);
        [DllImport(Lib)] internal static extern byte G_Lvds_IsGenerator(UInt32 portHandle);
        [DllImport(Lib)] internal static extern UInt32 G_Lvds_Common_Property_GetById(UInt32 portHandle, UInt32 propertyId, out UInt32 value);
        [DllImport(Lib)] internal static extern UInt32 G_Lvds_Common_SerDes_Get(UInt32 portHandle, out byte serDes);
        [DllImport(Lib)] internal static extern UInt32 G_Lvds_FrameGrabber1_GetHardwareInfo(UInt32 portHandle, out UInt32 fpgaVersion, out UInt32 hardwareVersion, out byte deserializer, out byte lockState);
        [DllImport(Lib)] internal static extern UInt32 G_Lvds_FrameGenerator_GetHardwareInfo(UInt32 portHandle, UInt32[] timing, out UInt16 fpgaVersion, out byte serializer);

        /// <summary>
        /// 0 passes; any other code throws GApiErrorException with the native error text.
        /// </summary>
        internal static void GApiWrapper_Internal_ErrorHandler(UInt32 portHandle, UInt32 apiRetVal)
        {
            if (apiRetVal == 0)
            {
                return;
            }
            // Capacity 512 caps the message text; Capacity is passed as the size, so the buffer
            // and the length the native side sees agree.
            StringBuilder text = new StringBuilder(512);
            // The return code of the text lookup is not checked; the exception carries whatever
            // the buffer holds afterwards.
            G_GetErrorText(portHandle, apiRetVal, text, (UInt32)text.Capacity);
            throw new GApiErrorException(text.ToString());
        }
    }
}
