/*
 * Driver for devices that speak the AD232 protocol on a serial port. The code holds no description
 * of that wire protocol, so every device operation throws NotImplementedException; a Ping then
 * finds no device and the scan goes on.
 */
using MiveTra.IO;
using MiveTra.Utils;
using System;

namespace TordeTix.IO
{
    public class DeviceDriverAd232 : DeviceDriverSerial
    {
        private const string NotImplemented = "Das AD232-Protokoll ist nicht implementiert.";

        public DeviceDriverAd232(AdSerialPort port) : base(port) { }

        public override Version ReadSlaveVersion() => throw new NotImplementedException(NotImplemented);
        public override uint ReadSerialNumber() => throw new NotImplementedException(NotImplemented);
        public override string ReadSlaveId() => throw new NotImplementedException(NotImplemented);
        public override double Read(ushort startadress, DataTypes desired_type) => throw new NotImplementedException(NotImplemented);
        public override void Write(ushort startadress, DataTypes desired_type, double data) => throw new NotImplementedException(NotImplemented);
        public override string ReadString(ushort startadress, ushort stringLen) => throw new NotImplementedException(NotImplemented);
        public override void WriteString(ushort startadress, ushort stringLen, string data) => throw new NotImplementedException(NotImplemented);
        public override int[] ReadRtc(ushort startadress) => throw new NotImplementedException(NotImplemented);
        public override void WriteRtc(ushort startadress, int[] datetime) => throw new NotImplementedException(NotImplemented);
        public override string CallBootLoader() => throw new NotImplementedException(NotImplemented);
        public override void ResetDevice() => throw new NotImplementedException(NotImplemented);
        public override void SetFactorySettings() => throw new NotImplementedException(NotImplemented);
    }
}
