/*
 * Shows the user's saved verses for the current rewaya as a list of chapter groups, and lets the
 * user open, delete or play the recording of each save. LoadUserSaves reads saves from the user
 * database, looks up chapter names in the Quran database, and fills the bound collection. Verse
 * rows are only fetched when a group is expanded. Opening a verse and deleting a save both update
 * shared state in App.QuranSetting and other open views. Deletion ends by calling LoadUserSaves
 * again to rebuild the groups.
 */
using MelroBex.Core.Helpers;
using MelroBex.Models;
using MelroBex.Sqlite.DataModel;
using MelroBex.Sqlite.Engine;
using MelroBex.Sqlite.UserEngine;
using MelroBex.UserControls;
using MelroBex.Views;
using MelroBex.Views.Home;
using MelroBex.Views.Popup;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
namespace MelroBex.UserControls.Lists
{
    /// <summary>
    /// Interaction logic for UserSavesListUC.xaml
    /// </summary>
    public partial class UserSavesListUC : UserControl
    {
        /// <summary>
        /// Context for the Quran text database, which holds chapter translations and verses. It
        /// lives as long as the control.
        /// </summary>
        readonly SqliteDContextService sqliteDContext = new();
        /// <summary>
        /// Context for the user database, which holds the saves and highlights. Delete and record
        /// lookups reuse it, so the rows it returns are the ones this control removes.
        /// </summary>
        readonly SqliteDContextServiceUser sqliteDContextUser = new();
        /// <summary>
        /// Bound to Lst_QuranSurah once LoadUserSaves runs. The same instance is always cleared and
        /// refilled, so the list updates without rebinding.
        /// </summary>
        readonly ObservableCollection<SuraWithAyas> SuraWithAyasList = new();
        
        /// <summary>
        /// A private instance used only to call FillView when a verse is opened on the mushaf
        /// layouts with MoshafID of 4 or less.
        /// </summary>
        private readonly SurahListUC surahListUC = new();
        public UserSavesListUC()
        {
            // Must run before LoadUserSaves, which sets ItemsSource on Lst_QuranSurah, an element
            // created here.
            this.InitializeComponent();
            LoadUserSaves();
        }

        /// <summary>
        /// Rebuilds the groups from scratch. It can be called again at any time, and the delete
        /// handler does so.
        /// </summary>
        public void LoadUserSaves()
        {
            // Clearing first matters on the early returns below: the list is already bound, so the
            // view empties rather than showing stale saves.
            SuraWithAyasList.Clear();
            
            // Sorted by chapter and then by verse, so the groups come out in mushaf order. Only
            // saves of the active rewaya are included.
            var deletedItem = sqliteDContextUser.user_saves.OrderBy(s=>s.save_sura_id).ThenBy(x=>x.save_ayah_id).Where(a => a.Rawaya_id == App.QuranSetting.RewayID).ToList();

            if (deletedItem is null)
            { return; }
            if (deletedItem.Count is 0)
            { return; }
            // Holds the group being filled. Each group is added to the list only once the next one
            // starts, or after the loop ends.
            var suraWithAyas = new SuraWithAyas();
             foreach (var item in deletedItem)
             {
                // Looks up the chapter name in the default language first. If there is none, it
                // falls back to language 1 for right-to-left resources and to language 4
                // otherwise.
                var surah2 = sqliteDContext.sura_translations.Where(s => s.sura_id == item.save_sura_id
                                                                    && s.language_id == QuranView.Language_Defult).FirstOrDefault();

                if (surah2 is null)
                {
                    if(Properties.Resources.FlowDirection == "RightToLeft")
                        surah2 = sqliteDContext.sura_translations.Where(s => s.sura_id == item.save_sura_id
                                                                    && s.language_id == 1).FirstOrDefault();
                    else
                        surah2 = sqliteDContext.sura_translations.Where(s => s.sura_id == item.save_sura_id
                                                                    && s.language_id == 4).FirstOrDefault();
                }
                    //Check For surah is created or Not
                    if (suraWithAyas.AyahList is not null && suraWithAyas.AyahList.Count > 0)
                    { 
                        // Every save starts a new group, so each group carries exactly one save.
                        // The group before it is flushed here.
                        SuraWithAyasList.Add(suraWithAyas);
                    }
                    //Create Surah For EmptySurah
                    
                    suraWithAyas = new SuraWithAyas();
                    suraWithAyas.AyahList = new ObservableCollection<AyaWithData>();
                    // Removes any parenthesised text from the name, so "Name (note)" becomes "Name
                    // ". This changes the name on the row object itself.
                    surah2.name = Regex.Replace(surah2.name, @"\(.*?\)", string.Empty);
                    suraWithAyas.Surah = surah2;
                    

                    // Only UserSaves is set here. Ayah stays null until the group is expanded.
                    suraWithAyas.AyahList.Add(new AyaWithData
                    {
                        UserSaves = item
                    });

                
            }
            // Flushes the last group, which the loop never adds.
            if(suraWithAyas.AyahList.Count > 0)
            {
                SuraWithAyasList.Add(suraWithAyas);
            }
            
            Lst_QuranSurah.ItemsSource = SuraWithAyasList;
        }

