/*
 * Extends the LVDS interface view with the timing of a frame generator: the pixel clock and the
 * horizontal and vertical blank, front porch, sync and total widths. The base constructor first
 * opens the port to read the board type and version. SetValues then opens it again, reads the
 * generator hardware info and copies each timing field into a read-only property. The values are
 * read once and are never written back to the device or to the configuration file.
 */
using System.Globalization;
using GApiWrapper;

namespace HardwareExplorer
{
    class InterfaceLvdsFrameGenerator : InterfaceLvds
    {
        [System.ComponentModel.Category("2. Configuration")]
        [System.ComponentModel.DisplayName("02. Pixel Clock Frequency")]
        [System.ComponentModel.Description("Frequency of the Pixel Clock, in kHz")]
        public uint PixelClock { get; private set; }

        [System.ComponentModel.Category("2. Configuration")]
        [System.ComponentModel.DisplayName("03. Horizontal Blank Width")]
        [System.ComponentModel.Description("Horizontal Blank Width (time for control data transmission), in clocks")]
        public uint H_BlankWidth { get; private set; }

        [System.ComponentModel.Category("2. Configuration")]
        [System.ComponentModel.DisplayName("04. Horizontal Front Porch")]
        [System.ComponentModel.Description("Horizontal Front Porch, in clocks")]
        public uint H_FrontPorch { get; private set; }

        [System.ComponentModel.Category("2. Configuration")]
        [System.ComponentModel.DisplayName("05. Horizontal Sync Width")]
        [System.ComponentModel.Description("Horizontal Sync Width, in clocks")]
        public uint H_SyncWidth { get; private set; }

        [System.ComponentModel.Category("2. Configuration")]
        [System.ComponentModel.DisplayName("06. Horizontal Width")]
        [System.ComponentModel.Description("Total Horizontal Width, in clocks")]
        public uint H_Total { get; private set; }

        [System.ComponentModel.Category("2. Configuration")]
        [System.ComponentModel.DisplayName("07. Vertical Blank Width")]
        [System.ComponentModel.Description("Vertical Blank Width (time for control data transmission), in clocks")]
        public uint V_BlankWidth { get; private set; }

        [System.ComponentModel.Category("2. Configuration")]
        [System.ComponentModel.DisplayName("08. Vertical Front Porch")]
        [System.ComponentModel.Description("Vertical Front Porch, in clocks")]
        public uint V_FrontPorch { get; private set; }

        [System.ComponentModel.Category("2. Configuration")]
        [System.ComponentModel.DisplayName("09. Vertical Sync Width")]
        [System.ComponentModel.Description("Vertical Sync Width, in clocks")]
        public uint V_SyncWidth { get; private set; }

        [System.ComponentModel.Category("2. Configuration")]
        [System.ComponentModel.DisplayName("10. Vertical Width")]
        [System.ComponentModel.Description("Vertical Horizontal Width, in clocks")]
        public uint V_Total { get; private set; }

        /// <summary>
        /// SetValues runs after InterfaceLvds has finished its own query, so the port has been
        /// closed by then and can be opened again exclusively.
        /// </summary>
        public InterfaceLvdsFrameGenerator(Device dev, G_Api.InterfaceData interfaceData) : base(dev, interfaceData)
        {
            SetValues();
        }

        private void SetValues()
        {
            uint portHandle = G_Api.InvalidPortHandle;
            G_Api.OpenInterface_CmdFlags openFlags = G_Api.OpenInterface_CmdFlags.CmdFlag_Exclusive
                                                     | G_Api.OpenInterface_CmdFlags.CmdFlag_WaitForAccess;

            // On a GApiErrorException every timing property stays 0 and VhdlDesignVersion keeps
            // whatever the base query produced. Other exception types pass out of the constructor.
            try
            {
                G_Api.OpenInterface(openFlags, InterfaceInfo, out portHandle);
                G_Lvds.FrameGenerator_GetHardwareInfo_Rsp getHwInfoRsp;
                G_Lvds.FrameGenerator_GetHardwareInfo(portHandle, out getHwInfoRsp);
                // The version is computed again from the generator response, so 215 becomes
                // "2.15". It is set here even when the base query found no generator role.
                VhdlDesignVersion = (getHwInfoRsp.FpgaVersion / 100f).ToString("F", CultureInfo.InvariantCulture);
                // The values are copied without conversion, in the units the device reports, as
                // named in each property's description.
                PixelClock = getHwInfoRsp.PixelClockFrequency;
                H_BlankWidth = getHwInfoRsp.H_BlankWidth;
                H_FrontPorch = getHwInfoRsp.H_FrontPorch;
                H_SyncWidth = getHwInfoRsp.H_SyncWidth;
                // H_Total and V_Total are reported values, not sums of the other widths, and
                // nothing here checks that they agree.
                H_Total = getHwInfoRsp.H_Total;
                V_BlankWidth = getHwInfoRsp.V_BlankWidth;
                V_FrontPorch = getHwInfoRsp.V_FrontPorch;
                V_SyncWidth = getHwInfoRsp.V_SyncWidth;
                V_Total = getHwInfoRsp.V_Total;
            }
            catch (GApiErrorException)
            {
            }
            finally
            {
                G_Api.CloseInterface(portHandle);
            }
        }
    }
}
