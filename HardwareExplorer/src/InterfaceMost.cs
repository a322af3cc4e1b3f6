/*
 * Holds the MOST bus settings of an interface: device mode, clock mode, how the logical node
 * address is assigned, the address itself, the group address and the network master mode. Every
 * property stores to a private field and writes the new value to the configuration file node,
 * enums as their byte value and addresses as numbers. The constructor reads each element once.
 * Values it finds go only into the fields, and missing ones go through the setters so their
 * defaults are written to the file. The nested byte enums hold the only named values for each
 * mode.
 */
using GApiWrapper;
using System;
using System.Xml.Linq;

namespace HardwareExplorer
{
    internal class InterfaceMost : Interface
    {
        #region XML string constants

        private const string _xmlName_DeviceMode = "DeviceMode";
        private const string _xmlName_ClockMode = "ClockMode";
        private const string _xmlName_LogicalNodeAddressMode = "LogicalNodeAddressMode";
        private const string _xmlName_LogicalNodeAddress = "LogicalNodeAddress";
        private const string _xmlName_GroupAddress = "GroupAddress";
        private const string _xmlName_NetworkMasterMode = "NetworkMasterMode";

        #endregion

        #region Configuration

        /// <summary>
        /// The enum fields start at member 0, which matches the defaults SetValues writes, so the
        /// two agree even before the file is read.
        /// </summary>
        private Most_DeviceMode _deviceMode;
        /// <summary>
        /// SetValues always assigns both addresses afterwards, so the defaults that take effect are
        /// the ones there: 0x100 (256) and 0x3FF (1023).
        /// </summary>
        private ushort _logicalNodeAddress = 0x100;
        private ushort _groupAddress = 0x3FF;
        private Most_ClockMode _clockMode;
        private Most_LogicalNodeAddressMode _logicalNodeAddressMode;
        private Most_NetworkMasterMode _networkMasterMode;

        [System.ComponentModel.Category("2. Configuration")]
        [System.ComponentModel.DisplayName("04. Device Mode")]
        [System.ComponentModel.Description("Specifies if the device is in Master, Slave or Spy mode.")]
        public Most_DeviceMode DeviceMode
        {
            get { return _deviceMode; }
            set
            {
                _deviceMode = value;
                // Enums are written as their byte value, so Slave is stored as 1 and Spy as 2.
                // Renaming members does not affect stored files, but renumbering them does.
                _configFileNode.Element_Set(_xmlName_DeviceMode, (Byte)value);
            }
        }

        [System.ComponentModel.Category("2. Configuration")]
        [System.ComponentModel.DisplayName("05. Clock Mode")]
        [System.ComponentModel.Description("Specifies the frequency of the Most communication.")]
        public Most_ClockMode ClockMode
        {
            get { return _clockMode; }
            set
            {
                _clockMode = value;
                _configFileNode.Element_Set(_xmlName_ClockMode, (Byte)value);
            }
        }

        [System.ComponentModel.Category("2. Configuration")]
        [System.ComponentModel.DisplayName("06. Logical Node Address Mode")]
        [System.ComponentModel.Description(
            "Specifies whether the interface has a static address, or an address that is relative to other nodes."
            )]
        public Most_LogicalNodeAddressMode LogicalNodeAddressMode
        {
            get { return _logicalNodeAddressMode; }
            set
            {
                _logicalNodeAddressMode = value;
                _configFileNode.Element_Set(_xmlName_LogicalNodeAddressMode, (Byte)value);
            }
        }

        /// <summary>
        /// Edits in the property grid go through HexConverter. The field is a ushort, so addresses
        /// range from 0 to 65535.
        /// </summary>
        [System.ComponentModel.Category("2. Configuration")]
        [System.ComponentModel.DisplayName("07. Logical Node Address")]
        [System.ComponentModel.Description(
            "The address of the current interface. If the 'Logical Address Mode' is set to 'Derive From Position', this value will be ignored.")
        ]
        [System.ComponentModel.TypeConverter(typeof(HexConverter))]
        public ushort LogicalNodeAddress
        {
            get { return _logicalNodeAddress; }
            set
            {
                _logicalNodeAddress = value;
                _configFileNode.Element_Set(_xmlName_LogicalNodeAddress, value);
            }
        }

