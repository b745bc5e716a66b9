/*
 * Bindable state for one book-part download: the Books_Part record, a FileType string, and the
 * progress, status and visibility values a WPF row binds to. Each setter stores its value and
 * raises PropertyChanged under its own name on every assignment. No value here is derived from
 * another, so FileType, Status and the progress numbers stay exactly as the caller sets them.
 */
using MelroBex.Services;
using MelroBex.Sqlite.DataModel;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;

namespace MelroBex.Models
{
    public class DownloadPart3Model : INotifyPropertyChanged
    {
        /// <summary>
        /// Empty constructor: Part, FileType and TotalSize start null, the numbers start at zero,
        /// and both Visibility values start Visible.
        /// </summary>
        public DownloadPart3Model()
        {
        }

        private Books_Part part;
       
        private int currentProgress;
        private string fileType;
        private DownloadStatus status;
        private string totalSize;
        private double downloadPercentage;
        private Visibility _statusDownloaded;
        private bool _isInProgress;
        private Visibility _statusRead;

        public Books_Part Part
        {
            get { return part; }
            set
            {
                part = value;
                OnPropertyChanged(nameof(Part));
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
        /// <summary>
        /// FileType is free text; the class does not check it against any set of types.
        /// </summary>
        public string FileType
        {
            get { return fileType; }
            set
            {
                fileType = value;
                OnPropertyChanged(nameof(FileType));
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
        /// Stored without a range check, and unrelated to CurrentProgress within this class.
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
        /// Raised only when at least one handler is subscribed; setters pass nameof so the names
        /// match.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        /// <summary>
        /// Uses the number's text as the name, so 2 raises a change for "2".
        /// </summary>
        protected void OnPropertyChanged(int propertyValue)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyValue.ToString()));
        }
        /// <summary>
        /// DEBUG-only check that a property with this name exists; it throws if none does.
        /// </summary>
        [Conditional("DEBUG")]
        private void VerifyPropertyName(string propertyName)
        {
            if (TypeDescriptor.GetProperties(this)[propertyName] == null)
                throw new ArgumentNullException(GetType().Name + " does not contain property: " + propertyName);
        }
        /// <summary>
        /// Performs the same DEBUG-only check, looking the property up by position.
        /// </summary>
        [Conditional("DEBUG")]
        private void VerifyPropertyName(int propertyValue)
        {
            if (TypeDescriptor.GetProperties(this)[propertyValue] == null)
                throw new ArgumentNullException(GetType().Name + " does not contain property: " + propertyValue.ToString());
        }
    }
}
