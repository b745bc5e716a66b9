/*
 * Holds the user's theme name, a dark-mode flag kept as a string, and the interface language name
 * and id, which start as "ar" and "1".
 */
namespace MelroBex.Models
{
    public class AppSettings
    {
        public string ThemeName { get; set; }
        public string IsDark { get; set; }
        private string languageName = "ar";
        public string LanguageName 
        {
            get { return languageName; }
            set { languageName = value; }
        }
        private string languageId = "1";
        public string LanguageId
        {
            get { return languageId; }
            set { languageId = value; }
        }
        public AppSettings()
        {
            if (string.IsNullOrEmpty(languageName))
            {
                languageName = "ar";
            }
        }
    }

}
