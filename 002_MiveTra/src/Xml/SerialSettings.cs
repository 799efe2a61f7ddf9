/*
 * Holds the parameters of a serial link with common defaults (19200 baud, 8 data bits, even
 * parity, one stop bit, 500 for both timeouts). It can also build them from a short
 * comma-separated text.
 */
using System;
using System.IO.Ports;
using MiveTra.Interfaces;
using MiveTra.Utils;

namespace MiveTra.Xml
{
    public class SerialSettings : ISerialSettings, ICloneable
    {
        public string Id { get; set; } = "";
        public int Baud { get; set; } = 19200;
        public int Databits { get; set; } = 8;
        public Parity Parity { get; set; } = Parity.Even;
        public StopBits Stopbits { get; set; } = StopBits.One;
        public bool Duplex { get; set; } = true;
        public int ReadTimeout { get; set; } = 500;
        public int WriteTimeout { get; set; } = 500;

        public SerialSettings() { }

        /// <summary>
        /// Creates the serial settings from a string in the format
        /// 19200, 8, e, 1.
        /// </summary>
        /// <param name="bitprotocol"></param>
        public SerialSettings(string bitprotocol)
        {
            try
            {
                // Expects four comma-separated parts: "9600, 7, o, 2" gives 9600 baud, 7 data
                // bits, odd parity and two stop bits. Any letter other than e or o means no
                // parity.
                var param = bitprotocol.Split(',');
                Baud = int.Parse(param[0].Trim());
                Databits = int.Parse(param[1].Trim());
                if (param[2].Trim().ToLower() == "e")
                {
                    Parity = Parity.Even;
                }
                else if (param[2].Trim().ToLower() == "o")
                {
                    Parity = Parity.Odd;
                }
                else
                {
                    Parity = Parity.None;
                }
                if (int.Parse(param[3].Trim()) == 2)
                {
                    Stopbits = StopBits.Two;
                }
                else
                {
                    Stopbits = StopBits.One;
                }
            }
            catch (Exception)
            {
                // Null text, fewer than four parts or a non-number resets all four values to their
                // defaults, even those already parsed.
                Baud = 19200;
                Databits = 8;
                Parity = Parity.Even;
                Stopbits = StopBits.One;
            }
        }

        /// <summary>
        /// Neither constructor here sets this, so it keeps the enum's zero value until assigned.
        /// </summary>
        public CommunicationProtocol Protocol { get; set; }

        public object Clone()
        {
            // A shallow copy suffices: every member is a value type or an immutable string.
            return this.MemberwiseClone();
        }

        public override string ToString()
        {
            // Gives text such as ['AdModbus', '19200', '8', 'Even', 'One']. Id, Duplex and the
            // timeouts are not shown.
            return String.Format("['{0}', '{1}', '{2}', '{3}', '{4}']", Protocol, Baud, Databits, Parity, Stopbits);
        }
    }
}
