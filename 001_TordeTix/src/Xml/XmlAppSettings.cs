/*
 * Exposes the application's stored settings as typed, change-notifying properties on one lazily
 * created instance. The instance loads the settings file once as a device file. Each property
 * looks up its parameter node by id on every access and reads or writes that node's value in
 * memory; only DefaultSerialPort and Save write the file back. The language index is kept apart:
 * it loads the same file into its own static XmlDocument on first read. A change goes into the
 * settings file's node and is saved with it. Culture maps that index onto a fixed two-culture
 * table.
 */
using System;
using System.Globalization;
using System.Xml;

using MiveTra.Controls;
using MiveTra.Interfaces;
using MiveTra.Utils;

using Serilog;

namespace TordeTix.Xml {
    public class XmlAppSettings : PropertyChangedComponent {
        private static XmlAppSettings instance = null;
        /// <summary>
        /// Index 0 is German and index 1 English; LanguageIdx selects from this table.
        /// </summary>
        private static CultureInfo[] Cultures = new CultureInfo[] { new CultureInfo("de"), new CultureInfo("en") };
        /// <summary>
        /// Shared by all callers through the single instance and set once by the private
        /// constructor.
        /// </summary>
        private static XmlDeviceFile xmlSettings = null;
        private static XmlDocument xDoc;
        private static int languageIdx = 0;
        public static System.Globalization.CultureInfo culture = CultureInfo.CurrentCulture;

        /// <summary>
        /// Created on first access, which loads the settings file through the constructor.
        /// </summary>
        public static XmlAppSettings Instance {
            get {
                return instance ?? (instance = new XmlAppSettings());
            }
        }

        public XmlDeviceFile XmlSettings {
            get { return xmlSettings; }
        }

        private XmlAppSettings() {
            // An empty variant id makes the device file read its variant from the settings file
            // itself instead of overriding it.
            xmlSettings = new XmlDeviceFile(IO.PathSettings.SettingsFilename, "");
        }

        public static int LanguageIdx {
            get {
                try {
                    // xDoc is assigned before Load, so if loading or parsing throws, later reads
                    // skip this block and return the last known index (0 at start) instead of
                    // retrying.
                    if (xDoc == null) {
                        xDoc = new XmlDocument();
                        xDoc.Load(IO.PathSettings.SettingsFilename);
                        languageIdx = int.Parse(xDoc.DocumentElement.SelectSingleNode("//list[@id='setting_language']").Attributes["value"].Value);
                    }
                } catch (Exception e) { Log.Warning(e, "LanguageIdx"); }

                return languageIdx;
            }

            set {
                // Writes only on a real change, through the settings file's own document, so a
                // later Save keeps the language and this save keeps the other settings.
                if (languageIdx != value) {
                    languageIdx = value;
                    Instance.XmlSettings.List("setting_language").Value = value;
                    Instance.Save();
                }
            }
        }

        public static CultureInfo Culture {
            get {
                try {
                    // An index outside the table, for example 2 or -1, throws and falls back to
                    // German.
                    return Cultures[XmlAppSettings.LanguageIdx];
                } catch {
                    return Cultures[0];
                }
            }
        }

        public IListParNode CommunicationInterfaceNode {
            // Resolved anew on every access, so it always reflects the current node in the
            // parameter tree.
            get { return XmlSettings.List("setting_communication_interface"); }
        }

        public int CommunicationInterface {
            get {
                return CommunicationInterfaceNode.Value;
            }
            set {
                CommunicationInterfaceNode.Value = value;
                OnPropertyChanged("CommunicationInterface");
            }
        }

        /// <summary>
        /// Writes the device file's document. Values changed through the properties here stay in
        /// memory until this is called, except DefaultSerialPort, which calls it itself.
        /// </summary>
        public void Save() {
            this.XmlSettings.XmlDoc.Save(IO.PathSettings.SettingsFilename);
        }

