namespace TordeTix.Forms
{
    partial class DashboardForm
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

        private void InitializeComponent()
        {
            this.panelDashboard = new System.Windows.Forms.TableLayoutPanel();
            this.panelDashboardLinks = new System.Windows.Forms.Panel();
            this.panelLinks = new System.Windows.Forms.Panel();
            this.linkLabelWebSite = new System.Windows.Forms.LinkLabel();
            this.linkLabelManual = new System.Windows.Forms.LinkLabel();
            this.linkLabelDataSheet = new System.Windows.Forms.LinkLabel();
            this.lblLinks = new System.Windows.Forms.Label();
            this.panelDashboardConnection = new System.Windows.Forms.Panel();
            this.richTextDeviceConnection = new System.Windows.Forms.RichTextBox();
            this.labelInterface = new System.Windows.Forms.Label();
            this.lblConnection = new System.Windows.Forms.Label();
            this.panelDashboardProgress = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.labelFileName = new System.Windows.Forms.Label();
            this.labelSync = new System.Windows.Forms.Label();
            this.labelChanged = new System.Windows.Forms.Label();
            this.lblData = new System.Windows.Forms.Label();
            this.progressControl1 = new MiveTraControls.AdProgressControl();
            this.lblProgress = new System.Windows.Forms.Label();
            this.panelDashboardPicture = new System.Windows.Forms.Panel();
            this.imageDeviceImage = new System.Windows.Forms.PictureBox();
            this.richTextBoxDeviceText = new System.Windows.Forms.RichTextBox();
            this.lblDeviceName = new System.Windows.Forms.Label();
            this.panelDashboard.SuspendLayout();
            this.panelDashboardLinks.SuspendLayout();
            this.panelLinks.SuspendLayout();
            this.panelDashboardConnection.SuspendLayout();
            this.panelDashboardProgress.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panelDashboardPicture.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.imageDeviceImage)).BeginInit();
            this.SuspendLayout();
            // 
            // panelDashboard
            // 
            this.panelDashboard.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panelDashboard.ColumnCount = 4;
            this.panelDashboard.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.panelDashboard.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 10.67236F));
            this.panelDashboard.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 28.4952F));
            this.panelDashboard.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 31.05656F));
            this.panelDashboard.Controls.Add(this.panelDashboardLinks, 1, 0);
            this.panelDashboard.Controls.Add(this.panelDashboardConnection, 1, 0);
            this.panelDashboard.Controls.Add(this.panelDashboardProgress, 3, 0);
            this.panelDashboard.Controls.Add(this.panelDashboardPicture, 0, 0);
            this.panelDashboard.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDashboard.Location = new System.Drawing.Point(0, 35);
            this.panelDashboard.Margin = new System.Windows.Forms.Padding(0);
            this.panelDashboard.Name = "panelDashboard";
            this.panelDashboard.RowCount = 1;
            this.panelDashboard.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.panelDashboard.Size = new System.Drawing.Size(800, 196);
            this.panelDashboard.TabIndex = 0;
            // 
            // panelDashboardLinks
            // 
            this.panelDashboardLinks.BackColor = System.Drawing.Color.Transparent;
            this.panelDashboardLinks.Controls.Add(this.panelLinks);
            this.panelDashboardLinks.Controls.Add(this.lblLinks);
            this.panelDashboardLinks.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDashboardLinks.ForeColor = System.Drawing.SystemColors.GrayText;
            this.panelDashboardLinks.Location = new System.Drawing.Point(239, 0);
            this.panelDashboardLinks.Margin = new System.Windows.Forms.Padding(0);
            this.panelDashboardLinks.Name = "panelDashboardLinks";
            this.panelDashboardLinks.Size = new System.Drawing.Size(85, 196);
            this.panelDashboardLinks.TabIndex = 3;
            // 
            // panelLinks
            // 
            this.panelLinks.AutoScroll = true;
            this.panelLinks.BackColor = System.Drawing.Color.Transparent;
            this.panelLinks.Controls.Add(this.linkLabelWebSite);
            this.panelLinks.Controls.Add(this.linkLabelManual);
            this.panelLinks.Controls.Add(this.linkLabelDataSheet);
            this.panelLinks.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelLinks.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelLinks.ForeColor = System.Drawing.SystemColors.GrayText;
            this.panelLinks.Location = new System.Drawing.Point(0, 25);
            this.panelLinks.Name = "panelLinks";
            this.panelLinks.Padding = new System.Windows.Forms.Padding(5);
            this.panelLinks.Size = new System.Drawing.Size(85, 171);
            this.panelLinks.TabIndex = 1;
            // 
            // linkLabelWebSite
            // 
            this.linkLabelWebSite.AutoSize = true;
            this.linkLabelWebSite.Dock = System.Windows.Forms.DockStyle.Top;
            this.linkLabelWebSite.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkLabelWebSite.Location = new System.Drawing.Point(5, 45);
            this.linkLabelWebSite.Name = "linkLabelWebSite";
            this.linkLabelWebSite.Padding = new System.Windows.Forms.Padding(3);
            this.linkLabelWebSite.Size = new System.Drawing.Size(85, 20);
            this.linkLabelWebSite.TabIndex = 2;
            this.linkLabelWebSite.TabStop = true;
            this.linkLabelWebSite.Text = "ProductSite";
            // 
            // linkLabelManual
            // 
            this.linkLabelManual.AutoSize = true;
            this.linkLabelManual.Dock = System.Windows.Forms.DockStyle.Top;
            this.linkLabelManual.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkLabelManual.Location = new System.Drawing.Point(5, 25);
            this.linkLabelManual.Name = "linkLabelManual";
            this.linkLabelManual.Padding = new System.Windows.Forms.Padding(3);
            this.linkLabelManual.Size = new System.Drawing.Size(58, 20);
            this.linkLabelManual.TabIndex = 1;
            this.linkLabelManual.TabStop = true;
            this.linkLabelManual.Text = "Manual";
            // 
            // linkLabelDataSheet
            // 
            this.linkLabelDataSheet.AutoSize = true;
            this.linkLabelDataSheet.Dock = System.Windows.Forms.DockStyle.Top;
            this.linkLabelDataSheet.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkLabelDataSheet.Location = new System.Drawing.Point(5, 5);
            this.linkLabelDataSheet.Name = "linkLabelDataSheet";
            this.linkLabelDataSheet.Padding = new System.Windows.Forms.Padding(3);
            this.linkLabelDataSheet.Size = new System.Drawing.Size(80, 20);
            this.linkLabelDataSheet.TabIndex = 0;
            this.linkLabelDataSheet.TabStop = true;
            this.linkLabelDataSheet.Text = "DataSheet";
            // 
            // lblLinks
            // 
            this.lblLinks.BackColor = System.Drawing.Color.Transparent;
            this.lblLinks.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblLinks.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLinks.Location = new System.Drawing.Point(0, 0);
            this.lblLinks.Margin = new System.Windows.Forms.Padding(0);
            this.lblLinks.Name = "lblLinks";
            this.lblLinks.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.lblLinks.Size = new System.Drawing.Size(85, 25);
            this.lblLinks.TabIndex = 0;
            this.lblLinks.Text = "Links";
            this.lblLinks.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelDashboardConnection
            // 
            this.panelDashboardConnection.AutoScroll = true;
            this.panelDashboardConnection.BackColor = System.Drawing.Color.Transparent;
            this.panelDashboardConnection.Controls.Add(this.richTextDeviceConnection);
            this.panelDashboardConnection.Controls.Add(this.labelInterface);
            this.panelDashboardConnection.Controls.Add(this.lblConnection);
            this.panelDashboardConnection.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDashboardConnection.ForeColor = System.Drawing.SystemColors.GrayText;
            this.panelDashboardConnection.Location = new System.Drawing.Point(324, 0);
            this.panelDashboardConnection.Margin = new System.Windows.Forms.Padding(0);
            this.panelDashboardConnection.Name = "panelDashboardConnection";
            this.panelDashboardConnection.Size = new System.Drawing.Size(227, 196);
            this.panelDashboardConnection.TabIndex = 2;
            // 
            // richTextDeviceConnection
            // 
            this.richTextDeviceConnection.BackColor = System.Drawing.Color.WhiteSmoke;
            this.richTextDeviceConnection.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextDeviceConnection.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextDeviceConnection.ForeColor = System.Drawing.SystemColors.GrayText;
            this.richTextDeviceConnection.Location = new System.Drawing.Point(0, 41);
            this.richTextDeviceConnection.Name = "richTextDeviceConnection";
            this.richTextDeviceConnection.ReadOnly = true;
            this.richTextDeviceConnection.Size = new System.Drawing.Size(227, 155);
            this.richTextDeviceConnection.TabIndex = 7;
            this.richTextDeviceConnection.Text = "";
            // 
            // labelInterface
            // 
            this.labelInterface.BackColor = System.Drawing.Color.Transparent;
            this.labelInterface.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelInterface.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelInterface.Location = new System.Drawing.Point(0, 25);
            this.labelInterface.Margin = new System.Windows.Forms.Padding(3);
            this.labelInterface.Name = "labelInterface";
            this.labelInterface.Size = new System.Drawing.Size(227, 16);
            this.labelInterface.TabIndex = 6;
            // 
            // lblConnection
            // 
            this.lblConnection.BackColor = System.Drawing.Color.Transparent;
            this.lblConnection.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblConnection.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblConnection.Location = new System.Drawing.Point(0, 0);
            this.lblConnection.Margin = new System.Windows.Forms.Padding(0);
            this.lblConnection.Name = "lblConnection";
            this.lblConnection.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.lblConnection.Size = new System.Drawing.Size(227, 25);
            this.lblConnection.TabIndex = 0;
            this.lblConnection.Text = "Verbindung";
            this.lblConnection.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelDashboardProgress
            // 
            this.panelDashboardProgress.AutoScroll = true;
            this.panelDashboardProgress.BackColor = System.Drawing.Color.Transparent;
            this.panelDashboardProgress.Controls.Add(this.tableLayoutPanel1);
            this.panelDashboardProgress.Controls.Add(this.lblData);
            this.panelDashboardProgress.Controls.Add(this.progressControl1);
            this.panelDashboardProgress.Controls.Add(this.lblProgress);
            this.panelDashboardProgress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDashboardProgress.ForeColor = System.Drawing.SystemColors.GrayText;
            this.panelDashboardProgress.Location = new System.Drawing.Point(551, 0);
            this.panelDashboardProgress.Margin = new System.Windows.Forms.Padding(0);
            this.panelDashboardProgress.Name = "panelDashboardProgress";
            this.panelDashboardProgress.Size = new System.Drawing.Size(249, 196);
            this.panelDashboardProgress.TabIndex = 1;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.label3, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.label2, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelFileName, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelSync, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.labelChanged, 1, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 131);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(249, 65);
            this.tableLayoutPanel1.TabIndex = 18;
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label3.Location = new System.Drawing.Point(0, 42);
            this.label3.Margin = new System.Windows.Forms.Padding(0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(90, 23);
            this.label3.TabIndex = 19;
            this.label3.Text = "Gerät";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label2.Location = new System.Drawing.Point(0, 21);
            this.label2.Margin = new System.Windows.Forms.Padding(0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(90, 21);
            this.label2.TabIndex = 18;
            this.label2.Text = "Status";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Margin = new System.Windows.Forms.Padding(0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(90, 21);
            this.label1.TabIndex = 17;
            this.label1.Text = "Dateiname";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelFileName
            // 
            this.labelFileName.AutoEllipsis = true;
            this.labelFileName.BackColor = System.Drawing.Color.Transparent;
            this.labelFileName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelFileName.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelFileName.Location = new System.Drawing.Point(90, 0);
            this.labelFileName.Margin = new System.Windows.Forms.Padding(0);
            this.labelFileName.Name = "labelFileName";
            this.labelFileName.Size = new System.Drawing.Size(159, 21);
            this.labelFileName.TabIndex = 13;
            this.labelFileName.Text = "unbenannt1.xml unbenannt2.xml unbenannt3.xml unbenannt4.xml\r\n";
            this.labelFileName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelSync
            // 
            this.labelSync.AutoEllipsis = true;
            this.labelSync.BackColor = System.Drawing.Color.Transparent;
            this.labelSync.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelSync.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSync.Location = new System.Drawing.Point(90, 42);
            this.labelSync.Margin = new System.Windows.Forms.Padding(0);
            this.labelSync.Name = "labelSync";
            this.labelSync.Size = new System.Drawing.Size(159, 23);
            this.labelSync.TabIndex = 16;
            this.labelSync.Text = "==";
            this.labelSync.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelChanged
            // 
            this.labelChanged.AutoEllipsis = true;
            this.labelChanged.BackColor = System.Drawing.Color.Transparent;
            this.labelChanged.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelChanged.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelChanged.Location = new System.Drawing.Point(90, 21);
            this.labelChanged.Margin = new System.Windows.Forms.Padding(0);
            this.labelChanged.Name = "labelChanged";
            this.labelChanged.Size = new System.Drawing.Size(159, 21);
            this.labelChanged.TabIndex = 15;
            this.labelChanged.Text = "*";
            this.labelChanged.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblData
            // 
            this.lblData.BackColor = System.Drawing.Color.Transparent;
            this.lblData.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblData.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblData.Location = new System.Drawing.Point(0, 101);
            this.lblData.Margin = new System.Windows.Forms.Padding(0);
            this.lblData.Name = "lblData";
            this.lblData.Padding = new System.Windows.Forms.Padding(10, 5, 0, 0);
            this.lblData.Size = new System.Drawing.Size(249, 30);
            this.lblData.TabIndex = 14;
            this.lblData.Text = "Daten";
            this.lblData.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // progressControl1
            // 
            this.progressControl1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.progressControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.progressControl1.Location = new System.Drawing.Point(0, 25);
            this.progressControl1.Name = "progressControl1";
            this.progressControl1.Progress = 0;
            this.progressControl1.ProgressText = "0 / 0 ";
            this.progressControl1.Size = new System.Drawing.Size(249, 76);
            this.progressControl1.TabIndex = 17;
            this.progressControl1.Title = "";
            this.progressControl1.Total = 0;
            this.progressControl1.Unit = "";
            // 
            // lblProgress
            // 
            this.lblProgress.BackColor = System.Drawing.Color.Transparent;
            this.lblProgress.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblProgress.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProgress.Location = new System.Drawing.Point(0, 0);
            this.lblProgress.Margin = new System.Windows.Forms.Padding(0);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.lblProgress.Size = new System.Drawing.Size(249, 25);
            this.lblProgress.TabIndex = 9;
            this.lblProgress.Text = "Fortschritt";
            this.lblProgress.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // panelDashboardPicture
            // 
            this.panelDashboardPicture.BackColor = System.Drawing.Color.Transparent;
            this.panelDashboardPicture.Controls.Add(this.imageDeviceImage);
            this.panelDashboardPicture.Controls.Add(this.richTextBoxDeviceText);
            this.panelDashboardPicture.Controls.Add(this.lblDeviceName);
            this.panelDashboardPicture.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDashboardPicture.ForeColor = System.Drawing.SystemColors.GrayText;
            this.panelDashboardPicture.Location = new System.Drawing.Point(0, 0);
            this.panelDashboardPicture.Margin = new System.Windows.Forms.Padding(0);
            this.panelDashboardPicture.Name = "panelDashboardPicture";
            this.panelDashboardPicture.Padding = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.panelDashboardPicture.Size = new System.Drawing.Size(239, 196);
            this.panelDashboardPicture.TabIndex = 0;
            // 
            // imageDeviceImage
            // 
            this.imageDeviceImage.BackColor = System.Drawing.Color.Transparent;
            this.imageDeviceImage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.imageDeviceImage.Location = new System.Drawing.Point(2, 59);
            this.imageDeviceImage.Margin = new System.Windows.Forms.Padding(0);
            this.imageDeviceImage.Name = "imageDeviceImage";
            this.imageDeviceImage.Size = new System.Drawing.Size(235, 137);
            this.imageDeviceImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.imageDeviceImage.TabIndex = 2;
            this.imageDeviceImage.TabStop = false;
            // 
            // richTextBoxDeviceText
            // 
            this.richTextBoxDeviceText.BackColor = System.Drawing.Color.WhiteSmoke;
            this.richTextBoxDeviceText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.richTextBoxDeviceText.Dock = System.Windows.Forms.DockStyle.Top;
            this.richTextBoxDeviceText.ForeColor = System.Drawing.SystemColors.GrayText;
            this.richTextBoxDeviceText.Location = new System.Drawing.Point(2, 25);
            this.richTextBoxDeviceText.Name = "richTextBoxDeviceText";
            this.richTextBoxDeviceText.ReadOnly = true;
            this.richTextBoxDeviceText.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.richTextBoxDeviceText.Size = new System.Drawing.Size(235, 34);
            this.richTextBoxDeviceText.TabIndex = 8;
            this.richTextBoxDeviceText.Text = "";
            // 
            // lblDeviceName
            // 
            this.lblDeviceName.BackColor = System.Drawing.Color.Transparent;
            this.lblDeviceName.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblDeviceName.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDeviceName.Location = new System.Drawing.Point(2, 0);
            this.lblDeviceName.Margin = new System.Windows.Forms.Padding(0);
            this.lblDeviceName.Name = "lblDeviceName";
            this.lblDeviceName.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.lblDeviceName.Size = new System.Drawing.Size(235, 25);
            this.lblDeviceName.TabIndex = 3;
            this.lblDeviceName.Text = "Filename";
            this.lblDeviceName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // DashboardForm
            // 
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ClientSize = new System.Drawing.Size(800, 231);
            this.Controls.Add(this.panelDashboard);
            this.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(5);
            this.Name = "DashboardForm";
            this.Text = "";
            this.TitleVisible = true;
            this.Controls.SetChildIndex(this.panelDashboard, 0);
            this.panelDashboard.ResumeLayout(false);
            this.panelDashboardLinks.ResumeLayout(false);
            this.panelLinks.ResumeLayout(false);
            this.panelLinks.PerformLayout();
            this.panelDashboardConnection.ResumeLayout(false);
            this.panelDashboardProgress.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panelDashboardPicture.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.imageDeviceImage)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TableLayoutPanel panelDashboard;
        private System.Windows.Forms.Panel panelDashboardPicture;
        private System.Windows.Forms.PictureBox imageDeviceImage;
        private System.Windows.Forms.Panel panelDashboardProgress;
        private System.Windows.Forms.Panel panelDashboardLinks;
        private System.Windows.Forms.Label lblLinks;
        private System.Windows.Forms.Panel panelDashboardConnection;
        private System.Windows.Forms.Label lblConnection;
        private System.Windows.Forms.Label lblDeviceName;
        private System.Windows.Forms.Panel panelLinks;
        private System.Windows.Forms.Label labelInterface;
        private System.Windows.Forms.Label lblProgress;
        private System.Windows.Forms.RichTextBox richTextDeviceConnection;
        private System.Windows.Forms.Label lblData;
        private System.Windows.Forms.Label labelSync;
        private System.Windows.Forms.Label labelChanged;
        private System.Windows.Forms.LinkLabel linkLabelWebSite;
        private System.Windows.Forms.LinkLabel linkLabelManual;
        private System.Windows.Forms.LinkLabel linkLabelDataSheet;
        private System.Windows.Forms.RichTextBox richTextBoxDeviceText;
        private MiveTraControls.AdProgressControl progressControl1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.Label labelFileName;
    }
}
