/*
 * Reads and writes typed values that XML attributes and subnodes store as strings. Getters go
 * through GetAttribute and GetContent, which turn a missing node, a missing attribute or
 * whitespace-only text into a default, so most reads fall back instead of throwing. Setters only
 * overwrite attributes that already exist and silently drop the value otherwise, so a node must
 * carry the attribute before a value can be saved. Fractional numbers use German number formatting
 * in both directions, lists are separated by ';' and table rows by '|'. Texts with a lang
 * attribute are matched against the current culture's two-letter language code.
 */
using MiveTra.Xml;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace MiveTra.Utils
{

    /// <summary>
    /// Helper functions for transaction between xml and in code
    /// </summary>
    public static class XmlUtils
    {
        #region Fields

        /// <summary>
        /// German formatting uses a comma as the decimal separator and a dot to group thousands, so
        /// 1.5 is written as 1,5 and, with NumberStyles.Any, the text 1.500 reads back as 1500.
        /// </summary>
        static CultureInfo DefaultCulture = new CultureInfo("de");

        #endregion Fields

        #region Methods

        /// <summary>
        /// Only 0 and false, in any letter case, give false; a null node, a missing attribute or
        /// any other text, including an empty value, gives true.
        /// </summary>
        public static bool GetBoolFromAttribute(this XmlNode x, string attr)
        {
            if (x != null) { 
                XmlAttribute xa = x.Attributes[attr];
                if (xa != null) { 
                    string sValue = xa.Value;
                    switch (sValue.ToLower())
                    {
                        case "0": return false;
                        case "1": return true;
                        case "true": return true;
                        case "false": return false;
                        default:
                            return true;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Sets a boolean value to an attribute in a xml node.
        /// </summary>
        /// <param name="x">Xml node to set the boolean value</param>
        /// <param name="attr">Name of the attribute</param>
        /// <param name="value">boolean value</param>
        public static void SetBoolToAttribute(this XmlNode x, string attr, bool value)
        {
            // bool.ToString writes True or False, which the getter reads back through its
            // lower-case match; nothing is written when the attribute does not exist.
            SetAttribute(x, attr, value.ToString());
        }

        /// <summary>
        /// Read the address attribute from a xml node.
        /// </summary>
        /// <param name="x">Xml node inside a controlconfig</param>
        /// <param name="attr">Name of the attribute containing an address</param>
        /// <param name="def">Default value</param>
        /// <returns>Address</returns>
        public static ushort GetAddress(this XmlNode x, string attr, ushort def = 0)
        {
            // An empty, missing or non-numeric attribute, or a number outside 0 to 65535, fails
            // TryParse and returns def.
            if (ushort.TryParse(GetAttribute(x, attr), out ushort address))
                return address;

            return def;
        }

        /// <summary>
        /// Writes only into an existing attribute: a missing attribute or a null node throws inside
        /// the try and the value is dropped without notice. SetS16, SetU32 and the scalar SetS32
        /// follow the same rule.
        /// </summary>
        public static void SetU16(this XmlNode x, string attr, ushort value)
        {
            try
            {
                x.Attributes[attr].Value = value.ToString();
            }
            catch
            {
            }
        }

        public static short GetS16(this XmlNode x, string attr, short def = 0)
        {
            if (short.TryParse(GetAttribute(x, attr), out short value))
                return value;

            return def;
        }

        public static void SetS16(this XmlNode x, string attr, short value)
        {
            try
            {
                x.Attributes[attr].Value = value.ToString();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Accepts decimal text, or hexadecimal with a 0x prefix in either case: 0x1F is
        /// upper-cased to 0X1F, stripped to 1F and parsed as 31. Anything unparsable returns def.
        /// </summary>
        public static uint GetU32(this XmlNode x, string attr, uint def = 0)
        {
            uint val = def;
            // GetAttribute returns an empty string rather than null for a missing attribute, so
            // ToUpper and Trim cannot fail here.
            string sValue = GetAttribute(x, attr).ToUpper().Trim();
            if (sValue.StartsWith("0X"))
            {
                sValue = sValue.Remove(0, 2);
                if (!uint.TryParse(sValue, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out val))
                    val = def;
            }
            else
            {
                if (!uint.TryParse(sValue, out val))
                    val = def;
            }
            return val;
        }

        public static void SetU32(this XmlNode x, string attr, uint value)
        {
            try
            {
                x.Attributes[attr].Value = value.ToString();
            }
            catch
            {
            }
        }

        public static int GetS32(this XmlNode x, string attr, int def)
        {
            if (int.TryParse(GetAttribute(x, attr), out int value))
                return value;

            return def;
        }

        public static void SetS32(this XmlNode x, string attr, int value)
        {
            try
            {
                x.Attributes[attr].Value = value.ToString();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Parses a ';'-separated list such as 1;-2;3 into {1, -2, 3}. A missing attribute, an
        /// empty value or any entry that is not an integer makes the whole result null rather than
        /// a partial array.
        /// </summary>
        public static int[] GetS32(this XmlNode x, string attr)
        {
            try
            {
                string[] strValues = x.Attributes[attr].Value.Split(';');
                int[] values = new int[strValues.Length];
                for (int i = 0; i < values.Length; i++)
                {
                    values[i] = int.Parse(strValues[i]);
                }
                return values;
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// Writes the format the array getter reads; a null array or a missing attribute leaves the
        /// node unchanged.
        /// </summary>
        public static void SetS32(this XmlNode x, string attr, int[] value)
        {
            try
            {
                string[] strValues = new string[value.Length];
                for (int i = 0; i < value.Length; i++)
                {
                    strValues[i] = value[i].ToString();
                }
                x.Attributes[attr].Value = string.Join(";", strValues);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reads with the German culture, so 2,5 gives 2.5; empty or unparsable text returns def.
        /// </summary>
        public static double GetDouble(this XmlNode x, string attr, double def = 0)
        {
            if (double.TryParse(GetAttribute(x, attr), NumberStyles.Any, DefaultCulture.NumberFormat, out double value))
                return (value);
            return def;
        }

        public static void SetDouble(this XmlNode x, string attr, double value)
        {
            try
            {
                x.Attributes[attr].Value = value.ToString(DefaultCulture);
            }
            catch
            {
            }
        }

        public static decimal GetDecimal(this XmlNode x, string attr, decimal def = 0)
        {
            if (decimal.TryParse(GetAttribute(x, attr), NumberStyles.Any, DefaultCulture.NumberFormat, out decimal value))
                return (value);
            return def;
        }

        public static void SetDecimal(this XmlNode x, string attr, decimal value)
        {
            try
            {
                x.Attributes[attr].Value = value.ToString(DefaultCulture);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Get an array of values from an xml node.
        /// </summary>
        /// <param name="x">Xml node to be read</param>
        /// <param name="attr">Name of the attibut containing the list</param>
        /// <returns>Array of double</returns>
        public static double[] GetDoubles(this XmlNode x, string attr)
        {
            // A missing or empty attribute returns null. Unlike the integer list, one bad entry
            // does not void the result: 1,5;x;3 gives {1.5, 0, 3}.
            string sValue = GetAttribute(x, attr);
            if (!string.IsNullOrEmpty(sValue))
            {
                string[] s = sValue.Split(';');
                if ((s != null) && (s.Length > 0))
                {
                    double[] v = new double[s.Length];
                    for (int i = 0; i < s.Length; i++)
                    {
                        // Entries are trimmed before parsing; a failed TryParse leaves its slot at
                        // 0.
                        double.TryParse(s[i].Trim(), NumberStyles.Any, DefaultCulture.NumberFormat, out v[i]);
                    }
                    return v;
                }
            }

            return null;
        }

        /// <summary>
        /// Sets an attribute in a specific xml attribute.
        /// </summary>
        /// <param name="x">Xml node to set the attribute</param>
        /// <param name="attr">Name of the attribute</param>
        /// <param name="values">Array of values</param>
        public static void SetDoubles(this XmlNode x, string attr, double[] values)
        {
            // A null array writes nothing; values are formatted with the German culture in the
            // form GetDoubles parses, and a missing attribute is ignored.
            if (values != null)
            {
                string[] strValues = new string[values.Length];
                for (int i = 0; i < values.Length; i++)
                {
                    strValues[i] = values[i].ToString(DefaultCulture);
                }

                try
                {
                    x.Attributes[attr].Value = string.Join(";", strValues);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Read an array of double values inside an xml attribute and write the values into a 2-dimensional array.
        /// </summary>
        /// <param name="x">Xml node containing the attribute</param>
        /// <param name="attr">Name of the attribute</param>
        /// <param name="def">Two-dimensional array. if no attribute found, return this array</param>
        /// <returns>Two-dimensional array</returns>
        public static double[,] GetValueTable(this XmlNode x, string attr, double[,] def = null)
        {
            // Splits rows on '|' and cells on ';', sizing every row by the first row's cell count:
            // 1,5;2|3;4 becomes {{1.5, 2}, {3, 4}}, a shorter later row leaves its missing cells
            // at 0, and a longer one drops its extra cells. A cell that fails to parse takes the
            // value at the same position in def when def has it, and 0 otherwise. A missing or
            // empty attribute returns def itself, not a copy.
            XmlNode xml_attr = x.Attributes.GetNamedItem(attr);
            double[,] ret = def;
            if ((xml_attr != null) && (!string.IsNullOrEmpty(xml_attr.Value)))
            {
                string[] strValueRows = xml_attr.Value.Split('|');
                int cols = strValueRows[0].Split(';').Length;
                ret = new double[strValueRows.Length, cols];
                for (int row = 0; row < strValueRows.Length; row++)
                {
                    string[] strValues = strValueRows[row].Split(';');
                    for (int col = 0; col < strValues.Length && col < cols; col++)
                    {
                        if (!double.TryParse(strValues[col], NumberStyles.Any, DefaultCulture.NumberFormat, out ret[row, col]))
                            if (def != null && row < def.GetLength(0) && col < def.GetLength(1))
                                ret[row, col] = def[row, col];
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Sets an attribute with a table of values.
        /// 
        /// The table is stores in the attribute value string with the following convention:
        /// The ';' character sepearates the values in a row.
        /// The '|' character separates the rows of the table. 
        /// </summary>
        /// <param name="x">Xml node containing the attribute</param>
        /// <param name="attr">Name of the attribute</param>
        /// <param name="values">Two-dimensional array of the table</param> 
        public static void SetValueTable(this XmlNode x, string attr, double[,] values)
        {
            // Cells are written with G7, seven significant digits in German format, so 1.23456789
            // is stored as 1,234568 and reads back with its later digits lost. The table is
            // written only when the attribute exists.
            int rows = values.GetLength(0);
            int cols = values.GetLength(1);

            string[] strValueRows = new string[rows];
            for (int row = 0; row < rows; row++)
            {
                string[] strValues = new string[cols];
                for (int col = 0; col < cols; col++)
                {
                    strValues[col] = values[row, col].ToString("G7", DefaultCulture);
                }
                strValueRows[row] = string.Join(";", strValues);
            }

            try
            {
                string strTable = string.Join("|", strValueRows);
                x.Attributes[attr].Value = strTable;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Reads the address attribute in the same row and cell layout as GetValueTable, but cells
        /// go through Convert.ToUInt16, so a non-numeric or out-of-range cell throws to the caller
        /// instead of falling back. A missing or empty attribute returns null.
        /// </summary>
        public static ushort[,] GetAddressTable(this XmlNode x)
        {
            XmlNode xml_attr = x.Attributes.GetNamedItem(XmlAttributeNames.Address);
            ushort[,] ret = null;
            if ((xml_attr != null) && (!string.IsNullOrEmpty(xml_attr.Value)))
            {
                string[] strValueRows = xml_attr.Value.Split('|');
                int cols = strValueRows[0].Split(';').Length;
                ret = new ushort[strValueRows.Length, cols];
                for (int row = 0; row < strValueRows.Length; row++)
                {
                    string[] strValues = strValueRows[row].Split(';');
                    for (int col = 0; col < strValues.Length && col < cols; col++)
                    {
                        ret[row, col] = Convert.ToUInt16(strValues[col]);
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Maps each ';'-separated name in the type attribute through DataUtils.DataType. A missing
        /// type attribute returns null; if a lookup throws after the array is created, the array is
        /// returned with the remaining slots at the enum's default value.
        /// </summary>
        public static DataTypes[] GetDataTypes(this XmlNode x)
        {
            DataTypes[] dataTypes = null;
            try
            {
                string[] types = x.Attributes["type"].Value.Split(';');
                dataTypes = new DataTypes[types.Length];
                for (int i = 0; i < types.Length; i++)
                {
                    dataTypes[i] = DataUtils.DataType[types[i]];
                }
                return dataTypes;
            }
            catch { }

            return dataTypes;
        }

        /// <summary>
        /// Converts the value from a attribute to a datatype
        /// </summary>
        /// <param name="x">Xml node with a attribute of the name 'type'</param>
        /// <returns>Datatype from enum 'DataTypes'</returns>
        public static DataTypes GetDataType(this XmlNode x)
        {
            // Any failure, including a node without a type attribute, falls back to DataTypes.s16.
            try
            {
                return DataUtils.DataType[x.Attributes["type"].Value];
            }
            catch (Exception)
            {
                return DataTypes.s16;
            }
        }

        /// <summary>
        /// Get an uri from a subnode of the xml node. 
        /// </summary>
        /// <param name="x">Xml node, must have a expression of {uri}[@lang] as subnode</param>
        /// <param name="uri">Uri string of the expression</param>
        /// <returns>Uri</returns>
        public static Uri GetUriFromSubnode(this XmlNode x, string uri)
        {
            // Prefers the subnode whose lang attribute matches the current culture's two-letter
            // code, then the first subnode of that name; text that Uri cannot parse, such as a
            // relative path, returns null.
            Uri result = null;
            XmlNode urinode = x.SelectSingleNode(uri + "[@lang='" + CultureInfo.CurrentCulture.TwoLetterISOLanguageName + "']");
            if (urinode == null)
            {
                urinode = x.SelectSingleNode(uri);
            }

            if (urinode != null)
            {
                string sUri = urinode.InnerText;
                try
                {
                    result = new Uri(sUri);
                }
                catch
                {
                }
            }
            return result;
        }

        /// <summary>
        /// Read the id attribute from a xml node.
        /// </summary>
        /// <param name="x">Xml node inside a controlconfig</param>
        /// <returns>Identification string</returns>
        public static string GetId(this XmlNode x)
        {
            // Returns null both for a null node and for a node without an id attribute.
            if (x == null)
                return null;

            return x.Attributes["id"]?.Value;
        }

        /// <summary>
        /// Attribute, text, CDATA and comment nodes supply Value; elements and all other node types
        /// supply InnerText. A null node, a null or whitespace-only result, or any exception yields
        /// def, so callers can parse the result without null checks.
        /// </summary>
        private static string GetContent(XmlNode x, string def = "")
        {
            try
            {
                switch (x?.NodeType)
                {
                    case XmlNodeType.Text:
                    case XmlNodeType.Attribute:
                    case XmlNodeType.CDATA:
                    case XmlNodeType.Comment:
                        return string.IsNullOrWhiteSpace(x?.Value) ? def : x?.Value;

                    case XmlNodeType.Element:
                        return string.IsNullOrWhiteSpace(x?.InnerText) ? def : x?.InnerText;
                }
                return string.IsNullOrWhiteSpace(x?.InnerText) ? def : x?.InnerText;
            }
            catch
            {
                return def;
            }
        }


        /// <summary>
        /// Read the inner text of the xml node.
        /// </summary>
        /// <param name="x">Xml node</param>
        /// <returns>Inner text of the node</returns>
        public static string GetInnerText(this XmlNode x)
        {
            return GetContent(x, "");
        }

        /// <summary>
        /// Read the value in the attribute of the xml node.
        /// </summary>
        /// <param name="x">Xml node to read attribut</param>
        /// <param name="attr">Name of the attribute</param>
        /// <param name="def">Default value, if not available</param>
        /// <returns>String with the values of the inner attribute</returns>
        public static string GetAttribute(this XmlNode x, string attr, string def = "")
        {
            // x?.Attributes[attr] is null for a null node or a missing attribute, and GetContent
            // then returns def.
            return GetContent(x?.Attributes[attr], def);
        }

        /// <summary>
        /// Never creates an attribute: a null node or a missing attribute leaves the document
        /// unchanged, so every attribute to be saved must already be present.
        /// </summary>
        public static void SetAttribute(this XmlNode x, string attname, string val)
        {
            XmlAttribute xa = x?.Attributes[attname];
            if (xa != null)
                xa.Value = val;
        }

        /// <summary>
        /// Read a subnode of the xml node and read the inner text of the subnode.
        /// </summary>
        /// <param name="x">Xml node containing the subnode</param>
        /// <param name="subnode">Name of the subnode</param>
        /// <param name="def">Default string</param>
        /// <returns>String containing the inner text value</returns>
        public static string GetInnerTextFromSubnode(this XmlNode x, string subnode, string def = "")
        {
            // subnode is an XPath expression relative to x; no match, or whitespace-only text,
            // returns def.
            return GetContent(x?.SelectSingleNode(subnode), def);
        }

        /// <summary>
        /// Read the value of an attribute of a subnode.
        /// </summary>
        /// <param name="x">Xml node containing the subnode</param>
        /// <param name="subnode">Name of the subnode</param> 
        /// <param name="attr">Name of the attribute to read</param>
        /// <returns>String containing the value of the read attribute</returns>
        public static string GetAttributeFromSubnode(this XmlNode x, string subnode, string attr)
        {
            // Returns an empty string when the node, the subnode or the attribute is missing.
            return GetContent(x?.SelectSingleNode(subnode)?.Attributes?[attr]);
        }

        /// <summary>
        /// Write a value in a attribute of an node
        /// </summary>
        /// <param name="x">Xml node</param>
        /// <param name="attr">Name of the attribute to read</param>
        /// <param name="val">value of the attribute</param>
        public static void SetAttributeToSubnode(this XmlNode x, string subnode, string attr, string val)
        {
            // A missing subnode or attribute throws inside the try, so the write is dropped
            // without notice.
            try
            {
                x.SelectSingleNode(subnode).Attributes[attr].Value = val;
            }
            catch { }
        }


        /// <summary>
        /// Read an attribute and split its value into an array of strings. Value must separated with ';'.
        /// </summary>
        /// <param name="x">Xml node containing the attribute with multiple values</param> 
        /// <param name="attr">Name of the attribute</param>
        /// <returns>Array of strings</returns>
        public static string[] GetStringsFromAttribute(this XmlNode x, string attr)
        {
            // Returns null for a null node or a missing attribute; an empty value gives a
            // one-element array holding an empty string.
            return x?.Attributes[attr]?.Value.Split(';');
        }

        /// <summary>
        /// Gets a multi line text from a xml node.
        /// </summary>
        /// <param name="x">Xml node containing the label node</param>
        /// <returns>Inner text of the label</returns>
        public static string GetLabelFromSubnode(this XmlNode x)
        {
            return GetLangInnerTextFromSubnode(x, "label");
        }

        /// <summary>
        /// Gets a multi line text from a xml node.
        /// </summary>
        /// <param name="x">Xml node containing the text node</param>
        /// <returns>Inner text of the text node</returns>
        public static string GetTextFromSubnode(this XmlNode x)
        {
            return GetLangInnerTextFromSubnode(x, "text");
        }

        /// <summary>
        /// Gets a multi line text from a xml node.
        /// </summary>
        /// <param name="x">Xml node containing the address node</param>
        /// <returns>Inner text of the address node</returns>
        public static string GetAddressFromSubnode(this XmlNode x)
        {
            // Unlike label and text, the address subnode ignores the lang attribute and takes the
            // first match.
            return GetInnerTextFromSubnode(x, "address", "");
        }

        /// <summary>
        /// Read the inner text of a subnode in the current language, or of the first subnode of that name.
        /// </summary>
        /// <param name="x">Xml node containing the subnode</param>
        private static string GetLangInnerTextFromSubnode(XmlNode x, string SubnodeName)
        {
            // Returns the raw InnerText, so unlike GetContent, whitespace-only text is passed
            // through rather than replaced; a null node or no matching subnode gives an empty
            // string.
            if (x == null) 
                return "";

            XmlNode n = x.SelectSingleNode($"{SubnodeName}[@lang='{CultureInfo.CurrentCulture.TwoLetterISOLanguageName}']");
            if (n == null) 
                n = x.SelectSingleNode(SubnodeName);
            
            if (n == null)
                return "";

            return n.InnerText;
        }

        /// <summary>
        /// Adds one entry per matched subnode, null where the attribute is missing, so indexes stay
        /// aligned with the subnodes.
        /// </summary>
        public static string[] GetAttributeValuesFromSubnodes(this XmlNode x, string subnodename, string attributname)
        {
            List<string> strings = new List<string>();
            foreach (XmlNode node in x.SelectNodes(subnodename))
            {
                strings.Add(node.Attributes[attributname]?.Value);
            }
            return strings.ToArray();
        }

        public static string[] GetInnertextFromSubnodes(this XmlNode x, string subnodename, string attributfilter = "")
        {
            List<string> s = new List<string>();
            if (attributfilter != "")
                subnodename += attributfilter;

            foreach (XmlNode node in x.SelectNodes(subnodename))
            {
                s.Add(node.InnerText);
            }
            return s.ToArray();
        }


        #endregion Methods

    }

}
