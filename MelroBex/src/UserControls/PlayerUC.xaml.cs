/*
 * Plays surah recitation audio with NAudio and keeps the verse being heard highlighted on the page
 * view. Pressing play fills TelawaStartEnd with the range picked in cmbTelawaStartEnd. That range
 * holds its verse list, the audio tracks covering its surahs, and their per-verse timings trimmed
 * to it. Play then opens the path Load chose through MediaFoundationReader and starts a 300 ms
 * timer; each tick with timings loaded repeats the range, stops, or moves the slider and calls
 * SetCurrentHighliteAya, which advances App.QuranSetting.PageID, reloads the view and highlights.
 * When playback stops with more than one track and MustStopped false, WavePlayerOnPlaybackStopped
 * loads and plays the next track. MoshafID up to 4 takes the ayah_madina text path and higher ids
 * the highlights image path, with App.QuranSetting, reader and TelawaStartEnd as the state all
 * these steps share.
 */
using MelroBex.Core.Helpers;
using MelroBex.Models;
using MelroBex.Services;
using MelroBex.Sqlite.DataModel;
using MelroBex.Sqlite.Engine;
using MelroBex.Sqlite.UserEngine;
using MelroBex.UserControls.Lists;
using MelroBex.UserControls.Main;
using MelroBex.Views;
using MelroBex.Views.Home;
using NAudio.Wave;
using MaterialDesignThemes.Wpf;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Threading;
using System.Collections;
using static MelroBex.Views.Home.HomePage;

namespace MelroBex.UserControls
{
    /// <summary>
    /// Interaction logic for PlayerUC.xaml
    /// </summary>
    public partial class PlayerUC : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Content database context: ayah, ayah_madina, sura_translations, audio_tracks and
        /// audio_timing are all read through it.
        /// </summary>
        SqliteDContextService sqliteDContext = new SqliteDContextService();
        /// <summary>
        /// User database context; the image-moshaf path reads its highlights table, while Load
        /// reads the default reciter setting through a fresh instance of the same type.
        /// </summary>
        SqliteDContextServiceUser sqliteDContextUser = new SqliteDContextServiceUser();
        /// <summary>
        /// Backing field of DownloadModelSurah. It is public and Load writes StatusDownloaded
        /// through it directly, so those writes raise no DownloadModelSurah notification; only
        /// replacing the object through the property does.
        /// </summary>
        public DownloadModelSurah downloadModelSurah = new DownloadModelSurah();
        /// <summary>
        /// When true, WavePlayerOnPlaybackStopped does not advance to the next audio track. Pause
        /// and a change of range set it to true; GetTiming and GetTimingMoshafImag set it to false
        /// only when the range spans more than one track.
        /// </summary>
        public bool MustStopped = true;
        /// <summary>
        /// Repeats done in the current play; TimerOnTick compares it with
        /// TelawaStartEnd.CountRepeat, and BtnPlay_Click resets it to 0.
        /// </summary>
        private int Repeter = 0;
        /// <summary>
        /// Range state for one play: verse lists, audio tracks, per-verse timings and the current
        /// verse, timing and track. GetTiming or GetTimingMoshafImag fills it; TimerOnTick,
        /// SetCurrentHighliteAya and the stop handler read and move it.
        /// </summary>
        TelawaStartEnd TelawaStartEnd = new TelawaStartEnd();
        /// <summary>
        /// Verse id last highlighted on the single-page view, or -1 before any; BtnPlay_Click
        /// resets it. The list-page loop in SetCurrentHighliteAya highlights only while the current
        /// timing's verse differs from it.
        /// </summary>
        long ayaNumberHighlighted = -1;
        /// <summary>
        /// Used only for FillView when stepping to the previous or next surah.
        /// </summary>
        SurahListUC surahListUC = new SurahListUC();
        /// <summary>
        /// Current download; Download replaces it for each new surah, and BtnDownloadFooter_Click
        /// cancels it through its cts.
        /// </summary>
        DownloadOperation downloadOperation = new DownloadOperation();

        /// <summary>
        /// Local file path or track URL that Play opens; Load chooses it through SelectInputFile.
        /// </summary>
        private string inputPath;
        /// <summary>
        /// Text form of the wave format of the last file TryOpenInputFile opened.
        /// </summary>
        private string defaultDecompressionFormat;
        /// <summary>
        /// Created on the first Play by CreatePlayer and kept for later plays.
        /// </summary>
        private IWavePlayer wavePlayer;
        /// <summary>
        /// Open audio stream. Play opens it when null, Load disposes and clears it, and the timer
        /// and slider seek through it.
        /// </summary>
        private WaveStream reader;
        /// <summary>
        /// Ticks every 300 ms once Play starts it, and stops in WavePlayerOnPlaybackStopped.
        /// </summary>
        private readonly DispatcherTimer timer = new DispatcherTimer();

