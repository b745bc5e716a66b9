/*
 * Lists what has been downloaded locally and lets the user play or delete it: Quran audio in two
 * folder trees ("reading" and "talawa"), plus downloaded books and mushafs. Audio is found by
 * scanning folders laid out as data\quran\{branch}\{reciter id}\{narration id}\{sura as three
 * digits}.mp3; numeric folder and file names are turned into ids and joined with database rows for
 * display. A side menu picks the section, and ListOfSelectMenu switches which panels are visible
 * and loads the matching data. Which audio branch a handler works on is decided by which reciter
 * list is visible, never by a stored flag. The selected reciters, the remembered expander and one
 * MediaPlayer are shared by all handlers, and playback is stopped or closed before each section
 * switch or deletion.
 */
using MelroBex.Core.Helpers;
using MelroBex.Models;
using MelroBex.Properties;
using MelroBex.Services;
using MelroBex.Sqlite.DataModel;
using MelroBex.Sqlite.Engine;
using MelroBex.Sqlite.UserEngine;
using MelroBex.Views.Home;
using MelroBex.Views.Popup;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace MelroBex.Views
{
    /// <summary>
    /// Interaction logic for DownloadMangment.xaml
    /// </summary>
    /// 
    public partial class DownloadMangment : Page
    {  
        /// <summary>
        /// Main database context, read for reciters, narration names, sura names, books and
        /// mushafs. The user context holds per-user data such as downloaded mushafs, highlights and
        /// book pages.
        /// </summary>
        private SqliteDContextService sqliteDContext = new SqliteDContextService();
        private SqliteDContextServiceUser sqliteDContextUser = new SqliteDContextServiceUser();
        /// <summary>
        /// Reciter last picked in the reading list; its id forms every reading-branch path. It
        /// starts as an empty instance, not null, until a selection replaces it.
        /// </summary>
        private audio_reciters Audio_Reciters_Reading = new audio_reciters();
        /// <summary>
        /// Reciter last picked in the talawa list; its id forms every talawa-branch path below.
        /// </summary>
        private reciters_without_timings Audio_Reciters_Talawa = new reciters_without_timings();
    
        /// <summary>
        /// Book info popup, rebuilt on every book selection and shown modally.
        /// </summary>
        private SettingsPopupWindow settingsPopupWindow;
        /// <summary>
        /// Uri of the sura file last opened by the player.
        /// </summary>
        private Uri uri;
        /// <summary>
        /// Items bound to the side menu, filled once by LoadMenuItems.
        /// </summary>
        private ObservableCollection<MenuList> listofMenuItems = new ObservableCollection<MenuList>();

        /// <summary>
        /// Menu labels. This array, menuImgs and menuItemTags are read by the same index i in
        /// LoadMenuItems, so one entry's label, icon and tag must stay at the same position in all
        /// three.
        /// </summary>
        string[] menuItems = new string[5] {Properties.Resources.VoiceMangmentReading, Properties.Resources.VoiceMangmentTelawa,
                                           Properties.Resources.Tafserdownload, Properties.Resources.TarjamaDowenload, Properties.Resources.MoshafDownloadMangment };

        /// <summary>
        /// Icon file names without extension; LoadMenuItems adds the pack path and ".png".
        /// </summary>
        string[] menuImgs = new string[5] { "authorsListIcon", "FavBooksIcon", "libraryIcon", "translationBooksIcon", "libraryIcon" };
        /// <summary>
        /// Tags compared as literal strings in ListOfSelectMenu to choose a section, so a renamed
        /// tag must be renamed there too.
        /// </summary>
        string[] menuItemTags = new string[5] { "VoiceMangmentReading", "VoiceMangmentTelawa", 
                                                "Tafserdownload" , "TarjamaDowenload", "MoshafDownloadMangment"};
        /// <summary>
        /// Set to the page's player once a sura starts playing, which makes the player reachable
        /// through the class itself.
        /// </summary>
        public static MediaPlayer DownloadPlayer = null;
        /// <summary>
        /// The one player this page uses. Every section switch stops it, and deletions close it so
        /// the open file is released.
        /// </summary>
        private MediaPlayer player = new MediaPlayer();
        
        /// <summary>
        /// Pairs a talawa reciter with an audio_reciters entry.
        /// </summary>
        private class ReciterAndVoiceTrans
        {
            public reciters_without_timings recitersWithoutTimings { get; set; }
            public audio_reciters voiceTranslation { get; set; }
        }
        /// <summary>
        /// Builds the side menu at once; LoadMenuItems also selects its first entry.
        /// </summary>
        public DownloadMangment()
        {
            InitializeComponent();
            this.LoadMenuItems();
        }
        /// <summary>
        /// Fills the reading reciter list with only those reciters that have a folder on disk,
        /// shown by their row for the current language.
        /// </summary>
        public void LoadRecitersReading()
        {
            int IntegerLangID;

            // Right-to-left resources pick language id 1 and the rest pick 4; the same choice is
            // repeated in the other loaders and handlers.
            if (Properties.Resources.FlowDirection == "RightToLeft")
                IntegerLangID = 1;
            else
                IntegerLangID = 4;

            string data_dir = System.AppDomain.CurrentDomain.BaseDirectory + @"data\quran\reading\";

            // With no reading folder at all nothing changes, so the list keeps whatever it showed
            // before.
            if (Directory.Exists(data_dir))
            {
                var reciter_dir = new DirectoryInfo(data_dir).GetDirectories();

                // With the folder present but empty, the reading list, the narration grid, the
                // reader border and the books list are all hidden and the books list is unbound.
                if (reciter_dir.Length == 0)
                {
                    Lst_QuranRecitersDownloadReading.Visibility = Visibility.Hidden;
                    SurahListGd.Visibility = Visibility.Hidden;
                    Brd_Readers.Visibility = Visibility.Hidden;
                    lvCategories.Visibility = Visibility.Hidden;
                    lvCategories.ItemsSource = null;
                    return;
                }

                List<long> IdsReading = new List<long>();
                // Each reciter folder name is parsed as an id; names that are not numbers are
                // skipped by the empty catch. For example, folders "5", "12" and "tmp" give ids 5
                // and 12.
                foreach (var item in reciter_dir)
                {
                    try
                    {
                        IdsReading.Add(long.Parse(item.Name));
                    }
                    catch
                    {

                    }
                }
                // Only rows whose id has a folder and whose language matches are kept, so a
                // reciter with a folder but no row in that language is not listed.
                var quranReaders = sqliteDContext.audio_reciters.Where(x => IdsReading.Contains(x.audio_reciters_id) && x.language_id == IntegerLangID).ToList();
                Lst_QuranRecitersDownloadReading.ItemsSource = quranReaders;
                // No reciter is preselected; the selection handler returns on a null selection, so
                // the narration list is not filled until the user picks one.
                Lst_QuranRecitersDownloadReading.SelectedIndex = -1;
            }
        }
        /// <summary>
        /// Talawa twin of LoadRecitersReading: it scans data\quran\talawa\ and matches
        /// reciters_without_timings rows in the same way.
        /// </summary>
        public void LoadRecitersTelawa()
        {
            int IntegerLangID;

            if (Properties.Resources.FlowDirection == "RightToLeft")
                IntegerLangID = 1;
            else
                IntegerLangID = 4;

            string data_dir = System.AppDomain.CurrentDomain.BaseDirectory + @"data\quran\talawa\";

            if (Directory.Exists(data_dir))
            {
                var reciter_dir = new DirectoryInfo(data_dir).GetDirectories();

                if (reciter_dir.Length == 0)
                {
                    Lst_QuranRecitersDownloadTelawa.Visibility = Visibility.Hidden;
                    SurahListGd.Visibility = Visibility.Hidden;
                    Brd_Readers.Visibility = Visibility.Hidden;
                    lvCategories.Visibility = Visibility.Hidden;
                    lvCategories.ItemsSource = null;
                    return;
                }

                List<long> IdsTalawa = new List<long>();
                foreach (var item in reciter_dir)
                {
                    try
                    {
                        IdsTalawa.Add(long.Parse(item.Name));
                    }
                    catch
                    {

                    }
                }

                // This table's language column is spelled langauge_id and its id column is
                // reciters_without_timings_id.
                var quranReaders = sqliteDContext.reciters_without_timings
                                   .Where(x => IdsTalawa.Contains(x.reciters_without_timings_id) && x.langauge_id == IntegerLangID).ToList();
                Lst_QuranRecitersDownloadTelawa.ItemsSource = quranReaders;
                Lst_QuranRecitersDownloadTelawa.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// When a reading reciter is picked, its narration subfolders are listed as narration names
        /// and the sura grid is shown.
        /// </summary>
        private void Lst_QuranRecitersDownload_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int IntegerLangID;
            if (Properties.Resources.FlowDirection == "RightToLeft")
                IntegerLangID = 1;
            else
                IntegerLangID = 4;

            // A null selection comes from SelectedIndex = -1 or from clearing ItemsSource after a
            // reload, and leaves the narration list as it is.
            if (Lst_QuranRecitersDownloadReading.SelectedItem == null)
                return;

            // Stores the reciter so later expand, play and delete handlers can build paths from
            // its id.
            Audio_Reciters_Reading = Lst_QuranRecitersDownloadReading.SelectedItem as audio_reciters;

            var dir = System.AppDomain.CurrentDomain.BaseDirectory + @"\data\quran\reading\" + Audio_Reciters_Reading.audio_reciters_id.ToString();
            var reciter_dir = new DirectoryInfo(dir).GetDirectories();
            var Ids = new List<long>();
            // Each narration folder name is parsed without a catch here, so a folder name that is
            // not a number raises FormatException. The scan reads the reciter's folder directly,
            // so the folder must exist.
            foreach (var item in reciter_dir)
                Ids.Add(long.Parse(item.Name));

            // Narration names are matched by id and the language chosen above.
            var rewayaList = sqliteDContext.rewaya_trans_name
                            .Where(x => Ids.Contains(x.rewaya_id) && x.languages_id == IntegerLangID).ToList();
            Lst_QuranReways.ItemsSource = rewayaList;
            SurahListGd.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Expander whose sura list was last filled or changed. The delete handler refills its
        /// list; it is set to null when the reciter list reloads.
        /// </summary>
        public Expander ExpanderSubSura = new Expander();
        /// <summary>
        /// When a narration expander opens, the sura files in that narration's folder are listed
        /// inside the expander's own scroll viewer.
        /// </summary>
        private void ExpandRawayaList_Expanded(object sender, RoutedEventArgs e)
        {
            var expander = sender as Expander;
            var rewayaInfo = expander.DataContext as rewaya_trans_name;
            if (rewayaInfo == null)
            {
                return;
            }

            ExpanderSubSura = expander;

            var dir = System.AppDomain.CurrentDomain.BaseDirectory + @"\data\quran\";
            // The visible reciter list decides the branch. If neither is visible, dir stays at
            // data\quran\ and its files are scanned instead.
            if (Lst_QuranRecitersDownloadTelawa.IsVisible)
                dir += @"talawa\" + Audio_Reciters_Talawa.reciters_without_timings_id.ToString() + @"\" + rewayaInfo.rewaya_id.ToString();
            else if (Lst_QuranRecitersDownloadReading.IsVisible)
                dir += @"reading\" + Audio_Reciters_Reading.audio_reciters_id.ToString() + @"\" + rewayaInfo.rewaya_id.ToString();

            // Sura ids come from file names with the extension removed. For example, "002.mp3"
            // becomes "002", which parses to 2; a name that is not numeric throws.
            var rewaya_dir = new DirectoryInfo(dir).GetFiles();
            var Ids = new List<long>();
            foreach (var item in rewaya_dir)
                Ids.Add(long.Parse(item.Name.Replace(item.Extension, "")));

            // Sura names are first looked up in QuranView.Language_Defult.
            var surahList = sqliteDContext.sura_translations
                           .Where(x => Ids.Contains(x.sura_id) && x.language_id == MelroBex.Views.QuranView.Language_Defult).ToList();

            // If nothing matched in that language, the names are looked up again with the
            // interface language id (1 or 4).
            if (surahList.Count == 0)
            {
                if (Properties.Resources.FlowDirection == "RightToLeft")
                    surahList = sqliteDContext.sura_translations.Where(x => Ids.Contains(x.sura_id) && x.language_id == 1).ToList();
                else
                    surahList = sqliteDContext.sura_translations.Where(x => Ids.Contains(x.sura_id) && x.language_id == 4).ToList();
            }
            (((expander.Content as ScrollViewer).Content as ItemsControl)).ItemsSource = surahList;
        }

        /// <summary>
        /// Deletes one sura file, refills its narration's list from disk, and removes the reciter
        /// folder once no audio is left under it.
        /// </summary>
        private void BtnDeletSurah_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            var sura = button.DataContext as sura_translations;
            if (sura == null)
            {
                return;
            }

            // The sura's own expander is remembered, so its narration and its list are the ones
            // used below.
            ExpanderSubSura = FindVisualParent<Expander>(button);
            // Reciter part of the path; the narration and sura parts are added below once the
            // narration is known.
            var dir = System.AppDomain.CurrentDomain.BaseDirectory + @"data\quran\";
            if (Lst_QuranRecitersDownloadTelawa.IsVisible)
                dir += @"talawa\" + Audio_Reciters_Talawa.reciters_without_timings_id.ToString();
            else if (Lst_QuranRecitersDownloadReading.IsVisible)
                dir += @"reading\" + Audio_Reciters_Reading.audio_reciters_id.ToString();

            // The narration is the one of the expander the sura is listed in. That narration's
            // folder is where the sura file is deleted.
            var rewaya = ExpanderSubSura.DataContext as rewaya_trans_name;

            // Playback is stopped and the file let go, because the player may hold the sura
            // that is deleted next.
            if (player != null)
                player.Close();

            // Example: talawa reciter 7, narration 2, sura 1 gives
            // ...\data\quran\talawa\7\2\001.mp3; "D3" pads the sura id to three digits to match
            // the file names.
            if (Lst_QuranRecitersDownloadTelawa.IsVisible)
            {
                dir += @"\" + rewaya.rewaya_id.ToString() + @"\" + sura.sura_id.ToString("D3") + ".mp3";

                // A file that is already gone is skipped silently, with no message.
                if (File.Exists(dir))
                {
                    File.Delete(dir);
                    if (Properties.Resources.FlowDirection == "RightToLeft")
                        MessageBox.Show(Properties.Resources.SurahHasDelete, Properties.Resources.Delete, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.None, MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(Properties.Resources.SurahHasDelete, Properties.Resources.Delete, MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
            else if (Lst_QuranRecitersDownloadReading.IsVisible)
            {
                dir += @"\" + rewaya.rewaya_id.ToString() + @"\"
                                                    + sura.sura_id.ToString("D3") + ".mp3";
                if (File.Exists(dir))
                {
                    File.Delete(dir);
                    if (Properties.Resources.FlowDirection == "RightToLeft")
                        MessageBox.Show(Properties.Resources.SurahHasDelete, Properties.Resources.Delete, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.None, MessageBoxOptions.RtlReading);
                    else
                        MessageBox.Show(Properties.Resources.SurahHasDelete, Properties.Resources.Delete, MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }

            // The narration folder is scanned again after the delete, so the list shows what is
            // really on disk.
            var Path = System.AppDomain.CurrentDomain.BaseDirectory + @"data\quran\";
            if (Lst_QuranRecitersDownloadTelawa.IsVisible)
                Path += @"talawa\" + Audio_Reciters_Talawa.reciters_without_timings_id.ToString() + @"\" + rewaya.rewaya_id.ToString();
            else if (Lst_QuranRecitersDownloadReading.IsVisible)
                Path += @"reading\" + Audio_Reciters_Reading.audio_reciters_id.ToString() + @"\" + rewaya.rewaya_id.ToString();

            // The parse rule is the one used when the expander opened: the file name minus its
            // extension must be a number.
            var rewaya_dirDelete = new DirectoryInfo(Path).GetFiles();
            var IdsAferDelete = new List<long>();
            foreach (var item in rewaya_dirDelete)
                IdsAferDelete.Add(long.Parse(item.Name.Replace(item.Extension, "")));

            // Same language lookup and fallback as ExpandRawayaList_Expanded, now over the ids
            // that remain.
            var surahList = sqliteDContext.sura_translations.Where(x => IdsAferDelete.Contains(x.sura_id) && x.language_id == MelroBex.Views.QuranView.Language_Defult).ToList();

            if (surahList.Count == 0)
            {
                if (Properties.Resources.FlowDirection == "RightToLeft")
                    surahList = sqliteDContext.sura_translations.Where(x => IdsAferDelete.Contains(x.sura_id) && x.language_id == 1).ToList();
                else
                    surahList = sqliteDContext.sura_translations.Where(x => IdsAferDelete.Contains(x.sura_id) && x.language_id == 4).ToList();
            }

            // The list is refilled through the remembered expander, then kept open.
            var itemControldl = (ItemsControl)(((ExpanderSubSura.Content as ScrollViewer).Content as ItemsControl));
            itemControldl.ItemsSource = surahList;
            ExpanderSubSura.IsExpanded = true;

            // When no suras remain, the reciter folder is removed only if none of its narration
            // folders holds a file, so the other narrations' downloads stay. The reciter list is
            // then reloaded and the narration list cleared.
            if (itemControldl.Items.Count == 0)
            {
                // Reciter folder of the active branch, checked for leftover files below.
                var _dir = System.AppDomain.CurrentDomain.BaseDirectory + @"data\quran\";
                if (Lst_QuranRecitersDownloadTelawa.IsVisible)
                {
                    _dir += @"talawa\" + Audio_Reciters_Talawa.reciters_without_timings_id.ToString();
                    // GetFiles with AllDirectories counts files in every narration subfolder, so
                    // empty subfolders alone do not keep the reciter folder. A reciter folder
                    // holding only empty narration folders is deleted recursively.
                    if (Directory.Exists(_dir))
                        if (new DirectoryInfo(_dir).GetFiles("*", SearchOption.AllDirectories).Count() == 0)
                            if (Directory.Exists(_dir))
                                Directory.Delete(_dir, true);
                    // The list is unbound before reloading so the old selection is dropped. If the
                    // branch folder is now empty, LoadRecitersTelawa hides the panels instead.
                    Lst_QuranRecitersDownloadTelawa.ItemsSource = null;
                    LoadRecitersTelawa();

                    // The expander belonged to a narration list that is cleared next, so it is no
                    // longer remembered.
                    ExpanderSubSura = null;
                    Lst_QuranReways.ItemsSource = null;
                }
                else if (Lst_QuranRecitersDownloadReading.IsVisible)
                {
                    // Reading twin of the talawa cleanup above, using the reading reciter's id.
                    _dir += @"reading\" + Audio_Reciters_Reading.audio_reciters_id.ToString();
                    if (Directory.Exists(_dir))
                        if (new DirectoryInfo(_dir).GetFiles("*", SearchOption.AllDirectories).Count() == 0)
                            if (Directory.Exists(_dir))
                                Directory.Delete(_dir, true);
                    Lst_QuranRecitersDownloadReading.ItemsSource = null;
                    LoadRecitersReading();
                    ExpanderSubSura = null;
                    Lst_QuranReways.ItemsSource = null;
                }
            }
        }

        /// <summary>
        /// Walks up the visual tree one parent at a time and returns the nearest ancestor of type
        /// T, or null at the root. The sura buttons use it to reach the narration expander they sit
        /// in.
        /// </summary>
        public static T FindVisualParent<T>(DependencyObject child) where T : DependencyObject
        {
            DependencyObject parentObject = VisualTreeHelper.GetParent(child);
            if (parentObject == null) return null;
            if (parentObject is T parent) return parent;
            else return FindVisualParent<T>(parentObject);
        }
        /// <summary>
        /// Depth-first search of the visual tree below parent. With an empty childName, the first
        /// element of type T is returned. Otherwise a T with another Name is skipped without
        /// searching its children, while elements that are not T are searched recursively. Returns
        /// null when parent is null or nothing matches.
        /// </summary>
        public static T FindChild<T>(DependencyObject parent, string childName)
        where T : DependencyObject
        {
            if (parent == null) return null;
            T foundChild = null;
            int childrenCount = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < childrenCount; i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                if (!(child is T castedChild))
                {
                    foundChild = FindChild<T>(child, childName);
                    if (foundChild != null) break;
                }
                else if (!string.IsNullOrEmpty(childName))
                {
                    if (!(child is FrameworkElement frameworkElement) || frameworkElement.Name != childName)
                        continue;
                    foundChild = (T)child;
                    break;
                }
                else
                {
                    foundChild = (T)child;
                    break;
                }
            }
            return foundChild;
        }
        /// <summary>
        /// Plays a sura file from the narration whose expander holds the clicked button.
        /// </summary>
        private void BtnSurahName_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            var sura = button.DataContext as sura_translations;
            if(sura == null) { return; }

            // The narration is the one of the expander the sura is listed in.
            var rewaya = FindVisualParent<Expander>(button).DataContext as rewaya_trans_name;

            // Same path layout as the delete handler, for example ...\reading\3\1\114.mp3 for
            // reading reciter 3, narration 1, sura 114.
            var dir = System.AppDomain.CurrentDomain.BaseDirectory + @"data\quran\";
            if (Lst_QuranRecitersDownloadTelawa.IsVisible)
                dir += @"talawa\" + Audio_Reciters_Talawa.reciters_without_timings_id.ToString() + @"\"
                                 + rewaya.rewaya_id.ToString() + @"\"
                                 + sura.sura_id.ToString("D3") + ".mp3";
            else if (Lst_QuranRecitersDownloadReading.IsVisible)
                dir += @"reading\" + Audio_Reciters_Reading.audio_reciters_id.ToString() + @"\"
                                 + rewaya.rewaya_id.ToString() + @"\"
                                 + sura.sura_id.ToString("D3") + ".mp3";

            // The path is absolute because it starts from BaseDirectory, so it forms a file Uri.
            uri = new Uri(dir);

            // Stops the current sura before the new one is opened on the same player.
            if (player != null)
                player.Stop();

            player.Open(uri);
            player.Play();
            // Exposes the page's player through the static field once playback has started.
            DownloadPlayer = player;
        }

        /// <summary>
        /// After a Yes, deletes a whole narration folder of the current reciter, then applies the
        /// same reciter-folder cleanup and reload as the single-sura delete.
        /// </summary>
        private void BtnDeletAllSurah_Click(object sender, RoutedEventArgs e)
        {
            // The check is on the reading reciter for both branches; it starts as an empty
            // instance, so this only returns if a selection set it to null.
            if (Audio_Reciters_Reading == null)
                return;

            // The dialog offers only Yes and No, with No as the default button, so any answer
            // other than No continues.
            MessageBoxResult messageBoxResult = MessageBox.Show(Properties.Resources.DoUwantDeleteAll, 
                                                         Properties.Resources.DeleteAll, 
                                                        MessageBoxButton.YesNo, 
                                                        MessageBoxImage.Warning,
                                                        MessageBoxResult.No);

            if (messageBoxResult == MessageBoxResult.No)
                return;

            // The button's DataContext is the narration row it is templated for; anything else
            // ends the handler.
            var rewaya = (sender as Button).DataContext as rewaya_trans_name;

            if (rewaya == null)
            {
                return;
            }

            var dir = System.AppDomain.CurrentDomain.BaseDirectory + @"data\quran\";
            if (Lst_QuranRecitersDownloadTelawa.IsVisible)
                dir += @"talawa\" + Audio_Reciters_Talawa.reciters_without_timings_id.ToString()
                            + @"\" + rewaya.rewaya_id.ToString();
            else if (Lst_QuranRecitersDownloadReading.IsVisible)
                dir += @"reading\" + Audio_Reciters_Reading.audio_reciters_id.ToString()
                            + @"\" + rewaya.rewaya_id.ToString();

            // Playback is stopped and the file let go first, because the player may hold one of
            // the suras deleted here.
            if (player != null)
                player.Close();

            // A missing narration folder is skipped without a message, but the reciter-folder
            // check below still runs.
            if (Directory.Exists(dir))
            {
                Directory.Delete(dir, true);
                if (Properties.Resources.FlowDirection == "RightToLeft")
                    MessageBox.Show(Properties.Resources.SurahsHaveDeleted, Properties.Resources.Delete, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.None, MessageBoxOptions.RtlReading);
                else
                    MessageBox.Show(Properties.Resources.SurahsHaveDeleted, Properties.Resources.Delete, MessageBoxButton.OK, MessageBoxImage.Information);
            }

            // Same cleanup as in BtnDeletSurah_Click: the reciter folder is removed only if no
            // file remains anywhere under it, then the reciter list is reloaded and the narration
            // list cleared.
            var _dir = System.AppDomain.CurrentDomain.BaseDirectory + @"data\quran\";
            if (Lst_QuranRecitersDownloadTelawa.IsVisible)
            {
                _dir += @"talawa\" + Audio_Reciters_Talawa.reciters_without_timings_id.ToString();
                if (Directory.Exists(_dir))
                    if (new DirectoryInfo(_dir).GetFiles("*", SearchOption.AllDirectories).Count() == 0)
                        if (Directory.Exists(_dir))
                            Directory.Delete(_dir, true);
                Lst_QuranRecitersDownloadTelawa.ItemsSource = null;
                LoadRecitersTelawa();

                ExpanderSubSura = null;
                Lst_QuranReways.ItemsSource = null;
            }
            else if (Lst_QuranRecitersDownloadReading.IsVisible)
            {
                _dir += @"reading\" + Audio_Reciters_Reading.audio_reciters_id.ToString();
                if (Directory.Exists(_dir))
                    if (new DirectoryInfo(_dir).GetFiles("*", SearchOption.AllDirectories).Count() == 0)
                        if (Directory.Exists(_dir))
                            Directory.Delete(_dir, true);
                Lst_QuranRecitersDownloadReading.ItemsSource = null;
                LoadRecitersReading();

                ExpanderSubSura = null;
                Lst_QuranReways.ItemsSource = null;
            }
        }

        /// <summary>
        /// Talawa twin of the reading selection handler; it also stops playback, since the listed
        /// narrations now belong to another reciter.
        /// </summary>
        private void Lst_QuranRecitersDownloadTelawa_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int IntegerLangID;
            if (Properties.Resources.FlowDirection == "RightToLeft")
                IntegerLangID = 1;
            else
                IntegerLangID = 4;

            if (Lst_QuranRecitersDownloadTelawa.SelectedItem == null)
                return;

            Audio_Reciters_Talawa = Lst_QuranRecitersDownloadTelawa.SelectedItem as reciters_without_timings;

            // Narration folder names are parsed without a catch, as in the reading handler, and
            // the reciter folder is read directly.
            var dir = System.AppDomain.CurrentDomain.BaseDirectory + @"\data\quran\talawa\" + Audio_Reciters_Talawa.reciters_without_timings_id.ToString();
            var reciter_dir = new DirectoryInfo(dir).GetDirectories();
            var Ids = new List<long>();
            foreach (var item in reciter_dir)
                Ids.Add(long.Parse(item.Name));

            var rewayaList = sqliteDContext.rewaya_trans_name
                            .Where(x => Ids.Contains(x.rewaya_id) && x.languages_id == IntegerLangID).ToList();
            Lst_QuranReways.ItemsSource = rewayaList;
            SurahListGd.Visibility = Visibility.Visible;

            if(player != null)
                player.Stop();
        }

        /// <summary>
        /// Shows the reading reciter list with the narration grid already visible, unlike
        /// ListOfSelectMenu, which keeps the grid hidden until a reciter is picked.
        /// </summary>
        private void VoiceMangmentReading_click(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            lvCategories.Visibility = Visibility.Hidden;
            Lst_QuranRecitersDownloadTelawa.Visibility = Visibility.Hidden;
            Lst_QuranRecitersDownloadReading.Visibility = Visibility.Visible;
            SurahListGd.Visibility = Visibility.Visible;

            if (player != null)
                player.Stop();

            this.LoadRecitersReading();
        }

        /// <summary>
        /// Talawa counterpart of VoiceMangmentReading_click.
        /// </summary>
        private void VoiceMangmentTelawa_click(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            lvCategories.Visibility = Visibility.Hidden;
            Lst_QuranRecitersDownloadReading.Visibility = Visibility.Hidden;
            Lst_QuranRecitersDownloadTelawa.Visibility = Visibility.Visible;
            SurahListGd.Visibility = Visibility.Visible;

            if (player != null)
                player.Stop();
            this.LoadRecitersTelawa();
        }

        /// <summary>
        /// Lists downloaded tafseer books: Download_Status 1 and Type 1.
        /// </summary>
        public void GetTafseerData()
        {
            // ItemsSource is cleared first because WPF does not allow Items.Clear while a source
            // is bound. Clear is needed because GetMoshafsData adds to Items directly.
            lvCategories.ItemsSource = null;
            lvCategories.Items.Clear();
            var BooksInfo2 = sqliteDContext.Books.Where(d => d.Download_Status == 1 && d.Type == 1).ToList();
            lvCategories.ItemsSource = BooksInfo2;
        }

        /// <summary>
        /// Same as GetTafseerData for Type 2 books.
        /// </summary>
        public void GetTarjamarData()
        {
            lvCategories.ItemsSource = null;
            lvCategories.Items.Clear();
            var BooksInfo2 = sqliteDContext.Books.Where(d => d.Download_Status == 1 && d.Type == 2).ToList();
            lvCategories.ItemsSource = BooksInfo2;
        }

        /// <summary>
        /// Same as GetTafseerData for Type 3 books; BtnDelete_Click reloads this list after a Type
        /// 3 book is deleted.
        /// </summary>
        public void GetAlomQuranData()
        {
            lvCategories.ItemsSource = null;
            lvCategories.Items.Clear();
            var BooksInfo2 = sqliteDContext.Books.Where(d => d.Download_Status == 1 && d.Type == 3).ToList();
            lvCategories.ItemsSource = BooksInfo2;
        }


        /// <summary>
        /// Fills the list item by item with mushafs recorded as downloaded in the user database.
        /// Only ids above 10 are taken from that table.
        /// </summary>
        public void GetMoshafsData()
        {
            lvCategories.ItemsSource = null;
            lvCategories.Items.Clear();
            var MasahefIds = sqliteDContextUser.masahef_download.Where(d => d.masahef_id > 10).ToList();
            foreach (var item in MasahefIds)
            {
                // Each downloaded id is matched to its mushaf row; a missing row leaves _moshaf
                // null.
                var moshaf = sqliteDContext.masahef.Where(m => m.masahef_id == item.masahef_id);
                var _moshaf = moshaf.FirstOrDefault();
                // The title is replaced by the resource string keyed by the download's short_name;
                // ResourceManager.GetString returns null for an unknown key.
                _moshaf.Title = Properties.Resources.ResourceManager.GetString(item.short_name);
                lvCategories.Items.Add(_moshaf);
            }
        }


        /// <summary>
        /// Opens the info popup for a selected book. Mushaf items are not Books, so selecting one
        /// does nothing here.
        /// </summary>
        private void lvCategories_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var book = lvCategories.SelectedItem as Books;

            if (book == null)
                return;

            // Sizes and colours the popup before ShowDialog, which blocks until the popup closes.
            settingsPopupWindow = new SettingsPopupWindow("BookInfo", book);
            settingsPopupWindow.Width = 850;
            settingsPopupWindow.Height = 630;
            // The title brush is built from the theme's PrimaryDark colour, converted to its
            // string form and parsed back.
            settingsPopupWindow.WindowTitleBrush = (SolidColorBrush)new BrushConverter()
            .ConvertFrom(new MaterialDesignThemes.Wpf.PaletteHelper().GetTheme().PrimaryDark.Color.ToString());
            settingsPopupWindow.ShowDialog();

            if(player != null)
                player.Stop();

            // Clearing the selection lets the same book be opened again. The change this raises
            // passes a null item and returns at once.
            lvCategories.SelectedIndex = -1;
        }

        /// <summary>
        /// Deletes a downloaded mushaf or book from disk and from both databases, shows a
        /// confirmation, then resets the download views and reloads the list. It works on its own
        /// new contexts, not on the page's fields.
        /// </summary>
        private void BtnDelete_Click(object sender, RoutedEventArgs e)
        {
            var btn = (sender as Button);
            Books book = btn.DataContext as Books;
            var sqlEngine = new SqliteDContextService();
            var contextUser = new SqliteDContextServiceUser();


            // A DataContext that is not a Books row is handled as a mushaf.
            if (book == null)
            {
                masahef masahefInfo = btn.DataContext as masahef;
                var masahef_dwonloads = contextUser.masahef_download.FirstOrDefault(s => s.masahef_id == masahefInfo.masahef_id);
                var highlightsinfo = contextUser.highlights.Where(s => s.moshaf_id == masahefInfo.masahef_id).ToList();
                var markerRectanglesInfo = contextUser.markerRectangles.Where(s => s.moshaf_id == masahefInfo.masahef_id).ToList();

                if (masahef_dwonloads != null)
                    contextUser.masahef_download.Remove(masahef_dwonloads);
                // ToList never returns null, so the highlights and marker rectangles of this
                // mushaf are always passed to RemoveRange, even when there are none.
                if (highlightsinfo != null)
                    contextUser.highlights.RemoveRange(highlightsinfo);
                if (markerRectanglesInfo != null)
                    contextUser.markerRectangles.RemoveRange(markerRectanglesInfo);


                // Mushaf files live under data/masahef/ in a folder named by the download record's
                // short_name.
                var _dir = AppContext.BaseDirectory + @"data/masahef/" + masahef_dwonloads.short_name;
                if (Directory.Exists(_dir))
                    Directory.Delete(_dir,true);

                // The footer mushaf list is refreshed through the dispatcher, and the item leaves
                // this list at once.
                ReloadMoshafList();
                lvCategories.Items.Remove(masahefInfo);
            }
            else if (book != null)
            {
                var bookInfo = sqlEngine.Books.Where(s => s.books_id == book.books_id).FirstOrDefault();
                var booksPages = contextUser.books_pages.Where(s => s.Books_Id == book.books_id).ToList();
                var booksParts = contextUser.books_parts.Where(s => s.Book_Id == book.books_id).ToList();
                var books_index = contextUser.User_Books_Settings.Where(s => s.user_setting_id == book.books_id.ToString()).FirstOrDefault();

                if (booksPages == null)
                    return;

                // Type 3 books also lose their indexes, comments, bookmarks and text colours,
                // saved here before the common removals below.
                if (bookInfo.Type == 3)
                {
                    var index = contextUser.books_indexs.Where(s => s.books_id == book.books_id).ToList();
                    contextUser.books_indexs.RemoveRange(index);

                    var user_commentsInfo = contextUser.user_comments.Where(c => c.book_id == book.books_id).ToList();
                    contextUser.user_comments.RemoveRange(user_commentsInfo);

                    var User_BookMarkssInfo = contextUser.User_BookMarks.Where(c => c.Book_Id == book.books_id).ToList();
                    contextUser.User_BookMarks.RemoveRange(User_BookMarkssInfo);

                    var user_text_colorsInfo = contextUser.user_text_colors.Where(c => c.book_id == book.books_id).ToList();
                    contextUser.user_text_colors.RemoveRange(user_text_colorsInfo);

                    contextUser.SaveChanges();
                }
                // Removes the book from the BooksOpenPage singleton.
                MelroBex.Core.Helpers.Singleton<MelroBex.UserControls.AlomQuran.BooksOpenPage>.Instance.RemoveBooksOpen(book);

                // Book files live in pdf/{book id} under the app folder.
                var _dir = AppContext.BaseDirectory + @"pdf/" + book.books_id.ToString();
                if (Directory.Exists(_dir))
                    Directory.Delete(_dir, true);

                // A status of 0 drops the book from the Get*Data queries, which keep only status
                // 1; it is saved by sqlEngine.SaveChanges below.
                bookInfo.Download_Status = 0;

                if (books_index != null)
                    contextUser.User_Books_Settings.Remove(books_index);

                contextUser.books_pages.RemoveRange(booksPages);
                contextUser.books_parts.RemoveRange(booksParts);
            }

            // The book status sits in the main context and the pages, parts and settings in the
            // user context, so both are saved.
            sqlEngine.SaveChanges();
            contextUser.SaveChanges();

            if (Properties.Resources.FlowDirection == "RightToLeft")
                MessageBox.Show(Properties.Resources.DeleteDone, Properties.Resources.Delete, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.None, MessageBoxOptions.RtlReading);
            else
                MessageBox.Show(Properties.Resources.DeleteDone, Properties.Resources.Delete, MessageBoxButton.OK, MessageBoxImage.Information);

            // Mushafs need no list view reset; their list was already updated above.
            if (book == null)
                return;

            // Tafseer and translation books also have entries in the download views; any matching
            // entry that is not checked is reset to the not-downloaded, waiting state with a new
            // download operation.
            if (book.Type == 1 || book.Type == 2)
            {
                var tafseerDownloadView = MelroBex.Core.Helpers.Singleton<MelroBex.UserControls.Tafseer.ListTafseerUC>.Instance;
                var tarjamaDownloadView = MelroBex.Core.Helpers.Singleton<MelroBex.UserControls.Tarjama.ListTarjamaUC>.Instance;
                
                if (tafseerDownloadView != null)
                {
                    // The item is looked up by book id in ListTafseerUC's static TafseerListView;
                    // FirstOrDefault gives null when the book is not listed.
                    var Item = MelroBex.UserControls.Tafseer.ListTafseerUC.TafseerListView
                                .Where(x => x.Book.books_id == book.books_id).FirstOrDefault();

                    if (Item is null == false && Item.IsCheck == false)
                    {
                        Item.IsCheck = false;
                        Item.IsEnable = false;
                        Item.IsDownloaded = false;
                        Item.StatusDownloaded = Visibility.Visible;
                        Item.StatusRead = Visibility.Hidden;

                        Item.IsInProgress = false;
                        Item.Status = DownloadStatus.waiting;
                        Item.DownloadPercentage = 0;
                        Item.DownloadBookOperation = new DownloadBookOperation();
                    }
                }

                if (tarjamaDownloadView != null)
                {
                    // Same lookup in ListTarjamaUC's static TarjamaListView.
                    var Item = MelroBex.UserControls.Tarjama.ListTarjamaUC.TarjamaListView
                                .Where(x => x.Book.books_id == book.books_id).FirstOrDefault();

                    if (Item is null == false && Item.IsCheck == false)
                    {
                        Item.IsCheck = false;
                        Item.IsEnable = false;
                        Item.IsDownloaded = false;
                        Item.StatusDownloaded = Visibility.Visible;
                        Item.StatusRead = Visibility.Hidden;

                        Item.IsInProgress = false;
                        Item.Status = DownloadStatus.waiting;
                        Item.DownloadPercentage = 0;
                        Item.DownloadBookOperation = new DownloadBookOperation();
                    }

                }
            }

            // Reloads the books list of the deleted book's type so the removed book disappears.
            if (book != null)
            {
                if (book.Type == 1)
                {
                    GetTafseerData();
                }
                else if (book.Type == 2)
                {
                    GetTarjamarData();
                }
                else if (book.Type == 3)
                {
                    GetAlomQuranData();
                }
            }
            
            if (player != null)
                player.Stop();
        }

        /// <summary>
        /// Clears the footer mushaf list and calls BindData on it through the dispatcher, since
        /// that list is a UI element. Nothing happens when the footer or its list is not set.
        /// </summary>
        private async Task ReloadMoshafList()
        {
            await Task.Run(() =>
            {
                Dispatcher.InvokeAsync(() =>
                {
                    if (HomePage.FooterMainUCCode != null)
                    {
                        if (HomePage.FooterMainUCCode.moshafsListUC != null)
                        {
                            HomePage.FooterMainUCCode.moshafsListUC.MasahefListView.Clear();
                            HomePage.FooterMainUCCode.moshafsListUC.BindData();
                        }
                    }
                });
            });
        }


        /// <summary>
        /// Hides every panel, the books list included, stops playback and refills the tafseer list;
        /// the list stays hidden until ListOfSelectMenu shows it.
        /// </summary>
        private void Tafserdownload_click(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            SurahListGd.Visibility = Visibility.Hidden;
            Lst_QuranRecitersDownloadReading.Visibility = Visibility.Hidden;
            Lst_QuranRecitersDownloadTelawa.Visibility = Visibility.Hidden;
            lvCategories.Visibility = Visibility.Hidden;
            if(player != null)
                player.Stop();
            GetTafseerData();
        }

        /// <summary>
        /// Same as Tafserdownload_click for the translation list.
        /// </summary>
        private void Tarjamadownload_click(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            SurahListGd.Visibility = Visibility.Hidden;
            Lst_QuranRecitersDownloadReading.Visibility = Visibility.Hidden;
            Lst_QuranRecitersDownloadTelawa.Visibility = Visibility.Hidden;
            lvCategories.Visibility = Visibility.Hidden;
            if (player != null)
                player.Stop();
            GetTarjamarData();
        }

        /// <summary>
        /// Same as Tafserdownload_click for the Type 3 book list.
        /// </summary>
        private void QuranBooks_click(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            SurahListGd.Visibility = Visibility.Hidden;
            Lst_QuranRecitersDownloadReading.Visibility = Visibility.Hidden;
            Lst_QuranRecitersDownloadTelawa.Visibility = Visibility.Hidden;
            lvCategories.Visibility = Visibility.Hidden;
            if (player != null)
                player.Stop();
            GetAlomQuranData();
        }

        /// <summary>
        /// Any side-menu selection change goes to ListOfSelectMenu.
        /// </summary>
        private void Lst_MainBranchsListSelect(object sender, SelectionChangedEventArgs e)
        {
            ListOfSelectMenu();
        }

        /// <summary>
        /// Builds exactly five menu entries from the three parallel arrays, so each array must hold
        /// at least five items. Icons are pack URIs into Assets/HamburgerMenuIcons.
        /// </summary>
        public void LoadMenuItems()
        {
            for (int i = 0; i <= 4; i++)
            {
                listofMenuItems.Add(new MenuList
                {
                    MenuName = menuItems[i],
                    MenuTag = menuItemTags[i],
                    MenuImg = "pack://application:,,,/MelroBex;component/Assets/HamburgerMenuIcons/" + menuImgs[i] + ".png",
                });
            }

            Lst_MainBranchsList.ItemsSource = listofMenuItems;
            // Selecting index 0 opens the first section, reading audio, when the page is built.
            Lst_MainBranchsList.SelectedIndex = 0;
        }

 
        /// <summary>
        /// Stops playback, then shows only the panels of the chosen section and loads its data. An
        /// unknown tag changes nothing after the stop.
        /// </summary>
        public void ListOfSelectMenu()
        {
            if (player != null)
                player.Stop();

            var menulst = Lst_MainBranchsList.SelectedItem as MenuList;
            if (menulst == null)
                return;

            // For audio sections the narration grid stays hidden until a reciter is picked; the
            // reciter selection handlers show it.
            if (menulst.MenuTag == "VoiceMangmentReading")
            {
                lvCategories.Visibility = Visibility.Hidden;
                Lst_QuranRecitersDownloadTelawa.Visibility = Visibility.Hidden;
                Lst_QuranRecitersDownloadReading.Visibility = Visibility.Visible;
                SurahListGd.Visibility = Visibility.Hidden;
                Brd_Readers.Visibility = Visibility.Visible;

                this.LoadRecitersReading();
            }
            else if (menulst.MenuTag == "VoiceMangmentTelawa")
            {
                lvCategories.Visibility = Visibility.Hidden;
                Lst_QuranRecitersDownloadReading.Visibility = Visibility.Hidden;
                Lst_QuranRecitersDownloadTelawa.Visibility = Visibility.Visible;
                SurahListGd.Visibility = Visibility.Hidden;
                Brd_Readers.Visibility = Visibility.Visible;

                this.LoadRecitersTelawa();
            }
            else if (menulst.MenuTag == "Tafserdownload")
            {
                SurahListGd.Visibility = Visibility.Hidden;
                Brd_Readers.Visibility = Visibility.Hidden;
                Lst_QuranRecitersDownloadReading.Visibility = Visibility.Hidden;
                Lst_QuranRecitersDownloadTelawa.Visibility = Visibility.Hidden;
                lvCategories.Visibility = Visibility.Visible;

                GetTafseerData();
            }
            else if (menulst.MenuTag == "TarjamaDowenload")
            {
                SurahListGd.Visibility = Visibility.Hidden;
                Brd_Readers.Visibility = Visibility.Hidden;
                Lst_QuranRecitersDownloadReading.Visibility = Visibility.Hidden;
                Lst_QuranRecitersDownloadTelawa.Visibility = Visibility.Hidden;
                lvCategories.Visibility = Visibility.Visible;

                GetTarjamarData();
            }

            else if (menulst.MenuTag == "MoshafDownloadMangment")
            {
                // Mushafs share the books list; GetMoshafsData fills it through Items rather than
                // ItemsSource.
                SurahListGd.Visibility = Visibility.Hidden;
                Brd_Readers.Visibility = Visibility.Hidden;
                Lst_QuranRecitersDownloadReading.Visibility = Visibility.Hidden;
                Lst_QuranRecitersDownloadTelawa.Visibility = Visibility.Hidden;
                lvCategories.Visibility = Visibility.Visible;

                GetMoshafsData();
            }

        }
    }
}