        [System.ComponentModel.Category("2. Configuration")]
        [System.ComponentModel.DisplayName("8. Group Address")]
        [System.ComponentModel.Description("Address of the group the current interface belongs to.")]
        [System.ComponentModel.TypeConverter(typeof(HexConverter))]
        public ushort GroupAddress
        {
            get { return _groupAddress; }
            set
            {
                _groupAddress = value;
                _configFileNode.Element_Set(_xmlName_GroupAddress, value);
            }
        }

        [System.ComponentModel.Category("2. Configuration")]
        [System.ComponentModel.DisplayName("09. Network Master Mode")]
        [System.ComponentModel.Description("Specifies whether the interface is network master or slave.")]
        public Most_NetworkMasterMode NetworkMasterMode
        {
            get { return _networkMasterMode; }
            set
            {
                _networkMasterMode = value;
                _configFileNode.Element_Set(_xmlName_NetworkMasterMode, (Byte)value);
            }
        }

        #endregion

        #region constructor

        public InterfaceMost(Device dev, G_Api.InterfaceData interfaceData) : base(dev, interfaceData)
        {
            SetValues();
        }

        /// <summary>
        /// Sets the values
        /// </summary>
        private void SetValues()
        {
            // A present element only fills the field, and a missing one is written with its
            // default through the setter. A new configuration therefore gets TimingMaster, the
            // 44100 Hz clock, DeriveFromPosition, address 0x100, group 0x3FF and Master.
            XElement xe = _configFileNode.Element_GetValue(_xmlName_DeviceMode);
            // Stored modes are read as uint, narrowed to a byte and then cast to the enum. A
            // number with no member, such as 5, becomes an unnamed enum value rather than an
            // error, while non-numeric text throws.
            if (xe != null) _deviceMode = (Most_DeviceMode)(Byte)(uint)xe;
            else DeviceMode = Most_DeviceMode.TimingMaster;

            xe = _configFileNode.Element_GetValue(_xmlName_ClockMode);
            if (xe != null) _clockMode = (Most_ClockMode)(Byte)(uint)xe;
            else ClockMode = Most_ClockMode.Hz_44100;

            xe = _configFileNode.Element_GetValue(_xmlName_LogicalNodeAddressMode);
            if (xe != null) _logicalNodeAddressMode = (Most_LogicalNodeAddressMode)(Byte)(uint)xe;
            else LogicalNodeAddressMode = Most_LogicalNodeAddressMode.DeriveFromPosition;

            xe = _configFileNode.Element_GetValue(_xmlName_LogicalNodeAddress);
            // Narrowing to ushort keeps the low 16 bits under default unchecked arithmetic, so a
            // stored 65536 + 256 would load as 0x100.
            if (xe != null) _logicalNodeAddress = (ushort)(uint)xe;
            else LogicalNodeAddress = 0x100;

            xe = _configFileNode.Element_GetValue(_xmlName_GroupAddress);
            if (xe != null) _groupAddress = (ushort)(uint)xe;
            else GroupAddress = 0x3FF;

            xe = _configFileNode.Element_GetValue(_xmlName_NetworkMasterMode);
            if (xe != null) _networkMasterMode = (Most_NetworkMasterMode)(Byte)(uint)xe;
            else NetworkMasterMode = Most_NetworkMasterMode.Master;
        }

        #endregion

        /// <summary>
        /// Byte values, stored in the configuration file as numbers.
        /// </summary>
        public enum Most_DeviceMode : byte
        {
            TimingMaster = 0,
            Slave = 1,
            Spy = 2
        }

        /// <summary>
        /// Only one clock frequency is defined, so an enum editor offers a single choice.
        /// </summary>
        public enum Most_ClockMode : byte
        {
            Hz_44100 = 0
        }

        public enum Most_LogicalNodeAddressMode : byte
        {
            DeriveFromPosition = 0,
            Static = 1
        }

        public enum Most_NetworkMasterMode : byte
        {
            Master = 0,
            Slave = 1
        }
    }
}
