/*
 * Implements the application header: it switches the main view between the Quran, tafseer,
 * tarjama, telawa and books modes, toggles the side drawers that hold the user lists, settings and
 * sura list, and runs text searches. It works almost entirely through static handles exposed by
 * HomePage, QuranView, About, HelpAppUC and FooterUC, and it opens and closes drawers on
 * DrawerHostBodyCode. Nearly every handler first stops DownloadMangment.DownloadPlayer when one
 * exists. HeaderOptions is the central mode switch: it chooses the current ayah and page, shows a
 * baseline set of header and footer controls, then hides or loads per mode from whichever radio
 * button is checked. Searches go through SearchTextAsync, which reuses one SearchUC and compares
 * the box text against TextSerarch to decide whether to clear earlier results.
 */
using MaterialDesignColors;
using MaterialDesignThemes.Wpf;
using MelroBex.Core.Helpers;
using MelroBex.Models;
using MelroBex.Sqlite.DataModel;
using MelroBex.Sqlite.Engine;
using MelroBex.Sqlite.UserEngine;
using MelroBex.UserControls.AlomQuran;
using MelroBex.UserControls.Book;
using MelroBex.UserControls.Lists;
using MelroBex.UserControls.Search;
using MelroBex.Views;
using MelroBex.Views.Home;
using MelroBex.Views.Popup;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace MelroBex.UserControls
{
    /// <summary>
    /// Interaction logic for HeaderUC.xaml
    /// </summary>
    public partial class HeaderUC : UserControl
    {
        /// <summary>
        /// Holds only the most recent font-settings popup; a new window is created on each click.
        /// </summary>
        SettingsPopupWindow settingsPopupWindow;
        /// <summary>
        /// A single SearchUC is reused for every search, so its SearchPageModelList keeps its
        /// results until the query text changes.
        /// </summary>
        SearchUC SearchUC = new SearchUC();
        /// <summary>
        /// Last query handed to SearchUC. SearchTextAsync compares the box text against it, and
        /// HeaderOptions resets it to "".
        /// </summary>
        private string TextSerarch = "";
        /// <summary>
        /// Read-only lookups of ayah and Books rows in HeaderOptions use this context. User data
        /// (search history, settings) goes through a SqliteDContextServiceUser created at each use.
        /// </summary>
        SqliteDContextService sqliteDContext = new SqliteDContextService();

        /// <summary>
        /// These static fields are assigned in the constructor, so every new HeaderUC overwrites
        /// them and they point at the controls of the header constructed last.
        /// </summary>
        public static MaterialDesignThemes.Wpf.Card LstTabHeaderCode = null;

        public static ListBoxItem commentIcon;
        public static ListBoxItem starIcon;
        public static ListBoxItem accountCircleIcone;

        public static TextBlock txtSuraname;
        /// <summary>
        /// InitializeComponent must run before the static aliases are set, because the named XAML
        /// controls are null until it has loaded them.
        /// </summary>
        public HeaderUC()
        {
            InitializeComponent();
            LstTabHeaderCode = LstTabHeaderXaml;
            commentIcon = Comment;
            starIcon = Star;
            accountCircleIcone = AccountCircle;
            txtSuraname = txtSuraName;
        }
        private void ListTabs_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            listTabsChange();
        }
        /// <summary>
        /// Tabs 0, 1 and 2 show UserNotesListUC, UserFasailListUC and UserSavesListUC in
        /// HomePage.frameLeftSideCode inside the right drawer. Choosing the tab whose list is
        /// already shown toggles the drawer instead of navigating again.
        /// </summary>
        public void listTabsChange()
        {

            if (DownloadMangment.DownloadPlayer != null)
                DownloadMangment.DownloadPlayer.Stop();

            // Example for tab 0: if the frame shows another list, the drawer opens on a new notes
            // list. If it already shows notes with the drawer open, the drawer closes. With the
            // drawer closed it reopens.
            if (ListTabs.SelectedIndex == 0)
            {
                if (!(HomePage.frameLeftSideCode.Content is UserNotesListUC))
                {
                    HomePage.DrawerHostBodyCode.IsRightDrawerOpen = true;
                    HomePage.frameLeftSideCode.Navigate(new UserNotesListUC());
                }
                else if (HomePage.DrawerHostBodyCode.IsRightDrawerOpen)
                {
                    HomePage.DrawerHostBodyCode.IsRightDrawerOpen = false;
                }
                else
                {
                    // Reached only when the frame already holds a UserNotesListUC, so in this
                    // branch the existing list's Comments() is called and no new list is created.
                    HomePage.DrawerHostBodyCode.IsRightDrawerOpen = true;
                    if (!(HomePage.frameLeftSideCode.Content is UserNotesListUC))
                    {
                        HomePage.frameLeftSideCode.Navigate(new UserNotesListUC());
                    }
                    else
                    {
                        (HomePage.frameLeftSideCode.Content as UserNotesListUC).Comments();
                    }
                }
            }
            else if (ListTabs.SelectedIndex == 1)
            {
                if (!(HomePage.frameLeftSideCode.Content is UserFasailListUC))
                {
                    HomePage.DrawerHostBodyCode.IsRightDrawerOpen = true;
                    HomePage.frameLeftSideCode.Navigate(new UserFasailListUC());
                }
                else if (HomePage.DrawerHostBodyCode.IsRightDrawerOpen)
                {
                    HomePage.DrawerHostBodyCode.IsRightDrawerOpen = false;
                }
                else
                {
                    // Unlike tabs 0 and 2, reopening tab 1 navigates to a fresh UserFasailListUC
                    // rather than reusing the one already shown.
                    HomePage.DrawerHostBodyCode.IsRightDrawerOpen = true;
                    HomePage.frameLeftSideCode.Navigate(new UserFasailListUC());
                }
            }
            else if (ListTabs.SelectedIndex == 2)
            {
                if (!(HomePage.frameLeftSideCode.Content is UserSavesListUC))
                {
                    HomePage.DrawerHostBodyCode.IsRightDrawerOpen = true;
                    HomePage.frameLeftSideCode.Navigate(new UserSavesListUC());
                }
                else if (HomePage.DrawerHostBodyCode.IsRightDrawerOpen)
                {
                    HomePage.DrawerHostBodyCode.IsRightDrawerOpen = false;
                }
                else
                {
                    // The frame already holds a UserSavesListUC here, so reopening only shows the
                    // drawer over the existing list.
                    HomePage.DrawerHostBodyCode.IsRightDrawerOpen = true;
                    if (!(HomePage.frameLeftSideCode.Content is UserSavesListUC))
                    {
                        HomePage.frameLeftSideCode.Navigate(new UserSavesListUC());
                    }
                }
            }
            else if (HomePage.DrawerHostBodyCode.IsRightDrawerOpen)
            {
                // Any other index, such as -1 when no tab is selected, just closes the right
                // drawer.
                HomePage.DrawerHostBodyCode.IsRightDrawerOpen = false;
            }

            // On the About and Help pages, column 1 of the web-view grid switches between 350 and
            // 1. About collapses it only when the drawer has just closed: width 350 with the
            // drawer closed becomes 1, width 350 with the drawer open stays 350, and width 1
            // becomes 350. Help toggles regardless of the drawer.
            if (HomePage.ActivePage == HomePage.PageType.about)
            {
                if (About.GridWebViewCode.ColumnDefinitions[1].Width.Value == 350 && !HomePage.DrawerHostBodyCode.IsRightDrawerOpen)
                {
                    About.GridWebViewCode.ColumnDefinitions[1].Width = new System.Windows.GridLength(1);
                }
                else
                {
                    About.GridWebViewCode.ColumnDefinitions[1].Width = new System.Windows.GridLength(350);
                }
            }
            else if (HomePage.ActivePage == HomePage.PageType.Help)
            {
                if (HelpAppUC.GridWebViewCode.ColumnDefinitions[1].Width.Value == 350)
                {
                    HelpAppUC.GridWebViewCode.ColumnDefinitions[1].Width = new System.Windows.GridLength(1);
                }
                else
                {
                    HelpAppUC.GridWebViewCode.ColumnDefinitions[1].Width = new System.Windows.GridLength(350);
                }
            }

            // Each web view that has been created gets a new Source, which navigates it away from
            // whatever page it was showing. The null checks cover pages that were never opened.
            if (liveBrodcast.WebView2Code != null)
                liveBrodcast.WebView2Code.Source = new Uri("http://localhost");
            if (About.WebView2Code != null)
                About.WebView2Code.Source = new Uri("http://localhost");
        }
        private void btn_FontSettings_Click(object sender, RoutedEventArgs e)
        {
            if (DownloadMangment.DownloadPlayer != null)
                DownloadMangment.DownloadPlayer.Stop();

            // The popup is fixed at 360 by 300. Its "fontSetting" mode argument is passed with a
            // null second argument.
            settingsPopupWindow = new SettingsPopupWindow("fontSetting", null);
            settingsPopupWindow.Width = 360;
            settingsPopupWindow.Height = 300;
            // The title colours follow the current Material Design theme. Each Color's string form
            // is parsed back into a SolidColorBrush by BrushConverter.
            settingsPopupWindow.WindowTitleBrush = (new BrushConverter().ConvertFrom(new PaletteHelper().GetTheme().PrimaryDark.Color.ToString()) as SolidColorBrush);
            settingsPopupWindow.TitleForeground = (new BrushConverter().ConvertFrom(new PaletteHelper().GetTheme().PrimaryDark.ForegroundColor.ToString()) as SolidColorBrush);
            // ShowDialog blocks this handler until the popup closes.
            settingsPopupWindow.ShowDialog();

        }
        private void RdbtnSuraList_Click(object sender, RoutedEventArgs e)
        {
            if (DownloadMangment.DownloadPlayer != null)
                DownloadMangment.DownloadPlayer.Stop();

            // The sura list lives in the left drawer. Opening it builds a new SurahListUC each
            // time, and the list is loaded only after it has been navigated into
            // frameRightSideCode.
            if (HomePage.DrawerHostBodyCode.IsLeftDrawerOpen)
            {
                HomePage.DrawerHostBodyCode.IsLeftDrawerOpen = false;
            }
            else
                {
                SurahListUC surahListUC = new SurahListUC();
                HomePage.DrawerHostBodyCode.IsLeftDrawerOpen = true;
                HomePage.frameRightSideCode.Navigate(surahListUC);
                surahListUC.LoadSuraListQuranView();

            }
            // The width is set to 370 whether the drawer opened or closed. Searches set the same
            // frame to 500.
            HomePage.frameRightSideCode.Width = 370;
        }
        private void btn_MenusList_Click(object sender, RoutedEventArgs e)
        {
            if (DownloadMangment.DownloadPlayer != null)
                DownloadMangment.DownloadPlayer.Stop();

            // Toggles the right drawer, loading a new MainSettingsUc into frameLeftSideCode only
            // when opening.
            if (HomePage.DrawerHostBodyCode.IsRightDrawerOpen)
            {
                HomePage.DrawerHostBodyCode.IsRightDrawerOpen = false;
            }
            else
            {
                HomePage.DrawerHostBodyCode.IsRightDrawerOpen = true;
                HomePage.frameLeftSideCode.Navigate(new MainSettingsUc());
            }

            // The same 350/1 column toggle as in listTabsChange, but About toggles here without
            // looking at the drawer state, and the liveBrodcast page is included.
            if (HomePage.ActivePage == HomePage.PageType.about)
            {
                if (About.GridWebViewCode.ColumnDefinitions[1].Width.Value == 350)
                {
                    About.GridWebViewCode.ColumnDefinitions[1].Width = new System.Windows.GridLength(1);
                }
                else
                {
                    About.GridWebViewCode.ColumnDefinitions[1].Width = new System.Windows.GridLength(350);
                }
            }
            else if (HomePage.ActivePage == HomePage.PageType.liveBrodcast)
            {
                if (liveBrodcast.GridWebViewCode.ColumnDefinitions[1].Width.Value == 350)
                {
                    liveBrodcast.GridWebViewCode.ColumnDefinitions[1].Width = new System.Windows.GridLength(1);
                }
                else
                {
                    liveBrodcast.GridWebViewCode.ColumnDefinitions[1].Width = new System.Windows.GridLength(350);
                }
            }
            else if (HomePage.ActivePage == HomePage.PageType.Help)
            {
                if (HelpAppUC.GridWebViewCode.ColumnDefinitions[1].Width.Value == 350)
                {
                    HelpAppUC.GridWebViewCode.ColumnDefinitions[1].Width = new System.Windows.GridLength(1);
                }
                else
                {
                    HelpAppUC.GridWebViewCode.ColumnDefinitions[1].Width = new System.Windows.GridLength(350);
                }
            }
            else if (rdbAlomQurn.IsChecked == true || HomePage.ActivePage == HomePage.PageType.AlomQurn)
            {
                // In books mode, chosen either by the radio button or by ActivePage, the menu
                // button shows or hides BookPagesUC.GridCheck instead of resizing a column.
                if (BookPagesUC.GridCheck.Visibility == Visibility.Visible)
                {
                    BookPagesUC.GridCheck.Visibility = Visibility.Collapsed;
                }
                else
                {
                    BookPagesUC.GridCheck.Visibility = Visibility.Visible;

                }
            }
        }
        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            if (DownloadMangment.DownloadPlayer != null)
                DownloadMangment.DownloadPlayer.Stop();

            // The history popup closes before validation, so even a rejected search dismisses it.
            PopupTxtSearch.IsOpen = false;
            // Empty or whitespace-only text returns without any message.
            if (string.IsNullOrEmpty(txtSearch.Text) || string.IsNullOrWhiteSpace(txtSearch.Text))
            {
                return;
            }
            // A query of one or two characters is rejected with a message. For example, "ab"
            // (length 2) shows the message, while "abc" goes on to search.
            if (txtSearch.Text.Length < 3)
            {
                // When the localised FlowDirection resource reads "RightToLeft", the box is shown
                // with RtlReading so its text runs right to left.
                if (Properties.Resources.FlowDirection == "RightToLeft")
                {
                    MessageBox.Show(Properties.Resources.MsgBodySearchLenth, Properties.Resources.MsgTitleClear, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK, MessageBoxOptions.RtlReading);
                }
                else
                {
                    MessageBox.Show(Properties.Resources.MsgBodySearchLenth, Properties.Resources.MsgTitleClear, MessageBoxButton.OK, MessageBoxImage.Information);
                }
                return;
            }
            // The left drawer must be open for results to show. When it was closed, QuranView's
            // body is also reset to a new QuranView1.
            if (!HomePage.DrawerHostBodyCode.IsLeftDrawerOpen)
            {
                HomePage.DrawerHostBodyCode.IsLeftDrawerOpen = true;
                QuranView.frameBodyCode.Navigate(new QuranView1());
            }

            if (!string.IsNullOrWhiteSpace(txtSearch.Text.ToLower()))
            {
                SearchTextAsync();
            }
            // Widens the results frame to 500, compared with 370 for the sura list.
            HomePage.frameRightSideCode.Width = 500;


        }
        /// <summary>
        /// The top drawer stays open while the search is posted to the UI thread. The pool thread
        /// then sleeps for one second, and afterwards the continuation closes the drawer and fixes
        /// the frame width. Because the method is async void, callers cannot await it or catch its
        /// exceptions.
        /// </summary>
        private async void SearchTextAsync()
        {
            if (DownloadMangment.DownloadPlayer != null)
                DownloadMangment.DownloadPlayer.Stop();

            // The top drawer is open for the duration of the search call.
            HomePage.DrawerHostBodyCode.IsTopDrawerOpen = true;

            await Task.Run(() =>
            {


                // The lambda runs on a pool thread, so all control access is posted to the UI
                // dispatcher. InvokeAsync is not awaited; the one-second sleep that follows is
                // what holds the drawer open.
                Application.Current.Dispatcher.InvokeAsync(() =>
                {
                    // A new text replaces the query. DisplaySearchResult searches afresh from
                    // offset 0 either way. TextSerarch is reset in HeaderOptions.
                    if (txtSearch.Text != TextSerarch)
                    {
                        SearchUC.SearchPageModelList.Clear();
                        SearchUC.Text = TextSerarch = txtSearch.Text;
                    }
                    // The frame is emptied before the same SearchUC instance is navigated back in.
                    HomePage.frameRightSideCode.Navigate((Uri)null);

                    // Asks SearchUC for results starting at offset 0, with 20 as the second
                    // argument.
                    SearchUC.DisplaySearchResult(0, 20);
                    HomePage.frameRightSideCode.Navigate(SearchUC);
                });

                System.Threading.Thread.Sleep(1000);
            });

            // After the await, execution is back on the UI thread, where the drawer can be closed
            // safely.
            if (HomePage.DrawerHostBodyCode.IsTopDrawerOpen)
            {
                HomePage.DrawerHostBodyCode.IsTopDrawerOpen = false;
            }
            HomePage.frameRightSideCode.Width = 500;
        }
        private void BtnSelectSearchText_Click(object sender, RoutedEventArgs e)
        {
            if (DownloadMangment.DownloadPlayer != null)
                DownloadMangment.DownloadPlayer.Stop();

            // Each history button's DataContext is its user_search_text row. Anything else ends
            // the handler.
            var SelectedUSertext = (sender as Button).DataContext as user_search_text;
            if (SelectedUSertext == null)
            {
                return;
            }
            txtSearch.Text = SelectedUSertext.text;

            PopupTxtSearch.IsOpen = false;
            if (!HomePage.DrawerHostBodyCode.IsLeftDrawerOpen)
            {
                HomePage.DrawerHostBodyCode.IsLeftDrawerOpen = true;
                QuranView.frameBodyCode.Navigate(new QuranView1());
            }

            // This calls SearchTextAsync directly, so stored history text skips the
            // three-character check made in btnSearch_Click.
            SearchTextAsync();
        }
        private void BtnDeleteSearchText_Click(object sender, RoutedEventArgs e)
        {
            if (DownloadMangment.DownloadPlayer != null)
                DownloadMangment.DownloadPlayer.Stop();

            // The clicked row is removed through a new user context and saved at once.
            var SelectedUSertext = (sender as Button).DataContext as user_search_text;
            SqliteDContextServiceUser dContext = new SqliteDContextServiceUser();

            dContext.Remove(SelectedUSertext);
            dContext.SaveChanges();

            // Reloads the history with the same query as btnListTxtSearch_Click: the ten rows of
            // type "1" with the highest ids, newest first. Keep the two queries in step.
            var list = dContext.user_search_text.Where(x => x.type == "1").OrderByDescending(x => x.user_search_text_id).Take(10);
            ListSearchWords.ItemsSource = list.ToList();


        }
        private void RdbTabHeader_Click(object sender, RoutedEventArgs e)
        {
            HeaderOptions();
        }
        /// <summary>
        /// Applies the mode of whichever radio button is checked. Other code calls it too, for
        /// example the key-tip handlers. At the end it closes the left drawer and clears
        /// TextSerarch, except when telawa is already active, where it returns early.
        /// </summary>
        public void HeaderOptions()
        {
            // Closing the right drawer also deselects all three tab items. AccountCircle is
            // cleared both through its static alias and directly.
            if (HomePage.DrawerHostBodyCode.IsRightDrawerOpen)
            {
                HomePage.DrawerHostBodyCode.IsRightDrawerOpen = false;
                accountCircleIcone.IsSelected = false;
                Comment.IsSelected = false;
                Star.IsSelected = false;
                AccountCircle.IsSelected = false;
            }

            if (liveBrodcast.WebView2Code != null)
                liveBrodcast.WebView2Code.Source = new Uri("http://localhost");
            if (About.WebView2Code != null)
                About.WebView2Code.Source = new Uri("http://localhost");


            // Resolves the current ayah. An AyahSelect of 1 or more is looked up by sura and ayah
            // number. If that fails, the first ayah of the current sura on the current page is
            // used. The result may still be null.
            ayah ayah = null;

            if (App.QuranSetting.AyahSelect >= 1)
                ayah = sqliteDContext.ayah.Where(s => s.surah_id == App.QuranSetting.SuraID && s.ayah_number == App.QuranSetting.AyahSelect).FirstOrDefault();

            // When the selected ayah was found, its page becomes PageID only if it is above 1. For
            // example, ayah page 42 sets PageID to 42, while page 1 or 0 leaves PageID unchanged.
            if (ayah == null)
                ayah = sqliteDContext.ayah.Where(s => s.page_id == App.QuranSetting.PageID && s.surah_id == App.QuranSetting.SuraID).FirstOrDefault();
            else
                App.QuranSetting.PageID = ayah.page_id > 1 ? ayah.page_id : App.QuranSetting.PageID;

            if (DownloadMangment.DownloadPlayer != null)
                DownloadMangment.DownloadPlayer.Stop();

            // If the body frame does not exist yet, nothing else happens. The ayah lookup and any
            // PageID change above have already been applied.
            if (HomePage.frameBodyCode == null)
                return;

            // Every header and footer control is first made visible as a baseline. Each mode below
            // then hides only the controls it does not use.
            HomePage.HeaderMainUCCode.RdbtnSuraList.Visibility = Visibility.Visible;
            HomePage.HeaderMainUCCode.BorderMainSearchXAML.Visibility = Visibility.Visible;
            HomePage.FooterMainUCCode.Visibility = Visibility.Visible;
            HomePage.FooterMainUCCode.GridQuranPageType.Visibility = Visibility.Visible;
            HomePage.FooterMainUCCode.TxtPageIdSta.Visibility = Visibility.Visible;
            HomePage.HeaderMainUCCode.ListTabs.Visibility = Visibility.Visible;
            HomePage.FooterMainUCCode.RdbtnMoshafList.Visibility = Visibility.Visible;
            HomePage.FooterMainUCCode.txtRdbtnMoshafList.Visibility = Visibility.Visible;
            HomePage.HeaderMainUCCode.btn_FontSettings.Visibility = Visibility.Visible;
            HomePage.FooterMainUCCode.btnZoomIncreaseZoom.Visibility = Visibility.Visible;
            HomePage.FooterMainUCCode.btnZoomDecreaseZoom.Visibility = Visibility.Visible;
            HomePage.FooterMainUCCode.sldZoom.Visibility = Visibility.Visible;
            HomePage.FooterMainUCCode.txtZoomSize.Visibility = Visibility.Visible;

            SurahListUC surahListUC = new SurahListUC();


            // Quran mode reuses the QuranView singleton and hides font settings. A list page stays
            // in list mode on QuranView3; any other page switches to single-page mode.
            if (rdbQuran.IsChecked == true)
            {
                HomePage.HeaderMainUCCode.btn_FontSettings.Visibility = Visibility.Collapsed;

                QuranView quranView = Singleton<QuranView>.Instance;
                if (HomePage.ActivePage == HomePage.PageType.QuranListPage)
                {
                    HomePage.frameBodyCode.Navigate(quranView);
                    quranView.frameBodyXaml.Navigate(new QuranView3());
                    FooterUC.DisplayForOnePage(App.QuranSetting.PageID);
                }
                else
                {
                    HomePage.ActivePage = HomePage.PageType.QuranOnePage;
                    HomePage.frameBodyCode.Navigate(quranView);
                    // FillView runs on a new, never-shown SurahListUC with the resolved ayah,
                    // which may be null.
                    surahListUC.FillView(ayah);
                    // PageID moves by one step toward the valid range after FillView. For example,
                    // if MoshafLastPage were 10, a PageID of 10 would become 9 and a PageID of 0
                    // would become 1.
                    if (App.QuranSetting.PageID >= App.QuranSetting.MoshafLastPage)
                        App.QuranSetting.PageID--;
                    else if (App.QuranSetting.PageID < 1)
                        App.QuranSetting.PageID++;
                }
                RdbtnSuraList.IsEnabled = true;
                // Entering Quran mode always hides the player panel and unchecks its toggle.
                QuranView.PlayerUCCode.Visibility = Visibility.Collapsed;
                if (QuranView.btnOpenPlayerPanalCode.IsChecked != false)
                    QuranView.btnOpenPlayerPanalCode.IsChecked = false;

                // The user settings must contain a "defultReciterIDRawyaId" row holding an
                // integer. Otherwise FirstOrDefault returns null, or int.Parse throws.
                QuranView.LoadData(int.Parse(new SqliteDContextServiceUser().Settings.Where(r => r.setting_name == "defultReciterIDRawyaId").FirstOrDefault().setting_value));
            }
            else if (rdbTafseer.IsChecked == true)
            {
                // Tafseer and tarjama follow the same pattern: set ActivePage, show the singleton
                // view, load it for PageID, and sync the footer to that page.
                TafseerView tafseer = Singleton<TafseerView>.Instance;
                HomePage.ActivePage = HomePage.PageType.Tafseer;
                HomePage.frameBodyCode.Navigate(tafseer);
                tafseer.LoadData(App.QuranSetting.PageID);
                FooterUC.DisplayForOnePage(App.QuranSetting.PageID);

                RdbtnSuraList.IsEnabled = true;

            }
            else if (rdbTarjama.IsChecked == true)
            {
                TarjamaView tarjamaView = Singleton<TarjamaView>.Instance;
                HomePage.ActivePage = HomePage.PageType.Tarjama;
                HomePage.frameBodyCode.Navigate(tarjamaView);
                tarjamaView.LoadData(App.QuranSetting.PageID);
                FooterUC.DisplayForOnePage(App.QuranSetting.PageID);
                RdbtnSuraList.IsEnabled = true;

            }
            else if (rdbTelawa.IsChecked == true)
            {
                // Returning here keeps an active telawa view from being reloaded. It also skips
                // the left-drawer close and the TextSerarch reset at the end.
                if (HomePage.ActivePage == HomePage.PageType.Telawa)
                {
                    return;
                }
                // loadTalawa is async void and is not awaited, so the control changes below happen
                // before its navigation.
                loadTalawa();
                HomePage.FooterMainUCCode.GridQuranPageType.Visibility = Visibility.Collapsed;
                HomePage.FooterMainUCCode.TxtPageIdSta.Visibility = Visibility.Collapsed;
                // Header items are Hidden, which keeps their layout space, while footer items are
                // Collapsed and give up theirs.
                HomePage.HeaderMainUCCode.RdbtnSuraList.Visibility = Visibility.Hidden;
                HomePage.HeaderMainUCCode.BorderMainSearchXAML.Visibility = Visibility.Hidden;
                HomePage.HeaderMainUCCode.ListTabs.Visibility = Visibility.Hidden;
                HomePage.FooterMainUCCode.RdbtnMoshafList.Visibility = Visibility.Collapsed;
                HomePage.FooterMainUCCode.txtRdbtnMoshafList.Visibility = Visibility.Collapsed;
                HomePage.HeaderMainUCCode.btn_FontSettings.Visibility = Visibility.Collapsed;
                HomePage.FooterMainUCCode.btnZoomIncreaseZoom.Visibility = Visibility.Collapsed;
                HomePage.FooterMainUCCode.btnZoomDecreaseZoom.Visibility = Visibility.Collapsed;
                HomePage.FooterMainUCCode.sldZoom.Visibility = Visibility.Collapsed;
                HomePage.FooterMainUCCode.txtZoomSize.Visibility = Visibility.Collapsed;
                RdbtnSuraList.IsEnabled = false;
            }
            else if (rdbAlomQurn.IsChecked == true)
            {

                // Books mode opens the first Books row. When BooksOpenPage has no tabs, the filter
                // over the empty tab list finds nothing, so that book is added with 0 as its
                // second argument.
                HomePage.ActivePage = HomePage.PageType.AlomQurn;
                Books bookInfo = sqliteDContext.Books.FirstOrDefault();

                BooksOpenPage booksOpenPage = Singleton<BooksOpenPage>.Instance;
                HomePage.frameBodyCode.Navigate(booksOpenPage);

                if (booksOpenPage.BookListTabs.Count == 0)
                {
                    var b1 = booksOpenPage.BookListTabs.Where(x => x.Book.books_id == bookInfo.books_id).ToList();
                    if (b1 == null)
                    {
                        booksOpenPage.AddBooksOpenAsync(bookInfo, 0);
                    }
                    if (b1.Count == 0)
                    {
                        booksOpenPage.AddBooksOpenAsync(bookInfo, 0);
                    }
                }

                FooterUC.DisplayForOnePage(App.QuranSetting.PageID);

                // The footer stays visible with its page controls collapsed. The search border
                // stays visible, and font settings keep the baseline visibility.
                HomePage.FooterMainUCCode.Visibility = Visibility.Visible;
                HomePage.HeaderMainUCCode.RdbtnSuraList.Visibility = Visibility.Hidden;
                HomePage.HeaderMainUCCode.BorderMainSearchXAML.Visibility = Visibility.Visible;
                HomePage.FooterMainUCCode.GridQuranPageType.Visibility = Visibility.Collapsed;
                HomePage.FooterMainUCCode.TxtPageIdSta.Visibility = Visibility.Collapsed;
                HomePage.FooterMainUCCode.RdbtnMoshafList.Visibility = Visibility.Collapsed;
                HomePage.FooterMainUCCode.txtRdbtnMoshafList.Visibility = Visibility.Collapsed;
                HomePage.FooterMainUCCode.btnZoomIncreaseZoom.Visibility = Visibility.Collapsed;
                HomePage.FooterMainUCCode.btnZoomDecreaseZoom.Visibility = Visibility.Collapsed;
                HomePage.FooterMainUCCode.sldZoom.Visibility = Visibility.Collapsed;
                HomePage.FooterMainUCCode.txtZoomSize.Visibility = Visibility.Collapsed;
            }


            // Any search results or sura list in the left drawer are closed after a mode change.
            if (HomePage.DrawerHostBodyCode.IsLeftDrawerOpen)
            {
                HomePage.DrawerHostBodyCode.IsLeftDrawerOpen = false;
            }
            // Clearing TextSerarch means the next search with any non-empty text counts as a new
            // query and clears the old results.
            TextSerarch = "";
        }
       
        /// <summary>
        /// Opens the top drawer, waits about a second on a pool thread, then queues navigation to
        /// the TelawaView singleton on the UI dispatcher without awaiting it. The drawer is closed
        /// after the wait.
        /// </summary>
        public async void loadTalawa()
        {
            HomePage.DrawerHostBodyCode.IsTopDrawerOpen = true;

            await Task.Run(() =>
            {
                System.Threading.Thread.Sleep(1000);
                Dispatcher.InvokeAsync(() =>
                {
                    HomePage.frameBodyCode.Navigate(Singleton<TelawaView>.Instance);
                });

            });

            if (HomePage.DrawerHostBodyCode.IsTopDrawerOpen)
            {
                HomePage.DrawerHostBodyCode.IsTopDrawerOpen = false;
            }
        }
        private void RdbtnSuraList_KeyTipAccessed(object sender, KeyTipAccessedEventArgs e)
        {
            // Invoking the button's automation peer raises its Click event, so the key tip runs
            // the same handler as a mouse click.
            ButtonAutomationPeer peer = new ButtonAutomationPeer(RdbtnSuraList);
            IInvokeProvider invokeProv = peer.GetPattern(PatternInterface.Invoke) as IInvokeProvider;
            invokeProv.Invoke();
        }
        private void BtnSearch_KeyTipAccessed(object sender, KeyTipAccessedEventArgs e)
        {
            ButtonAutomationPeer peer = new ButtonAutomationPeer(BtnSearch);
            IInvokeProvider invokeProv = peer.GetPattern(PatternInterface.Invoke) as IInvokeProvider;
            invokeProv.Invoke();
        }
        private void rdbQuran_KeyTipAccessed(object sender, KeyTipAccessedEventArgs e)
        {
            // Setting IsChecked from code does not raise Click, so HeaderOptions is called
            // directly.
            rdbQuran.IsChecked = true;
            HeaderOptions();
        }
        private void rdbTafseer_KeyTipAccessed(object sender, KeyTipAccessedEventArgs e)
        {
            rdbTafseer.IsChecked = true;
            HeaderOptions();
        }
        private void rdbTarjama_KeyTipAccessed(object sender, KeyTipAccessedEventArgs e)
        {
            rdbTarjama.IsChecked = true;
            HeaderOptions();
        }
        private void rdbTelawa_KeyTipAccessed(object sender, KeyTipAccessedEventArgs e)
        {
            rdbTelawa.IsChecked = true;
            HeaderOptions();
        }
        private void rdbAlomQurn_KeyTipAccessed(object sender, KeyTipAccessedEventArgs e)
        {
            rdbAlomQurn.IsChecked = true;
            HeaderOptions();
        }
        private void btnListTxtSearch_KeyTipAccessed(object sender, KeyTipAccessedEventArgs e)
        {
            ButtonAutomationPeer peer = new ButtonAutomationPeer(btnListTxtSearch);
            IInvokeProvider invokeProv = peer.GetPattern(PatternInterface.Invoke) as IInvokeProvider;
            invokeProv.Invoke();
        }
        private void Comment_KeyTipAccessed(object sender, KeyTipAccessedEventArgs e)
        {
            // listTabsChange is called directly so the toggle also runs when this index was
            // already selected and no selection change occurs.
            ListTabs.SelectedIndex = 0;
            listTabsChange();
        }
        private void Star_KeyTipAccessed(object sender, KeyTipAccessedEventArgs e)
        {
            ListTabs.SelectedIndex = 1;
            listTabsChange();
        }
        private void AccountCircle_KeyTipAccessed(object sender, KeyTipAccessedEventArgs e)
        {
            ListTabs.SelectedIndex = 2;
            listTabsChange();
        }
        private void btn_FontSettings_KeyTipAccessed(object sender, KeyTipAccessedEventArgs e)
        {
            ButtonAutomationPeer peer = new ButtonAutomationPeer(btn_FontSettings);
            IInvokeProvider invokeProv = peer.GetPattern(PatternInterface.Invoke) as IInvokeProvider;
            invokeProv.Invoke();
        }
        private void btn_MenusList_KeyTipAccessed(object sender, KeyTipAccessedEventArgs e)
        {
            ButtonAutomationPeer peer = new ButtonAutomationPeer(btn_MenusList);
            IInvokeProvider invokeProv = peer.GetPattern(PatternInterface.Invoke) as IInvokeProvider;
            invokeProv.Invoke();
        }
        private void btnListTxtSearch_Click(object sender, RoutedEventArgs e)
        {
            if (DownloadMangment.DownloadPlayer != null)
                DownloadMangment.DownloadPlayer.Stop();

            // Opens the history popup and fills it with the ten newest type "1" search texts,
            // highest id first.
            PopupTxtSearch.IsOpen = true;

            var list = new SqliteDContextServiceUser().user_search_text.Where(x => x.type == "1").OrderByDescending(x => x.user_search_text_id).Take(10);
            ListSearchWords.ItemsSource = list.ToList();
        }
        /// <summary>
        /// The player is stopped on every key press in the search box, not only on Enter.
        /// </summary>
        private void txtSearch_KeyDown(object sender, KeyEventArgs e)
        {
            if (DownloadMangment.DownloadPlayer != null)
                DownloadMangment.DownloadPlayer.Stop();

            if (e.Key == Key.Enter)
            {
                if (string.IsNullOrWhiteSpace(txtSearch.Text) || txtSearch.Text.Length < 3)
                {
                    btnSearch_Click(sender, e);
                    return;
                }
                // Like btnSearch_Click, this opens the left drawer first, but it does not close
                // the history popup.
                if (!HomePage.DrawerHostBodyCode.IsLeftDrawerOpen)
                {
                    HomePage.DrawerHostBodyCode.IsLeftDrawerOpen = true;
                    QuranView.frameBodyCode.Navigate(new QuranView1());
                }


                // Empty and short text is handled above by the search button's own checks.
                SearchTextAsync();

            }
        }
    }
}
