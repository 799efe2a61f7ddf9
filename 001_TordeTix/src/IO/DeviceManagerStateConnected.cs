/*
 * Handles user commands while a device driver and its parameter file are both assigned: searching
 * again, opening a file or template, switching to another driver, starting a transfer and
 * disconnecting. Each command builds a Transition from this state to a target state held by the
 * context and then notifies listeners. Commands that need work in the target state forward the
 * same call to Context.CurrentState after the transition.
 */
using MiveTra.Interfaces;

namespace TordeTix.IO
{
    class DeviceManagerStateConnected : DeviceManagerStateBase
    {
        public DeviceManagerStateConnected(IDeviceManagerContext context) : base(context)
        {
        }

        public override void Search()
        {
            Context.Transition(new Transition(this, Context.DeviceManagerStateSearching));
            // Listeners hear about the searching state before the scan runs, so they see it while
            // the scan blocks.
            Context.OnStateChanged();
            // Start scanning from new state
            Context.CurrentState.Search();
        }
        public override void OpenFile(string path)
        {
            // The file state loads the file first, and only then is the change announced, so
            // listeners see the loaded file.
            Context.Transition(new Transition(this, Context.DeviceManagerStateFile));
            Context.CurrentState.OpenFile(path);
            Context.OnStateChanged();
        }
        public override void OpenTemplate(string file, string variant)
        {
            Context.Transition(new Transition(this, Context.DeviceManagerStateFile));
            Context.CurrentState.OpenTemplate(file, variant);
            Context.OnStateChanged();
        }

        public override void OpenFile(IDeviceDriver driver)
        {
            var df = Context.CreateDeviceFile(driver);
            // When no device file can be built for the driver, nothing changes and the current
            // driver stays in use.
            if (df != null)
            {
                // Assign the new device driver and file
                Context.DeviceDriver = driver;
                Context.DeviceFile = df;
                Context.Transition(new Transition(this, Context.DeviceManagerStateConnected));
                Context.OnStateChanged();
            }
        }

        public override void StartTransmit(TransmitRequest request, string fileName)
        {
            // Check the device connection
            if (Context.CheckConnection())
            {
                Context.Transition(new Transition(this, Context.DeviceManagerStateTransmit));
                Context.OnStateChanged();
                // Start transmit from new state
                Context.CurrentState.StartTransmit(request, fileName);
            }
            else
            {
                // On a lost connection the request is dropped, a message is queued in the shared
                // error report and the state falls back to file mode.
                Context.ErrorReport.Add("Die Geräteverbindung wurde unterbrochen !");
                Context.Transition(new Transition(this, Context.DeviceManagerStateFile));
                Context.OnStateChanged();
            }
        }
        public override void Disconnect()
        {
            Context.Transition(new Transition(this, Context.DeviceManagerStateFile));
            Context.OnStateChanged();
        }
    }
}
