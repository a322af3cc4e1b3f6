/*
 * Reads identity data from an LVDS interface once, at construction: the serializer/deserializer
 * board name, whether the port acts as grabber or generator, and the VHDL design version. The port
 * is opened, queried and closed within one method, and the results are kept as read-only strings
 * for display. A G_Api error leaves every value not yet reached at "Not Available".
 */
using System.Globalization;
using GApiWrapper;
using static GApiWrapper.G_Lvds;

namespace HardwareExplorer
{
    internal class InterfaceLvds : Interface
    {
        [System.ComponentModel.Category("1. Interface")]
        [System.ComponentModel.DisplayName("05. Generator / Grabber")]
        [System.ComponentModel.Description("Generator - send \nGrabber - receive")]
        public string LvdsType { get; private set; }

        [System.ComponentModel.Category("1. Interface")]
        [System.ComponentModel.DisplayName("06. Serializer / Deserializer")]
        [System.ComponentModel.Description("Serializer / Deserializer Board")]
        public string SerDes { get; private set; }

        [System.ComponentModel.Category("1. Interface")]
        [System.ComponentModel.DisplayName("07. VHDL Version")]
        [System.ComponentModel.Description("Version number of the VHDL design")]
        public string VhdlDesignVersion { get; protected set; }

        public InterfaceLvds(Device dev, G_Api.InterfaceData interfaceData) : base(dev, interfaceData)
        {
            GetInterfaceData();
        }

        private void GetInterfaceData()
        {
            uint portHandle = G_Api.InvalidPortHandle;
            // The flags ask for exclusive use and to wait for access, so construction may stall
            // while the port is held elsewhere.
            G_Api.OpenInterface_CmdFlags openFlags = G_Api.OpenInterface_CmdFlags.CmdFlag_Exclusive
                                                     | G_Api.OpenInterface_CmdFlags.CmdFlag_WaitForAccess;

            string serDesName;
            // These placeholders stay when the query fails. SerDes is read first, so a later
            // failure can leave it filled while the other two are still "Not Available".
            SerDes = "Not Available";
            LvdsType = "Not Available";
            VhdlDesignVersion = "Not Available";

            try
            {
                G_Api.OpenInterface(openFlags, InterfaceInfo, out portHandle);
                G_Lvds.Common_SerDes_Get(portHandle, out serDesName);
                SerDes = serDesName;
                uint hardwareVersion;
                uint fpgaVersion;
                FrameGrabber_Deserializer sourceDevice;
                LockState lockState;

                if (G_Lvds.IsGrabber(portHandle))
                {
                    LvdsType = "Grabber";
                    FrameGrabber1_GetHardwareInfo(portHandle, out fpgaVersion, out hardwareVersion, out sourceDevice,
                        out lockState);
                    // The FPGA version arrives as an integer in hundredths. 123 / 100 gives 1.23,
                    // and "F" with the invariant culture prints "1.23" with a dot on every locale.
                    VhdlDesignVersion = (fpgaVersion / 100f).ToString("F", CultureInfo.InvariantCulture);
                }

                // Both checks run, so if a port reported both roles, the generator values would
                // overwrite the grabber values.
                if (G_Lvds.IsGenerator(portHandle))
                {
                    LvdsType = "Generator";
                    FrameGenerator_GetHardwareInfo_Rsp getHwInfoRsp;
                    FrameGenerator_GetHardwareInfo(portHandle, out getHwInfoRsp);
                    VhdlDesignVersion = (getHwInfoRsp.FpgaVersion / 100f).ToString("F", CultureInfo.InvariantCulture);
                }
            }
            catch (GApiErrorException)
            {
            }
            finally
            {
                // This runs whether or not opening succeeded, so the port is not left open after a
                // failed query.
                G_Api.CloseInterface(portHandle);
            }
        }
    }
}
