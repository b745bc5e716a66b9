// Stand-in for AutoUpdater.NET's UpdateInfoEventArgs: the result of one update check.
namespace AutoUpdaterDotNET;

public class UpdateInfoEventArgs : EventArgs
{
    public Exception Error { get; set; }
    public bool IsUpdateAvailable { get; set; }
    public Version CurrentVersion { get; set; }
    public Version InstalledVersion { get; set; }
    public string DownloadURL { get; set; }
}
