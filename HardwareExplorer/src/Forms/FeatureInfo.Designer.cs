namespace HardwareExplorer.Forms
{
    partial class FeatureInfo
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FeatureInfo));
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.groupBoxHwAdio = new System.Windows.Forms.GroupBox();
            this.groupBoxHwLvds = new System.Windows.Forms.GroupBox();
            this.groupBoxHwEthernet = new System.Windows.Forms.GroupBox();
            this.groupBoxHwFlexRay = new System.Windows.Forms.GroupBox();
            this.groupBoxHwKline = new System.Windows.Forms.GroupBox();
            this.groupBoxHwLin = new System.Windows.Forms.GroupBox();
            this.groupBoxHwCan = new System.Windows.Forms.GroupBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.groupBoxSwMisc = new System.Windows.Forms.GroupBox();
            this.groupBoxSwNet2Run = new System.Windows.Forms.GroupBox();
            this.groupBoxSwLvds = new System.Windows.Forms.GroupBox();
            this.groupBoxSwCan = new System.Windows.Forms.GroupBox();
            this.groupBoxSwDdp = new System.Windows.Forms.GroupBox();
            this.groupBoxSwDiag = new System.Windows.Forms.GroupBox();
            this.button_Close = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Location = new System.Drawing.Point(12, 12);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(459, 380);
            this.tabControl1.TabIndex = 0;
            this.tabControl1.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabControl1_Selected);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.groupBoxHwAdio);
            this.tabPage1.Controls.Add(this.groupBoxHwLvds);
            this.tabPage1.Controls.Add(this.groupBoxHwEthernet);
            this.tabPage1.Controls.Add(this.groupBoxHwFlexRay);
            this.tabPage1.Controls.Add(this.groupBoxHwKline);
            this.tabPage1.Controls.Add(this.groupBoxHwLin);
            this.tabPage1.Controls.Add(this.groupBoxHwCan);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(451, 354);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Hardware";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // groupBoxHwAdio
            // 
            this.groupBoxHwAdio.Location = new System.Drawing.Point(330, 238);
            this.groupBoxHwAdio.Name = "groupBoxHwAdio";
            this.groupBoxHwAdio.Size = new System.Drawing.Size(115, 110);
            this.groupBoxHwAdio.TabIndex = 0;
            this.groupBoxHwAdio.TabStop = false;
            this.groupBoxHwAdio.Text = "ADIO";
            // 
            // groupBoxHwLvds
            // 
            this.groupBoxHwLvds.Location = new System.Drawing.Point(222, 238);
            this.groupBoxHwLvds.Name = "groupBoxHwLvds";
            this.groupBoxHwLvds.Size = new System.Drawing.Size(102, 110);
            this.groupBoxHwLvds.TabIndex = 0;
            this.groupBoxHwLvds.TabStop = false;
            this.groupBoxHwLvds.Text = "LVDS";
            // 
            // groupBoxHwEthernet
            // 
            this.groupBoxHwEthernet.Location = new System.Drawing.Point(330, 6);
            this.groupBoxHwEthernet.Name = "groupBoxHwEthernet";
            this.groupBoxHwEthernet.Size = new System.Drawing.Size(115, 226);
            this.groupBoxHwEthernet.TabIndex = 0;
            this.groupBoxHwEthernet.TabStop = false;
            this.groupBoxHwEthernet.Text = "Ethernet";
            // 
            // groupBoxHwFlexRay
            // 
            this.groupBoxHwFlexRay.Location = new System.Drawing.Point(222, 122);
            this.groupBoxHwFlexRay.Name = "groupBoxHwFlexRay";
            this.groupBoxHwFlexRay.Size = new System.Drawing.Size(102, 110);
            this.groupBoxHwFlexRay.TabIndex = 0;
            this.groupBoxHwFlexRay.TabStop = false;
            this.groupBoxHwFlexRay.Text = "FLEXRAY";
            // 
            // groupBoxHwKline
            // 
            this.groupBoxHwKline.Location = new System.Drawing.Point(222, 6);
            this.groupBoxHwKline.Name = "groupBoxHwKline";
            this.groupBoxHwKline.Size = new System.Drawing.Size(102, 110);
            this.groupBoxHwKline.TabIndex = 0;
            this.groupBoxHwKline.TabStop = false;
            this.groupBoxHwKline.Text = "KLINE";
            // 
            // groupBoxHwLin
            // 
            this.groupBoxHwLin.Location = new System.Drawing.Point(114, 6);
            this.groupBoxHwLin.Name = "groupBoxHwLin";
            this.groupBoxHwLin.Size = new System.Drawing.Size(102, 342);
            this.groupBoxHwLin.TabIndex = 0;
            this.groupBoxHwLin.TabStop = false;
            this.groupBoxHwLin.Text = "LIN";
            // 
            // groupBoxHwCan
            // 
            this.groupBoxHwCan.Location = new System.Drawing.Point(6, 6);
            this.groupBoxHwCan.Name = "groupBoxHwCan";
            this.groupBoxHwCan.Size = new System.Drawing.Size(102, 342);
            this.groupBoxHwCan.TabIndex = 0;
            this.groupBoxHwCan.TabStop = false;
            this.groupBoxHwCan.Text = "CAN";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.groupBoxSwMisc);
            this.tabPage2.Controls.Add(this.groupBoxSwNet2Run);
            this.tabPage2.Controls.Add(this.groupBoxSwLvds);
            this.tabPage2.Controls.Add(this.groupBoxSwCan);
            this.tabPage2.Controls.Add(this.groupBoxSwDdp);
            this.tabPage2.Controls.Add(this.groupBoxSwDiag);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(451, 354);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Software";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // groupBoxSwMisc
            // 
            this.groupBoxSwMisc.Location = new System.Drawing.Point(302, 137);
            this.groupBoxSwMisc.Name = "groupBoxSwMisc";
            this.groupBoxSwMisc.Size = new System.Drawing.Size(142, 211);
            this.groupBoxSwMisc.TabIndex = 1;
            this.groupBoxSwMisc.TabStop = false;
            this.groupBoxSwMisc.Text = "Miscellaneous";
            // 
            // groupBoxSwNet2Run
            // 
            this.groupBoxSwNet2Run.Location = new System.Drawing.Point(154, 137);
            this.groupBoxSwNet2Run.Name = "groupBoxSwNet2Run";
            this.groupBoxSwNet2Run.Size = new System.Drawing.Size(142, 125);
            this.groupBoxSwNet2Run.TabIndex = 1;
            this.groupBoxSwNet2Run.TabStop = false;
            this.groupBoxSwNet2Run.Text = "Net2Run";
            // 
            // groupBoxSwLvds
            // 
            this.groupBoxSwLvds.Location = new System.Drawing.Point(154, 268);
            this.groupBoxSwLvds.Name = "groupBoxSwLvds";
            this.groupBoxSwLvds.Size = new System.Drawing.Size(142, 80);
            this.groupBoxSwLvds.TabIndex = 1;
            this.groupBoxSwLvds.TabStop = false;
            this.groupBoxSwLvds.Text = "LVDS";
            // 
            // groupBoxSwCan
            // 
            this.groupBoxSwCan.Location = new System.Drawing.Point(302, 6);
            this.groupBoxSwCan.Name = "groupBoxSwCan";
            this.groupBoxSwCan.Size = new System.Drawing.Size(142, 125);
            this.groupBoxSwCan.TabIndex = 1;
            this.groupBoxSwCan.TabStop = false;
            this.groupBoxSwCan.Text = "CAN";
            // 
            // groupBoxSwDdp
            // 
            this.groupBoxSwDdp.Location = new System.Drawing.Point(154, 6);
            this.groupBoxSwDdp.Name = "groupBoxSwDdp";
            this.groupBoxSwDdp.Size = new System.Drawing.Size(142, 125);
            this.groupBoxSwDdp.TabIndex = 1;
            this.groupBoxSwDdp.TabStop = false;
            this.groupBoxSwDdp.Text = "DDP";
            // 
            // groupBoxSwDiag
            // 
            this.groupBoxSwDiag.Location = new System.Drawing.Point(6, 6);
            this.groupBoxSwDiag.Name = "groupBoxSwDiag";
            this.groupBoxSwDiag.Size = new System.Drawing.Size(142, 342);
            this.groupBoxSwDiag.TabIndex = 1;
            this.groupBoxSwDiag.TabStop = false;
            this.groupBoxSwDiag.Text = "Diag";
            // 
            // button_Close
            // 
            this.button_Close.Location = new System.Drawing.Point(392, 398);
            this.button_Close.Name = "button_Close";
            this.button_Close.Size = new System.Drawing.Size(75, 23);
            this.button_Close.TabIndex = 1;
            this.button_Close.Text = "Close";
            this.button_Close.UseVisualStyleBackColor = true;
            this.button_Close.Click += new System.EventHandler(this.button_Close_Click);
            // 
            // FeatureInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(483, 427);
            this.Controls.Add(this.button_Close);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FeatureInfo";
            this.Text = "FeatureInfo";
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.Button button_Close;
        private System.Windows.Forms.GroupBox groupBoxHwAdio;
        private System.Windows.Forms.GroupBox groupBoxHwLvds;
        private System.Windows.Forms.GroupBox groupBoxHwEthernet;
        private System.Windows.Forms.GroupBox groupBoxHwFlexRay;
        private System.Windows.Forms.GroupBox groupBoxHwKline;
        private System.Windows.Forms.GroupBox groupBoxHwLin;
        private System.Windows.Forms.GroupBox groupBoxHwCan;
        private System.Windows.Forms.GroupBox groupBoxSwMisc;
        private System.Windows.Forms.GroupBox groupBoxSwNet2Run;
        private System.Windows.Forms.GroupBox groupBoxSwLvds;
        private System.Windows.Forms.GroupBox groupBoxSwCan;
        private System.Windows.Forms.GroupBox groupBoxSwDdp;
        private System.Windows.Forms.GroupBox groupBoxSwDiag;
    }
}
