/*
 * Base of the bootloaders that flash over a serial driver: it loads the Intel-HEX image, holds the
 * flash and page size, counts pages and raises the progress, message and process events. The
 * DeviceManager passes on progress, info, warning and error; the process events are not passed on.
 */
using MiveTra.Events;
using MiveTra.Hex;
using MiveTra.Interfaces;
using System;

namespace TordeTix.IO
{
    public abstract class BootloaderSerial : IBootloader
    {
        protected BootloaderSerial(string hexfile, int flashsize, int flashpage, IDeviceDriverSerial driver)
        {
            Hex = new HexFile(hexfile);
            FlashSize = flashsize;
            FlashPage = flashpage;
            DeviceDriver = driver;
        }

        public HexFile Hex { get; }
        public int FlashSize { get; }
        public int FlashPage { get; }
        public IDeviceDriverSerial DeviceDriver { get; }

        public event EventHandler<ProgressEventArgs> ProgressChanged;
        public event EventHandler<MessageEventArgs> Info;
        public event EventHandler<MessageEventArgs> Warning;
        public event EventHandler<MessageEventArgs> Error;
        public event EventHandler<ProcessEventArgs> ProcessStateChanged;

        /// <summary>
        /// Pages needed for byteCount bytes; a part page counts as a whole one.
        /// </summary>
        public int GetPageCount(int byteCount) => (byteCount + FlashPage - 1) / FlashPage;

        protected void OnProgressChanged(ProgressData progress) => ProgressChanged?.Invoke(this, new ProgressEventArgs(progress));
        protected void OnInfo(string msg) => Info?.Invoke(this, new MessageEventArgs(msg));
        protected void OnWarning(string msg) => Warning?.Invoke(this, new MessageEventArgs(msg));
        protected void OnError(string msg) => Error?.Invoke(this, new MessageEventArgs(msg));
        protected void OnProcessStateChanged(string msg, ProcessType type, ProcessState state, int total) => ProcessStateChanged?.Invoke(this, new ProcessEventArgs(msg, type, state, total));

        public abstract void Update(string[] fwid);
        public abstract void Exit();
        public abstract string GetId();
        public abstract byte[] ReadFlash(int size);
        public abstract bool Verify();
        public abstract void WriteFlash(byte[] flash, int addressOffset);
    }
}
