/*
 * Lists reciters or voice translations from a SQLite context and, for the chosen one, the surahs
 * with a local MP3 path or, when no local file exists, a remote address per surah; it plays the
 * chosen track with NAudio and starts or cancels downloads. Choosing a reciter resets surah paging
 * and rebuilds the surah rows on the dispatcher. Choosing a surah stores its id in
 * App.QuranSetting, Load resolves and opens the file, and BtnPlayr_Click calls Play. Play, Pause,
 * Stop and a 500 ms timer share the wavePlayer, reader, inputPath and slider fields. Both lists
 * page lazily: reaching the bottom raises the page number and calls the loader again.
 */
using GalaSoft.MvvmLight.Messaging;
using MelroBex.Helpers;
using MelroBex.Models;
using MelroBex.Properties;
using MelroBex.Services;
using MelroBex.Sqlite.DataModel;
using MelroBex.Sqlite.Engine;
using NAudio.Wave;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace MelroBex.Views
{
    public partial class TelawaView : System.Windows.Controls.Page, INotifyPropertyChanged
    {
        /// <summary>
        /// Only the tag "Alfa" selects the name sort in FilterAndSortTalawaList; this starting
        /// value, like any other tag, selects the rewaya_short_name sort.
        /// </summary>
        string sortType = "Rewaya";
        public static audio_tracks _Tracks;
        /// <summary>
        /// Static, so every TelawaView instance reads and overwrites the same value.
        /// lstSurah_SelectionChanged sets it to the remote address of the selected row, even when a
        /// local copy exists.
        /// </summary>
        public static string SurahIdDownloadURL;

        public TelawaView()
        {
            // Comes first because the loaders below read and write named controls such as
            // Lst_QuranReciters, txtFilter and lstSurah.
            InitializeComponent();
            // Creates inputPathHistory and hooks the timer before any file can be opened;
            // AddToHistory calls Contains on that collection and would fail on null.
            MediaFoundationPlaybackViewModel();
            LoadReciters();
            // Needs at least one reciter row for the current language, or this indexer throws.
            // When LoadReciters selected index 0, the selection handler has already set
            // defultReciter to this same item.
            defultReciter = ReciterHaveAdioList[0];
            // The rebuild is only queued on the dispatcher. It runs after the constructor finishes
            // and replaces the DownloadModelAllSurah assigned below with a new object.
            LoadSuraList();

            DownloadModelAllSurah = new DownloadModelSurah
            {
                IsTelwa = true,
                IsPlaying = false,
                StatusRead = Visibility.Hidden,
                IsInProgress = false,
                Status = DownloadStatus.waiting,
                StatusDownloaded = Visibility.Visible,
                DownloadPercentage = 0,
                DownloadOperation = new DownloadOperation()
            };
        }

        /// <summary>
        /// The single context that every loader on this page queries.
        /// </summary>
        SqliteDContextService sqliteDContext = new SqliteDContextService();
        /// <summary>
        /// Bound as the ItemsSource of Lst_QuranReciters. Page 0 clears it, and each later page
        /// appends its rows to it.
        /// </summary>
        ObservableCollection<reciters_without_timings> ReciterHaveAdioList = new ObservableCollection<reciters_without_timings>();  
        ObservableCollection<audio_reciters> VoiceTranHaveAdioList = new ObservableCollection<audio_reciters>();

       
        /// <summary>
        /// Builds one page of reciters for the current language and filter text and adds it to
        /// ReciterHaveAdioList. Page 0 clears the list first and selects the first row. Later
        /// pages, started by the scroll and wheel handlers, append to what is shown.
        /// </summary>
        public void LoadReciters()
        {
            if (currentReciterPage==0)
            {
                ReciterHaveAdioList.Clear();
                // ItemsSource must be null before Items.Clear, because WPF throws
                // InvalidOperationException when Items is changed while ItemsSource is in use.
                Lst_QuranReciters.ItemsSource = null;
                Lst_QuranReciters.Items.Clear();
            }
            List<reciters_without_timings> defultReciters = new List<reciters_without_timings>();
                          
            // A Language_Defult other than 4 or 1 falls back to language 1 when the resource flow
            // direction is RightToLeft, and to 4 otherwise. Values 4 and 1 query their own
            // language.
            if (QuranView.Language_Defult != 4 && QuranView.Language_Defult != 1)
            {
                if (Properties.Resources.FlowDirection == "RightToLeft")
                {
                    // The descending sort on rewaya_id == 10 puts rows with rewaya_id 10 ahead of
                    // the rest. Only rows whose reciters_without_timings_id is below 1000 are
                    // kept.
                    defultReciters = sqliteDContext.reciters_without_timings.OrderBy(o => o.ID).OrderByDescending(d => d.rewaya_id == 10).Where(r => r.langauge_id == 1 && r.reciters_without_timings_id < 1000).ToList();
                }
                else
                {
                    defultReciters = sqliteDContext.reciters_without_timings.OrderBy(o => o.ID).OrderByDescending(d => d.rewaya_id == 10).Where(r => r.langauge_id == 4 && r.reciters_without_timings_id < 1000).ToList();
                }
            }
            else
            {
                defultReciters = sqliteDContext.reciters_without_timings.OrderBy(o => o.ID).OrderByDescending(d => d.rewaya_id == 10).Where(r => r.langauge_id == QuranView.Language_Defult && r.reciters_without_timings_id < 1000).ToList();
            }
            // The search text is escaped and, after TextHelper.AllowHamzatAndAlela, used as a
            // regular expression pattern, so characters such as '(' match themselves.
            if (!string.IsNullOrWhiteSpace(txtFilter.Text.Trim()))
            {
                string searchTxt = TextHelper.AllowHamzatAndAlela(Regex.Escape(txtFilter.Text.Trim()), true, false);
                defultReciters = defultReciters.Where(reciter => Regex.IsMatch(reciter.reciter_name.ToLower(), searchTxt.ToLower())).ToList();
            }

            // The count covers every filtered row, not only this page, so txtTotalReciter shows
            // the full number of matches.
            int count = defultReciters.Count();
            // Example: with 45 matches and pageSize 20, page 2 skips 40 rows and adds the
            // remaining 5.
            foreach (var item in defultReciters.Skip(currentReciterPage * pageSize).Take(pageSize).ToList())
            {
                ReciterHaveAdioList.Add(item);
            }
            Lst_QuranReciters.ItemsSource = ReciterHaveAdioList;
            // On the first page, selecting index 0 raises SelectionChanged, which reloads the
            // surah list for that reciter. A later page keeps the reciter already chosen.
            if (currentReciterPage == 0)
                Lst_QuranReciters.SelectedIndex = 0;

            // TotalReciterPage is what the scroll and wheel handlers compare currentReciterPage
            // against before they load another page.
            int totalPages = PagingHelper.GetPagesCount(count, pageSize);
            TotalReciterPage = totalPages;
            txtTotalReciter.Text = count.ToString();

        }

        /// <summary>
        /// Every change, clearing the box included, restarts paging at page 0, so the loaders clear
        /// the list instead of appending to it.
        /// </summary>
        private void txtFilter_Change(object sender, TextChangedEventArgs e)
        {
            currentReciterPage = 0;
            visibleReciterPage = 1;
            // When neither radio button is checked, the reciter list is filtered.
            if (Rdo_Reciter.IsChecked == true)
            {
                LoadRecitersFilter();
            }
            else if (Rdo_VoiceTrans.IsChecked == true)
            {
                LoadVoiceTranslationList();
            }
            else
            {
                LoadRecitersFilter();
            }

        }
        /// <summary>
        /// Does the same query, filter and paging as LoadReciters, but leaves no row selected. The
        /// surah list therefore keeps showing the reciter chosen before the filter changed.
        /// </summary>
        public void LoadRecitersFilter()
        {
            if (currentReciterPage == 0)
            {
                ReciterHaveAdioList.Clear();
                Lst_QuranReciters.ItemsSource = null;
                Lst_QuranReciters.Items.Clear();
            }
            List<reciters_without_timings> defultReciters = new List<reciters_without_timings>();

            if (QuranView.Language_Defult != 4 && QuranView.Language_Defult != 1)
            {
                if (Properties.Resources.FlowDirection == "RightToLeft")
                {
                    defultReciters = sqliteDContext.reciters_without_timings.OrderBy(o => o.ID).OrderByDescending(d => d.rewaya_id == 10).Where(r => r.langauge_id == 1 && r.reciters_without_timings_id < 1000).ToList();
                }
                else
                {
                    defultReciters = sqliteDContext.reciters_without_timings.OrderBy(o => o.ID).OrderByDescending(d => d.rewaya_id == 10).Where(r => r.langauge_id == 4 && r.reciters_without_timings_id < 1000).ToList();
                }
            }
            else
            {
                defultReciters = sqliteDContext.reciters_without_timings.OrderBy(o => o.ID).OrderByDescending(d => d.rewaya_id == 10).Where(r => r.langauge_id == QuranView.Language_Defult && r.reciters_without_timings_id < 1000).ToList();
            }
            if (!string.IsNullOrWhiteSpace(txtFilter.Text.Trim()))
            {
                string searchTxt = TextHelper.AllowHamzatAndAlela(Regex.Escape(txtFilter.Text.Trim()), true, false);
                defultReciters = defultReciters.Where(reciter => Regex.IsMatch(reciter.reciter_name.ToLower(), searchTxt.ToLower())).ToList();
            }
           
            int count = defultReciters.Count();
            foreach (var item in defultReciters.Skip(currentReciterPage * pageSize).Take(pageSize).ToList())
            {
                ReciterHaveAdioList.Add(item);
            }
            Lst_QuranReciters.ItemsSource = ReciterHaveAdioList;
            // Setting -1 can raise SelectionChanged, but that handler returns at once for a
            // negative index, so no surah reload follows.
            Lst_QuranReciters.SelectedIndex = -1;

            int totalPages = PagingHelper.GetPagesCount(count, pageSize);
            TotalReciterPage = totalPages;
            txtTotalReciter.Text = count.ToString();

        }

        /// <summary>
        /// Makes the clicked reciter current, restarts surah paging and the surah search, and
        /// rebuilds the surah rows for that reciter.
        /// </summary>
        private void Lst_QuranReciters_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (Lst_QuranReciters.SelectedIndex < 0)
            {
                return;
            }
            // The as cast gives null for an item that is not a reciters_without_timings; the
            // ReciterID update below is then skipped.
            defultReciter = (Lst_QuranReciters.SelectedItem as reciters_without_timings);
            currentSurahPage = 0;
            visibleSurahPage = 1;
            // If the box held text, clearing it raises txtSearchSurah_TextChanged, which queues
            // one rebuild; the call below queues another.
            txtSearchSurah.Text = "";
            LoadSuraList();
            if (defultReciter != null)
            {
                // ReciterID receives an id from this table here, and an audio_reciters id in
                // voice-translation mode.
                App.QuranSetting.ReciterID = defultReciter.reciters_without_timings_id;

            }
        }
        /// <summary>
        /// Reciter whose surahs LoadSuraList builds while Rdo_Reciter is checked.
        /// </summary>
        private reciters_without_timings defultReciter;
        /// <summary>
        /// Voice translation whose surahs LoadSuraList builds while Rdo_Reciter is not checked.
        /// </summary>
        private audio_reciters defultVoiceTrans;
        /// <summary>
        /// Rebuilds the surah rows for the current reciter or voice translation. Each row holds a
        /// local file path when that file exists, and otherwise a remote address.
        /// </summary>
        public Task LoadSuraList()
        {
             // The work is queued on the UI dispatcher, and the completed task below is returned
             // without waiting for it. Callers that read the surah rows right after the call still
             // see the previous rows.
             this.Dispatcher.InvokeAsync(() =>
            {

                // A new model with a new DownloadOperation is built on each call, so the rows of
                // any earlier list, and their download state, are no longer referenced from here.
                DownloadModelAllSurah = new DownloadModelSurah
                {
                    IsTelwa = true,
                    IsPlaying = false,
                    StatusRead = Visibility.Hidden,
                    IsInProgress = false,
                    Status = DownloadStatus.waiting,
                    StatusDownloaded = Visibility.Visible,
                    DownloadPercentage = 0,
                    DownloadOperation = new DownloadOperation()
                };
                if (currentSurahPage == 0)
                {
                    DownloadModelAllSurah.DownloadOperation.DownloadSurahList.Clear();
                    lstSurah.ItemsSource = null;
                    lstSurah.Items.Clear();
                }
                // Surah names for Language_Defult are used if that language has any rows;
                // otherwise the same RightToLeft rule as the reciter loaders picks language 1 or
                // 4.
                List<sura_translations> surah = sqliteDContext.sura_translations.Where(s => s.language_id == QuranView.Language_Defult).ToList();
                if (surah.Count == 0)
                {
                    if (Properties.Resources.FlowDirection == "RightToLeft")
                    {
                        surah = sqliteDContext.sura_translations.Where(s => s.language_id == 1).ToList();
                    }
                    else
                    {
                        surah = sqliteDContext.sura_translations.Where(s => s.language_id == 4).ToList();
                    }
                }
                if (!string.IsNullOrWhiteSpace(txtSearchSurah.Text.Trim()))
                {
                    string searchTxt = TextHelper.AllowHamzatAndAlela(Regex.Escape(txtSearchSurah.Text.Trim()), true, false);
                    surah = surah.Where(surah => Regex.IsMatch(surah.name.ToLower(), searchTxt.ToLower())).ToList();
                }

                var count = surah.Count();
                // pageSizeSurah is 120, above 114, the highest sura_id that the next and back
                // buttons allow.
                List<sura_translations> sura = surah.Skip(currentSurahPage * pageSizeSurah).Take(pageSizeSurah).ToList();

                int totalPages = PagingHelper.GetPagesCount(count, pageSizeSurah);
                TotalSurahPage = totalPages;
                txtTotalSurah.Text = count.ToString();
                // The mode depends on Rdo_Reciter alone; any other state builds voice-translation
                // rows from defultVoiceTrans.
                if (Rdo_Reciter.IsChecked == true)
                {
                    foreach (var item in sura)
                    {
                        bool isFoundOffline = false;
                        string tracks_base_url = "";
                        // This return leaves the whole queued lambda, so ItemsSource, the labels,
                        // Stop and the counters below are not set when no reciter is chosen.
                        if (defultReciter == null)
                        {
                            return;
                        }
                        // The local layout is base directory, data\quran\talawa, reciter id,
                        // rewaya_id, then the sura_id as three digits. Example: sura 7 gives file
                        // 007.mp3.
                        tracks_base_url = AppDomain.CurrentDomain.BaseDirectory + @"data\quran\talawa\" + defultReciter.reciters_without_timings_id.ToString() + @"\" + defultReciter.rewaya_id.ToString() + @"\" + item.sura_id.ToString("D3") + ".mp3";
                        if (!File.Exists(tracks_base_url))
                        {
                            // Without a local file, the path becomes the reciter's mushaf_base_url
                            // plus "/" and the same three-digit file name.
                            tracks_base_url = defultReciter.mushaf_base_url + "/" + item.sura_id.ToString("D3") + ".mp3";
                        }
                        else
                        {
                            isFoundOffline = true;

                        }
                        // A local file marks the row downloaded, shows StatusRead and hides the
                        // download button. A remote row is waiting with the opposite visibilities.
                        DownloadModelAllSurah.DownloadOperation.DownloadSurahList.Add(new DownloadModelSurah
                        {
                            Reciters_without_timings = defultReciter,
                            Path = tracks_base_url,
                            IsTelwa = true,
                            IsPlaying = false,
                            Surah = item,
                            StatusRead = !isFoundOffline ? Visibility.Hidden : Visibility.Visible,
                            IsInProgress = true,
                            Status = (!isFoundOffline ? DownloadStatus.waiting : DownloadStatus.downloaded),
                            StatusDownloaded = !isFoundOffline ? Visibility.Visible : Visibility.Hidden,
                            DownloadPercentage = 0,
                            DownloadOperation = new DownloadOperation()
                        });
                    }
                    lstSurah.ItemsSource = DownloadModelAllSurah.DownloadOperation.DownloadSurahList;
                    txtReciter.Text = defultReciter.reciter_name;
                    txtRewayaName.Text = "  " + defultReciter.rewaya_short_name;
                    // With no selected surah the name label is cleared, and BtnPlayr_Click then
                    // refuses to play.
                    if (lstSurah.SelectedIndex == -1)
                    {
                        txtSurahName.Text = "";
                    }
                    else
                    {
                        DownloadModelSurah = DownloadModelAllSurah.DownloadOperation.DownloadSurahList[lstSurah.SelectedIndex];
                        txtSurahName.Text = DownloadModelSurah.Surah.name;

                    }
                }
                else
                {
                    foreach (var item in sura)
                    {
                        bool isFoundOffline = false;
                        string tracks_base_url = "";
                        if (defultVoiceTrans == null)
                        {
                            return;
                        }
                        // Same layout as the reciter branch, keyed by audio_reciters_id. The
                        // fallback address uses tracks_base_url instead of mushaf_base_url.
                        tracks_base_url = AppDomain.CurrentDomain.BaseDirectory + @"data\quran\talawa\" + defultVoiceTrans.audio_reciters_id.ToString() + @"\" + defultVoiceTrans.rewaya_id.ToString() + @"\" + item.sura_id.ToString("D3") + ".mp3";
                        if (!File.Exists(tracks_base_url))
                        {
                            tracks_base_url = defultVoiceTrans.tracks_base_url + "/" + item.sura_id.ToString("D3") + ".mp3";
                        }
                        else
                        {
                            isFoundOffline = true;

                        }

                        DownloadModelAllSurah.DownloadOperation.DownloadSurahList.Add(new DownloadModelSurah
                        {
                            Audio_Reciters = defultVoiceTrans,
                            Path = tracks_base_url,
                            IsTelwa = true,
                            IsPlaying = false,
                            Surah = item,
                            StatusRead = !isFoundOffline ? Visibility.Hidden : Visibility.Visible,
                            IsInProgress = true,
                            Status = (!isFoundOffline ? DownloadStatus.waiting : DownloadStatus.downloaded),
                            StatusDownloaded = !isFoundOffline ? Visibility.Visible : Visibility.Hidden,
                            DownloadPercentage = 0,
                            DownloadOperation = new DownloadOperation()
                        });
                    }
                    lstSurah.ItemsSource = DownloadModelAllSurah.DownloadOperation.DownloadSurahList;
                    if (lstSurah.SelectedIndex == -1)
                    {
                        txtSurahName.Text = "";
                    }
                    else
                    {
                        DownloadModelSurah = DownloadModelAllSurah.DownloadOperation.DownloadSurahList[lstSurah.SelectedIndex];
                        txtSurahName.Text = DownloadModelSurah.Surah.name;
                    }
                    txtReciter.Text = defultVoiceTrans.name;
                    txtRewayaName.Text = "  " + defultVoiceTrans.rewaya_short_name;
                }
                // Halts any playing track, because the rows now refer to a different reciter or
                // page.
                Stop();
                txtTotalDownload.Text = DownloadModelAllSurah.DownloadOperation.DownloadSurahList.Count.ToString();

                // CurrentBook starts at the number of rows already on disk.
                DownloadModelAllSurah.DownloadOperation.CurrentBook = DownloadModelAllSurah.DownloadOperation.DownloadSurahList.Where(x => x.Status == DownloadStatus.downloaded).Count();


            });
            return Task.CompletedTask;
        }

        /// <summary>
        /// Clears every row's playing flag, remembers the chosen row, records its remote address
        /// and its sura id, opens the track through Load, and then starts it through
        /// BtnPlayr_Click.
        /// </summary>
        private void lstSurah_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            foreach (DownloadModelSurah item in lstSurah.Items)
            {
                item.IsPlaying = false;
            }
            DownloadModelSurah = (lstSurah.SelectedItem as DownloadModelSurah);
            if (DownloadModelSurah == null)
            {
                // Null is given when the selection is cleared, for example when ItemsSource is
                // reset or set to null.
                return;
            }

            if (Rdo_Reciter.IsChecked == true)
            {
 if (DownloadModelSurah.Reciters_without_timings != null)
                {
                    // SurahIdDownloadURL keeps its earlier value when the row has no reciter
                    // object of the kind the current mode needs.
                    SurahIdDownloadURL = DownloadModelSurah.Reciters_without_timings.mushaf_base_url + "/" + DownloadModelSurah.Surah.sura_id.ToString("D3") + ".mp3";
                }
            }
            else
            {
 if (DownloadModelSurah.Audio_Reciters != null)
                {
                    SurahIdDownloadURL = DownloadModelSurah.Audio_Reciters.tracks_base_url + "/" + DownloadModelSurah.Surah.sura_id.ToString("D3") + ".mp3";
                }
            }
           

            

            // Load runs before BtnPlayr_Click so that InputPath already names the new track when
            // Play opens it.
            App.QuranSetting.SuraID = DownloadModelSurah.Surah.sura_id;
            Load();
            BtnPlayr_Click(null, null);


        }

        /// <summary>
        /// Moves a single row through its download states. A waiting, paused or failed row starts
        /// downloading, a running one is cancelled, and a cancelled one goes back to waiting with 0
        /// percent, so another click is needed to start it again. Any other status is ignored.
        /// </summary>
        private void BtnDownload_Click(object sender, RoutedEventArgs e)
        {
            Button myButton = sender as Button;
            // The button sits inside a row template, so its DataContext is that row. The row also
            // becomes the page's current DownloadModelSurah.
            DownloadModelSurah = myButton.DataContext as DownloadModelSurah;
            if (DownloadModelSurah.Status == DownloadStatus.waiting ||
                DownloadModelSurah.Status == DownloadStatus.paused ||
                DownloadModelSurah.Status == DownloadStatus.failed)
            {
                // Not awaited, so the handler returns once Download reaches its first await and
                // the transfer goes on in the background.
                Download(DownloadModelSurah, false);
            }
            else if (DownloadModelSurah.Status == DownloadStatus.inprogress)
            {
                // Cancels the token of this row's own DownloadOperation only.
                DownloadModelSurah.DownloadOperation.cts.Cancel();
                DownloadModelSurah.Status = DownloadStatus.cancled;
            }
            else if (DownloadModelSurah.Status == DownloadStatus.cancled)
            {
                DownloadModelSurah.Status = DownloadStatus.waiting;
                DownloadModelSurah.DownloadPercentage = 0;

            }

        }
        /// <summary>
        /// Starts a transfer through the row's DownloadOperation. A cancelled token source is
        /// replaced before DownloadContentAsyc is called with "Canceled"; otherwise a new source is
        /// made and the call gets "All".
        /// </summary>
        private async Task Download(DownloadModelSurah SuraDownload, bool isDownloadList)
        {
            if (SuraDownload.DownloadOperation.cts.IsCancellationRequested == true)
            {
                SuraDownload.DownloadOperation.cts = new CancellationTokenSource();
                await SuraDownload.DownloadOperation.DownloadContentAsyc("Canceled", isDownloadList);
            }
            else
            {
                if (isDownloadList != true)
                {
                    // For a single download, the row is added to the list of its own
                    // DownloadOperation, which LoadSuraList created empty for that row.
                    SuraDownload.DownloadOperation.DownloadSurahList.Add(SuraDownload);
                }
                else
                {
                    // For a whole-list download, the row is DownloadModelAllSurah, whose list
                    // already holds the shown rows, so only the total and the list flag are set.
                    txtTotalDownload.Text = SuraDownload.DownloadOperation.DownloadSurahList.Count.ToString();
                    DownloadModelAllSurah.DownloadOperation.IsDownloadList = true;
                }

                // A fresh source per start, because a token that was cancelled cannot be reset.
                SuraDownload.DownloadOperation.cts = new CancellationTokenSource();
                await SuraDownload.DownloadOperation.DownloadContentAsyc("All", isDownloadList);
            }

        }
        /// <summary>
        /// Clears every row's playing flag, marks the current row as playing, and calls Play. Play
        /// resumes the open track at the slider position, or opens the track named by InputPath.
        /// </summary>
        private void BtnPlayr_Click(object sender, RoutedEventArgs e)
        {

            foreach (DownloadModelSurah item in lstSurah.Items)
            {
                item.IsPlaying = false;
            }


            // An empty surah label means no surah is chosen, so nothing is played and the buttons
            // stay as they are.
            if (txtSurahName.Text != "")
            {
                if (DownloadModelSurah != null)
                {
                    // If the current row is among the shown rows, the loop above has just cleared
                    // its flag, so this toggle sets it to true.
                    if (DownloadModelSurah.IsPlaying == true)
                    {
                        DownloadModelSurah.IsPlaying = false;
                    }
                    else
                    {
                        DownloadModelSurah.IsPlaying = true;
                    }
                }
              

                Play();
                // Hiding BtnPlayr while BtnPause is shown is the state that BtnPlayrOnline_Click
                // reads as playing.
                this.BtnPlayr.Visibility = Visibility.Hidden;
                this.BtnPause.Visibility = Visibility.Visible;
            }


        }
        /// <summary>
        /// Pauses playback and clears the row flags; the reader stays open, so the next Play
        /// resumes from the timer's last slider position.
        /// </summary>
        private void BtnPause_Click(object sender, RoutedEventArgs e)
        {


            foreach (DownloadModelSurah item in lstSurah.Items)
            {
                item.IsPlaying = false;
            }
            Pause();
            this.BtnPause.Visibility = Visibility.Hidden;
            this.BtnPlayr.Visibility = Visibility.Visible;


        }
     
        /// <summary>
        /// Stop resets the buttons only when a player exists, so this also swaps them when no
        /// player has been created.
        /// </summary>
        private void BtnCloseFooter_Click(object sender, RoutedEventArgs e)
        {
            Stop();
            if (this.BtnPlayr.Visibility == Visibility.Hidden)
            {
                this.BtnPlayr.Visibility = Visibility.Visible;
                this.BtnPause.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Maps a 0 to 100 slider to NAudio's 0.0 to 1.0 volume; for example 75 gives 0.75. Changes
        /// made before any player exists are ignored.
        /// </summary>
        private void SoundPlayerBar_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (wavePlayer == null)
            {
                return;
            }
            wavePlayer.Volume = (float)SoundPlayerBar.Value / 100;
          
        }

        /// <summary>
        /// Moves to the next sura id, capped at 114, and plays it.
        /// </summary>
        private void BtnFrontSurah_Click(object sender, RoutedEventArgs e)
        {
            if (App.QuranSetting.SuraID == 114)
            {
                return;
            }
            App.QuranSetting.SuraID = App.QuranSetting.SuraID + 1;
            // The row is looked up by sura id among the loaded rows. If the search filter hides
            // that surah, the lookup gives null and Load returns without changing the file.
            this.DownloadModelSurah = this.DownloadModelAllSurah.DownloadOperation.DownloadSurahList.Where(x => x.Surah.sura_id == App.QuranSetting.SuraID).FirstOrDefault();
            Load();

            // Queued on the dispatcher, so the click runs after this handler returns.
            this.Dispatcher.InvokeAsync(() =>
            {

                BtnPlayr_Click(null, null);

            });

        }

        /// <summary>
        /// Mirror of BtnFrontSurah_Click that moves down to the previous sura id and stops at 1.
        /// </summary>
        private void BtnBackSurah_Click(object sender, RoutedEventArgs e)
        {
            if (App.QuranSetting.SuraID == 1)
            {
                return;
            }
            App.QuranSetting.SuraID = App.QuranSetting.SuraID - 1;
            this.DownloadModelSurah = this.DownloadModelAllSurah.DownloadOperation.DownloadSurahList.Where(x => x.Surah.sura_id == App.QuranSetting.SuraID).FirstOrDefault();
            Load();
            this.Dispatcher.InvokeAsync(() =>
            {

                BtnPlayr_Click(null, null);

            });



        }

        private void SliderPlayer_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            
        }

        // Audio
        public void MediaFoundationPlaybackViewModel()
        {
           
           
            // Sets up the audio state: the path history starts empty and the timer updates the
            // position slider twice a second.
            inputPathHistory = new ObservableCollection<string>();
            // A DispatcherTimer raises Tick on the UI thread, so TimerOnTick can write to the
            // slider and label directly.
            timer.Interval = TimeSpan.FromMilliseconds(500);
            timer.Tick += TimerOnTick;
        }
      
        #region Audio Properties
        /// <summary>
        /// A player that does not exist yet counts as not playing.
        /// </summary>
        public bool IsPlaying
        {
            get { return wavePlayer != null && wavePlayer.PlaybackState == PlaybackState.Playing; }
        }

        /// <summary>
        /// A player that does not exist yet counts as stopped.
        /// </summary>
        public bool IsStopped
        {
            get { return wavePlayer == null || wavePlayer.PlaybackState == PlaybackState.Stopped; }
        }


        public IEnumerable<string> InputPathHistory { get { return inputPathHistory; } }

        /// <summary>
        /// Copies playback progress into the slider and the start-time label on each tick. While
        /// playback is paused or stopped, each tick calls Pause again, which re-raises the
        /// IsPlaying and IsStopped notifications.
        /// </summary>
        private void TimerOnTick(object sender, EventArgs eventArgs)
        {
            if (reader != null)
            {
                // reader is only created in Play after CreatePlayer, so wavePlayer is set whenever
                // reader is.
                if (wavePlayer.PlaybackState == PlaybackState.Playing)
                {
                    // Progress is bytes read over total bytes, scaled to SliderMax and capped
                    // there. Example: Position 3,000,000 of Length 12,000,000 gives 2.5. The field
                    // is written directly, bypassing the setter, so no seek happens.
                    sliderPosition = Math.Min(SliderMax, (reader.Position * SliderMax) / reader.Length);
                    SliderPositionPlayer.Value = sliderPosition;
                    //Current Playback Position
                    txtStartTimer.Text = TimeSpan.FromSeconds(reader.CurrentTime.TotalSeconds).ToString("hh':'mm':'ss");

                }
                else
                {
                    Pause();
                }
            }
        }       

        /// <summary>
        /// Slider position on a 0 to SliderMax scale, written by the timer, Play, Stop, Load and
        /// the SliderPosition setter.
        /// </summary>
        private double sliderPosition = 0.0;  
        /// <summary>
        /// The setter seeks the open reader to the matching fraction of the track and updates the
        /// slider control and the start-time label.
        /// </summary>
        public double SliderPosition
        {
            get
            {
                return sliderPosition;
            }
            set
            {
                // Setting the same value again does nothing, so no second seek happens.
                if (sliderPosition != value)
                {
                    sliderPosition = value;
                    if (reader != null)
                    {
                        long position = (long)((reader.TotalTime.TotalMilliseconds * sliderPosition) / SliderMax);
                        reader.Position = position;
                        // Moving back to 0 shows the play button again and hides pause.
                        if (sliderPosition == 0)
                        {
                            this.BtnPlayr.Visibility = Visibility.Visible;
                            this.BtnPause.Visibility = Visibility.Hidden;
                        }
                    }
                    SliderPositionPlayer.Value = sliderPosition;

                    if (sliderPosition > 0)
                    {
                        if (reader == null)
                        {
                            return;
                        }
                        // Example: a 240,000 ms track with slider 5 of SliderMax 10 seeks to
                        // 120,000 ms, two minutes in. With no reader the setter returns before
                        // touching the label.
                        reader.CurrentTime = TimeSpan.FromMilliseconds((long)(reader.TotalTime.TotalMilliseconds * sliderPosition / SliderMax));

                        //Current Playback Position
                        txtStartTimer.Text = TimeSpan.FromSeconds(reader.CurrentTime.TotalSeconds).ToString("hh':'mm':'ss");
                    }


                }
            }
        }
        /// <summary>
        /// Stops the current playback before opening, so the slider and labels are reset for the
        /// new track.
        /// </summary>
        private void SelectInputFile(string  pathFile)
        {
            Stop();
            TryOpenInputFile(pathFile);
        }
        /// <summary>
        /// The MediaFoundationReader probe runs on a background task that is waited for, so a
        /// failure reaches the catch below; the history entry and format are filled in by that task.
        /// </summary>
        private bool TryOpenInputFile(string file)
        {
            bool isValid = false;
            try
            {
                // The UI thread blocks in Wait until the reader has opened the file or address, or
                // has failed.
                Task.Run(() =>
                {
                    using (var mediaFoundationReader = new MediaFoundationReader(file))
                    {
                        DefaultDecompressionFormat = mediaFoundationReader.WaveFormat.ToString();
                        InputPath = file;
                        isValid = true;
                    }
                }).Wait();
                // Reached only when the probe did not throw. On failure, inputPath and InputPath
                // keep their earlier value.
                isValid = true;
                inputPath = file;
               
            }
            catch (Exception e)
            {
                // Because Wait wraps the probe's exception in an AggregateException, the message
                // shown is that wrapper's message.
                MessageBox.Show("Not a supported input file (" + e.Message + ")");
            }
            // The result is ignored by SelectInputFile, the only caller.
            return isValid;
        }

        private string defaultDecompressionFormat;
        /// <summary>
        /// Created lazily by Play through CreatePlayer and kept for later tracks.
        /// </summary>
        private IWavePlayer wavePlayer;
        /// <summary>
        /// The open track. Load disposes it and sets it to null so that the next Play opens the new
        /// file.
        /// </summary>
        private WaveStream reader;
        private string inputPath;
        private ObservableCollection<string> inputPathHistory;
        /// <summary>
        /// Path that the current reader was opened from; Play compares it with inputPath to decide
        /// whether to reopen.
        /// </summary>
        private string lastPlayed = null;
        /// <summary>
        /// The slider scale: 0 is the start of the track and 10 its end.
        /// </summary>
        private const double SliderMax = 10.0;
        private readonly DispatcherTimer timer = new DispatcherTimer();

        public string DefaultDecompressionFormat
        {
            get
            {
                return defaultDecompressionFormat;
            }
            set
            {
                defaultDecompressionFormat = value;
                OnPropertyChanged("DefaultDecompressionFormat");
            }
        }
        /// <summary>
        /// Setting a new path also adds it to the history. Setting the same path again neither adds
        /// it nor raises a notification.
        /// </summary>
        public string InputPath
        {
            get
            {
                return inputPath;
            }

            set
            {
                if (inputPath != value)
                {
                    inputPath = value;
                    AddToHistory(value);
                    OnPropertyChanged("InputPath");
                }
            }
        }
        /// <summary>
        /// Keeps each path once; a repeat is ignored.
        /// </summary>
        private void AddToHistory(string value)
        {
            if (!inputPathHistory.Contains(value))
            {
                inputPathHistory.Add(value);
            }
        }
        /// <summary>
        /// Current surah row used by Load, the play buttons and the download button. Null when the
        /// selection is cleared or when a next/back lookup finds no row.
        /// </summary>
        private DownloadModelSurah DownloadModelSurah = new DownloadModelSurah();

        public event PropertyChangedEventHandler PropertyChanged;
      
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The handler is copied to a local first, so a subscriber removed between the null
            // check and the call cannot cause a null reference.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Slider value kept from the control for Play, used when sliderPosition is 0. Stop and
        /// Load reset it.
        /// </summary>
        double SliderCurrent;
        /// <summary>
        /// Stops playback and resets the buttons, labels and both slider values. With no player
        /// yet, it does nothing at all.
        /// </summary>
        private void Stop()
        {
            if (wavePlayer != null)
            {
                wavePlayer.Stop();

                this.BtnPlayr.Visibility = Visibility.Visible;
                this.BtnPause.Visibility = Visibility.Hidden;

                // The field is set directly, bypassing SliderPosition, so no seek is made on the
                // reader.
                sliderPosition = 0;
                //Current Playback Position
                txtStartTimer.Text = "00:00:00";
                lblEndTimer.Text = "00:00:00";

                SliderCurrent = 0;
                SliderPositionPlayer.Value = 0;
            }
        }
        /// <summary>
        /// Pauses playback if a player exists and raises the two state notifications; the position
        /// is kept.
        /// </summary>
        private void Pause()
        {
            if (wavePlayer != null)
            {
                wavePlayer.Pause();
                OnPropertyChanged("IsPlaying");
                OnPropertyChanged("IsStopped");
            }
        }
        /// <summary>
        /// Opens InputPath if it differs from the last played file, seeks according to the slider,
        /// shows the track length and starts playback and the progress timer. It does nothing while
        /// InputPath is empty.
        /// </summary>
        private void Play()
        {
            if (String.IsNullOrEmpty(InputPath))
            {
                return;
            }
            if (wavePlayer == null)
            {
                CreatePlayer();
            }

            // A different path means the old reader is disposed here and a new one is opened
            // below.
            if (lastPlayed != inputPath && reader != null)
            {
                reader.Dispose();
                reader = null;
            }
            if (reader == null)
            {
                // Init binds the new reader to the player, and the slider is reset so the track
                // starts from the beginning.
                reader = new MediaFoundationReader(inputPath);
                lastPlayed = inputPath;
                wavePlayer.Init(reader);
                sliderPosition = 0;
            }

            // After a pause, the timer has left sliderPosition above 0, so playback resumes there,
            // up to one 500 ms tick behind where it stopped.
            if (sliderPosition > 0)
            {
                //Current Playback Position
                reader.CurrentTime = TimeSpan.FromMilliseconds((long)(reader.TotalTime.TotalMilliseconds * (SliderPosition) / SliderMax));


               
            }
            else
            {
                // Picks up a value the user moved the slider control to while sliderPosition
                // stayed 0.
                if (SliderPositionPlayer.Value > 0)
                {
                    SliderCurrent = SliderPositionPlayer.Value;
                }
                //Current Playback Position
                reader.CurrentTime = TimeSpan.FromMilliseconds((long)(reader.TotalTime.TotalMilliseconds * (SliderCurrent) / SliderMax));

            }

            // The end label shows the track length; for example 5400 seconds gives "01:30:00".
            lblEndTimer.Text = TimeSpan.FromSeconds(reader.TotalTime.TotalSeconds).ToString("hh':'mm':'ss");

            wavePlayer.Play();
            OnPropertyChanged("IsPlaying");
            OnPropertyChanged("IsStopped");
            // Starting an already running DispatcherTimer leaves it running.
            timer.Start();
        }
        private void CreatePlayer()
        {
             // WaveOutEvent plays on a background thread and needs no window handle.
             wavePlayer = new WaveOutEvent();
        }
        /// <summary>
        /// Disposes the player and the reader if they were created. The fields keep their
        /// references afterwards.
        /// </summary>
        public void Dispose()
        {
            if (wavePlayer != null)
            {
                wavePlayer.Dispose();

            }
            if (reader != null)
            {
                reader.Dispose();

            }
        }
        private void WavePlayerOnPlaybackStopped(object sender, StoppedEventArgs stoppedEventArgs)
        {
         
        }
        #endregion

        /// <summary>
        /// Resolves the current row's file, local or remote, by the same rule as LoadSuraList. It
        /// then writes the path back into the row, drops the open reader and opens the new input.
        /// All work is synchronous, and the task returned is already complete.
        /// </summary>
        private Task Load()
        {
            if (DownloadModelSurah == null)
            {
                return Task.CompletedTask;
            }

            string tracks_base_url = "";
            if (Rdo_Reciter.IsChecked == true)
            {
                // A row built in voice-translation mode has no reciter object, so Load does
                // nothing after a mode switch until the rows are rebuilt.
                if (DownloadModelSurah.Reciters_without_timings == null)
                {
                    return Task.CompletedTask;
                }
                tracks_base_url = AppDomain.CurrentDomain.BaseDirectory + @"data\quran\talawa\" + DownloadModelSurah.Reciters_without_timings.reciters_without_timings_id.ToString() + @"\" + DownloadModelSurah.Reciters_without_timings.rewaya_id.ToString() + @"\" + DownloadModelSurah.Surah.sura_id.ToString("D3") + ".mp3";
                if (!File.Exists(tracks_base_url))
                {

                    tracks_base_url = DownloadModelSurah.Reciters_without_timings.mushaf_base_url + "/" + DownloadModelSurah.Surah.sura_id.ToString("D3") + ".mp3";

                }
                DownloadModelSurah.Path = tracks_base_url;
                DownloadModelSurah.IsTelwa = true;

                // Disposing here makes Play open the new track even when the path is the same as
                // before.
                if (reader != null)
                {
                    reader.Dispose();
                    reader = null;
                    this.BtnPlayr.Visibility = Visibility.Visible;
                    this.BtnPause.Visibility = Visibility.Hidden;
                }
                txtSurahName.Text = DownloadModelSurah.Surah.name;
                // SelectInputFile calls Stop and then opens the path, so InputPath names this
                // track before BtnPlayr_Click runs.
                SelectInputFile(tracks_base_url);
            }
            else
            {
                if (DownloadModelSurah.Audio_Reciters == null)
                {
                    return Task.CompletedTask;
                }
                tracks_base_url = AppDomain.CurrentDomain.BaseDirectory + @"data\quran\talawa\" + DownloadModelSurah.Audio_Reciters.audio_reciters_id.ToString() + @"\" + DownloadModelSurah.Audio_Reciters.rewaya_id.ToString() + @"\" + DownloadModelSurah.Surah.sura_id.ToString("D3") + ".mp3";
                if (!File.Exists(tracks_base_url))
                {

                    tracks_base_url = DownloadModelSurah.Audio_Reciters.tracks_base_url + "/" + DownloadModelSurah.Surah.sura_id.ToString("D3") + ".mp3";

                }
                DownloadModelSurah.Path = tracks_base_url;
                DownloadModelSurah.IsTelwa = true;

              

                if (reader != null)
                {
                    reader.Dispose();
                    reader = null;
                    this.BtnPlayr.Visibility = Visibility.Visible;
                    this.BtnPause.Visibility = Visibility.Hidden;
                }
                txtSurahName.Text = DownloadModelSurah.Surah.name;
                SelectInputFile(tracks_base_url);

            }

            

            // Resets the position state so the new track plays from its start.
            sliderPosition = 0;
            //Current Playback Position
            txtStartTimer.Text = "00:00:00";
            lblEndTimer.Text = "00:00:00";

            SliderCurrent = 0;
            SliderPositionPlayer.Value = 0;



            return Task.CompletedTask;
        }

        /// <summary>
        /// Rebuilds the surah rows for the new search text. Only non-empty text restarts paging at
        /// page 0; clearing the box keeps the current page.
        /// </summary>
        private void txtSearchSurah_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(txtSearchSurah.Text.Trim()))
            {
                currentSurahPage = 0;
                visibleSurahPage = 1;
            }
            LoadSuraList();
        }

        /// <summary>
        /// Only stops playback when the page unloads; the reader and player stay allocated.
        /// </summary>
        private void Page_Unloaded(object sender, RoutedEventArgs e)
        {
            Stop();
        }

        /// <summary>
        /// Takes the sort key from the chosen item's Tag and re-sorts the reciters loaded so far.
        /// </summary>
        private void cmbSortType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cmbSortType.Items.Count > 0 && cmbSortType.SelectedItem != null)
            {
                sortType = (cmbSortType.SelectedItem as System.Windows.Controls.ComboBoxItem).Tag as string;

            }
            // Only rows already loaded are sorted. A later LoadReciters call sets ItemsSource back
            // to ReciterHaveAdioList in load order.
            FilterAndSortTalawaList(ReciterHaveAdioList.ToList());

        }
        /// <summary>
        /// Both sorts are descending. The sorted reciters are shown in the reciter list.
        /// </summary>
        private void FilterAndSortTalawaList(List<reciters_without_timings> downloadModelTalawa)
        {
            // An empty list leaves the shown reciters unchanged.
            if (downloadModelTalawa.Count == 0)
            {
                return;
            }
            if (sortType == "Alfa")
            {
                // A new list is bound, so the sort does not change ReciterHaveAdioList itself.
                Lst_QuranReciters.ItemsSource = downloadModelTalawa.OrderByDescending(x => x.reciter_name).ToList();
            }
            else
            {
                Lst_QuranReciters.ItemsSource = downloadModelTalawa.OrderByDescending(s => s.rewaya_short_name).ToList();
            }

        }

        int visibleReciterPage = 1;
        int visibleSurahPage = 1;
        /// <summary>
        /// Zero-based page index into the reciter or voice-translation results; both loaders share
        /// it and TotalReciterPage.
        /// </summary>
        int currentReciterPage = 0;
        int TotalReciterPage;
        /// <summary>
        /// Rows per reciter page; for example 45 matches make three pages of 20, 20 and 5.
        /// </summary>
        int pageSize = 20;

        int currentSurahPage = 0;
        int TotalSurahPage;
        /// <summary>
        /// Rows per surah page, matched against TotalSurahPage by the surah scroll and wheel
        /// handlers.
        /// </summary>
        int pageSizeSurah = 120;
       
        /// <summary>
        /// On wheel down, scrolls one line and, once within 20 units of the bottom, loads the next
        /// reciter page unless the last one is shown.
        /// </summary>
        private void Lst_QuranReciters_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            ListBox lst = sender as ListBox;
            // A negative Delta means the wheel turned toward the user, which is a downward scroll.
            if (e.Delta < 0)
            {
                // The list's first ScrollViewer found in depth-first order, which for a ListBox is
                // its own scroller.
                var scrollViewer = FindVisualChildren<ScrollViewer>(lst).FirstOrDefault();
                scrollViewer.LineDown();
                if (scrollViewer.ContentVerticalOffset >= scrollViewer.ScrollableHeight - 20)
                {
                    // With 3 pages, index 2 is the last, so loading stops once currentReciterPage
                    // reaches TotalReciterPage - 1.
                    if (currentReciterPage >= TotalReciterPage - 1)
                    {
                        return;
                    }
                    currentReciterPage++;
                    visibleReciterPage++;

                    LoadReciters();
                }
            }
        }

        /// <summary>
        /// Yields every descendant of type T depth first, each child before its own descendants. A
        /// null start yields nothing.
        /// </summary>
        static IEnumerable<T> FindVisualChildren<T>(DependencyObject depObj)
      where T : DependencyObject
        {
            if (depObj != null)
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(depObj, i);
                    if (child != null && child is T)
                    {
                        yield return (T)child;
                    }

                    foreach (T childOfChild in FindVisualChildren<T>(child))
                    {
                        yield return childOfChild;
                    }
                }
            }
        }


        /// <summary>
        /// Loads the next reciter page when the vertical scroll bar reaches its maximum; horizontal
        /// scrolling is ignored.
        /// </summary>
        private void Lst_QuranReciters_Scroll(object sender, System.Windows.Controls.Primitives.ScrollEventArgs e)
        {

            var scrollBar = e.OriginalSource as ScrollBar;
            if (scrollBar.Orientation == Orientation.Horizontal)
            {
                return;
            }

            // Only the exact maximum counts, so scrolling that stops just short of the end loads
            // nothing.
            if (scrollBar.Value == scrollBar.Maximum)
            {
                if (currentReciterPage >= TotalReciterPage - 1)
                {
                    return;
                }
                currentReciterPage++;
                visibleReciterPage++;

                LoadReciters();
            }
            double ScrolledPosition = scrollBar.Value;
            double minScrolledPosition = scrollBar.Minimum;

        }
        /// <summary>
        /// Same rule as the reciter scroll handler, applied to surah pages and LoadSuraList.
        /// </summary>
        private void lstSurah_Scroll(object sender, System.Windows.Controls.Primitives.ScrollEventArgs e)
        {

            var scrollBar = e.OriginalSource as ScrollBar;
            if (scrollBar.Orientation == Orientation.Horizontal)
            {
                return;
            }

            if (scrollBar.Value == scrollBar.Maximum)
            {
                if (currentSurahPage >= TotalSurahPage - 1)
                {
                    return;
                }
                currentSurahPage++;
                visibleSurahPage++;

                LoadSuraList();
            }
            double ScrolledPosition = scrollBar.Value;
            double minScrolledPosition = scrollBar.Minimum;

        }

        /// <summary>
        /// Same rule as the reciter wheel handler, applied to surah pages and LoadSuraList.
        /// </summary>
        private void lstSurah_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            ListBox lst = sender as ListBox;
            if (e.Delta < 0)
            {
                var scrollViewer = FindVisualChildren<ScrollViewer>(lst).FirstOrDefault();
                scrollViewer.LineDown();
                if (scrollViewer.ContentVerticalOffset >= scrollViewer.ScrollableHeight - 20)
                {
                    if (currentSurahPage >= TotalSurahPage - 1)
                    {
                        return;
                    }
                    currentSurahPage++;
                    visibleSurahPage++;

                    LoadSuraList();
                }
            }
        }


        // Reciter
   
        private List<audio_reciters> QuranRecitersList;
        /// <summary>
        /// Fills the voice-translation list with one page of audio_reciters whose name matches the
        /// filter text, and selects the first. Unlike the reciter loaders, it clears
        /// ReciterHaveAdioList on every call, not only on page 0.
        /// </summary>
        public void LoadVoiceTranslationList()
        {
            ReciterHaveAdioList.Clear();
            Lst_QuranReciters.ItemsSource = null;
            Lst_QuranReciters.Items.Clear();

            List<audio_reciters> Reciters = new List<audio_reciters>();

            // Language_Defult=4 means Eng lang
            int IntegerLangID;
            // The language comes from the resource flow direction alone, not from Language_Defult.
            if (Properties.Resources.FlowDirection == "RightToLeft")
            {
                IntegerLangID = 1;
            }
            else
            {
                IntegerLangID = 4;
            }

            if (Rdo_VoiceTrans.IsChecked == true)
            {
                QuranRecitersList = new List<audio_reciters>();
                // Voice translations are the rows with audio_reciters_id above 1000, and the query
                // already requires the raw filter text to appear in the lowercased name.
                Reciters = sqliteDContext.audio_reciters.OrderBy(o => o.ID).Where(q => q.language_id == IntegerLangID
                                                                                          && q.audio_reciters_id > 1000
                                                                                          && q.name.ToLower().Contains(txtFilter.Text.ToLower())).ToList();


            }
            // The list is only created while Rdo_VoiceTrans is checked, so in reciter mode, before
            // any voice-translation load, this returns with nothing shown.
            if (QuranRecitersList == null)
            {
                return;
            }
            // The text then goes through the same escaped pattern match as the reciter loaders, on
            // top of the substring test above.
            if (!string.IsNullOrWhiteSpace(txtFilter.Text.Trim()))
            {
                string searchTxt = TextHelper.AllowHamzatAndAlela(Regex.Escape(txtFilter.Text.Trim()), true, false);
                Reciters = Reciters.Where(Voicereciter => Regex.IsMatch(Voicereciter.name.ToLower(), searchTxt.ToLower())).ToList();
            }

            int count = Reciters.Count();

            // Rows are added to the list created above, so each call shows only the current page,
            // not the pages before it.
            foreach (audio_reciters reciter in Reciters.Skip(currentReciterPage * pageSize).Take(pageSize).ToList())
            {

                QuranRecitersList.Add(reciter);
            }
            Lst_VoiceTranslations.ItemsSource = QuranRecitersList;
            // Selecting index 0 raises Lst_VoiceTranslations_SelectionChanged, which makes that
            // row current and rebuilds the surah list.
            Lst_VoiceTranslations.SelectedIndex = 0;
            int totalPages = PagingHelper.GetPagesCount(count, pageSize);
            TotalReciterPage = totalPages;
            txtTotalReciter.Text = count.ToString();
        }

        private void btnRecitersList_Click(object sender, RoutedEventArgs e)
        {

            Rdo_ReciterListOpr();
        }
        /// <summary>
        /// Switches to reciter mode: reloads the reciters, makes the first one current, rebuilds
        /// the surah rows and shows the reciter list instead of the voice translations.
        /// </summary>
        public void Rdo_ReciterListOpr()
        {
            Rdo_VoiceTrans.IsChecked = false;
            Rdo_Reciter.IsChecked = true;

            // Rdo_Reciter is checked first, so LoadReciters and the queued surah rebuild both see
            // reciter mode.
            LoadReciters();
            if (ReciterHaveAdioList.Count != 0)
            {
                defultReciter = ReciterHaveAdioList[0];
            }
            LoadSuraList();
            // If index 0 is already selected, this raises no SelectionChanged, so the explicit
            // LoadSuraList call above is the rebuild that counts.
            Lst_QuranReciters.SelectedIndex = 0;
            Lst_VoiceTranslations.Visibility = Visibility.Hidden;
            Lst_QuranReciters.Visibility = Visibility.Visible;
        }

        private void btnVoiceTranslations_Click(object sender, RoutedEventArgs e)
        {
            btnVoiceTranslationsListOpr();

        }
        /// <summary>
        /// Switches to voice-translation mode, makes the first voice translation current, rebuilds
        /// the surah rows and records its id in App.QuranSetting.
        /// </summary>
        public void btnVoiceTranslationsListOpr()
        {
            Rdo_VoiceTrans.IsChecked = true;
            Rdo_Reciter.IsChecked = false;

            // Rdo_VoiceTrans is checked just above, so this call creates QuranRecitersList, and
            // the Count check below reads a list.
            LoadVoiceTranslationList();

            if (QuranRecitersList.Count != 0)
            {
                defultVoiceTrans = QuranRecitersList[0];
            }
            LoadSuraList();
            Lst_VoiceTranslations.SelectedIndex = 0;
            Lst_VoiceTranslations.Visibility = Visibility.Visible;
            Lst_QuranReciters.Visibility = Visibility.Hidden;
            if (defultVoiceTrans != null)
            {
                App.QuranSetting.ReciterID = defultVoiceTrans.audio_reciters_id;

            }
        }
        /// <summary>
        /// Voice-translation counterpart of Lst_QuranReciters_SelectionChanged: it makes the row
        /// current, resets surah paging and search, and rebuilds the surah rows.
        /// </summary>
        private void Lst_VoiceTranslations_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (Lst_VoiceTranslations.SelectedIndex < 0)
            {
                return;
            }
            defultVoiceTrans = (Lst_VoiceTranslations.SelectedItem as MelroBex.Sqlite.DataModel.audio_reciters);
            currentSurahPage = 0;
            visibleSurahPage = 1;
            txtSearchSurah.Text = "";
            LoadSuraList();
            if (defultVoiceTrans != null)
            {
                App.QuranSetting.ReciterID = defultVoiceTrans.audio_reciters_id;

            }
        }

       
        /// <summary>
        /// The row's index is looked up in the shown list, so it holds with a surah filter too.
        /// Pressing the current row while it plays pauses it; any other row is selected, and the
        /// selection handler starts it.
        /// </summary>
        private void BtnPlayrOnline_Click(object sender, RoutedEventArgs e)
        {
            Button myButton = sender as Button;
            DownloadModelSurah downloadModelSurah = myButton.DataContext as DownloadModelSurah;
            foreach (DownloadModelSurah item in lstSurah.Items)
            {
                item.IsPlaying = false;
            }
            // A hidden play button means a track is playing, as set by BtnPlayr_Click.
            if (this.BtnPlayr.Visibility == Visibility.Hidden)
            {
                
                if (this.lstSurah.SelectedIndex == lstSurah.Items.IndexOf(downloadModelSurah))
                {
                    Pause();
                    this.BtnPlayr.Visibility = Visibility.Visible;
                    this.BtnPause.Visibility = Visibility.Hidden;
                }
                else
                {
                    // Changing the selection runs lstSurah_SelectionChanged, which loads and plays
                    // that row. IndexOf gives -1 for a row that is not shown, which clears the
                    // selection instead.
                    this.lstSurah.SelectedIndex= lstSurah.Items.IndexOf(downloadModelSurah);
                }
            }
            else if(this.BtnPlayr.Visibility == Visibility.Visible)
            {

                if (this.lstSurah.SelectedIndex == lstSurah.Items.IndexOf(downloadModelSurah))
                {
                    this.BtnPlayr_Click(null, null);
                }
                else
                {
                    this.lstSurah.SelectedIndex = lstSurah.Items.IndexOf(downloadModelSurah);
                    
                }
            }
           

        }

        private DownloadModelSurah downloadModelAllSurah;

        /// <summary>
        /// Whole-list download model whose DownloadOperation.DownloadSurahList holds the shown
        /// surah rows. Setting it raises PropertyChanged so bindings follow the replacement that
        /// LoadSuraList makes on each rebuild.
        /// </summary>
        public DownloadModelSurah DownloadModelAllSurah
        {
            get
            {
                return this.downloadModelAllSurah;
            }
            set
            {
                this.downloadModelAllSurah = value;
                OnPropertyChanged("DownloadModelAllSurah");
            }
        }

        
        /// <summary>
        /// Runs the same state cycle as BtnDownload_Click, but for every shown surah at once, and
        /// also updates each row's status and percentage.
        /// </summary>
        private void RdbtnSuraList_Click(object sender, RoutedEventArgs e)
        {
            // With no rows, a fresh empty model is bound, and the method returns below once the
            // total shows 0.
            if (this.DownloadModelAllSurah.DownloadOperation.DownloadSurahList.Count == 0)
            {
                DownloadModelAllSurah = new DownloadModelSurah
                {
                    IsTelwa = true,
                    IsPlaying = false,
                    StatusRead = Visibility.Hidden,
                    IsInProgress = true,
                    Status = DownloadStatus.waiting,
                    StatusDownloaded = Visibility.Visible,
                    DownloadPercentage = 0,
                    DownloadOperation = new DownloadOperation()
                };
            }
          
            
            txtTotalDownload.Text = DownloadModelAllSurah.DownloadOperation.DownloadSurahList.Count.ToString();
            this.DownloadModelAllSurah.DownloadOperation.IsDownloadList = true;

            if (this.DownloadModelAllSurah.DownloadOperation.DownloadSurahList.Count == 0)
            {
                return;
            }

            if (this.DownloadModelAllSurah.Status == DownloadStatus.waiting
               || this.DownloadModelAllSurah.Status == DownloadStatus.paused
                || this.DownloadModelAllSurah.Status == DownloadStatus.failed)
            {
                spDownloadDeatils.Visibility = Visibility.Visible;
                // Not awaited; Download runs until its first await, and then the status below is
                // set to inprogress.
                Download(DownloadModelAllSurah, true);

                this.DownloadModelAllSurah.Status = DownloadStatus.inprogress;

             

            }
            else if (this.DownloadModelAllSurah.Status == DownloadStatus.inprogress)
            {
                this.DownloadModelAllSurah.DownloadOperation.cts.Cancel();
                this.DownloadModelAllSurah.Status = DownloadStatus.cancled;
                // Counts rows already on disk before the remaining rows are marked cancelled.
                this.DownloadModelAllSurah.DownloadOperation.CurrentBook = this.DownloadModelAllSurah.DownloadOperation.DownloadSurahList.Where(x => x.Status == DownloadStatus.downloaded).Count();
                // Rows not yet downloaded go to cancled at 0 percent; finished rows are shown at
                // 100 percent.
                foreach (DownloadModelSurah modelSurah in this.DownloadModelAllSurah.DownloadOperation.DownloadSurahList)
                {
                    if (modelSurah.Status != DownloadStatus.downloaded)
                    {
                        modelSurah.Status = DownloadStatus.cancled;
                        modelSurah.DownloadPercentage = 0;
                    }
                    else
                    {
                        modelSurah.DownloadPercentage = 100;
                    }
                }
                this.DownloadModelAllSurah.DownloadOperation.IsDownloadList = false;

            }
            else if (this.DownloadModelAllSurah.Status == DownloadStatus.cancled)
            {
                // Returns the list and every unfinished row to waiting at 0 percent, so the next
                // click starts the list download again.
                this.DownloadModelAllSurah.Status = DownloadStatus.waiting;
                this.DownloadModelAllSurah.DownloadPercentage = 0;
                this.DownloadModelAllSurah.DownloadOperation.DownloadPercentage = 0;
                this.DownloadModelAllSurah.DownloadOperation.IsDownloadList = false;
                foreach (DownloadModelSurah modelSurah in this.DownloadModelAllSurah.DownloadOperation.DownloadSurahList)
                {

                    if (modelSurah.Status != DownloadStatus.downloaded)
                    {
                        modelSurah.Status = DownloadStatus.waiting;
                        modelSurah.DownloadPercentage = 0;
                    }
                    else
                    {
                        modelSurah.DownloadPercentage = 100;
                    }
                }
            }


        }

        /// <summary>
        /// The key tip triggers the button through its automation peer's Invoke pattern, which
        /// raises the button's Click as a press would. Invoke throws ElementNotEnabledException if
        /// the button is disabled.
        /// </summary>
        private void BtnBackSurah_KeyTipAccessed(object sender, KeyTipAccessedEventArgs e)
        {
            ((ButtonAutomationPeer)(new ButtonAutomationPeer(BtnBackSurah)).GetPattern(PatternInterface.Invoke) as System.Windows.Automation.Provider.IInvokeProvider).Invoke();

        }

        private void BtnPause_KeyTipAccessed(object sender, KeyTipAccessedEventArgs e)
        {
            ((ButtonAutomationPeer)(new ButtonAutomationPeer(BtnPause)).GetPattern(PatternInterface.Invoke) as System.Windows.Automation.Provider.IInvokeProvider).Invoke();
        }

        private void BtnPlayr_KeyTipAccessed(object sender, KeyTipAccessedEventArgs e)
        {
            ((ButtonAutomationPeer)(new ButtonAutomationPeer(BtnPlayr)).GetPattern(PatternInterface.Invoke) as System.Windows.Automation.Provider.IInvokeProvider).Invoke();
        }

        private void BtnNextSurah_KeyTipAccessed(object sender, KeyTipAccessedEventArgs e)
        {
            ((ButtonAutomationPeer)(new ButtonAutomationPeer(BtnNextSurah)).GetPattern(PatternInterface.Invoke) as System.Windows.Automation.Provider.IInvokeProvider).Invoke();
        }

        /// <summary>
        /// The radio key tips call the mode switches directly instead of going through an
        /// automation peer.
        /// </summary>
        private void Rdo_Reciter_KeyTipAccessed(object sender, KeyTipAccessedEventArgs e)
        {
            Rdo_ReciterListOpr();
        }

        private void Rdo_VoiceTrans_KeyTipAccessed(object sender, KeyTipAccessedEventArgs e)
        {
            btnVoiceTranslationsListOpr();
        }

        private void RdbtnSuraList_KeyTipAccessed(object sender, KeyTipAccessedEventArgs e)
        {
            ((ButtonAutomationPeer)(new ButtonAutomationPeer(RdbtnSuraList)).GetPattern(PatternInterface.Invoke) as System.Windows.Automation.Provider.IInvokeProvider).Invoke();
        }
    }
}
