/*
 * Runs connection search, reading, writing and the device functions of the shared DeviceManager
 * against simulated devices that Rig starts. Each test opens a Rig in a using block, adds a serial
 * or network device, and connects through Rig.Connect with one interface. It then drives
 * StartTransmit or the function form's buttons. Values are seeded or checked straight through the
 * manager's DeviceDriver by register number and data type. Once a Rig is disposed, no device
 * answers, and several tests check the fallback states that follow.
 */
using MiveTra.Interfaces;
using MiveTra.Utils;
using System;
using System.IO;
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
    public class DeviceJobTests
    {
        public DeviceJobTests() => Rig.ProgramCulture();

        static DeviceManager Manager => DeviceManager.Instance;
        /// <summary>
        /// This property hides System.IO.File inside the class, so file-system calls here must
        /// spell System.IO.File out.
        /// </summary>
        static XmlDeviceFile File => (XmlDeviceFile)Manager.DeviceFile;

        [Fact]
        public void SearchOnComFindsTheDeviceAndFallsBackWithoutAnswer()
        {
            using (var rig = new Rig())
            {
                // Returns the port name of the simulated device. The connection info and the
                // diagnose text must both name it.
                string port = rig.SerialDevice("TX10");
                Rig.Connect(CommunicationInterface.Com);
                Assert.Equal("DeviceManagerStateConnected", Rig.State);
                Assert.Equal("TX 10", Manager.DeviceFile.Label);
                Assert.Equal("TX10-V1.1", Manager.DeviceDriver.SlaveId);
                Assert.Equal(4711u, Manager.DeviceDriver.SerialNumber);
                Assert.Contains(port, Manager.DeviceDriver.ConnectionInfo);
                Assert.Contains(port, Manager.Diagnose());

                // A port that cannot be opened, listed before the device's line (the newest first),
                // does not end the search when the first device found is enough.
                System.Diagnostics.Process.Start("ln", "-sf /nonexistent /dev/ttyUSB99").WaitForExit();
                try
                {
                    // With a full port scan turned off, the search may stop at the first device it
                    // finds, even after the broken port has failed.
                    XmlAppSettings.Instance.ScanAllPorts = false;
                    Manager.Transition(new Transition(null, Manager.DeviceManagerStateStart));
                    Manager.Search();
                    Assert.Equal("DeviceManagerStateConnected", Rig.State);
                }
                finally
                {
                    // The link is removed even when an assertion above fails, so later tests do
                    // not see the broken port.
                    System.IO.File.Delete("/dev/ttyUSB99");
                }
            }
            // No device answers: a loaded file keeps file mode, without one the search ends at start.
            Manager.Search();
            Assert.Equal("DeviceManagerStateFile", Rig.State);
            Manager.DeviceFile = null;
            Rig.Connect(CommunicationInterface.Com);
            Assert.Equal("DeviceManagerStateStart", Rig.State);
        }

        /// <summary>
        /// Gerät lesen and Gerät schreiben over Modbus TCP: the file takes the device's registers,
        /// the device takes the edited values.
        /// </summary>
        static void ReadAndWriteOverTcp()
        {
            var driver = Manager.DeviceDriver;
            // Registers are set on the device before the read, so the file values checked below
            // can only come from it.
            driver.Write(106, DataTypes.u16, 25);
            driver.Write(140, DataTypes.ip4, 0x0A4D0002);
            Manager.StartTransmit(TransmitRequest.Read);
            // The error report is the assertion message, so a failed transfer shows its causes.
            Assert.True("DeviceManagerStateConnected" == Rig.State, string.Join("\n", Manager.ErrorReport));
            Assert.Equal(AppStrings.Synchronized, Manager.DeviceFile.Synchronized);
            Assert.Equal(25, File.Scalar("p_damping").Value);
            Assert.Equal(0x0A4D0002u, File.Ip4("p_ip").Value);

            File.Scalar("p_port").Value = 5020;
            File.List("p_unit").Value = 2;
            Manager.StartTransmit(TransmitRequest.Write);
            Assert.True("DeviceManagerStateConnected" == Rig.State, string.Join("\n", Manager.ErrorReport));
            // Read returns a double, so the values are compared as 5020.0 and 2.0. Registers 142
            // and 103 back p_port and p_unit.
            Assert.Equal((5020.0, 2.0), (driver.Read(142, DataTypes.u16), driver.Read(103, DataTypes.u16)));
        }

        [Fact]
        public void SearchReadAndWriteOnLanAndViaGateway()
        {
            // Declared outside the using blocks, so the form can still be used after the second
            // Rig has ended and the device is gone.
            DeviceFunctionForm functions;
            using (var rig = new Rig())
            {
                rig.NetworkDevice("TX20", "device");
                Rig.Connect(CommunicationInterface.Lan);
                Assert.Equal("DeviceManagerStateConnected", Rig.State);
                Assert.Equal("TX 20", Manager.DeviceFile.Label);
                Assert.Contains("10.77.0.2", Manager.DeviceDriver.ToString());
                ReadAndWriteOverTcp();
                // A gateway is not a device of the LAN search.
                Rig.Connect(CommunicationInterface.Net);
                // A LAN-only device is not found by the gateway search, so the loaded file leaves
                // the manager in file mode.
                Assert.Equal("DeviceManagerStateFile", Rig.State);
            }
            using (var rig = new Rig())
            {
                rig.NetworkDevice("TX20", "gateway");
                functions = DeviceFunctionForm.Instance;
                // The file is cleared so that the device found through the gateway must supply the
                // device file.
                Manager.DeviceFile = null;
                Rig.Connect(CommunicationInterface.Net);
                Assert.Equal("DeviceManagerStateConnected", Rig.State);
                Assert.Equal("TX20-V1.1", Manager.DeviceDriver.SlaveId);
                ReadAndWriteOverTcp();
            }
            // The device is gone: the factory settings fail and say so.
            Rig.Show(functions);
            var messages = Rig.Find<TextBox>(functions).Single();
            int shown = messages.Text.Length;
            Rig.Answering(DialogResult.OK, () => Rig.Find<MiveTra.Controls.GroupButton>(functions).Single(b => b.Text == AppStrings.FactorySettings).PerformClick());
            // Only the text added by this click is checked, from the length the message box had
            // before.
            string added = messages.Text.Substring(shown);
            Assert.NotEmpty(added);
            Assert.DoesNotContain(AppStrings.DeviceSetToFactorySettingsDone, added);
        }

        [Fact]
        public void ReadDeviceFillsEveryNodeKindAndReportsFaults()
        {
            using (var rig = new Rig())
            {
                // Leaves register 104 unheld. Reading it returns Modbus exception code 2, Illegal
                // Data Address, on function 0x83, which is read holding registers (0x03) with the
                // error bit 0x80 set.
                rig.SerialDevice("TX10", "--unheld 104");
                Rig.Connect(CommunicationInterface.Com);
                var driver = Manager.DeviceDriver;
                driver.Write(100, DataTypes.s16, -25);
                driver.Write(101, DataTypes.s16, 50);
                driver.Write(102, DataTypes.s16, 900);
                driver.Write(103, DataTypes.u16, 1);
                driver.Write(105, DataTypes.single, 42.5);
                driver.Write(112, DataTypes.s16, 470);
                driver.WriteString(120, 12, "KESSEL-7");
                driver.Write(130, DataTypes.timestamp, 1767225600);
                int progress = 0;
                // Keeps the last progress value reported during the read.
                EventHandler<MiveTra.Events.ProgressEventArgs> count = (s, e) => progress = e.Progress.Value;
                Manager.ProgressChanged += count;
                Manager.StartTransmit(TransmitRequest.Read);
                Manager.ProgressChanged -= count;

                Assert.Equal(-25, File.Scalar("p_offset").Value);
                Assert.Equal((50, 900), (File.ScalarRange("p_range").Value0, File.ScalarRange("p_range").Value1));
                Assert.Equal(1, File.List("p_unit").Value);
                // Register 112 fills row 1, column 0. Together with register 115 for [2,1] in the
                // write test, this fits two registers per table row.
                Assert.Equal(470, File.Table("p_lin")[1, 0]);
                Assert.Equal("KESSEL-7", File.String("p_tag").Value);
                Assert.Equal(1767225600u, File.Timestamp("p_calibrated").Value);
                // The exception reply for the alarms is reported; the read goes on behind it.
                Assert.Equal(42.5, File.Scalar("p_alarm_limit").Value);
                Assert.Contains(Manager.ErrorReport, r => r.StartsWith("SlaveException[Code='2', Function='0x83'"));
                Assert.Equal(AppStrings.NotSynchronized, Manager.DeviceFile.Synchronized);
                Assert.Equal(File.ParameterTree.GetReadSize() - 2, progress);
                // A read with any fault leaves the file not synchronized and falls back to file
                // mode.
                Assert.Equal("DeviceManagerStateFile", Rig.State);
            }
        }

        [Fact]
        public void ReadDeviceSynchronizesTheClockOrAbortsOnTimeout()
        {
            using (var rig = new Rig())
            {
                rig.SerialDevice("TX10");
                Rig.Connect(CommunicationInterface.Com);
                // Sets the device clock through the driver, so the read has to bring this exact
                // value into the g_clock node.
                Manager.DeviceDriver.WriteRtc(150, new[] { 24, 12, 2026, 18, 30, 0 });
                Manager.StartTransmit(TransmitRequest.Read);
                Assert.True("DeviceManagerStateConnected" == Rig.State, string.Join("\n", Manager.ErrorReport));
                Assert.Equal(AppStrings.Synchronized, Manager.DeviceFile.Synchronized);
                Assert.Equal(new[] { 24, 12, 2026, 18, 30, 0 }, ((IDateTimeRtcParNode)File.ParameterTree.Group("g_clock").Childs[0]).Value);
            }
            using (var rig = new Rig())
            {
                // The device never answers register 150. The clock read times out, and the
                // transfer ends in file mode with a TimeoutException as the last error.
                rig.SerialDevice("TX10", "--silent 150");
                Rig.Connect(CommunicationInterface.Com);
                Manager.StartTransmit(TransmitRequest.Read);
                Assert.StartsWith("TimeoutException", Manager.ErrorReport.Last());
                Assert.Equal("DeviceManagerStateFile", Rig.State);
            }
        }

        [Fact]
        public void WriteDeviceSendsValuesAndSkipsDisabledGroups()
        {
            using (var rig = new Rig())
            {
                rig.SerialDevice("TX10");
                Rig.Connect(CommunicationInterface.Com);
                File.Scalar("p_offset").Value = 33;
                File.String("p_tag").Value = "PUMPE";
                File.Table("p_lin")[2, 1] = 990;
                File.Scalar("p_alarm_limit").Value = 12.5;
                // Disabling g_alarm keeps the 12.5 limit from being sent, so register 105 keeps
                // its initial 0.
                File.ParameterTree.Group("g_alarm").Enable = false;
                Manager.StartTransmit(TransmitRequest.Write);

                var driver = Manager.DeviceDriver;
                Assert.Equal("DeviceManagerStateConnected", Rig.State);
                Assert.Equal(AppStrings.Synchronized, Manager.DeviceFile.Synchronized);
                Assert.Equal(33, driver.Read(100, DataTypes.s16));
                Assert.Equal("PUMPE", driver.ReadString(120, 12));
                // Row 2, column 1 of p_lin is written to register 115.
                Assert.Equal(990, driver.Read(115, DataTypes.s16));
                Assert.Equal(0, driver.Read(105, DataTypes.single));
            }
        }

        [Fact]
        public void DeviceFunctionsResetRestoreInformAndDisconnect()
        {
            using (var rig = new Rig())
            {
                rig.SerialDevice("TX10");
                var form = DeviceFunctionForm.Instance;
                Rig.Connect(CommunicationInterface.Com);
                Rig.Show(form);
                MiveTra.Controls.GroupButton Button(string text) => Rig.Find<MiveTra.Controls.GroupButton>(form).Single(b => b.Text == text);
                var driver = Manager.DeviceDriver;
                driver.Write(100, DataTypes.s16, 77);

                // Answering returns the texts of the dialogs it answered. Here exactly one
                // question must be asked.
                var asked = Rig.Answering(DialogResult.OK, () => Button(AppStrings.FactorySettings).PerformClick());
                Assert.Contains(AppStrings.DeviceFactorySettingsQuestion, asked.Single());
                // After the factory reset, the offset register set to 77 above reads 0.
                Assert.Equal(0, driver.Read(100, DataTypes.s16));
                Rig.Answering(DialogResult.Cancel, () => Button(AppStrings.Reset).PerformClick());
                Rig.Answering(DialogResult.OK, () => Button(AppStrings.Reset).PerformClick());
                // Waits for the device to record the reset write before its output is checked.
                System.Threading.Thread.Sleep(300);
                // Exactly one reset write is logged. This proves the cancelled confirmation sent
                // nothing and the confirmed one sent a single write.
                Assert.Single(rig.Output, l => l == "write 49102 x1");
                Button(AppStrings.ExtendedInfos).PerformClick();
                string messages = Rig.Find<TextBox>(form).Single().Text;
                Assert.Contains(AppStrings.DeviceResetDone, messages);
                Assert.Contains("Firmware-ID: 'TX10-V1.1'", messages);
                Button(AppStrings.Disconnect).PerformClick();
                Assert.Equal("DeviceManagerStateFile", Rig.State);
                // After disconnecting, the device-only buttons are disabled, and Reset is checked
                // as one example.
                Assert.False(Button(AppStrings.Reset).Enabled);
            }
        }
    }
}
