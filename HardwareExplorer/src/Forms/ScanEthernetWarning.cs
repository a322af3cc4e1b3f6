/*
 * Start-up notice on how Ethernet devices are found, pointing to the preferences dialog; OK closes
 * it, and ShowEthernetScanWarning is cleared and saved only when the check box is ticked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace HardwareExplorer.Forms
{
    /// <summary>
    /// Says how Ethernet devices are found; shown at start while AppSettings.ShowEthernetScanWarning
    /// is set, which the check box turns off.
    /// </summary>
    public class ScanEthernetWarning : Form
    {
        private Label labelText;
        private CheckBox checkBoxDoNotShowAgain;
        private Button button_OK;

        public ScanEthernetWarning()
        {
            InitializeComponent();
        }

        private void button_OK_Click(object sender, EventArgs e)
        {
            // An unticked box closes without touching the settings.
            if (checkBoxDoNotShowAgain.Checked)
            {
                Common.AppSettings.ShowEthernetScanWarning = false;
                Common.AppSettings.SaveSettings();
            }
            Close();
        }

        private void InitializeComponent()
        {
            this.labelText = new Label();
            this.checkBoxDoNotShowAgain = new CheckBox();
            this.button_OK = new Button();
            this.SuspendLayout();
            // 
            // labelText
            // 
            this.labelText.Location = new Point(12, 12);
            this.labelText.Name = "labelText";
            this.labelText.Size = new Size(360, 60);
            this.labelText.Text = Properties.Resources.strPreferencesEthernetDescription + " (" +
                Properties.Resources.strMainMenuTools + " > " + Properties.Resources.strMainMenuToolsPreferences + ")";
            // 
            // checkBoxDoNotShowAgain
            // 
            this.checkBoxDoNotShowAgain.AutoSize = true;
            this.checkBoxDoNotShowAgain.Location = new Point(12, 80);
            this.checkBoxDoNotShowAgain.Name = "checkBoxDoNotShowAgain";
            this.checkBoxDoNotShowAgain.Text = "Do not show this message again";
            // 
            // button_OK
            // 
            this.button_OK.Location = new Point(297, 104);
            this.button_OK.Name = "button_OK";
            this.button_OK.Text = "OK";
            this.button_OK.Click += new EventHandler(this.button_OK_Click);
            // 
            // ScanEthernetWarning
            // 
            this.AcceptButton = this.button_OK;
            this.ClientSize = new Size(384, 139);
            this.Controls.Add(this.labelText);
            this.Controls.Add(this.checkBoxDoNotShowAgain);
            this.Controls.Add(this.button_OK);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ScanEthernetWarning";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Properties.Resources.strWarning;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
