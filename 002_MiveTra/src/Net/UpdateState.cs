/*
 * The possible results of an update check, starting from NotChecked.
 */
namespace MiveTra.Net
{
    public enum UpdateState
    {
        NotChecked,
        Current,
        UpdateAvailable,
        NewFile,
        DowngradeAvailable,
        UpdateDenied,
        CheckFailed,
    }
}
