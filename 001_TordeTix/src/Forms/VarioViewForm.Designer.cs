namespace TordeTix.Forms
{
    partial class VarioViewForm
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.panSignals = new System.Windows.Forms.Panel();
            this.checkedListSignals = new System.Windows.Forms.CheckedListBox();
            this.treeViewParameter = new System.Windows.Forms.TreeView();
            this.panTreeMenu = new System.Windows.Forms.Panel();
            this.menuStripVarioView = new System.Windows.Forms.MenuStrip();
            this.dateiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.öffnenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.zusammenfügenundspeichernToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportPictureToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkBoxAllSignals = new System.Windows.Forms.CheckBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageTable = new System.Windows.Forms.TabPage();
            this.dataGridViewTable = new System.Windows.Forms.DataGridView();
            this.tabPageGraph = new System.Windows.Forms.TabPage();
            this.scottPlot = new ScottPlot.FormsPlot();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panSignals.SuspendLayout();
            this.panTreeMenu.SuspendLayout();
            this.menuStripVarioView.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPageTable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewTable)).BeginInit();
            this.tabPageGraph.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.BackColor = System.Drawing.Color.Transparent;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 35);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.panSignals);
            this.splitContainer1.Panel1.Controls.Add(this.treeViewParameter);
            this.splitContainer1.Panel1.Controls.Add(this.panTreeMenu);
            this.splitContainer1.Panel1MinSize = 180;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.tabControl1);
            this.splitContainer1.Size = new System.Drawing.Size(800, 415);
            this.splitContainer1.SplitterDistance = 180;
            this.splitContainer1.SplitterIncrement = 10;
            this.splitContainer1.SplitterWidth = 5;
            this.splitContainer1.TabIndex = 0;
            // 
            // panSignals
            // 
            this.panSignals.BackColor = System.Drawing.SystemColors.Window;
            this.panSignals.Controls.Add(this.checkedListSignals);
            this.panSignals.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panSignals.Location = new System.Drawing.Point(0, 92);
            this.panSignals.Margin = new System.Windows.Forms.Padding(0);
            this.panSignals.Name = "panSignals";
            this.panSignals.Padding = new System.Windows.Forms.Padding(10, 10, 0, 10);
            this.panSignals.Size = new System.Drawing.Size(180, 323);
            this.panSignals.TabIndex = 4;
            // 
            // checkedListSignals
            // 
            this.checkedListSignals.BackColor = System.Drawing.SystemColors.Window;
            this.checkedListSignals.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.checkedListSignals.CheckOnClick = true;
            this.checkedListSignals.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkedListSignals.FormattingEnabled = true;
            this.checkedListSignals.Location = new System.Drawing.Point(10, 10);
            this.checkedListSignals.Name = "checkedListSignals";
            this.checkedListSignals.Size = new System.Drawing.Size(170, 303);
            this.checkedListSignals.TabIndex = 3;
            // 
            // treeViewParameter
            // 
            this.treeViewParameter.BackColor = System.Drawing.Color.GhostWhite;
            this.treeViewParameter.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeViewParameter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewParameter.HideSelection = false;
            this.treeViewParameter.Indent = 19;
            this.treeViewParameter.Location = new System.Drawing.Point(0, 92);
            this.treeViewParameter.Name = "treeViewParameter";
            this.treeViewParameter.ShowLines = false;
            this.treeViewParameter.Size = new System.Drawing.Size(180, 323);
            this.treeViewParameter.TabIndex = 2;
            // 
            // panTreeMenu
            // 
            this.panTreeMenu.BackColor = System.Drawing.SystemColors.Control;
            this.panTreeMenu.Controls.Add(this.menuStripVarioView);
            this.panTreeMenu.Controls.Add(this.checkBoxAllSignals);
            this.panTreeMenu.Dock = System.Windows.Forms.DockStyle.Top;
            this.panTreeMenu.Location = new System.Drawing.Point(0, 0);
            this.panTreeMenu.Name = "panTreeMenu";
            this.panTreeMenu.Size = new System.Drawing.Size(180, 92);
            this.panTreeMenu.TabIndex = 1;
            // 
            // menuStripVarioView
            // 
            this.menuStripVarioView.AutoSize = false;
            this.menuStripVarioView.BackColor = System.Drawing.SystemColors.Control;
            this.menuStripVarioView.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.menuStripVarioView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dateiToolStripMenuItem});
            this.menuStripVarioView.Location = new System.Drawing.Point(0, 0);
            this.menuStripVarioView.Name = "menuStripVarioView";
            this.menuStripVarioView.Padding = new System.Windows.Forms.Padding(6, 5, 0, 5);
            this.menuStripVarioView.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.menuStripVarioView.Size = new System.Drawing.Size(180, 46);
            this.menuStripVarioView.TabIndex = 9;
            this.menuStripVarioView.Text = "menuStrip1";
            // 
            // dateiToolStripMenuItem
            // 
            this.dateiToolStripMenuItem.AutoSize = false;
            this.dateiToolStripMenuItem.BackColor = System.Drawing.SystemColors.HotTrack;
            this.dateiToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.öffnenToolStripMenuItem,
            this.toolStripMenuItem1,
            this.zusammenfügenundspeichernToolStripMenuItem,
            this.exportPictureToolStripMenuItem});
            this.dateiToolStripMenuItem.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dateiToolStripMenuItem.Name = "dateiToolStripMenuItem";
            this.dateiToolStripMenuItem.Size = new System.Drawing.Size(50, 35);
            this.dateiToolStripMenuItem.Text = "Datei";
            // 
            // öffnenToolStripMenuItem
            // 
            this.öffnenToolStripMenuItem.Name = "öffnenToolStripMenuItem";
            this.öffnenToolStripMenuItem.Size = new System.Drawing.Size(205, 22);
            this.öffnenToolStripMenuItem.Text = "Logdatei(en) öffnen";
            this.öffnenToolStripMenuItem.Click += new System.EventHandler(this.öffnenToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(202, 6);
            // 
            // zusammenfügenundspeichernToolStripMenuItem
            // 
            this.zusammenfügenundspeichernToolStripMenuItem.Enabled = false;
            this.zusammenfügenundspeichernToolStripMenuItem.Name = "zusammenfügenundspeichernToolStripMenuItem";
            this.zusammenfügenundspeichernToolStripMenuItem.Size = new System.Drawing.Size(205, 22);
            this.zusammenfügenundspeichernToolStripMenuItem.Text = "Speichern";
            this.zusammenfügenundspeichernToolStripMenuItem.Click += new System.EventHandler(this.zusammenfügenundspeichernToolStripMenuItem_Click);
            // 
            // exportPictureToolStripMenuItem
            // 
            this.exportPictureToolStripMenuItem.Enabled = false;
            this.exportPictureToolStripMenuItem.Name = "exportPictureToolStripMenuItem";
            this.exportPictureToolStripMenuItem.Size = new System.Drawing.Size(205, 22);
            this.exportPictureToolStripMenuItem.Text = "Grafik speichern";
            this.exportPictureToolStripMenuItem.Click += new System.EventHandler(this.exportPictureToolStripMenuItem_Click);
            // 
            // checkBoxAllSignals
            // 
            this.checkBoxAllSignals.AutoSize = true;
            this.checkBoxAllSignals.Location = new System.Drawing.Point(10, 60);
            this.checkBoxAllSignals.Name = "checkBoxAllSignals";
            this.checkBoxAllSignals.Size = new System.Drawing.Size(123, 20);
            this.checkBoxAllSignals.TabIndex = 8;
            this.checkBoxAllSignals.Text = "Alle auswählen";
            this.checkBoxAllSignals.UseVisualStyleBackColor = true;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPageTable);
            this.tabControl1.Controls.Add(this.tabPageGraph);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.HotTrack = true;
            this.tabControl1.ItemSize = new System.Drawing.Size(89, 35);
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Margin = new System.Windows.Forms.Padding(0);
            this.tabControl1.Multiline = true;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.Padding = new System.Drawing.Point(20, 3);
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(615, 415);
            this.tabControl1.TabIndex = 3;
            // 
            // tabPageTable
            // 
            this.tabPageTable.Controls.Add(this.dataGridViewTable);
            this.tabPageTable.Location = new System.Drawing.Point(4, 39);
            this.tabPageTable.Margin = new System.Windows.Forms.Padding(0);
            this.tabPageTable.Name = "tabPageTable";
            this.tabPageTable.Size = new System.Drawing.Size(607, 372);
            this.tabPageTable.TabIndex = 0;
            this.tabPageTable.Text = "Tabelle";
            this.tabPageTable.UseVisualStyleBackColor = true;
            // 
            // dataGridViewTable
            // 
            this.dataGridViewTable.AllowUserToAddRows = false;
            this.dataGridViewTable.AllowUserToDeleteRows = false;
            this.dataGridViewTable.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.AliceBlue;
            this.dataGridViewTable.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewTable.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGridViewTable.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridViewTable.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.TopLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewTable.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewTable.ColumnHeadersHeight = 50;
            this.dataGridViewTable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridViewTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewTable.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dataGridViewTable.Location = new System.Drawing.Point(0, 0);
            this.dataGridViewTable.Margin = new System.Windows.Forms.Padding(0);
            this.dataGridViewTable.Name = "dataGridViewTable";
            this.dataGridViewTable.ReadOnly = true;
            this.dataGridViewTable.RowHeadersVisible = false;
            this.dataGridViewTable.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewTable.Size = new System.Drawing.Size(607, 372);
            this.dataGridViewTable.TabIndex = 0;
            // 
            // tabPageGraph
            // 
            this.tabPageGraph.BackColor = System.Drawing.SystemColors.Control;
            this.tabPageGraph.Controls.Add(this.scottPlot);
            this.tabPageGraph.Location = new System.Drawing.Point(4, 39);
            this.tabPageGraph.Margin = new System.Windows.Forms.Padding(0);
            this.tabPageGraph.Name = "tabPageGraph";
            this.tabPageGraph.Size = new System.Drawing.Size(607, 372);
            this.tabPageGraph.TabIndex = 1;
            this.tabPageGraph.Text = "Grafik";
            // 
            // scottPlot
            // 
            this.scottPlot.BackColor = System.Drawing.SystemColors.Window;
            this.scottPlot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scottPlot.Location = new System.Drawing.Point(0, 0);
            this.scottPlot.Margin = new System.Windows.Forms.Padding(0);
            this.scottPlot.Name = "scottPlot";
            this.scottPlot.Size = new System.Drawing.Size(607, 372);
            this.scottPlot.TabIndex = 0;
            // 
            // VarioViewForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Controls.Add(this.splitContainer1);
            this.MainMenuStrip = this.menuStripVarioView;
            this.Name = "VarioViewForm";
            this.Text = "SignalForm";
            this.TitleVisible = true;
            this.Controls.SetChildIndex(this.splitContainer1, 0);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.panSignals.ResumeLayout(false);
            this.panTreeMenu.ResumeLayout(false);
            this.panTreeMenu.PerformLayout();
            this.menuStripVarioView.ResumeLayout(false);
            this.menuStripVarioView.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPageTable.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewTable)).EndInit();
            this.tabPageGraph.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Panel panTreeMenu;
        private System.Windows.Forms.TreeView treeViewParameter;
        private System.Windows.Forms.DataGridView dataGridViewTable;
        private System.Windows.Forms.CheckedListBox checkedListSignals;
        private System.Windows.Forms.Panel panSignals;
        private System.Windows.Forms.CheckBox checkBoxAllSignals;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPageTable;
        private System.Windows.Forms.TabPage tabPageGraph;
        private System.Windows.Forms.MenuStrip menuStripVarioView;
        private System.Windows.Forms.ToolStripMenuItem dateiToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem öffnenToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem zusammenfügenundspeichernToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportPictureToolStripMenuItem;
        private ScottPlot.FormsPlot scottPlot;
    }
}
