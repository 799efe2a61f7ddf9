/*
 * Represents a loaded parameter set with no connected device. A saved parameter file is loaded by
 * reading its variant id, finding the matching device description, building an XmlDeviceFile from
 * it and importing the saved values; a template instead becomes a device file directly. Search
 * hands over to the searching state, and Entry empties the context's driver list.
 */
using MiveTra.Interfaces;
using TordeTix.Xml;
using Microsoft.ClearScript;
using Serilog;
using System;
using System.Collections.Generic;
using System.IO;

namespace TordeTix.IO
{
    class DeviceManagerStateFile : DeviceManagerStateBase
    {
        private List<string> ErrorReport { get { return Context.ErrorReport; } }
        public DeviceManagerStateFile(IDeviceManagerContext context) : base(context) { }
        public override void Search()
        {
            Context.Transition(new Transition(this, Context.DeviceManagerStateSearching));
            Context.OnStateChanged();
            Context.CurrentState.Search();
        }
        public override void OpenFile(string path)
        {
            try
            {
                // Load a parameterfile into a device
                if (File.Exists(path))
                {
                    // The variant id read from the saved file selects the device description file
                    // name; the new device file is built from that description and then filled
                    // with the values from path.
                    string variantId = DeviceManager.GetVariantIdFromXmlFile(path);
                    string fileName = XmlHeaderFile.Instance.FindDeviceFileNameByVariantId(variantId);
                    Context.DeviceFile = new XmlDeviceFile(fileName, variantId);
                    // Whatever text the import returns is appended to the error report as one
                    // entry.
                    ErrorReport.Add(ImportXml.Instance.Import(path, (XmlDeviceFile)Context.DeviceFile));
                    Context.DeviceFile.UpdateDependencies();
                }
                // When path does not exist the device file is left unchanged, but the state change
                // is still announced.
                Context.Transition(new Transition(this, Context.DeviceManagerStateFile));
                Context.OnStateChanged();
            }
            catch (ScriptEngineException e) { Log.Warning(e, "OpenFile()"); }
            catch (Exception ex) { throw new Exception($"Fehler beim Öffnen von '{path}'.", ex); }
        }
        public override void OpenTemplate(string file, string variant)
        {
            try
            {
                if (File.Exists(file))
                {
                    // Load a  template into a device
                    Context.DeviceFile = new XmlDeviceFile(file, variant);
                }
                // Targets whatever state is current rather than a fixed one; when this state is
                // current, only the new device file is announced.
                Context.Transition(new Transition(this, Context.CurrentState));
                Context.OnStateChanged();
            }
            catch (ScriptEngineException e) { Log.Error(e, $"OpenTemplate({file})"); }
            catch (Exception e) { Log.Error(e, $"OpenTemplate({file})"); }
        }
        /// <summary>
        /// Clearing the drivers means no device stays bound to the file while in this state.
        /// </summary>
        public override void Entry()
        {
            Context.ClearDrivers();
        }
    }
}
