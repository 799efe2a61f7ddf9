/*
 * Collects the XML attribute names that the readers look up, kept as shared static strings so
 * every reader uses the same spelling.
 */
namespace MiveTra.Xml
{
    public static class XmlAttributeNames
    {
        public static readonly string Id = "id";
        public static readonly string Unit = "unit";
        public static readonly string Address = "address";
        public static readonly string TimeStamp = "timestamp";
        public static readonly string IP4 = "ip4";
        public static readonly string Value = "value";
        public static readonly string Min = "min";
        public static readonly string Max = "max";
        public static readonly string Factor = "factor";
        public static readonly string OnChange = "onchange";
        /// <summary>
        /// The data type is read from the attribute named "type", not "datatype".
        /// </summary>
        public static readonly string DataType = "type";
        public static readonly string FirmwareId = "fwid";
    }
}
