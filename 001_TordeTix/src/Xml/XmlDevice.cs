/*
 * Holds the identity of the device a parameter file describes: id, label, text, file id, firmware
 * ids, picture path and the optional datasheet, manual and homepage links. Each property raises
 * PropertyChanged when it changes. All setters are private, so values only arrive through one of
 * the two Init methods, either from the device element of the XML or copied from another device.
 * The Available flags mirror whether each link is present, so the interface can bind to them.
 */
using MiveTra.Controls;
using MiveTra.Interfaces;
using MiveTra.Utils;
using TordeTix.IO;
using System;
using System.IO;
using System.Xml;

namespace TordeTix.Xml
{
    public class XmlDevice : PropertyChangedComponent, IDevice
    {
        public string Id
        {
            get { return id; }
            // Parameter nodes compare their variant entries against the device's Id in
            // IsInVariants.
            private set { if (id != value) { id = value; OnPropertyChanged(nameof(Id)); } }
        }
        public string Label
        {
            get { return label; }
            private set { if (label != value) { label = value; OnPropertyChanged(nameof(Label)); } }
        }

        public string Text
        {
            get { return text; }
            private set { if (text != value) { text = value; OnPropertyChanged(nameof(Text)); } }
        }

        public string FileId
        {
            get { return fileId; }
            private set { if (fileId != value) { fileId = value; OnPropertyChanged(nameof(FileId)); } }
        }





        public Uri DatasheetUri
        {
            get { return datasheetUri; }
            private set { if (datasheetUri != value) { datasheetUri = value; OnPropertyChanged(nameof(DatasheetUri)); } }
        }
        /// <summary>
        /// True only when DatasheetUri is set; both Init methods compute it again instead of
        /// reading or copying it.
        /// </summary>
        public bool DatasheetUriAvailable
        {
            get { return datasheetUriAvailable; }
            private set { if (datasheetUriAvailable != value) { datasheetUriAvailable = value; OnPropertyChanged(nameof(DatasheetUriAvailable)); } }
        }




        public Uri ManualUri
        {
            get { return manualUri; }
            private set { if (manualUri != value) { manualUri = value; OnPropertyChanged(nameof(ManualUri)); } }
        }
        public bool ManualUriAvailable
        {
            get { return manualUriAvailable; }
            private set { if (manualUriAvailable != value) { manualUriAvailable = value; OnPropertyChanged(nameof(ManualUriAvailable)); } }
        }




        public Uri HomepageUri
        {
            get { return homepageUri; }
            private set { if (homepageUri != value) { homepageUri = value; OnPropertyChanged(nameof(HomepageUri)); } }
        }
        public bool HomepageUriAvailable
        {
            get { return homepageUriAvailable; }
            private set { if (homepageUriAvailable != value) { homepageUriAvailable = value; OnPropertyChanged(nameof(HomepageUriAvailable)); } }
        }



        public string[] FwId
        {
            get { return fwId; }
            private set { if (fwId != value) { fwId = value; OnPropertyChanged(nameof(FwId)); } }
        }

        public string Pic
        {
            get { return pic; }
            private set { if (pic != value) { pic = value; OnPropertyChanged(nameof(Pic)); } }
        }

        private string id = "";
        private string label = "";
        private string text = "";
        private string fileId = "";
        /// <summary>
        /// The empty defaults keep the semicolon join in ToString working before Init has run.
        /// </summary>
        private string[] fwId = new string[0];
        private string pic = "";

        private Uri datasheetUri;
        private bool datasheetUriAvailable;

        private Uri manualUri;
        private bool manualUriAvailable;

        private Uri homepageUri;        
        private bool homepageUriAvailable;

        /// <summary>
        /// The device stays empty until one of the Init methods fills it.
        /// </summary>
        public XmlDevice()
        {
        }


        /// <summary>
        /// Any exception while reading is swallowed, so a malformed element keeps the properties
        /// read before the failure and the defaults for the rest.
        /// </summary>
        public void Init(XmlNode node)
        {
            try
            {
                Id = XmlUtils.GetId(node);
                Label = XmlUtils.GetLabelFromSubnode(node);
                Text = XmlUtils.GetTextFromSubnode(node);
                FileId = XmlUtils.GetAttribute(node, "fileid", "");
                FwId = XmlUtils.GetStringsFromAttribute(node, "fwid");
                // The pic attribute is a path relative to the program data folder; a missing
                // attribute gives the folder path itself.
                Pic = Path.Combine(PathSettings.ProgramDataPath, XmlUtils.GetAttribute(node, "pic", ""));

                // Each link is optional; a null URI leaves its Available flag false.
                DatasheetUri = XmlUtils.GetUriFromSubnode(node, "datasheet-uri");
                ManualUri = XmlUtils.GetUriFromSubnode(node, "manual-uri");
                HomepageUri = XmlUtils.GetUriFromSubnode(node, "homepage-uri");

                DatasheetUriAvailable = DatasheetUri != null;
                ManualUriAvailable = ManualUri != null;
                HomepageUriAvailable = HomepageUri != null;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Copies another device's identity; a null device leaves everything unchanged. The
        /// Available flags come from the copied URIs, not from the source.
        /// </summary>
        public void Init(IDevice device)
        {
            if (device != null)
            {
                Id = device.Id;
                Label = device.Label;
                Text = device.Text;
                FileId = device.FileId;
                FwId = device.FwId;
                Pic = device.Pic;

                DatasheetUri = device.DatasheetUri;
                ManualUri = device.ManualUri;
                HomepageUri = device.HomepageUri;

                DatasheetUriAvailable = DatasheetUri != null;
                ManualUriAvailable = ManualUri != null;
                HomepageUriAvailable = HomepageUri != null;
            }
        }

        /// <summary>
        /// Compact debug form, with the firmware ids joined by semicolons.
        /// </summary>
        public override string ToString()
        {
            return "[Id=" + Id +
                ", Label=" + string.Join(";", Label) +
                ", FileId=" + FileId +
                ", FwId=" + string.Join(";", FwId) +
                "]";
        }


    }
}
