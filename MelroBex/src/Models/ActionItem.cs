/*
 * Holds one bindable action entry for a WPF list. Setting Name or ImageBase, a Material Design
 * icon kind, raises PropertyChanged under that property's name, while the image paths and Tag are
 * plain auto-properties.
 */
using MaterialDesignThemes.Wpf;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace MelroBex.Models
{
    public class ActionItem : INotifyPropertyChanged
    {
        private string name;
        /// <summary>
        /// ImageSelected, both path properties and Tag raise no change notice, so a binding keeps
        /// the value it read first even if these are set again later.
        /// </summary>
        public string ImageSelected { get; set; }
        public string ImageBasePath { get; set; }
        public string ImageSelectedPath { get; set; }

        private PackIconKind imageBase;
        public Helpers.EnumTag Tag { get; set; }
        public string Name
        {
            get { return this.name; }

            set
            {
                this.name = value;
                this.OnPropertyChanged("Name");
            }
        }

        public PackIconKind ImageBase
        {
            get { return this.imageBase; }

            set
            {
                this.imageBase = value;
                this.OnPropertyChanged("ImageBase");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propName));
        }
        /// <summary>
        /// The compiler fills propertyName with the calling member's name, so a property setter can
        /// call this with no argument.
        /// </summary>
        private void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
