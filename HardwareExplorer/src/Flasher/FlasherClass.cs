using System;
using System.Windows.Forms;
using GApiWrapper;
using HardwareExplorer.Properties;

namespace HardwareExplorer.Flasher
{
    /// <summary>
    /// Flashes a device's firmware from an update file. Failures leave as ApplicationException.
    /// </summary>
    public class FlasherClass
    {
        /// <summary>
        /// Lets the user pick the update file through the device's filter, then flashes it.
        /// </summary>
        public void Flash(Device dev)
        {
            OpenFileDialog fileDlg = new OpenFileDialog();
            fileDlg.Filter = dev.FlasherFileFilter;
            if (fileDlg.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            Flash(dev, fileDlg.FileName);
            MessageBox.Show(Resources.strFlasherSuccess, Resources.strSuccess, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Sends the file through the device's first interface, with the progress in the status bar.
        /// </summary>
        public void Flash(Device dev, string fileName)
        {
            uint hPort = G_Api.InvalidPortHandle;
            Common.MainForm.Cursor = Cursors.WaitCursor;
            try
            {
                Common.SetStatus(Resources.strStatusFlashing + " " + Resources.strFlasherProgressInitializing);
                G_Api.OpenInterface(G_Api.OpenInterface_CmdFlags.Controller, dev.InterfaceList[0].InterfaceInfo, out hPort);
                G_Flasher.FlashFirmware(hPort, fileName, (percentage, message) =>
                {
                    Common.SetStatus(Resources.strStatusFlashing + " " + message + " (" + percentage + " %)");
                    Application.DoEvents();
                });
                Common.SetStatus(Resources.strStatusFlashing + " " + Resources.strFlasherProgressDone);
            }
            catch (GApiErrorException ex)
            {
                throw new ApplicationException(ex.Message, ex);
            }
            finally
            {
                G_Api.CloseInterface(hPort);
                Common.MainForm.Cursor = Cursors.Default;
                Common.ResetStatus();
            }
        }
    }
}
