/*
 * Declares the enumerations and data holders that the static wrapper functions exchange with the
 * native interface library. HostInterfaceType, InterfaceType and HostCommunicationType give names
 * to the numeric codes found in native interface records, and many members are aliases that share
 * a value with an earlier member. InterfaceInfo carries a caller's open request, which the wrapper
 * packs into native bytes before opening. InterfaceData receives one unpacked native record for
 * each interface found. The remaining classes carry the results of single calls, such as adapter
 * addresses and PCIe link data.
 */
using System;
using System.ComponentModel;

namespace GApiWrapper
{
    public partial class G_Api
    {
        /// <summary>
        /// Sentinel handle: CloseInterface does nothing for it, and calls that have no port yet
        /// pass it to the error handler. It is a plain static field, so assigning it changes both
        /// behaviours.
        /// </summary>
        public static uint InvalidPortHandle = 0xff;


        /// <summary>
        /// Numbered from 0 to 244. The wrapper writes it as a 32-bit integer at offset 0 of the
        /// native open request and reads it as a 32-bit integer at offset 4 of each found-interface
        /// record, so values are not limited to one byte. When several names share a value,
        /// ToString on that value may return any of them.
        /// </summary>
        public enum HostInterfaceType : int
        {
            /// <summary>
            /// Each alias up to UNKNOWN carries the same Description as the member it copies. A
            /// Description lookup by the name that ToString returns therefore gives the same text
            /// whichever name is chosen.
            /// </summary>
            [Description("PCI 3051")]
            PCI3051 = 0,
            [Description("PCI 3051")]
            PXI_3050_Dig_Type1 = PCI3051,
            [Description("PXI 3051")]
            PXI3051 = 1,
            [Description("PXI 3051")]
            PXI_3050_Dig_Type2 = PXI3051,
            [Description("PCI 3052")]
            PCI3052 = 2,
            [Description("PCI 3052")]
            C_3052 = PCI3052,
            [Description("PXI 3052")]
            PXI3052 = 3,
            [Description("PXI 3052")]
            C_3052PRo = PXI3052,
            [Description("PCI 3060")]
            PCI3060 = 4,
            [Description("PCI 3060")]
            PXI_3060_DUAL_Generic = PCI3060,
            [Description("PXI 3060")]
            PXI3060 = 5,
            [Description("PXI 3060")]
            PXI_3060_DUAL_Optolyzer = PXI3060,
            [Description("PCI 3072")]
            PCI3072 = 6,
            [Description("PCI 3072")]
            PXI_3072_Generic = PCI3072,
            [Description("PXI 3072")]
            PXI3072 = 7,
            [Description("PXI 3072")]
            PXI_3072_DriveCore = PXI3072,
            [Description("PCI 3080")]
            PCI3080 = 8,
            [Description("PCI 3080")]
            PXI_3080_EtherCat_Stack = PCI3080,
            [Description("PXI 3080")]
            PXI3080 = 9,
            [Description("PXI 3080")]
            PXI_3080_EtherCat_Master = PXI3080,
            /// <summary>
            /// basicCAN, basicLIN and basicCAR each have a single name, while most of their
            /// neighbours have a second one.
            /// </summary>
            [Description("basic CAN")]
            basicCAN = 10,
            [Description("USB 3052")]
            USB3052 = 11,
            [Description("USB 3052")]
            USB_CAN_LIN3_Type1 = USB3052,
            [Description("USB 3060")]
            USB3060 = 12,
            [Description("USB 3060")]
            USB_OPO_DUAL_Generic = USB3060,
            [Description("basic LIN")]
            basicLIN = 13,
            [Description("USB 3072")]
            USB3072 = 14,
            [Description("USB 3072")]
            USB_PTA6_QUAD_Generic = USB3072,
            [Description("basic CAR")]
            basicCAR = 15,
            [Description("USB 3080")]
            USB3080 = 16,
            [Description("USB 3080")]
            USB_ENET_MASTER_BRIDGE_Stack = USB3080,
            [Description("smartCAR")]
            smartCAR = 17,
            [Description("smartCAR")]
            RESISTOR_DECADE = smartCAR,
            /// <summary>
            /// This value makes the open request use the Ethernet layout (TCP port and IP address)
            /// whatever the flags say.
            /// </summary>
            [Description("Ethernet")]
            Ethernet = 18,
            [Description("USB 4120")]
            USB4120 = 19,
            [Description("USB 4120")]
            USB_XLES10 = USB4120,
            [Description("USB 4120")]
            DeviceType_4120 = USB4120,
            [Description("PCI 3090")]
            PCI3090 = 20,
            [Description("PCI 3090")]
            PXI_3090_MostFireWires_MM = PCI3090,
            [Description("PXI 3090")]
            PXI3090 = 21,
            [Description("PXI 3090")]
            PXI_3090_MostFireWires_SM = PXI3090,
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
            [Description("USB 3085")]
            USB_ENET_MASTER = USB3085,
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
            [Description("PXI 3078")]
            PXI_ENET_MASTER_BRIDGE = PXI3078,
            [Description("USB 3132")]
            USB3132 = 36,
            [Description("USB 3116")]
            USB3116 = 37,
            [Description("PXI 6161")]
            PXI6161 = 38,
            [Description("USB 4115")]
            USB4115 = 39,
            [Description("USB 4115")]
            USB_XLES5 = USB4115,
            [Description("USB 4115")]
            DeviceType_4100 = USB4115,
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
            [Description("Hub4x")]
            USB_TEMP_HUB_4x = HUB4X,
            /// <summary>
            /// APIX2_ADK__TX and APIX2_ADK__RX (53 and 54, and so also their DeviceType_APIX2
            /// aliases) are the only values for which the open request carries a one-byte port
            /// number instead of a card number.
            /// </summary>
            [Description("APIX2 ADK Tx")]
            APIX2_ADK__TX = 53,
            [Description("APIX2 ADK Tx")]
            DeviceType_APIX2 = APIX2_ADK__TX,
            [Description("APIX2 ADK Rx")]
            APIX2_ADK__RX = 54,
            [Description("APIX2 ADK Rx")]
            DeviceType_APIX2V = APIX2_ADK__RX,
            /// <summary>
            /// Four names share 55, each with the same Description.
            /// </summary>
            [Description("basic CON 4121 Video Dragon")]
            basicCON4121 = 55,
            [Description("basic CON 4121 Video Dragon")]
            VideoDragon = basicCON4121,
            [Description("basic CON 4121 Video Dragon")]
            DeviceType_4121 = basicCON4121,
            [Description("basic CON 4121 Video Dragon")]
            DEVICE_DAE_USB = basicCON4121,
            [Description("PXI 4112")]
            PXI4112 = 56,
            [Description("PXI 4112")]
            PXI_4112_SMARTIO = PXI4112,
            [Description("PXI 4113")]
            PXI4113 = 57,
            [Description("PXI 4113")]
            PXI_4113_SMARTCAN_LINRESISTORS = PXI4113,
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
            [Description("GPCIe6222")]
            DeviceType_ADQ214_12 = GPCIE6222,
            [Description("GPCIe6281")]
            GPCIE6281 = 79,
            [Description("GPCIe6281")]
            DeviceType_ADQ7 = GPCIE6281,
            [Description("GCAR 6222")]
            GCAR6222 = 80,
            [Description("GPXIe6222")]
            GPXIE6222 = 81,
            [Description("GPXIe6222")]
            DeviceType_ADQ108_12 = GPXIE6222,
            [Description("GPXIe6281")]
            GPXIE6281 = 82,
            [Description("GPXIe6281")]
            DeviceType_ADQ214C_12 = GPXIE6281,
            [Description("GCAR 6281")]
            GCAR6281 = 83,
            [Description("GCAR 6223")]
            GCAR6223 = 84,
            [Description("GPCIe6241")]
            GPCIE6241 = 85,
            [Description("GPCIe6241")]
            DeviceType_ADQ412C_12 = GPCIE6241,
            [Description("GPXIe6241")]
            GPXIE6241 = 86,
            [Description("GPXIe6241")]
            DeviceType_ADQ7_2 = GPXIE6241,
            /// <summary>
            /// UNKNOWN (87) is not the end of the range; named types with values 88 to 244 follow
            /// it.
            /// </summary>
            [Description("Unknown")]
            UNKNOWN = 87,
            [Description("Unknown")]
            DeviceType_Unknown = UNKNOWN,
            /// <summary>
            /// Members from here on carry no Description attribute. A lookup that indexes the
            /// attribute array, as Common_SerDes_Get does for its own enum, would find that array
            /// empty for these members.
            /// </summary>
            DeviceType_SA1_Legacy = 88,
            DeviceType_4110_FW = 89,
            DeviceType_4220_FW = 90,
            DeviceType_ADQ114_FW = 91,
            DeviceType_4110_FW_MT = 92,
            DeviceType_4220_FW_MT = 93,
            DeviceType_ADQ214_FW = 94,
            DeviceType_ADQ114C_FW = 95,
            DeviceType_4110_FW_MT_DIRECT10G = 96,
            DeviceType_4220_FW_MT_DIRECT10G = 97,
            DeviceType_ADQ212_FW = 98,
            DeviceType_ADQ214C_FW = 99,
            DeviceType_ADQ214C_FW_NEMO = 100,
            DeviceType_ADQ412_FW = 101,
            DeviceType_ADQ412_FW_MT = 102,
            DeviceType_4250_FPGA_ONLY = 103,
            DeviceType_4100_FPGA_ONLY = 104,
            DeviceType_4200_FPGA_ONLY = 105,
            DeviceType_4250_FPGA_ONLY_PSA1_8GB = 106,
            DeviceType_4110 = 107,
            DeviceType_4220 = 108,
            DeviceType_ADQ114 = 109,
            DeviceType_4110_MT = 110,
            DeviceType_4220_MT = 111,
            DeviceType_ADQ214 = 112,
            DeviceType_ADQ114C = 113,
            DeviceType_4110_MT_DIRECT10G = 114,
            DeviceType_4220_MT_DIRECT10G = 115,
            DeviceType_ADQ212 = 116,
            DeviceType_ADQ214C = 117,
            DeviceType_ADQ214C_NEMO = 118,
            DeviceType_ADQ412 = 119,
            DeviceType_ADQ412_MT = 120,
            DeviceType_ADQ1600 = 121,
            DeviceType_ADQ108 = 122,
            DeviceType_ADQ208 = 123,
            DeviceType_ADQ416_MT = 124,
            DeviceType_ADQ1600C = 125,
            DeviceType_ADQ1600_TDC = 126,
            DeviceType_ADQ1704_FPGA_ONLY = 127,
            DeviceType_ADQ1600_12 = 128,
            DeviceType_4250 = 129,
            DeviceType_4200 = 130,
            DeviceType_4250_PSA1_8GB = 131,
            DeviceType_SACEM = 132,
            DeviceType_SACEM_2 = 133,
            DeviceType_S14 = 134,
            DeviceType_S14_2 = 135,
            DeviceType_S14_3 = 136,
            DeviceType_S14_4 = 137,
            DeviceType_S14_5 = 138,
            DeviceType_S14_6 = 139,
            DeviceType_FDAQ1 = 140,
            DeviceType_Faad2s12_8G = 141,
            DeviceType_Faad2s12_4G = 142,
            DeviceType_ADQ32 = 143,
            DeviceType_ADQ32_1GB = 144,
            DeviceType_Faad2s12_8G_2 = 145,
            DeviceType_Faad2s12_4G_2 = 146,
            DeviceType_ADQ8 = 147,
            DeviceType_ADQ8_1GB = 148,
            DeviceType_ADQ108_12_2 = 149,
            PXI_3050_FR_SUB4 = 150,
            PXI_3050_FR_DAT = 151,
            PXI_3050_MOST_150 = 152,
            PXI_3050_MOST_25 = 153,
            USB_MOST_150 = 154,
            USB_LIN_HighSpeed = 155,
            USB_PiggyOne = 156,
            USB_MOST_150_OPT_Rx = 157,
            USB_MOST_150_OPT_Tx = 158,
            PCI_MOST_150 = 159,
            MOST_uQuad = 160,
            MiddleGeorge = 161,
            MostQuad = 162,
            USB_XLES25 = 163,
            USB_XLES2 = 164,
            PXI_3050_HighSpeed = 165,
            PXI_3051_HighSpeed = 166,
            USB_XLES1 = 167,
            USB_Dig_HighSpeed = 168,
            USB_CAR_HighSpeed = 169,
            USB_CAN_HighSpeed = 170,
            USB_FNA_HighSpeed = 171,
            USB_FlexRay_TA29Quad = 172,
            PXI_4111_SmartFlexray = 173,
            PXI_4114_SMARTIO = 174,
            PXI_4132_SmartFlexray = 175,
            VBox = 176,
            USB2XL = 177,
            Hub5x = 178,
            PXI_4113_SMARTCAN_LIN_RESISTORS = 179,
            PXI_3075_HighSpeed = 180,
            SmartLap = 181,
            PXI_4130_SMARTLIO = 182,
            VBox7 = 183,
            VBoxAE = 184,
            PXI_FPGA = 185,
            USB2XLAE_1 = 186,
            USB2XLAE_2 = 187,
            smartCAR2 = 188,
            smartCAR4 = 189,
            smartCAR2_XLshim = 190,
            smartCAR4_XLshim = 191,
            VBoxAE2 = 192,
            USB_CAN_LIN3_Type2 = 193,
            USB_PTA6_QUAD_DriveCore = 194,
            USB_ENET_MASTER_BRIDGE_Master = 195,
            C_3053ProS = 196,
            PXI_3050_MOST_FSC_Master = 197,
            PXI_3050_MOST_FSC_Slave = 198,
            USB_AMSUB5 = 199,
            PXI_4110_SmartAMS = 200,
            USB_FLEXRAY_SUBNODE_DEVICE = 201,
            USB_3053_VENDORDEVICE = 202,
            USB_FLEXRAY_FRAME_GENERATOR = 203,
            VSMC_Dragon = 204,
            OWC = 205,
            LVDS_RDK5 = 206,
            VSMC_Vision = 207,
            LIO_PCI_3078 = 208,
            USB_AMS_INTERFACE = 209,
            USB_LIO_OPTOLYZER = 210,
            PXI_3050_LIN_MONITOR = 211,
            PXI_3050_LIN_MONITOR_32 = 212,
            PCI_3051_LIN_MONITOR = 213,
            PXI_3050_DIG_SIMPLE = 214,
            DEVICE_DBGBOX_USB = 215,
            DEVICE_DBGBOXCLASSIC_USB = 216,
            DEVICE_DBGBOXPRO_USB = 217,
            DEVICE_DB9GATEWAY_USB = 218,
            DEVICE_PROTECTOR_USB = 219,
            DEVICE_HW_DL30PK_MK1 = 220,
            DEVICE_HW_PROTECTOR_MK2 = 221,
            DEVICE_DB9GATEWAY_CANAL_USB = 222,
            DEVICE_DB9GATEWAY_DOIP_USB = 223,
            DEVICE_DB9GATEWAY_DOIP_WLAN_USB = 224,
            DEVICE_DL30POWERUSB_USB = 225,
            DEVICE_DL30POWERDB15_USB = 226,
            DEVICE_HW_DL30POWERBOX_MK1 = 227,
            DEVICE_HW_COMMONREVIEW_MK2 = 228,
            DEVICE_SRG2_USB = 229,
            DEVICE_SRG2_USBPRO = 230,
            DEVICE_HW_SRG2_MK1 = 231,
            DEVICE_HW_DCDLXPRO_MK2 = 232,
            DEVICE_DBGBPC_USB = 233,
            DEVICE_DL30POWERBPC_USB = 234,
            DEVICE_HW_PCBOX = 235,
            DEVICE_HW_DL30POWERBPC_MK2 = 236,
            DEVICE_DL40_USB = 237,
            DEVICE_DL40B3_USB = 238,
            DEVICE_DL40B3_PLUS_USB = 239,
            DEVICE_GLAN_REVERSE_SOLDER_USB = 240,
            DEVICE_HW_DL40_MK1 = 241,
            DEVICE_HW_DL40B3_MK1 = 242,
            DEVICE_HW_GLAN_REVERSE_SOLDER = 243,
            DEVICE_HW_RESERVED2 = 244
        }



