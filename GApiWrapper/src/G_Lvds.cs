/*
 * Wraps the native LVDS calls for frame grabbers and frame generators: telling the two apart,
 * reading properties and reading hardware information. Translate_SerDes turns native serializer
 * codes into Lvds_Serdes, and for display the member's Description attribute supplies the text.
 * Deserializer and lock-state bytes are cast straight onto their enums. Every call except the two
 * Is checks passes its native return code to the shared error handler before any output is
 * converted.
 */
using System.Runtime.InteropServices;
using System;
using System.ComponentModel;



namespace GApiWrapper
{
    public class G_Lvds
    {
        #region Auxiliary Functions
        /// <summary>
        /// Maps a native serializer code onto Lvds_Serdes. Codes 0 to 27 and 31 to 33 have cases
        /// and give the member of the same value. Every other byte gives UNKNOWN (0xff), including
        /// 28 to 30 and 34 and above. Example: 11 gives MAX9260.
        /// </summary>
        private static Lvds_Serdes Translate_SerDes(byte apiValue)
        {
            switch (apiValue)
            {
                case 0:
                    return Lvds_Serdes.MAX9247;
                case 1:
                    return Lvds_Serdes.MAX9209_MAX9213;
                case 2:
                    return Lvds_Serdes.DS90C241;
                case 3:
                    return Lvds_Serdes.APIX_INAP125T24;
                case 4:
                    return Lvds_Serdes.APIX_INAP375T;
                case 5:
                    return Lvds_Serdes.DS90UR905Q;
                case 6:
                    return Lvds_Serdes.APIX_INAP375R;
                case 7:
                    return Lvds_Serdes.DS90UB926Q;
                case 8:
                    return Lvds_Serdes.ADV7611;
                case 9:
                    return Lvds_Serdes.DS90UR906Q;
                case 10:
                    return Lvds_Serdes.DS90UB914Q;
                case 11:
                    return Lvds_Serdes.MAX9260;
                case 12:
                    return Lvds_Serdes.DS90UB925Q;
                case 13:
                    return Lvds_Serdes.DS90UB913Q;
                case 14:
                    return Lvds_Serdes.MAX9259;
                case 15:
                    return Lvds_Serdes.DS90C385A;
                case 16:
                    return Lvds_Serdes.MAX9248;
                case 17:
                    return Lvds_Serdes.MAX9275;
                case 18:
                    return Lvds_Serdes.MAX9276;
                case 19:
                    return Lvds_Serdes.MAX9273;
                case 20:
                    return Lvds_Serdes.MAX9272;
                case 21:
                    return Lvds_Serdes.MAX9271;
                case 22:
                    return Lvds_Serdes.DS90UB948Q;
                case 23:
                    return Lvds_Serdes.DS90UB947Q;
                case 24:
                    return Lvds_Serdes.RGB888R;
                case 25:
                    return Lvds_Serdes.RGB888T;
                case 26:
                    return Lvds_Serdes.MAX9296A;
                case 27:
                    return Lvds_Serdes.MAX9295A;
                case 31:
                    return Lvds_Serdes.APIX_INAP375T_MII;
                case 32:
                    return Lvds_Serdes.APIX_INAP375R_MII;
                case 33:
                    return Lvds_Serdes.DS90UB940;

                default:
                    return Lvds_Serdes.UNKNOWN;
            }
        }
        #endregion Auxiliary Functions


        #region Enumerations
        /// <summary>
        /// Passed to the native property call as a 32-bit id. FirmwareVersion and HardwareVersion
        /// are second names for 0 and 1.
        /// </summary>
        public enum Common_PropertyId : int
        {
            VHDL_VERSION = 0x00,
            HARDWARE_VERSION = 0x01,
            SERDES = 0x02,
            LOCK_STATE = 0x03,
            HardwareSerialNumber = 0x04,
            FirmwareVersion = VHDL_VERSION,
            HardwareVersion = HARDWARE_VERSION
        }


