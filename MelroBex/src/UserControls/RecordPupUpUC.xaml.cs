/*
 * Records a spoken recitation of the selected verse from the default microphone, converts it to a
 * 16 kHz WAV file under data\Recording, and stores it as a user_saves row; it also plays the saved
 * file back, plays the reference recitation through PlayerUCCode, and deletes or replaces the
 * saved record. RecordOpreation opens a WasapiCapture and a WaveFileWriter, Capture_DataAvailable
 * appends each buffer, and stopRecord stops the capture, which raises Capture_RecordingStopped to
 * resample, replace any earlier save for the same verse, and add the new row. The fields fileName
 * (capture in progress) and fileNameDeleteReplay (saved recording) link these steps. The static
 * HearFirst and IsRecordAdded pass state to and from other views, and closing the host window
 * restores text hidden in ParagraphAyahHide.
 */
using MahApps.Metro.IconPacks;
using MelroBex.Helpers;
using MelroBex.Sqlite.DataModel;
using MelroBex.Sqlite.Engine;
using MelroBex.Sqlite.UserEngine;
using MelroBex.Views;
using MelroBex.Views.Home;
using static MelroBex.Views.QuranView;
using NAudio.CoreAudioApi;
using NAudio.Wave;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Application = System.Windows.Application;
using MessageBox = System.Windows.MessageBox;

namespace MelroBex.UserControls
{
    /// <summary>
    /// Interaction logic for RecordPupUpUC.xaml
    /// </summary>
    public partial class RecordPupUpUC : UserControl
    {
        /// <summary>
        /// Context for the Quran content tables (sura_translations, ayah, ayah_madina); the user
        /// context below holds only user_saves.
        /// </summary>
        private SqliteDContextService sqliteDContext = new SqliteDContextService();
        /// <summary>
        /// Replaced by a new instance at the start of Capture_RecordingStopped, so the save after a
        /// recording runs on a fresh context.
        /// </summary>
        private SqliteDContextServiceUser sqliteDContextUser = new SqliteDContextServiceUser();
        /// <summary>
        /// Row passed in by the caller; Capture_RecordingStopped fills its fields and adds it, and
        /// a null value means a finished recording is converted but never stored.
        /// </summary>
        user_saves UserSaves;

        public bool IsRightPage = true;
        /// <summary>
        /// Set to "add" or "delete" by this control when a recording is stored, confirmed or
        /// removed; it starts as "none".
        /// </summary>
        public static string IsRecordAdded { get; set; } = "none";

        /// <summary>
        /// Set by the caller before construction: 1 starts playback of the saved recording at once,
        /// 2 opens with the delete, save, replay and hear buttons disabled; hearing sets it back to
        /// 0 when it ends or is stopped.
        /// </summary>
        public static int HearFirst;

        private WasapiCapture capture;
        private WaveFileWriter writer;
        private System.Windows.Threading.DispatcherTimer dispatcherTimer;
        private System.Windows.Threading.DispatcherTimer dispatcherTimerHear;
        private int _totalSecond;

        /// <summary>
        /// Output-format choices read by CreateOutputFormat; with index 0 for bit depth and channel
        /// count 2, output is 16000 Hz stereo in the input's encoding and bit depth.
        /// </summary>
        private int SelectedBitDepthIndex;
        private int SelectedChannelCountIndex = 2;
        private int SampleRate = 16000;

