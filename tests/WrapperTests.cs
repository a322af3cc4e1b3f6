using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using GApiWrapper;
using Xunit;
using static GApiWrapper.G_Api;

namespace Tests
{
    /// <summary>
    /// The wrapper's calls through the native G-API stand-in and its data in stubs/hardware.txt.
    /// </summary>
    public class WrapperTests
    {
        public static uint Ip(string text) => BitConverter.ToUInt32(IPAddress.Parse(text).GetAddressBytes(), 0);

        private static uint Open(InterfaceInfo info)
        {
            uint handle;
            OpenInterface(OpenInterface_CmdFlags.NONE, info, out handle);
            return handle;
        }

        private static T OnDevice<T>(InterfaceInfo info, Func<uint, T> query)
        {
            uint handle = Open(info);
            try { return query(handle); }
            finally { CloseInterface(handle); }
        }

        public static InterfaceInfo Card(HostInterfaceType type, uint card = 0, byte controller = 0) =>
            new InterfaceInfo { HostInterfaceType = type, CardNumber = card, ControllerNumber = controller };

        public static InterfaceInfo Ethernet(HostInterfaceType type, string ip, byte controller = 0, ushort port = 5000) =>
            new InterfaceInfo { HostInterfaceType = type, Flags = InterfaceInfo_Flags.EthernetParameters, IpAddress = Ip(ip), TcpPort = port, ControllerNumber = controller };

        private static List<InterfaceData> ScanEthernet(string settings)
        {
            Ui.WriteSettings(settings);
            List<InterfaceData> list = null;
            Interface_GetInterfaceList_Ethernet(ref list);
            return list;
        }

        [Fact]
        public void Scans_ListEveryInterfaceWithItsRecordFields()
        {
            List<InterfaceData> pci = null, usb = null, serial = null, none = null;
            Interface_GetInterfaceList_PciPxi(ref pci);
            Interface_GetInterfaceList_Usb(ref usb);
            Interface_GetInterfaceList_Serial(new List<byte> { 3 }, ref serial);
            Interface_GetInterfaceList_Serial(new List<byte> { 1, 4 }, ref none);

            InterfaceData pcie = Assert.Single(pci);
            Assert.Equal((HostInterfaceType.GPCIE6222, HostCommunicationType.PCIE, 7001u, InterfaceType.ETHERNET),
                (pcie.HostInterfaceType, pcie.HostCommunicationType, pcie.Serial, pcie.InterfaceType));
            Assert.Equal(new[] { 1001u, 4001u, 5001u }, usb.Select(d => d.Serial).Distinct());
            InterfaceData lin = usb.Single(d => d.InterfaceType == InterfaceType.LIN);
            Assert.Equal((HostInterfaceType.DeviceType_SA1_Legacy, HostCommunicationType.USB, (byte)1, (byte)0, 0u),
                (lin.HostInterfaceType, lin.HostCommunicationType, lin.ControllerNumber, lin.InterfaceNumber, lin.DeviceIndex));
            Assert.Equal(new byte[] { 0, 1 }, usb.Where(d => d.InterfaceType == InterfaceType.CAN).Select(d => d.InterfaceNumber));
            InterfaceData apix = Assert.Single(serial);
            Assert.Equal((HostInterfaceType.APIX2_ADK__TX, HostCommunicationType.SERIAL, (byte)3, 6001u),
                (apix.HostInterfaceType, apix.HostCommunicationType, apix.PortNumber, apix.Serial));
            Assert.Empty(none);
        }

        [Fact]
        public void EthernetScan_FollowsTheScanModeIpListAndAdaptersOfTheSettings()
        {
            Assert.Empty(ScanEthernet("<ScanMode>0</ScanMode><IPList><IPAddress value=\"127.0.0.11\" checkState=\"1\" /></IPList>"));
            Assert.Empty(ScanEthernet("<ScanMode>1</ScanMode><IPList><IPAddress value=\"127.0.0.11\" checkState=\"0\" /></IPList>"));

            InterfaceData dragon = ScanEthernet("<ScanMode>1</ScanMode><IPList><IPAddress value=\"127.0.0.11\" /></IPList>").First();
            Assert.Equal((3001u, Ip("127.0.0.11"), (ushort)5001, Ip("255.0.0.0"), Ip("127.0.0.1")),
                (dragon.Serial, dragon.IpAddress, dragon.TcpPort, dragon.SubNetMask, dragon.DefaultGateway));

            string adapters = "<ScanMode>2</ScanMode><NetworkAdapters><NetworkAdapter ip=\"127.0.0.1\" mask=\"255.0.0.0\" checkState=\"{0}\" /></NetworkAdapters>";
            Assert.Empty(ScanEthernet(string.Format(adapters, 0)));
            List<InterfaceData> found = ScanEthernet(string.Format(adapters, 1));
            Assert.Equal(new[] { 2001u, 2002u, 3001u }, found.Select(d => d.Serial).Distinct());
            InterfaceData hosted = found.First(d => d.Serial == 2002);
            Assert.Equal((HostCommunicationType.USB_OVER_ETHERNET, 2001u, Ip("127.0.0.10")), (hosted.HostCommunicationType, hosted.HostSerial, hosted.IpAddress));
        }

