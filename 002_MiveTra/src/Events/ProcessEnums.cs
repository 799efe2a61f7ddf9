/*
 * Which kind of process runs, and whether it starts or stops.
 */
namespace MiveTra.Events
{
    public enum ProcessType
    {
        Bootloader,
        Download,
    }

    public enum ProcessState
    {
        Start,
        Stop,
    }
}
