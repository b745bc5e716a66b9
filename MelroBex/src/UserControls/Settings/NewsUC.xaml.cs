/*
 * Shows the locally stored app news in lstInstructionList, with each item's title and content
 * taken from its Arabic or English translation. The constructor starts load, which opens the home
 * page's top drawer and waits one second off the UI thread. It then queues the binding on the
 * dispatcher and closes the drawer if it is still open.
 */
using AutoUpdaterDotNET;
using MelroBex.Core.Models;
using MelroBex.Services;
using MelroBex.Views.Home;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace MelroBex.UserControls.Settings
{
    public partial class NewsUC : UserControl
    {
        List<AppNews> AppNewsList = new List<AppNews>();

        public NewsUC()
        {
            InitializeComponent();
            load();
        }
        System.Data.DataTable dtNews = new System.Data.DataTable();

        public async void load()
        {
            // The drawer host is reached through the HomePage type, so this opens the top drawer
            // of the shared home page.
            HomePage.DrawerHostBodyCode.IsTopDrawerOpen = true;
            await Task.Run(() =>
            {
                // Sleeping inside Task.Run blocks a pool thread, so the UI stays responsive during
                // the one-second wait.
                System.Threading.Thread.Sleep(1000);
                // The controls belong to the UI thread, so reading the news and binding it are
                // queued back onto the dispatcher.
                Dispatcher.InvokeAsync(() =>
                {

                    AppNewsList = NewsApp.GetAppNewsFromLocal();
                    if (AppNewsList == null)
                    {
                        return;
                    }

                    // Only the exact string RightToLeft selects Arabic, and any other value falls
                    // back to English.
                    if(Properties.Resources.FlowDirection== "RightToLeft")
                    {
                        foreach (var item in AppNewsList)
                        {
                            // Each item's own title and content are overwritten, so the bound list
                            // shows the chosen translation.
                            item.content = item.translations.ar.content;
                            item.title = item.translations.ar.title;
                        }
                    }
                    else
                    {
                        foreach (var item in AppNewsList)
                        {
                            item.content = item.translations.en.content;
                            item.title = item.translations.en.title;
                        }
                    }
                   
                   
                    lstInstructionList.ItemsSource = AppNewsList;

                    // IsDark is a string, so only the exact value True switches the text to white.
                    if (App.AppSettings.IsDark == "True")
                    {
                        txtCurrentVersion.Foreground = Brushes.White;
                        lstInstructionList.Foreground = Brushes.White;
                    }

                });
            });
            if (HomePage.DrawerHostBodyCode.IsTopDrawerOpen == true)
                HomePage.DrawerHostBodyCode.IsTopDrawerOpen = false;
        }

        private void ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            ScrollViewer scv = (ScrollViewer)sender;
            if (e.Delta < 0)
                scv.PageDown();
            else
                scv.PageUp();
        }
    }
}
