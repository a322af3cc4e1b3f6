using System;
using System.ComponentModel;

namespace GApiWrapper
{
    public partial class G_Api
    {
        /// <summary>
        /// CloseInterface treats a handle equal to this value as not open and makes no native call
        /// for it.
        /// </summary>
        public static uint InvalidPortHandle = 0xff;


        /// <summary>
        /// The numeric values are exchanged with the native library as a 32-bit int, written at
        /// offset 0 of the native interface info and read from offset 4 of each interface record.
        /// Renumbering a member changes which card the native side sees. The Description texts are
        /// for display only.
        /// </summary>
        public enum HostInterfaceType : int
        {
            [Description("PCI 3051")]
            PCI3051 = 0,
            [Description("PXI 3051")]
            PXI3051 = 1,
            [Description("PCI 3052")]
            PCI3052 = 2,
            [Description("PXI 3052")]
            PXI3052 = 3,
            [Description("PCI 3060")]
            PCI3060 = 4,
            [Description("PXI 3060")]
            PXI3060 = 5,
            [Description("PCI 3072")]
            PCI3072 = 6,
            [Description("PXI 3072")]
            PXI3072 = 7,
            [Description("PCI 3080")]
            PCI3080 = 8,
            [Description("PXI 3080")]
            PXI3080 = 9,
            [Description("basic CAN")]
            basicCAN = 10,
            [Description("USB 3052")]
            USB3052 = 11,
            [Description("USB 3060")]
            USB3060 = 12,
            [Description("basic LIN")]
            basicLIN = 13,
            [Description("USB 3072")]
            USB3072 = 14,
            [Description("basic CAR")]
            basicCAR = 15,
            [Description("USB 3080")]
            USB3080 = 16,
            [Description("smartCAR")]
            smartCAR = 17,
            [Description("Ethernet")]
            Ethernet = 18,
            [Description("USB 4120")]
            USB4120 = 19,
            [Description("PCI 3090")]
            PCI3090 = 20,
            [Description("PXI 3090")]
            PXI3090 = 21,
            [Description("PXI 6153")]
            PXI6153 = 22,
            [Description("USB 6153")]
            USB6153 = 23,
            [Description("PXI 6173")]
            PXI6173 = 24,
            [Description("USB 6173")]
            USB6173 = 25,
            [Description("PXI 6191")]
            PXI6191 = 26,
            [Description("USB 6191")]
            USB6191 = 27,
            [Description("USB 3085")]
            USB3085 = 28,
            [Description("PXI 6181")]
            PXI6181 = 29,
            [Description("USB 6181")]
            USB6181 = 30,
            [Description("basic CAN 61 Plus")]
            basicCAN61PLUS = 31,
            [Description("magicCAR3")]
            magicCAR3 = 32,
            [Description("USB 4009")]
            USB4009 = 33,
            [Description("PXI 6100")]
            PXI6100 = 34,
            [Description("PXI 3078")]
            PXI3078 = 35,
            [Description("USB 3132")]
            USB3132 = 36,
            [Description("USB 3116")]
            USB3116 = 37,
            [Description("PXI 6161")]
            PXI6161 = 38,
            [Description("USB 4115")]
            USB4115 = 39,
            [Description("USB 6161")]
            USB6161 = 40,
            [Description("basic MOST 6161")]
            basicMOST6161 = 41,
            [Description("USB 4112")]
            USB4112 = 42,
            [Description("USB 4113")]
            USB4113 = 43,
            [Description("basic CAN 6153")]
            basicCAN6153 = 44,
            [Description("basic LIN 6173")]
            basicLIN6173 = 45,
            [Description("basic CAR 6181")]
            basicCAR6181 = 46,
            [Description("basic FLEX 6191")]
            basicFLEX6191 = 47,
            [Description("PCI 6153")]
            PCI6153 = 48,
            [Description("PCI 6173")]
            PCI6173 = 49,
            [Description("PCI 6181")]
            PCI6181 = 50,
            [Description("PCI 6191")]
            PCI6191 = 51,
            [Description("Hub4x")]
            HUB4X = 52,
            [Description("APIX2 ADK Tx")]
            APIX2_ADK__TX = 53,
            [Description("APIX2 ADK Rx")]
            APIX2_ADK__RX = 54,
            [Description("basic CON 4121 Video Dragon")]
            basicCON4121 = 55,
            [Description("PXI 4112")]
            PXI4112 = 56,
            [Description("PXI 4113")]
            PXI4113 = 57,
            [Description("ETH 3030")]
            ETH3030 = 58,
            [Description("ETH 3116")]
            ETH3116 = 59,
            [Description("ETH 3118")]
            ETH3118 = 60,
            [Description("ETH 3132")]
            ETH3132 = 61,
            [Description("ETH 3164")]
            ETH3164 = 62,
            [Description("ETH 31128")]
            ETH31128 = 63,
            [Description("PXI 3116")]
            PXI3116 = 64,
            [Description("PXI 3118")]
            PXI3118 = 65,
            [Description("PXI 3132")]
            PXI3132 = 66,
            [Description("PXI 3164")]
            PXI3164 = 67,
            [Description("PXI 31128")]
            PXI31128 = 68,
            [Description("USB 3118")]
            USB3118 = 69,
            [Description("USB 31128")]
            USB31128 = 70,
            [Description("USB 3164")]
            USB3164 = 71,
            [Description("PXI 6141")]
            PXI6141 = 72,
            [Description("PXI 4009")]
            PXI4009 = 73,
            [Description("GCAR 6282")]
            GCAR6282 = 74,
            [Description("ETH 4045")]
            ETH4045 = 75,
            [Description("ETH 4009")]
            ETH4009 = 76,
            [Description("ETH 3100")]
            ETH3100 = 77,
            [Description("GPCIe6222")]
            GPCIE6222 = 78,
            [Description("GPCIe6281")]
            GPCIE6281 = 79,
            [Description("GCAR 6222")]
            GCAR6222 = 80,
            [Description("GPXIe6222")]
            GPXIE6222 = 81,
            [Description("GPXIe6281")]
            GPXIE6281 = 82,
            [Description("GCAR 6281")]
            GCAR6281 = 83,
            [Description("GCAR 6223")]
            GCAR6223 = 84,
            [Description("GPCIe6241")]
            GPCIE6241 = 85,
            [Description("GPXIe6241")]
            GPXIE6241 = 86,
            [Description("Unknown")]
            UNKNOWN = 87
        }