        /// <summary>
        /// Distinct paths that went through the InputPath setter.
        /// </summary>
        private ObservableCollection<string> inputPathHistory = new ObservableCollection<string>();
        public PlayerUC()
        {
            InitializeComponent();
            // Timer setup runs before Stop; Stop does nothing here because no player exists yet.
            MediaFoundationPlaybackViewModel();
            Stop();
        }
        private void BtnRecitersList_Click(object sender, RoutedEventArgs e)
        {
            RicterListOp();
        }
        /// <summary>
        /// Toggles the left drawer: an open drawer is closed and nothing else happens. Otherwise a
        /// RecitersListUC is created and loaded, the drawer opens, and the right frame navigates to
        /// a fresh RecitersListUC unless it already shows one.
        /// </summary>
        public void RicterListOp()
        {
            if (HomePage.DrawerHostBodyCode.IsLeftDrawerOpen)
            {
                HomePage.DrawerHostBodyCode.IsLeftDrawerOpen = false;
                return;
            }
            RecitersListUC recitersListUC = new RecitersListUC();
            recitersListUC.LoadDateList();
            HomePage.DrawerHostBodyCode.IsLeftDrawerOpen = true;
            if (HomePage.frameRightSideCode.Content is not RecitersListUC)
            {
                HomePage.frameRightSideCode.Navigate(new RecitersListUC());
            }
        }
        public void BtnPause_Click(object sender, RoutedEventArgs e)
        {
            // MustStopped is set before Stop so the PlaybackStopped handler, which checks it, does
            // not chain into the next track. That handler also sets SliderPosition to 0 while a
            // reader is open, which seeks the reader back to its start.
            MustStopped = true;
            Stop();
            BtnPause.Visibility = Visibility.Collapsed;
            BtnPlayr.Visibility = Visibility.Visible;
        }
        public DownloadModelSurah DownloadModelSurah
        {
            get => downloadModelSurah;
            // Setting the property raises DownloadModelSurah so bindings pick up a replaced
            // object.
            set
            {
                downloadModelSurah = value;
                OnPropertyChanged("DownloadModelSurah");
            }
        }
        /// <summary>
        /// Rebuilds the range from the current settings on every press, then positions the
        /// highlight before audio starts.
        /// </summary>
        private void BtnPlay_Click(object sender, RoutedEventArgs e)
        {
            ayaNumberHighlighted = -1;
            BtnPlayr.Visibility = Visibility.Collapsed;
            BtnPause.Visibility = Visibility.Visible;
            // Moshaf ids up to 4 use ayah_madina text data; higher ids use highlights records for
            // image pages.
            if (App.QuranSetting.MoshafID <= 4)
            {
                GetTiming();
            }
            else
            {
                GetTimingMoshafImag();
            }
            // When Load has just cleared the reader, the timing match inside uses the current
            // timing's end time instead of a playback position.
            SetCurrentHighliteAya();
            Play();
            // Reset after Play, so repeats are counted from this press.
            Repeter = 0;
        }
        /// <summary>
        /// Picks the verse being heard, turns the page forward when that verse leaves the shown
        /// page, highlights it and refreshes the header title. The outcome depends on
        /// App.QuranSetting.PageID, MoshafID and HomePage.ActivePage.
        /// </summary>
        public void SetCurrentHighliteAya()
        {
            // First timing of the current track whose end time is at or after the playback
            // position in milliseconds, which is the verse still playing. With ends of 4000, 9000
            // and 15000 and playback at 6500 ms, the entry ending at 9000 is picked.
            audio_timing? audioTiming = TelawaStartEnd.AyaTimingList
                       .Where(s => s.time_of_end >= (reader == null ? TelawaStartEnd.CurrentAyaTiming.time_of_end : reader.CurrentTime.TotalMilliseconds)
                       && s.audio_tracks_id == TelawaStartEnd.CurrentAudioTrack.audio_tracks_id).FirstOrDefault();
            if (App.QuranSetting.MoshafID <= 4)
            {
                // Resolves the verse record for the current timing when none is set yet.
                if (TelawaStartEnd.CurrentAyah == null)
                    TelawaStartEnd.CurrentAyah = TelawaStartEnd.AyahList
                        .Find(x => x.ayah_number == TelawaStartEnd.CurrentAyaTiming.ayah_id && x.surah_id == TelawaStartEnd.CurrentAyaTiming.surah_id);
                // Entries with ayah_id 0 never become the current timing.
                if (audioTiming != null && audioTiming.ayah_id != 0)
                {
                    TelawaStartEnd.CurrentAyaTiming = audioTiming;
                    TelawaStartEnd.CurrentAyah = TelawaStartEnd.AyahList
                        .Find(x => x.ayah_number == TelawaStartEnd.CurrentAyaTiming.ayah_id && x.surah_id == TelawaStartEnd.CurrentAyaTiming.surah_id);
                }
                if (TelawaStartEnd.CurrentAyah != null)
                {
                    // Pages only move forward: a verse on an earlier page, for example after a
                    // repeat seek, leaves PageID as it is.
                    if (TelawaStartEnd.CurrentAyah.page_id > App.QuranSetting.PageID)
                    {
                        App.QuranSetting.PageID = TelawaStartEnd.CurrentAyah.page_id;
                        // Odd page ids make the right half active, the same parity GetTiming
                        // applies.
                        if (App.QuranSetting.PageID % 2 != 0)
                            App.QuranSetting.IsPageRightActive = true;
                        else
                            App.QuranSetting.IsPageRightActive = false;
                        // Reloads the page view so the new PageID is shown; the QuranView
                        // singleton hosts either the single-page QuranView1 or the list
                        // QuranView3.
                        if (HomePage.ActivePage == HomePage.PageType.QuranPage)
                        {
                            var quranView = Singleton<QuranView>.Instance;
                            HomePage.frameBodyCode.Navigate(quranView);
                            quranView.frameBodyXaml.Navigate(new Views.QuranView1());
                        }
                        if (HomePage.ActivePage == HomePage.PageType.QuranListPage)
                        {
                            var quranView = Singleton<QuranView>.Instance;
                            HomePage.frameBodyCode.Navigate(quranView);
                            quranView.frameBodyXaml.Navigate(new Views.QuranView3());
                        }
                    }
                    // With an odd page the footer shows it with the next one, for example pages 5
                    // and 6.
                    if (App.QuranSetting.PageID % 2 != 0)
                        FooterUC.DisplayForTwoPages(App.QuranSetting.PageID, App.QuranSetting.PageID + 1);
                }
                // On the page view the highlight goes to whichever static half IsPageRightActive
                // selects.
                if (HomePage.ActivePage == HomePage.PageType.QuranPage)
                {
                    if (ayaNumberHighlighted != TelawaStartEnd.CurrentAyaTiming.ayah_id)
                    {
                        ayaNumberHighlighted = TelawaStartEnd.CurrentAyaTiming.ayah_id;

                    }
                    if (App.QuranSetting.MoshafID <= 4)
                    {
                        if (App.QuranSetting.IsPageRightActive)
                            QuranView1.QuranViewUCCodeRight.HighliteAya(new ayah() { ayah_number = TelawaStartEnd.CurrentAyaTiming.ayah_id, ayah_id = TelawaStartEnd.CurrentAyaTiming.ayah_id, surah_id = TelawaStartEnd.CurrentAyaTiming.surah_id }, null, false, true);
                        else
                            QuranView1.QuranViewUCCodeLeft.HighliteAya(new ayah() { ayah_number = TelawaStartEnd.CurrentAyaTiming.ayah_id, ayah_id = TelawaStartEnd.CurrentAyaTiming.ayah_id, surah_id = TelawaStartEnd.CurrentAyaTiming.surah_id }, null, false, true);
                    }
                    else
                    {
                        if (App.QuranSetting.IsPageRightActive)
                            QuranView1.QuranViewUCCodeRight.HighliteAyaImag(new highlights() { aya_id = TelawaStartEnd.CurrentAyaTiming.ayah_id, sura_id = TelawaStartEnd.CurrentAyaTiming.surah_id }, null, false, true);
                        else
                            QuranView1.QuranViewUCCodeLeft.HighliteAyaImag(new highlights() { aya_id = TelawaStartEnd.CurrentAyaTiming.ayah_id, sura_id = TelawaStartEnd.CurrentAyaTiming.surah_id }, null, false, true);
                    }
                }
                else if (HomePage.ActivePage == HomePage.PageType.QuranListPage)
                {
                    // Returns before the header update while the list view has no items control.
                    if (QuranView3.ItemsControlCodeQuranPage == null)
                        return;
                    // The list view reloads for a later page without changing IsPageRightActive.
                    if (TelawaStartEnd.CurrentAyah != null && TelawaStartEnd.CurrentAyah.page_id > App.QuranSetting.PageID)
                    {
                        App.QuranSetting.PageID = TelawaStartEnd.CurrentAyah.page_id;
                        QuranView.frameBodyCode.Navigate(new Views.QuranView3());
                    }
                    // Every page control in the list is asked to highlight the verse.
                    foreach (QuranViewUC item in QuranView3.ItemsControlCodeQuranPage.Items)
                    {
                        if (ayaNumberHighlighted != TelawaStartEnd.CurrentAyaTiming.ayah_id)
                        {
                            item.HighliteAya(new ayah() { ayah_number = TelawaStartEnd.CurrentAyaTiming.ayah_id, ayah_id = TelawaStartEnd.CurrentAyaTiming.ayah_id, surah_id = TelawaStartEnd.CurrentAyaTiming.surah_id }, null, false, true);
                        }
                    }
                }
            }
            else
            {
                // Same steps for image moshafs, using highlights records and HighliteAyaImag.
                if (TelawaStartEnd.CurrentAyahImagMosahf == null)
                    TelawaStartEnd.CurrentAyahImagMosahf = TelawaStartEnd.AyahListImagMoshaf
                        .Find(x => x.aya_id == TelawaStartEnd.CurrentAyaTiming.ayah_id && x.sura_id == TelawaStartEnd.CurrentAyaTiming.surah_id);
                if (audioTiming != null && audioTiming.ayah_id != 0)
                {
                    TelawaStartEnd.CurrentAyaTiming = audioTiming;
                    TelawaStartEnd.CurrentAyahImagMosahf = TelawaStartEnd.AyahListImagMoshaf
                        .Find(x => x.aya_id == TelawaStartEnd.CurrentAyaTiming.ayah_id && x.sura_id == TelawaStartEnd.CurrentAyaTiming.surah_id);
                }
                if (TelawaStartEnd.CurrentAyahImagMosahf != null)
                {
                    // Forward-only page change, as in the text branch.
                    if (TelawaStartEnd.CurrentAyahImagMosahf.page_id > App.QuranSetting.PageID)
                    {
                        App.QuranSetting.PageID = TelawaStartEnd.CurrentAyahImagMosahf.page_id;
                        if (App.QuranSetting.PageID % 2 != 0)
                            App.QuranSetting.IsPageRightActive = true;
                        else
                            App.QuranSetting.IsPageRightActive = false;
                        if (HomePage.ActivePage == HomePage.PageType.QuranPage)
                        {
                            var quranView = Singleton<QuranView>.Instance;
                            HomePage.frameBodyCode.Navigate(quranView);
                            quranView.frameBodyXaml.Navigate(new Views.QuranView1());
                        }
                        if (HomePage.ActivePage == HomePage.PageType.QuranListPage)
                        {
                            var quranView = Singleton<QuranView>.Instance;
                            HomePage.frameBodyCode.Navigate(quranView);
                            quranView.frameBodyXaml.Navigate(new Views.QuranView3());
                        }
                    }
                    if (App.QuranSetting.PageID % 2 != 0)
                        FooterUC.DisplayForTwoPages(App.QuranSetting.PageID, App.QuranSetting.PageID + 1);
                }
                if (HomePage.ActivePage == HomePage.PageType.QuranPage)
                {
                    if (ayaNumberHighlighted != TelawaStartEnd.CurrentAyaTiming.ayah_id)
                    {
                        ayaNumberHighlighted = TelawaStartEnd.CurrentAyaTiming.ayah_id;

                    }
                    if (App.QuranSetting.MoshafID <= 4)
                    {
                        if (App.QuranSetting.IsPageRightActive)
                            QuranView1.QuranViewUCCodeRight.HighliteAya(new ayah() { ayah_number = TelawaStartEnd.CurrentAyaTiming.ayah_id, ayah_id = TelawaStartEnd.CurrentAyaTiming.ayah_id, surah_id = TelawaStartEnd.CurrentAyaTiming.surah_id }, null, false, true);
                        else
                            QuranView1.QuranViewUCCodeLeft.HighliteAya(new ayah() { ayah_number = TelawaStartEnd.CurrentAyaTiming.ayah_id, ayah_id = TelawaStartEnd.CurrentAyaTiming.ayah_id, surah_id = TelawaStartEnd.CurrentAyaTiming.surah_id }, null, false, true);
                    }
                    else
                    {
                        if (App.QuranSetting.IsPageRightActive)
                            QuranView1.QuranViewUCCodeRight.HighliteAyaImag(new highlights() { aya_id = TelawaStartEnd.CurrentAyaTiming.ayah_id, sura_id = TelawaStartEnd.CurrentAyaTiming.surah_id }, null, false, true);
                        else
                            QuranView1.QuranViewUCCodeLeft.HighliteAyaImag(new highlights() { aya_id = TelawaStartEnd.CurrentAyaTiming.ayah_id, sura_id = TelawaStartEnd.CurrentAyaTiming.surah_id }, null, false, true);
                    }
                }
                else if (HomePage.ActivePage == HomePage.PageType.QuranListPage)
                {
                    if (QuranView3.ItemsControlCodeQuranPage == null)
                        return;
                    if (TelawaStartEnd.CurrentAyahImagMosahf != null && TelawaStartEnd.CurrentAyahImagMosahf.page_id > App.QuranSetting.PageID)
                    {
                        App.QuranSetting.PageID = TelawaStartEnd.CurrentAyahImagMosahf.page_id;
                        QuranView.frameBodyCode.Navigate(new Views.QuranView3());
                    }
                    // The list loop chooses HighliteAya or HighliteAyaImag by MoshafID.
                    foreach (QuranViewUC item in QuranView3.ItemsControlCodeQuranPage.Items)
                    {
                        if (ayaNumberHighlighted != TelawaStartEnd.CurrentAyaTiming.ayah_id)
                        {
                            if (App.QuranSetting.MoshafID <= 4)
                                item.HighliteAya(new ayah() { ayah_number = TelawaStartEnd.CurrentAyaTiming.ayah_id, ayah_id = TelawaStartEnd.CurrentAyaTiming.ayah_id, surah_id = TelawaStartEnd.CurrentAyaTiming.surah_id }, null, false, true);
                            else
                                item.HighliteAyaImag(new highlights() { aya_id = TelawaStartEnd.CurrentAyaTiming.ayah_id, sura_id = TelawaStartEnd.CurrentAyaTiming.surah_id }, null, false, true);
                        }
                    }
                }
            }
            // The header shows the surah name followed by the localized page label and PageID in
            // parentheses.
            HeaderUC.txtSuraname.Text = $"{txtSurahName.Text} / {Properties.Resources.Page} ( {App.QuranSetting.PageID} ) ";
        }
        private void BtnBackSurah_Click(object sender, RoutedEventArgs e)
        {
            // Surah 1 has no previous surah, so the button does nothing there.
            if (App.QuranSetting.SuraID == 1)
                return;
            // Load stops playback, so the play button is shown again.
            if (BtnPause.Visibility == Visibility.Visible)
            {
                BtnPause.Visibility = Visibility.Collapsed;
                BtnPlayr.Visibility = Visibility.Visible;
            }
            GoToBackSurah();
        }
        private void BtnNextSurah_Click(object sender, RoutedEventArgs e)
        {
            // Surah 114 is the upper bound checked here.
            if (App.QuranSetting.SuraID == 114)
                return;
            if (BtnPause.Visibility == Visibility.Visible)
            {
                BtnPause.Visibility = Visibility.Collapsed;
                BtnPlayr.Visibility = Visibility.Visible;
            }
            GoToNextSurah();
        }
        /// <summary>
        /// Moves to verse 1 of the previous surah. The first verse row with rewaya_id 10, ordered
        /// by ayah_id, supplies the quarter; that row must exist, since its quarter_id is read
        /// without a check. Load then picks the new track and stops playback.
        /// </summary>
        private void GoToBackSurah()
        {
            App.QuranSetting.SuraID -= 1;
            App.QuranSetting.AyaID = 1;
            ayah? maadinaAyah = sqliteDContext.ayah
                       .Where(s => s.surah_id == App.QuranSetting.SuraID && s.rewaya_id == 10)
                       .OrderBy(s => s.ayah_id).FirstOrDefault();
            App.QuranSetting.QuarterID = maadinaAyah.quarter_id;
            App.QuranSetting.AyahSelect = 1;
            surahListUC.FillView(maadinaAyah);
            Load();
        }
        /// <summary>
        /// Mirror of GoToBackSurah for the next surah; AyahSelect is set before the lookup rather
        /// than after, with the same result.
        /// </summary>
        private void GoToNextSurah()
        {
            App.QuranSetting.SuraID += 1;
            App.QuranSetting.AyaID = 1;
            App.QuranSetting.AyahSelect = 1;
            ayah? maadinaAyah = sqliteDContext.ayah
                       .Where(s => s.surah_id == App.QuranSetting.SuraID && s.rewaya_id == 10)
                       .OrderBy(s => s.ayah_id).FirstOrDefault();
            App.QuranSetting.QuarterID = maadinaAyah.quarter_id;
            surahListUC.FillView(maadinaAyah);
            Load();
        }
        /// <summary>
        /// Acts on the current status: an in-progress download is cancelled and marked cancelled,
        /// and the other listed statuses start Download. Download is not awaited, so the click
        /// returns at once.
        /// </summary>
        private void BtnDownloadFooter_Click(object sender, RoutedEventArgs e)
        {
            // The percentage is reset for every status, including downloaded, which otherwise does
            // nothing.
            DownloadModelSurah.DownloadPercentage = 0;
            if (DownloadModelSurah.Status == DownloadStatus.cancled)
            {
                Download(DownloadModelSurah);
            }
            else if (DownloadModelSurah.Status == DownloadStatus.failed)
            {
                Download(DownloadModelSurah);
            }
            else if (DownloadModelSurah.Status == DownloadStatus.inprogress)
            {
                // Cancels the token the running operation watches; the next Download call sees it
                // cancelled and takes its first branch.
                downloadOperation.cts.Cancel();
                DownloadModelSurah.Status = DownloadStatus.cancled;
                DownloadModelSurah.IsInProgress = false;
            }
            else if (DownloadModelSurah.Status == DownloadStatus.notdownloaded)
            {
                Download(DownloadModelSurah);
            }
            else if (DownloadModelSurah.Status == DownloadStatus.waiting)
            {
                Download(DownloadModelSurah);
            }
        }
        /// <summary>
        /// A cancelled operation gets a fresh token and is run again with "Canceled" on the same
        /// object, whose DownloadSurahList still holds what it had. Otherwise a new operation is
        /// built for just this surah and run with "All".
        /// </summary>
        private async Task Download(DownloadModelSurah SuraDownload)
        {
            if (downloadOperation.cts.IsCancellationRequested)
            {
                downloadOperation.cts = new();
                await downloadOperation.DownloadContentAsyc("Canceled", false);

            }
            else
            {
                downloadOperation = new();
                downloadOperation.DownloadSurahList.Add(SuraDownload);
                downloadOperation.cts = new();
                await downloadOperation.DownloadContentAsyc("All", false);
            }
        }
        /// <summary>
        /// Must run only once, since each call subscribes TimerOnTick to the timer again.
        /// </summary>
        public void MediaFoundationPlaybackViewModel()
        {
            inputPathHistory = new ObservableCollection<string>();
            timer.Interval = TimeSpan.FromMilliseconds(300);
            timer.Tick += TimerOnTick;

        }
        /// <summary>
        /// Both read the player's state directly; Play, Pause and the stop handler raise their
        /// change notifications.
        /// </summary>
        public bool IsPlaying => wavePlayer != null && wavePlayer.PlaybackState == PlaybackState.Playing;
        public bool IsStopped => wavePlayer == null || wavePlayer.PlaybackState == PlaybackState.Stopped;
        public IEnumerable<string> InputPathHistory => this.inputPathHistory;

