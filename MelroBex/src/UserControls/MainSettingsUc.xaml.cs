/*
 * Builds the settings side menu and acts on the user's choice. Three parallel arrays are turned
 * into thirteen menu entries and bound to a list box. When an entry is chosen, ListOfSelectMenu
 * switches on its tag and does one of three things: it shows a new page in the home page's body
 * frame, opens a modal settings dialog, or launches an external link and reopens the drawer. All
 * of this changes static state on HomePage, such as the active page, the frames, the header, the
 * footer and the right drawer. It also changes the static WebView2 references held by other pages.
 */
using MelroBex.Models;
using MelroBex.Properties;
using MelroBex.Views;
using MelroBex.Views.Home;
using MelroBex.Views.Popup;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace MelroBex.UserControls
{
    public partial class MainSettingsUc : UserControl
    {

        /// <summary>
        /// Backing collection for the list box. It is never cleared, so calling LoadMenuItems a
        /// second time appends another thirteen entries.
        /// </summary>
        ObservableCollection<MenuList> listofMenuItems = new ObservableCollection<MenuList>();
        /// <summary>
        /// Display names come from the localized resources, so the menu text follows the current
        /// resource culture. Position i must match menuImgs[i] and menuItemTags[i].
        /// </summary>
        string[] menuItems = new string[] {
                                        MelroBex.Properties.Resources.DownloadMangment,
                                        MelroBex.Properties.Resources.Useruse,
                                        MelroBex.Properties.Resources.UpdateProgram,
                                         MelroBex.Properties.Resources.UpdateContent,
                                         MelroBex.Properties.Resources.AboutUs,
                                         MelroBex.Properties.Resources.MakkaProjectUrl,
                                         MelroBex.Properties.Resources.MakkaWebsiteUrl,
                                         MelroBex.Properties.Resources.privacy,
                                         MelroBex.Properties.Resources.TermsAndConditions, MelroBex.Properties.Resources.ColorSystem,
                                         MelroBex.Properties.Resources.News, MelroBex.Properties.Resources.FQsAsks, MelroBex.Properties.Resources.ContactWithUS
                                        };
        /// <summary>
        /// Bare icon file names. LoadMenuItems adds the folder path and the ".png" extension.
        /// </summary>
        string[] menuImgs = new string[] { "libraryIcon", "helpIcon", "allBooksIcon", "groupIcon", "libraryIcon", "aboutLibraryIcon", "translationBooksIcon", "aboutLibraryIcon", "libraryIcon", "explanationBookIcon", "libraryIcon", "helpIcon", "groupIcon" };
        /// <summary>
        /// These tags are the values ListOfSelectMenu compares against, case-sensitively. If a tag
        /// here has no matching branch, choosing that entry only runs the common steps: closing the
        /// drawer, resetting the web views and unchecking the header icons.
        /// </summary>
        string[] menuItemTags = new string[] { "download", "help", "update", "UpdateContent", "about", "MakkaProjectUrl", "MakkaWebsiteUrl", "privacy", "TermsAndConditions", "explanationBook", "news", "FQs", "contact" };

        public MainSettingsUc()
        {
            // Must run first, because lbHamburgerMenuItems and txtVer are created by the XAML and
            // are used straight after.
            InitializeComponent();

            LoadMenuItems();

            // To get only the version number
            this.txtVer.Text = MelroBex.Properties.Resources.VersionNumberNow + ": " + Assembly.GetEntryAssembly().GetName().Version.Major.ToString() +"."+ Assembly.GetEntryAssembly().GetName().Version.Minor.ToString() +"."+ Assembly.GetEntryAssembly().GetName().Version.Build.ToString();

        }
        /// <summary>
        /// Pairs the three arrays by index into MenuList items. The icon path is a pack URI built
        /// from the executing assembly's name, so "helpIcon" resolves to that assembly's
        /// component/Assets/HamburgerMenuIcons/helpIcon.png.
        /// </summary>
        public void LoadMenuItems()
        {
            // The three arrays are read in parallel by index, so entry i of menuItems,
            // menuItemTags and menuImgs must describe the same entry, and each array needs at
            // least thirteen elements or indexing throws.
            for (int i = 0; i < 13; i++)
            {
                listofMenuItems.Add(new MenuList()
                {
                    MenuName = menuItems[i],
                    MenuTag = menuItemTags[i],
                    MenuImg = "pack://application:,,,/" + Assembly.GetExecutingAssembly().GetName().Name + ";component/Assets/HamburgerMenuIcons/" + menuImgs[i] + ".png"
                });
            }
            // The collection is filled before being bound, so the list is bound once with all thirteen
            // entries.
            lbHamburgerMenuItems.ItemsSource = listofMenuItems;
        }

        /// <summary>
        /// Leaving the control with the mouse navigates HomePage's left-side frame to null, which
        /// empties that frame.
        /// </summary>
        private void UserControl_MouseLeave(object sender, MouseEventArgs e)
        {
            HomePage.frameLeftSideMainCode.Navigate(null);



        }

        /// <summary>
        /// Selection changes and key-tip access both go through ListOfSelectMenu. Because the item
        /// stays selected, picking the same entry again does not raise this event.
        /// </summary>
        private void lbHamburgerMenuItems_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ListOfSelectMenu();
        }



        /// <summary>
        /// Steps run in a fixed order: close the right drawer, read the selection, reset any
        /// existing web views, branch on the tag, then uncheck the header icons. Each page branch
        /// creates a new page instance, so earlier page state is not reused.
        /// </summary>
        public void ListOfSelectMenu()
        {

            // The drawer is closed before the branch runs. The two external-link branches reopen
            // it afterwards.
            if (HomePage.DrawerHostBodyCode.IsRightDrawerOpen)
            {
                HomePage.DrawerHostBodyCode.IsRightDrawerOpen = false;
            }

            MenuList selectedMenu = lbHamburgerMenuItems.SelectedItem as MenuList;

            // SelectedItem is null when the selection is cleared. Returning here skips every later
            // step, so the header icons keep their checked state.
            if (selectedMenu == null)
                return;

            if (HelpAppUC.WebView2Code != null)
                HelpAppUC.WebView2Code.Source = new Uri("http://localhost");

            if (About.WebView2Code != null)
                About.WebView2Code.Source = new Uri("http://localhost");

            if (liveBrodcast.WebView2Code != null)
                liveBrodcast.WebView2Code.Source = new Uri("http://localhost");


            // Most page branches follow the same pattern as this one: set ActivePage, navigate the
            // body frame, and collapse the footer plus the header's sura-list radio button and
            // search border.
            if (selectedMenu.MenuTag == "download")
            {
                HomePage.ActivePage = HomePage.PageType.Download;

                HomePage.frameBodyCode.Navigate(new DownloadMangment());
                HomePage.FooterMainUCCode.Visibility = Visibility.Collapsed;

                HomePage.HeaderMainUCCode.RdbtnSuraList.Visibility = Visibility.Collapsed;
                HomePage.HeaderMainUCCode.BorderMainSearchXAML.Visibility = Visibility.Collapsed;
            }

            else if (selectedMenu.MenuTag == "news")
            {
                HomePage.ActivePage = HomePage.PageType.News;

                HomePage.frameBodyCode.Navigate(new MelroBex.UserControls.Settings.NewsUC());
                HomePage.FooterMainUCCode.Visibility = Visibility.Collapsed;

                HomePage.HeaderMainUCCode.RdbtnSuraList.Visibility = Visibility.Collapsed;
                HomePage.HeaderMainUCCode.BorderMainSearchXAML.Visibility = Visibility.Collapsed;
            }
            else if (selectedMenu.MenuTag == "FQs")
            {
                HomePage.ActivePage = HomePage.PageType.FQsAsks;

                HomePage.frameBodyCode.Navigate(new FQSAppUC());
                HomePage.FooterMainUCCode.Visibility = Visibility.Collapsed;

                HomePage.HeaderMainUCCode.RdbtnSuraList.Visibility = Visibility.Collapsed;
                HomePage.HeaderMainUCCode.BorderMainSearchXAML.Visibility = Visibility.Collapsed;
            }

            else if (selectedMenu.MenuTag == "help")
            {
                HomePage.ActivePage = HomePage.PageType.Help;

                HomePage.frameBodyCode.Navigate(new HelpAppUC());
                HomePage.FooterMainUCCode.Visibility = Visibility.Collapsed;

                HomePage.HeaderMainUCCode.RdbtnSuraList.Visibility = Visibility.Collapsed;
                HomePage.HeaderMainUCCode.BorderMainSearchXAML.Visibility = Visibility.Collapsed;

                // Unlike the reset at the top, this also creates the About and liveBrodcast web
                // views when they are missing. After the help branch, both statics are non-null
                // and set to localhost.
                if (About.WebView2Code == null)
                    About.WebView2Code = new Microsoft.Web.WebView2.Wpf.WebView2();
                About.WebView2Code.Source = new Uri("http://localhost");

                if (liveBrodcast.WebView2Code == null)
                    liveBrodcast.WebView2Code = new Microsoft.Web.WebView2.Wpf.WebView2();
                liveBrodcast.WebView2Code.Source = new Uri("http://localhost");
            }
            else if (selectedMenu.MenuTag == "explanationBook")
            {
                // Opens a modal dialog instead of navigating, so ActivePage and the body frame
                // stay as they were, and ShowDialog blocks until the dialog closes. The title
                // colors are read from the current MaterialDesign theme, turned into strings, and
                // converted back to brushes with BrushConverter.
                new SettingsPopupWindow("fontSetting", null)
                {
                    Width = 360,
                    Height = 300,
                    WindowTitleBrush = (Brush)new BrushConverter().ConvertFrom(new MaterialDesignThemes.Wpf.PaletteHelper().GetTheme().PrimaryDark.Color.ToString()),
                    TitleForeground = (Brush)new BrushConverter().ConvertFrom(new MaterialDesignThemes.Wpf.PaletteHelper().GetTheme().Selection.ToString())
                }.ShowDialog();
            }
            else if (selectedMenu.MenuTag == "contact")
            {
                // The static flag is set to 1 before ContactUs is constructed. This branch leaves
                // the footer and header visibility unchanged.
                ContactUs.CheckISErrorORCallUs = 1;
                HomePage.ActivePage = HomePage.PageType.ContactUs;
                HomePage.frameBodyCode.Navigate(new ContactUs(null));
            }
            else if (selectedMenu.MenuTag == "MakkaProjectUrl")
            {
                // The FlowDirection resource chooses the link: "RightToLeft" selects the alternate
                // page. UseShellExecute hands the URL to the system's default handler.
                var url = "https://project.example";
                if (MelroBex.Properties.Resources.FlowDirection == "RightToLeft")
                    url = "https://project.example/index-ar.html";

                Process.Start(new ProcessStartInfo { FileName = url, UseShellExecute = true });
                // After launching the link, the body frame is emptied and the right drawer that
                // was closed at the top of the method is reopened.
                HomePage.frameBodyCode.Navigate(null);
                if (!HomePage.DrawerHostBodyCode.IsRightDrawerOpen)
                    HomePage.DrawerHostBodyCode.IsRightDrawerOpen = true;

            }

            else if (selectedMenu.MenuTag == "MakkaWebsiteUrl")
            {
                // Same flow as the project link. A "RightToLeft" FlowDirection resource swaps in
                // the bare site address, and the body frame is then cleared and the drawer
                // reopened.
                var websiteUrl = "https://webapp.example/#!/?sura=1&aya=1&lang=en";
                if (MelroBex.Properties.Resources.FlowDirection == "RightToLeft")
                    websiteUrl = "https://webapp.example";
                
                Process.Start(new ProcessStartInfo { FileName = websiteUrl, UseShellExecute = true });
                HomePage.frameBodyCode.Navigate(null);
                if (!HomePage.DrawerHostBodyCode.IsRightDrawerOpen)
                    HomePage.DrawerHostBodyCode.IsRightDrawerOpen = true;
            }
            else if (selectedMenu.MenuTag == "update")
            {
                // Update page, following the common page pattern.
                HomePage.ActivePage = HomePage.PageType.update;

                HomePage.frameBodyCode.Navigate(new Update());
                HomePage.FooterMainUCCode.Visibility = Visibility.Collapsed;

                HomePage.HeaderMainUCCode.RdbtnSuraList.Visibility = Visibility.Collapsed;
                HomePage.HeaderMainUCCode.BorderMainSearchXAML.Visibility = Visibility.Collapsed;
            }
            else if (selectedMenu.MenuTag == "UpdateContent")
            {
                // Content-update page, following the common page pattern.
                HomePage.ActivePage = HomePage.PageType.UpdateContent;

                HomePage.frameBodyCode.Navigate(new MelroBex.UserControls.Settings.UpdateAppUC());
                HomePage.FooterMainUCCode.Visibility = Visibility.Collapsed;

                HomePage.HeaderMainUCCode.RdbtnSuraList.Visibility = Visibility.Collapsed;
                HomePage.HeaderMainUCCode.BorderMainSearchXAML.Visibility = Visibility.Collapsed;
            }
            else if (selectedMenu.MenuTag == "privacy")
            {
                // Privacy page, following the common page pattern.
                HomePage.ActivePage = HomePage.PageType.privacy;

                HomePage.frameBodyCode.Navigate(new MelroBex.UserControls.Settings.PrivacyUC());
                HomePage.FooterMainUCCode.Visibility = Visibility.Collapsed;

                HomePage.HeaderMainUCCode.RdbtnSuraList.Visibility = Visibility.Collapsed;
                HomePage.HeaderMainUCCode.BorderMainSearchXAML.Visibility = Visibility.Collapsed;
            }
            else if (selectedMenu.MenuTag == "TermsAndConditions")
            {
                // Terms page, following the common page pattern.
                HomePage.ActivePage = HomePage.PageType.TermsAndConditions;

                HomePage.frameBodyCode.Navigate(new MelroBex.UserControls.Settings.TermsAndConditionsUC());
                HomePage.FooterMainUCCode.Visibility = Visibility.Collapsed;

                HomePage.HeaderMainUCCode.RdbtnSuraList.Visibility = Visibility.Collapsed;
                HomePage.HeaderMainUCCode.BorderMainSearchXAML.Visibility = Visibility.Collapsed;
            }
            else if (selectedMenu.MenuTag == "about")
            {
                // The about branch mirrors the help branch. Besides showing its page, it makes
                // sure the liveBrodcast and HelpAppUC web views exist and points both at
                // localhost.
                HomePage.ActivePage = HomePage.PageType.about;

                HomePage.frameBodyCode.Navigate(new About());
                HomePage.FooterMainUCCode.Visibility = Visibility.Collapsed;

                HomePage.HeaderMainUCCode.RdbtnSuraList.Visibility = Visibility.Collapsed;
                HomePage.HeaderMainUCCode.BorderMainSearchXAML.Visibility = Visibility.Collapsed;

                if (liveBrodcast.WebView2Code == null)
                    liveBrodcast.WebView2Code = new Microsoft.Web.WebView2.Wpf.WebView2();
                liveBrodcast.WebView2Code.Source = new Uri("http://localhost");

                if (HelpAppUC.WebView2Code == null)
                    HelpAppUC.WebView2Code = new Microsoft.Web.WebView2.Wpf.WebView2();
                HelpAppUC.WebView2Code.Source = new Uri("http://localhost");
            }
            else if (selectedMenu.MenuTag == "liveBrodcast")
            {
                // Follows the common page pattern, and also makes sure the About and HelpAppUC web
                // views exist and point at localhost.
                HomePage.ActivePage = HomePage.PageType.liveBrodcast;

                HomePage.frameBodyCode.Navigate(new liveBrodcast());
                HomePage.FooterMainUCCode.Visibility = Visibility.Collapsed;

                HomePage.HeaderMainUCCode.RdbtnSuraList.Visibility = Visibility.Collapsed;
                HomePage.HeaderMainUCCode.BorderMainSearchXAML.Visibility = Visibility.Collapsed;

                if (About.WebView2Code == null)
                    About.WebView2Code = new Microsoft.Web.WebView2.Wpf.WebView2();
                About.WebView2Code.Source = new Uri("http://localhost");

                if (HelpAppUC.WebView2Code == null)
                    HelpAppUC.WebView2Code = new Microsoft.Web.WebView2.Wpf.WebView2();
                HelpAppUC.WebView2Code.Source = new Uri("http://localhost");
            }

            // Runs for every non-null selection, including the dialog and external-link branches.
            UncheckHeaderIcon();
        }
        /// <summary>
        /// Clears the five section radio buttons on the home header, so none of them shows as
        /// checked.
        /// </summary>
        public void UncheckHeaderIcon()
        {
            HomePage.HeaderMainUCCode.rdbQuran.IsChecked = false;
            HomePage.HeaderMainUCCode.rdbTafseer.IsChecked = false;
            HomePage.HeaderMainUCCode.rdbTarjama.IsChecked = false;
            HomePage.HeaderMainUCCode.rdbTelawa.IsChecked = false;
            HomePage.HeaderMainUCCode.rdbAlomQurn.IsChecked = false;
        }

        /// <summary>
        /// Maps the clicked button's Tag to a fixed profile URL and opens it through the shell.
        /// Tags are matched by exact, case-sensitive string comparison.
        /// </summary>
        private void BtnSocial_Click(object sender, RoutedEventArgs e)
        {
            string socialLink = "";
            Button btn = sender as Button;

            if (btn.Tag.ToString() == "facebook")
            {
                socialLink = "https://facebook.com/example-page";
            }
            else if (btn.Tag.ToString() == "twitter")
            {
                socialLink = "https://twitter.com/example-page";
            }
            else if (btn.Tag.ToString() == "youtube")
            {
                socialLink = "https://www.youtube.com/channel/example-channel";
            }
            else if (btn.Tag.ToString() == "instagram")
            {
                socialLink = "https://www.instagram.com/example-page/";
            }
            else if (btn.Tag.ToString() == "tiktok")
            {
                socialLink = "https://www.tiktok.com/@example-page";
            }
            else if (btn.Tag.ToString() == "googlePlus")
            {
                socialLink = "https://plus.google.com/u/0/example-profile";
            }
            Process.Start(new ProcessStartInfo { FileName = socialLink, UseShellExecute = true });
        }

        /// <summary>
        /// Key-tip access selects through the same path as a mouse selection.
        /// </summary>
        private void ListOfTools_KeyTipAccessed(object sender, KeyTipAccessedEventArgs e)
        {
            ListOfSelectMenu();
        }

        /// <summary>
        /// Acts only when the drawer is open. It closes the drawer and deselects the header's
        /// account icon so that the icon matches the drawer state.
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            if (HomePage.DrawerHostBodyCode.IsRightDrawerOpen)
            {
                HomePage.DrawerHostBodyCode.IsRightDrawerOpen = false;
                HeaderUC.accountCircleIcone.IsSelected = false;
            }
        }
    }
}
