/*
 * Reads one firmware description file: its name, firmware ids, page and flash size (128 each when
 * absent), bootloader type ("adboot" by default) and revision list. GetVerbose concatenates a
 * header line with each revision's own verbose text.
 */
using MiveTra.Interfaces;
using MiveTra.Utils;
using System.Collections.Generic;
using System.Xml;

namespace TordeTix.Xml {
    public class XmlFirmwareInfo : IFirmwareInfo
    {
        public XmlFirmwareInfo(string xmlfile) {
            var xDoc = new XmlDocument();
            xDoc.Load(xmlfile);
            XmlElement root = xDoc.DocumentElement;
            this.Name = XmlUtils.GetAttribute(root, "name", "");
            this.FwId = XmlUtils.GetStringsFromAttribute(root, "fwid");
            this.PageSize = XmlUtils.GetS32(root, "pagesize",128);
            this.FlashSize = XmlUtils.GetS32(root, "flashsize",128);
            this.BootloaderType = XmlUtils.GetAttribute(root, "bootloader", "adboot");
            List<IRevision> revisions = new List<IRevision>();
            foreach (XmlNode n in root.SelectNodes("revisions/revision")) {
                revisions.Add(new XmlRevision(n));
            }
            this.RevisionList = revisions.ToArray();
            try {
                this.CurrentRevision = revisions[0].Name;
            } catch {
                this.CurrentRevision = new System.Version("0.0.0.0");
            }
        }
        #region properties
        public string Name { get; }
        public string[] FwId { get; }
        public int PageSize { get; }
        public int FlashSize { get; }
        public string BootloaderType { get; }
        public System.Version CurrentRevision { get; }
        public IRevision[] RevisionList { get; }
        #endregion
        public string GetVerbose() {
            // Firmware ids are joined with semicolons; for example, two ids A and B appear as
            // 'A;B'.
            string s = "Firmware: '" + this.Name + "', FWID's: '" + string.Join(";", this.FwId) + "'\r\n\n";
            foreach (var revision in this.RevisionList) {
                s += revision.GetVerbose();
            }
            return s;
        }
    }
}
