/*
 * Models one controller interface of a device for a property grid, and mirrors each visible
 * setting into a per-interface XML configuration node keyed by InterfaceId. Public setters update
 * the field and write the node, while constructors read stored values straight into fields and use
 * the setters only to write defaults for missing entries. The base constructor must create the
 * node before any setter runs, and each subclass then runs its own private SetValues, so an
 * InterfaceCan loads the auto-configuration flag before its CAN settings. InterfaceInfo turns the
 * owning device's connection type into the parameter block that ExecuteSelfTest and Reset pass to
 * G_Api.OpenInterface.
 */
using GApiWrapper;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;

namespace HardwareExplorer
{
    public class Interface
    {
        /// <summary>
        /// Protected so subclasses can write their own elements into the same node. It stays null
        /// until the constructor creates it, so no setter may run before that.
        /// </summary>
        protected ConfigFileNode _configFileNode = null;

        #region configuration file xml

        private const string _xmlAttribName_Name = "name";
        /// <summary>
        /// Kept as an XML attribute of the node, unlike the other settings, which are elements. It
        /// is null until the constructor loads a stored name or assigns a default.
        /// </summary>
        private string _interfaceName = null;
        private const string _xmlAttribName_Id = "id";
        private const string _xmlName_Available = "Available";
        private const string _xmlName_UserComment = "UserComment";

        #endregion

        private Device _deviceRef;
        /// <summary>
        /// Assigned in the constructor after the type and number setters. InterfaceInfo
        /// dereferences it, so it must be set before that getter is read.
        /// </summary>
        [Browsable(false)]
        public Device DeviceRef { get { return _deviceRef; } set { _deviceRef = value; } }

        [Browsable(false)]
        public string InterfaceId { get; protected set; }

        [Browsable(false)]
        public G_Api.InterfaceData InterfaceData { get; private set; }

        /// <summary>
        /// Backing fields that constructors write directly when loading stored values, so nothing
        /// is written back to the configuration node.
        /// </summary>
        private G_Api.InterfaceType _interfaceType;
        private G_Api.InterfaceInfo _interfaceInfo;
        private byte _controllerNumber;
        private byte _interfaceNumber;
        private bool _available;
        private string _userComment;
        /// <summary>
        /// Rebuilds the connection fields from the current DeviceRef on every read, reusing the
        /// controller and interface numbers set in the constructor. Flags are reset to NONE first,
        /// so bits from an earlier read never carry over.
        /// </summary>
        [Browsable(false)]
        public G_Api.InterfaceInfo InterfaceInfo
        {
            get
            {
                _interfaceInfo.HostInterfaceType = _deviceRef.DeviceType;
                _interfaceInfo.Flags = G_Api.InterfaceInfo_Flags.NONE;
                // An Ethernet device carries its own address and port, and the cast requires the
                // device object to be a DeviceEthernet.
                if (_deviceRef.HostCommunicationType == G_Api.HostCommunicationType.Ethernet)
                {
                    _interfaceInfo.Flags |= G_Api.InterfaceInfo_Flags.EthernetParameters;
                    _interfaceInfo.Flags |= G_Api.InterfaceInfo_Flags.EthernetAutoReconnect;
                    DeviceEthernet devEth = (DeviceEthernet)_deviceRef;
                    _interfaceInfo.IpAddress = devEth.IpAddress_UInt32;
                    _interfaceInfo.TcpPort = (UInt16)devEth.TcpPort;
                }
                else if (_deviceRef.HostCommunicationType == G_Api.HostCommunicationType.APIX)
                {
                    DeviceApix devApix = (DeviceApix)this._deviceRef;
                    _interfaceInfo.PortNumber = devApix.ComPort;
                }
                else 
                {
                    // Other connection types address the card by device index. A LanServer device
                    // also takes its IP and port from its host device, which must be a
                    // DeviceEthernet, and gets the Ethernet and LanServer flags.
                    _interfaceInfo.CardNumber = _deviceRef.DeviceIndex;
                    if (_deviceRef.HostCommunicationType == G_Api.HostCommunicationType.LanServer)
                    {
                        _interfaceInfo.Flags |= G_Api.InterfaceInfo_Flags.EthernetParameters | G_Api.InterfaceInfo_Flags.EthernetAutoReconnect | G_Api.InterfaceInfo_Flags.LanServer;
                        DeviceEthernet devEth = (DeviceEthernet)_deviceRef.HostDevice;
                        _interfaceInfo.IpAddress = devEth.IpAddress_UInt32;
                        _interfaceInfo.TcpPort = (UInt16)devEth.TcpPort;
                    }
                }
                return (_interfaceInfo);
            }
        }
                
