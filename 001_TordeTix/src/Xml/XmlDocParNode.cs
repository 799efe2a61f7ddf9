/*
 * Models a free-text note stored in the XML that is documented but never transferred: it has no
 * size, and setting it only writes the attribute and marks the file changed.
 */
using MiveTra.Interfaces;
using MiveTra.Utils;
using MiveTra.Xml;
using System.Xml;

namespace TordeTix.Xml
{
    public class XmlDocParNode : XmlBaseNode, IDocParNode
    {
        public XmlDocParNode(XmlNode x, IDeviceFile deviceFile) : base(x, deviceFile)
        {
            TotalByteSize = 0;
        }

        public string Value
        {
            get
            {
                return XmlUtils.GetAttribute(xmlNode, XmlAttributeNames.Value, "");
            }
            set
            {
                // Unlike the Value setters of the other nodes, this raises no PropertyChanged, so
                // the file is marked changed but its synchronized state is left alone.
                if (Value != value)
                {
                    XmlUtils.SetAttribute(xmlNode, XmlAttributeNames.Value, value);
                    DeviceFile.Changed = Utils.AppStrings.FileChanged;
                }
            }
        }

        public override string GetDoc()
        {
            return Label + ": '" + Value + "'";
        }

        public override string ToString()
        {
            return base.ToString() + ", Value='" + Value + "'";
        }

    }
}
