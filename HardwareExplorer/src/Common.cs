/*
 * Holds the program's shared static state and runs its device inventory: startup, refresh, pruning
 * and saving of the XML device config. At startup the config path comes from G_Api and the file is
 * loaded into ConfigFileRootNode. GetDevicesFromConfigFile then rebuilds Device objects from its
 * Interface elements, and BuildDeviceList merges a live scan into the same DeviceList (or, with
 * scanning off, probes the known devices) and saves the XML. Reset and RemoveDisconnectedDevices
 * repeat this file-then-scan order. Status text goes through SetStatus, so the splash and main
 * form must exist before any of this runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Reflection;
using System.Diagnostics;
using System.Threading;
using System.ServiceProcess;
using System.Security.Principal;
using System.ComponentModel;
using GApiWrapper;
using System.Net;
using HardwareExplorer.Forms;


namespace HardwareExplorer
{
    /// <summary>
    /// Every member is static and the private constructor blocks instances, so all callers share
    /// one DeviceList, one XML root and one pair of forms.
    /// </summary>
    class Common
    {
        /// <summary>
        /// These are the names of the child elements read from each Interface element of the config
        /// file. They are plain static fields, so assigning one changes what every later read looks
        /// for.
        /// </summary>
        public static String XmlName_DeviceIndex = "DeviceIndex";
        public static String XmlName_DeviceType = "DeviceType";
        public static String XmlName_Serial = "Serial";
        public static String XmlName_HostCommType = "HostCommType";
        public static String XmlName_InterfaceType = "InterfaceType";
        public static String XmlName_ControllerNumber = "ControllerNumber";
        public static String XmlName_InterfaceNumber = "InterfaceNumber";
        /// <summary>
        /// Holds the address as an unsigned integer. It is read only for Ethernet and
        /// Ethernet-slave entries, together with the port and subnet mask elements.
        /// </summary>
        public static String XmlName_IpAddress = "IP";
        public static String XmlName_TcpPort = "Port";
        public static String XmlName_SubNetMask = "SubNetMask";
        /// <summary>
        /// Read only for Ethernet slaves. It must equal the serial of a DeviceEthernet host, or the
        /// slave entry is dropped when devices are rebuilt.
        /// </summary>
        public static String XmlName_HostSerial = "HostSerial";
        /// <summary>
        /// Read only for entries whose communication type is serial.
        /// </summary>
        public static String XmlName_ComPort = "ComPort";

        public static string AppVersion
        {
            get
            {
                var appVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                return appVersion.Substring(0, appVersion.LastIndexOf('.'));
            }
        }

        public static string CopyRight
        {
            get
            {
                try
                {
                    // Uses the year in which the executable file was created. If reading the file
                    // time throws, a fixed year string is returned instead.
                    return File.GetCreationTime(Application.ExecutablePath).Year.ToString();
                }
                catch (Exception)
                {
                    return "2011";
                }
            }
        }

        /// <summary>
        /// Only StartApplication assigns this. It is closed there but never set back to null,
        /// because SetStatus still reads its Visible flag afterwards.
        /// </summary>
        public static SplashScreen Splash { get; private set; }

        public static MainForm MainForm { get; private set; }
        
        /// <summary>
        /// The in-memory XML that LoadConfigFile assigns, GetDevicesFromConfigFile reads and
        /// ConfigFile_Save writes to ConfigFilePath. Reset and RemoveDisconnectedDevices work from
        /// this copy and do not read the file on disk again.
        /// </summary>
        public static XElement ConfigFileRootNode { get; private set; }
        
        /// <summary>
        /// Only top-level devices are stored here. Ethernet slaves sit in their host's
        /// SlaveDeviceList, so every lookup that must find them walks both levels.
        /// </summary>
        public static List<Device> DeviceList { get; private set; }

        public static String ConfigDirPath { get; private set; }

        public static String ConfigFilePath { get; set; }

        public static AppSettings AppSettings { get; set; }

        public static ConfigurationInfo ConfigInfo { get; private set; }

        /// <summary>
        /// Measures the quiet period that follows a save error being shown; ConfigFile_Save
        /// explains how it is used.
        /// </summary>
        public static Stopwatch IoWatch { get; private set; }

        private Common() { }

        /// <summary>
        /// Returns true only when another process has both the same process name and the same
        /// executable path. A copy started from a different folder does not count.
        /// </summary>
        public static Boolean IsHardwareExplorerAlreadyRunning()
        {
            Process currentProcess = Process.GetCurrentProcess();
            foreach (var heProcess in Process.GetProcessesByName(currentProcess.ProcessName))
            {
                if (heProcess.Id != currentProcess.Id)
                {
                    if (heProcess.MainModule.FileName == currentProcess.MainModule.FileName)
                        return true;
                }
            }
            return false;
        }
        
        /// <summary>
        /// The order of steps matters. The forms must exist before SetStatus is used, the paths
        /// before the file is loaded, the loaded root before GetDevicesFromConfigFile reads it, and
        /// the file-based devices before BuildDeviceList merges scan results into them.
        /// </summary>
        public static void StartApplication()
        {
            Splash = new SplashScreen();
            MainForm = new MainForm();
            DeviceList = new List<Device>();
            IoWatch = new Stopwatch();
            Stopwatch watch = new Stopwatch();

            Splash.Show();
            Splash.Cursor = Cursors.WaitCursor;
            watch.Start();
            // Lets the splash paint before the blocking work starts.
            Application.DoEvents();

            try
            {
                Splash.SetProgress(Properties.Resources.strStatusLoadSettings);
                try
                {
                    String dir;
                    // The settings directory is the install directory plus "bin". The same string
                    // variable is then reused as the ref argument that receives the config file
                    // path.
                    G_Api.InterfaceConfig_GetInstallDir(out dir);
                    ConfigDirPath = Path.Combine(dir, "bin");

                    G_Api.InterfaceConfig_GetConfigFilePath(ref dir);
                    ConfigFilePath = dir;
                }
                catch (GApiErrorException ex)
                {
                    // Without these paths nothing else can load, so any G_Api error here ends the
                    // process with exit code -1.
                    MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Environment.Exit(-1);
                }

                AppSettings = new AppSettings();

                LoadConfigFile();
                // Created after the config file is loaded. Reset creates a new one each time it
                // runs.
                ConfigInfo = new ConfigurationInfo();

                GetDevicesFromConfigFile();

                BuildDeviceList();

                Splash.SetProgress(Properties.Resources.strStatusAlmostFinished);

                // Keeps the splash up for at least 2000 ms in total while still pumping messages.
                // For example, if loading took 700 ms, this loop spends about 1300 ms more
                // alternating DoEvents with Sleep(1). If loading took longer, the loop is skipped.
                while (watch.ElapsedMilliseconds < 2000)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(1);
                }
            }
            finally
            {
                // Stops the watch even when loading throws. The exception still propagates, so in
                // that case the main form is never shown.
                watch.Stop();
            }

            // The main form is shown before the splash closes, so there is no moment without a
            // window.
            MainForm.Show();
            Splash.Close();

            MainForm.BringToFront();
            // The warning is shown non-modally, with the main form as its owner.
            if (AppSettings.ShowEthernetScanWarning)
            {
                ScanEthernetWarning scanEthernetWarning = new ScanEthernetWarning();
                scanEthernetWarning.Show(MainForm);
            }
        }

        /// <summary>
        /// Rebuilds the device list from the in-memory config root plus a fresh scan. If the server
        /// is down it only shows a message and leaves the current list untouched.
        /// </summary>
        public static void Reset()
        {
            if (!IsServerRunning())
            {
                MessageBox.Show(Properties.Resources.strExServerNotRunning + "\nCould not refresh configuration.",
                    Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            MainForm.Cursor = Cursors.WaitCursor;
            SetStatus(Properties.Resources.strStatusOpenConfigFile);
            // Lets the wait cursor and the new status text paint before the blocking rebuild.
            Application.DoEvents();

            try
            {
                // The list is emptied first, so that GetDevicesFromConfigFile does not match
                // serials against the old Device objects.
                DeviceList.Clear();
                ConfigInfo = new ConfigurationInfo();
                GetDevicesFromConfigFile();
                SetStatus(Properties.Resources.strStatusUpdatingList);
                BuildDeviceList();
                MainForm.TreeView_Devices_Refresh();
            }
            finally
            {
                // The cursor and status are restored even if the rebuild throws.
                MainForm.Cursor = Cursors.Default;
                ResetStatus();
            }
        }

        /// <summary>
        /// Rescans first so the Available flags reflect the boards present now. It then deletes
        /// every unavailable interface from the config file and from memory, from the slaves up to
        /// the hosts.
        /// Without the server there is no scan, so nothing is removed.
        /// </summary>
        public static void RemoveDisconnectedDevices()
        {
            if (!IsServerRunning())
            {
                MessageBox.Show(Properties.Resources.strExServerNotRunning + "\nCould not remove disconnected devices.",
                    Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            MainForm.Cursor = Cursors.WaitCursor;
            try
            {

                #region Refresh Device List
                DeviceList.Clear();
                SetStatus(Properties.Resources.strStatusUpdatingList);
                GetDevicesFromConfigFile();
                BuildDeviceList();

                #endregion

                #region (Re)move disconnected Devices

                // Interfaces are deleted from the config file inside the loops, but they are
                // removed from the lists only by RemoveAll after each loop. Removing items from a
                // List inside its own foreach would throw.
                foreach (Device dev in DeviceList)
                {
                    foreach (Device singleSlaveDev in dev.SlaveDeviceList)
                    {
                        foreach (Interface iFace in singleSlaveDev.InterfaceList)
                        {
                            if (!iFace.Available)
                            {
                                iFace.DeleteFromConfigFile();
                            }
                        }

                        singleSlaveDev.InterfaceList.RemoveAll(delegate(Interface a)
                        {
                            return !a.Available;
                        });

                        

                        // A slave that has just lost its last interface is deleted from the file
                        // here. The RemoveAll below then drops it from memory, using the same
                        // empty-list test.
                        if (singleSlaveDev.InterfaceList.Count == 0)
                        {
                            singleSlaveDev.DeleteFromConfigFile();
                        }
                    }

                    dev.SlaveDeviceList.RemoveAll(delegate(Device a)
                    {
                        return a.InterfaceList.Count() == 0;
                    });

                    foreach (Interface iFace in dev.InterfaceList)
                    {
                        if (!iFace.Available)
                        {
                            iFace.DeleteFromConfigFile();
                        }
                    }
                    dev.InterfaceList.RemoveAll(delegate(Interface a)
                    {
                        return !a.Available;
                    });

                    // A host is deleted only when it has no interfaces and no slaves left. A host
                    // with one surviving slave stays, even if all of its own interfaces were
                    // removed.
                    if (dev.InterfaceList.Count() == 0 && dev.SlaveDeviceList.Count() == 0)
                    {
                        dev.DeleteFromConfigFile();
                    }
                }
                // Uses the same test as the deletion above, so memory ends up matching what was
                // removed from the file.
                DeviceList.RemoveAll(dev => { return (dev.SlaveDeviceList.Count() == 0) && (dev.InterfaceList.Count() == 0); });
                // The tree is redrawn from the pruned list. The config file itself is not saved
                // here.
                MainForm.TreeView_Devices_Refresh();
                #endregion
            }
            finally
            {
                MainForm.Cursor = Cursors.Default;
                ResetStatus();
            }

        }

        /// <summary>
        /// Counts the server as running if a process with that name exists. Otherwise it searches
        /// the service list: a service that exists but is in any state other than Running, such as
        /// StartPending, gives false, and so does having neither a process nor a service.
        /// </summary>
        public static Boolean IsServerRunning()
        {
            //------------------------ Method #1 ------------------------
            if (Process.GetProcessesByName("G_Api_Server").Count() > 0)
                return true;

            //------------------------ Method #2 ------------------------
            foreach (var service in ServiceController.GetServices())
            {
                if (service.ServiceName.Equals("G_Api_Server"))
                {
                    if (service.Status.Equals(ServiceControllerStatus.Running))
                        return true;
                    else
                        return false;
                }
            }
            return false;
        }


        /// <summary>
        /// Restarts the G_Api_Server Windows service. Without administrator rights it can only
        /// offer to relaunch this program elevated. With those rights it stops the service if
        /// needed, starts it again, and reports the outcome in a message box.
        /// </summary>
        public static void ResetServer()
        {
            Byte nAttempts = 0;

            WindowsPrincipal principal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
            if (!principal.IsInRole(WindowsBuiltInRole.Administrator))
            {
                if (MessageBox.Show("In order to use this feature, you need to start this application as an administrator.\nDo you wish to restart now?",
                    "Error", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return;

                ProcessStartInfo startInfo = new ProcessStartInfo();
                // UseShellExecute must be true for the "runas" verb to take effect. That verb asks
                // Windows to start the same executable with elevation.
                startInfo.UseShellExecute = true;
                startInfo.WorkingDirectory = Environment.CurrentDirectory;
                startInfo.FileName = Assembly.GetExecutingAssembly().Location;
                startInfo.Verb = "runas";

                try
                {
                    // Application.Exit only asks the message loops to end and then returns, so the
                    // check and Process.Start below still run.
                    Application.Exit();
                    if (IsHardwareExplorerAlreadyRunning())
                    {
                        MessageBox.Show("Another instance of HardwareExplorer is already running!",
                            Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    Process.Start(startInfo);
                }
                catch (Win32Exception)
                {
                    // Process.Start throws Win32Exception when the elevation prompt is declined.
                    // Both this case and any other failure simply return without further messages.
                    return;
                }
                catch
                {
                    return;
                }
                // The elevated copy does the reset; this instance, which lacks the rights, stops here.
                return;
            }

            // Makes up to three attempts: nAttempts goes 0, 1, 2, and the error is shown on the
            // third failure. Only Win32Exception and InvalidOperationException are retried;
            // anything else propagates. A failed attempt waits one second before the next.
            while (true)
            {
                try
                {
                    var sc = new ServiceController("G_Api_Server");
                    // The service is stopped only when it is not already stopped or stopping. A
                    // stopped service goes straight to Start.
                    if (sc.Status != ServiceControllerStatus.Stopped && sc.Status != ServiceControllerStatus.StopPending)
                    {
                        SetStatus("Stopping Service...");
                        // Stop() returns without waiting for the Stopped state. Start() can then
                        // throw InvalidOperationException while the service is still stopping, and
                        // the retry loop waits and tries again.
                        sc.Stop();
                    }

                    SetStatus("Starting Service...");
                    sc.Start();
                    break;
                }
                catch (Exception ex)
                {
                    if ((ex is Win32Exception) || (ex is InvalidOperationException))
                    {
                        if (nAttempts == 2)
                        {
                            MessageBox.Show("Could not reset G-API Service: " + ex.Message,
                                "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                        else
                        {
                            nAttempts++;
                            Thread.Sleep(1000);
                            continue;
                        }
                    }
                    else
                        throw;
                }
                finally
                {
                    // This finally block runs on every pass, including the break, continue and
                    // return paths, so the status label is reset after each attempt.
                    ResetStatus();
                }
            }
            // This line is reached only through the break after Start succeeds.
            MessageBox.Show("G-API Service has been reset successfully.",
                "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Picks the Device subclass from HostInterfaceType. hostDevice is null for top-level
        /// devices and is the owning host for Ethernet slaves. DeviceType_Unknown and any type not
        /// listed throw InvalidDataException, and every caller in this class catches that and skips
        /// the interface.
        /// </summary>
        private static Device BuildDeviceClass(G_Api.InterfaceData interfaceData, Device hostDevice, Boolean available)
        {
            Device resultDevice;
            switch (interfaceData.HostInterfaceType)
            {
                case G_Api.HostInterfaceType.DeviceType_SA1_Legacy:
                case G_Api.HostInterfaceType.DeviceType_4110_FW:
                case G_Api.HostInterfaceType.DeviceType_4220_FW:
                case G_Api.HostInterfaceType.DeviceType_ADQ114_FW:
                case G_Api.HostInterfaceType.DeviceType_4110_FW_MT:
                case G_Api.HostInterfaceType.DeviceType_4220_FW_MT:
                case G_Api.HostInterfaceType.DeviceType_ADQ214_FW:
                case G_Api.HostInterfaceType.DeviceType_ADQ114C_FW:
                case G_Api.HostInterfaceType.DeviceType_4110_FW_MT_DIRECT10G:
                case G_Api.HostInterfaceType.DeviceType_4220_FW_MT_DIRECT10G:
                case G_Api.HostInterfaceType.DeviceType_ADQ212_FW:
                case G_Api.HostInterfaceType.DeviceType_ADQ214C_FW:
                case G_Api.HostInterfaceType.DeviceType_ADQ214C_FW_NEMO:
                case G_Api.HostInterfaceType.DeviceType_ADQ412_FW:
                case G_Api.HostInterfaceType.DeviceType_ADQ412_FW_MT:
                    resultDevice = new DeviceFirmware(interfaceData, hostDevice);
                    break;

                case G_Api.HostInterfaceType.DeviceType_4250_FPGA_ONLY:
                case G_Api.HostInterfaceType.DeviceType_4100_FPGA_ONLY:
                case G_Api.HostInterfaceType.DeviceType_4200_FPGA_ONLY:
                case G_Api.HostInterfaceType.DeviceType_4250_FPGA_ONLY_PSA1_8GB:
                case G_Api.HostInterfaceType.DeviceType_4110:
                case G_Api.HostInterfaceType.DeviceType_4220:
                case G_Api.HostInterfaceType.DeviceType_ADQ114:
                case G_Api.HostInterfaceType.DeviceType_4110_MT:
                case G_Api.HostInterfaceType.DeviceType_4220_MT:
                case G_Api.HostInterfaceType.DeviceType_ADQ214:
                case G_Api.HostInterfaceType.DeviceType_ADQ114C:
                case G_Api.HostInterfaceType.DeviceType_4110_MT_DIRECT10G:
                case G_Api.HostInterfaceType.DeviceType_4220_MT_DIRECT10G:
                case G_Api.HostInterfaceType.DeviceType_ADQ212:
                case G_Api.HostInterfaceType.DeviceType_ADQ214C:
                case G_Api.HostInterfaceType.DeviceType_ADQ214C_NEMO:
                case G_Api.HostInterfaceType.DeviceType_ADQ412:
                case G_Api.HostInterfaceType.DeviceType_ADQ412_MT:
                case G_Api.HostInterfaceType.DeviceType_ADQ1600:
                case G_Api.HostInterfaceType.DeviceType_ADQ108:
                case G_Api.HostInterfaceType.DeviceType_ADQ208:
                case G_Api.HostInterfaceType.DeviceType_ADQ416_MT:
                case G_Api.HostInterfaceType.DeviceType_ADQ1600C:
                case G_Api.HostInterfaceType.DeviceType_ADQ1600_TDC:
                case G_Api.HostInterfaceType.DeviceType_ADQ1704_FPGA_ONLY:
                case G_Api.HostInterfaceType.DeviceType_ADQ1600_12:
                    resultDevice = new DeviceEthernet(interfaceData, hostDevice);
                    break;

                case G_Api.HostInterfaceType.DeviceType_4121:
                    resultDevice = new Device4121(interfaceData, hostDevice);
                    break;

                case G_Api.HostInterfaceType.DeviceType_4120:
                    resultDevice = new DeviceFpga4120(interfaceData, hostDevice);
                    break;

                case G_Api.HostInterfaceType.DeviceType_4250:
                case G_Api.HostInterfaceType.DeviceType_4100:
                case G_Api.HostInterfaceType.DeviceType_4200:
                case G_Api.HostInterfaceType.DeviceType_4250_PSA1_8GB:
                case G_Api.HostInterfaceType.DeviceType_SACEM:
                case G_Api.HostInterfaceType.DeviceType_SACEM_2:
                case G_Api.HostInterfaceType.DeviceType_S14:
                case G_Api.HostInterfaceType.DeviceType_S14_2:
                case G_Api.HostInterfaceType.DeviceType_S14_3:
                case G_Api.HostInterfaceType.DeviceType_S14_4:
                case G_Api.HostInterfaceType.DeviceType_S14_5:
                case G_Api.HostInterfaceType.DeviceType_S14_6:
                case G_Api.HostInterfaceType.DeviceType_FDAQ1:
                case G_Api.HostInterfaceType.DeviceType_Faad2s12_8G:
                case G_Api.HostInterfaceType.DeviceType_Faad2s12_4G:
                case G_Api.HostInterfaceType.DeviceType_ADQ32:
                case G_Api.HostInterfaceType.DeviceType_ADQ32_1GB:
                case G_Api.HostInterfaceType.DeviceType_Faad2s12_8G_2:
                case G_Api.HostInterfaceType.DeviceType_Faad2s12_4G_2:
                case G_Api.HostInterfaceType.DeviceType_ADQ8:
                case G_Api.HostInterfaceType.DeviceType_ADQ8_1GB:
                    resultDevice = new DeviceFpga(interfaceData, hostDevice);
                    break;

                case G_Api.HostInterfaceType.DeviceType_APIX2:
                case G_Api.HostInterfaceType.DeviceType_APIX2V:
                    resultDevice = new DeviceApix(interfaceData, hostDevice);
                    break;

                case G_Api.HostInterfaceType.DeviceType_ADQ214_12:
                case G_Api.HostInterfaceType.DeviceType_ADQ7:
                case G_Api.HostInterfaceType.DeviceType_ADQ108_12:
                case G_Api.HostInterfaceType.DeviceType_ADQ214C_12:
                case G_Api.HostInterfaceType.DeviceType_ADQ412C_12:
                case G_Api.HostInterfaceType.DeviceType_ADQ7_2:
                case G_Api.HostInterfaceType.DeviceType_ADQ108_12_2:
                    resultDevice = new DevicePcie62xx(interfaceData, hostDevice);
                    break;

                case G_Api.HostInterfaceType.DeviceType_Unknown:
                default:
                    throw new InvalidDataException("Unknown device type");
            }
            // available is false for devices rebuilt from the config file and true for devices
            // just found by a scan.
            resultDevice.Available = available;
            // IsInitialized is always false here. BuildDeviceList therefore calls SetDeviceData
            // the first time a scanned interface with this serial turns up.
            resultDevice.IsInitialized = false;
            return resultDevice;
        }

        /// <summary>
        /// Turns each Interface element into a G_Api.InterfaceData and groups the entries into
        /// devices by Serial. Top-level entries are handled in the first pass. Ethernet slaves are
        /// queued and attached in a second pass, once every possible host is in DeviceList. Devices
        /// created here start out not available.
        /// </summary>
        private static void GetDevicesFromConfigFile()
        {
            LinkedList<G_Api.InterfaceData> linkedSlaveDevices = new LinkedList<G_Api.InterfaceData>();
            // Descendants finds Interface elements at any depth below the root, not only direct
            // children.
            IEnumerable<XElement> interfaceNodes = from e in ConfigFileRootNode.Descendants("Interface")
                                                   select e;
            for (int i = 0; i < interfaceNodes.Count(); i++)
            {
                G_Api.InterfaceData currentInterfaceData = new G_Api.InterfaceData();
                XElement iFaceNode = interfaceNodes.ElementAt(i);
                XElement xElem;

                xElem = iFaceNode.Element(XmlName_InterfaceType);
                // A missing child element reads as 0. An element whose text is not a number makes
                // the uint cast throw FormatException, which this method does not catch.
                currentInterfaceData.InterfaceType = (G_Api.InterfaceType)(xElem != null ? (uint)xElem : 0u);

                xElem = iFaceNode.Element(XmlName_ControllerNumber);
                currentInterfaceData.ControllerNumber = (Byte)(xElem != null ? (uint)xElem : 0);

                xElem = iFaceNode.Element(XmlName_InterfaceNumber);
                currentInterfaceData.InterfaceNumber = (Byte)(xElem != null ? (uint)xElem : 0);

                xElem = iFaceNode.Element(XmlName_HostCommType);
                currentInterfaceData.HostCommunicationType = (G_Api.HostCommunicationType)(xElem != null ? (uint)xElem : 0u);

                xElem = iFaceNode.Element(XmlName_DeviceType);
                // A missing DeviceType becomes DeviceType_Unknown, which BuildDeviceClass rejects.
                // Such an entry is therefore dropped, unless a device with its serial already
                // exists, in which case it is still added to that device.
                currentInterfaceData.HostInterfaceType = (G_Api.HostInterfaceType)(xElem != null ? (uint)xElem : (uint)G_Api.HostInterfaceType.DeviceType_Unknown);

                xElem = iFaceNode.Element(XmlName_Serial);
                currentInterfaceData.Serial = xElem != null ? (uint)xElem : 0u;

                xElem = iFaceNode.Element(XmlName_DeviceIndex);
                currentInterfaceData.DeviceIndex = xElem != null ? (uint)xElem : 0u;

                switch (currentInterfaceData.HostCommunicationType)
                {

                    case G_Api.HostCommunicationType.HostCommType_Ethernet:
                    case G_Api.HostCommunicationType.HostCommType_Ethernet_Slave:
                        //IP_uint
                        xElem = iFaceNode.Element(XmlName_IpAddress);
                        currentInterfaceData.IpAddress = xElem != null ? (uint)xElem : 0u;
                        //SubnetMask
                        xElem = iFaceNode.Element(XmlName_SubNetMask);
                        currentInterfaceData.SubNetMask = xElem != null ? (uint)xElem : 0u;
                        //Port
                        xElem = iFaceNode.Element(XmlName_TcpPort);
                        currentInterfaceData.TcpPort = (UInt16)(xElem != null ? (uint)xElem : 0u);

                        if (currentInterfaceData.HostCommunicationType == G_Api.HostCommunicationType.HostCommType_Ethernet_Slave)
                        {
                            xElem = iFaceNode.Element(XmlName_HostSerial);
                            currentInterfaceData.HostSerial = xElem != null ? (uint)xElem : 0u;

                            // A slave entry is queued and then skips the parent lookup below
                            // through continue, so slaves never land in DeviceList directly.
                            linkedSlaveDevices.AddLast(currentInterfaceData);
                            continue;
                        }
                        break;

                    case G_Api.HostCommunicationType.HostCommType_Serial:
                        xElem = iFaceNode.Element(XmlName_ComPort);
                        currentInterfaceData.PortNumber = (Byte)(xElem != null ? (uint)xElem : 0u);
                        break;

                    case G_Api.HostCommunicationType.HostCommType_PCIe:
                        // The PCIe, virtual, USB, PXIe and USB-virtual types read no extra
                        // elements beyond the common ones above.
                        break;

                    case G_Api.HostCommunicationType.HostCommType_Virtual:
                        break;

                    case G_Api.HostCommunicationType.HostCommType_USB:
                        break;

                    case G_Api.HostCommunicationType.HostCommType_PXIe:
                        break;

                    case G_Api.HostCommunicationType.HostCommType_USBVirtual:
                        break;
                }


                // The first entry with a given serial creates the device, and later entries with
                // that serial join it. For example, two Interface elements with serial 1234 give
                // one Device with two interfaces.
                Device parentDevice = null;
                foreach (Device dev in DeviceList)
                {
                    if (dev.SerialNumber == currentInterfaceData.Serial)
                    {
                        parentDevice = dev;
                        break;
                    }
                }
                if (parentDevice == null)
                {
                    try
                    {
                        parentDevice = BuildDeviceClass(currentInterfaceData, null, false);
                    }
                    catch (InvalidDataException) { continue; }
                    DeviceList.Add(parentDevice);
                }
                parentDevice.AddInterface(currentInterfaceData);
            }

            // The host must be a DeviceEthernet whose serial equals the slave's HostSerial. If no
            // host matches, the slave entry is dropped without any message.
            foreach (G_Api.InterfaceData currentInterfaceData in linkedSlaveDevices)
            {
                foreach (Device parentDevice in DeviceList)
                {
                    DeviceEthernet parentDeviceEth = parentDevice as DeviceEthernet;
                    if (parentDeviceEth != null && parentDeviceEth.SerialNumber == currentInterfaceData.HostSerial)
                    {
                        Device slaveDevice = null;
                        foreach (Device slaveDev in parentDeviceEth.SlaveDeviceList)
                        {
                            if (slaveDev.SerialNumber == currentInterfaceData.Serial)
                            {
                                slaveDevice = slaveDev;
                                break;
                            }
                        }
                        if (slaveDevice == null)
                        {
                            try
                            {
                                slaveDevice = BuildDeviceClass(currentInterfaceData, parentDevice, false);
                            }
                            catch (InvalidDataException) { continue; }
                            parentDeviceEth.AddSlaveDevice(slaveDevice);
                        }
                        slaveDevice.AddInterface(currentInterfaceData);   
                    }
                }
            }
        }

        /// <summary>
        /// Merges the current hardware into DeviceList and saves the config. With scanning on, it
        /// collects interfaces from PCI/PXI, USB, Ethernet and the checked COM ports, matches them
        /// to devices by serial, and marks each known interface available only if the scan saw it.
        /// With scanning off, it probes only devices already in the list. Both paths end with
        /// UpdateInterfaceData on every device and a save.
        /// </summary>
        private static void BuildDeviceList()
        {
            List<G_Api.InterfaceData> interfaceList_PciPxi = null;
            List<G_Api.InterfaceData> interfaceList_Usb = null;
            List<G_Api.InterfaceData> interfaceList_Eth = null;
            List<G_Api.InterfaceData> interfaceList_Serial = null;
            UInt32 tmpSn = 0;

            // The early return comes before BeginUpdate, so the tree never waits for an EndUpdate
            // that will not be called.
            if (!IsServerRunning())
            {
                MessageBox.Show(Properties.Resources.strExServerNotRunning, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            Thread.Sleep(150);
            MainForm.TreeView_Devices_BeginUpdate();

            if (!AppSettings.DoNotScanForNewDevices)
            {
                // Remembers the last error text shown, so the same message raised by several scans
                // appears once. The PCI/PXI error is always shown, and each later scan shows its
                // error only if the text differs.
                String lastconflictEx = "";

                List<G_Api.InterfaceData> foundInterfaceList = new List<G_Api.InterfaceData>(128);

                #region Scan PCI/PXI Interfaces

                try
                {
                    SetStatus(Properties.Resources.strStatusScanningPciPxi);
                    G_Api.Interface_GetInterfaceList_PciPxi(ref interfaceList_PciPxi);
                    // A failed scan adds nothing to the list, and the scans that follow still run.
                    foundInterfaceList.AddRange(interfaceList_PciPxi);
                }
                catch (GApiErrorException e)
                {
                    MessageBox.Show(e.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    lastconflictEx = e.Message;
                }

                #endregion

                #region Scan USB Interfaces
                try
                {
                    SetStatus(Properties.Resources.strStatusScanningUsb);
                    G_Api.Interface_GetInterfaceList_Usb(ref interfaceList_Usb);
                    foundInterfaceList.AddRange(interfaceList_Usb);
                }
                catch (GApiErrorException e)
                {
                    if (e.Message != lastconflictEx)
                    {
                        MessageBox.Show(e.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        lastconflictEx = e.Message;
                    }
                }
                #endregion

                #region Scan Ethernet Interfaces

                try
                {
                    SetStatus(Properties.Resources.strStatusScanningEthernet);
                    G_Api.Interface_GetInterfaceList_Ethernet(ref interfaceList_Eth);
                    // Every pair is compared in both directions. Two plain Ethernet boards that
                    // share an IP but have different serials, say 100 and 200, raise a conflict.
                    // The whole Ethernet list is then discarded for this scan, so no Ethernet
                    // device is found. Pairs involving a slave entry are skipped.
                    foreach (G_Api.InterfaceData ifaceData1 in interfaceList_Eth)
                    {
                        foreach (G_Api.InterfaceData ifaceData2 in interfaceList_Eth)
                        {
                            if (ifaceData1.IpAddress == ifaceData2.IpAddress && ifaceData1.Serial != ifaceData2.Serial)
                            {
                                if (ifaceData1.HostCommunicationType != G_Api.HostCommunicationType.HostCommType_Ethernet || ifaceData2.HostCommunicationType != G_Api.HostCommunicationType.HostCommType_Ethernet)
                                    continue;

                                // The stored uint is turned into an IPAddress only to format the
                                // conflicting address in the message.
                                IPAddress conflictedIP = new IPAddress(ifaceData1.IpAddress);
                                throw new GApiErrorException("IP Address Conflict for IP " + conflictedIP.ToString());
                            }
                        }
                    }
                    foundInterfaceList.AddRange(interfaceList_Eth);
                }
                catch (GApiErrorException e)
                {
                    if (e.Message != lastconflictEx)
                    {
                        MessageBox.Show(e.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        lastconflictEx = e.Message;
                    }
                }
                
                #endregion

                #region Scan Serial Interfaces

                try
                {
                    List<Byte> portsToScan = new List<Byte>();
                    // Only COM ports whose CheckState is set are scanned. When none are checked,
                    // both the serial scan and its status text are skipped.
                    foreach (AppSettings.ComPort port in AppSettings.ComPorts)
                    {
                        if (port.CheckState)
                        {
                            portsToScan.Add(port.PortNumber);
                        }
                    }
                    if (portsToScan.Count > 0)
                    {
                        SetStatus(Properties.Resources.strStatusScanningSerial);
                        G_Api.Interface_GetInterfaceList_Serial(portsToScan, ref interfaceList_Serial);
                        foundInterfaceList.AddRange(interfaceList_Serial);
                    }
                    
                }
                catch (GApiErrorException e)
                {
                    if (e.Message != lastconflictEx)
                    {
                        MessageBox.Show(e.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        lastconflictEx = e.Message;
                    }
                }
                #endregion

                SetStatus(Properties.Resources.strStatusUpdatingList);
                // Slaves are held back until every host from this scan is in DeviceList, for the
                // same reason as in GetDevicesFromConfigFile.
                LinkedList<G_Api.InterfaceData> slaveDevices = new LinkedList<G_Api.InterfaceData>();

                #region Process Found Interfaces

                foreach (G_Api.InterfaceData ifaceData in foundInterfaceList)
                {

                    if (ifaceData.HostCommunicationType == G_Api.HostCommunicationType.HostCommType_Ethernet_Slave)
                    {
                        slaveDevices.AddLast(ifaceData);
                    }
                    else
                    {

                        Device parentDevice = null;
                        foreach (Device dev in DeviceList)
                        {
                            if (ifaceData.Serial == dev.SerialNumber)
                            {
                                parentDevice = dev;
                                break;
                            }
                        }

                        if (parentDevice != null)
                        {
                            // A device that is not yet initialized, whether it came from the file
                            // or was just built, takes its data from the scan and becomes
                            // available. An initialized device only adopts the communication type
                            // of the latest entry with its serial.
                            if (!parentDevice.IsInitialized)
                            {
                                parentDevice.SetDeviceData(ifaceData);
                                parentDevice.Available = true;
                            }
                            else if (ifaceData.HostCommunicationType != parentDevice.HostCommunicationType)
                            {
                                parentDevice.HostCommunicationType = ifaceData.HostCommunicationType;
                            }
                        }
                        else
                        {
                            try
                            {
                                parentDevice = BuildDeviceClass(ifaceData, null, true);
                            }
                            catch (InvalidDataException) { continue; }
                            DeviceList.Add(parentDevice);
                        }

                        // The Contains check stops the same interface being added twice when the
                        // config file already listed it.
                        if (!parentDevice.Contains(ifaceData))
                        {
                            parentDevice.AddInterface(ifaceData);
                        }
                    }
                }
                #endregion

                #region Process Slave Devices

                // Unlike hosts, an already initialized slave keeps its communication type here.
                foreach (G_Api.InterfaceData ifaceData in slaveDevices)
                {
                    foreach (Device parentDevice in DeviceList)
                    {
                        DeviceEthernet parentDeviceEth = parentDevice as DeviceEthernet;
                        if (parentDeviceEth != null && parentDeviceEth.SerialNumber == ifaceData.HostSerial)
                        {
                            Device slaveDevice = null;
                            foreach (Device slaveDev in parentDevice.SlaveDeviceList)
                            {
                                if (slaveDev.SerialNumber == ifaceData.Serial)
                                {
                                    slaveDevice = slaveDev;
                                    break;
                                }
                            }
                            // A slave found again whose device is already initialized gets neither
                            // SetDeviceData nor an Available change.
                            if (slaveDevice != null)
                            {
                                if (!slaveDevice.IsInitialized)
                                {
                                    slaveDevice.SetDeviceData(ifaceData);
                                    slaveDevice.Available = true;
                                }
                            }
                            else
                            {
                                try
                                {
                                    slaveDevice = BuildDeviceClass(ifaceData, parentDevice, true);
                                }
                                catch (InvalidDataException) { continue; }
                                parentDevice.AddSlaveDevice(slaveDevice);
                            }

                            if (!slaveDevice.Contains(ifaceData))
                            {
                                slaveDevice.AddInterface(ifaceData);
                            }
                        }
                    }

                }
                #endregion

                #region Set availability of interfaces like in config file

                // Availability is set per interface by an exact match on serial, interface type,
                // controller number and interface number. Suppose the file lists controller 0
                // interface 1 for serial 1234, but the scan finds only interface 0. Interface 1 is
                // then marked unavailable, and RemoveDisconnectedDevices would delete it.
                foreach (Device dev in DeviceList)
                {
                    foreach (Interface iFace in dev.InterfaceList)
                    {
                        Boolean isAvailable = false;
                        foreach (G_Api.InterfaceData foundIFaceData in foundInterfaceList)
                        {
                            if ((foundIFaceData.Serial == dev.SerialNumber) && (foundIFaceData.InterfaceType == iFace.InterfaceType)
                                && (foundIFaceData.ControllerNumber == iFace.ControllerNumber) && (foundIFaceData.InterfaceNumber == iFace.InterfaceNumber))
                            {
                                isAvailable = true;
                                break;
                            }
                        }
                        iFace.Available = isAvailable;
                    }

                    foreach (Device singleSlaveDev in dev.SlaveDeviceList)
                    {
                        foreach (Interface iFace in singleSlaveDev.InterfaceList)
                        {
                            Boolean isAvailable = false;
                            foreach (G_Api.InterfaceData foundIFaceData in foundInterfaceList)
                            {
                                if ((foundIFaceData.Serial == singleSlaveDev.SerialNumber) && (foundIFaceData.InterfaceType == iFace.InterfaceType)
                                    && (foundIFaceData.ControllerNumber == iFace.ControllerNumber) && (foundIFaceData.InterfaceNumber == iFace.InterfaceNumber))
                                {
                                    isAvailable = true;
                                    break;
                                }
                            }
                            iFace.Available = isAvailable;
                        }
                    }
                }
                #endregion
            }
            else
            {
                // Probe-only path: each known device is opened through its first interface instead
                // of enumerating buses.
                uint portHandle;
                G_Api.OpenInterface_CmdFlags cmdFlags = G_Api.OpenInterface_CmdFlags.OPEN_INTERFACE_NORMAL;

                foreach (var dev in DeviceList)
                {
                    // Non-Ethernet devices are always probed. Ethernet devices are probed only if
                    // their address is selected by the current scan mode. Under any other mode
                    // shouldScanIp stays false, and the device is skipped.
                    if (dev.HostCommunicationType == G_Api.HostCommunicationType.HostCommType_Ethernet)
                    {
                        DeviceEthernet devEth = (DeviceEthernet)dev;
                        Boolean shouldScanIp = false;
                        if (AppSettings.ScanMode == AppSettings.ScanMode_t.ScanIPList)
                        {
                            foreach (AppSettings.IpAddress ip in AppSettings.IPList)
                            {
                                // In IP-list mode, the device's exact address must appear in the
                                // list with its entry checked.
                                if (ip.IP_UInt == devEth.IpAddress_UInt32 && ip.CheckState)
                                {
                                    shouldScanIp = true;
                                    break;
                                }
                            }
                        }
                        else if (AppSettings.ScanMode == AppSettings.ScanMode_t.ScanNetworkAdapters)
                        {
                            foreach (AppSettings.NetworkAdapter nwAdapter in AppSettings.NetworkAdapters)
                            {
                                UInt32 baseIpAdap = nwAdapter.IPAddress_UInt & nwAdapter.Mask_UInt;
                                UInt32 ipDev =  devEth.IpAddress_UInt32 & nwAdapter.Mask_UInt;
                                if (baseIpAdap == ipDev)
                                {
                                    if (nwAdapter.CheckState)
                                        shouldScanIp = true;
                                    // The first adapter on the same subnet decides. If that
                                    // adapter is unchecked, the loop still stops and the device is
                                    // skipped.
                                    break;
                                }
                            }
                        }


                        if (!shouldScanIp)
                            continue;
                    }

                    var anyIface = dev.InterfaceList.First();

                    if (anyIface != null)
                    {
                        // The handle is reset before each open, so a failed open does not leave
                        // the catch closing the previous device's handle.
                        portHandle = G_Api.InvalidPortHandle;
                        try
                        {
                            G_Api.OpenInterface(cmdFlags, anyIface.InterfaceInfo, out portHandle);
                            G_Api.Interface_GetSerialNumber(portHandle, ref tmpSn);
                            // The serial is read back, and a different board answering at that
                            // interface leaves this device unavailable and unchanged.
                            if (tmpSn != dev.SerialNumber)
                            {
                                G_Api.CloseInterface(portHandle);
                                continue;
                            }
                            dev.GetDeviceData(portHandle);
                            G_Api.CloseInterface(portHandle);
                        }
                        catch (GApiErrorException)
                        {
                            // A read that failed after opening still releases the handle.
                            G_Api.CloseInterface(portHandle);
                            continue;
                        }
                        // Slaves are probed only after their host has answered. A slave that fails
                        // is skipped, but its siblings are still tried.
                        dev.Available = true;
                        foreach (var slaveDevice in dev.SlaveDeviceList)
                        {
                            anyIface = slaveDevice.InterfaceList.First();
                            if (anyIface != null)
                            {
                                portHandle = G_Api.InvalidPortHandle;
                                try
                                {
                                    G_Api.OpenInterface(cmdFlags, anyIface.InterfaceInfo, out portHandle);
                                    slaveDevice.GetDeviceData(portHandle);
                                    G_Api.CloseInterface(portHandle);
                                }
                                catch (GApiErrorException)
                                {
                                    G_Api.CloseInterface(portHandle);
                                    continue;
                                }
                                slaveDevice.Available = true;
                            }
                            
                        }
                    }
                }
            }
            // This runs on both the scanning path and the probe-only path.
            foreach (var dev in DeviceList)
            {
                dev.UpdateInterfaceData();
            }
            // The XML is saved on every call, even when nothing changed.
            ConfigFile_Save();
            MainForm.TreeView_Devices_EndUpdate();
        }

        /// <summary>
        /// Returns false for a null device, when the server is down or when the device has no
        /// interfaces. A server outage also switches off the UpdateDeviceTemperature setting. Every
        /// other case returns true, including a failed read, after which the temperature texts keep
        /// their previous values.
        /// </summary>
        public static Boolean Update_DeviceTemperature(Device device)
        {
            if (device == null)
                return false;

            if (!IsServerRunning())
            {
                AppSettings.UpdateDeviceTemperature = false;
                MessageBox.Show(Properties.Resources.strExServerNotRunning + "\nUpdating the device temperature is not available.",
                    "G-API Service", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            UInt32 portHandle = G_Api.InvalidPortHandle;
            G_Api.OpenInterface_CmdFlags cmdFlags = G_Api.OpenInterface_CmdFlags.OPEN_INTERFACE_NORMAL;

            if (device.InterfaceList.Count == 0)
                return false;

            var anyIface = device.InterfaceList.First();

            // An unavailable device gets the not-available text instead of being opened.
            if (anyIface == null || !device.Available)
            {
                device.CoreTemperature = Properties.Resources.strNotAvailable;
                device.BoardTemperature = Properties.Resources.strNotAvailable;
                
                return true;
            }
            // A G_Api error is swallowed. The finally block closes the port in every case, and
            // passes InvalidPortHandle when the open did not assign a handle.
            try
            {
                G_Api.OpenInterface(cmdFlags, anyIface.InterfaceInfo, out portHandle);

                float coreTemperature, coreTemperature_max, coreTemperature_min, boardTemperature;
                G_Common.GetTemperature(portHandle, out coreTemperature, out coreTemperature_max, out coreTemperature_min, out boardTemperature);
                // A core reading below 0.5 in magnitude is taken to mean the device type does not
                // report temperature.
                if (Math.Abs(coreTemperature) < 0.5)
                {
                    device.CoreTemperature = Properties.Resources.strErrorDeviceTypeNotSupported;
                }
                else
                {
                    // Formatting uses the invariant culture, so the decimal point is always a dot.
                    // A core reading of 45.26 becomes "45.3 °C". With min 30 and max 60, the text
                    // reads "45.3 °C (Min: 30.0 °C / Max: 60.0 °C)".
                    device.CoreTemperature = coreTemperature.ToString("F1", System.Globalization.CultureInfo.InvariantCulture) + " °C";
                    //MIN MAX available?
                    if (Math.Abs(coreTemperature_max) > 0.5)
                    {
                        device.CoreTemperature += " (Min: " + coreTemperature_min.ToString("F1", System.Globalization.CultureInfo.InvariantCulture) + " °C / Max: " + coreTemperature_max.ToString("F1", System.Globalization.CultureInfo.InvariantCulture) + " °C)";
                    }
                }
                // A board reading below 0.5 is likewise shown as not supported.
                if (boardTemperature < 0.5)
                {
                    device.BoardTemperature = Properties.Resources.strErrorDeviceTypeNotSupported;
                }
                else
                {
                    device.BoardTemperature = boardTemperature.ToString("F1", System.Globalization.CultureInfo.InvariantCulture) + " °C";
                }
                        
            }
            catch (GApiErrorException) { }
            finally { G_Api.CloseInterface(portHandle); }
            return true;
        }

        /// <summary>
        /// Writes the whole root to ConfigFilePath, and lets exceptions other than IOException
        /// propagate. After an IO error is shown, further IO errors within 5000 ms are ignored. For
        /// example, with the file locked at 0 s the message appears; at 3 s nothing is shown; at 6
        /// s the message appears again and the 5000 ms window restarts.
        /// </summary>
        public static void ConfigFile_Save()
        {
            try
            {
                ConfigFileRootNode.Save(ConfigFilePath);
            }
            catch (IOException ex)
            {
                // IoWatch starts out stopped, so the very first IO error is always shown.
                if (IoWatch.IsRunning && IoWatch.ElapsedMilliseconds < 5000)
                    return;

                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                IoWatch.Reset();
                IoWatch.Start();
            }
        }

        /// <summary>
        /// Searches each device's own interfaces before its slaves', in DeviceList order, and
        /// returns the first interface with that name. Returns null if no interface matches.
        /// </summary>
        public static Interface Interface_GetByName(String name)
        {
            foreach (Device dev in DeviceList)
            {
                foreach (Interface iFace in dev.InterfaceList)
                {
                    if (iFace.InterfaceName == name)
                    {
                        return iFace;
                    }
                }

                foreach (Device singleSlaveDev in dev.SlaveDeviceList)
                {
                    foreach (Interface iFace in singleSlaveDev.InterfaceList)
                    {
                        if (iFace.InterfaceName == name)
                        {
                            return iFace;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Each form is checked on its own, so the text goes to whichever is visible, or to both.
        /// Both must already have been created by StartApplication.
        /// </summary>
        public static void SetStatus(String status)
        {
            if (Splash.Visible)
                Splash.SetProgress(status);
            if (MainForm.Visible)
                MainForm.StatusLabelText = status;
        }

        public static void ResetStatus()
        {
            // Only the main form is reset; the splash keeps its last text.
            MainForm.StatusLabelText = Properties.Resources.strStatusLabelReady;
        }

        /// <summary>
        /// A missing file gives an empty Interfaces root. Any other load failure first moves the
        /// bad file aside, then starts from an empty root. A missing folder counts as a missing
        /// file, and a file that cannot be moved aside ends the process.
        /// </summary>
        public static void LoadConfigFile()
        {
            SetStatus(Properties.Resources.strStatusOpenConfigFile);
            try
            {
                ConfigFileRootNode = XElement.Load(ConfigFilePath);
            }
            catch (Exception e)
            {
                if (!(e is System.IO.FileNotFoundException) && !(e is System.IO.DirectoryNotFoundException))
                {
                    // Looks for a free backup name. For config.xml it tries config.bak first, then
                    // config01.bak, config02.bak and so on, putting the two-digit suffix before
                    // the extension.
                    Byte suffix = 1;
                    String backupExt = Path.ChangeExtension(ConfigFilePath, ".bak");
                    while (File.Exists(backupExt))
                    {
                        backupExt = Path.ChangeExtension(ConfigFilePath, ".bak");
                        int index = backupExt.LastIndexOf('.');
                        backupExt = backupExt.Insert(index, suffix.ToString("D2"));
                        suffix++;
                    }
                    try
                    {
                        File.Move(ConfigFilePath, backupExt);
                    }
                    catch (Exception moveEx) when (moveEx is UnauthorizedAccessException || moveEx is IOException)
                    {
                        // If the move is refused or the file is locked, nothing can be loaded, so
                        // the process ends with exit code -1 as the user is asked to restart.
                        MessageBox.Show("The device config file is corrupted - please delete or rename '"+ ConfigFilePath + "' and restart HardwareExplorer!",
                                        Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Environment.Exit(-1);
                    }
                    // The move worked, so the user is told the backup's file name, and execution
                    // falls through to the empty root below.
                    MessageBox.Show("The device config file is corrupted and was renamed to "+ Path.GetFileName(backupExt) +".",
                                    Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        
                }
                // The empty root also covers a missing file. It reaches disk the next time
                // ConfigFile_Save runs.
                ConfigFileRootNode = new XElement("Interfaces");
            }
        }

        /// <summary>
        /// Uses reflection to find the field named after the enum value. It returns the first
        /// DescriptionAttribute's text, or the member name when there is no such attribute.
        /// </summary>
        public static String GetEnumDescription(Enum value)
        {
            DescriptionAttribute[] attributes = (DescriptionAttribute[])value.GetType().GetField(value.ToString())
                                                                               .GetCustomAttributes(typeof(DescriptionAttribute), false);
            return attributes.Length > 0 ? attributes[0].Description : value.ToString();
        }
    }
}
