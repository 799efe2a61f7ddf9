/*
 * Serial port that starts with settings from an ISerialSettings object and can later switch to
 * other settings and back. The constructors apply either default SerialSettings or a given set and
 * keep it as SerialSetting. SetupPort applies a new set, and RestorePort applies the kept one
 * again.
 */
using MiveTra.Interfaces;
using MiveTra.Xml;
using System;
using System.IO.Ports;

namespace MiveTra.IO
{
    public class AdSerialPort : SerialPort
    {
        public AdSerialPort(string portname) : base()
        {
            // An empty name is rejected the same way as null.
            if (string.IsNullOrEmpty(portname))
                throw new ArgumentNullException("portname");
            this.PortName = portname;
            SerialSetting = new SerialSettings();

            BaudRate = SerialSetting.Baud;
            Parity = SerialSetting.Parity;
            DataBits = SerialSetting.Databits;
            StopBits = SerialSetting.Stopbits;
            ReadTimeout = SerialSetting.ReadTimeout;
            WriteTimeout = SerialSetting.WriteTimeout;
        }
        /// <summary>
        /// The chained constructor first applies the defaults, and then the given set replaces
        /// them.
        /// </summary>
        public AdSerialPort(string portname, ISerialSettings set) : this(portname)
        {
            if (set == null)
                throw new ArgumentNullException("set");

            SerialSetting = set;
            BaudRate = SerialSetting.Baud;
            Parity = SerialSetting.Parity;
            DataBits = SerialSetting.Databits;
            StopBits = SerialSetting.Stopbits;
            ReadTimeout = SerialSetting.ReadTimeout;
            WriteTimeout = SerialSetting.WriteTimeout;
        }

        public bool Duplex { get; set; } = false;
        public ISerialSettings SerialSetting { get; }

        public string FtdiInfo { get; set; }

        public void SetupPort(string settings)
        {
            SetupPort(new SerialSettings(settings));
        }

        public void SetupPort(ISerialSettings set)
        {
            // When every value already matches, nothing happens and an open port stays open.
            if (
                 BaudRate != set.Baud
                 || Parity != set.Parity
                 || DataBits != set.Databits
                 || StopBits != set.Stopbits
                 || WriteTimeout != set.WriteTimeout
                 || ReadTimeout != set.ReadTimeout
                 )
            {
                // The port is closed before the change and is not reopened here, so the caller
                // must Open it again.
                if (this.IsOpen)
                {
                    Close();
                }

                BaudRate = set.Baud;
                Parity = set.Parity;
                DataBits = set.Databits;
                StopBits = set.Stopbits;
                WriteTimeout = set.WriteTimeout;
                ReadTimeout = set.ReadTimeout;
            }
        }
        public void RestorePort()
        {
            // SerialSetting is only assigned in the constructors, so this always returns to the
            // constructor's settings.
            SetupPort(SerialSetting);
        }

        public override string ToString()
        {
            return string.Format("{0}['{1}', '{2}', '{3}', '{4}', '{5}']", PortName, IsOpen ? "Open":"Closed",BaudRate, DataBits, Parity, StopBits);
        }
    }
}
