namespace TordeTix.Forms
{
  partial class TreeViewForm
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TreeViewForm));
      this.splitCont = new System.Windows.Forms.SplitContainer();
      this.panTree = new TordeTix.Controls.BufferedTableLayoutPanel();
      this.elementHost1 = new System.Windows.Forms.Integration.ElementHost();
      this.panTreeMenu = new System.Windows.Forms.Panel();
      this.buttonTreeMenuClear = new System.Windows.Forms.Button();
      this.comboSearch = new System.Windows.Forms.ComboBox();
      this.buttonTreeMenuSearch = new System.Windows.Forms.Button();
      this.buttonTreeMenuCollapse = new System.Windows.Forms.Button();
      this.buttonTreeMenuExpand = new System.Windows.Forms.Button();
      this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
      this.panDetailLabel = new System.Windows.Forms.Panel();
      this.buttonHelp = new MiveTra.Controls.GroupButton();
      this.buttonCancel = new MiveTra.Controls.GroupButton();
      this.buttonOK = new MiveTra.Controls.GroupButton();
      ((System.ComponentModel.ISupportInitialize)(this.splitCont)).BeginInit();
      this.splitCont.Panel1.SuspendLayout();
      this.splitCont.Panel2.SuspendLayout();
      this.splitCont.SuspendLayout();
      this.panTree.SuspendLayout();
      this.panTreeMenu.SuspendLayout();
      this.panDetailLabel.SuspendLayout();
      this.SuspendLayout();
      // 
      // splitCont
      // 
      this.splitCont.BackColor = System.Drawing.Color.Transparent;
      this.splitCont.Dock = System.Windows.Forms.DockStyle.Fill;
      this.splitCont.Location = new System.Drawing.Point(0, 35);
      this.splitCont.Margin = new System.Windows.Forms.Padding(0);
      this.splitCont.Name = "splitCont";
      // 
      // splitCont.Panel1
      // 
      this.splitCont.Panel1.BackColor = System.Drawing.Color.Transparent;
      this.splitCont.Panel1.Controls.Add(this.panTree);
      this.splitCont.Panel1.Controls.Add(this.panTreeMenu);
      this.splitCont.Panel1MinSize = 250;
      // 
      // splitCont.Panel2
      // 
      this.splitCont.Panel2.BackColor = System.Drawing.Color.Transparent;
      this.splitCont.Panel2.Controls.Add(this.flowLayoutPanel1);
      this.splitCont.Panel2.Controls.Add(this.panDetailLabel);
      this.splitCont.Size = new System.Drawing.Size(1103, 626);
      this.splitCont.SplitterDistance = 354;
      this.splitCont.SplitterIncrement = 10;
      this.splitCont.SplitterWidth = 6;
      this.splitCont.TabIndex = 0;
      // 
      // panTree
      // 
      this.panTree.BackColor = System.Drawing.Color.Transparent;
      this.panTree.ColumnCount = 1;
      this.panTree.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.panTree.Controls.Add(this.elementHost1, 0, 0);
      this.panTree.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panTree.Location = new System.Drawing.Point(0, 42);
      this.panTree.Margin = new System.Windows.Forms.Padding(4);
      this.panTree.Name = "panTree";
      this.panTree.Padding = new System.Windows.Forms.Padding(10, 10, 0, 0);
      this.panTree.RowCount = 1;
      this.panTree.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
      this.panTree.Size = new System.Drawing.Size(354, 584);
      this.panTree.TabIndex = 2;
      // 
      // elementHost1
      // 
      this.elementHost1.BackColor = System.Drawing.Color.Transparent;
      this.elementHost1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.elementHost1.Location = new System.Drawing.Point(10, 10);
      this.elementHost1.Margin = new System.Windows.Forms.Padding(0);
      this.elementHost1.Name = "elementHost1";
      this.elementHost1.Size = new System.Drawing.Size(344, 574);
      this.elementHost1.TabIndex = 1;
      this.elementHost1.Text = "elementHost1";
      this.elementHost1.Child = null;
      // 
      // panTreeMenu
      // 
      this.panTreeMenu.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.panTreeMenu.BackColor = System.Drawing.SystemColors.Control;
      this.panTreeMenu.Controls.Add(this.buttonTreeMenuClear);
      this.panTreeMenu.Controls.Add(this.comboSearch);
      this.panTreeMenu.Controls.Add(this.buttonTreeMenuSearch);
      this.panTreeMenu.Controls.Add(this.buttonTreeMenuCollapse);
      this.panTreeMenu.Controls.Add(this.buttonTreeMenuExpand);
      this.panTreeMenu.Dock = System.Windows.Forms.DockStyle.Top;
      this.panTreeMenu.Location = new System.Drawing.Point(0, 0);
      this.panTreeMenu.Margin = new System.Windows.Forms.Padding(0);
      this.panTreeMenu.MinimumSize = new System.Drawing.Size(333, 0);
      this.panTreeMenu.Name = "panTreeMenu";
      this.panTreeMenu.Size = new System.Drawing.Size(354, 42);
      this.panTreeMenu.TabIndex = 0;
      // 
      // buttonTreeMenuClear
      // 
      this.buttonTreeMenuClear.Anchor = System.Windows.Forms.AnchorStyles.Right;
      this.buttonTreeMenuClear.BackColor = System.Drawing.SystemColors.Control;
      this.buttonTreeMenuClear.FlatAppearance.BorderSize = 0;
      this.buttonTreeMenuClear.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.buttonTreeMenuClear.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.buttonTreeMenuClear.Image = global::TordeTix.Properties.Resources.delete;
      this.buttonTreeMenuClear.Location = new System.Drawing.Point(302, -1);
      this.buttonTreeMenuClear.Margin = new System.Windows.Forms.Padding(0);
      this.buttonTreeMenuClear.Name = "buttonTreeMenuClear";
      this.buttonTreeMenuClear.Size = new System.Drawing.Size(52, 42);
      this.buttonTreeMenuClear.TabIndex = 3;
      this.buttonTreeMenuClear.UseVisualStyleBackColor = false;
      this.buttonTreeMenuClear.Click += new System.EventHandler(this.buttonTreeMenuClear_Click);
      // 
      // comboSearch
      // 
      this.comboSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
      this.comboSearch.FormattingEnabled = true;
      this.comboSearch.Location = new System.Drawing.Point(107, 10);
      this.comboSearch.Margin = new System.Windows.Forms.Padding(4);
      this.comboSearch.Name = "comboSearch";
      this.comboSearch.Size = new System.Drawing.Size(140, 24);
      this.comboSearch.TabIndex = 2;
      this.comboSearch.SelectedIndexChanged += new System.EventHandler(this.comboSearch_SelectedIndexChanged);
      this.comboSearch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.comboSearch_KeyPress);
      // 
      // buttonTreeMenuSearch
      // 
      this.buttonTreeMenuSearch.Anchor = System.Windows.Forms.AnchorStyles.Right;
      this.buttonTreeMenuSearch.BackColor = System.Drawing.SystemColors.Control;
      this.buttonTreeMenuSearch.FlatAppearance.BorderSize = 0;
      this.buttonTreeMenuSearch.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.buttonTreeMenuSearch.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.buttonTreeMenuSearch.Image = ((System.Drawing.Image)(resources.GetObject("buttonTreeMenuSearch.Image")));
      this.buttonTreeMenuSearch.Location = new System.Drawing.Point(251, 0);
      this.buttonTreeMenuSearch.Margin = new System.Windows.Forms.Padding(0);
      this.buttonTreeMenuSearch.Name = "buttonTreeMenuSearch";
      this.buttonTreeMenuSearch.Size = new System.Drawing.Size(52, 42);
      this.buttonTreeMenuSearch.TabIndex = 2;
      this.buttonTreeMenuSearch.UseVisualStyleBackColor = false;
      this.buttonTreeMenuSearch.Click += new System.EventHandler(this.buttonTreeMenuSearch_Click);
      // 
      // buttonTreeMenuCollapse
      // 
      this.buttonTreeMenuCollapse.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.buttonTreeMenuCollapse.BackColor = System.Drawing.SystemColors.Control;
      this.buttonTreeMenuCollapse.FlatAppearance.BorderSize = 0;
      this.buttonTreeMenuCollapse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.buttonTreeMenuCollapse.Image = ((System.Drawing.Image)(resources.GetObject("buttonTreeMenuCollapse.Image")));
      this.buttonTreeMenuCollapse.Location = new System.Drawing.Point(52, 0);
      this.buttonTreeMenuCollapse.Margin = new System.Windows.Forms.Padding(0);
      this.buttonTreeMenuCollapse.Name = "buttonTreeMenuCollapse";
      this.buttonTreeMenuCollapse.Size = new System.Drawing.Size(52, 42);
      this.buttonTreeMenuCollapse.TabIndex = 1;
      this.buttonTreeMenuCollapse.UseVisualStyleBackColor = false;
      this.buttonTreeMenuCollapse.Click += new System.EventHandler(this.buttonTreeMenuCollapse_Click);
      // 
      // buttonTreeMenuExpand
      // 
      this.buttonTreeMenuExpand.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.buttonTreeMenuExpand.BackColor = System.Drawing.SystemColors.Control;
      this.buttonTreeMenuExpand.FlatAppearance.BorderSize = 0;
      this.buttonTreeMenuExpand.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.buttonTreeMenuExpand.Image = ((System.Drawing.Image)(resources.GetObject("buttonTreeMenuExpand.Image")));
      this.buttonTreeMenuExpand.Location = new System.Drawing.Point(0, 0);
      this.buttonTreeMenuExpand.Margin = new System.Windows.Forms.Padding(0);
      this.buttonTreeMenuExpand.Name = "buttonTreeMenuExpand";
      this.buttonTreeMenuExpand.Size = new System.Drawing.Size(52, 42);
      this.buttonTreeMenuExpand.TabIndex = 0;
      this.buttonTreeMenuExpand.UseVisualStyleBackColor = false;
      this.buttonTreeMenuExpand.Click += new System.EventHandler(this.buttonTreeMenuExpand_Click);
      // 
      // flowLayoutPanel1
      // 
      this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
      this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 42);
      this.flowLayoutPanel1.Name = "flowLayoutPanel1";
      this.flowLayoutPanel1.Size = new System.Drawing.Size(743, 584);
      this.flowLayoutPanel1.TabIndex = 2;
      // 
      // panDetailLabel
      // 
      this.panDetailLabel.BackColor = System.Drawing.SystemColors.Control;
      this.panDetailLabel.Controls.Add(this.buttonHelp);
      this.panDetailLabel.Controls.Add(this.buttonCancel);
      this.panDetailLabel.Controls.Add(this.buttonOK);
      this.panDetailLabel.Dock = System.Windows.Forms.DockStyle.Top;
      this.panDetailLabel.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.panDetailLabel.Location = new System.Drawing.Point(0, 0);
      this.panDetailLabel.Margin = new System.Windows.Forms.Padding(0);
      this.panDetailLabel.Name = "panDetailLabel";
      this.panDetailLabel.Size = new System.Drawing.Size(743, 42);
      this.panDetailLabel.TabIndex = 1;
      // 
      // buttonHelp
      // 
      this.buttonHelp.FlatAppearance.BorderSize = 0;
      this.buttonHelp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.buttonHelp.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.buttonHelp.ForeColor = System.Drawing.SystemColors.InactiveCaptionText;
      this.buttonHelp.IsIndependent = true;
      this.buttonHelp.Location = new System.Drawing.Point(285, 4);
      this.buttonHelp.Margin = new System.Windows.Forms.Padding(0);
      this.buttonHelp.Name = "buttonHelp";
      this.buttonHelp.Size = new System.Drawing.Size(130, 33);
      this.buttonHelp.TabIndex = 3;
      this.buttonHelp.Text = "Hilfe";
      this.buttonHelp.UseVisualStyleBackColor = false;
      this.buttonHelp.Click += new System.EventHandler(this.buttonHelp_Click);
      // 
      // buttonCancel
      // 
      this.buttonCancel.Enabled = false;
      this.buttonCancel.FlatAppearance.BorderSize = 0;
      this.buttonCancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.buttonCancel.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.buttonCancel.ForeColor = System.Drawing.Color.Red;
      this.buttonCancel.IsIndependent = true;
      this.buttonCancel.Location = new System.Drawing.Point(150, 4);
      this.buttonCancel.Margin = new System.Windows.Forms.Padding(0);
      this.buttonCancel.Name = "buttonCancel";
      this.buttonCancel.Size = new System.Drawing.Size(130, 33);
      this.buttonCancel.TabIndex = 2;
      this.buttonCancel.Text = "Verwerfen";
      this.buttonCancel.UseVisualStyleBackColor = true;
      this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
      // 
      // buttonOK
      // 
      this.buttonOK.Enabled = false;
      this.buttonOK.FlatAppearance.BorderSize = 0;
      this.buttonOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.buttonOK.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.buttonOK.ForeColor = System.Drawing.Color.Green;
      this.buttonOK.IsIndependent = true;
      this.buttonOK.Location = new System.Drawing.Point(11, 4);
      this.buttonOK.Margin = new System.Windows.Forms.Padding(0);
      this.buttonOK.Name = "buttonOK";
      this.buttonOK.Size = new System.Drawing.Size(130, 33);
      this.buttonOK.TabIndex = 1;
      this.buttonOK.Text = "OK";
      this.buttonOK.UseVisualStyleBackColor = false;
      this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
      // 
      // TreeViewForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.SystemColors.Window;
      this.ClientSize = new System.Drawing.Size(1103, 661);
      this.Controls.Add(this.splitCont);
      this.Margin = new System.Windows.Forms.Padding(4);
      this.Name = "TreeViewForm";
      this.TitleVisible = true;
      this.Controls.SetChildIndex(this.splitCont, 0);
      this.splitCont.Panel1.ResumeLayout(false);
      this.splitCont.Panel2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.splitCont)).EndInit();
      this.splitCont.ResumeLayout(false);
      this.panTree.ResumeLayout(false);
      this.panTreeMenu.ResumeLayout(false);
      this.panDetailLabel.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.Panel panTreeMenu;
    private System.Windows.Forms.Button buttonTreeMenuCollapse;
    private System.Windows.Forms.Panel panDetailLabel;
    private System.Windows.Forms.Button buttonTreeMenuExpand;
    private System.Windows.Forms.Button buttonTreeMenuSearch;
    private System.Windows.Forms.ComboBox comboSearch;
    private System.Windows.Forms.Button buttonTreeMenuClear;
    private System.Windows.Forms.Integration.ElementHost elementHost1;
    private TordeTix.Controls.BufferedTableLayoutPanel panTree;
    public System.Windows.Forms.SplitContainer splitCont;
    public MiveTra.Controls.GroupButton buttonCancel;
    public MiveTra.Controls.GroupButton buttonOK;
    public MiveTra.Controls.GroupButton buttonHelp;
    private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
  }
}
