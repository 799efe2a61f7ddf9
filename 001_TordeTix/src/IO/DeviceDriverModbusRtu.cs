/*
 * Talks Modbus RTU to one slave over a serial port, turning typed register reads and writes into
 * holding-register requests through a lazily created NModbus serial master. The same Port also
 * carries frames built by hand: the Report Slave ID request, the bootloader call and the reset.
 * These are written directly and skip the master's reply handling. Ping adds to the base check by
 * reading OEM text, on-time and loop-time, and each falls back to an empty or zero value on
 * failure. ReadSlaveId tries the raw request first and falls back to reading registers.
 */
using MiveTra.Interfaces;
using MiveTra.IO;
using MiveTra.Net;
using MiveTra.Utils;
using NModbus;
using NModbus.Data;
using NModbus.Device;
using NModbus.Message;
using NModbus.Serial;
using NModbus.Utility;
using Serilog;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using static NModbus.Serial.ModbusFactoryExtensions;

namespace TordeTix.IO
{
    /// <summary>
    /// DeviceDriver for ModbusRTU
    /// </summary>
    public class DeviceDriverModbusRtu : DeviceDriverSerial
    {
        /// <summary>
        /// Created on first use by ModbusMaster and then reused by every register call of this
        /// driver.
        /// </summary>
        private ModbusSerialMaster modbusmaster;

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="port"></param>
        public DeviceDriverModbusRtu(AdSerialPort port)
            : base(port)
        {
        }

        /// <summary>
        /// Lazy accessor: the first call builds an RTU master on Port with 500 ms timeouts and no
        /// retries, so a slave that stays silent raises an exception after one attempt instead of
        /// being asked again.
        /// </summary>
        private ModbusSerialMaster ModbusMaster
        {
            get
            {
                if (modbusmaster == null)
                {
                    // Create Modbus Master devices
                    ModbusFactory factory = new ModbusFactory();
                    modbusmaster = (ModbusSerialMaster)factory.CreateRtuMaster(Port);
                    modbusmaster.Transport.ReadTimeout = 500; // default = 1000ms
                    modbusmaster.Transport.WriteTimeout = 500; // default = 1000ms
                    modbusmaster.Transport.Retries = 0; // don't resend
                }
                return modbusmaster;
            }
        }

        /// <summary>
        /// Liest den Slaveversion
        /// </summary>
        /// <returns></returns>
        public override Version ReadSlaveVersion()
        {
            // The version is packed into one 16-bit register: the high byte is major and the low
            // byte is minor, e.g. 0x0203 gives 2.3.
            ushort res = (ushort)Read((ushort)EepromReg.FirmwareVersion, DataTypes.u16);
            return new Version(res >> 8, res & 0xff);
        }

        /// <summary>
        /// Liest die Seriennummer
        /// </summary>
        /// <returns></returns>
        public override uint ReadSerialNumber()
        {
            // Read returns a double; the cast to uint drops any fraction.
            return (uint)Read((ushort)EepromReg.SerBinStart, DataTypes.u32);
        }

