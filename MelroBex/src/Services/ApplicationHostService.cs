/*
 * Runs application startup and shutdown. StartAsync restores persisted data and sets the theme,
 * then opens the shell window and shows the home page. StopAsync persists the data again.
 * Restoring happens before the theme is set, and both happen before the window is shown. The shell
 * window and its navigation are set up only when no shell window is open, so a repeated activation
 * does not open a second one.
 */
using Microsoft.Extensions.Hosting;
using MelroBex.Contracts.Services;
using MelroBex.Contracts.Views;
using MelroBex.Helpers;
using MelroBex.Models;
using MelroBex.ViewModels;
using MelroBex.Views;
using Microsoft.Extensions.DependencyInjection;
using System.Linq;
using Microsoft.Win32;
using System.Windows;
using GalaSoft.MvvmLight.Ioc;

namespace MelroBex.Services;

public class ApplicationHostService : IApplicationHostService
{
    private readonly INavigationService _navigationService;
    private readonly IPersistAndRestoreService _persistAndRestoreService;
    private readonly IThemeSelectorService _themeSelectorService;
    private IShellWindow _shellWindow;

    public ApplicationHostService(INavigationService navigationService,
                                  IThemeSelectorService themeSelectorService,                               
                                  IPersistAndRestoreService persistAndRestoreService)
    {
        _navigationService = navigationService;
        _themeSelectorService = themeSelectorService;   
        _persistAndRestoreService = persistAndRestoreService;
    }

    /// <summary>
    /// The three steps run in sequence, and each one is awaited before the next starts.
    /// </summary>
    public async Task StartAsync()
    {
        await InitializeAsync();
        await HandleActivationAsync();
        await StartupAsync();
    }

    public async Task StopAsync()
    {
        _persistAndRestoreService.PersistData();

        await Task.CompletedTask;
    }

    private async Task InitializeAsync()
    {
        _persistAndRestoreService.RestoreData();
        _themeSelectorService.SetTheme(default(AppTheme?));
        await Task.CompletedTask;
    }

    private async Task StartupAsync()
    {
        await Task.CompletedTask;
    }

    private async Task HandleActivationAsync()
    {
        if (Application.Current.Windows.OfType<IShellWindow>().Count() == 0)
        {
            // A fresh GUID key makes SimpleIoc build a new window rather than return one cached
            // under an earlier key.
            _shellWindow = SimpleIoc.Default.GetInstance<IShellWindow>(Guid.NewGuid().ToString());
                      
            // The navigation service gets the window's frame here, before any NavigateTo call,
            // because navigation needs a frame to show pages in.
            _navigationService.Initialize(_shellWindow.GetNavigationFrame());

            _shellWindow.ShowWindow();

            // Pages are addressed by the view model's full type name.
            _navigationService.NavigateTo(typeof(HomeViewModel).FullName);
            await Task.CompletedTask;
        }       
    }
  
}
