/*
 * Represents a list parameter whose stored integer is a zero-based index into entries defined in a
 * shared listitems section of the document. The constructor reads the type, byte size, address and
 * item set. It then reads the selected label once, so a bad index or missing items fail while the
 * node is being built. Value reads and writes the XML attribute. A change notifies every Selected
 * property, because they all derive from Value, and then runs the OnChange script.
 */
using MiveTra.Utils;
using MiveTra.Interfaces;
using MiveTra.Xml;
using System;
using System.Xml;

namespace TordeTix.Xml
{
    public class XmlListParNode : XmlBaseNode, IListParNode
    {
        public XmlListParNode(XmlNode x, IDeviceFile deviceFile) : base(x, deviceFile)
        {
            DataType = XmlUtils.GetDataType(x);
            TotalByteSize = DataUtils.DataSize[DataType];
            Address = XmlUtils.GetAddress(x, XmlAttributeNames.Address, 0);
            OnChange = XmlUtils.GetAttribute(x, XmlAttributeNames.OnChange, "");

            // The listitem attribute is required. Without it this throws, and the enclosing group
            // reports the failure.
            string listItem = xmlNode.Attributes["listitem"].Value;
            // The leading "//" searches the whole document, so several list parameters can share
            // one listitems entry by its id.
            XmlNode listNode = xmlNode.SelectSingleNode("//listitems/listitem[@id='" + listItem + "']");
            IListItem[] items = XmlListEntry.CreateItems(listNode);
            Items = items;

            // The attribute already holds this value, so the setter changes nothing and raises no
            // events.
            Value = XmlUtils.GetS32(x, XmlAttributeNames.Value, 0);
            // This throws when Items is null or when Value lies outside the item range, so an
            // invalid node is never created.
            string s = SelectedListlabel;
        }

        // only in ctor public
        public DataTypes DataType { get; }

        // implemented in Interface --> public

        public int Value
        {
            get { return XmlUtils.GetS32(xmlNode, XmlAttributeNames.Value, 0); }
            set
            {
                if (Value != value)
                {
                    XmlUtils.SetS32(xmlNode, XmlAttributeNames.Value, value);
                    OnPropertyChanged(nameof(Value));
                    OnPropertyChanged(nameof(SelectedListlabel));
                    OnPropertyChanged(nameof(SelectedListunit));
                    OnPropertyChanged(nameof(SelectedListtext));
                    OnPropertyChanged(nameof(SelectedListvalue));
                    OnPropertyChanged(nameof(SelectedListid));
                    try { V8.Execute(OnChange); } catch (Exception) { }
                }
            }
        }

        // in ctor and properties public

        public ushort Address { get; }
        public string OnChange { get; }
        public IListItem[] Items { get; }

        /// <summary>
        /// Value is the index into Items. For example, value 2 selects the third entry. An index
        /// outside the array throws.
        /// </summary>
        public string SelectedListlabel
        {
            get { return Items[Value].Label; }
        }

        public string SelectedListtext
        {
            get { return Items[Value].Text; }
        }

        public double SelectedListvalue
        {
            get { return Items[Value].Data; }
        }
        public string SelectedListid
        {
            get { return Items[Value].Id; }
        }

        public string SelectedListunit
        {
            get { return Items[Value].Unit; }
        }

        // overridings only public

        public override string ToString()
        {
            return $"{base.ToString()}, Type='{DataType}', Value='{Value}', Address='{Address}', ListItems='{Items.Length}'";
        }

        public override string GetDoc()
        {
            // For example, label "Mode" with value 1 and item "Auto" gives Mode: "Auto" [1].
            return $"{Label}: \"{SelectedListlabel}\" [{Value}]";
        }

        public override string GetHelp()
        {
            string help = base.GetHelp() + "\n";
            foreach (IListItem listItem in Items)
            {
                // Entries without text show "..." so that each item still gets a line.
                help += string.IsNullOrEmpty(listItem.Text) ? $"{listItem.Label} - ...\n" : $"{listItem.Label} - {listItem.Text}\n";
            }
            return help;
        }
    }
}
