/*
 * Builds a parameter group from its XML element by creating one typed child node per parameter
 * element, then adds the children's byte sizes to the group's own total. The constructor picks the
 * node class from the element name and, for scalars, from the data type attribute. It wraps any
 * construction error with the failing XML and the device file. After construction, the typed
 * accessors and the read and write size methods walk the Childs tree recursively. Lookups stop at
 * the first node in document order whose Id matches, and size sums skip doc nodes and, on write,
 * disabled nodes.
 */
using MiveTra.Interfaces;
using MiveTra.Utils;
using MiveTra.Xml;
using System;
using System.Collections.Generic;
using System.Xml;

namespace TordeTix.Xml
{

    public class _XmlGroupNode : XmlBaseNode, IGroupNode
    {       
        public _XmlGroupNode(XmlNode x, XmlDeviceFile deviceFile) : base(x, deviceFile)
        {
            // Childs is created before the null check, so a group built from a null element is
            // valid and empty and sums to no extra size.
            Childs = new List<IBaseNode>();

            if (x != null)
            {
                // Any element that the AllParameters query selects but no case below names reaches
                // the default branch. That branch lies outside every try, so its exception is not
                // wrapped.
                foreach (XmlNode xRef in x.SelectNodes(XmlElements.AllParameters))
                {
                    IBaseNode node = null;
                    switch (xRef.Name)
                    {
                        case "group":
                            try { node = new XmlGroupNode(xRef, deviceFile); } catch (Exception ex) { throw new Exception($"Kann 'group' nicht erzeugen.\nXML: '{xRef.OuterXml}\nDevicefile: '{deviceFile}''", ex); }
                            break;
                        case "check":
                            try { node = new XmlCheckParNode(xRef, deviceFile); } catch (Exception ex) { throw new Exception($"Kann 'check' nicht erzeugen.\nXML: '{xRef.OuterXml}\nDevicefile: '{deviceFile}''", ex); }
                            break;
                        case "list":
                            try { node = new XmlListParNode(xRef, deviceFile); } catch (Exception ex) { throw new Exception($"Kann 'list' nicht erzeugen.\nXML: '{xRef.OuterXml}\nDevicefile: '{deviceFile}''", ex); }
                            break;
                        case "scalar":
                            try
                            {
                                string type = XmlUtils.GetAttribute(xRef, XmlAttributeNames.DataType, "");
                                // The lookup result is discarded, and any exception it raises is
                                // wrapped as a scalar error by the catch below.
                                _ = DataUtils.DataType[type];
                                switch(type)
                                {
                                    case "string":    node = new XmlStringParNode  (xRef, deviceFile); break;
                                    case "ip4":       node = new XmlIp4ParNode     (xRef, deviceFile); break;
                                    case "timestamp": node = new XmlTimestampParNode(xRef, deviceFile); break;
                                    case "single":
                                    case "u08":
                                    case "s08":
                                    case "u16":
                                    case "s16":
                                    case "s32":
                                    // All numeric types share one node class. An unknown type
                                    // reaches the ArgumentException, which the catch below wraps,
                                    // so the caller sees both messages.
                                    case "u32": node = new XmlScalarParNode(xRef, deviceFile); break;
                                    case "datetime": node = new XmlDateTimeRtcParNode(xRef, deviceFile); break;
                                    default: throw new ArgumentException("Unbekannter Datentyp '" + type + "'");
                                }
                            }
                            catch (Exception ex) { throw new Exception($"Kann 'scalar' nicht erzeugen.\nXML: '{xRef.OuterXml}\nDevicefile: '{deviceFile}''", ex); }
                            break;
                        case "scalarrange":
                            try { node = new XmlScalarRangeParNode(xRef, deviceFile); } catch (Exception ex) { throw new Exception($"Kann 'scalarrange' nicht erzeugen.\nXML: '{xRef.OuterXml}\nDevicefile: '{deviceFile}''", ex); }
                            break;
                        case "doc":
                            try { node = new XmlDocParNode(xRef, deviceFile); } catch (Exception ex) { throw new Exception($"Kann 'doc' nicht erzeugen.\nXML: '{xRef.OuterXml}\nDevicefile: '{deviceFile}''", ex); }
                            break;
                        case "table":
                            try { node = new XmlTableParNode(xRef, deviceFile); } catch (Exception ex) { throw new Exception($"Kann 'table' nicht erzeugen.\nXML: '{xRef.OuterXml}\nDevicefile: '{deviceFile}''", ex); }
                            break;
                        default:
                            throw new Exception($"Konstruktor XmlGroupNode. Es sollten nur die Elemente '{XmlElements.AllParameters}' vorhanden sein.");
                    }
                    Childs.Add(node);
                }
            }

            // This runs after every child is built, so nested groups have already summed their own
            // children. For example, two ip4 children add 4 + 4 = 8.
            Childs.ForEach(node => TotalByteSize += node.TotalByteSize); ;
        }

        public List<IBaseNode> Childs { get; set; }
      
        public override string ToString()
        {
            return $"{base.ToString()}, Childs='{Childs.Count}'";
        }

        public override string GetDoc()
        {
            return Label;
        }

