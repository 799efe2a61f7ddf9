/*
 * Speaks Modbus TCP to a device through an NModbus master built on a TcpClient. The connection is
 * made lazily with a three-second connect wait. It then reads and writes holding registers and
 * strings at the device's EEPROM register addresses. Ping collects identity, version, serial
 * number and OEM data for display through GetVerbose. Numeric reads and writes log failures and
 * pass them on, string reads wrap errors in new exceptions, and raw, RTC and bootloader calls throw
 * NotImplementedException.
 */
using MiveTra.Interfaces;
using MiveTra.Net;
using MiveTra.Utils;
using TordeTix.Utils;
using NModbus;
using NModbus.Device;
using System;
using System.Net.Sockets;
using System.Reflection;


namespace TordeTix.IO
{
    public class DeviceDriverModbusTcp_obsolete : BaseDeviceDriver, IDeviceDriverTcp
    {
        #region private
        private ModbusIpMaster ModbusIpMaster { get;  set; }
        private TcpClient TcpClient { get; set; }
       
        ///<summary>
        ///<para/> Erzeugt einen NModubus- Modbus- Tcp- Master
        ///</summary>
        private void CreateModbusIpMaster()
        {

            // Disposes any earlier master and closes the old client, so each call starts a fresh
            // connection.
            if (ModbusIpMaster != null) ModbusIpMaster.Dispose();
            Close();
            try
            {
                TcpClient = new TcpClient();

                // Waits at most 3000 ms for the connection; if it has not completed by then, the
                // client is closed, Connected stays false and no new master is created.
                var result = TcpClient.BeginConnect(EndPointInfo.RemoteEndPoint.Address, EndPointInfo.RemoteEndPoint.Port, null, null);
                result.AsyncWaitHandle.WaitOne(3000, true);
                if (!result.IsCompleted) TcpClient.Close();
                if (TcpClient.Connected)
                {
                    var factory = new ModbusFactory();

                    // No retries and 1500 ms read and write timeouts, so one failed request is
                    // reported after about 1.5 s.
                    ModbusIpMaster = (ModbusIpMaster)factory.CreateMaster(TcpClient);
                    ModbusIpMaster.Transport.Retries = 0;
                    ModbusIpMaster.Transport.WriteTimeout = 1500;
                    ModbusIpMaster.Transport.ReadTimeout = 1500;
                }
            }
            catch (Exception e)
            {
                // Connection errors are only logged; callers learn of failure through IsOpen,
                // TcpClient.Connected or later failing requests.
                Serilog.Log.Error(e, "DeviceDriverModbusTcp.CreateModbusTcpMaster");
            }
        }

        #endregion
        #region Ctor
        /// <summary>
        /// Writes the given port into the RemoteEndPoint of the passed EndPointInfo, so the
        /// caller's object changes as well; no connection is made here.
        /// </summary>
        public DeviceDriverModbusTcp_obsolete(EndPointInfo endpoint, int port)
        {
            EndPointInfo = endpoint;
            EndPointInfo.RemoteEndPoint.Port = port;
            ConnectionInfo = GetVerbose();
        }
        #endregion
        #region public Properties
        public EndPointInfo EndPointInfo { get;  set; }
     
        public override bool IsOpen
        {
            get
            {
                // A null client is passed on as a null socket, so IsOpen depends on SocketIsOpen's
                // handling of null before the first Open.
                return NetUtils.Instance.SocketIsOpen(TcpClient?.Client);
            }
        }
        #endregion

        #region IDeviceDriver       
        
        public override Version ReadSlaveVersion()
        {
            ushort v = (ushort)Read((ushort)EepromReg.FirmwareVersion, DataTypes.u16);
            // The high byte is the major and the low byte the minor version; register value 0x0203
            // gives 2.3.
            return new Version(v >> 8, v & 0xff);
        }
        public override uint ReadSerialNumber()
        {
            return (uint)Read((ushort)EepromReg.SerBinStart, DataTypes.u32);
        }
        public override void Open()
        {
            if (!IsOpen)
            {
                CreateModbusIpMaster();
            }
        }
        public override void Close()
        {
           
            TcpClient?.Close();
            ConnectionInfo = "";
        }
        /// <summary>
        /// The register count comes from the data type. Any failure, including a null client before
        /// the first Open, is logged and passed on.
        /// </summary>
        public override double Read(ushort startadress, DataTypes desired_type)
        {
            try
            {
                if (!TcpClient.Connected) Open();
                ushort[] regs;              
                ushort length = MiveTra.Utils.ModbusUtils.GetNumberOfRegisters(desired_type);
                regs = ModbusIpMaster.ReadHoldingRegisters(SlaveAddress, startadress, length);
                return MiveTra.Utils.ModbusUtils.ConvertRegistersToData(desired_type, regs);
            }
            catch (Exception e)
            {
                Serilog.Log.Error(e, "DeviceDriverModbusTcp.Read");
                throw;
            }
        }

        /// <summary>
        /// Converts the value to registers and writes them in one request; errors are logged and
        /// rethrown.
        /// </summary>
        public override void Write(ushort startadress, DataTypes desired_type, double data)
        {
            try
            {
                ushort length = MiveTra.Utils.ModbusUtils.GetNumberOfRegisters(desired_type);
                ushort[] regs = MiveTra.Utils.ModbusUtils.ConvertDataToRegisters(desired_type, data, 0);
                ModbusIpMaster.WriteMultipleRegisters(SlaveAddress, startadress, regs);
            }
            catch (Exception e)
            {
                Serilog.Log.Error(e, "DeviceDriverModbusTcp.Write");
                throw;
            }
        }
        public override string ReadString(ushort startadress, ushort stringLen)
        {
            // Each register holds two characters, so the length is halved and rounded down: 12
            // characters give 6 registers, and so do 13.
            ushort regLen = (ushort)(stringLen/2);
            try
            {
                var regs = ModbusIpMaster.ReadHoldingRegisters(SlaveAddress, startadress, regLen);
                return MiveTra.Utils.ModbusUtils.ConvertModbusRegistersToString(regs);
            }
            catch (System.Net.Sockets.SocketException sex)
            {
                // Both catches rethrow a new Exception built from the method, the start address,
                // the register count and the cause.
                throw new Exception(MessageUtils.BuildMessage(MethodBase.GetCurrentMethod(), new { startadress, regCount = regLen }, sex));
            }
            catch (Exception e)
            {
                throw new Exception(MessageUtils.BuildMessage(MethodBase.GetCurrentMethod(), new { startadress, regCount = regLen }, e));
            }
        }

