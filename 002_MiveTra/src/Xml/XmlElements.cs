/*
 * Names the XML elements that describe parameters, variants and devices.
 */
using System.Collections.Generic;
using MiveTra.Interfaces;

namespace MiveTra.Xml
{
    public static class XmlElements
    {
        // Node types
        public const string List = "list";
        public const string Scalar = "scalar";
        public const string ScalarRange = "scalarrange";
        public const string Check = "check";
        public const string Table = "table";
        public const string Group = "group";
        public const string Doc = "doc";

        public const string Variant = "variant";
        public const string Device = "device";

        public const string Type = "type";

        /// <summary>
        /// Joins the seven parameter element names with " | " in the shape of an XPath union, so
        /// one query can match any of them. variant, device and type are left out.
        /// </summary>
        public static string AllParameters {
            get 
            { 
                return $"{List} | {Scalar} | {ScalarRange} | {Check} | {Table} | {Group} | {Doc}"; 
            } 
        }
    }
}