        /// <summary>
        /// Read from byte 3 of each found-interface record, so only values up to 255 can arrive.
        /// The explicit values are not in declaration order: PCI is 2 and PXI is 1.
        /// </summary>
        public enum HostCommunicationType : int
        {
            /// <summary>
            /// As the first member without an initializer it takes 0, the value that a zeroed
            /// record byte gives.
            /// </summary>
            UNKNOWN,
            PCI = 0x02,
            PXI = 0x01,
            USB = 0x03,
            ETHERNET = 0x04,
            USB_OVER_ETHERNET = 0x05,
            SERIAL = 0x06,
            PCIE = 0x07,
            PXIE = 0x08,
            USB_External = 0x09,
            HostCommType_USBVirtual = 0x0a,
            HostCommType_Virtual = 0x0b,
            /// <summary>
            /// The names from here on are aliases. Several values have three or four names, and
            /// ToString may return any of them.
            /// </summary>
            USB_Built_in = USB,
            HostCommType_USB = USB,
            Ethernet = ETHERNET,
            HostCommType_Ethernet = ETHERNET,
            LanServer = USB_OVER_ETHERNET,
            HostCommType_Ethernet_Slave = USB_OVER_ETHERNET,
            UsbOverEthernetSslMode0 = USB_OVER_ETHERNET,
            APIX = SERIAL,
            Serial = SERIAL,
            HostCommType_Serial = SERIAL,
            PCIe = PCIE,
            HostCommType_PCIe = PCIE,
            PXIe = PXIE,
            HostCommType_PXIe = PXIE
        }