        /// <summary>
        /// Cast from a native byte without a check, so a byte other than 0 or 1 becomes an unnamed
        /// LockState value.
        /// </summary>
        public enum LockState
        {
            NO_LOCK = 0,
            LOCK = 1
        }


        /// <summary>
        /// Every member, UNKNOWN included, has a Description, which Common_SerDes_Get reads by
        /// indexing the attribute array. The values equal the native codes wherever
        /// Translate_SerDes has a case.
        /// </summary>
        public enum Lvds_Serdes : int
        {
            [Description("Maxim MAX9247")]
            MAX9247 = 0,
            [Description("Maxim MAX9209 / Maxim MAX9213")]
            MAX9209_MAX9213 = 1,
            [Description("National Semiconductors DS90C241")]
            DS90C241 = 2,
            [Description("APIX INAP125T24")]
            APIX_INAP125T24 = 3,
            [Description("APIX INAP375T")]
            APIX_INAP375T = 4,
            [Description("Texas Instruments DS90UR905Q")]
            DS90UR905Q = 5,
            [Description("Inova Semiconductors APIX INAP375R")]
            APIX_INAP375R = 6,
            [Description("Texas Instruments DS90UB926Q")]
            DS90UB926Q = 7,
            [Description("Analog Devices ADV7611")]
            ADV7611 = 8,
            [Description("Texas Instruments DS90UR906Q")]
            DS90UR906Q = 9,
            [Description("Texas Instruments DS90UB914Q")]
            DS90UB914Q = 10,
            [Description("Maxim MAX9260")]
            MAX9260 = 11,
            [Description("Texas Instruments DS90UB925Q")]
            DS90UB925Q = 12,
            [Description("Texas Instruments DS90UB913Q")]
            DS90UB913Q = 13,
            [Description("Maxim MAX9259")]
            MAX9259 = 14,
            [Description("Texas Instruments DS90C385A")]
            DS90C385A = 15,
            [Description("Maxim MAX9248")]
            MAX9248 = 16,
            [Description("Maxim MAX9275")]
            MAX9275 = 17,
            [Description("Maxim MAX9276")]
            MAX9276 = 18,
            [Description("Maxim MAX9273")]
            MAX9273 = 19,
            [Description("Maxim MAX9272")]
            MAX9272 = 20,
            [Description("Maxim MAX9271")]
            MAX9271 = 21,
            [Description("Texas Instruments DS90UB948Q")]
            DS90UB948Q = 22,
            [Description("Texas Instruments DS90UB947Q")]
            DS90UB947Q = 23,
            [Description("RGB 888 R")]
            RGB888R = 24,
            [Description("RGB 888 T")]
            RGB888T = 25,
            [Description("Maxim MAX9296A")]
            MAX9296A = 26,
            [Description("Maxim MAX9295A")]
            MAX9295A = 27,
            /// <summary>
            /// DS90UB954, DS90UB953 and DS90C386 (28 to 30) and the two INAP562 members (34, 35)
            /// are never produced by Translate_SerDes.
            /// </summary>
            [Description("Texas Instruments DS90UB954")]
            DS90UB954 = 28,
            [Description("Texas Instruments DS90UB953")]
            DS90UB953 = 29,
            [Description("Texas Instruments DS90C386")]
            DS90C386 = 30,
            [Description("APIX INAP375T MII")]
            APIX_INAP375T_MII = 31,
            [Description("APIX INAP375R MII")]
            APIX_INAP375R_MII = 32,
            [Description("Texas Instruments DS90UB940")]
            DS90UB940 = 33,
            [Description("Inova Semiconductors APIX INAP562R")]
            APIX_INAP562R = 34,
            [Description("Inova Semiconductors APIX INAP562T")]
            APIX_INAP562T = 35,

            /// <summary>
            /// 0xff lies outside 0 to 35, so it cannot clash with a serializer code.
            /// </summary>
            [Description("Unknown")]
            UNKNOWN = 0xff
        }