        /// <summary>
        /// Lazily loads the verse row for every save in the expanded group, then binds the group to
        /// the ListBox inside the expander.
        /// </summary>
        private void ExpandNotes_Expanded(object sender, RoutedEventArgs e)
        {
            var sw = sender as Expander; var surah = sw.DataContext as SuraWithAyas;
            if (surah == null)
            { return; }

            // try getting the ListView.
            var lsts = sw.Content as ListBox;
            // Every lookup below creates its own SqliteDContextService, so these queries do not
            // use the field contexts.
            foreach (var surahWithAyas in surah.AyahList)
            {
                // For rewaya 2, the saved verse number is mapped through ayah_madina for the
                // current mushaf. ayaNumberInHafs may list several numbers joined by "|", and only
                // the first is used.
                if(App.QuranSetting.RewayID == 2)
                {
                    // The ?. makes ayaList null when no matching row exists.
                    var ayas = new
                    {
                        ayaList = new SqliteDContextService().ayah_madina.Where(x => x.ayah_number == surahWithAyas.UserSaves.save_ayah_id
                                                            && x.surah_id == surahWithAyas.UserSaves.save_sura_id
                                                            && x.Masahef_id == App.QuranSetting.MoshafID).FirstOrDefault()?.ayaNumberInHafs.Split("|")
                    };
                    // A save whose verse has no row keeps a null Ayah, and the loop below skips it.
                    if (ayas.ayaList is null)
                    { continue; }

                    // An empty split result stops the whole handler, so later saves stay unloaded
                    // and the ListBox is not rebound.
                    if (ayas.ayaList.Count() is 0)
                    { return; }

                    // This looks the verse up by the mapped number in the saved chapter.
                    var aya = new SqliteDContextService().ayah.Where(x => x.ayah_number == long.Parse(ayas.ayaList[0]) && x.surah_id == surahWithAyas.UserSaves.save_sura_id).FirstOrDefault();

                    // When no verse is found, Ayah keeps whatever value it already had.
                    if (aya is not null)
                    {
                        surahWithAyas.Ayah = aya;
                    }
                }
                else
                {
                    // For other rewayat, the saved chapter and verse numbers are used directly.
                    var aya = new SqliteDContextService().ayah.Where(s => s.surah_id == surahWithAyas.UserSaves.save_sura_id
                                                && s.ayah_number == surahWithAyas.UserSaves.save_ayah_id).FirstOrDefault();
                    if (aya is not null)
                    {
                        surahWithAyas.Ayah = aya;
                    }
                }
                
            }


            // Runs only after every verse is loaded, so saves left without a verse are skipped
            // here.
            foreach (var item in surah.AyahList)
            {
                if (item.Ayah is null)
                { continue; }
                // Adds the verse number after the text in Arabic-Indic digits. For verse 12, " ١٢"
                // is appended to uthmani_text.
                item.Ayah.uthmani_text += " " + GetArabicNumber(item.Ayah.ayah_number.ToString());
            }
            lsts.ItemsSource = surah.AyahList;
        }

        /// <summary>
        /// Opens the saved verse. Mushaf layouts with MoshafID up to 4 go through FillView; others
        /// are opened through the verse's highlight.
        /// </summary>
        private void BtnAyaText_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            var ayaDoc = button.DataContext as AyaWithData;
            if (ayaDoc == null)
            { return; }

