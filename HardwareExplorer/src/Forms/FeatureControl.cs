/*
 * Dialog that shows a device's current feature code and sends a new one to the hardware. The
 * constructor reads the code from DeviceFirmware, or shows a not-available text for any other
 * device type. OK hands the typed text to WriteFeatureCode, which opens the first interface
 * exclusively, sends the trimmed code and closes the port in every case.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GApiWrapper;

namespace HardwareExplorer.Forms
{
    /// <summary>
    /// Shows the device's feature code and writes a new one. The device checks the code against
    /// its licence; DialogResult is OK only when it accepts the code.
    /// </summary>
    public class FeatureControl : Form
    {
        private Device device;
        private Label labelCurrent;
        private TextBox textBoxCurrent;
        private Label labelNew;
        private TextBox textBoxNew;
        private Button button_OK;
        private Button button_Cancel;

        public FeatureControl(Device dev)
        {
            device = dev;
            InitializeComponent();
            DeviceFirmware devFirmware = dev as DeviceFirmware;
            textBoxCurrent.Text = devFirmware != null ? devFirmware.FirmwareFeatureCode : Properties.Resources.strNotAvailable;
        }

        /// <summary>
        /// Sends the code through the device's first interface; a refusal throws
        /// GApiErrorException.
        /// </summary>
        public void WriteFeatureCode(string featureCode)
        {
            // Starts invalid so the finally block has a defined handle even when OpenInterface
            // throws before assigning one.
            uint hPort = G_Api.InvalidPortHandle;
            try
            {
                G_Api.OpenInterface(G_Api.OpenInterface_CmdFlags.Exclusive, device.InterfaceList[0].InterfaceInfo, out hPort);
                G_Common.FeatureCode_Set(hPort, featureCode.Trim());
            }
            finally
            {
                G_Api.CloseInterface(hPort);
            }
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            try
            {
                WriteFeatureCode(textBoxNew.Text);
                // Reached only when the write did not throw; setting DialogResult closes the modal
                // dialog, while a refusal keeps it open behind the error box.
                DialogResult = DialogResult.OK;
            }
            catch (GApiErrorException ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void InitializeComponent()
        {
            this.labelCurrent = new Label();
            this.textBoxCurrent = new TextBox();
            this.labelNew = new Label();
            this.textBoxNew = new TextBox();
            this.button_OK = new Button();
            this.button_Cancel = new Button();
            this.SuspendLayout();
            this.labelCurrent.Location = new Point(12, 15);
            this.labelCurrent.Size = new Size(110, 20);
            this.labelCurrent.Text = "Feature Code:";
            this.textBoxCurrent.Location = new Point(125, 12);
            this.textBoxCurrent.Name = "textBoxCurrent";
            this.textBoxCurrent.ReadOnly = true;
            this.textBoxCurrent.Size = new Size(280, 20);
            this.labelNew.Location = new Point(12, 45);
            this.labelNew.Size = new Size(110, 20);
            this.labelNew.Text = "New Feature Code:";
            this.textBoxNew.Location = new Point(125, 42);
            this.textBoxNew.Name = "textBoxNew";
            this.textBoxNew.Size = new Size(280, 20);
            this.button_OK.Location = new Point(249, 75);
            this.button_OK.Name = "button_OK";
            this.button_OK.Text = "OK";
            this.button_OK.Click += new EventHandler(this.button_OK_Click);
            this.button_Cancel.DialogResult = DialogResult.Cancel;
            this.button_Cancel.Location = new Point(330, 75);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Text = "Cancel";
            this.AcceptButton = this.button_OK;
            this.CancelButton = this.button_Cancel;
            this.ClientSize = new Size(417, 110);
            this.Controls.AddRange(new Control[] { this.labelCurrent, this.textBoxCurrent, this.labelNew, this.textBoxNew, this.button_OK, this.button_Cancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FeatureControl";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Feature Control";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
