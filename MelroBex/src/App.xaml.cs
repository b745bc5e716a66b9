/*
 * Loads saved user settings into the static AppSettings when the application object is built. On
 * startup it builds configuration from the command line and appsettings.json, hands that to the
 * view-model locator, and starts the host service resolved from SimpleIoc. On exit it stops and
 * releases that host. Unhandled dispatcher exceptions are marked handled.
 */
using GalaSoft.MvvmLight.Ioc;
using Microsoft.Extensions.Configuration;
using MelroBex.Contracts.Services;
using MelroBex.Helpers;
using MelroBex.Models;
using MelroBex.Sqlite.UserEngine;
using MelroBex.ViewModels;
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using WPFLocalizeExtension.Engine;

namespace MelroBex
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : System.Windows.Application
    {
        private IApplicationHostService _host;
        /// <summary>
        /// Resolved from application resources on every read; the as cast yields null when no
        /// Locator resource of that type exists.
        /// </summary>
        public ViewModelLocator Locator
        {
            get => this.Resources["Locator"] as ViewModelLocator;
        }
        public static AppSettings AppSettings { get; private set; } = new();
        public static QuranSetting QuranSetting { get; private set; } = new();

        public App()
        {
            LoadSettingApp();
        }

        private void LoadSettingApp()
        {
            var sett = new SqliteDContextServiceUser();

            var list = sett.Settings.ToList();
            foreach (var item in list)
            {
                if (item.setting_name == "LangName")
                {
                    AppSettings.LanguageName = item.setting_value;
                    // Enum.Parse throws if the stored name is not a member of Languages;
                    // LanguageId keeps the member's numeric value as a string.
                    AppSettings.LanguageId = ((int)Enum.Parse(typeof(Languages), item.setting_value)).ToString();
                }
                else if (item.setting_name == "IsDark")
                {
                    AppSettings.IsDark = item.setting_value;
                }
                else if (item.setting_name == "ThemeName")
                {
                    AppSettings.ThemeName = item.setting_value;
                }

                // This runs for every settings row, not once after the loop, so the culture is
                // reapplied on each pass from whatever LanguageName holds at that moment.
                CultureInfo currentculture = CultureInfo.GetCultureInfo(AppSettings.LanguageName);
                LocalizeDictionary.Instance.SetCurrentThreadCulture = true;
                LocalizeDictionary.Instance.Culture = currentculture;
            }
        }

        private async void OnStartup(object sender, StartupEventArgs e)
        {
            AddConfiguration(e.Args);

            _host = SimpleIoc.Default.GetInstance<IApplicationHostService>();
            await _host.StartAsync();
        }

        private void AddConfiguration(string[] args)
        {
            // The base path is the entry assembly's folder, so appsettings.json is looked up next
            // to the executable. The JSON source is added last, so its keys override command-line
            // values for the same key. A missing file throws because it is not marked optional.
            var _projectPath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);

            var configurationBuilder = new ConfigurationBuilder()
                .SetBasePath(_projectPath)
                .AddCommandLine(args)
                .AddJsonFile("appsettings.json");

            var configuration = configurationBuilder.Build();

            Locator.AddConfiguration(configuration);
        }

        private async void OnExit(object sender, ExitEventArgs e)
        {
            await _host.StopAsync();
            _host = null;
        }
        private void OnDispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            // Marking every dispatcher exception handled keeps the application running and
            // discards the exception.
            e.Handled = true;
        }
    }
}