        #region interface xml

        /// <summary>
        /// Persisted as its byte value. ReadOnly only stops the property grid from editing it; the
        /// constructor still assigns it through the setter.
        /// </summary>
        [Category("1. Interface")]
        [DisplayName("01. Interface Type")]
        [Description("Type of the interface")]
        [ReadOnly(true)]
        public G_Api.InterfaceType InterfaceType 
        {
            get { return _interfaceType; }
            set {
                _interfaceType = value;
                _configFileNode.Element_Set(Common.XmlName_InterfaceType, (byte)value);
            }
        }

        [Category("1. Interface")]
        [DisplayName("02. Controller Number")]
        [Description("Interface controller number")]
        [ReadOnly(true)]
        public byte ControllerNumber
        {
            get { return _controllerNumber; }
            set
            {
                _controllerNumber = value;
                _configFileNode.Element_Set(Common.XmlName_ControllerNumber, value);
            }
        }

        [Category("1. Interface")]
        [DisplayName("03. Interface Number")]
        [Description("Number of the interface")]
        [ReadOnly(true)]
        public byte InterfaceNumber
        {
            get { return _interfaceNumber; }
            set
            {
                _interfaceNumber = value;
                _configFileNode.Element_Set(Common.XmlName_InterfaceNumber, value);
            }
        }

        /// <summary>
        /// Stored in the node as 1 or 0. The constructors do not read it back, so a new instance
        /// starts with false.
        /// </summary>
        [Category("1. Interface")]
        [DisplayName("04. Available")]
        [Description("Indicates if the interface is currently available")]
        [ReadOnly(true)]
        public virtual bool Available
        {
            get { return _available; }
            set
            {
                _available = value;
                _configFileNode.Element_Set(_xmlName_Available, value ? 1 : 0);
            }
        }

