/*
 * Keeps the explorer's user options and its lists of network adapters, IP addresses and serial
 * ports in an XML file under the configuration directory. The file is loaded when the object is
 * constructed and written back on save. LoadSettings reads each value by a fixed XPath and keeps
 * the default wherever a node is missing. It then merges the saved adapter and COM port lists with
 * what the G_Api library currently reports, and calls SaveSettings so the file matches the merged
 * state. SaveSettings reloads the file, updates single values in place, deletes and rewrites every
 * list entry, then saves. The private XML helpers create missing element chains along a path, so
 * writes succeed against a file holding only an empty root.
 */
using System;
using System.IO;
using System.Xml;
using System.Net;
using System.Globalization;
using System.Collections.Generic;
using System.Windows.Forms;

using GApiWrapper;


namespace HardwareExplorer
{
    class AppSettings
    {
        /// <summary>
        /// Persisted as its numeric value (0, 1 or 2 in declaration order): SaveSettings writes it
        /// through a byte cast and LoadSettings casts a byte back, so reordering the members
        /// changes what existing saved files mean.
        /// </summary>
        public enum ScanMode_t
        {
            NoScan,
            ScanIPList,
            ScanNetworkAdapters
        }

        #region #### Public Members ####

        public bool   ShowEthernetScanWarning           { get; set; }
        public bool   HideDisconnectedDevices           { get; set; }
        public bool   DoNotScanForNewDevices            { get; set; }
        public bool   UpdateDeviceTemperature           { get; set; }
        public ScanMode_t ScanMode                      { get; set; }       

        /// <summary>
        /// BuildNetworkAdapterList assigns a new list to this property, so code that kept the
        /// earlier reference does not see the current adapters; the IP and COM port lists are
        /// instead cleared and refilled in place.
        /// </summary>
        public LinkedList<NetworkAdapter> NetworkAdapters    { get; set; }
        public LinkedList<IpAddress>      IPList            { get; set; }
        public LinkedList<ComPort>        ComPorts          { get; set; }

        #endregion
        
        #region #### Xml Paths ####

        const string _xPath_ShowEthernetScanWarning                 = "Settings/HardwareExplorer/Settings/ShowEthernetScanWarning";
        const string _xPath_HideDisconnectedDevices                 = "Settings/HardwareExplorer/Settings/Application/General/HideDisconnectedDevices";
        const string _xPath_DoNotScanForNewDevices                  = "Settings/HardwareExplorer/Settings/Application/General/DoNotScanForNewDevices";
        const string _xPath_UpdateDeviceTemperature                 = "Settings/HardwareExplorer/Settings/Application/General/UpdateDeviceTemperature";
        const string _xPath_ScanMode                                = "Settings/HardwareExplorer/Settings/Application/Ethernet/ScanMode";
        /// <summary>
        /// The three list paths address repeated elements whose data sits in attributes rather than
        /// inner text, one element per entry.
        /// </summary>
        const string _xPath_NetworkAdapter                          = "Settings/HardwareExplorer/Settings/Application/Ethernet/NetworkAdapters/NetworkAdapter";
        const string _xPath_IP                                      = "Settings/HardwareExplorer/Settings/Application/Ethernet/IPList/IPAddress";
        const string _xPath_ComPort                                 = "Settings/HardwareExplorer/Settings/Application/Serial/ComPorts/ComPort";

        #endregion

        #region #### Constructor ####

        string _filepath;

        /// <summary>
        /// The three lists must exist before LoadSettings runs because it clears and fills them.
        /// Properties not set here keep their type defaults when the file lacks their node:
        /// HideDisconnectedDevices and DoNotScanForNewDevices start false and ScanMode starts as
        /// NoScan.
        /// </summary>
        public AppSettings()
        {
            _filepath = Path.Combine(Common.ConfigDirPath, "g_settings.xml");

            // Set default values
            ShowEthernetScanWarning = true;
            UpdateDeviceTemperature = true;

            NetworkAdapters     = new LinkedList<NetworkAdapter>();
            IPList              = new LinkedList<IpAddress>();
            ComPorts            = new LinkedList<ComPort>();

            LoadSettings();
        }

