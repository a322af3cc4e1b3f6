/*
 * Builds a tree node for one hardware interface, picking its icon from the interface type and
 * whether the interface is available, then labeling the node with the interface name. For LVDS
 * interfaces the constructor briefly opens the port exclusively to ask whether it is a grabber or
 * a generator, so building such a node touches the hardware. The chosen key is looked up in the
 * main form's tree image list, so that list must already hold these keys when a node is built.
 */
using System.Windows.Forms;
using GApiWrapper;

namespace HardwareExplorer
{
    class InterfaceNode : TreeNode
    {
        /// <summary>
        /// The wrapped interface, kept so code handling a selected node can reach the interface
        /// behind it; it is set once, in the constructor.
        /// </summary>
        public Interface Interface { get; private set; }

        public InterfaceNode(MainForm form, Interface iFace)
        {
            // This starting value matters: an LVDS port that opens but reports neither grabber nor
            // generator keeps the dummy key.
            string imageKey = ImageListKeys.DUMMY.ToString();

            // Each case picks the normal key when Available is true and its _inactive variant
            // otherwise, so an unavailable CAN interface gets CAN_inactive.
            switch (iFace.InterfaceType)
            {
                case G_Api.InterfaceType.CAN:
                    imageKey = iFace.Available ? ImageListKeys.CAN.ToString() : ImageListKeys.CAN_inactive.ToString();
                    break;

                case G_Api.InterfaceType.CAN_STM:
                    imageKey = iFace.Available ? ImageListKeys.CAN_STM.ToString() : ImageListKeys.CAN_STM_inactive.ToString();
                    break;

                case G_Api.InterfaceType.ETHERNET:
                    imageKey = iFace.Available ? ImageListKeys.ETHERNET.ToString() : ImageListKeys.ETHERNET_inactive.ToString();
                    break;

                case G_Api.InterfaceType.FILESYSTEM:
                    imageKey = iFace.Available ? ImageListKeys.FileSystem.ToString() : ImageListKeys.FileSystem_inactive.ToString();
                    break;

                case G_Api.InterfaceType.FLEXRAY:
                    imageKey = iFace.Available ? ImageListKeys.FLEXRAY.ToString() : ImageListKeys.FLEXRAY_inactive.ToString();
                    break;

                case G_Api.InterfaceType.IO:
                    imageKey = iFace.Available ? ImageListKeys.IO.ToString() : ImageListKeys.IO_inactive.ToString();
                    break;

                case G_Api.InterfaceType.KLINE:
                    imageKey = iFace.Available ? ImageListKeys.KLINE.ToString() : ImageListKeys.KLINE_inactive.ToString();
                    break;

                case G_Api.InterfaceType.LIN:
                    imageKey = iFace.Available ? ImageListKeys.LIN.ToString() : ImageListKeys.LIN_inactive.ToString();
                    break;

                case G_Api.InterfaceType.LVDS:
                    uint portHandle = G_Api.InvalidPortHandle;
                    try
                    {
                        // The port is opened exclusively so its LVDS role can be queried; the
                        // handle is released in the finally block.
                        G_Api.OpenInterface(G_Api.OpenInterface_CmdFlags.OPEN_EXCLUSIVE, iFace.InterfaceInfo, out portHandle);

                        if (G_Lvds.IsGrabber(portHandle))
                        {
                            imageKey = iFace.Available ? ImageListKeys.LVDS_Grabber.ToString() : ImageListKeys.LVDS_Grabber_inactive.ToString();
                        }
                        // This is checked after the grabber test, so a port reporting both roles
                        // ends with the generator icon.
                        if (G_Lvds.IsGenerator(portHandle))
                        {
                            imageKey = iFace.Available ? ImageListKeys.LVDS_Generator.ToString() : ImageListKeys.LVDS_Generator_inactive.ToString();
                        }
                    }
                    catch (GApiErrorException)
                    {
                        // Any wrapper error while opening or querying falls back to the generic
                        // LVDS icon.
                        imageKey = iFace.Available ? ImageListKeys.LVDS.ToString() : ImageListKeys.LVDS_inactive.ToString();
                    }
                    finally
                    {
                        // Runs on every path; if the open threw before assigning the out
                        // parameter, portHandle still holds InvalidPortHandle.
                        G_Api.CloseInterface(portHandle);
                    }
                    break;

                case G_Api.InterfaceType.MOST:
                    imageKey = iFace.Available ? ImageListKeys.MOST.ToString() : ImageListKeys.MOST_inactive.ToString();
                    break;

                case G_Api.InterfaceType.NET2RUN:
                    imageKey = iFace.Available ? ImageListKeys.NET2RUN.ToString() : ImageListKeys.NET2RUN_inactive.ToString();
                    break;

                case G_Api.InterfaceType.RESISTOR:
                    imageKey = iFace.Available ? ImageListKeys.Resistor.ToString() : ImageListKeys.Resistor_inactive.ToString();
                    break;

                case G_Api.InterfaceType.SEQUENCE:
                    imageKey = iFace.Available ? ImageListKeys.SEQUENCE.ToString() : ImageListKeys.SEQUENCE_inactive.ToString();
                    break;

                case G_Api.InterfaceType.USERCODE:
                    imageKey = iFace.Available ? ImageListKeys.USERCODE.ToString() : ImageListKeys.USERCODE_inactive.ToString();
                    break;

                default:
                    imageKey = ImageListKeys.DUMMY.ToString();
                    break;
            }

            // IndexOfKey returns -1 when the key is absent from the image list.
            ImageIndex = form.TreeImageList.Images.IndexOfKey(imageKey);
            // The same image is used when selected, so the icon does not change on selection.
            SelectedImageIndex = ImageIndex;

            this.Interface = iFace;

            Text = iFace.InterfaceName;
            // Name is the key TreeNodeCollection uses for lookups, so nodes can be found by
            // interface name.
            Name = Text;
        }
    }
}
