/*
 * Adds firmware details and a saved "use dedicated firmware" flag to a device. The flag is stored
 * as 1 or 0 in the device's configuration node. It can only be switched on when the installed
 * firmware package string equals the tested one from Common.ConfigInfo. GetDeviceData opens the
 * first interface exclusively and hands the handle to GetDeviceData(portHandle). That method
 * splits the firmware version text into lines (version, build date, build time, feature code,
 * extra information), then clears the flag if the packages no longer match.
 */
using System;
using GApiWrapper;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
namespace HardwareExplorer
{
    class DeviceFirmware : Device
    {
        private bool _useDedicatedFirmware = false;
        private string _xmlName_UseDedicatedFirmware = "UseDedicatedFirmware";
        [CategoryAttribute("2. Firmware")]
        [DisplayName("01. Use Dedicated Firmware")]
        [Description("If the dedicated firmware files package is installed, the device will be flashed with a firmware that was tested with this G-API version automatically when an interface is opened.")]
        public bool UseDedicatedFirmware
        {
            get
            {
                return _useDedicatedFirmware;
            }
            set
            {
                // Only turning the flag on is checked; when it is refused, a message is shown and
                // both the field and the XML stay unchanged.
                if (value && Common.ConfigInfo.InstalledFirmwarePackage != Common.ConfigInfo.TestedFirmwarePackage)
                {
                    MessageBox.Show("The currently installed firmware package (" + Common.ConfigInfo.InstalledFirmwarePackage + ") does not match the dedicated firmware package for this G-API version (" + Common.ConfigInfo.TestedFirmwarePackage + ").", "Error", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return;
                }
                _useDedicatedFirmware = value;
                // Stored as 1 or 0, which the constructor's bool conversion of the element reads
                // back.
                _configFileNode.Element_Set(_xmlName_UseDedicatedFirmware, (value == true) ? 1 : 0);
            }
        }

        [CategoryAttribute("2. Firmware")]
        [DisplayName("02. Firmware Version")]
        [Description("Firmware version of the device")]
        public string FirmwareVersion
        { get; private set; }

        [CategoryAttribute("2. Firmware")]
        [DisplayName("03. Firmware Build Date")]
        [Description("Firmware Build Date")]
        public string FirmwareDate
        { get; private set; }

        [CategoryAttribute("2. Firmware")]
        [DisplayName("04. Firmware Build Time")]
        [Description("Firmware Build Time")]
        public string FirmwareTime
        { get; private set; }

        [CategoryAttribute("2. Firmware")]
        [DisplayName("05. Firmware Feature Code")]
        [Description("Firmware Feature Code - right click on the device for detailed information.")]
        public string FirmwareFeatureCode
        { get; private set; }

        [CategoryAttribute("2. Firmware")]
        [DisplayName("06. Additional Information")]
        [Description("Additional Firmware Information")]
        [Editor(typeof(System.ComponentModel.Design.MultilineStringEditor), typeof(UITypeEditor))]
        public string FirmwareAdditionalInfo
        { get; private set; }
        public DeviceFirmware(G_Api.InterfaceData interfaceData, Device hostDevice) : base(interfaceData, hostDevice)
        {
            var ele = _configFileNode.Element_GetValue(_xmlName_UseDedicatedFirmware);
            if (ele == null)
            {
                // When the element is absent, the assignment goes through the setter, which writes
                // 0 to the configuration node and saves; a false value skips the package check.
                UseDedicatedFirmware = false;
            }
            else
            {
                // Assigns the field directly, so loading neither rewrites the file nor runs the
                // package check; the XElement conversion to bool accepts "1", "0", "true" and
                // "false".
                _useDedicatedFirmware = (bool)(ele);
            }
        }
        /// <summary>
        /// Queries the device for firmware informations.
        /// </summary>
        public override void GetDeviceData(UInt32 portHandle)
        {
            FirmwareVersion = Properties.Resources.strNotAvailable;
            FirmwareDate = Properties.Resources.strNotAvailable;
            FirmwareTime = Properties.Resources.strNotAvailable;
            FirmwareFeatureCode = Properties.Resources.strNotAvailable;

            String version;
            G_Common.GetFirmwareVersion(portHandle, out version);
            // Lines are read by position: 0 is the version, 1 the date, 2 the time, 3 the feature
            // code, and 4 onward additional information.
            String[] versionTokens = version.Split('\n');

            if (versionTokens.Length >= 1)
            {
                // Each of the first three lines loses a fixed-length label prefix: nine characters
                // here, six for the date and time lines.
                FirmwareVersion = versionTokens[0].Substring(9);
            }
            else
            {
                FirmwareVersion = Properties.Resources.strNotAvailable;
            }
            if (versionTokens.Length >= 2)
            {
                FirmwareDate = versionTokens[1].Substring(6);
            }
            else
            {
                FirmwareDate = Properties.Resources.strNotAvailable;
            }
            if (versionTokens.Length >= 3)
            {
                FirmwareTime = versionTokens[2].Substring(6);
            }
            else
            {
                FirmwareTime = Properties.Resources.strNotAvailable;
            }
            // An empty fourth line is treated the same as a missing one.
            if (versionTokens.Length >= 4 && versionTokens[3].Length > 0)
            {
                FirmwareFeatureCode = versionTokens[3].Replace("code: ", "");
            }
            else
            {
                FirmwareFeatureCode = Properties.Resources.strNotAvailable;
            }

            FirmwareAdditionalInfo = "";
            if (versionTokens.Length >= 5)
            {
                // Lines from index 4 on are joined with a space after each one, so the result ends
                // in a space.
                for (int i = 4; i < versionTokens.Length; i++)
                {
                    FirmwareAdditionalInfo += versionTokens[i] + " ";
                }
            }
            else
            {
                FirmwareAdditionalInfo = Properties.Resources.strNotAvailable;
            }

            // The stored flag is checked again on every read; a package mismatch turns it off
            // through the setter, which saves 0 without a message because the value is false.
            if (_useDedicatedFirmware && Common.ConfigInfo.TestedFirmwarePackage != Common.ConfigInfo.InstalledFirmwarePackage)
            {
               UseDedicatedFirmware = false;
            }
        }
        public override void GetDeviceData()
        {
            //           no interface > no data

            Interface m_if = null;

            if (InterfaceList.Count == 0)
            {   // no interfaces
                return;
            }

            // Takes the first listed interface as it is, with no availability filter.
            m_if = InterfaceList[0];

            UInt32 portHandle = G_Api.InvalidPortHandle;
            G_Api.OpenInterface_CmdFlags cmdFlags = G_Api.OpenInterface_CmdFlags.Nothing
                | G_Api.OpenInterface_CmdFlags.Exclusive;
            try
            {
                G_Api.OpenInterface(cmdFlags, m_if.InterfaceInfo, out portHandle);
            }
            catch (GApiErrorException)
            {
                return;
            }
            finally
            {
                // The read sits in the outer finally, so it runs after a successful open and also
                // after the catch's return; the handle check stops it when the handle still equals
                // InvalidPortHandle.
                try
                {
                    if (portHandle != G_Api.InvalidPortHandle)
                    {
                        GetDeviceData(portHandle);
                    }
                }
                finally
                {
                    // Closes the handle even if the firmware query throws; such errors are not
                    // caught here and propagate after the close.
                    G_Api.CloseInterface(portHandle);
                }
            }
        }
    }
}
