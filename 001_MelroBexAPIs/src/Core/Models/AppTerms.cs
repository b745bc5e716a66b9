namespace MelroBex.Core.Models
{
    public class AppTerms
    {
        public string title { get; set; }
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
            public string content { get; set; }
        }
    }
}
