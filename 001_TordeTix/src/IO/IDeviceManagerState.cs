/*
 * Every device manager state has entry and exit hooks, a back-reference to its context and the
 * same set of user actions, so callers can act on whichever state is current.
 */
using MiveTra.Interfaces;

namespace TordeTix.IO
{
    public interface IGenericState
    {
        IDeviceManagerContext Context { get; }

        void Entry();

        void Exit();
    }

    public enum TransmitRequest
    {
        Read,
        Write,
        FirmwareUpdate,
        Logging
    }

    public interface IDeviceManagerState : IGenericState
    {
        void Search();

        void OpenFile(string path);

        void OpenFile(IDeviceDriver driver);

        void OpenTemplate(string path, string variant_str);

        void StartTransmit(TransmitRequest request, string file);

        void StopTransmit();

        void Disconnect();
    }
}