        /// <summary>
        /// The values are implicit and run from 0 (UNKNOWN) to 26 (PCIeGB); the aliases after them
        /// repeat a member's value. They are read from byte 0 of each native record, so inserting
        /// a member shifts every later value. New members can only be appended.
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
            CAN_STM,
            AMS,
            OptoLyzer,
            Optical,
            VSMC,
            ENET,
            Artnet,
            ENET_SWITCH,
            Internal,
            Digital,
            PCIeGB,
            /// <summary>
            /// Resistors and RESISTOR both stand for 13, and ETH for 14.
            /// </summary>
            Lvds = LVDS,
            FlexRay = FLEXRAY,
            FILESYSTEM = FS,
            Resistors = RESISTORS,
            RESISTOR = RESISTORS,
            ETH = ETHERNET
        }



        /// <summary>
        /// Combined with |. The open request stores the value as 16 bits, so only bits up to 0x8000
        /// reach the native side. The Ethernet and USB-over-Ethernet layouts add
        /// IP_ADDRESS_IN_BYTES themselves, so callers need not set it.
        /// </summary>
        [FlagsAttribute]
        public enum InterfaceInfo_Flags : int
        {
            NONE = 0x0,
            IP_ADDRESS_IN_BYTES = 0x1,
            /// <summary>
            /// When set, this flag selects the USB-over-Ethernet layout even if ETHERNET is also
            /// set, unless the host type is Ethernet. With 0x6 the request goes out as 0x7, with
            /// the card number, TCP port and IP address at offsets 8, 12 and 16.
            /// </summary>
            USB_OVER_ETHERNET = 0x2,
            /// <summary>
            /// On its own (without USB_OVER_ETHERNET) this flag selects the Ethernet layout, as
            /// HostInterfaceType.Ethernet does.
            /// </summary>
            ETHERNET = 0x4,
            /// <summary>
            /// Copied into the request unchanged; the wrapper itself does not act on it.
            /// </summary>
            EthernetAutoReconnect = 0x8,
            LanServer = USB_OVER_ETHERNET,
            EthernetParameters = ETHERNET
        }


