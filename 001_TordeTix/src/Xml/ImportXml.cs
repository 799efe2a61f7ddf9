/*
 * Copies stored parameter values from a saved device file into the XML of a loaded template. It
 * then points the template at a file name and marks the template as unchanged and not
 * synchronized. The root version attribute picks the path: version 2 maps the old element names
 * onto the current ones and reports a count per element kind. Version 3 copies the value
 * attributes by id and shows one warning listing the ids it could not copy. The values are written
 * straight into the template's XmlDocument, so the nodes built on it read them on their next
 * access.
 */
using MiveTra.Xml;
using MiveTra.Utils;
using TordeTix.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace TordeTix.Xml
{

    public class ImportXml
    {
        /// <summary>
        /// Created on first access through Instance and shared afterwards; the class keeps no state
        /// between imports.
        /// </summary>
        private static ImportXml instance = null;

        public static ImportXml Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ImportXml();
                }
                return instance;
            }
        }

        public string Import(string fileName, XmlDeviceFile template)
        {
            XmlDocument srcRead = new XmlDocument();
            srcRead.Load(fileName);

            // A root element without a version attribute is treated as version 2.
            int version = XmlUtils.GetS32(srcRead.DocumentElement, "version", 2);
            // If the file has no variant element, this throws a NullReferenceException before
            // anything is copied.
            string id = srcRead.SelectSingleNode("//variant").Attributes["id"].Value;

            string msg = "";

            switch (version)
            {
                case 2:
                    msg = CopyAllFromVersion2(srcRead, template.XmlDoc);
                    msg = "Import aus AD-Studio 2 '" + fileName + "'\n" + msg;
                    // The template is renamed to the source name with "-3" added, in the same
                    // folder. For example, "pump.xml" becomes "pump-3.xml", so the template no
                    // longer points at the older-format file.
                    fileName = Path.Combine(Path.GetDirectoryName(fileName), Path.GetFileNameWithoutExtension(fileName) + "-3" + Path.GetExtension(fileName));
                    break;
                case 3:
                    CopyAllFromVersion3(srcRead, template.XmlDoc);
                    msg = "Daten von '" + fileName + "' in Template '" + template.FileName + "' importiert.";
                    break;
                default:
                    throw new ArgumentException("Falsche Syntaxversion in " + fileName);
            }

            // These run only after a successful copy. An unknown version throws first and leaves
            // the template's name and flags untouched.
            template.FileName = fileName;
            template.Changed = AppStrings.FileNotChanged;
            template.Synchronized = AppStrings.NotSynchronized;

            return msg;
        }

        /// <summary>
        /// Each element kind is copied on its own. An error ends only that kind's step, and its
        /// message takes the place of that kind's summary line. Old data and datarange elements map
        /// onto scalar and scalarrange.
        /// </summary>
        private string CopyAllFromVersion2(XmlDocument from2, XmlDocument to3)
        {
            List<string> sb = new List<string>();

            // copy list
            XmlNodeList srclist = from2.SelectNodes("//list");
            XmlNodeList destlist = to3.SelectNodes("//list");
            sb.Add(CopyListFromVersion2(srclist, destlist));

            // copy data
            srclist = from2.SelectNodes("//data");
            destlist = to3.SelectNodes("//scalar");
            sb.Add(CopyDataFromVersion2(srclist, destlist));

            // copy datarange
            srclist = from2.SelectNodes("//datarange");
            destlist = to3.SelectNodes("//scalarrange");
            sb.Add(CopyDataRangeFromVersion2(srclist, destlist));

            // copy table
            srclist = from2.SelectNodes("//table");
            destlist = to3.SelectNodes("//table");
            sb.Add(CopyTableFromVersion2(srclist, destlist));

            return string.Join("\n", sb);
        }


        /// <summary>
        /// Every destination whose id matches is updated and counted, so duplicate ids can make
        /// copy larger than src. Empty ids are skipped here but not in the other version 2 copies.
        /// The value comes from the inner text of a child value element.
        /// </summary>
        private string CopyListFromVersion2(XmlNodeList srclist, XmlNodeList destlist)
        {
            string info = "";
            int cnt = 0;
            try
            {
                foreach (XmlNode src in srclist)
                {
                    foreach (XmlNode dest in destlist)
                    {
                        if (src.Attributes["id"].Value != "" && dest.Attributes["id"].Value != "" && src.Attributes["id"].Value == dest.Attributes["id"].Value)
                        {
                            dest.Attributes["value"].Value = src.SelectSingleNode("value").InnerText;
                            cnt++;
                        }
                    }
                }
                info = $"Listenelemente: src={srclist.Count}, dest={destlist.Count}, copy={cnt}";
            }
            catch (Exception ex)
            {
                // Values copied before the exception stay in the template.
                info = ex.Message;
            }
            return info;
        }

        private string CopyDataFromVersion2(XmlNodeList srclist, XmlNodeList destlist)
        {
            string info = "";
            int cnt = 0;
            try
            {
                foreach (XmlNode src in srclist)
                {
                    foreach (XmlNode dest in destlist)
                    {
                        if (src.Attributes["id"].Value == dest.Attributes["id"].Value)
                        {
                            dest.Attributes["value"].Value = src.SelectSingleNode("value").InnerText;
                            cnt++;
                        }
                    }
                }
                info = $"Datenelemente: src={srclist.Count}, dest={destlist.Count}, copy={cnt}";
            }
            catch (Exception ex)
            {
                info = ex.Message;
            }
            return info;
        }

        private string CopyDataRangeFromVersion2(XmlNodeList srclist, XmlNodeList destlist)
        {
            string info = "";
            int cnt = 0;
            try
            {
                foreach (XmlNode src in srclist)
                {
                    foreach (XmlNode dest in destlist)
                    {
                        if (src.Attributes["id"].Value == dest.Attributes["id"].Value)
                        {
                            XmlNodeList values = src.SelectNodes("value");
                            // The first two value children become "min|max". For example, 0 and
                            // 100 give "0|100". With fewer than two, the indexer yields null and
                            // the exception ends this kind.
                            dest.Attributes["value"].Value = values[0].InnerText + "|" + values[1].InnerText;
                            cnt++;
                        }
                    }
                }
                info = $"Datenbereichselemente: src={srclist.Count}, dest={destlist.Count}, copy={cnt}";
            }
            catch (Exception ex)
            {
                info = ex.Message;
            }
            return info;
        }

        private string CopyTableFromVersion2(XmlNodeList srclist, XmlNodeList destlist)
        {
            string info = "";
            int cnt = 0;
            try
            {
                foreach (XmlNode src in srclist)
                {
                    foreach (XmlNode dest in destlist)
                    {
                        if (src.Attributes["id"].Value == dest.Attributes["id"].Value)
                        {
                            XmlNodeList x = src.SelectNodes("x");
                            XmlNodeList y = src.SelectNodes("y");
                            List<string> values = new List<string>();

                            for (int i = 0; i < x.Count; i++)
                            {
                                // Pairs are taken by position. For example, x = 1, 2 and y = 10,
                                // 20 give "1;10|2;20". If there are fewer y than x elements, y[i]
                                // is null and the exception ends the table step.
                                values.Add(x[i].InnerText + ";" + y[i].InnerText);
                            }

                            dest.Attributes["value"].Value = string.Join("|", values);
                            cnt++;
                        }
                    }
                }
                info = $"Tabellenelemente: src={srclist.Count}, dest={destlist.Count}, copy={cnt}";
            }
            catch (Exception ex)
            {
                info = ex.Message;
            }
            return info;
        }

        /// <summary>
        /// Lists are read only from groups whose cat is "parameter". The other kinds are read from
        /// the whole document. Only the first template node with a matching id is written. A
        /// missing node or attribute records the id and moves on to the next element.
        /// </summary>
        private void CopyAllFromVersion3(XmlDocument from3, XmlDocument to3)
        {
            string failed = "";
            string id = "";

            XmlNodeList listsrc = from3.SelectNodes("//group[@cat='parameter']//list");
            foreach (XmlNode src in listsrc)
            {
                try
                {
                    id = src.Attributes["id"].Value;
                    to3.SelectSingleNode($"//list[@id='{id}']").Attributes["value"].Value = src.Attributes["value"].Value;
                }
                catch (Exception)
                {
                    // id is assigned before the lookup that can fail. If the source element has no
                    // id attribute, the id of the previous element is recorded instead.
                    failed += $"'{id}'\n";
                }
            }

            XmlNodeList scalars = from3.SelectNodes("//scalar");
            foreach (XmlNode src in scalars)
            {
                try
                {
                    id = src.Attributes["id"].Value;
                    to3.SelectSingleNode($"//scalar[@id='{id}']").Attributes["value"].Value = src.Attributes["value"].Value;
                }
                catch (Exception)
                {
                    failed += $"'{id}'\n";
                }
            }

            XmlNodeList datarange = from3.SelectNodes("//scalarrange");
            foreach (XmlNode src in datarange)
            {
                try
                {
                    id = src.Attributes["id"].Value;
                    to3.SelectSingleNode($"//scalarrange[@id='{id}']").Attributes["value"].Value = src.Attributes["value"].Value;
                }
                catch (Exception)
                {
                    failed += $"'{id}'\n";
                }
            }

            XmlNodeList table = from3.SelectNodes("//table");
            foreach (XmlNode src in table)
            {
                try
                {
                    id = src.Attributes["id"].Value;
                    to3.SelectSingleNode($"//table[@id='{id}']").Attributes["value"].Value = src.Attributes["value"].Value;
                }
                catch (Exception)
                {
                    failed += $"'{id}'\n";
                }
            }

            // copy check
            listsrc = from3.SelectNodes("//group[@cat='parameter']//check");
            foreach (XmlNode src in listsrc)
            {
                try
                {
                    id = src.Attributes["id"].Value;
                    to3.SelectSingleNode($"//check[@id='{id}']").Attributes["value"].Value = src.Attributes["value"].Value;
                }
                catch (Exception)
                {
                    failed += $"'{id}'\n";
                }
            }

            // copy doctext
            XmlNodeList doctext = from3.SelectNodes("//doc");
            foreach (XmlNode src in doctext)
            {
                try
                {
                    id = src.Attributes["id"].Value;
                    to3.SelectSingleNode($"//doc[@id='{id}']").Attributes["value"].Value = src.Attributes["value"].Value;
                }
                catch (Exception)
                {
                    failed += $"'{id}'\n";
                }
            }

            if (failed != "")
            {
                // One warning covers all kinds, one quoted id per line.
                MiveTra.Utils.MessageUtils.Warning("Es konnten nicht alle Elemente kopiert werden:\n" + failed, false);
            }
        }
    }
}
