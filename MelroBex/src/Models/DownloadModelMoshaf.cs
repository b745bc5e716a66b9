/*
 * Bindable state for one downloadable masahef entry in a WPF list, with its
 * DownloadMoshafOperation kept beside the record and flags for enabled, checked and downloaded.
 * Each setter stores its value and raises PropertyChanged under its own name, so bindings to
 * progress, status and the flags refresh as soon as a value is assigned. Nothing in the class ties
 * the flags, Status or the progress numbers to each other; the code that sets them must keep them
 * consistent.
 */
using MelroBex.Services;
using MelroBex.Sqlite.DataModel;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;

namespace MelroBex.Models
{
    public class DownloadModelMoshaf : INotifyPropertyChanged
    {
        /// <summary>
        /// Empty constructor: references start null, numbers at zero, all three flags false and
        /// both Visibility properties Visible.
        /// </summary>
        public DownloadModelMoshaf()
        {
        }

        private DownloadMoshafOperation downloadMoshafOperation;
        private masahef masahef;
        private string fileName;
        private int currentProgress;
        private DownloadStatus status;
        private string totalSize;
        private double downloadPercentage;
        private Visibility _statusDownloaded;
        private bool _isInProgress;
        private bool _isEnable;
        private bool _isCheck;
        private bool _isDownloaded;
        private Visibility _statusRead;

        /// <summary>
        /// The operation object is only stored and exposed here, and this class never calls it; a
        /// change is raised even when the same instance is assigned again.
        /// </summary>
        public DownloadMoshafOperation DownloadMoshafOperation
        {
            get { return downloadMoshafOperation; }
            set
            {
                downloadMoshafOperation = value;
                OnPropertyChanged(nameof(DownloadMoshafOperation));
            }
        }
        public masahef Masahef
        {
            get { return masahef; }
            set
            {
                masahef = value;
                OnPropertyChanged(nameof(Masahef));
            }
        }

        public string FileName
        {
            get { return fileName; }
            set
            {
                fileName = value;
                OnPropertyChanged(nameof(FileName));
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

        /// <summary>
        /// IsEnable, IsCheck and IsDownloaded are independent, so setting IsDownloaded, for
        /// instance, changes neither Status nor StatusDownloaded.
        /// </summary>
        public bool IsEnable
        {
            get => _isEnable;
            set
            {
                _isEnable = value;
                OnPropertyChanged(nameof(IsEnable));
            }
        }
        /// <summary>
        /// Raising the change lets every element bound to IsCheck follow when any one of them, or
        /// code, sets it.
        /// </summary>
        public bool IsCheck
        {
            get => _isCheck;
            set
            {
                _isCheck = value;
                OnPropertyChanged(nameof(IsCheck));
            }
        }
        public bool IsDownloaded
        {
            get => _isDownloaded;
            set
            {
                _isDownloaded = value;
                OnPropertyChanged(nameof(IsDownloaded));
            }
        }

        /// <summary>
        /// Can be bound straight to an element's Visibility; its default is Visible until assigned.
        /// </summary>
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
        /// Raises only if a handler is attached; the setters pass nameof, so the raised names
        /// follow property renames.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        /// <summary>
        /// Sends the number's text as the name, so 7 raises a change for a property called "7".
        /// </summary>
        protected void OnPropertyChanged(int propertyValue)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyValue.ToString()));
        }
        /// <summary>
        /// Calls to this method are compiled only when DEBUG is defined; it throws if
        /// TypeDescriptor finds no property with that name.
        /// </summary>
        [Conditional("DEBUG")]
        private void VerifyPropertyName(string propertyName)
        {
            if (TypeDescriptor.GetProperties(this)[propertyName] == null)
                throw new ArgumentNullException(GetType().Name + " does not contain property: " + propertyName);
        }
        /// <summary>
        /// Performs the same DEBUG-only check, but finds the property by its position in the
        /// collection.
        /// </summary>
        [Conditional("DEBUG")]
        private void VerifyPropertyName(int propertyValue)
        {
            if (TypeDescriptor.GetProperties(this)[propertyValue] == null)
                throw new ArgumentNullException(GetType().Name + " does not contain property: " + propertyValue.ToString());
        }
    }
}
