/*
 * Talks Modbus TCP to a device at EndPointInfo.RemoteEndPoint. Every single read or write opens a
 * fresh TcpClient from the local endpoint and closes it when the call ends, so no connection is
 * held between calls and IsOpen is always false. Typed values and strings use ModbusUtils for
 * register conversion and the same register addresses as the serial driver. Ping clears the
 * identity fields, reads slave id, version, serial number, OEM, on-time and loop-time, and then
 * refreshes ConnectionInfo from GetVerbose. Raw access, RTC and bootloader calls throw
 * NotImplementedException.
 */
using MiveTra.Interfaces;
using MiveTra.Net;
using MiveTra.Utils;
using NModbus;
using Serilog;
using System;
using System.Net.Sockets;
using System.Reflection;

namespace TordeTix.IO
{
    /// <summary>
    /// DeviceDriver for ModbusTcp
    /// </summary>
    public class DeviceDriverModbusTcp : BaseDeviceDriver, IDeviceDriverTcp
    {
        #region Fields

        /// <summary>
        /// One factory serves the whole driver lifetime; each call creates a new master from it on
        /// that call's own connection.
        /// </summary>
        private ModbusFactory factory;

        #endregion Fields

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="endpoint"></param>
        /// <param name="port"></param>
        public DeviceDriverModbusTcp(EndPointInfo endpoint, int port)
        {
            // The remote port is overwritten with the given number before GetVerbose runs, so
            // ConnectionInfo already shows it; CreateModbusIpDriver passes 502.
            EndPointInfo = endpoint;
            EndPointInfo.RemoteEndPoint.Port = port;
            factory = new ModbusFactory();
            this.ConnectionInfo = GetVerbose();
        }

        #region Properties

        /// <summary>
        /// EndPointInfo des Tcp/Ip-Ports
        /// </summary>
        public EndPointInfo EndPointInfo { get; set; }

        /// <summary>
        /// Bei Ip-Protokoll wird der Port grundsätzlich
        /// als nicht geöffnet angesehen.
        /// </summary>
        public override bool IsOpen => false;

        #endregion Properties

        /// <summary>
        /// Liest den Slaveversion
        /// </summary>
        /// <returns></returns>
        public override Version ReadSlaveVersion()
        {
            // Same packing as the serial driver: high byte is major, low byte is minor. Each of
            // these reads opens its own connection.
            ushort res = (ushort)Read((ushort)EepromReg.FirmwareVersion, DataTypes.u16);
            return new Version(res >> 8, res & 0xff);
        }

        /// <summary>
        /// Liest die Seriennummer
        /// </summary>
        /// <returns></returns>
        public override uint ReadSerialNumber()
        {
            return (uint)Read((ushort)EepromReg.SerBinStart, DataTypes.u32);
        }

        /// <summary>
        /// Bei Ip-Protokoll ist kein Öffnen nötig.
        /// </summary>
        public override void Open()
        {
        }

        /// <summary>
        /// Setzt die Verbindungsinfo zurück.
        /// </summary>
        public override void Close()
        {
            // Only ConnectionInfo is cleared; there is no socket to close because every call
            // disposes its own.
            ConnectionInfo = "";
        }

        /// <summary>
        /// Liest Register-Values vom Service.
        /// </summary>
        /// <param name="startadress"></param>
        /// <param name="desired_type"></param>
        /// <returns></returns>
        public override double Read(ushort startadress, DataTypes desired_type)
        {
            // The client is bound to LocalEndPoint before connecting. Connect and read failures
            // reach the caller unchanged, unlike in ReadString and Write.
            using (var client = new TcpClient(EndPointInfo.LocalEndPoint))
            {
                client.Connect(EndPointInfo.RemoteEndPoint);

                // Wie viele Register lesen?
                ushort register_count = ModbusUtils.GetNumberOfRegisters(desired_type);

                // modbus master deliver array of ushort - datatypes with more than 2 bytes will be splittet through the 16bit protocol 
                var master = factory.CreateMaster(client);

                ushort[] register_values = master.ReadHoldingRegisters(SlaveAddress, startadress, register_count);

                // converted value
                double value = ModbusUtils.ConvertRegistersToData(desired_type, register_values);

                // Returning inside the using block still disposes the client and closes the
                // connection.
                return value;
            }
        }

        /// <summary>
        /// Schreibt Register-Values im Service
        /// </summary>
        /// <param name="startadress"></param>
        /// <param name="desired_type"></param>
        /// <param name="data"></param>
        public override void Write(ushort startadress, DataTypes desired_type, double data)
        {
            // Every exception, including a failed connect, is logged and passed on to the caller.
            try
            {
                using (TcpClient tcpClient = new TcpClient(EndPointInfo.LocalEndPoint))
                {
                    tcpClient.Connect(EndPointInfo.RemoteEndPoint);

                    // Wie viele Register schreiben?
                    ushort register_count = ModbusUtils.GetNumberOfRegisters(desired_type);

                    // convert double value to unsigned short values of desired type, value will be splittet in smaller 16bit parts
                    ushort[] register_values = ModbusUtils.ConvertDataToRegisters(desired_type, data, 0);

                    // modbus master needs an array of ushort - datatypes with more than 2 bytes will be splittet through the 16bit protocol 
                    var master = factory.CreateMaster(tcpClient);
                    master.WriteMultipleRegisters(SlaveAddress, startadress, register_values);
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex, "DeviceDriverModbusTcp.Write");
                throw;
            }
        }