        /// <summary>
        /// Every 300 ms while playing: at the end of the range it repeats or stops, otherwise it
        /// updates the slider and the highlight. It returns early when no reader is open or no
        /// timings were loaded.
        /// </summary>
        private void TimerOnTick(object sender, EventArgs eventArgs)
        {
            if (reader != null)
            {
                if (TelawaStartEnd.AyaTimingList.Count == 0)
                    return;
                // A stub verse holding only the surah keeps the surah comparison below from
                // reading a null record.
                if (App.QuranSetting.MoshafID <= 4)
                {
                    if (TelawaStartEnd.CurrentAyah == null)
                        TelawaStartEnd.CurrentAyah = new ayah_madina() { surah_id = TelawaStartEnd.CurrentAyaTiming.surah_id, Masahef_id = App.QuranSetting.MoshafID };
                }
                else
                {
                    if (TelawaStartEnd.CurrentAyahImagMosahf == null)
                        TelawaStartEnd.CurrentAyahImagMosahf = new highlights() { sura_id = TelawaStartEnd.CurrentAyaTiming.surah_id, moshaf_id = App.QuranSetting.MoshafID };
                }
                if (App.QuranSetting.MoshafID <= 4)
                {
                    // The range ends once playback passes the last timing's end time and the
                    // current verse is in that timing's surah; the surah check keeps an earlier
                    // track of a multi-surah range from ending it.
                    if (reader.CurrentTime >= TimeSpan.FromMilliseconds(TelawaStartEnd.AyaTimingList.LastOrDefault().time_of_end) && TelawaStartEnd.CurrentAyah.surah_id == TelawaStartEnd.AyaTimingList.LastOrDefault().surah_id)
                    {
                        // With CountRepeat 2 the range plays three times: the first two ends raise
                        // Repeter to 1 and 2, and the third stops. If CountRepeat is lowered below
                        // Repeter during play, neither branch runs.
                        if (Repeter < TelawaStartEnd.CountRepeat)
                        {
                            Repeter++;
                            // Seeks back to the first timing's end, where the range's first verse
                            // starts. The value is scaled by SliderMax over reader.Length and
                            // multiplied back, so an end of 5000 with a length of 1000000 gives
                            // 0.05 and a seek to 5000 ms; Math.Min caps it at SliderMax.
                            sliderPosition = Math.Min(SliderMax, TelawaStartEnd.AyaTimingList.FirstOrDefault().time_of_end * SliderMax / reader.Length);
                            reader.CurrentTime = TimeSpan.FromMilliseconds((long)(reader.Length * sliderPosition / SliderMax));
                        }
                        else if (Repeter == TelawaStartEnd.CountRepeat)
                        {
                            // Stop raises PlaybackStopped, whose handler may chain to the next
                            // track unless MustStopped is set.
                            Stop();
                        }

                    }
                    else
                    {
                        // Position and Length are both byte counts, so the slider shows progress
                        // from 0 to 10: 250000 of 1000000 gives 2.5. The field is written, not the
                        // property, so the setter's seek does not run.
                        sliderPosition = Math.Min(SliderMax, reader.Position * SliderMax / reader.Length);
                        SetCurrentHighliteAya();
                    }
                }
                else
                {
                    // Same end-of-range logic for image moshafs, with the stub holding sura_id.
                    if (reader.CurrentTime >= TimeSpan.FromMilliseconds(TelawaStartEnd.AyaTimingList.LastOrDefault().time_of_end) && TelawaStartEnd.CurrentAyahImagMosahf.sura_id == TelawaStartEnd.AyaTimingList.LastOrDefault().surah_id)
                    {
                        if (Repeter < TelawaStartEnd.CountRepeat)
                        {
                            Repeter++;
                            sliderPosition = Math.Min(SliderMax, TelawaStartEnd.AyaTimingList.FirstOrDefault().time_of_end * SliderMax / reader.Length);
                            reader.CurrentTime = TimeSpan.FromMilliseconds((long)(reader.Length * sliderPosition / SliderMax));
                        }
                        else if (Repeter == TelawaStartEnd.CountRepeat)
                        {
                            Stop();
                        }

                    }
                    else
                    {
                        sliderPosition = Math.Min(SliderMax, reader.Position * SliderMax / reader.Length);
                        SetCurrentHighliteAya();
                    }
                }
            }
        }