        public override void WriteString(ushort startadress, ushort stringLen, string data)
        {
            ushort regs = (ushort)(stringLen / 2);
            ushort[] regLen = MiveTra.Utils.ModbusUtils.ConvertStringToRegisters( data,regs);
            ModbusIpMaster.WriteMultipleRegisters(SlaveAddress, startadress, regLen);
        }
       
        public override byte[] ReadRaw(int count)
        {
            throw new NotImplementedException($"'ModbusTcpDeviceDriver.ReadRaw(int count)' ist nicht implementiert.");
        }
        public override void WriteRaw(byte[] bytes)
        {
            throw new NotImplementedException($"'ModbusTcpDeviceDriver.WriteRaw(byte[] bytes)' ist nicht implementiert.");
        }
       
        public override int[] ReadRtc(ushort startadress)
        {
            throw new NotImplementedException("ModbusTcpDeviceDriver.ReadRtc() nicht implementiert.");
        }
        public override void WriteRtc(ushort startadress, int[] datetime)
        {
            throw new NotImplementedException("ModbusTcpDeviceDriver.WriteRtc() nicht implementiert.");
        }
       
        public override string ReadSlaveId()
        {
            // Twelve characters, read as six registers from the serial-string start address.
            return ReadString((ushort)EepromReg.SerStrStart, 12);
        }
        public override string CallBootLoader()
        {
            throw new NotImplementedException($"CallBootLoader()");
        }

        /// <summary>
        /// Writing a single 0 to the reset or factory-settings register starts the action; errors
        /// from the master are not caught here.
        /// </summary>
        public override void ResetDevice()
        {
            ModbusIpMaster.WriteMultipleRegisters(SlaveAddress, (ushort)EepromReg.ResetDevice, new ushort[] { 0 });
        }
        public override void SetFactorySettings()
        {
            ModbusIpMaster.WriteMultipleRegisters(SlaveAddress, (ushort)EepromReg.SetFactorySettings, new ushort[] { 0 });
        }
        public override string ToString()
        {
            return $"IP={EndPointInfo.RemoteEndPoint.Address}:{EndPointInfo.RemoteEndPoint.Port}, FWID='{SlaveId}'";
        }
        /// <summary>
        /// Clears the stored identity, then uses the time until the first non-empty ReadSlaveId as
        /// ResponseTime. It reads version, serial number and the OEM string, cut at the first NUL.
        /// OnTime and LoopTime failures are ignored. The result is true only when a firmware ID was
        /// read; with a null address the identity is left unchanged and false is returned.
        /// </summary>
        public override bool Ping()
        {
            
            var ipAdr = EndPointInfo.RemoteEndPoint.Address;
            bool isok = false;
            if (ipAdr != null)
            {
                SlaveId = "";
                Version = null;
                SerialNumber = 0;
                ResponseTime = System.TimeSpan.MaxValue;
                var t0 = DateTime.Now;
                try
                {

                    var buffer = ReadSlaveId();
                    if (buffer != "")
                    {
                        // ReadSlaveId() kam als erstes!
                        ResponseTime = DateTime.Now - t0;
                        SlaveId = buffer.Trim();
                        Version = ReadSlaveVersion();
                        SerialNumber = ReadSerialNumber();
                        Oem = ReadString(49111, 12);
                        Oem = Oem.Split('\0')[0];
                        try { OnTime = (uint)Read(49180, DataTypes.u32); } catch { }
                        try { LoopTime = (uint)Read(49179, DataTypes.u32); } catch { }
                    }
                }
                catch (Exception e) { Serilog.Log.Warning(e, nameof(Ping) + "()"); }
                isok= SlaveId != "";
            }
            ConnectionInfo = GetVerbose();
            return isok;
        }
         
        /// <summary>
        /// Test, ob die TCP/IP-Verbindung verfügbar wird.
        /// </summary>
        public override bool TestConnection()
        {
            // Open connects only when IsOpen is false, and the result is whatever Connected then
            // reports.
            Open();
            return TcpClient.Connected;

        }
        /// <summary>
        /// Built from the endpoint and the identity stored by the last Ping; before a successful
        /// Ping the identity fields are empty or default.
        /// </summary>
        public override string GetVerbose()
        {
            return $"IP: '{EndPointInfo.RemoteEndPoint.Address}'\r\n" +
                   $"Port: '{EndPointInfo.RemoteEndPoint.Port}'\r\n" +
                   $"Link: http://{EndPointInfo.RemoteEndPoint.Address}:80\r\n" +
                   $"MAC: '{NetUtils.RequestMACAddress(EndPointInfo.RemoteEndPoint.Address)}'\r\n" +
                   $"Slave: '{SlaveAddress}'\r\n" +
                   $"FW-ID: '{SlaveId}'\r\n" +
                   $"FW-Version: '{Version}'\r\n" +
                   $"{AppStrings.ManufacturingNumber}: '{SerialNumber}'";
        }
        #endregion       
    }
}
