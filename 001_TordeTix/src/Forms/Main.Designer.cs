using TordeTix.Controls;
using TordeTix.Utils;

namespace TordeTix.Forms
{
    partial class Main
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
            panelMainWindow = new System.Windows.Forms.TableLayoutPanel();
            panelSeparator1 = new System.Windows.Forms.Panel();
            panelSeparator2 = new System.Windows.Forms.Panel();
            panelSeparator3 = new System.Windows.Forms.Panel();
            panelSeparator4 = new System.Windows.Forms.Panel();
            panWorkspace = new System.Windows.Forms.Panel();
            labelStartText = new System.Windows.Forms.Label();
            panLogo = new System.Windows.Forms.Panel();
            picLogo = new System.Windows.Forms.PictureBox();
            panMenu = new System.Windows.Forms.Panel();
            groupButtonHelp = new MiveTra.Controls.GroupButton();
            contextMenuStripHilfe = new System.Windows.Forms.ContextMenuStrip(components);
            tsmiAbout = new System.Windows.Forms.ToolStripMenuItem();
            tsmiProgramHelp = new System.Windows.Forms.ToolStripMenuItem();
            tsmiVersionen = new MyToolStripMenuItem();
            tsmiLogfile = new System.Windows.Forms.ToolStripMenuItem();
            imageListIcons = new System.Windows.Forms.ImageList(components);
            groupButtonExtras = new MiveTra.Controls.GroupButton();
            contextMenuStripExtras = new System.Windows.Forms.ContextMenuStrip(components);
            tsmiGerätefunktionen = new MyToolStripMenuItem();
            tsmiFirmware = new MyToolStripMenuItem();
            tsmiOptionen = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            tsmiVarioView = new System.Windows.Forms.ToolStripMenuItem();
            groupButtonDeviceData = new MiveTra.Controls.GroupButton();
            groupButtonWriteDevice = new MiveTra.Controls.GroupButton();
            groupButtonReadDevice = new MiveTra.Controls.GroupButton();
            groupButtonVerbinden = new MiveTra.Controls.GroupButton();
            groupButtonGerätWählen = new MiveTra.Controls.GroupButton();
            groupButtonDatei = new MiveTra.Controls.GroupButton();
            contextMenuStripDatei = new System.Windows.Forms.ContextMenuStrip(components);
            tsmiDateiÖffnen = new System.Windows.Forms.ToolStripMenuItem();
            tsmiDateiSpeichern = new MyToolStripMenuItem();
            toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            tsmiPDFSpeichern = new System.Windows.Forms.ToolStripMenuItem();
            tsmiProgrammBeenden = new System.Windows.Forms.ToolStripMenuItem();
            panDashboard = new System.Windows.Forms.Panel();
            tsmiDiagnose = new System.Windows.Forms.ToolStripMenuItem();
            panelMainWindow.SuspendLayout();
            panWorkspace.SuspendLayout();
            panLogo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)picLogo).BeginInit();
            panMenu.SuspendLayout();
            contextMenuStripHilfe.SuspendLayout();
            contextMenuStripExtras.SuspendLayout();
            contextMenuStripDatei.SuspendLayout();
            SuspendLayout();
            // 
            // panelMainWindow
            // 
            panelMainWindow.BackColor = System.Drawing.Color.Transparent;
            panelMainWindow.ColumnCount = 3;
            panelMainWindow.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 185F));
            panelMainWindow.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 0F));
            panelMainWindow.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            panelMainWindow.Controls.Add(panelSeparator1, 1, 2);
            panelMainWindow.Controls.Add(panelSeparator2, 1, 0);
            panelMainWindow.Controls.Add(panelSeparator3, 2, 1);
            panelMainWindow.Controls.Add(panelSeparator4, 0, 1);
            panelMainWindow.Controls.Add(panWorkspace, 2, 2);
            panelMainWindow.Controls.Add(panLogo, 0, 0);
            panelMainWindow.Controls.Add(panMenu, 0, 2);
            panelMainWindow.Controls.Add(panDashboard, 2, 0);
            panelMainWindow.Dock = System.Windows.Forms.DockStyle.Fill;
            panelMainWindow.Location = new System.Drawing.Point(0, 0);
            panelMainWindow.Margin = new System.Windows.Forms.Padding(0);
            panelMainWindow.Name = "panelMainWindow";
            panelMainWindow.RowCount = 3;
            panelMainWindow.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 190F));
            panelMainWindow.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 0F));
            panelMainWindow.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            panelMainWindow.Size = new System.Drawing.Size(984, 681);
            panelMainWindow.TabIndex = 0;
            // 
            // panelSeparator1
            // 
            panelSeparator1.BackColor = System.Drawing.SystemColors.ActiveBorder;
            panelSeparator1.Dock = System.Windows.Forms.DockStyle.Fill;
            panelSeparator1.Location = new System.Drawing.Point(185, 190);
            panelSeparator1.Margin = new System.Windows.Forms.Padding(0);
            panelSeparator1.Name = "panelSeparator1";
            panelSeparator1.Size = new System.Drawing.Size(1, 491);
            panelSeparator1.TabIndex = 11;
            // 
            // panelSeparator2
            // 
            panelSeparator2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            panelSeparator2.Dock = System.Windows.Forms.DockStyle.Fill;
            panelSeparator2.Location = new System.Drawing.Point(185, 0);
            panelSeparator2.Margin = new System.Windows.Forms.Padding(0);
            panelSeparator2.Name = "panelSeparator2";
            panelSeparator2.Size = new System.Drawing.Size(1, 190);
            panelSeparator2.TabIndex = 8;
            // 
            // panelSeparator3
            // 
            panelSeparator3.BackColor = System.Drawing.SystemColors.ActiveBorder;
            panelSeparator3.Dock = System.Windows.Forms.DockStyle.Fill;
            panelSeparator3.Location = new System.Drawing.Point(185, 190);
            panelSeparator3.Margin = new System.Windows.Forms.Padding(0);
            panelSeparator3.Name = "panelSeparator3";
            panelSeparator3.Size = new System.Drawing.Size(799, 1);
            panelSeparator3.TabIndex = 13;
            // 
            // panelSeparator4
            // 
            panelSeparator4.BackColor = System.Drawing.SystemColors.ActiveBorder;
            panelSeparator4.Dock = System.Windows.Forms.DockStyle.Fill;
            panelSeparator4.Location = new System.Drawing.Point(0, 190);
            panelSeparator4.Margin = new System.Windows.Forms.Padding(0);
            panelSeparator4.Name = "panelSeparator4";
            panelSeparator4.Size = new System.Drawing.Size(185, 1);
            panelSeparator4.TabIndex = 12;
            // 
            // panWorkspace
            // 
            panWorkspace.Controls.Add(labelStartText);
            panWorkspace.Dock = System.Windows.Forms.DockStyle.Fill;
            panWorkspace.Location = new System.Drawing.Point(185, 190);
            panWorkspace.Margin = new System.Windows.Forms.Padding(0);
            panWorkspace.Name = "panWorkspace";
            panWorkspace.Size = new System.Drawing.Size(799, 491);
            panWorkspace.TabIndex = 5;
            // 
            // labelStartText
            // 
            labelStartText.BackColor = System.Drawing.SystemColors.Window;
            labelStartText.Dock = System.Windows.Forms.DockStyle.Fill;
            labelStartText.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            labelStartText.Location = new System.Drawing.Point(0, 0);
            labelStartText.Margin = new System.Windows.Forms.Padding(0);
            labelStartText.Name = "labelStartText";
            labelStartText.Padding = new System.Windows.Forms.Padding(20, 20, 0, 0);
            labelStartText.Size = new System.Drawing.Size(799, 491);
            labelStartText.TabIndex = 0;
            labelStartText.Text = "Starttext";
            // 
            // panLogo
            // 
            panLogo.BackColor = System.Drawing.Color.Transparent;
            panLogo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            panLogo.Controls.Add(picLogo);
            panLogo.Dock = System.Windows.Forms.DockStyle.Fill;
            panLogo.Location = new System.Drawing.Point(0, 0);
            panLogo.Margin = new System.Windows.Forms.Padding(0);
            panLogo.Name = "panLogo";
            panLogo.Size = new System.Drawing.Size(185, 190);
            panLogo.TabIndex = 0;
            // 
            // picLogo
            // 
            picLogo.BackColor = System.Drawing.Color.Transparent;
            picLogo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            picLogo.Cursor = System.Windows.Forms.Cursors.Hand;
            picLogo.Location = new System.Drawing.Point(11, 14);
            picLogo.Margin = new System.Windows.Forms.Padding(0);
            picLogo.Name = "picLogo";
            picLogo.Size = new System.Drawing.Size(168, 167);
            picLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            picLogo.TabIndex = 0;
            picLogo.TabStop = false;
            picLogo.Click += picLogo_Click;
            // 
            // panMenu
            // 
            panMenu.AutoScroll = true;
            panMenu.AutoScrollMargin = new System.Drawing.Size(5, 5);
            panMenu.AutoSize = true;
            panMenu.BackColor = System.Drawing.SystemColors.InactiveCaption;
            panMenu.Controls.Add(groupButtonHelp);
            panMenu.Controls.Add(groupButtonExtras);
            panMenu.Controls.Add(groupButtonDeviceData);
            panMenu.Controls.Add(groupButtonWriteDevice);
            panMenu.Controls.Add(groupButtonReadDevice);
            panMenu.Controls.Add(groupButtonVerbinden);
            panMenu.Controls.Add(groupButtonGerätWählen);
            panMenu.Controls.Add(groupButtonDatei);
            panMenu.Dock = System.Windows.Forms.DockStyle.Fill;
            panMenu.Location = new System.Drawing.Point(0, 190);
            panMenu.Margin = new System.Windows.Forms.Padding(0);
            panMenu.Name = "panMenu";
            panMenu.Size = new System.Drawing.Size(185, 491);
            panMenu.TabIndex = 1;
            // 
            // groupButtonHelp
            // 
            groupButtonHelp.BackColor = System.Drawing.SystemColors.InactiveCaption;
            groupButtonHelp.ContextMenuStrip = contextMenuStripHilfe;
            groupButtonHelp.Dock = System.Windows.Forms.DockStyle.Top;
            groupButtonHelp.FlatAppearance.BorderSize = 0;
            groupButtonHelp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            groupButtonHelp.ForeColor = System.Drawing.SystemColors.InactiveCaptionText;
            groupButtonHelp.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            groupButtonHelp.ImageIndex = 9;
            groupButtonHelp.ImageList = imageListIcons;
            groupButtonHelp.IsIndependent = false;
            groupButtonHelp.Location = new System.Drawing.Point(0, 420);
            groupButtonHelp.Name = "groupButtonHelp";
            groupButtonHelp.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            groupButtonHelp.Size = new System.Drawing.Size(185, 60);
            groupButtonHelp.TabIndex = 7;
            groupButtonHelp.Text = "Hilfe ...";
            groupButtonHelp.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            groupButtonHelp.UseVisualStyleBackColor = false;
            // 
            // contextMenuStripHilfe
            // 
            contextMenuStripHilfe.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { tsmiAbout, tsmiProgramHelp, tsmiVersionen, tsmiLogfile });
            contextMenuStripHilfe.Name = "contextMenuStripExtras";
            contextMenuStripHilfe.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            contextMenuStripHilfe.ShowImageMargin = false;
            contextMenuStripHilfe.Size = new System.Drawing.Size(107, 92);
            // 
            // tsmiAbout
            // 
            tsmiAbout.Name = "tsmiAbout";
            tsmiAbout.Size = new System.Drawing.Size(106, 22);
            tsmiAbout.Text = "Über";
            tsmiAbout.Click += tmiAbout_Click;
            // 
            // tsmiProgramHelp
            // 
            tsmiProgramHelp.Name = "tsmiProgramHelp";
            tsmiProgramHelp.Size = new System.Drawing.Size(106, 22);
            tsmiProgramHelp.Text = "Programm";
            tsmiProgramHelp.Click += tmiProgram_Click;
            // 
            // tsmiVersionen
            // 
            tsmiVersionen.MyImageIndex = -1;
            tsmiVersionen.Name = "tsmiVersionen";
            tsmiVersionen.Size = new System.Drawing.Size(106, 22);
            tsmiVersionen.Text = "Versionen";
            tsmiVersionen.Click += tmiVersions_Click;
            // 
            // tsmiLogfile
            // 
            tsmiLogfile.Name = "tsmiLogfile";
            tsmiLogfile.Size = new System.Drawing.Size(106, 22);
            tsmiLogfile.Text = "Logdatei";
            tsmiLogfile.Click += tmiLogfile_Click;
            // 
            // imageListIcons
            // 
            imageListIcons.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("imageListIcons.ImageStream");
            imageListIcons.TransparentColor = System.Drawing.Color.Transparent;
            imageListIcons.Images.SetKeyName(0, "Adjust set value.ico");
            imageListIcons.Images.SetKeyName(1, "configuration.ico");
            imageListIcons.Images.SetKeyName(2, "Connected.ico");
            imageListIcons.Images.SetKeyName(3, "Connecting.ico");
            imageListIcons.Images.SetKeyName(4, "database.ico");
            imageListIcons.Images.SetKeyName(5, "DataSetUnequalDevice.ico");
            imageListIcons.Images.SetKeyName(6, "device diagnosis passiv.ico");
            imageListIcons.Images.SetKeyName(7, "device failure.ico");
            imageListIcons.Images.SetKeyName(8, "device maintenance required.ico");
            imageListIcons.Images.SetKeyName(9, "device off specification.ico");
            imageListIcons.Images.SetKeyName(10, "device ok.ico");
            imageListIcons.Images.SetKeyName(11, "device specific login function.ico");
            imageListIcons.Images.SetKeyName(12, "device under test.ico");
            imageListIcons.Images.SetKeyName(13, "device.ico");
            imageListIcons.Images.SetKeyName(14, "DeviceHelp.ico");
            imageListIcons.Images.SetKeyName(15, "DirectMode.ico");
            imageListIcons.Images.SetKeyName(16, "Disconnected.ico");
            imageListIcons.Images.SetKeyName(17, "DisconnectedDisturbed.ico");
            imageListIcons.Images.SetKeyName(18, "Disconnecting.ico");
            imageListIcons.Images.SetKeyName(19, "Display measured values.ico");
            imageListIcons.Images.SetKeyName(20, "Display-collect and archive trend data.ico");
            imageListIcons.Images.SetKeyName(21, "dynamic value.ico");
            imageListIcons.Images.SetKeyName(22, "Export device data to file-data base.ico");
            imageListIcons.Images.SetKeyName(23, "hide tree.ico");
            imageListIcons.Images.SetKeyName(24, "Import device data from file-data base.ico");
            imageListIcons.Images.SetKeyName(25, "insecure value.ico");
            imageListIcons.Images.SetKeyName(26, "invalide value.ico");
            imageListIcons.Images.SetKeyName(27, "load values from device.ico");
            imageListIcons.Images.SetKeyName(28, "Load-configure diagnosis parameters.ico");
            imageListIcons.Images.SetKeyName(29, "Locked.ico");
            imageListIcons.Images.SetKeyName(30, "stand by.ico");
            imageListIcons.Images.SetKeyName(31, "Start device calibration function.ico");
            imageListIcons.Images.SetKeyName(32, "Start device reset function.ico");
            imageListIcons.Images.SetKeyName(33, "Start device simulation function.ico");
            imageListIcons.Images.SetKeyName(34, "store values to device.ico");
            imageListIcons.Images.SetKeyName(35, "Synchronized.ico");
            imageListIcons.Images.SetKeyName(36, "value equal to source.ico");
            imageListIcons.Images.SetKeyName(37, "value is changed by user.ico");
            imageListIcons.Images.SetKeyName(38, "value not equal to source.ico");
            imageListIcons.Images.SetKeyName(39, "ValuesWithPassword.ico");
            imageListIcons.Images.SetKeyName(40, "acroread.ico");
            imageListIcons.Images.SetKeyName(41, "acroread-2.ico");
            imageListIcons.Images.SetKeyName(42, "acroread-3.ico");
            imageListIcons.Images.SetKeyName(43, "document-print.ico");
            imageListIcons.Images.SetKeyName(44, "help-2.ico");
            imageListIcons.Images.SetKeyName(45, "folder.ico");
            imageListIcons.Images.SetKeyName(46, "folder-2.ico");
            imageListIcons.Images.SetKeyName(47, "quickopen.ico");
            imageListIcons.Images.SetKeyName(48, "animals-ladybug.ico");
            imageListIcons.Images.SetKeyName(49, "applications-system.ico");
            imageListIcons.Images.SetKeyName(50, "applications-system-3.ico");
            imageListIcons.Images.SetKeyName(51, "system-settings-2.ico");
            imageListIcons.Images.SetKeyName(52, "stecker2.png");
            imageListIcons.Images.SetKeyName(53, "folder.png");
            imageListIcons.Images.SetKeyName(54, "edit-property.png");
            imageListIcons.Images.SetKeyName(55, "edit-property-1.png");
            imageListIcons.Images.SetKeyName(56, "edit-property-2.png");
            // 
            // groupButtonExtras
            // 
            groupButtonExtras.BackColor = System.Drawing.SystemColors.InactiveCaption;
            groupButtonExtras.ContextMenuStrip = contextMenuStripExtras;
            groupButtonExtras.Dock = System.Windows.Forms.DockStyle.Top;
            groupButtonExtras.FlatAppearance.BorderSize = 0;
            groupButtonExtras.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            groupButtonExtras.ForeColor = System.Drawing.SystemColors.InactiveCaptionText;
            groupButtonExtras.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            groupButtonExtras.ImageIndex = 51;
            groupButtonExtras.ImageList = imageListIcons;
            groupButtonExtras.IsIndependent = false;
            groupButtonExtras.Location = new System.Drawing.Point(0, 360);
            groupButtonExtras.Name = "groupButtonExtras";
            groupButtonExtras.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            groupButtonExtras.Size = new System.Drawing.Size(185, 60);
            groupButtonExtras.TabIndex = 8;
            groupButtonExtras.Text = "Extras ...";
            groupButtonExtras.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            groupButtonExtras.UseVisualStyleBackColor = false;
            // 
            // contextMenuStripExtras
            // 
            contextMenuStripExtras.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { tsmiGerätefunktionen, tsmiFirmware, tsmiOptionen, tsmiDiagnose, toolStripSeparator2, tsmiVarioView });
            contextMenuStripExtras.Name = "contextMenuStripExtras";
            contextMenuStripExtras.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            contextMenuStripExtras.ShowImageMargin = false;
            contextMenuStripExtras.Size = new System.Drawing.Size(156, 142);
            // 
            // tsmiGerätefunktionen
            // 
            tsmiGerätefunktionen.Enabled = false;
            tsmiGerätefunktionen.MyImageIndex = -1;
            tsmiGerätefunktionen.Name = "tsmiGerätefunktionen";
            tsmiGerätefunktionen.Size = new System.Drawing.Size(155, 22);
            tsmiGerätefunktionen.Text = "Gerätefunktionen";
            tsmiGerätefunktionen.Click += tmiDeviceFunctions_Click;
            // 
            // tsmiFirmware
            // 
            tsmiFirmware.Enabled = false;
            tsmiFirmware.MyImageIndex = -1;
            tsmiFirmware.Name = "tsmiFirmware";
            tsmiFirmware.Size = new System.Drawing.Size(155, 22);
            tsmiFirmware.Text = "Firmware";
            tsmiFirmware.Click += tmiFirmware_Click;
            // 
            // tsmiOptionen
            // 
            tsmiOptionen.Name = "tsmiOptionen";
            tsmiOptionen.Size = new System.Drawing.Size(155, 22);
            tsmiOptionen.Text = "Optionen";
            tsmiOptionen.Click += tmiOptions_Click;
            // 
            // toolStripSeparator2
            // 
            toolStripSeparator2.Name = "toolStripSeparator2";
            toolStripSeparator2.Size = new System.Drawing.Size(152, 6);
            // 
            // tsmiVarioView
            // 
            tsmiVarioView.Name = "tsmiVarioView";
            tsmiVarioView.Size = new System.Drawing.Size(155, 22);
            tsmiVarioView.Text = "VarioView";
            tsmiVarioView.Click += tmiVarioView_Click;
            // 
            // groupButtonDeviceData
            // 
            groupButtonDeviceData.BackColor = System.Drawing.SystemColors.InactiveCaption;
            groupButtonDeviceData.Dock = System.Windows.Forms.DockStyle.Top;
            groupButtonDeviceData.Enabled = false;
            groupButtonDeviceData.FlatAppearance.BorderSize = 0;
            groupButtonDeviceData.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            groupButtonDeviceData.ForeColor = System.Drawing.SystemColors.InactiveCaptionText;
            groupButtonDeviceData.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            groupButtonDeviceData.ImageIndex = 1;
            groupButtonDeviceData.ImageList = imageListIcons;
            groupButtonDeviceData.IsIndependent = false;
            groupButtonDeviceData.Location = new System.Drawing.Point(0, 300);
            groupButtonDeviceData.Name = "groupButtonDeviceData";
            groupButtonDeviceData.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            groupButtonDeviceData.Size = new System.Drawing.Size(185, 60);
            groupButtonDeviceData.TabIndex = 6;
            groupButtonDeviceData.Text = "Gerätedaten";
            groupButtonDeviceData.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            groupButtonDeviceData.UseVisualStyleBackColor = false;
            groupButtonDeviceData.Click += tdbDeviceData_Click;
            // 
            // groupButtonWriteDevice
            // 
            groupButtonWriteDevice.BackColor = System.Drawing.SystemColors.InactiveCaption;
            groupButtonWriteDevice.Dock = System.Windows.Forms.DockStyle.Top;
            groupButtonWriteDevice.Enabled = false;
            groupButtonWriteDevice.FlatAppearance.BorderSize = 0;
            groupButtonWriteDevice.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            groupButtonWriteDevice.ForeColor = System.Drawing.SystemColors.InactiveCaptionText;
            groupButtonWriteDevice.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            groupButtonWriteDevice.ImageIndex = 34;
            groupButtonWriteDevice.ImageList = imageListIcons;
            groupButtonWriteDevice.IsIndependent = false;
            groupButtonWriteDevice.Location = new System.Drawing.Point(0, 240);
            groupButtonWriteDevice.Name = "groupButtonWriteDevice";
            groupButtonWriteDevice.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            groupButtonWriteDevice.Size = new System.Drawing.Size(185, 60);
            groupButtonWriteDevice.TabIndex = 5;
            groupButtonWriteDevice.Text = "Gerät schreiben";
            groupButtonWriteDevice.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            groupButtonWriteDevice.UseVisualStyleBackColor = false;
            groupButtonWriteDevice.Click += tbDeviceWrite_Click;
            // 
            // groupButtonReadDevice
            // 
            groupButtonReadDevice.BackColor = System.Drawing.SystemColors.InactiveCaption;
            groupButtonReadDevice.Dock = System.Windows.Forms.DockStyle.Top;
            groupButtonReadDevice.Enabled = false;
            groupButtonReadDevice.FlatAppearance.BorderSize = 0;
            groupButtonReadDevice.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            groupButtonReadDevice.ForeColor = System.Drawing.SystemColors.InactiveCaptionText;
            groupButtonReadDevice.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            groupButtonReadDevice.ImageIndex = 27;
            groupButtonReadDevice.ImageList = imageListIcons;
            groupButtonReadDevice.IsIndependent = false;
            groupButtonReadDevice.Location = new System.Drawing.Point(0, 180);
            groupButtonReadDevice.Name = "groupButtonReadDevice";
            groupButtonReadDevice.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            groupButtonReadDevice.Size = new System.Drawing.Size(185, 60);
            groupButtonReadDevice.TabIndex = 4;
            groupButtonReadDevice.Text = "Gerät lesen";
            groupButtonReadDevice.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            groupButtonReadDevice.UseVisualStyleBackColor = false;
            groupButtonReadDevice.Click += tbDeviceRead_Click;
            // 
            // groupButtonVerbinden
            // 
            groupButtonVerbinden.BackColor = System.Drawing.SystemColors.InactiveCaption;
            groupButtonVerbinden.Dock = System.Windows.Forms.DockStyle.Top;
            groupButtonVerbinden.FlatAppearance.BorderSize = 0;
            groupButtonVerbinden.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            groupButtonVerbinden.ForeColor = System.Drawing.SystemColors.InactiveCaptionText;
            groupButtonVerbinden.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            groupButtonVerbinden.ImageIndex = 30;
            groupButtonVerbinden.ImageList = imageListIcons;
            groupButtonVerbinden.IsIndependent = false;
            groupButtonVerbinden.Location = new System.Drawing.Point(0, 120);
            groupButtonVerbinden.Name = "groupButtonVerbinden";
            groupButtonVerbinden.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            groupButtonVerbinden.Size = new System.Drawing.Size(185, 60);
            groupButtonVerbinden.TabIndex = 3;
            groupButtonVerbinden.Text = "Verbinden";
            groupButtonVerbinden.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            groupButtonVerbinden.UseVisualStyleBackColor = false;
            groupButtonVerbinden.Click += tbDeviceConnect_Click;
            // 
            // groupButtonGerätWählen
            // 
            groupButtonGerätWählen.BackColor = System.Drawing.SystemColors.InactiveCaption;
            groupButtonGerätWählen.Dock = System.Windows.Forms.DockStyle.Top;
            groupButtonGerätWählen.FlatAppearance.BorderSize = 0;
            groupButtonGerätWählen.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            groupButtonGerätWählen.ForeColor = System.Drawing.SystemColors.InactiveCaptionText;
            groupButtonGerätWählen.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            groupButtonGerätWählen.ImageIndex = 33;
            groupButtonGerätWählen.ImageList = imageListIcons;
            groupButtonGerätWählen.IsIndependent = false;
            groupButtonGerätWählen.Location = new System.Drawing.Point(0, 60);
            groupButtonGerätWählen.Name = "groupButtonGerätWählen";
            groupButtonGerätWählen.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            groupButtonGerätWählen.Size = new System.Drawing.Size(185, 60);
            groupButtonGerätWählen.TabIndex = 2;
            groupButtonGerätWählen.Text = "Gerät wählen";
            groupButtonGerätWählen.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            groupButtonGerätWählen.UseVisualStyleBackColor = false;
            groupButtonGerätWählen.Click += tbDeviceSelect_Click;
            // 
            // groupButtonDatei
            // 
            groupButtonDatei.BackColor = System.Drawing.SystemColors.InactiveCaption;
            groupButtonDatei.ContextMenuStrip = contextMenuStripDatei;
            groupButtonDatei.Dock = System.Windows.Forms.DockStyle.Top;
            groupButtonDatei.FlatAppearance.BorderSize = 0;
            groupButtonDatei.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            groupButtonDatei.ForeColor = System.Drawing.SystemColors.InactiveCaptionText;
            groupButtonDatei.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            groupButtonDatei.ImageIndex = 4;
            groupButtonDatei.ImageList = imageListIcons;
            groupButtonDatei.IsIndependent = false;
            groupButtonDatei.Location = new System.Drawing.Point(0, 0);
            groupButtonDatei.Name = "groupButtonDatei";
            groupButtonDatei.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            groupButtonDatei.Size = new System.Drawing.Size(185, 60);
            groupButtonDatei.TabIndex = 1;
            groupButtonDatei.Text = "Datei ...";
            groupButtonDatei.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            groupButtonDatei.UseVisualStyleBackColor = false;
            // 
            // contextMenuStripDatei
            // 
            contextMenuStripDatei.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { tsmiDateiÖffnen, tsmiDateiSpeichern, toolStripSeparator1, tsmiPDFSpeichern, tsmiProgrammBeenden });
            contextMenuStripDatei.Name = "contextMenuStripDatei";
            contextMenuStripDatei.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            contextMenuStripDatei.ShowImageMargin = false;
            contextMenuStripDatei.Size = new System.Drawing.Size(156, 98);
            // 
            // tsmiDateiÖffnen
            // 
            tsmiDateiÖffnen.Name = "tsmiDateiÖffnen";
            tsmiDateiÖffnen.Size = new System.Drawing.Size(155, 22);
            tsmiDateiÖffnen.Text = "Datei öffnen";
            tsmiDateiÖffnen.Click += tmiFileOpen_Click;
            // 
            // tsmiDateiSpeichern
            // 
            tsmiDateiSpeichern.BindingContext = null;
            tsmiDateiSpeichern.Enabled = false;
            tsmiDateiSpeichern.MyImageIndex = -1;
            tsmiDateiSpeichern.Name = "tsmiDateiSpeichern";
            tsmiDateiSpeichern.Size = new System.Drawing.Size(155, 22);
            tsmiDateiSpeichern.Text = "Datei speichern";
            tsmiDateiSpeichern.Click += tmiFileSave_Click;
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new System.Drawing.Size(152, 6);
            // 
            // tsmiPDFSpeichern
            // 
            tsmiPDFSpeichern.Enabled = false;
            tsmiPDFSpeichern.Name = "tsmiPDFSpeichern";
            tsmiPDFSpeichern.Size = new System.Drawing.Size(155, 22);
            tsmiPDFSpeichern.Text = "PDF / Drucken";
            tsmiPDFSpeichern.Click += tmiPrintPdf_Click;
            // 
            // tsmiProgrammBeenden
            // 
            tsmiProgrammBeenden.Name = "tsmiProgrammBeenden";
            tsmiProgrammBeenden.Size = new System.Drawing.Size(155, 22);
            tsmiProgrammBeenden.Text = "Programm beenden";
            tsmiProgrammBeenden.Click += tmiExit_Click;
            // 
            // panDashboard
            // 
            panDashboard.BackColor = System.Drawing.Color.Transparent;
            panDashboard.Dock = System.Windows.Forms.DockStyle.Fill;
            panDashboard.Location = new System.Drawing.Point(185, 0);
            panDashboard.Margin = new System.Windows.Forms.Padding(0);
            panDashboard.Name = "panDashboard";
            panDashboard.Size = new System.Drawing.Size(799, 190);
            panDashboard.TabIndex = 2;
            // 
            // tsmiDiagnose
            // 
            tsmiDiagnose.Name = "tsmiDiagnose";
            tsmiDiagnose.Size = new System.Drawing.Size(155, 22);
            tsmiDiagnose.Text = "Diagnose";
            tsmiDiagnose.Click += tsmiDiagnose_Click;
            // 
            // Main
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.SystemColors.ControlLight;
            ClientSize = new System.Drawing.Size(984, 681);
            Controls.Add(panelMainWindow);
            DoubleBuffered = true;
            Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            ForeColor = System.Drawing.Color.Black;
            MinimumSize = new System.Drawing.Size(800, 720);
            Name = "Main";
            SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            WindowState = System.Windows.Forms.FormWindowState.Maximized;
            panelMainWindow.ResumeLayout(false);
            panelMainWindow.PerformLayout();
            panWorkspace.ResumeLayout(false);
            panLogo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)picLogo).EndInit();
            panMenu.ResumeLayout(false);
            contextMenuStripHilfe.ResumeLayout(false);
            contextMenuStripExtras.ResumeLayout(false);
            contextMenuStripDatei.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel panelMainWindow;
        private System.Windows.Forms.Panel panLogo;
        private System.Windows.Forms.Panel panMenu;
        private System.Windows.Forms.Panel panDashboard;
        private System.Windows.Forms.ImageList imageListIcons;
        private System.Windows.Forms.PictureBox picLogo;
        private System.Windows.Forms.Panel panWorkspace;
        private System.Windows.Forms.Label labelStartText;
        private System.Windows.Forms.Panel panelSeparator2;
        private System.Windows.Forms.Panel panelSeparator1;
        private System.Windows.Forms.Panel panelSeparator3;
        private System.Windows.Forms.Panel panelSeparator4;
        MiveTra.Controls.GroupButton groupButtonDatei;
        MiveTra.Controls.GroupButton groupButtonVerbinden;
        MiveTra.Controls.GroupButton groupButtonGerätWählen;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripDatei;
        private System.Windows.Forms.ToolStripMenuItem tsmiDateiÖffnen;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem tsmiPDFSpeichern;
        private System.Windows.Forms.ToolStripMenuItem tsmiProgrammBeenden;
        MiveTra.Controls.GroupButton groupButtonReadDevice;
        MiveTra.Controls.GroupButton groupButtonHelp;
        MiveTra.Controls.GroupButton groupButtonDeviceData;
        MiveTra.Controls.GroupButton groupButtonWriteDevice;
        MiveTra.Controls.GroupButton groupButtonExtras;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripExtras;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripHilfe;
        private System.Windows.Forms.ToolStripMenuItem tsmiAbout;
        private MyToolStripMenuItem tsmiGerätefunktionen;
        private MyToolStripMenuItem tsmiFirmware;
        private System.Windows.Forms.ToolStripMenuItem tsmiOptionen;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem tsmiVarioView;
        private System.Windows.Forms.ToolStripMenuItem tsmiProgramHelp;
        private MyToolStripMenuItem tsmiVersionen;
        private System.Windows.Forms.ToolStripMenuItem tsmiLogfile;
        private MyToolStripMenuItem tsmiDateiSpeichern;
        private System.Windows.Forms.ToolStripMenuItem tsmiDiagnose;
    }
}
