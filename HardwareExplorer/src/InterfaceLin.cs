/*
 * Holds the LIN settings of an interface: LED blinking, baud rate, a master group with break
 * timing and a slave group with baud rate detection. Each property keeps a private field and
 * writes through to a named element of the configuration file node when set. The constructor loads
 * every element once. Stored values are copied into the fields without writing, while missing ones
 * are set through the properties so their defaults land in the file. The category strings numbered
 * 2 to 4 order the groups in a property grid, and the numbered display names order the rows within
 * each group.
 */
using System;
using System.Xml.Linq;
using GApiWrapper;

namespace HardwareExplorer
{
    internal class InterfaceLin : InterfaceAutoConfig
    {
        #region XML string constants

        /// <summary>
        /// These strings are the element names in the configuration file. Changing one leaves
        /// values stored under the old name unread, so the default is written again under the new
        /// name.
        /// </summary>
        private const string _xmlName_EnableBlinking = "EnableBlinking";
        private const string _xmlName_BaudRate = "BaudRate";

        //Master section
        private const string _xmlName_MasterTask = "EnableMasterTask";
        private const string _xmlName_BreakTime = "BreakTime";
        private const string _xmlName_BreakDelimiterTime = "BreakDelimiterTime";

        //Slave section
        private const string _xmlName_SlaveTask = "EnableSlaveTask";
        private const string _xmlName_BaudRateDetection = "EnableBaudRateDetection";

        #endregion

        #region Configuration

        private bool _enableBlinking;
        private UInt32 _baudRate;

        //Master section
        private bool _enableMasterTask;
        private UInt32 _breakTime;
        private UInt32 _breakDelimiterTime;

        //Slave section
        private bool _enableSlaveTask;
        private bool _enableBaudRateDetection;

        [System.ComponentModel.Category("2. Configuration")]
        [System.ComponentModel.DisplayName("03. Enable Blinking")]
        [System.ComponentModel.Description("Enable blinking of the interface LED on the front panel")]
        public bool EnableBlinking
        {
            get { return _enableBlinking; }
            set
            {
                _enableBlinking = value;
                // Boolean settings are stored as 1 or 0, which the (bool) conversion in SetValues
                // reads back as true or false.
                _configFileNode.Element_Set(_xmlName_EnableBlinking, (_enableBlinking ? 1 : 0));
            }
        }

        [System.ComponentModel.Category("2. Configuration")]
        [System.ComponentModel.DisplayName("04. Baud Rate [baud]")]
        [System.ComponentModel.Description("Baud rate in Hertz")]
        public UInt32 BaudRate
        {
            get { return _baudRate; }
            set
            {
                _baudRate = value;
                // The number is stored without validation, so zero or any other UInt32 is written
                // as given.
                _configFileNode.Element_Set(_xmlName_BaudRate, value);
            }
        }

        #region Master

        /// <summary>
        /// This shared category keeps the three master rows together under heading 3.
        /// </summary>
        private const string _attrCatMaster = "3. Master Configuration";

        [System.ComponentModel.Category(_attrCatMaster)]
        [System.ComponentModel.DisplayName("01. Enable Master Task")]
        [System.ComponentModel.Description("Enable Master Task")]
        public bool EnableMasterTask
        {
            get { return _enableMasterTask; }
            set
            {
                _enableMasterTask = value;
                _configFileNode.Element_Set(_xmlName_MasterTask, (_enableMasterTask ? 1 : 0));
            }
        }

        [System.ComponentModel.Category(_attrCatMaster)]
        [System.ComponentModel.DisplayName("02. Break Time")]
        [System.ComponentModel.Description(
            "Break time in bit times (Duration of the low level of the" +
            @"'Break' , that signals the start of a new LIN frame.)")]
        public UInt32 BreakTime
        {
            get { return _breakTime; }
            set
            {
                _breakTime = value;
                _configFileNode.Element_Set(_xmlName_BreakTime, value);
            }
        }

