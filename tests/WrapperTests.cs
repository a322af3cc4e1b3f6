/*
 * Tests of the wrapper's static G_Api calls. Small helpers build an InterfaceInfo either by card
 * and controller number or by IP address and TCP port, then open a handle, run one query and close
 * the handle again. One test lists the PCI/PXI, USB and serial interfaces and checks their fields.
 * Another opens devices through each info layout and checks the messages of failed opens. The
 * third calls two private code-translation methods by reflection.
 */
using System;
using System.Collections.Generic;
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
            // The returned status is not checked here; a failed open shows up as a
            // GApiErrorException, as the failure cases below expect.
            OpenInterface(OpenInterface_CmdFlags.NONE, info, out handle);
            return handle;
        }

        private static T OnDevice<T>(InterfaceInfo info, Func<uint, T> query)
        {
            uint handle = Open(info);
            // The finally closes the handle even when the query throws. If Open itself throws,
            // there is no handle and nothing is closed.
            try { return query(handle); }
            finally { CloseInterface(handle); }
        }

        public static InterfaceInfo Card(HostInterfaceType type, uint card = 0, byte controller = 0) =>
            new InterfaceInfo { HostInterfaceType = type, CardNumber = card, ControllerNumber = controller };

        /// <summary>
        /// TCP port 5000 and controller 0 are the defaults.
        /// </summary>
        public static InterfaceInfo Ethernet(HostInterfaceType type, string ip, byte controller = 0, ushort port = 5000) =>
            new InterfaceInfo { HostInterfaceType = type, Flags = InterfaceInfo_Flags.EthernetParameters, IpAddress = Ip(ip), TcpPort = port, ControllerNumber = controller };

        [Fact]
        public void Scans_ListEveryInterfaceWithItsRecordFields()
        {
            // Each list starts as null and is filled through its ref parameter.
            List<InterfaceData> pci = null, usb = null, serial = null, none = null;
            Interface_GetInterfaceList_PciPxi(ref pci);
            Interface_GetInterfaceList_Usb(ref usb);
            Interface_GetInterfaceList_Serial(new List<byte> { 3 }, ref serial);
            // Ports 1 and 4 are asked for so that a scan finding nothing yields an empty list, not
            // null.
            Interface_GetInterfaceList_Serial(new List<byte> { 1, 4 }, ref none);

            InterfaceData pcie = Assert.Single(pci);
            Assert.Equal((HostInterfaceType.GPCIE6222, HostCommunicationType.PCIE, 7001u, InterfaceType.ETHERNET),
                (pcie.HostInterfaceType, pcie.HostCommunicationType, pcie.Serial, pcie.InterfaceType));
            // A device appears once per interface, so Distinct collapses repeated serials in
            // first-seen order.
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
        public void OpenInterface_ReachesTheDeviceInEachInfoLayout_AndAFailureCarriesTheNativeText()
        {
            uint serial = 0;
            // The query writes into the captured serial variable and returns it, so one delegate
            // serves every layout.
            Func<uint, uint> serialOf = h => { Interface_GetSerialNumber(h, ref serial); return serial; };
            Assert.Equal(1001u, OnDevice(Card(HostInterfaceType.DeviceType_SA1_Legacy, 0, 4), serialOf));
            Assert.Equal(2001u, OnDevice(Ethernet(HostInterfaceType.DeviceType_4110, "127.0.0.10"), serialOf));
            InterfaceInfo hosted = Ethernet(HostInterfaceType.DeviceType_SA1_Legacy, "127.0.0.10", 1);
            // LanServer is added on top of EthernetParameters. Controller 1 at the same address
            // then reaches serial 2002, not 2001.
            hosted.Flags |= InterfaceInfo_Flags.LanServer;
            Assert.Equal(2002u, OnDevice(hosted, serialOf));
            Assert.Equal(6001u, OnDevice(new InterfaceInfo { HostInterfaceType = HostInterfaceType.APIX2_ADK__TX, PortNumber = 3 }, serialOf));

            // Controller 9 on card 0 and any controller on card 5 make the two failures that are
            // told apart by message text.
            GApiErrorException noInterface = Assert.Throws<GApiErrorException>(() => Open(Card(HostInterfaceType.DeviceType_SA1_Legacy, 0, 9)));
            Assert.StartsWith("The device has no such interface", noInterface.Message);
            GApiErrorException noDevice = Assert.Throws<GApiErrorException>(() => Open(Card(HostInterfaceType.DeviceType_SA1_Legacy, 5)));
            Assert.StartsWith("No device answers at this address", noDevice.Message);
        }

        [Fact]
        public void LinkSpeedAndSerializerCodes_TranslateAsTheirTablesSay_AndUnknownCodesGiveZeroOrUnknown()
        {
            MethodInfo speed = typeof(G_Api).GetMethod("PcieDma_TranslateLinkSpeed", BindingFlags.NonPublic | BindingFlags.Static);
            Assert.Equal(new[] { 0f, 2.5f, 5f, 8f, 16f, 0f, 0f }, new byte[] { 0, 1, 2, 3, 4, 5, 255 }.Select(code =>
            {
                // The second slot takes the out parameter, which Invoke writes back into the
                // array.
                object[] args = { code, null };
                speed.Invoke(null, args);
                return (float)args[1];
            }));

            MethodInfo serDes = typeof(G_Lvds).GetMethod("Translate_SerDes", BindingFlags.NonPublic | BindingFlags.Static);
            // string.Join calls ToString on each boxed result, so enum names are compared as text.
            Assert.Equal("MAX9247 MAX9295A UNKNOWN UNKNOWN APIX_INAP375T_MII DS90UB940 UNKNOWN UNKNOWN", string.Join(" ",
                new byte[] { 0, 27, 28, 30, 31, 33, 34, 255 }.Select(code => serDes.Invoke(null, new object[] { code }))));
        }
    }
}
