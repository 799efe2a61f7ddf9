/*
 * Wraps a text parameter stored in the element's value attribute. Its minimum and maximum lengths
 * come from the min and max attributes. Setting Value rewrites the attribute, raises a change
 * event and runs the OnChange script.
 */
using MiveTra.Interfaces;
using MiveTra.Utils;
using MiveTra.Xml;
using Microsoft.ClearScript.V8;
using System;
using System.Xml;

namespace TordeTix.Xml
{
    public class XmlStringParNode : XmlBaseNode, IStringParNode
    {
        public XmlStringParNode(
            XmlNode x,
            IDeviceFile deviceFile
            ) : base(x, deviceFile)
        {
            Value = XmlUtils.GetAttribute(x, XmlAttributeNames.Value, "");
            MaxLen = x.GetS32(XmlAttributeNames.Max, 0);
            MinLen = x.GetS32(XmlAttributeNames.Min, 0);
            // Byte size is the maximum length rounded up to an even number: max 5 gives 6 bytes,
            // max 8 stays 8.
            TotalByteSize = (MaxLen % 2 == 0) ? MaxLen : MaxLen + 1;
            Address = x.GetAddress(XmlAttributeNames.Address, 0);
            OnChange = XmlUtils.GetAttribute(x, XmlAttributeNames.OnChange, "");
        }


        public string Value
        {
            get { return XmlUtils.GetAttribute(xmlNode, XmlAttributeNames.Value, ""); }
            set
            {
                // Only a different string triggers the write, the event and the script. Any
                // exception the script throws is discarded.
                if (Value != value)
                {
                    xmlNode.SetAttribute(XmlAttributeNames.Value, value);
                    OnPropertyChanged("Value");
                    try
                    {
                        V8.Execute(OnChange);
                    }
                    catch (Exception) { }
                }
            }
        }

        public int MaxLen { get; } = 0;
        public int MinLen { get; } = 0;

        public ushort Address { get; }

        public string OnChange { get; }


        public override string ToString()
        {
            return string.Format("{0}, Value='{1}', Address='{2}', Length='{3}'",
                base.ToString(),
                Value,
                Address,
                MaxLen
                );
        }

        public override string GetDoc()
        {
            return Label + ": '" + Value + "'";
        }

        public override string GetHelp()
        {
            string res = base.GetHelp() + "\n";
            // The help text shows the allowed number of characters as (min ... max).
            res += string.Format("Anzahl Zeichen: ({0} ... {1}) Zeichen\n", MinLen, MaxLen);
            return res;
        }
    }
}
