/*
 * Turns a Device into a tree node whose icon shows how the device connects to the host and whether
 * it is available, and whose text and key combine its type description and serial number. Each
 * icon is looked up by key in the main form's TreeImageList, so every ImageListKeys name used here
 * must exist there. The Device is kept in a public field so code that holds the node can reach the
 * hardware behind it.
 */
using GApiWrapper;
using System.Windows.Forms;

namespace HardwareExplorer
{
    class DeviceNode : TreeNode
    {
        public Device Device;

        public DeviceNode(Device device, MainForm form)
        {
            Device = device;

            int index;
            // Each bus type has an active and an inactive image, and Available picks between them,
            // so an unavailable PCIe device gets the PCIe_inactive key. IndexOfKey returns -1 when
            // the list has no image with that key.
            switch (device.HostCommunicationType)
            {
                case G_Api.HostCommunicationType.PXI:
                    index = device.Available ? form.TreeImageList.Images.IndexOfKey(ImageListKeys.PXI.ToString())
                                             : form.TreeImageList.Images.IndexOfKey(ImageListKeys.PXI_inactive.ToString());
                    break;
                case G_Api.HostCommunicationType.PXIe:
                    index = device.Available ? form.TreeImageList.Images.IndexOfKey(ImageListKeys.PXIe.ToString())
                                             : form.TreeImageList.Images.IndexOfKey(ImageListKeys.PXIe_inactive.ToString());
                    break;
                case G_Api.HostCommunicationType.PCI:
                    index = device.Available ? form.TreeImageList.Images.IndexOfKey(ImageListKeys.PCI.ToString())
                                             : form.TreeImageList.Images.IndexOfKey(ImageListKeys.PCI_inactive.ToString());
                    break;
                case G_Api.HostCommunicationType.PCIe:
                    index = device.Available ? form.TreeImageList.Images.IndexOfKey(ImageListKeys.PCIe.ToString())
                                             : form.TreeImageList.Images.IndexOfKey(ImageListKeys.PCIe_inactive.ToString());
                    break;
                // Both USB variants share the same pair of images.
                case G_Api.HostCommunicationType.USB_Built_in:
                case G_Api.HostCommunicationType.USB_External:
                    index = device.Available ? form.TreeImageList.Images.IndexOfKey(ImageListKeys.USB.ToString())
                                             : form.TreeImageList.Images.IndexOfKey(ImageListKeys.USB_inactive.ToString());
                    break;
                case G_Api.HostCommunicationType.Ethernet:
                    index = device.Available ? form.TreeImageList.Images.IndexOfKey(ImageListKeys.ETHERNET.ToString())
                                             : form.TreeImageList.Images.IndexOfKey(ImageListKeys.ETHERNET_inactive.ToString());
                    break;
                case G_Api.HostCommunicationType.Serial:
                    index = device.Available ? form.TreeImageList.Images.IndexOfKey(ImageListKeys.Serial.ToString())
                                             : form.TreeImageList.Images.IndexOfKey(ImageListKeys.Serial_inactive.ToString());
                    break;
                // Any other connection type, available or not, gets the DUMMY image.
                default:
                    index = form.TreeImageList.Images.IndexOfKey(ImageListKeys.DUMMY.ToString());
                    break;
            }

            ImageIndex = index;
            SelectedImageIndex = index;
            // A device described as "Board" with serial 1234 shows as "Board (1234)". Name is also
            // the key for string lookups in the tree, so two nodes with the same text share a key.
            Text = device.DeviceTypeDescription + " (" + device.SerialNumber + ")";
            Name = Text;
        }
    }
}
