/*
 * Shows the app's frequently asked questions in a list. The constructor calls load, which opens
 * the home page's top drawer, waits one second on a worker thread, and then works on the UI
 * thread. There it reads the locally stored entries and takes each entry's title and content from
 * its Arabic or English translation through ListHelp. It binds the result to lstInstructionList,
 * turns the text white in dark mode, and closes the drawer. The update button rebinds the stored
 * list with HTML-decoded content, and the mouse-wheel handler scrolls by whole pages.
 */
using MelroBex.Core.Models;
using MelroBex.Helpers;
using static MelroBex.Models.FontsApp;
using MelroBex.Properties;
using MelroBex.Services;
using MelroBex.Views.Home;
using System;
using System.Collections.Generic;
using System.Data;
using System.Net;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;


namespace MelroBex.UserControls
{
    /// <summary>
    /// Interaction logic for FQSAppUC.xaml
    /// </summary>
    public partial class FQSAppUC : UserControl
    {
        /// <summary>
        /// Holds the last list read from local storage; both load and the update button replace it.
        /// </summary>
        List<AppFQS> AppHelpList = new List<AppFQS>();
        DataTable dtHelps = new DataTable();

        public FQSAppUC()
        {
            InitializeComponent();

            load();
        }

        public async void load()
        {

            // Opens the shared top drawer on the home page while loading; the end of load closes
            // it again.
            HomePage.DrawerHostBodyCode.IsTopDrawerOpen = true;

             await Task.Run(() =>
            {
                // Blocks the worker thread, not the UI, for one second before the UI-thread work
                // is queued.
                System.Threading.Thread.Sleep(1000);
                // Controls can only be touched on the UI thread, so the binding work is passed to
                // the Dispatcher.
                this.Dispatcher.InvokeAsync(() =>
                {
                    AppHelpList = FQSApp.GetAppFQSFromLocal();
                    // A null result means there are no stored entries, and the list is left
                    // unbound.
                    if (AppHelpList == null)
                    {
                        return;
                    }
                    foreach (AppFQS appFqs in AppHelpList)
                    {
                        appFqs.content = WebUtility.HtmlDecode(appFqs.content);
                    }

                    // Binds a newly read copy whose titles and contents have been replaced by
                    // ListHelp.
                    lstInstructionList.ItemsSource = ListHelp(FQSApp.GetAppFQSFromLocal());

                    // IsDark is stored as a string, so only the exact text "True" switches the
                    // text to white.
                    if (App.AppSettings.IsDark == "True")
                    {
                        txtCurrentVersion.Foreground = Brushes.White;
                        lstInstructionList.Foreground = Brushes.White;
                    }

                });
             });

            if (HomePage.DrawerHostBodyCode.IsTopDrawerOpen)
            {
                HomePage.DrawerHostBodyCode.IsTopDrawerOpen = false;
            }

        }

        /// <summary>
        /// Overwrites each entry's content and title in place, using the Arabic translation when
        /// the resource flow direction is RightToLeft and the English one otherwise, then returns
        /// the same list.
        /// </summary>
        List<AppFQS> ListHelp(List<AppFQS> appHelp)
        {
            foreach (AppFQS appFqs in appHelp)
            {
                if (Properties.Resources.FlowDirection == "RightToLeft")
                {
                    appFqs.content = appFqs.translations.ar.content;
                    appFqs.title = appFqs.translations.ar.title;

                }
                else
                {
                    appFqs.content = appFqs.translations.en.content;
                    appFqs.title = appFqs.translations.en.title;
                }
            }
            return appHelp;
        }

        private void btnCheckAnyUpdate_Click(object sender, RoutedEventArgs e)
        {
            AppHelpList = FQSApp.GetAppFQSFromLocal();
            if (AppHelpList == null)
            {
                return;
            }

            foreach (AppFQS appFqs in AppHelpList)
            {
                appFqs.content = WebUtility.HtmlDecode(appFqs.content);
            }
            lstInstructionList.ItemsSource = AppHelpList;
        }

        private void ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            ScrollViewer scv = (ScrollViewer)sender;
            // A negative delta means the wheel turned toward the user, so the view moves down one
            // page; zero or a positive delta moves up one page.
            if (e.Delta < 0)
            {
                scv.PageDown();
            }
            else
            {
                scv.PageUp();
            }
        }
    }
}