        /// <summary>
        /// Liest einen String aus dem Service.
        /// </summary>
        /// <param name="startadress"></param>
        /// <param name="stringLen"></param>
        /// <returns></returns>
        public override string ReadString(ushort startadress, ushort stringLen)
        {
            // Any failure is rethrown as a plain Exception whose message MessageUtils builds from
            // the method, startadress and the original exception; both catch blocks do the same.
            try
            {
                using (var client = new TcpClient(EndPointInfo.LocalEndPoint))
                {
                    client.Connect(EndPointInfo.RemoteEndPoint);

                    // Wie viele Register lesen?
                    ushort register_count = (ushort)(stringLen / 2);

                    // modbus master deliver array of ushort
                    var master = factory.CreateMaster(client);
                    // stringLen / 2 registers are read, so 12 characters read 6 registers and an
                    // odd length drops its last character.
                    ushort[] register_values = master.ReadHoldingRegisters(SlaveAddress, startadress, register_count);

                    // converted value
                    string value = ModbusUtils.ConvertModbusRegistersToString(register_values);

                    return value;
                }
            }
            catch (SocketException ex)
            {
                throw new Exception(MessageUtils.BuildMessage(MethodBase.GetCurrentMethod(), new { startadress }, ex));
            }
            catch (Exception ex)
            {
                throw new Exception(MessageUtils.BuildMessage(MethodBase.GetCurrentMethod(), new { startadress }, ex));
            }
        }

        /// <summary>
        /// Schreibt ein String im Service.
        /// </summary>
        /// <param name="startadress"></param>
        /// <param name="stringLen"></param>
        /// <param name="data"></param>
        public override void WriteString(ushort startadress, ushort stringLen, string data)
        {
            // There is no catch here: connect or write errors reach the caller, as in Write.
            using (TcpClient tcpClient = new TcpClient(EndPointInfo.LocalEndPoint))
            {
                tcpClient.Connect(EndPointInfo.RemoteEndPoint);

                // Wie viele Register lesen?
                ushort register_count = (ushort)(stringLen / 2);

                // convert double value to unsigned short values of desired type, value will be splittet in smaller 16bit parts
                ushort[] register_values = ModbusUtils.ConvertStringToRegisters(data, register_count);

                // modbus master needs an array of ushort - datatypes with more than 2 bytes will be splittet through the 16bit protocol 
                factory.CreateMaster(tcpClient).WriteMultipleRegisters(SlaveAddress, startadress, register_values);
            }
        }

        /// <summary>
        /// Nicht implementiert
        /// </summary>
        /// <param name="count"></param>
        /// <returns></returns>
        /// <exception cref="NotImplementedException"></exception>
        public override byte[] ReadRaw(int count)
        {
            throw new NotImplementedException("'ModbusTcpDeviceDriver.ReadRaw(int count)' ist nicht implementiert.");
        }

        /// <summary>
        /// Nicht implementiert
        /// </summary>
        /// <param name="bytes"></param>
        /// <exception cref="NotImplementedException"></exception>
        public override void WriteRaw(byte[] bytes)
        {
            throw new NotImplementedException("'ModbusTcpDeviceDriver.WriteRaw(byte[] bytes)' ist nicht implementiert.");
        }

        /// <summary>
        /// Nicht implementiert
        /// </summary>
        /// <param name="startadress"></param>
        /// <returns></returns>
        /// <exception cref="NotImplementedException"></exception>
        public override int[] ReadRtc(ushort startadress)
        {
            throw new NotImplementedException("ModbusTcpDeviceDriver.ReadRtc() nicht implementiert.");
        }

        /// <summary>
        /// Nicht implementiert
        /// </summary>
        /// <param name="startadress"></param>
        /// <param name="datetime"></param>
        /// <exception cref="NotImplementedException"></exception>
        public override void WriteRtc(ushort startadress, int[] datetime)
        {
            throw new NotImplementedException("ModbusTcpDeviceDriver.WriteRtc() nicht implementiert.");
        }

        /// <summary>
        /// Liest die SlaveId aus den Registern
        /// </summary>
        /// <returns></returns>
        public override string ReadSlaveId()
        {
            // Twelve characters from 49105, the block the serial driver uses as its fallback; a
            // failure throws from ReadString, and Ping catches it.
            return ReadString((ushort)EepromReg.SerStrStart, 12);
        }

        /// <summary>
        /// Nicht implementiert
        /// </summary>
        /// <returns></returns>
        /// <exception cref="NotImplementedException"></exception>
        public override string CallBootLoader()
        {
            throw new NotImplementedException("CallBootLoader()");
        }

