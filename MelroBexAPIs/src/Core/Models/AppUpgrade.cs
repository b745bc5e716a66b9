/*
 * Describes an app upgrade by title, description, features and content; the upgrades response
 * carries these in its data list. Translations repeats the four texts for Arabic and English only.
 */
namespace MelroBex.Core.Models
{
    public class AppUpgrade
    {
        public string title { get; set; }
        public string description { get; set; }
        /// <summary>
        /// features is a single string, not a list.
        /// </summary>
        public string features { get; set; }
        public string content { get; set; }
        public Translations translations { get; set; }

        public class Translations
        {
            public Translation ar { get; set; }
            public Translation en { get; set; }
        }

        public class Translation
        {
            public string title { get; set; }
            public string description { get; set; }
            public string features { get; set; }
            public string content { get; set; }
        }
    }
}
