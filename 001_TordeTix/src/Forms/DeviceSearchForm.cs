/*
 * Lists the device drivers that DeviceManager reports during a search in a read-only grid, one row
 * per driver, and opens a device's file when its row is chosen. DeviceDriverFound adds rows and
 * stores each driver in its row's Tag, while StateChanged sets the cursor and empties the grid
 * when a new search begins. Mouse clicks and keyboard row changes both lead to SelectionChanged.
 * SelectionChanged ignores input while searching. Otherwise it starts the link in column 5 or
 * hands the row's driver to DeviceManager.OpenFileFromDriver.
 */
using System;
using System.Windows.Forms;

using MiveTra.Events;

using TordeTix.IO;
using TordeTix.Utils;
using TordeTix.Xml;

using MiveTra.Controls;
using MiveTra.Net;
using MiveTra;
using MiveTra.Interfaces;
using System.Drawing;
using System.Collections.Generic;
using System.Diagnostics;


namespace TordeTix.Forms
{
    public class DeviceSearchForm : BaseForm
    {
        // Singleton
        private static DeviceSearchForm instance = null;

        /// <summary>
        /// Initialized once with the type, and the form it creates is also stored in instance;
        /// forms built through the public constructor are separate objects that each subscribe to
        /// DeviceManager events themselves.
        /// </summary>
        public static DeviceSearchForm Instance = instance ?? (instance = new DeviceSearchForm());

        /// <summary>
        /// The Designer Code.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Constructor
        /// </summary>
        public DeviceSearchForm()
        {
            // Designer code
            InitializeComponent();

            DeviceManager.DeviceDriverFound += DeviceDriverFound;
            DeviceManager.StateChanged += DeviceManager_StateChanged;

            TitleVisible = true;

            dgvDevices.CellClick += DgvDevicesFound_CellClick;
            dgvDevices.RowEnter += DgvDevicesFound_RowEnter;

            // Adding the grid to Workspace takes it out of panel1, where InitializeComponent
            // placed it, because a control has only one parent.
            Workspace.Controls.Clear();
            Workspace.Controls.Add(dgvDevices);
            Workspace.Padding = new Padding(0);

            Localize();
        }

        #region Event Handling