        /// <summary>
        /// Open request. Which fields are sent depends on the layout chosen from HostInterfaceType
        /// and Flags; fields that belong to other layouts are ignored.
        /// </summary>
        public class InterfaceInfo
        {
            public HostInterfaceType HostInterfaceType;
            public byte ControllerNumber;
            public byte InterfaceNumber;
            public InterfaceInfo_Flags Flags;
            /// <summary>
            /// Sent in the USB-over-Ethernet layout. It is also sent as a 32-bit value at offset 8
            /// for every non-Ethernet type except the two APIX2 types.
            /// </summary>
            public UInt32 CardNumber;
            /// <summary>
            /// Sent only in the Ethernet and USB-over-Ethernet layouts.
            /// </summary>
            public UInt16 TcpPort;
            /// <summary>
            /// Written as a raw 32-bit integer, with no change of byte order.
            /// </summary>
            public UInt32 IpAddress;
            /// <summary>
            /// Sent only for APIX2_ADK__TX and APIX2_ADK__RX, as the single byte at offset 8.
            /// </summary>
            public byte PortNumber;
        }


        /// <summary>
        /// One found interface, unpacked from a 40-byte native record. Each field's source offset
        /// is fixed in Interface_TranslateInterfaceData.
        /// </summary>
        public class InterfaceData
        {
            /// <summary>
            /// Taken from byte 0, so InterfaceType values must fit in one byte.
            /// </summary>
            public InterfaceType InterfaceType;
            public byte ControllerNumber;
            public byte InterfaceNumber;
            /// <summary>
            /// Taken from byte 3.
            /// </summary>
            public HostCommunicationType HostCommunicationType;
            /// <summary>
            /// Taken from the 32-bit integer at offset 4.
            /// </summary>
            public HostInterfaceType HostInterfaceType;
            public UInt32 Serial;
            public UInt32 DeviceIndex;
            public UInt32 IpAddress;
            public UInt16 TcpPort;
            public UInt32 SubNetMask;
            public UInt32 HostSerial;
            public UInt32 DefaultGateway;
            /// <summary>
            /// Declared last but read from byte 22, between TcpPort and SubNetMask.
            /// </summary>
            public byte PortNumber;

