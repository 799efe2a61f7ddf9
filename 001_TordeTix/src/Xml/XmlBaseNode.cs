/*
 * Wraps one element of the device's XML parameter description as an observable node that holds the
 * fields every parameter type shares: id, label, help text, the enable, read and write flags, and
 * the variant list, all read once in the constructor. Subclasses set TotalByteSize and expose a
 * Value. Raising PropertyChanged for Value is what marks the owning device file as changed and not
 * synchronized. ReadByteSize and WriteByteSize turn the flags into the byte counts a group adds
 * up, and IsInVariants decides whether the node applies to the current device.
 */
using MiveTra.Interfaces;
using MiveTra.Utils;
using MiveTra.Xml;
using Microsoft.ClearScript.V8;
using System;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Xml;
using TordeTix.Utils;

namespace TordeTix.Xml
{
    public abstract class XmlBaseNode : IBaseNode
    {
        protected XmlNode xmlNode;
        protected V8ScriptEngine V8;
        #region Base implementation
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Besides notifying listeners, a change named Value flags the device file as changed and
        /// no longer synchronized with the device; any other property name only notifies.
        /// </summary>
        public void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            if (propertyName == "Value")
            {
                DeviceFile.Changed = AppStrings.FileChanged;
                DeviceFile.Synchronized = AppStrings.NotSynchronized;
            }
        }
        #endregion

        /// <summary>
        /// The script engine comes from the device file, so every node of one file runs its change
        /// scripts in the same V8 instance. Id and the three flags are assigned to their fields
        /// directly, so construction raises no change for them and does not write Enable back to
        /// the XML.
        /// </summary>
        public XmlBaseNode(XmlNode x, IDeviceFile deviceFile)
        {
            xmlNode = x;
            DeviceFile = deviceFile;
            V8 = deviceFile.V8;
            // The current culture's two-letter language replaces the "de" default at once.
            Lang = CultureInfo.CurrentCulture.TwoLetterISOLanguageName;
            id = XmlUtils.GetId(xmlNode);
            Label = XmlUtils.GetLabelFromSubnode(xmlNode);
            Text = XmlUtils.GetTextFromSubnode(xmlNode);
            enable = XmlUtils.GetBoolFromAttribute(xmlNode, "enable");
            read = XmlUtils.GetBoolFromAttribute(xmlNode, "read");
            write = XmlUtils.GetBoolFromAttribute(xmlNode, "write");
            variants = XmlUtils.GetStringsFromAttribute(x, "variant");
        }

        string lang = "de";
        public string Lang
        {
            get { return lang; }
            set { if (lang != value) { lang = value; OnPropertyChanged(nameof(Lang)); } }
        }

        string id = "";
        public string Id
        {
            get { return id; }
            private set { if (id != value) { id = value; OnPropertyChanged(nameof(Id)); } }
        }

        string label = "";
        public string Label
        {
            get { return label; }
            set { if (label != value) { label = value; OnPropertyChanged(nameof(Label)); } }
        }

        string text = "";
        public string Text
        {
            get { return text; }
            set { if (text != value) { text = value; OnPropertyChanged(nameof(Text)); } }
        }

        bool enable = true;
        /// <summary>
        /// Enable is the only flag written back to its XML attribute on change; Read and Write
        /// change only in memory.
        /// </summary>
        public bool Enable
        {
            get { return enable; }
            set { if (enable != value) { enable = value; XmlUtils.SetBoolToAttribute(xmlNode, "enable", value) ; OnPropertyChanged(nameof(Enable)); } }
        }

        bool read = true;
        public bool Read
        {
            get { return read; }
            set { if (read != value) { read = value; OnPropertyChanged(nameof(Read)); } }
        }

        bool write = true;
        public bool Write
        {
            get { return write; }
            set { if (write != value) { write = value; OnPropertyChanged(nameof(Write)); } }
        }

        /// <summary>
        /// Raw size of the node's data in bytes, set by each subclass; a group holds the sum of its
        /// children.
        /// </summary>
        public int TotalByteSize {get; set;}

        /// <summary>
        /// Zero when the node is not read, else the full size: a 4-byte node with Read false adds 0
        /// to a read request.
        /// </summary>
        public int ReadByteSize
        {
            get
            {
                if (!Read)
                {
                    return 0;
                }

                return TotalByteSize;
            }
        }

        /// <summary>
        /// Zero when the node is either not writable or disabled, so both flags must be true for
        /// its bytes to count.
        /// </summary>
        public int WriteByteSize
        {
            get
            {
                if (!Write || !Enable)
                {
                    return 0;
                }

                return TotalByteSize;
            }
        }


        string[] variants = new string[0];
        public string[] Variants
        {
            get { return variants; }
        }

        /// <summary>
        /// A node with no variants belongs to every device; otherwise it belongs when one entry
        /// equals the device id or is empty. Variants ["A","B"] with device "B" give true, and with
        /// device "C" false.
        /// </summary>
        public bool IsInVariants()
        {
            var devId = DeviceFile?.Device.Id;
            if (!(Variants?.Length > 0))
            {
                return true;
            }
            foreach (var var in Variants)
            {
                if (var == devId || string.IsNullOrEmpty(var))
                {
                    return true;
                }
            }
            return false;
        }



        public IDeviceFile DeviceFile { get; }

        /// <summary>
        /// The heading is a tab plus the upper-cased label; the text follows on its own line only
        /// when it is present.
        /// </summary>
        public virtual string GetHelp()
        {
            if (!string.IsNullOrEmpty(Text))
                return "\t" + Label.ToUpper() + "\n" + Text + "\n";
            else
                return "\t" + Label.ToUpper() + "\n";
        }


        public virtual string GetDoc()
        {
            return "";
        }

        public override string ToString()
        {
            return $"Typ='{GetType().Name}', Label='{Label}', ID='{Id}', TotalSize='{TotalByteSize}'";
        }
    }
}
