/*
 * Wraps a timestamp parameter stored as an unsigned 32-bit number in the value attribute, four
 * bytes at one address. Text conversion is left to TimeUtils: Format casts the stored number to
 * int, and Parse casts the parsed int back to uint. Any failure in either direction becomes a
 * FormatException. Setting Value rewrites the attribute, raises a change event and runs the
 * OnChange script.
 */
using MiveTra.Interfaces;
using MiveTra.Utils;
using MiveTra.Xml;
using Microsoft.ClearScript.V8;
using System;
using System.Xml;

namespace TordeTix.Xml
{
    public class XmlTimestampParNode : XmlBaseNode, ITimestampParNode, IU32Data
    {
        public XmlTimestampParNode(
            XmlNode x, IDeviceFile deviceFile) : base(x, deviceFile)
        {
            DataType = DataTypes.timestamp;
            TotalByteSize = 4;
            Value = x.GetU32(XmlAttributeNames.Value, 0);
            Address = x.GetAddress(XmlAttributeNames.Address, 0);
            OnChange = XmlUtils.GetAttribute(x, XmlAttributeNames.OnChange, "");
        }



        public DataTypes DataType { get; }

        public uint Value
        {
            get { return xmlNode.GetU32(XmlAttributeNames.Value, 0); }
            set
            {
                // Equal values skip the write, the event and the script.
                if (Value != value)
                {
                    xmlNode.SetU32(XmlAttributeNames.Value, value);
                    OnPropertyChanged("Value");
                    try
                    {
                        V8.Execute(OnChange);
                    }
                    catch (Exception) { }
                }
            }
        }


        public ushort Address { get; }

        public string OnChange { get; }

        public string Format(uint fromModel)
        {
            try
            {
                // In an unchecked context the cast keeps the bit pattern, so 4294967295 is passed
                // on as -1.
                return (TimeUtils.FormatTimestamp((int)fromModel));
            }
            catch (Exception)
            {
                throw new FormatException();
            }
        }

        public string Format()
        {
            return Format(Value);
        }


        public uint Parse(string fromGui)
        {
            try
            {
                return (uint)TimeUtils.ParseTimestamp(fromGui);
            }
            catch (Exception)
            {
                throw new FormatException();
            }

        }

        public override string ToString()
        {
            return string.Format("{0}, Type='{1}', Value='{2}', Address='{3}'",
                base.ToString(),
                DataType,
                Value,
                Address
                );
        }


    }
}
