using MiveTra.Interfaces;
using System;
using System.IO;
using System.Linq;
using TordeTix.IO;
using TordeTix.Xml;
using Xunit;

namespace TordeTix.Tests
{
    [Collection("DeviceManager")]
    public class DeviceJobTests
    {
        [Fact]
        public void SearchOnComFindsTheDeviceAndBuildsItsFile()
        {
            using (var rig = new Rig())
            {
                string port = rig.SerialDevice("TX10");
                Rig.Connect(CommunicationInterface.Com);
                Assert.Equal("DeviceManagerStateConnected", Rig.State);
                var manager = DeviceManager.Instance;
                Assert.Equal("TX 10", manager.DeviceFile.Label);
                Assert.Equal("TX10-V1.1", manager.DeviceDriver.SlaveId);
                Assert.Equal(4711u, manager.DeviceDriver.SerialNumber);
                Assert.Contains(port, manager.DeviceDriver.ConnectionInfo);
            }
        }
    }
}
