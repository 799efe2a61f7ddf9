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
        static string DeviceFilePath(string id) => XmlHeaderFile.Instance.GetFullDeviceFilename("file_" + id);

        [Fact]
        public void DeviceFileLoadsAndRunsItsScript()
        {
            var file = new XmlDeviceFile(DeviceFilePath("tx10"), "tx10");
            Assert.Equal("TX 10", file.Label);
            Assert.Equal("tx10.xml", file.FileName);
            Assert.Equal(new Uri("http://127.0.0.1:8765/firmware/tx10.zip"), file.FirmwareUri.Single());
            // The range's onchange script clamps the alarm limit to the range's upper end.
            file.ScalarRange("p_range").Value1 = 50;
            Assert.Equal(50, file.Scalar("p_alarm_limit").Value);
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
        public void PdfHoldsTheDocumentation()
        {
            var file = new XmlDeviceFile(DeviceFilePath("tx20"), "tx20");
            string pdf = Pdf.WriteDeviceFile(file);
            byte[] bytes = File.ReadAllBytes(pdf);
            Assert.Equal("%PDF", System.Text.Encoding.ASCII.GetString(bytes, 0, 4));
            Assert.True(bytes.Length > 1000);
        }
    }
}
