/*
 * Drives the explorer through its public classes and the main window's private handlers. It checks
 * device scanning, the property views, the configuration and settings files, the device and
 * interface menus, the tools and the toolbar toggles. Every Fact starts from Ui.Start and does its
 * UI work inside Ui.Run or Ui.Answering. The helpers below find devices by serial, interfaces by
 * type, controls by name and tree nodes by the object they show. Several tests change shared
 * state, such as device addresses, scan settings or the G_Api_Server process, and set it back
 * before they end.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using GApiWrapper;
using HardwareExplorer;
using HardwareExplorer.Flasher;
using HardwareExplorer.Forms;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The explorer's features, through Common and MainForm as Program starts them, against the stand-ins.
    /// </summary>
    public class ExplorerTests
    {
        /// <summary>
        /// xUnit creates a new instance of the class for each Fact, so Ui.Start runs before every
        /// test.
        /// </summary>
        public ExplorerTests()
        {
            Ui.Start();
        }

        /// <summary>
        /// Looks through the top-level devices first, then one level of slave devices; First throws
        /// when no device has the serial, which fails the calling test.
        /// </summary>
        internal static Device Dev(uint serial) =>
            Common.DeviceList.Concat(Common.DeviceList.SelectMany(d => d.SlaveDeviceList)).First(d => d.SerialNumber == serial);

        internal static Interface Itf(uint serial, G_Api.InterfaceType type) => Dev(serial).InterfaceList.First(i => i.InterfaceType == type);

        /// <summary>
        /// Finds a non-public instance method by name. A missing name gives null and then a
        /// NullReferenceException, overloads give an AmbiguousMatchException, and anything the
        /// handler throws comes out wrapped in a TargetInvocationException.
        /// </summary>
        internal static object Call(object target, string method, params object[] args) =>
            target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);

        /// <summary>
        /// Searches the child control tree by Name first, then falls back to the MainForm field of
        /// that name, which reaches components such as a ContextMenuStrip that are not part of the
        /// Controls tree.
        /// </summary>
        internal static T Control<T>(string name) where T : class =>
            Common.MainForm.Controls.Find(name, true).FirstOrDefault() as T ?? Common.MainForm.GetType()
                .GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Common.MainForm) as T;

        internal static TreeView Tree => Control<TreeView>("Treeview_Devices");

        /// <summary>
        /// Flattens the tree depth first, each node before its children, so every level is
        /// searched.
        /// </summary>
        internal static IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes) => nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(Nodes(n.Nodes)));

        /// <summary>
        /// Selects the node of the device or interface, as a right click does.
        /// </summary>
        internal static void Select(object item)
        {
            // item is typed object, so both comparisons are by reference: only the very Device or
            // Interface instance shown in the tree matches.
            Tree.SelectedNode = Nodes(Tree.Nodes).First(n => (n as DeviceNode)?.Device == item || (n as InterfaceNode)?.Interface == item);
        }

        /// <summary>
        /// Reads the file from disk on each call, so it shows what was last saved; Single throws
        /// when the id is absent or appears twice.
        /// </summary>
        internal static XElement ConfigInterface(Interface itf) =>
            XElement.Load(Common.ConfigFilePath).Descendants("Interface").Single(e => (string)e.Attribute("id") == itf.InterfaceId);

        /// <summary>
        /// Tools > Refresh Configuration, with the scan settings the explorer holds.
        /// </summary>
        internal static void Refresh()
        {
            // Puts settings a test changed in memory into the settings file before the reset.
            Common.AppSettings.SaveSettings();
            Common.Reset();
        }

        [Fact]
        public void Start_ScansMergesSavesAndShowsEveryDevice()
        {
            Ui.Run(() =>
            {
                Assert.True(Common.MainForm.Visible);
                // Serials 1001 to 7001 each map to the device class that handled them, listed here
                // in the same order.
                Assert.Equal("DeviceFirmware DeviceEthernet Device4121 DeviceFpga4120 DeviceFpga DeviceApix DevicePcie62xx",
                    string.Join(" ", new uint[] { 1001, 2001, 3001, 4001, 5001, 6001, 7001 }.Select(s => Dev(s).GetType().Name)));
                Assert.All(Common.DeviceList, d => Assert.True(d.Available));
                // Device 2002 reports the Ethernet device 2001 as its host.
                Assert.Equal(2001u, Dev(2002).HostDevice.SerialNumber);

                TreeNode config = Tree.Nodes[0];
                Assert.IsType<ConfigNode>(config);
                // The configuration root's first child holds one node per top-level device.
                TreeNode devices = config.Nodes[0];
                Assert.Equal(Common.DeviceList.Count, devices.Nodes.Count);
                TreeNode ethernet = devices.Nodes.Cast<TreeNode>().Single(n => ((DeviceNode)n).Device.SerialNumber == 2001);
                Assert.Equal(3, ethernet.Nodes.Count);
                Assert.IsType<DeviceNode>(ethernet.Nodes[2]);

                // The config file holds one Interface element per interface of every device and of
                // each of its slaves, counted here the same way.
                Assert.Equal(Common.DeviceList.Sum(d => d.InterfaceList.Count + d.SlaveDeviceList.Sum(s => s.InterfaceList.Count)),
                    XElement.Load(Common.ConfigFilePath).Descendants("Interface").Count());
                // Single also proves the start-up warning was opened exactly once; ticking its box
                // and clicking OK must leave the flag saved as False.
                Form warning = Application.OpenForms.Cast<Form>().Single(f => f is ScanEthernetWarning);
                ((CheckBox)warning.Controls.Find("checkBoxDoNotShowAgain", true)[0]).Checked = true;
                ((Button)warning.Controls.Find("button_OK", true)[0]).PerformClick();
                Assert.Contains("<ShowEthernetScanWarning>False</ShowEthernetScanWarning>", File.ReadAllText(Ui.SettingsFile));
            });
        }

        [Fact]
        public void DeviceProperties_ShowWhatEachDeviceClassReads()
        {
            Ui.Run(() =>
            {
                DeviceFirmware firmware = (DeviceFirmware)Dev(1001);
                // Tuples compare element by element, so one assertion checks several properties,
                // and a failure prints both whole tuples.
                Assert.Equal(("2.3.1", "2026-03-02", "14:05:10", "00000017-00000000-00000000-00070F00", "Bootloader 1.2 Hardware rev. C "),
                    (firmware.FirmwareVersion, firmware.FirmwareDate, firmware.FirmwareTime, firmware.FirmwareFeatureCode, firmware.FirmwareAdditionalInfo));

                Device4121 dragon = (Device4121)Dev(3001);
                Assert.Equal(("2.15", "3.10", "127.0.0.11", "255.0.0.0", "127.0.0.1", 5001),
                    (dragon.VhdlDesignVersion, dragon.HardwareVersion, dragon.IpAddress, dragon.SubNetMask, dragon.DefaultGateway, dragon.TcpPort));

                DeviceFpga4120 grabber = (DeviceFpga4120)Dev(4001);
                Assert.Equal(("1.20", "2.00", G_Lvds.FrameGrabber_Deserializer.DS90UB914), (grabber.VhdlDesignVersion, grabber.HardwareVersion, grabber.DeserializerBoard));
                Assert.Equal("2.05", ((DeviceFpga)Dev(5001)).VhdlDesignVersion);
                Assert.Equal((byte)3, ((DeviceApix)Dev(6001)).ComPort);

                DevicePcie62xx pcie = (DevicePcie62xx)Dev(7001);
                Assert.Equal((8f, (byte)8, 5f, (byte)4, "1.0.7"), (pcie.LCapSpeed, pcie.LCapLanes, pcie.LStsSpeed, pcie.LStsLanes, pcie.FirmwareVersion));

                DeviceFirmware hosted = (DeviceFirmware)Dev(2002);
                // The hosted device's id joins its serial and its host communication type with an
                // underscore.
                Assert.Equal(("2.3.0", G_Api.HostCommunicationType.USB_OVER_ETHERNET, "2002_UsbOverEthernet"), (hosted.FirmwareVersion, hosted.HostCommunicationType, hosted.DeviceId));

                // Selecting the device's node puts that same object into the property grid.
                Select(firmware);
                Assert.Same(firmware, Control<PropertyGrid>("PropertyGrid_Devices").SelectedObject);
                Assert.Equal(("45.3 °C (Min: 39.8 °C / Max: 51.0 °C)", "38.4 °C"), (firmware.CoreTemperature, firmware.BoardTemperature));
            });
        }

        [Fact]
        public void InterfaceProperties_LandInTheConfigFileAndAreReadBackAtTheNextStart()
        {
            Ui.Run(() =>
            {
                InterfaceLin lin = (InterfaceLin)Itf(1001, G_Api.InterfaceType.LIN);
                string oldName = lin.InterfaceName;
                lin.InterfaceName = "Body Lin";
                lin.UserComment = "door module";
                lin.EnableAutomaticConfiguration = true;
                lin.BaudRate = 9600;
                lin.BreakTime = 20;
                lin.EnableBaudRateDetection = true;
                InterfaceMost most = (InterfaceMost)Itf(1001, G_Api.InterfaceType.MOST);
                most.DeviceMode = InterfaceMost.Most_DeviceMode.Spy;
                // 0x123 is 291; it comes back as a ushort in the read-back check.
                most.LogicalNodeAddress = 0x123;
                InterfaceFlexRay flexRay = (InterfaceFlexRay)Itf(1001, G_Api.InterfaceType.FLEXRAY);
                flexRay.ControllerType = InterfaceFlexRay.G_FlexRay_ControllerType_t.MFR4310;
                flexRay.SingleChannel = true;

                // Setting a property writes the config file at once, and the space in the new name
                // is gone in the stored form.
                Assert.Equal("BodyLin", (string)ConfigInterface(lin).Attribute("name"));
                Assert.Equal("9600", (string)ConfigInterface(lin).Element("BaudRate"));

                // Refresh rebuilds the device list, so the interfaces are looked up again before
                // their values are read back.
                Refresh();
                lin = (InterfaceLin)Itf(1001, G_Api.InterfaceType.LIN);
                most = (InterfaceMost)Itf(1001, G_Api.InterfaceType.MOST);
                flexRay = (InterfaceFlexRay)Itf(1001, G_Api.InterfaceType.FLEXRAY);
                Assert.Equal(("BodyLin", "door module", true, 9600u, 20u, true), (lin.InterfaceName, lin.UserComment, lin.EnableAutomaticConfiguration, lin.BaudRate, lin.BreakTime, lin.EnableBaudRateDetection));
                Assert.Equal((InterfaceMost.Most_DeviceMode.Spy, (ushort)0x123), (most.DeviceMode, most.LogicalNodeAddress));
                Assert.Equal((InterfaceFlexRay.G_FlexRay_ControllerType_t.MFR4310, true), (flexRay.ControllerType, flexRay.SingleChannel));
                // Restores the original name so later tests find the interface as it was.
                lin.InterfaceName = oldName;

                Assert.Equal(16u, ((InterfaceResistors)Itf(1001, G_Api.InterfaceType.RESISTORS)).NumberOfResistors);
                InterfaceLvds dragonLvds = (InterfaceLvds)Itf(3001, G_Api.InterfaceType.LVDS);
                Assert.Equal(("Grabber", "Texas Instruments DS90UB926Q", "2.15"), (dragonLvds.LvdsType, dragonLvds.SerDes, dragonLvds.VhdlDesignVersion));
                InterfaceLvdsFrameGenerator generator = (InterfaceLvdsFrameGenerator)Itf(5001, G_Api.InterfaceType.LVDS);
                // Generator timing read from the device: pixel clock 65000, horizontal total 1344,
                // vertical total 806.
                Assert.Equal(("Generator", "RGB 888 T", "2.05", 65000u, 1344u, 806u), (generator.LvdsType, generator.SerDes, generator.VhdlDesignVersion, generator.PixelClock, generator.H_Total, generator.V_Total));
            });
        }

        [Fact]
        public void ConfigurationInfo_SavesNameAndDescriptionAndShowsThePackages()
        {
            Ui.Run(() =>
            {
                // Each setter writes the Configuration element's name attribute and Description
                // child, and the tree's root node takes the new name.
                Common.ConfigInfo.Name = "Bench 7";
                Common.ConfigInfo.Description = "HIL rack";
                XElement configuration = XElement.Load(Common.ConfigFilePath).Element("Configuration");
                Assert.Equal(("Bench 7", "HIL rack"), ((string)configuration.Attribute("name"), (string)configuration.Element("Description")));
                Assert.Equal("Bench 7", Tree.Nodes[0].Text);
                Assert.Equal(("4.2.0", "4.2.0"), (Common.ConfigInfo.TestedFirmwarePackage, Common.ConfigInfo.InstalledFirmwarePackage));
            });
        }

        [Fact]
        public void EthernetDevice_NewAddressesAreWrittenToTheDeviceThenStored()
        {
            DeviceEthernet device = null;
            List<string> boxes = Ui.Answering(DialogResult.OK, () =>
            {
                device = (DeviceEthernet)Dev(2001);
                device.IpAddress = "127.0.0.12";
                device.SubNetMask = "255.255.0.0";
                device.DefaultGateway = "127.0.0.2";
            });
            // One reset notice per changed address: three setters give three boxes among the texts
            // Ui.Answering collects.
            Assert.Equal(3, boxes.Count(b => b == HardwareExplorer.Properties.Resources.strInformationDeviceReset));
            Assert.Equal(("127.0.0.12", "255.255.0.0", "127.0.0.2"), (device.IpAddress, device.SubNetMask, device.DefaultGateway));
            uint serial = 0;
            uint handle;
            // Opening a fresh interface at the new address and reading serial 2001 there shows
            // that the device itself took the address, not just the property.
            G_Api.OpenInterface(G_Api.OpenInterface_CmdFlags.NONE, WrapperTests.Ethernet(G_Api.HostInterfaceType.DeviceType_4110, "127.0.0.12"), out handle);
            G_Api.Interface_GetSerialNumber(handle, ref serial);
            G_Api.CloseInterface(handle);
            Assert.Equal(2001u, serial);

            // Puts the three original values back so the other tests reach the device at its usual
            // address.
            Ui.Answering(DialogResult.OK, () =>
            {
                device.IpAddress = "127.0.0.10";
                device.SubNetMask = "255.0.0.0";
                device.DefaultGateway = "127.0.0.1";
            });
        }

        [Fact]
        public void UseDedicatedFirmware_IsSavedWhileThePackagesMatchAndRefusedOtherwise()
        {
            DeviceFirmware device = (DeviceFirmware)Dev(1001);
            Ui.Run(() => device.UseDedicatedFirmware = true);
            Assert.True(device.UseDedicatedFirmware);
            // The flag is stored as 1 in the Device element whose id is the serial.
            Assert.Equal("1", (string)XElement.Load(Common.ConfigFilePath).Descendants("Device").Single(e => (string)e.Attribute("id") == "1001").Element("UseDedicatedFirmware"));
            Ui.Run(() => device.UseDedicatedFirmware = false);

            PropertyInfo installed = typeof(ConfigurationInfo).GetProperty("InstalledFirmwarePackage");
            // Reflection sets the installed package to 4.1.0 so it no longer matches the tested
            // 4.2.0; the finally block restores 4.2.0 for the other tests.
            installed.SetValue(Common.ConfigInfo, "4.1.0");
            try
            {
                List<string> boxes = Ui.Answering(DialogResult.OK, () => device.UseDedicatedFirmware = true);
                // The mismatch yields exactly one box naming the installed version, and the flag
                // stays off.
                Assert.Contains("(4.1.0) does not match", Assert.Single(boxes));
                Assert.False(device.UseDedicatedFirmware);
            }
            finally
            {
                installed.SetValue(Common.ConfigInfo, "4.2.0");
            }
        }

        [Fact]
        public void InterfaceMenu_SelfTestAndResetInterface_AndResetIsOffForFpgaAndApix()
        {
            Interface can = Itf(1001, G_Api.InterfaceType.CAN);
            List<string> boxes = Ui.Answering(DialogResult.OK, () =>
            {
                Select(can);
                // Select(can) chooses the target first; the handler's sender and event arguments
                // are passed as null.
                Call(Common.MainForm, "ContextMenu_Interface_SelfTest_MouseUp", null, null);
                Call(Common.MainForm, "ContextMenu_Interface_ResetInterface_MouseUp", null, null);
            });
            Assert.Equal(new[] { HardwareExplorer.Properties.Resources.strSelfTestPassed, HardwareExplorer.Properties.Resources.strResetInterfacePassed }, boxes);

            // Runs the menu's Opening handler for the given selection and reports whether the
            // reset item came out enabled.
            Func<Interface, bool> resetEnabled = itf => Ui.Run(() =>
            {
                Select(itf);
                Call(Common.MainForm, "ContextMenu_Interface_Opening", null, new CancelEventArgs());
                return Control<ContextMenuStrip>("contextMenuInterface").Items["ToolStripMenuItem_ResetInterface"].Enabled;
            });
            Assert.True(resetEnabled(can));
            // Reset stays off for the LVDS interface of FPGA device 5001 and for the first
            // interface of APIX device 6001.
            Assert.False(resetEnabled(Itf(5001, G_Api.InterfaceType.LVDS)));
            Assert.False(resetEnabled(Dev(6001).InterfaceList[0]));
        }

        [Fact]
        public void DeviceMenu_FlashResetAndFeatureCode()
        {
            Device4121 dragon = (Device4121)Dev(3001);
            string update = Path.Combine(Ui.InstallDir, "dragon.upd");
            // A minimal update file holds a device_type line and a version line; the flash moves
            // the firmware version to 3.2.0.
            File.WriteAllText(update, "device_type 55\nversion 3.2.0\n");
            Ui.Run(() =>
            {
                new FlasherClass().Flash(dragon, update);
                // GetDeviceData rereads the device so the new firmware version shows in its
                // properties.
                dragon.GetDeviceData();
            });
            Assert.Equal(("3.2.0", "2026-05-12"), (dragon.FirmwareVersion, dragon.FirmwareDate));
            Assert.Equal("Update Files (*.upd)|*.upd|All Files (*.*)|*.*", dragon.FlasherFileFilter);

            List<string> boxes = Ui.Answering(DialogResult.OK, () =>
            {
                Select(dragon);
                Call(Common.MainForm, "ContextMenu_Device_ResetDevice_MouseUp", null, null);
            });
            Assert.Equal(new[] { "Device has been reset successfully" }, boxes);

            FeatureInfo info = Ui.Run(() => new FeatureInfo(dragon));
            Assert.True(info.Available);
            Assert.Equal("00000000-10000000-00000040-42000000", info.FeatureCode);

            FeatureControl control = Ui.Run(() => new FeatureControl(dragon));
            // GApiErrorException comes out of Ui.Run unwrapped, and its message starts with the
            // device's refusal text.
            GApiErrorException refused = Assert.Throws<GApiErrorException>(() => Ui.Run(() => control.WriteFeatureCode("FFFFFFFF-FFFFFFFF-FFFFFFFF-FFFFFFFF")));
            Assert.StartsWith("The device refused the feature code", refused.Message);

            // Opens the device menu for the given device and joins each item's Enabled state in
            // menu order, such as True True False.
            Func<Device, string> enabledItems = dev => Ui.Run(() =>
            {
                Select(dev);
                Call(Common.MainForm, "ContextMenu_Device_Opening", null, new CancelEventArgs());
                return string.Join(" ", Control<ContextMenuStrip>("contextMenuDevice").Items.Cast<ToolStripItem>().Select(i => i.Enabled));
            });
            Assert.Equal("True True True", enabledItems(dragon));
            // Device 4001 gets the first two items only; firmware device 1001 gets none.
            Assert.Equal("True True False", enabledItems(Dev(4001)));
            Assert.Equal("False False False", enabledItems(Dev(1001)));
        }

        [Fact]
        public void File_SaveExportsAndOpenImportsAndReloadsTheConfiguration()
        {
            string exported = Path.Combine(Ui.InstallDir, "export.gcf");
            Ui.Run(() => Common.ConfigInfo.Name = "Exported");
            // The export path is handed to Ui.Answering with the OK answer; the file written there
            // carries the name Exported.
            Ui.Answering(DialogResult.OK, () => Call(Common.MainForm, "MainMenu_File_SaveConfiguration_Click", null, EventArgs.Empty), exported);
            Assert.Equal("Exported", (string)XElement.Load(exported).Element("Configuration").Attribute("name"));

            Ui.Run(() => Common.ConfigInfo.Name = "Changed");
            List<string> boxes = Ui.Answering(DialogResult.OK, () => Call(Common.MainForm, "MainMenu_File_OpenConfiguration_Click", null, EventArgs.Empty), exported);
            // Opening warns first, then reports the restart, and the loaded configuration's name
            // is back in both the info object and the tree root.
            Assert.Equal(new[] { HardwareExplorer.Properties.Resources.strMainMenuFileOpenWarning, HardwareExplorer.Properties.Resources.strMainMenuFileOpenRestart }, boxes);
            Assert.Equal(("Exported", "Exported"), (Common.ConfigInfo.Name, Ui.Run(() => Tree.Nodes[0].Text)));
        }

        [Fact]
        public void Tools_RefreshRemoveDisconnectedAndPreferences()
        {
            Ui.Run(() =>
            {
                XElement root = Common.ConfigFileRootNode;
                // An interface record for serial 9999, which no scan finds, so after Refresh its
                // device is listed but not available.
                root.Add(new XElement("Interface", new XAttribute("id", "9999_0_0_CAN"), new XElement("InterfaceType", 4),
                    new XElement("DeviceType", 88), new XElement("Serial", 9999), new XElement("HostCommType", 3)));
                Common.ConfigFile_Save();
                Refresh();
                Assert.False(Dev(9999).Available);
                Common.RemoveDisconnectedDevices();
                Assert.DoesNotContain(Common.DeviceList, d => d.SerialNumber == 9999);
                // Removing disconnected devices drops 9999 from the list and from the config file.
                Assert.DoesNotContain("9999", File.ReadAllText(Common.ConfigFilePath));
            });

            Ui.Run(() =>
            {
                Preferences preferences = new Preferences();
                preferences.Show();
                CheckedListBox ports = (CheckedListBox)preferences.Controls.Find("checkedListBoxComPorts", true)[0];
                // Unticks COM 3, the port of APIX device 6001, and switches to the adapter scan
                // with one adapter ticked.
                ports.SetItemChecked(ports.Items.IndexOf(Common.AppSettings.ComPorts.First(p => p.PortNumber == 3)), false);
                ((RadioButton)preferences.Controls.Find("radioButtonScanNetworkAdapters", true)[0]).Checked = true;
                CheckedListBox adapters = (CheckedListBox)preferences.Controls.Find("checkedListBoxNetworkAdapters", true)[0];
                adapters.SetItemChecked(adapters.Items.Cast<AppSettings.NetworkAdapter>().ToList().FindIndex(a => a.IPAddress == "127.0.0.1"), true);
                ((Button)preferences.Controls.Find("button_OK", true)[0]).PerformClick();
            });
            string saved = File.ReadAllText(Ui.SettingsFile);
            Assert.Contains("<ScanMode>2</ScanMode>", saved);
            // An unticked port is saved with checkState 0.
            Assert.Contains("<ComPort portNumber=\"3\" checkState=\"0\" />", saved);
            Ui.Run(() => Common.Reset());
            // With COM 3 off, 6001 is no longer reached, while 3001 is still available under the
            // adapter scan.
            Assert.False(Dev(6001).Available);
            Assert.True(Dev(3001).Available);

            Ui.Run(() =>
            {
                // Restores the IP-list scan and COM 3, after which 6001 is reachable again.
                Common.AppSettings.ScanMode = AppSettings.ScanMode_t.ScanIPList;
                Common.AppSettings.ComPorts.First(p => p.PortNumber == 3).CheckState = true;
                Refresh();
            });
            Assert.True(Dev(6001).Available);
        }

        [Fact]
        public void Tools_RestartGApiServiceReplacesTheServer_AndWithoutOneNoDeviceIsRemoved()
        {
            // Exactly one server process must exist at every check.
            Func<Process> server = () => Assert.Single(Process.GetProcessesByName("G_Api_Server"));
            int before = server().Id;
            List<string> boxes = Ui.Answering(DialogResult.OK, () => Call(Common.MainForm, "MainMenu_Tools_RestartGApiService_Click", null, EventArgs.Empty));
            Assert.Equal(new[] { "G-API Service has been reset successfully." }, boxes);
            Process after = server();
            // A new process id shows the restart replaced the server rather than leaving it
            // running.
            Assert.NotEqual(before, after.Id);

            after.Kill();
            after.WaitForExit();
            try
            {
                Assert.False(Common.IsServerRunning());
                int interfaces = XElement.Load(Common.ConfigFilePath).Descendants("Interface").Count();
                // With the server gone, the removal reports the not-running error, and the config
                // file keeps every Interface element.
                boxes = Ui.Answering(DialogResult.OK, () => Call(Common.MainForm, "MainMenu_Tools_RemoveDisconnectedDevices_Click", null, EventArgs.Empty));
                Assert.StartsWith(HardwareExplorer.Properties.Resources.strExServerNotRunning, Assert.Single(boxes));
                Assert.Equal(interfaces, XElement.Load(Common.ConfigFilePath).Descendants("Interface").Count());
            }
            finally
            {
                // The finally block brings the server back, answering OK to its boxes, so later
                // tests have one.
                Ui.Answering(DialogResult.OK, Common.ResetServer);
            }
            server();
        }

        [Fact]
        public void Help_SupportedDevicesAndAbout()
        {
            Ui.Run(() =>
            {
                ListBox list = (ListBox)new SupportedDevices().Controls.Find("listBoxDevices", true)[0];
                // Descriptions come from G_Api.HostInterfaceType, and each appears once.
                Assert.Contains("basic CON 4121 Video Dragon", list.Items.Cast<string>());
                Assert.Equal(list.Items.Count, list.Items.Cast<string>().Distinct().Count());
                Assert.Contains("Version " + Common.AppVersion, new AboutBox().Controls.Cast<System.Windows.Forms.Control>().Select(c => c.Text));
            });
        }

        [Fact]
        public void ToolbarToggles_HideDisconnectedDoNotScanAndTemperature()
        {
            Ui.Run(() =>
            {
                ToolStripButton hide = (ToolStripButton)Control<ToolStrip>("toolStrip1").Items["toolStripButton_HideDisconn"];
                // Unticking COM 3 and refreshing leaves APIX device 6001 disconnected, so the hide
                // toggle has something to hide.
                Common.AppSettings.ComPorts.First(p => p.PortNumber == 3).CheckState = false;
                Refresh();
                hide.Checked = true;
                Assert.DoesNotContain(Nodes(Tree.Nodes), n => (n as DeviceNode)?.Device.SerialNumber == 6001);
                hide.Checked = false;
                Assert.Contains(Nodes(Tree.Nodes), n => (n as DeviceNode)?.Device.SerialNumber == 6001);
                // Only the in-memory setting is restored here; the settings saves further down
                // write it to the file.
                Common.AppSettings.ComPorts.First(p => p.PortNumber == 3).CheckState = true;

                ToolStripButton doNotScan = (ToolStripButton)Control<ToolStrip>("toolStrip1").Items["toolStripButton_DoNotScanForNewDevices"];
                doNotScan.Checked = true;
                // The toggle saves the settings file at once.
                Assert.Contains("<DoNotScanForNewDevices>True</DoNotScanForNewDevices>", File.ReadAllText(Ui.SettingsFile));
                // Deletes each interface of device 7001 and then the device from the config file;
                // with scanning off, the reset must leave 7001 out while 3001 is still available.
                foreach (Interface itf in Dev(7001).InterfaceList)
                    itf.DeleteFromConfigFile();
                Dev(7001).DeleteFromConfigFile();
                Common.Reset();
                Assert.True(Dev(3001).Available);
                Assert.DoesNotContain(Common.DeviceList, d => d.SerialNumber == 7001);
                doNotScan.Checked = false;
                Refresh();
                // Scanning again finds 7001 and lists it once more.
                Assert.True(Dev(7001).Available);

                ToolStripButton temperature = (ToolStripButton)Control<ToolStrip>("toolStrip1").Items["toolStripButton_UpdateDeviceTemp"];
                Select(Dev(2001));
                // Clearing the text and toggling off then on shows that switching the toggle on
                // refreshes the selected device's temperature at once.
                Dev(2001).CoreTemperature = null;
                temperature.Checked = false;
                temperature.Checked = true;
                Assert.Equal("52.0 °C", Dev(2001).CoreTemperature);
                Assert.Contains("<UpdateDeviceTemperature>True</UpdateDeviceTemperature>", File.ReadAllText(Ui.SettingsFile));
            });
        }
    }
}
