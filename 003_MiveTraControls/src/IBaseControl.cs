/*
 * Editor controls expose their node and driver, signal value changes and save their values.
 */
using MiveTra.Interfaces;
using System;

namespace MiveTraControls
{
    public interface IBaseControl
    {
        event EventHandler<EventArgs> ValueChanged;

        IBaseNode BaseNode { get; }
        IDeviceDriver DeviceDriver { get; }
        void Save();
    }
}
