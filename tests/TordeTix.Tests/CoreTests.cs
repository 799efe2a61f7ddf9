/*
 * Runs the catalogue, device files, editors, settings and PDF export against the test data, with
 * no device attached. XmlDeviceFile is loaded straight from the file that XmlHeaderFile resolves
 * for an id, then changed through its typed accessors, its script, its save or an editor. The
 * shared DeviceManager singleton is moved back to its start state before each test that opens
 * files through it. The editor and PDF checks expect comma decimals, such as "0,0" and "-2,5", and
 * dotted dates.
 */
using MiveTra.Interfaces;
using MiveTraControls;
using System;
using System.IO;
using System.Linq;
using TordeTix.App;
using TordeTix.IO;
using TordeTix.Xml;
using Xunit;

namespace TordeTix.Tests
{
    /// <summary>
    /// Tests in the same xUnit collection never run in parallel. Every test here and in
    /// DeviceJobTests drives the one DeviceManager.Instance and the static settings, so they must
    /// share this collection.
    /// </summary>
    [Collection("DeviceManager")]
    public class CoreTests
    {
        public CoreTests() => Rig.ProgramCulture();

        /// <summary>
        /// A device's file id is "file_" plus its device id, so "tx10" resolves to the catalogue
        /// entry "file_tx10".
        /// </summary>
        static string DeviceFilePath(string id) => XmlHeaderFile.Instance.GetFullDeviceFilename("file_" + id);

        [Fact]
        public void DeviceFileLoadsAndRunsItsScript()
        {
            var file = new XmlDeviceFile(DeviceFilePath("tx10"), "tx10");
            Assert.Equal("TX 10", file.Label);
            Assert.Equal("tx10.xml", file.FileName);
            // The firmware link points at the same local prefix that the update server uses by
            // default.
            Assert.Equal(new Uri("http://127.0.0.1:8765/firmware/tx10.zip"), file.FirmwareUri.Single());
            // The range's onchange script clamps the alarm limit (°C) to the range's upper end
            // (tenths of °C); a higher end leaves it.
            var range = file.ScalarRange("p_range");
            var limit = file.Scalar("p_alarm_limit");
            // Range values are in tenths of °C. So 600 gives a limit of 60 and 75 gives 7.5, while
            // 900 (90 °C) lies above 60 and leaves the limit as it was.
            range.Value1 = 600;
            Assert.Equal(60, limit.Value);
            range.Value1 = 900;
            Assert.Equal(60, limit.Value);
            range.Value1 = 75;
            Assert.Equal(7.5, limit.Value);
            // Changes made by the script mark the file as changed, just as direct edits do.
            Assert.Equal(Utils.AppStrings.FileChanged, file.Changed);
            // A node of another variant is hidden, and the group sizes leave it out.
            Assert.False(file.ParameterTree.Group("g_input").Childs.Single(n => n.Id == "p_special").IsInVariants());
            // p_special is left out of both the read size and the write size. So the group counts
            // only the four visible members: 2 + 4 + 2 + 12 = 20.
            Assert.Equal(2 + 4 + 2 + 12, file.ParameterTree.Group("g_input").GetReadSize());
            Assert.Equal(2 + 4 + 2 + 12, file.ParameterTree.Group("g_input").GetWriteSize());
            // A table without values loads as an empty table.
            string bare = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xml");
            // Copies the tx10 template with the p_lin table's value attribute removed, so the
            // table has only its definition.
            File.WriteAllText(bare, File.ReadAllText(DeviceFilePath("tx10")).Replace("value=\"0;0|500;480|1000;1000\" ", ""));
            Assert.Equal(0, new XmlDeviceFile(bare, "tx10").Table("p_lin").RowCount);
        }

        [Fact]
        public void SavedParameterFileOpensBackThroughDeviceManager()
        {
            var file = new XmlDeviceFile(DeviceFilePath("tx10"), "tx10");
            file.Scalar("p_offset").Value = -25;
            file.List("p_unit").Value = 2;
            file.Table("p_lin")[1, 1] = 490;
            file.Check("p_alarms").Value = 5;
            // The tag holds &, ', < and >. This checks that the saved XML escapes them and that
            // they come back unchanged on reload.
            file.String("p_tag").Value = "A&B's <7>";
            string saved = Path.Combine(PathSettings.DocumentsPath, "tx10_saved.xml");
            file.Save(saved);
            // The parameter group holds the parameters alone, not the signals and functions.
            Assert.DoesNotContain("s_temperature", File.ReadAllText(saved));

            var manager = DeviceManager.Instance;
            Rig.GuardSignalForm();
            // Resets the shared manager so that opening the file starts from the start state,
            // whatever an earlier test left behind.
            manager.Transition(new Transition(null, manager.DeviceManagerStateStart));
            manager.OpenFileFromFilesystem(saved);

            Assert.Equal("DeviceManagerStateFile", manager.CurrentState.GetType().Name);
            var opened = (XmlDeviceFile)manager.DeviceFile;
            Assert.Equal(-25, opened.Scalar("p_offset").Value);
            Assert.Equal(2, opened.List("p_unit").Value);
            Assert.Equal(490, opened.Table("p_lin")[1, 1]);
            Assert.Equal(5, opened.Check("p_alarms").Value);
            Assert.Equal("A&B's <7>", opened.String("p_tag").Value);
        }