        /// <summary>
        /// Sendet einen Reset des Device
        /// </summary>
        public override void ResetDevice()
        {
            // A single zero value as one u16 register at 49102; a failure of Write is passed
            // on.
            Write((ushort)EepromReg.ResetDevice, DataTypes.u16, 0);
        }

        /// <summary>
        /// Sendet einen Reset auf Werkseinstellungen
        /// </summary>
        public override void SetFactorySettings()
        {
            // A single zero value at 49104, with the same failure handling as ResetDevice.
            Write((ushort)EepromReg.SetFactorySettings, DataTypes.u16, 0);
        }

        /// <summary>
        /// Darstellung als String
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Shows the remote address and port together with the firmware id from the last Ping.
            return string.Format("IP={0}:{1}, FWID='{2}'", EndPointInfo.RemoteEndPoint.Address, EndPointInfo.RemoteEndPoint.Port, SlaveId);
        }

        /// <summary>
        /// Testet die Verbindung zum Port auf Funktionieren
        /// </summary>
        /// <returns>true, wenn die Verbindung funktioniert</returns>
        public override bool Ping()
        {
            // gefunden ends up true only when a nonempty SlaveId was read.
            bool gefunden = false;
            // With no remote address, nothing is reset or read; only ConnectionInfo is refreshed,
            // and false is returned.
            if (EndPointInfo.RemoteEndPoint.Address != null)
            {
                // Identity values are cleared first, so a failed ping leaves none from an earlier
                // success; a ResponseTime of TimeSpan.MaxValue marks that no answer came.
                SlaveId = "";
                Version = null;
                SerialNumber = 0;
                ResponseTime = TimeSpan.MaxValue;

                // The measured time covers the TCP connect and the slave id read only, not the
                // reads that follow.
                DateTime start = DateTime.Now;
                try
                {
                    string slaveid = ReadSlaveId();
                    if (slaveid != "")
                    {
                        ResponseTime = DateTime.Now - start;

                        // Version, serial number and OEM are not guarded one by one. If one
                        // throws, the rest are skipped and the exception is logged, but SlaveId is
                        // already set, so Ping still returns true.
                        SlaveId = slaveid.Trim();
                        Version = ReadSlaveVersion();
                        SerialNumber = ReadSerialNumber();

                        // OEM
                        this.Oem = this.ReadString(49111, 12);
                        this.Oem = this.Oem.Split('\0')[0];

                        // OnTime
                        try
                        {
                            // On-time and loop-time failures are ignored and leave whatever value
                            // the properties held before.
                            OnTime = (uint)Read(49180, DataTypes.u32);
                        }
                        catch
                        { }
                        try
                        {
                            LoopTime = (uint)Read(49179, DataTypes.u32);
                        }
                        catch
                        { }
                    }
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, "Ping()");
                }
                gefunden = SlaveId != "";
            }
            // GetVerbose runs on every ping, whether it succeeded or not, so ConnectionInfo shows
            // the latest fields.
            this.ConnectionInfo = GetVerbose();
            return gefunden;
        }

        /// <summary>
        /// Testet die Verbindung zum Port auf Funktionieren
        /// </summary>
        /// <returns></returns>
        public override bool TestConnection()
        {
            try
            {
                // Only a successful connect is checked and nothing is read, so a reachable host
                // with no Modbus slave still passes.
                using (TcpClient tcp = new TcpClient(EndPointInfo.LocalEndPoint))
                {
                    tcp.SendTimeout = 100;
                    tcp.ReceiveTimeout = 100;
                    tcp.Connect(EndPointInfo.RemoteEndPoint);
                    return tcp.Client.Connected;
                }
            }
            catch (SocketException ex)
            {
                // The error text replaces ConnectionInfo, so the verbose description is gone until
                // the next Ping rebuilds it.
                ConnectionInfo = ex.Message;
                return false;
            }
            catch (Exception ex)
            {
                ConnectionInfo = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Porteigenschaften im Detail
        /// </summary>
        /// <returns></returns>
        public override string GetVerbose()
        {
            // Builds a multi-line text of address, port, web link on port 80, MAC from NetUtils,
            // slave address, firmware id, version and serial number, all read at call time.
            return $"IP: '{EndPointInfo.RemoteEndPoint.Address}'\r\n" +
                   $"Port: '{EndPointInfo.RemoteEndPoint.Port}'\r\n" +
                   $"Link: http://{EndPointInfo.RemoteEndPoint.Address}:80\r\n" +
                   $"MAC: '{NetUtils.RequestMACAddress(EndPointInfo.RemoteEndPoint.Address)}'\r\n" +
                   $"Slave: '{SlaveAddress}'\r\n" +
                   $"FW-ID: '{SlaveId}'\r\n" +
                   $"FW-Version: '{Version}'\r\n" +
                   $"{Utils.AppStrings.ManufacturingNumber}: '{SerialNumber}'";
        }
    }
}