        /// <summary>
        /// Slider scale: positions run from 0 to 10.
        /// </summary>
        private const double SliderMax = 10;
        private double sliderPosition;

        /// <summary>
        /// A new value seeks the reader. A value above 0 ends as a time seek of TotalTime times
        /// value over 10, so 5 on a 600000 ms track seeks to 300000 ms. A value of 0 sets the byte
        /// position to 0 and shows the play button.
        /// </summary>
        public double SliderPosition
        {
            get => sliderPosition;
            set
            {
                if (sliderPosition != value)
                {
                    sliderPosition = value;
                    if (reader != null)
                    {
                        // For values above 0, the CurrentTime write below replaces this Position
                        // write; only a value of 0 keeps it.
                        long pos = (long)((reader.TotalTime.TotalMilliseconds * sliderPosition) / SliderMax);
                        reader.Position = pos;
                        if (sliderPosition == 0)
                        {
                            BtnPlayr.Visibility = Visibility.Visible;
                            BtnPause.Visibility = Visibility.Collapsed;
                        }
                    }
                    if (sliderPosition > 0 && reader != null)
                    {
                        reader.CurrentTime = TimeSpan.FromMilliseconds((long)((reader.TotalTime.TotalMilliseconds * sliderPosition) / SliderMax));
                    }
                }
            }
        }
        /// <summary>
        /// Stops the player and checks that the path opens; the reader used for playback is opened
        /// later by Play.
        /// </summary>
        public bool SelectInputFile(string pathFile)
        {
            Stop();
            return TryOpenInputFile(pathFile);
        }

        /// <summary>
        /// Opens the path once with MediaFoundationReader only to read its wave format, then closes
        /// it. The property setters inside the task run on a thread-pool thread, so their
        /// notifications come from that thread.
        /// </summary>
        private bool TryOpenInputFile(string file)
        {
            bool isValid = false;
            try
            {
                // The file is checked on a background task that is waited for, so a failure is
                // caught below and this method returns false.
                Task.Run(() =>
                {
                    using (var fileReader = new MediaFoundationReader(file))
                    {
                        DefaultDecompressionFormat = fileReader.WaveFormat.ToString();
                        InputPath = file;
                        isValid = true;
                    }
                }).Wait();
                isValid = true;
                // Writing the field directly skips InputPath's setter, so no history entry or
                // change notification happens here. The background task has already set the
                // property.
                this.inputPath = file;
            }
            catch (Exception)
            {

            }
            return isValid;
        }
        public string DefaultDecompressionFormat
        {
            get => defaultDecompressionFormat;
            set
            {
                defaultDecompressionFormat = value;
                OnPropertyChanged("DefaultDecompressionFormat");
            }
        }

        public string InputPath
        {
            get => inputPath;
            // Only a changed value is stored, added to history and announced.
            set
            {
                if (this.inputPath != value)
                {
                    this.inputPath = value;
                    AddToHistory(value);
                    OnPropertyChanged("InputPath");
                }
            }
        }
        /// <summary>
        /// Path the current reader was opened from; Play reopens the reader when InputPath differs.
        /// </summary>
        private string? lastPlayed;
        /// <summary>
        /// Keeps the history free of duplicates; Contains compares the strings by value.
        /// </summary>
        private void AddToHistory(string value)
        {
            if (!this.inputPathHistory.Contains(value))
            {
                this.inputPathHistory.Add(value);
            }
        }
        /// <summary>
        /// Does nothing before the first Play. Stopping makes NAudio raise PlaybackStopped, handled
        /// by WavePlayerOnPlaybackStopped.
        /// </summary>
        public void Stop()
        {
            if (wavePlayer != null)
            {
                wavePlayer.Stop();
            }
        }

        /// <summary>
        /// Keeps the reader position and announces the new state.
        /// </summary>
        public void Pause()
        {
            if (wavePlayer != null)
            {
                wavePlayer.Pause();
                OnPropertyChanged("IsPlaying");
                OnPropertyChanged("IsStopped");
            }
        }