        [Fact]
        public void ChosenDeviceOfEachGroupOpensItsTemplate()
        {
            var manager = DeviceManager.Instance;
            Rig.GuardSignalForm();
            manager.Transition(new Transition(null, manager.DeviceManagerStateStart));
            // Takes the first device of each catalogue group, so every group's template is opened
            // once in turn.
            foreach (var device in XmlHeaderFile.Instance.DeviceTree.Select(g => g.DeviceList.First()))
            {
                // As the device tree's OK ("Auswählen") opens the chosen device.
                manager.OpenFileFromTemplate(XmlHeaderFile.Instance.GetFullDeviceFilename(device.FileId), device.Id);
                Assert.Equal("DeviceManagerStateFile", Rig.State);
                Assert.Equal(device.Label, manager.DeviceFile.Label);
                Assert.True(manager.DeviceFile.ParameterTree.Childs.Count > 0);
            }
        }

        [Fact]
        public void EditorsShowTheNodesValuesAndSaveWhatIsTyped()
        {
            var file = new XmlDeviceFile(DeviceFilePath("tx10"), "tx10");
            var tx20 = new XmlDeviceFile(DeviceFilePath("tx20"), "tx20");
            // Types into the editor's text boxes and saves, as DataTreeViewForm's OK does.
            void Edit(BaseEditControl editor, string[] shown, params string[] typed)
            {
                var boxes = Rig.Find<System.Windows.Forms.TextBox>(editor).ToList();
                Assert.Equal(shown, boxes.Select(b => b.Text));
                for (int i = 0; i < typed.Length; i++)
                    boxes[i].Text = typed[i];
                editor.Save();
            }
            // The offset is stored in tenths. The editor shows raw 0 as "0,0", and typing "-2,5"
            // stores -25.
            Edit(new ScalarEditControl(file.Scalar("p_offset"), null), new[] { "0,0" }, "-2,5");
            Assert.Equal(-25, file.Scalar("p_offset").Value);
            // Both ends are in tenths: "5,0" becomes 50 and "60,0" becomes 600.
            Edit(new ScalarRangeEditControl(file.ScalarRange("p_range"), null), new[] { "0,0", "100,0" }, "5,0", "60,0");
            Assert.Equal((50.0, 600.0), (file.ScalarRange("p_range").Value0, file.ScalarRange("p_range").Value1));
            Edit(new StringEditControl(file.String("p_tag"), null), new[] { "TAG-1" }, "PUMPE");
            Assert.Equal("PUMPE", file.String("p_tag").Value);
            Edit(new TimestampEditControl(file.Timestamp("p_calibrated"), null), new[] { "01.01.1970 00:00:00" }, "01.01.2026 00:00:00");
            // The timestamp is stored as seconds from the editor's zero point, "01.01.1970
            // 00:00:00". The typed time becomes 1767225600.
            Assert.Equal(1767225600u, file.Timestamp("p_calibrated").Value);
            var clock = (IDateTimeRtcParNode)file.ParameterTree.Group("g_clock").Childs[0];
            Edit(new DateTimeRtcEditControl(clock, null), new[] { "01.01.2026 12:00:00" }, "24.12.2026 18:30:00");
            // The clock value is an array in the order day, month, year, hour, minute, second.
            Assert.Equal(new[] { 24, 12, 2026, 18, 30, 0 }, clock.Value);
            var note = (IDocParNode)file.DocTree.Group("g_notes").Childs[1];
            Edit(new DocEditControl(note, null), new[] { "" }, "Kessel 7");
            Assert.Equal("Kessel 7", note.Value);
            Edit(new Ip4EditControl(tx20.Ip4("p_ip"), null), new[] { "192.168.1.10" }, "10.77.0.2");
            Assert.Equal(0x0A4D0002u, tx20.Ip4("p_ip").Value);

            var unit = new ListEditControl(file.List("p_unit"), null);
            var combo = Rig.Find<System.Windows.Forms.ComboBox>(unit).Single();
            Assert.Equal(("°C", 0), (combo.Text, combo.SelectedIndex));
            combo.SelectedIndex = 2;
            unit.Save();
            Assert.Equal(2, file.List("p_unit").Value);
            var alarms = new CheckEditControl(file.Check("p_alarms"), null);
            var checks = Rig.Find<System.Windows.Forms.CheckedListBox>(alarms).Single();
            Assert.Equal(new[] { 0 }, checks.CheckedIndices.Cast<int>());
            checks.SetItemChecked(2, true);
            alarms.Save();
            // The check value is a bit mask. Index 0 (bit value 1) is checked at the start, and
            // checking index 2 adds 4, so the value becomes 5.
            Assert.Equal(5, file.Check("p_alarms").Value);
            var lin = new TableEditControl(file.Table("p_lin"), null);
            var grid = Rig.Find<System.Windows.Forms.DataGridView>(lin).Single();
            // DataGridView indexes as [column, row], while the table indexes as [row, column]. Row
            // 1 of "0;0|500;480|1000;1000" is therefore 500 and 480.
            Assert.Equal(("500", "480"), (grid[0, 1].Value, grid[1, 1].Value));
            grid[1, 1].Value = "490";
            lin.Save();
            Assert.Equal(490, file.Table("p_lin")[1, 1]);
        }

