/*
 * Main window that exposes its navigation frame and its show and close operations through
 * IShellWindow, and routes menu clicks into the frame held statically by QuranView.
 */
using MahApps.Metro.Controls;
using MelroBex.Contracts.Views;
using MelroBex.UserControls;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MelroBex.Views
{
    /// <summary>
    /// Interaction logic for ShellWindow.xaml
    /// </summary>
    public partial class ShellWindow : MetroWindow, IShellWindow
    {
        public delegate void ChangeSizeUIDelegate(object value);
        public ShellWindow()
        {
            InitializeComponent();
        }

        public Frame GetNavigationFrame()
        {
            return shellFrame;
        }

        public void ShowWindow()
        {
            Show();
        }

        public void CloseWindow()
        {
            Close();
        }

        private void MenuDownloadManger_Click(object sender, RoutedEventArgs e)
        {
            QuranView.frameBodyCode.Navigate(new DownloadMangment());
        }

        private void NewsView_Click(object sender, RoutedEventArgs e)
        {
            // Null data leaves the contact page's subject unfilled; its heading follows whatever
            // ContactUs.CheckISErrorORCallUs holds at this point.
            QuranView.frameBodyCode.Navigate(new ContactUs(null));
        }

        private void MainAppTilte_Click(object sender, MouseButtonEventArgs e)
        {
            // Acts on the header on screen, so HeaderUC's statics keep pointing at it.
            var service = Home.HomePage.HeaderMainUCCode;
            // The Quran option is checked before HeaderOptions runs on the same header.
            service.rdbQuran.IsChecked = true;
            service.HeaderOptions();
        }
    }
}