        /// <summary>
        /// Adds the help of direct, enabled, in-variant children. Nested groups are skipped, so
        /// their parameters do not appear here.
        /// </summary>
        public override string GetHelp()
        {
            string help = base.GetHelp() + "\n";
            foreach (IBaseNode node in Childs)
            {
                if (!(node is IGroupNode) && node.IsInVariants() && node.Enable)
                {
                    help += node.GetHelp() + "\n";
                }
            }
            return help;
        }

        public bool HasChilds
        {
            get { return Childs.Count > 0; }
        }

        /// <summary>
        /// All typed accessors search from this group downward, including the group itself. They
        /// return null when nothing matches. A match of another kind throws InvalidCastException.
        /// </summary>
        public IListParNode List(string id)
        {
            return (IListParNode)FindInTree(this, id);
        }

        public ICheckParNode Check(string id)
        {
            return (ICheckParNode)FindInTree(this, id);
        }

        public IScalarParNode Scalar(string id)
        {
            return (IScalarParNode)FindInTree(this, id);
        }

        public IScalarRangeParNode ScalarRange(string id)
        {
            return (IScalarRangeParNode)FindInTree(this, id);
        }

        public ITableParNode Table(string id)
        {
            return (ITableParNode)FindInTree(this, id);
        }

        public IStringParNode String(string id)
        {
            return (IStringParNode)FindInTree(this, id);
        }

        public IIp4ParNode Ip4(string id)
        {
            return (IIp4ParNode)FindInTree(this, id);
        }

        public ITimestampParNode Timestamp(string id)
        {
            return (ITimestampParNode)FindInTree(this, id);
        }

        public IDocParNode Doc(string id)
        {
            return (IDocParNode)FindInTree(this, id);
        }

        public IGroupNode Group(string id)
        {
            return (IGroupNode)FindInTree(this, id);
        }

        public int GetReadSize()
        {
            return this.GetReadSizeRec(0, this);
        }

        /// <summary>
        /// Children are counted only while they are in their variants. A nested group restarts
        /// at 0 and its subtotal is added. The first matching case wins, and a node that fits no
        /// case adds nothing.
        /// </summary>
        private int GetReadSizeRec(int size, IGroupNode groupnode)
        {
            foreach (IBaseNode node in groupnode.Childs)
            {
                if (node.IsInVariants())
                {
                    switch (node)
                    {
                        case IListParNode x:
                            size += x.ReadByteSize;
                            break;
                        case ICheckParNode x:
                            size += x.ReadByteSize;
                            break;
                        case IScalarParNode x:
                            size += x.ReadByteSize;
                            break;
                        case IScalarRangeParNode x:
                            size += x.ReadByteSize;
                            break;
                        case ITableParNode x:
                            size += x.ReadByteSize;
                            break;
                        case IStringParNode x:
                            size += x.ReadByteSize;
                            break;
                        case IIp4ParNode x:
                            size += x.ReadByteSize;
                            break;
                        case ITimestampParNode x:
                            size += x.ReadByteSize;
                            break;
                        case IDocParNode _:
                            break;
                        case IGroupNode x:
                            size += GetReadSizeRec(0, x);
                            break;
                    }
                }
            }
            return size;
        }

        public int GetWriteSize()
        {
            return this.GetWriteSizeRec(0, this);
        }

        /// <summary>
        /// Like the read size, but each child must also be enabled. A disabled nested group drops
        /// out together with all of its children.
        /// </summary>
        public int GetWriteSizeRec(int size, IGroupNode groupnode)
        {
            foreach (IBaseNode node in groupnode.Childs)
            {
                if (node.IsInVariants() && node.Enable)
                {
                    switch (node)
                    {
                        case IListParNode x:
                            size += x.WriteByteSize;
                            break;
                        case ICheckParNode x:
                            size += x.WriteByteSize;
                            break;
                        case IScalarParNode x:
                            size += x.WriteByteSize;
                            break;
                        case IScalarRangeParNode x:
                            size += x.WriteByteSize;
                            break;
                        case ITableParNode x:
                            size += x.WriteByteSize;
                            break;
                        case IStringParNode x:
                            size += x.WriteByteSize;
                            break;
                        case IIp4ParNode x:
                            size += x.WriteByteSize;
                            break;
                        case ITimestampParNode x:
                            size += x.WriteByteSize;
                            break;
                        case IDocParNode _:
                            break;
                        case IGroupNode x:
                            size += GetWriteSizeRec(0, x);
                            break;
                    }
                }
            }
            return size;
        }

        /// <summary>
        /// Depth-first pre-order search. With duplicate ids, the first one in document order is
        /// returned and later ones are never reached.
        /// </summary>
        private IBaseNode FindInTree(IBaseNode node, string id)
        {
            if (node != null)
            {
                if (node?.Id == id)
                {
                    return node;
                }
                else if (node is IGroupNode gn)
                {
                    foreach (IBaseNode child in gn.Childs)
                    {
                        IBaseNode rc = FindInTree(child, id);
                        if (rc != null)
                        {
                            return rc;
                        }
                    }
                }
            }
            return null;
        }
    }
}