        #endregion

        #region #### Methods ####
        /// <summary>
        /// Writes a declaration and an empty Settings root, replacing any file at the path;
        /// LoadSettings calls it only after the file was not found, and that root is what
        /// CreateNodeFromXPath finds as the first step of every settings path.
        /// </summary>
        private void CreateConfigFile()
        {
            XmlWriterSettings xmlSettings = new XmlWriterSettings();
            xmlSettings.Indent = true;

            using (XmlWriter xmlWriter = XmlWriter.Create(this._filepath, xmlSettings))
            {
                xmlWriter.WriteStartDocument();
                xmlWriter.WriteStartElement("Settings");
                xmlWriter.WriteEndElement();
                xmlWriter.WriteEndDocument();
                xmlWriter.Flush();
            }
        }

        /// <summary>
        /// Allocate the network adapters that are currently installed on the computer.        
        /// </summary>
        private void BuildNetworkAdapterList()
        {
            List<G_Api.Ethernet_AdapterInfo> adapters;

            try
            {
                G_Api.Ethernet_GetNetworkAdapterInfo(out adapters);
            }
            catch (GApiErrorException e)
            {
                // On failure the saved adapters and their check states are kept as they were.
                MessageBox.Show(e.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
                
            LinkedList<NetworkAdapter> newAdapterList = new LinkedList<NetworkAdapter>();

            // Create new adapter list with the current network adapters
            foreach(G_Api.Ethernet_AdapterInfo adapter in adapters)
            {
                NetworkAdapter networkAdapter = new NetworkAdapter(adapter.IpAddress, adapter.SubNetMask, false);

                foreach(NetworkAdapter a in NetworkAdapters)
                {
                    if (a.IPAddress == networkAdapter.IPAddress && a.Mask == networkAdapter.Mask)
                    {
                        networkAdapter.CheckState = a.CheckState;
                        break;                        
                    }
                }

                newAdapterList.AddLast(networkAdapter);
            }            

            NetworkAdapters = newAdapterList;
        }

        /// <summary>
        /// Allocate all com ports that are installed on the computer.
        /// </summary>
        public void BuildComPortList()
        {
            List<byte> portNumbers;
            G_Api.Serial_GetComPorts(out portNumbers);

            // Check if the existing com port is part of portNumbers, if not - add a new com port struct.
            foreach(byte portNumber in portNumbers)
            {
                // Ports are only ever added here: a reported port already in ComPorts keeps its
                // entry and check state, a new one is appended unchecked, and saved ports no
                // longer reported stay in the list. Example: saved COM1 checked and reported ports
                // 1 and 4 give COM1 checked, COM4 unchecked.
                bool newComPort = true;

                foreach (ComPort cp in ComPorts)
                {
                    if (cp.PortNumber == portNumber)
                    {
                        newComPort = false;
                        break;
                    }
                }

                if (newComPort == true)
                {                    
                    ComPort c = new ComPort(portNumber, false);
                    ComPorts.AddLast(c);
                }
            }
        }

        #region #### Write settings: ####

        /// <summary>
        /// Walks the path one element name at a time, reusing the first existing child of that
        /// name, appending a new empty element where none exists, and returns the deepest node.
        /// Example: against a file holding only &lt;Settings/&gt;, the ScanMode path reuses
        /// Settings and creates HardwareExplorer, Settings, Application, Ethernet and ScanMode
        /// beneath it.
        /// </summary>
        private static XmlNode CreateNodeFromXPath(XmlDocument doc, string xPath)
        {
            xPath = xPath.TrimStart('/');

            string[] paths = xPath.Split('/');

            if (paths.Length == 0) return null;

            XmlNode node = doc.SelectSingleNode(paths[0]);

            if (node == null)
                node = doc.CreateNode(XmlNodeType.Element, paths[0], "");

            for (int i = 1; i < paths.Length; i++)
            {
                // A bare name selects among direct children only, so each step descends exactly
                // one level.
                XmlNode child = node.SelectSingleNode(paths[i]);

                if (child == null)
                {
                    child = doc.CreateNode(XmlNodeType.Element, paths[i], "");
                    node = node.AppendChild(child);
                }
                else
                {
                    node = child;
                }
            }

            return node;
        }

        /// <summary>
        /// Name/value pair for list entries; SaveSettings keeps one array per list, sets the names
        /// once and overwrites the values for each entry.
        /// </summary>
        private struct Attribute_t
        {
            public string name;
            public string value;
        }

        /// <summary>
        /// The parent chain is found or created as above, but the final element is always newly
        /// created and appended, so repeated calls with one path produce sibling elements, one per
        /// list entry, each carrying all given attributes.
        /// </summary>
        private static XmlNode CreateNodeFromXPath(XmlDocument doc, string xPath, Attribute_t[] attributes)
        {
            string xPathNoLastPath          = xPath.Remove(xPath.LastIndexOf('/'));

            XmlNode node                    = CreateNodeFromXPath(doc, xPathNoLastPath);

            string lastPath                 = xPath.Substring(xPath.LastIndexOf('/') + 1);

            System.Xml.XmlElement newElement= doc.CreateElement(lastPath);

            for (int i = 0; i < attributes.Length; i++)
            {
                newElement.SetAttribute(attributes[i].name, attributes[i].value);
            }

            return node.AppendChild(newElement);
        }

        /// <summary>
        /// Used for single values: the first node matching the full path gets its text replaced, or
        /// the chain is built when absent, so an existing value is overwritten rather than
        /// duplicated.
        /// </summary>
        private static void WriteSetting(XmlDocument doc, string xPath, string value)
        {
            XmlNode node = doc.SelectSingleNode(xPath);

            if (node == null)
                node = CreateNodeFromXPath(doc, xPath);

            node.InnerText = value;
        }

        private static void WriteSetting(XmlDocument doc, string xPath, Attribute_t[] attributes)
        {
            string xPathWithConds = xPath + "[@" + attributes[0].name + "=\"" + attributes[0].value + "\"]";

            XmlNode node = doc.SelectSingleNode(xPathWithConds);

            if (node == null)
            {
                node = CreateNodeFromXPath(doc, xPath, attributes);
            }
            else
            {
                System.Xml.XmlElement element = node as System.Xml.XmlElement;

                for (int i = 0; i < attributes.Length; i++)
                {
                    element.SetAttribute(attributes[i].name, attributes[i].value);
                }
            }
        }

        /// <summary>
        /// Selects every node matching the path, which for the list paths means all entries of that
        /// list.
        /// </summary>
        private static void DeleteSetting(XmlDocument doc, string xPath)
        {
            System.Xml.XPath.XPathNavigator nav = doc.CreateNavigator();

            // Select the node and place the results in an iterator.
            System.Xml.XPath.XPathNodeIterator it = nav.Select(xPath);
            List<System.Xml.XPath.XPathNavigator> found = new List<System.Xml.XPath.XPathNavigator>();
            while (it.MoveNext())
            {
                found.Add(it.Current.Clone());
            }
            // Deleting after the iteration, which a deletion would end, removes every node
            // matching the path, so the list is empty before it is rewritten.
            foreach (System.Xml.XPath.XPathNavigator node in found)
            {
                node.DeleteSelf();
            }
        }
        #endregion

        #region #### Read Settings: ####
        public void LoadSettings()
        {
            XmlDocument doc = new XmlDocument();

            // Only a missing file is handled, by creating it and loading again; any other load
            // exception leaves the method before any property is read.
            try
            {
                doc.Load(_filepath);
            }
            catch (FileNotFoundException)
            {
                CreateConfigFile();
                doc.Load(_filepath);
            }

            XmlNode node;

            System.Xml.XPath.XPathNavigator nav = doc.CreateNavigator();

            node = doc.SelectSingleNode(_xPath_ShowEthernetScanWarning);
            if (node != null)
            {
                // SaveSettings stores booleans as "True" or "False", which Convert.ToBoolean
                // accepts regardless of case.
                ShowEthernetScanWarning = Convert.ToBoolean(node.InnerText, CultureInfo.InvariantCulture);
            }

            node = doc.SelectSingleNode(_xPath_HideDisconnectedDevices);
            if (node != null)
            {
                HideDisconnectedDevices = Convert.ToBoolean(node.InnerText, CultureInfo.InvariantCulture);
            }

            node = doc.SelectSingleNode(_xPath_DoNotScanForNewDevices);
            if (node != null)
            {
                DoNotScanForNewDevices = Convert.ToBoolean(node.InnerText, CultureInfo.InvariantCulture);
            }

            node = doc.SelectSingleNode(_xPath_UpdateDeviceTemperature);
            if (node != null)
            {
                UpdateDeviceTemperature = Convert.ToBoolean(node.InnerText, CultureInfo.InvariantCulture);
            }

            node = doc.SelectSingleNode(_xPath_ScanMode);
            if (node != null)
            {
                ScanMode = (ScanMode_t)Convert.ToByte(node.InnerText, CultureInfo.InvariantCulture);
            }

            // Read network adapters
            NetworkAdapters.Clear();
            // Saved adapters are read before BuildNetworkAdapterList so their check states can be
            // copied onto the installed adapters; swapping the two steps would lose them. The
            // checkState attribute holds a byte, and any nonzero value reads as checked.
            System.Xml.XPath.XPathNodeIterator nodeIt = nav.Select(_xPath_NetworkAdapter);

            while (nodeIt.MoveNext())
            {
                NetworkAdapter networkAdapter = new NetworkAdapter(
                    nodeIt.Current.GetAttribute("ip", ""),
                    nodeIt.Current.GetAttribute("mask", ""),
                    Convert.ToBoolean(Convert.ToByte((nodeIt.Current.GetAttribute("checkState", "")), CultureInfo.InvariantCulture))
                    );

                NetworkAdapters.AddLast(networkAdapter);
            }

            BuildNetworkAdapterList();
           
            // Read IP list
            IPList.Clear();
            nodeIt = nav.Select(_xPath_IP);

            // With no saved IP entries a single checked default address is added, so the list has
            // at least one entry after loading.
            if (nodeIt.Count > 0)
            {
                while (nodeIt.MoveNext())
                {
                    string str = nodeIt.Current.GetAttribute("checkState", "");

                    byte b;

                    if (str == "")
                    {
                        b = 1; // default value is checked
                    }
                    else
                    {
                        b = Convert.ToByte(str);
                    }

                    IpAddress ipAddress = new IpAddress(
                        nodeIt.Current.GetAttribute("value", ""),
                        Convert.ToBoolean(b)
                        );

                    IPList.AddLast(ipAddress);
                }
            }
            else
            {
                IpAddress ip = new IpAddress("192.168.1.62", true);
                IPList.AddLast(ip);
            }

            // Read com ports
            ComPorts.Clear();
            // Saved ports are read first so BuildComPortList keeps their check states and appends
            // newly found ports after them.
            nodeIt = nav.Select(_xPath_ComPort);

            while (nodeIt.MoveNext())
            {
                ComPort comPort = new ComPort(
                    Convert.ToByte(nodeIt.Current.GetAttribute("portNumber", ""), CultureInfo.InvariantCulture),
                    Convert.ToBoolean(Convert.ToByte((nodeIt.Current.GetAttribute("checkState", "")), CultureInfo.InvariantCulture))
                    );

                ComPorts.AddLast(comPort);
            }

            // The save that follows writes back defaults for missing nodes and the merged lists,
            // so after a load the file matches the in-memory state.
            BuildComPortList();

            // save default settings.
            SaveSettings();
        }

        #endregion

        /// <summary>
        /// Loads the existing file rather than starting empty, so nodes this class does not manage
        /// are kept; the file must exist, which the constructor's LoadSettings arranges by creating
        /// it when missing.
        /// </summary>
        public void SaveSettings()
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(_filepath);

            WriteSetting(doc, _xPath_ShowEthernetScanWarning,   ShowEthernetScanWarning.ToString());
            WriteSetting(doc, _xPath_HideDisconnectedDevices, HideDisconnectedDevices.ToString());
            WriteSetting(doc, _xPath_DoNotScanForNewDevices,    DoNotScanForNewDevices.ToString(CultureInfo.InvariantCulture));
            WriteSetting(doc, _xPath_UpdateDeviceTemperature,   UpdateDeviceTemperature.ToString(CultureInfo.InvariantCulture));
            WriteSetting(doc, _xPath_ScanMode,                  ((byte)ScanMode).ToString(CultureInfo.InvariantCulture));


            // WriteSetting copies each value into the element through SetAttribute at once, so
            // overwriting the shared array for the next entry leaves elements already written
            // unchanged.
            Attribute_t[] networkAdapterAttributes = new Attribute_t[3];

            networkAdapterAttributes[0].name                        = "ip";
            networkAdapterAttributes[1].name                        = "mask";
            networkAdapterAttributes[2].name                        = "checkState";

            // Deleting every entry before the loop makes the saved list mirror NetworkAdapters
            // exactly, removals included.
            DeleteSetting(doc, _xPath_NetworkAdapter);

            foreach (NetworkAdapter networkAdapter in NetworkAdapters)
            {
                networkAdapterAttributes[0].value                   = networkAdapter.IPAddress;
                networkAdapterAttributes[1].value                   = networkAdapter.Mask;
                // Check state is written as "0" or "1", the form LoadSettings parses with
                // Convert.ToByte.
                networkAdapterAttributes[2].value                   = Convert.ToByte(networkAdapter.CheckState).ToString(CultureInfo.InvariantCulture);

                WriteSetting(doc, _xPath_NetworkAdapter, networkAdapterAttributes);
            }

            Attribute_t[] ipAttributes                              = new Attribute_t[2];

            ipAttributes[0].name                                    = "value";
            ipAttributes[1].name                                    = "checkState";

            // Same delete-then-rewrite step as for adapters; the value attribute is the lookup key
            // in WriteSetting.
            DeleteSetting(doc, _xPath_IP);

            foreach (IpAddress ip in IPList)
            {
                ipAttributes[0].value                               = ip.IP;
                ipAttributes[1].value                               = Convert.ToByte(ip.CheckState).ToString(CultureInfo.InvariantCulture);

                WriteSetting(doc, _xPath_IP, ipAttributes);
            }

            Attribute_t[] comPortAttributes                         = new Attribute_t[2];

            comPortAttributes[0].name                               = "portNumber";
            comPortAttributes[1].name                               = "checkState";

            // To rewrite all com ports, first delete all existing com port nodes.
            DeleteSetting(doc, _xPath_ComPort);

            foreach (ComPort cp in ComPorts)
            {
                // Port number as decimal text, for example port 3 gives "3".
                comPortAttributes[0].value                          = Convert.ToByte(cp.PortNumber).ToString(CultureInfo.InvariantCulture);
                comPortAttributes[1].value                          = Convert.ToByte(cp.CheckState).ToString(CultureInfo.InvariantCulture);

                WriteSetting(doc, _xPath_ComPort, comPortAttributes);
            }

            // Nothing reaches disk before this call, so an exception earlier in the method leaves
            // the file as it was.
            doc.Save(_filepath);
        }
        #endregion

        public void OrderIPList()
        {
            LinkedList<IpAddress> orderedList = new LinkedList<IpAddress>();
        }

        /// <summary>
        /// Holds an address as text and as a uint built from its octets; equality uses only the
        /// numeric form, so check state does not affect it.
        /// </summary>
        public class IpAddress : IEquatable<IpAddress>
        {
            public string   IP                  { get; set; }
            public uint     IP_UInt             { get; set; }
            public bool     CheckState          { get; set; }

            public IpAddress(string ip, bool checkState)
            {
                IP = ip;
                IP_UInt = BitConverter.ToUInt32(System.Net.IPAddress.Parse(ip).GetAddressBytes(), 0);
                CheckState = checkState;
            }

            public IpAddress(uint ip, bool checkState)
            {
                // ipAddress is big endian format, so the ip is byte0.byte1.byte2.byte3
                IP      = (ip & 0xffu).ToString(CultureInfo.CurrentCulture)         + "." +
                          ((ip & 0xff00u) >> 8).ToString(CultureInfo.CurrentCulture) + "." +
                          ((ip & 0xff0000u) >> 16).ToString(CultureInfo.CurrentCulture) + "." +
                          ((ip & 0xff000000u) >> 24).ToString(CultureInfo.CurrentCulture);

                IP_UInt     = ip;
                CheckState  = checkState;
            }

            public override string ToString()
            {
                return IP;
            }

            #region IEquatable<IpAddress> Members

            /// <summary>
            /// Entries with the same numeric address are equal whatever their check state.
            /// </summary>
            public bool Equals(IpAddress other)
            {
                if (other.IP_UInt == this.IP_UInt)
                    return true;

                return false;
            }

            #endregion
        }

        /// <summary>
        /// Store the network adapters supported by the computer.
        /// </summary>
        public class NetworkAdapter : IEquatable<NetworkAdapter>
        {            
            /// <summary>
            /// The string forms are what equality and the matching in BuildNetworkAdapterList
            /// compare; the uint forms use the same byte order as IpAddress.IP_UInt.
            /// </summary>
            public string   IPAddress       { get; private set; }
            public uint     IPAddress_UInt  { get; private set; }
            public string   Mask            { get; private set; }
            public uint     Mask_UInt       { get; private set; }
            public bool     CheckState      { get; set; }

            /// <summary>
            /// Both strings are parsed, so a malformed ip or mask attribute in the settings file
            /// throws FormatException while loading.
            /// </summary>
            public NetworkAdapter(string ip, string mask, bool checkState)
            {
                IPAddress   = ip;
                Mask        = mask;
                CheckState  = checkState;

                // convert to uint
                IPAddress_UInt  = BitConverter.ToUInt32(System.Net.IPAddress.Parse(ip).GetAddressBytes(), 0);
                Mask_UInt       = BitConverter.ToUInt32(System.Net.IPAddress.Parse(mask).GetAddressBytes(), 0);
            }

            public NetworkAdapter(uint ip, uint mask, bool checkState)
            {
                IPAddress_UInt  = ip;
                // ipAddress is big endian format, so the ip is byte0.byte1.byte2.byte3
                IPAddress       =   (ip & 0xffu).ToString(CultureInfo.CurrentCulture)                    + "." +
                                    ((ip & 0xff00u) >> 8).ToString(CultureInfo.CurrentCulture)      + "." +
                                    ((ip & 0xff0000u) >> 16).ToString(CultureInfo.CurrentCulture)   + "." +
                                    ((ip & 0xff000000u) >> 24).ToString(CultureInfo.CurrentCulture);
              
                Mask_UInt       = mask;
                // subNetMask - in normal order.
                Mask            =   (mask & 0xff).ToString(CultureInfo.CurrentCulture)          + "." +
                                    ((mask & 0xff00) >> 8).ToString(CultureInfo.CurrentCulture)     + "." +
                                    ((mask & 0xff0000) >> 16).ToString(CultureInfo.CurrentCulture)  + "." + 
                                    ((mask & 0xff000000) >> 24).ToString(CultureInfo.CurrentCulture);

                CheckState      = checkState;
            }

            public override string ToString()
            {
                return IPAddress + "\t" + Mask;
            }

            #region IEquatable<NetworkAdapter> Members

            /// <summary>
            /// Compares the string forms, not the uint ones, the same test used when carrying check
            /// states over to current adapters.
            /// </summary>
            public bool Equals(NetworkAdapter other)
            {
                if (other.IPAddress == this.IPAddress && other.Mask == this.Mask)
                    return true;

                return false;
            }

            #endregion
        }

        /// <summary>
        /// Defines a serial port.
        /// </summary>
        public class ComPort : IEquatable<ComPort>
        {
            public byte PortNumber              { get; set; }
            public bool CheckState              { get; set; }

            public ComPort(byte portNumber, bool checkState)
            {                
                PortNumber = portNumber;
                CheckState = checkState;
            }

            public override string ToString()
            {
                // Port 3 is shown as "COM3".
                return String.Format("COM{0}", PortNumber);
            }

            #region IEquatable<ComPort> Members

            /// <summary>
            /// Ports are equal when their numbers match, whatever their check state.
            /// </summary>
            public bool Equals(ComPort other)
            {
                if (other.PortNumber == this.PortNumber)
                    return true;

                return false;
            }

            #endregion
        }
    }
}
