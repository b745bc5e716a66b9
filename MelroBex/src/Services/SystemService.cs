using System.Diagnostics;

using MelroBex.Contracts.Services;

namespace MelroBex.Services;

public class SystemService : ISystemService
{
    public SystemService()
    {
    }

    /// <summary>
    /// UseShellExecute hands the URL to the shell, which opens it with the user's default handler,
    /// such as the browser.
    /// </summary>
    public void OpenInWebBrowser(string url) => Process.Start(new ProcessStartInfo(url) { UseShellExecute = true });
}
