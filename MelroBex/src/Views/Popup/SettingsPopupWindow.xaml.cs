/*
 * Shows one of several user controls inside a frame in a popup owned by the main window. The
 * control is chosen by a key string, and the data object is passed to it. The same key sets the
 * window title from the resource strings. The frame is also stored in a static field so other code
 * can navigate it.
 */
namespace MelroBex.Views.Popup
{
    using System.Windows;
    using System.Windows.Controls;
    using MahApps.Metro.Controls;
    using MelroBex.UserControls;
    using MelroBex.UserControls.Main;
    using Window = System.Windows.Window;

    /// <summary>
    /// Interaction logic for SettingsPopupWindow.xaml
    /// </summary>
    public partial class SettingsPopupWindow : MetroWindow
    {
        /// <summary>
        /// Static, so it points to the frame of the most recently built popup and is overwritten by
        /// each new one.
        /// </summary>
        public static Frame? popupHomeFrame;

     

        public SettingsPopupWindow(string viewPage, object data)
        {
            this.InitializeComponent();
            Owner = Application.Current.MainWindow;

            popupHomeFrame = this.frameForPopupPages;

            // A key that matches no branch leaves the frame empty and the title as set in XAML.
            if (viewPage == "fontSetting")
            {
                this.Title = Properties.Resources.Settings;
                popupHomeFrame.Navigate(new FontSectionUC());
            }
            else if (viewPage == "videoPlayerWindow")
            {
                this.Title = Properties.Resources.AddRcord;
                // The `as` cast passes null to the control when data is not a user_saves.
                popupHomeFrame.Navigate(new RecordPupUpUC(data as Sqlite.DataModel.user_saves));
            }
            else if (viewPage == "SendError")
            {
                this.Title = Properties.Resources.ContactUsErorr;
                popupHomeFrame.Navigate(new ContactUs(data));
            }
            else if (viewPage == "BookInfo")
            {
                this.Title = Properties.Resources.BookInformation;
                popupHomeFrame.Navigate(new PopupBookDeatilsUC(data));
            }
        }

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

    }
}
