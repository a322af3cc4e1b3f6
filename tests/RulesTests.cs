/*
 * Runs xunit facts against the explorer's device and interface objects, the shared config file,
 * the application settings and the flasher, with most bodies run through Ui.Run. Devices are
 * looked up by serial through Dev, and the assertions fix what each one reports, such as its
 * interface list, host device and firmware texts. Ui.Answering answers any message boxes with a
 * fixed result and returns their texts, so dialogs become plain assertions. The config and
 * settings files are shared between facts, so the facts that change them put them back in a
 * finally block or at their end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using GApiWrapper;
using HardwareExplorer;
using HardwareExplorer.Flasher;
using HardwareExplorer.Forms;
using Xunit;
using static Tests.ExplorerTests;

namespace Tests
{
    /// <summary>
    /// The rules the explorer's features rest on: settings, names, the merge of scan and config file,
    /// the displayed texts, feature code bits, application settings and the flasher.
    /// </summary>
    public class RulesTests
    {
        /// <summary>
        /// Expected text for a firmware field that has no value, compared with
        /// FirmwareAdditionalInfo below.
        /// </summary>
        private static readonly string Not = HardwareExplorer.Properties.Resources.strNotAvailable;

        public RulesTests()
        {
            // xunit creates a new instance for every fact, so Ui.Start runs before each test.
            Ui.Start();
        }

        /// <summary>
        /// Serial 1001 ties the new interfaces to device 1001, and the callers pass controller 9,
        /// which is not among the scanned controllers 0 to 4.
        /// </summary>
        private static G_Api.InterfaceData Data(G_Api.InterfaceType type, byte controller) =>
            new G_Api.InterfaceData { InterfaceType = type, ControllerNumber = controller, HostInterfaceType = G_Api.HostInterfaceType.DeviceType_SA1_Legacy, Serial = 1001 };

        [Fact]
        public void InterfaceSettings_NewInterfacesWriteTheirDefaults_AndChangesAreReadBack()
        {
            Ui.Run(() =>
            {
                Device device = Dev(1001);
                Interface[] created = { new InterfaceCan(device, Data(G_Api.InterfaceType.CAN, 9)), new InterfaceLin(device, Data(G_Api.InterfaceType.LIN, 9)),
                    new InterfaceFlexRay(device, Data(G_Api.InterfaceType.FLEXRAY, 9)), new InterfaceMost(device, Data(G_Api.InterfaceType.MOST, 9)) };
                try
                {
                    // Skips the first three child elements of the interface's config entry and
                    // joins the rest as name=value in document order, so each expected string
                    // fixes both the default values and their order.
                    Func<int, string> saved = i => string.Join(" ", ConfigInterface(created[i]).Elements().Skip(3).Select(e => e.Name.LocalName + "=" + e.Value));
                    Assert.Equal("EnableAutomaticConfiguration=0 EnableBlinking=0 BaudRate=500000 IdMode=0 Acknowledge=1", saved(0));
                    Assert.Equal("EnableAutomaticConfiguration=0 EnableBlinking=0 BaudRate=19200 EnableMasterTask=1 BreakTime=13 BreakDelimiterTime=1 EnableSlaveTask=1 EnableBaudRateDetection=0", saved(1));
                    Assert.Equal("EnableAutomaticConfiguration=0 SingleChannel=0 ControllerType=0 TransceiverType=0", saved(2));
                    Assert.Equal("DeviceMode=0 ClockMode=0 LogicalNodeAddressMode=0 LogicalNodeAddress=256 GroupAddress=1023 NetworkMasterMode=0", saved(3));

                    InterfaceCan can = (InterfaceCan)created[0];
                    can.IdMode = InterfaceCan.G_Can_IdMode_t.Mixed;
                    can.Acknowledge = false;
                    can.BaudRate = 250000;
                    can.EnableBlinking = true;
                    // A second object for the same device, type and controller must read back what
                    // the first wrote, so the setters persist at once, and the name is read from
                    // the config as well.
                    InterfaceCan canAgain = new InterfaceCan(device, Data(G_Api.InterfaceType.CAN, 9));
                    Assert.Equal((InterfaceCan.G_Can_IdMode_t.Mixed, false, 250000u, true, can.InterfaceName),
                        (canAgain.IdMode, canAgain.Acknowledge, canAgain.BaudRate, canAgain.EnableBlinking, canAgain.InterfaceName));
                }
                finally
                {
                    // Deleting the controller-9 entries in finally keeps them out of the shared
                    // config file even when an assertion fails.
                    foreach (Interface itf in created)
                        itf.DeleteFromConfigFile();
                }
            });
        }

        [Fact]
        public void InterfaceNames_OrderDefaultsLeadingDigitAndSwap()
        {
            Device device = Dev(1001);
            // The list comes out ordered by type name rather than by controller, so FLEXRAY on
            // controller 2 comes before LIN on controller 1.
            Assert.Equal("CAN/0/0 CAN/0/1 FLEXRAY/2/0 LIN/1/0 MOST/3/0 RESISTORS/4/0",
                string.Join(" ", device.InterfaceList.Select(i => i.InterfaceType + "/" + i.ControllerNumber + "/" + i.InterfaceNumber)));
            Interface can1 = device.InterfaceList[0], can2 = device.InterfaceList[1];
            Assert.Matches("^CAN[0-9]+$", can1.InterfaceName);
            Assert.NotEqual(can1.InterfaceName, can2.InterfaceName);

            string name1 = can1.InterfaceName, name2 = can2.InterfaceName;
            // A name that starts with a digit is refused with a single strErrorTxtName box, and
            // the old name stays.
            List<string> boxes = Ui.Answering(DialogResult.OK, () => can1.InterfaceName = "2ndBus");
            Assert.Equal(new[] { HardwareExplorer.Properties.Resources.strErrorTxtName }, boxes);
            Assert.Equal(name1, can1.InterfaceName);

            // Taking another interface's name asks first: No leaves both names unchanged, while
            // Yes swaps them and writes the swap to the config, as shown by can2's name attribute.
            Ui.Answering(DialogResult.No, () => can1.InterfaceName = name2);
            Assert.Equal((name1, name2), (can1.InterfaceName, can2.InterfaceName));
            boxes = Ui.Answering(DialogResult.Yes, () => can1.InterfaceName = name2);
            Assert.Contains("is already used by", Assert.Single(boxes));
            Assert.Equal((name2, name1), (can1.InterfaceName, can2.InterfaceName));
            Assert.Equal(name1, (string)ConfigInterface(can2).Attribute("name"));
            // Swapping back restores both names for the facts that follow.
            Ui.Answering(DialogResult.Yes, () => can1.InterfaceName = name1);
        }

        [Fact]
        public void ScanMerge_KnownNewMissingAndHostedDevices_AndAnIpConflictDropsTheEthernetScan()
        {
            Ui.Run(() =>
            {
                // Removing device 7001 and its interfaces from the config makes the refresh treat
                // it as newly found, so afterwards it must be available and its serial saved
                // again.
                Device pcie = Dev(7001);
                foreach (Interface itf in pcie.InterfaceList)
                    itf.DeleteFromConfigFile();
                pcie.DeleteFromConfigFile();
                // Config-only entries for serials 8888 and 8889; no scanned device matches them,
                // so after the refresh they are listed but not available.
                Common.ConfigFileRootNode.Add(new XElement("Interface", new XAttribute("id", "8888_0_0_LIN"), new XElement("InterfaceType", 5),
                    new XElement("DeviceType", 88), new XElement("Serial", 8888), new XElement("HostCommType", 3)));
                Common.ConfigFileRootNode.Add(new XElement("Interface", new XAttribute("id", "8889_4_0_" + (G_Api.InterfaceType)13), new XElement("InterfaceType", 13),
                    new XElement("ControllerNumber", 4), new XElement("DeviceType", 88), new XElement("Serial", 8889), new XElement("DeviceIndex", 5), new XElement("HostCommType", 3)));
                // Saves the two entries to the file on disk before Refresh runs.
                Common.ConfigFile_Save();
                Refresh();
                // A resistor count that could not be read from the missing device is not stored.
                Assert.Null(ConfigInterface(Itf(8889, G_Api.InterfaceType.RESISTORS)).Element("NumberOfResistors"));
                Assert.True(Dev(7001).Available);
                Assert.Contains(XElement.Load(Common.ConfigFilePath).Descendants("Serial"), e => e.Value == "7001");
                Assert.False(Dev(8888).Available || Dev(8888).InterfaceList[0].Available);
                // Device 2002 is reached through device 2001, which shows up both as its
                // HostDevice and in the HostSerial element of its interface's entry.
                Assert.Equal((2001u, true), (Dev(2002).HostDevice.SerialNumber, Dev(2002).Available));
                Assert.Equal("2001", (string)ConfigInterface(Dev(2002).InterfaceList[0]).Element("HostSerial"));
                Common.RemoveDisconnectedDevices();
            });

            // Opens the Ethernet device with serial 5001 at address from, sets its address to to,
            // and closes the handle again.
            Action<string, string> setIp = (from, to) =>
            {
                uint handle;
                G_Api.OpenInterface(G_Api.OpenInterface_CmdFlags.NONE, WrapperTests.Ethernet(G_Api.HostInterfaceType.DeviceType_4121, from, 0, 5001), out handle);
                G_Common.Ethernet_IpAddress_Set(handle, WrapperTests.Ip(to));
                G_Api.CloseInterface(handle);
            };
            setIp("127.0.0.11", "127.0.0.10");
            try
            {
                List<string> boxes = Ui.Answering(DialogResult.OK, Refresh);
                Assert.Equal(new[] { "IP Address Conflict for IP 127.0.0.10" }, boxes);
                Assert.False(Dev(2001).Available || Dev(3001).Available);
                Assert.True(Dev(1001).Available);
            }
            finally
            {
                // Moving the address back and refreshing in finally makes the Ethernet devices
                // available again for later facts.
                setIp("127.0.0.10", "127.0.0.11");
                Ui.Run(Refresh);
            }
        }

        [Fact]
        public void TemperatureAndFirmwareTexts_FollowWhatTheDeviceReports()
        {
            Ui.Run(() =>
            {
                string notSupported = HardwareExplorer.Properties.Resources.strErrorDeviceTypeNotSupported;
                // Device 4001 does not support temperature, so both texts become
                // strErrorDeviceTypeNotSupported, and a null device returns false.
                Common.Update_DeviceTemperature(Dev(4001));
                Assert.Equal((notSupported, notSupported), (Dev(4001).CoreTemperature, Dev(4001).BoardTemperature));
                Assert.False(Common.Update_DeviceTemperature(null));

                DeviceFirmware ethernet = (DeviceFirmware)Dev(2001);
                // Only the feature code from index 27 on is compared.
                Assert.Equal(("1.8.0", "02000000", Not), (ethernet.FirmwareVersion, ethernet.FirmwareFeatureCode.Substring(27), ethernet.FirmwareAdditionalInfo));
            });
        }

        [Fact]
        public void FeatureInfo_ChecksTheCodeBitsAndPicksTheGroupLayout()
        {
            Ui.Run(() =>
            {
                FeatureInfo dragon = new FeatureInfo(Dev(3001));
                // Collects the check boxes in every visible or non-empty control on each tab page
                // as text plus "+" or "-", sorted ordinally, so the string shows both which
                // features are offered and which code bits are set.
                Func<Form, string> checkedBoxes = form => string.Join(", ", form.Controls.Find("tabControl1", true)[0].Controls.Cast<Control>()
                    .SelectMany(page => page.Controls.Cast<Control>()).Where(box => box.Visible || box.HasChildren)
                    .SelectMany(box => box.Controls.OfType<CheckBox>()).Select(cb => cb.Text + (cb.Checked ? "+" : "-")).OrderBy(t => t, StringComparer.Ordinal));
                Assert.Equal(3, dragon.GroupLayout);
                Assert.Equal("APIX MII+, ETHERNET 1+, ETHERNET DIAG/TP-, Full Command Set-, LVDS 1+, LVDS Sideband+, SENT-, XCP-", checkedBoxes(dragon));
                // Selecting the first tab sets the tab control's height to 140.
                dragon.TabChanged(0);
                Assert.Equal(140, dragon.Controls.Find("tabControl1", true)[0].Height);

                FeatureInfo ethernet = new FeatureInfo(Dev(2001));
                // Device 2001 gets a different group layout and offers only three features, all of
                // them unchecked.
                Assert.Equal(4, ethernet.GroupLayout);
                Assert.Equal("Full Command Set-, SENT-, XCP-", checkedBoxes(ethernet));
            });
        }

        [Fact]
        public void AppSettings_AreSavedAndLoadedWithTheirDefaults()
        {
            Ui.Run(() =>
            {
                AppSettings settings = Common.AppSettings;
                bool hide = settings.HideDisconnectedDevices;
                settings.HideDisconnectedDevices = true;
                settings.IPList.AddLast(new AppSettings.IpAddress("127.0.0.99", false));
                settings.SaveSettings();
                // A fresh AppSettings reads the saved file, so every field compared here has gone
                // through a save and a load.
                AppSettings loaded = new AppSettings();
                Assert.Equal((true, settings.ScanMode), (loaded.HideDisconnectedDevices, loaded.ScanMode));
                Assert.Equal(settings.IPList.Select(ip => ip.IP + ip.CheckState), loaded.IPList.Select(ip => ip.IP + ip.CheckState));
                Assert.Equal(settings.ComPorts.Select(p => p.ToString() + p.CheckState), loaded.ComPorts.Select(p => p.ToString() + p.CheckState));
                Assert.Contains(loaded.NetworkAdapters, a => a.IPAddress == "127.0.0.1" && a.Mask == "255.0.0.0");
                // Undoing the changes and saving again leaves the settings as they were for later
                // facts.
                settings.IPList.RemoveLast();
                settings.HideDisconnectedDevices = hide;
                settings.SaveSettings();
            });

            // The raw text is kept so that finally can restore the file exactly after it has been
            // overwritten with partial contents.
            string saved = File.ReadAllText(Ui.SettingsFile);
            try
            {
                // A file that holds only one address with no check state loads with defaults: the
                // address checked, the scan warning on, hide off, NoScan, and every COM port
                // unchecked.
                Ui.WriteSettings("<IPList><IPAddress value=\"127.0.0.5\" /></IPList>");
                AppSettings unchecked_ = Ui.Run(() => new AppSettings());
                Assert.Equal((true, true, false, AppSettings.ScanMode_t.NoScan), (unchecked_.IPList.Single().CheckState, unchecked_.ShowEthernetScanWarning, unchecked_.HideDisconnectedDevices, unchecked_.ScanMode));
                Assert.All(unchecked_.ComPorts, p => Assert.False(p.CheckState));
                // An empty settings file falls back to a single default address entry.
                Ui.WriteSettings("");
                Assert.Equal("192.168.1.62", Ui.Run(() => new AppSettings()).IPList.Single().IP);
            }
            finally
            {
                File.WriteAllText(Ui.SettingsFile, saved);
            }
        }

        [Fact]
        public void Flasher_RefusesAFileForAnotherDeviceTypeOrWithoutVersion()
        {
            string other = Path.Combine(Ui.InstallDir, "other.upd"), broken = Path.Combine(Ui.InstallDir, "broken.upd");
            // The first file names a device type and a version, and the second has no version
            // line.
            File.WriteAllText(other, "device_type 19\nversion 9.9.9\n");
            File.WriteAllText(broken, "device_type 55\n");
            // Flashing device 3001 fails on the device type with the first file and as
            // inconsistent with the second, in both cases with an ApplicationException.
            ApplicationException wrongType = Assert.Throws<ApplicationException>(() => Ui.Run(() => new FlasherClass().Flash(Dev(3001), other)));
            Assert.StartsWith("The update file is for another device type", wrongType.Message);
            Assert.StartsWith("Inconsistent update file", Assert.Throws<ApplicationException>(() => Ui.Run(() => new FlasherClass().Flash(Dev(3001), broken))).Message);
            // Reading the device again shows that its firmware version did not change, and the
            // status label is back to ready.
            Ui.Run(() => Dev(3001).GetDeviceData());
            Assert.NotEqual("9.9.9", ((DeviceFirmware)Dev(3001)).FirmwareVersion);
            Assert.Equal(HardwareExplorer.Properties.Resources.strStatusLabelReady, Ui.Run(() => Common.MainForm.StatusLabelText));
        }
    }
}
