/*
 * Bindable state for one surah audio entry. It keeps the sura_translations record, the track,
 * reciter and reciters_without_timings records, a file Path, telwa and playing flags, and a
 * DownloadOperation alongside the usual progress, status and visibility values. Every setter
 * stores the value and raises PropertyChanged under its own name, so a WPF list row can follow
 * both download progress and playback state. No property is computed from another, so IsPlaying,
 * Status and the progress values change only when code assigns them.
 */
using MelroBex.Services;
using MelroBex.Sqlite.DataModel;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;

namespace MelroBex.Models
{
    public class DownloadModelSurah : INotifyPropertyChanged
    {
        /// <summary>
        /// Empty constructor: all references, Path included, start null, the flags false, the
        /// numbers zero and the Visibility values Visible.
        /// </summary>
        public DownloadModelSurah()
        {
        }

        private DownloadOperation downloadOperation;
        private sura_translations surah;
        private audio_tracks audio_Tracks;
        private audio_reciters audio_Reciters;
        /// <summary>
        /// Backing field for Path; the name stands as written and only the Path property reads it.
        /// </summary>
        private string paht;
        private bool isTelwa;
        private bool isPlaying;
        private reciters_without_timings reciters_without_timings;
        private int currentProgress;
        private DownloadStatus status;
        private string totalSize;
        private double downloadPercentage;
        private Visibility _statusDownloaded;
        private bool _isInProgress;
        private Visibility _statusRead;

        /// <summary>
        /// Holds the operation object only; this class never starts, stops or reads it.
        /// </summary>
        public DownloadOperation DownloadOperation
        {
            get { return downloadOperation; }
            set
            {
                downloadOperation = value;
                OnPropertyChanged(nameof(DownloadOperation));
            }
        }
        public sura_translations Surah
        {
            get { return surah; }
            set
            {
                surah = value;
                OnPropertyChanged(nameof(Surah));
            }
        }

        public audio_tracks Audio_Tracks
        {
            get { return audio_Tracks; }
            set
            {
                audio_Tracks = value;
                OnPropertyChanged(nameof(Audio_Tracks));
            }
        }
        public audio_reciters Audio_Reciters
        {
            get { return audio_Reciters; }
            set
            {
                audio_Reciters = value;
                OnPropertyChanged(nameof(Audio_Reciters));
            }
        }
        /// <summary>
        /// Stored as given; the class neither builds nor checks the path.
        /// </summary>
        public string Path
        {
            get { return paht; }
            set
            {
                paht = value;
                OnPropertyChanged(nameof(Path));
            }
        }

        public bool IsTelwa
        {
            get { return isTelwa; }
            set
            {
                isTelwa = value;
                OnPropertyChanged(nameof(IsTelwa));
            }
        }

        /// <summary>
        /// IsPlaying is independent of Status, so an entry can read as playing whatever its
        /// download state is.
        /// </summary>
        public bool IsPlaying
        {
            get { return isPlaying; }
            set
            {
                isPlaying = value;
                OnPropertyChanged(nameof(IsPlaying));
            }
        }
        /// <summary>
        /// Kept as a separate record beside Audio_Reciters; the class does not choose between the
        /// two.
        /// </summary>
        public reciters_without_timings Reciters_without_timings
        {
            get { return reciters_without_timings; }
            set
            {
                reciters_without_timings = value;
                OnPropertyChanged(nameof(Reciters_without_timings));
            }
        }
        public int CurrentProgress
        {
            get { return currentProgress; }
            set
            {
                currentProgress = value;
                OnPropertyChanged(nameof(CurrentProgress));
            }
        }

        public DownloadStatus Status
        {
            get { return status; }
            set
            {
                status = value;
                OnPropertyChanged(nameof(Status));
            }
        }

        public string TotalSize
        {
            get { return totalSize; }
            set
            {
                totalSize = value;
                OnPropertyChanged(nameof(TotalSize));
            }
        }

        /// <summary>
        /// DownloadPercentage and CurrentProgress are separate values with no conversion here, so a
        /// view bound to either shows exactly what was last assigned.
        /// </summary>
        public double DownloadPercentage
        {
            get { return downloadPercentage; }
            set
            {
                downloadPercentage = value;
                OnPropertyChanged(nameof(DownloadPercentage));
            }
        }

        /// <summary>
        /// Binds directly to an element's Visibility and reads Visible until set.
        /// </summary>
        public Visibility StatusDownloaded
        {
            get => _statusDownloaded;
            set
            {
                _statusDownloaded = value;
                OnPropertyChanged(nameof(StatusDownloaded));
            }
        }

        public bool IsInProgress
        {
            get => _isInProgress;
            set
            {
                _isInProgress = value;
                OnPropertyChanged(nameof(IsInProgress));
            }
        }

        public Visibility StatusRead
        {
            get => _statusRead;
            set
            {
                _statusRead = value;
                OnPropertyChanged(nameof(StatusRead));
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises only with a subscriber present; nameof in the setters keeps the raised names in
        /// step with the property names.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        /// <summary>
        /// Passes the number's text as the property name, so 12 becomes "12".
        /// </summary>
        protected void OnPropertyChanged(int propertyValue)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyValue.ToString()));
        }
        /// <summary>
        /// Calls compile only under DEBUG; it looks the name up through TypeDescriptor and throws
        /// if it is missing.
        /// </summary>
        [Conditional("DEBUG")]
        private void VerifyPropertyName(string propertyName)
        {
            if (TypeDescriptor.GetProperties(this)[propertyName] == null)
                throw new ArgumentNullException(GetType().Name + " does not contain property: " + propertyName);
        }
        /// <summary>
        /// Performs the same DEBUG-only check, looking the property up by its position in the
        /// property collection.
        /// </summary>
        [Conditional("DEBUG")]
        private void VerifyPropertyName(int propertyValue)
        {
            if (TypeDescriptor.GetProperties(this)[propertyValue] == null)
                throw new ArgumentNullException(GetType().Name + " does not contain property: " + propertyValue.ToString());
        }
    }
}
