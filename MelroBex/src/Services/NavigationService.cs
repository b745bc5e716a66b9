using System.Windows.Controls;
using MelroBex.Contracts.Services;

namespace MelroBex.Services;

/// <summary>
/// Shows, in the shell's frame, a new page of the type the locator mapped to the key.
/// </summary>
public class NavigationService : INavigationService
{
    private readonly Dictionary<string, Type> _pages;
    private Frame _frame;

    public NavigationService(Dictionary<string, Type> pages)
    {
        _pages = pages;
    }

    public void Initialize(Frame shellFrame)
    {
        _frame = shellFrame;
    }

    public void NavigateTo(string pageKey)
    {
        _frame.Navigate(Activator.CreateInstance(_pages[pageKey]));
    }
}
