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
    [Collection("DeviceManager")]
    public class FormJobTests
    {
        static DeviceManager Manager => DeviceManager.Instance;

        static GroupButton Button(Control form, string text) => Rig.Find<GroupButton>(form).Single(b => b.Text == text);

        static string Messages(Control form) => Rig.Find<TextBox>(form).First().Text;

        /// <summary>
        /// The image in the shipped firmware archive: 300 bytes, (7 i) mod 256.
        /// </summary>
        static byte[] Firmware => Enumerable.Range(0, 300).Select(i => (byte)(i * 7)).ToArray();

        [Fact]
        public void FirmwareIsCheckedDownloadedAndWrittenThroughXboot()
        {
            string flash = Path.GetTempFileName();
            using (var rig = new Rig())
            {
                rig.SerialDevice("TX10", $"--flash {flash}");
                rig.UpdateServer(Rig.UpdateFolder);
                NetUtils.Instance.CheckInternetAvailable(XmlHeaderFile.Instance.Oem.UpdateUriScript);
                var form = FirmwareForm.Instance;
                Rig.Show(form);
                Rig.Connect(CommunicationInterface.Com);

                Button(form, "Firmware prüfen").PerformClick();
                Assert.Contains("Gerätefirmware: '1.1', verfügbar: '1.2'", Messages(form));
                var asked = Rig.Answering(DialogResult.OK, () => Button(form, "Download und Update").PerformClick());
                Assert.Contains("VERFÜGBARE VERSION: '1.2'", asked.Single());
                Assert.True(File.Exists(Path.Combine(PathSettings.DownloadPath, "tx10.zip")));
                Assert.Equal("DeviceManagerStateConnected", Rig.State);
                byte[] written = File.ReadAllBytes(flash);
                Assert.Equal(Firmware, written.Take(300));
                Assert.All(written.Skip(300).Take(84), b => Assert.Equal(0xFF, b));

                // The same archive opened from a file updates again; the device answers afterwards.
                File.Delete(flash);
                Rig.Answering(DialogResult.OK, () => Manager.StartTransmit(TransmitRequest.FirmwareUpdate, Path.Combine(Rig.UpdateFolder, "firmware", "tx10.zip")));
                Assert.Equal(Firmware, File.ReadAllBytes(flash).Take(300));
                Assert.True(Manager.CheckConnection());
            }
        }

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
                Assert.Empty(asked);
                Assert.Contains("Die Firmware-ID passt nicht zum Gerät! 'TX20-V1.1' nicht in [TX10]", Messages(form));
            }
        }

        [Fact]
        public void SignalsAreLoggedToTheDaysCsvFileAndCharted()
        {
            using (var rig = new Rig())
            {
                rig.SerialDevice("TX10");
                XmlAppSettings.Instance.LoggingInterval = 200;
                foreach (var old in Directory.GetFiles(PathSettings.DocumentsPath, "TX 10_4711_*.txt"))
                    File.Delete(old);
                var form = SignalForm.Instance;
                Rig.Show(form);
                Rig.Connect(CommunicationInterface.Com);
                // The connected branch of SignalForm's state handler, which Mono cannot compile.
                form.SetupForm(Manager.DeviceFile.SignalTree);
                CsvDataLogger.Instance.Init(form.Signals, Manager.DeviceFile.Label, XmlAppSettings.Instance.LoggingInterval, PathSettings.DocumentsPath, Manager.DeviceDriver.SerialNumber);

                Rig.Find<CheckBox>(form).Single(c => c.Text == AppStrings.AllSignals).CheckState = CheckState.Checked;
                Button(form, AppStrings.StartLogging).PerformClick();
                Rig.Pump(2000);
                Manager.StopTransmit();

                Assert.Equal("DeviceManagerStateConnected", Rig.State);
                var csv = new CsvFile(CsvDataLogger.Instance.FullLogFilename);
                Assert.EndsWith($"_4711_{DateTime.Now:yyyyMMdd}.txt", csv.FileName);
                Assert.Equal(new[] { "Zeitstempel", form.Signals[0].ScalarPar.Header, form.Signals[1].ScalarPar.Header }, csv.Header.Cells);
                Assert.True(csv.RowCount >= 4, $"{csv.RowCount} rows");
                double[] temperature = csv.GetDataColumn(1);
                Assert.True(temperature.Last() >= 23.5 && temperature.All(t => t < 40), string.Join(" ", temperature));
                var plot = Rig.Find<ScottPlot.FormsPlot>(form).Single().Plot;
                Assert.True(plot.GetPlottables().OfType<ScottPlot.Plottable.DataLogger>().First().Count >= 4);
            }
        }

        [Fact]
        public void VarioViewMergesLogsAndSavesTableAndChart()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string a = Path.Combine(dir, "a.txt"), b = Path.Combine(dir, "b.txt");
            var t0 = new DateTime(2026, 12, 1, 8, 0, 0);
            File.WriteAllLines(a, new[] { "Zeitstempel;Temperatur [°C]", $"{t0};{20.5}", $"{t0.AddMinutes(2)};{21.5}" });
            File.WriteAllLines(b, new[] { "Zeitstempel;Druck [bar]", $"{t0.AddMinutes(1)};{1.5}" });
            var form = VarioViewForm.Instance;
            Rig.Show(form);
            var menu = Rig.Find<MenuStrip>(form).Single().Items.Cast<ToolStripMenuItem>().Single().DropDownItems.Cast<ToolStripItem>().ToList();

            Rig.Choosing($"\"{a}\" \"{b}\"", () => menu.Single(i => i.Name == "öffnenToolStripMenuItem").PerformClick());
            var grid = Rig.Find<DataGridView>(form).Single();
            Assert.Equal(new[] { "Zeitstempel", "Temperatur [°C]", "Druck [bar]" }, grid.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText));
            Assert.Equal($"{1.5}", grid[2, 1].Value);
            var plottables = Rig.Find<ScottPlot.FormsPlot>(form).Single().Plot.GetPlottables();
            Assert.Equal(2, plottables.OfType<ScottPlot.Plottable.ScatterPlot>().Count());

            string merged = Path.Combine(dir, "merged.csv"), picture = Path.Combine(dir, "chart.png");
            Rig.Choosing(merged, () => menu.Single(i => i.Name == "zusammenfügenundspeichernToolStripMenuItem").PerformClick());
            Assert.Equal(4, File.ReadAllLines(merged).Length);
            Rig.Choosing(picture, () => menu.Single(i => i.Name == "exportPictureToolStripMenuItem").PerformClick());
            Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, File.ReadAllBytes(picture).Take(4));
        }
    }
}
