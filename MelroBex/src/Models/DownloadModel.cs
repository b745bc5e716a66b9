/*
 * Bindable state for one book or book-part download shown in a WPF list. Every setter stores its
 * value and raises PropertyChanged under the property's own name, so progress, status and
 * visibility bindings refresh as soon as values are assigned. No setter derives one value from
 * another, so CurrentProgress, DownloadPercentage, TotalSize and Status agree only as far as the
 * code setting them keeps them in step. The two VerifyPropertyName helpers are compiled into calls
 * only in DEBUG builds.
 */
using MelroBex.Services;
using MelroBex.Sqlite.DataModel;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace MelroBex.Models
{
    public class DownloadModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Empty constructor: Book, Part, FileName and TotalSize start null, the numbers start at
        /// zero, and both Visibility properties read Visible until set.
        /// </summary>
        public DownloadModel()
        {
        }

        private Books book;
        private Books_Part part;
        private bool isPdf;
        private string fileName;
        private int currentProgress;
        private DownloadStatus status;
        private string totalSize;
        private double downloadPercentage;
        private Visibility _statusDownloaded;
        private bool _isInProgress;
        private Visibility _statusRead;

        /// <summary>
        /// Each setter raises PropertyChanged on every assignment, even when the new value equals
        /// the old one.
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
        public Books_Part Part
        {
            get { return part; }
            set
            {
                part = value;
                OnPropertyChanged(nameof(Part));
            }
        }

        public bool IsPdf
        {
            get { return isPdf; }
            set
            {
                isPdf = value;
                OnPropertyChanged(nameof(IsPdf));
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

        /// <summary>
        /// TotalSize is plain text, so units and formatting come from whatever code assigns it.
        /// </summary>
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
        /// Stored as given with no range check, so bindings show whatever scale the assigning code
        /// uses.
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
        /// A Visibility value rather than a bool, so a view can bind it straight to an element's
        /// Visibility; its default is Visible.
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
        /// Raises only when at least one handler is subscribed; the setters pass nameof, so the
        /// raised names stay equal to the property names after a rename.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
        /// <summary>
        /// Uses the number's decimal text as the property name, so passing 3 raises a change for a
        /// property named "3".
        /// </summary>
        protected void OnPropertyChanged(int propertyValue)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyValue.ToString()));
        }
        /// <summary>
        /// The Conditional attribute strips calls to this method from builds without the DEBUG
        /// symbol; it looks the name up through TypeDescriptor and throws when no property of that
        /// name exists.
        /// </summary>
        [Conditional("DEBUG")]
        private void VerifyPropertyName(string propertyName)
        {
            if (TypeDescriptor.GetProperties(this)[propertyName] == null)
                throw new ArgumentNullException(GetType().Name + " does not contain property: " + propertyName);
        }
        /// <summary>
        /// Looks the property up by its position in the TypeDescriptor collection and, like the
        /// string overload, runs only in DEBUG builds.
        /// </summary>
        [Conditional("DEBUG")]
        private void VerifyPropertyName(int propertyValue)
        {
            if (TypeDescriptor.GetProperties(this)[propertyValue] == null)
                throw new ArgumentNullException(GetType().Name + " does not contain property: " + propertyValue.ToString());
        }
    }
}
