/*
 * What the program asks of a device connection, of a serial line's settings and of a bootloader.
 */
using MiveTra.Events;
using MiveTra.IO;
using MiveTra.Utils;
using System;
using System.IO.Ports;

namespace MiveTra.Interfaces
{
    /// <summary>
    /// One device connection. Registers are addressed by start address and a DataTypes value, and
    /// all numbers pass as double. Strings need an explicit length. The clock passes as an int
    /// array.
    /// </summary>
    public interface IDeviceDriver
    {
        bool TestConnection();
        bool Ping();
        void Open();
        void Close();
        /// <summary>
        /// Takes a list of firmware ids and reports success as a bool.
        /// </summary>
        bool Find(string[] fwIds);
        string SlaveId { get; }
        uint SerialNumber { get; }
        byte SlaveAddress { get; set; }
        string ConnectionInfo { get; }
        /// <summary>
        /// The editors cast the double to int or uint for integer nodes.
        /// </summary>
        double Read(ushort startadress, DataTypes desired_type);
        void Write(ushort startadress, DataTypes desired_type, double data);
        string ReadString(ushort startadress, ushort stringLen);
        void WriteString(ushort startadress, ushort stringLen, string data);
        int[] ReadRtc(ushort startadress);
        void WriteRtc(ushort startadress, int[] datetime);
        Version ReadSlaveVersion();
        void ResetDevice();
        void SetFactorySettings();
        string GetVerbose();
    }

    /// <summary>
    /// A serial connection. It adds raw byte input and output beside register access, plus a
    /// bootloader call that returns a string.
    /// </summary>
    public interface IDeviceDriverSerial : IDeviceDriver
    {
        AdSerialPort Port { get; }
        void WriteRaw(byte[] bytes);
        byte[] ReadRaw(int count);
        string CallBootLoader();
    }

    public interface IDeviceDriverTcp : IDeviceDriver
    {
    }

    /// <summary>
    /// Line settings built from the System.IO.Ports Parity and StopBits types, with the protocol
    /// chosen from CommunicationProtocol.
    /// </summary>
    public interface ISerialSettings
    {
        int Baud { get; }
        Parity Parity { get; }
        int Databits { get; }
        StopBits Stopbits { get; }
        /// <summary>
        /// The timeouts are plain ints.
        /// </summary>
        int ReadTimeout { get; }
        int WriteTimeout { get; }
        CommunicationProtocol Protocol { get; }
    }

    /// <summary>
    /// Reports progress and messages through events while Update runs for the given firmware ids.
    /// </summary>
    public interface IBootloader
    {
        event EventHandler<ProgressEventArgs> ProgressChanged;
        event EventHandler<MessageEventArgs> Info;
        event EventHandler<MessageEventArgs> Warning;
        event EventHandler<MessageEventArgs> Error;
        void Update(string[] fwid);
    }
}
