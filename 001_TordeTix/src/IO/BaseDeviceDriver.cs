/*
 * Base of every device driver: the identity a Ping fills in (firmware id, version, serial number,
 * response time, OEM text, on-time and loop-time), the slave address and connection text, and the
 * device operations that each protocol supplies. Find asks the device for its firmware id again
 * and accepts it when it contains one of the given ids, as the catalogue lookup by firmware id
 * matches.
 */
using MiveTra.Interfaces;
using MiveTra.Utils;
using System;
using System.Linq;

namespace TordeTix.IO
{
    public abstract class BaseDeviceDriver : IDeviceDriver
    {
        public string SlaveId { get; protected set; } = "";
        public Version Version { get; protected set; }
        public uint SerialNumber { get; protected set; }
        public TimeSpan ResponseTime { get; protected set; } = TimeSpan.MaxValue;
        public string ConnectionInfo { get; protected set; } = "";
        public byte SlaveAddress { get; set; } = 1;
        public string Oem { get; protected set; } = "";
        public uint OnTime { get; protected set; }
        public uint LoopTime { get; protected set; }

        public abstract bool IsOpen { get; }
        public abstract bool TestConnection();
        public abstract void Open();
        public abstract void Close();
        public abstract bool Ping();
        public abstract byte[] ReadRaw(int count);
        public abstract void WriteRaw(byte[] bytes);
        public abstract string GetVerbose();
        public abstract Version ReadSlaveVersion();
        public abstract uint ReadSerialNumber();
        public abstract string ReadSlaveId();
        public abstract double Read(ushort startadress, DataTypes desired_type);
        public abstract void Write(ushort startadress, DataTypes desired_type, double data);
        public abstract string ReadString(ushort startadress, ushort stringLen);
        public abstract void WriteString(ushort startadress, ushort stringLen, string data);
        public abstract int[] ReadRtc(ushort startadress);
        public abstract void WriteRtc(ushort startadress, int[] datetime);
        public abstract string CallBootLoader();
        public abstract void ResetDevice();
        public abstract void SetFactorySettings();

        /// <summary>
        /// A device that does not answer, or whose id contains none of fwIds, is not found.
        /// </summary>
        public bool Find(string[] fwIds)
        {
            string id;
            try
            {
                id = ReadSlaveId().Split('\0')[0];
            }
            catch (Exception)
            {
                return false;
            }
            if (id != "")
            {
                SlaveId = id;
            }
            return id != "" && fwIds != null && fwIds.Any(fwid => id.Contains(fwid));
        }
    }
}
