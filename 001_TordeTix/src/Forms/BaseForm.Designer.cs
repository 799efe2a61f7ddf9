using System.ComponentModel;
using System.Windows.Forms;

namespace TordeTix.Forms
{
	partial class BaseForm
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
			components = new System.ComponentModel.Container();
			labelSubtitel = new System.Windows.Forms.Label();
			labelTitle = new System.Windows.Forms.Label();
			tlpTitle = new System.Windows.Forms.TableLayoutPanel();
			baseToolTip = new System.Windows.Forms.ToolTip(components);
			panel1 = new System.Windows.Forms.Panel();
			tlpTitle.SuspendLayout();
			SuspendLayout();
			// 
			// labelSubtitel
			// 
			labelSubtitel.AutoEllipsis = true;
			labelSubtitel.BackColor = System.Drawing.Color.FromArgb(0, 31, 64);
			labelSubtitel.Dock = System.Windows.Forms.DockStyle.Fill;
			labelSubtitel.Font = new System.Drawing.Font("Verdana", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			labelSubtitel.ForeColor = System.Drawing.SystemColors.HighlightText;
			labelSubtitel.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			labelSubtitel.Location = new System.Drawing.Point(72, 0);
			labelSubtitel.Margin = new System.Windows.Forms.Padding(0);
			labelSubtitel.Name = "labelSubtitel";
			labelSubtitel.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
			labelSubtitel.Size = new System.Drawing.Size(957, 35);
			labelSubtitel.TabIndex = 2;
			labelSubtitel.Text = "Subtitle";
			labelSubtitel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelTitle
			// 
			labelTitle.AutoSize = true;
			labelTitle.BackColor = System.Drawing.Color.FromArgb(0, 31, 64);
			labelTitle.Dock = System.Windows.Forms.DockStyle.Fill;
			labelTitle.Font = new System.Drawing.Font("Verdana", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			labelTitle.ForeColor = System.Drawing.SystemColors.HighlightText;
			labelTitle.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
			labelTitle.Location = new System.Drawing.Point(0, 0);
			labelTitle.Margin = new System.Windows.Forms.Padding(0);
			labelTitle.Name = "labelTitle";
			labelTitle.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
			labelTitle.Size = new System.Drawing.Size(72, 35);
			labelTitle.TabIndex = 0;
			labelTitle.Text = "Title";
			labelTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// tlpTitle
			// 
			tlpTitle.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			tlpTitle.BackColor = System.Drawing.Color.Transparent;
			tlpTitle.ColumnCount = 2;
			tlpTitle.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			tlpTitle.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
			tlpTitle.Controls.Add(labelTitle, 0, 0);
			tlpTitle.Controls.Add(labelSubtitel, 1, 0);
			tlpTitle.Dock = System.Windows.Forms.DockStyle.Top;
			tlpTitle.Location = new System.Drawing.Point(0, 0);
			tlpTitle.Margin = new System.Windows.Forms.Padding(0);
			tlpTitle.Name = "tlpTitle";
			tlpTitle.RowCount = 1;
			tlpTitle.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			tlpTitle.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
			tlpTitle.Size = new System.Drawing.Size(600, 35);
			tlpTitle.TabIndex = 1;
			// 
			// panel1
			// 
			panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			panel1.Location = new System.Drawing.Point(0, 35);
			panel1.Name = "panel1";
			panel1.Padding = new System.Windows.Forms.Padding(5);
			panel1.Size = new System.Drawing.Size(600, 415);
			panel1.TabIndex = 2;
			// 
			// BaseForm
			// 
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			BackColor = System.Drawing.SystemColors.Window;
			ClientSize = new System.Drawing.Size(600, 450);
			ControlBox = false;
			Controls.Add(panel1);
			Controls.Add(tlpTitle);
			DoubleBuffered = true;
			Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "BaseForm";
			ShowIcon = false;
			ShowInTaskbar = false;
			SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			Text = "BaseForm";
			TopMost = true;
			tlpTitle.ResumeLayout(false);
			tlpTitle.PerformLayout();
			ResumeLayout(false);
		}


		private System.Windows.Forms.Label labelSubtitel;
		private System.Windows.Forms.Label labelTitle;
		private System.Windows.Forms.TableLayoutPanel tlpTitle;
		private ToolTip baseToolTip;
		public Panel panel1;
	}
}