        [Fact]
        public void OpenInterface_ReachesTheDeviceInEachInfoLayout_AndAFailureCarriesTheNativeText()
        {
            uint serial = 0;
            Func<uint, uint> serialOf = h => { Interface_GetSerialNumber(h, ref serial); return serial; };
            Assert.Equal(1001u, OnDevice(Card(HostInterfaceType.DeviceType_SA1_Legacy, 0, 4), serialOf));
            Assert.Equal(2001u, OnDevice(Ethernet(HostInterfaceType.DeviceType_4110, "127.0.0.10"), serialOf));
            InterfaceInfo hosted = Ethernet(HostInterfaceType.DeviceType_SA1_Legacy, "127.0.0.10", 1);
            hosted.Flags |= InterfaceInfo_Flags.LanServer;
            Assert.Equal(2002u, OnDevice(hosted, serialOf));
            Assert.Equal(6001u, OnDevice(new InterfaceInfo { HostInterfaceType = HostInterfaceType.APIX2_ADK__TX, PortNumber = 3 }, serialOf));

            GApiErrorException noInterface = Assert.Throws<GApiErrorException>(() => Open(Card(HostInterfaceType.DeviceType_SA1_Legacy, 0, 9)));
            Assert.StartsWith("The device has no such interface", noInterface.Message);
            GApiErrorException noDevice = Assert.Throws<GApiErrorException>(() => Open(Card(HostInterfaceType.DeviceType_SA1_Legacy, 5)));
            Assert.StartsWith("No device answers at this address", noDevice.Message);
        }

        [Fact]
        public void ConfigQueries_GiveTheInstallDirPackagesAdaptersAndComPorts()
        {
            string dir, configFile = null;
            InterfaceConfig_GetInstallDir(out dir);
            InterfaceConfig_GetConfigFilePath(ref configFile);
            Assert.Equal(Ui.InstallDir, dir);
            Assert.Equal(Path.Combine(dir, "bin"), Path.GetDirectoryName(configFile));

            uint major, minor, build;
            GetFirmwarePackageVersion_Tested(out major, out minor, out build);
            Assert.Equal((4u, 2u, 0u), (major, minor, build));
            GetFirmwarePackageVersion_Installed(out major, out minor, out build);
            Assert.Equal((4u, 2u, 0u), (major, minor, build));

            List<Ethernet_AdapterInfo> adapters;
            Ethernet_GetNetworkAdapterInfo(out adapters);
            Assert.Contains(adapters, a => a.IpAddress == Ip("127.0.0.1") && a.SubNetMask == Ip("255.0.0.0"));
            List<byte> ports;
            Serial_GetComPorts(out ports);
            Assert.Equal(new byte[] { 1, 3, 4 }, ports);
        }

        [Fact]
        public void DeviceQueries_ReadFirmwareTemperaturesPcieFpgaAndResistors()
        {
            InterfaceInfo firmwareDevice = Card(HostInterfaceType.DeviceType_SA1_Legacy);
            string version = OnDevice(firmwareDevice, h => { string v; G_Common.GetFirmwareVersion(h, out v); return v; });
            Assert.StartsWith("Version: 2.3.1\nDate: 2026-03-02\nTime: 14:05:10\ncode: 00000017-", version);
            float[] temperatures = OnDevice(firmwareDevice, h => { float c, max, min, b; G_Common.GetTemperature(h, out c, out max, out min, out b); return new[] { c, max, min, b }; });
            Assert.Equal(new[] { 45.26f, 51.0f, 39.8f, 38.4f }, temperatures);
            Assert.Equal(16u, OnDevice(Card(HostInterfaceType.DeviceType_SA1_Legacy, 0, 4), h => { uint n; G_Resistors.GetNumberOfResistors(h, out n); return n; }));

            PcieDma_GetBusData_Rsp bus = OnDevice(Card(HostInterfaceType.GPCIE6222), h => { PcieDma_GetBusData_Rsp r = new PcieDma_GetBusData_Rsp(); PcieDma_GetBusData(h, ref r); return r; });
            Assert.Equal((8.0f, (byte)8, 5.0f, (byte)4), (bus.LinkCapability_Speed, bus.LinkCapability_Lanes, bus.LinkStatus_Speed, bus.LinkStatus_Lanes));
            Assert.Throws<GApiErrorException>(() => OnDevice(firmwareDevice, h => { PcieDma_GetBusData_Rsp r = new PcieDma_GetBusData_Rsp(); PcieDma_GetBusData(h, ref r); return r; }));
            Assert.Equal(205u, OnDevice(Card(HostInterfaceType.USB4115), h => { uint v; Fpga_ReadVhdlDesignVersion(h, out v); return v; }));
        }

