/*
 * Shows the documentation tree (the group cat='doc') of the device file: free-text notes that are
 * saved with the file and never sent to the device.
 */
using TordeTix.IO;
using TordeTix.Utils;
using System.Windows.Forms;

namespace TordeTix.Forms
{
    public class DocDataTreeViewForm : DataTreeViewForm
    {
        private static DocDataTreeViewForm instance;

        private DocDataTreeViewForm()
        {
            Title = AppStrings.Documentation;
            TitleVisible = true;
            DeviceManager.StateChanged += DeviceManager_StateChanged;
        }

        public static DocDataTreeViewForm Instance = instance ?? (instance = new DocDataTreeViewForm());

        private void DeviceManager_StateChanged(object sender, TransitionEventArgs e)
        {
            Cursor = Cursors.Default;
            switch (e.Transition.To)
            {
                case DeviceManagerStateFile manager:
                case DeviceManagerStateConnected connected:
                    CreateTreeView(DeviceFile?.DocTree, false);
                    break;
            }
        }
    }
}
