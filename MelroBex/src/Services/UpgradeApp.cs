/*
 * Handles app updates in two ways. A JSON list of upgrade records is cached in
 * data/AppUpgrade.json and refreshed from a web service every three days. AutoUpdater.NET checks
 * against the manifest at UrlUpgrade. StartUpgrade runs one check whose handler shows the update
 * form or a message box and then detaches itself. CheckIsAvalableUpgrade sets the remind-later
 * options and starts a timer that checks again every twelve hours.
 */
using MelroBex.APIs.Services;
using MelroBex.Core.Models;
using System.IO;
using System;
using System.Collections.Generic;
using AutoUpdaterDotNET;
using System.Windows;
using System.Net;
using System.Windows.Threading;
using Newtonsoft.Json;

namespace MelroBex.Services
{
    public class UpgradeApp
    {
        /// <summary>
        /// The update manifest URL comes from MELROBEX_APPCAST_URL when set; otherwise it picks the
        /// 64-bit or 32-bit file from the OS bitness, not from the process bitness.
        /// </summary>
        static string UrlUpgrade = Environment.GetEnvironmentVariable("MELROBEX_APPCAST_URL") ?? $@"https://sync.app-updates.example/windows/update/1.1/setting{(Environment.Is64BitOperatingSystem ? "-64x.xml" : "-32x.xml")}";
        //    /// استعلام الترقيات من مخدم التطبيق

            public static List<AppUpgrade> GetUpgradeFromAPIs()
        {
            AppUpgradeServiceAPI SystemService = new("");
            var SystemResult = SystemService.GetJsonAppUpgradesAsync<AppUpgrade>().Result;
            // A null result returns before the cache is written.
            if (SystemResult == null) return default!;
            // When AppUpgrades is null, the text "null" is written to the cache and the method
            // then returns null.
            string upgradeJson = JsonConvert.SerializeObject(SystemResult.AppUpgrades);
            File.WriteAllText(AppDomain.CurrentDomain.BaseDirectory+@"/data/AppUpgrade.json", upgradeJson); ;
            if (SystemResult.AppUpgrades == null) return default!;
            return SystemResult.AppUpgrades;
        }

        public static void StartUpgrade()
        {
            // Remind-later and skipped-version state is kept in settings.json under the current
            // directory, not in the base-directory data folder.
            AutoUpdater.PersistenceProvider = new JsonFilePersistenceProvider(Path.Combine(Environment.CurrentDirectory, "settings.json"));
            AutoUpdater.ReportErrors = false;
            // The handler removes itself after its first run, so each StartUpgrade call attaches
            // it for a single check.
            AutoUpdater.CheckForUpdateEvent += AutoUpdaterOnCheckForUpdateEvent;
            AutoUpdater.Start(UrlUpgrade);
        }
        public static List<AppUpgrade>? GetAppUpgradeFromLocal()
        {
            if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + @"/data"))
            {
                Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + @"/data");
            }
            // A missing file reports a 1601 write time, so it is also refetched here.
            if (File.GetLastWriteTimeUtc(AppDomain.CurrentDomain.BaseDirectory+@"/data/AppUpgrade.json") < DateTime.UtcNow .AddDays(-3))
            {
                return GetUpgradeFromAPIs();
            }

            // The check looks in the base directory, where the cache is written and read.
            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + @"/data/AppUpgrade.json"))
            {
                // An empty list does not return here; it falls through to the final null return,
                // and so does a null result.
                var result = JsonConvert.DeserializeObject<List<AppUpgrade>>(File.ReadAllText(AppDomain.CurrentDomain.BaseDirectory + @"/data/AppUpgrade.json"),
                    new JsonSerializerSettings()
                    {
                        NullValueHandling = NullValueHandling.Ignore,
                        MissingMemberHandling = MissingMemberHandling.Ignore,
                        DateFormatString = "yyyy-MM-ddTHH:mm:ss.fffZ",
                        DateTimeZoneHandling = DateTimeZoneHandling.Utc,
                        Culture = new System.Globalization.CultureInfo("en")
                    });

                if (result == null) return null;
                if (result.Count > 0) return result;
            }
            else return GetUpgradeFromAPIs();

            return null;
        }
        private static void AutoUpdaterOnCheckForUpdateEvent(UpdateInfoEventArgs args)
        {

            // With no error, the update form or a "no new update" message is shown. A WebException
            // gets the localized contact-error text, and any other error shows its own message and
            // type name.
            if (args.Error == null)
            {
                if (args.IsUpdateAvailable)
                {
                    AutoUpdater.ShowUpdateForm(args);
                }
                else
                {
                    MessageBox.Show(MelroBex.Properties.Resources.NoNewUpdate,
                        MelroBex.Properties.Resources.UpdateProgram, MessageBoxButton.OK,
                        MessageBoxImage.Information);
                }
            }
            else
            {
                if (args.Error is WebException)
                {
                    MessageBox.Show(
                        MelroBex.Properties.Resources.ErrorInContact,
                        MelroBex.Properties.Resources.Error, MessageBoxButton.OK,
                        MessageBoxImage.Error);
                }
                else
                {
                    MessageBox.Show(args.Error.Message,
                        args.Error.GetType().ToString(), MessageBoxButton.OK,
                        MessageBoxImage.Error);
                }
            }

            // After this, later AutoUpdater.Start calls, such as the timer's, no longer reach this
            // handler unless StartUpgrade attaches it again.
            AutoUpdater.CheckForUpdateEvent -= AutoUpdaterOnCheckForUpdateEvent;
        }

        /// <summary>
        /// No check runs immediately. The first check happens on the first tick, twelve hours after
        /// this call. Remind later is set to five minutes.
        /// </summary>
        public static void CheckIsAvalableUpgrade(bool? isAutoCheck = false)
        {
            AutoUpdater.LetUserSelectRemindLater = true;
            AutoUpdater.RemindLaterTimeSpan = AutoUpdaterDotNET.RemindLaterFormat.Minutes;
            AutoUpdater.RemindLaterAt = 5;
            AutoUpdater.ReportErrors = false;
            AutoUpdater.UpdateFormSize = new System.Drawing.Size(640, 400);
            DispatcherTimer timer = new DispatcherTimer();
            timer.Interval = TimeSpan.FromHours(12);
            timer.Tick += (s,e)=> {
                AutoUpdater.Start(UrlUpgrade);
                AutoUpdater.ReportErrors = false;
            };
            timer.Start();
        }

    }
}
