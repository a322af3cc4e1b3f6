/*
 * Shows the single top-level Configuration element of the configuration file in a property grid
 * and keeps each editable property's backing field in step with the XML. The constructor loads the
 * name attribute and the Description child from an existing element. If there is none, it creates
 * one named after the machine with an empty description and saves it. It then asks G_Api for the
 * tested and installed firmware package versions, which stay read-only and which DeviceFirmware
 * compares as plain strings.
 */
using System;
using System.Xml.Linq;
using GApiWrapper;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;

namespace HardwareExplorer
{
    class ConfigurationInfo
    {
        private string _xmlName_Configuration;
        private string _xmlName_Configuration_Name;
        private string _xmlName_Configuration_Desc;

        private XElement _configurationNode;

        private string _name;
        /// <summary>
        /// The numeric prefixes in DisplayName fix the order of entries in the property grid, which
        /// sorts by display name within a category.
        /// </summary>
        [Category("Configuration Info")]
        [DisplayName("1. Name")]
        [Description("Configuration Name")]
        public string Name
        {
            get
            {
                return _name;
            }
            // Setting the name updates the field, the name attribute and the file, then redraws
            // the device tree so the new label appears.
            set
            {
                _name = value;
                _configurationNode.Attribute(_xmlName_Configuration_Name).Value = value;
                Common.ConfigFile_Save();
                Common.MainForm.TreeView_Devices_Refresh();
            }
        }

        private string _description;
        [Category("Configuration Info")]
        [DisplayName("2. Description")]
        [Description("Configuration Description")]
        [Editor(typeof(System.ComponentModel.Design.MultilineStringEditor), typeof(UITypeEditor))]
        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                // The Description child element is added if it is missing and overwritten
                // otherwise, then the file is saved.
                _description = value;
                var descNode = _configurationNode.Element(_xmlName_Configuration_Desc);
                if (descNode == null) _configurationNode.Add(new XElement(_xmlName_Configuration_Desc, value));
                else descNode.Value = value;
                Common.ConfigFile_Save();
            }
        }

        [Category("Configuration Info")]
        [DisplayName("3. Tested Firmware Package Version")]
        [Description("Version of the firmware package the G-API was tested with")]
        public string TestedFirmwarePackage
        { get; private set; }

        [Category("Configuration Info")]
        [DisplayName("4. Installed Firmware Package Version")]
        [Description("Version of the currently installed firmware package")]
        public string InstalledFirmwarePackage
        { get; private set; }
        /// <summary>
        /// Get General Configuration Information
        /// </summary>
        public ConfigurationInfo()
        {
            _xmlName_Configuration = "Configuration";
            _xmlName_Configuration_Name = "name";
            _xmlName_Configuration_Desc = "Description";

            // Element only looks at direct children of the root, so a Configuration element nested
            // deeper is not found.
            _configurationNode = Common.ConfigFileRootNode.Element(_xmlName_Configuration);

            if (_configurationNode != null)
            {
                _name = _configurationNode.Attribute(_xmlName_Configuration_Name).Value;
                var descr = _configurationNode.Element(_xmlName_Configuration_Desc);
                if (descr != null)
                {
                    _description = descr.Value;
                }
                else
                {
                    // This goes through the property setter rather than the field, so the missing
                    // Description element is added to the XML and saved.
                    Description = "";
                }
            }
            else
            {
                _name = Environment.MachineName;
                _description = "";
                _configurationNode = new XElement(_xmlName_Configuration,
                        new XAttribute(_xmlName_Configuration_Name, _name),
                        new XElement(_xmlName_Configuration_Desc, _description));
                Common.ConfigFileRootNode.Add(_configurationNode);
                Common.ConfigFile_Save();
            }

            UInt32 major;
            UInt32 minor;
            UInt32 build;
            try
            {
                G_Api.GetFirmwarePackageVersion_Tested(out major, out minor, out build);
                // The property starts as null, and appending to null yields just the new text:
                // major 3, minor 1, build 20 gives "3.1.20".
                TestedFirmwarePackage += string.Format("{0}.{1}.{2}", major, minor, build);
            }
            catch (GApiErrorException)
            {
                // A failed query stores "not available" instead of a version, so after the
                // constructor returns the property holds text rather than null.
                TestedFirmwarePackage += "not available";
            }

            try
            {
                G_Api.GetFirmwarePackageVersion_Installed(out major, out minor, out build);
                InstalledFirmwarePackage += string.Format("{0}.{1}.{2}", major, minor, build);
            }
            catch (GApiErrorException)
            {
                InstalledFirmwarePackage += "not available";
            }
        }
    }
}