        /// <summary>
        /// Numbered separately from Lvds_Serdes, so the same chip can carry another value here;
        /// MAX9260 is 11 there and 0x08 here. Members are not declared in value order, and 0x0e and
        /// 0x0f have no name.
        /// </summary>
        public enum FrameGrabber_Deserializer : int
        {
            [Description("Texas Instruments DS90UR124")]
            DS90UR124 = 0x01,
            [Description("Inova Semiconductors APIX INAP125R24 v.1.0")]
            INAP125R24 = 0x03,
            [Description("Texas Instruments DS90CF364")]
            DS90CF364 = 0x02,

            [Description("Inova Semiconductors APIX INAP125R24 v.1.1")]
            INAP125R24_1_1 = 0x06,
            [Description("Sony GVIF CXB1458R")]
            CXB1458R = 0x07,
            [Description("Maxim MAX9260")]
            MAX9260 = 0x08,
            [Description("Texas Instruments DS90UB926")]
            DS90UB926 = 0x09,
            [Description("Inova Semiconductors APIX INAP375R")]
            APIX_INAP375R = 0x0a,
            [Description("Analog Devices ADV7611")]
            ADV7611 = 0x0b,
            [Description("Texas Instruments DS90UB914")]
            DS90UB914 = 0x0c,
            [Description("Texas Instruments DS90UB925")]
            DS90UB925 = 0x0d,
            [Description("Maxim MAX9248")]
            MAX9248 = 0x04,
            [Description("Texas Instruments DS90UR906")]
            DS90UR906 = 0x05,
            [Description("Maxim MAX9276")]
            MAX9276 = 0x10,
            [Description("Maxim MAX9272")]
            MAX9272 = 0x11,
            [Description("Texas Instruments DS90UB948Q")]
            DS90UB948Q = 0x12,
            [Description("RGB888R")]
            RGB888R = 0x13,
            [Description("Maxim MAX9296A")]
            MAX9296A = 0x14,

            [Description("Texas Instruments DS90UB954")]
            DS90UB954 = 0x15,
            [Description("Texas Instruments DS90C386")]
            DS90C386 = 0x16,
            [Description("Inova Semiconductors APIX INAP375R MII")]
            APIX_INAP375R_MII = 0x17,
            [Description("Inova Semiconductors APIX INAP562R")]
            APIX_INAP562R = 0x18,

            /// <summary>
            /// UNKNOWN and Undefined both stand for 0.
            /// </summary>
            [Description("Unknown")]
            UNKNOWN = 0x00,
            [Description("Unknown")]
            Undefined = UNKNOWN
        }
        #endregion Enumerations

        #region Classes

        /// <summary>
        /// Filled by FrameGenerator_GetHardwareInfo: the nine timing values come from the native
        /// array, FpgaVersion straight from the call, and Serializer through Translate_SerDes.
        /// </summary>
        public class FrameGenerator_GetHardwareInfo_Rsp
        {
            public UInt32 PixelClockFrequency, H_BlankWidth, H_Total, H_SyncWidth, H_FrontPorch, V_BlankWidth, V_Total, V_SyncWidth, V_FrontPorch;

            public UInt16 FpgaVersion;

            public G_Lvds.Lvds_Serdes Serializer;
        }

        #endregion Classes


        #region Functions
        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsGrabber(UInt32 portHandle)
        {
            // Any nonzero native result counts as true. No error handler runs; the native value is
            // the answer.
            return NativeMethods.G_Lvds_IsGrabber(portHandle) != 0;
        }


        [return: MarshalAs(UnmanagedType.U1)]
        public static bool IsGenerator(UInt32 portHandle)
        {
            // Same rule as IsGrabber: nonzero means true.
            return NativeMethods.G_Lvds_IsGenerator(portHandle) != 0;
        }