        public ushort ConfirmationMessage {
            get {
                // The int value is narrowed with an unchecked cast, so only the low 16 bits
                // survive; for example, 65537 becomes 1.
                return (ushort)XmlSettings.Check("setting_confirmation_message").Value;
            }
            set {
                XmlSettings.Check("setting_confirmation_message").Value = value;
                OnPropertyChanged("ConfirmationMessage");
            }
        }

        public ushort InfoMessage {
            get {
                return (ushort)XmlSettings.Check("setting_info_message").Value;
            }
            set {
                XmlSettings.Check("setting_info_message").Value = value;
                OnPropertyChanged("InfoMessage");
            }
        }

        public ushort DisplayOptions {
            get {
                return (ushort)XmlSettings.Check("setting_display_options").Value;
            }
            set {
                XmlSettings.Check("setting_display_options").Value = value;
                OnPropertyChanged("DisplayOptions");
            }
        }

        public bool OnlineEdit {
            get {
                // Only a stored 1 counts as true; 0, 2 or any other value reads as false.
                return XmlSettings.Check("setting_online_edit").Value == 1;
            }
            set {
                XmlSettings.Check("setting_online_edit").Value = value ? 1 : 0;
                OnPropertyChanged("OnlineEdit");
            }
        }

        public bool ComPortUseAd232 {
            get {
                return XmlSettings.Check("setting_communication_port_use_ad232").Value == 1;
            }
            set {
                XmlSettings.Check("setting_communication_port_use_ad232").Value = value ? 1 : 0;
                OnPropertyChanged("ComPortUseAd232");
            }
        }

        public bool ScanAllPorts {
            get {
                return XmlSettings.Check("setting_scan_all_ports").Value == 1;
            }
            set {
                XmlSettings.Check("setting_scan_all_ports").Value = value ? 1 : 0;
                OnPropertyChanged("ScanAllPorts");
            }
        }

        public string DefaultSerialPort {
            get {
                IStringParNode sn = XmlSettings.String("setting_default_serialport");
                // A missing node yields an empty string instead of throwing.
                if (sn != null) {
                    return sn.Value;
                } else {
                    return "";
                }
            }
            set {
                IStringParNode sn = XmlSettings.String("setting_default_serialport");
                // A null value or a missing node is ignored silently; otherwise the change is
                // saved to disk at once.
                if (sn != null && value != null) {
                    sn.Value = value;
                    OnPropertyChanged("DefaultSerialPort");
                    Save();
                }
            }
        }

        public byte SlaveAddress {
            get {
                return (byte)XmlSettings.Scalar("setting_slave_address").Value;
            }
            set {
                XmlSettings.Scalar("setting_slave_address").Value = value;
                OnPropertyChanged("SlaveAddress");
            }
        }

        public int IpSelection {
            get {
                return XmlSettings.List("setting_ip_selection").Value;
            }
            set {
                XmlSettings.List("setting_ip_selection").Value = value;
                OnPropertyChanged("IpSelection");
            }
        }

        public uint IpAddress {
            get {
                return (uint)XmlSettings.Scalar("setting_ipadress").Value;
            }
            set {
                XmlSettings.Scalar("setting_ipadress").Value = value;
                OnPropertyChanged("IpAddress");
            }
        }

        public ushort IpPort {
            get {
                return (ushort)XmlSettings.Scalar("setting_ipport").Value;
            }
            set {
                XmlSettings.Scalar("setting_ipport").Value = value;
                OnPropertyChanged("IpPort");
            }
        }

        public int LoggingInterval {
            get {
                return (int)XmlSettings.Scalar("setting_logging_interval").Value;
            }
            set {
                XmlSettings.Scalar("setting_logging_interval").Value = value;
                OnPropertyChanged("LoggingInterval");
            }
        }

        public int SignalsGraphXaxis {
            get {
                return XmlSettings.List("settings_signals_graph_xaxis").Value;
            }
            set {
                XmlSettings.List("settings_signals_graph_xaxis").Value = value;
                OnPropertyChanged("SignalsGraphXaxis");
            }
        }
    }
}
