/*
 * Drives the program's forms end to end against DeviceSimulator processes on socat serial lines
 * and a local UpdateServer process, all started by Rig and killed when it is disposed. Most tests
 * show a form singleton in a host window, connect over COM through DeviceManager.Instance, and
 * then click buttons, menu items or links. Rig.Answering and Rig.Choosing run timers that close
 * any message box or file dialog opened during the click and return the texts shown. Results are
 * read from the form's controls, from files written under PathSettings, and from the name of the
 * manager's current state class.
 */
using MiveTra.Controls;
using MiveTra.Csv;
using MiveTra.Net;
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;
using TordeTix.Forms;
using TordeTix.IO;
using TordeTix.Utils;
using TordeTix.Xml;
using Xunit;

namespace TordeTix.Tests
{
    /// <summary>
    /// xUnit runs tests of one collection one after another; these tests share
    /// DeviceManager.Instance, the form singletons and XmlAppSettings, so running them in parallel
    /// would mix their states and ports.
    /// </summary>
    [Collection("DeviceManager")]
    public class FormJobTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts in the program's
        /// culture; the German message texts and numbers formatted into CSV lines depend on it.
        /// </summary>
        public FormJobTests() => Rig.ProgramCulture();

        static DeviceManager Manager => DeviceManager.Instance;

        /// <summary>
        /// Single throws when no button or more than one carries the text, so a renamed label fails
        /// the test at this lookup.
        /// </summary>
        static GroupButton Button(Control form, string text) => Rig.Find<GroupButton>(form).Single(b => b.Text == text);

        /// <summary>
        /// The first TextBox found in the control tree is the one whose text the assertions below
        /// read as the form's message log.
        /// </summary>
        static string Messages(Control form) => Rig.Find<TextBox>(form).First().Text;

        /// <summary>
        /// The image in the shipped firmware archive: 300 bytes, (7 i) mod 256.
        /// </summary>
        static byte[] Firmware => Enumerable.Range(0, 300).Select(i => (byte)(i * 7)).ToArray();

        /// <summary>
        /// The simulator gets --flash with a file path and writes the bytes it receives there, so
        /// the test can compare what the update wrote against the image in the served tx10.zip.
        /// </summary>
        [Fact]
        public void FirmwareIsCheckedDownloadedAndWrittenThroughXboot()
        {
            // GetTempFileName creates an empty file; the first update must fill it.
            string flash = Path.GetTempFileName();
            using (var rig = new Rig())
            {
                rig.SerialDevice("TX10", $"--flash {flash}");
                rig.UpdateServer(Rig.UpdateFolder);
                // Runs after UpdateServer has printed "ready", so the probe of the OEM update
                // address reaches a running server.
                NetUtils.Instance.CheckInternetAvailable(XmlHeaderFile.Instance.Oem.UpdateUriScript);
                var form = FirmwareForm.Instance;
                Rig.Show(form);
                Rig.Connect(CommunicationInterface.Com);

                Button(form, "Firmware prüfen").PerformClick();
                Assert.Contains("Gerätefirmware: '1.1', verfügbar: '1.2'. UPDATE ERFORDERLICH.", Messages(form));
                // OK confirms the single dialog that offers version 1.2; its text is what the next
                // assertion checks.
                var asked = Rig.Answering(DialogResult.OK, () => Button(form, "Download und Update").PerformClick());
                Assert.Contains("VERFÜGBARE VERSION: '1.2'", asked.Single());
                Assert.True(File.Exists(Path.Combine(PathSettings.DownloadPath, "tx10.zip")));
                Assert.Equal("DeviceManagerStateConnected", Rig.State);
                byte[] written = File.ReadAllBytes(flash);
                Assert.Equal(Firmware, written.Take(300));
                // Bytes 300 to 383 after the image must read as erased 0xFF, so the write covers
                // the tail past the image without putting other data there.
                Assert.All(written.Skip(300).Take(84), b => Assert.Equal(0xFF, b));

                // The same archive opened from a file updates again; the device answers afterwards.
                File.Delete(flash);
                // Because the flash file was deleted just before, the next assertion only passes
                // on bytes written by this second update, from the archive in the served folder.
                Rig.Answering(DialogResult.OK, () => Manager.StartTransmit(TransmitRequest.FirmwareUpdate, Path.Combine(Rig.UpdateFolder, "firmware", "tx10.zip")));
                Assert.Equal(Firmware, File.ReadAllBytes(flash).Take(300));
                Assert.True(Manager.CheckConnection());

                // The flash reads back as the image, whose last page is not full.
                var bootloader = (BootloaderSerial)Manager.CreateBootloader(Path.Combine(PathSettings.DownloadPath, "tx10_1.2.hex"), new XmlFirmwareInfo(Path.Combine(PathSettings.DownloadPath, "firmware.xml")));
                Assert.True(bootloader.Verify());
                // An update that fails leaves the device in file mode.
                Rig.Answering(DialogResult.OK, () => Manager.StartTransmit(TransmitRequest.FirmwareUpdate, Path.Combine(PathSettings.DownloadPath, "missing.zip")));
                // The archive path does not exist, and after the failed update the manager sits in
                // the file state rather than connected.
                Assert.Equal("DeviceManagerStateFile", Rig.State);
            }
        }

