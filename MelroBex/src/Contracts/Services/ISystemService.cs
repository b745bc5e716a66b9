/*
 * Declares opening a given URL in the system's web browser.
 */
namespace MelroBex.Contracts.Services;

public interface ISystemService
{
    void OpenInWebBrowser(string url);
}
