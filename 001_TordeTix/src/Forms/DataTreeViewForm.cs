/*
 * A tree form over one group of a device file: the tree shows the groups that are in the device's
 * variants, and selecting one fills the workspace with one editor per enabled value node of that
 * group. OK writes the editors back into the nodes, Discard rebuilds them from the nodes. Derived
 * forms that edit online hand the driver to the editors through OnlineDriver.
 */
using MiveTra.Interfaces;
using MiveTraControls;
using System;
using System.Linq;
using System.Windows.Forms;

namespace TordeTix.Forms
{
    public class DataTreeViewForm : TreeViewForm
    {
        public DataTreeViewForm()
        {
            Tree.SelectedItemChanged += (s, e) =>
            {
                var item = Tree.SelectedItem as System.Windows.Controls.TreeViewItem;
                FullPath = GetSelectedValuePath(item);
                SetupWorkspace();
            };
        }

        /// <summary>
        /// The driver the editors read from and write to; null edits the file only.
        /// </summary>
        protected virtual IDeviceDriver OnlineDriver => null;

        /// <summary>
        /// The group of the selected item, else the tree's root group.
        /// </summary>
        protected IGroupNode SelectedGroup => (Tree.SelectedItem as System.Windows.Controls.TreeViewItem)?.Tag as IGroupNode ?? TreeGroup;

        /// <summary>
        /// Rebuilds the tree from group; with showRoot the group itself is the top item, else its
        /// child groups are. A null group leaves the tree empty.
        /// </summary>
        public void CreateTreeView(IGroupNode group, bool showRoot)
        {
            Tree.Items.Clear();
            ClearWorkspace();
            FullPath = "";
            TreeGroup = group;
            if (group == null)
            {
                return;
            }
            if (showRoot)
            {
                Tree.Items.Add(CreateItem(group));
            }
            else
            {
                foreach (var child in group.Childs.OfType<IGroupNode>().Where(g => g.IsInVariants()))
                {
                    Tree.Items.Add(CreateItem(child));
                }
            }
        }

        private static System.Windows.Controls.TreeViewItem CreateItem(IGroupNode group)
        {
            var item = new System.Windows.Controls.TreeViewItem { Header = group.Label, Tag = group };
            foreach (var child in group.Childs.OfType<IGroupNode>().Where(g => g.IsInVariants()))
            {
                item.Items.Add(CreateItem(child));
            }
            return item;
        }

        public override void SetupWorkspace()
        {
            ClearWorkspace();
            var group = SelectedGroup;
            if (group != null)
            {
                foreach (var node in group.Childs.Where(n => !(n is IGroupNode) && n.IsInVariants() && n.Enable))
                {
                    try
                    {
                        var editor = CreateEditor(node, OnlineDriver);
                        editor.ValueChanged += (s, e) => DataChanged = true;
                        WorkspaceTablePanel.Controls.Add((Control)editor);
                    }
                    catch (Exception ex)
                    {
                        WorkspaceTablePanel.Controls.Add(new Label { Text = $"{node.Label}: {ex.Message}", AutoSize = true });
                    }
                }
                HelpText = group.GetHelp();
            }
            DataChanged = false;
        }

        public override void SaveWorkspace()
        {
            foreach (var editor in WorkspaceTablePanel.Controls.OfType<IBaseControl>())
            {
                editor.Save();
            }
            // Scripts run on a change may alter other nodes, so the editors are built anew.
            SetupWorkspace();
        }

        private static IBaseControl CreateEditor(IBaseNode node, IDeviceDriver driver)
        {
            switch (node)
            {
                case IScalarParNode n: return new ScalarEditControl(n, driver);
                case IScalarRangeParNode n: return new ScalarRangeEditControl(n, driver);
                case IListParNode n: return new ListEditControl(n, driver);
                case ICheckParNode n: return new CheckEditControl(n, driver);
                case ITableParNode n: return new TableEditControl(n, driver);
                case IStringParNode n: return new StringEditControl(n, driver);
                case IIp4ParNode n: return new Ip4EditControl(n, driver);
                case ITimestampParNode n: return new TimestampEditControl(n, driver);
                case IDateTimeRtcParNode n: return new DateTimeRtcEditControl(n, driver);
                case IDocParNode n: return new DocEditControl(n, driver);
                default: throw new NotSupportedException(node.GetType().Name);
            }
        }
    }
}
