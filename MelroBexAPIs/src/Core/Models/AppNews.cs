/*
 * Holds a news item's title and content plus its ar/en translations.
 */
namespace MelroBex.Core.Models
{
    public class AppNews
    {
        public string title { get; set; }
        public string content { get; set; }
        public PageTranslations translations { get; set; }
    }
}
