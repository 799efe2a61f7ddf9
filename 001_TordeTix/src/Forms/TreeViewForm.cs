/*
 * Builds a base form that hosts a WPF TreeView inside a Windows Forms split container, with a
 * search bar above the tree and, on the right, a workspace flow panel under save, discard and help
 * buttons. Search first collapses the whole tree, then colours nodes by a case-insensitive
 * substring match and expands the ancestors of each match. Expanding, collapsing and searching all
 * empty the workspace. Derived forms override SetupWorkspace, SaveWorkspace and ClearWorkspace,
 * which the discard and OK buttons call, and data bindings tie the buttons' Enabled state to
 * DataChanged and Subtitle to FullPath.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TordeTix.Controls;
using System.Windows.Forms.Integration; // Zum Einbetten von WPF-Controls
using TordeTix.Utils;
using MiveTra.Utils;
using MiveTra.Interfaces;

namespace TordeTix.Forms
{
  public partial class TreeViewForm : BaseForm
  {

    public TreeViewForm()
    {
      InitializeComponent();
      // The tree is created here and placed in the ElementHost, whose Child starts null; every
      // traversal below casts items to TreeViewItem, so Tree must hold only TreeViewItem nodes.
      Tree = new System.Windows.Controls.TreeView();
      Tree.BorderThickness = new System.Windows.Thickness(0);
      elementHost1.Child = Tree;
    
      // Button bindings
      buttonOK.DataBindings.Add("Enabled", this, "DataChanged");
      buttonCancel.DataBindings.Add("Enabled", this, "DataChanged");

      // Path bindings
      this.DataBindings.Add("Subtitle", this, "FullPath");

      this.WorkspaceTablePanel.Layout += new System.Windows.Forms.LayoutEventHandler(this.WorkspaceTablePanel_Layout);

      this.Localize();
    }

    /// <summary>
    /// A top-down FlowLayoutPanel does not stretch its children, so each layout pass sets every
    /// editor to the panel width; a panel 743 wide gives each child width 743.
    /// </summary>
    private void WorkspaceTablePanel_Layout(object sender, System.Windows.Forms.LayoutEventArgs e)
    {
      foreach (Control item in WorkspaceTablePanel.Controls)
      {
        item.Width = WorkspaceTablePanel.Width;
      }
    }

    public FlowLayoutPanel WorkspaceTablePanel
    {
      get
      {
        return flowLayoutPanel1;
      }
    }

    public Button ButtonOk
    {
      get
      {
        return buttonOK;
      }
    }

    public Button ButtonCancel
    {
      get
      {
        return buttonCancel;
      }
    }

    public Button ButtonHelp
    {
      get
      {
        return buttonHelp;
      }
    }

    public string HelpText { get; set; }

    private string fullPath = "";
    public string FullPath 
    {
      get 
      {
        return fullPath;
      }
      set
      {
        // Raising PropertyChanged only on a real change means assigning the same path does not
        // refresh the bindings.
        if (fullPath != value)
        {
          fullPath = value;
          OnPropertyChanged("FullPath");
        }
      }
    }

    private bool dataChanged;
    /// <summary>
    /// True while the workspace holds edits that are neither saved nor discarded.
    /// </summary>
    public bool DataChanged
    {
      get { return dataChanged; }
      set
      {
        if (dataChanged != value)
        {
          dataChanged = value;
          OnPropertyChanged("DataChanged");
        }
      }
    }

    public System.Windows.Controls.TreeView Tree { get; set; }

    public IGroupNode TreeGroup { get; set; }

    public bool TreeVisible
    {
      get
      {
        return !splitCont.Panel1Collapsed;
      }
      set
      {
        splitCont.Panel1Collapsed = !value;
      }
    }

    public bool WorkspaceVisible
    {
      get
      {
        return !splitCont.Panel2Collapsed;
      }
      set
      {
        splitCont.Panel2Collapsed = !value;
      }
    }

    /// <summary>
    /// Walks up from the item, prefixing each ancestor's header until the parent is no longer a
    /// TreeViewItem; Timer under Inputs under Device gives "Device / Inputs / Timer". A null item
    /// gives an empty string.
    /// </summary>
    protected static string GetSelectedValuePath(System.Windows.Controls.TreeViewItem item)
    {
      string path = $"{item?.Header}";
      while (item?.Parent != null && item?.Parent is System.Windows.Controls.TreeViewItem)
      {
        item = item.Parent as System.Windows.Controls.TreeViewItem;
        path = $"{item.Header} / {path}";
      }

      return path;
    }

    /// <summary>
    /// Expands the item itself and then every ancestor up to the root item, so the node and its
    /// children become visible.
    /// </summary>
    private static void EnsureVisible(System.Windows.Controls.TreeViewItem item)
    {
      item.IsExpanded = true;
      if (item.Parent.GetType().Equals(typeof(System.Windows.Controls.TreeViewItem)))
      {
        EnsureVisible(item.Parent as System.Windows.Controls.TreeViewItem);
      }
    }

    public void ExpandAll()
    {
      foreach (System.Windows.Controls.TreeViewItem item in Tree.Items)
      {
        ExpandAll(item);
        item.IsExpanded = true;
      }
      // The workspace is cleared, and DoEvents lets pending messages run so the tree repaints
      // before the call returns.
      ClearWorkspace();
      Application.DoEvents();
    }

    private void ExpandAll(System.Windows.Controls.TreeViewItem item)
    {
      foreach (System.Windows.Controls.TreeViewItem child in item.Items)
      {
        ExpandAll(child);
        child.IsExpanded = true;
      }
    }

    public void CollapseAll()
    {
      foreach (System.Windows.Controls.TreeViewItem item in Tree.Items)
      {
        CollapseAll(item);
        item.IsExpanded = false;
      }
      ClearWorkspace();
      Application.DoEvents();
    }

    private void CollapseAll(System.Windows.Controls.TreeViewItem item)
    {
      foreach (System.Windows.Controls.TreeViewItem child in item.Items)
      {
        CollapseAll(child);
        child.IsExpanded = false;
      }
    }

    private void FindTreeNodes(string text)
    {
      // Collapsing first, which also clears the workspace, leaves only the matches and their
      // ancestors expanded.
      CollapseAll();
      FindTreeNodes(this.Tree.Items, text);
      Application.DoEvents();
    }

    private void FindTreeNodes(System.Windows.Controls.ItemCollection tree_nodes, string search)
    {
      foreach (System.Windows.Controls.TreeViewItem node in tree_nodes)
      {
        // An empty search matches every node, so all nodes turn black and every node is expanded
        // through EnsureVisible.
        if (node.Header.ToString().ToLower().Contains(search.ToLower()))
        {
          node.Foreground = System.Windows.Media.Brushes.Black;
          EnsureVisible(node);
          if (!string.IsNullOrEmpty(search))
          {
            node.IsExpanded = true;
          }
        }
        else
        {
          node.Foreground = System.Windows.Media.Brushes.Gray;
        }


        // Recursion continues below non-matching nodes as well, so a deep match under a gray
        // parent is still revealed.
        if (node.Items.Count > 0)
        {
          FindTreeNodes(node.Items, search);
        }
      }
    }

    public virtual void ClearWorkspace()
    {
      WorkspaceTablePanel.Controls.Clear();
      HelpText = "";
    }

    public virtual void SaveWorkspace()
    {
    }

    /// <summary>
    /// Discard calls this method, so by default discarding only empties the workspace.
    /// </summary>
    public virtual void SetupWorkspace()
    {
      ClearWorkspace();
    }

    private void AddToHistory(string item)
    {
      // Only non-empty text that is not already listed is added to the history, but the search
      // runs in every case.
      if (item != "" && !comboSearch.Items.Contains(item))
        comboSearch.Items.Add(item);

      FindTreeNodes(item);
    }

    #region Localization
    public override void Localize()
    {
      ButtonOk.Text = AppStrings.Ok;
      SetToolTip(ButtonOk, AppStrings.TooltipOk);

      ButtonCancel.Text = AppStrings.Cancel;
      SetToolTip(ButtonCancel, AppStrings.TooltipCancel);

      ButtonHelp.Text = AppStrings.Help;
      SetToolTip(ButtonHelp, AppStrings.TooltipHelp);
    }
    #endregion Localization

    #region Event handlers
    private void buttonTreeMenuExpand_Click(object sender, EventArgs e)
    {
      ExpandAll();
    }

    private void buttonTreeMenuCollapse_Click(object sender, EventArgs e)
    {
      CollapseAll();
    }

    private void buttonTreeMenuSearch_Click(object sender, EventArgs e)
    {
      AddToHistory(comboSearch.Text);
    }

    /// <summary>
    /// Picking a history entry reruns the search without adding it to the history again.
    /// </summary>
    private void comboSearch_SelectedIndexChanged(object sender, EventArgs e)
    {
      FindTreeNodes(comboSearch.Text);
    }

    private void comboSearch_KeyPress(object sender, KeyPressEventArgs e)
    {
      if (e.KeyChar == (char)13)
      {
        AddToHistory(comboSearch.Text);
      }
    }

    private void buttonTreeMenuClear_Click(object sender, EventArgs e)
    {
      comboSearch.Text = "";
      FindTreeNodes("");
    }

    private void buttonCancel_Click(object sender, EventArgs e)
    {
      SetupWorkspace();
    }

    private void buttonOK_Click(object sender, EventArgs e)
    {
      SaveWorkspace();
    }

    private void buttonHelp_Click(object sender, EventArgs e)
    {
      // ClearWorkspace resets HelpText to empty, so it must be set after the workspace is filled,
      // or the help box shows nothing.
      MessageUtils.Info(this.HelpText, null, false);
    }
    #endregion Event handlers
  }
}
