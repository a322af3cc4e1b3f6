using System.Drawing;
using System.Windows.Forms;

namespace HardwareExplorer.Forms
{
    /// <summary>
    /// Shown by Common.StartApplication while the settings load and the buses are scanned.
    /// </summary>
    public class SplashScreen : Form
    {
        private Label labelProgress;

        public SplashScreen()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the step in progress and paints it at once, since the caller blocks the UI thread.
        /// </summary>
        public void SetProgress(string text)
        {
            labelProgress.Text = text;
            labelProgress.Refresh();
        }

        private void InitializeComponent()
        {
            this.labelProgress = new Label();
            this.SuspendLayout();
            // 
            // labelProgress
            // 
            this.labelProgress.Dock = DockStyle.Bottom;
            this.labelProgress.Height = 24;
            this.labelProgress.Name = "labelProgress";
            this.labelProgress.Text = Properties.Resources.strTextInitializing;
            this.labelProgress.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // SplashScreen
            // 
            this.BackgroundImage = Properties.Resources.splash;
            this.BackgroundImageLayout = ImageLayout.Center;
            this.ClientSize = new Size(400, 200);
            this.Controls.Add(this.labelProgress);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "SplashScreen";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "HardwareExplorer";
            this.ResumeLayout(false);
        }
    }
}
