/*
 * Shows the settings tree (the group cat='function') of the connected device. The bulk transfer
 * walks only the parameter tree, so these editors read their values from the device when they are
 * made and write them to it on OK.
 */
using MiveTra.Interfaces;
using TordeTix.IO;
using TordeTix.Utils;
using System.Windows.Forms;

namespace TordeTix.Forms
{
    public class FunctionDataTreeViewForm : DataTreeViewForm
    {
        private static FunctionDataTreeViewForm instance;

        private FunctionDataTreeViewForm()
        {
            Title = AppStrings.Settings;
            TitleVisible = true;
            DeviceManager.StateChanged += DeviceManager_StateChanged;
        }

        public static FunctionDataTreeViewForm Instance = instance ?? (instance = new FunctionDataTreeViewForm());

        protected override IDeviceDriver OnlineDriver => DeviceManager.CurrentState is DeviceManagerStateConnected ? DeviceDriver : null;

        private void DeviceManager_StateChanged(object sender, TransitionEventArgs e)
        {
            Cursor = Cursors.Default;
            switch (e.Transition.To)
            {
                case DeviceManagerStateFile manager:
                case DeviceManagerStateConnected connected:
                    CreateTreeView(DeviceFile?.FunctionTree, false);
                    break;
            }
        }
    }
}