        [Fact]
        public void SettingsAreReadAndWritten()
        {
            var settings = XmlAppSettings.Instance;
            // The old interface and address are kept so the last lines can restore the settings
            // file for later tests.
            int oldInterface = settings.CommunicationInterface;
            byte oldAddress = settings.SlaveAddress;
            settings.SlaveAddress = 7;
            settings.CommunicationInterface = (int)CommunicationInterface.Net;
            // A language change survives a later save of the other settings.
            XmlAppSettings.LanguageIdx = 1;
            settings.Save();
            string written = File.ReadAllText(PathSettings.SettingsFilename);
            // The static language index is set back to 0 only after the save. The written text
            // still has to hold 1.
            XmlAppSettings.LanguageIdx = 0;
            Assert.Contains("id=\"setting_language\" type=\"u16\" value=\"1\"", written);
            // The settings file has the device file format, so it is read back as an XmlDeviceFile
            // with an empty id.
            var reread = new XmlDeviceFile(PathSettings.SettingsFilename, "");
            Assert.Equal(7, reread.Scalar("setting_slave_address").Value);
            Assert.Equal("Gateway (NET)", ((XmlListParNode)reread.List("setting_communication_interface")).SelectedListlabel);
            settings.SlaveAddress = oldAddress;
            settings.CommunicationInterface = oldInterface;
            settings.Save();
        }

        [Fact]
        public void CatalogueFindsDevicesAndMakesDriversForItsSettings()
        {
            var header = XmlHeaderFile.Instance;
            Assert.Equal("tx20", header.GetDeviceByFwId("TX20-V2.0").Id);
            // A firmware id that no device matches gives null rather than an exception.
            Assert.Null(header.GetDeviceByFwId("XY99"));
            Assert.Equal(new[] { "Temperatur", "Druck" }, header.DeviceTree.Select(g => ((XmlDeviceGroup)g).Label));
            Assert.Equal(2, header.SerialSettingList.Count);
            // An unknown file id throws instead of returning a path.
            Assert.Throws<FileNotFoundException>(() => header.GetFullDeviceFilename("file_none"));
            // A setting's protocol name makes its driver.
            Assert.IsType<DeviceDriverModbusRtu>(DeviceManager.CreateModbusSerialDriver("/dev/ttyS0", header.SerialSettingList[0]));
            // A bare serialsetting element that has nothing but a protocol attribute is enough to
            // choose the driver class.
            var ad232 = new System.Xml.XmlDocument().CreateElement("serialsetting");
            ad232.SetAttribute("protocol", "ad232");
            Assert.IsType<DeviceDriverAd232>(DeviceManager.CreateModbusSerialDriver("/dev/ttyS0", new XmlSerialSettings(ad232)));
        }

        [Fact]
        public void PdfHoldsTheDocumentationLineByLine()
        {
            var file = new XmlDeviceFile(DeviceFilePath("tx10"), "tx10");
            file.Scalar("p_offset").Value = -25;
            file.Table("p_lin")[1, 1] = 490;
            string pdf = Pdf.WriteDeviceFile(file);
            // Runs the external pdftotext with -layout and "-", so the page text keeps its line
            // layout and goes to standard output.
            var extract = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("pdftotext", $"-layout {pdf} -") { UseShellExecute = false, RedirectStandardOutput = true });
            // Lines are trimmed, so layout padding does not affect the exact-match Contains
            // checks.
            string[] lines = extract.StandardOutput.ReadToEnd().Split('\n').Select(l => l.Trim()).ToArray();
            Assert.Contains("Offset: -2,5°C", lines);
            Assert.Contains("°C; °C", lines);
            // Table rows are labelled from 1. The edited row index 1 appears as "2: 500; 490".
            Assert.Contains("2: 500; 490", lines);
        }
    }
}
