/*
 * Flashes and reads back firmware through a serial bootloader that takes single-character commands
 * and answers each completed command with byte 13. Update and Verify drive the whole session. Each
 * confirms or reaches the device, switches it into the bootloader, reconfigures the port from the
 * bootloader's reply and runs WriteFlash or ReadFlash page by page. It then sends the exit command
 * and restores the port. Progress is reported per page through the inherited events, using the
 * page count from GetPageCount as the total.
 */
using MiveTra.Events;
using MiveTra.Interfaces;
using MiveTra.IO;
using TordeTix.Utils;

using TordeTix.Xml;

using System;

namespace TordeTix.IO
{
    public class BootloaderAvr109 : BootloaderSerial
    {
        public BootloaderAvr109(string hexfile, int flashsize, int flashpage, IDeviceDriverSerial driver) : base(hexfile, flashsize, flashpage, driver)
        {
        }

        /// <summary>
        /// Sends 'E' and requires the single reply byte 13; any other byte throws, and the port is
        /// then not restored by the caller.
        /// </summary>
        public override void Exit()
        {
            DeviceDriver.WriteRaw(new byte[] { (byte)'E' });
            if (DeviceDriver.ReadRaw(1)[0] != 13) throw new Exception($"Error trying to exit bootloader.");
            OnInfo("Exit(). Bootloader verlassen.");
        }

        public override string GetId()
        {
            
            string id = "";
            DeviceDriver.WriteRaw(new byte[] { (byte)'S' });
            // Issues seven one-byte reads and appends each byte as a char, so a complete reply
            // always yields a seven-character ID.
            for (int i = 0; i < 7; i++) id += ((char)DeviceDriver.ReadRaw(1)[0]).ToString();
            return id;
        }

       
        public override void Update(string[] fwid)
        {
            // Continues only if the driver finds one of the accepted firmware IDs; otherwise
            // execution falls through to the KeyNotFoundException at the end.
            if (DeviceDriver.Find(fwid))
            {
                OnInfo($"Bootloader: '{nameof(BootloaderAvr109)}'");
                // The image is taken from address 0 with the length GetBytesToWrite reports, and
                // its page count is the progress total for the start and stop events.
                byte[] hexdata = Hex.GetData(0, Hex.GetBytesToWrite());
                int pagecount = GetPageCount(hexdata.Length);
                OnProcessStateChanged(this.ToString(), MiveTra.Events.ProcessType.Bootloader, MiveTra.Events.ProcessState.Start, pagecount);

                OnInfo($"Gültige Geräte-ID gefunden: '{DeviceDriver.SlaveId}' in '{string.Join(";", fwid)}'.");
                string bootecho = DeviceDriver.CallBootLoader();
                OnInfo($"Bootloader aufrufen: '{bootecho}'.");
                // The bootloader reply is split at ';' and its second field holds the serial
                // settings for the bootloader session; a reply without a ';' throws
                // IndexOutOfRangeException before the port is changed.
                SerialSettings s = new SerialSettings(bootecho.Split(';')[1]) { ReadTimeout = 5000 };
                DeviceDriver.Port.SetupPort(s);
                DeviceDriver.Open();
                // Clears bytes still buffered from before the switch, so they are not taken as the
                // first command acknowledgement.
                DeviceDriver.Port.DiscardInBuffer();
                WriteFlash(hexdata, Hex.DataOffset);
                Exit();
                // Runs only after a successful exit, so the port goes back to its earlier settings
                // only when the whole write sequence succeeded.
                DeviceDriver.Port.RestorePort();
                OnProcessStateChanged($"Update beendet.", ProcessType.Bootloader, ProcessState.Stop, pagecount);
                return;
            }
            throw new System.Collections.Generic.KeyNotFoundException($"Update({string.Join(";", fwid)})");
        }

       
        public override byte[] ReadFlash(int size)
        {
            var result = new System.Collections.Generic.List<byte>();
            // 'A' with two zero bytes sets the address to the start of flash, so reading always
            // begins at address 0.
            DeviceDriver.WriteRaw(new byte[] { (byte)'A', 0x00, 0x00 });
            if (DeviceDriver.ReadRaw(1)[0] != 13) throw new Exception($"'{nameof(ReadFlash)}()', Fehler beim Stellen der Adresse.");
            int pagecount = GetPageCount(size);
            ProgressData state = new ProgressData(0, pagecount, "Pages");
           for (int p = 0; p < pagecount; p++)
            {
                // 'g' requests one block: the block size follows as high byte then low byte, then
                // 'F' selects flash memory; for FlashPage 256 the bytes sent are 'g', 0x01, 0x00,
                // 'F'.
                DeviceDriver.WriteRaw(new byte[] { (byte)'g', (byte)((FlashPage >> 8) & 0xff), (byte)(FlashPage & 0xff), (byte)'F' });
                byte[] buffer = DeviceDriver.ReadRaw(FlashPage);
                // A short block aborts the whole read; otherwise the result grows by exactly
                // FlashPage bytes per page, to pagecount × FlashPage in total.
                if (buffer.Length == FlashPage)
                {
                    result.AddRange(buffer);
                    state.Inc(1);
                    OnProgressChanged(state);
                }
                else throw new Exception($"'{nameof(ReadFlash)}()', Fehler beim Lesen von Page {p}.");
            }
            return result.ToArray();
        }

