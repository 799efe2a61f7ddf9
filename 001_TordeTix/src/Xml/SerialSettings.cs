/*
 * Holds one serial port configuration in the string and integer form that XmlSerializer writes as
 * attributes. On every access it converts between that form and the Protocol, Parity and Stopbits
 * enums. Instances can also be built from comma separated text, copied and printed.
 */
using MiveTra.Interfaces;
using MiveTra.Utils;
using System.Xml.Serialization;

namespace TordeTix.Xml
{
	public class SerialSettings : ISerialSettings, System.ICloneable
	{
		[XmlAttribute(AttributeName = "id")]
		public System.String Id { get; set; } = "";

		/// <summary>
		/// Lower-case properties hold the serialized text; the enum properties below read and write
		/// them.
		/// </summary>
		[XmlAttribute(AttributeName = "protocol")]
		public System.String protocol { get; set; } = "admodbus";

		[XmlAttribute(AttributeName = "baud")]
		public System.Int32 Baud { get; set; } = 19200;

		[XmlAttribute(AttributeName = "databits")]
		public System.Int32 Databits { get; set; } = 8;

		[XmlAttribute(AttributeName = "parity")]
		public System.String parity { get; set; } = "e";

		[XmlAttribute(AttributeName = "stopbits")]
		public System.Int32 stopBits { get; set; } = 1;

		public System.Int32 ReadTimeout { get; set; } = 500;

		public System.Int32 WriteTimeout { get; set; } = 500;

		public SerialSettings()
		{ }

		/// <summary>
		/// Splits text of the form baud,databits,parity,stopbits: "9600,8,o,2" gives 9600 baud, 8
		/// data bits, odd parity and two stop bits. Parts after the fourth are ignored and protocol
		/// keeps admodbus. Each part is trimmed, and the parity part is compared ignoring case.
		/// </summary>
		public SerialSettings(System.String bitprotocol)
		{
			try
			{
				System.String[] str = bitprotocol.Split(',');
				Baud = System.Int32.Parse(str[0].Trim());
				Databits = System.Int32.Parse(str[1].Trim());
				if (str[2].Trim().ToLower() == "e")
					Parity = System.IO.Ports.Parity.Even;
				else if (str[2].Trim().ToLower() == "o")
					Parity = System.IO.Ports.Parity.Odd;
				else
					Parity = System.IO.Ports.Parity.None;
				if (System.Int32.Parse(str[3].Trim()) == 2)
					Stopbits = System.IO.Ports.StopBits.Two;
				else
					Stopbits = System.IO.Ports.StopBits.One;
			}
			catch (System.Exception)
			{
				// Null text, fewer than four parts or a non-numeric number lands here and sets all
				// four values again to 19200, 8, even and one.
				Baud = 19200;
				Databits = 8;
				Parity = System.IO.Ports.Parity.Even;
				Stopbits = System.IO.Ports.StopBits.One;
			}
		}

		// Convert Protocol
		public CommunicationProtocol Protocol
		{
			get
			{
				switch (protocol)
				{
					case "admodbus":
						return CommunicationProtocol.AdModbus;

					case "ad232":
						return CommunicationProtocol.AD232;

					default:
						return CommunicationProtocol.AdModbus;
				}
			}

			set
			{
				switch (value)
				{
					case CommunicationProtocol.AdModbus:
						protocol = "admodbus";
						break;

					case CommunicationProtocol.AD232:
						protocol = "ad232";
						break;

					default:
						protocol = "ad232";
						break;
				}
			}
		}

		// Convert Parity
		public System.IO.Ports.Parity Parity
		{
			get
			{
				switch (parity)
				{
					case "e":
						return System.IO.Ports.Parity.Even;

					case "o":
						return System.IO.Ports.Parity.Odd;

					default:
						return System.IO.Ports.Parity.None;
				}
			}

			set
			{
				// Mark and Space are stored as "n" and so read back as None.
				if (value == System.IO.Ports.Parity.Even)
					parity = "e";
				else if (value == System.IO.Ports.Parity.Odd)
					parity = "o";
				else
					parity = "n";
			}
		}

		// Convert Stopbits
		public System.IO.Ports.StopBits Stopbits
		{
			get
			{
				switch (stopBits)
				{
					case 1:
						return System.IO.Ports.StopBits.One;

					case 2:
						return System.IO.Ports.StopBits.Two;

					default:
						return System.IO.Ports.StopBits.One;
				}
			}

			set
			{
				// OnePointFive and None are stored as 1 and read back as One.
				switch (value)
				{
					case System.IO.Ports.StopBits.One:
						stopBits = 1;
						break;

					case System.IO.Ports.StopBits.Two:
						stopBits = 2;
						break;

					default:
						stopBits = 1;
						break;
				}
			}
		}

		public System.Object Clone()
		{
			// Every property is a string or an integer, so the shallow copy shares nothing that
			// can change.
			return MemberwiseClone();
		}

		public override System.String ToString()
		{
			// A default instance prints ['AdModbus', '19200', '8', 'Even', 'One'].
			return System.String.Format("['{0}', '{1}', '{2}', '{3}', '{4}']",
				Protocol, Baud, Databits, Parity, Stopbits);
		}
	}
}
