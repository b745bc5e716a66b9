/*
 * Shows the user's saved page mark (a user_fasil row for the current mushaf) and the user's
 * favorite verses for the current rewaya, grouped by sura, in a side panel. The constructor fills
 * the mark panel, then builds SuraWithAyasList and binds it to Lst_QuranReways. Verse rows get
 * their ayah data only when a sura's expander opens. Clicking the mark or a favorite either calls
 * surahListUC.FillView (MoshafID up to 4) or sets App.QuranSetting and navigates to a new
 * QuranView1 before highlighting; showSuraPage then rewrites the header. Deletions go through the
 * user context and also update static controls on other views.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using MelroBex.Core.Helpers;
using MelroBex.Models;
using MelroBex.Properties;
using MelroBex.Sqlite.DataModel;
using MelroBex.Sqlite.Engine;
using MelroBex.Sqlite.UserEngine;
using MelroBex.Views;
using MelroBex.Views.Home;
using static MelroBex.Views.QuranView1;
using Svg;

namespace MelroBex.UserControls.Lists
{
    /// <summary>
    /// Interaction logic for UserFasailListUC.xaml
    /// </summary>
    public partial class UserFasailListUC : UserControl
    {
        /// <summary>
        /// Context for ayah, ayah_madina and sura_translations lookups; ExpandRawayaList_Expanded
        /// creates its own contexts instead of using this field.
        /// </summary>
        SqliteDContextService sqliteDContext = new SqliteDContextService();
        /// <summary>
        /// User context: read for user_fasil, user_favorites and highlights, and the only context
        /// written to, by the two delete handlers.
        /// </summary>
        SqliteDContextServiceUser sqliteDContextUser = new SqliteDContextServiceUser();
        /// <summary>
        /// One entry per sura that has favorites, in sura order; rebuilt from scratch by
        /// LoadFaviert and used as the ItemsSource of Lst_QuranReways.
        /// </summary>
        public ObservableCollection<SuraWithAyas> SuraWithAyasList = [];
        /// <summary>
        /// A private SurahListUC instance that this control only uses to call FillView when opening
        /// a verse.
        /// </summary>
        SurahListUC surahListUC = new();
        public UserFasailListUC()
        {
            // Must run before Fasil and LoadFaviert, which write to the named controls created
            // here.
            InitializeComponent();
            Fasil();
            LoadFaviert();
        }
        /// <summary>
        /// Fills the mark panel from the first user_fasil row for App.QuranSetting.MoshafID, or
        /// hides the panel when there is none.
        /// </summary>
        public void Fasil()
        {
            var GetFasilInfo = sqliteDContextUser.user_fasil.Where(g => g.mashaf_id == App.QuranSetting.MoshafID).FirstOrDefault();
            if (GetFasilInfo == null)
            {
                Grd_Fasil.Visibility = Visibility.Collapsed;
                // The mark radio buttons on both static page views are cleared, the same state
                // btn_deleteFasil leaves.
                QuranViewUCCodeRight.RdbtnMuMarkOnPage.IsChecked = false;
                QuranViewUCCodeLeft.RdbtnMuMarkOnPage.IsChecked = false;
                return;
            }
            // Looks for the exact marked verse by page, sura and number; if that fails, the next
            // query takes the first ayah the table returns for the page.
            var ayah = sqliteDContext.ayah.Where(a => a.page_id == GetFasilInfo.page_id && a.surah_id == GetFasilInfo.surah_id && a.ayah_number == GetFasilInfo.ayah_number).FirstOrDefault();
            if (ayah == null)
            {
                ayah = sqliteDContext.ayah.Where(a => a.page_id == GetFasilInfo.page_id).FirstOrDefault();
            }
            var sura =  sqliteDContext.sura_translations.Where(s => s.sura_id == GetFasilInfo.surah_id && s.language_id == QuranView.Language_Defult).FirstOrDefault();
            // With no name in QuranView.Language_Defult, language_id 1 is used when the resource
            // FlowDirection is "RightToLeft", otherwise 4.
            if (sura == null)
            {
                //Language is Arabic
                if (Properties.Resources.FlowDirection == "RightToLeft")
                {
                    sura = sqliteDContext.sura_translations.Where(s => s.sura_id == GetFasilInfo.surah_id && s.language_id == 1).FirstOrDefault();
                }
                //Language is English
                else
                {
                    sura = sqliteDContext.sura_translations.Where(s => s.sura_id == GetFasilInfo.surah_id && s.language_id == 4).FirstOrDefault();
                }
            }
            txtSurahName.Text = sura.name;
            txtPageNumber.Text = ayah.page_id.ToString();
            // The verse text is followed by a space and its number in Arabic-Indic digits, e.g.
            // verse 12 gives "... ١٢".
            txtAyahText.Text = ayah.uthmani_text + " " + GetArabicNumber(ayah.ayah_number.ToString());
            Grd_Fasil.Visibility = Visibility.Visible;
        }
        
        /// <summary>
        /// Groups favorites by sura in a single pass. The query sorts by sura then verse, so each
        /// sura's favorites arrive together and a change of sura id closes the current group.
        /// Example: favorites (2,5), (2,7), (3,1) give a sura 2 group with two rows and a sura 3
        /// group with one.
        /// </summary>
        public void LoadFaviert()
        {
            //Clear All
            SuraWithAyasList.Clear();
            var get = sqliteDContextUser.user_favorites
                .OrderBy(o => o.favorite_sura_id).ThenBy(x => x.favorite_ayah_id)
                .Where(f => f.Rawaya_id == App.QuranSetting.RewayID).ToList();
            if (get == null)
            {
                return;
            }
            // With no favorites the list stays cleared and ItemsSource is not reassigned.
            if (get.Count == 0)
            {
                return;
            }
            // Starts with Surah null, so the first favorite always opens a new group.
            SuraWithAyas surawithayas = new SuraWithAyas();
            foreach (var item in get)
            {
                // The name lookup runs for every favorite, but its result is only used when the
                // favorite starts a new group.
                var sura = sqliteDContext.sura_translations.Where(s => s.sura_id == item.favorite_sura_id && s.language_id == QuranView.Language_Defult).FirstOrDefault();
                // If Trans is not found use english instead
                if (sura == null)
                {
                    //Language is Arabic
                    if (Properties.Resources.FlowDirection == "RightToLeft")
                    {
                        sura = sqliteDContext.sura_translations.Where(s => s.sura_id == item.favorite_sura_id && s.language_id == 1).FirstOrDefault();
                    }
                    //Language is English
                    else
                    {
                        sura = sqliteDContext.sura_translations.Where(s => s.sura_id == item.favorite_sura_id && s.language_id == 4).FirstOrDefault();
                    }
                }
                if (surawithayas.Surah == null || surawithayas.Surah.sura_id != item.favorite_sura_id)
                {
                    //If current status vaiabel already content an item
                    if (surawithayas.AyahList != null && surawithayas.AyahList.Count > 0)
                    {
                        //Save was created sura in list
                        SuraWithAyasList.Add(surawithayas);
                    }
                    //Create new surawithtayas
                    surawithayas = new SuraWithAyas();
                    surawithayas.AyahList = new ObservableCollection<AyaWithData>();
                    // Strips every parenthesized part, shortest match each time, e.g. "A (B) C"
                    // becomes "A  C". This changes the name on the loaded entity itself.
                    sura.name = Regex.Replace(sura.name, @"\(.*?\)", string.Empty);
                    surawithayas.Surah = sura;
                }
                //Add ayah in surawithayas AyahList
                surawithayas.AyahList.Add(new AyaWithData() { UserFavorites = item });
            }
            //Save what was create from last surawithayas List item
            if (surawithayas.AyahList.Count > 0)
            {
                // Flushes the last group, which the loop never adds because no later sura change
                // closes it.
                SuraWithAyasList.Add(surawithayas);
            }
            // Assigned after the list is complete; later changes to the ObservableCollection still
            // reach the bound list.
            Lst_QuranReways.ItemsSource = SuraWithAyasList;
        }

        /// <summary>
        /// Fills AyaWithData.Ayah for every row of the expanded sura, then binds the rows to the
        /// expander's ListBox. For MoshafID 4 the favorite's number goes through ayah_madina;
        /// otherwise the ayah table is queried directly by sura and verse number.
        /// </summary>
        private void ExpandRawayaList_Expanded(object sender, RoutedEventArgs e)
        {
            var exp = sender as Expander;
            var surawithayas = exp.DataContext as SuraWithAyas;
            if (surawithayas == null)
            {
                return;
            }
            foreach (var ayaWithData in surawithayas.AyahList)
            {
                if (App.QuranSetting.MoshafID == 4)
                {
                    // A new context per row, shadowing the field of the same name.
                    SqliteDContextService sqliteDContext = new SqliteDContextService();
                    //Get Madina Aya From database
                    var ayaMadina = sqliteDContext.ayah_madina.Where(x => x.ayah_number == ayaWithData.UserFavorites.favorite_ayah_id && x.surah_id == ayaWithData.UserFavorites.favorite_sura_id && x.Masahef_id == App.QuranSetting.MoshafID).FirstOrDefault();
                    if (ayaMadina == null)
                    {
                        continue;
                    }
                    // ayaNumberInHafs holds pipe-separated numbers; only the first is used, e.g.
                    // "5|6" looks up verse 5. A non-numeric first entry makes long.Parse throw.
                    string[] ayaList = ayaMadina.ayaNumberInHafs.Split("|");
                    if (ayaList.Count() == 0)
                    {
                        return;
                    }
                    //Get Aya From database
                    var Ayah = sqliteDContext.ayah.Where(x => x.ayah_number == long.Parse(ayaList[0])
                        && x.surah_id == ayaWithData.UserFavorites.favorite_sura_id).FirstOrDefault();
                    if (Ayah != null)
                    {
                        ayaWithData.Ayah = Ayah;
                    }
                }
                else
                {
                    // Direct lookup by sura and verse number, again with a fresh context for each
                    // row.
                    var Ayah = new SqliteDContextService().ayah.Where(s => s.surah_id == ayaWithData.UserFavorites.favorite_sura_id && s.ayah_number == ayaWithData.UserFavorites.favorite_ayah_id).FirstOrDefault();
                    if (Ayah != null)
                    {
                        ayaWithData.Ayah = Ayah;
                    }
                }
            }
            // The expander's Content is taken to be the ListBox; it is bound only after both
            // loops, so rows are created with Ayah and its numbered text already set.
            var lba = (exp.Content) as ListBox;
            foreach (var ayaWithData in surawithayas.AyahList)
            {
                if (ayaWithData.Ayah == null)
                {
                    continue;
                }
                //Get Uthmani Text
                ayaWithData.Ayah.uthmani_text = ayaWithData.Ayah.uthmani_text + " " + GetArabicNumber(ayaWithData.Ayah.ayah_number.ToString());
            }
            lba.ItemsSource = surawithayas.AyahList;
        }

        /// <summary>
        /// Opens the saved mark. It starts from the first ayah of the mark's page, not from the
        /// marked verse itself. Afterwards showSuraPage builds the header from
        /// App.QuranSetting.SuraID and PageID.
        /// </summary>
        private void GrdFasil_MouseDown(object sender, MouseButtonEventArgs e)
        {
            var GetFasilInfo = sqliteDContextUser.user_fasil.Where(g => g.mashaf_id == App.QuranSetting.MoshafID).FirstOrDefault();
            if (GetFasilInfo == null)
            {
                return;
            }
            var get = sqliteDContext.ayah.Where(s => s.page_id == GetFasilInfo.page_id).FirstOrDefault();
            //Get Madina Aya From database if Port Asli
            if (App.QuranSetting.MoshafID <= 4)
            {
                //Get Madina Aya From database
                if (App.QuranSetting.MoshafID == 4)
                {
                    // Finds the edition 4 verse whose ayaNumberInHafs is the number or contains it
                    // between pipes. Wrapping both sides in pipes keeps 6 from matching "16":
                    // "|5|6|" contains "|6|", but "|16|" does not.
                    var ayaMadina = (from x in sqliteDContext.ayah_madina
                                     where (x.ayaNumberInHafs == get.ayah_number.ToString()? true : ("|" + x.ayaNumberInHafs + "|").Contains("|" + get.ayah_number + "|"))
                                     && x.surah_id == get.surah_id
                                     && x.Masahef_id == App.QuranSetting.MoshafID
                                     select x).FirstOrDefault();
                    // With no edition 4 verse for it, or no verse of that number, nothing opens.
                    if (ayaMadina == null)
                    {
                        return;
                    }
                    get = sqliteDContext.ayah.Where(x => x.ayah_number == ayaMadina.ayah_number
                        && x.surah_id == ayaMadina.surah_id).FirstOrDefault();
                    if (get == null)
                    {
                        return;
                    }
                    // Replaces the page number on the loaded entity in memory with the edition 4
                    // page; this method never saves it.
                    get.page_id = ayaMadina.page_id;
                }
                //Update Quran and header
                surahListUC.FillView(get);
            }
            else
            {
                // Mushafs above 4 locate the verse through the user's highlights record for the
                // marked sura, verse and mushaf.
                var getFasil = sqliteDContextUser.highlights.Where(x => x.sura_id == GetFasilInfo.surah_id && x.aya_id == GetFasilInfo.ayah_number && x.moshaf_id == App.QuranSetting.MoshafID).FirstOrDefault();
                App.QuranSetting.PageID = getFasil.page_id;
                App.QuranSetting.AyahSelect = getFasil.aya_id;
                App.QuranSetting.SuraID = getFasil.sura_id;

                // The three settings are assigned before the new QuranView1 is created and
                // navigated to, and the highlight is drawn on the right page view after that.
                QuranView.frameBodyCode.Navigate(new QuranView1());
                QuranViewUCCodeRight.HighliteAyaImag(getFasil);
            }
            showSuraPage();
        }

        /// <summary>
        /// Opens a favorite verse. It relies on item.Ayah, which ExpandRawayaList_Expanded fills.
        /// For MoshafID up to 4 with RewayID 2 it applies the same pipe-delimited ayah_madina
        /// mapping as GrdFasil_MouseDown. Other MoshafID values up to 4 pass item.Ayah straight to
        /// FillView. Higher MoshafID values go through the highlights record.
        /// </summary>
        private void BtnAyaText_Click(object sender, RoutedEventArgs e)
        {
            var btn = sender as Button;
            var item = btn.DataContext as AyaWithData;
            if (item == null)
            {
                return;
            }
            if (App.QuranSetting.MoshafID <= 4)
            {
                if (App.QuranSetting.RewayID == 2)
                {
                    //Get Madina Aya From database
                    var ayaMadina = sqliteDContext.ayah_madina.Where(x => (x.ayaNumberInHafs == item.Ayah.ayah_number.ToString()? true: ("|" + x.ayaNumberInHafs + "|").Contains("|" + item.Ayah.ayah_number + "|")) && x.surah_id == item.Ayah.surah_id && x.Masahef_id == App.QuranSetting.MoshafID).FirstOrDefault();
                    // With no rewaya 2 verse for it, or no verse of that number, nothing opens.
                    if (ayaMadina == null)
                    {
                        return;
                    }
                    var get = sqliteDContext.ayah.Where(x => x.ayah_number == ayaMadina.ayah_number
                        && x.surah_id == ayaMadina.surah_id).FirstOrDefault();
                    if (get == null)
                    {
                        return;
                    }
                    get.page_id = ayaMadina.page_id;
                    surahListUC.FillView(get);
                }
                else
                {
                    surahListUC.FillView(item.Ayah);
                }

            }
            else
            {
                var getFasil = sqliteDContextUser.highlights.Where(x => x.sura_id == item.UserFavorites.favorite_sura_id && x.aya_id == item.UserFavorites.favorite_ayah_id && x.moshaf_id == App.QuranSetting.MoshafID).FirstOrDefault();
                App.QuranSetting.PageID = getFasil.page_id;
                App.QuranSetting.AyahSelect = getFasil.aya_id;
                App.QuranSetting.SuraID = getFasil.sura_id;
                QuranView.frameBodyCode.Navigate(new QuranView1());
                QuranViewUCCodeRight.HighliteAyaImag(getFasil);
            }

            showSuraPage();
        }
        /// <summary>
        /// Writes "name / Page ( n ) " to the static header using App.QuranSetting.SuraID and
        /// PageID. It uses the same language fallback as Fasil and strips parentheses, e.g. "A (B)"
        /// on page 12 gives "A  / &lt;Page&gt; ( 12 ) ".
        /// </summary>
        private void showSuraPage()
        {
            var sura = sqliteDContext.sura_translations.Where(s => s.sura_id == App.QuranSetting.SuraID && s.language_id == QuranView.Language_Defult).FirstOrDefault();
            // If Trans is not found use english instead
            if (sura == null)
            {
                //Language is Arabic
                if (Properties.Resources.FlowDirection == "RightToLeft")
                {
                    sura = sqliteDContext.sura_translations.Where(s => s.sura_id == App.QuranSetting.SuraID && s.language_id == 1).FirstOrDefault();
                }
                //Language is English
                else
                {
                    sura = sqliteDContext.sura_translations.Where(s => s.sura_id == App.QuranSetting.SuraID && s.language_id == 4).FirstOrDefault();
                }
            }
            if (String.IsNullOrEmpty(sura.name))
            {
                sura.name = Regex.Replace(sura.name, @"\(.*?\)", string.Empty);
            }
            else
            {
                sura.name = Regex.Replace(sura.name, @"\(.*?\)", string.Empty); ;
            }
            HeaderUC.txtSuraname.Text = sura.name + " / " + Properties.Resources.Page + " ( " + App.QuranSetting.PageID.ToString() + " ) ";
        }
        /// <summary>
        /// Deletes one favorite. It removes the row from the user database, clears its rectangle on
        /// the visible page view or reloads the list page, and removes the row from its sura group.
        /// It then shows a message and finally rebuilds the whole list with LoadFaviert, which
        /// drops any group left empty.
        /// </summary>
        private void BtnDeleteFavorit_Click(object sender, RoutedEventArgs e)
        {
            var btn = sender as Button;
            var item = btn.DataContext as AyaWithData;
            if (item == null)
            {
                return;
            }
            // Fetched again by Id through the user context, so Remove acts on a row that context
            // tracks.
            Sqlite.DataModel.user_favorites userFav = sqliteDContextUser.user_favorites.Where(s => s.Id == item.UserFavorites.Id).FirstOrDefault();
            if (userFav == null)
            {
                return;
            }
            //Remove item
            sqliteDContextUser.user_favorites.Remove(userFav);
            // Committed before any view updates, so the LoadFaviert call at the end no longer sees
            // the row.
            sqliteDContextUser.SaveChanges();
            //Remove Rectangle From Fav
            if (HomePage.ActivePage == HomePage.PageType.Quran)
            {
                //Right Page
                if (userFav.favorite_page_id % 2 != 0)
                {
                    QuranViewUCCodeRight.HighliteAya(new ayah()
                    {
                        ayah_number = userFav.favorite_ayah_id,
                        page_id = userFav.favorite_page_id,
                        surah_id = userFav.favorite_sura_id,
                    }, userFav, true);
                }
                //Left Page
                else
                {
                    QuranViewUCCodeLeft.HighliteAya(new ayah()
                    {
                        ayah_number = userFav.favorite_ayah_id,
                        page_id = userFav.favorite_page_id,
                        surah_id = userFav.favorite_sura_id,
                    }, userFav, true);
                }
            }
            // On the list, tafseer or translation pages, the shared QuranView instance is shown
            // again with a new QuranView3 for the current page and verse.
            if (HomePage.ActivePage == HomePage.PageType.QuranListPage || HomePage.ActivePage == HomePage.PageType.Tafseer || HomePage.ActivePage == HomePage.PageType.Tarjama)
            {
                HomePage.ActivePage = HomePage.PageType.QuranListPage;
                QuranView qurView = Singleton<QuranView>.Instance;
                HomePage.frameBodyCode.Navigate(qurView);
                qurView.frameBodyXaml.Navigate(new QuranView3(App.QuranSetting.PageID, App.QuranSetting.AyahSelect, 2));
            }
            foreach (var item2 in SuraWithAyasList)
            {
                if (item2.Surah.sura_id == userFav.favorite_sura_id)
                {
                    AyaWithData aya = null;
                    foreach (var item3 in item2.AyahList)
                    {
                        // A reference comparison; it only matches when the row holds the same
                        // instance that the query above returned.
                        if (item3.UserFavorites == userFav)
                        {
                            aya = item3;
                        }
                    }
                    if (aya != null)
                    {
                        item2.AyahList.Remove(aya);
                    }
                    // Walks up from the clicked button to the enclosing ListBox named "Lst_Suras"
                    // and rebinds it to the trimmed group.
                    ListBox Lst_Suras = FindParent<ListBox>(btn, "Lst_Suras");
                    if (Lst_Suras != null)
                    {
                        Lst_Suras.ItemsSource = item2.AyahList;
                    }
                }
            }
            // For right-to-left resources the message box is right-aligned with RTL reading order.
            if (Properties.Resources.FlowDirection == "RightToLeft")
            {
                MessageBox.Show(Properties.Resources.DoneDeletePageFavor, Properties.Resources.Delete, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
            }
            else
            {
                MessageBox.Show(Properties.Resources.DoneDeletePageFavor, Properties.Resources.Delete, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK);
            }
            LoadFaviert();
        }
        /// <summary>
        /// Climbs the visual tree from child's parent until an element has the given Name and is a
        /// T. It returns null for a null child or when the root is reached without a match.
        /// </summary>
        private static T FindParent<T>(DependencyObject child, string parentName) where T : DependencyObject
        {
            if (child == null)
                return null;
            T parent = null;
            DependencyObject CurParent = VisualTreeHelper.GetParent(child);
            while (CurParent != null)
            {
                FrameworkElement CurFramworkElement = CurParent as FrameworkElement;
                if (CurFramworkElement.Name == parentName && CurFramworkElement is T)
                {
                    parent = (T)CurParent;
                    break;
                }
                else
                {
                    CurParent = VisualTreeHelper.GetParent(CurParent);
                }
            }
            return parent;
        }
        /// <summary>
        /// Recursively returns the nearest visual ancestor of type T, or null when the tree's root
        /// is passed.
        /// </summary>
        public static T FindVisualParent<T>(DependencyObject child) where T : DependencyObject
        {
            // get parent item
            DependencyObject parentObject = VisualTreeHelper.GetParent(child);
            if (parentObject == null) return null;
            T parent = parentObject as T;
            if (parent != null)
                return parent;
            return FindVisualParent<T>(parentObject);
        }
        /// <summary>
        /// Depth-first search of visual descendants for a T. With an empty or null name, the first
        /// T found is returned. With a name, a T whose name differs is skipped and its own children
        /// are not searched. Returns null when nothing matches.
        /// </summary>
        public static T FindChild<T>(DependencyObject parent, string childName)
where T : DependencyObject
        {
            // Confirm parent and childName are valid. 
            if (parent == null) return null;

            T foundChild = null;

            int childrenCount = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < childrenCount; i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                // If the child is not of the request child type child
                T childType = child as T;
                if (childType == null)
                {
                    // recursively drill down the tree
                    foundChild = FindChild<T>(child, childName);

                    // If the child is found, break so we do not overwrite the found child. 
                    if (foundChild != null) break;
                }
                else if (!string.IsNullOrEmpty(childName))
                {
                    var frameworkElement = child as FrameworkElement;
                    // If the child's name is set for search
                    if (frameworkElement != null && frameworkElement.Name == childName)
                    {
                        // if the child's name is of the request name
                        foundChild = (T)child;
                        break;
                    }
                }
                else
                {
                    // child element found.
                    foundChild = (T)child;
                    break;
                }
            }

            return foundChild;
        }

        /// <summary>
        /// Removes the current mushaf's user_fasil row, saves, and leaves the panel and both page
        /// views' mark radio buttons in the same state Fasil sets when no mark exists.
        /// </summary>
        private void btn_deleteFasil( object sender, RoutedEventArgs e)
        {
            var GetFasilInfo = sqliteDContextUser.user_fasil.Where(u=>u.mashaf_id ==  App.QuranSetting.MoshafID).FirstOrDefault();
            if (GetFasilInfo == null)
            {
                return;
            }
            sqliteDContextUser.user_fasil.Remove(GetFasilInfo);
            sqliteDContextUser.SaveChanges();
            Grd_Fasil.Visibility = Visibility.Collapsed;
            QuranViewUCCodeRight.RdbtnMuMarkOnPage.IsChecked = false;
            QuranViewUCCodeLeft.RdbtnMuMarkOnPage.IsChecked = false;
        }
        /// <summary>
        /// Closes the home page's right drawer and deselects the header star icon, only if the
        /// drawer is open.
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            if (HomePage.DrawerHostBodyCode.IsRightDrawerOpen == true)
            {
                HomePage.DrawerHostBodyCode.IsRightDrawerOpen = false;
                HeaderUC.starIcon.IsSelected = false;
            }
        }

        /// <summary>
        /// Each wheel notch scrolls three lines: down for a negative Delta, up otherwise. The down
        /// branch returns before e.Handled is set, so that event keeps routing; the up branch marks
        /// it handled.
        /// </summary>
        private void ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            var scrollViewer = sender as ScrollViewer;
            if (e.Delta < 0)
            {
                scrollViewer!.LineDown();
                scrollViewer!.LineDown();
                scrollViewer!.LineDown();
                double totalScrollChange = scrollViewer.ContentVerticalOffset;
                double maximumHeight = scrollViewer.ScrollableHeight;
                double remainingScrollAmount = maximumHeight - 20;
                return;
            }
            else
            {
                scrollViewer!.LineUp();
                scrollViewer!.LineUp();
                scrollViewer!.LineUp();
                double totalScrollChange = scrollViewer.ContentVerticalOffset;
            }
            e.Handled = true;
        }

        /// <summary>
        /// Returns at once for horizontal scroll bars; for vertical ones it only reads the bar's
        /// values into locals and changes nothing.
        /// </summary>
        private void ScrollViewer_Scroll(object sender, ScrollEventArgs e)
        {
            ScrollBar scrollbar = e.OriginalSource as ScrollBar;
            if (scrollbar.Orientation == Orientation.Horizontal)
            {
                return;
            }
            double currentVertOffset = scrollbar.Value;
            double maxVertOffset = scrollbar.Maximum;
            double currentHorizOffset = scrollbar.Value;
            double minHorizOffset = scrollbar.Minimum;
        }

        //I created this methods for see all types Number and Replace Number type
        private string GetArabicNumber(string englishNumber)
        {
            englishNumber = englishNumber.Replace("0", "٠");
            englishNumber = englishNumber.Replace("1", "١");
            englishNumber = englishNumber.Replace("2", "٢");
            englishNumber = englishNumber.Replace("3", "٣");
            englishNumber = englishNumber.Replace("4", "٤");
            englishNumber = englishNumber.Replace("5", "٥");
            englishNumber = englishNumber.Replace("6", "٦");
            englishNumber = englishNumber.Replace("7", "٧");
            englishNumber = englishNumber.Replace("8", "٨");
            englishNumber = englishNumber.Replace("9", "٩");
            return englishNumber;
        }
    }
}
