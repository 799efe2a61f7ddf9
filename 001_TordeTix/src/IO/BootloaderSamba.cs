/*
 * Flashing through SAM-BA. The code holds no description of that protocol, so a session throws
 * NotImplementedException.
 */
using MiveTra.Interfaces;
using System;

namespace TordeTix.IO
{
    public class BootloaderSamba : BootloaderSerial
    {
        private const string NotImplemented = "Das Flashen über SAM-BA ist nicht implementiert.";

        /// <summary>
        /// A flash size of 0 and a page size of 1 are passed. With page 1, GetPageCount returns the
        /// byte count itself, for example (300 + 1 − 1) / 1 = 300, and it never divides by zero.
        /// </summary>
        public BootloaderSamba(string hexfile, IDeviceDriverSerial driver) : base(hexfile, 0, 1, driver) { }

        /// <summary>
        /// Every operation, from Update to WriteFlash, throws the same NotImplementedException.
        /// </summary>
        public override void Update(string[] fwid) => throw new NotImplementedException(NotImplemented);
        public override void Exit() => throw new NotImplementedException(NotImplemented);
        public override string GetId() => throw new NotImplementedException(NotImplemented);
        public override byte[] ReadFlash(int size) => throw new NotImplementedException(NotImplemented);
        public override bool Verify() => throw new NotImplementedException(NotImplemented);
        public override void WriteFlash(byte[] flash, int addressOffset) => throw new NotImplementedException(NotImplemented);
    }
}
