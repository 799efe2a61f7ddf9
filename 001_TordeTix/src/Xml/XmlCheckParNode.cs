/*
 * Models a bit-flag parameter: an integer Value whose bits each switch one entry of a shared item
 * list, with help and documentation text built from those items. Edits go straight into the XML
 * attribute, mark the file changed and run the node's change script.
 */
using MiveTra.Interfaces;
using MiveTra.Utils;
using MiveTra.Xml;
using System;
using System.Collections.Generic;
using System.Xml;

namespace TordeTix.Xml
{
    public class XmlCheckParNode : XmlBaseNode, ICheckParNode
    {
        public XmlCheckParNode(XmlNode x, IDeviceFile deviceFile) : base(x, deviceFile)
        {
            DataType = XmlUtils.GetDataType(x);
            // The byte size comes from the data type table, not from the number of items.
            TotalByteSize = DataUtils.DataSize[DataType];
            // This reads the attribute and assigns it back through the setter, which sees no
            // difference, so it writes nothing and runs no script.
            Value = XmlUtils.GetS32(x, XmlAttributeNames.Value, 0);
            Address = XmlUtils.GetAddress(x, XmlAttributeNames.Address);
            OnChange = XmlUtils.GetAttribute(x, XmlAttributeNames.OnChange, "");
            // The listitem attribute must exist. Its id is looked up across the whole document
            // under listitems, so several check nodes can share one item list.
            var itemId = x.Attributes["listitem"].Value;
            var nodeItem = x.SelectSingleNode("//listitems/listitem[@id='" + itemId + "']");
            var items = XmlListEntry.CreateItems(nodeItem);
            Items = items;
        }

        public DataTypes DataType { get; }
        public int Value
        {
            get
            {
                return XmlUtils.GetS32(xmlNode, XmlAttributeNames.Value, 0);
            }
            // Writes the attribute, raises the change that marks the file, then runs OnChange; any
            // script error is ignored and the new value stays.
            set
            {
                if (Value != value)
                {
                    XmlUtils.SetS32(xmlNode, XmlAttributeNames.Value, value);
                    OnPropertyChanged(nameof(Value));
                    try
                    {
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
        public IListItem[] Items { get; }
        public string SelectedListlabel { get; }

        public string SelectedListtext { get; }

        public double SelectedListvalue { get; }

        public string SelectedListid { get; }

        public string SelectedListunit { get; }

        public override string ToString()
        {
            return $"{base.ToString()}, Type='{DataType}', Value='{Value}', Address='{Address}', ListItems='{Items.Length}'";
        }

        /// <summary>
        /// Bit i of Value selects Items[i]: Value 5 (binary 101) lists the labels of items 0 and 2,
        /// so a node labelled Mode gives "Mode=A, C".
        /// </summary>
        public override string GetDoc()
        {
            var items = new List<string>();
            for (int i = 0; i < Items.Length; i++)
            {
                int bit = 1 << i;
                if ((Value & bit) > 0)
                {
                    items.Add(Items[i].Label ?? "");
                }
            }
            return Label + "=" + string.Join(", ", items);
        }

        public override string GetHelp()
        {
            var s = base.GetHelp() + "\n";
            foreach (var m in Items)
            {
                s += m.Label + " - " + m.Text + "\n";
            }
            return s;
        }

    }
}