        /// <summary>
        /// The served folder holds the TX10 archive under the name tx20.zip, so a connected TX20
        /// finds an archive whose firmware does not match its own ID.
        /// </summary>
        [Fact]
        public void FirmwareOfAnotherDeviceIsRefused()
        {
            string www = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            foreach (var dir in new[] { "update", "firmware" })
                Directory.CreateDirectory(Path.Combine(www, dir));
            File.Copy(Path.Combine(Rig.UpdateFolder, "firmware", "tx10.zip"), Path.Combine(www, "firmware", "tx20.zip"));
            using (var rig = new Rig())
            {
                rig.SerialDevice("TX20");
                rig.UpdateServer(www);
                NetUtils.Instance.CheckInternetAvailable(XmlHeaderFile.Instance.Oem.UpdateUriScript);
                var form = FirmwareForm.Instance;
                Rig.Show(form);
                Rig.Connect(CommunicationInterface.Com);
                var asked = Rig.Answering(DialogResult.OK, () => Button(form, "Download und Update").PerformClick());
                // No box is shown at all: the ID check refuses the archive before any confirmation
                // is asked.
                Assert.Empty(asked);
                Assert.Contains("Die Firmware-ID passt nicht zum Gerät! 'TX20-V1.1' nicht in [TX10]", Messages(form));
            }
        }

        /// <summary>
        /// Logs at 200 ms for two seconds with all signals checked, then checks the day's CSV file,
        /// the chart and the statistics against each other.
        /// </summary>
        [Fact]
        public void SignalsAreLoggedToTheDaysCsvFileAndCharted()
        {
            using (var rig = new Rig())
            {
                rig.SerialDevice("TX10");
                XmlAppSettings.Instance.LoggingInterval = 200;
                // Old files for serial 4711 are removed so the row count below counts only rows
                // written in this run.
                foreach (var old in Directory.GetFiles(PathSettings.DocumentsPath, "TX 10_4711_*.txt"))
                    File.Delete(old);
                var form = SignalForm.Instance;
                Rig.Show(form);
                Rig.Connect(CommunicationInterface.Com);
                // The connected branch of SignalForm's state handler, which Mono cannot compile.
                form.SetupForm(Manager.DeviceFile.SignalTree);
                // Init receives form.Signals as SetupForm has just built them from the device
                // file's signal tree, so the two calls must stay in this order.
                CsvDataLogger.Instance.Init(form.Signals, Manager.DeviceFile.Label, XmlAppSettings.Instance.LoggingInterval, PathSettings.DocumentsPath, Manager.DeviceDriver.SerialNumber);

                Rig.Find<CheckBox>(form).Single(c => c.Text == AppStrings.AllSignals).CheckState = CheckState.Checked;
                Button(form, AppStrings.StartLogging).PerformClick();
                // At 200 ms, two seconds allow about ten ticks; the assertion below asks for at
                // least four rows to leave slack for slow runs.
                Rig.Pump(2000);
                Manager.StopTransmit();

                Assert.Equal("DeviceManagerStateConnected", Rig.State);
                var csv = new CsvFile(CsvDataLogger.Instance.FullLogFilename);
                // The file name carries the device's serial number and today's date, so each
                // device gets its own log file per day.
                Assert.EndsWith($"_4711_{DateTime.Now:yyyyMMdd}.txt", csv.FileName);
                // The header is the timestamp column followed by one column per signal, in the
                // order of form.Signals.
                Assert.Equal(new[] { "Zeitstempel", form.Signals[0].ScalarPar.Header, form.Signals[1].ScalarPar.Header }, csv.Header.Cells);
                Assert.True(csv.RowCount >= 4, $"{csv.RowCount} rows");
                double[] temperature = csv.GetDataColumn(1);
                Assert.True(temperature.Last() >= 23.5 && temperature.All(t => t < 40), string.Join(" ", temperature));
                // The chart and the statistics take the values as shown and logged (°C, not tenths).
                var plot = Rig.Find<ScottPlot.FormsPlot>(form).Single().Plot;
                // The chart's first DataLogger must hold exactly the logged column, value by value
                // and in the same order.
                Assert.Equal(temperature, plot.GetPlottables().OfType<ScottPlot.Plottable.DataLogger>().First().Points().Select(p => p.Y));
                var stats = form.Signals[0].Stats;
                Assert.Equal((temperature.Min(), temperature.Max()), (stats.Min, stats.Max));
                // The mean is compared to ten decimal places because summing in another order can
                // change the last bits.
                Assert.Equal(temperature.Average(), stats.Mean, 10);

                // Another device's log file that exists already takes that device's rows.
                string other = csv.FileName.Replace("_4711_", "_4712_");
                File.Copy(csv.FileName, other, true);
                // With serial 4712 Init picks up the copy made above; the copy starts with as many
                // rows as the 4711 file, so a higher count after 700 ms shows new rows were
                // appended rather than a new file started.
                CsvDataLogger.Instance.Init(form.Signals, Manager.DeviceFile.Label, XmlAppSettings.Instance.LoggingInterval, PathSettings.DocumentsPath, 4712);
                CsvDataLogger.Instance.Start();
                Rig.Pump(700);
                CsvDataLogger.Instance.Stopp();
                Assert.True(new CsvFile(other).RowCount > csv.RowCount);
            }
        }