        public static void Common_Property_GetById(UInt32 portHandle, Common_PropertyId propertyId, out UInt32 value)
        {
            // The property id is cast to 32 bits; the value comes back unchanged.
            UInt32 apiRetVal = NativeMethods.G_Lvds_Common_Property_GetById(portHandle, (UInt32)propertyId, out value);
            NativeMethods.GApiWrapper_Internal_ErrorHandler(portHandle, apiRetVal);
        }


        /// <summary>
        /// Gives the display name (Description) of the serializer the native code names.
        /// </summary>
        public static void Common_SerDes_Get(UInt32 portHandle, out string serDesName)
        {
            byte apiValue;
            UInt32 apiRetVal = NativeMethods.G_Lvds_Common_SerDes_Get(portHandle, out apiValue);
            NativeMethods.GApiWrapper_Internal_ErrorHandler(portHandle, apiRetVal);
            // The translation runs first, so an unmapped code yields UNKNOWN and the text
            // "Unknown".
            Lvds_Serdes serDes = Translate_SerDes(apiValue);
            // Finds the enum field by the member's name and takes its first Description attribute.
            // Example: code 8 gives ADV7611 and the text "Analog Devices ADV7611".
            serDesName = ((DescriptionAttribute)typeof(Lvds_Serdes).GetField(serDes.ToString())
                .GetCustomAttributes(typeof(DescriptionAttribute), false)[0]).Description;
        }


        /// <summary>
        /// The deserializer code is FrameGrabber_Deserializer numbering, so it is cast, not
        /// translated.
        /// </summary>
        public static void FrameGrabber1_GetHardwareInfo(UInt32 portHandle, out UInt32 fpgaVersion, out UInt32 hardwareVersion, out FrameGrabber_Deserializer deserializer, out LockState lockState)
        {
            byte apiDeserializer, apiLockState;
            UInt32 apiRetVal = NativeMethods.G_Lvds_FrameGrabber1_GetHardwareInfo(portHandle, out fpgaVersion, out hardwareVersion, out apiDeserializer, out apiLockState);
            NativeMethods.GApiWrapper_Internal_ErrorHandler(portHandle, apiRetVal);
            // Direct casts with no range check: byte 0x08 becomes MAX9260, while a byte with no
            // member stays an unnamed value.
            deserializer = (FrameGrabber_Deserializer)apiDeserializer;
            lockState = (LockState)apiLockState;
        }


        /// <summary>
        /// The native timing array holds the members of the response in declaration order.
        /// </summary>
        public static void FrameGenerator_GetHardwareInfo(UInt32 portHandle, out FrameGenerator_GetHardwareInfo_Rsp hardwareInfo)
        {
            // Nine slots, one for each timing member of the response.
            UInt32[] timing = new UInt32[9];
            byte apiSerializer;
            // Created before the call so that FpgaVersion can be filled in place through out.
            hardwareInfo = new FrameGenerator_GetHardwareInfo_Rsp();
            UInt32 apiRetVal = NativeMethods.G_Lvds_FrameGenerator_GetHardwareInfo(portHandle, timing, out hardwareInfo.FpgaVersion, out apiSerializer);
            NativeMethods.GApiWrapper_Internal_ErrorHandler(portHandle, apiRetVal);
            // Index 0 is the pixel clock. The horizontal blank, total, sync and front porch follow
            // at 1 to 4, and the vertical ones at 5 to 8.
            hardwareInfo.PixelClockFrequency = timing[0];
            hardwareInfo.H_BlankWidth = timing[1];
            hardwareInfo.H_Total = timing[2];
            hardwareInfo.H_SyncWidth = timing[3];
            hardwareInfo.H_FrontPorch = timing[4];
            hardwareInfo.V_BlankWidth = timing[5];
            hardwareInfo.V_Total = timing[6];
            hardwareInfo.V_SyncWidth = timing[7];
            hardwareInfo.V_FrontPorch = timing[8];
            // Unlike the grabber's deserializer, the serializer code goes through
            // Translate_SerDes.
            hardwareInfo.Serializer = Translate_SerDes(apiSerializer);
        }
        #endregion Functions
    }
}
