/*
 * Declares access to the shell window's navigation frame, plus calls to show and close it.
 */
using System.Windows.Controls;

namespace MelroBex.Contracts.Views;

public interface IShellWindow
{
    Frame GetNavigationFrame();

    void ShowWindow();

    void CloseWindow();
}
