/*
 * Loads one device parameter file and holds its parsed trees, a JavaScript engine bound to them,
 * and the state shown in the UI. The constructor reads header data from the root element and
 * resolves the device from the shared header catalogue by variant id. It then builds the
 * parameter, signal, doc and function trees and runs the file's script and its onload handler in
 * V8, whose host functions look values up in the parameter tree. Export writes back only a reduced
 * document with the variant id, parameter values and doc values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.IO;
using System.Security;
using System.Xml;

using Microsoft.ClearScript.V8;

using MiveTra.Controls;
using MiveTra.Interfaces;
using MiveTra.Utils;

using TordeTix.IO;
using TordeTix.Utils;

namespace TordeTix.Xml {
    public class XmlDeviceFile : PropertyChangedComponent, IDeviceFile, INotifyPropertyChanged, IEquatable<IDeviceFile>
    {
        /// <summary>
        /// Holds a display text such as AppStrings.FileNotChanged rather than a flag.
        /// </summary>
        private string changed = "";
        private string syncronized = "";
        private string fileName = "unbenannt.xml";
        public XmlDocument XmlDoc;
        public XmlElement Root;
        public bool isOpen;
        private string variantId = "";

        /// <summary>
        /// Filled from the firmware-uri attribute of each controller element; elements without one
        /// add nothing.
        /// </summary>
        public List<Uri> FirmwareUri { get; private set; } = new List<Uri>();

        private XmlDeviceFile()
        {
            // Starts as German regardless of the application language; callers may replace it.
            Culture = new System.Globalization.CultureInfo("de");
            XmlDoc = new XmlDocument();
            // A placeholder device keeps Device non-null; the constructor later initialises it
            // from the header catalogue.
            Device = new XmlDevice();
        }

        public XmlDeviceFile( String file, String variantId ):this() {
            XmlDoc.Load(file);
            Root = XmlDoc.DocumentElement;
            // Only files whose root element is named device are accepted; anything else aborts
            // construction.
            if (Root.Name != "device")
                throw new Exception("'" + file + "': Root-Element hat nicht den Namen 'device'");

            this.Revisions.Clear();
            foreach(XmlNode n in Root.SelectNodes("revisions/revision")) {
                Revisions.Add(new XmlRevision(n));
            }
           
            // A missing version attribute counts as syntax version 2.
            SyntaxVersion = XmlUtils.GetS32(Root, "version", 2);

            var node = Root.SelectSingleNode("connection");
            // If the attribute is absent, the default serial setting id is used.
            SerialSettingId = XmlUtils.GetAttribute(node, "serialsettingid", "modbussettings_default");
            
            // Automatic Firmware Update
            FirmwareUri.Clear();
            foreach (XmlNode n in Root.SelectNodes("controller")) {
                var firmwareUri = XmlUtils.GetAttribute(n, "firmware-uri", "");
                if (firmwareUri != "") {
                    // Each value must be an absolute URI; otherwise the Uri constructor throws and
                    // the whole load fails.
                    FirmwareUri.Add(new Uri(firmwareUri));
                }
            }

            // An empty variantId keeps the variant stored in the file. A given one overrides it
            // and is also written into the loaded document, so the in-memory XML matches
            // VariantId.
            if (variantId == "") {
                this.VariantId = XmlUtils.GetAttributeFromSubnode(Root, "variant", "id");
            } else {
                this.VariantId = variantId;
                XmlUtils.SetAttributeToSubnode(Root, "variant", "id", variantId);
            }
            (Device as XmlDevice).Init(XmlHeaderFile.Instance.GetDeviceById(this.VariantId));

            // Derived from the device label; the passed path would be used only if Device were
            // null, which the private constructor prevents.
            this.FileName = GetDefaultFilenameFromVariant(file);

            // The engine must exist before the script runs. The trees must be loaded first because
            // the script's host functions query ParameterTree when they are called.
            CreateScriptEngine();
            LoadTrees ();
            Script = GetScript ();
            if (Script != "")
                V8.Execute(Script);
            // The onload code runs after the main script in the same engine, so it can call
            // functions that the script defined.
            OnLoad = XmlUtils.GetAttribute(Root, "onload", "");
            UpdateDependencies();

            this.FileName = fileName;
            // A freshly loaded file starts as unchanged and not synchronised.
            this.Changed = AppStrings.FileNotChanged;
            this.Synchronized = AppStrings.NotSynchronized;
        }

        public void UpdateDependencies ()
        {
            // Does nothing when the file has no onload attribute. Script errors surface only with
            // their error details; any other failure is wrapped with the onload text for context.
            if (OnLoad != "") {
                try {
                    V8.Execute(OnLoad);
                } catch (Microsoft.ClearScript.ScriptEngineException e) {
                    throw new Exception(e.ErrorDetails);
                } catch (Exception e) {
                    throw new Exception("JavaScript Ereignis 'onload' fehlgeschlagen. onload = '" + OnLoad + "'", e);
                }
            }
        }

        public string GetDefaultFilenameFromVariant (string defaulFileName) {
            string fileName = defaulFileName;
            if (Device != null) {
                // Example: a label "AD-X 10" becomes "AD-X10", then "X10", then "x10", and finally
                // "x10.xml".
                fileName = Device.Label.Replace(" ", "");
                fileName = fileName.Replace("AD-", "");
                fileName = fileName.ToLower();
                fileName = Path.ChangeExtension(fileName, "xml");
            }
            return fileName;
        }

        public void LoadTrees()
        {
            // Each tree is built from the first group directly under the root whose cat attribute
            // matches.
            ParameterTree = new XmlGroupNode (this.Root.SelectSingleNode("group[@cat='parameter']"), this);
            SignalTree = new XmlGroupNode (this.Root.SelectSingleNode("group[@cat='signal']"), this);
            DocTree = new XmlGroupNode (this.Root.SelectSingleNode("group[@cat='doc']"), this);
            FunctionTree = new XmlGroupNode(this.Root.SelectSingleNode("group[@cat='function']"), this);
        }

        public System.Globalization.CultureInfo Culture { get; set; }
        private List<IRevision> revisions = new List<IRevision>();
        private IDevice device;

        public V8ScriptEngine V8 { get; set; }

        public List<IRevision> Revisions  {
            get {
                return revisions;
            }

            set {
                // Compared by reference, so assigning the same list instance raises no
                // notification.
                if (!Object.ReferenceEquals(this.revisions, value)) {
                    revisions = value;
                    OnPropertyChanged("Revisions");
                }
            }
        }

        public void Save (string file)
        {
            // Writes the reduced export, not the loaded XmlDoc, and then marks the file as saved
            // under its new name.
            Export(file);
            this.FileName = file;
            this.Changed = AppStrings.FileNotChanged;
        }

        private void Export (string file) {
            string content =
"<?xml version='1.0' encoding='UTF-8'?>\r\n" +
"<device version='3'>\r\n" +
"    <variant id='" + this.VariantId + "'/>\r\n" +
"    <group cat='parameter'>\r\n" +
  GetParameterList() + "\r\n" +
"    </group>\r\n" +
"    <group cat='doc'>\r\n" +
  GetDocList() + "\r\n" +
"    </group>\r\n" +
"</device>\r\n";
            System.IO.File.WriteAllText(file, content);
        }

        private string GetParameterList() {
            List<String> xmlParameterList = new List<String>();
            // Each path starts with .//, so matching elements are collected from the parameter
            // group alone, in document order. The parameter group must exist, since a missing one
            // makes the chained call throw.
            foreach (XmlNode pnode in Root.SelectSingleNode("group[@cat='parameter']").SelectNodes(".//scalar | .//scalarrange | .//list | .//check | .//table"))
            {
                var id = pnode.Attributes["id"]?.Value;
                var value = SecurityElement.Escape(pnode.Attributes["value"]?.Value);
                var address = pnode.Attributes["address"]?.Value;

                // Missing attributes become empty strings; for example, a list element with id x,
                // value 3 and no address is written with an empty address attribute.
                xmlParameterList.Add("\t\t<" + pnode.Name + " id='" + id + "' value='" + value + "' address='" + address + "'/>");
            }
            return string.Join("\n", xmlParameterList);
        }

        private string GetDocList () {
            List<String> xmlParameterList = new List<String>();
            // Unlike the parameter list, a missing doc group is tolerated and produces an empty
            // block.
            XmlNodeList nodes = Root.SelectSingleNode("group[@cat='doc']")?.SelectNodes(".//doc");
            if (nodes != null) {
                foreach (XmlNode pnode in nodes) {
                    var id = pnode.Attributes["id"]?.Value;
                    var value = SecurityElement.Escape(pnode.Attributes["value"]?.Value);

                    xmlParameterList.Add("\t\t<" + pnode.Name + " id='" + id + "' value='" + value + "'/>");
                }
            }
            return string.Join("\n", xmlParameterList);
        }


        public string Changed {
            set {
                if (this.changed != value) {
                    this.changed = value;
                    OnPropertyChanged("Changed");
                }
            }

            get {
                return this.changed;
            }
        }

        public bool IsOpen {
            get {
                return (this.isOpen);
            }
            set {
                if (this.isOpen != value) {
                    this.isOpen = value;
                    OnPropertyChanged("IsOpen");
                }
            }
        }

        public string Synchronized {
            set {
                if (this.syncronized != value) {
                    this.syncronized = value;
                    OnPropertyChanged("Synchronized");
                }
            }

            get {
                return this.syncronized;
            }
        }

        public string FileName {
            set {
                if (this.fileName != value) {
                    this.fileName = value;
                    OnPropertyChanged("FileName");
                }
            }

            get {
                return this.fileName;
            }
        }

        public int SyntaxVersion {
            get;
            private set;
        }

        public string Label {
            get { return Device?.Label; }
        }

        public string Text {
            get { return Device?.Text; }
        }

        public string VariantId {
            set {
                if (this.variantId != value) {
                    this.variantId = value;
                    OnPropertyChanged("VariantId");
                }
            }

            get {
                return this.variantId;
            }
        }

        public IDevice Device {
            set {
                if (!this.variantId.Equals(value)) {
                    this.device = value;
                }
            }

            get {
                return this.device;
            }
        }

        public string SerialSettingId { get; private set; }

        public IGroupNode ParameterTree { get; private set; }

        public IGroupNode SignalTree { get; private set; }

        public IGroupNode DocTree  { get; private set; }

        public IGroupNode FunctionTree { get; private set; }


        public override string ToString () {
            return Label??"";
        }

        /// <summary>
        /// All typed lookups delegate to ParameterTree and fail with a null reference before
        /// LoadTrees has run.
        /// </summary>
        public IListParNode List(string id) {
            return ParameterTree.List(id);
        }

        public ICheckParNode Check(string id) {
            return ParameterTree.Check(id);
        }

        public IScalarParNode Scalar(string id) {
            return ParameterTree.Scalar(id);
        }

        public IScalarRangeParNode ScalarRange(string id) {
            return ParameterTree.ScalarRange(id);
        }

        public ITableParNode Table(string id) {
            return ParameterTree.Table(id);
        }

        public IStringParNode String(string id) {
            return ParameterTree.String(id);
        }

        public IIp4ParNode Ip4(string id) {
            return ParameterTree.Ip4(id);
        }

        public ITimestampParNode Timestamp(string id) {
            return ParameterTree.Timestamp(id);
        }

        public IGroupNode Group(string id) {
            return ParameterTree.Group(id);
        }

        public string Script { get; private set; }

        public string OnLoad { get; private set; }

        private void CreateScriptEngine() {
            // Each call creates a new engine; the host objects added here are all that the file's
            // script can reach.
            V8 = new Microsoft.ClearScript.V8.V8ScriptEngine();

            V8.AddHostType(typeof(IDeviceFile));
            V8.AddHostType(typeof(IBaseNode));

            V8.AddHostObject("doc", this);
            V8.AddHostObject("Doc", this);

            // The lookup functions are delegates bound to this instance, so they read
            // ParameterTree at call time.
            V8.AddHostObject("List", new Func<string, IListParNode>(List));
            V8.AddHostObject("Check", new Func<string, ICheckParNode>(Check));
            V8.AddHostObject("Scalar", new Func<string, IScalarParNode>(Scalar));
            V8.AddHostObject("ScalarRange", new Func<string, IScalarRangeParNode>(ScalarRange));
            V8.AddHostObject("Table", new Func<string, ITableParNode>(Table));
            V8.AddHostObject("String", new Func<string, IStringParNode>(String));
            V8.AddHostObject("Ip4", new Func<string, IIp4ParNode>(Ip4));
            V8.AddHostObject("Timestamp", new Func<string, ITimestampParNode>(Timestamp));
            V8.AddHostObject("Group", new Func<string, IGroupNode>(Group));

            // Info, Warning and Error let scripts show a modal message box titled with the
            // executable name; script execution waits until the box is closed.
            V8.AddHostObject("Info", new Action<string>((s) => MessageBox.Show(s, PathSettings.ExeNameWithoutExtension, MessageBoxButton.OK, MessageBoxImage.Information)));
            V8.AddHostObject("Warning", new Action<string>((s) => MessageBox.Show(s, PathSettings.ExeNameWithoutExtension, MessageBoxButton.OK, MessageBoxImage.Warning)));
            V8.AddHostObject("Error", new Action<string>((s) => MessageBox.Show(s, PathSettings.ExeNameWithoutExtension, MessageBoxButton.OK, MessageBoxImage.Error)));
        }

        private IBaseNode Find (string id) {
            return FindInTree(ParameterTree, id);
        }

        /// <summary>
        /// Depth-first pre-order search: a node is checked before its children and the first match
        /// wins, so with duplicate ids the earliest in tree order is returned. Returns null when
        /// nothing matches.
        /// </summary>
        private IBaseNode FindInTree (IBaseNode node, string id) {
            if (node != null) {
                if (node.Id == id)
                    return node;

                if (node is IGroupNode) {
                    foreach (IBaseNode child in (node as IGroupNode).Childs) {
                        var tmp = FindInTree(child, id);
                        if (tmp != null)
                            return tmp;
                    }
                }
            }
            return null;
        }

        private string GetScript () {
            string script = "";
            // A src attribute on the script element names a file under ProgramDataPath and takes
            // precedence over inline script text; with neither, the script is empty and nothing
            // runs.
            string file = XmlUtils.GetAttributeFromSubnode(Root, "script", "src");
            if (file != "")
                script = System.IO.File.ReadAllText(Path.Combine (PathSettings.ProgramDataPath, file));
            else
                script = XmlUtils.GetInnerTextFromSubnode(Root, "script", "");
            return script;
        }

        public bool Equals(IDeviceFile other) {
            // Files count as equal when their device labels match. Two files without a device are
            // also equal, as is a null other compared with a device whose label is null.
            return this.Device?.Label == other?.Device?.Label;
        }
    }
}
