/*
 * Reads resource strings by key through one static ResourceLoader and shares one AppResources
 * instance. ChangeCulture raises a change notification for that instance, so bound views read its
 * properties, and therefore GetString, again.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace MelroBex.Strings
{
    public class LocalizedStrings : INotifyPropertyChanged
    {
        private static Windows.ApplicationModel.Resources.ResourceLoader resourceLoader = new Windows.ApplicationModel.Resources.ResourceLoader();

        private static AppResources _localizedResources = new AppResources();

        public AppResources LocalizedResources { get { return _localizedResources; } }

        // to read file from "Resources" and using executed class " Windows.ApplicationModel.Resources.ResourceLoader " 
        public static string GetString(string resource)
        {
            return resourceLoader.GetString(resource.ToString());
        }

        /// <summary>
        /// Passes the property name explicitly, so subscribers see LocalizedResources rather than
        /// ChangeCulture as the changed property.
        /// </summary>
        public void ChangeCulture(string cultureName)
        {
            OnPropertyChanged("LocalizedResources");
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

    }
}
