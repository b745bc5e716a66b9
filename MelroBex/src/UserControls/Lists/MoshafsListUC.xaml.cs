/*
 * Shows the Mushaf editions as a list. The list is filled from the active editions in the content
 * database, and each edition is marked downloaded when the user database has a download row for
 * it; the download button starts, cancels or resets that edition's download. Picking a downloaded
 * edition calls changMoshaf, which maps the current ayah and page into the new edition, chooses a
 * reciter, refreshes the active home page view and then saves the edition, page and reciter to two
 * user settings. App.QuranSetting is the shared state that every step reads and writes. The static
 * first-run flags make the first selection restore the edition and page that SaveMoshafPageID
 * saved earlier.
 */
using MelroBex.Models;
using MelroBex.Services;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using MelroBex.Sqlite.Engine;
using MelroBex.Sqlite.DataModel;
using MelroBex.Sqlite.UserEngine;
using MelroBex.Views;
using MelroBex.Views.Home;
using static MelroBex.Views.Home.HomePage;

namespace MelroBex.UserControls.Lists;
/// <summary>
/// Interaction logic for MoshafsListUC.xaml
/// </summary>
public partial class MoshafsListUC : UserControl
{
    /// <summary>
    /// Content database; editions (masahef), ayah rows, ayah_madina mapping rows and audio_reciters
    /// are read from it.
    /// </summary>
    SqliteDContextService sqliteDContext = new SqliteDContextService();
    /// <summary>
    /// User database, holding download rows, settings, highlights and markerRectangles.
    /// BtnDownload_Click and SaveMoshafPageID replace this instance with a new one, so later reads
    /// in changMoshaf go through the most recent instance.
    /// </summary>
    SqliteDContextServiceUser sqliteDContextUser = new SqliteDContextServiceUser();
    /// <summary>
    /// Item source of lstMoshaf, in the order BindData adds editions; the fixed id-to-index mapping
    /// in lstMoshaf_SelectionChanged depends on that order.
    /// </summary>
    public ObservableCollection<DownloadModelMoshaf> MasahefListView = new ObservableCollection<DownloadModelMoshaf>();
    public MoshafsListUC()
    {
        InitializeComponent();
        // BindData appends to MasahefListView without clearing it, so a second call would list
        // every edition twice.
        BindData();
    }
    /// <summary>
    /// Static, so it is shared by every instance. While it is false, changMoshaf takes the saved
    /// reciter unconditionally and then sets it; after that the saved reciter is used only when its
    /// rewaya matches the new edition.
    /// </summary>
    public static bool fristRunRiceter=false;
    public void BindData()
    {
        var _Masahef = sqliteDContext.masahef.Where(x=>x.is_active==1).ToList();

        var _MasahefDw =sqliteDContextUser.masahef_download.ToList();

        foreach (var item in _Masahef)
        {
            // The title is the localized resource string keyed by short_name;
            // ResourceManager.GetString returns null when no resource has that key.
            item.Title = MelroBex.Properties.Resources.ResourceManager.GetString(item.short_name);
            masahef_download _MasahefDw_findOne = _MasahefDw.Where(x => x.masahef_id == item.masahef_id).FirstOrDefault();
            // An edition counts as downloaded exactly when a masahef_download row with its id
            // exists. That one flag drives IsEnable, IsDownloaded, which of the download and read
            // markers is visible, and IsInProgress.
            bool IsEnable = false;
            if (_MasahefDw_findOne != null)
            {
                IsEnable = true;
            }
            //add to ObservableCollection
            MasahefListView.Add(new DownloadModelMoshaf()
            {
                Masahef = item,
                IsCheck = false,
                IsEnable = IsEnable ,
                IsDownloaded = IsEnable,
                StatusDownloaded = IsEnable ? Visibility.Collapsed : Visibility.Visible,
                StatusRead = IsEnable ? Visibility.Visible : Visibility.Collapsed,
                IsInProgress = IsEnable ? false : true,
                Status = DownloadStatus.waiting,
                DownloadPercentage = 0,
                TotalSize = item.size.ToString(),
                DownloadMoshafOperation = new DownloadMoshafOperation()
            });
        }
        lstMoshaf.ItemsSource = MasahefListView;
        // The count shown equals the number of active editions, because every one of them gets a
        // row.
        txtTotalMoshaf.Text = lstMoshaf.Items.Count.ToString();
    }