        /// <summary>
        /// Pingt den Service
        /// </summary>
        /// <returns></returns>
        public override bool Ping()
        {
            // The extra values are read only when the base check succeeds. Each sits in its own
            // try, so one failing register does not stop the others, and the method still returns
            // true.
            if (base.Ping())
            {
                // OEM
                try
                {
                    // Twelve characters from 49111 come back NUL-padded; only the text before the
                    // first NUL is kept, e.g. "ABC" followed by NULs becomes "ABC".
                    this.Oem = this.ReadString(49111, 12).Split('\0')[0];
                }
                catch
                {
                    this.Oem = "";
                }

                // OnTime
                try
                {
                    OnTime = (uint)Read(49180, DataTypes.u32);
                }
                catch
                {
                    OnTime = 0;
                }

                // LoopTime
                try
                {
                    LoopTime = (uint)Read(49179, DataTypes.u32);
                }
                catch
                {
                    LoopTime = 0;
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// Liest Register-Values vom Service.
        /// </summary>
        /// <param name="startadress"></param>
        /// <param name="desired_type"></param>
        /// <returns></returns>
        public override double Read(ushort startadress, DataTypes desired_type)
        {
            // Wie viele Register lesen?
            ushort register_count = ModbusUtils.GetNumberOfRegisters(desired_type);

            // modbus master deliver array of ushort - datatypes with more than 2 bytes will be splittet through the 16bit protocol 
            ushort[] register_values = ModbusMaster.ReadHoldingRegisters(SlaveAddress, startadress, register_count);

            // converted value
            double value = ModbusUtils.ConvertRegistersToData(desired_type, register_values);

            // The register count comes from the data type, and the result is always returned as a
            // double; a Modbus exception or timeout from the master reaches the caller.
            return value;
        }

        /// <summary>
        /// Schreibt Register-Values im Service
        /// </summary>
        /// <param name="startadress"></param>
        /// <param name="desired_type"></param>
        /// <param name="data"></param>
        public override void Write(ushort startadress, DataTypes desired_type, double data)
        {
            // Wie viele Register schreiben?
            ushort register_count = ModbusUtils.GetNumberOfRegisters(desired_type);

            // convert double value to unsigned short values of desired type, value will be splittet in smaller 16bit parts
            ushort[] register_values = ModbusUtils.ConvertDataToRegisters(desired_type, data, 0);

            // modbus master needs an array of ushort - datatypes with more than 2 bytes will be splittet through the 16bit protocol 
            ModbusMaster.WriteMultipleRegisters(SlaveAddress, startadress, register_values);
        }

        /// <summary>
        /// Liest einen String aus dem Service.
        /// </summary>
        /// <param name="startadress"></param>
        /// <returns></returns>
        public override string ReadString(ushort startadress, ushort stringLen)
        {
            // Wie viele Register lesen?
            ushort nummer_of_registers = (ushort)(stringLen / 2);

            // modbus master deliver array of ushort
            ushort[] register_values = ModbusMaster.ReadHoldingRegisters(SlaveAddress, startadress, nummer_of_registers);

            // converted value
            string value = ModbusUtils.ConvertModbusRegistersToString(register_values);

            // stringLen is halved into registers of two characters each, so an odd length loses
            // its last character: 13 reads 6 registers, 12 characters. WriteString below halves
            // the same way.
            return value;
        }

        /// <summary>
        /// Schreibt ein String im Service.
        /// </summary>
        /// <param name="startadress"></param>
        /// <param name="data"></param>
        public override void WriteString(ushort startadress, ushort stringLen, string data)
        {
            // Wie viele Register lesen?
            ushort nummer_of_registers = (ushort)(stringLen / 2);

            // convert double value to unsigned short values of desired type, value will be splittet in smaller 16bit parts
            ushort[] register_values = ModbusUtils.ConvertStringToRegisters(data, nummer_of_registers);

            // modbus master needs an array of ushort - datatypes with more than 2 bytes will be splittet through the 16bit protocol 
            ModbusMaster.WriteMultipleRegisters(SlaveAddress, startadress, register_values);
        }

        /// <summary>
        /// Reads six consecutive holding registers and widens each to int, keeping the register
        /// order.
        /// </summary>
        public override int[] ReadRtc(ushort startadress)
        {
            ushort[] rdata = ModbusMaster.ReadHoldingRegisters(SlaveAddress, startadress, 6);
            int[] o = new int[rdata.Length];
            for (int i = 0; i < rdata.Length; i++)
            {
                o[i] = rdata[i];
            }
            return o;
        }

        /// <summary>
        /// Writes one register per element of datetime, starting at startadress; the array length
        /// sets the register count, unlike the fixed six of ReadRtc.
        /// </summary>
        public override void WriteRtc(ushort startadress, int[] datetime)
        {
            // Daten auffüllen
            ushort[] d = new ushort[datetime.Length];
            for (int i = 0; i < d.Length; i++)
            {
                // The cast is unchecked, so values outside 0..65535 wrap, e.g. -1 is sent as
                // 65535.
                d[i] = (ushort)datetime[i];
            }

            ModbusMaster.WriteMultipleRegisters(SlaveAddress, startadress, d);
        }

        /// <summary>
        /// Liest die SlaveId über die Modbus-Message
        /// </summary>
        /// <returns></returns>
        private string ReadSlaveId17()
        {
            // Builds the Modbus Report Slave ID request (function code 17) by hand and reads the
            // reply as raw bytes on Port rather than through the master.
            StringBuilder stringBuilder = new StringBuilder();

            // Clearing both buffers first drops leftover bytes, such as an unread reply to the raw
            // reset frame, that would otherwise be parsed as this response.
            Port.DiscardOutBuffer();
            Port.DiscardInBuffer();

            List<byte> reqframe = new List<byte>();
            reqframe.Add(SlaveAddress);
            reqframe.Add(17);

            // The request is just slave address and function code; the two CRC bytes follow in the
            // order CalculateCrc returns them.
            byte[] crc = NModbus.Utility.ModbusUtility.CalculateCrc(reqframe.ToArray());
            reqframe.Add(crc[0]);
            reqframe.Add(crc[1]);

            // The busy loop that follows waits until the driver's output buffer is empty before
            // the reply is read.
            Port.Write(reqframe.ToArray(), 0, reqframe.Count);
            while (Port.BytesToWrite > 0) ;

            List<byte> responseframe = new List<byte>();
            // Each ReadByte blocks until a byte arrives or the port's read timeout elapses; a
            // timeout throws, which ReadSlaveId turns into the register fallback.
            responseframe.Add((byte)Port.ReadByte()); // Slave-Address
            responseframe.Add((byte)Port.ReadByte()); // Function-Code
            responseframe.Add((byte)Port.ReadByte()); // Bytecount

            // Reads the byte count plus one further byte after the three header bytes; e.g. a
            // count of 10 makes the frame 3 + 11 bytes before the CRC.
            for (int i = 0; i < responseframe[2] + 1; i++)
            {
                byte t = (byte)Port.ReadByte();
                responseframe.Add(t);
            }

            // The CRC is computed over everything received so far, before the two CRC bytes are
            // appended, and is then compared with them low byte first.
            crc = NModbus.Utility.ModbusUtility.CalculateCrc(responseframe.ToArray());
            responseframe.Add((byte)Port.ReadByte()); // crc16-lo
            responseframe.Add((byte)Port.ReadByte()); // crc16-hi
            if (crc[0] != responseframe[responseframe.Count - 2] || crc[1] != responseframe[responseframe.Count - 1])
                throw new SlaveException(MethodBase.GetCurrentMethod().Name + "CRC-Error");


            // transform
            for (int i = 0; i < responseframe[2]; i++)
            {
                // Only the byte-count bytes starting at index 3 become text, each byte mapped
                // straight to a char, so the extra byte read above is not part of the id.
                stringBuilder.Append((char)responseframe[3 + i]);
            }

            // NUL, newline, tab and char 255 are trimmed from both ends only; such characters
            // inside the text stay.
            return stringBuilder.ToString().Trim(new[] { '\0', '\n', '\t', 'ÿ' });
        }

        /// <summary>
        /// Liest eine SlaveId von der Anwendungsflash des Slave.
        /// </summary>
        /// <returns></returns>
        public override string ReadSlaveId()
        {
            // The port is opened here if needed because the raw request writes to Port directly.
            try
            {
                // Read Raw
                if (!Port.IsOpen)
                    Port.Open();
                return ReadSlaveId17();
            }
            catch (Exception)
            {
                // Read Modbus
                try
                {
                    // Fallback: six registers from 49105, i.e. 12 characters.
                    return ModbusUtils.ConvertModbusRegistersToString(ModbusMaster.ReadHoldingRegisters(SlaveAddress, (ushort)EepromReg.SerStrStart, 6));
                }
                catch (Exception)
                {
                }
            }
            // Reached only when both the raw request and the register read failed; nothing is
            // reported, and the caller just sees an empty id.
            return "";
        }

        /// <summary>
        /// Sendet einen Bootloader-Befehl
        /// </summary>
        public override string CallBootLoader()
        {
            // RegisterCollection(0) holds a single register with value 0, sent to 49103 as a
            // write-multiple request. The frame is sent by hand, so no Modbus reply is awaited or
            // parsed.
            RegisterCollection magic = new RegisterCollection(0);
            WriteMultipleRegistersRequest request = new WriteMultipleRegistersRequest(SlaveAddress, 49103, magic);
            byte[] request_crc = ModbusUtility.CalculateCrc(request.MessageFrame);
            Port.Write(request.MessageFrame, 0, request.MessageFrame.Length);
            Port.Write(request_crc, 0, 2);
            while (Port.BytesToWrite > 0) ;

            // The answer is read as text up to the first NUL and returned without it;
            // SerialPort.ReadTo throws TimeoutException if no NUL arrives within the read timeout.
            return Port.ReadTo("\0");
        }

        /// <summary>
        /// Sendet einen Reset des Device
        /// </summary>
        public override void ResetDevice()
        {
            // Same single zero register as CallBootLoader, sent to 49102. Nothing is read back,
            // and any reply left in the input buffer is discarded by the next ReadSlaveId17.
            RegisterCollection magic = new RegisterCollection(0);
            WriteMultipleRegistersRequest request = new WriteMultipleRegistersRequest(SlaveAddress, (ushort)EepromReg.ResetDevice, magic);
            byte[] request_crc = ModbusUtility.CalculateCrc(request.MessageFrame);
            Port.Write(request.MessageFrame, 0, request.MessageFrame.Length);
            Port.Write(request_crc, 0, 2);
        }

        /// <summary>
        /// Sendet einen Reset auf Werkseinstellungen
        /// </summary>
        public override void SetFactorySettings()
        {
            try
            {
                ushort[] magic = new ushort[]{ 0 };
                // Unlike reset and bootloader, this goes through the master and waits for the
                // reply; any failure, including a timeout, is swallowed.
                ModbusMaster.WriteMultipleRegisters(SlaveAddress, (ushort)EepromReg.SetFactorySettings, magic);
            }
            catch
            {
                // mit AD232-Slave nicht vorgesehen
            }
        }
    }
}
