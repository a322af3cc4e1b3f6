/*
 * Holds the FlexRay settings of an interface, each mirrored between a private field and an element
 * of the interface's configuration file node. The property setters update the field and write the
 * value to the file in one step, while the constructor copies stored values straight into the
 * fields. Elements missing from the file are filled through the setters, so the first construction
 * writes the defaults into the file: single channel off, MFR4300 and TJA1080.
 */
using System;
using System.Xml.Linq;
using GApiWrapper;

namespace HardwareExplorer
{
    internal class InterfaceFlexRay : InterfaceAutoConfig
    {
        #region XML string constants

        private const string _xmlName_SingleChannel = "SingleChannel";
        private const string _xmlName_ControllerType = "ControllerType";
        private const string _xmlName_TransceiverType = "TransceiverType";

        #endregion

        #region Configuration

        private bool _singleChannel;
        private G_FlexRay_ControllerType_t _controllerType;
        private G_FlexRay_TransceiverType_t _transceiverType;

        [System.ComponentModel.Category("2. Configuration")]
        [System.ComponentModel.DisplayName("03. Single Channel")]
        [System.ComponentModel.Description("Enable Single Channel Mode")]
        public bool SingleChannel
        {
            get { return _singleChannel; }
            set
            {
                _singleChannel = value;
                // The flag is written as 1 or 0, and the XElement bool conversion in SetValues
                // reads both 1/0 and true/false.
                _configFileNode.Element_Set(_xmlName_SingleChannel, (value ? 1 : 0));
            }
        }

        [System.ComponentModel.Category("2. Configuration")]
        [System.ComponentModel.DisplayName("04. Controller Type")]
        [System.ComponentModel.Description("Type of FlexRay interface controller")]
        public G_FlexRay_ControllerType_t ControllerType
        {
            get { return _controllerType; }
            set
            {
                _controllerType = value;
                _configFileNode.Element_Set(_xmlName_ControllerType, (Byte)value);
            }
        }

        [System.ComponentModel.Category("2. Configuration")]
        [System.ComponentModel.DisplayName("05. Transceiver Type")]
        [System.ComponentModel.Description("Type of FlexRay interface transceiver")]
        public G_FlexRay_TransceiverType_t TransceiverType
        {
            get { return _transceiverType; }
            set
            {
                _transceiverType = value;
                _configFileNode.Element_Set(_xmlName_TransceiverType, (Byte)value);
            }
        }

        #endregion

        #region constructor

        public InterfaceFlexRay(Device dev, G_Api.InterfaceData interfaceData) : base(dev, interfaceData)
        {
            SetValues();
        }

        /// <summary>
        /// Sets the values
        /// </summary>
        private void SetValues()
        {
            // A present element fills only the field, so reading never rewrites the file. Text
            // that does not parse makes the cast throw, and nothing here catches it.
            XElement xe = _configFileNode.Element_GetValue(_xmlName_SingleChannel);
            if (xe != null) _singleChannel = (bool)xe;
            else SingleChannel = false;

            xe = _configFileNode.Element_GetValue(_xmlName_ControllerType);
            // The stored number is read as uint and narrowed to a byte before it becomes the enum.
            // Under default unchecked arithmetic 257 would become 1 (MFR4310), and a byte with no
            // enum member, such as 7, is kept as an unnamed value.
            if (xe != null) _controllerType = (G_FlexRay_ControllerType_t)(Byte)(uint)xe;
            else ControllerType = G_FlexRay_ControllerType_t.MFR4300;

            xe = _configFileNode.Element_GetValue(_xmlName_TransceiverType);
            if (xe != null) _transceiverType = (G_FlexRay_TransceiverType_t)(Byte)(uint)xe;
            else TransceiverType = G_FlexRay_TransceiverType_t.TJA1080;
        }

        #endregion

        public enum G_FlexRay_ControllerType_t : byte
        {
            MFR4300 = 0,
            MFR4310 = 1
        }

        public enum G_FlexRay_TransceiverType_t : byte
        {
            TJA1080 = 0
        }
    }
}
