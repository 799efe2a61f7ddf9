/*
 * Carries out one transfer with the connected device: reading or writing the whole parameter tree,
 * a firmware update from a zip archive, or CSV signal logging. StartTransmit dispatches on the
 * request and collects failures as text in the shared error report. Except for logging, it then
 * picks the next state from the progress counter: connected when all counted bytes went through,
 * file state otherwise. Tree reads and writes walk depth first, move each leaf through the device
 * driver and advance progress by the leaf's byte size. Logging stays in this state until
 * StopTransmit.
 */
using MiveTra.Events;
using MiveTra.Interfaces;
using MiveTra.Net;
using MiveTra.Utils;
using TordeTix.Forms;
using TordeTix.Utils;
using TordeTix.Xml;
using NModbus;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace TordeTix.IO
{
    class DeviceManagerStateTransmit : DeviceManagerStateBase
    {
        /// <summary>
        /// Replaced at the start of every tree or signal transfer; its Value and Total decide
        /// success afterwards.
        /// </summary>
        private ProgressData Progress = new ProgressData(0, 0, "");
        private TransmitRequest currentRequest;

        private List<string> ErrorReport { get { return Context.ErrorReport; } }
        /// <summary>
        /// Example: a tree of 40 read bytes that times out after 24 leaves 24 of 40, so the
        /// transfer counts as failed; a transfer whose counted size is 0 counts as complete.
        /// </summary>
        private bool TransmitSuccessfull { get { return Progress.Value == Progress.Total; } }
        public DeviceManagerStateTransmit(IDeviceManagerContext context) : base(context)
        {
            // The handler is attached to the logger singleton, so each sample the logger asks for
            // causes a fresh read of its signals; the samples event is raised even when that read
            // reported a timeout.
            CsvDataLogger.Instance.SampleRequest += (s, e) => // Lambda Expression
            {
                // CSV logger data request event
                ReadLogSignals();
                Context.OnSamplesAvailable(e);
            };
        }
        public override void StartTransmit(TransmitRequest request, string fileName)
        {
            // Remembered so StopTransmit can tell whether a logging run is active.
            currentRequest = request;
            // The report is shared through the context, so earlier messages are discarded and
            // afterwards it holds only this transfer's failures.
            ErrorReport.Clear();
            try
            {
                switch (request)
                {
                    case TransmitRequest.Read:
                        // Read device paramteres
                        ReadDeviceParTree();
                        break;
                    case TransmitRequest.Write:
                        // Write device paramteres
                        WriteDeviceParTree();
                        break;
                    case TransmitRequest.FirmwareUpdate:
                        // Bootloader Firmware Update; the update counts as one step, which an
                        // exception leaves undone.
                        Progress = new ProgressData(0, 1, "");
                        BootloaderFirmwareUpdate(fileName);
                        Progress.Inc(1);
                        break;
                    case TransmitRequest.Logging:
                        // Logging (start)
                        Context.DeviceDriver.Open();
                        // The CSV logger is set up from the signals selected in the signal form,
                        // the device label, the configured interval, the documents folder and the
                        // device serial number.
                        CsvDataLogger.Instance.Init(SignalForm.Instance.Signals, Context.DeviceFile.Label, XmlAppSettings.Instance.LoggingInterval,
                                                    PathSettings.DocumentsPath, Context.DeviceDriver.SerialNumber);
                        CsvDataLogger.Instance.Start();
                        break;
                }
            }
            catch (Exception e)
            {
                // Exceptions do not leave this method; their message becomes a report entry and
                // the state decision below still runs.
                ErrorReport.Add(e.Message);
            }
            // A logging run stays in this state even if starting it failed; it leaves only through
            // StopTransmit.
            if (request != TransmitRequest.Logging)
            {   // All but logging change state after transmit
                if (TransmitSuccessfull)
                {
                    Context.Transition(new Transition(this, Context.DeviceManagerStateConnected));
                    Context.OnStateChanged();
                }
                else
                {
                    Context.Transition(new Transition(this, Context.DeviceManagerStateFile));
                    Context.OnStateChanged();
                }
            }
        }
        public override void StopTransmit()
        {
            // Calls made while a read, write or firmware update is the current request are
            // ignored.
            if (currentRequest == TransmitRequest.Logging)
            {
                // Logging (stop)
                CsvDataLogger.Instance.Stopp();
                Context.Transition(new Transition(this, Context.DeviceManagerStateConnected));
                Context.OnStateChanged();
            }
        }
        /// <summary>
        /// Reads every logged signal once; the progress total is the sum of their read sizes, e.g.
        /// signals of 4, 4 and 2 bytes give 10.
        /// </summary>
        private void ReadLogSignals()
        {
            try
            {
                var signals = CsvDataLogger.Instance.Signals;
                int readsize = 0;
                signals.ForEach(s => readsize += s.ScalarPar.ReadByteSize);
                Progress = new ProgressData(0, readsize, "Bytes") { Title = AppStrings.ReadSignals };
                Context.OnProgressChanged(Progress);
                // A timeout on one signal skips the rest and is reported through the context's
                // error event; other exceptions are not caught here.
                signals.ForEach(s => ReadDeviceParNode(s.ScalarPar));
                Context.OnProgressChanged(Progress);
            }
            catch (System.TimeoutException e) { Context.OnError(e.Message); }
        }
        private void ReadDeviceParTree()
        {
            try
            {
                var datatree      = Context.DeviceFile.ParameterTree;
                var totalReadSize = datatree.GetReadSize();
                Progress = new ProgressData(0, totalReadSize, "Bytes") { Title = AppStrings.ReadDevice };
                Context.OnProgressChanged(Progress);
                // A timeout ends the whole read; the recursive walk has already recorded it, so it
                // is swallowed here.
                ReadDeviceParTreeRec(datatree);
            }
            catch (TimeoutException) { }
            // Any report entry, including per-node errors that did not stop the read, marks the
            // file as not synchronized.
            Context.DeviceFile.Synchronized = ErrorReport.Count == 0 ? AppStrings.Synchronized : AppStrings.NotSynchronized;
        }
        /// <summary>
        /// Walks groups depth first without checking Enable. Leaf errors are recorded and the walk
        /// goes on, except timeouts, which are recorded and rethrown to abort the whole tree.
        /// </summary>
        private void ReadDeviceParTreeRec(IGroupNode datanode)
        {
            foreach (IBaseNode data in datanode.Childs)
            {
                // Nodes of other device variants are not transferred, as the sizes leave them out.
                if (!data.IsInVariants()) continue;
                if (data is IGroupNode node)
                {
                    ReadDeviceParTreeRec(node);
                }
                else
                {
                    try
                    {
                        ReadDeviceParNode(data);
                    }
                    catch (SlaveException e)
                    {
                        // A Modbus exception response is recorded with its exception code, the
                        // function code as two hex digits and the node.
                        ErrorReport.Add($"SlaveException[Code='{e.SlaveExceptionCode}', " +
                                                       $"Function='0x{e.FunctionCode:X2}', " +
                                                       $"Data[{data}]]");
                    }
                    catch (TimeoutException e)
                    {
                        ErrorReport.Add($"TimeoutException'{e.Message}'");
                        throw e;
                    }
                    catch (Exception e)
                    {
                        ErrorReport.Add($"Exception[{e.Message}], Data[{data}]]");
                    }
                }
            }
        }
        /// <summary>
        /// Nodes whose Read flag is clear are skipped and add nothing to progress; for others,
        /// progress grows by ReadByteSize only after all reads of the node succeed.
        /// </summary>
        private void ReadDeviceParNode(IBaseNode data)
        {
            var driver = Context.DeviceDriver;

            if (data.Read) // One node
            {
                if (data is IScalarParNode scalarpar)
                {
                    scalarpar.Value = driver.Read(scalarpar.Address, scalarpar.DataType);
                }
                else if (data is IScalarRangeParNode range)
                {
                    // A range node holds two values at separate addresses with a shared data type,
                    // so it costs two reads.
                    range.Value0 = driver.Read(range.Address0, range.DataType);
                    range.Value1 = driver.Read(range.Address1, range.DataType);
                }
                else if (data is IListParNode enumpar)
                {
                    // List and check nodes store the raw value as int; the IP and timestamp nodes
                    // below store it as uint.
                    enumpar.Value = (int)driver.Read(enumpar.Address, enumpar.DataType);
                }
                else if (data is ICheckParNode checkpar)
                {
                    checkpar.Value = (int)driver.Read(checkpar.Address, checkpar.DataType);
                }
                else if (data is IStringParNode stringpar)
                {
                    // Strings are read as one block of TotalByteSize bytes from the start address.
                    stringpar.Value = driver.ReadString(stringpar.Address, (ushort)stringpar.TotalByteSize);
                }
                else if (data is ITableParNode tablepar)
                {
                    // Each table row has two columns with their own address and data type, so a
                    // table of 5 rows takes 10 reads.
                    for (int r = 0; r < tablepar.RowCount; r++)
                    {
                        tablepar[r, 0] = driver.Read(tablepar.Address[r, 0], tablepar.DataType[0]);
                        tablepar[r, 1] = driver.Read(tablepar.Address[r, 1], tablepar.DataType[1]);
                    }
                }
                else if (data is IIp4ParNode ip4par)
                {
                    ip4par.Value = (uint)driver.Read(ip4par.Address, ip4par.DataType);
                }
                else if (data is ITimestampParNode timestamppar)
                {
                    timestamppar.Value = (uint)driver.Read(timestamppar.Address, timestamppar.DataType);
                }
                else if (data is IDateTimeRtcParNode timestamprtc)
                {
                    timestamprtc.Value = driver.ReadRtc(timestamprtc.Address);
                }
                else
                {
                    // An unknown node type throws; the walk records it as a general exception and
                    // goes on with the next node.
                    throw new Exception($"ReadDeviceParNode(). Unbekannter Typ '{data}'");
                }
                // Increment progress
                Context.OnProgressChanged(Progress.Inc(data.ReadByteSize));
            }
        }
        /// <summary>
        /// Mirrors the tree read: progress runs up to GetWriteSize, a timeout aborts the rest, and
        /// the synchronized label follows the error report.
        /// </summary>
        private void WriteDeviceParTree()
        {
            try
            {
                var datatree = Context.DeviceFile.ParameterTree;
                var progressMax = datatree.GetWriteSize();
                Progress = new ProgressData(0, progressMax, "Bytes") { Title = "Gerät schreiben" };
                Context.OnProgressChanged(Progress);
                WriteDeviceParTreeRec(datatree);
                // Finalize progress
                Context.OnProgressChanged(Progress);
            }
            catch (TimeoutException) { }
            Context.DeviceFile.Synchronized = ErrorReport.Count == 0 ? AppStrings.Synchronized : AppStrings.NotSynchronized;
        }
        private void WriteDeviceParTreeRec(IGroupNode datatree)
        {
            // Write IDevicePar only
            foreach (IBaseNode data in datatree.Childs)
            {
                // A disabled node or one of another variant is skipped; for a group this skips its
                // whole subtree, which the read walk does only for the variant.
                if (data.Enable && data.IsInVariants())
                {
                    if (data is IGroupNode node)
                    {
                        WriteDeviceParTreeRec(node);
                    }
                    else
                    {
                        try
                        {
                            WriteDeviceParNode(data);
                        }
                        catch (SlaveException e)
                        {
                            ErrorReport.Add($"SlaveException[Code='{e.SlaveExceptionCode}', " +
                                                           $"Function='0x{e.FunctionCode:X2}', " +
                                                           $"Data[{data}]]");
                        }
                        catch (TimeoutException e)
                        {
                            ErrorReport.Add($"TimeoutException'{e.Message}'");
                            throw e;
                        }
                        catch (Exception e)
                        {
                            ErrorReport.Add($"Exception[{e.Message}], Data[{data}]]");
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Writes one leaf only if its Write flag is set; progress grows by WriteByteSize after the
        /// driver calls return.
        /// </summary>
        private void WriteDeviceParNode(IBaseNode data)
        {
            var driver = Context.DeviceDriver;
            if (data.Write) // Write one node
            {
                if (data is IScalarParNode spar)
                {
                    Context.DeviceDriver.Write(spar.Address, spar.DataType, spar.Value);
                }
                else if (data is IScalarRangeParNode range)
                {
                    driver.Write(range.Address0, range.DataType, range.Value0);
                    driver.Write(range.Address1, range.DataType, range.Value1);
                }
                else if (data is IListParNode enumpar)
                {
                    driver.Write(enumpar.Address, enumpar.DataType, enumpar.Value);
                }
                else if (data is ICheckParNode checkpar)
                {
                    driver.Write(checkpar.Address, checkpar.DataType, checkpar.Value);
                }
                else if (data is IStringParNode stringpar)
                {
                    driver.WriteString(stringpar.Address, (ushort)stringpar.TotalByteSize, stringpar.Value);
                }
                else if (data is IIp4ParNode ip4par)
                {
                    driver.Write(ip4par.Address, ip4par.DataType, ip4par.Value);
                }
                else if (data is ITimestampParNode tstamppar)
                {
                    driver.Write(tstamppar.Address, tstamppar.DataType, tstamppar.Value);
                }
                else if (data is IDateTimeRtcParNode tstamprtcpar)
                {
                    driver.WriteRtc(tstamprtcpar.Address, tstamprtcpar.Value);
                }
                else if (data is ITableParNode tablepar)
                {
                    for (int r = 0; r < tablepar.RowCount; r++)
                    {
                        driver.Write(tablepar.Address[r, 0], tablepar.DataType[0], tablepar.Value[r, 0]);
                        driver.Write(tablepar.Address[r, 1], tablepar.DataType[1], tablepar.Value[r, 1]);
                    }
                }
                else
                {
                    throw new ArgumentException($"WriteDeviceParNode(). Unbekannter Typ '{data}'");
                }
                // Increment progress
                Context.OnProgressChanged(Progress.Inc(data.WriteByteSize));
            }
        }
        /// <summary>
        /// Reads firmware.xml from the archive to learn the firmware name and revision and shows
        /// its details. It then asks the user to confirm, quoting the device label, the version the
        /// device reports and the archive revision. Only after confirmation does it extract the
        /// bootloader file named in firmware.xml and run the update with the device's firmware id.
        /// </summary>
        private void BootloaderFirmwareUpdate(string zipFileName)
        {
            try
            {
                var dev    = Context.DeviceFile;
                var driver = Context.DeviceDriver;
                // Get the firmware version
                var firmwareInfo = GetFirmwareInfoFromZip(zipFileName);
                // Show firmdata info
                Context.OnInfo(firmwareInfo.GetVerbose());
                // Ask for confirmation
                string fwQuestion = string.Format(AppStrings.TemplateFirmwareUpdate, dev.Device.Label,
                                                  driver.ReadSlaveVersion(), firmwareInfo.CurrentRevision, firmwareInfo.Name);
                // Declining leaves the device untouched and returns normally.
                if (MessageUtils.Warning(fwQuestion, true))
                {
                    // Start the bootloader update process with the right bootloder from the update archive
                    string fn = GetFileFromZip(zipFileName, firmwareInfo.Name, PathSettings.DownloadPath);
                    Context.CreateBootloader(fn, firmwareInfo).Update(dev.Device.FwId);
                }
            }
            catch (Exception e) { throw new Exception($"BootloaderFirmwareUpdate({zipFileName})", e); }
        }
        /// <summary>
        /// Extracts firmware.xml into the download folder and parses it; failures are rethrown
        /// wrapped, and the caller adds the archive name.
        /// </summary>
        private IFirmwareInfo GetFirmwareInfoFromZip(string zip)
        {
            try
            {
                var fn = GetFileFromZip(zip, "firmware.xml", PathSettings.DownloadPath);
                return new XmlFirmwareInfo(fn);
            }
            catch (Exception e) { throw new Exception($"", e); }
        }
        /// <summary>
        /// Extracts one entry, looked up by its exact path in the archive, into destpath and
        /// returns the written path. A missing entry, or a name that resolves outside destpath,
        /// throws.
        /// </summary>
        private string GetFileFromZip(string zipPath, string file, string destpath)
        {
            string fn = null;
            using (ZipArchive archive = ZipFile.Open(zipPath, ZipArchiveMode.Read))
            {
                ZipArchiveEntry entry = archive.GetEntry(file);
                if (entry == null)
                {
                    throw new Exception($"Die Datei '{file}' wurde nicht im Archiv '{zipPath}' gefunden.");
                }
                else
                {
                    fn = Path.Combine(destpath, file);
                    if (!IsInsideFolder(destpath, fn))
                    {
                        throw new Exception($"Die Datei '{file}' aus dem Archiv '{zipPath}' liegt außerhalb von '{destpath}'.");
                    }
                    // ExtractToFile without the overwrite flag throws when the target exists, so
                    // an older copy is removed first.
                    if (File.Exists(fn)) { File.Delete(fn); }
                    entry.ExtractToFile(fn);
                    return fn;
                }
            }
        }
        /// <summary>
        /// Example: folder C:\dl and path C:\dl\..\fw.bin resolve to C:\dl\ and C:\fw.bin, which
        /// does not start with the base, so the result is false. The added separator keeps
        /// C:\dl2\fw.bin from matching C:\dl. Case is ignored, as in Windows paths, and an empty
        /// folder stands for the working directory.
        /// </summary>
        private static bool IsInsideFolder(string folder, string path)
        {
            string baseDir = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                baseDir += Path.DirectorySeparatorChar;
            }
            string fullPath = Path.GetFullPath(path);
            return fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase);
        }
    }
}
