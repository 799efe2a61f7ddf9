/*
 * Stand-in for the NModbus library (NModbus and NModbus.Serial), which no registry here serves,
 * written from the calls TordeTix makes: a Modbus master for RTU over a serial port (CRC-16) and
 * for TCP (MBAP header, unit id = slave address), with Read Holding Registers (FC 03) and Write
 * Multiple Registers (FC 16). Every value comes from the bytes on the wire; an exception reply
 * throws SlaveException, a silent slave a System.TimeoutException.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Net.Sockets;
using NModbus.Device;

namespace NModbus
{
    public interface IModbusFactory
    {
        IModbusMaster CreateMaster(TcpClient client);
    }

    public interface IModbusTransport
    {
        int ReadTimeout { get; set; }
        int WriteTimeout { get; set; }
        int Retries { get; set; }
    }

    /// <summary>
    /// This stub declares only the two register calls. NModbus's IModbusMaster also declares coil
    /// and input reads, single-register and single-coil writes, and more.
    /// </summary>
    public interface IModbusMaster : IDisposable
    {
        IModbusTransport Transport { get; }
        ushort[] ReadHoldingRegisters(byte slaveAddress, ushort startAddress, ushort numberOfPoints);
        void WriteMultipleRegisters(byte slaveAddress, ushort startAddress, ushort[] data);
    }

    public interface IModbusSerialMaster : IModbusMaster
    {
    }

    public class ModbusFactory : IModbusFactory
    {
        public IModbusMaster CreateMaster(TcpClient client) => new ModbusIpMaster(new TcpTransport(client));
    }

    public class SlaveException : Exception
    {
        public SlaveException(string message) : base(message) { }

        public SlaveException(byte functionCode, byte slaveExceptionCode)
            : base($"Modbus-Ausnahme {slaveExceptionCode} auf Funktion 0x{functionCode:X2}")
        {
            FunctionCode = functionCode;
            SlaveExceptionCode = slaveExceptionCode;
        }

        public byte FunctionCode { get; }
        public byte SlaveExceptionCode { get; }
    }

    /// <summary>
    /// Sends one request PDU to a slave and returns the reply PDU (function code first).
    /// </summary>
    public abstract class ModbusTransport : IModbusTransport
    {
        public virtual int ReadTimeout { get; set; } = 1000;
        public virtual int WriteTimeout { get; set; } = 1000;
        public int Retries { get; set; } = 3;

        public byte[] Execute(byte slave, byte[] pdu)
        {
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    byte[] reply = Send(slave, pdu);
                    if ((reply[0] & 0x80) != 0)
                        throw new SlaveException(reply[0], reply[1]);
                    if (reply[0] != pdu[0])
                        throw new IOException($"Antwort mit Funktion {reply[0]} auf Funktion {pdu[0]}");
                    return reply;
                }
                catch (TimeoutException) when (attempt < Retries) { }
            }
        }

        protected abstract byte[] Send(byte slave, byte[] pdu);

        protected static byte[] ReadExactly(Func<byte[], int, int, int> read, int count)
        {
            var buffer = new byte[count];
            for (int done = 0; done < count;)
            {
                int n = read(buffer, done, count - done);
                if (n <= 0)
                    throw new IOException("Verbindung geschlossen");
                done += n;
            }
            return buffer;
        }

        /// <summary>
        /// The PDU length that follows a reply's function code, from the function code and the
        /// first bytes.
        /// </summary>
        protected static int RemainingLength(byte function, Func<int, byte[]> next)
        {
            if ((function & 0x80) != 0) return 1;
            if (function == 16) return 4;
            return next(1)[0];
        }
    }

    public class TcpTransport : ModbusTransport
    {
        private readonly TcpClient client;
        private ushort transaction;

        public TcpTransport(TcpClient client) { this.client = client; }

        protected override byte[] Send(byte slave, byte[] pdu)
        {
            NetworkStream stream = client.GetStream();
            stream.ReadTimeout = ReadTimeout;
            stream.WriteTimeout = WriteTimeout;
            transaction++;
            int length = pdu.Length + 1;
            byte[] frame = new byte[] { (byte)(transaction >> 8), (byte)transaction, 0, 0, (byte)(length >> 8), (byte)length, slave }.Concat(pdu).ToArray();
            stream.Write(frame, 0, frame.Length);
            try
            {
                byte[] header = ReadExactly(stream.Read, 7);
                int rest = (header[4] << 8 | header[5]) - 1;
                return ReadExactly(stream.Read, rest);
            }
            catch (IOException e) when (e.InnerException is SocketException s && s.SocketErrorCode == SocketError.TimedOut)
            {
                throw new TimeoutException(e.Message, e);
            }
        }
    }

    public class SerialTransport : ModbusTransport
    {
        private readonly SerialPort port;

        public SerialTransport(SerialPort port) { this.port = port; }

        public override int ReadTimeout { get => port.ReadTimeout; set => port.ReadTimeout = value; }
        public override int WriteTimeout { get => port.WriteTimeout; set => port.WriteTimeout = value; }

        protected override byte[] Send(byte slave, byte[] pdu)
        {
            port.DiscardInBuffer();
            byte[] frame = new[] { slave }.Concat(pdu).ToArray();
            frame = frame.Concat(Utility.ModbusUtility.CalculateCrc(frame)).ToArray();
            port.Write(frame, 0, frame.Length);

            byte[] head = ReadExactly(port.Read, 2);
            var body = new System.Collections.Generic.List<byte>(head);
            int rest = RemainingLength(head[1], n => { var b = ReadExactly(port.Read, n); body.AddRange(b); return b; });
            body.AddRange(ReadExactly(port.Read, rest + 2));
            byte[] reply = body.ToArray();
            byte[] crc = Utility.ModbusUtility.CalculateCrc(reply.Take(reply.Length - 2).ToArray());
            if (crc[0] != reply[reply.Length - 2] || crc[1] != reply[reply.Length - 1])
                throw new IOException("CRC-Fehler in der Antwort");
            if (reply[0] != slave)
                throw new IOException($"Antwort von Slave {reply[0]} statt {slave}");
            return reply.Skip(1).Take(reply.Length - 3).ToArray();
        }
    }
}

namespace NModbus.Device
{
    public class ModbusMaster : IModbusMaster
    {
        private readonly ModbusTransport transport;

        protected ModbusMaster(ModbusTransport transport) { this.transport = transport; }

        public IModbusTransport Transport => transport;

        /// <summary>
        /// numberOfPoints goes unchecked in this stub, and the result is sized from the reply's
        /// byte count. NModbus throws an ArgumentException before sending unless the count is 1 to
        /// 125.
        /// </summary>
        public ushort[] ReadHoldingRegisters(byte slaveAddress, ushort startAddress, ushort numberOfPoints)
        {
            byte[] reply = transport.Execute(slaveAddress, new byte[] { 3, (byte)(startAddress >> 8), (byte)startAddress, (byte)(numberOfPoints >> 8), (byte)numberOfPoints });
            var registers = new ushort[reply[1] / 2];
            for (int i = 0; i < registers.Length; i++)
                registers[i] = (ushort)(reply[2 + 2 * i] << 8 | reply[3 + 2 * i]);
            return registers;
        }

        /// <summary>
        /// data goes unchecked in this stub and is sent at any length. NModbus rejects null data,
        /// or more than 123 registers, with an argument exception before sending.
        /// </summary>
        public void WriteMultipleRegisters(byte slaveAddress, ushort startAddress, ushort[] data)
        {
            transport.Execute(slaveAddress, new Message.WriteMultipleRegistersRequest(slaveAddress, startAddress, new Data.RegisterCollection(data)).ProtocolDataUnit);
        }

        /// <summary>
        /// This is an empty body in the stub, so disposing the master leaves the TcpClient or
        /// SerialPort open. NModbus's master disposes its transport, and with it the underlying
        /// connection.
        /// </summary>
        public virtual void Dispose() { }
    }

    public class ModbusSerialMaster : ModbusMaster, IModbusSerialMaster
    {
        public ModbusSerialMaster(ModbusTransport transport) : base(transport) { }
    }

    public class ModbusIpMaster : ModbusMaster
    {
        public ModbusIpMaster(ModbusTransport transport) : base(transport) { }
    }
}

namespace NModbus.Serial
{
    public static class ModbusFactoryExtensions
    {
        public static IModbusSerialMaster CreateRtuMaster(this IModbusFactory factory, SerialPort port) => new ModbusSerialMaster(new SerialTransport(port));
    }
}

namespace NModbus.Data
{
    public class RegisterCollection : Collection<ushort>
    {
        public RegisterCollection(params ushort[] registers) : base(registers.ToList()) { }
    }
}

namespace NModbus.Message
{
    public class WriteMultipleRegistersRequest
    {
        public WriteMultipleRegistersRequest(byte slaveAddress, ushort startAddress, Data.RegisterCollection data)
        {
            var pdu = new System.Collections.Generic.List<byte> { 16, (byte)(startAddress >> 8), (byte)startAddress, (byte)(data.Count >> 8), (byte)data.Count, (byte)(data.Count * 2) };
            foreach (ushort r in data)
            {
                pdu.Add((byte)(r >> 8));
                pdu.Add((byte)r);
            }
            ProtocolDataUnit = pdu.ToArray();
            MessageFrame = new[] { slaveAddress }.Concat(ProtocolDataUnit).ToArray();
        }

        public byte[] ProtocolDataUnit { get; }

        /// <summary>
        /// Slave address and PDU, without CRC.
        /// </summary>
        public byte[] MessageFrame { get; }
    }
}

namespace NModbus.Utility
{
    public static class ModbusUtility
    {
        /// <summary>
        /// CRC-16/MODBUS: low byte first.
        /// </summary>
        public static byte[] CalculateCrc(byte[] data)
        {
            ushort crc = 0xFFFF;
            foreach (byte b in data)
            {
                crc ^= b;
                for (int i = 0; i < 8; i++)
                    crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
            }
            return new[] { (byte)crc, (byte)(crc >> 8) };
        }
    }
}
