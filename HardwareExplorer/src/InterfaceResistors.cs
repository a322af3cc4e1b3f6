using System.Xml.Linq;
using GApiWrapper;

namespace HardwareExplorer
{
    /// <summary>
    /// Resistor interface whose count comes from the configuration file if present. Only when it is
    /// absent is the hardware queried, and a count the hardware returned is stored.
    /// </summary>
    internal class InterfaceResistors : Interface
    {
        #region XML string constants

        private const string _xmlName_NumberOfResistors = "NumberOfResistors";

        #endregion

        #region Configuration

        private uint _numberOfResistors;

        [System.ComponentModel.Category("1. Interface")]
        [System.ComponentModel.DisplayName("05. Number Of Resistors")]
        [System.ComponentModel.Description("Number of resistors that are available on the device")]
        public uint NumberOfResistors
        {
            get { return _numberOfResistors; }
            // Private set: only a successful hardware query assigns the count, and that also writes
            // it to the file.
            private set
            {
                _numberOfResistors = value;
                _configFileNode.Element_Set(_xmlName_NumberOfResistors, value);
            }
        }

        /// <summary>
        /// Gets the number of resistors
        /// </summary>
        private uint GetNumberOfResistors()
        {
            uint portHandle = G_Api.InvalidPortHandle;
            // Stays 0 if opening the interface or the query throws GApiErrorException.
            // Nothing is stored then, so the next construction asks again.
            uint returnVal = 0; ;
            G_Api.OpenInterface_CmdFlags openFlags = G_Api.OpenInterface_CmdFlags.CmdFlag_Exclusive
                                                     | G_Api.OpenInterface_CmdFlags.CmdFlag_WaitForAccess;

            try
            {
                G_Api.OpenInterface(openFlags, InterfaceInfo, out portHandle);
                G_Resistors.GetNumberOfResistors(portHandle, out returnVal);
                NumberOfResistors = returnVal;
            }
            catch (GApiErrorException)
            {
            }
            finally
            {
                G_Api.CloseInterface(portHandle);
            }

            return returnVal;
        }

        #endregion

        #region constructor

        public InterfaceResistors(Device dev, G_Api.InterfaceData interfaceData) : base(dev, interfaceData)
        {
            XElement xe = _configFileNode.Element_GetValue(_xmlName_NumberOfResistors);
            // A count stored by the query means later constructions read it from the file instead
            // of opening the hardware.
            if (xe == null) _numberOfResistors = GetNumberOfResistors();
            else _numberOfResistors = (uint)xe;
        }

        #endregion
    }
}