        private void DeviceManager_StateChanged(object sender, TransitionEventArgs e)
        {
            switch(e.Transition.To)
            {
                case DeviceManagerStateStart _:
                    {
                        this.Cursor = Cursors.Default;
                        break;
                    }
                case DeviceManagerStateFile _:
                    {
                        this.Cursor = Cursors.Default;
                        break;
                    }
                // Entering the search state empties the grid, so each search lists only the
                // drivers found in that run; searching and transmitting both show the wait cursor.
                case DeviceManagerStateSearching _:
                    {
                        this.Cursor = Cursors.WaitCursor;
                        dgvDevices.Rows.Clear();
                        break;
                    }
                case DeviceManagerStateConnected _:
                    {
                        this.Cursor = Cursors.Default;
                        break;
                    }
                case DeviceManagerStateTransmit _:
                    {
                        this.Cursor = Cursors.WaitCursor;
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }

        private void DgvDevicesFound_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            SelectionChanged(e.RowIndex, e.ColumnIndex);
        }

        /// <summary>
        /// Builds one row per reported driver with seven values in column order: name, FW-ID,
        /// version, serial number, interface, link and MAC.
        /// </summary>
        private void DeviceDriverFound(object sender, DeviceDriverEventArgs e)
        {
            IDeviceDriver driver = e.DeviceDriver;
            var device = XmlHeaderFile.Instance.GetDeviceByFwId(driver.SlaveId);
            // The label comes from the header file entry whose firmware ID equals the driver's
            // SlaveId; without a match the row shows the fixed text Unbekannt.
            string label = device != null ? device.Label : "Unbekannt";

            int rowIndex = 0;
            // Cases are tested in order and the first matching driver type picks the row layout;
            // the serial driver types show their port and leave link and MAC empty.
            switch (driver)
            {
                case DeviceDriverModbusTcp modbusTcp:
                    {
                        rowIndex = dgvDevices.Rows.Add(
                            label,
                            modbusTcp.SlaveId,
                            modbusTcp.Version,
                            modbusTcp.SerialNumber,
                            modbusTcp.EndPointInfo.GetLocalNetworkInterface().Name,
                            $"http://{modbusTcp.EndPointInfo.RemoteEndPoint.Address}:80",
                            NetUtils.RequestMACAddress(modbusTcp.EndPointInfo.RemoteEndPoint.Address));
                    }
                    break;

                case DeviceDriverAd232 ad232:
                    {
                        rowIndex = dgvDevices.Rows.Add(
                            label,
                            ad232.SlaveId,
                            ad232.Version,
                            ad232.SerialNumber,
                            ad232.Port.ToString(),
                            "",
                            "");
                    }
                    break;

                case DeviceDriverModbusRtu modbusRtu:
                    {
                        driver = modbusRtu;
                        rowIndex = dgvDevices.Rows.Add(
                            label,
                            modbusRtu.SlaveId,
                            modbusRtu.Version,
                            modbusRtu.SerialNumber,
                            modbusRtu.Port.ToString(),
                            "",
                            "");
                    }
                    break;

                default:
                    // Driver types not handled above add no row and get no Tag.
                    return;
            }

            dgvDevices.Rows[rowIndex].Tag = driver;
            dgvDevices.Focus();
        }

        private void DgvDevicesFound_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            // A row entered by a mouse click is handled by CellClick, which follows.
            if (Control.MouseButtons == MouseButtons.None) SelectionChanged(e.RowIndex, e.ColumnIndex);
        }

        #endregion

        private void SelectionChanged(int rowIndex, int columnIndex)
        {
            // Rows that arrive while a search runs are not acted on; selection works again once
            // the state moves on.
            if (DeviceManager.CurrentState is DeviceManagerStateSearching)
            {
                // Searching
                return;
            }

            // The outer handler reports other failures, such as the cast of column 5 to a link
            // cell or starting the link, through MessageUtils.Error.
            try
            {
                // A row index of -1 comes from clicks on the column header row.
                if (rowIndex > -1)
                {
                    // Column 5 is ip4address, the sixth column added in InitializeComponent; its
                    // URL is started only while the link is not yet marked visited.
                    if (columnIndex == 5)
                    {
                        if (!(((DataGridViewLinkCell)dgvDevices[5, rowIndex]).LinkVisited))
                        {
                            System.Diagnostics.Process.Start(dgvDevices[columnIndex, rowIndex].Value.ToString());
                        }
                    }
                    else
                    {
                        // Any other column opens the device file for the row's driver; failures
                        // there are shown as an error and do not reach the outer handler.
                        IDeviceDriver driver = dgvDevices.Rows[rowIndex].Tag as IDeviceDriver;
                        try
                        {
                            DeviceManager.OpenFileFromDriver(driver);
                        }
                        catch (Exception ex)
                        {
                            MiveTra.Utils.MessageUtils.Error(ex, false);
                        }
                    }
                }
            }
            catch (Exception ex) { MiveTra.Utils.MessageUtils.Error(ex, false); }
        }

        #region The Designer code


