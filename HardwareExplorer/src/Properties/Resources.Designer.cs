namespace HardwareExplorer.Properties
{
    using System.Resources;
    using System.Globalization;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {

        private static System.Resources.ResourceManager resourceMan;

        private static System.Globalization.CultureInfo resourceCulture;

        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("HardwareExplorer.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static System.Drawing.Bitmap about
        {
            get
            {
                object obj = ResourceManager.GetObject("about", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap about1
        {
            get
            {
                object obj = ResourceManager.GetObject("about1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ajax_loader
        {
            get
            {
                object obj = ResourceManager.GetObject("ajax_loader", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string AssemblyInfo
        {
            get
            {
                return ResourceManager.GetString("AssemblyInfo", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap CAN
        {
            get
            {
                object obj = ResourceManager.GetObject("CAN", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap CAN_inactive
        {
            get
            {
                object obj = ResourceManager.GetObject("CAN_inactive", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap CAN_STM
        {
            get
            {
                object obj = ResourceManager.GetObject("CAN_STM", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap CAN_STM_inactive
        {
            get
            {
                object obj = ResourceManager.GetObject("CAN_STM_inactive", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap check2
        {
            get
            {
                object obj = ResourceManager.GetObject("check2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap cpu_view
        {
            get
            {
                object obj = ResourceManager.GetObject("cpu_view", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap disk_blue
        {
            get
            {
                object obj = ResourceManager.GetObject("disk_blue", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap DUMMY
        {
            get
            {
                object obj = ResourceManager.GetObject("DUMMY", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap error
        {
            get
            {
                object obj = ResourceManager.GetObject("error", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ETHERNET
        {
            get
            {
                object obj = ResourceManager.GetObject("ETHERNET", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ETHERNET_inactive
        {
            get
            {
                object obj = ResourceManager.GetObject("ETHERNET_inactive", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap exit
        {
            get
            {
                object obj = ResourceManager.GetObject("exit", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap FileSystem
        {
            get
            {
                object obj = ResourceManager.GetObject("FileSystem", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap FileSystem_inactive
        {
            get
            {
                object obj = ResourceManager.GetObject("FileSystem_inactive", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap flash
        {
            get
            {
                object obj = ResourceManager.GetObject("flash", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap FLEXRAY
        {
            get
            {
                object obj = ResourceManager.GetObject("FLEXRAY", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap FLEXRAY_inactive
        {
            get
            {
                object obj = ResourceManager.GetObject("FLEXRAY_inactive", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap folder
        {
            get
            {
                object obj = ResourceManager.GetObject("folder", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap IO
        {
            get
            {
                object obj = ResourceManager.GetObject("IO", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap IO_inactive
        {
            get
            {
                object obj = ResourceManager.GetObject("IO_inactive", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap KLINE
        {
            get
            {
                object obj = ResourceManager.GetObject("KLINE", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap KLINE_inactive
        {
            get
            {
                object obj = ResourceManager.GetObject("KLINE_inactive", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap LIN
        {
            get
            {
                object obj = ResourceManager.GetObject("LIN", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap LIN_inactive
        {
            get
            {
                object obj = ResourceManager.GetObject("LIN_inactive", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap LVDS
        {
            get
            {
                object obj = ResourceManager.GetObject("LVDS", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap LVDS_Generator
        {
            get
            {
                object obj = ResourceManager.GetObject("LVDS_Generator", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap LVDS_Grabber
        {
            get
            {
                object obj = ResourceManager.GetObject("LVDS_Grabber", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap LVDS_inactive
        {
            get
            {
                object obj = ResourceManager.GetObject("LVDS_inactive", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Most
        {
            get
            {
                object obj = ResourceManager.GetObject("Most", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Most_inactive
        {
            get
            {
                object obj = ResourceManager.GetObject("Most_inactive", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Net2Run
        {
            get
            {
                object obj = ResourceManager.GetObject("Net2Run", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Net2Run_inactive
        {
            get
            {
                object obj = ResourceManager.GetObject("Net2Run_inactive", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap PCI
        {
            get
            {
                object obj = ResourceManager.GetObject("PCI", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap PCI_inactive
        {
            get
            {
                object obj = ResourceManager.GetObject("PCI_inactive", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap PCIe
        {
            get
            {
                object obj = ResourceManager.GetObject("PCIe", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap PCIe_inactive
        {
            get
            {
                object obj = ResourceManager.GetObject("PCIe_inactive", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap PCIe_inactive1
        {
            get
            {
                object obj = ResourceManager.GetObject("PCIe_inactive1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap PCIe1
        {
            get
            {
                object obj = ResourceManager.GetObject("PCIe1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap plug_delete
        {
            get
            {
                object obj = ResourceManager.GetObject("plug_delete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap preferences
        {
            get
            {
                object obj = ResourceManager.GetObject("preferences", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Icon preferences32x32
        {
            get
            {
                object obj = ResourceManager.GetObject("preferences32x32", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }

        internal static System.Drawing.Bitmap PXI
        {
            get
            {
                object obj = ResourceManager.GetObject("PXI", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap PXI_inactive
        {
            get
            {
                object obj = ResourceManager.GetObject("PXI_inactive", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap PXIe
        {
            get
            {
                object obj = ResourceManager.GetObject("PXIe", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap PXIe_inactive
        {
            get
            {
                object obj = ResourceManager.GetObject("PXIe_inactive", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap refresh
        {
            get
            {
                object obj = ResourceManager.GetObject("refresh", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Reset
        {
            get
            {
                object obj = ResourceManager.GetObject("Reset", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Resistor
        {
            get
            {
                object obj = ResourceManager.GetObject("Resistor", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Resistor_inactive
        {
            get
            {
                object obj = ResourceManager.GetObject("Resistor_inactive", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap ROOT
        {
            get
            {
                object obj = ResourceManager.GetObject("ROOT", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Selftest
        {
            get
            {
                object obj = ResourceManager.GetObject("Selftest", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Sequence
        {
            get
            {
                object obj = ResourceManager.GetObject("Sequence", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Sequence_inactive
        {
            get
            {
                object obj = ResourceManager.GetObject("Sequence_inactive", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Serial
        {
            get
            {
                object obj = ResourceManager.GetObject("Serial", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Serial_inactive
        {
            get
            {
                object obj = ResourceManager.GetObject("Serial_inactive", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap splash
        {
            get
            {
                object obj = ResourceManager.GetObject("splash", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap StatusGreen
        {
            get
            {
                object obj = ResourceManager.GetObject("StatusGreen", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap StatusRed
        {
            get
            {
                object obj = ResourceManager.GetObject("StatusRed", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static string strDevices
        {
            get
            {
                return ResourceManager.GetString("strDevices", resourceCulture);
            }
        }

        internal static string strError
        {
            get
            {
                return ResourceManager.GetString("strError", resourceCulture);
            }
        }

        internal static string strErrorConfigFilePath
        {
            get
            {
                return ResourceManager.GetString("strErrorConfigFilePath", resourceCulture);
            }
        }

        internal static string strErrorDeviceTypeNotSupported
        {
            get
            {
                return ResourceManager.GetString("strErrorDeviceTypeNotSupported", resourceCulture);
            }
        }

        internal static string strErrorNoInterfaceAvailable
        {
            get
            {
                return ResourceManager.GetString("strErrorNoInterfaceAvailable", resourceCulture);
            }
        }

        internal static string strErrorNoInterfacesFoundForController
        {
            get
            {
                return ResourceManager.GetString("strErrorNoInterfacesFoundForController", resourceCulture);
            }
        }

        internal static string strErrorPinValueColor
        {
            get
            {
                return ResourceManager.GetString("strErrorPinValueColor", resourceCulture);
            }
        }

        internal static string strErrorPinValueControl
        {
            get
            {
                return ResourceManager.GetString("strErrorPinValueControl", resourceCulture);
            }
        }

        internal static string strErrorTxtName
        {
            get
            {
                return ResourceManager.GetString("strErrorTxtName", resourceCulture);
            }
        }

        internal static string strExServerNotFound
        {
            get
            {
                return ResourceManager.GetString("strExServerNotFound", resourceCulture);
            }
        }

        internal static string strExServerNotRunning
        {
            get
            {
                return ResourceManager.GetString("strExServerNotRunning", resourceCulture);
            }
        }

        internal static string strFlasherErrorHardwareTargetNotSupported
        {
            get
            {
                return ResourceManager.GetString("strFlasherErrorHardwareTargetNotSupported", resourceCulture);
            }
        }

        internal static string strFlasherErrorInconsistentFile
        {
            get
            {
                return ResourceManager.GetString("strFlasherErrorInconsistentFile", resourceCulture);
            }
        }

        internal static string strFlasherErrorReadBack
        {
            get
            {
                return ResourceManager.GetString("strFlasherErrorReadBack", resourceCulture);
            }
        }

        internal static string strFlasherErrorUnknownUpdateAction
        {
            get
            {
                return ResourceManager.GetString("strFlasherErrorUnknownUpdateAction", resourceCulture);
            }
        }

        internal static string strFlasherErrorUpdateAction
        {
            get
            {
                return ResourceManager.GetString("strFlasherErrorUpdateAction", resourceCulture);
            }
        }

        internal static string strFlasherFilterAll
        {
            get
            {
                return ResourceManager.GetString("strFlasherFilterAll", resourceCulture);
            }
        }

        internal static string strFlasherFilterHub4x
        {
            get
            {
                return ResourceManager.GetString("strFlasherFilterHub4x", resourceCulture);
            }
        }

        internal static string strFlasherFilterPxi3051
        {
            get
            {
                return ResourceManager.GetString("strFlasherFilterPxi3051", resourceCulture);
            }
        }

        internal static string strFlasherFilterPxi3052
        {
            get
            {
                return ResourceManager.GetString("strFlasherFilterPxi3052", resourceCulture);
            }
        }

        internal static string strFlasherFilterPxi3060
        {
            get
            {
                return ResourceManager.GetString("strFlasherFilterPxi3060", resourceCulture);
            }
        }

        internal static string strFlasherFilterPxi3072
        {
            get
            {
                return ResourceManager.GetString("strFlasherFilterPxi3072", resourceCulture);
            }
        }

        internal static string strFlasherFilterPxi3078
        {
            get
            {
                return ResourceManager.GetString("strFlasherFilterPxi3078", resourceCulture);
            }
        }

        internal static string strFlasherFilterPxi3080
        {
            get
            {
                return ResourceManager.GetString("strFlasherFilterPxi3080", resourceCulture);
            }
        }

        internal static string strFlasherFilterPxi3090
        {
            get
            {
                return ResourceManager.GetString("strFlasherFilterPxi3090", resourceCulture);
            }
        }

        internal static string strFlasherFilterPxi4112
        {
            get
            {
                return ResourceManager.GetString("strFlasherFilterPxi4112", resourceCulture);
            }
        }

        internal static string strFlasherFilterPxi4113
        {
            get
            {
                return ResourceManager.GetString("strFlasherFilterPxi4113", resourceCulture);
            }
        }

        internal static string strFlasherFilterSmartCAR
        {
            get
            {
                return ResourceManager.GetString("strFlasherFilterSmartCAR", resourceCulture);
            }
        }

        internal static string strFlasherFilterUpdateFile
        {
            get
            {
                return ResourceManager.GetString("strFlasherFilterUpdateFile", resourceCulture);
            }
        }

        internal static string strFlasherFilterUSB3052
        {
            get
            {
                return ResourceManager.GetString("strFlasherFilterUSB3052", resourceCulture);
            }
        }

        internal static string strFlasherFilterUSB3060
        {
            get
            {
                return ResourceManager.GetString("strFlasherFilterUSB3060", resourceCulture);
            }
        }

        internal static string strFlasherFilterUSB3072
        {
            get
            {
                return ResourceManager.GetString("strFlasherFilterUSB3072", resourceCulture);
            }
        }

        internal static string strFlasherFilterUSB3080
        {
            get
            {
                return ResourceManager.GetString("strFlasherFilterUSB3080", resourceCulture);
            }
        }

        internal static string strFlasherFilterUSB3085
        {
            get
            {
                return ResourceManager.GetString("strFlasherFilterUSB3085", resourceCulture);
            }
        }

        internal static string strFlasherFilterUSB4115
        {
            get
            {
                return ResourceManager.GetString("strFlasherFilterUSB4115", resourceCulture);
            }
        }

        internal static string strFlasherFilterUSB4120
        {
            get
            {
                return ResourceManager.GetString("strFlasherFilterUSB4120", resourceCulture);
            }
        }

        internal static string strFlasherProgressBuildingUpdateActions
        {
            get
            {
                return ResourceManager.GetString("strFlasherProgressBuildingUpdateActions", resourceCulture);
            }
        }

        internal static string strFlasherProgressDone
        {
            get
            {
                return ResourceManager.GetString("strFlasherProgressDone", resourceCulture);
            }
        }

        internal static string strFlasherProgressDownloadingData
        {
            get
            {
                return ResourceManager.GetString("strFlasherProgressDownloadingData", resourceCulture);
            }
        }

        internal static string strFlasherProgressExecutingFlasher
        {
            get
            {
                return ResourceManager.GetString("strFlasherProgressExecutingFlasher", resourceCulture);
            }
        }

        internal static string strFlasherProgressExecutingUpdateActions
        {
            get
            {
                return ResourceManager.GetString("strFlasherProgressExecutingUpdateActions", resourceCulture);
            }
        }

        internal static string strFlasherProgressInitializing
        {
            get
            {
                return ResourceManager.GetString("strFlasherProgressInitializing", resourceCulture);
            }
        }

        internal static string strFlasherProgressRestarting
        {
            get
            {
                return ResourceManager.GetString("strFlasherProgressRestarting", resourceCulture);
            }
        }

        internal static string strFlasherSuccess
        {
            get
            {
                return ResourceManager.GetString("strFlasherSuccess", resourceCulture);
            }
        }

        internal static string strInformation
        {
            get
            {
                return ResourceManager.GetString("strInformation", resourceCulture);
            }
        }

        internal static string strInformationDeviceReset
        {
            get
            {
                return ResourceManager.GetString("strInformationDeviceReset", resourceCulture);
            }
        }

        internal static string strMainMenuFile
        {
            get
            {
                return ResourceManager.GetString("strMainMenuFile", resourceCulture);
            }
        }

        internal static string strMainMenuFileExit
        {
            get
            {
                return ResourceManager.GetString("strMainMenuFileExit", resourceCulture);
            }
        }

        internal static string strMainMenuFileFilter
        {
            get
            {
                return ResourceManager.GetString("strMainMenuFileFilter", resourceCulture);
            }
        }

        internal static string strMainMenuFileOpen
        {
            get
            {
                return ResourceManager.GetString("strMainMenuFileOpen", resourceCulture);
            }
        }

        internal static string strMainMenuFileOpenRestart
        {
            get
            {
                return ResourceManager.GetString("strMainMenuFileOpenRestart", resourceCulture);
            }
        }

        internal static string strMainMenuFileOpenWarning
        {
            get
            {
                return ResourceManager.GetString("strMainMenuFileOpenWarning", resourceCulture);
            }
        }

        internal static string strMainMenuFileSave
        {
            get
            {
                return ResourceManager.GetString("strMainMenuFileSave", resourceCulture);
            }
        }

        internal static string strMainMenuHelp
        {
            get
            {
                return ResourceManager.GetString("strMainMenuHelp", resourceCulture);
            }
        }

        internal static string strMainMenuHelpAbout
        {
            get
            {
                return ResourceManager.GetString("strMainMenuHelpAbout", resourceCulture);
            }
        }

        internal static string strMainMenuTools
        {
            get
            {
                return ResourceManager.GetString("strMainMenuTools", resourceCulture);
            }
        }

        internal static string strMainMenuToolsPreferences
        {
            get
            {
                return ResourceManager.GetString("strMainMenuToolsPreferences", resourceCulture);
            }
        }

        internal static string strMainMenuToolsRefreshConfiguration
        {
            get
            {
                return ResourceManager.GetString("strMainMenuToolsRefreshConfiguration", resourceCulture);
            }
        }

        internal static string strMainMenuToolsRemoveDisconnectedDevices
        {
            get
            {
                return ResourceManager.GetString("strMainMenuToolsRemoveDisconnectedDevices", resourceCulture);
            }
        }

        internal static string strMainMenuToolsResetGAPIService
        {
            get
            {
                return ResourceManager.GetString("strMainMenuToolsResetGAPIService", resourceCulture);
            }
        }

        internal static string strNoDeviceFound
        {
            get
            {
                return ResourceManager.GetString("strNoDeviceFound", resourceCulture);
            }
        }

        internal static string strNotAvailable
        {
            get
            {
                return ResourceManager.GetString("strNotAvailable", resourceCulture);
            }
        }

        internal static string strPreferencesDeviceList
        {
            get
            {
                return ResourceManager.GetString("strPreferencesDeviceList", resourceCulture);
            }
        }

        internal static string strPreferencesDeviceListHideDisconn
        {
            get
            {
                return ResourceManager.GetString("strPreferencesDeviceListHideDisconn", resourceCulture);
            }
        }

        internal static string strPreferencesEthernet
        {
            get
            {
                return ResourceManager.GetString("strPreferencesEthernet", resourceCulture);
            }
        }

        internal static string strPreferencesEthernetDescription
        {
            get
            {
                return ResourceManager.GetString("strPreferencesEthernetDescription", resourceCulture);
            }
        }

        internal static string strResetInterfacePassed
        {
            get
            {
                return ResourceManager.GetString("strResetInterfacePassed", resourceCulture);
            }
        }

        internal static string strSelfTestPassed
        {
            get
            {
                return ResourceManager.GetString("strSelfTestPassed", resourceCulture);
            }
        }

        internal static string strStatusAlmostFinished
        {
            get
            {
                return ResourceManager.GetString("strStatusAlmostFinished", resourceCulture);
            }
        }

        internal static string strStatusChangeIp
        {
            get
            {
                return ResourceManager.GetString("strStatusChangeIp", resourceCulture);
            }
        }

        internal static string strStatusChangeSubNetMask
        {
            get
            {
                return ResourceManager.GetString("strStatusChangeSubNetMask", resourceCulture);
            }
        }

        internal static string strStatusFlashing
        {
            get
            {
                return ResourceManager.GetString("strStatusFlashing", resourceCulture);
            }
        }

        internal static string strStatusLabelReady
        {
            get
            {
                return ResourceManager.GetString("strStatusLabelReady", resourceCulture);
            }
        }

        internal static string strStatusLoadSettings
        {
            get
            {
                return ResourceManager.GetString("strStatusLoadSettings", resourceCulture);
            }
        }

        internal static string strStatusOpenConfigFile
        {
            get
            {
                return ResourceManager.GetString("strStatusOpenConfigFile", resourceCulture);
            }
        }

        internal static string strStatusReadFirmwareVersion
        {
            get
            {
                return ResourceManager.GetString("strStatusReadFirmwareVersion", resourceCulture);
            }
        }

        internal static string strStatusResetInterface
        {
            get
            {
                return ResourceManager.GetString("strStatusResetInterface", resourceCulture);
            }
        }

        internal static string strStatusScanningEthernet
        {
            get
            {
                return ResourceManager.GetString("strStatusScanningEthernet", resourceCulture);
            }
        }

        internal static string strStatusScanningPciPxi
        {
            get
            {
                return ResourceManager.GetString("strStatusScanningPciPxi", resourceCulture);
            }
        }

        internal static string strStatusScanningSerial
        {
            get
            {
                return ResourceManager.GetString("strStatusScanningSerial", resourceCulture);
            }
        }

        internal static string strStatusScanningUsb
        {
            get
            {
                return ResourceManager.GetString("strStatusScanningUsb", resourceCulture);
            }
        }

        internal static string strStatusSelfTest
        {
            get
            {
                return ResourceManager.GetString("strStatusSelfTest", resourceCulture);
            }
        }

        internal static string strStatusUpdatingList
        {
            get
            {
                return ResourceManager.GetString("strStatusUpdatingList", resourceCulture);
            }
        }

        internal static string strSuccess
        {
            get
            {
                return ResourceManager.GetString("strSuccess", resourceCulture);
            }
        }

        internal static string strSystem
        {
            get
            {
                return ResourceManager.GetString("strSystem", resourceCulture);
            }
        }

        internal static string strTextFlashFirmware
        {
            get
            {
                return ResourceManager.GetString("strTextFlashFirmware", resourceCulture);
            }
        }

        internal static string strTextInitializing
        {
            get
            {
                return ResourceManager.GetString("strTextInitializing", resourceCulture);
            }
        }

        internal static string strTextNameSwap
        {
            get
            {
                return ResourceManager.GetString("strTextNameSwap", resourceCulture);
            }
        }

        internal static string strTextNameUsed
        {
            get
            {
                return ResourceManager.GetString("strTextNameUsed", resourceCulture);
            }
        }

        internal static string strTextReadFirmwareVersion
        {
            get
            {
                return ResourceManager.GetString("strTextReadFirmwareVersion", resourceCulture);
            }
        }

        internal static string strTextResetInterface
        {
            get
            {
                return ResourceManager.GetString("strTextResetInterface", resourceCulture);
            }
        }

        internal static string strTextSelfTest
        {
            get
            {
                return ResourceManager.GetString("strTextSelfTest", resourceCulture);
            }
        }

        internal static string strValueSignalLevels
        {
            get
            {
                return ResourceManager.GetString("strValueSignalLevels", resourceCulture);
            }
        }

        internal static string strWarning
        {
            get
            {
                return ResourceManager.GetString("strWarning", resourceCulture);
            }
        }

        internal static System.Drawing.Bitmap temperature
        {
            get
            {
                object obj = ResourceManager.GetObject("temperature", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap text_binary
        {
            get
            {
                object obj = ResourceManager.GetObject("text_binary", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap USB
        {
            get
            {
                object obj = ResourceManager.GetObject("USB", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap USB_inactive
        {
            get
            {
                object obj = ResourceManager.GetObject("USB_inactive", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap USERCODE
        {
            get
            {
                object obj = ResourceManager.GetObject("USERCODE", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap USERCODE_inactive
        {
            get
            {
                object obj = ResourceManager.GetObject("USERCODE_inactive", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap view_delete
        {
            get
            {
                object obj = ResourceManager.GetObject("view_delete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap workstation1
        {
            get
            {
                object obj = ResourceManager.GetObject("workstation1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
