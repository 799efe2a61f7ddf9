/*
 * Reads the OEM branding from the header's oem node: text, logo, icon, address, update base URI,
 * update URI script and homepage. Files are resolved under ProgramDataPath. A missing or
 * unreadable logo or icon, or a missing or invalid homepage URI, is swallowed and leaves that
 * property null.
 */
using System;
using System.Drawing;
using System.IO;
using System.Xml;

using MiveTra.Interfaces;
using MiveTra.Utils;


namespace TordeTix.Xml {
    public class XmlOem : IOem
    {
        public XmlOem(XmlNode node) {
            Text = XmlUtils.GetTextFromSubnode(node);
           
            try {
                string logoname = XmlUtils.GetAttribute(node, "logo", "");
                // With no logo attribute the path is the folder itself, which Image.FromFile
                // rejects, leaving Logo null.
                logoname = Path.Combine(IO.PathSettings.ProgramDataPath, logoname);
                this.Logo = Image.FromFile(logoname);
            } catch {
            }

            try {
                string iconname = XmlUtils.GetAttribute(node, "icon", "");
                iconname = Path.Combine(IO.PathSettings.ProgramDataPath, iconname);
                this.Icon = Icon.ExtractAssociatedIcon(iconname);
            } catch {
            }

            this.BaseUpdateUri = XmlUtils.GetAttribute(node, "base-uri", "");
            this.UpdateUriScript = XmlUtils.GetInnerTextFromSubnode(node, "update-uri", "");
            Address = XmlUtils.GetAddressFromSubnode(node);
            try {
                string Homepage_Uri = XmlUtils.GetInnerTextFromSubnode(node, "homepage-uri", "");
                // An empty homepage-uri text makes the Uri constructor throw, which is caught, so
                // HomepageUri stays null.
                this.HomepageUri = new Uri (Homepage_Uri);
            } catch {
            }
        }

        #region Properties
        public String Text { get; }
        public Image Logo { get; private set; }
        public String Address { get; }
        public String BaseUpdateUri { get; }
        public Icon Icon { get; private set; }
        public Uri HomepageUri { get; private set; }
        public string UpdateUriScript { get; private set; }

        #endregion Properties
    }
}