        /// <summary>
        /// The constructor stops any verse playback, loads an existing recording from user_saves,
        /// applies HearFirst and shows the sura name and verse number.
        /// </summary>
        public RecordPupUpUC(user_saves user_saves)
        {
            InitializeComponent();
            this.UserSaves = user_saves;
            // Verse playback is stopped when the popup opens over either Quran page, so it does
            // not play over the recording.
            if (HomePage.ActivePage == HomePage.PageType.QuranListPage)
            {
                PlayerUCCode.Stop();
            }
            if (HomePage.ActivePage == HomePage.PageType.Quran)
            {
                PlayerUCCode.Stop();
            }
            // An existing saved recording becomes the file that hear, replay and delete act on.
            if (UserSaves != null && !string.IsNullOrEmpty(UserSaves.save_record_url))
            {
                this.fileNameDeleteReplay = UserSaves.save_record_url;
                txtHearText.Text = UserSaves.save_record_name;
            }
            if (HearFirst == 1)
            {
                RecordHearOpration();
            }
            else if (HearFirst == 2)
            {
                BtnDeleteRecord.IsEnabled = false;
                BtnSaveRecord.IsEnabled = false;
                BtnReplayRecord.IsEnabled = false;
                BtnRecordHear.IsEnabled = false;
            }



            // Looks up the sura name in the default language first and falls back to language id 1
            // or 4, chosen by the resource flow direction.
            var sura = sqliteDContext.sura_translations
                                .Where(s => s.sura_id == App.QuranSetting.SuraID && s.language_id == QuranView.Language_Defult)
                                .FirstOrDefault();
            if (sura == null)
            {
                if (Properties.Resources.FlowDirection == "RightToLeft")//arabic
                {
                    sura = sqliteDContext.sura_translations
                            .Where(s => s.sura_id == App.QuranSetting.SuraID && s.language_id == 1)
                            .FirstOrDefault();
                }
                else//en
                {
                    sura = sqliteDContext.sura_translations
                            .Where(s => s.sura_id == App.QuranSetting.SuraID && s.language_id == 4)
                            .FirstOrDefault();
                }

            }
            txtRecordInfo.Text = sura.name + " ... " + Properties.Resources.AyahMain + " (" + App.QuranSetting.AyahSelect.ToString() + ")";

            // The Closing handler is attached on Loaded, because Window.GetWindow needs the
            // control to already be inside a window.
            Loaded += RecordPupUpUC_Loaded;
        }

        /// <summary>
        /// Relative path of the capture in progress; set by RecordOpreation and cleared once
        /// Capture_RecordingStopped has stored the converted file.
        /// </summary>
        private string fileName;
        /// <summary>
        /// Relative path of the stored .wav recording, matched against save_record_url by the hear,
        /// save, replay and delete actions.
        /// </summary>
        private string fileNameDeleteReplay;
        /// <summary>
        /// Paragraph whose verse text was hidden by giving its runs a transparent foreground;
        /// MuUndoDark restores it.
        /// </summary>
        public static Paragraph ParagraphAyahHide;

        private void RecordPupUpUC_Loaded(object sender, RoutedEventArgs e)
        {
            Window.GetWindow(this).Closing += window_Closing;
        }

        private void window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            MuUndoDark();
        }
        /// <summary>
        /// Runs on the dispatcher and turns every Run in ParagraphAyahHide whose Foreground is the
        /// shared Brushes.Transparent instance back to black; a null paragraph or one with no runs
        /// does nothing.
        /// </summary>
        public void MuUndoDark()
        {
            Dispatcher.InvokeAsync(() =>
            {
                Paragraph paragraphToUpdate = ParagraphAyahHide;
                if (paragraphToUpdate == null)
                {
                    return;
                }
                {

                    // Only inlines whose runtime type name is exactly "Run" are taken, so spans
                    // and other inlines keep their colors.
                    List<Inline> runs = paragraphToUpdate.Inlines.Where(x => x.GetType().Name == "Run").ToList();
                    if (runs.Count == 0) return;
                    foreach (var run in runs)
                    {
                        if (run.Foreground == Brushes.Transparent)
                        {
                            run.Foreground = Brushes.Black;
                        }
                    }


                }
            });
        }

        #region RecorAyah

        /// <summary>
        /// Passes straight through to the recording timer text block.
        /// </summary>
        public string TimerText
        {
            get
            {
                return txtRecordTimer.Text;
            }
            set
            {
                txtRecordTimer.Text = value;
            }
        }

