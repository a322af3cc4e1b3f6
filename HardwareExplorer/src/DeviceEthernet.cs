/*
 * Extends the firmware-capable device with IPv4 settings and a TCP port taken from the G_Api
 * interface record. Address, mask and gateway are held as 32-bit values with the first octet in
 * the lowest byte and shown as dotted strings. Setting one of the string properties parses the
 * text and writes the value to the hardware through the first available interface. Only after a
 * successful write does it store the value, refresh every interface's DeviceRef and show an
 * information box. The _UInt32 properties, the constructor and SetDeviceData store record values
 * directly, without talking to the device.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Net;
using System.Windows.Forms;

using GApiWrapper;
using HardwareExplorer.Properties;

namespace HardwareExplorer
{
    class DeviceEthernet : DeviceFirmware
    {
        /// <summary>
        /// All three fields use the same layout: octet one in bits 0-7 and octet four in bits
        /// 24-31, as the getters read them.
        /// </summary>
        private UInt32 _ipAddress;
        private UInt32 _subNetMask;
        private UInt32 _defaultGateway;


        #region IpAddress

        /// <summary>
        /// Raw access that skips the device write done by the IpAddress setter; the constructor and
        /// SetDeviceData use it to load values from the interface record.
        /// </summary>
        [Browsable(false)]
        public UInt32 IpAddress_UInt32 { get { return _ipAddress; } set { _ipAddress = value; } }

        [Browsable(false)]
        public UInt32 SubNetMask_UInt32 { get { return _subNetMask; } set { _subNetMask = value; } }

        [Browsable(false)]
        public UInt32 DefaultGateway_UInt32 { get { return _defaultGateway; } set { _defaultGateway = value; } }

        /// <summary>
        /// Set only from the interface record, through the constructor and SetDeviceData.
        /// </summary>
        [Category(_attrCatDevice), DisplayName("07. Tcp Port"), Description("Tcp Port of the device")]
        public int TcpPort { get; private set; }

        [Category(_attrCatDevice), DisplayName("08. IP Address"), Description("IP Address of the device")]
        public string IpAddress
        {
            get
            {
                return ((_ipAddress & 0x000000ff) >> 0).ToString(CultureInfo.CurrentCulture) + "." +
                       ((_ipAddress & 0x0000ff00) >> 8).ToString(CultureInfo.CurrentCulture) + "." +
                       ((_ipAddress & 0x00ff0000) >> 16).ToString(CultureInfo.CurrentCulture) + "." +
                       ((_ipAddress & 0xff000000) >> 24).ToString(CultureInfo.CurrentCulture);
            }

            set
            {
                byte[] bytes = IPAddress.Parse(value).GetAddressBytes();
                UInt32 valueIp = ((UInt32)bytes[3]) << 24;
                valueIp += ((UInt32)bytes[2]) << 16;
                valueIp += ((UInt32)bytes[1]) << 8;
                valueIp += ((UInt32)bytes[0]);

                if (_ipAddress == valueIp) // Do nothing if it the value isn't changed
                {
                    return;
                }

                #region Send new Ip address

                // Stays InvalidPortHandle unless OpenInterface assigns it; the finally block
                // passes whatever value it holds to CloseInterface.
                uint interfaceHandle = G_Api.InvalidPortHandle;
                G_Api.OpenInterface_CmdFlags openFlags = G_Api.OpenInterface_CmdFlags.INTERFACE_OPEN |
                    G_Api.OpenInterface_CmdFlags.COMMUNICATION_OPEN;
                Common.SetStatus(Resources.strStatusChangeIp);
                // The first available interface carries the write. With none available the setter
                // returns and keeps the stored value, and the finally block still clears the
                // status.
                // The finally block also closes the interface when the write fails.
                try
                {
                    if (InterfaceList.Count == 0)
                    {
                        throw new ArgumentNullException(Resources.strErrorNoInterfaceAvailable);
                    }

                    Interface iFace = null;
                    foreach (Interface iFaceTemp in InterfaceList)
                    {
                        if (iFaceTemp.Available)
                        {
                            iFace = iFaceTemp;
                            break;
                        }
                    }
                    if (iFace == null)
                    {
                        return;
                    }

                    // The handle opened here serves only the single write that follows and is
                    // closed again in finally.
                    G_Api.OpenInterface(openFlags, iFace.InterfaceInfo, out interfaceHandle);
                    G_Common.Ethernet_IpAddress_Set(interfaceHandle, valueIp);
                }
                catch (GApiErrorException ex)
                {
                    // A G_Api error is shown to the user and the setter returns, so the stored
                    // address and the interfaces are left as they were.
                    MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                finally
                {
                    Common.ResetStatus();
                    G_Api.CloseInterface(interfaceHandle);
                }

                #endregion Send new Ip address

                // Stored only after the write went through, so a failed write leaves the getter's
                // value unchanged.
                _ipAddress = valueIp;

                foreach (Interface iFace in InterfaceList)
                {
                    iFace.DeviceRef = this;
                }

                // Shown after every successful change, with the text from
                // strInformationDeviceReset.
                MessageBox.Show(Resources.strInformationDeviceReset, Resources.strInformation,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        [Category(_attrCatDevice), DisplayName("09. Sub Net Mask"), Description("Sub Net Mask of the Device")]
        public string SubNetMask
        {
            get
            {
                if (_subNetMask == 0)
                {
                    return Resources.strNotAvailable;
                }

                return ((_subNetMask & 0x000000ff) >> 0).ToString(CultureInfo.CurrentCulture) + "." +
                       ((_subNetMask & 0x0000ff00) >> 8).ToString(CultureInfo.CurrentCulture) + "." +
                       ((_subNetMask & 0x00ff0000) >> 16).ToString(CultureInfo.CurrentCulture) + "." +
                       ((_subNetMask & 0xff000000) >> 24).ToString(CultureInfo.CurrentCulture);
            }

            set
            {
                byte[] bytes = IPAddress.Parse(value).GetAddressBytes();
                UInt32 valueSnm = ((UInt32)bytes[3]) << 24;
                valueSnm += ((UInt32)bytes[2]) << 16;
                valueSnm += ((UInt32)bytes[1]) << 8;
                valueSnm += ((UInt32)bytes[0]);

                if (_subNetMask == valueSnm) // Do nothing if it the value isn't changed
                {
                    return;
                }

                #region Send new SubNetMask

                // Same write sequence as IpAddress, including the early return without storing
                // when no interface is available; only the G_Common call differs.
                Common.SetStatus(Resources.strStatusChangeSubNetMask);
                uint interfaceHandle = G_Api.InvalidPortHandle;
                G_Api.OpenInterface_CmdFlags openFlags = G_Api.OpenInterface_CmdFlags.INTERFACE_OPEN |
                    G_Api.OpenInterface_CmdFlags.COMMUNICATION_OPEN;

                try
                {
                    if (InterfaceList.Count == 0)
                    {
                        throw new ArgumentNullException(Resources.strErrorNoInterfaceAvailable);
                    }

                    Interface iFace = null;
                    foreach (Interface iFaceTemp in InterfaceList)
                    {
                        if (iFaceTemp.Available)
                        {
                            iFace = iFaceTemp;
                            break;
                        }
                    }
                    if (iFace == null)
                    {
                        return;
                    }

                    G_Api.OpenInterface(openFlags, iFace.InterfaceInfo, out interfaceHandle);
                    G_Common.Ethernet_SubNetMask_Set(interfaceHandle, valueSnm);
                }
                catch (GApiErrorException ex)
                {
                    MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                finally
                {
                    Common.ResetStatus();
                    G_Api.CloseInterface(interfaceHandle);
                }

                #endregion Send new SubNetMask

                // Reached only after a successful write; the interfaces then get this device again
                // and the reset notice is shown.
                _subNetMask = valueSnm;

                foreach (Interface iFace in InterfaceList)
                {
                    iFace.DeviceRef = this;
                }

                MessageBox.Show(Resources.strInformationDeviceReset, Resources.strInformation,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        [Category(_attrCatDevice), DisplayName("10. Default Gateway"), Description("Address of the default gateway of the device")]
        public string DefaultGateway
        {
            get
            {
                // As with the mask, a zero gateway is shown as strNotAvailable.
                if (_defaultGateway == 0)
                {
                    return Resources.strNotAvailable;
                }

                return ((_defaultGateway & 0x000000ff) >> 0).ToString(CultureInfo.CurrentCulture) + "." +
                       ((_defaultGateway & 0x0000ff00) >> 8).ToString(CultureInfo.CurrentCulture) + "." +
                       ((_defaultGateway & 0x00ff0000) >> 16).ToString(CultureInfo.CurrentCulture) + "." +
                       ((_defaultGateway & 0xff000000) >> 24).ToString(CultureInfo.CurrentCulture);
            }

            set
            {
                byte[] bytes = IPAddress.Parse(value).GetAddressBytes();
                UInt32 valueDg = ((UInt32)bytes[3]) << 24;
                valueDg += ((UInt32)bytes[2]) << 16;
                valueDg += ((UInt32)bytes[1]) << 8;
                valueDg += ((UInt32)bytes[0]);

                if (_defaultGateway == valueDg) // Do nothing if the value isn't changed
                {
                    return;
                }

                #region Send new DefaultGateway

                // This status text is a literal, while the address and mask setters take theirs
                // from resources.
                Common.SetStatus("Changing Default Gateway Address...");
                uint interfaceHandle = G_Api.InvalidPortHandle;
                G_Api.OpenInterface_CmdFlags openFlags = G_Api.OpenInterface_CmdFlags.INTERFACE_OPEN |
                    G_Api.OpenInterface_CmdFlags.COMMUNICATION_OPEN;
                try
                {
                    if (InterfaceList.Count == 0)
                    {
                        throw new ArgumentNullException(Resources.strErrorNoInterfaceAvailable);
                    }
                    Interface iFace = null;
                    foreach (Interface iFaceTemp in InterfaceList)
                    {
                        if (iFaceTemp.Available)
                        {
                            iFace = iFaceTemp;
                            break;
                        }
                    }
                    if (iFace == null)
                    {
                        return;
                    }

                    G_Api.OpenInterface(openFlags, iFace.InterfaceInfo, out interfaceHandle);
                    G_Common.Ethernet_DefaultGateway_Set(interfaceHandle, valueDg);
                }
                catch (GApiErrorException ex)
                {
                    MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                finally
                {
                    Common.ResetStatus();
                    G_Api.CloseInterface(interfaceHandle);
                }

                #endregion Send new DefaultGateway

                // Stored and passed on to the interfaces only after the gateway write succeeded.
                _defaultGateway = valueDg;
                foreach (Interface iFace in InterfaceList)
                {
                    iFace.DeviceRef = this;
                }

                MessageBox.Show(Resources.strInformationDeviceReset, Resources.strInformation,
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        #endregion IpAddress


        /// <summary>
        /// The base constructor runs Init and the capability switch first; the network values are
        /// then copied raw, with no write to the device.
        /// </summary>
        public DeviceEthernet(G_Api.InterfaceData iFace, Device hostDevice) : base(iFace, hostDevice)
        {
            IpAddress_UInt32 = iFace.IpAddress;
            SubNetMask_UInt32 = iFace.SubNetMask;
            DefaultGateway_UInt32 = iFace.DefaultGateway;
            TcpPort = iFace.TcpPort;
        }

        /// <summary>
        /// The network values are refreshed first, and base.SetDeviceData then runs Init again for
        /// the common fields, so nothing is sent to the device.
        /// </summary>
        public override void SetDeviceData(G_Api.InterfaceData interfaceData)
        {
            IpAddress_UInt32 = interfaceData.IpAddress;
            SubNetMask_UInt32 = interfaceData.SubNetMask;
            DefaultGateway_UInt32 = interfaceData.DefaultGateway;
            TcpPort = interfaceData.TcpPort;
            base.SetDeviceData(interfaceData);
        }
    }
}
