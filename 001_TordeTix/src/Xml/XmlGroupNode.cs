/*
 * Builds the parameter tree: each group reads its child elements, creates the node type that
 * matches each element name, and nested groups build their own subtrees recursively in their
 * constructors. Once built, a group sums its children's sizes and puts together help text for the
 * enabled nodes that apply to the current device. It also finds any descendant by id and computes
 * how many bytes a read from or write to the device involves.
 */
using MiveTra.Interfaces;
using MiveTra.Utils;
using MiveTra.Xml;
using System;
using System.Collections.Generic;
using System.Xml;

namespace TordeTix.Xml
{
    public class XmlGroupNode : XmlBaseNode, IGroupNode
    {
        /// <summary>
        /// Children in document order, as the XPath selection returns them; help text follows this
        /// order.
        /// </summary>
        public List<IBaseNode> Childs { get; set; }

        /// <summary>
        /// When x is null no children are created and TotalByteSize stays 0. An unexpected element
        /// or scalar data type throws, which stops construction of the whole tree.
        /// </summary>
        public XmlGroupNode(XmlNode x, IDeviceFile deviceFile) : base(x, deviceFile)
        {
            Childs = new List<IBaseNode>();
            if (x != null)
            {
                var childNodes = x.SelectNodes(XmlElements.AllParameters);
                foreach (XmlNode node in childNodes)
                {
                    IBaseNode childNode = null;

                    switch (node.Name)
                    {
                        case "group":
                            // Nested groups recurse here, so one constructor call on the root
                            // builds the whole tree.
                            childNode = new XmlGroupNode(node, deviceFile);
                            break;
                        case "check":
                            childNode = new XmlCheckParNode(node, deviceFile);
                            break;
                        case "list":
                            childNode = new XmlListParNode(node, deviceFile);
                            break;
                        case "scalar":
                            // Scalars are split further by their datatype attribute: string, ip4,
                            // timestamp and datetime get their own node types, and all numeric
                            // types share XmlScalarParNode.
                            var dataType = XmlUtils.GetAttribute(node, XmlAttributeNames.DataType, "");
                            DataTypes t = DataUtils.DataType[dataType];
                            switch (dataType)
                            {
                                case "string":
                                    childNode = new XmlStringParNode(node, deviceFile);
                                    break;
                                case "ip4":
                                    childNode = new XmlIp4ParNode(node, deviceFile);
                                    break;
                                case "timestamp":
                                    childNode = new XmlTimestampParNode(node, deviceFile);
                                    break;
                                case "single":
                                case "u08":
                                case "s08":
                                case "u16":
                                case "s16":
                                case "s32":
                                case "u32":
                                    childNode = new XmlScalarParNode(node, deviceFile);
                                    break;
                                case "datetime":
                                    childNode = new XmlDateTimeRtcParNode(node, deviceFile);
                                    break;
                                default:
                                    throw new ArgumentException("Unbekannter Datentyp '" + dataType + "'");
                            }
                            break;
                        case "scalarrange":
                            childNode = new XmlScalarRangeParNode(node, deviceFile);
                            break;
                        case "doc":
                            childNode = new XmlDocParNode(node, deviceFile);
                            break;
                        case "table":
                            childNode = new XmlTableParNode(node, deviceFile);
                            break;
                        default:
                            throw new Exception("Konstruktor XmlGroupNode. Es sollten nur die Elemente '" + XmlElements.AllParameters + "' vorhanden sein.");
                    }

                    Childs.Add(childNode);
                }
            }
            // Sums every child's TotalByteSize, nested groups included, ignoring Read, Enable and
            // variants: children of 2 and 4 bytes plus a subgroup totalling 6 give 12.
            Childs.ForEach(node => TotalByteSize += node.TotalByteSize);
        }

        public override string ToString()
        {
            return $"{base.ToString()}, Childs='{Childs.Count}'";
        }

        public override string GetDoc()
        {
            return Label;
        }

        /// <summary>
        /// Dokumentation für die Benutzer
        /// </summary>
        public override string GetHelp()
        {
            var help = base.GetHelp() + "\n";
            // Nested groups are left out entirely, their children included; other children appear
            // only when they are enabled and in the device's variants.
            foreach (IBaseNode node in Childs)
            {
                if (!(node is IGroupNode) && node.IsInVariants() && node.Enable)
                {
                    help += node.GetHelp() + "\n";
                }
            }
            return help;
        }


        #region Hilfsmethoden
        public bool HasChilds
        {
            get { return Childs.Count > 0; }
        }

        /// <summary>
        /// The typed lookups all search depth-first from this group, itself included, and return
        /// the first node whose Id matches. They give null when nothing matches or the match is of
        /// another type: Scalar("x") on a list node named "x" returns null, even if a scalar "x"
        /// comes later.
        /// </summary>
        public IListParNode List(string id)
        {
            return FindInTree(this, id) as IListParNode;
        }