            /// <summary>
            /// Every field is a value type, so the shallow MemberwiseClone yields a copy that
            /// shares nothing with the original.
            /// </summary>
            public InterfaceData Clone()
            {
                return (InterfaceData)MemberwiseClone();
            }
        }


        /// <summary>
        /// Combined with | and passed to the native open call as a 32-bit value.
        /// </summary>
        [FlagsAttribute]
        public enum OpenInterface_CmdFlags : int
        {
            NONE = 0x0,
            DISABLE_AUTOMATIC_CONFIGURATION = 0x1,
            NO_SOFTWARE_RESET = 0x2,
            NO_DEDICATED_FIRMWARE_CHECK = 0x4,
            Exclusive = 0x8,
            CmdFlag_Exclusive = Exclusive,
            /// <summary>
            /// Exclusive, CmdFlag_Exclusive and OPEN_EXCLUSIVE are one bit, 0x8.
            /// </summary>
            OPEN_EXCLUSIVE = Exclusive,
            CmdFlag_WaitForAccess = 0x10,
            INTERFACE_OPEN = 0x20,
            COMMUNICATION_OPEN = 0x40,
            IgnoreIfOpenFail = 0x80,
            UDPIP_ENABLE_DISABLE = 0x100,
            NET_ENABLE_DISABLE = 0x200,
            SHOW_UI = 0x400,
            /// <summary>
            /// None, Nothing and OPEN_INTERFACE_NORMAL all equal 0, so a test such as (flags &amp;
            /// None) != 0 is never true.
            /// </summary>
            None = NONE,
            Nothing = NONE,
            OPEN_INTERFACE_NORMAL = NONE,
            /// <summary>
            /// UseCurrentConfig and Controller are second names for the bits 0x1 and 0x2, not new
            /// bits.
            /// </summary>
            UseCurrentConfig = DISABLE_AUTOMATIC_CONFIGURATION,
            Controller = NO_SOFTWARE_RESET
        }



