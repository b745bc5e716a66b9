/*
 * Builds the service registrations in MvvmLight's default SimpleIoc container as soon as the
 * locator is constructed. AddConfiguration adds the bound AppConfig to the same container
 * afterwards. Navigation is registered through a factory whose map pairs HomeViewModel's full type
 * name with HomePage, so NavigateTo with that key creates a new HomePage.
 */
using GalaSoft.MvvmLight.Ioc;
using MelroBex.Contracts.Services;
using MelroBex.Contracts.Views;
using MelroBex.Models;
using MelroBex.Services;
using MelroBex.Views;
using MelroBex.Views.Home;
using Microsoft.Extensions.Configuration;

namespace MelroBex.ViewModels;

/// <summary>
/// Created by App.xaml under the "Locator" key; registers the services the start resolves.
/// </summary>
public class ViewModelLocator
{
    public ViewModelLocator()
    {
        SimpleIoc.Default.Register<IApplicationHostService, ApplicationHostService>();
        SimpleIoc.Default.Register<INavigationService>(() => new NavigationService(new Dictionary<string, Type>
        {
            [typeof(HomeViewModel).FullName] = typeof(HomePage)
        }));
        SimpleIoc.Default.Register<IThemeSelectorService, ThemeSelectorService>();
        SimpleIoc.Default.Register<IPersistAndRestoreService, PersistAndRestoreService>();
        SimpleIoc.Default.Register<IFileService, FileService>();
        SimpleIoc.Default.Register<IShellWindow, ShellWindow>();
    }

    public void AddConfiguration(IConfiguration configuration)
    {
        var appConfig = configuration.GetSection(nameof(AppConfig)).Get<AppConfig>();
        // The factory returns the single object bound above, so every resolve gives that same
        // instance.
        SimpleIoc.Default.Register(() => appConfig);
    }
}
