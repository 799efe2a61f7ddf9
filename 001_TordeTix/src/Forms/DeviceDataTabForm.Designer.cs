using System.ComponentModel;
using System.Windows.Forms;

namespace TordeTix.Forms
{
	partial class DeviceDataTabForm
	{
		private IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageParameter = new System.Windows.Forms.TabPage();
            this.tabPageFunctions = new System.Windows.Forms.TabPage();
            this.tabPageSignals = new System.Windows.Forms.TabPage();
            this.tabPageDoc = new System.Windows.Forms.TabPage();
            this.tabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPageParameter);
            this.tabControl1.Controls.Add(this.tabPageFunctions);
            this.tabControl1.Controls.Add(this.tabPageSignals);
			this.tabControl1.Controls.Add(this.tabPageDoc);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.ItemSize = new System.Drawing.Size(100, 35);
            this.tabControl1.Location = new System.Drawing.Point(0, 35);
            this.tabControl1.Margin = new System.Windows.Forms.Padding(0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.Padding = new System.Drawing.Point(20, 4);
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(752, 378);
            this.tabControl1.TabIndex = 2;
            // 
            // tabPageParameter
            // 
            this.tabPageParameter.BackColor = System.Drawing.Color.Transparent;
            this.tabPageParameter.Location = new System.Drawing.Point(4, 39);
            this.tabPageParameter.Margin = new System.Windows.Forms.Padding(0);
            this.tabPageParameter.Name = "tabPageParameter";
            this.tabPageParameter.Size = new System.Drawing.Size(744, 335);
            this.tabPageParameter.TabIndex = 0;
            this.tabPageParameter.Text = "Parameter";
            // 
            // tabPageFunctions
            // 
            this.tabPageFunctions.BackColor = System.Drawing.Color.Transparent;
            this.tabPageFunctions.Location = new System.Drawing.Point(4, 39);
            this.tabPageFunctions.Margin = new System.Windows.Forms.Padding(0);
            this.tabPageFunctions.Name = "tabPageFunctions";
            this.tabPageFunctions.Size = new System.Drawing.Size(744, 335);
            this.tabPageFunctions.TabIndex = 1;
            this.tabPageFunctions.Text = "Einstellungen";
            // 
            // tabPageSignals
            // 
            this.tabPageSignals.BackColor = System.Drawing.Color.Transparent;
            this.tabPageSignals.Location = new System.Drawing.Point(4, 39);
            this.tabPageSignals.Margin = new System.Windows.Forms.Padding(0);
            this.tabPageSignals.Name = "tabPageSignals";
            this.tabPageSignals.Size = new System.Drawing.Size(744, 335);
            this.tabPageSignals.TabIndex = 2;
            this.tabPageSignals.Text = "Signale";
            // 
            // tabPageDoc
            // 
            this.tabPageDoc.BackColor = System.Drawing.Color.Transparent;
            this.tabPageDoc.Location = new System.Drawing.Point(4, 39);
            this.tabPageDoc.Margin = new System.Windows.Forms.Padding(0);
            this.tabPageDoc.Name = "tabPageDoc";
            this.tabPageDoc.Size = new System.Drawing.Size(744, 335);
            this.tabPageDoc.TabIndex = 3;
            this.tabPageDoc.Text = "Dokumentation";
            // 
            // DeviceDataTabForm
            // 
            this.ClientSize = new System.Drawing.Size(752, 413);
            this.Controls.Add(this.tabControl1);
            this.Name = "_DeviceDataTabForm";
            this.TitleVisible = true;
            this.Controls.SetChildIndex(this.tabControl1, 0);
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);
		}

		private TabControl tabControl1;
		private TabPage tabPageParameter;
		private TabPage tabPageFunctions;
		private TabPage tabPageSignals;
		private TabPage tabPageDoc;
	}
}