            //MoshafID IS In the 604wayat 19line 15Line And In The Madinah
            if(App.QuranSetting.MoshafID <= 4)
            {
                // For rewaya 2, finds the ayah_madina row whose Hafs mapping holds this verse
                // number, then opens the verse with that row's own number and page.
                if (App.QuranSetting.RewayID == 2)
                {
                    // Wrapping both sides in "|" matches whole numbers only. A mapping of "5|6"
                    // becomes "|5|6|", which contains "|6|" for verse 6, but not "|56|" for verse
                    // 56.
                    var ayaWarsh = sqliteDContext.ayah_madina.Where(x =>(x.ayaNumberInHafs == ayaDoc.Ayah.ayah_number.ToString() || ("|" + x.ayaNumberInHafs + "|").Contains("|" + ayaDoc.Ayah.ayah_number + "|")) 
                                                && x.surah_id == ayaDoc.Ayah.surah_id
                                                && x.Masahef_id == App.QuranSetting.MoshafID).FirstOrDefault();
                    // With no rewaya 2 verse for it, or no verse of that number, nothing opens.
                    if (ayaWarsh == null)
                    { return; }

                    var aya1 = sqliteDContext.ayah.Where(x => x.ayah_number == ayaWarsh.ayah_number && x.surah_id == ayaWarsh.surah_id).FirstOrDefault();
                    if (aya1 == null)
                    { return; }

                    // The page from the rewaya table replaces the Hafs page, so the view opens
                    // where the verse sits in this mushaf.
                    aya1.page_id = ayaWarsh.page_id;

                    surahListUC.FillView(aya1);
                }
                else
                {
                    surahListUC.FillView(ayaDoc.Ayah);
                }
            }
            else
            {
                // Other layouts locate the verse through its highlight row for the current mushaf,
                // which holds the page to navigate to.
                var highlight = sqliteDContextUser.highlights.Where(x => x.sura_id == ayaDoc.UserSaves.save_sura_id
                                                    && x.aya_id == ayaDoc.UserSaves.save_ayah_id
                                                    && x.moshaf_id == App.QuranSetting.MoshafID)
                                                .FirstOrDefault();
                // These three settings are set before navigating, so the new QuranView1 and
                // showSuraPage see the target page, verse and chapter.
                App.QuranSetting.PageID =  highlight.page_id; 
                App.QuranSetting.AyahSelect = highlight.aya_id;
                App.QuranSetting.SuraID = highlight.sura_id;

                QuranView.frameBodyCode.Navigate(new QuranView1());
                // Called after Navigate, through the static QuranViewUCCodeRight reference.
                QuranView1.QuranViewUCCodeRight.HighliteAyaImag(highlight,null,false,false);
            }

            // Reads SuraID and PageID from App.QuranSetting, so it has to run after either branch
            // above.
            showSuraPage();


        }

        /// <summary>
        /// Sets the header to the chapter name, then " / ", the localised word for page and the
        /// page number in brackets, such as "Name  / Page ( 5 ) ".
        /// </summary>
        private void showSuraPage()
        {
            //Get Sura Name
            var sura = sqliteDContext.sura_translations.Where(s => s.sura_id == App.QuranSetting.SuraID
                                                  && s.language_id ==QuranView.Language_Defult).FirstOrDefault();
            // Uses the same language fallback as LoadUserSaves.
            if (sura is null)
            {
                if (Properties.Resources.FlowDirection == "RightToLeft")
                    sura = sqliteDContext.sura_translations.Where(s => s.sura_id == App.QuranSetting.SuraID
                                                                && s.language_id == 1).FirstOrDefault();
                else
                    sura = sqliteDContext.sura_translations.Where(s => s.sura_id == App.QuranSetting.SuraID
                                                                && s.language_id == 4).FirstOrDefault();
            }

            // Both branches apply the same regex and strip parenthesised text from the name.
            if (string.IsNullOrEmpty(sura.name))
            {
                sura.name = Regex.Replace(sura.name, @"\(.*?\)", string.Empty);
            }
            else
            {
                sura.name = Regex.Replace(sura.name, @"\(.*?\)", string.Empty);
            }
            //Show Sura and Page
            HeaderUC.txtSuraname.Text = sura.name + " / "+MelroBex.Properties.Resources.Page+" ( "+App.QuranSetting.PageID.ToString()+" ) ";
        }

        /// <summary>
        /// Deletes a save and its recording file, refreshes any open mushaf or list page, confirms
        /// to the user, and reloads the groups.
        /// </summary>
        private void BtnDeleteRecord_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            var ayaDoc = button.DataContext as AyaWithData;
            if (ayaDoc == null)
            { return; }

