/*
 * Reads a PCIe port's link capability and current link status (speed in GBit/s and lane count)
 * through G_Api and shows them as read-only entries in the "1. Device" category. It then hands
 * over to the Ethernet base class for the remaining device data. If the bus query throws
 * GApiErrorException, all four values are set to zero. The base call sits in finally, so it runs
 * after a successful query and after that failure.
 */
using GApiWrapper;
using System.Windows.Forms;
using System.ComponentModel;

namespace HardwareExplorer
{
    class DevicePcie62xx : DeviceEthernet
    {
        [Category("1. Device")]
        [DisplayName("11. Link Capability Speed")]
        [Description("PCIe Link Capability Speed in GBit/s")]
        public float LCapSpeed { get; private set; }

        [Category("1. Device")]
        [DisplayName("12. Link Capability Lanes")]
        [Description("PCIe Link Capability Lanes")]
        public byte LCapLanes { get; private set; }

        [Category("1. Device")]
        [DisplayName("13. Link Status Speed")]
        [Description("PCIe Link Status Speed in GBit/s")]
        public float LStsSpeed { get; private set; }

        [Category("1. Device")]
        [DisplayName("14. Link Status Lanes")]
        [Description("PCIe Link Status Lanes")]
        public byte LStsLanes { get; private set; }

        public DevicePcie62xx(G_Api.InterfaceData iFace, Device hostDevice)
            : base(iFace, hostDevice)
        {
        }

        public override void GetDeviceData(uint portHandle)
        {
            try
            {
                // The response struct is passed by ref so the wrapper call can fill in its link
                // fields.
                G_Api.PcieDma_GetBusData_Rsp busData = new G_Api.PcieDma_GetBusData_Rsp();
                G_Api.PcieDma_GetBusData(portHandle, ref busData);

                LCapSpeed = busData.LinkCapability_Speed;
                LCapLanes = busData.LinkCapability_Lanes;
                LStsSpeed = busData.LinkStatus_Speed;
                LStsLanes = busData.LinkStatus_Lanes;
            }
            catch (GApiErrorException)
            {
                // Zero stands for "unknown" here, so values read from an earlier call are not left
                // on display after a failed query.
                LCapSpeed = 0;
                LCapLanes = 0;
                LStsSpeed = 0;
                LStsLanes = 0;
            }
            finally
            {
                base.GetDeviceData(portHandle);
            }
        }
    }
}
