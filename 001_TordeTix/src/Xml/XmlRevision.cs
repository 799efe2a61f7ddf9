using MiveTra.Interfaces;
using MiveTra.Utils;
using System;
using System.Collections.Generic;
using System.Xml;

namespace TordeTix.Xml
{
    public class XmlRevision : IRevision
    {
        public Version Name { get; }

        public DateTime Date { get; }

        public string Editor { get; }

        public string[] Changed { get; }

        public string[] New { get; }

        public string[] Bugfix { get; }

        public XmlRevision(XmlNode node)
        {
            try
            {
                // A missing attribute makes the indexer return null, so reading .Value throws. A
                // malformed version string also throws. Both cases land in the catch.
                Name = Version.Parse(node.Attributes["name"].Value);
            }
            catch
            {
                Name = new Version(0, 0, 0, 0);
            }
            try
            {
                // DateTime.Parse reads the text with the current thread culture, so the same
                // attribute can parse differently under other regional settings.
                Date = DateTime.Parse(node.Attributes["date"].Value);
            }
            catch 
            {
                Date = DateTime.MinValue;

            }            
            try
            {
                Editor = node.Attributes["editor"].Value;
            }
            catch
            {
                Editor = "";
            }

            // A bare element name in SelectNodes matches only direct children of node, so entries
            // nested deeper are not collected.
            Changed = CreateRevisionList(node.SelectNodes("changed"));
            New = CreateRevisionList(node.SelectNodes("new"));
            Bugfix = CreateRevisionList(node.SelectNodes("bugfix"));
        }

        private string[] CreateRevisionList(XmlNodeList nodes)
        {
            var list = new List<string>();
            foreach (XmlNode node in nodes)
            {
                list.Add(XmlUtils.GetInnerText(node));
            }
            return list.ToArray();
        }

        public override string ToString()
        {
            return GetVerbose();
        }

        /// <summary>
        /// Empty messages are skipped. Each other message becomes a line such as "[NEW] text"
        /// ending in CR LF, and an empty array gives an empty string.
        /// </summary>
        public string GetEntries(string header, string[] entries)
        {
            string text = "";
            foreach (var msg in entries)
            {
                if (msg != "")
                {
                    text += "[" + header + "] " + msg + "\r\n";
                }
            }
            return text;
        }


        public string GetVerbose()
        {
            // The heading ends with a bare LF while entry lines end with CR LF. Version 1.2 with
            // one new entry "X" gives "1.2, <short date>\n[NEW] X\r\n\n".
            string verbose = String.Format(
                "{0}, {1}\n" +
                "{2}{3}{4}\n",
                Name,
                Date.ToShortDateString(),
                GetEntries("NEW", New),
                GetEntries("CHANGED", Changed),
                GetEntries("BUGFIX", Bugfix)
                );
            return verbose;
        }

    }
}
