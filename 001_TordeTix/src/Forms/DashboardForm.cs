/*
 * Shows the connected device's state on one shared dashboard form, driven entirely by
 * DeviceManager events. The constructor subscribes to StateChanged and ProgressChanged. The state
 * handler fills, clears or marks as pending the name, description, picture, connection, file,
 * change and sync fields, and rebinds some labels to DeviceFile so they track its properties. The
 * progress handler copies each progress report into the progress control. Link clicks download a
 * document into PathSettings.DownloadPath and open it through the shell, or open a web address
 * directly.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Windows.Forms;

using MiveTra.Collections;
using MiveTra.Events;
using MiveTra.Net;
using MiveTra.Utils;
using TordeTix.IO;
using TordeTix.Utils;
using TordeTix.Xml;
using Serilog;

namespace TordeTix.Forms
{
    public partial class DashboardForm : BaseForm
    {
       
        /// <summary>
        /// Created on first access to Instance and kept for the rest of the run, so the event
        /// subscriptions in the constructor happen only once.
        /// </summary>
        private static DashboardForm instance;     

        private DashboardForm() : base()
        {
            InitializeComponent();

            // This must come after InitializeComponent, which sets TitleVisible to true.
            TitleVisible = false;
            DeviceManager.StateChanged += DeviceManager_StateChanged;
            DeviceManager.ProgressChanged += DeviceManager_ProgressChanged;

            // Keeps labelInterface in step with the selected communication interface through data
            // binding, so no state handler has to update it.
            labelInterface.DataBindings.Add("Text", Settings.CommunicationInterfaceNode, "SelectedListlabel");

            // With no file or device, the chain passes null and LoadAndShowPdf fails inside its
            // own try, so the click does nothing.
            linkLabelDataSheet.LinkClicked += (s, e) => LoadAndShowPdf(DeviceFile?.Device?.DatasheetUri);
            linkLabelManual.LinkClicked += (s, e) => LoadAndShowPdf(DeviceFile?.Device?.ManualUri);
            linkLabelWebSite.LinkClicked += (s, e) => ShowWebSite(DeviceFile?.Device?.HomepageUri?.AbsoluteUri);
            

            // The RichTextBox reports links it finds in the connection text. The link text goes to
            // the shell, and failures are only logged.
            richTextDeviceConnection.LinkClicked += (s, e) =>
            {
                try
                {
                    Process.Start(e.LinkText);

                }
                catch (Exception ex)
                {
                    Log.Error(ex, "LinkClicked");
                }
            };
            // Replaces the designer-set captions with the localized AppStrings texts.
            Localize();
        }        

        /// <summary>
        /// Picks the display content from the type of the state being entered. States not listed
        /// here leave the form unchanged.
        /// </summary>
        private void DeviceManager_StateChanged(object sender, TransitionEventArgs e)
        {
            switch (e.Transition.To)
            {
                case DeviceManagerStateStart _:
                    DeviceName = "";
                    DeviceText = "";
                    DeviceConnection = "";
                    FileName = "";
                    Changed = "";
                    Synchron = "";
                    linkLabelDataSheet.Visible = false;
                    linkLabelManual.Visible = false;
                    linkLabelWebSite.Visible = false;
                    DeviceImage = null;
                    break;
                case DeviceManagerStateFile _:
                    DeviceName = DeviceFile?.Label;
                    DeviceText = DeviceFile?.Text;
                    DeviceConnection = "";
                    if (DeviceFile != null)
                    {
                        // A control cannot hold two bindings for the same property, so the old
                        // binding is cleared before a new one is added for the current DeviceFile.
                        labelChanged.DataBindings.Clear();
                        labelChanged.DataBindings.Add("Text", DeviceFile, "Changed");
                        labelFileName.DataBindings.Clear();
                        labelFileName.DataBindings.Add("Text", DeviceFile, "FileName");
                        // Assumes that a non-null DeviceFile always has a Device.
                        linkLabelDataSheet.Visible = DeviceFile.Device.DatasheetUriAvailable;
                        linkLabelManual.Visible = DeviceFile.Device.ManualUriAvailable;
                        linkLabelWebSite.Visible = DeviceFile.Device.HomepageUriAvailable;
                        try
                        {
                            // A missing or unreadable picture path throws. It is logged as a
                            // warning and the picture is cleared.
                            DeviceImage = Image.FromFile(DeviceFile.Device.Pic);
                        }
                        catch (Exception ex)
                        {
                            Log.Warning(ex, "DeviceManager_StateChanged");
                            DeviceImage = null;
                        }
                    }
                    else
                    {
                        linkLabelDataSheet.Visible = false;
                        linkLabelManual.Visible = false;
                        linkLabelWebSite.Visible = false;
                        DeviceImage = null;
                    }
                    // No device is connected in this state, so the sync state cannot be known.
                    Synchron = AppStrings.SynchronizedUnknown;
                    break;
                case DeviceManagerStateSearching _:
                    DeviceName = AppStrings.Pending;
                    DeviceText = AppStrings.Pending;
                    DeviceConnection = AppStrings.Pending;
                    FileName = AppStrings.Pending;
                    Changed = AppStrings.Pending;
                    Synchron = AppStrings.Pending; linkLabelDataSheet.Visible = false;
                    linkLabelManual.Visible = false;
                    linkLabelWebSite.Visible = false;
                    DeviceImage = null;
                    // Resets the progress control so values from an earlier transfer are not left
                    // on screen.
                    progressControl1.Init("", "", 0);
                    break;
                case DeviceManagerStateConnected _:
                    // No null checks here: DeviceFile and DeviceDriver must both be set whenever
                    // this state is entered.
                    DeviceName = DeviceFile.Label;
                    DeviceText = DeviceFile.Text;
                    DeviceConnection = DeviceDriver.ConnectionInfo;
                    labelSync.DataBindings.Clear();
                    labelSync.DataBindings.Add("Text", DeviceFile, "Synchronized");
                    labelFileName.DataBindings.Clear();
                    labelFileName.DataBindings.Add("Text", DeviceFile, "FileName");
                    labelChanged.DataBindings.Clear();
                    labelChanged.DataBindings.Add("Text", DeviceFile, "Changed");
                    linkLabelDataSheet.Visible = DeviceFile.Device.DatasheetUriAvailable;
                    linkLabelManual.Visible = DeviceFile.Device.ManualUriAvailable;
                    linkLabelWebSite.Visible = DeviceFile.Device.HomepageUriAvailable;
                    try
                    {
                        DeviceImage = Image.FromFile(DeviceFile.Device.Pic);
                    }
                    catch
                    {
                        DeviceImage = null;
                    }
                    break;
                case DeviceManagerStateTransmit _:
                    // Only the sync label changes. The other fields keep their connected values
                    // during a transfer.
                    Synchron = AppStrings.Pending;
                    break;
            }
        }

        private void DeviceManager_ProgressChanged(object sender, ProgressEventArgs e)
        {
            progressControl1.Title = e.Progress.Title;
            progressControl1.Progress = e.Progress.Value;
            progressControl1.Total = e.Progress.Total;
            progressControl1.Unit = e.Progress.Unit;
        }

        private void ShowWebSite(string uri)
        {
            try
            {
                Process.Start(uri);
            }
            catch { }
        }

        /// <summary>
        /// Builds a local file name from the last URI segment. For a path ending "/files/a:b", the
        /// segment "a:b" becomes "a_b", because every invalid file-name character is replaced by
        /// "_". A trailing "/" becomes "_" in the same way.
        /// </summary>
        private void LoadAndShowPdf(Uri uri)
        {
            string filename = "";
            try
            {

                filename = uri.Segments[uri.Segments.Length - 1];
                filename = string.Join("_", filename.Split(Path.GetInvalidFileNameChars()));

                filename = Path.Combine(PathSettings.DownloadPath, filename);

                // Adds ".pdf" unless the name already ends in it, so the shell opens the file as
                // a PDF: "datasheet" becomes "datasheet.pdf" and "setup.exe" "setup.exe.pdf".
                if (!Path.GetExtension(filename).Equals(".pdf", StringComparison.OrdinalIgnoreCase))
                {
                    filename += ".pdf";
                }

                // File.Delete does nothing when the file is absent. Any failure here, in the
                // download, or when starting the viewer ends in the empty catch.
                File.Delete(filename);
                Updater.Instance.DownloadFile(uri, filename);
                Process.Start(filename);

            }
            catch { }
        }


        private XmlAppSettings Settings => XmlAppSettings.Instance;
        

       

        /// <summary>
        /// The first access runs the private constructor, and later accesses return the same form.
        /// </summary>
        public static DashboardForm Instance => instance ??(instance = new DashboardForm());

        public System.Drawing.Image DeviceImage
        {
            get => imageDeviceImage.Image;
            set
            {
                imageDeviceImage.Image?.Dispose();
                imageDeviceImage.Image = value;
                // Processes pending window messages so the new picture is painted at once. Other
                // queued events can also run during this call.
                Application.DoEvents();
            }
        }

        public string DeviceName
        {
            get => lblDeviceName.Text;
            set => lblDeviceName.Text = value;
        }

        public string DeviceText
        {
            get => richTextBoxDeviceText.Text;
            set => richTextBoxDeviceText.Text = value;
        }

        public string DeviceConnection
        {
            get => richTextDeviceConnection.Text;
            set
            {
                // Assigns only when the text differs, so repeating the same connection info leaves
                // the box untouched.
                if (richTextDeviceConnection.Text != value)
                {
                    richTextDeviceConnection.Text = value;                    
                }
            }
        }

        public string FileName
        {
            get => labelFileName.Text;
            set => labelFileName.Text = value;
        }

        public string Synchron
        {
            get => labelSync.Text;
            set => labelSync.Text = value;
        }

        public string Changed
        {
            get => labelChanged.Text;
            set => labelChanged.Text = value;
        }



        /// <summary>
        /// Ignores a null URI. Clicking the link picks an action from the lower-cased extension of
        /// the last segment. ".pdf" and ".txt" are downloaded under the raw segment name and
        /// opened. ".html" opens the URL itself. Any other extension leaves the file name empty, so
        /// Process.Start fails and the error is shown.
        /// </summary>
        public void AddLink(string text, Uri uri)
        {
            if(uri == null)
            {
                return;
            }

            // Top docking places later-added controls above earlier ones, so a new link appears at
            // the top of the panel.
            LinkLabel link = new LinkLabel() { Text = text, Dock = DockStyle.Top };
            link.LinkClicked += (s, e) =>
            {
                string filename = "";
                switch (Path.GetExtension(uri.Segments[uri.Segments.Length - 1]).ToLower())
                {
                    case ".pdf":
                    case ".txt":
                        try
                        {
                            filename = Path.Combine(PathSettings.DownloadPath,uri.Segments[uri.Segments.Length - 1]);
                            File.Delete(filename);
                            Updater.Instance.DownloadFile(uri, filename);
                        }
                        catch { }
                        break;
                    case ".html":
                        filename = uri.AbsoluteUri;
                        break;
                }
                try
                {
                    Process.Start(filename);
                }
                catch (Exception ex)
                {
                    MessageUtils.Error(ex, false);
                }
            };
            panelLinks.Controls.Add(link);
        }

        /// <summary>
        /// panelLinks also holds the three fixed document links, so those are removed too, not only
        /// the links from AddLink. Removed controls are not disposed.
        /// </summary>
        public void ClearLinks()
        {
            foreach(Control c in panelLinks.Controls)
            {
                c.DataBindings.Clear();
            }
            panelLinks.Controls.Clear();
        }

      

        /// <summary>
        /// Sets section headings and link captions. lblDeviceName gets a heading text here, which
        /// the state handler later overwrites with the device name.
        /// </summary>
        public override void Localize()
        {
            lblConnection.Text = AppStrings.Connection;
            lblData.Text = AppStrings.Data;
            lblDeviceName.Text = AppStrings.DeviceName;
            lblLinks.Text = AppStrings.Links;
            lblProgress.Text = AppStrings.Progress;
            linkLabelDataSheet.Text = AppStrings.DataSheet;
            linkLabelManual.Text = AppStrings.Manual;
            linkLabelWebSite.Text = AppStrings.Website;
        }
    }
}