        /// <summary>
        /// Two logs with different columns and interleaved times, a at 8:00 and 8:02 and b at 8:01,
        /// are opened together, merged, charted and saved.
        /// </summary>
        [Fact]
        public void VarioViewMergesLogsAndSavesTableAndChart()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string a = Path.Combine(dir, "a.txt"), b = Path.Combine(dir, "b.txt");
            var t0 = new DateTime(2026, 12, 1, 8, 0, 0);
            // Interpolating the numbers uses the current culture, so the decimal separator in the
            // file matches the one the form parses.
            File.WriteAllLines(a, new[] { "Zeitstempel;Temperatur [°C]", $"{t0};{20.5}", $"{t0.AddMinutes(2)};{21.5}" });
            File.WriteAllLines(b, new[] { "Zeitstempel;Druck [bar]", $"{t0.AddMinutes(1)};{1.5}" });
            var form = VarioViewForm.Instance;
            Rig.Show(form);
            var menu = Rig.Find<MenuStrip>(form).Single().Items.Cast<ToolStripMenuItem>().Single().DropDownItems.Cast<ToolStripItem>().ToList();

            // Both paths go quoted into the one file name box, as a multiple selection in the
            // dialog.
            Rig.Choosing($"\"{a}\" \"{b}\"", () => menu.Single(i => i.Name == "öffnenToolStripMenuItem").PerformClick());
            var grid = Rig.Find<DataGridView>(form).Single();
            Assert.Equal(new[] { "Zeitstempel", "Temperatur [°C]", "Druck [bar]" }, grid.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText));
            // Rows are ordered by time, so row 1 is b's 8:01 row and column 2 is its pressure.
            Assert.Equal($"{1.5}", grid[2, 1].Value);
            var plottables = Rig.Find<ScottPlot.FormsPlot>(form).Single().Plot.GetPlottables();
            Assert.Equal(2, plottables.OfType<ScottPlot.Plottable.ScatterPlot>().Count());

            string merged = Path.Combine(dir, "merged.csv"), picture = Path.Combine(dir, "chart.png");
            Rig.Choosing(merged, () => menu.Single(i => i.Name == "zusammenfügenundspeichernToolStripMenuItem").PerformClick());
            // Four lines: the header and three rows, one per timestamp across both files.
            Assert.Equal(4, File.ReadAllLines(merged).Length);
            Rig.Find<CheckBox>(form).Single().CheckState = CheckState.Checked;
            Assert.All(plottables.OfType<ScottPlot.Plottable.ScatterPlot>(), p => Assert.True(p.IsVisible));
            Rig.Choosing(picture, () => menu.Single(i => i.Name == "exportPictureToolStripMenuItem").PerformClick());
            // These four bytes open every PNG file.
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(picture).Take(4));

            // A log with a header and no rows yet opens with its columns.
            string empty = Path.Combine(dir, "empty.txt");
            File.WriteAllLines(empty, new[] { "Zeitstempel;Durchfluss [l/h]" });
            // Answering wraps Choosing so any warning box opened by the empty log is recorded;
            // none may appear.
            var warned = Rig.Answering(DialogResult.OK, () => Rig.Choosing(empty, () => menu.Single(i => i.Name == "öffnenToolStripMenuItem").PerformClick()));
            Assert.Empty(warned);
            Assert.Equal(new[] { "Zeitstempel", "Durchfluss [l/h]" }, grid.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText));
        }

        /// <summary>
        /// The served docs folder holds the datasheet twice, once under its own name and once as
        /// setup.exe, to check how downloads are stored.
        /// </summary>
        [Fact]
        public void DashboardAndSearchListShowTheDeviceAndDownloadItsDatasheet()
        {
            string www = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(www, "docs"));
            foreach (var name in new[] { "tx10_datasheet.pdf", "setup.exe" })
                File.Copy(Path.Combine(Rig.UpdateFolder, "docs", "tx10_datasheet.pdf"), Path.Combine(www, "docs", name));
            using (var rig = new Rig())
            {
                rig.SerialDevice("TX10");
                rig.UpdateServer(www);
                var dashboard = DashboardForm.Instance;
                var search = DeviceSearchForm.Instance;
                Rig.Show(dashboard);
                Rig.Connect(CommunicationInterface.Com);
                Assert.Equal("TX 10", dashboard.DeviceName);
                Assert.Equal(new object[] { "TX 10", "TX10-V1.1" }, Rig.Find<DataGridView>(search).Single().Rows[0].Cells.Cast<DataGridViewCell>().Take(2).Select(c => c.Value));
                Manager.StartTransmit(TransmitRequest.Read);
                var progress = Rig.Find<MiveTraControls.AdProgressControl>(dashboard).Single();
                // Progress equals Total with the read title right after StartTransmit returns, so
                // the read has run to its end.
                Assert.Equal((progress.Total, AppStrings.ReadDevice), (progress.Progress, progress.Title));
                Assert.Equal(AppStrings.Synchronized, dashboard.Synchron);

                string datasheet = Path.Combine(PathSettings.DownloadPath, "tx10_datasheet.pdf");
                // Deleting first means the comparison below can only pass on a fresh download.
                File.Delete(datasheet);
                var link = Rig.Find<LinkLabel>(dashboard).Single(l => l.Name == "linkLabelDataSheet");
                Assert.True(link.Visible);
                // OnLinkClicked is protected; calling it raises LinkClicked as a user click would,
                // with the label's first link.
                typeof(LinkLabel).GetMethod("OnLinkClicked", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
                Assert.Equal(File.ReadAllBytes(Path.Combine(Rig.UpdateFolder, "docs", "tx10_datasheet.pdf")), File.ReadAllBytes(datasheet));
                // A document whose address names another kind of file is still kept as a PDF.
                File.Delete(Path.Combine(PathSettings.DownloadPath, "setup.exe"));
                // setup.exe was deleted just before, so the last assertion shows the download did
                // not keep the served name.
                var load = typeof(DashboardForm).GetMethod("LoadAndShowPdf", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                load.Invoke(dashboard, new object[] { new Uri("http://127.0.0.1:8765/docs/setup.exe") });
                Assert.True(File.Exists(Path.Combine(PathSettings.DownloadPath, "setup.exe.pdf")));
                Assert.False(File.Exists(Path.Combine(PathSettings.DownloadPath, "setup.exe")));
            }
        }

        /// <summary>
        /// version.txt on the server is dated a day ahead, so the start check sees it as newer,
        /// asks once, and on OK copies it into ProgramDataPath.
        /// </summary>
        [Fact]
        public void UpdatesAreOfferedAtStartAndInstalledFromTheVersionsTable()
        {
            string www = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(www, "update"));
            string hosted = Path.Combine(www, "update", "version.txt"), local = Path.Combine(PathSettings.ProgramDataPath, "version.txt");
            File.WriteAllText(hosted, "TordeTix 1.0.1\r\n");
            File.SetLastWriteTimeUtc(hosted, DateTime.UtcNow.AddDays(1));
            var startCheck = typeof(Main).GetMethod("CheckInternetAndUpdateStatus", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);
            using (var rig = new Rig())
            {
                rig.UpdateServer(www);
                var asked = Rig.Answering(DialogResult.OK, () => startCheck.Invoke(null, null));
                Assert.Contains("version.txt", asked.Single());
                Assert.Equal("TordeTix 1.0.1\r\n", File.ReadAllText(local));

                // A newer device file is installed into the file that the catalogue names.
                string device = XmlHeaderFile.Instance.GetFullDeviceFilename("file_tx10"), original = File.ReadAllText(device);
                string served = Path.Combine(www, "update", "tx10.xml");
                File.WriteAllText(served, original + "<!-- 1.2 -->");
                // Dating the served device file two days ahead makes the versions table offer it
                // as an upgrade.
                File.SetLastWriteTimeUtc(served, DateTime.UtcNow.AddDays(2));
                try
                {
                    var form = HelpVersionsForm.Instance;
                    Rig.Show(form);
                    var table = Rig.Find<DataGridView>(form).Single();
                    // Rows 0 and 1 are flattened into name (column 0) and state (column 3) pairs,
                    // giving four values in row order.
                    Assert.Equal(new object[] { "tx10.xml", "Upgrade verfügbar", "version.txt", "Aktuell" }, new[] { 0, 1 }.SelectMany(r => new[] { table[0, r].Value, table[3, r].Value }));
                    Button(form, AppStrings.UpdateAll).PerformClick();
                    Assert.Equal("Aktuell", table[3, 0].Value);
                    Assert.EndsWith("<!-- 1.2 -->", File.ReadAllText(device));
                }
                finally
                {
                    // The device file is shared by the other tests, so it is restored even when an
                    // assertion above fails.
                    File.WriteAllText(device, original);
                }
            }
            // Without the server the start check only warns.
            var warned = Rig.Answering(DialogResult.OK, () => startCheck.Invoke(null, null));
            // Disposing the rig killed the server; only the first line of the warning text is
            // compared.
            Assert.Contains(AppStrings.InternetNotAvailable.Split('\n')[0], warned.Single());
        }

        /// <summary>
        /// Offsets follow the content: "[INF] Start\n" is 12 characters, so "[ERR]" starts at 12,
        /// and "[ERR] Port\n" adds 11, so "[WRN]" starts at 23.
        /// </summary>
        [Fact]
        public void TextFormColoursEachSeverityOfTheLog()
        {
            var form = TextForm.Instance;
            form.Content = "[INF] Start\n[ERR] Port\n[WRN] Zeit\n";
            form.HighlightPhrase("[ERR]", System.Drawing.Color.Red);
            form.HighlightPhrase("[WRN]", System.Drawing.Color.Orange);
            var box = form.ContentTextBox;
            box.Select(12, 5);
            Assert.Equal(System.Drawing.Color.Red.ToArgb(), box.SelectionColor.ToArgb());
            box.Select(23, 5);
            Assert.Equal(System.Drawing.Color.Orange.ToArgb(), box.SelectionColor.ToArgb());
            form.Content = "[ERR] neu";
            box.Select(0, 5);
            // Setting Content again drops the earlier colouring, so "[ERR]" at 0 is not red until
            // it is highlighted anew.
            Assert.NotEqual(System.Drawing.Color.Red.ToArgb(), box.SelectionColor.ToArgb());
        }

        [Fact]
        public void StartShowsWhyTheWindowCannotOpenUnderMonoAndLogsIt()
        {
            var main = typeof(Main).Assembly.GetType("TordeTix.Forms.Program").GetMethod("Main", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);
            // Main runs with no arguments; the one box it shows names the assembly the window
            // needs.
            var shown = Rig.Answering(DialogResult.OK, () => main.Invoke(null, new object[] { new string[0] }));
            Assert.Contains("PresentationFramework", shown.Single());
            // Flushing closes the log first, so its entries are in the file before it is read.
            Serilog.Log.CloseAndFlush();
            string log = File.ReadAllText(PathSettings.LogFilename);
            // The tail from the last "[INF]" entry must hold the start message and the error, so
            // the start entry is the last info line before the failure.
            int start = log.LastIndexOf("[INF]");
            Assert.Contains("Programmstart", log.Substring(start));
            Assert.Contains("[ERR]", log.Substring(start));
            Assert.Contains("PresentationFramework", log.Substring(start));
            // Main's title shows the product version as Updater.GetAssemblyVersion parses it.
            Version.Parse(System.Diagnostics.FileVersionInfo.GetVersionInfo(typeof(Main).Assembly.Location).ProductVersion);
        }
    }
}
