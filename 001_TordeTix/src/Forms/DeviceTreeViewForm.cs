/*
 * The device catalogue as a tree: device groups with their devices. Selecting a device shows its
 * description; OK ("Auswählen") opens its device file as a template, after offering to
 * save a changed file.
 */
using MiveTra.Interfaces;
using MiveTra.Utils;
using TordeTix.Utils;
using TordeTix.Xml;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace TordeTix.Forms
{
    public class DeviceTreeViewForm : TreeViewForm
    {
        private static DeviceTreeViewForm instance;

        private DeviceTreeViewForm()
        {
            TitleVisible = true;
            ButtonOk.Text = AppStrings.Select;
            SetToolTip(ButtonOk, AppStrings.TooltipDeviceSelect);
            // The catalogue tree is read once, when the single instance is constructed.
            AddGroups(Tree.Items, XmlHeaderFile.Instance.DeviceTree);
            Tree.SelectedItemChanged += (s, e) =>
            {
                FullPath = GetSelectedValuePath(Tree.SelectedItem as System.Windows.Controls.TreeViewItem);
                SetupWorkspace();
            };
        }

        /// <summary>
        /// This is a static field, not a property. Its initializer runs once during type
        /// initialization, when instance is still null, so the form is created at that point.
        /// </summary>
        public static DeviceTreeViewForm Instance = instance ?? (instance = new DeviceTreeViewForm());

        private IDevice SelectedDevice => (Tree.SelectedItem as System.Windows.Controls.TreeViewItem)?.Tag as IDevice;

        /// <summary>
        /// Recursion adds a group's subgroups before its own devices, and null device entries are
        /// skipped. For example, group A with subgroup B and device d yields A → [B…, d].
        /// </summary>
        private static void AddGroups(System.Windows.Controls.ItemCollection items, List<IDeviceGroup> groups)
        {
            foreach (var group in groups)
            {
                var item = new System.Windows.Controls.TreeViewItem { Header = group.Label, Tag = group };
                AddGroups(item.Items, group.DeviceGroup);
                foreach (var device in group.DeviceList.Where(d => d != null))
                {
                    item.Items.Add(new System.Windows.Controls.TreeViewItem { Header = device.Label, Tag = device });
                }
                items.Add(item);
            }
        }

        public override void SetupWorkspace()
        {
            ClearWorkspace();
            var device = SelectedDevice;
            if (device != null)
            {
                WorkspaceTablePanel.Controls.Add(new Label { Text = device.Label + "\n\n" + device.Text, AutoSize = true });
                HelpText = device.Text;
            }
            // DataChanged is true exactly when a device is selected. Selecting a group, or
            // clearing the selection, resets it to false.
            DataChanged = device != null;
        }

        /// <summary>
        /// Opens the selected device's file as a template; a changed file is offered for saving
        /// first.
        /// </summary>
        public override void SaveWorkspace()
        {
            var device = SelectedDevice;
            if (device == null)
            {
                return;
            }
            try
            {
                // When there is no device file, the null-conditional yields null, which never
                // equals the text, so no save is offered. Saving is offered only when Changed
                // holds the FileChanged text and the user agrees.
                if (DeviceFile?.Changed == AppStrings.FileChanged
                    && MessageUtils.Warning(string.Format(AppStrings.TemplateSaveChanges, DeviceFile.FileName), true))
                {
                    var dlg = new SaveFileDialog { FileName = DeviceFile.FileName, Filter = AppStrings.FilterXmlFiles };
                    // If the dialog is cancelled, nothing is saved, yet the template below is
                    // still opened.
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        DeviceFile.Save(dlg.FileName);
                    }
                }
                // The catalogue resolves FileId to a full path, and device.Id is passed along with
                // it. This runs whether the save prompt was declined, cancelled or completed.
                DeviceManager.OpenFileFromTemplate(XmlHeaderFile.Instance.GetFullDeviceFilename(device.FileId), device.Id);
            }
            catch (Exception ex)
            {
                // A failure in saving or opening is shown as an error dialog, and no exception
                // leaves SaveWorkspace.
                MessageUtils.Error(ex);
            }
        }
    }
}
