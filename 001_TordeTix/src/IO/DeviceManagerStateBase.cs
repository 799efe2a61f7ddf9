/*
 * Gives every device manager state the shared context and empty default handlers, so a concrete
 * state overrides only the requests it accepts. Any other call, such as Search in a state that
 * does not handle it, does nothing.
 */
using MiveTra.Interfaces;

namespace TordeTix.IO
{
    internal abstract class DeviceManagerStateBase : IDeviceManagerState
    {
        public DeviceManagerStateBase(IDeviceManagerContext context)
        {
            Context = context;
        }

        public IDeviceManagerContext Context { get; protected set; }

        #region Default_Implementation

        public virtual void Search() { }
        public virtual void OpenFile(string path) { }
        public virtual void OpenTemplate(string path, string variant_str) { }
        public virtual void OpenFile(IDeviceDriver driver) { }

        public virtual void Entry() { }
        public virtual void Exit() { }
        public virtual void StartTransmit(TransmitRequest request, string fileName) { }
        public virtual void StopTransmit() { }
        public virtual void Disconnect() { }
        #endregion Default_Implementation
    }
}
