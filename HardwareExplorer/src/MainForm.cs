/*
 * Main window of the hardware explorer. A tree on the left holds the configuration, its devices
 * (slave devices nested under their masters) and their interfaces, and a property grid on the
 * right shows the object behind the selected node. Selecting a node sets the static
 * deviceSelected/selectedDevice pair, which a shared five-second timer reads to refresh the
 * selected device's temperature while that setting is on. Context menus on device and interface
 * nodes enable their items from the node's flags and then call into the device, interface, flasher
 * or G_Api layer. Toolbar toggles write to Common.AppSettings and save it, and the SetCheckState
 * helpers change a toggle without running those handlers. Refresh paths rebuild the tree from
 * Common.DeviceList, and TreeView_Devices_Update restores the previous selection by its path of
 * child indices.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using HardwareExplorer.Forms;
using HardwareExplorer.Flasher;
using System.ServiceProcess;
using GApiWrapper;
using System.Resources;
using HardwareExplorer.Properties;

namespace HardwareExplorer
{
    public class MainForm : Form
    {
        #region definitions

        /// <summary>
        /// Static, so it is shared by every MainForm; its interval is set and it is started in the
        /// constructor.
        /// </summary>
        public static System.Windows.Forms.Timer tempTimer = new System.Windows.Forms.Timer();
        /// <summary>
        /// Set by TreeView_Devices__AfterSelect: true for a device node, false for interface or
        /// config nodes. Plain text nodes leave it as it was. The timer tick and the temperature
        /// toggle check it before using selectedDevice.
        /// </summary>
        public static bool deviceSelected = false;
        /// <summary>
        /// The device shown in the property grid, paired with deviceSelected. Being static, it is
        /// shared by every MainForm and read by the timer tick.
        /// </summary>
        public static Device selectedDevice = null;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TreeView Treeview_Devices;
        private System.Windows.Forms.PropertyGrid PropertyGrid_Devices;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel statusLabel;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_SelfTest;
        private System.Windows.Forms.ToolStripMenuItem openConfigurationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveConfigurationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ContextMenuStrip contextMenuInterface;
        private System.Windows.Forms.ToolStripMenuItem refreshConfigurationToolStripMenuItem;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButton_OpenConfiguration;
        private System.Windows.Forms.ToolStripButton toolStripButton_SaveConfiguration;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripButton_RefreshConfiguration;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItem_ResetInterface;
        private System.Windows.Forms.ToolStripMenuItem preferencesToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolStripButton_HideDisconn;
        private System.Windows.Forms.ContextMenuStrip contextMenuDevice;
        private System.Windows.Forms.ToolStripMenuItem flashToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteDisconnectedDevicesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem restartGAPIServiceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem resetDeviceToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolStripButton_DoNotScanForNewDevices;
        private System.Windows.Forms.ToolStripMenuItem featureCodeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem featureInfoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem featureControlToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sendMessageToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton toolStripButton_UpdateDeviceTemp;
        private System.Windows.Forms.ToolStripMenuItem supportedDevicesToolStripMenuItem;
        #endregion

        #region properties

        /// <summary>
        /// Created empty in the constructor and filled during Load before BuildTreeView runs.
        /// </summary>
        public ImageList TreeImageList
        {
            get;
            set;
        }

        public string StatusLabelText
        {
            get { return statusLabel.Text; }
            // Only the exact ready text from resources gives the green image; any other text gives
            // red.
            set 
            {
                statusLabel.Text = value;
                if (value == Resources.strStatusLabelReady)
                {
                    statusLabel.Image = Resources.StatusGreen;
                }
                else
                {
                    statusLabel.Image = Resources.StatusRed;
                }
                // Repaints the strip at once so the new text shows even if the UI thread stays
                // busy right after the assignment.
                statusStrip1.Refresh();
            }
        }
        #endregion

        public MainForm()
        {
            InitializeComponent();
            this.TreeImageList = new ImageList();
            // Appends the application version to the title set in InitializeComponent.
            this.Text = this.Text + " " + Common.AppVersion;

            // create and start temp timer
            tempTimer.Tick += new EventHandler(TimerEventTemperature);
            // The value is in milliseconds. It is set on the shared static timer, so every
            // MainForm constructed sets the same value.
            tempTimer.Interval = (5000);   // every 5 seconds
            // Ticks can start before Load. The handler does nothing until deviceSelected is true.
            tempTimer.Start();   
        }

		/// <summary>
		/// Form start event.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void MainForm_Load(object sender, System.EventArgs e)
		{
			this.PropertyGrid_Devices.ToolbarVisible = false;
			this.PropertyGrid_Devices.Text = "Device Property Grid";
			// The image list must be filled before the tree is built so the nodes can use its
			// images.
			this.TreeView_Devices_BuildImageList();
			this.BuildTreeView();
            // BuildTreeView selects the first device, which runs AfterSelect and may already set
            // selectedDevice. Its temperature is then read here without waiting for the first
            // tick.
            if (selectedDevice != null)
            {
                Common.Update_DeviceTemperature(selectedDevice);
            }
			((ToolStripProfessionalRenderer)toolStrip1.Renderer).RoundedEdges = false;
            // Goes through the SetCheckState helpers so the CheckStateChanged handlers do not save
            // settings or rebuild the tree during start-up.
            this.ToolstripMenu_Button_HideDisconn_SetCheckState(Common.AppSettings.HideDisconnectedDevices);
            this.ToolstripMenu_Button_DoNotScan_SetCheckState(Common.AppSettings.DoNotScanForNewDevices);
            this.ToolstripMenu_Button_UpdateDeviceTemperature_SetCheckState(Common.AppSettings.UpdateDeviceTemperature);
		}
		
        /// <summary>
        /// Timer event for temperature update
        /// </summary>
        /// <param name="myObject"></param>
        /// <param name="myEventArgs"></param>
        private void TimerEventTemperature(Object myObject, EventArgs myEventArgs)
        {
            // Runs on the UI thread on each tick. It reads the temperature only while the setting
            // is on and a device node is selected.
            if (Common.AppSettings.UpdateDeviceTemperature == true)
            {
                if (deviceSelected == true)
                {
                    // On success the grid is repainted to show the new value. On failure only the
                    // toggle is unchecked: its handler is detached for that change, so
                    // AppSettings.UpdateDeviceTemperature keeps its value here.
                    if (Common.Update_DeviceTemperature(selectedDevice) == true)
                    {
                        PropertyGrid_Devices.Refresh();
                    }
                    else
                    {
                        this.ToolstripMenu_Button_UpdateDeviceTemperature_SetCheckState(false);
                    }
                }
            }
        }

		/// <summary>
		/// Add single device node to treeview (recursive)
		/// </summary>
		/// <param name="dev"></param>
		/// <param name="parentNode"></param>
		private void AddDeviceNode(Device dev, TreeNode parentNode)
		{
			// Adds the device node under parentNode, then one child per interface, then recurses
			// for each slave device, so slaves nest at any depth. For example, a device with two
			// interfaces and one slave gives a node with two interface children followed by the
			// slave's node.
			DeviceNode devNode = new DeviceNode(dev, this);
            devNode.ContextMenuStrip = contextMenuDevice;
			parentNode.Nodes.Add(devNode);
			// LastNode is the node just added, that is devNode, so the interfaces go under the
			// device.
			TreeNode currentNode = parentNode.LastNode;
			foreach (Interface itf in dev.InterfaceList)
			{
				InterfaceNode intfNode = new InterfaceNode(this, itf);
				intfNode.ContextMenuStrip = this.contextMenuInterface;
				currentNode.Nodes.Add(intfNode);
			}
			// Slaves are added after the interfaces, so under a device the interface nodes always
			// come first.
			foreach (Device slaveDevice in dev.SlaveDeviceList)
			{
				AddDeviceNode(slaveDevice, devNode);
			}
		}

		/// <summary>
		/// Prior to closing we need to make sure we release a few little things
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			// components holds the two context menus created with it, so disposing it disposes
			// them too.
			if ( disposing )
			{
				if (components != null)
				{
					//Make sure the components are closed and disposed
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.Treeview_Devices = new System.Windows.Forms.TreeView();
            this.PropertyGrid_Devices = new System.Windows.Forms.PropertyGrid();
            this.ToolStripMenuItem_SelfTest = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuInterface = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.sendMessageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItem_ResetInterface = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openConfigurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveConfigurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.refreshConfigurationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteDisconnectedDevicesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.restartGAPIServiceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.preferencesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.supportedDevicesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton_OpenConfiguration = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_SaveConfiguration = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton_RefreshConfiguration = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_HideDisconn = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_DoNotScanForNewDevices = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_UpdateDeviceTemp = new System.Windows.Forms.ToolStripButton();
            this.contextMenuDevice = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.flashToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resetDeviceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.featureCodeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.featureInfoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.featureControlToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.contextMenuInterface.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.contextMenuDevice.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer1.Location = new System.Drawing.Point(0, 52);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.Treeview_Devices);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.PropertyGrid_Devices);
            this.splitContainer1.Size = new System.Drawing.Size(792, 496);
            this.splitContainer1.SplitterDistance = 264;
            this.splitContainer1.TabIndex = 0;
            // 
            // Treeview_Devices
            // 
            this.Treeview_Devices.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Treeview_Devices.HideSelection = false;
            this.Treeview_Devices.Location = new System.Drawing.Point(0, 0);
            this.Treeview_Devices.Name = "Treeview_Devices";
            this.Treeview_Devices.Size = new System.Drawing.Size(264, 496);
            this.Treeview_Devices.TabIndex = 0;
            this.Treeview_Devices.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TreeView_Devices__AfterSelect);
            this.Treeview_Devices.MouseClick += new System.Windows.Forms.MouseEventHandler(this.TreeView_Devices__MouseClick);
            // 
            // PropertyGrid_Devices
            // 
            this.PropertyGrid_Devices.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PropertyGrid_Devices.Location = new System.Drawing.Point(0, 0);
            this.PropertyGrid_Devices.Name = "PropertyGrid_Devices";
            this.PropertyGrid_Devices.Size = new System.Drawing.Size(524, 496);
            this.PropertyGrid_Devices.TabIndex = 0;
            this.PropertyGrid_Devices.ToolbarVisible = false;
            this.PropertyGrid_Devices.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.PropertyGrid_Devices_PropertyValueChanged);
            // 
            // ToolStripMenuItem_SelfTest
            // 
            this.ToolStripMenuItem_SelfTest.Image = global::HardwareExplorer.Properties.Resources.Selftest;
            this.ToolStripMenuItem_SelfTest.Name = "ToolStripMenuItem_SelfTest";
            this.ToolStripMenuItem_SelfTest.Size = new System.Drawing.Size(151, 22);
            this.ToolStripMenuItem_SelfTest.Text = Resources.strTextSelfTest;
            this.ToolStripMenuItem_SelfTest.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ContextMenu_Interface_SelfTest_MouseUp);
            // 
            // contextMenuInterface
            // 
            this.contextMenuInterface.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItem_SelfTest,
            this.ToolStripMenuItem_ResetInterface});
            this.contextMenuInterface.Name = "contextMenuInterfaceNode";
            this.contextMenuInterface.Size = new System.Drawing.Size(152, 70);
            this.contextMenuInterface.Opening += new System.ComponentModel.CancelEventHandler(this.ContextMenu_Interface_Opening);
            // 
            // sendMessageToolStripMenuItem
            // 
            this.sendMessageToolStripMenuItem.Name = "sendMessageToolStripMenuItem";
            this.sendMessageToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
            this.sendMessageToolStripMenuItem.Text = "Send Message";
            // 
            // ToolStripMenuItem_ResetInterface
            // 
            this.ToolStripMenuItem_ResetInterface.Image = global::HardwareExplorer.Properties.Resources.Reset;
            this.ToolStripMenuItem_ResetInterface.Name = "ToolStripMenuItem_ResetInterface";
            this.ToolStripMenuItem_ResetInterface.Size = new System.Drawing.Size(151, 22);
            this.ToolStripMenuItem_ResetInterface.Text = Resources.strTextResetInterface;
            this.ToolStripMenuItem_ResetInterface.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ContextMenu_Interface_ResetInterface_MouseUp);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusLabel});
            this.statusStrip1.Location = new System.Drawing.Point(0, 540);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(784, 22);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // statusLabel
            // 
            this.statusLabel.Image = global::HardwareExplorer.Properties.Resources.StatusGreen;
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(55, 17);
            this.statusLabel.Text = Resources.strStatusLabelReady;
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.toolsToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(784, 24);
            this.menuStrip1.TabIndex = 2;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openConfigurationToolStripMenuItem,
            this.saveConfigurationToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = Resources.strMainMenuFile;
            // 
            // openConfigurationToolStripMenuItem
            // 
            this.openConfigurationToolStripMenuItem.Image = global::HardwareExplorer.Properties.Resources.folder;
            this.openConfigurationToolStripMenuItem.Name = "openConfigurationToolStripMenuItem";
            this.openConfigurationToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.openConfigurationToolStripMenuItem.Text = Resources.strMainMenuFileOpen;
            this.openConfigurationToolStripMenuItem.Click += new System.EventHandler(this.MainMenu_File_OpenConfiguration_Click);
            // 
            // saveConfigurationToolStripMenuItem
            // 
            this.saveConfigurationToolStripMenuItem.Image = global::HardwareExplorer.Properties.Resources.disk_blue;
            this.saveConfigurationToolStripMenuItem.Name = "saveConfigurationToolStripMenuItem";
            this.saveConfigurationToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.saveConfigurationToolStripMenuItem.Text = Resources.strMainMenuFileSave;
            this.saveConfigurationToolStripMenuItem.Click += new System.EventHandler(this.MainMenu_File_SaveConfiguration_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Image = global::HardwareExplorer.Properties.Resources.exit;
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.exitToolStripMenuItem.Text = Resources.strMainMenuFileExit;
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.MainMenu_File_Exit_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.refreshConfigurationToolStripMenuItem,
            this.deleteDisconnectedDevicesToolStripMenuItem,
            this.restartGAPIServiceToolStripMenuItem,
            this.preferencesToolStripMenuItem});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new System.Drawing.Size(46, 20);
            this.toolsToolStripMenuItem.Text = Resources.strMainMenuTools;
            // 
            // refreshConfigurationToolStripMenuItem
            // 
            this.refreshConfigurationToolStripMenuItem.Image = global::HardwareExplorer.Properties.Resources.refresh;
            this.refreshConfigurationToolStripMenuItem.Name = "refreshConfigurationToolStripMenuItem";
            this.refreshConfigurationToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(System.Windows.Forms.Keys.F5));
            this.refreshConfigurationToolStripMenuItem.Size = new System.Drawing.Size(235, 22);
            this.refreshConfigurationToolStripMenuItem.Text = Resources.strMainMenuToolsRefreshConfiguration;
            this.refreshConfigurationToolStripMenuItem.Click += new System.EventHandler(this.MainMenu_Tools_RefreshConfiguration_Click);
            // 
            // deleteDisconnectedDevicesToolStripMenuItem
            // 
            this.deleteDisconnectedDevicesToolStripMenuItem.Name = "deleteDisconnectedDevicesToolStripMenuItem";
            this.deleteDisconnectedDevicesToolStripMenuItem.Size = new System.Drawing.Size(235, 22);
            this.deleteDisconnectedDevicesToolStripMenuItem.Text = Resources.strMainMenuToolsRemoveDisconnectedDevices;
            this.deleteDisconnectedDevicesToolStripMenuItem.Click += new System.EventHandler(this.MainMenu_Tools_RemoveDisconnectedDevices_Click);
            // 
            // restartGAPIServiceToolStripMenuItem
            // 
            this.restartGAPIServiceToolStripMenuItem.Name = "restartGAPIServiceToolStripMenuItem";
            this.restartGAPIServiceToolStripMenuItem.Size = new System.Drawing.Size(235, 22);
            this.restartGAPIServiceToolStripMenuItem.Text = Resources.strMainMenuToolsResetGAPIService;
            this.restartGAPIServiceToolStripMenuItem.Click += new System.EventHandler(this.MainMenu_Tools_RestartGApiService_Click);
            // 
            // preferencesToolStripMenuItem
            // 
            this.preferencesToolStripMenuItem.Image = global::HardwareExplorer.Properties.Resources.preferences;
            this.preferencesToolStripMenuItem.Name = "preferencesToolStripMenuItem";
            this.preferencesToolStripMenuItem.Size = new System.Drawing.Size(235, 22);
            this.preferencesToolStripMenuItem.Text = Resources.strMainMenuToolsPreferences;
            this.preferencesToolStripMenuItem.Click += new System.EventHandler(this.MainMenu_Tools_Preferences_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.supportedDevicesToolStripMenuItem,
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = Resources.strMainMenuHelp;
            // 
            // supportedDevicesToolStripMenuItem
            // 
            this.supportedDevicesToolStripMenuItem.Image = global::HardwareExplorer.Properties.Resources.about;
            this.supportedDevicesToolStripMenuItem.Name = "supportedDevicesToolStripMenuItem";
            this.supportedDevicesToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.supportedDevicesToolStripMenuItem.Text = "Supported Devices";
            this.supportedDevicesToolStripMenuItem.Click += new System.EventHandler(this.MainMenu_Help_SupportedDevices_Click);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Image = global::HardwareExplorer.Properties.Resources.about;
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.aboutToolStripMenuItem.Text = Resources.strMainMenuHelpAbout;
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.MainMenu_Help_About_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton_OpenConfiguration,
            this.toolStripButton_SaveConfiguration,
            this.toolStripSeparator1,
            this.toolStripButton_RefreshConfiguration,
            this.toolStripButton_HideDisconn,
            this.toolStripButton_DoNotScanForNewDevices,
            this.toolStripButton_UpdateDeviceTemp});
            this.toolStrip1.Location = new System.Drawing.Point(0, 24);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(784, 25);
            this.toolStrip1.TabIndex = 3;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripButton_OpenConfiguration
            // 
            this.toolStripButton_OpenConfiguration.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_OpenConfiguration.Image = global::HardwareExplorer.Properties.Resources.folder;
            this.toolStripButton_OpenConfiguration.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_OpenConfiguration.Name = "toolStripButton_OpenConfiguration";
            this.toolStripButton_OpenConfiguration.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton_OpenConfiguration.Text = Resources.strMainMenuFileOpen;
            this.toolStripButton_OpenConfiguration.Click += new System.EventHandler(this.MainMenu_File_OpenConfiguration_Click);
            // 
            // toolStripButton_SaveConfiguration
            // 
            this.toolStripButton_SaveConfiguration.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_SaveConfiguration.Image = global::HardwareExplorer.Properties.Resources.disk_blue;
            this.toolStripButton_SaveConfiguration.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_SaveConfiguration.Name = "toolStripButton_SaveConfiguration";
            this.toolStripButton_SaveConfiguration.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton_SaveConfiguration.Text = Resources.strMainMenuFileSave;
            this.toolStripButton_SaveConfiguration.Click += new System.EventHandler(this.MainMenu_File_SaveConfiguration_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButton_RefreshConfiguration
            // 
            this.toolStripButton_RefreshConfiguration.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_RefreshConfiguration.Image = global::HardwareExplorer.Properties.Resources.refresh;
            this.toolStripButton_RefreshConfiguration.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_RefreshConfiguration.Name = "toolStripButton_RefreshConfiguration";
            this.toolStripButton_RefreshConfiguration.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton_RefreshConfiguration.Text = Resources.strMainMenuToolsRefreshConfiguration;
            this.toolStripButton_RefreshConfiguration.Click += new System.EventHandler(this.MainMenu_Tools_RefreshConfiguration_Click);
            // 
            // toolStripButton_HideDisconn
            // 
            this.toolStripButton_HideDisconn.CheckOnClick = true;
            this.toolStripButton_HideDisconn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_HideDisconn.Image = global::HardwareExplorer.Properties.Resources.plug_delete;
            this.toolStripButton_HideDisconn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_HideDisconn.Name = "toolStripButton_HideDisconn";
            this.toolStripButton_HideDisconn.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton_HideDisconn.Text = Resources.strPreferencesDeviceListHideDisconn;
            this.toolStripButton_HideDisconn.CheckStateChanged += new System.EventHandler(this.ToolStripMenu_Button_HideDisconn_CheckStateChanged);
            // 
            // toolStripButton_DoNotScanForNewDevices
            // 
            this.toolStripButton_DoNotScanForNewDevices.CheckOnClick = true;
            this.toolStripButton_DoNotScanForNewDevices.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_DoNotScanForNewDevices.Image = global::HardwareExplorer.Properties.Resources.view_delete;
            this.toolStripButton_DoNotScanForNewDevices.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_DoNotScanForNewDevices.Name = "toolStripButton_DoNotScanForNewDevices";
            this.toolStripButton_DoNotScanForNewDevices.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton_DoNotScanForNewDevices.Text = "Do not scan for new devices";
            this.toolStripButton_DoNotScanForNewDevices.CheckStateChanged += new System.EventHandler(this.ToolStripMenu_Button_DoNotScan_CheckStateChanged);
            // 
            // toolStripButton_UpdateDeviceTemp
            // 
            this.toolStripButton_UpdateDeviceTemp.CheckOnClick = true;
            this.toolStripButton_UpdateDeviceTemp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton_UpdateDeviceTemp.Image = global::HardwareExplorer.Properties.Resources.temperature;
            this.toolStripButton_UpdateDeviceTemp.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_UpdateDeviceTemp.Name = "toolStripButton_UpdateDeviceTemp";
            this.toolStripButton_UpdateDeviceTemp.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton_UpdateDeviceTemp.Text = "Update device temperature (every 5 sec)";
            this.toolStripButton_UpdateDeviceTemp.CheckStateChanged += new System.EventHandler(this.toolStripButton_UpdateDeviceTemp_CheckStateChanged);
            // 
            // contextMenuDevice
            // 
            this.contextMenuDevice.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.flashToolStripMenuItem,
            this.resetDeviceToolStripMenuItem,
            this.featureCodeToolStripMenuItem});
            this.contextMenuDevice.Name = "contextMenuDevice";
            this.contextMenuDevice.Size = new System.Drawing.Size(154, 70);
            this.contextMenuDevice.Opening += new System.ComponentModel.CancelEventHandler(this.ContextMenu_Device_Opening);
            // 
            // flashToolStripMenuItem
            // 
            this.flashToolStripMenuItem.Image = global::HardwareExplorer.Properties.Resources.flash;
            this.flashToolStripMenuItem.Name = "flashToolStripMenuItem";
            this.flashToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            this.flashToolStripMenuItem.Text = Resources.strTextFlashFirmware;
            this.flashToolStripMenuItem.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ContextMenu_Device_Flash_MouseUp);
            // 
            // resetDeviceToolStripMenuItem
            // 
            this.resetDeviceToolStripMenuItem.Image = global::HardwareExplorer.Properties.Resources.Reset;
            this.resetDeviceToolStripMenuItem.Name = "resetDeviceToolStripMenuItem";
            this.resetDeviceToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            this.resetDeviceToolStripMenuItem.Text = "Reset Device";
            this.resetDeviceToolStripMenuItem.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ContextMenu_Device_ResetDevice_MouseUp);
            // 
            // featureCodeToolStripMenuItem
            // 
            this.featureCodeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.featureInfoToolStripMenuItem,
            this.featureControlToolStripMenuItem});
            this.featureCodeToolStripMenuItem.Image = global::HardwareExplorer.Properties.Resources.text_binary;
            this.featureCodeToolStripMenuItem.Name = "featureCodeToolStripMenuItem";
            this.featureCodeToolStripMenuItem.Size = new System.Drawing.Size(153, 22);
            this.featureCodeToolStripMenuItem.Text = "Feature Code";
            // 
            // featureInfoToolStripMenuItem
            // 
            this.featureInfoToolStripMenuItem.Name = "featureInfoToolStripMenuItem";
            this.featureInfoToolStripMenuItem.Size = new System.Drawing.Size(114, 22);
            this.featureInfoToolStripMenuItem.Text = "Info";
            this.featureInfoToolStripMenuItem.MouseUp += new System.Windows.Forms.MouseEventHandler(this.featureInfoToolStripMenuItem_MouseUp);
            // 
            // featureControlToolStripMenuItem
            // 
            this.featureControlToolStripMenuItem.Name = "featureControlToolStripMenuItem";
            this.featureControlToolStripMenuItem.Size = new System.Drawing.Size(114, 22);
            this.featureControlToolStripMenuItem.Text = "Control";
            this.featureControlToolStripMenuItem.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ContextMenu_Device_FeatureControl_MouseUp);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 562);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.splitContainer1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.MinimumSize = new System.Drawing.Size(800, 600);
            this.Name = "MainForm";
            this.Text = "Brivoto electronic HardwareExplorer";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.contextMenuInterface.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.contextMenuDevice.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion

		#region interface context menu

		private void ContextMenu_Interface_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Expects TreeView_Devices__MouseClick to have selected the node under the pointer.
			// The cast holds when the menu opens from an InterfaceNode, the only node kind given
			// this menu here.
			Interface intf = ((InterfaceNode)this.Treeview_Devices.SelectedNode).Interface;
			// An unavailable interface disables the whole menu. The reset item's own state is
			// still set below.
			this.contextMenuInterface.Enabled = intf.Available;

			// Items are looked up by Name. If the reset item is not found, the whole menu is
			// disabled.
			ToolStripItem itemResetIntf = this.contextMenuInterface.Items["ToolStripMenuItem_ResetInterface"];
			if (itemResetIntf == null)
			{
				this.contextMenuInterface.Enabled = false;
			}
			else if (intf.DeviceRef is DeviceFpga || intf.DeviceRef is DeviceApix)
			{
				// Interfaces of DeviceFpga or DeviceApix devices keep the menu, but their reset
				// item is disabled.
				itemResetIntf.Enabled = false;
			}
			else
			{
				itemResetIntf.Enabled = true;
			}
		}

		private void ContextMenu_Interface_SelfTest_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Interface intf = ((InterfaceNode)this.Treeview_Devices.SelectedNode).Interface;
			intf.ExecuteSelfTest();
		}

		private void ContextMenu_Interface_ResetInterface_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Interface intf = ((InterfaceNode)this.Treeview_Devices.SelectedNode).Interface;
			intf.Reset();
		}
		#endregion

		#region device context menu

		private void ContextMenu_Device_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// The one menu object is shared by all device nodes. Every item is therefore
			// re-enabled first, clearing the state left by the previous device, and then each
			// false capability flag disables its item. If an item cannot be found by Name, the
			// whole menu is disabled instead.
			Device dev = ((DeviceNode)this.Treeview_Devices.SelectedNode).Device;
			// Availability gates the whole menu independently of the item states set below.
			this.contextMenuDevice.Enabled = dev.Available;
			foreach (object item in this.contextMenuDevice.Items)
			{
				((ToolStripItem)item).Enabled = true;
			}
			if (dev.IsFlashable == false)
			{
				ToolStripItem itemFlash = this.contextMenuDevice.Items["flashToolStripMenuItem"];
				if (itemFlash != null)
				{
					itemFlash.Enabled = false;
				}
				else
				{
					this.contextMenuDevice.Enabled = false;
				}
			}
			if (dev.IsResetable == false)
			{
				ToolStripItem itemReset = this.contextMenuDevice.Items["resetDeviceToolStripMenuItem"];
				if (itemReset != null)
				{
					itemReset.Enabled = false;
				}
				else
				{
					this.contextMenuDevice.Enabled = false;
				}
			}
            if (dev.IsFeatureControlable == false)
            {
                ToolStripItem itemFeatCode = this.contextMenuDevice.Items["featureCodeToolStripMenuItem"];
                if (itemFeatCode != null)
                {
                    itemFeatCode.Enabled = false;
                }
                else
                {
                    this.contextMenuDevice.Enabled = false;
                }
            }
		}

		private void ContextMenu_Device_Flash_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Device dev = ((DeviceNode)this.Treeview_Devices.SelectedNode).Device;
            HardwareExplorer.Flasher.FlasherClass flasher = new FlasherClass();
            bool updateTemp = Common.AppSettings.UpdateDeviceTemperature;
            // Clearing the setting makes the timer tick skip the device while flashing. The saved
            // value is put back once Flash returns or throws an ApplicationException.
            Common.AppSettings.UpdateDeviceTemperature = false;
			try
			{
				flasher.Flash(dev);
			}
			catch (ApplicationException ex)
			{
				MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
            Common.AppSettings.UpdateDeviceTemperature = updateTemp;
			// Re-reads the device data after the flash, whether it succeeded or ended in a shown
			// error.
			dev.GetDeviceData();
		}

		private void ContextMenu_Device_ResetDevice_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
            Device dev = ((DeviceNode)this.Treeview_Devices.SelectedNode).Device;
            // Several interfaces can share one controller, so this list records controller numbers
            // already reset and each controller is soft-reset once. For example, interfaces on
            // controllers 0, 0 and 1 give two resets, for 0 and then 1.
            ArrayList ctrlNoList = new ArrayList(4);

            Common.MainForm.Cursor = Cursors.WaitCursor;
            Common.SetStatus("Reset Device...");
            // Lets the wait cursor and status text paint before the blocking G_Api calls start.
            Application.DoEvents();

            uint hPort = G_Api.InvalidPortHandle;

            try
            {
                foreach (Interface itf in dev.InterfaceList)
                {
                    // make sure that every controller for this device gets reset
                    bool alreadySet = false;
                    foreach (byte ctrlNoEntry in ctrlNoList)
                    {
                        if (ctrlNoEntry == itf.ControllerNumber)
                        {
                            alreadySet = true;
                            break;
                        }
                    }
                    if (alreadySet == false)
                    {
                        ctrlNoList.Add(itf.ControllerNumber);
                        // Each controller gets its own port handle, opened with the Controller
                        // flag and closed in the inner finally.
                        G_Api.OpenInterface(G_Api.OpenInterface_CmdFlags.Controller, itf.InterfaceInfo, out hPort);
                        try
                        {
                            G_Flasher.ResetController(hPort, G_Flasher.ResetController_Mode.Soft, true);
                        }
                        finally
                        {
                            // Also closes the controller when its reset fails.
                            G_Api.CloseInterface(hPort);
                        }
                    }
                }
            }
            catch (GApiErrorException ex)
            {
                // A GApiErrorException stops the loop. Controllers already reset stay reset, the
                // error is shown and the success message is skipped, while the outer finally still
                // restores the cursor and status.
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            finally
            {
                Common.MainForm.Cursor = Cursors.Default;
                Common.ResetStatus();
            }
            // Reached only when every controller was reset without a GApiErrorException.
            MessageBox.Show("Device has been reset successfully", Properties.Resources.strSuccess, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void ContextMenu_Device_FeatureControl_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Device dev = ((DeviceNode)this.Treeview_Devices.SelectedNode).Device;

            HardwareExplorer.Forms.FeatureControl frm = new Forms.FeatureControl(dev);
            // Common.Reset runs only when the dialog returns OK. Its G_Api errors are shown
            // instead of being passed on.
            if (frm.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    Common.Reset();
                }
                catch (GApiErrorException ex)
                {
                    MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        private void featureInfoToolStripMenuItem_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Device dev = ((DeviceNode)this.Treeview_Devices.SelectedNode).Device;

            HardwareExplorer.Forms.FeatureInfo frm = new Forms.FeatureInfo(dev);
            // When Available is false the dialog is never shown. Otherwise TabChanged(0) runs for
            // the first tab before ShowDialog.
            if (frm.Available == true)
            {
                frm.TabChanged(0);
                frm.ShowDialog();
            }
        }
		#endregion

        private void PropertyGrid_Devices_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
		{
			// Clearing the grid and setting the same Interface again makes the grid load the
			// object anew, so values changed as a side effect of the edit appear. Devices and
			// config info are not reloaded this way.
			Interface selectedInterface = this.PropertyGrid_Devices.SelectedObject as Interface;
			if (selectedInterface != null)
			{
				this.PropertyGrid_Devices.SelectedObject = null;
				this.PropertyGrid_Devices.SelectedObject = selectedInterface;
			}
		}

		/// <summary>
		/// Fill the image list of the device tree
		/// </summary>
		private void TreeView_Devices_BuildImageList()
		{
            // Images are keyed by the enum name, but the defaults set at the end use
            // (int)ImageListKeys values as indices. Those indices point at the right image only
            // while the adds follow the enum's declaration order.
            this.TreeImageList.Images.Add(ImageListKeys.DUMMY.ToString(), Resources.DUMMY);
			this.TreeImageList.Images.Add(ImageListKeys.workstation1.ToString(), HardwareExplorer.Properties.Resources.workstation1);
			this.TreeImageList.Images.Add(ImageListKeys.PCI.ToString(), HardwareExplorer.Properties.Resources.PCI);
			this.TreeImageList.Images.Add(ImageListKeys.PCI_inactive.ToString(), HardwareExplorer.Properties.Resources.PCI_inactive);
			this.TreeImageList.Images.Add(ImageListKeys.PCIe.ToString(), HardwareExplorer.Properties.Resources.PCIe);
			this.TreeImageList.Images.Add(ImageListKeys.PCIe_inactive.ToString(), HardwareExplorer.Properties.Resources.PCIe_inactive);
			this.TreeImageList.Images.Add(ImageListKeys.PXI.ToString(), HardwareExplorer.Properties.Resources.PXI);
			this.TreeImageList.Images.Add(ImageListKeys.PXI_inactive.ToString(), HardwareExplorer.Properties.Resources.PXI_inactive);
			this.TreeImageList.Images.Add(ImageListKeys.PXIe.ToString(), HardwareExplorer.Properties.Resources.PXIe);
			this.TreeImageList.Images.Add(ImageListKeys.PXIe_inactive.ToString(), HardwareExplorer.Properties.Resources.PXIe_inactive);
			this.TreeImageList.Images.Add(ImageListKeys.USB.ToString(), HardwareExplorer.Properties.Resources.USB);
			this.TreeImageList.Images.Add(ImageListKeys.USB_inactive.ToString(), HardwareExplorer.Properties.Resources.USB_inactive);
			this.TreeImageList.Images.Add(ImageListKeys.ETHERNET.ToString(), HardwareExplorer.Properties.Resources.ETHERNET);
			this.TreeImageList.Images.Add(ImageListKeys.ETHERNET_inactive.ToString(), HardwareExplorer.Properties.Resources.ETHERNET_inactive);
			this.TreeImageList.Images.Add(ImageListKeys.CAN.ToString(), HardwareExplorer.Properties.Resources.CAN);
			this.TreeImageList.Images.Add(ImageListKeys.CAN_inactive.ToString(), HardwareExplorer.Properties.Resources.CAN_inactive);
			this.TreeImageList.Images.Add(ImageListKeys.LIN.ToString(), HardwareExplorer.Properties.Resources.LIN);
			this.TreeImageList.Images.Add(ImageListKeys.LIN_inactive.ToString(), HardwareExplorer.Properties.Resources.LIN_inactive);
			this.TreeImageList.Images.Add(ImageListKeys.KLINE.ToString(), HardwareExplorer.Properties.Resources.KLINE);
			this.TreeImageList.Images.Add(ImageListKeys.KLINE_inactive.ToString(), HardwareExplorer.Properties.Resources.KLINE_inactive);
			this.TreeImageList.Images.Add(ImageListKeys.MOST.ToString(), HardwareExplorer.Properties.Resources.Most);
			this.TreeImageList.Images.Add(ImageListKeys.MOST_inactive.ToString(), HardwareExplorer.Properties.Resources.Most_inactive);
			this.TreeImageList.Images.Add(ImageListKeys.LVDS.ToString(), HardwareExplorer.Properties.Resources.LVDS);
			this.TreeImageList.Images.Add(ImageListKeys.LVDS_inactive.ToString(), HardwareExplorer.Properties.Resources.LVDS_inactive);
			this.TreeImageList.Images.Add(ImageListKeys.LVDS_Grabber.ToString(), HardwareExplorer.Properties.Resources.LVDS_Grabber);
			this.TreeImageList.Images.Add(ImageListKeys.LVDS_Generator.ToString(), HardwareExplorer.Properties.Resources.LVDS_Generator);
			this.TreeImageList.Images.Add(ImageListKeys.FLEXRAY.ToString(), HardwareExplorer.Properties.Resources.FLEXRAY);
			this.TreeImageList.Images.Add(ImageListKeys.FLEXRAY_inactive.ToString(), HardwareExplorer.Properties.Resources.FLEXRAY_inactive);
			this.TreeImageList.Images.Add(ImageListKeys.NET2RUN.ToString(), HardwareExplorer.Properties.Resources.Net2Run);
			this.TreeImageList.Images.Add(ImageListKeys.NET2RUN_inactive.ToString(), HardwareExplorer.Properties.Resources.Net2Run_inactive);
			this.TreeImageList.Images.Add(ImageListKeys.IO.ToString(), HardwareExplorer.Properties.Resources.IO);
			this.TreeImageList.Images.Add(ImageListKeys.IO_inactive.ToString(), HardwareExplorer.Properties.Resources.IO_inactive);
			this.TreeImageList.Images.Add(ImageListKeys.USERCODE.ToString(), HardwareExplorer.Properties.Resources.USERCODE);
			this.TreeImageList.Images.Add(ImageListKeys.USERCODE_inactive.ToString(), HardwareExplorer.Properties.Resources.USERCODE_inactive);
			this.TreeImageList.Images.Add(ImageListKeys.SEQUENCE.ToString(), HardwareExplorer.Properties.Resources.Sequence);
			this.TreeImageList.Images.Add(ImageListKeys.SEQUENCE_inactive.ToString(), HardwareExplorer.Properties.Resources.Sequence_inactive);
            this.TreeImageList.Images.Add(ImageListKeys.Resistor.ToString(), HardwareExplorer.Properties.Resources.Resistor);
            this.TreeImageList.Images.Add(ImageListKeys.Resistor_inactive.ToString(), HardwareExplorer.Properties.Resources.Resistor_inactive);
            this.TreeImageList.Images.Add(ImageListKeys.Serial.ToString(), HardwareExplorer.Properties.Resources.Serial);
            this.TreeImageList.Images.Add(ImageListKeys.Serial_inactive.ToString(), HardwareExplorer.Properties.Resources.Serial_inactive);
			this.TreeImageList.Images.Add(ImageListKeys.FileSystem.ToString(), HardwareExplorer.Properties.Resources.FileSystem);
			this.TreeImageList.Images.Add(ImageListKeys.FileSystem_inactive.ToString(), HardwareExplorer.Properties.Resources.FileSystem_inactive);
			this.TreeImageList.Images.Add(ImageListKeys.CAN_STM.ToString(), HardwareExplorer.Properties.Resources.CAN_STM);
			this.TreeImageList.Images.Add(ImageListKeys.CAN_STM_inactive.ToString(), HardwareExplorer.Properties.Resources.CAN_STM_inactive);
			// Assigned once every image has been added.
			this.Treeview_Devices.ImageList = this.TreeImageList;
			// Nodes without an image of their own show DUMMY, both normally and when selected.
			this.Treeview_Devices.ImageIndex = (int)ImageListKeys.DUMMY;
			this.Treeview_Devices.SelectedImageIndex = (int)ImageListKeys.DUMMY;
		}

		public void TreeView_Devices_Refresh()
		{
			// BuildTreeView already selects the first device when there is one. The fallback below
			// therefore selects the root config node only when no node is selected after the
			// rebuild.
			this.MainMenu_Tools_RefreshConfiguration();
			if (Treeview_Devices.SelectedNode == null)
			{
				this.Treeview_Devices.SelectedNode = this.Treeview_Devices.Nodes[0];
			}
		}

		public void TreeView_Devices_BeginUpdate()
		{
			// Public so callers can batch several node changes into one repaint. Each call must be
			// paired with TreeView_Devices_EndUpdate.
			this.Treeview_Devices.BeginUpdate();
		}

		public void TreeView_Devices_EndUpdate()
		{
			this.Treeview_Devices.EndUpdate();
		}

		public void TreeView_Devices_Update()
		{
			// Rebuilds the tree and reselects the node at the same position, not the same object,
			// since every node is recreated. With nothing selected, nothing is rebuilt.
			if (this.Treeview_Devices.SelectedNode == null)
			{
				return;
			}
			// indices[level] holds the child index at each depth from the root down to the
			// selection. For example, the second interface of the first device gives [0, 0, 0, 1]:
			// config root, devices text node, device, interface.
			int[] indices = new int[this.Treeview_Devices.SelectedNode.Level + 1];
			TreeNode parentNode = this.Treeview_Devices.SelectedNode;
			while (parentNode.Parent != null)
			{
				indices[parentNode.Level] = parentNode.Index;
				parentNode = parentNode.Parent;
			}
			// The loop stops at the root, so the root's own index is stored here.
			indices[parentNode.Level] = parentNode.Index;

			this.MainMenu_Tools_RefreshConfiguration();
			this.Treeview_Devices.HideSelection = false;
			parentNode = this.Treeview_Devices.Nodes[indices[0]];
			for (int i = 1; i < indices.Length; ++i)
			{
				// If the rebuilt tree has fewer children at some depth, the walk stops and selects
				// the deepest node still present, such as the device whose interface is gone.
				if (parentNode.Nodes.Count - 1 < indices[i])
				{
					break;
				}
				parentNode = parentNode.Nodes[indices[i]];
			}
			this.Treeview_Devices.SelectedNode = parentNode;
			this.Treeview_Devices.Focus();
		}
		#region TreeView + ListView events
		/// <summary>
		/// To get the treeview selection to sync with the right click menu
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void TreeView_Devices__MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Selects the node under the pointer for any button, so the context menu handlers,
			// which read SelectedNode, act on the clicked node. A click on empty space selects
			// nothing.
			this.Treeview_Devices.SelectedNode = this.Treeview_Devices.GetNodeAt(e.X, e.Y);
		}

		private void TreeView_Devices__AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// Shows the object behind the node in the grid. Only a DeviceNode sets the device pair
			// and reads its temperature at once, while interface and config nodes clear the pair.
			// Any other node empties the grid but leaves the pair as it was.
			InterfaceNode intfNode = e.Node as InterfaceNode;
			if (intfNode != null)
			{
				this.PropertyGrid_Devices.SelectedObject = intfNode.Interface;
                MainForm.deviceSelected = false;
                MainForm.selectedDevice = null;
				return;
			}
			DeviceNode devNode = e.Node as DeviceNode;
			if (devNode != null)
			{
				this.PropertyGrid_Devices.SelectedObject = devNode.Device;
                MainForm.deviceSelected = true;
                MainForm.selectedDevice = devNode.Device;
                Common.Update_DeviceTemperature(MainForm.selectedDevice);
				return;
			}
			ConfigNode cfgNode = e.Node as ConfigNode;
			if (cfgNode != null)
			{
				this.PropertyGrid_Devices.SelectedObject = cfgNode.ConfigInfo;
                MainForm.deviceSelected = false;
                MainForm.selectedDevice = null;
				return;
			}
			this.PropertyGrid_Devices.SelectedObject = null;
		}
        #endregion
		/// <summary>
		/// Builds a ConfigNode root with one plain text child from resources, and under that a node
		/// per device from Common.DeviceList. An unavailable device is skipped only when
		/// HideDisconnectedDevices is set.
		/// </summary>
		public void BuildTreeView()
		{
			// BeginUpdate calls nest, so when this runs inside the pair in
			// MainMenu_Tools_RefreshConfiguration, painting stays held until both have ended.
			this.Treeview_Devices.BeginUpdate();
			this.Treeview_Devices.Nodes.Clear();
			ConfigNode configNode = new ConfigNode(Common.ConfigInfo, this);
			this.Treeview_Devices.Nodes.Add(configNode);
			configNode.Nodes.Add(HardwareExplorer.Properties.Resources.strDevices);
			TreeNode devNode =  configNode.Nodes[0];
			foreach (Device dev in Common.DeviceList)
			{
                if (Common.AppSettings.HideDisconnectedDevices == false || dev.Available)
                {
                    this.AddDeviceNode(dev, devNode);
                }
			}
			// With no device nodes a plain placeholder child is added. Otherwise the first device
			// is selected, which runs AfterSelect and so sets selectedDevice.
			if (devNode.Nodes.Count == 0)
			{
				devNode.Nodes.Add(HardwareExplorer.Properties.Resources.strNoDeviceFound);
			}
			else
			{
				this.Treeview_Devices.SelectedNode = devNode.Nodes[0];
			}
			this.Treeview_Devices.ExpandAll();
			this.Treeview_Devices.EndUpdate();
		}

		private void MainMenu_File_OpenConfiguration_Click(object sender, System.EventArgs e)
		{
            MainMenu_File_OpenConfiguration();
		}

        private static void MainMenu_File_OpenConfiguration()
        {
            // The chosen file overwrites Common.ConfigFilePath after a warning whose default
            // button is Cancel. If the user then declines the restart prompt, the copied file
            // stays in place but is not loaded now.
            OpenFileDialog fileDlg = new OpenFileDialog();
            fileDlg.Filter = HardwareExplorer.Properties.Resources.strMainMenuFileFilter;

            if (fileDlg.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            if (MessageBox.Show(Properties.Resources.strMainMenuFileOpenWarning, Properties.Resources.strWarning, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.OK)
            {
                return;
            }

            File.Copy(fileDlg.FileName, Common.ConfigFilePath, true);

            if (MessageBox.Show(Properties.Resources.strMainMenuFileOpenRestart, Properties.Resources.strInformation, MessageBoxButtons.OKCancel, MessageBoxIcon.Information) != DialogResult.OK)
            {
                return;
            }
            // The new file is loaded first, and Common.Reset runs after it.
            Common.LoadConfigFile();
            Common.Reset();
        }

		private void MainMenu_File_SaveConfiguration_Click(object sender, System.EventArgs e)
		{
			MainMenu_File_SaveConfiguration();
		}

        private static void MainMenu_File_SaveConfiguration()
        {
            // Copies the current configuration file unchanged to the chosen path. The default name
            // comes from ConfigInfo.Name, and gcf is appended when the user types no extension.
            SaveFileDialog fileDlg = new SaveFileDialog();
            fileDlg.AddExtension = true;
            fileDlg.FileName = Common.ConfigInfo.Name;
            fileDlg.DefaultExt = "gcf";
            fileDlg.OverwritePrompt = true;
            fileDlg.Filter = HardwareExplorer.Properties.Resources.strMainMenuFileFilter;

            if (fileDlg.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            File.Copy(Common.ConfigFilePath, fileDlg.FileName, true);
        }

		private void MainMenu_File_Exit_Click(object sender, System.EventArgs e)
		{
			Application.Exit();
		}

		private void MainMenu_Tools_RefreshConfiguration_Click(object sender, System.EventArgs e)
		{
            // Only the toolbar button is disabled while Reset runs; the F5 menu item stays
            // enabled. The finally re-enables the button even if Reset throws.
            this.toolStripButton_RefreshConfiguration.Enabled = false;
            try
            {
                Common.Reset();
                // selectedDevice is null when no device node is selected, and it is passed on in
                // that state.
                Common.Update_DeviceTemperature(MainForm.selectedDevice);
            }
            finally
            {
                this.toolStripButton_RefreshConfiguration.Enabled = true;
            }
		} 

		private void MainMenu_Tools_RefreshConfiguration()
		{
			// Collapses the tree and clears it inside an update block. BuildTreeView then adds the
			// nodes again and expands them all.
			this.Treeview_Devices.CollapseAll();
			this.Treeview_Devices.BeginUpdate();
			this.Treeview_Devices.Nodes.Clear();
			this.BuildTreeView();
			this.Treeview_Devices.EndUpdate();
		}

		private void MainMenu_Tools_RestartGApiService_Click(object sender, System.EventArgs e)
		{
			Common.ResetServer();
		}

		private void MainMenu_Tools_RemoveDisconnectedDevices_Click(object sender, System.EventArgs e)
		{
            // Handles pending messages, such as repainting after the menu closes, before the
            // removal runs.
            Application.DoEvents();
            Common.RemoveDisconnectedDevices();
		}

		private void MainMenu_Tools_Preferences_Click(object sender, System.EventArgs e)
		{
            HardwareExplorer.Forms.Preferences frmPref = new Forms.Preferences();
            frmPref.ShowDialog();
		}

		private void MainMenu_Help_About_Click(object sender, System.EventArgs e)
		{
			AboutBox dlg = new AboutBox();
		    // Opened without blocking, unlike the other dialogs opened here with ShowDialog.
		    dlg.Show();
		}

        private void MainMenu_Help_SupportedDevices_Click(object sender, System.EventArgs e)
        {
            Forms.SupportedDevices frmSupportedDevices = new HardwareExplorer.Forms.SupportedDevices();
            frmSupportedDevices.ShowDialog();
        }

        /// <summary>
        /// Setting Checked raises CheckStateChanged. Detaching the handler around the change keeps
        /// it from saving settings and rebuilding the tree, so only the button's display changes.
        /// </summary>
        public void ToolstripMenu_Button_HideDisconn_SetCheckState(bool isChecked)
        {
            // remove event handler first
            toolStripButton_HideDisconn.CheckStateChanged -= ToolStripMenu_Button_HideDisconn_CheckStateChanged;
            // set state
            toolStripButton_HideDisconn.Checked = isChecked;
            // restore event handler
            toolStripButton_HideDisconn.CheckStateChanged += ToolStripMenu_Button_HideDisconn_CheckStateChanged;
        }

        private void ToolStripMenu_Button_HideDisconn_CheckStateChanged(object sender, System.EventArgs e)
        {
            // Saves first and then rebuilds, so the tree shows the new filter at once. The rebuild
            // goes through Common.MainForm rather than this instance.
            Common.AppSettings.HideDisconnectedDevices = toolStripButton_HideDisconn.Checked;
            Common.AppSettings.SaveSettings();
            Common.MainForm.BuildTreeView();
        }

        /// <summary>
        /// Same detach-and-reattach pattern as the hide toggle, so only the button's display
        /// changes.
        /// </summary>
        public void ToolstripMenu_Button_DoNotScan_SetCheckState(bool isChecked)
        {
            // remove event handler first
            toolStripButton_DoNotScanForNewDevices.CheckStateChanged -= ToolStripMenu_Button_DoNotScan_CheckStateChanged;
            // set state
            toolStripButton_DoNotScanForNewDevices.Checked = isChecked;
            // restore event handler
            toolStripButton_DoNotScanForNewDevices.CheckStateChanged += ToolStripMenu_Button_DoNotScan_CheckStateChanged;
        }

        private void ToolStripMenu_Button_DoNotScan_CheckStateChanged(object sender, System.EventArgs e)
        {
            // Only saves the setting. The tree is not rebuilt here.
            Common.AppSettings.DoNotScanForNewDevices = toolStripButton_DoNotScanForNewDevices.Checked;
            Common.AppSettings.SaveSettings();
        }

        /// <summary>
        /// Same detach-and-reattach pattern. The timer tick and the toggle handler use it to
        /// uncheck the button after a failed temperature read.
        /// </summary>
        public void ToolstripMenu_Button_UpdateDeviceTemperature_SetCheckState(bool isChecked)
        {
            // remove event handler first
            toolStripButton_UpdateDeviceTemp.CheckStateChanged -= toolStripButton_UpdateDeviceTemp_CheckStateChanged;
            // set state
            toolStripButton_UpdateDeviceTemp.Checked = isChecked;
            // restore event handler
            toolStripButton_UpdateDeviceTemp.CheckStateChanged += toolStripButton_UpdateDeviceTemp_CheckStateChanged;
        }

        private void toolStripButton_UpdateDeviceTemp_CheckStateChanged(object sender, System.EventArgs e)
        {
            // Turning the toggle on with a device selected reads its temperature at once instead
            // of waiting for the next tick, and turning it off only saves. A failed read unchecks
            // the button while the saved setting stays true.
            Common.AppSettings.UpdateDeviceTemperature = toolStripButton_UpdateDeviceTemp.Checked;
            Common.AppSettings.SaveSettings();
            if (MainForm.deviceSelected == true)
            {
                if (Common.AppSettings.UpdateDeviceTemperature == true)
                {
                    if (Common.Update_DeviceTemperature(MainForm.selectedDevice) == true)
                    {
                        PropertyGrid_Devices.Refresh();
                    }
                    else
                    {
                        this.ToolstripMenu_Button_UpdateDeviceTemperature_SetCheckState(false);
                    }
                }
            }
        }
    }
}
