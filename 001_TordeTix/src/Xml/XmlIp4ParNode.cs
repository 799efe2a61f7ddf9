/*
 * Represents an IPv4 address parameter stored as one unsigned 32-bit value in the node's value
 * attribute, always 4 bytes wide. Format and Parse convert between that number and dotted text,
 * with the most significant byte first. Value reads and writes the XML attribute directly. A real
 * change raises a property notification and runs the OnChange script.
 */
using MiveTra.Interfaces;
using MiveTra.Xml;
using MiveTra.Utils;
using System;
using System.Net;
using System.Xml;

namespace TordeTix.Xml
{

    public class XmlIp4ParNode : XmlBaseNode, IIp4ParNode
    {       
        public XmlIp4ParNode(XmlNode x, IDeviceFile deviceFile) : base(x, deviceFile)
        {
            DataType = DataTypes.ip4;
            TotalByteSize = 4;
            // This passes through the setter, but the attribute already holds this value, so
            // nothing is written, notified or run.
            Value = XmlUtils.GetU32(x, XmlAttributeNames.Value, 0);
            Address = XmlUtils.GetAddress(x, XmlAttributeNames.Address, 0);
            OnChange = XmlUtils.GetAttribute(x, XmlAttributeNames.OnChange, "");
        }

        // only in ctor public
        public DataTypes DataType { get; }

        // implemented in Interface --> public

        public uint Value
        {
            get { return XmlUtils.GetU32(xmlNode, XmlAttributeNames.Value, 0); }
            set
            {
                if (Value != value)
                {
                    XmlUtils.SetU32(xmlNode, XmlAttributeNames.Value, value);
                    OnPropertyChanged(nameof(Value));
                    // Script errors are ignored, so a failing OnChange never undoes or blocks the
                    // new value.
                    try { V8.Execute(OnChange); } catch (Exception) { }
                }
            }
        }

        // in ctor and properties public

        public ushort Address { get; }
        public string OnChange { get; }

        // methods only public

        public string Format(UInt32 fromModel)
        {
            byte[] bytes = new IPAddress(fromModel).GetAddressBytes();
            return string.Format("{0}.{1}.{2}.{3}", bytes[3], bytes[2], bytes[1], bytes[0]);
        }

        public string Format()
        {
            return Format(Value);
        }

        public UInt32 Parse(string fromGui)
        {
            try
            {
                byte[] bytes = IPAddress.Parse(fromGui).GetAddressBytes();
                return bytes[3] + ((uint)bytes[2] << 8) + ((uint)bytes[1] << 16) + ((uint)bytes[0] << 24);
            }
            catch
            {
                throw new FormatException();
            }
        }

        // overridings only public

        public override string ToString()
        {
            return $"{base.ToString()}, Type='{DataType}', Value='{Value}', Address='{Address}'";
        }

    }
}