        /// <summary>
        /// Needs InputPath from Load; an empty one shows an error and returns. The player is
        /// created once, the reader is reopened only when the path changed, and the start point
        /// comes from the slider when it is above 0, else from the current timing's end time.
        /// </summary>
        public void Play()
        {
            if (string.IsNullOrEmpty(InputPath))
            {
                MessageBox.Show(Properties.Resources.WrongInFileDownload, Properties.Resources.ErrorInContact, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
            if (wavePlayer == null)
            {
                CreatePlayer();
            }
            // A reader left from another path is closed so the new file is read.
            if (this.lastPlayed != this.inputPath && this.reader != null)
            {
                this.reader.Dispose();
                this.reader = null;
            }
            if (this.reader == null)
            {
                this.reader = new MediaFoundationReader(this.inputPath);
                this.lastPlayed = this.inputPath;
                wavePlayer.Init(this.reader);
                // A freshly opened reader always starts from the current timing, not from an old
                // slider value.
                this.sliderPosition = 0;
            }
            if (sliderPosition > 0)
            {
                this.reader.CurrentTime = TimeSpan.FromMilliseconds((long)((reader.TotalTime.TotalMilliseconds * SliderPosition) / SliderMax));
            }
            else
            {
                // The current timing's end time is where the range's first verse begins, because
                // GetTiming keeps one timing before it; CurrentAyaTiming must not be null here.
                this.reader.CurrentTime = TimeSpan.FromMilliseconds(TelawaStartEnd.CurrentAyaTiming.time_of_end);
            }
            this.wavePlayer.Play();
            OnPropertyChanged("IsPlaying");
            OnPropertyChanged("IsStopped");
            // The timer drives highlighting and end-of-range checks until playback stops.
            timer.Start();
        }
        private void CreatePlayer()
        {
            // The stopped handler is attached once, when the player is created.
            this.wavePlayer = new WaveOutEvent();
            this.wavePlayer.PlaybackStopped += this.WavePlayerOnPlaybackStopped;
        }
        /// <summary>
        /// Runs after any stop, whether from Stop, Load or the end of the stream. With a reader
        /// open it rewinds the slider and stops the timer; if the range spans more than one track
        /// and MustStopped is false, it loads and plays the track after the current one.
        /// </summary>
        private void WavePlayerOnPlaybackStopped(object sender, StoppedEventArgs stoppedEventArgs)
        {
            if (this.reader != null)
            {
                SliderPosition = 0;
                timer.Stop();
                if (TelawaStartEnd.AudioTrackList.Count > 1 && MustStopped == false)
                {
                    // adMe becomes true on the current track, so the next item is the one that
                    // follows it. For tracks A, B and C with B current, C is chosen; with C
                    // current nothing is chosen and playback stays stopped.
                    bool adMe = false;
                    foreach (audio_tracks item in TelawaStartEnd.AudioTrackList)
                    {
                        if (adMe)
                        {
                            TelawaStartEnd.CurrentAudioTrack = item;
                            if (App.QuranSetting.MoshafID <= 4)
                            {
                                TelawaStartEnd.CurrentAyah = TelawaStartEnd.AyahList.Where(x => x.surah_id == item.surah_id).FirstOrDefault();
                            }
                            else
                            {
                                TelawaStartEnd.CurrentAyahImagMosahf = TelawaStartEnd.AyahListImagMoshaf.Where(x => x.sura_id == item.surah_id).FirstOrDefault();
                            }
                            // The first timing of the new track is read from the database, lowest
                            // ayah_id first, not from AyaTimingList.
                            TelawaStartEnd.CurrentAyaTiming = sqliteDContext.audio_timing.Where(x => x.audio_tracks_id == item.audio_tracks_id)
                                .OrderBy(a => a.ayah_id).FirstOrDefault();
                            App.QuranSetting.SuraID = item.surah_id;
                            // CurrentAyah is checked even for image moshafs; when it is null the
                            // new surah starts at verse 1.
                            if (TelawaStartEnd.CurrentAyah == null)
                            {
                                App.QuranSetting.AyaID = App.QuranSetting.AyahSelect = 1;
                            }
                            else if (App.QuranSetting.MoshafID <= 4)
                            {
                                App.QuranSetting.AyaID = App.QuranSetting.AyahSelect = TelawaStartEnd.CurrentAyah.ayah_number;
                            }
                            else
                            {
                                App.QuranSetting.AyaID = App.QuranSetting.AyahSelect = TelawaStartEnd.CurrentAyahImagMosahf.aya_id;
                            }
                            // Load returns false when the path cannot be opened. The loop then
                            // goes on, and since the failed item is now CurrentAudioTrack, the one
                            // after it is tried.
                            if (Load())
                            {
                                BtnPlayr.Visibility = Visibility.Collapsed;
                                BtnPause.Visibility = Visibility.Visible;
                                Play();
                                return;
                            }
                        }
                        if (item == TelawaStartEnd.CurrentAudioTrack)
                            adMe = true;
                        else
                            adMe = false;

                    }
                }
            }
            OnPropertyChanged("IsPlaying");
            OnPropertyChanged("IsStopped");
        }
        /// <summary>
        /// Resolves the surah title, the audio track and its local or remote path, and updates the
        /// download status. It then closes any open reader and validates the new input, returning
        /// SelectInputFile's result.
        /// </summary>
        public bool Load()
        {
            // First verse on the current page; used only when SuraID is 1 away from page 1, where
            // that page's surah replaces it.
            ayah? ayah = sqliteDContext.ayah.Where(s => s.page_id == App.QuranSetting.PageID).FirstOrDefault();
            // The default reciter setting stores the reciter id in setting_value and the rewaya id
            // in type. Both lookups must find a row when the branch below runs, and both values
            // must parse as int.
            settings? settings = new SqliteDContextServiceUser().Settings.Where(r => r.setting_name == "defultReciterIDRawyaId").FirstOrDefault();
            if (App.QuranSetting.SuraID == 1 && App.QuranSetting.PageID != 1)
            {
                App.QuranSetting.SuraID = ayah.surah_id;
                App.QuranSetting.ReciterID = int.Parse(settings.setting_value);
                App.QuranSetting.RewayID = int.Parse(settings.type);
            }
            if (DownloadModelSurah == null)
                DownloadModelSurah = new DownloadModelSurah();
            // The title lookup falls back from the view's default language to language 1 for
            // right-to-left resources, else to language 4.
            sura_translations suratranslations = sqliteDContext.sura_translations
                .Where(s => s.sura_id == App.QuranSetting.SuraID && s.language_id == QuranView.Language_Defult).FirstOrDefault();
            if (suratranslations == null)
            {
                if (Properties.Resources.FlowDirection == "RightToLeft")
                {
                    suratranslations = sqliteDContext.sura_translations
                       .Where(s => s.sura_id == App.QuranSetting.SuraID && s.language_id == 1).FirstOrDefault();
                }
                else
                {
                    suratranslations = sqliteDContext.sura_translations
                      .Where(s => s.sura_id == App.QuranSetting.SuraID && s.language_id == 4).FirstOrDefault();
                }
            }
            if (string.IsNullOrEmpty(txtSurahName.Text))
            {
                // Parenthesized parts are removed, so a name like Abc (Def) becomes Abc followed
                // by a space; if nothing is left, the full name is used below.
                txtSurahName.Text = Regex.Replace(suratranslations.name, @"\(.*?\)", string.Empty);
            }
            else
            {
                txtSurahName.Text = Regex.Replace(suratranslations.name, @"\(.*?\)", string.Empty);
            }
            if (string.IsNullOrEmpty(txtSurahName.Text))
            {
                txtSurahName.Text = suratranslations.name;
            }
            HeaderUC.txtSuraname.Text = $"{txtSurahName.Text} / {Properties.Resources.Page} ( {App.QuranSetting.PageID} ) ";
            // Track for the reciter and surah. If the reciter has none, ReciterID is reset to 1 in
            // the shared settings and the lookup repeats; that second lookup must succeed, since
            // its url is read next.
            DownloadModelSurah.Audio_Tracks =
               new SqliteDContextService().audio_tracks.Where(x => x.audio_reciters_id == App.QuranSetting.ReciterID && x.surah_id == App.QuranSetting.SuraID).FirstOrDefault();
            if (DownloadModelSurah.Audio_Tracks == null)
            {
                App.QuranSetting.ReciterID = 1;
                DownloadModelSurah.Audio_Tracks =
                    new SqliteDContextService().audio_tracks.Where(x => x.audio_reciters_id == App.QuranSetting.ReciterID && x.surah_id == App.QuranSetting.SuraID).FirstOrDefault();
            }
            // The local file is data\quran\reading\<reciter>\<rewaya>\<last segment of the track
            // URL>, the name DownloadOperation saves it under. With no local file, play from the
            // track's URL and mark the surah as waiting to download.
            string path = AppDomain.CurrentDomain.BaseDirectory + @"data\quran\reading\" + App.QuranSetting.ReciterID.ToString()
                          + @"\" + App.QuranSetting.RewayID.ToString()
                        + @"\" + DownloadModelSurah.Audio_Tracks.url.Remove(0, DownloadModelSurah.Audio_Tracks.url.LastIndexOf(@"/") + 1);
            if (!File.Exists(path))
            {
                path = DownloadModelSurah.Audio_Tracks.url;
                // Waiting status lets the footer button start a download, while playback streams
                // from the URL.
                DownloadModelSurah.Status = DownloadStatus.waiting;
                downloadModelSurah.StatusDownloaded = Visibility.Visible;
                DownloadModelSurah.IsInProgress = false;
                DownloadModelSurah.DownloadPercentage = 0;
            }
            else
            {
                DownloadModelSurah.Status = DownloadStatus.downloaded;
                downloadModelSurah.StatusDownloaded = Visibility.Collapsed;
                DownloadModelSurah.IsInProgress = false;
            }
            // Stop is called before the stream is disposed. Clearing reader also makes a
            // PlaybackStopped handler that runs afterwards skip its chaining branch, which checks
            // reader.
            if (this.reader != null)
            {
                Stop();
                this.reader.Dispose();
                this.reader = null;
            }
            // SelectInputFile stops again and opens the path once to validate it and set
            // InputPath.
            return SelectInputFile(path);
        }

        /// <summary>
        /// Releases the player and the stream; either may be null.
        /// </summary>
        public void Dispose()
        {
            this.wavePlayer?.Dispose();

            this.reader?.Dispose();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        /// <summary>
        /// Stops playback when the control is unloaded. MustStopped is left as it is, so the
        /// stopped handler still decides on chaining by its current value.
        /// </summary>
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            Stop();
        }
        /// <summary>
        /// Builds the range for text moshafs from cmbTelawaStartEnd: the verse list, the audio
        /// tracks covering its surahs and the timing entries trimmed to it. It then sets the
        /// current verse, timing and track to the first of each; with no selection it returns and
        /// the previous range stays.
        /// </summary>
        public void GetTiming()
        {
            if (cmbTelawaStartEnd.SelectedIndex == -1)
                return;
            int moveback1;
            int moveback2;
            // Index 0: from AyaID to the end of the surah.
            if (cmbTelawaStartEnd.SelectedIndex == 0)
            {
                TelawaStartEnd.AyahList = sqliteDContext.ayah_madina.Where(a =>
                 a.surah_id == App.QuranSetting.SuraID
                 && a.Masahef_id == App.QuranSetting.MoshafID
                 && a.ayah_number >= App.QuranSetting.AyaID)
                 .OrderBy(x => x.ayah_number).ToList();
                TelawaStartEnd.TelawaStartEndType = 0;
            }
            else
            {
                // Index 1: the page holding AyahSelect, from that verse on, including later surahs
                // on the same page.
                if (cmbTelawaStartEnd.SelectedIndex == 1)
                {
                    ayah_madina? aya = sqliteDContext.ayah_madina.Where(x =>
                    x.surah_id == App.QuranSetting.SuraID
                    && x.Masahef_id == App.QuranSetting.MoshafID
                    && x.ayah_number == App.QuranSetting.AyahSelect).FirstOrDefault();
                    //تلاوة الصفحة
                    TelawaStartEnd.AyahList = sqliteDContext.ayah_madina.Where(a =>
                  a.Masahef_id == App.QuranSetting.MoshafID
                  && (a.surah_id > aya.surah_id
                  || (a.surah_id == aya.surah_id && a.ayah_number >= aya.ayah_number))
                  && a.page_id == aya.page_id).OrderBy(x => x.surah_id).ThenBy(s => s.ayah_number).ToList();
                    TelawaStartEnd.TelawaStartEndType = 1;
                }
                else if (cmbTelawaStartEnd.SelectedIndex == 2)
                {
                    // تالوة الربع الي النهاية
                    ayah? aya = sqliteDContext.ayah.Where(x =>
                    x.surah_id == App.QuranSetting.SuraID
                    && x.masahef_id == 9
                    && x.ayah_number == App.QuranSetting.AyaID).FirstOrDefault();

                    // Index 2: a window of eight quarter ids around AyaID's verse in masahef 9.
                    // The window starts at 1 to 8 and shifts by 8 until it holds the verse's
                    // quarter_id, so quarter 19 moves it to 9 to 16, then 17 to 24; moveback1
                    // counts the shifts but is reset before use below.
                    moveback1 = 1;
                    List<long> quarters = new List<long> { 1, 2, 3, 4, 5, 6, 7, 8 };
                    while (!(quarters.Contains(aya.quarter_id)))
                    {
                        moveback1++;
                        for (int i = 0; i < quarters.Count; i++)
                        {
                            quarters[i] += 8;
                        }
                    }
                    // Last verse of the window, ordered by surah then verse, among rows whose
                    // verse number is at least the start verse's.
                    ayah? QuraterAyahsLast = sqliteDContext.ayah.Where(a =>
                  a.masahef_id == 9
                  && a.ayah_number >= aya.ayah_number
                  && quarters.Contains(a.quarter_id))
                  .OrderBy(x => x.surah_id)
                  .ThenBy(x => x.ayah_number).LastOrDefault();
                    // First verse of the window at or after the start verse's surah and verse
                    // number.
                    ayah? QuraterAyahsFrist = sqliteDContext.ayah.Where(a =>
                    a.masahef_id == 9
                    && a.ayah_number >= aya.ayah_number
                    && a.surah_id >= aya.surah_id
                    && quarters.Contains(a.quarter_id)
                    ).OrderBy(x => x.surah_id)
                    .ThenBy(x => x.ayah_number).FirstOrDefault();
                    // The verse bounds apply only within the first and last surahs of the range.
                    TelawaStartEnd.AyahList = sqliteDContext.ayah_madina.Where(a =>
                 a.Masahef_id == App.QuranSetting.MoshafID
                 && (a.surah_id > QuraterAyahsFrist.surah_id
                 || (a.surah_id == QuraterAyahsFrist.surah_id && a.ayah_number >= QuraterAyahsFrist.ayah_number))
                 && (a.surah_id < QuraterAyahsLast.surah_id
                 || (a.surah_id == QuraterAyahsLast.surah_id && a.ayah_number <= QuraterAyahsLast.ayah_number))
                 ).OrderBy(x => x.surah_id)
                 .ThenBy(x => x.ayah_number).ToList();
                    TelawaStartEnd.TelawaStartEndType = 2;
                }
                else if (cmbTelawaStartEnd.SelectedIndex == 3)
                {
                    //تلاوة الاية
                    TelawaStartEnd.AyahList = sqliteDContext.ayah_madina.Where(a =>
                 a.surah_id == App.QuranSetting.SuraID
                 && a.Masahef_id == App.QuranSetting.MoshafID
                 && a.ayah_number >= App.QuranSetting.AyaID).Take(1).ToList();
                    // Index 3 keeps a single verse, the one Take(1) returns from those at or after
                    // AyaID.
                    TelawaStartEnd.TelawaStartEndType = 3;
                }
                else if (cmbTelawaStartEnd.SelectedIndex == 4)
                {
                    //تلاوة السورة
                    TelawaStartEnd.AyahList = sqliteDContext.ayah_madina.Where(a =>
               a.Masahef_id == App.QuranSetting.MoshafID
               && a.surah_id == App.QuranSetting.SuraID
               && a.ayah_number >= App.QuranSetting.AyahSelect).OrderBy(x => x.surah_id)
                 .ThenBy(x => x.ayah_number).ToList();
                    // Index 4 runs from AyahSelect to the end of the surah, where index 0 starts
                    // from AyaID.
                    TelawaStartEnd.TelawaStartEndType = 4;
                }
                else
                {
                    //تالوة البداية فقط
                    TelawaStartEnd.AyahList = sqliteDContext.ayah_madina.Where(a =>
                 a.surah_id == App.QuranSetting.SuraID
                 && a.Masahef_id == App.QuranSetting.MoshafID
                 && a.ayah_number >= App.QuranSetting.AyaID).OrderBy(x => x.ayah_number).Take(1).ToList();
                    // Any higher index keeps just the first verse at or after AyaID and reuses
                    // type 0.
                    TelawaStartEnd.TelawaStartEndType = 0;
                }
            }
            // Tracks of the reciter whose surah lies between the first and last verse's surahs;
            // AyahList must not be empty, since both ends are read without a null check.
            TelawaStartEnd.AudioTrackList = sqliteDContext.audio_tracks
                .Where(s =>
                 s.audio_reciters_id == App.QuranSetting.ReciterID
                 && s.surah_id >= TelawaStartEnd.AyahList.FirstOrDefault().surah_id
                 && s.surah_id <= TelawaStartEnd.AyahList.LastOrDefault().surah_id)
                .OrderBy(s => s.surah_id)
                .ToList();
            // Chaining to later tracks is enabled only for multi-track ranges; a single-track
            // range leaves MustStopped as it was.
            if (TelawaStartEnd.AudioTrackList.Count > 1)
            {
                MustStopped = false;
            }
            List<long> trakIDs = new List<long>();
            foreach (audio_tracks item in TelawaStartEnd.AudioTrackList)
            {
                trakIDs.Add(item.audio_tracks_id);
            }
            // All timings of those tracks, ordered by surah then verse, before trimming to the
            // range.
            TelawaStartEnd.AyaTimingList = sqliteDContext.audio_timing
                .Where(a => trakIDs.Contains(a.audio_tracks_id))
                .OrderBy(x => x.surah_id)
                .ThenBy(x => x.ayah_id).ToList();
            // Finds the range's first verse in the timings and keeps the entry before it, whose
            // end time is where that verse starts and where Play seeks. With timings for verses 1
            // to 7 and a start at verse 3, the match is at index 2, one entry is removed, and
            // verse 2's timing becomes current. A start at verse 1 removes nothing.
            moveback1 = 0;
            for (int i = 0; i < TelawaStartEnd.AyaTimingList.Count; i++)
            {
                ayah_madina? ayah = TelawaStartEnd.AyahList.FirstOrDefault();
                if (ayah.ayah_number != 1 && ayah.ayah_number == TelawaStartEnd.AyaTimingList[i].ayah_id && ayah.surah_id == TelawaStartEnd.AyaTimingList[i].surah_id)
                {
                    moveback1 = i;
                    // Setting i past the end ends the loop at the first match.
                    i = TelawaStartEnd.AyaTimingList.Count + 1;
                }
            }
            TelawaStartEnd.AyaTimingList.RemoveRange(0, moveback1 - (moveback1 == 0 ? 0 : 1));
            moveback1 = 0;
            moveback2 = 0;
            // Scans back from the end while moveback2 counts entries after the range's last verse.
            // With ten entries and that verse at index 6, indices 9, 8 and 7 are counted and
            // RemoveRange(7, 3) drops them. Index 0 is never checked, and with no match moveback1
            // stays 0, so RemoveRange(0, Count - 1) leaves only the last entry.
            for (int i = TelawaStartEnd.AyaTimingList.Count - 1; i > 0; i--)
            {
                ayah_madina? ayah = TelawaStartEnd.AyahList.LastOrDefault();
                if (ayah.ayah_number == TelawaStartEnd.AyaTimingList[i].ayah_id && ayah.surah_id == TelawaStartEnd.AyaTimingList[i].surah_id)
                {
                    moveback1 = i + 1;
                    i = -1;
                }
                else
                {
                    moveback2++;
                }
            }
            TelawaStartEnd.AyaTimingList.RemoveRange(moveback1, moveback2);
            // Play and SetCurrentHighliteAya start from these first items.
            TelawaStartEnd.CurrentAyaTiming = TelawaStartEnd.AyaTimingList.FirstOrDefault();
            TelawaStartEnd.CurrentAyah = TelawaStartEnd.AyahList.FirstOrDefault();
            TelawaStartEnd.CurrentAudioTrack = TelawaStartEnd.AudioTrackList.FirstOrDefault();
            // Sets the active half with the parity SetCurrentHighliteAya uses: an odd page makes
            // the right side active.
            if (App.QuranSetting.PageID % 2 != 0)
                App.QuranSetting.IsPageRightActive = true;
            else
                App.QuranSetting.IsPageRightActive = false;
        }
        /// <summary>
        /// Image-moshaf counterpart of GetTiming: verse lists come from the user database's
        /// highlights, tracks and timings from the content database, and the trimming steps are the
        /// same.
        /// </summary>
        public void GetTimingMoshafImag()
        {
            if (cmbTelawaStartEnd.SelectedIndex == -1)
                return;
            int moveback1;
            int moveback2;
            if (cmbTelawaStartEnd.SelectedIndex == 0)
            {
                TelawaStartEnd.AyahListImagMoshaf = sqliteDContextUser.highlights.Where(a =>
                 a.sura_id == App.QuranSetting.SuraID
                 && a.moshaf_id == App.QuranSetting.MoshafID
                 && a.aya_id >= App.QuranSetting.AyaID)
                 .OrderBy(x => x.aya_id).ToList();
                TelawaStartEnd.TelawaStartEndType = 0;
            }
            else
            {
                // Index 1 starts from AyaID, where GetTiming uses AyahSelect.
                if (cmbTelawaStartEnd.SelectedIndex == 1)
                {
                    highlights? aya = sqliteDContextUser.highlights.Where(x =>
                    x.sura_id == App.QuranSetting.SuraID
                    && x.moshaf_id == App.QuranSetting.MoshafID
                    && x.aya_id == App.QuranSetting.AyaID).FirstOrDefault();
                    //تلاوة الصفحة
                    TelawaStartEnd.AyahListImagMoshaf = sqliteDContextUser.highlights.Where(a =>
                  a.moshaf_id == App.QuranSetting.MoshafID
                  && a.aya_id >= aya.aya_id
                  && a.sura_id >= aya.sura_id
                  && a.page_id == aya.page_id).OrderBy(x => x.sura_id).ThenBy(s => s.aya_id).ToList();
                    TelawaStartEnd.TelawaStartEndType = 1;
                }
                else if (cmbTelawaStartEnd.SelectedIndex == 2)
                {
                    ayah? aya = sqliteDContext.ayah.Where(x =>
                    x.surah_id == App.QuranSetting.SuraID
                    && x.masahef_id == 9
                    && x.ayah_number == App.QuranSetting.AyaID).FirstOrDefault();

                    // Same eight-quarter window search as in GetTiming, on masahef 9 content rows.
                    moveback1 = 1;
                    List<long> quarters = new List<long> { 1, 2, 3, 4, 5, 6, 7, 8 };
                    while (!(quarters.Contains(aya.quarter_id)))
                    {
                        moveback1++;
                        for (int i = 0; i < quarters.Count; i++)
                        {
                            quarters[i] += 8;
                        }
                    }
                    ayah? QuraterAyahsLast = sqliteDContext.ayah.Where(a =>
                  a.masahef_id == 9
                  && a.ayah_number >= aya.ayah_number
                  && quarters.Contains(a.quarter_id))
                  .OrderBy(x => x.surah_id)
                  .ThenBy(x => x.ayah_number).LastOrDefault();
                    ayah? QuraterAyahsFrist = sqliteDContext.ayah.Where(a =>
                    a.masahef_id == 9
                    && a.ayah_number >= aya.ayah_number
                    && a.surah_id >= aya.surah_id
                    && quarters.Contains(a.quarter_id)
                    ).OrderBy(x => x.surah_id)
                    .ThenBy(x => x.ayah_number).FirstOrDefault();
                    // Surah and verse numbers are each bounded by the first and last verses of the
                    // window.
                    TelawaStartEnd.AyahListImagMoshaf = sqliteDContextUser.highlights.Where(a =>
                 a.moshaf_id == App.QuranSetting.MoshafID
                 && a.sura_id >= QuraterAyahsFrist.surah_id
                 && a.sura_id <= QuraterAyahsLast.surah_id
                 && a.aya_id >= QuraterAyahsFrist.ayah_number
                 && a.aya_id <= QuraterAyahsLast.ayah_number
                 ).OrderBy(x => x.sura_id)
                 .ThenBy(x => x.aya_id).ToList();
                    TelawaStartEnd.TelawaStartEndType = 2;
                }
                else if (cmbTelawaStartEnd.SelectedIndex == 3)
                {
                    //تلاوة الاية
                    TelawaStartEnd.AyahListImagMoshaf = sqliteDContextUser.highlights.Where(a =>
                 a.sura_id == App.QuranSetting.SuraID
                 && a.moshaf_id == App.QuranSetting.MoshafID
                 && a.aya_id >= App.QuranSetting.AyaID).Take(1).ToList();
                    TelawaStartEnd.TelawaStartEndType = 3;
                }
                else
                {
                    // Index 4 and above land here: only the first verse at or after AyaID is kept,
                    // with type 0.
                    TelawaStartEnd.AyahListImagMoshaf = sqliteDContextUser.highlights.Where(a =>
                 a.sura_id == App.QuranSetting.SuraID
                 && a.moshaf_id == App.QuranSetting.MoshafID
                 && a.aya_id >= App.QuranSetting.AyaID).OrderBy(x => x.aya_id).Take(1).ToList();
                    TelawaStartEnd.TelawaStartEndType = 0;
                }
            }
            // Tracks, timings and trimming follow GetTiming step by step, keyed on sura_id and
            // aya_id.
            TelawaStartEnd.AudioTrackList = sqliteDContext.audio_tracks
                .Where(s =>
                 s.audio_reciters_id == App.QuranSetting.ReciterID
                 && s.surah_id >= TelawaStartEnd.AyahListImagMoshaf.FirstOrDefault().sura_id
                 && s.surah_id <= TelawaStartEnd.AyahListImagMoshaf.LastOrDefault().sura_id)
                .OrderBy(s => s.surah_id).ToList();
            if (TelawaStartEnd.AudioTrackList.Count > 1)
            {
                MustStopped = false;
            }
            List<long> trakIDs = new List<long>();
            foreach (audio_tracks item in TelawaStartEnd.AudioTrackList)
            {
                trakIDs.Add(item.audio_tracks_id);
            }
            TelawaStartEnd.AyaTimingList = sqliteDContext.audio_timing
                .Where(a => trakIDs.Contains(a.audio_tracks_id))
                .OrderBy(x => x.surah_id)
                .ThenBy(x => x.ayah_id).ToList();
            // Keeps one timing before the range's first verse, as GetTiming does.
            moveback1 = 0;
            for (int i = 0; i < TelawaStartEnd.AyaTimingList.Count; i++)
            {
                highlights? ayah = TelawaStartEnd.AyahListImagMoshaf.FirstOrDefault();
                if (ayah.aya_id != 1 && ayah.aya_id == TelawaStartEnd.AyaTimingList[i].ayah_id && ayah.sura_id == TelawaStartEnd.AyaTimingList[i].surah_id)
                {
                    moveback1 = i;
                    i = TelawaStartEnd.AyaTimingList.Count + 1;
                }
            }
            TelawaStartEnd.AyaTimingList.RemoveRange(0, moveback1 - (moveback1 == 0 ? 0 : 1));
            moveback1 = 0;
            moveback2 = 0;
            // Drops timings after the range's last verse, as GetTiming does.
            for (int i = TelawaStartEnd.AyaTimingList.Count - 1; i > 0; i--)
            {
                highlights? ayah = TelawaStartEnd.AyahListImagMoshaf.LastOrDefault();
                if (ayah.aya_id == TelawaStartEnd.AyaTimingList[i].ayah_id && ayah.sura_id == TelawaStartEnd.AyaTimingList[i].surah_id)
                {
                    moveback1 = i + 1;
                    i = -1;
                }
                else
                {
                    moveback2++;
                }
            }
            TelawaStartEnd.AyaTimingList.RemoveRange(moveback1, moveback2);
            TelawaStartEnd.CurrentAyaTiming = TelawaStartEnd.AyaTimingList.FirstOrDefault();
            TelawaStartEnd.CurrentAyahImagMosahf = TelawaStartEnd.AyahListImagMoshaf.FirstOrDefault();
            TelawaStartEnd.CurrentAudioTrack = TelawaStartEnd.AudioTrackList.FirstOrDefault();
            if (App.QuranSetting.PageID % 2 != 0)
                App.QuranSetting.IsPageRightActive = true;
            else
                App.QuranSetting.IsPageRightActive = false;
        }

        /// <summary>
        /// Indexes 0 to 5 give that many repeats and index 6 gives 30. Any other index, including
        /// -1, sets TelawaStartEndType to 0 and keeps the previous repeat count.
        /// </summary>
        private void cmbCountRepeat_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cmbCountRepeat.SelectedIndex == 0)
                TelawaStartEnd.CountRepeat = 0;
            else if (cmbCountRepeat.SelectedIndex == 1)
                TelawaStartEnd.CountRepeat = 1;
            else if (cmbCountRepeat.SelectedIndex == 2)
                TelawaStartEnd.CountRepeat = 2;
            else if (cmbCountRepeat.SelectedIndex == 3)
                TelawaStartEnd.CountRepeat = 3;
            else if (cmbCountRepeat.SelectedIndex == 4)
                TelawaStartEnd.CountRepeat = 4;
            else if (cmbCountRepeat.SelectedIndex == 5)
                TelawaStartEnd.CountRepeat = 5;
            else if (cmbCountRepeat.SelectedIndex == 6)
                TelawaStartEnd.CountRepeat = 30;
            else
                TelawaStartEnd.TelawaStartEndType = 0;
        }

