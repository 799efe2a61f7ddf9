/*
 * Base for device drivers on one AdSerialPort. It holds opening and closing with failures logged
 * or swallowed, raw byte reads and writes for the bootloader, and a Ping that fills the identity
 * fields. Subclasses supply ReadSlaveId, ReadSlaveVersion and ReadSerialNumber, which Ping calls
 * in that order.
 */
using MiveTra.IO;
using MiveTra.Interfaces;
using TordeTix.Utils;
using Serilog;
using System;
using System.IO;


namespace TordeTix.IO
{
    public  abstract class DeviceDriverSerial : BaseDeviceDriver, IDeviceDriverSerial
    {
        #region Ctor
        public DeviceDriverSerial(AdSerialPort port)
        {
            Port = port;
        }
        #endregion
        #region public
        public AdSerialPort Port { get; set; }
        public override bool IsOpen
        {
            get { return Port.IsOpen; }
        }
        /// <summary>
        /// Returns true if the port is already open or opens now; every exception yields false
        /// without being logged.
        /// </summary>
        public override bool TestConnection()
        {
            try
            {
                if (!Port.IsOpen) Port.Open();
                return true;
            }
            catch (UnauthorizedAccessException uaex)
            {
                var s = uaex.Message;
              
            }
            catch (InvalidOperationException inex)
            {
               
            }
            catch (System.IO.IOException ioex)
            {
               
            }
            catch (Exception e)
            {          
               
            }
            return false;
        }
        /// <summary>
        /// Open failures are only logged, always under the DeviceDriverModbusRtu name; later reads
        /// or writes then fail on the closed port.
        /// </summary>
        public override void Open()
        {

            try
            {
                if (!Port.IsOpen) Port.Open();
            }
            catch (UnauthorizedAccessException uaex)
            {
                Log.Error(uaex, $"{nameof(DeviceDriverModbusRtu)}.{nameof(Open)}()");
            }
            catch (System.InvalidOperationException inex)
            {
                Log.Error(inex, $"{nameof(DeviceDriverModbusRtu)}.{nameof(Open)}()");
            }
            catch (IOException ioex)
            {
                Log.Error(ioex, $"{nameof(DeviceDriverModbusRtu)}.{nameof(Open)}()");
            }
            catch (Exception e)
            {
                Log.Error(e, $"{nameof(DeviceDriverModbusRtu)}.{nameof(Open)}()");
            }
        }
        public override void Close()
        {

            try { if (Port.IsOpen) Port.Close(); }
            catch { }
        }

        /// <summary>
        /// Opens the port and clears the firmware ID and version but keeps the previous serial
        /// number. The firmware ID is cut at the first NUL. A timeout is the expected answer of an
        /// absent device, and every failure, of the ID, version or serial number read, leads to
        /// false.
        /// </summary>
        public override bool Ping()
        {
            Open();
            SlaveId = "";
            Version = null;
            ResponseTime = System.TimeSpan.MaxValue;
            var t0 = DateTime.Now;
            try
            {
                string buffer = ReadSlaveId();
                if (buffer != "")
                {
                    // ReadSlaveId() kam als erstes!
                    ResponseTime = DateTime.Now - t0;
                    SlaveId = buffer.Split('\0')[0];
                    Version = ReadSlaveVersion();
                    SerialNumber = ReadSerialNumber();
                }
            }
            catch(TimeoutException) { /* Es wird erwartet, dass der Slave nicht antwortet. */ SlaveId = ""; }
            catch (Exception)
            {
                SlaveId = "";
            }
            ConnectionInfo = GetVerbose();
            return SlaveId != "";
        }
        
        /// <summary>
        /// Reads exactly count bytes with one ReadByte call each, so the call blocks until all
        /// bytes arrive or the port throws.
        /// </summary>
        public override byte[] ReadRaw(int count)
        {
            var buffer = new byte[count];
            for (int i = 0; i < count; i++) buffer[i] = (byte)Port.ReadByte();
            return buffer;
        }
        public override void WriteRaw(byte[] bytes)
        {
            Port.Write(bytes, 0, bytes.Length);
        }
    
        #endregion
        #region Koerper
 
        public override string ToString()
        {
            return $"{Port}, '{SlaveId}'";

        }
        /// <summary>
        /// Built from the port settings and the identity stored by the last Ping.
        /// </summary>
        public override string GetVerbose()
        {
            return $"Port: '{Port.PortName}\r\n" +
                $"{AppStrings.Settings}: '{Port.SerialSetting}'\r\nFirmware-ID: '{SlaveId}'\r\nFirmware-Version: '{Version}'\r\n" +
                $"{AppStrings.ManufacturingNumber}: '{SerialNumber}'\r\n" +
                $"{AppStrings.Slaveaddress}: '{SlaveAddress}'\r\n" ;
        }
        #endregion
    }
}
