#pragma warning disable 1591

namespace HardwareExplorer
{
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System;
    using System.Xml.XPath;

    /// <summary>
    /// Output width follows the value's type, while parsing picks the type from the number of hex
    /// digits. Because ConvertTo always writes the full 2, 4 or 8 digits, text produced by this
    /// converter parses back to the same type.
    /// </summary>
    public class HexConverter : System.ComponentModel.TypeConverter 
    { 
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) {
            if (sourceType == typeof(string)) {
                return true;
            }
            return base.CanConvertFrom(context, sourceType);
        }
        
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
            if (destinationType == typeof(string)) {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }
        
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType) {
            if (destinationType == typeof(string)) {
                // The checks compare exact types, so signed integers and any other type fall
                // through to the base conversion. For example, 255u gives "0x000000FF" and
                // (byte)255 gives "0xFF".
                if (value.GetType() == typeof(uint))
                    return String.Format(System.Globalization.CultureInfo.CurrentCulture, "0x{0:X8}", value);
                if (value.GetType() == typeof(UInt16))
                    return String.Format(System.Globalization.CultureInfo.CurrentCulture, "0x{0:X4}", value);
                if (value.GetType() == typeof(Byte))
                    return String.Format(System.Globalization.CultureInfo.CurrentCulture, "0x{0:X2}", value);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
        
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value) {
            if (value.GetType() == typeof(string)) {
                string val = (string)value;
                // The prefix is optional and case-insensitive: "0X1a" and "1a" both parse to the
                // byte 26.
                if (val.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                    val = val.Substring(2);
                try {
                    // The digit count after the prefix picks the result type: up to 2 gives Byte,
                    // up to 4 gives UInt16 and anything longer gives UInt32, so "0x0001" yields a
                    // UInt16 of 1. Within these lengths no parse can overflow. Empty text has
                    // length 0 and goes to Byte.Parse, which throws FormatException and ends at
                    // UInt32.MaxValue.
                    if (val.Length <= 2) 
                        return Byte.Parse(val, System.Globalization.NumberStyles.HexNumber, culture);
                    if (val.Length <= 4)
                        return UInt16.Parse(val, System.Globalization.NumberStyles.HexNumber, culture);
                    // else
                    if (val.Length > 8) {
                        // Only the first eight digits are kept, so "123456789" parses as
                        // 0x12345678 rather than overflowing.
                        val = val.Substring(0,8);
                    }
                    return UInt32.Parse(val, System.Globalization.NumberStyles.HexNumber, culture);
                } catch (ArgumentException) {
                } catch (FormatException) {
                }
                // Reached only when a Parse call throws ArgumentException or FormatException (text
                // that is not hex), since every other path returns from inside the try.
                return UInt32.MaxValue;
            }
            return base.ConvertFrom(context, culture, value);
        }
    }
    
    public class AboutBox : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label labelVersion;
        private System.Windows.Forms.LinkLabel linkLabelEmailSupport;
        private System.Windows.Forms.LinkLabel linkLabelWebsite;
        private System.Windows.Forms.Label labelCopyright;
        private System.Windows.Forms.Label labelTelephone;

        public AboutBox()
        {
            InitializeComponent();

            // Get assembly version and format
            
            labelVersion.Text = "Version " + Common.AppVersion;
            // Each link spans the label's whole text (start 0, length of Text), so a click
            // anywhere on the label yields this LinkData.
            linkLabelEmailSupport.Links.Add(0, linkLabelEmailSupport.Text.Length, "mailto:support@vendor.example");
            linkLabelWebsite.Links.Add(0, linkLabelWebsite.Text.Length, "www.vendor.example");
            // The end year comes from the local clock at the moment the dialog is built.
            labelCopyright.Text = "Copyright Sampletown 2007-" + DateTime.Now.Year + " BRIVOTO electronic GmbH";
        }

        private void linkLabel_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Both link labels share this handler. LinkData holds the target string added in the
            // constructor, and Process.Start hands it to the shell, which chooses the program,
            // such as the mail client for a mailto: target.
            System.Diagnostics.Process.Start(e.Link.LinkData.ToString());
        }

        /// <summary>
        /// Releases the designer component container if one exists, then lets the base form dispose
        /// its controls.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        #region Windows Forms Designer generated code
        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        private void InitializeComponent()
        {
                System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutBox));
                this.labelVersion = new System.Windows.Forms.Label();
                this.linkLabelEmailSupport = new System.Windows.Forms.LinkLabel();
                this.linkLabelWebsite = new System.Windows.Forms.LinkLabel();
                this.labelCopyright = new System.Windows.Forms.Label();
                this.labelTelephone = new System.Windows.Forms.Label();
                this.SuspendLayout();
                //
                // labelVersion
                //
                this.labelVersion.AutoSize = true;
                this.labelVersion.BackColor = System.Drawing.Color.Transparent;
                this.labelVersion.Font = new System.Drawing.Font("Source Sans Pro Light", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.labelVersion.ForeColor = System.Drawing.Color.White;
                this.labelVersion.Location = new System.Drawing.Point(69, 409);
                this.labelVersion.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
                this.labelVersion.Name = "labelVersion";
                this.labelVersion.Size = new System.Drawing.Size(130, 20);
                this.labelVersion.TabIndex = 2;
                this.labelVersion.Text = "Version 0.1.1. beta";
                this.labelVersion.UseWaitCursor = true;
                //
                // linkLabelEmailSupport
                //
                this.linkLabelEmailSupport.AutoSize = true;
                this.linkLabelEmailSupport.BackColor = System.Drawing.Color.Transparent;
                this.linkLabelEmailSupport.Font = new System.Drawing.Font("Source Sans Pro Light", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.linkLabelEmailSupport.ForeColor = System.Drawing.Color.White;
                this.linkLabelEmailSupport.LinkColor = System.Drawing.Color.White;
                this.linkLabelEmailSupport.Location = new System.Drawing.Point(462, 409);
                this.linkLabelEmailSupport.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
                this.linkLabelEmailSupport.Name = "linkLabelEmailSupport";
                this.linkLabelEmailSupport.Size = new System.Drawing.Size(179, 20);
                this.linkLabelEmailSupport.TabIndex = 5;
                this.linkLabelEmailSupport.TabStop = true;
                this.linkLabelEmailSupport.Text = "support@vendor.example";
                this.linkLabelEmailSupport.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel_LinkClicked);
                //
                // linkLabelWebsite
                //
                this.linkLabelWebsite.AutoSize = true;
                this.linkLabelWebsite.BackColor = System.Drawing.Color.Transparent;
                this.linkLabelWebsite.Font = new System.Drawing.Font("Source Sans Pro Light", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.linkLabelWebsite.LinkColor = System.Drawing.Color.White;
                this.linkLabelWebsite.Location = new System.Drawing.Point(646, 429);
                this.linkLabelWebsite.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
                this.linkLabelWebsite.Name = "linkLabelWebsite";
                this.linkLabelWebsite.Size = new System.Drawing.Size(125, 20);
                this.linkLabelWebsite.TabIndex = 7;
                this.linkLabelWebsite.TabStop = true;
                this.linkLabelWebsite.Text = "www.vendor.example";
                this.linkLabelWebsite.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel_LinkClicked);
                //
                // labelCopyright
                //
                this.labelCopyright.AutoSize = true;
                this.labelCopyright.BackColor = System.Drawing.Color.Transparent;
                this.labelCopyright.Font = new System.Drawing.Font("Source Sans Pro Light", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.labelCopyright.ForeColor = System.Drawing.Color.White;
                this.labelCopyright.Location = new System.Drawing.Point(69, 429);
                this.labelCopyright.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
                this.labelCopyright.Name = "labelCopyright";
                this.labelCopyright.Size = new System.Drawing.Size(73, 20);
                this.labelCopyright.TabIndex = 8;
                this.labelCopyright.Text = "Copyright";
                this.labelCopyright.UseWaitCursor = true;
                //
                // labelTelephone
                //
                this.labelTelephone.AutoSize = true;
                this.labelTelephone.BackColor = System.Drawing.Color.Transparent;
                this.labelTelephone.Font = new System.Drawing.Font("Source Sans Pro Light", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.labelTelephone.ForeColor = System.Drawing.Color.White;
                this.labelTelephone.Location = new System.Drawing.Point(462, 429);
                this.labelTelephone.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
                this.labelTelephone.Name = "labelTelephone";
                this.labelTelephone.Size = new System.Drawing.Size(162, 20);
                this.labelTelephone.TabIndex = 9;
                this.labelTelephone.Text = "Tel. +00-0000-0000-000";
                //
                // AboutBox
                //
                this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 20F);
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                this.BackColor = System.Drawing.SystemColors.ControlDarkDark;
                this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
                this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
                this.ClientSize = new System.Drawing.Size(784, 471);
                this.Controls.Add(this.labelTelephone);
                this.Controls.Add(this.labelCopyright);
                this.Controls.Add(this.linkLabelWebsite);
                this.Controls.Add(this.linkLabelEmailSupport);
                this.Controls.Add(this.labelVersion);
                this.DoubleBuffered = true;
                this.Font = new System.Drawing.Font("Source Sans Pro Light", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
                this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
                this.MaximizeBox = false;
                this.MinimizeBox = false;
                this.Name = "AboutBox";
                this.ShowIcon = false;
                this.ShowInTaskbar = false;
                this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                this.Text = "BRIVOTO electronic HardwareExplorer";
                this.TransparencyKey = System.Drawing.Color.Red;
                this.ResumeLayout(false);
                this.PerformLayout();
        }
        #endregion
    }
}
