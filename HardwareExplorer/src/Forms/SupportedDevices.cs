/*
 * Window listing one description per known host interface type, built once in the constructor from
 * the G_Api.HostInterfaceType values.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using GApiWrapper;

namespace HardwareExplorer.Forms
{
    /// <summary>
    /// Lists the device types the program knows, by their descriptions.
    /// </summary>
    public class SupportedDevices : Form
    {
        private ListBox listBoxDevices;

        public SupportedDevices()
        {
            // InitializeComponent creates the list box the next step fills; UNKNOWN is left out,
            // and descriptions sort ordinally, by character code.
            InitializeComponent();
            // Aliases share a value, so each device type is listed once.
            listBoxDevices.Items.AddRange(Enum.GetValues(typeof(G_Api.HostInterfaceType)).Cast<G_Api.HostInterfaceType>()
                .Distinct().Where(t => t != G_Api.HostInterfaceType.UNKNOWN)
                .Select(t => Common.GetEnumDescription(t)).OrderBy(d => d, StringComparer.Ordinal).ToArray());
        }

        private void InitializeComponent()
        {
            this.listBoxDevices = new ListBox();
            this.SuspendLayout();
            // 
            // listBoxDevices
            // 
            this.listBoxDevices.Dock = DockStyle.Fill;
            this.listBoxDevices.Name = "listBoxDevices";
            // 
            // SupportedDevices
            // 
            this.ClientSize = new Size(300, 400);
            this.Controls.Add(this.listBoxDevices);
            this.MinimizeBox = false;
            this.Name = "SupportedDevices";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Supported Devices";
            this.ResumeLayout(false);
        }
    }
}
