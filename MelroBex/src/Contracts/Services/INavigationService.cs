/*
 * Declares navigation by page key inside a shell frame; the shown implementation needs Initialize
 * called before NavigateTo.
 */
using System.Windows.Controls;

namespace MelroBex.Contracts.Services;

public interface INavigationService
{
    void Initialize(Frame shellFrame);

    void NavigateTo(string pageKey);
}
