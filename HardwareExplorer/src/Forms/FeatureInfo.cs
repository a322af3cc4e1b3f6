/*
 * Shows which bus channels and software features a connected device has enabled, read from a
 * feature code in its firmware version text. The constructor opens the device's first interface to
 * fetch that code and picks channel counts per bus from the device type. It then fills group boxes
 * with read-only check boxes, one per feature, each checked when its bit is set in the code, and
 * hides, resizes and moves the boxes into one of four layouts recorded in GroupLayout. TabChanged
 * later uses that number to size the tab control, the Close button and the form for the selected
 * tab. Available tells the caller whether feature info was found; when it is false, a message box
 * has already been shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GApiWrapper;
using HardwareExplorer.Properties;

namespace HardwareExplorer.Forms
{
    public partial class FeatureInfo : Form
    {
        /// <summary>
        /// Layout chosen at the end of the constructor (1 to 4); stays 0 when no feature code was
        /// read, and then TabChanged leaves the tab control's size unchanged.
        /// </summary>
        private int groupLayout;
        /// <summary>
        /// Dash-separated hex words from the firmware version text, or Resources.strNotAvailable
        /// when they could not be read; IsFeatureActivated splits and parses it again on every
        /// call.
        /// </summary>
        private string featureCode;
        /// <summary>
        /// Set to true only after the boxes were filled, and to false after the no-info message was
        /// shown.
        /// </summary>
        private bool available;

        public string FeatureCode
        {
            get { return featureCode; }
            set { featureCode = value; }
        }

        public bool Available
        {
            get { return available; }
            set { available = value; }
        }

        /// <summary>
        /// Written only by the constructor and read by TabChanged.
        /// </summary>
        public int GroupLayout
        {
            get { return groupLayout; }
            set { groupLayout = value; }
        }

        #region HW Info
        /// <summary>
        /// Each hardware table is shown as a prefix: FillGroupBox takes its first N entries, with N
        /// the channel count from FeatureCounterHw, so those counts must not exceed the table
        /// length (16 here, at most 12 used). Entry order is display order, not bit order; for
        /// example, CAN 5 and 6 use bits 2 and 3 of word 3.
        /// </summary>
        private FeatureBits[] hwCan =
        {
            new FeatureBits(3,8,"CAN 1"),
            new FeatureBits(3,9,"CAN 2"),
            new FeatureBits(3,16,"CAN 3"),
            new FeatureBits(3,17,"CAN 4"),
            new FeatureBits(3,2,"CAN 5"),
            new FeatureBits(3,3,"CAN 6"),
            new FeatureBits(2,10,"CAN 7"),
            new FeatureBits(2,11,"CAN 8"),
            new FeatureBits(2,12,"CAN 9"),
            new FeatureBits(2,13,"CAN 10"),
            new FeatureBits(2,14,"CAN 11"),
            new FeatureBits(2,15,"CAN 12"),
            new FeatureBits(2,16,"CAN 13"),
            new FeatureBits(2,17,"CAN 14"),
            new FeatureBits(2,18,"CAN 15"),
            new FeatureBits(2,19,"CAN 16"),
        };
        private FeatureBits[] hwLin =
        {
            new FeatureBits(3,10,"LIN 1"),
            new FeatureBits(3,11,"LIN 2"),
            new FeatureBits(3,18,"LIN 3"),
            new FeatureBits(3,19,"LIN 4"),
            new FeatureBits(2,20,"LIN 5"),
            new FeatureBits(2,21,"LIN 6"),
            new FeatureBits(2,22,"LIN 7"),
            new FeatureBits(2,23,"LIN 8"),
            new FeatureBits(2,24,"LIN 9"),
            new FeatureBits(2,25,"LIN 10"),
            new FeatureBits(2,26,"LIN 11"),
            new FeatureBits(2,27,"LIN 12"),
            new FeatureBits(2,28,"LIN 13"),
            new FeatureBits(2,29,"LIN 14"),
            new FeatureBits(2,8,"LIN 15"),
            new FeatureBits(2,9,"LIN 16"),
        };
        private FeatureBits[] hwFlexRay =
        {
            new FeatureBits(3,22,"FLEXRAY 1"),
            new FeatureBits(3,23,"FLEXRAY 2"),
            new FeatureBits(2,30,"FLEXRAY 3"),
            new FeatureBits(2,31,"FLEXRAY 4"),
        };
        private FeatureBits[] hwLvds =
        {
            new FeatureBits(1,28,"LVDS 1"),
            new FeatureBits(1,29,"LVDS 2"),
            new FeatureBits(1,30,"LVDS 3"),
            new FeatureBits(1,31,"LVDS 4"),
        };
        private FeatureBits[] hwKline =
        {
            new FeatureBits(3,12,"KLINE 1"),
            new FeatureBits(3,13,"KLINE 2"),
            new FeatureBits(3,20,"KLINE 3"),
            new FeatureBits(3,21,"KLINE 4"),
        };
        private FeatureBits[] hwEthernet =
        {
            new FeatureBits(3,25,"ETHERNET 1"),
            new FeatureBits(3,26,"ETHERNET 2"),
            new FeatureBits(3,27,"ETHERNET 3"),
            new FeatureBits(3,28,"ETHERNET 4"),
            new FeatureBits(3,29,"ETHERNET 5"),
        };
        private FeatureBits[] hwAdio =
        {
            new FeatureBits(3,24,"ADIO 1"),
        };
        #endregion

        #region SW Info
        /// <summary>
        /// The constructor takes fixed index ranges of this table per bus: entries 0 to 5 need CAN,
        /// 6 Ethernet, 7 to 9 KLine and 10 FlexRay. Inserting or reordering entries here means
        /// changing those start indices and counts too. The first entry tests the same bit as the
        /// fourth and also needs bit 4 of word 1.
        /// </summary>
        private FeatureBits[] swDiag =
        {
            new FeatureBits(0,2,"CAN UDS on IsoTP",1,4),
            new FeatureBits(0,0,"CAN KWP2000 TP 1.6",1,0),
            new FeatureBits(0,1,"CAN KWP2000 TP 2.0",1,1),
            new FeatureBits(0,2,"CAN KWP2000 IsoTP",1,2),
            new FeatureBits(0,3,"CAN GM LAN",1,3),
            new FeatureBits(0,4,"CAN J1939",1,5),
            new FeatureBits(0,25,"ETHERNET DIAG/TP"),
            new FeatureBits(1,16,"KLine KWP2000"),
            new FeatureBits(1,17,"KLine KWP1281"),
            new FeatureBits(1,18,"KLine ISO9141 Ford"),
            new FeatureBits(0,24,"FLEXRAY DIAG/TP"),
        };

        private FeatureBits[] swDdp =
        {
            new FeatureBits(2,0,"CAN TP1.6 ECU"),
            new FeatureBits(2,1,"CAN TP1.6 DISPLAY"),
            new FeatureBits(2,2,"CAN TP2.0 ECU"),
            new FeatureBits(2,3,"CAN TP2.0 DISPLAY"),
        };

        private FeatureBits[] swCan =
        {
            new FeatureBits(3,6,"CAN-FD"),
            new FeatureBits(3,1,"CCP"),
            new FeatureBits(3,7,"CAN STM"),
        };

        private FeatureBits[] swLvds =
        {
            new FeatureBits(2,6,"LVDS Sideband"),
            new FeatureBits(3,30,"APIX MII"),
        };

        private FeatureBits[] swNet2Run =
        {
            new FeatureBits(2,5,"Net2Run (RBS)"),
            new FeatureBits(2,7,"SecOc"),
            new FeatureBits(2,4,"UserCode (IDE)"),
        };

        /// <summary>
        /// The first three entries are always shown; the last is added only when the device has LIN
        /// channels.
        /// </summary>
        private FeatureBits[] swMisc =
        {
            new FeatureBits(3,4,"XCP"),
            new FeatureBits(3,31,"Full Command Set"),
            new FeatureBits(3,5,"SENT"),
            new FeatureBits(3,0,"LIN Advanced Library"),
        };
        #endregion

        /// <summary>
        /// The form is created even when no feature code is found, just without check boxes, so
        /// callers check Available after construction.
        /// </summary>
        public FeatureInfo(Device dev)
        {
            InitializeComponent();
            // Must run before any FillGroupBox call, because every check box state is computed
            // from FeatureCode.
            GetFeatureCode(dev);
            // Every failed read stores the not-available marker, so this single comparison covers
            // devices without interfaces, ports that failed to open and version text without a
            // code line.
            if (FeatureCode != Resources.strNotAvailable)
            {
                FeatureCounterHw featureCounterHW;
                // Unknown device types get all-zero counts, so the hardware boxes stay empty and
                // only the miscellaneous software entries are shown.
                featureCounterHW = GetFeatureCounterHw(dev.DeviceType);
                //Fill Hardware Info
                FillGroupBox(groupBoxHwCan, hwCan, 0, featureCounterHW.NumCan);
                FillGroupBox(groupBoxHwLin, hwLin, 0, featureCounterHW.NumLin);
                FillGroupBox(groupBoxHwFlexRay, hwFlexRay, 0, featureCounterHW.NumFlexRay);
                FillGroupBox(groupBoxHwLvds, hwLvds, 0, featureCounterHW.NumLvds);
                FillGroupBox(groupBoxHwKline, hwKline, 0, featureCounterHW.NumKline);
                FillGroupBox(groupBoxHwEthernet, hwEthernet, 0, featureCounterHW.NumEthernet);
                FillGroupBox(groupBoxHwAdio, hwAdio, 0, featureCounterHW.NumAdio);
                //Fill SW Info
                if(featureCounterHW.NumCan > 0)
                {
                    // These counts match the CAN-related prefix of each software table; swDiag
                    // entries 6 to 10 are appended by the blocks below, each only when its bus is
                    // present.
                    FillGroupBox(groupBoxSwDiag, swDiag, 0, 6);
                    FillGroupBox(groupBoxSwDdp, swDdp, 0, 4);
                    FillGroupBox(groupBoxSwCan, swCan, 0, 3);
                    FillGroupBox(groupBoxSwNet2Run, swNet2Run, 0, 3);
                }
                if(featureCounterHW.NumEthernet > 0)
                {
                    // Because swDiag already has children when CAN is present, FillGroupBox puts
                    // this entry on row 6, directly below the six CAN rows; without CAN it goes on
                    // row 0.
                    FillGroupBox(groupBoxSwDiag, swDiag, 6, 1);
                }
                if(featureCounterHW.NumKline > 0)
                {
                    FillGroupBox(groupBoxSwDiag, swDiag, 7, 3);
                }
                if(featureCounterHW.NumFlexRay > 0)
                {
                    FillGroupBox(groupBoxSwDiag, swDiag, 10, 1);
                }
                if(featureCounterHW.NumLvds > 0)
                {
                    FillGroupBox(groupBoxSwLvds, swLvds, 0, 2);
                }
                // swMisc always receives its first three entries, so it always has children, and
                // unlike the other boxes its visibility is not set below.
                FillGroupBox(groupBoxSwMisc, swMisc, 0, 3);
                if(featureCounterHW.NumLin > 0)
                {

                    // Because the box already holds three rows, this fourth entry goes on row 3,
                    // directly below them.
                    FillGroupBox(groupBoxSwMisc, swMisc, 3, 1);
                }
                //Hide empty group boxes
                groupBoxHwCan.Visible = groupBoxHwCan.HasChildren;
                // HasChildren is true only when FillGroupBox added at least one check box, that
                // is, when the box's count or bus condition was non-zero.
                groupBoxHwLin.Visible = groupBoxHwLin.HasChildren;
                groupBoxHwFlexRay.Visible = groupBoxHwFlexRay.HasChildren;
                groupBoxHwLvds.Visible = groupBoxHwLvds.HasChildren;
                groupBoxHwKline.Visible = groupBoxHwKline.HasChildren;
                groupBoxHwEthernet.Visible = groupBoxHwEthernet.HasChildren;
                groupBoxHwAdio.Visible = groupBoxHwAdio.HasChildren;

                groupBoxSwDiag.Visible = groupBoxSwDiag.HasChildren;
                groupBoxSwDdp.Visible = groupBoxSwDdp.HasChildren;
                groupBoxSwCan.Visible = groupBoxSwCan.HasChildren;
                groupBoxSwNet2Run.Visible = groupBoxSwNet2Run.HasChildren;
                groupBoxSwLvds.Visible = groupBoxSwLvds.HasChildren;
                //Resize group boxes
                if (featureCounterHW.NumCan > 0)
                {
                    // With fewer than five CAN channels the boxes are made short. With the
                    // designer's KLine box at left 222 and width 102, FlexRay moves to the top at
                    // left 222 + 102 + 6 = 330, and Ethernet goes under it at top 6 + 65 + 6 = 77.
                    if (featureCounterHW.NumCan < 5)
                    {
                        groupBoxHwCan.Height = 116;
                        groupBoxHwLin.Height = 116;
                        groupBoxHwKline.Height = 116;
                        groupBoxHwFlexRay.Top = 6;
                        groupBoxHwFlexRay.Left = groupBoxHwKline.Left + groupBoxHwKline.Width + 6;
                        groupBoxHwFlexRay.Width = groupBoxHwEthernet.Width;
                        groupBoxHwFlexRay.Height = 65;
                        groupBoxHwEthernet.Top = groupBoxHwFlexRay.Top + groupBoxHwFlexRay.Height + 6;
                        groupBoxHwEthernet.Height = 45;
                        GroupLayout = 1;
                    }
                    else
                    {
                        groupBoxHwCan.Height = 265;
                        groupBoxHwLin.Height = 265;
                        groupBoxHwKline.Height = 145;
                        groupBoxHwFlexRay.Height = 114;
                        groupBoxHwEthernet.Height = 265;
                        // Puts FlexRay under the resized KLine box, at top 6 + 145 + 6 = 157.
                        groupBoxHwFlexRay.Top = groupBoxHwKline.Top + groupBoxHwKline.Height + 6;
                        GroupLayout = 2;
                    }

                    // Software boxes get these heights only for devices with CAN; the other two
                    // layouts set their own smaller values.
                    groupBoxSwDiag.Height = 256;
                    groupBoxSwDdp.Height = 125;
                    groupBoxSwNet2Run.Height = 125;
                    groupBoxSwCan.Height = 125;
                    groupBoxSwMisc.Height = 125;
                }
                else if (featureCounterHW.NumLvds > 0)
                {
                    // In the device table below, every type without CAN but with LVDS has only
                    // LVDS and Ethernet channels. Those two boxes are placed side by side at the
                    // top left, so Ethernet's left edge is 6 + 102 + 6 = 114.
                    groupBoxHwLvds.Height = 105;
                    groupBoxHwLvds.Top = 6;
                    groupBoxHwLvds.Left = 6;
                    groupBoxHwEthernet.Height = 105;
                    groupBoxHwEthernet.Left = groupBoxHwLvds.Left + groupBoxHwLvds.Width + 6;
                    groupBoxSwDiag.Height = 85;
                    groupBoxSwLvds.Height = 85;
                    groupBoxSwLvds.Top = 6;
                    groupBoxSwMisc.Height = 85;
                    groupBoxSwMisc.Top = 6;
                    GroupLayout = 3;
                }
                else
                {
                    // This remaining case also covers unknown device types with all-zero counts.
                    // Ethernet moves to the top left, and the miscellaneous software box sits
                    // beside the diagnostics box at left 142 + 12 = 154.
                    groupBoxHwEthernet.Height = 125;
                    groupBoxHwEthernet.Top = 6;
                    groupBoxHwEthernet.Left = 6;
                    groupBoxSwDiag.Height = 85;
                    groupBoxSwMisc.Height = 85;
                    groupBoxSwMisc.Top = 6;
                    groupBoxSwMisc.Left = groupBoxSwDiag.Width + 12;
                    GroupLayout = 4;
                }
                Available = true;
            }
            else
            {
                // Shown while the constructor is still running, so the message appears before the
                // caller gets the form back.
                string msg = "There is no Feature Info for this device!";
                string caption = "FeatureInfo";
                MessageBoxButtons buttons = MessageBoxButtons.OK;
                MessageBox.Show(msg, caption, buttons);
                Available = false;
            }
        }

        /// <summary>
        /// One check box entry. FeatureGroup selects a dash-separated hex word of the feature code
        /// and FeatureBit a bit within it. The optional second pair names another bit that must
        /// also be set; a FeatureGroup2 of -1 means there is none.
        /// </summary>
        private class FeatureBits
        {
            private int featureGroup;
            private int featureBit;
            private string featureText;
            private int featureGroup2;
            private int featureBit2;

            public FeatureBits(int featureGroup, int featureBit, string featureText)
            {
                this.featureGroup = featureGroup;
                this.featureBit = featureBit;
                this.featureText = featureText;
                // IsFeatureActivated tests for -1 to skip the second bit check.
                featureGroup2 = -1;
                featureBit2 = -1;
            }

            public FeatureBits(int featureGroup, int featureBit, string featureText, int featureGroup2, int featureBit2)
            {
                this.featureGroup = featureGroup;
                this.featureBit = featureBit;
                this.featureText = featureText;
                this.featureGroup2 = featureGroup2;
                this.featureBit2 = featureBit2;
            }
            public int FeatureGroup
            {
                get { return featureGroup; }
            }

            public int FeatureBit
            {
                get { return featureBit; }
            }

            public string FeatureText
            {
                get { return featureText; }
            }

            public int FeatureGroup2
            {
                get { return featureGroup2; }
            }

            public int FeatureBit2
            {
                get { return featureBit2; }
            }
        }

        /// <summary>
        /// Channel counts per bus for one device type. The constructor uses each count as the
        /// number of hardware table entries to show, and a count above zero as the condition for
        /// the related software entries.
        /// </summary>
        private class FeatureCounterHw
        {
            private int numCan;
            private int numLin;
            private int numFlexRay;
            private int numLvds;
            private int numKline;
            private int numEthernet;
            private int numAdio;

            public FeatureCounterHw(int numberCan, int numLin, int numFlexRay, int numLvds, int numKline, int numEthernet, int numAdio)
            {
                numCan = numberCan;
                this.numLin = numLin;
                this.numFlexRay = numFlexRay;
                this.numLvds = numLvds;
                this.numKline = numKline;
                this.numEthernet = numEthernet;
                this.numAdio = numAdio;
            }

            public int NumCan
            {
                get { return numCan; }
            }

            public int NumLin
            {
                get { return numLin; }
            }

            public int NumFlexRay
            {
                get { return numFlexRay; }
            }

            public int NumLvds
            {
                get { return numLvds; }
            }

            public int NumKline
            {
                get { return numKline; }
            }

            public int NumEthernet
            {
                get { return numEthernet; }
            }

            public int NumAdio
            {
                get { return numAdio; }
            }
        }

        /// <summary>
        /// Maps the device type to fixed channel counts in the order CAN, LIN, FlexRay, LVDS,
        /// KLine, Ethernet, ADIO; types grouped under one return share the same counts.
        /// </summary>
        private FeatureCounterHw GetFeatureCounterHw(G_Api.HostInterfaceType deviceType)
        {
            switch (deviceType)
            {
                case G_Api.HostInterfaceType.DEVICE_DAE_USB:
                    return new FeatureCounterHw(0,0,0,1,0,1,0);
                case G_Api.HostInterfaceType.DEVICE_DBGBOX_USB:
                case G_Api.HostInterfaceType.DEVICE_DBGBOXCLASSIC_USB:
                case G_Api.HostInterfaceType.DEVICE_DBGBOXPRO_USB:
                    return new FeatureCounterHw(0,0,0,0,0,5,0);
                case G_Api.HostInterfaceType.DEVICE_DB9GATEWAY_USB:
                case G_Api.HostInterfaceType.DEVICE_PROTECTOR_USB:
                case G_Api.HostInterfaceType.DEVICE_HW_DL30PK_MK1:
                case G_Api.HostInterfaceType.DEVICE_HW_PROTECTOR_MK2:
                    return new FeatureCounterHw(4, 2, 2, 0, 2, 1, 0);
                case G_Api.HostInterfaceType.DEVICE_DB9GATEWAY_CANAL_USB:
                case G_Api.HostInterfaceType.DEVICE_DB9GATEWAY_DOIP_USB:
                case G_Api.HostInterfaceType.DEVICE_DB9GATEWAY_DOIP_WLAN_USB:    
                    return new FeatureCounterHw(2, 2, 0, 0, 2, 1, 0);
                case G_Api.HostInterfaceType.DEVICE_DL30POWERUSB_USB:
                case G_Api.HostInterfaceType.DEVICE_DL30POWERDB15_USB:
                case G_Api.HostInterfaceType.DEVICE_HW_DL30POWERBOX_MK1:
                case G_Api.HostInterfaceType.DEVICE_HW_COMMONREVIEW_MK2:
                    return new FeatureCounterHw(2, 4, 2, 0, 4, 1, 0);
                case G_Api.HostInterfaceType.DEVICE_SRG2_USB:
                case G_Api.HostInterfaceType.DEVICE_SRG2_USBPRO:
                case G_Api.HostInterfaceType.DEVICE_HW_SRG2_MK1:
                case G_Api.HostInterfaceType.DEVICE_HW_DCDLXPRO_MK2:
                    return new FeatureCounterHw(3, 3, 2, 0, 3, 1, 0);
                case G_Api.HostInterfaceType.DEVICE_DBGBPC_USB:
                case G_Api.HostInterfaceType.DEVICE_DL30POWERBPC_USB:
                case G_Api.HostInterfaceType.DEVICE_HW_PCBOX:
                case G_Api.HostInterfaceType.DEVICE_HW_DL30POWERBPC_MK2:
                    return new FeatureCounterHw(4, 4, 2, 0, 4, 1, 0);
                case G_Api.HostInterfaceType.DEVICE_DL40_USB:
                case G_Api.HostInterfaceType.DEVICE_DL40B3_USB:
                case G_Api.HostInterfaceType.DEVICE_DL40B3_PLUS_USB:
                case G_Api.HostInterfaceType.DEVICE_GLAN_REVERSE_SOLDER_USB:
                    return new FeatureCounterHw(0,0,0,4,0,1,0);
                case G_Api.HostInterfaceType.DEVICE_HW_DL40_MK1:
                case G_Api.HostInterfaceType.DEVICE_HW_DL40B3_MK1:
                case G_Api.HostInterfaceType.DEVICE_HW_GLAN_REVERSE_SOLDER:
                    return new FeatureCounterHw(8,6,2,0,4,2,0);
                case G_Api.HostInterfaceType.DEVICE_HW_RESERVED2:
                    return new FeatureCounterHw(12, 4, 2, 0, 4, 2, 0);
                // Unlisted types get zeros, which hides every hardware box and selects layout 4.
                default:
                    return new FeatureCounterHw(0,0,0,0,0,0,0);
            }
        }

        /// <summary>
        /// Stores either the feature code or the not-available marker in FeatureCode, and uses only
        /// the first entry of InterfaceList. Once OpenInterface has been called, CloseInterface
        /// runs in the inner finally block, on success and on failure alike.
        /// </summary>
        private void GetFeatureCode(Device dev)
        {
            // Starts as the invalid handle so the finally block can tell whether OpenInterface
            // produced a usable port.
            uint hPort = G_Api.InvalidPortHandle;
            Interface iface = null;
            String firmwareVersion;
            if (dev.InterfaceList.Count == 0)
            {
                FeatureCode = Resources.strNotAvailable;
                return;
            }
            iface = dev.InterfaceList[0];
            G_Api.OpenInterface_CmdFlags flags = G_Api.OpenInterface_CmdFlags.UDPIP_ENABLE_DISABLE | G_Api.OpenInterface_CmdFlags.NET_ENABLE_DISABLE | G_Api.OpenInterface_CmdFlags.SHOW_UI;
            try
            {

            G_Api.OpenInterface(flags, iface.InterfaceInfo, out hPort);
            }
            catch (GApiWrapper.GApiErrorException)
            {
                // The finally block still runs after this return, so FeatureCode is set to the
                // not-available marker when the handle is still invalid.
                return;
            }
            finally
            {
                // The interface is closed also when reading the firmware version throws.
                try
                {
                    if (hPort != G_Api.InvalidPortHandle)
                    {
                        // If reading the firmware version throws, the inner finally still closes
                        // the port, and the exception leaves the constructor.
                        G_Common.GetFirmwareVersion(hPort, out firmwareVersion);
                        // The code is expected on the fourth line of the version text: a line
                        // "code: 1A-2B-3C-4D" yields FeatureCode "1A-2B-3C-4D". With fewer than
                        // four lines, or an empty fourth line, the not-available marker is stored
                        // instead.
                        String[] parts = firmwareVersion.Split('\n');
                        if (parts.Length > 3 && parts[3].Length > 0)
                        {
                            FeatureCode = parts[3].Replace("code: ", "");
                        }
                        else
                        {
                            FeatureCode = Resources.strNotAvailable;
                        }
                    }
                    else
                    { 
                        FeatureCode = Resources.strNotAvailable;
                    }
                }
                finally
                {
                    G_Api.CloseInterface(hPort);
                }
            }
        }

        /// <summary>
        /// A feature with a second pair is checked only when both bits are set, and the second bit
        /// is tested first. For example, with word 1 equal to "10" (bit 4) and word 0 equal to "4"
        /// (bit 2), the first swDiag entry is checked.
        /// </summary>
        private bool IsFeatureActivated(FeatureBits feature)
        {
            String[] code = FeatureCode.Split('-');
            // Words are parsed as hexadecimal, so "300" in word 3 is 0x300 = 768, with bits 8 and
            // 9 set, which checks CAN 1 and CAN 2. A word that is not hex, or a code with fewer
            // words than the group index needs, makes this line throw.
            UInt32 codePart = Convert.ToUInt32(code[feature.FeatureGroup], 16);
            if(feature.FeatureGroup2 > -1)
            {
                UInt32 codePart2 = Convert.ToUInt32(code[feature.FeatureGroup2], 16);
                if(!IsFeatureBitSet(codePart2, feature.FeatureBit2))
                {
                    return false;
                }
            }
            return IsFeatureBitSet(codePart, feature.FeatureBit);
        }

        private bool IsFeatureBitSet(UInt32 featureGroup, int bit)
        {
            // The cast to int keeps bit 31 working: 1 << 31 is int.MinValue, and the masked value
            // equals it exactly when the top bit is set, as for "Full Command Set" at bit 31 of
            // word 3.
            if(((int)featureGroup & (1<<bit)) == (1<<bit))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Adds one read-only check box per entry, with rows 20 pixels apart. For an empty box,
        /// rows start at 0 and entries at startIndex. For a box that already has children, rows and
        /// entries both start at startIndex, so the rows follow on from a prefix that an earlier
        /// call filled from index 0.
        /// </summary>
        private void FillGroupBox(GroupBox groupBox, FeatureBits[] info, int startIndex, int numberOfFeatures)
        {
            CheckBox cb;
            int offset = 0;
            if (groupBox.HasChildren)
            {
                offset = startIndex;
            }
            for (int i = offset; i < offset + numberOfFeatures; i++)
            {
                cb = new CheckBox();
                cb.Text = info[i +startIndex - offset].FeatureText;
                cb.AutoSize = true;
                // Row i sits at y = 20 + 20 * i; for example, row 6 is at y = 140.
                cb.Location = new Point(10, 20 + (i * 20));
                // With AutoCheck off, clicking does not toggle the box, so the check marks show
                // only what the feature code says.
                cb.AutoCheck = false;
                cb.Checked = IsFeatureActivated(info[i + startIndex - offset]);
                groupBox.Controls.Add(cb);
            }
        }

        //Button Close
        private void button_Close_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void tabControl1_Selected(object sender, TabControlEventArgs e)
        {
            TabChanged(e.TabPageIndex);
        }

        /// <summary>
        /// Sizes the tab control for the current layout and tab, then places Close and resizes the
        /// form from that size. When GroupLayout is 0, no case matches and only the button and form
        /// are recomputed. Called from the Selected handler when the user switches tabs.
        /// </summary>
        public void TabChanged(int tabIndex)
        {
            switch (GroupLayout)
            {
                case 1:
                    if (tabIndex == 0)
                    {
                        tabControl1.Height = 150;
                    }
                    else
                    {
                        tabControl1.Height = 290;
                    }
                    break;
                case 2:
                    if (tabIndex == 0)
                    {
                        tabControl1.Height = 300;
                    }
                    else
                    {
                        tabControl1.Height = 290;
                    }
                    break;
                case 3:
                    if (tabIndex == 0)
                    {
                        tabControl1.Height = 140;
                        tabControl1.Width = 245;
                    }
                    else
                    {
                        tabControl1.Height = 120;
                        tabControl1.Width = 460;
                    }
                    break;
                case 4:
                    if(tabIndex == 0)
                    {
                        tabControl1.Height = 160;
                        tabControl1.Width = 140;
                    }
                    else
                    {
                        tabControl1.Height = 120;
                        tabControl1.Width = 310;
                    }
                    break;
            }
            // Example for layout 1 on the hardware tab: height 150 at top 12 puts Close at top 168
            // and, with the designer width 459, at left 459 - 75 + 9 = 393. The form then becomes
            // 484 wide and 168 + 23 + 6 + 30 = 227 high.
            button_Close.Top = tabControl1.Top + tabControl1.Height + 6;
            button_Close.Left = tabControl1.Width - button_Close.Width + 9;
            Size = new Size(tabControl1.Width + 25, button_Close.Top + button_Close.Height + 6 + 30);
        }
    }
}