        /// <summary>
        /// The addresses, mask, gateway, MAC and serial are each held as a 32-bit unsigned integer.
        /// </summary>
        public class Ethernet_DeviceInfo
        {
            public HostInterfaceType HostInterfaceType;
            public UInt32 IpAddress, SubNetMask, DefaultGateway, MacAddress, Serial;
            public UInt16 TcpPort;
        }



        /// <summary>
        /// Ethernet_GetNetworkAdapterInfo creates one entry per adapter. The address and mask at
        /// the same index of the native arrays form one entry.
        /// </summary>
        public class Ethernet_AdapterInfo
        {
            public UInt32 IpAddress, SubNetMask;
        }


        /// <summary>
        /// Filled by PcieDma_GetBusData. The lane counts come straight from the native call, while
        /// the speeds are translated to Gbit/s, with 0 for a code that has no speed.
        /// </summary>
        public class PcieDma_GetBusData_Rsp
        {
            public float LinkCapability_Speed, LinkStatus_Speed;
            public byte LinkCapability_Lanes, LinkStatus_Lanes;
        }


        /// <summary>
        /// Native link-speed byte codes 0 to 5. Only the four numbered speeds map to a number;
        /// NOT_AVAILABLE and PCIE__LINK_SPEED__UNKNOWN both become 0.0.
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