        /// <summary>
        /// The setter applies the naming rules. Null is ignored and spaces are removed ("My Port"
        /// becomes "MyPort"). A name equal to the current one, or empty after removal, changes
        /// nothing. A leading digit is rejected with an error box, and a name held by another
        /// interface is taken only if the user agrees to swap.
        /// </summary>
        [Category("2. Configuration")]
        [DisplayName("01. Interface Name")]
        [Description("Logical name assigned to the interface")]
        public string InterfaceName
        {
            get { return _interfaceName; }
            set { 
                if (value == null) {
                    return;
                }
                // remove spaces from name
                string newName = value;
                newName = newName.Replace(" ", "");
                if (_interfaceName == newName) {
                    return;
                }
                // do not start with number. Important for powershell
                if (newName.Length > 0)
                {
                    if (Char.IsNumber(newName[0]))
                    {
                        MessageBox.Show(Properties.Resources.strErrorTxtName, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    Interface interfDuplicateName = Common.Interface_GetByName(newName);
                    if (interfDuplicateName != null)
                    {
                        if (MessageBox.Show("'" + newName + "' " + Properties.Resources.strTextNameUsed + " " + interfDuplicateName.DeviceRef.DeviceTypeDescription + " #" + interfDuplicateName.DeviceRef.DeviceIndex + " Controller " + interfDuplicateName.ControllerNumber + " Interface " + interfDuplicateName.InterfaceNumber + ". " + Properties.Resources.strTextNameSwap,
                            Properties.Resources.strWarning, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            // use a temporary name to switch with
                            string name = this.InterfaceName;
                            // The placeholder must be set before the other interface's setter
                            // runs. That setter's duplicate lookup for the old name then finds
                            // nothing, so it takes the name without asking again.
                            _interfaceName = "tempName";
                            interfDuplicateName.InterfaceName = name;
                        }
                        else
                        {
                            return; // abort
                        }
                    }

                    // The new name reaches the node only after any swap has moved the other
                    // interface to the old name.
                    _interfaceName = newName;
                    _configFileNode.Attribute_Change(_xmlAttribName_Name, newName);
                    if (interfDuplicateName != null)
                    {
                        // Two tree entries changed names, so the whole device tree is refreshed. A
                        // rename without a swap does not refresh it here.
                        Common.MainForm.TreeView_Devices_Update();
                    }
                }
            }
        }
        
        /// <summary>
        /// The constructor loads a stored comment only when it is non-empty, so an empty stored
        /// comment leaves the field null. The setter writes whatever it receives.
        /// </summary>
        [Category("3. User Comments")]
        [DisplayName("01. User Comment")]
        [Description("Feel free to use this part for own notes.")]
        public virtual string UserComment
        {
            get { return _userComment; }
            set
            {
                _userComment = value;
                _configFileNode.Element_Set(_xmlName_UserComment, value);
            }
        }
        #endregion
        
        #region interface data table

        public DataTable ConfigTable = new DataTable();
        protected DataColumn _colProperty;
        protected DataColumn _colCurrent;
        protected DataColumn _colConfig;

        /// <summary>
        /// Category names matching the Category attributes on the properties, available to
        /// subclasses.
        /// </summary>
        protected const string _attrCatInterface = "1. Interface";
        protected const string _attrCatConfiguration = "2. Configuration";
        protected const string _attrCatComment = "3. User Comments";
        #endregion

        /// <summary>
        /// Order matters: the node must exist before the setters run, and InterfaceType must be set
        /// before InterfaceName_SetDefault builds a name from it.
        /// </summary>
        public Interface(Device dev, G_Api.InterfaceData interfaceData)
        {
            this._interfaceInfo = new G_Api.InterfaceInfo();
            this._interfaceInfo.ControllerNumber = interfaceData.ControllerNumber;
            this._interfaceInfo.InterfaceNumber = interfaceData.InterfaceNumber;

            this.InterfaceData = interfaceData.Clone();
            // Example: device id D, controller 0, interface 1 and a type whose name is T give
            // "D_0_1_T". UpdateDeviceData rebuilds the id the same way.
            this.InterfaceId = dev.DeviceId + "_" + interfaceData.ControllerNumber + "_" + interfaceData.InterfaceNumber + "_" + interfaceData.InterfaceType;

            // xml configuration file
            _configFileNode = new ConfigFileNode("Interface", _xmlAttribName_Id, InterfaceId);
            // These setters rewrite the type and numbers into the node on every construction, so
            // the node matches the supplied interface data.
            this.InterfaceType = interfaceData.InterfaceType;
            this.ControllerNumber = interfaceData.ControllerNumber;
            this.InterfaceNumber = interfaceData.InterfaceNumber;
            this.DeviceRef = dev;
            // data table used by property grid
            ConfigTable_Build();

            // user comment
            var userCommentXml = this._configFileNode.Element_GetValue(_xmlName_UserComment);
            if (userCommentXml != null)
            {
                string userComment = userCommentXml.Value;
                if (!string.IsNullOrEmpty(userComment))
                {
                    this._userComment = userComment;
                }
            }

            // interface name
            var interfaceName = this._configFileNode.Attribute_GetValue(_xmlAttribName_Name);
            // A missing or empty name attribute gets a generated default. _interfaceName is still
            // null at this point, so InterfaceName_SetDefault goes through the public setter and
            // stores the name in the node.
            if (interfaceName != null)
            {
                string name = interfaceName.Value;
                if (!string.IsNullOrEmpty(name))
                {
                    this._interfaceName = name;
                }
                else
                {
                    InterfaceName_SetDefault();
                }
            }
            else
            {
                InterfaceName_SetDefault();
            }
        }

        /// <summary>
        /// Adds three columns: property, current value and config value. Only the config value
        /// column accepts edits.
        /// </summary>
        private void ConfigTable_Build()
        {
            _colProperty = new DataColumn("Property");
            _colProperty.ReadOnly = true;
            ConfigTable.Columns.Add(_colProperty);

            _colCurrent = new DataColumn("Current Value");
            _colCurrent.ReadOnly = true;
            ConfigTable.Columns.Add(_colCurrent);

            _colConfig = new DataColumn("Config Value");
            _colConfig.ReadOnly = false;
            ConfigTable.Columns.Add(_colConfig);
        }

        /// <summary>
        /// Tries names made of the type name and a counter from 1 to 254, and takes the first one
        /// Common.Interface_GetByName does not find; for example, if T1 is used, T2 is chosen. If
        /// all 254 are used, the name is left as it was. With no current name the public setter
        /// stores the result in the node; otherwise only the field changes.
        /// </summary>
        protected void InterfaceName_SetDefault()
        {
            string name;
            byte idx = 1;
            for (idx = 1; idx < 255; idx++)
            {
                name = InterfaceType.ToString() + idx;
                if (Common.Interface_GetByName(name) == null)
                {
                    if (string.IsNullOrEmpty(this._interfaceName))
                    {
                        //xml config file property value
                        this.InterfaceName = name;
                    }
                    else
                    {
                        //variable
                        this._interfaceName = name;
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Rewrites this interface's node for a possibly changed device. The id attribute is
        /// rebuilt from the new device id and the stored numbers, device details are written, and
        /// the whole configuration file is saved at the end. DeviceRef is not changed here.
        /// </summary>
        public void UpdateDeviceData(Device device)
        {
            InterfaceId = device.DeviceId + "_" + ControllerNumber + "_" + InterfaceNumber + "_" + InterfaceType;
            _configFileNode.Attribute_Change(_xmlAttribName_Id, this.InterfaceId);
            _configFileNode.Element_Set(Common.XmlName_DeviceType, (byte)(device.DeviceType));
            _configFileNode.Element_Set(Common.XmlName_DeviceIndex, (byte)(device.DeviceIndex));
            _configFileNode.Element_Set(Common.XmlName_Serial, device.SerialNumber);
            _configFileNode.Element_Set(Common.XmlName_HostCommType, (byte)device.HostCommunicationType);
            switch (device.HostCommunicationType)
            {
                case G_Api.HostCommunicationType.Ethernet:
                case G_Api.HostCommunicationType.LanServer:
                    DeviceEthernet devEth;
                    // When the device sits behind a host device, the host's serial is stored and
                    // the network data come from the host, which must be a DeviceEthernet.
                    // Otherwise the device itself supplies them.
                    if (device.HostDevice != null)
                    {
                        devEth = (DeviceEthernet)device.HostDevice;
                        _configFileNode.Element_Set(Common.XmlName_HostSerial, devEth.SerialNumber);
                    }
                    else
                    {
                        devEth = device as DeviceEthernet;
                    }
                    _configFileNode.Element_Set(Common.XmlName_IpAddress, devEth.IpAddress_UInt32);
                    _configFileNode.Element_Set(Common.XmlName_TcpPort, devEth.TcpPort);
                    _configFileNode.Element_Set(Common.XmlName_SubNetMask, devEth.SubNetMask_UInt32);
                    break;
                case G_Api.HostCommunicationType.APIX:
                    // An APIX device stores only its COM port, in addition to the common entries
                    // above.
                    DeviceApix dapix = device as DeviceApix;
                    _configFileNode.Element_Set(Common.XmlName_ComPort, dapix.ComPort);
                    break;
                default:
                    break;
            }

            Common.ConfigFile_Save();
        }

        /// <summary>
        /// A successful open is the whole test: the handle is closed straight away, and success is
        /// reported only if OpenInterface did not throw a GApiErrorException.
        /// </summary>
        public void ExecuteSelfTest()
        {
            uint iHandle = G_Api.InvalidPortHandle;
            Common.MainForm.Cursor = Cursors.WaitCursor;
            try
            {
                Common.SetStatus(Properties.Resources.strStatusSelfTest);
                G_Api.OpenInterface(G_Api.OpenInterface_CmdFlags.None, InterfaceInfo, out iHandle);
            }
            catch (GApiWrapper.GApiErrorException ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            finally
            {
                // The finally block also runs on the early return from the catch, so the handle is
                // closed, the cursor restored and the status cleared in every case. iHandle starts
                // as InvalidPortHandle so it holds a defined value when CloseInterface is called.
                G_Api.CloseInterface(iHandle);
                Common.MainForm.Cursor = Cursors.Default;
                Common.ResetStatus();
            }
            MessageBox.Show(Properties.Resources.strSelfTestPassed, Properties.Resources.strSuccess, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Uses the same open-and-close frame as ExecuteSelfTest, but opens with the
        /// UseCurrentConfig and IgnoreIfOpenFail flags and passes the handle to
        /// G_Common.InitInterface before closing it.
        /// </summary>
        public void Reset()
        {
            uint iHandle = G_Api.InvalidPortHandle;
            Common.MainForm.Cursor = Cursors.WaitCursor;
            try
            {
                Common.SetStatus(Properties.Resources.strStatusResetInterface);
                G_Api.OpenInterface(G_Api.OpenInterface_CmdFlags.UseCurrentConfig | G_Api.OpenInterface_CmdFlags.IgnoreIfOpenFail, InterfaceInfo, out iHandle);
                G_Common.InitInterface(iHandle);
            }
            catch (GApiWrapper.GApiErrorException ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            finally
            {
                G_Api.CloseInterface(iHandle);
                Common.MainForm.Cursor = Cursors.Default;
                Common.ResetStatus();
            }
            MessageBox.Show(Properties.Resources.strResetInterfacePassed, Properties.Resources.strSuccess, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public void DeleteFromConfigFile()
        {
            _configFileNode.DeleteNode();
        }

    }

    public class InterfaceAutoConfig : Interface
    {
        private const string _xmlName_AutoConfig = "EnableAutomaticConfiguration";

        private bool _enableAutomaticConfiguration;
        [Category("2. Configuration")]
        [DisplayName("02. Enable Automatic Configuration")]
        [Description("If enabled, configuration parameters are applied when a connection to the interface is established.")]
        public bool EnableAutomaticConfiguration
        {
            get { return _enableAutomaticConfiguration; }
            set
            {
                _enableAutomaticConfiguration = value;
                _configFileNode.Element_Set(_xmlName_AutoConfig, value ? 1 : 0);
            }
        }

        public InterfaceAutoConfig(Device dev, G_Api.InterfaceData interfaceData)
            : base(dev, interfaceData)
        {
            SetValues();
        }

        /// <summary>
        /// Runs after the base constructor, so the node already exists. A stored value is read into
        /// the field only, while a missing one goes through the setter, which stores the default
        /// false as 0.
        /// </summary>
        private void SetValues()
        {
            var xml = this._configFileNode.Element_GetValue(_xmlName_AutoConfig);
            if (xml != null)
            {
                this._enableAutomaticConfiguration = (bool)xml;
            }
            else  
            {
                EnableAutomaticConfiguration = false;
            }
        }
    }

    /// <summary>
    /// Its SetValues is a private method separate from the base class's, so both run, one from each
    /// constructor.
    /// </summary>
    class InterfaceCan : InterfaceAutoConfig
    {
        /// <summary>
        /// These numeric values are what IdMode writes to the node and reads back.
        /// </summary>
        public enum G_Can_IdMode_t : byte { Standard = 0x00, Extended = 0x01, Mixed = 0x02}

        private const string _xmlName_EnableBlinking = "EnableBlinking";
        private const string _xmlName_BaudRate = "BaudRate";
        private const string _xmlName_IdMode = "IdMode";
        private const string _xmlName_Acknowledge = "Acknowledge";

        private bool _enableBlinking;
        private UInt32 _baudRate;
        private G_Can_IdMode_t _idMode;
        private bool _acknowledge;

        [Category("2. Configuration")]
        [DisplayName("03. Enable Blinking")]
        [Description("Enable blinking of the interface LED on the front panel")]
        public bool EnableBlinking
        {
            get { return (_enableBlinking); }
            set { _enableBlinking = value;
                _configFileNode.Element_Set(_xmlName_EnableBlinking, value ? 1 : 0);
            }
        }

        [Category("2. Configuration")]
        [DisplayName("04. Baud Rate [baud]")]
        [Description("Baud rate in Hertz")]
        public UInt32 BaudRate
        {
            get { return (_baudRate); }
            set { _baudRate = value;
                _configFileNode.Element_Set(_xmlName_BaudRate, value);
            }
        }
        
        [Category("2. Configuration")]
        [DisplayName("05. ID Mode")]
        [Description("CAN frame ID mode")]
        public G_Can_IdMode_t IdMode
        {
            get { return (_idMode); }
            set { _idMode = value;
                _configFileNode.Element_Set(_xmlName_IdMode, (byte)value);
            }
        }

        [Category("2. Configuration")]
        [DisplayName("06. Acknowledge")]
        [Description("Send acknowledge after receiving a CAN frame")]
        public bool Acknowledge
        {
            get { return (_acknowledge); }
            set { _acknowledge = value;
                _configFileNode.Element_Set(_xmlName_Acknowledge, value ? 1 : 0);
            }
        }

        public InterfaceCan(Device dev, G_Api.InterfaceData interfaceData) : base(dev, interfaceData)
        {
            SetValues();
        }


        /// <summary>
        /// Defaults for missing entries are blinking off, 500000 baud, standard IDs and acknowledge
        /// on. Each default goes through its setter, so the node gains the entry.
        /// </summary>
        private void SetValues()
        {
            var xml = this._configFileNode.Element_GetValue(_xmlName_EnableBlinking);
            if (xml != null)
            {
                this._enableBlinking = (bool)xml;
            }
            else
            {
                EnableBlinking = false;
            }

            xml = this._configFileNode.Element_GetValue(_xmlName_BaudRate);
            if (xml != null)
            {
                this._baudRate = (uint)xml;
            }
            else
            {
                BaudRate = 500000;
            }

            xml = this._configFileNode.Element_GetValue(_xmlName_IdMode);
            if (xml != null)
            {
                // Stored as a byte value and read back through uint and then byte, so a stored 2
                // becomes Mixed.
                this._idMode = (G_Can_IdMode_t)(byte)(uint)xml;
            }
            else
            {
                IdMode = G_Can_IdMode_t.Standard;
            }

            xml = this._configFileNode.Element_GetValue(_xmlName_Acknowledge);
            if (xml != null)
            {
                this._acknowledge = (bool)xml;
            }
            else      
            {
                Acknowledge = true;
            }
        }
    }
}
