/*
 * Builds the selectable entries of a list parameter from a listitem element. Each detail (labels,
 * texts, ids, units, values) is a semicolon-separated string held in a child element that may
 * carry a lang attribute. The label string fixes the entry count, and the other details are padded
 * or cut to that count. Numeric values accept a comma or a dot as the decimal separator.
 */
using MiveTra.Interfaces;
using MiveTra.Utils;
using MiveTra.Xml;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;

namespace TordeTix.Xml
{
    public class XmlListEntry : IListItem
    {
        public static string Lang => CultureInfo.CurrentCulture.TwoLetterISOLanguageName;

        public string Label { get; protected set; }
        public string Text { get; protected set; }
        public string Id { get; protected set; }
        public string Unit { get; protected set; }
        public double Data { get; protected set; }

        public XmlListEntry(string label, string text, string id, string unit, double data)
        {
            Label = label;
            Text = text;
            Id = id;
            Unit = unit;
            Data = data;
        }

        // Items from template
        public static XmlListEntry[] CreateItems(XmlNode x)
        {
            try
            {
                // Labels are split without trimming or padding. The other details are trimmed and
                // fitted to this count.
                string[] listLabels = GetListDetails(x, "listlabel");
                string[] listTexts = GetListDetails(x, "listtext", listLabels.Length);
                string[] listIds = GetListDetails(x, "listid", listLabels.Length);
                string[] listUnits = GetListDetails(x, "listunit", listLabels.Length);
                double[] listDatas = new double[listLabels.Length];

                // Evaluation of the listvalue with decimal point fix
                string[] values = GetListDetails(x, "listvalue", listLabels.Length);
                List<double> tempValues = new List<double>();
                foreach (var value in values)
                {
                    // A comma becomes a dot before parsing. For example, "1,5" gives 1.5. Text
                    // that cannot be parsed, or a missing entry, gives 0, because TryParse sets
                    // the result to 0 when it fails.
                    double.TryParse(value?.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out double result);
                    tempValues.Add(result);
                }
                listDatas = tempValues.ToArray();

                // Creation of XmlListEntry for each listItem
                XmlListEntry[] listItems = new XmlListEntry[listLabels.Length];
                for (int i = 0; i < listLabels.Length; i++)
                {
                    listItems[i] = new XmlListEntry(listLabels[i], listTexts[i], listIds[i], listUnits[i], listDatas[i]);
                }
                return listItems;
            }
            catch
            {
                return null;
            }
        }

        // Returns an array of text from a listview node specific to a language and adds empty entries if required
        private static string[] GetListDetails(XmlNode x, string detail, int minlen = 0)
        {
            // The current UI language is tried first, then "de", then the first element of that
            // name without regard to its language.
            XmlNode node = x.SelectSingleNode(detail + $"[@lang='{Lang}']");
            if (node == null)
            {
                node = x.SelectSingleNode(detail + "[@lang='de']");
                if (node == null)
                {
                    node = x.SelectSingleNode(detail);
                }
            }

            string[] list = node?.InnerText.Split(';');
            if (minlen > 0)
            {
                // If the detail element is missing, the array stays filled with nulls rather than
                // empty strings.
                var listResult = new string[minlen];
                if (node != null)
                {
                    for (int i = 0; i < minlen; i++)
                    {
                        // Entries beyond the stored ones are padded with "". For example, "a; b"
                        // with minlen 3 gives "a", "b", "".
                        if (i < (list?.Length)) listResult[i] = list[i].Trim();
                        else listResult[i] = "";
                    }
                }
                return listResult;
            }
            return list;
        }

        public override string ToString()
        {
            return Label;
        }
    }
}
