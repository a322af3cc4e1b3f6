/*
 * Dialog over Common.AppSettings: the constructor copies every setting into the controls, and only
 * the OK handler copies them back, saves them and updates the main window's toolbar toggles and
 * device tree. The list boxes hold the settings' own IpAddress, NetworkAdapter and ComPort
 * objects, so OK writes check states into those objects. The IP list is rebuilt from its list box
 * because entries can be added and removed there, while the adapter and port lists keep their
 * members. Cancel closes through its DialogResult and writes nothing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Windows.Forms;

namespace HardwareExplorer.Forms
{
    /// <summary>
    /// Edits the application settings: the general switches, the Ethernet scan (mode, IP list and
    /// network adapters) and the COM ports to scan. OK saves them to g_settings.xml, and the next
    /// scan follows them.
    /// </summary>
    public class Preferences : Form
    {
        private GroupBox groupBoxGeneral;
        private CheckBox checkBoxHideDisconnected;
        private CheckBox checkBoxDoNotScan;
        private CheckBox checkBoxUpdateTemperature;
        private GroupBox groupBoxEthernet;
        private Label labelEthernet;
        private RadioButton radioButtonNoScan;
        private RadioButton radioButtonScanIPList;
        private RadioButton radioButtonScanNetworkAdapters;
        private CheckedListBox checkedListBoxIPList;
        private TextBox textBoxIP;
        private Button button_AddIP;
        private Button button_RemoveIP;
        private CheckedListBox checkedListBoxNetworkAdapters;
        private GroupBox groupBoxSerial;
        private CheckedListBox checkedListBoxComPorts;
        private Button button_OK;
        private Button button_Cancel;

        public Preferences()
        {
            InitializeComponent();
            AppSettings settings = Common.AppSettings;
            checkBoxHideDisconnected.Checked = settings.HideDisconnectedDevices;
            checkBoxDoNotScan.Checked = settings.DoNotScanForNewDevices;
            checkBoxUpdateTemperature.Checked = settings.UpdateDeviceTemperature;
            // At most one radio button ends up checked; a ScanMode outside the three values leaves
            // all three unchecked.
            radioButtonNoScan.Checked = settings.ScanMode == AppSettings.ScanMode_t.NoScan;
            radioButtonScanIPList.Checked = settings.ScanMode == AppSettings.ScanMode_t.ScanIPList;
            radioButtonScanNetworkAdapters.Checked = settings.ScanMode == AppSettings.ScanMode_t.ScanNetworkAdapters;
            foreach (AppSettings.IpAddress ip in settings.IPList)
            {
                checkedListBoxIPList.Items.Add(ip, ip.CheckState);
            }
            foreach (AppSettings.NetworkAdapter adapter in settings.NetworkAdapters)
            {
                checkedListBoxNetworkAdapters.Items.Add(adapter, adapter.CheckState);
            }
            foreach (AppSettings.ComPort port in settings.ComPorts)
            {
                checkedListBoxComPorts.Items.Add(port, port.CheckState);
            }
        }

        private void button_AddIP_Click(object sender, EventArgs e)
        {
            IPAddress address;
            // IPAddress.TryParse also accepts IPv6 text, so the four-byte check keeps only IPv4
            // addresses; shortened IPv4 forms are accepted and stored in the dotted four-part text
            // that ToString returns.
            if (!IPAddress.TryParse(textBoxIP.Text.Trim(), out address) || address.GetAddressBytes().Length != 4)
            {
                MessageBox.Show("'" + textBoxIP.Text + "' is not an IPv4 address.", Properties.Resources.strError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // New entries start checked; an address already listed is added again as a further
            // entry.
            checkedListBoxIPList.Items.Add(new AppSettings.IpAddress(address.ToString(), true), true);
            textBoxIP.Clear();
        }

        private void button_RemoveIP_Click(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, and the click then does nothing.
            if (checkedListBoxIPList.SelectedIndex >= 0)
            {
                checkedListBoxIPList.Items.RemoveAt(checkedListBoxIPList.SelectedIndex);
            }
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            AppSettings settings = Common.AppSettings;
            settings.HideDisconnectedDevices = checkBoxHideDisconnected.Checked;
            settings.DoNotScanForNewDevices = checkBoxDoNotScan.Checked;
            settings.UpdateDeviceTemperature = checkBoxUpdateTemperature.Checked;
            // Tests the IP list button first, then the adapter button, and falls back to NoScan
            // when neither is checked, as when the stored mode left all three unchecked.
            settings.ScanMode = radioButtonScanIPList.Checked ? AppSettings.ScanMode_t.ScanIPList
                : radioButtonScanNetworkAdapters.Checked ? AppSettings.ScanMode_t.ScanNetworkAdapters
                : AppSettings.ScanMode_t.NoScan;

            settings.IPList = new LinkedList<AppSettings.IpAddress>();
            for (int i = 0; i < checkedListBoxIPList.Items.Count; i++)
            {
                AppSettings.IpAddress ip = (AppSettings.IpAddress)checkedListBoxIPList.Items[i];
                // The check mark lives in the list box, so it is copied into the item before the
                // item is kept.
                ip.CheckState = checkedListBoxIPList.GetItemChecked(i);
                settings.IPList.AddLast(ip);
            }
            for (int i = 0; i < checkedListBoxNetworkAdapters.Items.Count; i++)
            {
                ((AppSettings.NetworkAdapter)checkedListBoxNetworkAdapters.Items[i]).CheckState = checkedListBoxNetworkAdapters.GetItemChecked(i);
            }
            for (int i = 0; i < checkedListBoxComPorts.Items.Count; i++)
            {
                ((AppSettings.ComPort)checkedListBoxComPorts.Items[i]).CheckState = checkedListBoxComPorts.GetItemChecked(i);
            }
            // Saved before the main window is touched, so the file already holds the new values
            // when the toggles and tree are updated.
            settings.SaveSettings();

            // The toolbar toggles show the same switches.
            Common.MainForm.ToolstripMenu_Button_HideDisconn_SetCheckState(settings.HideDisconnectedDevices);
            Common.MainForm.ToolstripMenu_Button_DoNotScan_SetCheckState(settings.DoNotScanForNewDevices);
            Common.MainForm.ToolstripMenu_Button_UpdateDeviceTemperature_SetCheckState(settings.UpdateDeviceTemperature);
            Common.MainForm.BuildTreeView();
            DialogResult = DialogResult.OK;
            Close();
        }

        private static CheckedListBox NewCheckedListBox(string name, int x, int y, int width, int height)
        {
            // CheckOnClick toggles an item's mark with one click instead of select-then-click.
            return new CheckedListBox { Name = name, CheckOnClick = true, Location = new Point(x, y), Size = new Size(width, height) };
        }

        private void InitializeComponent()
        {
            this.groupBoxGeneral = new GroupBox { Text = "General", Location = new Point(12, 12), Size = new Size(460, 95) };
            this.checkBoxHideDisconnected = new CheckBox { Name = "checkBoxHideDisconnected", Text = Properties.Resources.strPreferencesDeviceListHideDisconn, Location = new Point(10, 20), AutoSize = true };
            this.checkBoxDoNotScan = new CheckBox { Name = "checkBoxDoNotScan", Text = "Do not scan for new devices", Location = new Point(10, 44), AutoSize = true };
            this.checkBoxUpdateTemperature = new CheckBox { Name = "checkBoxUpdateTemperature", Text = "Update device temperature (every 5 sec)", Location = new Point(10, 68), AutoSize = true };
            this.groupBoxGeneral.Controls.AddRange(new Control[] { this.checkBoxHideDisconnected, this.checkBoxDoNotScan, this.checkBoxUpdateTemperature });

            this.groupBoxEthernet = new GroupBox { Text = Properties.Resources.strPreferencesEthernet, Location = new Point(12, 113), Size = new Size(460, 250) };
            this.labelEthernet = new Label { Text = Properties.Resources.strPreferencesEthernetDescription, Location = new Point(10, 18), Size = new Size(440, 30) };
            this.radioButtonNoScan = new RadioButton { Name = "radioButtonNoScan", Text = "No scan", Location = new Point(10, 50), AutoSize = true };
            this.radioButtonScanIPList = new RadioButton { Name = "radioButtonScanIPList", Text = "Scan IP list", Location = new Point(120, 50), AutoSize = true };
            this.radioButtonScanNetworkAdapters = new RadioButton { Name = "radioButtonScanNetworkAdapters", Text = "Scan network adapters", Location = new Point(250, 50), AutoSize = true };
            this.checkedListBoxIPList = NewCheckedListBox("checkedListBoxIPList", 10, 78, 210, 130);
            this.textBoxIP = new TextBox { Name = "textBoxIP", Location = new Point(10, 215), Size = new Size(110, 20) };
            this.button_AddIP = new Button { Name = "button_AddIP", Text = "Add", Location = new Point(125, 213), Size = new Size(45, 23) };
            this.button_RemoveIP = new Button { Name = "button_RemoveIP", Text = "Remove", Location = new Point(172, 213), Size = new Size(55, 23) };
            this.checkedListBoxNetworkAdapters = NewCheckedListBox("checkedListBoxNetworkAdapters", 235, 78, 215, 160);
            this.button_AddIP.Click += new EventHandler(this.button_AddIP_Click);
            this.button_RemoveIP.Click += new EventHandler(this.button_RemoveIP_Click);
            this.groupBoxEthernet.Controls.AddRange(new Control[] { this.labelEthernet, this.radioButtonNoScan, this.radioButtonScanIPList,
                this.radioButtonScanNetworkAdapters, this.checkedListBoxIPList, this.textBoxIP, this.button_AddIP, this.button_RemoveIP, this.checkedListBoxNetworkAdapters });

            this.groupBoxSerial = new GroupBox { Text = "COM ports to scan", Location = new Point(12, 369), Size = new Size(460, 90) };
            this.checkedListBoxComPorts = NewCheckedListBox("checkedListBoxComPorts", 10, 20, 440, 60);
            this.groupBoxSerial.Controls.Add(this.checkedListBoxComPorts);

            this.button_OK = new Button { Name = "button_OK", Text = "OK", Location = new Point(316, 467) };
            this.button_Cancel = new Button { Name = "button_Cancel", Text = "Cancel", Location = new Point(397, 467), DialogResult = DialogResult.Cancel };
            this.button_OK.Click += new EventHandler(this.button_OK_Click);

            this.AcceptButton = this.button_OK;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new Size(484, 502);
            this.Controls.AddRange(new Control[] { this.groupBoxGeneral, this.groupBoxEthernet, this.groupBoxSerial, this.button_OK, this.button_Cancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = Properties.Resources.preferences32x32;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Preferences";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Properties.Resources.strMainMenuToolsPreferences;
        }
    }
}
