/*
 * Models one piece of bus-interface hardware reported by G_Api. A Device is built from a
 * G_Api.InterfaceData record, and the record's host interface type decides in the constructor
 * whether it can be flashed, reset or feature-controlled and which flasher file filter it offers.
 * Init copies type, communication type, serial and index from the record, creates the device's
 * ConfigFileNode and builds DeviceId; SetDeviceData runs Init again. Interfaces and slave devices
 * are kept in lists sorted on insert, and changes to Available, DeviceIndex and
 * HostCommunicationType are pushed down to them. Subclasses supply GetDeviceData, which runs when
 * the device becomes available or gets its first available interface.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

using GApiWrapper;

namespace HardwareExplorer
{
    /// <summary>
    /// Base for the concrete device kinds, so instances exist only through a subclass. Public
    /// properties without Browsable(false) carry Category, DisplayName and Description attributes
    /// for component-model property browsers.
    /// </summary>
    public abstract class Device
    {
        /// <summary>
        /// Created anew by every Init call, with the serial number as its id; DeleteFromConfigFile
        /// removes it.
        /// </summary>
        protected ConfigFileNode _configFileNode;
        private bool _available;
        private uint _deviceIndex;
        private string _deviceId;
        private string _boardTemperature;    // Temperature reading without °C
        private string _coreTemperature;   // Temperature reading without °C
        /// <summary>
        /// The numeric prefixes in these category names and in the DisplayName values fix the order
        /// when entries are sorted by name. For example, "1. Device" comes before "2. Firmware",
        /// and "01. Available" before "02. Device Index".
        /// </summary>
        protected const string _attrCatDevice = "1. Device";
        protected const string _attrCatFirmware = "2. Firmware";
        /// <summary>
        /// Backs HostCommunicationType; the setter compares a new value against what is held here.
        /// </summary>
        private G_Api.HostCommunicationType _hostCommType;


        // Virtual functions are defined here
        public abstract void GetDeviceData();
        /// <summary>
        /// The parameterless overload above is the one the Available setter and AddInterface call;
        /// this one receives a port handle from its caller.
        /// </summary>
        public abstract void GetDeviceData(uint portHandle);

        #region Category Device

        /// <summary>
        /// Browsable(false) keeps this and the other bookkeeping properties in this group out of
        /// property browsers.
        /// </summary>
        [Browsable(false)]
        public bool IsInitialized { get; set; }

        [Browsable(false)]
        public bool IsFlashable { get; private set; }

        [Browsable(false)]
        public bool IsResetable { get; private set; }

        [Browsable(false)]
        public bool IsFeatureControlable { get; private set; }

        /// <summary>
        /// Set from the record's HostInterfaceType in Init; AddInterface reads it to pick the LVDS
        /// interface class.
        /// </summary>
        [Browsable(false)]
        public G_Api.HostInterfaceType DeviceType { get; protected set; }

        [Browsable(false)]
        public string DeviceTypeDescription { get; private set; }

        [Browsable(false)]
        public string DeviceId
        {
            get { return _deviceId; }
            protected set { _deviceId = value; }
        }

        /// <summary>
        /// Null for types without a filter; otherwise it holds the type-specific filter followed by
        /// strFlasherFilterAll, built in the constructor.
        /// </summary>
        [Browsable(false)]
        public string FlasherFileFilter { get; private set; }

        [Browsable(false)]
        public Device HostDevice { get; private set; }

        [Browsable(false)]
        public List<Interface> InterfaceList { get; private set; }

        [Browsable(false)]
        public List<Device> SlaveDeviceList { get; private set; }

        /// <summary>
        /// Temperature of the device in degree Celsius
        /// </summary>
        [Category(_attrCatDevice), DisplayName("06. Board Temperature"),
        Description("Temperature of the device in degree Celsius"), ReadOnly(true)]
        public string BoardTemperature
        {
            get { return _boardTemperature; }

            set { _boardTemperature = value; }
        }

        /// <summary>
        /// Temperature of the device core in degree Celsius
        /// </summary>
        [Category(_attrCatDevice), DisplayName("05. Core Temperature"),
        Description("Temperature of the device core in degree Celsius"), ReadOnly(true)]
        public string CoreTemperature
        {
            get { return _coreTemperature; }

            set { _coreTemperature = value; }
        }

        /// <summary>
        /// Serial number of the device
        /// </summary>
        [Category(_attrCatDevice), DisplayName("04. Serial Number"),
        Description("Serial number of the device")]
        public uint SerialNumber { get; protected set; }

        /// <summary>
        /// Host communication type of the device
        /// </summary>
        [Category(_attrCatDevice), DisplayName("03. Host Communication Type"),
        Description("Host communication type of the device"), ReadOnly(true)]
        public G_Api.HostCommunicationType HostCommunicationType
        {
            get
            {
                return _hostCommType;
            }
            set
            {
                // The old value is kept so the first assignment can be told apart from a later
                // change.
                G_Api.HostCommunicationType hostCommTypeOld = _hostCommType;
                _hostCommType = value;
                if (hostCommTypeOld != G_Api.HostCommunicationType.UNKNOWN)            // if it is the first time, just set it, don't rebuild everything
                {
                    // DeviceId depends on the communication type, so it is rebuilt first, and then
                    // every interface and slave device gets this device again through
                    // UpdateInterfaceData. Inside Init this runs before SerialNumber is refreshed,
                    // which is why Init calls BuildDeviceId again at its end.
                    BuildDeviceId();

                    UpdateInterfaceData();
                }
            }
        }

        /// <summary>
        /// Device index
        /// </summary>
        [Category(_attrCatDevice), DisplayName("02. Device Index"),
        Description("Device index"), ReadOnly(true)]
        public uint DeviceIndex
        {
            get
            {
                return _deviceIndex;
            }

            set
            {
                // Equal values return early, so interfaces are touched only on a real change.
                if (_deviceIndex == value)
                {
                    return;
                }
                _deviceIndex = value;

                // Reassigns each interface's DeviceRef to this device after the index change. The
                // list already exists during construction because the parameterless constructor
                // runs before Init.
                foreach (Interface iFace in InterfaceList)
                {
                    iFace.DeviceRef = this;
                }
            }
        }

        /// <summary>
        /// Indicates if the device is currently connected to the system
        /// </summary>
        [Category(_attrCatDevice), DisplayName("01. Available"),
        Description("Indicates if the device is currently connected to the system"), ReadOnly(true)]
        public bool Available
        {
            get
            {
                return _available;
            }

            set
            {
                // Do nothing if it the value isn't changed
                if (_available == value)
                {
                    return;
                }
                _available = value;

                // Every interface mirrors the device's availability, both when the device appears
                // and when it disappears.
                foreach (Interface iFace in InterfaceList)
                {
                    iFace.Available = value;
                }

                // Only the change to available fetches device data. Losing availability leaves the
                // last values, such as the temperatures, as they were.
                if (_available)
                {
                    GetDeviceData();
                }
            }
        }

        #endregion Category Device

        #region Constructor

        /// <summary>
        /// Create a Device.
        /// Use Init to initialize it with InterfaceInfo
        /// </summary>
        protected Device()
        {
            // Both lists must exist before Init runs, because the DeviceIndex setter and, on a
            // change, the HostCommunicationType setter iterate over them.
            InterfaceList = new List<Interface>();
            SlaveDeviceList = new List<Device>();
        }
        protected Device(G_Api.InterfaceData interfaceData, Device hostDevice)
            : this()
        {
            // Init fills type, serial, index, communication type and DeviceId from the record
            // before the capability flags below are chosen.
            Init(interfaceData);

            HostDevice = hostDevice;

            #region Support FlashableResetable Features

            // Stays null for every type that has no flasher filter, which later leaves
            // FlasherFileFilter null.
            string flasherFileFilter = null;
            // Each case group sets the capability flags and, for flashable types, a filter
            // resource. The second group is the only one that sets IsFeatureControlable, which
            // otherwise stays false. For example, USB_XLES10 is flashable and resetable with
            // strFlasherFilterUSB4120.
            switch (interfaceData.HostInterfaceType)
            {
                // True / True
                case G_Api.HostInterfaceType.PXI_3050_FR_SUB4:
                case G_Api.HostInterfaceType.PXI_3050_FR_DAT:
                case G_Api.HostInterfaceType.PXI_3050_MOST_150:
                case G_Api.HostInterfaceType.PXI_3050_MOST_25:
                case G_Api.HostInterfaceType.USB_MOST_150:
                case G_Api.HostInterfaceType.USB_LIN_HighSpeed:
                case G_Api.HostInterfaceType.USB_PiggyOne:
                case G_Api.HostInterfaceType.USB_MOST_150_OPT_Rx:
                case G_Api.HostInterfaceType.USB_MOST_150_OPT_Tx:
                case G_Api.HostInterfaceType.PCI_MOST_150:
                case G_Api.HostInterfaceType.MOST_uQuad:
                case G_Api.HostInterfaceType.MiddleGeorge:
                case G_Api.HostInterfaceType.MostQuad:
                    IsFlashable = true;
                    IsResetable = true;
                    flasherFileFilter = Properties.Resources.strFlasherFilterUpdateFile;
                    break;

                // True / True / True
                case G_Api.HostInterfaceType.USB_XLES25:
                case G_Api.HostInterfaceType.USB_XLES2:
                case G_Api.HostInterfaceType.PXI_3050_HighSpeed:
                case G_Api.HostInterfaceType.PXI_3051_HighSpeed:
                case G_Api.HostInterfaceType.USB_XLES1:
                case G_Api.HostInterfaceType.USB_Dig_HighSpeed:
                case G_Api.HostInterfaceType.USB_CAR_HighSpeed:
                case G_Api.HostInterfaceType.USB_CAN_HighSpeed:
                case G_Api.HostInterfaceType.USB_FNA_HighSpeed:
                case G_Api.HostInterfaceType.USB_FlexRay_TA29Quad:
                case G_Api.HostInterfaceType.PXI_4111_SmartFlexray:
                case G_Api.HostInterfaceType.PXI_4114_SMARTIO:
                case G_Api.HostInterfaceType.PXI_4132_SmartFlexray:
                case G_Api.HostInterfaceType.VBox:
                case G_Api.HostInterfaceType.USB2XL:
                case G_Api.HostInterfaceType.Hub5x:
                case G_Api.HostInterfaceType.PXI_4113_SMARTCAN_LIN_RESISTORS:
                case G_Api.HostInterfaceType.PXI_3075_HighSpeed:
                case G_Api.HostInterfaceType.SmartLap:
                case G_Api.HostInterfaceType.PXI_4130_SMARTLIO:
                case G_Api.HostInterfaceType.VideoDragon:
                case G_Api.HostInterfaceType.VBox7:
                case G_Api.HostInterfaceType.VBoxAE:
                case G_Api.HostInterfaceType.PXI_FPGA:
                case G_Api.HostInterfaceType.USB2XLAE_1:
                case G_Api.HostInterfaceType.USB2XLAE_2:
                case G_Api.HostInterfaceType.smartCAR2:
                case G_Api.HostInterfaceType.smartCAR4:
                case G_Api.HostInterfaceType.smartCAR2_XLshim:
                case G_Api.HostInterfaceType.smartCAR4_XLshim:
                case G_Api.HostInterfaceType.VBoxAE2:
                    IsFlashable = true;
                    IsResetable = true;
                    IsFeatureControlable = true;
                    flasherFileFilter = Properties.Resources.strFlasherFilterUpdateFile;
                    break;

                // True / True
                case G_Api.HostInterfaceType.PXI_3050_Dig_Type1:
                case G_Api.HostInterfaceType.PXI_3050_Dig_Type2:
                    IsFlashable = true;
                    IsResetable = true;
                    flasherFileFilter = Properties.Resources.strFlasherFilterPxi3051;
                    break;
                case G_Api.HostInterfaceType.C_3052:
                case G_Api.HostInterfaceType.C_3052PRo:
                    IsFlashable = true;
                    IsResetable = true;
                    flasherFileFilter = Properties.Resources.strFlasherFilterPxi3052;
                    break;
                case G_Api.HostInterfaceType.PXI_3060_DUAL_Generic:
                case G_Api.HostInterfaceType.PXI_3060_DUAL_Optolyzer:
                    IsFlashable = true;
                    IsResetable = true;
                    flasherFileFilter = Properties.Resources.strFlasherFilterPxi3060;
                    break;
                case G_Api.HostInterfaceType.PXI_3072_Generic:
                case G_Api.HostInterfaceType.PXI_3072_DriveCore:
                    IsFlashable = true;
                    IsResetable = true;
                    flasherFileFilter = Properties.Resources.strFlasherFilterPxi3072;
                    break;
                case G_Api.HostInterfaceType.PXI_3080_EtherCat_Stack:
                case G_Api.HostInterfaceType.PXI_3080_EtherCat_Master:
                    IsFlashable = true;
                    IsResetable = true;
                    flasherFileFilter = Properties.Resources.strFlasherFilterPxi3080;
                    break;
                case G_Api.HostInterfaceType.USB_CAN_LIN3_Type1:
                case G_Api.HostInterfaceType.USB_CAN_LIN3_Type2:
                    IsFlashable = true;
                    IsResetable = true;
                    flasherFileFilter = Properties.Resources.strFlasherFilterUSB3052;
                    break;
                case G_Api.HostInterfaceType.USB_OPO_DUAL_Generic:
                    IsFlashable = true;
                    IsResetable = true;
                    flasherFileFilter = Properties.Resources.strFlasherFilterUSB3060;
                    break;
                case G_Api.HostInterfaceType.USB_PTA6_QUAD_Generic:
                case G_Api.HostInterfaceType.USB_PTA6_QUAD_DriveCore:
                    IsFlashable = true;
                    IsResetable = true;
                    flasherFileFilter = Properties.Resources.strFlasherFilterUSB3072;
                    break;
                case G_Api.HostInterfaceType.USB_ENET_MASTER_BRIDGE_Stack:
                case G_Api.HostInterfaceType.USB_ENET_MASTER_BRIDGE_Master:
                    IsFlashable = true;
                    IsResetable = true;
                    flasherFileFilter = Properties.Resources.strFlasherFilterUSB3080;
                    break;
                case G_Api.HostInterfaceType.RESISTOR_DECADE:
                    IsFlashable = true;
                    IsResetable = true;
                    flasherFileFilter = Properties.Resources.strFlasherFilterSmartCAR;
                    break;
                case G_Api.HostInterfaceType.USB_XLES10:
                    IsFlashable = true;
                    IsResetable = true;
                    flasherFileFilter = Properties.Resources.strFlasherFilterUSB4120;
                    break;
                case G_Api.HostInterfaceType.PXI_3090_MostFireWires_MM:
                case G_Api.HostInterfaceType.PXI_3090_MostFireWires_SM:
                    IsFlashable = true;
                    IsResetable = true;
                    flasherFileFilter = Properties.Resources.strFlasherFilterPxi3090;
                    break;
                case G_Api.HostInterfaceType.USB_ENET_MASTER:
                    IsFlashable = true;
                    IsResetable = true;
                    flasherFileFilter = Properties.Resources.strFlasherFilterUSB3085;
                    break;
                case G_Api.HostInterfaceType.USB_XLES5:
                    IsFlashable = true;
                    IsResetable = true;
                    flasherFileFilter = Properties.Resources.strFlasherFilterUSB4115;
                    break;
                case G_Api.HostInterfaceType.USB_TEMP_HUB_4x:
                    IsFlashable = true;
                    IsResetable = true;
                    flasherFileFilter = Properties.Resources.strFlasherFilterHub4x;
                    break;
                case G_Api.HostInterfaceType.PXI_ENET_MASTER_BRIDGE:
                    IsFlashable = true;
                    IsResetable = true;
                    flasherFileFilter = Properties.Resources.strFlasherFilterPxi3078;
                    break;
                case G_Api.HostInterfaceType.PXI_4112_SMARTIO:
                    IsFlashable = true;
                    IsResetable = true;
                    flasherFileFilter = Properties.Resources.strFlasherFilterPxi4112;
                    break;
                case G_Api.HostInterfaceType.PXI_4113_SMARTCAN_LINRESISTORS:
                    IsFlashable = true;
                    IsResetable = true;
                    flasherFileFilter = Properties.Resources.strFlasherFilterPxi4113;
                    break;

                // False / True 
                case G_Api.HostInterfaceType.C_3053ProS:
                case G_Api.HostInterfaceType.PXI_3050_MOST_FSC_Master:
                case G_Api.HostInterfaceType.PXI_3050_MOST_FSC_Slave:
                case G_Api.HostInterfaceType.USB_AMSUB5:
                case G_Api.HostInterfaceType.PXI_4110_SmartAMS:
                case G_Api.HostInterfaceType.USB_FLEXRAY_SUBNODE_DEVICE:
                case G_Api.HostInterfaceType.USB_3053_VENDORDEVICE:
                case G_Api.HostInterfaceType.USB_FLEXRAY_FRAME_GENERATOR:
                case G_Api.HostInterfaceType.VSMC_Dragon:
                case G_Api.HostInterfaceType.OWC:
                case G_Api.HostInterfaceType.LVDS_RDK5:
                case G_Api.HostInterfaceType.VSMC_Vision:
                case G_Api.HostInterfaceType.LIO_PCI_3078:
                    // These types can be reset but not flashed, so no filter is set and
                    // FlasherFileFilter ends up null.
                    IsFlashable = false;
                    IsResetable = true;
                    break;

                // False / False 
                case G_Api.HostInterfaceType.USB_AMS_INTERFACE:
                case G_Api.HostInterfaceType.USB_LIO_OPTOLYZER:
                    IsFlashable = false;
                    IsResetable = false;
                    break;

                // False / False (Line is not flashable)
                case G_Api.HostInterfaceType.PXI_3050_LIN_MONITOR:
                case G_Api.HostInterfaceType.PXI_3050_LIN_MONITOR_32:
                case G_Api.HostInterfaceType.PCI_3051_LIN_MONITOR:
                case G_Api.HostInterfaceType.PXI_3050_DIG_SIMPLE:
                // The listed monitor and simple digital types share the default branch with every
                // type not named above: they are neither flashable nor resetable.
                default:
                    IsFlashable = false;
                    IsResetable = false;
                    break;
            }

            if (flasherFileFilter != null)
            {
                // For example, a USB_XLES5 device gets strFlasherFilterUSB4115, a "|" and
                // strFlasherFilterAll joined into one string.
                FlasherFileFilter = flasherFileFilter + "|" + Properties.Resources.strFlasherFilterAll;
            }
            else
            {
                FlasherFileFilter = null;
            }

            #endregion Support FlashableResetable Features
        }

        #endregion Constructor


        /// <summary>
        /// Build the device Id from the serial and connection type
        /// </summary>
        private void BuildDeviceId()
        {
            // The serial is formatted in current-culture digits, plus a suffix for two
            // communication types. For example, serial 12345 over Ethernet gives "12345_Ethernet",
            // UsbOverEthernetSslMode0 gives "12345_UsbOverEthernet", and any other type leaves
            // just "12345".
            DeviceId = SerialNumber.ToString(CultureInfo.CurrentCulture);
            switch (HostCommunicationType)
            {
                case G_Api.HostCommunicationType.Ethernet:
                    DeviceId += "_Ethernet";
                    break;
                case G_Api.HostCommunicationType.UsbOverEthernetSslMode0:
                    DeviceId += "_UsbOverEthernet";
                    break;
            }
        }

        /// <summary>
        /// Initialize the device with interface info
        /// </summary>
        /// <param name="interfaceData"></param>
        private void Init(G_Api.InterfaceData interfaceData)
        {
            DeviceType = interfaceData.HostInterfaceType;
            // On a repeated Init with a known communication type that changes, this setter already
            // rebuilds DeviceId and updates the interfaces while the serial and index are still
            // the old ones.
            HostCommunicationType = interfaceData.HostCommunicationType;

            SerialNumber = interfaceData.Serial;
            // Goes through the DeviceIndex setter, so on a change every interface's DeviceRef is
            // refreshed.
            DeviceIndex = interfaceData.DeviceIndex;
            DeviceTypeDescription = Common.GetEnumDescription(interfaceData.HostInterfaceType);

            // A new node replaces the reference from any earlier Init; its id is the serial
            // number.
            _configFileNode = new ConfigFileNode("Device", "id", SerialNumber.ToString());
            // VideoDragon is written as a literal name, and every other type as the enum value
            // itself.
            if (interfaceData.HostInterfaceType == G_Api.HostInterfaceType.VideoDragon)
            {
                _configFileNode.Attribute_Change("deviceTypeName", "VideoDragon");
            }
            else
            {
                _configFileNode.Attribute_Change("deviceTypeName", interfaceData.HostInterfaceType);
            }

            // Rebuilt here because SerialNumber may have changed after the HostCommunicationType
            // setter ran.
            BuildDeviceId();

            // Set on every Init and never cleared in this class, though the public setter lets
            // callers change it.
            IsInitialized = true;
        }

        /// <summary>
        /// Changes the value of determined variables
        /// </summary>
        /// <param name="interfaceData"></param>
        public virtual void SetDeviceData(G_Api.InterfaceData interfaceData)
        {
            Init(interfaceData);
        }


        /// <summary>
        /// Add an Interface to the Device InterfaceList at the correct position
        /// </summary>
        /// <param name="interfaceData"></param>
        public void AddInterface(G_Api.InterfaceData interfaceData)
        {
            // Stays null only on the paths that return early, so the code after the switch always
            // has an interface.
            Interface iFace = null;

            switch (interfaceData.InterfaceType)
            {
                case G_Api.InterfaceType.CAN:
                    iFace = new InterfaceCan(this, interfaceData);
                    break;
                case G_Api.InterfaceType.LIN:
                    iFace = new InterfaceLin(this, interfaceData);
                    break;
                case G_Api.InterfaceType.MOST:
                    iFace = new InterfaceMost(this, interfaceData);
                    break;
                case G_Api.InterfaceType.LVDS:
                    // For LVDS the interface class depends on the host device type; host types not
                    // listed here get no LVDS interface at all.
                    switch (DeviceType)
                    {
                        case G_Api.HostInterfaceType.USB_AMSUB5:
                        case G_Api.HostInterfaceType.PXI_4110_SmartAMS:
                        case G_Api.HostInterfaceType.USB_AMS_INTERFACE:
                        case G_Api.HostInterfaceType.USB_LIO_OPTOLYZER:
                        case G_Api.HostInterfaceType.PXI_4112_SMARTIO:
                        case G_Api.HostInterfaceType.PXI_4113_SMARTCAN_LINRESISTORS:
                            iFace = new Interface(this, interfaceData);
                            break;
                        case G_Api.HostInterfaceType.USB_XLES5:
                            iFace = new InterfaceLvdsFrameGenerator(this, interfaceData);
                            break;
                        case G_Api.HostInterfaceType.USB_XLES10:
                        case G_Api.HostInterfaceType.VideoDragon:
                        case G_Api.HostInterfaceType.VBox7:
                        case G_Api.HostInterfaceType.VBoxAE:
                        case G_Api.HostInterfaceType.VBoxAE2:
                            iFace = new InterfaceLvds(this, interfaceData);
                            break;
                        default:
                            return;
                    }
                    break;
                case G_Api.InterfaceType.FlexRay:
                    iFace = new InterfaceFlexRay(this, interfaceData);
                    break;
                case G_Api.InterfaceType.Resistors:
                    iFace = new InterfaceResistors(this, interfaceData);
                    break;

                case G_Api.InterfaceType.AMS:
                case G_Api.InterfaceType.OptoLyzer:
                case G_Api.InterfaceType.Optical:
                case G_Api.InterfaceType.VSMC:
                case G_Api.InterfaceType.ENET:
                case G_Api.InterfaceType.ETH:
                case G_Api.InterfaceType.Artnet:
                case G_Api.InterfaceType.ENET_SWITCH:
                    iFace = new Interface(this, interfaceData);
                    break;

                // These interface types, and any type not named in this switch, return without
                // anything being added.
                case G_Api.InterfaceType.Internal:
                case G_Api.InterfaceType.Digital:
                case G_Api.InterfaceType.PCIeGB:
                    return;
                default:
                    return;
            }

            // The new interface starts with the device's current availability, because the
            // Available setter only reaches interfaces already in the list.
            iFace.Available = Available;

            // Find the good position to add the Interface in the list (It must be alphanumeric)
            int position = -1;
            // Ordering uses the enum name with ordinal comparison, not the enum value, so CAN,
            // FlexRay, LIN and MOST sort in that order because C < F < L < M. The new entry goes
            // before the first entry with a greater name, or with the same name and a greater
            // ControllerNumber, or the same ControllerNumber and a greater InterfaceNumber. Entries
            // with equal keys keep insertion order.
            foreach (Interface iFaceTemp in InterfaceList)
            {
                // Worked example: with [CAN 0/0, LIN 0/0], adding CAN 0/1 passes CAN 0/0, since
                // the type and controller are the same and 1 < 0 is false. It then stops at LIN
                // because "CAN" < "LIN", so it lands at index 1.
                int compare = string.Compare(iFace.InterfaceType.ToString(),
                    iFaceTemp.InterfaceType.ToString(), StringComparison.Ordinal);
                if (compare < 0)    // It must be placed in this position
                {
                    position = InterfaceList.IndexOf(iFaceTemp);
                    break;
                }

                if (compare == 0)   // It must be the same interface type
                {
                    if (iFace.ControllerNumber < iFaceTemp.ControllerNumber) // It must be in this position
                    {
                        position = InterfaceList.IndexOf(iFaceTemp);
                        break;
                    }

                    if (iFace.ControllerNumber == iFaceTemp.ControllerNumber && iFace.InterfaceNumber < iFaceTemp.InterfaceNumber)  // It must be in this position
                    {
                        position = InterfaceList.IndexOf(iFaceTemp);
                        break;
                    }
                }
            }
            // No greater entry was found, so the new interface goes last; this also covers the
            // empty list.
            if (position == -1) // add it at the end
            {
                InterfaceList.Add(iFace);
            }
            else // add it at the correct position
            {
                InterfaceList.Insert(position, iFace);
            }

            // Update the device version if this the first interface of the device
            if (InterfaceList.Count == 1 && iFace.Available)
            {
                // Only the first interface of an available device triggers GetDeviceData; later
                // interfaces do not.
                GetDeviceData();
            }
        }

        /// <summary>
        /// Walks the tree depth first: each interface gets this device, and then each slave repeats
        /// the walk with itself as the device. The HostCommunicationType setter calls this after a
        /// change.
        /// </summary>
        public void UpdateInterfaceData()
        {
            // Update the device of all its interfaces
            foreach (Interface iFace in InterfaceList)
            {
                iFace.UpdateDeviceData(this);
            }
            // Update the device of all its slave devices
            foreach (Device device in SlaveDeviceList)
            {
                device.UpdateInterfaceData();
            }
        }

        /// <summary>
        /// Keeps slave devices sorted by DeviceTypeDescription using ordinal comparison, then by
        /// DeviceIndex. Equal keys keep insertion order, and no check is made for a device already
        /// in the list, so adding one twice stores it twice.
        /// </summary>
        public void AddSlaveDevice(Device dev)
        {
            int position = -1;
            foreach (Device device in SlaveDeviceList)
            {
                // For example, with ["A" index 2, "B" index 0], a new "A" with index 1 stops at
                // the first entry because 1 < 2 and goes to index 0. A new "C" matches nothing and
                // is appended.
                int compare = string.Compare(dev.DeviceTypeDescription,
                    device.DeviceTypeDescription, StringComparison.Ordinal);
                if (compare < 0) // It must be placed in this position
                {
                    position = SlaveDeviceList.IndexOf(device);
                    break;
                }
                if (compare == 0) // It must be the same device type
                {
                    if (dev.DeviceIndex < device.DeviceIndex) // It must be in this position
                    {
                        position = SlaveDeviceList.IndexOf(device);
                        break;
                    }
                }
            }
            if (position == -1) // Add it at the end
            {
                SlaveDeviceList.Add(dev);
            }
            else // Add it at the correct position
            {
                SlaveDeviceList.Insert(position, dev);
            }
        }

        /// <summary>
        /// Matches on the same triple AddInterface sorts by: interface type, controller number and
        /// interface number. AddInterface does no such check itself, so this is how a caller can
        /// avoid adding the same interface twice.
        /// </summary>
        public bool Contains(G_Api.InterfaceData interfaceData)
        {
            foreach (Interface iFace in InterfaceList)
            {
                if (iFace.InterfaceType == interfaceData.InterfaceType &&
                    iFace.ControllerNumber == interfaceData.ControllerNumber &&
                    iFace.InterfaceNumber == interfaceData.InterfaceNumber)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Removes the node created by the latest Init.
        /// </summary>
        public void DeleteFromConfigFile()
        {
            // Delete node in the Config file
            _configFileNode.DeleteNode();
        }
    }
}
