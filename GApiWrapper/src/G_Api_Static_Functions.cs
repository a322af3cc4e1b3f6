/*
 * Wraps the native calls that list, open and close interfaces, and that query install paths,
 * firmware package versions, network adapters, COM ports and PCIe bus data. Each public method
 * calls one native function, hands its return code to the shared error handler, then turns the
 * native output into managed values. Interface records travel in both directions as raw bytes at
 * fixed offsets: Interface_TranslateInterfaceInfo_Managed2Native packs the open request, and
 * Interface_TranslateInterfaceData unpacks the found-interface records. The PCI/PXI, USB, Ethernet
 * and serial list variants share one stack-buffer routine, driven by a delegate.
 */
using System;
using GApiWrapper;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace GApiWrapper
{
    public partial class G_Api
    {
        #region Auxiliary Functions

        /// <summary>
        /// Unpacks numberOfInterfaces native records, 40 bytes apart, into new InterfaceData
        /// objects, reading each field at a fixed byte offset from the record start. A count of 0
        /// yields an empty list. Example: the third record starts at byte 80, so its serial is read
        /// at 88 and its TCP port at 100.
        /// </summary>
        unsafe static private void Interface_TranslateInterfaceData(G_InterfaceData_t* interfaceData, uint numberOfInterfaces, out List<InterfaceData> interfaceList)
        {
            // Initialize list
            interfaceList = new List<InterfaceData>((int)numberOfInterfaces);

            // For all interface data objects ...
            if (0 < numberOfInterfaces)
            {
                // A byte pointer makes every offset below a byte offset rather than a multiple of
                // the record type's size.
                var ptr = (byte*)interfaceData;

                // Runs once per record. The decrement comes after the first pass, so the enclosing
                // check is what keeps a zero count out of the loop.
                do
                {
                    // Create empty interface data object
                    InterfaceData nextData = new InterfaceData();

                    // Transfer all members
                    nextData.InterfaceType = (InterfaceType)(*ptr);
                    nextData.ControllerNumber = *(ptr + 1);
                    nextData.InterfaceNumber = *(ptr + 2);
                    nextData.HostCommunicationType = (HostCommunicationType)(*(ptr + 3));
                    nextData.HostInterfaceType = (HostInterfaceType)(*(Int32*)(ptr + 4));
                    nextData.Serial = *(UInt32*)(ptr + 8);
                    nextData.DeviceIndex = *(UInt32*)(ptr + 12);
                    nextData.IpAddress = *(UInt32*)(ptr + 16);
                    nextData.TcpPort = *(UInt16*)(ptr + 20);
                    // Byte 22 holds the port number; byte 23 is skipped before the next 32-bit
                    // field at 24.
                    nextData.PortNumber = *(ptr + 22);
                    nextData.SubNetMask = *(UInt32*)(ptr + 24);
                    nextData.HostSerial = *(UInt32*)(ptr + 28);
                    // Bytes 36 to 39 of each record are not read.
                    nextData.DefaultGateway = *(UInt32*)(ptr + 32);

                    // Add object to list
                    interfaceList.Add(nextData);

                    // Go to start of next data object in array
                    ptr += 40;

                } while (0 < --numberOfInterfaces);
            }
        }


        /// <summary>
        /// Packs the open request into the native structure as raw bytes. It writes a common header
        /// (host interface type as 32 bits at 0, controller at 4, interface at 5, 16-bit flags at
        /// 6), then a layout from offset 8 that depends on the host type and flags. Bytes it does
        /// not write keep whatever the caller's structure held.
        /// </summary>
        unsafe private static void Interface_TranslateInterfaceInfo_Managed2Native(InterfaceInfo managedInterfaceInfo, G_InterfaceInfo_t* nativeInterfaceInfo)
        {
            byte* nativeBytes = (byte*)nativeInterfaceInfo;

            *(Int32*)(nativeBytes + 0) = (Int32)managedInterfaceInfo.HostInterfaceType;
            *(nativeBytes + 4) = managedInterfaceInfo.ControllerNumber;
            *(nativeBytes + 5) = managedInterfaceInfo.InterfaceNumber;
            // Narrowing to 16 bits drops any bit above 0xFFFF; every defined flag fits.
            UInt16 flags = (UInt16)managedInterfaceInfo.Flags;
            *(UInt16*)(nativeBytes + 6) = flags;

            HostInterfaceType hostInterfaceType = managedInterfaceInfo.HostInterfaceType;

            // Ethernet layout: the port goes at 8, then two zero bytes, then the IP address at 12,
            // and IP_ADDRESS_IN_BYTES is added to the flags. Example: Flags ETHERNET (0x4) is
            // written as 0x5. This branch is checked first, so HostInterfaceType.Ethernet wins
            // even when USB_OVER_ETHERNET is set.
            if (hostInterfaceType == HostInterfaceType.Ethernet || ((flags & (int)InterfaceInfo_Flags.ETHERNET) != 0 && (flags & (int)InterfaceInfo_Flags.USB_OVER_ETHERNET) == 0))
            {
                // Ethernet: TCP port and IP address
                *(UInt16*)(nativeBytes + 6) = (UInt16)(flags | (int)InterfaceInfo_Flags.IP_ADDRESS_IN_BYTES);
                *(UInt16*)(nativeBytes + 8) = managedInterfaceInfo.TcpPort;
                *(nativeBytes + 10) = 0;
                *(nativeBytes + 11) = 0;
                *(Int32*)(nativeBytes + 12) = (Int32)managedInterfaceInfo.IpAddress;
            }
            else if ((flags & (int)InterfaceInfo_Flags.USB_OVER_ETHERNET) != 0)
            {
                // USB over Ethernet: card number, TCP port and IP address
                *(UInt16*)(nativeBytes + 6) = (UInt16)(flags | (int)InterfaceInfo_Flags.IP_ADDRESS_IN_BYTES);
                *(Int32*)(nativeBytes + 8) = (Int32)managedInterfaceInfo.CardNumber;
                *(UInt16*)(nativeBytes + 12) = managedInterfaceInfo.TcpPort;
                *(nativeBytes + 14) = 0;
                *(nativeBytes + 15) = 0;
                *(Int32*)(nativeBytes + 16) = (Int32)managedInterfaceInfo.IpAddress;
            }
            else
            {
                // Plain layout: the two APIX2 types put the one-byte port number at 8, and every
                // other type puts the 32-bit card number at 8.
                switch (hostInterfaceType)
                {
                    case HostInterfaceType.APIX2_ADK__TX:
                    case HostInterfaceType.APIX2_ADK__RX:
                        *(nativeBytes + 8) = managedInterfaceInfo.PortNumber;
                        break;
                    default:
                        *(Int32*)(nativeBytes + 8) = (Int32)managedInterfaceInfo.CardNumber;
                        break;
                }
            }
        }


        /// <summary>
        /// Maps a native link-speed code to Gbit/s; code 3 gives 8.0. NOT_AVAILABLE,
        /// PCIE__LINK_SPEED__UNKNOWN and any byte outside 0 to 5 all give 0.0.
        /// </summary>
        private static void PcieDma_TranslateLinkSpeed(byte apiLinkSpeed, out float number)
        {
            switch (apiLinkSpeed)
            {
                case (byte)Pcie_LinkSpeed.PCIE__LINK_SPEED__2_5_GBIT:
                    number = 2.5f;
                    return;
                case (byte)Pcie_LinkSpeed.PCIE__LINK_SPEED__5_GBIT:
                    number = 5.0f;
                    return;
                case (byte)Pcie_LinkSpeed.PCIE__LINK_SPEED__8_GBIT:
                    number = 8.0f;
                    return;
                case (byte)Pcie_LinkSpeed.PCIE__LINK_SPEED__16_GBIT:
                    number = 16.0f;
                    return;
                default:
                    number = 0.0f;
                    return;
            }
        }

        #endregion Auxiliary Functions


        /// <summary>
        /// A handle equal to InvalidPortHandle is skipped without any native call. Any other handle
        /// is closed, and the result goes through the error handler together with that handle.
        /// </summary>
        public static void CloseInterface(UInt32 portHandle)
        {
            // If port is valid
            if (portHandle != InvalidPortHandle)
            {
                // Close interface
                UInt32 apiRetVal = NativeMethods.G_CloseInterface(portHandle);

                NativeMethods.GApiWrapper_Internal_ErrorHandler(portHandle, apiRetVal);
            }
        }

        /// <summary>
        /// The managed info is translated into the native layout before the call.
        /// </summary>
        unsafe public static void OpenInterface(OpenInterface_CmdFlags cmdFlags, InterfaceInfo interfaceInfo, out UInt32 portHandle)
        {
            // new on a struct zeroes it, so bytes the packer does not write, such as 9 to 15 in
            // the APIX2 layout, go out as zero.
            G_InterfaceInfo_t nativeInfo = new G_InterfaceInfo_t();
            Interface_TranslateInterfaceInfo_Managed2Native(interfaceInfo, &nativeInfo);
            UInt32 apiRetVal = NativeMethods.G_OpenInterface((UInt32)cmdFlags, &nativeInfo, out portHandle);
            // No port exists yet, so the error handler gets InvalidPortHandle.
            NativeMethods.GApiWrapper_Internal_ErrorHandler(InvalidPortHandle, apiRetVal);
        }

        /// <summary>
        /// Capacity of every fixed buffer here: interface records, adapter addresses and COM ports.
        /// </summary>
        private const int MaxNumberOfInterfaces = 256;

        /// <summary>
        /// Shape shared by the native list functions, so that one routine can own the buffer for
        /// all of them.
        /// </summary>
        private unsafe delegate UInt32 GetInterfaceList(G_InterfaceData_t* interfaceData, UInt32 maxNumber, out UInt32 number);

        unsafe private static void Interface_GetInterfaceList(GetInterfaceList nativeList, ref List<InterfaceData> interfaceList)
        {
            // The buffer lives on the stack and is gone after return, which is why the translation
            // happens inside this method.
            G_InterfaceData_t* interfaceData = stackalloc G_InterfaceData_t[MaxNumberOfInterfaces];
            UInt32 number;
            UInt32 apiRetVal = nativeList(interfaceData, MaxNumberOfInterfaces, out number);
            NativeMethods.GApiWrapper_Internal_ErrorHandler(InvalidPortHandle, apiRetVal);
            // The translated list replaces whatever list the caller passed in.
            Interface_TranslateInterfaceData(interfaceData, number, out interfaceList);
        }

        unsafe public static void Interface_GetInterfaceList_PciPxi(ref List<InterfaceData> interfaceList)
        {
            Interface_GetInterfaceList(NativeMethods.G_Interface_GetInterfaceList_PciPxi, ref interfaceList);
        }

        unsafe public static void Interface_GetInterfaceList_Usb(ref List<InterfaceData> interfaceList)
        {
            Interface_GetInterfaceList(NativeMethods.G_Interface_GetInterfaceList_Usb, ref interfaceList);
        }

        /// <summary>
        /// The native side scans as the explorer's g_settings.xml says (scan mode, IP list and
        /// network adapters). Devices hosted by an Ethernet device are listed too.
        /// </summary>
        unsafe public static void Interface_GetInterfaceList_Ethernet(ref List<InterfaceData> interfaceList)
        {
            Interface_GetInterfaceList(NativeMethods.G_Interface_GetInterfaceList_Ethernet, ref interfaceList);
        }

        unsafe public static void Interface_GetInterfaceList_Serial(List<byte> comPorts, ref List<InterfaceData> interfaceList)
        {
            byte[] ports = comPorts.ToArray();
            // The lambda fixes the COM port array and its length, so the serial call fits the
            // shared delegate shape.
            Interface_GetInterfaceList((G_InterfaceData_t* interfaceData, UInt32 maxNumber, out UInt32 number) =>
                NativeMethods.G_Interface_GetInterfaceList_Serial(ports, (UInt32)ports.Length, interfaceData, maxNumber, out number), ref interfaceList);
        }

        public static void Interface_GetSerialNumber(UInt32 portHandle, ref UInt32 serialNumber)
        {
            // serialNumber is passed as out, so its incoming value is overwritten.
            UInt32 apiRetVal = NativeMethods.G_Interface_GetSerialNumber(portHandle, out serialNumber);
            NativeMethods.GApiWrapper_Internal_ErrorHandler(portHandle, apiRetVal);
        }

        public static void InterfaceConfig_GetInstallDir(out String installDir)
        {
            // The capacity, 1024, is passed as the buffer size, and the text is read only after
            // the error handler has run.
            StringBuilder path = new StringBuilder(1024);
            UInt32 apiRetVal = NativeMethods.G_InterfaceConfig_GetInstallDir(path, (UInt32)path.Capacity);
            NativeMethods.GApiWrapper_Internal_ErrorHandler(InvalidPortHandle, apiRetVal);
            installDir = path.ToString();
        }

        public static void InterfaceConfig_GetConfigFilePath(ref String configFilePath)
        {
            StringBuilder path = new StringBuilder(1024);
            UInt32 apiRetVal = NativeMethods.G_InterfaceConfig_GetConfigFilePath(path, (UInt32)path.Capacity);
            NativeMethods.GApiWrapper_Internal_ErrorHandler(InvalidPortHandle, apiRetVal);
            configFilePath = path.ToString();
        }

        public static void GetFirmwarePackageVersion_Tested(out UInt32 major, out UInt32 minor, out UInt32 build)
        {
            UInt32 apiRetVal = NativeMethods.G_GetFirmwarePackageVersion_Tested(out major, out minor, out build);
            NativeMethods.GApiWrapper_Internal_ErrorHandler(InvalidPortHandle, apiRetVal);
        }

        public static void GetFirmwarePackageVersion_Installed(out UInt32 major, out UInt32 minor, out UInt32 build)
        {
            UInt32 apiRetVal = NativeMethods.G_GetFirmwarePackageVersion_Installed(out major, out minor, out build);
            NativeMethods.GApiWrapper_Internal_ErrorHandler(InvalidPortHandle, apiRetVal);
        }

        /// <summary>
        /// Addresses and masks come in network byte order, first octet in the lowest byte.
        /// </summary>
        public static void Ethernet_GetNetworkAdapterInfo(out List<Ethernet_AdapterInfo> adapters)
        {
            // Parallel arrays: index i of both arrays describes the same adapter.
            UInt32[] ipAddresses = new UInt32[MaxNumberOfInterfaces];
            UInt32[] subNetMasks = new UInt32[MaxNumberOfInterfaces];
            UInt32 number;
            UInt32 apiRetVal = NativeMethods.G_Ethernet_GetNetworkAdapterInfo(ipAddresses, subNetMasks, MaxNumberOfInterfaces, out number);
            NativeMethods.GApiWrapper_Internal_ErrorHandler(InvalidPortHandle, apiRetVal);
            adapters = new List<Ethernet_AdapterInfo>((int)number);
            for (int i = 0; i < number; i++)
            {
                adapters.Add(new Ethernet_AdapterInfo { IpAddress = ipAddresses[i], SubNetMask = subNetMasks[i] });
            }
        }

        public static void Serial_GetComPorts(out List<byte> comPorts)
        {
            byte[] ports = new byte[MaxNumberOfInterfaces];
            UInt32 number;
            UInt32 apiRetVal = NativeMethods.G_Serial_GetComPorts(ports, MaxNumberOfInterfaces, out number);
            NativeMethods.GApiWrapper_Internal_ErrorHandler(InvalidPortHandle, apiRetVal);
            // Only the first number bytes are kept; the rest of the 256-byte buffer is dropped.
            comPorts = new List<byte>(ports).GetRange(0, (int)number);
        }

        /// <summary>
        /// busData must already exist, because the native call writes the lane counts straight into
        /// its fields. Example: capability code 3 and status code 1 give 8.0 and 2.5.
        /// </summary>
        public static void PcieDma_GetBusData(UInt32 portHandle, ref PcieDma_GetBusData_Rsp busData)
        {
            byte capabilitySpeed, statusSpeed;
            UInt32 apiRetVal = NativeMethods.G_PcieDma_GetBusData(portHandle, out capabilitySpeed, out busData.LinkCapability_Lanes, out statusSpeed, out busData.LinkStatus_Lanes);
            NativeMethods.GApiWrapper_Internal_ErrorHandler(portHandle, apiRetVal);
            PcieDma_TranslateLinkSpeed(capabilitySpeed, out busData.LinkCapability_Speed);
            PcieDma_TranslateLinkSpeed(statusSpeed, out busData.LinkStatus_Speed);
        }

        public static void Fpga_ReadVhdlDesignVersion(UInt32 portHandle, out UInt32 version)
        {
            UInt32 apiRetVal = NativeMethods.G_Fpga_ReadVhdlDesignVersion(portHandle, out version);
            NativeMethods.GApiWrapper_Internal_ErrorHandler(portHandle, apiRetVal);
        }
    }
}
