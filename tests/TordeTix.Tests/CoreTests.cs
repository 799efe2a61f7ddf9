using MiveTra.Interfaces;
using System;
using System.IO;
using System.Linq;
using TordeTix.App;
using TordeTix.IO;
using TordeTix.Xml;
using Xunit;

namespace TordeTix.Tests
{
    [Collection("DeviceManager")]
    public class CoreTests
    {
        public CoreTests() => Rig.ProgramCulture();

        static string DeviceFilePath(string id) => XmlHeaderFile.Instance.GetFullDeviceFilename("file_" + id);

        [Fact]
        public void DeviceFileLoadsAndRunsItsScript()
        {
            var file = new XmlDeviceFile(DeviceFilePath("tx10"), "tx10");
            Assert.Equal("TX 10", file.Label);
            Assert.Equal("tx10.xml", file.FileName);
            Assert.Equal(new Uri("http://127.0.0.1:8765/firmware/tx10.zip"), file.FirmwareUri.Single());
            // The range's onchange script clamps the alarm limit (°C) to the range's upper end
            // (tenths of °C); a higher end leaves it.
            var range = file.ScalarRange("p_range");
            var limit = file.Scalar("p_alarm_limit");
            range.Value1 = 600;
            Assert.Equal(60, limit.Value);
            range.Value1 = 900;
            Assert.Equal(60, limit.Value);
            range.Value1 = 75;
            Assert.Equal(7.5, limit.Value);
            Assert.Equal(Utils.AppStrings.FileChanged, file.Changed);
            // A node of another variant is hidden, the group sizes count only read nodes.
            Assert.False(file.ParameterTree.Group("g_input").Childs.Single(n => n.Id == "p_special").IsInVariants());
            Assert.Equal(2 + 4 + 2 + 12, file.ParameterTree.Group("g_input").GetReadSize() - 2);
        }

        [Fact]
        public void SavedParameterFileOpensBackThroughDeviceManager()
        {
            var file = new XmlDeviceFile(DeviceFilePath("tx10"), "tx10");
            file.Scalar("p_offset").Value = -25;
            file.List("p_unit").Value = 2;
            file.Table("p_lin")[1, 1] = 490;
            file.Check("p_alarms").Value = 5;
            string saved = Path.Combine(PathSettings.DocumentsPath, "tx10_saved.xml");
            file.Save(saved);

            var manager = DeviceManager.Instance;
            Rig.GuardSignalForm();
            manager.Transition(new Transition(null, manager.DeviceManagerStateStart));
            manager.OpenFileFromFilesystem(saved);

            Assert.Equal("DeviceManagerStateFile", manager.CurrentState.GetType().Name);
            var opened = (XmlDeviceFile)manager.DeviceFile;
            Assert.Equal(-25, opened.Scalar("p_offset").Value);
            Assert.Equal(2, opened.List("p_unit").Value);
            Assert.Equal(490, opened.Table("p_lin")[1, 1]);
            Assert.Equal(5, opened.Check("p_alarms").Value);
        }

        [Fact]
        public void SettingsAreReadAndWritten()
        {
            var settings = XmlAppSettings.Instance;
            int oldInterface = settings.CommunicationInterface;
            byte oldAddress = settings.SlaveAddress;
            settings.SlaveAddress = 7;
            settings.CommunicationInterface = (int)CommunicationInterface.Net;
            settings.Save();
            var reread = new XmlDeviceFile(PathSettings.SettingsFilename, "");
            Assert.Equal(7, reread.Scalar("setting_slave_address").Value);
            Assert.Equal("Gateway (NET)", ((XmlListParNode)reread.List("setting_communication_interface")).SelectedListlabel);
            settings.SlaveAddress = oldAddress;
            settings.CommunicationInterface = oldInterface;
            settings.Save();
        }

        [Fact]
        public void CatalogueFindsDevicesByFirmwareId()
        {
            var header = XmlHeaderFile.Instance;
            Assert.Equal("tx20", header.GetDeviceByFwId("TX20-V2.0").Id);
            Assert.Null(header.GetDeviceByFwId("XY99"));
            Assert.Equal(new[] { "Temperatur", "Druck" }, header.DeviceTree.Select(g => ((XmlDeviceGroup)g).Label));
            Assert.Equal(2, header.SerialSettingList.Count);
            Assert.Throws<FileNotFoundException>(() => header.GetFullDeviceFilename("file_none"));
        }

        [Fact]
        public void PdfHoldsTheDocumentationLineByLine()
        {
            var file = new XmlDeviceFile(DeviceFilePath("tx10"), "tx10");
            file.Scalar("p_offset").Value = -25;
            file.Table("p_lin")[1, 1] = 490;
            string pdf = Pdf.WriteDeviceFile(file);
            var extract = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("pdftotext", $"-layout {pdf} -") { UseShellExecute = false, RedirectStandardOutput = true });
            string[] lines = extract.StandardOutput.ReadToEnd().Split('\n').Select(l => l.Trim()).ToArray();
            Assert.Contains("Offset: -2,5°C", lines);
            Assert.Contains("°C; °C", lines);
            Assert.Contains("2: 500; 490", lines);
        }
    }
}