        [System.ComponentModel.Category(_attrCatMaster)]
        [System.ComponentModel.DisplayName("03. Break Delimiter Time")]
        [System.ComponentModel.Description("Break delimiter time in bit times (" +
                                           "Time between the end of the low level of the 'Break' and the beginning of the start bit.)"
            )]
        public UInt32 BreakDelimiterTime
        {
            get { return _breakDelimiterTime; }
            set
            {
                _breakDelimiterTime = value;
                _configFileNode.Element_Set(_xmlName_BreakDelimiterTime, value);
            }
        }

        #endregion

        #region Slave

        /// <summary>
        /// This shared category holds the slave rows, which sort after the master group because of
        /// the leading 4.
        /// </summary>
        private const string _attrCatSlave = "4. Slave Configuration";

        [System.ComponentModel.Category(_attrCatSlave)]
        [System.ComponentModel.DisplayName("01. Enable Slave Task")]
        [System.ComponentModel.Description("Enable Slave Task")]
        public bool EnableSlaveTask
        {
            get { return _enableSlaveTask; }
            set
            {
                _enableSlaveTask = value;
                _configFileNode.Element_Set(_xmlName_SlaveTask, (_enableSlaveTask ? 1 : 0));
            }
        }

        [System.ComponentModel.Category(_attrCatSlave)]
        [System.ComponentModel.DisplayName("02. Enable BaudRate Detection")]
        [System.ComponentModel.Description("Enable BaudRate Detection")]
        public bool EnableBaudRateDetection
        {
            get { return _enableBaudRateDetection; }
            set
            {
                _enableBaudRateDetection = value;
                _configFileNode.Element_Set(_xmlName_BaudRateDetection, (_enableBaudRateDetection ? 1 : 0));
            }
        }

        #endregion

        #endregion

        #region constructor

        public InterfaceLin(Device dev, G_Api.InterfaceData interfaceData) : base(dev, interfaceData)
        {
            SetValues();
        }

        #endregion

        /// <summary>
        /// Sets the values
        /// </summary>
        private void SetValues()
        {
            // Each missing element is added with its default through the property setter, while a
            // present one only fills the field. A file that already holds all seven elements is
            // therefore left unchanged.
            XElement xe = _configFileNode.Element_GetValue(_xmlName_EnableBlinking);
            if (xe != null) _enableBlinking = (bool)xe;
            else EnableBlinking = false;

            // With no BaudRate element the interface starts at 19200, and that value is written to
            // the file.
            xe = _configFileNode.Element_GetValue(_xmlName_BaudRate);
            // The uint conversion throws if the stored text is not a whole number in range, for
            // example "-1" or "19200.5", and nothing here catches it.
            if (xe != null) _baudRate = (UInt32)xe;
            else BaudRate = 19200;

            //Master section
            xe = _configFileNode.Element_GetValue(_xmlName_MasterTask);
            // Both task flags default to enabled, so a new configuration has the master and slave
            // tasks switched on together.
            if (xe != null) _enableMasterTask = (bool)xe;
            else EnableMasterTask = true;

            // The break defaults to 13 and its delimiter to 1, counted in the units the properties
            // describe.
            xe = _configFileNode.Element_GetValue(_xmlName_BreakTime);
            if (xe != null) _breakTime = (UInt32)xe;
            else BreakTime = 13;

            xe = _configFileNode.Element_GetValue(_xmlName_BreakDelimiterTime);
            if (xe != null) _breakDelimiterTime = (UInt32)xe;
            else BreakDelimiterTime = 1;

            //Slave section
            xe = _configFileNode.Element_GetValue(_xmlName_SlaveTask);
            if (xe != null) _enableSlaveTask = (bool)xe;
            else EnableSlaveTask = true;

            // Baud rate detection starts disabled.
            xe = _configFileNode.Element_GetValue(_xmlName_BaudRateDetection);
            if (xe != null) _enableBaudRateDetection = (bool)xe;
            else EnableBaudRateDetection = false;
        }
    }
}