        private void BtnRecording_Click(object sender, RoutedEventArgs e)
        {
            RecordOpreation();
        }
        /// <summary>
        /// Starting a new recording removes the record and file named by
        /// fileNameDeleteReplay, so a verse keeps at most one recording from this popup.
        /// </summary>
        public void RecordOpreation()
        {


            // Any failure in this block, including a missing capture device, is reported as a
            // microphone error and leaves the buttons unchanged.
            try
            {
                if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\data\\Recording\\"))
                {
                    Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "\\data\\Recording\\");
                }
                // The name comes from the current UTC time in en-US format, so two recordings
                // started in the same second share one file name.
                string fileName = string.Format(new CultureInfo("en-US"), "MelroBex-{0:yyy-MM-dd HH-mm-ss}",
                DateTime.UtcNow);
                // Stored relative to the base directory; Capture_RecordingStopped turns it into
                // the .wav name by swapping its last four characters.
                this.fileName = @"data\Recording\" + fileName + ".mp3";

                var enumerator = new MMDeviceEnumerator();
                // Uses the default capture endpoint for the Console role and then takes the
                // matching active endpoint by ID.
                var defaultDevice = enumerator.GetDefaultAudioEndpoint(DataFlow.Capture, Role.Console);
                var selectedDevice = enumerator.EnumerateAudioEndPoints(DataFlow.Capture, DeviceState.Active).ToArray()
                    .FirstOrDefault(c => c.ID == defaultDevice.ID);

                capture = new WasapiCapture(selectedDevice);
                capture.ShareMode = AudioClientShareMode.Shared;
                // The writer uses the capture's own WaveFormat; converting to the output format
                // happens later in Resample.
                writer = new WaveFileWriter(AppDomain.CurrentDomain.BaseDirectory + this.fileName, capture.WaveFormat);

                capture.StartRecording();
                // The earlier recording named by fileNameDeleteReplay loses both its file and its
                // row as soon as a new capture starts.
                var saveRecord = sqliteDContextUser.user_saves.Where(g => g.save_record_url == fileNameDeleteReplay).FirstOrDefault();
                if (saveRecord != null)
                {
                    File.Delete(AppDomain.CurrentDomain.BaseDirectory + fileNameDeleteReplay);
                    sqliteDContextUser.user_saves.Remove(saveRecord);
                    sqliteDContextUser.SaveChanges();
                    txtHearText.Text = Properties.Resources.NewRecording;
                }
                capture.DataAvailable += Capture_DataAvailable;
                capture.RecordingStopped += Capture_RecordingStopped; ;


                // One tick per second drives the elapsed-time display shown while recording.
                dispatcherTimer = new System.Windows.Threading.DispatcherTimer();
                dispatcherTimer.Tick += new EventHandler(dispatcherTimer_Tick);
                dispatcherTimer.Interval = new TimeSpan(0, 0, 1);
                dispatcherTimer.Start();

                _totalSecond = 0;

                // While recording, only the stop button is offered, and the hear, save, replay and
                // delete actions are disabled.
                BtnRecording.Visibility = Visibility.Hidden;
                BtnStopRecord.Visibility = Visibility.Visible;
                txtRecord.Visibility = Visibility.Hidden;
                txtRecordTimer.Visibility = Visibility.Visible;
                BtnRecordHear.IsEnabled = false;
                BtnSaveRecord.IsEnabled = false;
                BtnReplayRecord.IsEnabled = false;
                BtnDeleteRecord.IsEnabled = false;
            }
            catch
            {
                if (Properties.Resources.FlowDirection == "RightToLeft")//arabic
                {
                    MessageBox.Show(Properties.Resources.MicErrorMess, Properties.Resources.MicNotWorking, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.None, MessageBoxOptions.RtlReading | MessageBoxOptions.RightAlign);
                }
                else//en
                {
                    MessageBox.Show(Properties.Resources.MicErrorMess, Properties.Resources.MicNotWorking, MessageBoxButton.OK, MessageBoxImage.Error, MessageBoxResult.None);
                }
            }
        }

        private void dispatcherTimer_Tick(object sender, EventArgs e)
        {
            // Adds one second per tick; after 75 ticks the display shows 00:01:15.
            _totalSecond = ++_totalSecond;
            txtRecordTimer.Text = String.Format("{0:hh\\:mm\\:ss}", TimeSpan.FromSeconds(_totalSecond).Duration());

            System.Windows.Input.CommandManager.InvalidateRequerySuggested();
        }


        /// <summary>
        /// Re-enables the record actions before stopping, so they stay available even if stopRecord
        /// reports an error.
        /// </summary>
        private void BtnStopRecord_Click(object sender, RoutedEventArgs e)
        {
            BtnRecordHear.IsEnabled = true;

            BtnSaveRecord.IsEnabled = true;
            BtnReplayRecord.IsEnabled = true;
            BtnDeleteRecord.IsEnabled = true;

            stopRecord();
        }

        /// <summary>
        /// Stops the timer, stops and disposes the capture and disposes the writer, each only when
        /// it is not null; the button swap at the end runs even after an exception is shown.
        /// </summary>
        public void stopRecord()
        {

            try
            {

                if (dispatcherTimer != null)
                {
                    dispatcherTimer.Stop();
                }
                if (capture != null)
                {
                    // Stopping the capture raises RecordingStopped, which is where the file is
                    // converted and saved.
                    capture.StopRecording();
                    capture.Dispose();
                }
                if (writer != null)
                {
                    writer.Dispose();
                }

                txtRecordTimer.Text = TimeSpan.FromSeconds(0).ToString();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }


            BtnStopRecord.Visibility = Visibility.Hidden;
            BtnRecording.Visibility = Visibility.Visible;
            txtRecordTimer.Visibility = Visibility.Hidden;
            txtRecord.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Appends each captured buffer to the writer; only the first BytesRecorded bytes of the
        /// buffer are valid.
        /// </summary>
        private async void Capture_DataAvailable(object sender, WaveInEventArgs e)
        {
            try
            {
                await writer.WriteAsync(e.Buffer, 0, e.BytesRecorded);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }

        /// <summary>
        /// Runs after a capture stops: converts the capture to .wav, removes any earlier save for
        /// the same verse, sura and rawaya, stores UserSaves pointing at the new file, and opens
        /// the saves list.
        /// </summary>
        private void Capture_RecordingStopped(object sender, StoppedEventArgs e)
        {
            sqliteDContextUser = new SqliteDContextServiceUser();

            // A null fileName means no capture is pending, so nothing is saved.
            if (fileName == null) return;
            // For example "data\Recording\MelroBex-….mp3" becomes "data\Recording\MelroBex-….wav",
            // in the same folder.
            string saveFile = fileName.Remove(fileName.Length - 4) + ".wav";
            Resample(fileName, saveFile);
            // Resample shows its own errors and removes a partial output, so a missing .wav here
            // means conversion failed; the capture file is kept and nothing is saved.
            if (!File.Exists(AppDomain.CurrentDomain.BaseDirectory + saveFile)) return;

            if (UserSaves == null) return;

            // At most one saved recording per verse, sura and rawaya: an existing row and its file
            // are removed before the new one is added.
            user_saves userSaveExist = sqliteDContextUser.user_saves
                .Where(s => s.save_ayah_id == App.QuranSetting.AyahSelect
                && s.save_sura_id == App.QuranSetting.SuraID && s.Rawaya_id == App.QuranSetting.RewayID)
                .FirstOrDefault();
            ayah ayasPage = sqliteDContext.ayah
                .Where(x => x.ayah_number == App.QuranSetting.AyahSelect && x.surah_id == App.QuranSetting.SuraID)
                .FirstOrDefault();

            if (userSaveExist != null)
            {
                if (!string.IsNullOrEmpty(userSaveExist.save_record_url) && !string.IsNullOrWhiteSpace(userSaveExist.save_record_url))
                {
                    File.Delete(AppDomain.CurrentDomain.BaseDirectory + userSaveExist.save_record_url);
                }

                sqliteDContextUser.user_saves.Remove(userSaveExist);
                sqliteDContextUser.SaveChanges();

            }
            // The page number is taken from the ayah_madina row for the current mushaf when one
            // exists, otherwise from the ayah row itself.
            ayah_madina ayah_madina = sqliteDContext.ayah_madina
                .Where(g => g.ayah_number == ayasPage.ayah_number && g.surah_id == ayasPage.surah_id && g.Masahef_id == App.QuranSetting.MoshafID)
                .FirstOrDefault();

            UserSaves.save_record_name = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", new CultureInfo("en-US"));
            UserSaves.save_record_url = saveFile;
            UserSaves.save_sura_id = ayasPage.surah_id;
            UserSaves.save_ayah_id = ayasPage.ayah_number;
            UserSaves.save_page_id = ayah_madina == null ? ayasPage.page_id : ayah_madina.page_id;
            UserSaves.save_mushaf_id = App.QuranSetting.MoshafID;
            UserSaves.Rawaya_id = App.QuranSetting.RewayID;
            // The unconverted capture file is removed once the .wav copy exists.
            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + fileName))
            {
                File.Delete(AppDomain.CurrentDomain.BaseDirectory + fileName);
            }

            fileName = saveFile;
            sqliteDContextUser.user_saves.Add(UserSaves);
            sqliteDContextUser.SaveChanges();

            txtHearText.Text = "(" + UserSaves.save_record_name + ")";

            IsRecordAdded = "add";
            // The new .wav becomes the target of hear, replay and delete, and fileName is cleared
            // so a later RecordingStopped does nothing.
            fileNameDeleteReplay = fileName;
            fileName = null;
            _totalSecond = 0;
            writer.Dispose();
            writer = null;
            capture.Dispose();
            capture = null;

            // Opens the right drawer and loads a new saves list in the left frame so the new
            // recording is shown.
            if (UserSaves != null)
            {
                // Open Right Drawer
                HomePage.DrawerHostBodyCode.IsRightDrawerOpen = true;

                if (HomePage.frameLeftSideCode.Content is UserControls.Lists.UserSavesListUC == false)
                {
                    HomePage.frameLeftSideCode.Navigate(new Lists.UserSavesListUC());

                }
                else
                {
                    HomePage.frameLeftSideCode.Navigate(new Lists.UserSavesListUC());
                }

            }
        }

        #endregion

        #region RecorAyahTelawa

        /// <summary>
        /// Plays the reference recitation of the verse and disables all recording actions until it
        /// is paused.
        /// </summary>
        private void BtnPlayAyah_Click(object sender, RoutedEventArgs e)
        {
            BtnPauseAyah.Visibility = Visibility.Visible;
            BtnPlayAyah.Visibility = Visibility.Hidden;

            BtnRecordHear.IsEnabled = false;
            BtnSaveRecord.IsEnabled = false;
            BtnReplayRecord.IsEnabled = false;
            BtnDeleteRecord.IsEnabled = false;
            BtnRecording.IsEnabled = false;


            // Mushaf ids up to 4 use text timing, and higher ids use image timing.
            if (App.QuranSetting.MoshafID <= 4)
            {
                PlayerUCCode.GetTiming();
            }
            else
            {
                PlayerUCCode.GetTimingMoshafImag();
            }
            // Timing is loaded before highlighting and playing, so the player can mark the current
            // verse.
            PlayerUCCode.SetCurrentHighliteAya();

            PlayerUCCode.Play();


        }

        /// <summary>
        /// Stops the reference recitation and re-enables only the hear and record buttons.
        /// </summary>
        private void BtnPauseAyah_Click(object sender, RoutedEventArgs e)
        {
            BtnPauseAyah.Visibility = Visibility.Hidden;
            BtnPlayAyah.Visibility = Visibility.Visible;

            BtnRecordHear.IsEnabled = true;
            BtnRecording.IsEnabled = true;

            PlayerUCCode.Stop();
        }



        #endregion

        #region BtnEvents

        /// <summary>
        /// The recording is already stored when the capture stops; this only checks that a row for
        /// fileNameDeleteReplay exists, reports it and sets IsRecordAdded to "add" or "delete".
        /// </summary>
        private void BtnSaveRecord_Click(object sender, RoutedEventArgs e)
        {
            var save = sqliteDContextUser.user_saves.Where(g => g.save_record_url == fileNameDeleteReplay).FirstOrDefault();
            if (save == null)
            {
                if (Properties.Resources.FlowDirection == "RightToLeft")//arabic
                {
                    MessageBox.Show(Properties.Resources.PlzStartRecording, Properties.Resources.MsgTitleClear, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.None, MessageBoxOptions.RtlReading | MessageBoxOptions.RightAlign);
                }
                else//en
                {
                    MessageBox.Show(Properties.Resources.PlzStartRecording, Properties.Resources.MsgTitleClear, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.None);
                }
                IsRecordAdded = "delete";
            }
            else
            {
                if (Properties.Resources.FlowDirection == "RightToLeft")//arabic
                {
                    MessageBox.Show(Properties.Resources.DoneSaveRecord, Properties.Resources.MsgTitleClear, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.None, MessageBoxOptions.RtlReading | MessageBoxOptions.RightAlign);
                }
                else//en
                {
                    MessageBox.Show(Properties.Resources.DoneSaveRecord, Properties.Resources.MsgTitleClear, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.None);
                }
                IsRecordAdded = "add";
            }
            stopRecord();
        }

        /// <summary>
        /// Removes the saved file and its row, then starts a new recording at once; with no
        /// matching row only a message is shown.
        /// </summary>
        private void BtnReplayRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(fileNameDeleteReplay) && !string.IsNullOrWhiteSpace(fileNameDeleteReplay))
                {
                    // The file is deleted before the row lookup, so it is removed even when no row
                    // matches.
                    File.Delete(AppDomain.CurrentDomain.BaseDirectory + fileNameDeleteReplay);
                }
                var userSaveExist = sqliteDContextUser.user_saves.Where(g => g.save_record_url == fileNameDeleteReplay).FirstOrDefault();
                if (userSaveExist == null)
                {
                    if (Properties.Resources.FlowDirection == "RightToLeft")//arabic
                    {
                        MessageBox.Show(Properties.Resources.PlzStartRecording, Properties.Resources.MsgTitleClear, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.None, MessageBoxOptions.RtlReading | MessageBoxOptions.RightAlign);
                    }
                    else//en
                    {
                        MessageBox.Show(Properties.Resources.PlzStartRecording, Properties.Resources.MsgTitleClear, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.None);
                    }
                }
                else
                {
                    sqliteDContextUser.user_saves.Remove(userSaveExist);
                    sqliteDContextUser.SaveChanges();

                    if (Properties.Resources.FlowDirection == "RightToLeft")//arabic
                    {
                        MessageBox.Show(Properties.Resources.DeleteStartNewRecord, Properties.Resources.MsgTitleClear, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.None, MessageBoxOptions.RtlReading | MessageBoxOptions.RightAlign);
                    }
                    else//en
                    {
                        MessageBox.Show(Properties.Resources.DeleteStartNewRecord, Properties.Resources.MsgTitleClear, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.None);
                    }
                    // fileNameDeleteReplay is cleared only after RecordOpreation, whose own lookup
                    // finds nothing because the row is already gone.
                    RecordOpreation();

                    this.fileNameDeleteReplay = null;
                    txtHearText.Text = Properties.Resources.NewRecording;
                }


            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Deletes the saved file and its row, sets IsRecordAdded to "delete", and afterwards
        /// always stops any capture and clears both paths.
        /// </summary>
        private void BtnDeleteRecord_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(fileNameDeleteReplay) && !string.IsNullOrWhiteSpace(fileNameDeleteReplay))
                {
                    File.Delete(AppDomain.CurrentDomain.BaseDirectory + fileNameDeleteReplay);
                }
                var userSaveExist = sqliteDContextUser.user_saves.Where(g => g.save_record_url == fileNameDeleteReplay).FirstOrDefault();
                if (userSaveExist == null)
                {
                    if (Properties.Resources.FlowDirection == "RightToLeft")//arabic
                    {
                        MessageBox.Show(Properties.Resources.PlzStartRecording, Properties.Resources.MsgTitleClear, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.None, MessageBoxOptions.RtlReading | MessageBoxOptions.RightAlign);
                    }
                    else//en
                    {
                        MessageBox.Show(Properties.Resources.PlzStartRecording, Properties.Resources.MsgTitleClear, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.None);
                    }
                }
                else
                {
                    sqliteDContextUser.user_saves.Remove(userSaveExist);
                    sqliteDContextUser.SaveChanges();

                    IsRecordAdded = "delete";

                    if (Properties.Resources.FlowDirection == "RightToLeft")//arabic
                    {
                        MessageBox.Show(Properties.Resources.DoneDeleteRecord, Properties.Resources.DeleteRecording, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.None, MessageBoxOptions.RtlReading | MessageBoxOptions.RightAlign);
                    }
                    else//en
                    {
                        MessageBox.Show(Properties.Resources.DoneDeleteRecord, Properties.Resources.DeleteRecording, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.None);
                    }
                }


            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

            stopRecord();

            // Clearing fileName as well means a RecordingStopped raised by the stopRecord call
            // above stores nothing.
            fileNameDeleteReplay = fileName = null;
            txtHearText.Text = Properties.Resources.NewRecording;
        }



        #endregion

        /// <summary>
        /// Both paths are relative to the base directory. Errors are shown and swallowed, and no
        /// saved file is left behind, so the caller checks that the saved file exists.
        /// </summary>
        private void Resample(string InputFile, string saveFile)
        {
            try
            {
                // Media Foundation reads the capture and resamples it to the format from
                // CreateOutputFormat.
                using (var reader = new MediaFoundationReader(AppDomain.CurrentDomain.BaseDirectory + InputFile))
                using (var resampler = new MediaFoundationResampler(reader, CreateOutputFormat(reader.WaveFormat)))
                {
                    try
                    {
                        WaveFileWriter.CreateWaveFile(AppDomain.CurrentDomain.BaseDirectory + saveFile, resampler);
                    }
                    catch (Exception ex)
                    {
                        // A partial output is removed here so that the caller's existence check
                        // sees the failure.
                        File.Delete(AppDomain.CurrentDomain.BaseDirectory + saveFile);
                        MessageBox.Show(ex.Message + "\n" + saveFile + "\n 3333 Resample Func Error");
                    }

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message + "\n22222 Resample Func Error");
            }
        }

        /// <summary>
        /// The output is IEEE float when the input is float and bit-depth index is 0, or when the
        /// index is 4; &amp;&amp; binds tighter than ||. Otherwise it is PCM with the input's bits,
        /// or 8, 16 or 24 for indexes 1 to 3. For example a 32-bit float input with indexes 0 and 2
        /// gives float at 16000 Hz with 2 channels.
        /// </summary>
        private WaveFormat CreateOutputFormat(WaveFormat inputFormat)
        {
            var floatEncoding = inputFormat.Encoding == WaveFormatEncoding.IeeeFloat && SelectedBitDepthIndex == 0
                                || SelectedBitDepthIndex == 4;
            // Index 0 keeps the input's channel count; any other value is used as the channel
            // count itself.
            int channelCount = SelectedChannelCountIndex == 0 ? inputFormat.Channels : SelectedChannelCountIndex;
            WaveFormat outputFormat;
            if (floatEncoding)
                outputFormat = WaveFormat.CreateIeeeFloatWaveFormat(SampleRate, channelCount);
            else
            {
                int bits = inputFormat.BitsPerSample;
                switch (SelectedBitDepthIndex)
                {
                    case 1:
                        bits = 8; break;
                    case 2:
                        bits = 16; break;
                    case 3:
                        bits = 24; break;
                }
                outputFormat = new WaveFormat(SampleRate, bits, channelCount);
            }

            return outputFormat;
        }

        private void BtnRecordHear_Click(object sender, RoutedEventArgs e)
        {
            RecordHearOpration();
        }

        /// <summary>
        /// Plays fileNameDeleteReplay in mediaElement1 and starts a one-second countdown of its
        /// remaining length; with no saved path it shows a prompt to record first.
        /// </summary>
        public void RecordHearOpration()
        {
            // The countdown timer is created and started before the path is checked.
            dispatcherTimerHear = new System.Windows.Threading.DispatcherTimer();
            dispatcherTimerHear.Tick += new EventHandler(dispatcherTimer_Tick_Hear);
            dispatcherTimerHear.Interval = new TimeSpan(0, 0, 1);
            dispatcherTimerHear.Start();
            try
            {
                if (!string.IsNullOrEmpty(fileNameDeleteReplay) && !string.IsNullOrWhiteSpace(fileNameDeleteReplay))
                {
                    mediaElement1.Source = new Uri(AppDomain.CurrentDomain.BaseDirectory + fileNameDeleteReplay);
                    mediaElement1.Play();

                    // The duration is usually unknown right after Play; the tick handler reads it
                    // once the media reports it.
                    if (mediaElement1.NaturalDuration.HasTimeSpan)
                    {
                        _Second = (int)mediaElement1.NaturalDuration.TimeSpan.TotalSeconds;
                    }
                    BtnRecordHear.Visibility = Visibility.Hidden;
                    BtnStopHear.Visibility = Visibility.Visible;
                    txtRecordHear.Visibility = Visibility.Hidden;
                    txtHearTimer.Visibility = Visibility.Visible;
                    BtnRecording.IsEnabled = false;

                    BtnRecording.IsEnabled = false;
                    BtnSaveRecord.IsEnabled = false;
                    BtnReplayRecord.IsEnabled = false;
                    BtnDeleteRecord.IsEnabled = false;
                }
                else
                {
                    txtHearText.Text = Properties.Resources.NewRecording;

                    if (Properties.Resources.FlowDirection == "RightToLeft")//arabic
                    {
                        MessageBox.Show(Properties.Resources.PlzStartRecording, Properties.Resources.MsgTitleClear, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.None, MessageBoxOptions.RtlReading | MessageBoxOptions.RightAlign);
                    }
                    else//en
                    {
                        MessageBox.Show(Properties.Resources.PlzStartRecording, Properties.Resources.MsgTitleClear, MessageBoxButton.OK, MessageBoxImage.Information, MessageBoxResult.None);
                    }
                }



            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Seconds left in the playback countdown; 0 means the duration has not been read yet.
        /// </summary>
        private int _Second;

        /// <summary>
        /// Does nothing until the media duration is known, then counts down; a 3-second file shows
        /// 00:00:03, 00:00:02, 00:00:01 and stops on the third tick.
        /// </summary>
        private void dispatcherTimer_Tick_Hear(object sender, EventArgs e)
        {
            if (mediaElement1.NaturalDuration.HasTimeSpan == false) return;

            // A count of 0 is taken as not yet read, so the duration is loaded on the first tick
            // that has it.
            if (_Second == 0)
            {
                _Second = (int)mediaElement1.NaturalDuration.TimeSpan.TotalSeconds;
            }
            txtHearTimer.Text = String.Format("{0:hh\\:mm\\:ss}", TimeSpan.FromSeconds(_Second).Duration());
            _Second--;

            // At zero, playback and the timer stop, the record actions come back and HearFirst is
            // reset.
            if (_Second <= 0)
            {
                mediaElement1.Stop();
                dispatcherTimerHear.Stop();
                txtHearTimer.Text = TimeSpan.FromSeconds(0).ToString();

                BtnStopHear.Visibility = Visibility.Hidden;
                BtnRecordHear.Visibility = Visibility.Visible;
                txtHearTimer.Visibility = Visibility.Hidden;
                txtRecordHear.Visibility = Visibility.Visible;
                BtnRecording.IsEnabled = true;
                BtnSaveRecord.IsEnabled = true;
                BtnReplayRecord.IsEnabled = true;
                BtnDeleteRecord.IsEnabled = true;

                HearFirst = 0;
            }

        }

        /// <summary>
        /// Stops playback early and resets the count to 0, so the next playback reads its duration
        /// again.
        /// </summary>
        private void BtnStopHear_Click(object sender, RoutedEventArgs e)
        {
            txtHearTimer.Text = TimeSpan.FromSeconds(0).ToString();
            mediaElement1.Stop();
            dispatcherTimerHear?.Stop();
            _Second = 0;


            BtnStopHear.Visibility = Visibility.Hidden;
            BtnRecordHear.Visibility = Visibility.Visible;
            txtHearTimer.Visibility = Visibility.Hidden;
            txtRecordHear.Visibility = Visibility.Visible;
            BtnRecording.IsEnabled = true;

            BtnSaveRecord.IsEnabled = true;
            BtnReplayRecord.IsEnabled = true;
            BtnDeleteRecord.IsEnabled = true;
            HearFirst = 0;
        }
    }
}
