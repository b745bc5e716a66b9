// Stand-in for AutoUpdater.NET's AutoUpdater: Start fetches the XML appcast (<item><version/><url/></item>),
// compares its version with the entry assembly's and hands the result to CheckForUpdateEvent (or, with no
// handler, offers an available update itself); ShowUpdateForm asks whether to download, or to be reminded
// after RemindLaterAt units of RemindLaterTimeSpan.
using System.Diagnostics;
using System.Net;
using System.Reflection;
using System.Windows;
using System.Xml.Linq;

namespace AutoUpdaterDotNET;

public delegate void CheckForUpdateEventHandler(UpdateInfoEventArgs args);

public enum RemindLaterFormat
{
    Minutes,
    Hours,
    Days
}

public static class AutoUpdater
{
    static string _appCast;

    /// <summary>
    /// This stub only stores the provider, while AutoUpdater.NET saves its remind-later and
    /// skipped-version state to that file.
    /// </summary>
    public static JsonFilePersistenceProvider PersistenceProvider { get; set; }
    /// <summary>
    /// This stub never reads it, while AutoUpdater.NET shows a failed check to the user when it is
    /// true.
    /// </summary>
    public static bool ReportErrors { get; set; }
    public static bool LetUserSelectRemindLater { get; set; }
    public static RemindLaterFormat RemindLaterTimeSpan { get; set; }
    public static int RemindLaterAt { get; set; }
    public static System.Drawing.Size? UpdateFormSize { get; set; }

    public static event CheckForUpdateEventHandler CheckForUpdateEvent;

    public static async void Start(string appCast)
    {
        _appCast = appCast;
        var args = await Task.Run(() => Check(appCast));
        if (CheckForUpdateEvent != null)
            CheckForUpdateEvent(args);
        else if (args.IsUpdateAvailable)
            ShowUpdateForm(args);
    }

    static UpdateInfoEventArgs Check(string appCast)
    {
        try
        {
#pragma warning disable SYSLIB0014 // WebClient reports a failed fetch as a WebException, which callers tell apart.
            var item = XDocument.Parse(new WebClient().DownloadString(appCast)).Descendants("item").First();
#pragma warning restore SYSLIB0014
            var current = Version.Parse(item.Element("version").Value);
            var installed = Assembly.GetEntryAssembly().GetName().Version;
            return new UpdateInfoEventArgs
            {
                CurrentVersion = current,
                InstalledVersion = installed,
                DownloadURL = item.Element("url")?.Value,
                IsUpdateAvailable = current > installed
            };
        }
        catch (Exception e)
        {
            return new UpdateInfoEventArgs { Error = e };
        }
    }

    public static async void ShowUpdateForm(UpdateInfoEventArgs args)
    {
        var answer = MessageBox.Show(
            $"Version {args.CurrentVersion} is available (installed: {args.InstalledVersion}). Download it now?"
            + (LetUserSelectRemindLater ? " (No: remind me later)" : ""),
            "Update", MessageBoxButton.YesNo, MessageBoxImage.Information);
        if (answer == MessageBoxResult.Yes)
        {
            // Opens the URL through the shell, while AutoUpdater.NET downloads the update itself
            // and runs it.
            Process.Start(new ProcessStartInfo(args.DownloadURL) { UseShellExecute = true });
        }
        else if (LetUserSelectRemindLater)
        {
            await Task.Delay(RemindLaterTimeSpan switch
            {
                RemindLaterFormat.Minutes => TimeSpan.FromMinutes(RemindLaterAt),
                RemindLaterFormat.Hours => TimeSpan.FromHours(RemindLaterAt),
                _ => TimeSpan.FromDays(RemindLaterAt)
            });
            Start(_appCast);
        }
    }
}
