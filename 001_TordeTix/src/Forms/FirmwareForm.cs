/*
 * Offers four buttons to check, download, download-and-install and open-and-install firmware for
 * the device connected through DeviceManager, and shows progress and errors in the form's message
 * area. DeviceManager state changes and internet availability decide which buttons are enabled.
 * For the server path, each DeviceFile.FirmwareUri entry is downloaded as a zip, and its
 * firmware.xml is extracted and parsed into an IFirmwareInfo. CheckVersions then compares that
 * info's CurrentRevision with the device version. An install starts only after CheckZipfile
 * accepts the archive. Worker methods wrap failures with their own name for the button handlers to
 * report.
 */
using System;
using System.IO;
using System.IO.Compression;

using System.Collections.Generic;


using System.Windows.Forms;
using MiveTra.Controls;
using MiveTra.Interfaces;
using TordeTix.Xml;
using MiveTra.Net;
using TordeTix.Utils;
using TordeTix.IO;

using MiveTra.Utils;
using MiveTra.Events;

namespace TordeTix.Forms
{
    public class FirmwareForm : ButtonTextForm
    {
        private static FirmwareForm instance = null;

        /// <summary>
        /// Initialized once with the type, and the form it creates is also stored in instance;
        /// forms built through the public constructor are separate objects with their own
        /// DeviceManager subscriptions.
        /// </summary>
        public static FirmwareForm Instance = instance ?? (instance = new FirmwareForm());

        /// <summary>
        /// The Designer Code.
        /// </summary>
        private MiveTra.Controls.GroupButton buttonCheckFirmwareUpdate;
        private MiveTra.Controls.GroupButton buttonDownloadFirmwareUpdate;
        private MiveTra.Controls.GroupButton buttonDownloadAndFirmwareUpdate;
        private MiveTra.Controls.GroupButton buttonOpenFileAndUpdate;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Constructor
        /// </summary>
        public FirmwareForm()
        {
            // Designer code
            InitializeComponent();

            TitleVisible = true;
            Title = "Firmware auf Updates prüfen und Firmwareupdate durchführen";

            // Erstelle Firmware update Button
            buttonCheckFirmwareUpdate = AddButton("Firmware prüfen", "Prüft alle Updates auf dem Server.");
            buttonCheckFirmwareUpdate.IsIndependent = true;
            buttonDownloadFirmwareUpdate = AddButton("Download Firmware", "Lädt die aktuelle Firmware vom Server herunter.");
            buttonDownloadFirmwareUpdate.IsIndependent = true;
            buttonDownloadAndFirmwareUpdate = AddButton("Download und Update", "Lädt die aktuelle Firmware vom Server herunter und führt ein Update aus.");
            buttonDownloadAndFirmwareUpdate.IsIndependent = true;
            buttonOpenFileAndUpdate = AddButton("Öffnen und Update", "Öffnet eine Firmware-Datei und führt ein Update aus.");
            buttonOpenFileAndUpdate.IsIndependent = true;

            DeviceManager.StateChanged += DeviceManager_StateChanged;
            // Info, warning and error messages from DeviceManager all go to the same message area,
            // which is cleared whenever the form is activated and at the start of each button
            // action.
            DeviceManager.Info += (s, e) => { AppendMessage(e.Message); };
            DeviceManager.Warning += (s, e) => { AppendMessage(e.Message); };
            DeviceManager.Error += (s, e) => { AppendMessage(e.Message); };

            Activated += (s, e) => { ClearMessage(); };

            // Erstelle Firmware update Ereignis
            buttonCheckFirmwareUpdate.Click += (s, e) =>
            {
                try
                {
                    CheckFirmwareUpdate();
                }
                catch (Exception ex)
                {
                    // A failed check is shown and logged, and the cursor is put back to the
                    // default.
                    AppendMessage(ex);
                    Serilog.Log.Error(ex, "");
                    this.Cursor = Cursors.Default;
                }
            };
            buttonDownloadFirmwareUpdate.Click += (s, e) =>
            {
                try
                {
                    string[] ret = DownloadUpdates();
                    // A null result means the folder dialog was cancelled, so nothing is reported.
                    if (ret != null)
                    {
                        AppendMessage("Die Datei(en) wurde unter '" + string.Join(", ", ret) + "' gespeichert.");
                    }
                }
                catch (Exception ex)
                {
                    // Download failures show a fixed message; the exception itself only goes to
                    // the log.
                    AppendMessage(AppStrings.FileDownloadFailed);
                    Serilog.Log.Error(ex, "");
                    this.Cursor = Cursors.Default;
                }
            };
            buttonDownloadAndFirmwareUpdate.Click += (s, e) =>
            {
                try
                {
                    DownloadAndUpdate();
                }
                catch (Exception ex)
                {
                    AppendMessage(ex);
                    Serilog.Log.Error(ex, "");
                }
            };
            buttonOpenFileAndUpdate.Click += (s, e) =>
            {
                try
                {
                    OpenFileAndUpdate();
                }
                catch (Exception ex)
                {
                    AppendMessage(ex);
                    Serilog.Log.Error(ex, "");
                }
            };
        }