        /// <summary>
        /// Uses the same ';'-field parsing as Update and rethrows any failure as a plain Exception
        /// whose message is prefixed with the method name.
        /// </summary>
        public void SetupPort(string bootecho)
        {
            try
            {
                SerialSettings s = new SerialSettings(bootecho.Split(';')[1]){ReadTimeout = 5000 };
                DeviceDriver.Port.SetupPort(s);
                DeviceDriver.Open();
            }
            catch(Exception e) { throw new Exception($"'{nameof(SetupPort)}()'{e.Message}"); }
            OnInfo($"{nameof(SetupPort)}(): '{DeviceDriver.Port.SerialSetting}'");
        }
        

        /// <summary>
        /// Reads back pagecount × FlashPage bytes and compares the image with their start. It
        /// returns true only if every byte of the image is equal; the loop stops at the first
        /// mismatch.
        /// </summary>
        public override bool Verify()
        {
            byte[] hexdata = Hex.GetData(0, Hex.GetBytesToWrite());
            byte[] result;
            bool isok = false;
            int pagecount = GetPageCount(hexdata.Length);
            OnProcessStateChanged($"{nameof(Verify)}()", ProcessType.Bootloader, ProcessState.Start, pagecount);
            string bootecho = DeviceDriver.CallBootLoader();
            hexdata = Hex.GetData(0, Hex.GetBytesToWrite());
            SetupPort(bootecho);
            result = ReadFlash(hexdata.Length);
            if (result.Length >= hexdata.Length)
            {
                isok = true;
                for (int i = 0; i < hexdata.Length; i++) if (result[i] != hexdata[i]) { isok = false; break; }
            }
            // Exit and port restore run on both a match and a mismatch; only an exception thrown
            // earlier skips them.
            Exit();
            DeviceDriver.Port.RestorePort();
            OnProcessStateChanged($"{nameof(Verify)}() beendet", ProcessType.Bootloader, ProcessState.Stop, pagecount);
            return isok;
        }

        public override void WriteFlash(byte[] flash, int addressOffset)
        {
            var ioChannel = DeviceDriver.Port.SerialSetting;
            // The image must fit into FlashSize; an image exactly FlashSize bytes long is still
            // accepted.
            if (FlashSize < flash.Length) throw new Exception($"Flashsize {FlashSize} < Programsize {flash.Length}.");
            // 'e' erases the whole flash before any page is written, and 'A', 0, 0 then starts
            // writing at address 0.
            DeviceDriver.WriteRaw(new byte[] { (byte)'e' });
            if (DeviceDriver.ReadRaw(1)[0] != 13) throw new Exception($"'{nameof(WriteFlash)}()', Error erasing flash.");
            DeviceDriver.WriteRaw(new byte[] { (byte)'A', 0x00, 0x00 });
            if (DeviceDriver.ReadRaw(1)[0] != 13) throw new Exception($"'{nameof(WriteFlash)}()', After attempting to set address the micro controller did not reply correctly.");
            int pagecount = GetPageCount(flash.Length);
            ProgressData state = new ProgressData(0, pagecount, "Pages");
            for (int p = 0; p < pagecount; p++)
            {
                // 'B' with the page size as high and low byte, then 'F', announces a flash block
                // of FlashPage bytes that follow one write each.
                DeviceDriver.WriteRaw(new byte[] { (byte)'B', (byte)((FlashPage >> 8) & 0xff), (byte)(FlashPage & 0xff) });
                DeviceDriver.WriteRaw(new byte[] { (byte)'F' });
                for (int i = 0; i < FlashPage; i++)
                {

                    int index = i + (FlashPage * p);
                    // Pads past the end of the image with 0xFF. Example: with a 300-byte image and
                    // FlashPage 128 over three pages, indices 300 to 383 of the last page are sent
                    // as 0xFF.
                    byte tmp = (index < flash.Length) ? flash[index] : (byte)0xff;
                    DeviceDriver.WriteRaw(new byte[] { tmp });
                }
                // The device acknowledges each full page with 13; any other reply aborts the
                // write, leaving the flash partly written after the erase.
                if (DeviceDriver.ReadRaw(1)[0] != 13) throw new Exception($"'{nameof(WriteFlash)}()', page {p} of {pagecount}");
                state.Inc(1);
                OnProgressChanged(state);
            }
        }

        public override string ToString()
        {
            return $"{nameof(BootloaderAvr109)}";
        }

    }
}
