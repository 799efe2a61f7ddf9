/*
 * Main window of the tool: its constructor first checks the network, the internet and the update
 * server, then wires up the shared DeviceManager, shows the dashboard and writes a status report
 * into the start label. Each state change of DeviceManager runs DeviceManager_StateChanged, which
 * decides which menu groups and items are usable, so the user can only reach actions that fit the
 * current state. Every button and menu item loads one shared form into panWorkspace through
 * OpenForm, which replaces whatever the panel held before. The only document the handlers share is
 * DeviceManager.DeviceFile, and every action that would replace it offers to save first.
 */
using MiveTra;
using MiveTra.Net;
using MiveTra.Utils;
using TordeTix.App;
using TordeTix.Controls;
using TordeTix.Drivers.Modbus;
using TordeTix.Enums;
using TordeTix.IO;
using TordeTix.Properties;
using TordeTix.Utils;
using TordeTix.Xml;
using Serilog;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace TordeTix.Forms
{
    /// <summary>
    /// Hauptprogramm
    /// </summary>
    public partial class Main : Form
    {
        /// <summary>
        /// Reused by SaveFileAs and limited to XML files; the closing handler creates its own
        /// dialog without this filter.
        /// </summary>
        SaveFileDialog dlgSave = new SaveFileDialog() { Filter = AppStrings.FilterXmlFiles };

        #region Felder

        /// <summary>
        /// ConfirmationMessage and InfoMessage are read as bit flags: value 1 covers reading the
        /// device and value 2 covers writing it.
        /// </summary>
        XmlAppSettings Settings = XmlAppSettings.Instance;

        ParameterDataTreeViewForm parameterForm = ParameterDataTreeViewForm.Instance;
        SignalForm signalForm = SignalForm.Instance;
        FunctionDataTreeViewForm functionForm = FunctionDataTreeViewForm.Instance;
        DocDataTreeViewForm docForm = DocDataTreeViewForm.Instance;
        DeviceDataTabForm deviceDataTabForm = DeviceDataTabForm.Instance;
        DashboardForm dashboardForm = DashboardForm.Instance;
        DeviceTreeViewForm deviceSelectForm = DeviceTreeViewForm.Instance;
        DeviceSearchForm deviceSearchForm = DeviceSearchForm.Instance;
        FirmwareForm firmwareForm = FirmwareForm.Instance;

        /// <summary>
        /// The field has the same name as its type, so DeviceManager.X in this class reaches the
        /// shared instance as well as the type's static members.
        /// </summary>
        DeviceManager DeviceManager = DeviceManager.Instance;

        #endregion Felder

        /// <summary>
        /// InitializeComponent must run first because SetupForm sets texts, images and events on
        /// the designer controls.
        /// </summary>
        public Main()
        {
            InitializeComponent();

            CheckInternetAndUpdateStatus();
            SetupForm();
        }

        /// <summary>
        /// Runs before the window is shown and can block on dialogs. Every exception is logged and
        /// shown here, so a failed check never stops the window from opening.
        /// </summary>
        private static void CheckInternetAndUpdateStatus()
        {
            string message = "";
            try
            {
                if (NetUtils.Instance.IsNetworkAvailable())
                {
                    // The same script URI is used for the internet probe and for the updater.
                    string updateUriScript = XmlHeaderFile.Instance.Oem.UpdateUriScript;
                    NetUtils.Instance.CheckInternetAvailable(updateUriScript);

                    string localDir = PathSettings.ProgramDataPath;
                    // Set by the CheckInternetAvailable call above; the start state reads it again
                    // later to enable the versions item.
                    if (NetUtils.Instance.InternetAvailable)
                    {
                        Updater.Instance.CheckUpdates(updateUriScript, localDir);
                        if (Updater.Instance.UpdateFilesAvailable())
                        {
                            message = Updater.Instance.GetUpdateReport(", ");
                            // With true the dialog asks a question, and the download runs only if
                            // the user agrees.
                            if (MessageUtils.Info(AppStrings.TemplateUpdatesAvailable, message, true))
                            {
                                Updater.Instance.DownloadUpdates(updateUriScript, localDir);
                                // Checking again after the download brings the updater's state in
                                // line with the files now in localDir.
                                Updater.Instance.CheckUpdates(updateUriScript, localDir);
                                Log.Information("Update durchgeführt.\n" + message);
                            }
                            else
                            {
                                Log.Warning("Update nicht durchgeführt.\n" + message);
                            }
                        }
                        else
                        {
                            Log.Information("Keine Updates verfügbar");
                        }
                    }
                    else
                    {
                        MessageUtils.Warning(AppStrings.InternetNotAvailable);
                        Log.Warning(AppStrings.MissingInternetConnection);
                    }
                }
                else
                {
                    MessageUtils.Warning(AppStrings.NoNetworkAvailable);
                    Log.Warning(AppStrings.NoNetworkAvailable);
                }
            }
            catch (Exception exc)
            {
                Log.Error(exc, $"CheckInternetAndUpdateStatus()");
                MessageUtils.Error(ExceptionUtils.UnpackExceptions(exc));
            }
        }

        /// <summary>
        /// Appends a line to the start label; the text keeps growing until ClearConsole empties it.
        /// </summary>
        private void WriteConsole(string text)
        {
            labelStartText.Text += text + "\n";
        }

        private void ClearConsole()
        {
            labelStartText.Text = "";
        }

        /// <summary>
        /// The order matters: Localize sets the texts that GetPath later uses for form titles, and
        /// the DeviceManager events are subscribed before the start transition below so this window
        /// sees that transition.
        /// </summary>
        private void SetupForm()
        {
            this.Localize();

            this.FormClosing += Main_FormClosing;

            this.Icon = XmlHeaderFile.Instance.Oem.Icon;
            picLogo.BackgroundImage = XmlHeaderFile.Instance.Oem.Logo;

            // The dashboard gets its own panel and stays visible while panWorkspace changes.
            OpenForm(DashboardForm.Instance, panDashboard);

            this.Text = PathSettings.ExeNameWithoutExtension + " " + Updater.Instance.GetAssemblyVersion();

            DeviceManager.StateChanged += DeviceManager_StateChanged;
            DeviceManager.DeviceDriverFound += (s, e) => { Log.Information($"Gerät gefunden '{e.DeviceDriver}'"); };
            DeviceManager.Info += (s, e) => { Log.Information(e.Message); };
            // Warnings are both logged and shown as a modal message.
            DeviceManager.Warning += (s, e) => { Log.Warning(e.Message); MessageUtils.Warning(e.Message); };
            DeviceManager.Error += (s, e) => 
            {
                Log.Error(e.Message);
                // The user's answer is written back into the event args, so the code that raised
                // the error can read the choice.
                e.Response = MessageUtils.Error(e.Message, true);
            };

            ClearConsole();
            // Puts the manager into its start state; OnStateChanged then reports it, which sets
            // the buttons for a fresh start.
            DeviceManager.Transition(new(null, DeviceManager.DeviceManagerStateStart));
            DeviceManager.OnStateChanged();
            string statusReport = GetStatusReport();       // benötigt OnStateChanged (!!)
            WriteConsole(statusReport);
        }

        /// <summary>
        /// Joins the heading, a blank line, the manager's diagnosis, another blank line and the
        /// hint into one text, with "\n" between the parts.
        /// </summary>
        private string GetStatusReport()
        {
            var list = new List<string>();
            list.Add("Programmstatus");
            list.Add("");
            list.Add(DeviceManager.Diagnose());
            list.Add("");
            list.Add(AppStrings.SelectDeviceOrOpenFile);

            return string.Join("\n", list);
        }


        /// <summary>
        /// Changed is compared with the FileChanged marker string. With no file, the
        /// null-conditional gives null and no prompt appears. e.Cancel is never set, so the window
        /// closes whatever the user chooses.
        /// </summary>
        private void Main_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DeviceManager.DeviceFile?.Changed == AppStrings.FileChanged)
            {
                if (MessageUtils.Warning("Ungesicherte Daten speichern?", true))
                {
                    var dlg = new SaveFileDialog() { FileName = DeviceManager.DeviceFile.FileName };
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        DeviceManager.DeviceFile.Save(dlg.FileName);
                    }
                }
            }
        }

        /// <summary>
        /// Only the connected state enables reading, writing and device functions. The file state
        /// enables saving, PDF, device data and firmware. Searching disables everything and shows
        /// the wait cursor. Transmit leaves only device data usable. The versions item is set only
        /// in the start state. Any other state just resets the cursor and keeps the current
        /// enabling.
        /// </summary>
        private void DeviceManager_StateChanged(object sender, TransitionEventArgs e)
        {
            switch (e.Transition.To)
            {
                case DeviceManagerStateStart:
                    // 1. Programmstart
                    this.Cursor = Cursors.Default;
                    groupButtonDatei.Enabled = true;
                    tsmiDateiSpeichern.Enabled = false;
                    tsmiPDFSpeichern.Enabled = false;
                    groupButtonGerätWählen.Enabled = true;
                    groupButtonVerbinden.Enabled = true;
                    groupButtonReadDevice.Enabled = false;
                    groupButtonWriteDevice.Enabled = false;
                    groupButtonDeviceData.Enabled = false;

                    tsmiFirmware.Enabled = false;
                    tsmiGerätefunktionen.Enabled = false;
                    tsmiVersionen.Enabled = NetUtils.Instance.InternetAvailable;
                    break;

                case DeviceManagerStateFile:
                    // 2. Datei geöffnet
                    this.Cursor = Cursors.Default;
                    groupButtonDatei.Enabled = true;
                    tsmiDateiSpeichern.Enabled = true;
                    tsmiPDFSpeichern.Enabled = true;
                    groupButtonGerätWählen.Enabled = true;
                    groupButtonVerbinden.Enabled = true;
                    groupButtonReadDevice.Enabled = false;
                    groupButtonWriteDevice.Enabled = false;
                    groupButtonDeviceData.Enabled = true;

                    tsmiFirmware.Enabled = true;
                    tsmiGerätefunktionen.Enabled = false;
                    break;

                case DeviceManagerStateSearching:
                    // 3. suche nach kompatiblen Geräten
                    this.Cursor = Cursors.WaitCursor;
                    groupButtonDatei.Enabled = false;
                    tsmiDateiSpeichern.Enabled = false;
                    tsmiPDFSpeichern.Enabled = false;
                    groupButtonGerätWählen.Enabled = false;
                    groupButtonVerbinden.Enabled = false;

                    groupButtonReadDevice.Enabled = false;
                    groupButtonWriteDevice.Enabled = false;
                    groupButtonDeviceData.Enabled = false;

                    tsmiFirmware.Enabled = false;
                    tsmiGerätefunktionen.Enabled = false;
                    break;

                case DeviceManagerStateConnected:
                    // 5. Verbindung hergestellt
                    this.Cursor = Cursors.Default;
                    groupButtonDatei.Enabled = true;
                    tsmiDateiSpeichern.Enabled = true;
                    tsmiPDFSpeichern.Enabled = true;  
                    groupButtonGerätWählen.Enabled = true;
                    groupButtonVerbinden.Enabled = true;
                    groupButtonReadDevice.Enabled = true;
                    groupButtonWriteDevice.Enabled = true;
                    groupButtonDeviceData.Enabled = true;

                    tsmiFirmware.Enabled = true;
                    tsmiGerätefunktionen.Enabled = true;
                    break;

                case DeviceManagerStateTransmit:
                    // 4. Kommunikation mit Gerät
                    this.Cursor = Cursors.Default;
                    groupButtonDatei.Enabled = false;
                    tsmiDateiSpeichern.Enabled = false;
                    tsmiPDFSpeichern.Enabled = false;
                    groupButtonGerätWählen.Enabled = false;
                    groupButtonVerbinden.Enabled = false;
                    groupButtonReadDevice.Enabled = false;
                    groupButtonWriteDevice.Enabled = false;
                    groupButtonDeviceData.Enabled = true;      // während einer Transmission dürfen die Daten angezeigt werden ...

                    tsmiFirmware.Enabled = false;
                    tsmiGerätefunktionen.Enabled = false;
                    break;

                default:
                    this.Cursor = Cursors.Default;
                    break;
            }
        }

        /// <summary>
        /// A tree form with an empty tree is not shown, and the panel keeps its previous content.
        /// Otherwise the panel is cleared first, which on the first use of panWorkspace also
        /// removes the start label.
        /// </summary>
        private void OpenForm(BaseForm form, Panel panel, object? caller = null)
        {
            if (form is TreeViewForm && !((TreeViewForm)form).Tree.HasItems)
                return;

            panel.Controls.Clear();
            form.Dock = DockStyle.Fill;
            form.Title = GetPath(caller);
            panel.Controls.Add(form);
            form.Activate();
            form.Show();
        }

        /// <summary>
        /// A Button caller gives its text. A menu item gives the text of the control its context
        /// menu was opened from, then " / ", then the item text; for a group button "Extras" and
        /// the item "Firmware" the result is "Extras / Firmware". Any other caller gives its
        /// ToString, and null gives null.
        /// </summary>
        private string GetPath(object? caller)
        {
            string path = caller?.ToString();
            if (caller is Button)
                path = ((Button)caller).Text;
            else if (caller is ToolStripMenuItem)
            {
                var tsmi = caller as ToolStripMenuItem;
                path = (tsmi!.Owner as ContextMenuStrip).SourceControl.Text + " / " + tsmi.Text;
            }
            return path;
        }

        /// <summary>
        /// On .NET Framework, UseShellExecute defaults to true, so the URI opens in the default
        /// browser. The using only disposes the Process object.
        /// </summary>
        private void picLogo_Click(object sender, EventArgs e)
        {
            using (var process = new Process())
            {
                process.StartInfo.FileName = XmlHeaderFile.Instance.Oem.HomepageUri.ToString();
                process.Start();
            }
        }

        #region MenuDatei
        /// <summary>
        /// Cancelling the save dialog still goes on to the open dialog. A failed open is shown and
        /// logged here, and any state change is left to DeviceManager.
        /// </summary>
        private void tmiFileOpen_Click(object sender, EventArgs e)
        {
            if (DeviceManager.DeviceFile?.Changed == AppStrings.FileChanged)
            {
                if (MessageUtils.Warning("Sollen Änderungen gespeichert werden ?", true))
                {
                    SaveFileAs();
                }
            }

            var dlg = new OpenFileDialog() { Filter = AppStrings.FilterXmlFiles };
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    DeviceManager.OpenFileFromFilesystem(dlg.FileName);
                }
                catch (Exception exc)
                {
                    MessageUtils.Error(exc);
                    Log.Error(exc, "tmiFileOpen_Click");
                }
            }
        }

        private void tmiFileSave_Click(object sender, EventArgs e)
        {
            SaveFileAs();
        }

        /// <summary>
        /// DeviceFile is used without a null check. Callers reach this only after the Changed test,
        /// or through the save item, which is enabled only in the file and connected states.
        /// </summary>
        private void SaveFileAs()
        {
            dlgSave.FileName = DeviceManager.DeviceFile.FileName;
            if (dlgSave.ShowDialog() == DialogResult.OK)
            {
                DeviceManager.DeviceFile.Save(dlgSave.FileName);
            }
        }

        /// <summary>
        /// Errors here are shown but not logged.
        /// </summary>
        private void tmiPrintPdf_Click(object sender, EventArgs e)
        {
            try
            {
                Pdf.PrintDeviceFile(DeviceManager.DeviceFile);
            }
            catch (Exception exc)
            {
                MessageUtils.Error(exc);
            }
        }

        private void tmiExit_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        #endregion


        #region MenuGerät

        /// <summary>
        /// Passing the sender makes the button's text the form title.
        /// </summary>
        private void tbDeviceSelect_Click(object sender, EventArgs e)
        {
            OpenForm(DeviceTreeViewForm.Instance, panWorkspace, sender);
        }

        /// <summary>
        /// The search form is shown before the save prompt. Search then runs on the UI thread, and
        /// any problems it collected in ErrorReport are shown and logged together, one per line.
        /// </summary>
        private void tbDeviceConnect_Click(object sender, EventArgs e)
        {
            OpenForm(DeviceSearchForm.Instance, panWorkspace, sender);

            if (DeviceManager.DeviceFile?.Changed == AppStrings.FileChanged)
            {
                if (MessageUtils.Warning("Sollen Änderungen gespeichert werden ?", true))
                {
                    SaveFileAs();
                }
            }

            DeviceManager.Search();
            if (DeviceManager.ErrorReport.Count > 0)
            {
                string report = string.Join("\n", DeviceManager.ErrorReport);
                MessageUtils.Error(report);
                Log.Error(report);
            }
        }

        /// <summary>
        /// Bit 1 of ConfirmationMessage asks for confirmation before device data overwrites the
        /// application data. For example, 3 asks for both read and write, and 2 asks only for
        /// write. Entries in ErrorReport count as failure without an exception; the success note
        /// appears only if bit 1 of InfoMessage is set.
        /// </summary>
        private void tbDeviceRead_Click(object sender, EventArgs e)
        {
            if ((Settings.ConfirmationMessage & 1) == 1)
            {
                if (!MessageUtils.Warning(AppStrings.OverwriteApplicationData, true))
                    return;
            }
            try
            {
                DeviceManager.StartTransmit(TransmitRequest.Read);
                if (DeviceManager.ErrorReport.Count > 0)
                    MessageUtils.Error(string.Join("\n", DeviceManager.ErrorReport));
                else if ((Settings.InfoMessage & 1) == 1)
                    MessageUtils.Info(AppStrings.DeviceReadSuccessfully);

            }
            catch (Exception exc)
            {
                MessageUtils.Error(exc.Message);
                Log.Error(exc, "tbDeviceRead_Click");
            }

        }

        /// <summary>
        /// Same pattern as reading, but with bit 2 of both settings. Here the confirmation guards
        /// the data on the device.
        /// </summary>
        private void tbDeviceWrite_Click(object sender, EventArgs e)
        {
            if ((Settings.ConfirmationMessage & 2) == 2)
            {
                if (!MessageUtils.Warning(AppStrings.OverwriteDeviceData, true))
                    return;
            }
            try
            {
                DeviceManager.StartTransmit(TransmitRequest.Write);
                if (DeviceManager.ErrorReport.Count > 0)
                    MessageUtils.Error(string.Join("\n", DeviceManager.ErrorReport));
                else if ((Settings.InfoMessage & 2) == 2)
                    MessageUtils.Info(AppStrings.DeviceWriteSuccessfully);
            }
            catch (Exception exc)
            {
                MessageUtils.Error(exc.Message);
                Log.Error(exc, "tbDeviceWrite_Click");
            }
        }

        private void tmiDeviceFunctions_Click(object sender, EventArgs e)
        {
            OpenForm(DeviceFunctionForm.Instance, panWorkspace, sender);
        }

        /// <summary>
        /// The old message is cleared so an earlier firmware run's text is not shown again.
        /// </summary>
        private void tmiFirmware_Click(object sender, EventArgs e)
        {
            FirmwareForm.Instance.ClearMessage();
            OpenForm(FirmwareForm.Instance, panWorkspace, sender);
        }

        private void tmiOptions_Click(object sender, EventArgs e)
        {
            OpenForm(OptionsTreeViewForm.Instance, panWorkspace, sender);
        }
        #endregion

        #region MenuHelp

        /// <summary>
        /// Reads version.txt from the program data folder and adds it below the OEM text, the three
        /// folder paths and the address. The text uses CRLF line breaks.
        /// </summary>
        private void tmiAbout_Click(object sender, EventArgs e)
        {
            string versions = Path.Combine(PathSettings.ProgramDataPath, "version.txt");
            versions = File.ReadAllText(versions);
            TextForm.Instance.Title = PathSettings.ExeNameWithoutExtension + " Version " + Application.ProductVersion;
            TextForm.Instance.Content = XmlHeaderFile.Instance.Oem.Text
                + "\r\n\r\n"
                + "ProgramData: '" + PathSettings.ProgramDataPath + "'\r\n"
                + "Dokumente: '" + PathSettings.DocumentsPath + "'\r\n"
                + "Downloads: '" + PathSettings.DownloadPath + "'\r\n"
                + "\r\n"
                + XmlHeaderFile.Instance.Oem.Address
                + "\r\n\r\n" + versions
                + "\r\n";
            OpenForm(TextForm.Instance, panWorkspace, sender);

        }

        /// <summary>
        /// msg holds the help file path, which the shell opens with its default application.
        /// </summary>
        private void tmiProgram_Click(object sender, EventArgs e)
        {
            string msg = "";
            try
            {
                msg = Path.Combine(PathSettings.ProgramDataPath, PathSettings.HelpFilename);
                using (var process = new System.Diagnostics.Process())
                {
                    process.StartInfo = new ProcessStartInfo(msg);
                    process.Start();
                }
            }
            catch (Exception exc)
            {
                MessageUtils.Error(exc);
                Log.Error(exc, "tmiProgram_Click");
            }
        }

        private void tmiVersions_Click(object sender, EventArgs e)
        {
            OpenForm(HelpVersionsForm.Instance, panWorkspace, sender);
        }

        /// <summary>
        /// Serilog's CloseAndFlush writes out and closes the log file so it can be read in full. It
        /// also switches the static logger to a silent one, so Program.CreateLogger must follow or
        /// all later logging is dropped.
        /// </summary>
        private void tmiLogfile_Click(object sender, EventArgs e)
        {
            TextForm.Instance.Title = Path.GetFileName(PathSettings.LogFilename);

            // flush the file by closing it  
            Log.CloseAndFlush();

            // read the file
            TextForm.Instance.Content = File.ReadAllText(PathSettings.LogFilename);

            // set colors ...
            TextForm.Instance.ContentTextBox.Visible = false;
            // Each severity tag gets its own color, so errors, warnings and info lines stand out
            // in the shown log.
            TextForm.Instance.HighlightPhrase("[ERR]", Color.Red);
            TextForm.Instance.HighlightPhrase("[WRN]", Color.Orange);
            TextForm.Instance.HighlightPhrase("[INF]", Color.Green);
            TextForm.Instance.ContentTextBox.Visible = true;

            // recreate the logger
            Program.CreateLogger();

            // show the content
            OpenForm(TextForm.Instance, panWorkspace, sender);
        }

        #endregion Help

        private void tdbDeviceData_Click(object sender, EventArgs e)
        {
            OpenForm(DeviceDataTabForm.Instance, panWorkspace, sender);
        }

        private void tmiVarioView_Click(object sender, EventArgs e)
        {
            OpenForm(VarioViewForm.Instance, panWorkspace, sender);
        }

        /// <summary>
        /// Shows the same diagnosis that the start report contains, as a message box.
        /// </summary>
        private void tsmiDiagnose_Click(object sender, EventArgs e)
        {
            MessageUtils.Info("Diagnose\n\n" + DeviceManager.Diagnose());
        }

        #region Localize

        /// <summary>
        /// Replaces the designer texts with AppStrings. The VarioView and Diagnose items keep their
        /// designer texts.
        /// </summary>
        private void Localize()
        {
            // Texte ...
            groupButtonDatei.Text = AppStrings.File;
            groupButtonGerätWählen.Text = AppStrings.SelectDevice;
            groupButtonVerbinden.Text = AppStrings.Connect;
            groupButtonReadDevice.Text = AppStrings.ReadDevice;
            groupButtonWriteDevice.Text = AppStrings.WriteDevice;
            groupButtonDeviceData.Text = AppStrings.DeviceData;
            groupButtonExtras.Text = AppStrings.Extras;
            groupButtonHelp.Text = AppStrings.Help;

            tsmiDateiÖffnen.Text = AppStrings.Open;
            tsmiDateiSpeichern.Text = AppStrings.Save;
            tsmiPDFSpeichern.Text = AppStrings.PrintAsPdf;
            tsmiProgrammBeenden.Text = AppStrings.Exit;

            tsmiGerätefunktionen.Text = AppStrings.DeviceFunctions;
            tsmiFirmware.Text = AppStrings.Firmware;
            tsmiOptionen.Text = AppStrings.Options;
            tsmiAbout.Text = AppStrings.About;
            tsmiProgramHelp.Text = AppStrings.Program;
            tsmiVersionen.Text = AppStrings.Versions;
            tsmiLogfile.Text = AppStrings.LogFile;
        }

        #endregion
    }
}
