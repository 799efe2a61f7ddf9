using System.Drawing;
using System.Windows.Forms;

namespace MiveTraControls
{
    partial class AdProgressControl
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label labelTitle;
        private System.Windows.Forms.Panel panelContent;
        private System.Windows.Forms.Panel panelProgress;
        private System.Windows.Forms.Label labelProgress;

    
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
            labelTitle = new Label();
            panelContent = new Panel();
            labelProgress = new Label();
            panelProgress = new Panel();
            panelContent.SuspendLayout();
            SuspendLayout();
            // 
            // labelTitle
            // 
            labelTitle.Dock = DockStyle.Top;
            labelTitle.Location = new Point(0, 0);
            labelTitle.Name = "labelTitle";
            labelTitle.Padding = new Padding(5, 0, 0, 0);
            labelTitle.Size = new Size(439, 25);
            labelTitle.TabIndex = 0;
            labelTitle.Text = "label1";
            labelTitle.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // panelContent
            // 
            panelContent.BackColor = SystemColors.ControlLight;
            panelContent.Controls.Add(panelProgress);
            panelContent.Dock = DockStyle.Top;
            panelContent.Location = new Point(0, 25);
            panelContent.Name = "panelContent";
            panelContent.Size = new Size(439, 20);
            panelContent.TabIndex = 1;
            // 
            // labelProgress
            // 
            labelProgress.Dock = DockStyle.Fill;
            labelProgress.Location = new Point(0, 45);
            labelProgress.Name = "labelProgress";
            labelProgress.Padding = new Padding(0, 5, 0, 0);
            labelProgress.Size = new Size(439, 31);
            labelProgress.TabIndex = 2;
            labelProgress.Text = "label2";
            labelProgress.TextAlign = ContentAlignment.TopCenter;
            // 
            // panelProgress
            // 
            panelProgress.BackColor = Color.Green;
            panelProgress.Dock = DockStyle.Left;
            panelProgress.Location = new Point(0, 0);
            panelProgress.Name = "panelProgress";
            panelProgress.Size = new Size(200, 20);
            panelProgress.TabIndex = 0;
            // 
            // ProgressControl
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Controls.Add(labelProgress);
            Controls.Add(panelContent);
            Controls.Add(labelTitle);
            DoubleBuffered = true;
            Name = "ProgressControl";
            Size = new Size(439, 76);
            panelContent.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
