// Stand-in for WPFLocalizeExtension's LocalizeDictionary: holds the app's culture; setting Culture while
// SetCurrentThreadCulture is true makes it the culture and UI culture of the thread and of new threads.
using System.Globalization;

namespace WPFLocalizeExtension.Engine;

public class LocalizeDictionary
{
    public static LocalizeDictionary Instance { get; } = new();

    public static CultureInfo CurrentCulture => Instance.Culture;

    CultureInfo _culture = CultureInfo.CurrentUICulture;

    public bool SetCurrentThreadCulture { get; set; }

    public CultureInfo Culture
    {
        get => _culture;
        set
        {
            _culture = value;
            if (SetCurrentThreadCulture)
            {
                CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = value;
                CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = value;
            }
        }
    }
}