    private void txtSearchMoshaf_TextChanged(object sender, TextChangedEventArgs e)
    {
        try
        {
            var searched = sqliteDContext.masahef.Where(x=>x.is_active == 1 && x.Title.ToLower().Contains(txtSearchMoshaf.Text.ToLower())).ToList();
        }
        catch (Exception)
        {
        }
    }
    /// <summary>
    /// The first selection restores the saved edition and page instead of switching. Later
    /// selections switch to the picked edition only if it is downloaded.
    /// </summary>
    private void lstMoshaf_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (QuranView1.fristRun == false)
        {
            // Set before SelectedIndex is assigned, so the SelectionChanged that the assignment
            // raises (when it changes the selection) takes the else branch and runs changMoshaf
            // for the restored edition.
            QuranView1.fristRun = true;
            // In this setting row, type holds the page and setting_value holds the edition id,
            // which is the layout SaveMoshafPageID writes.
            var setting = new SqliteDContextServiceUser().Settings.Where(d => d.setting_name == "defultMoshafIDPageID").FirstOrDefault();
            App.QuranSetting.PageID = int.Parse(setting.type);
            App.QuranSetting.MoshafID = int.Parse(setting.setting_value);
            // Turns the saved edition id into a list index. Ids up to 4 map to id - 1 (3 becomes
            // 2) and ids 11 and 12 map to id - 7 (11 becomes 4), which relies on the list order
            // from BindData; any other id is looked up in the list.
            if (App.QuranSetting.MoshafID <= 4)
            {
                lstMoshaf.SelectedIndex = (int)App.QuranSetting.MoshafID - 1;
            }
            else if (App.QuranSetting.MoshafID == 11 || App.QuranSetting.MoshafID == 12)
            {
                lstMoshaf.SelectedIndex = (int)App.QuranSetting.MoshafID - 7;
            }
            else
            {
                // When no row has the saved id, IndexOf on the null from FirstOrDefault returns
                // -1, which leaves nothing selected.
                lstMoshaf.SelectedIndex = MasahefListView.IndexOf(MasahefListView.FirstOrDefault(x => x.Masahef.masahef_id == App.QuranSetting.MoshafID));
            }
            App.QuranSetting.SetMoshafLastPage(App.QuranSetting.MoshafID);

            // Shows the spread that starts at the saved page. When SaveMoshafPageID wrote that
            // page it is odd, because even pages are rounded down: 8 is saved as 7, which displays
            // pages 7 and 8.
            FooterUC.DisplayForTwoPages(App.QuranSetting.PageID, App.QuranSetting.PageID + 1);
        }
        else
        {
            if (lstMoshaf.SelectedItem is not DownloadModelMoshaf item)
            {
                return;
            }
            // Editions without a download row cannot be opened, and the selection is ignored.
            if (!item.IsDownloaded)
            {
                return;
            }
            // An ayah of 0 means nothing is selected; it becomes 1 before changMoshaf runs its
            // mapping queries.
            if (App.QuranSetting.AyahSelect == 0)
            {
                App.QuranSetting.AyahSelect = 1;
            }
            changMoshaf(item);

        }
    }
    /// <summary>
    /// Opens the top drawer and queues the edition switch on the UI thread. It then waits about a
    /// second, closes the drawer and saves the new edition, page and reciter with SaveMoshafPageID.
    /// </summary>
    public async void changMoshaf(DownloadModelMoshaf item)
    {
        if (DrawerHostBodyCode is not null)
        {
            DrawerHostBodyCode.IsTopDrawerOpen = true;
        }
        // Dispatcher.InvokeAsync only queues the lambda on the UI thread and returns at once. The
        // Thread.Sleep on the pool thread is what holds back the drawer closing and
        // SaveMoshafPageID for about a second. A return inside the queued lambda ends only that
        // lambda, so the drawer still closes and the settings are still saved with whatever
        // App.QuranSetting holds then.
        await Task.Run(() =>
        {
            Dispatcher.InvokeAsync(() =>
            {
                // The RewayID set here is in effect during SetMoshafLastPage and the ayah mapping.
                // It is replaced by the edition's own rewaya_id before the reciter is chosen.
                switch (item.Masahef.masahef_id)
                {
                    case 4:
                        App.QuranSetting.RewayID = 2;
                        break;
                    case 11:
                        App.QuranSetting.RewayID = 1;
                        break;
                    case 12:
                        App.QuranSetting.RewayID = 5;
                        break;
                    case 16:
                        App.QuranSetting.RewayID = 2;
                        break;
                    case 20:
                        App.QuranSetting.RewayID = 9;
                        break;
                    default:
                        App.QuranSetting.RewayID = 10;
                        break;
                }
                App.QuranSetting.SetMoshafLastPage(item.Masahef.masahef_id);

                // This maps from edition 4 to an edition with a smaller id. The current ayah's row
                // in edition 4 gives its ayaNumberInHafs, and the first of its "|"-separated
                // numbers is looked up in the target edition. For "12|13", ayah 12 of the same
                // sura is used, and its page becomes the current page.
                if (App.QuranSetting.MoshafID == 4 && item.Masahef.masahef_id < 4)
                {
                    if (App.QuranSetting.AyahSelect == 0)
                    {
                        App.QuranSetting.AyahSelect = 1;
                    }
                    var ayah_Select = sqliteDContext.ayah_madina.Where(x => x.ayah_number == App.QuranSetting.AyahSelect && x.surah_id == App.QuranSetting.SuraID && x.Masahef_id == App.QuranSetting.MoshafID).FirstOrDefault();
                    string[] ayaList = ayah_Select.ayaNumberInHafs.Split("|");
                    if (ayaList.Count() == 0)
                    {
                        return;
                    }
                    var page_Hfs = sqliteDContext.ayah_madina.Where(x => x.ayah_number == long.Parse(ayaList[0]) && x.surah_id == App.QuranSetting.SuraID && x.Masahef_id == item.Masahef.masahef_id).FirstOrDefault();
                    if (page_Hfs == null)
                    {
                        return;
                    }
                    App.QuranSetting.AyaID = App.QuranSetting.AyahSelect = page_Hfs.ayah_number;
                    App.QuranSetting.PageID = page_Hfs.page_id;
                }
                // This is the reverse mapping into edition 4. A row matches when its
                // ayaNumberInHafs equals the ayah or lists it among "|"-separated numbers, as in "12|13".
                if(App.QuranSetting.MoshafID != 4 && item.Masahef.masahef_id == 4)
                {
                    // In sura 1 the lookup starts from ayah 2 instead of 1; other suras keep the
                    // selected ayah.
                    if (App.QuranSetting.AyahSelect == 1 && App.QuranSetting.SuraID == 1)
                    {
                        App.QuranSetting.AyahSelect = 2;
                    }
                    // Wrapping both sides in "|" keeps ayah 3 from matching a list such as
                    // "13|14", because "|13|14|" does not contain "|3|".
                    var page_mad = sqliteDContext.ayah_madina.Where(x => (x.ayaNumberInHafs == App.QuranSetting.AyahSelect.ToString() || ("|" + x.ayaNumberInHafs + "|").Contains("|" + App.QuranSetting.AyahSelect + "|")) && x.surah_id == App.QuranSetting.SuraID && x.Masahef_id == item.Masahef.masahef_id).FirstOrDefault();
                    if(page_mad == null)
                    {
                        return;
                    }
                    App.QuranSetting.AyaID = App.QuranSetting.AyahSelect = page_mad.ayah_number;
                    App.QuranSetting.PageID = page_mad.page_id;
                }
                // From here on, MoshafID is the new edition. rewaya_id is nullable, and .Value
                // throws unless it is set, so every edition that can be opened needs a rewaya.
                App.QuranSetting.MoshafID = item.Masahef.masahef_id;
                App.QuranSetting.RewayID = item.Masahef.rewaya_id.Value;
                // This setting holds the reciter id in setting_value and that reciter's rewaya id
                // in type, as written by SaveMoshafPageID.
                var setting = new SqliteDContextServiceUser().Settings.Where(d => d.setting_name == "defultReciterIDRawyaId").FirstOrDefault();    
                if (fristRunRiceter == false)
                {
                    App.QuranSetting.ReciterID = long.Parse(setting.setting_value);
                    fristRunRiceter = true;
                }
                else
                {
                    // The saved reciter is kept only when it belongs to the new rewaya; otherwise
                    // the first audio_reciters row with that rewaya is used.
                    if (App.QuranSetting.RewayID == long.Parse(setting.type))
                    {
                        App.QuranSetting.ReciterID = long.Parse(setting.setting_value);
                    }
                    else
                    {
                        var reciter_id = sqliteDContext.audio_reciters.Where(r => r.rewaya_id == App.QuranSetting.RewayID).FirstOrDefault();
                        App.QuranSetting.ReciterID = reciter_id.audio_reciters_id;
                    }
                }
                // This is read before any view update. In the Ayat branch for editions up to 4, it
                // supplies the page whose first ayah is highlighted, which is the saved page and
                // not the page mapped above.
                var defultMoshafIdPage = new SqliteDContextServiceUser().Settings.Where(d => d.setting_name == "defultMoshafIDPageID").FirstOrDefault();
                if (HomePage.ActivePage == PageType.Ayat && frameRightSideCode is not null)
                {
                    // Reloads RecitersListUC when it is the right frame's content, after ReciterID
                    // and RewayID were set above.
                    if(frameRightSideCode.Content is RecitersListUC)
                    {
                        (frameRightSideCode.Content as RecitersListUC).LoadDateList();
                    }
                    if (App.QuranSetting.MoshafID <= 4)
                    {
                        if (QuranView.frameBodyCode is null)
                        {
                            return;
                        }
                        var ayah = sqliteDContext.ayah.Where(x => x.page_id == int.Parse(defultMoshafIdPage.type)).FirstOrDefault();
                        // The spread starts on an odd page, so an even page such as 6 becomes 5,
                        // giving pages 5 and 6.
                        if(App.QuranSetting.PageID%2==0)
                        {
                            App.QuranSetting.PageID = App.QuranSetting.PageID - 1;
                        }
                        QuranView.frameBodyCode.Navigate(new QuranView1());
                        QuranView1.QuranViewUCCodeLeft.HighliteAya(ayah, null,false);
                    }
                    else if (App.QuranSetting.MoshafID >= 11)
                    {
                        if (App.QuranSetting.AyahSelect == 0)
                        {
                            App.QuranSetting.AyahSelect = App.QuranSetting.AyaID = 1;
                        }
                        // On pages 1 and 2 the ayah is reset to 1 before the marker lookup.
                        if (App.QuranSetting.PageID == 1 || App.QuranSetting.PageID == 2)
                        {
                            App.QuranSetting.AyahSelect = 1;
                        }
                        // For image editions (id 11 and up), the page comes from the type-0 marker
                        // rectangle of the selected ayah. The first highlight on that page then
                        // supplies the ayah. The highlight lookup is dereferenced without a null check.
                        var ayahtInfo = sqliteDContextUser.markerRectangles.OrderBy(a => a.aya_id).Where(x => x.sura_id == App.QuranSetting.SuraID && x.type == 0 && x.aya_id == App.QuranSetting.AyahSelect && x.moshaf_id == App.QuranSetting.MoshafID).FirstOrDefault();
                        if (ayahtInfo == null)
                        {
                            return;
                        }
                        var ayah = sqliteDContextUser.highlights.OrderBy(a => a.aya_id).Where(x => x.sura_id == App.QuranSetting.SuraID && x.page_id == ayahtInfo.page_id && x.moshaf_id == App.QuranSetting.MoshafID).FirstOrDefault();
                        // The page equals ayahtInfo.page_id, because the highlight query filters
                        // on it. The ayah becomes the lowest aya_id highlighted on that page for
                        // the sura.
                        App.QuranSetting.PageID = ayah.page_id;
                        if (App.QuranSetting.MoshafID != 11 && App.QuranSetting.MoshafID != 12 && App.QuranSetting.MoshafID != 19 && App.QuranSetting.MoshafID != 21)
                        {
                            App.QuranSetting.AyaID = App.QuranSetting.AyahSelect = ayah.aya_id;
                        }
                        else
                        {
                            App.QuranSetting.AyaID = App.QuranSetting.AyahSelect = ayah.aya_id;
                        }
                        QuranView.frameBodyCode.Navigate(new QuranView1());
                        // The same odd-page rule applies: page 10 displays 9 and 10.
                        if (ayah.page_id % 2 == 0)
                        {
                            App.QuranSetting.PageID = App.QuranSetting.PageID - 1;
                        }
                        FooterUC.DisplayForTwoPages(App.QuranSetting.PageID, App.QuranSetting.PageID + 1);
                    }
                    // This runs for every edition on the Ayat page, including ids 5 to 10, which
                    // neither branch above handles. Those editions therefore get the footer and
                    // player reset without any navigation.
                    FooterUC.DisplayMoshafTitle(item.Masahef.short_name);
                    FooterUC.DisplayForTwoPages(App.QuranSetting.PageID, App.QuranSetting.PageID + 1);
                    // Resets the player: it is reloaded and hidden, shows play rather than pause,
                    // and has its panel toggle unchecked. The view data is then reloaded for the
                    // chosen reciter.
                    QuranView.PlayerUCCode.Load();
                    QuranView.PlayerUCCode.Visibility = Visibility.Collapsed;
                    QuranView.PlayerUCCode.BtnPlayr.Visibility = Visibility.Visible;
                    QuranView.PlayerUCCode.BtnPause.Visibility = Visibility.Collapsed;
                    if (QuranView.btnOpenPlayerPanalCode.IsChecked != false)
                    {
                        QuranView.btnOpenPlayerPanalCode.IsChecked = false;
                    }
                    QuranView.LoadData(App.QuranSetting.ReciterID);
                }
                if (HomePage.ActivePage == PageType.QuranListPage)
                {
                    if (frameRightSideCode is not null)
                    {
                        if (frameRightSideCode.Content is RecitersListUC)
                        {
                            (frameRightSideCode.Content as RecitersListUC).LoadDateList();
                        }
                        if (App.QuranSetting.MoshafID <= 4)
                        {
                            if (QuranView.frameBodyCode is null)
                            {
                                return;
                            }
                            // The first ayah row of the current page sets SuraID and QuarterID.
                            // The highlight then uses AyahSelect together with that sura.
                            var ayah = sqliteDContext.ayah.Where(x => x.page_id == App.QuranSetting.PageID).FirstOrDefault();
                            App.QuranSetting.SuraID = ayah.surah_id;
                            App.QuranSetting.QuarterID = ayah.quarter_id;
                            QuranView.frameBodyCode.Navigate(new QuranView3());
                            QuranView1.QuranViewUCCodeLeft.HighliteAya(new() {ayah_number= App.QuranSetting.AyahSelect , surah_id= App.QuranSetting.SuraID }, null, false);
                        }
                        if (App.QuranSetting.MoshafID >= 11)
                        {
                            if (QuranView.frameBodyCode is null)
                            {
                                return;
                            }
                            if (App.QuranSetting.AyahSelect == 0)
                            {
                                App.QuranSetting.AyahSelect = App.QuranSetting.AyaID = 1;
                            }
                            // Uses the same marker-then-highlight lookup as the Ayat branch. The
                            // page is not made odd here, because this view shows a single page.
                            var ayahtInfo = sqliteDContextUser.markerRectangles.OrderBy(a => a.aya_id).Where(x => x.sura_id == App.QuranSetting.SuraID && x.type == 0 && x.aya_id == App.QuranSetting.AyahSelect && x.moshaf_id == App.QuranSetting.MoshafID).FirstOrDefault();
                            var ayah = sqliteDContextUser.highlights.OrderBy(a => a.aya_id).Where(x => x.sura_id == App.QuranSetting.SuraID && x.page_id == ayahtInfo.page_id && x.moshaf_id == App.QuranSetting.MoshafID).FirstOrDefault();
                            App.QuranSetting.PageID = ayah.page_id;
                            if (App.QuranSetting.MoshafID != 11 && App.QuranSetting.MoshafID != 12 && App.QuranSetting.MoshafID != 19 && App.QuranSetting.MoshafID != 21)
                            {
                                App.QuranSetting.AyaID = App.QuranSetting.AyahSelect = ayah.aya_id;
                            }
                            else
                            {
                                App.QuranSetting.AyaID = App.QuranSetting.AyahSelect = ayah.aya_id;
                            }
                            QuranView.frameBodyCode.Navigate(new QuranView3());
                            QuranView1.QuranViewUCCodeRight.HighliteAyaImag(ayah, null ,false);
                        }
                        FooterUC.DisplayMoshafTitle(item.Masahef.short_name);
                        // Shows only the current page, whatever its parity.
                        FooterUC.DisplayForOnePage(App.QuranSetting.PageID);
                        QuranView.PlayerUCCode.Load();
                        QuranView.PlayerUCCode.Visibility = Visibility.Collapsed;
                        QuranView.PlayerUCCode.BtnPlayr.Visibility = Visibility.Visible;
                        QuranView.PlayerUCCode.BtnPause.Visibility = Visibility.Collapsed;
                        if (QuranView.btnOpenPlayerPanalCode.IsChecked != false)
                        {
                            QuranView.btnOpenPlayerPanalCode.IsChecked = false;
                        }
                        QuranView.LoadData(App.QuranSetting.ReciterID);
                    }
                }
                else if (HomePage.ActivePage == PageType.Tafseer)
                {
                    // Tafseer and Tarjama only update the footer title and call NextPage; no ayah
                    // mapping drives a navigation for them.
                    FooterUC.DisplayMoshafTitle(item.Masahef.short_name);
                    FooterUC.NextPage();
                }
                else if (HomePage.ActivePage == PageType.Tarjama)
                {
                    FooterUC.DisplayMoshafTitle(item.Masahef.short_name);
                    FooterUC.NextPage();
                }
            });
            Thread.Sleep(1000);
        });
        // The drawer is closed only if it is still open.
        if (DrawerHostBodyCode is not null && DrawerHostBodyCode.IsTopDrawerOpen)
        {
            DrawerHostBodyCode.IsTopDrawerOpen = false;
        }
        SaveMoshafPageID();
    }
    /// <summary>
    /// Writes back the two settings read at startup and in changMoshaf. defultMoshafIDPageID gets
    /// the edition id in setting_value and the page in type; defultReciterIDRawyaId gets the
    /// reciter id in setting_value and the rewaya id in type. A fresh context loads, tracks and
    /// saves these rows.
    /// </summary>
    public void SaveMoshafPageID()
    {
        sqliteDContextUser = new SqliteDContextServiceUser();
        var setting = sqliteDContextUser.Settings.Where(d => d.setting_name == "defultMoshafIDPageID").FirstOrDefault();
        var settingRecitersList = sqliteDContextUser.Settings.Where(d => d.setting_name == "defultReciterIDRawyaId").FirstOrDefault();
        setting.setting_value = App.QuranSetting.MoshafID.ToString();
        settingRecitersList.setting_value = App.QuranSetting.ReciterID.ToString();
        settingRecitersList.type = App.QuranSetting.RewayID.ToString();
        // The stored page is the first page of the spread: 8 is saved as 7, and 7 stays 7.
        long page = (App.QuranSetting.PageID);
        if (page % 2 == 0)
        {
            page--;
        }
        setting.type = page.ToString();
        sqliteDContextUser.Update(setting);
        sqliteDContextUser.Update(settingRecitersList);
        sqliteDContextUser.SaveChanges();
    }
    /// <summary>
    /// Each row's button carries its DownloadModelMoshaf as DataContext. Editions that already have
    /// a download row are left alone. For the rest, every click first deletes that edition's
    /// highlights, markerRectangles and download rows, and only then does the status decide what
    /// happens.
    /// </summary>
    private void BtnDownload_Click(object sender, RoutedEventArgs e)
    {
        sqliteDContextUser = new SqliteDContextServiceUser();
        var btnDow = sender as Button;
        DownloadModelMoshaf MushafListView = btnDow.DataContext as DownloadModelMoshaf;
        {
            var row = sqliteDContextUser.masahef_download.Where(x => x.masahef_id == MushafListView.Masahef.masahef_id).FirstOrDefault();
            if (row is not null)
            {
                return;
            }
            var highlights = sqliteDContextUser.highlights.Where(c => c.moshaf_id == MushafListView.Masahef.masahef_id).ToList();
            var markerRectangles = sqliteDContextUser.markerRectangles.Where(c => c.moshaf_id == MushafListView.Masahef.masahef_id).ToList();
            var masahefDownloaded = sqliteDContextUser.masahef_download.Where(c => c.masahef_id == MushafListView.Masahef.masahef_id).ToList();
            if (highlights is not null)
            {
                sqliteDContextUser.highlights.RemoveRange(highlights);
            }
            if (markerRectangles is not null)
            {
                sqliteDContextUser.markerRectangles.RemoveRange(markerRectangles);
            }
            if (masahefDownloaded is not null)
            {
                sqliteDContextUser.masahef_download.RemoveRange(masahefDownloaded);
            }
            sqliteDContextUser.SaveChanges();
            // Each click moves the status through a cycle. Waiting or failed starts a download,
            // inprogress cancels it and becomes cancled, and cancled returns to waiting at 0
            // percent, so a third click starts the download again.
            if (MushafListView.Status == DownloadStatus.waiting || MushafListView.Status == DownloadStatus.waiting || MushafListView.Status == DownloadStatus.failed)
            {
                // Not awaited, so the click handler returns while the download runs.
                _ = Download(MushafListView);
            }
            else if (MushafListView.Status == DownloadStatus.inprogress)
            {
                MushafListView.DownloadMoshafOperation.cts.Cancel();
                MushafListView.Status = DownloadStatus.cancled;
            }
            else if (MushafListView.Status == DownloadStatus.cancled)
            {
                MushafListView.Status = DownloadStatus.waiting;
                MushafListView.DownloadPercentage = 0;
            }
        }
    }
    /// <summary>
    /// Each row has its own DownloadMoshafOperation, created in BindData. If that row's token was
    /// cancelled by an earlier click, a new CancellationTokenSource is made and DownloadContentAsyc
    /// is called with "Canceled". Otherwise the row is added to the operation's DownloadModelMoshaf
    /// list, a new token source is made, and "All" is passed.
    /// </summary>
    private async Task Download(DownloadModelMoshaf downloadModel)
    {
        if (downloadModel.DownloadMoshafOperation.cts.IsCancellationRequested)
        {
            downloadModel.DownloadMoshafOperation.cts = new CancellationTokenSource();
            await downloadModel.DownloadMoshafOperation.DownloadContentAsyc("Canceled");
        }
        else
        {
            downloadModel.DownloadMoshafOperation.DownloadModelMoshaf.Add(downloadModel);
            downloadModel.DownloadMoshafOperation.cts = new CancellationTokenSource();
            await downloadModel.DownloadMoshafOperation.DownloadContentAsyc("All");
        }
    }
}
