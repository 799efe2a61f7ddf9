/*
 * The serial ports of this machine, rescanned on request. A port behind an FTDI adapter carries
 * the adapter's details in FtdiInfo.
 */
using MiveTra.IO;
using System.Collections.Generic;
using System.IO.Ports;

namespace TordeTix.IO
{
    public static class PortManager
    {
        public static List<AdSerialPort> Ports { get; } = new List<AdSerialPort>();

        public static void RescanPorts()
        {
            Ports.Clear();
            foreach (string name in SerialPort.GetPortNames())
            {
                string info = "";
                Ftdi.IsFtdiPort(name, ref info);
                Ports.Add(new AdSerialPort(name) { FtdiInfo = info });
            }
        }
    }

    /// <summary>
    /// The values of the list "setting_communication_interface" in the settings file.
    /// </summary>
    public enum CommunicationInterface
    {
        Com = 0,
        Lan = 1,
        Net = 2,
    }

    /// <summary>
    /// Holding registers of the device's identity and commands.
    /// </summary>
    public enum EepromReg : ushort
    {
        ResetDevice = 49102,
        SetFactorySettings = 49104,
        SerStrStart = 49105,
        SerBinStart = 49117,
        FirmwareVersion = 49119,
    }
}
