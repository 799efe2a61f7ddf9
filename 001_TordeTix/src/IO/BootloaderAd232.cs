/*
 * The "adboot" bootloader. The code holds no description of its protocol, so a session throws
 * NotImplementedException.
 */
using MiveTra.Interfaces;
using System;

namespace TordeTix.IO
{
    public class BootloaderAd232 : BootloaderSerial
    {
        /// <summary>
        /// One message text is shared by all six operations.
        /// </summary>
        private const string NotImplemented = "Der Bootloader 'adboot' ist nicht implementiert.";

        /// <summary>
        /// The base constructor still loads the HEX image and stores sizes and driver, even though
        /// every operation below throws.
        /// </summary>
        public BootloaderAd232(string hexfile, int flashsize, int flashpage, IDeviceDriverSerial driver) : base(hexfile, flashsize, flashpage, driver) { }

        /// <summary>
        /// Update throws before any flash or driver call is made, so a session ends at its first
        /// step.
        /// </summary>
        public override void Update(string[] fwid) => throw new NotImplementedException(NotImplemented);
        public override void Exit() => throw new NotImplementedException(NotImplemented);
        public override string GetId() => throw new NotImplementedException(NotImplemented);
        public override byte[] ReadFlash(int size) => throw new NotImplementedException(NotImplemented);
        public override bool Verify() => throw new NotImplementedException(NotImplemented);
        public override void WriteFlash(byte[] flash, int addressOffset) => throw new NotImplementedException(NotImplemented);
    }
}
