using System;
using GApiWrapper;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
namespace HardwareExplorer
{
    /// <summary>
    /// Device reached through a COM port. Both query methods are empty, so only the port number
    /// from the interface data is shown.
    /// </summary>
    class DeviceApix : Device
    {
        [CategoryAttribute("1. Device")]
        [DisplayName("07. COM Port")]
        [Description("COM port of the device")]
        public byte ComPort
        { get; private set; }

        public DeviceApix(G_Api.InterfaceData interfaceData, Device hostDevice)
            : base(interfaceData, hostDevice)
        {
            ComPort = interfaceData.PortNumber;
        }

        /// <summary>
        /// Queries the driver for device informations.
        /// </summary>
        public override void GetDeviceData() { }
        /// <summary>
        /// Queries the device for device informations. Should only be called once.
        /// </summary>
        public override void GetDeviceData(UInt32 portHandle) { }
        public override void SetDeviceData(G_Api.InterfaceData interfaceData)
        {
            // The port number is taken from the new data before the base class stores the rest.
            ComPort = interfaceData.PortNumber;
            base.SetDeviceData(interfaceData);
        }
    }
}