        /// <summary>
        /// Only columns 0 and 3 get localized headers; the other columns keep the texts set in
        /// InitializeComponent.
        /// </summary>
        public override void Localize()
        {
            dgvDevices.Columns[0].HeaderText = AppStrings.DeviceName;
            dgvDevices.Columns[3].HeaderText = AppStrings.ManufacturingNumber;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dgvDevices = new System.Windows.Forms.DataGridView();
            this.devicename = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.fwid = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.fwversion = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.fnr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Interface = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ip4address = new System.Windows.Forms.DataGridViewLinkColumn();
            this.mac = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDevices)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.dgvDevices);
            this.panel1.Size = new System.Drawing.Size(800, 415);
            // 
            // dgvDevicesFound
            // 
            this.dgvDevices.AllowUserToAddRows = false;
            this.dgvDevices.AllowUserToDeleteRows = false;
            this.dgvDevices.AllowUserToOrderColumns = true;
            this.dgvDevices.AllowUserToResizeRows = false;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.dgvDevices.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle2;
            this.dgvDevices.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgvDevices.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dgvDevices.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvDevices.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.dgvDevices.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dgvDevices.ColumnHeadersHeight = 25;
            this.dgvDevices.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvDevices.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.devicename,
            this.fwid,
            this.fwversion,
            this.fnr,
            this.Interface,
            this.ip4address,
            this.mac});
            this.dgvDevices.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvDevices.Location = new System.Drawing.Point(10, 47);
            this.dgvDevices.Margin = new System.Windows.Forms.Padding(0);
            this.dgvDevices.MultiSelect = false;
            this.dgvDevices.Name = "dgvDevicesFound";
            this.dgvDevices.ReadOnly = true;
            this.dgvDevices.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dgvDevices.RowHeadersVisible = false;
            this.dgvDevices.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvDevices.Size = new System.Drawing.Size(780, 358);
            this.dgvDevices.TabIndex = 8;
            // 
            // devicename
            // 
            this.devicename.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.devicename.DataPropertyName = "FileName";
            this.devicename.HeaderText = "Gerätename";
            this.devicename.Name = "devicename";
            this.devicename.ReadOnly = true;
            // 
            // fwid
            // 
            this.fwid.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.fwid.DataPropertyName = "LocalDisplay";
            this.fwid.HeaderText = "FW-ID";
            this.fwid.Name = "fwid";
            this.fwid.ReadOnly = true;
            // 
            // fwversion
            // 
            this.fwversion.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.fwversion.DataPropertyName = "HostDisplay";
            this.fwversion.HeaderText = "FW-Version";
            this.fwversion.Name = "fwversion";
            this.fwversion.ReadOnly = true;
            // 
            // fnr
            // 
            this.fnr.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.fnr.DataPropertyName = "UpdateStateDisplay";
            this.fnr.HeaderText = "Fertigungs-Nr.";
            this.fnr.Name = "fnr";
            this.fnr.ReadOnly = true;
            // 
            // Interface
            // 
            this.Interface.HeaderText = "Interface";
            this.Interface.Name = "Interface";
            this.Interface.ReadOnly = true;
            this.Interface.Width = 74;
            // 
            // ip4address
            // 
            this.ip4address.HeaderText = "Link";
            this.ip4address.Name = "ip4address";
            this.ip4address.ReadOnly = true;
            this.ip4address.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ip4address.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.ip4address.Width = 52;
            // 
            // mac
            // 
            this.mac.HeaderText = "MAC";
            this.mac.Name = "mac";
            this.mac.ReadOnly = true;
            this.mac.Width = 55;
            // 
            // DeviceSearchForm
            // 
            this.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Name = "DeviceSearchForm";
            this.TitleVisible = true;
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvDevices)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.DataGridViewTextBoxColumn devicename;
        private System.Windows.Forms.DataGridViewTextBoxColumn fwid;
        private System.Windows.Forms.DataGridViewTextBoxColumn fwversion;
        private System.Windows.Forms.DataGridViewTextBoxColumn fnr;
        private System.Windows.Forms.DataGridViewTextBoxColumn Interface;
        private System.Windows.Forms.DataGridViewLinkColumn ip4address;
        private System.Windows.Forms.DataGridViewTextBoxColumn mac;
        /// <summary>
        /// Shared by all handlers of this form; each row's Tag holds the IDeviceDriver that the row
        /// was built from.
        /// </summary>
        private System.Windows.Forms.DataGridView dgvDevices;

        #endregion
    }
}
