/*
 * Reports the VHDL design version of FPGA devices; DeviceFpga4120 adds the hardware version and
 * the deserializer board. DeviceFpga.GetDeviceData opens the first available interface exclusively
 * and hands off to the virtual GetDeviceData(portHandle), which reads the design version.
 * DeviceFpga4120 overrides the parameterless query to open the port itself. It reads both versions
 * and the board with one frame-grabber call, so its path never goes through
 * GetDeviceData(portHandle).
 */
using System;
using GApiWrapper;
using System.ComponentModel;
using System.Globalization;

namespace HardwareExplorer
{
    class DeviceFpga : Device
    {
        #region Properties
        [CategoryAttribute("2. Firmware")]
        [DisplayName("01. VHDL Design Version")]
        [Description("VHDL design version of the device")]
        public string VhdlDesignVersion
        { get; protected set; }

        #endregion
        public DeviceFpga(G_Api.InterfaceData interfaceData, Device hostDevice)
            : base(interfaceData, hostDevice)
        {
            VhdlDesignVersion = Properties.Resources.strNotAvailable;
        }

        /// <summary>
        /// Queries the device for device informations. Should only be called once.
        /// </summary>
        public override void GetDeviceData()
        {
            // Reset before querying, so a failed or skipped read leaves not-available rather than
            // an earlier value.
            VhdlDesignVersion = Properties.Resources.strNotAvailable;

            if (InterfaceList.Count == 0)
            {
                return;
            }

            Interface m_if = null;
            // The first interface flagged Available is chosen; if none is available, the version
            // stays not-available.
            foreach (Interface interf in InterfaceList)
            {
                if (interf.Available)
                {
                    m_if = interf;
                    break;
                }
            }
            if (m_if == null)
            {
                return;
            }

            UInt32 portHandle = G_Api.InvalidPortHandle;
            G_Api.OpenInterface_CmdFlags cmdFlags = G_Api.OpenInterface_CmdFlags.Nothing
                | G_Api.OpenInterface_CmdFlags.Exclusive;
            try
            {
                G_Api.OpenInterface(cmdFlags, m_if.InterfaceInfo, out portHandle);
                // Virtual call: a subclass override of GetDeviceData(portHandle) replaces the read
                // done here.
                GetDeviceData(portHandle);
            }
            catch (GApiErrorException)
            {
                // ignore        
            }
            finally
            {
                // Closes the port after success and after a swallowed GApiErrorException alike.
                G_Api.CloseInterface(portHandle);
            }
        }
        public override void GetDeviceData(UInt32 portHandle)
        {
            UInt32 value;
            G_Api.Fpga_ReadVhdlDesignVersion(portHandle, out value);
            // The value is in hundredths, so 250 becomes "2.50" with invariant two-decimal
            // formatting.
            VhdlDesignVersion = String.Format(CultureInfo.InvariantCulture, "{0:F}", value / 100f);
        }
    }

    class DeviceFpga4120 : DeviceFpga
    {
        #region Properties

        /// <summary>
        /// Hidden from the property grid; it records the board reported by the last successful
        /// query.
        /// </summary>
        [Browsable(false)]
        public G_Lvds.FrameGrabber_Deserializer DeserializerBoard
        { get; private set; }

        [CategoryAttribute("1. Device")]
        [DisplayName("07. Hardware Version")]
        [Description("Hardware version of the device")]
        public string HardwareVersion
        { get; private set; }

        #endregion
        public DeviceFpga4120(G_Api.InterfaceData interfaceData, Device hostDevice)
            : base(interfaceData, hostDevice)
        {
            HardwareVersion = Properties.Resources.strNotAvailable;
        }
        /// <summary>
        /// Replaces the base query entirely and resets both version strings before reading.
        /// </summary>
        public override void GetDeviceData()
        {
            HardwareVersion = Properties.Resources.strNotAvailable;
            VhdlDesignVersion = Properties.Resources.strNotAvailable;

            if (InterfaceList.Count == 0)
            {
                return;
            }

            Interface m_if = null;
            foreach (Interface interf in InterfaceList)
            {
                if (interf.Available)
                {
                    m_if = interf;
                    break;
                }
            }
            if (m_if == null)
            {
                return;
            }

            UInt32 portHandle = G_Api.InvalidPortHandle;
            G_Api.OpenInterface_CmdFlags cmdFlags = G_Api.OpenInterface_CmdFlags.Nothing
                | G_Api.OpenInterface_CmdFlags.Exclusive;
            try
            {
                G_Api.OpenInterface(cmdFlags, m_if.InterfaceInfo, out portHandle);

                // read FPGA design version
                UInt32 value;
                UInt32 hardwareVersion;
                G_Lvds.FrameGrabber_Deserializer deserializerBoard = G_Lvds.FrameGrabber_Deserializer.Undefined;
                G_Lvds.LockState lockState;
                // One call returns the design version, hardware version, deserializer board and
                // lock state.
                G_Lvds.FrameGrabber1_GetHardwareInfo(portHandle, out value, out hardwareVersion, out deserializerBoard, out lockState);
                VhdlDesignVersion = String.Format(CultureInfo.InvariantCulture, "{0:F}", value / 100f);
                HardwareVersion = String.Format(CultureInfo.InvariantCulture, "{0:F}", hardwareVersion / 100f);
                // Set only on success; after an ignored error it keeps its previous value.
                DeserializerBoard = deserializerBoard;
            }
            catch (GApiErrorException)
            {
                // ignore
            }
            finally
            {
                G_Api.CloseInterface(portHandle);
            }
        }
    }
}
