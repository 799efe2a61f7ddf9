/*
 * The device file, the catalogue entries it refers to and the firmware information, as the program
 * and the scripts see them.
 */
using Microsoft.ClearScript.V8;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace MiveTra.Interfaces
{
    /// <summary>
    /// A device file as the program and the scripts see it. Device is the catalogue entry it
    /// describes. The four trees are the root groups of its parameters, signals, functions and
    /// documents. V8 is a ClearScript engine for the file's scripts.
    /// </summary>
    public interface IDeviceFile
    {
        IDevice Device { get; }
        string Label { get; }
        string Text { get; }
        /// <summary>
        /// Changed and Synchronized are writable strings rather than flags or times.
        /// </summary>
        string Changed { get; set; }
        string Synchronized { get; set; }
        string FileName { get; }
        /// <summary>
        /// Takes the target file name as its argument.
        /// </summary>
        void Save(string file);
        IGroupNode ParameterTree { get; }
        IGroupNode SignalTree { get; }
        IGroupNode FunctionTree { get; }
        IGroupNode DocTree { get; }
        void UpdateDependencies();
        V8ScriptEngine V8 { get; }
        /// <summary>
        /// A list, so a file can name more than one firmware source.
        /// </summary>
        List<Uri> FirmwareUri { get; }
    }

    /// <summary>
    /// A catalogue entry. Each of its three links comes with an Available flag.
    /// </summary>
    public interface IDevice
    {
        string Id { get; }
        string Label { get; }
        string Text { get; }
        string FileId { get; }
        string Pic { get; }
        string[] FwId { get; }
        /// <summary>
        /// Is paired with DatasheetUriAvailable.
        /// </summary>
        Uri DatasheetUri { get; }
        Uri ManualUri { get; }
        Uri HomepageUri { get; }
        bool DatasheetUriAvailable { get; }
        bool ManualUriAvailable { get; }
        bool HomepageUriAvailable { get; }
    }

    /// <summary>
    /// Groups nest through DeviceGroup and hold their entries in DeviceList, which makes the
    /// catalogue a tree.
    /// </summary>
    public interface IDeviceGroup
    {
        string Id { get; }
        string Label { get; }
        List<IDevice> DeviceList { get; }
        List<IDeviceGroup> DeviceGroup { get; }
    }

    public interface IDeviceFileRef
    {
        string Id { get; }
        string Filename { get; }
    }

    /// <summary>
    /// Firmware facts for an update. PageSize and FlashSize are ints, and CurrentRevision is a
    /// Version.
    /// </summary>
    public interface IFirmwareInfo
    {
        string Name { get; }
        string BootloaderType { get; }
        string[] FwId { get; }
        int PageSize { get; }
        int FlashSize { get; }
        Version CurrentRevision { get; }
        string GetVerbose();
    }

    public interface IRevision
    {
        Version Name { get; }
        string GetVerbose();
    }

    /// <summary>
    /// Branding data: text, an address, a logo, an icon and a homepage link. UpdateUriScript is
    /// kept as a string.
    /// </summary>
    public interface IOem
    {
        string Text { get; }
        string Address { get; }
        string UpdateUriScript { get; }
        Image Logo { get; }
        Icon Icon { get; }
        Uri HomepageUri { get; }
    }

    /// <summary>
    /// Declares no members.
    /// </summary>
    public interface IHeaderFile
    {
    }

    /// <summary>
    /// Declares no members.
    /// </summary>
    public interface IDataLogger
    {
    }
}