        public ICheckParNode Check(string id)
        {
            return FindInTree(this, id) as ICheckParNode;
        }

        public IScalarParNode Scalar(string id)
        {
            return FindInTree(this, id) as IScalarParNode;
        }

        public IScalarRangeParNode ScalarRange(string id)
        {
            return FindInTree(this, id) as IScalarRangeParNode;
        }
        public ITableParNode Table(string id)
        {
            return FindInTree(this, id) as ITableParNode;
        }

        public IStringParNode String(string id)
        {
            return FindInTree(this, id) as IStringParNode;
        }

        public IIp4ParNode Ip4(string id)
        {
            return FindInTree(this, id) as IIp4ParNode;
        }

        public ITimestampParNode Timestamp(string id)
        {
            return FindInTree(this, id) as ITimestampParNode;
        }

        public IDocParNode Doc(string id)
        {
            return FindInTree(this, id) as IDocParNode;
        }

        public IGroupNode Group(string id)
        {
            return FindInTree(this, id) as IGroupNode;
        }

        /// <summary>
        /// Bytes a full read of this subtree fetches: each child adds its ReadByteSize and nested
        /// groups add their own recursive sum. Doc nodes and children that match none of the listed
        /// interfaces add nothing.
        /// </summary>
        public int GetReadSize()
        {
            return GetReadSizeRec(0, this);
        }

        private int GetReadSizeRec(int size, IGroupNode groupnode)
        {
            foreach (IBaseNode node in groupnode.Childs)
            {
                // A child of another variant, a nested group with its whole subtree, adds nothing.
                if (node.IsInVariants())
                {
                    // The first matching case wins, so a node that implements several of the
                    // listed interfaces is counted once.
                    switch (node)
                    {
                        case IListParNode n:
                            size += n.ReadByteSize;
                            break;
                        case ICheckParNode n:
                            size += n.ReadByteSize;
                            break;
                        case IScalarParNode n:
                            size += n.ReadByteSize;
                            break;
                        case IScalarRangeParNode n:
                            size += n.ReadByteSize;
                            break;
                        case ITableParNode n:
                            size += n.ReadByteSize;
                            break;
                        case IStringParNode n:
                            size += n.ReadByteSize;
                            break;
                        case IIp4ParNode n:
                            size += n.ReadByteSize;
                            break;
                        case ITimestampParNode n:
                            size += n.ReadByteSize;
                            break;
                        case IDateTimeRtcParNode n:
                            size += n.ReadByteSize;
                            break;
                        case IDocParNode d:
                            break;
                        case IGroupNode n:
                            size += GetReadSizeRec(0, n);
                            break;
                    }
                }
            }
            return size;
        }


        /// <summary>
        /// Works like GetReadSize but uses WriteByteSize, and a disabled child is skipped before
        /// its size is asked for; for a disabled subgroup this drops the whole subtree even when
        /// its children are enabled. Example: an enabled 4-byte scalar, a 2-byte list with Write
        /// false and a disabled group holding 8 bytes give 4.
        /// </summary>
        public int GetWriteSize()
        {
            return GetWriteSizeRec(0, this);
        }

        public int GetWriteSizeRec(int size, IGroupNode groupnode)
        {
            foreach (IBaseNode node in groupnode.Childs)
            {
                // Uses the same variant test as the read sum.
                if (node.IsInVariants() && node.Enable)
                {
                    switch (node)
                    {
                        case IListParNode n:
                            size += n.WriteByteSize;
                            break;
                        case ICheckParNode n:
                            size += n.WriteByteSize;
                            break;
                        case IScalarParNode n:
                            size += n.WriteByteSize;
                            break;
                        case IScalarRangeParNode n:
                            size += n.WriteByteSize;
                            break;
                        case ITableParNode n:
                            size += n.WriteByteSize;
                            break;
                        case IStringParNode n:
                            size += n.WriteByteSize;
                            break;
                        case IIp4ParNode n:
                            size += n.WriteByteSize;
                            break;
                        case ITimestampParNode n:
                            size += n.WriteByteSize;
                            break;
                        case IDateTimeRtcParNode n:
                            size += n.WriteByteSize;
                            break;
                        case IDocParNode d:
                            break;
                        case IGroupNode n:
                            size += GetWriteSizeRec(0, n);
                            break;
                    }
                }
            }
            return size;
        }

        /// <summary>
        /// Pre-order search: a node's own Id is checked before its children, and the children in
        /// list order, so with duplicate ids the first in document order wins.
        /// </summary>
        private IBaseNode FindInTree(IBaseNode node, string id)
        {
            if (node != null)
            {
                if (node?.Id == id)
                {
                    return node;
                }
                if (node is IGroupNode)
                {
                    foreach (var cn in ((IGroupNode)node).Childs)
                    {
                        var tn = FindInTree(cn, id);
                        if (tn != null)
                        {
                            return tn;
                        }
                    }
                }
            }
            return null;
        }
        #endregion

    }
}