        /// <summary>
        /// UNKNOWN has no initializer and is declared first, so its value is 0. The other values
        /// are explicit, so the order of declaration does not matter. The native record holds this
        /// value in a single byte.
        /// </summary>
        public enum HostCommunicationType : int
        {
            UNKNOWN,
            PCI = 0x02,
            PXI = 0x01,
            USB = 0x03,
            ETHERNET = 0x04,
            USB_OVER_ETHERNET = 0x05,
            SERIAL = 0x06,
            PCIE = 0x07,
            PXIE = 0x08
        }



        /// <summary>
        /// The values are implicit and run from 0 (UNKNOWN) to 16 (CAN_STM). They are read from
        /// byte 0 of each native record, so inserting a member shifts every later value. New
        /// members can only be appended.
        /// </summary>
        public enum InterfaceType : int
        {
            UNKNOWN,
            BOOT_LOADER,
            SEQUENCE,
            IO,
            CAN,
            LIN,
            KLINE,
            MOST,
            LVDS,
            FLEXRAY,
            NET2RUN,
            USERCODE,
            FS,
            RESISTORS,
            ETHERNET,
            COMMON,
            CAN_STM
        }



        /// <summary>
        /// The native side receives these flags as 16 bits. ETHERNET without USB_OVER_ETHERNET
        /// selects the Ethernet layout, and USB_OVER_ETHERNET selects the card, port and address
        /// layout. In both network layouts IP_ADDRESS_IN_BYTES is added to the flags automatically.
        /// </summary>
        [FlagsAttribute]
        public enum InterfaceInfo_Flags : int
        {
            NONE = 0x0,
            IP_ADDRESS_IN_BYTES = 0x1,
            USB_OVER_ETHERNET = 0x2,
            ETHERNET = 0x4
        }


        /// <summary>
        /// This is managed input translated into the native interface info. Which fields are used
        /// depends on HostInterfaceType and Flags. Ethernet uses TcpPort and IpAddress. USB over
        /// Ethernet uses CardNumber, TcpPort and IpAddress. APIX2 ADK uses PortNumber. Every other
        /// type uses CardNumber.
        /// </summary>
        public class InterfaceInfo
        {
            public HostInterfaceType HostInterfaceType;
            public byte ControllerNumber;
            public byte InterfaceNumber;
            public InterfaceInfo_Flags Flags;
            public UInt32 CardNumber;
            public UInt16 TcpPort;
            public UInt32 IpAddress;
            public byte PortNumber;
        }


        /// <summary>
        /// One entry is filled from each 40-byte native interface record.
        /// </summary>
        public class InterfaceData
        {
            public InterfaceType InterfaceType;
            public byte ControllerNumber;
            public byte InterfaceNumber;
            public HostCommunicationType HostCommunicationType;
            public HostInterfaceType HostInterfaceType;
            public UInt32 Serial;
            public UInt32 DeviceIndex;
            public UInt32 IpAddress;
            public UInt16 TcpPort;
            public UInt32 SubNetMask;
            public UInt32 HostSerial;
            public UInt32 DefaultGateway;
            public byte PortNumber;

            /// <summary>
            /// Every field is a value type, so the shallow MemberwiseClone gives a fully
            /// independent copy.
            /// </summary>
            public InterfaceData Clone()
            {
                return (InterfaceData)MemberwiseClone();
            }
        }


        [FlagsAttribute]
        public enum OpenInterface_CmdFlags : int
        {
            NONE = 0x0,
            DISABLE_AUTOMATIC_CONFIGURATION = 0x1,
            NO_SOFTWARE_RESET = 0x2,
            NO_DEDICATED_FIRMWARE_CHECK = 0x4
        }



        public class Ethernet_DeviceInfo
        {
            public HostInterfaceType HostInterfaceType;
            public UInt32 IpAddress, SubNetMask, DefaultGateway, MacAddress, Serial;
            public UInt16 TcpPort;
        }



        public class Ethernet_AdapterInfo
        {
            public UInt32 IpAddress, SubNetMask;
        }


        /// <summary>
        /// The speeds are in Gbit/s as produced by PcieDma_TranslateLinkSpeed. 0 means not
        /// available or an unknown code.
        /// </summary>
        public class PcieDma_GetBusData_Rsp
        {
            public float LinkCapability_Speed, LinkStatus_Speed;
            public byte LinkCapability_Lanes, LinkStatus_Lanes;
        }


        /// <summary>
        /// Codes 1 to 4 match the cases in PcieDma_TranslateLinkSpeed, for example 3 gives 8.0.
        /// NOT_AVAILABLE and UNKNOWN (5) both translate to 0.0.
        /// </summary>
        public enum Pcie_LinkSpeed : int
        {
            NOT_AVAILABLE = 0,
            PCIE__LINK_SPEED__2_5_GBIT,
            PCIE__LINK_SPEED__5_GBIT,
            PCIE__LINK_SPEED__8_GBIT,
            PCIE__LINK_SPEED__16_GBIT,
            PCIE__LINK_SPEED__UNKNOWN
        }
    }
}
