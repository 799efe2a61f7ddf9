/*
 * Fills the inherited serial settings from one XML node. Every attribute is read with a default,
 * and protocol, stopbits and parity are mapped to enums. They are stored through the base class's
 * typed properties, which write back the matching attribute string or number.
 */
using MiveTra.Utils;
using System;
using System.Reflection;
using System.Xml;

namespace TordeTix.Xml
{
	public class XmlSerialSettings : SerialSettings
	{
		public XmlSerialSettings(XmlNode node)
		{
			try
			{
				// ID-Attribut einlesen
				Id = XmlUtils.GetId(node);

				// Protokoll
				String prot = XmlUtils.GetAttribute(node, "protocol", "admodbus");
				switch (prot)
				{
					case "admodbus":
						Protocol = CommunicationProtocol.AdModbus;
						break;

					case "ad232":
						Protocol = CommunicationProtocol.AD232;
						break;

					default:
						Protocol = CommunicationProtocol.AdModbus;
						break;
				}

				// Baud (19200)
				Baud = XmlUtils.GetS32(node, "baud", 19200);

				// Databits (8)
				Databits = XmlUtils.GetS32(node, "databits", 8);

				// Stopbits (1)
				Int32 sb = XmlUtils.GetS32(node, "stopbits", 1);
				// Only 2 gives two stop bits; 0, 3 or any other number gives one.
				Stopbits = (sb == 2) ? System.IO.Ports.StopBits.Two : System.IO.Ports.StopBits.One;

				// Parity (Even)
				String par = XmlUtils.GetAttribute(node, "parity", "e");
				switch (par)
				{
					case "e":
						Parity = System.IO.Ports.Parity.Even;
						break;

					case "o":
						Parity = System.IO.Ports.Parity.Odd;
						break;

					default:
						Parity = System.IO.Ports.Parity.None;
						break;
				}
			}
			catch (Exception e)
			{
				// The new exception carries only the message text, not the caught exception.
				throw new Exception(MessageUtils.BuildMessage(MethodInfo.GetCurrentMethod(), e.Message));
			}
		}
	}
}
