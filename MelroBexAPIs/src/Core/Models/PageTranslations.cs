namespace MelroBex.Core.Models
{
    /// <summary>
    /// The ar/en texts that the sync service sends with each page, FAQ and news item.
    /// </summary>
    public class PageTranslations
    {
        public PageTranslation ar { get; set; }
        public PageTranslation en { get; set; }
    }

    public class PageTranslation
    {
        public string title { get; set; }
        public string content { get; set; }
    }
}