        private void DeviceManager_StateChanged(object sender, TransitionEventArgs e)
        {
            // Only the connected state enables the version check and the install-from-server
            // button, both only with internet, while opening a local file is enabled there
            // regardless. In the file state only the plain download can be used, again only with
            // internet.
            switch (e.Transition.To)
            {
                case DeviceManagerStateStart _:
                    {
                        buttonCheckFirmwareUpdate.Enabled = false;
                        buttonDownloadFirmwareUpdate.Enabled = false;
                        buttonDownloadAndFirmwareUpdate.Enabled = false;
                        buttonOpenFileAndUpdate.Enabled = false;
                        break;
                    }
                case DeviceManagerStateFile _:
                    {
                        buttonCheckFirmwareUpdate.Enabled = false;
                        buttonDownloadFirmwareUpdate.Enabled = NetUtils.Instance.InternetAvailable;
                        buttonDownloadAndFirmwareUpdate.Enabled = false;
                        buttonOpenFileAndUpdate.Enabled = false;
                        break;
                    }
                case DeviceManagerStateSearching _:
                    {
                        // Searching
                        buttonCheckFirmwareUpdate.Enabled = false;
                        buttonDownloadFirmwareUpdate.Enabled = false;
                        buttonDownloadAndFirmwareUpdate.Enabled = false;
                        buttonOpenFileAndUpdate.Enabled = false;
                        break;
                    }
                case DeviceManagerStateConnected _:
                    {
                        // The subtitle shows the connected device's label, or becomes null when no
                        // DeviceFile is set.
                        Subtitle = DeviceFile?.Device.Label;
                        buttonCheckFirmwareUpdate.Enabled = NetUtils.Instance.InternetAvailable;
                        buttonDownloadFirmwareUpdate.Enabled = NetUtils.Instance.InternetAvailable;
                        buttonDownloadAndFirmwareUpdate.Enabled = NetUtils.Instance.InternetAvailable;
                        buttonOpenFileAndUpdate.Enabled = true;
                        break;
                    }
                case DeviceManagerStateTransmit _:
                    {
                        buttonCheckFirmwareUpdate.Enabled = false;
                        buttonDownloadFirmwareUpdate.Enabled = false;
                        buttonDownloadAndFirmwareUpdate.Enabled = false;
                        buttonOpenFileAndUpdate.Enabled = false;
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }

        /// <summary>
        /// Liefert die Firmwareinfos aus den entpackten Zipfile
        /// </summary>
        /// <param name="zip"></param>
        /// <returns></returns>
        private IFirmwareInfo GetFirmwareInfoFromZip(string zip)
        {
            // Both null and empty paths raise ArgumentNullException.
            if (string.IsNullOrEmpty(zip))
            {
                throw new ArgumentNullException(nameof(zip));
            }

            try
            {
                // The info file always lands at the same path in DownloadPath, so each call
                // replaces what the previous zip left there; any failure is rethrown with an empty
                // message and the cause as inner exception.
                string firmwareinfoPath = GetFileFromZip(zip, "firmware.xml", PathSettings.DownloadPath);
                return new XmlFirmwareInfo(firmwareinfoPath);
            }
            catch (Exception e)
            {
                throw new Exception("", e);
            }
        }

        /// <summary>
        /// Entpackt ein File aus einem Zip-Archiv
        /// </summary>
        /// <param name="zipPath"></param>
        /// <param name="destpath"></param>
        /// <returns></returns>
        private string GetFileFromZip(string zipPath, string file, string destpath)
        {
            string destFileName = null;
            try
            {
                // extrahiere Zip-Archiv in 'destpath'
                using (ZipArchive zipArchive = ZipFile.Open(zipPath, ZipArchiveMode.Read))
                {
                    // Finde den Firmwareinfoeintrag im Archiv
                    ZipArchiveEntry firmwareinfoZipEntry = zipArchive.GetEntry(file);

                    // Zipeintrag 'firmwareinfo' nicht vorhanden
                    if (firmwareinfoZipEntry == null)
                    {
                        // A missing entry is reported with the file and archive names and is then
                        // wrapped again by the catch below.
                        throw new Exception($"Die Datei '{file}' wurde nicht im Archiv '{zipPath}' gefunden.");
                    }

                    // Extrahiere das firmwareinfo.xml
                    destFileName = Path.Combine(destpath, file);
                    // ExtractToFile without the overwrite flag fails on an existing file, so an
                    // earlier copy is deleted first.
                    if (File.Exists(destFileName))
                    {
                        File.Delete(destFileName);
                    }
                    firmwareinfoZipEntry.ExtractToFile(destFileName);

                    return destFileName;
                }
            }
            catch (Exception e)
            {
                throw new Exception(nameof(GetFileFromZip) + "()", e);
            }
        }

        private string GetDownloadFilename(Uri uri, string downloadpath)
        {
            // The file name is the last '/'-separated part of the URI as written, e.g.
            // .../fw/dev.zip becomes dev.zip inside downloadpath; a URI ending in '/' yields an
            // empty name, and the result is downloadpath itself.
            string[] split = uri.OriginalString.Split('/');
            string fname = split[split.Length - 1];
            fname = Path.Combine(downloadpath, fname);
            return fname;
        }

        private string[] DownloadZipFiles(string downloadPath)
        {
            List<string> ret = new List<string>();

            // FirmwareUri must be set; an empty list yields an empty array and nothing is
            // downloaded.
            if (DeviceManager.DeviceFile.FirmwareUri == null)
            {
                throw new ArgumentNullException("FirmwareUri");
            }

            foreach (Uri uri in DeviceManager.DeviceFile.FirmwareUri)
            {
                // download zip file
                string zipFilename = GetDownloadFilename(uri, downloadPath);
                Updater.Instance.DownloadFile(uri, zipFilename);
                // Parsing the info right after the download rejects an archive without a valid
                // firmware.xml; the exception stops the loop, so earlier downloads stay on disk
                // and the list is not returned. The info file goes to DownloadPath even when
                // downloadPath is a folder the user chose.
                GetFirmwareInfoFromZip(zipFilename);
                ret.Add(zipFilename);
            }

            return ret.ToArray();
        }

        /// <summary>
        /// Result of comparing the device's firmware version with an archive's CurrentRevision;
        /// CheckFirmwareUpdate turns it into a message and CheckZipfile turns it into accept or
        /// reject.
        /// </summary>
        private enum UpdateStates
        {
            Equal,
            UpdateRecommended,
            UpdateRequired,
            ClarificationRequired,
            Undefined,
        }

        private UpdateStates CheckVersions(Version slave, Version available)
        {
            if ((slave == null) || (available == null))
            {
                return UpdateStates.Undefined;
            }
            else
            {
                // Version equality compares all four parts, so an available version parsed from
                // 0.0 has Build -1 and does not count as 0.0.0.0.
                if (available == Version.Parse("0.0.0.0"))
                {
                    return UpdateStates.Undefined;
                }

                if (slave == available)
                {
                    return UpdateStates.Equal;
                }

                if (slave < available)
                {
                    return UpdateStates.UpdateRequired;
                }

                if (slave > available)
                {
                    return UpdateStates.ClarificationRequired;
                }
            }

            return UpdateStates.Undefined;
        }

        /// <summary>
        /// Lade alle Firmware-Updates vom Server herunter und prüfe diese gegen das aktuelle Gerät.
        /// Es existiert ggf. mehr als ein Update auf dem Server.
        /// </summary>
        private void CheckFirmwareUpdate()
        {
            string updateState = "";
            // Message löschen
            ClearMessage();

            try
            {
                // Prüfe, ob die Verbindung noch besteht.
                if (!DeviceManager.CheckConnection())
                {
                    // Es konnte keine Verbindung hergestellt werden.
                    return;
                }

                // lade alle Firmwareupdates herunter.
                string[] zipfiles = DownloadZipFiles(PathSettings.DownloadPath);

                // prüfe jedes Update auf Version, Device etc.
                foreach (string zipfile in zipfiles)
                {
                    // Each zip's firmware.xml is extracted again here because every extraction
                    // overwrites the same file in DownloadPath.
                    IFirmwareInfo firmwareinfo = GetFirmwareInfoFromZip(zipfile);
                    // Archives whose info does not match the connected driver are skipped without
                    // any message.
                    if (!DeviceManager.CheckConnection(DeviceDriver, firmwareinfo))
                    {
                        continue;
                    }

                    Version slaveVersion;

                    IDeviceDriver driver = DeviceManager.DeviceDriver;
                    slaveVersion = driver.ReadSlaveVersion();

                    Version availableVersion = firmwareinfo.CurrentRevision;


                    switch (CheckVersions(slaveVersion, availableVersion))
                    {
                        case UpdateStates.Undefined:
                            {
                                updateState = AppStrings.UpdateCheckUndefined;
                                // Clearing the available version makes the message show it as
                                // empty when the comparison was undefined.
                                availableVersion = null;        // UI
                                break;
                            }
                        case UpdateStates.Equal:
                            {
                                updateState = AppStrings.UpdateCheckEqual;
                                break;
                            }
                        case UpdateStates.UpdateRecommended:
                            {
                                updateState = AppStrings.UpdateCheckUpdateRecommended;
                                break;
                            }
                        case UpdateStates.UpdateRequired:
                            {
                                updateState = AppStrings.UpdateCheckUpdateRequired;
                                break;
                            }
                        case UpdateStates.ClarificationRequired:
                            {
                                updateState = AppStrings.UpdateCheckClarificationRequired;
                                break;
                            }
                    }

                    // One status line and the archive's revision list are appended for each zip
                    // that matched the driver.
                    AppendMessage($"Gerätefirmware: '{slaveVersion}', verfügbar: '{availableVersion}'. {updateState}\n");
                    AppendMessage("Revisionen:\n" + firmwareinfo.GetVerbose());
                }
            }
            catch (Exception e)
            {
                // Wrapping adds the method name; the button handler shows and logs the result.
                throw new Exception(nameof(CheckFirmwareUpdate) + "()", e);
            }
        }

        private string[] DownloadUpdates()
        {
            ClearMessage();

            // In welches Verzeichnis soll gespeichert werden?
            FolderBrowserDialog ofd = new FolderBrowserDialog
            {
                Description = "Zielverzeichnis für Firmwaredownload"
            };
            // OK downloads every firmware zip into the chosen folder; cancel returns null.
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                return DownloadZipFiles(ofd.SelectedPath);
            }
            return null;
        }

        /// <summary>
        /// Starte Update mit Datei vom Server.
        /// </summary>
        private void DownloadAndUpdate()
        {
            ClearMessage();

            try
            {
                // All archives are downloaded first; the first one CheckZipfile accepts starts the
                // transmit and the rest are ignored. When none passes, only the reasons
                // CheckZipfile appended are shown.
                string[] zipfiles = DownloadZipFiles(PathSettings.DownloadPath);

                // prüfe jedes Update auf Version, Device etc.
                foreach (string zipfile in zipfiles)
                {
                    IFirmwareInfo firmwarinfo = GetFirmwareInfoFromZip(zipfile);

                    if (CheckZipfile(zipfile))
                    {
                        DeviceManager.StartTransmit(TransmitRequest.FirmwareUpdate, zipfile);
                        return;
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception(nameof(DownloadAndUpdate) + "()", e);
            }
        }

        /// <summary>
        /// Starte Update mit Datei vom File.
        /// </summary>
        private void OpenFileAndUpdate()
        {
            ClearMessage();

            try
            {
                OpenFileDialog ofd = new OpenFileDialog
                {
                    DefaultExt = ".zip",
                    Filter = "Zip Archive (*.zip)|*.zip"
                };
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    // A locally chosen archive goes through the same check as server downloads
                    // before the transmit starts.
                    if (CheckZipfile(ofd.FileName))
                    {
                        DeviceManager.StartTransmit(TransmitRequest.FirmwareUpdate, ofd.FileName);
                    }
                }
            }
            catch (Exception e)
            {
                throw new Exception(nameof(OpenFileAndUpdate) + "()", e);
            }
        }

        private bool CheckZipfile(string zipfile)
        {
            IFirmwareInfo firmwarinfo = GetFirmwareInfoFromZip(zipfile);

            DeviceManager.DeviceDriver.Open();
            Version slave = DeviceManager.DeviceDriver.ReadSlaveVersion();
            Version available = firmwarinfo.CurrentRevision;

            bool verified = false;
            string message = "";

            switch (CheckVersions(slave, available))
            {
                case UpdateStates.Equal:
                case UpdateStates.UpdateRecommended:
                case UpdateStates.UpdateRequired:
                    {
                        verified = DeviceManager.CheckConnection(DeviceDriver, firmwarinfo);
                        if (!verified)
                        {
                            // The rejection names the device's SlaveId and every FwId the archive
                            // lists, separated by semicolons.
                            message = $"Die Firmware-ID passt nicht zum Gerät! '{DeviceDriver.SlaveId}' nicht in [{string.Join(";", firmwarinfo.FwId)}]\r\n";
                        }

                        break;
                    }

                case UpdateStates.Undefined:
                    message = $"Die Version der verfügbaren Firmware konnte nicht ermittelt werden! Slave='{slave}', verfügbar='{available}'\r\n";
                    break;

                case UpdateStates.ClarificationRequired:
                    message = $"Die verfügbare Firmware ist älter als die Firmware des Gerätes! Slave='{slave}', verfügbar='{available}'\r\n";
                    break;
            }

            // Only a rejected archive appends a message; an accepted one stays silent.
            if (!verified)
            {
                AppendMessage(message);
            }

            return verified;
        }

        #region The Designer code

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
            this.SuspendLayout();
            // 
            // FirmwareForm
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ButtonsVisible = true;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Name = "FirmwareForm";
            this.TitleVisible = true;
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