        [Fact]
        public void LvdsQueries_ReadPropertiesSerializerAndGrabberAndGeneratorInfo()
        {
            InterfaceInfo dragon = Ethernet(HostInterfaceType.DeviceType_4121, "127.0.0.11", 0, 5001);
            uint[] properties = OnDevice(dragon, h => new[] { G_Lvds.Common_PropertyId.FirmwareVersion, G_Lvds.Common_PropertyId.HardwareVersion, G_Lvds.Common_PropertyId.HardwareSerialNumber }
                .Select(id => { uint v; G_Lvds.Common_Property_GetById(h, id, out v); return v; }).ToArray());
            Assert.Equal(new[] { 215u, 310u, 30017u }, properties);
            Assert.Equal("Texas Instruments DS90UB926Q", OnDevice(dragon, h => { string s; G_Lvds.Common_SerDes_Get(h, out s); return s; }));

            var grabber = OnDevice(Card(HostInterfaceType.USB4120), h =>
            {
                uint fpga, hardware; G_Lvds.FrameGrabber_Deserializer deserializer; G_Lvds.LockState lockState;
                G_Lvds.FrameGrabber1_GetHardwareInfo(h, out fpga, out hardware, out deserializer, out lockState);
                return (G_Lvds.IsGrabber(h), G_Lvds.IsGenerator(h), fpga, hardware, deserializer, lockState);
            });
            Assert.Equal((true, false, 120u, 200u, G_Lvds.FrameGrabber_Deserializer.DS90UB914, G_Lvds.LockState.LOCK), grabber);

            G_Lvds.FrameGenerator_GetHardwareInfo_Rsp generator = OnDevice(Card(HostInterfaceType.USB4115), h => { G_Lvds.FrameGenerator_GetHardwareInfo_Rsp r; G_Lvds.FrameGenerator_GetHardwareInfo(h, out r); return r; });
            Assert.Equal(new uint[] { 65000, 160, 1344, 136, 24, 38, 806, 6, 3 }, new[] { generator.PixelClockFrequency, generator.H_BlankWidth, generator.H_Total,
                generator.H_SyncWidth, generator.H_FrontPorch, generator.V_BlankWidth, generator.V_Total, generator.V_SyncWidth, generator.V_FrontPorch });
            Assert.Equal(((ushort)205, G_Lvds.Lvds_Serdes.RGB888T), (generator.FpgaVersion, generator.Serializer));
        }

        [Fact]
        public void EthernetSetters_ChangeWhatTheDeviceReports()
        {
            Func<InterfaceData> device = () => ScanEthernet("<ScanMode>1</ScanMode><IPList><IPAddress value=\"127.0.0.10\" /><IPAddress value=\"127.0.0.20\" /></IPList>").First();
            OnDevice(Ethernet(HostInterfaceType.DeviceType_4110, "127.0.0.10"), h =>
            {
                G_Common.Ethernet_IpAddress_Set(h, Ip("127.0.0.20"));
                G_Common.Ethernet_SubNetMask_Set(h, Ip("255.255.0.0"));
                G_Common.Ethernet_DefaultGateway_Set(h, Ip("127.0.0.2"));
                return 0;
            });
            InterfaceData changed = device();
            Assert.Equal((Ip("127.0.0.20"), Ip("255.255.0.0"), Ip("127.0.0.2")), (changed.IpAddress, changed.SubNetMask, changed.DefaultGateway));
            OnDevice(Ethernet(HostInterfaceType.DeviceType_4110, "127.0.0.20"), h =>
            {
                G_Common.Ethernet_IpAddress_Set(h, Ip("127.0.0.10"));
                G_Common.Ethernet_SubNetMask_Set(h, Ip("255.0.0.0"));
                G_Common.Ethernet_DefaultGateway_Set(h, Ip("127.0.0.1"));
                return 0;
            });
            Assert.Equal(Ip("127.0.0.10"), device().IpAddress);
        }

        [Fact]
        public void LinkSpeedAndSerializerCodes_TranslateAsTheirTablesSay_AndUnknownCodesGiveZeroOrUnknown()
        {
            MethodInfo speed = typeof(G_Api).GetMethod("PcieDma_TranslateLinkSpeed", BindingFlags.NonPublic | BindingFlags.Static);
            Assert.Equal(new[] { 0f, 2.5f, 5f, 8f, 16f, 0f, 0f }, new byte[] { 0, 1, 2, 3, 4, 5, 255 }.Select(code =>
            {
                object[] args = { code, null };
                speed.Invoke(null, args);
                return (float)args[1];
            }));

            MethodInfo serDes = typeof(G_Lvds).GetMethod("Translate_SerDes", BindingFlags.NonPublic | BindingFlags.Static);
            Assert.Equal("MAX9247 MAX9295A UNKNOWN UNKNOWN APIX_INAP375T_MII DS90UB940 UNKNOWN UNKNOWN", string.Join(" ",
                new byte[] { 0, 27, 28, 30, 31, 33, 34, 255 }.Select(code => serDes.Invoke(null, new object[] { code }))));
        }
    }
}
