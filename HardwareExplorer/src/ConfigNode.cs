/*
 * Wraps a ConfigurationInfo as a tree node that shows its Name with the workstation1 image and
 * uses that name as its lookup key.
 */
using System.Windows.Forms;

namespace HardwareExplorer {
    internal class ConfigNode : TreeNode {

        public ConfigurationInfo ConfigInfo { get; set; }

        public ConfigNode(ConfigurationInfo configInfo, MainForm form) {
            ConfigInfo = configInfo;
            ImageIndex = form.TreeImageList.Images.IndexOfKey(ImageListKeys.workstation1.ToString());
            SelectedImageIndex = ImageIndex;

            Text = ConfigInfo.Name;
            Name = Text;
        }

    }
}
