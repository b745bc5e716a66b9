/*
 * Bindable state for one downloadable book entry paired with its DownloadBookOperation, with
 * enabled, checked and downloaded flags and a HasPdf visibility. Each setter stores its value and
 * raises PropertyChanged under its own name, so every field a row binds to refreshes on
 * assignment. The flags, Status and the progress values are independent of one another, and the
 * code assigning them decides how they agree.
 */
using MelroBex.Services;
using MelroBex.Sqlite.DataModel;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows;

namespace MelroBex.Models
{
    public class DownloadModelTafseer : INotifyPropertyChanged
    {
        /// <summary>
        /// Empty constructor: Book and the operation start null, the flags false, and all three
        /// Visibility properties, HasPdf included, start Visible.
        /// </summary>
        public DownloadModelTafseer()
        {
        }

        private DownloadBookOperation downloadBookOperation;
        private Books book;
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
        private Visibility _hasPdf;

        /// <summary>
        /// Only stores the operation; no method here calls it.
        /// </summary>
        public DownloadBookOperation DownloadBookOperation
        {
            get { return downloadBookOperation; }
            set
            {
                downloadBookOperation = value;
                OnPropertyChanged(nameof(DownloadBookOperation));
            }
        }
        /// <summary>
        /// Raising on Book refreshes any binding path that starts at Book when a different record
        /// is assigned.
        /// </summary>
        public Books Book
        {
            get { return book; }
            set
            {
                book = value;
                OnPropertyChanged(nameof(Book));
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
        /// IsCheck changes nothing else, so selection state and download state are kept apart.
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

        public Visibility StatusRead
        {
            get => _statusRead;
            set
            {
                _statusRead = value;
                OnPropertyChanged(nameof(StatusRead));
            }
        }
        /// <summary>
        /// HasPdf is a Visibility rather than a bool, so it can drive an element's Visibility
        /// directly; its default, Visible, shows that element until set otherwise.
        /// </summary>
        public Visibility HasPdf
        {
            get => _hasPdf;
            set
            {
                _hasPdf = value;
                OnPropertyChanged(nameof(HasPdf));
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raised only when subscribers exist; nameof keeps the raised names equal to the property
        /// names.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        /// <summary>
        /// The number's text becomes the property name, so 5 raises a change for "5".
        /// </summary>
        protected void OnPropertyChanged(int propertyValue)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyValue.ToString()));
        }
        /// <summary>
        /// DEBUG-only: calls vanish from other builds, and it throws when the name matches no
        /// property.
        /// </summary>
        [Conditional("DEBUG")]
        private void VerifyPropertyName(string propertyName)
        {
            if (TypeDescriptor.GetProperties(this)[propertyName] == null)
                throw new ArgumentNullException(GetType().Name + " does not contain property: " + propertyName);
        }
        /// <summary>
        /// Performs the same DEBUG-only check, by position in the property collection.
        /// </summary>
        [Conditional("DEBUG")]
        private void VerifyPropertyName(int propertyValue)
        {
            if (TypeDescriptor.GetProperties(this)[propertyValue] == null)
                throw new ArgumentNullException(GetType().Name + " does not contain property: " + propertyValue.ToString());
        }
    }
}