        /// <summary>
        /// A new range applies on the next play; stopping with MustStopped set keeps the old range
        /// from chaining on.
        /// </summary>
        private void cmbTelawaStartEnd_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            MustStopped = true;
            Stop();
        }

        /// <summary>
        /// Ignored until the first Play creates the player. Dividing by 100 maps a slider value of
        /// 75 to volume 0.75.
        /// </summary>
        private void SoundPlayerBar_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (wavePlayer == null)
                return;
            this.wavePlayer.Volume = (float)SoundPlayerBar.Value / 100;
        }

        /// <summary>
        /// This shortcut calls RicterListOp directly; the other shortcuts invoke their buttons
        /// through UI automation.
        /// </summary>
        private void BtnRecitersList_KeyTipAccessed(object sender, KeyTipAccessedEventArgs e)
        {
            RicterListOp();
        }

        /// <summary>
        /// Invoking through ButtonAutomationPeer raises Click, so BtnBackSurah_Click runs with its
        /// bounds check.
        /// </summary>
        private void BtnBackSurah_KeyTipAccessed(object sender, KeyTipAccessedEventArgs e)
        {
            (new ButtonAutomationPeer(BtnBackSurah).GetPattern(PatternInterface.Invoke) as IInvokeProvider).Invoke();
        }

        /// <summary>
        /// Runs BtnPlay_Click, which rebuilds the range before playing.
        /// </summary>
        private void BtnPlayr_KeyTipAccessed(object sender, KeyTipAccessedEventArgs e)
        {
            (new ButtonAutomationPeer(BtnPlayr).GetPattern(PatternInterface.Invoke) as IInvokeProvider).Invoke();
        }

        /// <summary>
        /// Runs BtnNextSurah_Click, including its surah 114 check.
        /// </summary>
        private void BtnNextSurah_KeyTipAccessed(object sender, KeyTipAccessedEventArgs e)
        {
            (new ButtonAutomationPeer(BtnNextSurah).GetPattern(PatternInterface.Invoke) as IInvokeProvider).Invoke();
        }

        /// <summary>
        /// Runs BtnPause_Click, which sets MustStopped before stopping.
        /// </summary>
        private void BtnPause_KeyTipAccessed(object sender, KeyTipAccessedEventArgs e)
        {
            (new ButtonAutomationPeer(BtnPause).GetPattern(PatternInterface.Invoke) as IInvokeProvider).Invoke();
        }

        /// <summary>
        /// Runs BtnDownloadFooter_Click, which starts or cancels by the current status.
        /// </summary>
        private void BtnDownloadFooter_KeyTipAccessed(object sender, KeyTipAccessedEventArgs e)
        {
            (new ButtonAutomationPeer(BtnDownloadFooter).GetPattern(PatternInterface.Invoke) as IInvokeProvider).Invoke();

        }
    }
}
