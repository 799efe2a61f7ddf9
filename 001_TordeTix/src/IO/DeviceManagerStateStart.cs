/*
 * Initial state with no device and no file: it can only start a search or open a parameter file or
 * template, each by moving to the matching state and forwarding the call there.
 */
using MiveTra.Interfaces;


namespace TordeTix.IO
{
    class DeviceManagerStateStart : DeviceManagerStateBase
    {
        public DeviceManagerStateStart(IDeviceManagerContext context) : base(context) { }
        public override void Search()
        {
            Context.Transition(new Transition(this, Context.DeviceManagerStateSearching));
            Context.OnStateChanged();
            Context.CurrentState.Search();
        }
        public override void OpenFile(string file)
        {
            Context.Transition(new Transition(this, Context.DeviceManagerStateFile));
            Context.CurrentState.OpenFile(file);
            Context.OnStateChanged();
        }
        public override void OpenTemplate(string file, string variant)
        {
            Context.Transition(new Transition(this, Context.DeviceManagerStateFile));
            Context.CurrentState.OpenTemplate(file, variant);
            Context.OnStateChanged();
        }
    }
}