            // The row is looked up again through the user context, so that context tracks the row
            // it removes.
            var deletedItem = sqliteDContextUser.user_saves.Where(s => s.Id == ayaDoc.UserSaves.Id).FirstOrDefault();
            if(deletedItem == null | deletedItem == default)
            { return; }

            sqliteDContextUser.user_saves.Remove(deletedItem);
            // The row is committed before the file is touched.
            sqliteDContextUser.SaveChanges();

            // save_record_url is a path relative to the application folder. Nothing is deleted
            // when it is blank.
            var filePath = AppDomain.CurrentDomain.BaseDirectory + deletedItem.save_record_url;

            if (!string.IsNullOrWhiteSpace(deletedItem.save_record_url))
            {
                System.IO.File.Delete(filePath);
            }


            if (HomePage.ActivePage == HomePage.PageType.QuranView)
            {
                // Odd pages go to the right-hand view and even pages to the left, so page 3
                // updates QuranViewUCCodeRight and page 4 updates QuranViewUCCodeLeft.
                if (deletedItem.save_page_id % 2 != 0)
                    QuranView1.QuranViewUCCodeRight.HighliteAya(new ayah { ayah_number = deletedItem.save_ayah_id, page_id = deletedItem.save_page_id, surah_id = deletedItem.save_sura_id }, deletedItem, true, false);
                else
                    QuranView1.QuranViewUCCodeLeft.HighliteAya(new ayah { ayah_number = deletedItem.save_ayah_id, page_id = deletedItem.save_page_id, surah_id = deletedItem.save_sura_id }, deletedItem, true, false);
            }


            #region+++++++++Check The HomePage+++++++++++++
            // When a list, tafseer or translation page is active, it switches to the list page
            // type and navigates the single QuranView to a QuranView3 for the current page and
            // selected verse.
            if (HomePage.ActivePage == HomePage.PageType.QuranListPage || HomePage.ActivePage == HomePage.PageType.Tafseer
                || HomePage.ActivePage == HomePage.PageType.Tarjama)
            {
                HomePage.ActivePage = HomePage.PageType.QuranListPage;
                var page = Singleton<QuranView>.Instance;
                HomePage.frameBodyCode.Navigate(page);
                (page).frameBodyXaml.Navigate(new QuranView3(MelroBex.App.QuranSetting.PageID, MelroBex.App.QuranSetting.AyahSelect, 2));
            }

            #endregion
            // Removes the deleted save's entry from its group in the bound collection and rebinds
            // the nearest ancestor ListBox named "Lst_Suras".
            foreach (var surah in SuraWithAyasList)
            {
                if (surah.Surah.sura_id == deletedItem.save_sura_id)
                {
                    AyaWithData Ayadel = null;
                    foreach (var ayat in surah.AyahList)
                    {
                        // This compares references, so it matches only when the group holds the
                        // same object the query above returned.
                        if (ayat.UserSaves == deletedItem)
                        {
                            Ayadel = ayat;
                        }
                    }
                    if (Ayadel is not null)
                    {
                        surah.AyahList.Remove(Ayadel);
                    }
                    // FindParent walks up from the clicked button and returns null when no such
                    // ancestor exists.
                    if (FindParent<ListBox>(button, "Lst_Suras") is not null)
                    {
                        FindParent<ListBox>(button, "Lst_Suras").ItemsSource = surah.AyahList;
                    }
                    
                }
            }
            // Right-to-left resources get a right-aligned, right-to-left reading message box.
            if(MelroBex.Properties.Resources.FlowDirection == "RightToLeft")
                MessageBox.Show(MelroBex.Properties.Resources.DoneDeleteRecord, MelroBex.Properties.Resources.Delete,MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK, MessageBoxOptions.RtlReading | MessageBoxOptions.RightAlign);
            else
                MessageBox.Show(MelroBex.Properties.Resources.DoneDeleteRecord, MelroBex.Properties.Resources.Delete, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.OK);

