/*
 * Shows the list of available upgrades. The constructor writes the running version and starts
 * load, which opens the host's top drawer, waits a second on a worker thread, then queues filling
 * the list on the UI dispatcher. Each list entry has its display fields copied from the Arabic or
 * English translation according to layout direction. The button starts the upgrade, and the wheel
 * handler scrolls a page at a time.
 */
using MelroBex.Core.Models;
using MelroBex.Services;
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Path = System.IO.Path;
using File = System.IO.File;
using MelroBex.Properties;


namespace MelroBex.Views
{
    /// <summary>
    /// Interaction logic for Update.xaml
    /// </summary>
    public partial class Update : Page
    {
        private List<AppUpgrade> AppUpgradeList = new List<AppUpgrade>();
        DataTable dtUpgrades = new DataTable();

        public Update()
        {
            InitializeComponent();
            txtCurrentVersion.Text = Properties.Resources.UpdateProgram + "  ( " +
            Properties.Resources.VersionNumberNow + " " + Assembly.GetEntryAssembly().GetName().Version.Major.ToString() + "." + Assembly.GetEntryAssembly().GetName().Version.Minor.ToString() + "." + Assembly.GetEntryAssembly().GetName().Version.Build.ToString() + " )";

            load();

            

            if (App.AppSettings.IsDark == "True")
            {

                txtCurrentVersion.Foreground = System.Windows.Media.Brushes.White;
                lstAppUpgradesList.Foreground = System.Windows.Media.Brushes.White;
                btnCheckAnyUpdate.Foreground = System.Windows.Media.Brushes.White;
            }
        }
        public async void load()
        {
            Home.HomePage.DrawerHostBodyCode.IsTopDrawerOpen = true;
            // The sleep runs off the UI thread; the list is set through the dispatcher because the
            // control belongs to the UI thread. InvokeAsync is not awaited, so the drawer may
            // close before the list is filled.
            await System.Threading.Tasks.Task.Run(() =>
            {
                System.Threading.Thread.Sleep(1000);
                this.Dispatcher.InvokeAsync(() =>
                {
                    lstAppUpgradesList.ItemsSource = ListUpgrade(UpgradeApp.GetAppUpgradeFromLocal());
                });
            });

            // Closes the drawer only if it is still open.
            if (Home.HomePage.DrawerHostBodyCode.IsTopDrawerOpen)
            {
                Home.HomePage.DrawerHostBodyCode.IsTopDrawerOpen = false;
            }

        }

        private void btnCheckAnyUpdate_Click(object sender, RoutedEventArgs e)
        {
            UpgradeApp.StartUpgrade();

        }



        /// <summary>
        /// Overwrites title, description, features and content on each item in place and returns
        /// the same list; right-to-left picks the ar translation, otherwise en.
        /// </summary>
        private List<AppUpgrade> ListUpgrade(List<AppUpgrade> appUpgrades)
        {
            foreach (AppUpgrade item in appUpgrades)
            {
                if (Properties.Resources.FlowDirection == "RightToLeft")
                {
                    item.title = item.translations.ar.title;
                    item.description = item.translations.ar.description;
                    item.features = item.translations.ar.features;
                    item.content = item.translations.ar.content;

                }
                else
                {
                    item.title = item.translations.en.title;
                    item.description = item.translations.en.description;
                    item.features = item.translations.en.features;
                    item.content = item.translations.en.content;
                }
            }
            return appUpgrades;
        }
        private void ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            var scrollviewer = sender as ScrollViewer;

            // A negative Delta (wheel turned toward the user) scrolls one page down and any other
            // value one page up, so each notch moves a full page.
            if (e.Delta < 0)
            {
                scrollviewer.PageDown();
            }
            else
            {
                scrollviewer.PageUp();
            }
        }
    }
}
