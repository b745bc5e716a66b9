/*
 * Declares setting an AppTheme, whose argument defaults to null, with a bool result.
 */
using MelroBex.Models;

namespace MelroBex.Contracts.Services;

public interface IThemeSelectorService
{
    bool SetTheme(AppTheme? theme = null);
}
