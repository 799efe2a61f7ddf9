/*
 * Models a real-time clock parameter whose value is an int array kept in the XML attribute, and
 * converts it to and from the text shown in the interface. Setting Value writes the attribute,
 * marks the file changed and runs the change script.
 */
using MiveTra.Interfaces;
using MiveTra.Utils;
using MiveTra.Xml;
using System;
using System.Linq;
using System.Xml;

namespace TordeTix.Xml
{
    public class XmlDateTimeRtcParNode : XmlBaseNode, IDateTimeRtcParNode
    {
        public XmlDateTimeRtcParNode(XmlNode x, IDeviceFile deviceFile) : base(x, deviceFile)
        {
            DataType = DataTypes.datetime;
            // Counts three 4-byte integers, 12 bytes, whatever the length of the array in Value.
            TotalByteSize = sizeof(int) * 3;
            Address = XmlUtils.GetAddress(x, XmlAttributeNames.Address);
            OnChange = XmlUtils.GetAttribute(x, XmlAttributeNames.OnChange, "");
        }

        public DataTypes DataType { get; }
        public int[] Value
        {
            get
            {
                return XmlUtils.GetS32(xmlNode, XmlAttributeNames.Value);
            }
            set
            {
                if (!(Value?.SequenceEqual(value) ?? false))
                {
                    XmlUtils.SetS32(xmlNode, XmlAttributeNames.Value, value);
                    OnPropertyChanged(nameof(Value));
                    try
                    {
                        // Script errors are swallowed; the value already written stays.
                        V8.Execute(OnChange);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }
             public ushort Address { get; }
        public string OnChange { get; }

        /// <summary>
        /// Any formatting error gives an empty string instead of an exception.
        /// </summary>
        public string Format(int[] fromModel)
        {
            try
            {
                return TimeUtils.FormatRtc(fromModel);
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Input that cannot be parsed falls back to the current local time as six values: day,
        /// month, year, hour, minute, second.
        /// </summary>
        public int[] Parse(string fromGui)
        {
            try
            {
                return TimeUtils.ParseRtc(fromGui);
            }
            catch (Exception)
            {
                var now = DateTime.Now;
                return new int[] { now.Day, now.Month, now.Year, now.Hour, now.Minute, now.Second };
            }
        }

        public override string ToString()
        {
            return $"{base.ToString()}, Type='{DataType}', Value='{Value}', Address='{Address}'";
        }
    }
}
