/*
 * Gathers version data for a device that has an LVDS interface, and falls back to the
 * DeviceEthernet base query when no available LVDS interface exists. GetDeviceData resets both
 * version strings, takes the first available LVDS interface and opens it exclusively. It reads the
 * design and hardware versions as properties, then passes the still-open handle to the base
 * class's handle-based query before closing it.
 */
using System;
using GApiWrapper;
using System.ComponentModel;
using System.Globalization;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;

using Microsoft.Win32;
namespace HardwareExplorer
{
    class Device4121 : DeviceEthernet
    {
        #region Properties
        [CategoryAttribute("1. Device")]
        [DisplayName("11. Hardware Version")]
        [Description("Hardware version of the device")]
        public string HardwareVersion
        { get; private set; }

        [CategoryAttribute("2. Firmware")]
        [DisplayName("07. VHDL Design Version")]
        [Description("VHDL design version of the device")]
        public string VhdlDesignVersion
        { get; protected set; }

        #endregion
        public Device4121(G_Api.InterfaceData interfaceData, Device hostDevice) : base(interfaceData, hostDevice)
        {
            HardwareVersion = Properties.Resources.strNotAvailable;
        }
        public override void GetDeviceData()
        {
            // Both values are reset first, so a skipped or failed read shows not-available rather
            // than a stale value.
            HardwareVersion = Properties.Resources.strNotAvailable;
            VhdlDesignVersion = Properties.Resources.strNotAvailable;

            if (InterfaceList.Count == 0)
            {
                return;
            }

            Interface m_if = null;
            foreach (Interface interf in InterfaceList)
            {
                if (interf.Available && interf.InterfaceType == G_Api.InterfaceType.Lvds)
                {
                    m_if = interf;
                    break;
                }
            }

            // Without an available LVDS interface, the parameterless base query runs instead and
            // the method ends there.
            if (m_if == null)
            {
                base.GetDeviceData();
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
                G_Lvds.Common_Property_GetById(portHandle, G_Lvds.Common_PropertyId.FirmwareVersion, out value);
                // The raw value is in hundredths; {0:F} with the invariant culture gives two
                // decimals and a period, so 123 becomes "1.23".
                VhdlDesignVersion = String.Format(CultureInfo.InvariantCulture, "{0:F}", value / 100f);

                // read hardware version
                G_Lvds.Common_Property_GetById(portHandle, G_Lvds.Common_PropertyId.HardwareVersion, out value);
                HardwareVersion = String.Format(CultureInfo.InvariantCulture, "{0:F}", value / 100f);

                G_Lvds.Common_Property_GetById(portHandle, G_Lvds.Common_PropertyId.HardwareSerialNumber, out value);
                // The base query reuses this open handle, so it has to run before the finally
                // block closes the handle.
                base.GetDeviceData(portHandle);
            }
            catch (GApiErrorException)
            {
                // ignore        
            }
            finally
            {
                // Runs after a successful read and also after a swallowed GApiErrorException.
                G_Api.CloseInterface(portHandle);
            }
        }
    }
}