            // Rebuilds every group, replacing the edits made to the collection above.
            LoadUserSaves();



        }
        /// <summary>
        /// Returns the nearest ancestor of child, starting with its parent, that is of type T and
        /// named parentName. It returns null when the root is reached, and on a null child.
        /// </summary>
        private static T FindParent<T>(DependencyObject child, String parentName)
            where T : DependencyObject
        {
            if (child == null)
            {
                return null;
            }
            T foundParent = null;

            var CurrentParent = VisualTreeHelper.GetParent(child);

            do
            {
                var frameworkElement = CurrentParent as FrameworkElement;
                // The name and the type must both match. A matching name on another type is passed
                // over.
                if (frameworkElement.Name == parentName && frameworkElement is T)
                {
                    foundParent = (T)CurrentParent;
                    break;
                }
                CurrentParent = VisualTreeHelper.GetParent(CurrentParent);

            } while (CurrentParent != null);

            return foundParent;
        }

        /// <summary>
        /// Recursively returns the nearest ancestor of type T, ignoring names, or null once there
        /// are no more parents.
        /// </summary>
        public static T FindVisualParent<T>(DependencyObject child) where T : DependencyObject
        {
            var parentObject = VisualTreeHelper.GetParent(child);

            if (parentObject == null) return null;

            var parent = parentObject as T;
            if (parent != null)
            {
                return parent;
            }
            else
            {
                return FindVisualParent<T>(parentObject);
            }
        }


        /// <summary>
        /// Depth-first search below parent. Children that are not T are searched recursively. For
        /// children that are T, the first one is returned when childName is empty; otherwise the
        /// first whose Name equals childName is returned. A T child with another name is not
        /// searched into.
        /// </summary>
        public static T FindChild<T>(DependencyObject parent, string childName)
        where T : DependencyObject
        {
            // Confirm parent is valid.
            if (parent == null) return null;

            T foundChild = null;

            int childrenCount = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < childrenCount; i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                // If the child is not of the request child type child
                var childType = child as T;
                // Breaking as soon as a nested search succeeds keeps later siblings from
                // overwriting the result.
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
        /// Plays the recording attached to a save in a modal popup.
        /// </summary>
        private void BtnRecord_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            var ayaDoc = button.DataContext as AyaWithData;
            if (ayaDoc == null)
            { return; }


            // Finds the save shown in this row. The dialog is only opened when that save has a
            // non-blank recording path.
            var file = sqliteDContextUser.user_saves.Where(s => s.Id == ayaDoc.UserSaves.Id).FirstOrDefault();
            if(file is null)
            { return; }
            if (!string.IsNullOrEmpty(file.save_record_url) && !string.IsNullOrWhiteSpace(file.save_record_url))
            {
                // A static flag set on RecordPupUpUC before the popup is created, which
                // RecordPupUpUC can read.
                RecordPupUpUC.HearFirst = 1;
                // The title bar colour comes from the current Material Design theme's PrimaryDark
                // colour, converted to a brush through its string form.
                var dialog = new SettingsPopupWindow("videoPlayerWindow",ayaDoc.UserSaves)
                {
                    WindowTitleBrush = (SolidColorBrush)new BrushConverter().ConvertFrom(new MaterialDesignThemes.Wpf.PaletteHelper().GetTheme().PrimaryDark.Color.ToString())
                };
                // ShowDialog blocks until the popup closes.
                dialog.Width = 500;
                dialog.ShowDialog();
            }
            

        }

        /// <summary>
        /// Closes the right drawer and clears the account icon selection, only when the drawer is
        /// open.
        /// </summary>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            if (HomePage.DrawerHostBodyCode.IsRightDrawerOpen == true)
            {
                HomePage.DrawerHostBodyCode.IsRightDrawerOpen = false;
                HeaderUC.accountCircleIcone.IsSelected = false;
            }

        }

        /// <summary>
        /// Each wheel notch scrolls three lines, up or down.
        /// </summary>
        private void ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            ScrollViewer scrollViewer = sender as ScrollViewer;
            // Only the upward branch reaches the Handled assignment, because the downward branch
            // returns first.
            if (e.Delta < 0)
            {
                // scrolling down
                scrollViewer.LineDown();
                scrollViewer.LineDown();
                scrollViewer.LineDown();
                return;
            }
            else
            {
                // scrolling up
                scrollViewer.LineUp();
                scrollViewer.LineUp();
                scrollViewer.LineUp();
            }
            e.Handled = true;
        }

        private void ScrollViewer_Scroll(object sender, ScrollEventArgs e)
        {
            ScrollBar scroll = e.OriginalSource as ScrollBar;
            if (scroll.Orientation == Orientation.Horizontal)
            {
                return;
            }
        }

        /// <summary>
        /// Replaces each ASCII digit with its Arabic-Indic digit and leaves other characters as
        /// they are, so "114" becomes "١١٤". The order of replacements does not matter, since no
        /// result is an ASCII digit.
        /// </summary>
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
