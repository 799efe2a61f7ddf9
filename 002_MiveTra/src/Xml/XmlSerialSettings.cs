/*
 * Reads serial port settings from the attributes of an XML node through XmlUtils, giving AdModbus,
 * 19200, 8, 1 and even parity as the values for absent attributes. Any failure is wrapped in one
 * exception.
 */
using System;
using System.Reflection;
using System.Xml;
using MiveTra.Utils;

namespace MiveTra.Xml
{
    public class XmlSerialSettings : SerialSettings
    {
        public XmlSerialSettings(XmlNode node)
        {
            try
            {
                Id = XmlUtils.GetId(node);
                string prot = XmlUtils.GetAttribute(node, "protocol", "admodbus");
                // Any protocol text other than exactly "ad232" selects AdModbus.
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
                Baud = XmlUtils.GetS32(node, "baud", 19200);
                Databits = XmlUtils.GetS32(node, "databits", 8);
                int stopbits = XmlUtils.GetS32(node, "stopbits", 1);
                // Only 2 selects two stop bits; any other number, including 0, gives one.
                Stopbits = stopbits == 2 ? System.IO.Ports.StopBits.Two : System.IO.Ports.StopBits.One;
                string parity = XmlUtils.GetAttribute(node, "parity", "e");
                // Matching is case-sensitive, so "E" or "none" both give no parity, unlike the
                // string constructor, which lowercases.
                switch (parity)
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
                // Read and write timeouts are not taken from the node and keep the base class's
                // 500.
                Duplex = true;
            }
            catch (Exception ex)
            {
                // The new exception carries only the old message, under the heading
                // "XmlSerialSettings..ctor(node)" from BuildMessage.
                throw new Exception(MessageUtils.BuildMessage(MethodBase.GetCurrentMethod(), ex.Message));
            }
        }
    }
}
